/*
 * Holds a skin licence's name, title and content. It also says whether the user may accept it and
 * never see it again, which defaults to true. In markup, element content sets Name.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Windows.Markup;

#endregion

namespace TORRILOR.Skinning
{
    [DefaultProperty("Name")]
    [ContentProperty("Name")]	
	public class SkinLicense
	{
        public SkinLicense()
		{
            AllowAcceptAndNeverShowAgain = true;
            Content = String.Empty;
            Name = String.Empty;
			Title = String.Empty;
		}

        public bool AllowAcceptAndNeverShowAgain
        {
            get;
            set;
        }
        
		public string Content
        {
            get;
            set;
        }
        
        public string Name
        {
            get;
            set;
        }
        
		public string Title
        {
            get;
            set;
        }
	}
}
