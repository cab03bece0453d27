// Reference skeleton of the missing framework, validated against all callers (see base-ontology.md)
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using Norrovio.OntologyDesigner.Base.Ontology.Interfaces;

// (the unused namespaces Base, Base.Tools, Base.Persistence, Base.Ontology.Serialization and
//  Base.Ontology.ValueTypes get no placeholder: their unused `using` lines are deleted)

namespace Norrovio.OntologyDesigner.Base.Ontology.Interfaces
{
    public interface ILoadResult { IEnumerable<BaseResolver> Resolvers { get; } }
}

namespace Norrovio.OntologyDesigner.Base.Ontology
{
    public enum XmlStoragePlace
    {
        Attribute = 0, Attributes = Attribute, XmlAttribute = Attribute,
        Element = 1, XmlElement = Element,
        BodyText = 2, InlineXml = 3, MainDocument = 4, NewDocument = 5
    }
    public enum SetValueOrigins { Default, Loading, FromStorage = Loading, User, Undo, Resolver, Merge, Merging, ExplicitMerge }

    public abstract class BaseResolver
    {
        protected BaseResolver(int priority) { Priority = priority; }
        public int Priority { get; private set; }
    }
    public abstract class BaseTypedResolver<V, VT> : BaseResolver where V : BaseTypedValue<VT>
    {
        protected BaseTypedResolver(V value, int priority) : base(priority) { Value = value; }
        protected V Value { get; private set; }
        protected void SetValue(VT newValue) { Value.ResolverSetValue(newValue); }
        protected void UnsetValue() { Value.ResolverUnsetValue(); }
        protected void SetValid(bool valid) { Value.ResolverSetValid(valid); }
    }

    public abstract class BaseLoadingContext
    {
        private readonly List<BaseResolver> resolvers = new List<BaseResolver>();
        public void AddResolver(BaseResolver resolver) { resolvers.Add(resolver); }
        public IEnumerable<BaseResolver> Resolvers { get { return resolvers; } }
    }
    public sealed class LoadingContext : BaseLoadingContext, ILoadResult { }
    public sealed class MergeContext : BaseLoadingContext { }
    public sealed class UndoContext : BaseLoadingContext { }

    public abstract class BaseHistoryEntry { public string Description { get; protected set; } public DateTime DateTime { get; protected set; } }
    public class ItemHistoryEntry : BaseHistoryEntry { public BaseObject BaseObject { get; private set; } }
    public class CompositeHistoryEntry : BaseHistoryEntry { }

