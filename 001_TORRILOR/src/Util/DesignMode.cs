/*
 * Exposes a cached design-mode flag.
 */
namespace TORRILOR.Util
{
    public static class DesignMode
    {
        private static bool? _isInDesignMode;
        public static bool IsDesignMode
        {
            get
            {
                // The first read stores false, so later reads return that cached value.
                if (!_isInDesignMode.HasValue) _isInDesignMode = false;
                return _isInDesignMode.Value;
            }
        }
    }
}
