/*
 * Holds a theme's named properties, required assemblies, assets, dictionary includes and card and
 * table art lists. GetValue checks the theme's own property collection first and asks Skin.Current
 * only when the name is absent there. SetValue updates or adds a ThemeProperty owned by this
 * theme, sets DirtyFlag and raises PropertyChanged with the property name. Clone gives a copy its
 * own properties and art lists. FixPropertyOwners must run after properties are loaded or copied
 * so each ThemeProperty points back to its owning theme.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using TORRILOR.Game.Common;
using TORRILOR.Util;

#endregion

namespace TORRILOR.Skinning.Theme
{
    /// <summary>
    /// Defines meta information in the form of (theme) properties used to control the look and feel of a theme.
    /// </summary>
    public class ThemeDefinition : ICloneable
	{
        /// <summary>
        /// Stores the handlers added through PropertyChanged; SetValue raises it with the property
        /// name after every change or addition.
        /// </summary>
        readonly WeakEvent<ThemeDefinition, string> m_PropertyChangedEvent =
            new WeakEvent<ThemeDefinition, string>();
        public event ThemePropertyEvent PropertyChanged
        {
            add { m_PropertyChangedEvent.Add(value); }
            remove { m_PropertyChangedEvent.Remove(value); }
        }

		List<DictionaryInclude> m_Dictionaries;
		RequiredAssemblyCollection m_Assemblies;
        ThemePropertyCollection m_Properties;
		AssetRecordCollection m_AssetMap;

        List<Deck> m_CardDecks;
        List<CardBack> m_CardBacks;
        List<TableFelt> m_TableFelts;
        List<TableBackground> m_TableBackgrounds;

        /// <summary>
        /// Set to true by SetValue on every change or addition; only the DirtyFlag setter clears
        /// it.
        /// </summary>
        bool m_bDirtyFlag;

        public ThemeDefinition()
        {	
            Name = String.Empty;
            Header = new ThemeHeader();
            m_bDirtyFlag = false;

            m_Properties = new ThemePropertyCollection();
            m_Assemblies = new RequiredAssemblyCollection();
            m_AssetMap = new AssetRecordCollection();
            m_Dictionaries = new List<DictionaryInclude>();
            
            m_CardDecks = new List<Deck>();
            m_CardBacks = new List<CardBack>();
            m_TableFelts = new List<TableFelt>();
            m_TableBackgrounds = new List<TableBackground>();
        }

        public string Name
        {
            get;
            set;
        }

        public ThemeHeader Header
        {
            get;
            set;
        }

        public SeatingPlan SeatingPlan
        {
            get;
            set;
        }

        public bool DirtyFlag
        {
            get { return m_bDirtyFlag; }
            set { m_bDirtyFlag = value; }
        }

        /// <summary>
        /// Only decks of the requested size are considered. The name "*" returns the first deck of
        /// that size; otherwise the first deck whose name matches through MatchText is returned, or
        /// null if none match.
        /// </summary>
        public Deck FindDeck(string name, DeckSize size)
        {
            DebugUtil.AssertNotNullOrEmpty(name);

            foreach (Deck deck in m_CardDecks)
            {
                if (deck.Size == size)
                {
                    if (name.Equals("*") ||
                        TORRILOR.Util.StringUtil.MatchText(deck.Name, name))
                    {
                        return deck;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first felt whose name matches, or null; the card-back and background finders
        /// below work the same way.
        /// </summary>
        public TableFelt FindTableFelt(string name)
        {
            DebugUtil.AssertNotNullOrEmpty(name);

            foreach (TableFelt felt in m_TableFelts)
            {
                if (TORRILOR.Util.StringUtil.MatchText(felt.Name, name))
                {
                    return felt;
                }
            }

            return null;
        }

        public CardBack FindCardBack(string name)
        {
            DebugUtil.AssertNotNullOrEmpty(name);

            foreach (CardBack back in m_CardBacks)
            {
                if (TORRILOR.Util.StringUtil.MatchText(back.Name, name))
                {
                    return back;
                }
            }
            return null;
        }

        public TableBackground FindTableBackground(string name)
        {
            DebugUtil.AssertNotNullOrEmpty(name);

            foreach (TableBackground background in m_TableBackgrounds)
            {
                if (TORRILOR.Util.StringUtil.MatchText(background.Name, name))
                {
                    return background;
                }
            }
            return null;
        }

		/// <summary>
		/// Call after loading or replacing Properties so every ThemeProperty's Owner is this theme;
		/// Clone calls it on the copy.
		/// </summary>
		public void FixPropertyOwners()
		{
			m_Properties.FixPropertyNames();
			foreach (ThemeProperty tmp in m_Properties.Values)
			{
				tmp.Owner = this;
			}
		}
		
        /// <summary>
        /// If the theme has the key, the skin is never consulted. A null ThemeProperty yields
        /// defValue, and a null Value yields null. Without the key, Skin.Current answers, and with
        /// no current skin defValue is returned.
        /// </summary>
        public object GetValue(string name, object defValue)
        {
            object result = defValue;

            if (m_Properties != null && m_Properties.ContainsKey(name))
            {
                ThemeProperty value = m_Properties[name];
                if (value != null)
                {
                    result = value.Value;
                }
            }
            else if (Skin.Current != null)
            {
                result = Skin.Current.GetValue(name, defValue);
            }

            return result;
        }

        /// <summary>
        /// Gets a value of type T from the theme resolving in the theme and
        /// then the skin.
        /// </summary>
        /// <param name="name">Name of the property requested.</param>
        /// <param name="defValue">Default value to return if no property found. This will be returned if T is different than that of the value in the theme/skin dictionary.</param>
        /// <returns>value or defaultValue on error</returns>
        public T GetValue<T>(string name, T defValue)
            where T : class
        {
            T result = defValue;
            try
            {
                // A theme value of some other class type yields defValue without trying the skin;
                // errors from either source are logged and defValue returned.
                if (m_Properties != null && m_Properties.ContainsKey(name))
                {
                    ThemeProperty value = m_Properties[name];
                    if (value != null && value.Value != null && value.Value is T)
                    {
                        result = (T)value.Value;
                    }
                }
                else if (Skin.Current != null)
                {
                    result = Skin.Current.GetValue<T>(name, defValue);
                }
            }
            catch (Exception e)
            {
                Log.Error(e);
            }

            return result;
        }
        /// <summary>
        /// An existing property is updated and announced only when val differs. A new name creates
        /// a ThemeProperty owned by this theme, creating the collection first if needed.
        /// </summary>
        public void SetValue(string name, object val)
        {
            if (m_Properties != null && m_Properties.ContainsKey(name))
            {
                ThemeProperty currentProperty = m_Properties[name];
                DebugUtil.AssertNotNull(currentProperty);
                if (currentProperty == null)
                {
                    return;
                }

                // != on object compares references, so two separately boxed equal numbers count as
                // a change and raise PropertyChanged.
                if ( currentProperty.Value != val )
                {

                    currentProperty.SetValue( val );
                    DirtyFlag = true;
                    m_PropertyChangedEvent.Raise(this, name);
                }
            }
            else
            {
                ThemeProperty newProperty = new ThemeProperty();
                newProperty.Name = name;
                newProperty.Value = val;
                newProperty.Owner = this;

                if (m_Properties == null)
                {
                    m_Properties = new ThemePropertyCollection();
                }

                m_Properties.Add(name, newProperty);
                DirtyFlag = true;
                m_PropertyChangedEvent.Raise(this, name);
            }
        }

        /// <summary>
        /// Called when a custom event has fired. The theme coordinator will
        /// then update the value to something else to force a change condition
        /// </summary>
        public void InvalidateValue(string name)
        {
            // Writing a throwaway object and then the old value makes two changes and raises
            // PropertyChanged twice, so listeners re-read a value that ends up the same. A value
            // that came from the skin rather than the theme is added here as a new theme property.
            object val = GetValue(name, null);

            // don't invalidate things we haven't set yet
            if (val != null)
            {
                SetValue(name, new object());
                SetValue(name, val);
            }
        }
        public ThemePropertyCollection Properties
        {
            set { m_Properties = value; }
            get { return m_Properties; }
        }

        public RequiredAssemblyCollection RequiredAssemblies
        {
            set { m_Assemblies = value; }
            get { return m_Assemblies; }
        }

        public AssetRecordCollection Assets
        {
            set { m_AssetMap = value; }
            get { return m_AssetMap; }
        }

        public List<DictionaryInclude> DictionaryIncludes
        {
            set { m_Dictionaries = value; }
            get { return m_Dictionaries; }
        }

        public List<Deck> CardDecks
        {
            set { m_CardDecks = value; }
            get { return m_CardDecks; }
        }
        public List<CardBack> CardBacks
        {
            set { m_CardBacks = value; }
            get { return m_CardBacks; }
        }
        public List<TableFelt> TableFelts
        {
            set { m_TableFelts = value; }
            get { return m_TableFelts; }
        }
        public List<TableBackground> TableBackgrounds
        {
            set { m_TableBackgrounds = value; }
            get { return m_TableBackgrounds; }
        }

        public object Clone()
        {
            // MemberwiseClone copies every field reference, so the clone starts out sharing Name,
            // Header, SeatingPlan, DirtyFlag, the asset map, the dictionary includes and the event
            // holder with the original. The steps below replace the property, assembly and card
            // and table collections.
            ThemeDefinition clone = (ThemeDefinition)this.MemberwiseClone();

            m_PropertyChangedEvent.Clear();

            clone.m_Properties = new ThemePropertyCollection();
            foreach (String name in m_Properties.Keys)
            {
                // Each property is cloned individually, so changing a value on the copy leaves the
                // original unchanged.
                clone.m_Properties.Add(name, (ThemeProperty)m_Properties[name].Clone());
            }
            // The clone gets a copy of the required assemblies of the original.
            clone.m_Assemblies = new RequiredAssemblyCollection();
            clone.m_Assemblies.AddRange(m_Assemblies);

            // Copying the list first gives the clone a separate list, and DeepCloneListItems is
            // then applied to the copy's items.
            clone.CardDecks = new List<Deck>(clone.CardDecks);
            clone.CardDecks.DeepCloneListItems();

            clone.CardBacks = new List<CardBack>(clone.CardBacks);
            clone.CardBacks.DeepCloneListItems();

            clone.TableFelts = new List<TableFelt>(clone.TableFelts);
            clone.TableFelts.DeepCloneListItems();

            clone.TableBackgrounds = new List<TableBackground>(clone.m_TableBackgrounds);
            clone.TableBackgrounds.DeepCloneListItems();

            // Points the cloned properties at the clone rather than at the original.
            clone.FixPropertyOwners();
            return clone;
        }
    }
}
