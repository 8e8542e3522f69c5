/*
 * Base for turning a packed RGB integer or a Color into a result Color.
 */
using System.Windows.Media;

namespace DevComponents.WpfEditors
{
	internal abstract class ColorFactory
	{
        public abstract Color GetColor(int color);
        public abstract Color GetColor(Color color);
	} //ColorFactory
}
