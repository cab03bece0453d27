using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace Norrovio.OntologyDesigner.Common.Windows
{
	public class BaseDisplayItem
	{
		public bool IsFilteredOut { get; set; }

		public string Name { get; set; }

		public string Description { get; set; }

		public string IconKey { get; set; }

		public ImageSource Image { get; set; }
	}

	/// <summary>
	/// Data carries the underlying value that the dialog returns once the item is chosen.
	/// </summary>
	public class DisplayItem<T> : BaseDisplayItem
	{
		public T Data { get; set; }
	}

    public class DisplayItemFilterInfo
    {
        public DisplayItemFilterInfo(string newName)
        {
            Name = newName;
        }

        public string Name { get; private set; }
    }

	public static class DisplayItemFilter
	{
        /// <summary>
        /// Sets the filtered flag on all items, based on the interpretation of the provided FilterInfo.
        /// </summary>
        /// <param name="list">The display items to set the filtered flag on.</param>
        /// <param name="info">Filter interpretation to filter the items on.</param>
		public static void PerformFiltering(IEnumerable<BaseDisplayItem> list, DisplayItemFilterInfo info)
        {
            foreach (var item in list)
            {
				// A case-insensitive substring match; a null or empty filter shows everything. For
				// example, "tab" keeps "Table" and hides "Folder". A null item name counts as
				// empty, so any non-empty filter hides it.
				item.IsFilteredOut = !string.IsNullOrEmpty(info.Name) && 
					!(item.Name ?? "").ToUpperInvariant().Contains(info.Name.ToUpperInvariant());
            }
        }
	}
}
