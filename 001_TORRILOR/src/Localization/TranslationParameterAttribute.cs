/*
 * Describes one format argument of a TranslationId by placeholder index, e.g. 0 for {0}.
 * AllowMultiple lets a member carry one per argument, all returned by
 * TranslationIdHelper.GetParameters.
 */
using System;
using System.Linq;

namespace TORRILOR.Localization
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    public class TranslationParameterAttribute : Attribute
    {
        // Properties
        public Int32 Index
        {
            get;
            set;
        }
        public String Description
        {
            get;
            set;
        }

        public TranslationParameterAttribute(Int32 index, String description)
        {
            this.Index = index;
            this.Description = description;
        }
    }
}
