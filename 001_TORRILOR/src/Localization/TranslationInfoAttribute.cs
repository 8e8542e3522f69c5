/*
 * Metadata on a TranslationId member: group, original text and description, read by
 * TranslationIdHelper.GetInfo. The constructor takes them in the order group, original,
 * description.
 */
using System;

namespace TORRILOR.Localization
{
    public class TranslationInfoAttribute : Attribute
    {
        // Properties
        public String Group
        {
            get;
            set;
        }
        public String Description
        {
            get;
            set;
        }
        public String Original
        {
            get;
            set;
        }

        public TranslationInfoAttribute(String group, String original, String description)
        {
            this.Group = group;
            this.Description = description;
            this.Original = original;
        }
    }
}
