using System.Collections.Generic;
using TORRILOR.Localization;

namespace TORRILOR.Rewards
{
    /// <summary>
    /// The topics of the built-in help, in the current language: numbered pairs of a heading and
    /// its text.
    /// </summary>
    public class HelpContent2
    {
        /// <summary>
        /// The heading over the topics.
        /// </summary>
        public string TopicsTitle
        {
            get { return Translations.HelpContent_TopicsTitle; }
        }

        /// <summary>
        /// The topics in order, each a heading (Key) and its text (Value); a topic whose heading
        /// translates to nothing is left out.
        /// </summary>
        public IList<KeyValuePair<string, string>> Topics
        {
            get
            {
                List<KeyValuePair<string, string>> topics = new List<KeyValuePair<string, string>>();
                Add(topics, TranslationId.HelpContent_1Heading, TranslationId.HelpContent_1Text);
                Add(topics, TranslationId.HelpContent_2Heading, TranslationId.HelpContent_2Text);
                Add(topics, TranslationId.HelpContent_3Heading, TranslationId.HelpContent_3Text);
                Add(topics, TranslationId.HelpContent_4Heading, TranslationId.HelpContent_4Text);
                Add(topics, TranslationId.HelpContent_5Heading, TranslationId.HelpContent_5Text);
                Add(topics, TranslationId.HelpContent_6Heading, TranslationId.HelpContent_6Text);
                return topics;
            }
        }

        private static void Add(List<KeyValuePair<string, string>> topics, TranslationId heading, TranslationId text)
        {
            string title = Translator.Translate(heading, new object[0]);
            if (!string.IsNullOrEmpty(title))
            {
                topics.Add(new KeyValuePair<string, string>(title, Translator.Translate(text, new object[0])));
            }
        }
    }
}
