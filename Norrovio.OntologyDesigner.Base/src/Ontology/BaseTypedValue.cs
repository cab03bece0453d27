/*
 * Stores a typed value together with a set flag and reports the default while unset. Changes from
 * users, resolvers and undo all end in ChangeValue, which calls OnValueChanging with the old and
 * new stored values before replacing them. Only user changes pass through BeforeUserChange, which
 * refuses read-only values and records a real change in the definition before the value is
 * replaced. Undo restores a state by setting the old value and then unsetting it when it was
 * unset.
 */
using System;

namespace Norrovio.OntologyDesigner.Base.Ontology
{
    /// <summary>
    /// A value of type T. An unset value reads as its default value. Every change goes through
    /// InternalSetValue or InternalUnsetValue.
    /// </summary>
    public abstract class BaseTypedValue<T> : BaseValue
    {
        private readonly T defaultValue;
        private T value;

        protected BaseTypedValue(string xmlName, string uid, BaseValueItemContainer owner)
            : this(xmlName, uid, owner, default(T))
        {
        }

        protected BaseTypedValue(string xmlName, string uid, BaseValueItemContainer owner, T defaultValue)
            : base(xmlName, uid, owner)
        {
            this.defaultValue = defaultValue;
        }

        public T Value
        {
            // With a default of 5, an unset value reads 5 while IsSet stays false.
            get { return IsSet ? value : defaultValue; }
            set { InternalSetValue(value, SetValueOrigins.User); }
        }

        public bool IsSet { get; private set; }

        public override bool IsDefault
        {
            // Setting the value to one equal to the default keeps it default, so it is not saved.
            get { return !IsSet || Equals(value, defaultValue); }
        }

        public override bool IsEqualTo(object obj)
        {
            // Compares the values as read, so an unset value with default 5 equals a value set to
            // 5.
            return obj is BaseTypedValue<T> && Equals(Value, (obj as BaseTypedValue<T>).Value);
        }

        protected virtual void InternalSetValue(T newValue, SetValueOrigins origin)
        {
            if (origin == SetValueOrigins.User)
            {
                // Setting the same value again is not recorded, but a set from unset is, even when
                // it equals the default.
                BeforeUserChange(IsSet && Equals(value, newValue));
            }
            ChangeValue(newValue, true);
        }

        protected void InternalUnsetValue(SetValueOrigins origin)
        {
            if (origin == SetValueOrigins.User)
            {
                BeforeUserChange(!IsSet);
            }
            // Runs even when nothing changes, so OnValueChanging is called with equal old and new
            // values.
            ChangeValue(default(T), false);
        }

        public override string ToString()
        {
            return Value == null ? string.Empty : Value.ToString();
        }

        /// <summary>
        /// Called whenever the stored value changes, before it is replaced.
        /// </summary>
        internal virtual void OnValueChanging(T oldValue, T newValue)
        {
        }

        internal void ResolverSetValue(T newValue)
        {
            InternalSetValue(newValue, SetValueOrigins.Resolver);
        }

        internal void ResolverUnsetValue()
        {
            InternalUnsetValue(SetValueOrigins.Resolver);
        }

        internal override object RawValue
        {
            get { return value; }
        }

        internal override bool RawIsSet
        {
            get { return IsSet; }
        }

        internal override void UndoSetValue(object oldValue, bool isSet)
        {
            // Through the virtual setter, so derived values keep their own state in step.
            InternalSetValue((T)oldValue, SetValueOrigins.Undo);
            // The set is followed by an unset, leaving default(T) stored and IsSet false;
            // OnValueChanging sees both steps.
            if (!isSet)
            {
                InternalUnsetValue(SetValueOrigins.Undo);
            }
        }

        internal override void InternalDispose()
        {
            // Passing default(T) lets a reference value unregister from its target, while the
            // stored value is kept.
            OnValueChanging(value, default(T));
        }

        /// <summary>
        /// A user change: refused on a read-only value; recorded when the value is attached to an
        /// editable definition and really changes.
        /// </summary>
        private void BeforeUserChange(bool unchanged)
        {
            // Checked even for an unchanged value, so a no-op set on a read-only value throws.
            if (ReadOnly)
            {
                throw new InvalidOperationException("Cannot change " + XmlName + ": the object is read-only!");
            }
            BaseDefinition definition = GetDefinition();
            // Recorded before ChangeValue, while the old value is still stored.
            if (!unchanged && definition != null && !definition.ReadOnly)
            {
                definition.RecordValueChange(this);
            }
        }

        private void ChangeValue(T newValue, bool newIsSet)
        {
            // Receives the stored value, not the default that Value reports while unset.
            OnValueChanging(value, newValue);
            value = newValue;
            IsSet = newIsSet;
        }
    }
}
