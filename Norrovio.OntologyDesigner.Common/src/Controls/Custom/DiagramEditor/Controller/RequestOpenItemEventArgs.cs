/*
 * Event data naming the ontology object that a handler is asked to open; the object passes a null
 * check in the constructor and cannot be replaced afterwards.
 */
using System;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Controller
{
    public class RequestOpenItemEventArgs : EventArgs
    {
        public RequestOpenItemEventArgs(BaseObject obj)
        {
            ObjectHelper.CheckNotNull(obj, "obj");
            this.Object = obj;
        }

        public BaseObject Object { get; private set; }
    }
}
