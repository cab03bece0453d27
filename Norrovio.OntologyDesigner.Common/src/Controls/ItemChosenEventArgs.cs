/*
 * Event data carrying one chosen item as an untyped object, set at construction and read-only
 * afterwards.
 */
using System;

namespace Norrovio.OntologyDesigner.Common.Controls
{
    public class ItemChosenEventArgs : EventArgs
    {
        public ItemChosenEventArgs(object item)
        {
            Item = item;
        }

        public object Item { get; private set; }
    }
}
