/*
 * Turns one history entry into a display row with a description, a local time string, an icon
 * resource key, and a flag marking it for undo. Changing that flag raises notifications for both
 * the flag and the visibility derived from it.
 */
using System.Windows;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Common.Common;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Utils;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies
{
    public class HistoryEntryProxy : System.ComponentModel.INotifyPropertyChanged
    {
        private bool selectedForUndo;

        public HistoryEntryProxy(BaseHistoryEntry entry)
        {
            // Every row starts unselected.
            this.selectedForUndo = false;

            this.DisplayName = entry.Description;
            // Only item entries carry an object to choose an icon from; all other entries get the
            // generic member icon.
            if (entry is ItemHistoryEntry)
            {
                var baseObject = (entry as ItemHistoryEntry).BaseObject;
                var icon = GetIconResourceFor(baseObject);
                // Walks up the parent chain until some ancestor maps to an icon. For example, an
                // object with no mapping whose parent is a ContentClass gets the content class
                // icon. The loop ends at the root because GetIconResourceFor(null) returns null.
                while (icon == null && baseObject != null)
                {
                    baseObject = baseObject.GetParent();
                    icon = GetIconResourceFor(baseObject);
                }
                if (icon == null)
                {
                    icon = "MemberIcon";
                }
                this.IconResource = icon;
            }
            else
            {
                this.IconResource = "MemberIcon";
            }
            // "T" is the long time pattern of the current culture, so the text shows only the time
            // of day, and its format varies by culture.
            this.Time = entry.DateTime.ToString("T");
        }

        /// <summary>
        /// The checks run in order and the first match wins, so if one listed type derives from
        /// another, this order decides the icon. A null result makes the constructor try the parent
        /// object.
        /// </summary>
        private string GetIconResourceFor(BaseObject obj)
        {
            if (obj is ContentClass)
            {
                return ImageUtils.GenerateContentClassIconKey(obj as ContentClass); 
            }
            else if (obj is Definition)
            {
                return "DefinitionIcon";
            }
            else if (obj is Diagram)
            {
                return "DiagramIcon";
            }
            else if (obj is Culture)
            {
                return "CultureIcon";
            }
            else if (obj is Enumeration)
            {
                return "EnumerationIcon";
            }
            else if (obj is EnumerationValue)
            {
                return "EnumerationValueIcon";
            }
            else if (obj is PropertyClass)
            {
                return "PropertyClassIcon";
            }
            else if (obj is PropertyGroup)
            {
                return "PropertyGroupIcon";
            }
            else if (obj is Relation)
            {
                return "RelationIcon";
            }
            else if (obj is Property)
            {
                return "PropertyIcon";
            }
            else if(obj is BaseScript)
            {
                return "ScriptIcon";
            }
            else if(obj is OData)
            {
                // Returning a key here, rather than null, stops the parent walk at an OData
                // object.
                return "MemberIcon";
            }
            else
            {
                return null;
            }
        }

        public string DisplayName { get; private set; }
        public string Time { get; private set; }
        public string IconResource { get; private set; }

        public bool SelectedForUndo
        {
            get { return selectedForUndo; }
            set
            {
                selectedForUndo = value;
                OnPropertyChanged("SelectedForUndo");
                // ShowUndoIcon is computed from the flag, so it must be announced as well, or its
                // binding would keep the old value.
                OnPropertyChanged("ShowUndoIcon");
            }
        }

        public Visibility ShowUndoIcon
        {
            get{
                if(selectedForUndo)
                {
                    return Visibility.Visible;
                }
                else
                {
                    // Hidden, unlike Collapsed, keeps the icon's layout space, so rows do not
                    // shift when selection changes.
                    return Visibility.Hidden;
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
            }
        }
    }
}
