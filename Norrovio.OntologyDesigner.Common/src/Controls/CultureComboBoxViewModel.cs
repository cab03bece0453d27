/*
 * Supplies the culture list and the current selection for the culture combo box. The constructor
 * loads every culture description once and sorts them by name. SelectedDescription and LCID are
 * two views of the same selection, so setting either one raises notifications for both. LCID reads
 * -1 when nothing is selected.
 */
using Norrovio.OntologyDesigner.Common.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Norrovio.OntologyDesigner.Common.Controls
{
    public class CultureComboBoxViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        private List<CultureDescription> cultureDescriptions;

        private CultureDescription selectedDescription;

        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
            }
        }

        public CultureComboBoxViewModel()
        {
            cultureDescriptions = Common.CultureDescriptions.Enumerate().ToList();
            // string.CompareTo is culture-sensitive, so the list follows the current culture's
            // collation.
            cultureDescriptions.Sort((a, b) => { return a.Name.CompareTo(b.Name); });
        }

        public IEnumerable<CultureDescription> CultureDescriptions
        {
            get
            {
                return cultureDescriptions;
            }
        }

        public CultureDescription SelectedDescription
        {
            get
            {
                return selectedDescription;
            }
            set
            {
                selectedDescription = value;
                OnPropertyChanged("LCID");
                OnPropertyChanged("SelectedDescription");
            }
        }

        public int LCID
        {
            get
            {
                if (selectedDescription != null)
                {
                    return selectedDescription.LCID;
                }
                return -1;
            }
            set
            {
                var source = from cd in cultureDescriptions where cd.LCID == value select cd;
                // A linear search picks the first match in name order. An unknown LCID such as -1
                // leaves the selection null, so LCID then reads -1 rather than the value that was
                // set.
                selectedDescription = source.FirstOrDefault<CultureDescription>();
                OnPropertyChanged("LCID");
                OnPropertyChanged("SelectedDescription");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    }
}
