/*
 * A named layout built from a given record list (empty by default), marked as not system-provided
 * and as persistent.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using TORRILOR.Service;
using TORRILOR.Util;

namespace CommonUI.Layouts
{
	public class CustomLayout : Layout
	{
		public CustomLayout(string name)
			: this(name, new List<LayoutRecord>())
		{
		}

		public CustomLayout(string name, List<LayoutRecord> records)
			: base(name)
		{
			Records = records;
			IsSystem = false;
			IsPersistent = true;
		}
	}
}
