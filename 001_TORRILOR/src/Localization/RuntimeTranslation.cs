/*
 * Bindable view of one translation id for editing UIs. Until edited, Value reads the live
 * translation through Translator on every access. Assigning a different Value stores it and sets
 * Modified, after which the stored text is returned. RefreshValue, run for each cached instance on
 * a language change, reloads the text and raises a Value change. Group, Description, Original and
 * Parameters come from the id's attributes.
 */
using System;
using System.ComponentModel;

using TORRILOR.Util;


namespace TORRILOR.Localization
{
    public class RuntimeTranslation : BindableObject
    {
        // Constructor
        public RuntimeTranslation(TranslationId id)
        {
            // Allocate members
            this.m_Id = id;
            
            // Reset
            this.m_bModified = false;
            this.m_bFlagged = false;
        }


        // Properties
        public TranslationId ID
        {
            get { return m_Id; }
        }
        public Int32 IDNumber
        {
            get { return (Int32)this.ID; }
        }

        /// <summary>
        /// Marker set by RuntimeTranslator.FlagAll and UnFlagAll; notifies only when it changes.
        /// </summary>
        public Boolean Flagged
        {
            get
            {
                return this.m_bFlagged;
            }
            set
            {
                this.RaisePropertyIFChanged(ref this.m_bFlagged, value, "Flagged");
            }
        }

        public string Value
        {
            get
            {
                if (this.m_bModified)
                {
                    return this.m_CurrentValue;
                }
                else
                {
                    return Translator.Translate(this.ID);
                }
            }
            // Compares with the stored field, which stays null until RefreshValue or a first
            // assignment, not with the live text the getter returns.
            set
            {
                // Only proceed if something has changed
                if (this.RaisePropertyIFChanged(ref this.m_CurrentValue, value, "Value"))
                {
                    // Dirty
                    this.Modified = true;
                }                
            }
        }
        public Boolean Modified
        {
            get
            {
                return m_bModified;
            }
            protected set
            {
                this.RaisePropertyIFChanged(ref this.m_bModified, value, "Modified");
            }
        }

        /// <summary>
        /// With true, the edit is discarded without a Modified notification because the field is
        /// set directly. With false, the stored text is still overwritten while Modified stays
        /// true, so Value then returns the fresh translation.
        /// </summary>
        public void RefreshValue(Boolean resetModifiedFlag)
        {
            // Reset our dirty flag
            if (resetModifiedFlag)
            {
                this.m_bModified = false;
            }

            // Get the value
            this.m_CurrentValue = Translator.Translate(this.ID);

            // Update the UI
            RaisePropertyChanged("Value");
        }

        public override string ToString()
        {
            return this.Value;
        }

        // Datas
        private TranslationId m_Id;
        private string m_CurrentValue;
        private bool m_bModified;
        private bool m_bFlagged;

        // New stuffs
        public string Group
        {
            get
            {
                return TranslationIdHelper.GetGroup(this.m_Id);
            }
        }
        public string Description
        {
            get
            {
                return TranslationIdHelper.GetDescription(this.m_Id);
            }
        }
        public string Original
        {
            get
            {
                return TranslationIdHelper.GetOriginal(this.m_Id);
            }
        }

        public TranslationParameterAttribute[] Parameters
        {
            get
            {
                return TranslationIdHelper.GetParameters(this.m_Id);
            }
        }
    }
}
