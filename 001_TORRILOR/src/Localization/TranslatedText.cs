/*
 * Bindable, serializable handle to a TranslationId and its format arguments; every ToString
 * translates afresh through Translator.Translate, so it follows the current language. Construction
 * subscribes to the id's shared RuntimeTranslation. When that raises any property change, such as
 * Value during a language refresh, this object raises "Translation" so bound views re-read.
 * Serialization stores only the id's enum name; a deserialized instance has no arguments.
 */
using System;
using System.Data;
using System.Text;
using System.ComponentModel;
using System.Runtime.Serialization;

using TORRILOR.Util;


namespace TORRILOR.Localization
{
    [Serializable]
    public class TranslatedText : BindableObject, ISerializable
    {
        // Legacy
        private readonly object[] _args;
        private readonly TranslationId _id;

        // Statics
        public static readonly TranslatedText Empty = new TranslatedText(TranslationId.EmptyString);

        
        // Constructors
        public TranslatedText()
        {
        }
        /// <summary>
        /// Arguments are kept as passed and formatted again at every ToString.
        /// </summary>
        public TranslatedText(TranslationId id, params object[] args)
        {
            // Store our id for reverse updating
            this._id = id;

            // Allocate members
            this._args = args;

            // Note the translation
            var runtime = RuntimeTranslator.Get(this._id);
            if (runtime != null)
            {
                runtime.PropertyChanged += new PropertyChangedEventHandler(OnTranslationPropertyChanged);
            }
        }
        /// <summary>
        /// A missing or unparseable name leaves the id Invalid, the parse error swallowed; the
        /// instance still subscribes to that id's RuntimeTranslation.
        /// </summary>
        private TranslatedText(SerializationInfo si, StreamingContext ctx)
        {
            // Reset
            this._id = TranslationId.Invalid;

            // Read the XML
            String tempId = si.GetString("ID");
            if (!String.IsNullOrEmpty(tempId))
            {
                try
                {
                    this._id = (TranslationId)Enum.Parse(typeof(TranslationId), tempId);
                }
                catch(Exception e)
                {
                    ExceptionUtil.Swallow(e);
                }
            }
            
            // Construct our object
            this._args = new object[]{};

            // Note the translation
            var runtime = RuntimeTranslator.Get(this._id);
            if (runtime != null)
            {
                runtime.PropertyChanged += new PropertyChangedEventHandler(OnTranslationPropertyChanged);
            }
        }


        public TranslationId ID
        {
            get
            {
                return _id;
            }
        }

        public string Translation
        {
            get
            {
                 return this.ToString();
            }
        }

        /// <summary>
        /// Pairs with the deserializing constructor, which parses this name back with Enum.Parse.
        /// </summary>
        public void GetObjectData(SerializationInfo si, StreamingContext ctx)
        {
            // NOTE: There's a specific format for the files this game is going to write...
            si.AddValue("ID", TranslationIdStrings.ToString(this._id));
        }

        /// <summary>
        /// Equality and hash use only the id, so instances with different arguments compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            TranslatedText tt = obj as TranslatedText;
            if (tt != null)
            {
                return this._id.Equals(tt.ID);
            }

            return false;
        }
        public override int GetHashCode()
        {
            return this._id.GetHashCode();
        }

        public static implicit operator string(TranslatedText translatedText)
        {
            return translatedText.ToString();
        }
        public override string ToString()
        {
            return Translator.Translate(this._id, this._args);
        }

        private void OnTranslationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Propagate
            RaisePropertyChanged("Translation");
        }


        /// <summary>
        /// Wraps text as the single argument of the PassThrough id.
        /// </summary>
        public static TranslatedText FromString(string text)
        {
            return new TranslatedText(TranslationId.PassThrough, text);
        }
    }
}
