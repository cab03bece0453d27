/*
 * Signature for a handler that takes a sender and RequestGetRelatedEventArgs and returns a
 * sequence of BaseObject items.
 */
using System.Collections.Generic;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Controller
{
	public delegate IEnumerable<BaseObject> RequestGetRelated(object sender, RequestGetRelatedEventArgs args);
}