    public abstract class BaseObject : INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public virtual string FriendlyName { get { return GetType().Name; } }
        public bool ReadOnly { get { return false; } }
        public bool IsDisposed { get; private set; }
        public bool IsAttached { get { return GetDefinition() != null; } }
        public BaseDefinition GetDefinition() { return null; }
        public object Metadata { get { return GetMetadata(); } }
        protected virtual object GetMetadata() { var d = GetDefinition(); return d == null || d == this ? null : d.Metadata; }
        public void Dispose() { }
    }

    public abstract class BaseValue : BaseObject
    {
        protected BaseValue(string xmlName, string uid, BaseValueItemContainer owner) { }
        public string XmlName { get; private set; }
        public string Uid { get; private set; }
        public BaseValueItemContainer Owner { get; private set; }
        public bool Valid { get; private set; }
        public virtual bool IsDefault { get { return false; } }
        public virtual bool IsEqualTo(object obj) { return false; }
        protected abstract void InternalLoad(XmlDocument xmlDoc, XmlNode rootNode, BaseLoadingContext context);
        protected abstract void InternalSave(XmlDocument xmlDoc, XmlNode rootNode);
        protected abstract void InternalMerge(BaseValue value, MergeContext context);
        protected virtual void InternalPrepareUndoData(UndoContext context) { }
        protected void InternalSetValid(bool valid) { }
        internal void ResolverSetValid(bool valid) { InternalSetValid(valid); }
    }

    public abstract class BaseTypedValue<T> : BaseValue
    {
        protected BaseTypedValue(string xmlName, string uid, BaseValueItemContainer owner) : base(xmlName, uid, owner) { }
        protected BaseTypedValue(string xmlName, string uid, BaseValueItemContainer owner, T defaultValue) : base(xmlName, uid, owner) { }
        public T Value { get { return default(T); } set { InternalSetValue(value, SetValueOrigins.User); } }
        public T DefaultValue { get; private set; }
        public bool IsSet { get; private set; }
        protected virtual void InternalSetValue(T newValue, SetValueOrigins origin) { }
        protected void InternalUnsetValue(SetValueOrigins origin) { }
        internal void ResolverSetValue(T v) { InternalSetValue(v, SetValueOrigins.Resolver); }
        internal void ResolverUnsetValue() { InternalUnsetValue(SetValueOrigins.Resolver); }
        public override string ToString() { return Value == null ? string.Empty : Value.ToString(); }
    }

    public abstract class BaseReferenceValue<T> : BaseTypedValue<T> where T : BaseCollectionItem
    {
        protected BaseReferenceValue(string xmlName, string uid, BaseValueItemContainer owner) : base(xmlName, uid, owner) { }
        protected override void InternalSetValue(T newValue, SetValueOrigins origin) { base.InternalSetValue(newValue, origin); }
    }

    public class SimpleValue<T> : BaseTypedValue<T>
    {
        public SimpleValue(string xmlName, string uid, BaseValueItemContainer owner, XmlStoragePlace storagePlace = XmlStoragePlace.Element, T defaultValue = default(T)) : base(xmlName, uid, owner, defaultValue) { }
        public XmlStoragePlace StoragePlace { get; private set; }
        protected override void InternalLoad(XmlDocument xmlDoc, XmlNode rootNode, BaseLoadingContext context) { }
        protected override void InternalSave(XmlDocument xmlDoc, XmlNode rootNode) { }
        protected override void InternalMerge(BaseValue value, MergeContext context) { }
    }

    public class SimpleStringValue : SimpleValue<string>
    {
        public SimpleStringValue(string xmlName, string uid, BaseValueItemContainer owner, XmlStoragePlace storagePlace = XmlStoragePlace.Element, string defaultValue = null) : base(xmlName, uid, owner, storagePlace, defaultValue) { }
    }

    public abstract class BaseValueItemContainer : BaseObject
    {
        public IEnumerable<BaseValue> Values { get { return null; } }
        public IEnumerable<BaseItem> SubItems { get { return null; } }
    }

    public abstract class BaseItem : BaseValueItemContainer
    {
        public string XmlName { get; protected set; }
    }

    public abstract class BaseCollectionItem : BaseItem
    {
        protected BaseCollectionItem(string xmlNodeName, bool readOnly) { }
        public abstract string UniqueObject { get; }
        public BaseItemCollection ParentCollection { get; internal set; }
        public bool IsReferenced { get { return false; } }
        public IEnumerable<BaseValue> ReferencedByValues { get { return null; } }
    }

    public abstract class BaseSubItem : BaseItem
    {
        protected BaseSubItem(string xmlName, string uid, BaseValueItemContainer parent) { }
        public string Uid { get; private set; }
        public BaseValueItemContainer Parent { get; private set; }
    }

    public abstract class BaseItemCollection : BaseSubItem
    {
        protected BaseItemCollection(string xmlName, string uid, BaseValueItemContainer parent) : base(xmlName, uid, parent) { }
        public abstract IList AsIList();
    }

    public abstract class BaseTypedItemCollection<T> : BaseItemCollection, IEnumerable<T> where T : BaseCollectionItem
    {
        public abstract class BaseChildInfo
        {
            protected BaseChildInfo(string xmlNodeName) { XmlNodeName = xmlNodeName; }
            public string XmlNodeName { get; private set; }
            public abstract Type ItemType { get; }
            public abstract T Create();
        }
        public class ChildInfo<C> : BaseChildInfo where C : T
        {
            private readonly Func<C> factory;
            public ChildInfo(string xmlNodeName, Func<C> factory) : base(xmlNodeName) { this.factory = factory; }
            public override Type ItemType { get { return typeof(C); } }
            public override T Create() { return factory(); }
        }
        protected BaseTypedItemCollection(string xmlName, string uid, BaseValueItemContainer parent) : base(xmlName, uid, parent) { }
        protected abstract IEnumerable<BaseChildInfo> ChildInfos { get; }
        public int Count { get { return 0; } }
        public T this[int index] { get { return null; } }
        public void Add(T item) { }
        public bool Remove(T item) { return false; }
        public void Move(int oldIndex, int newIndex) { }
        public void Clear() { }
        public override IList AsIList() { return null; }
        public IEnumerator<T> GetEnumerator() { yield break; }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public abstract class BaseDefinition : BaseItem
    {
        protected BaseDefinition(string xmlNodeName, bool readOnly) { }
        public ILoadResult Load(string path) { return null; }
        public void Save(string path) { }
        public bool Changed { get; private set; }
        public IEnumerable<BaseHistoryEntry> History { get { return null; } }
        public IEnumerable<UndoContext> Undo() { return null; }
        public void BeginCompositeHistory() { }
        public void EndCompositeHistory(string description) { }
    }
}
