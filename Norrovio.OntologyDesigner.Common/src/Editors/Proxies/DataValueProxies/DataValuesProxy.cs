/*
 * Builds and keeps a list of editor proxies, one per data value of a property, which a view can
 * enumerate and watch through CollectionChanged. RebuildDataValues runs from the constructor and
 * from the PropertyClass setter. It looks up requirements for the property class, then either
 * repairs the data values or filters them by requirement key. It wraps each value in the proxy
 * that matches its concrete type and raises a Reset. Changing PropertyName does not rebuild the
 * list; it only renames proxies whose names still match the old requirement names.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.DataValues;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies.DataValueProxies
{
    public class DataValuesProxy : IEnumerable<BaseDataValueProxy>, INotifyCollectionChanged
    {
        /// <summary>
        /// propertyName is the one argument that is not checked for null; it is only passed on to
        /// the requirement lookups.
        /// </summary>
        public DataValuesProxy(IEnumerable<PropertyClass> nativePropertyClasses, DataValues dataValues, string propertyName, PropertyClass propertyClass)
        {
            ObjectHelper.CheckNotNull(dataValues, "dataValues");
            ObjectHelper.CheckNotNull(propertyClass, "propertyClass");
            ObjectHelper.CheckNotNull(nativePropertyClasses, "nativePropertyClasses");
            this.dataValues = dataValues;
            this.propertyClass = propertyClass;
            this.nativePropertyClasses = nativePropertyClasses;
            this.propertyName = propertyName;
            dataValueProxies = new List<BaseDataValueProxy>();
            RebuildDataValues();
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        private List<BaseDataValueProxy> dataValueProxies;

        private DataValues dataValues;
        private IEnumerable<PropertyClass> nativePropertyClasses;
        private PropertyClass propertyClass;

        private string propertyName;
        public PropertyClass PropertyClass
        {
            get
            {
                return this.propertyClass;
            }
            set
            {
                // A null class is rejected with ArgumentException before the field changes, so the
                // proxies built for the previous class stay in place.
                if (value == null)
                    throw new ArgumentException("PropertyClass");
                this.propertyClass = value;
                this.RebuildDataValues();
            }
        }

        public string PropertyName
        {
            get { return this.propertyName; }
            set
            {
                SetPropertyName(value);
            }
        }

        private void RebuildDataValues()
        {
            // Requirements are found only when the current class is one of the native classes,
            // compared with ==; otherwise requirements stays null.
            var nativeClass = nativePropertyClasses.Where(c => c == this.propertyClass).FirstOrDefault();
            List<Specialized.DataValues.DataValueRequirement> requirements = null;
            if (nativeClass != null)
            {
                requirements = DataValueRepository.GetRequirements(nativeClass, this.propertyName);
            }

            List<BaseDataValue> dataValues = new List<BaseDataValue>();

            // The metadata must be a DefinitionMetadata. With any other type, the as cast gives
            // null and reading IsReadOnly throws a NullReferenceException.
            var isReadOnly = (this.dataValues.Metadata as DefinitionMetadata).IsReadOnly;

            if (!isReadOnly)
            {
                // Editable data values are first repaired against the requirements, which may be
                // null here, and then every one of them is shown.
                DataValueRepository.FixDataValues(this.dataValues, requirements, null);
                dataValues = this.dataValues.ToList();
            }
            else
            {
                // Read-only data values are left untouched. Only those whose key matches a
                // requirement are kept, in requirement order, and none are kept when requirements
                // is null. Example: requirement keys A and B with stored keys B and C give a
                // single proxy, for B.
                dataValues = new List<BaseDataValue>();
                if (requirements != null)
                {
                    foreach (var requirement in requirements)
                    {
                        var dataValue = this.dataValues.Where(dv => dv.Key.Value == requirement.Key).FirstOrDefault();
                        if (dataValue != null)
                        {
                            dataValues.Add(dataValue);
                        }
                    }
                }
            }

            // The list is cleared before the loop. If an unsupported type throws partway through,
            // the list keeps only the proxies built before it and no Reset is raised.
            this.dataValueProxies.Clear();
            foreach (var item in dataValues)
            {
                if (item is BooleanDataValue)
                {
                    this.dataValueProxies.Add(new BooleanDataValueProxy(item as BooleanDataValue, !isReadOnly));
                }
                else if (item is DateTimeDataValue)
                {
                    this.dataValueProxies.Add(new DateTimeDataValueProxy(item as DateTimeDataValue, !isReadOnly));
                }
                else if (item is FloatDataValue)
                {
                    this.dataValueProxies.Add(new FloatDataValueProxy(item as FloatDataValue, !isReadOnly));
                }
                else if (item is IntDataValue)
                {
                    this.dataValueProxies.Add(new IntDataValueProxy(item as IntDataValue, !isReadOnly));
                }
                else if (item is LongStringDataValue)
                {
                    this.dataValueProxies.Add(new LongStringDataValueProxy(item as LongStringDataValue, !isReadOnly));
                }
                else if (item is ShortStringDataValue)
                {
                    this.dataValueProxies.Add(new ShortStringDataValueProxy(item as ShortStringDataValue, !isReadOnly));
                }
                else if (item is EnumFlagsDataValue)
                {
                    this.dataValueProxies.Add(new EnumFlagsDataValueProxy(item as EnumFlagsDataValue, !isReadOnly));
                }
                else
                {
                    throw new InvalidOperationException("Unsupported data value type!");
                }
            }
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }


        private void SetPropertyName(string value)
        {
            // No renaming happens when there is no class or the definition is read-only; in that
            // case only the stored name changes.
            if (propertyClass != null && !(dataValues.Metadata as DefinitionMetadata).IsReadOnly)
            {
                var oldRequirements = DataValueRepository.GetRequirements(propertyClass, this.propertyName);
                var newRequirements = DataValueRepository.GetRequirements(propertyClass, value);
                foreach (var proxy in dataValueProxies)
                {
                    // SingleOrDefault throws an InvalidOperationException if two requirements
                    // share one key.
                    var oldRequirement = oldRequirements.Where(r => r.Key == proxy.Key).SingleOrDefault();
                    var newRequirement = newRequirements.Where(r => r.Key == proxy.Key).SingleOrDefault();
                    // Only names that still equal the old requirement's name are replaced, so
                    // names the user has typed survive a property rename.
                    if (proxy.Name == oldRequirement.GetName())
                    {
                        proxy.Name = newRequirement.GetName();
                    }
                }
            }
            // Assigned last, because the old requirements above must be looked up with the
            // previous name.
            this.propertyName = value;
        }

        protected void OnCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            if (CollectionChanged != null)
                CollectionChanged(this, args);
        }

        /// <summary>
        /// Both enumerators hand out the list's own enumerator, so a rebuild during enumeration
        /// makes the next MoveNext throw.
        /// </summary>
        IEnumerator<BaseDataValueProxy> IEnumerable<BaseDataValueProxy>.GetEnumerator()
        {
            return dataValueProxies.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return dataValueProxies.GetEnumerator();
        }
    }
}
