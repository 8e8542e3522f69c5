using System;
using TORRILOR.View;
using TORRILOR.Service;
using TORRILOR.Skinning;

namespace PokerClient.UI.Dialogs.Content
{
    /// <summary>
    /// default dialog content resolver
    /// </summary>
    public class DefaultDialogContentResolver : IDialogContentResolver
    {
        /// <summary>
        /// Creates a new instance of a dialog
        /// </summary>
        /// <typeparam name="T">name of a dialog type</typeparam>
        /// <returns>new instance of the dialog</returns>
        public T CreateDialogContentInstance<T>() where T : class, IDialogContent
        {
            // only supported IDialogContnet 
            if (typeof(T) == typeof(UserLoginContent))
            {
                // if the use of WebView login info has been set via the Skin
                // create a new WebViewUserLoginContent instance.
                if(Skin.Current != null && Skin.Current.GetValue<bool>("WebViewLogin", false) == true)
                    return new WebViewUserLoginContent() as T;

                // Login content is chosen by the skin's "WebViewLogin" value, which defaults to
                // false. Every other content type needs a public parameterless constructor for
                // Activator.
                return new DefaultUserLoginContent() as T;
            }

            return Activator.CreateInstance<T>();
        }

        #region ICCFService Members

        /// <summary>
        /// This class holds no state, so it reports itself as always initialized and never
        /// disposed.
        /// </summary>
        public bool IsInitialized
        {
            get { return true; }
        }

        public bool IsDisposed
        {
            get { return false; }
        }

        public void Initialize()
        {
        }

        public bool InitializeOnRegister
        {
            get { return true; }
        }

        public void Dispose()
        {
        }

        #endregion
    }
}
