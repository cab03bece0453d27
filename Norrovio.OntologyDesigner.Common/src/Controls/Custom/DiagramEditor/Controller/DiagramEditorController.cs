/*
 * Keeps an in-memory visual model of a stored ontology diagram and edits the model and its stored
 * data together. The constructor turns each stored diagram item into a class or relation node. It
 * then derives the connections from the reference settings of the class properties, so connections
 * are never read from the diagram itself. Registered controls call the Request and Can members by
 * node, slot and connection UID. Most of these update the node or connection lists, the property
 * settings or the diagram items, then pass the change to the controls through the notification
 * helpers. Outside code reports added or removed classes, relations and properties through the
 * public Notify and AddToDiagram methods, and answers open and related-object requests through the
 * two events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Utils;
using Norrovio.Utils.Helpers;
using ObjectHelper = Norrovio.Utils.Helpers.ObjectHelper;

namespace Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Controller {
    public partial class DiagramEditorController : IDiagramEditorController {
        #region Fields

        /// <summary>
        /// Controls added by RegisterControl; every notification helper walks this list in
        /// registration order, and a control can be in it only once.
        /// </summary>
        private readonly List<IDiagramControl> diagramControls;
        /// <summary>
        /// Copy of the definitions passed to the constructor, made with ToList;
        /// DoRebuildVisualNodes searches their content classes and relations by GUID to resolve
        /// stored diagram items.
        /// </summary>
        private readonly List<Definition> definitions;
        /// <summary>
        /// Persisted diagram model: its Items list gains and loses entries as nodes are added and
        /// removed, item positions change in RequestAnchorNode, and view point and zoom change in
        /// NotifyGeometryChanged.
        /// </summary>
        private readonly Diagram diagram;

        /// <summary>
        /// Visual nodes, one per class or relation shown; UIDs are unique within this list and are
        /// how controls address nodes.
        /// </summary>
        private List<BaseNodeData> items;
        /// <summary>
        /// Visual connections, each running from a class property slot to a class slot or a
        /// relation slot; their UIDs are unique within this list and counted apart from node UIDs.
        /// </summary>
        private List<BaseConnectionData> connections;

        /// <summary>
        /// Current selection: a node, a connection or null, exposed through Selected and replaced
        /// by the select and unselect requests.
        /// </summary>
        private IBaseObjectData selected;

        #endregion

        #region Private methods

        #region UID management

        /// <summary>
        /// Returns the smallest non-negative UID no node uses, so freed UIDs are reused. With nodes
        /// 0, 1 and 3 the loop tests 0, 1 and 2 and returns 2. Each test scans the whole list, so
        /// the cost grows with the square of the node count.
        /// </summary>
        private long GetNextNodeUID() {
            long uid = 0;
            while (items.Any(i => i.UID == uid))
                uid++;

            return uid;
        }

        /// <summary>
        /// Same search over connections; connection and node UIDs are counted independently, so a
        /// connection and a node can share a number.
        /// </summary>
        private long GetNextConnectionUID() {
            long uid = 0;
            while (connections.Any(c => c.UID == uid))
                uid++;

            return uid;
        }

        #endregion

        #region Data lookup

        /// <summary>
        /// Finds the node of the relation by reference equality, or null when the relation is not
        /// on the diagram; RescanConnections relies on that null to skip links to objects not
        /// shown.
        /// </summary>
        private RelationData GetDataFor(Relation relation) {
            foreach (BaseNodeData candidate in items) {
                if (candidate is RelationData && ((RelationData)candidate).Relation == relation)
                    return candidate as RelationData;
            }
            return null;
        }

        /// <summary>
        /// Class counterpart of the lookup above, returning the first node that shows the class, or
        /// null.
        /// </summary>
        private ClassData GetDataFor(ContentClass @class) {
            foreach (BaseNodeData candidate in items) {
                if (candidate is ClassData && ((ClassData)candidate).Class == @class)
                    return candidate as ClassData;
            }
            return null;
        }

        #endregion

        #region Nodes and connections reconstruction

        /// <summary>
        /// Rebuilds the node list from the stored diagram items, then the connection list from the
        /// property settings. A stored item whose GUID matches no class or relation in the
        /// definitions gets no node, yet stays in the diagram. SingleOrDefault throws when two
        /// definitions hold objects with the same GUID. Because nodes are added one at a time, they
        /// receive UIDs 0, 1, 2 and onward in diagram order.
        /// </summary>
        private void DoRebuildVisualNodes() {
            // Cleared first so GetNextNodeUID starts from 0 again and no old node stays beside the
            // rebuilt ones.
            items.Clear();
            foreach (BaseDiagramItem baseItem in diagram.Items) {
                if (baseItem is ContentClassDiagramItem) {
                    ContentClassDiagramItem item = baseItem as ContentClassDiagramItem;
                    ContentClass @class =
                        definitions.SelectMany(d => d.ContentClasses)
                                   .Where(c => c.Guid.Value == item.ObjectGuid.Value)
                                   .SingleOrDefault();
                    if (@class != null) {
                        // The position is copied from the stored item; later moves change only the
                        // node's copy until RequestAnchorNode writes it back.
                        ClassData cd = new ClassData(@class, item.Position.Value, GetNextNodeUID());
                        items.Add(cd);
                    }
                } else if (baseItem is RelationDiagramItem) {
                    RelationDiagramItem item = baseItem as RelationDiagramItem;
                    Relation relation =
                        definitions.SelectMany(d => d.Relations)
                                   .Where(r => r.Guid.Value == item.ObjectGuid.Value)
                                   .SingleOrDefault();
                    if (relation != null) {
                        RelationData rd = new RelationData(relation, item.Position.Value, GetNextNodeUID());
                        items.Add(rd);
                    }
                } else
                    throw new InvalidOperationException("Internal error: unsupported diagram item type!");
            }
            // Connections are derived only after every node exists, because RescanConnections
            // links to a target only when GetDataFor finds its node.
            DoRebuildConnections();
        }

        /// <summary>
        /// No control is notified here; the constructor calls DoNotifyRebuild once the full rebuild
        /// is done.
        /// </summary>
        private void DoRebuildConnections() {
            connections.Clear();
            RescanConnections(
                delegate(BaseSlotData src, BaseSlotData dst) {
                    // Every reported link becomes a connection with the next free UID; the list
                    // was just cleared, so only links from this scan are in it.
                    connections.Add(new ConnectionData(src, dst, GetNextConnectionUID()));
                });
        }

        /// <summary>
        /// Reports every link that the settings of the boxed classes' properties hold while both
        /// ends are on the diagram: "ContentClasses" and "InnerContentClasses" join the property to
        /// the class slot of each listed class, "Relation" joins it to the Parents or Children slot
        /// of the relation.
        /// </summary>
        private void RescanConnections(Action<BaseSlotData, BaseSlotData> onConnection) {
            // Only class nodes are scanned as sources, since every link runs from a class
            // property; relation nodes appear only as targets.
            foreach (ClassData classData in items.OfType<ClassData>()) {
                // Slots whose SlotAvailable is false are skipped, so their settings give no
                // connections.
                foreach (PropertySlotData slot in classData.Slots.OfType<PropertySlotData>().Where(s => s.SlotAvailable)) {
                    switch (slot.BaseClass) {
                        case PropertyBaseClassTypes.ParentRelation:
                        case PropertyBaseClassTypes.InnerContents:
                            // ParentRelation properties read the ContentClasses setting and
                            // InnerContents properties read InnerContentClasses; linked objects
                            // that are not ContentClass are dropped by OfType.
                            foreach (ContentClass linked in SettingsHelper.GetLinkedObjects(slot.Property,
                                slot.BaseClass == PropertyBaseClassTypes.ParentRelation ? "ContentClasses" : "InnerContentClasses").OfType<ContentClass>()) {
                                ClassData target = GetDataFor(linked);
                                // A linked class with no node gives no connection; it is reported
                                // once AddToDiagram adds that class and rescans.
                                if (target != null)
                                    onConnection(slot, target.GetSlot());
                            }
                            break;
                        case PropertyBaseClassTypes.Parent:
                        case PropertyBaseClassTypes.Parents:
                        case PropertyBaseClassTypes.Child:
                        case PropertyBaseClassTypes.Children:
                            // All four relation-bound property kinds read the same Relation
                            // setting; the kind only decides which slot of the relation is the
                            // destination.
                            foreach (Relation linked in SettingsHelper.GetLinkedObjects(slot.Property, "Relation").OfType<Relation>()) {
                                RelationData target = GetDataFor(linked);
                                // Parent and Parents properties end at the relation's Parents
                                // slot, Child and Children properties at its Children slot, the
                                // same pairing CanCreateConnection allows.
                                if (target != null)
                                    onConnection(slot, slot.BaseClass == PropertyBaseClassTypes.Parent || slot.BaseClass == PropertyBaseClassTypes.Parents
                                                           ? target.GetParentsSlot()
                                                           : target.GetChildrenSlot());
                            }
                            break;
                    }
                }
            }
        }

        #endregion

        #region Event notifications for attached controls

        /// <summary>
        /// Each helper in this region forwards one event to every registered control in
        /// registration order and changes no state, so each caller decides whether to notify before
        /// or after changing the lists.
        /// </summary>
        private void DoNotifyRebuild() {
            foreach (IDiagramControl control in diagramControls)
                control.NotifyRebuild();
        }

        /// <summary>
        /// Every caller sends this while the node is still in the items list, so a control handling
        /// it can still find the node by UID.
        /// </summary>
        private void DoNotifyNodeRemoving(BaseNodeData item) {
            foreach (IDiagramControl control in diagramControls)
                control.NotifyRemovingNode(item);
        }

        private void DoNotifyNodeAdded(BaseNodeData item) {
            foreach (IDiagramControl control in diagramControls)
                control.NotifyAddNode(item);
        }

        /// <summary>
        /// Reports a change of the node's in-memory position only; the stored diagram item is not
        /// changed at that point.
        /// </summary>
        private void DoNotifyNodeMoved(BaseNodeData data) {
            foreach (IDiagramControl control in diagramControls)
                control.NotifyNodeMoved(data);
        }

        private void DoNotifyConnectionAdded(IConnectionData newConnection) {
            foreach (IDiagramControl control in diagramControls)
                control.NotifyAddConnection(newConnection);
        }

        /// <summary>
        /// Every caller sends this before taking the connection out of the list and disposing it.
        /// </summary>
        private void DoNotifyConnectionRemoving(IBaseConnectionData connection) {
            foreach (IDiagramControl control in diagramControls)
                control.NotifyRemovingConnection(connection);
        }

        private void DoNotifySelectionChanged() {
            foreach (IDiagramControl control in diagramControls)
                control.NotifySelectionChanged();
        }

        /// <summary>
        /// Sent after a class node gains or loses a slot through the property notifications.
        /// </summary>
        private void DoNotifyNodeChanged(BaseNodeData item) {
            foreach (IDiagramControl control in diagramControls)
                control.NotifyNodeChanged(item);
        }

        #endregion

        #region Propagation helpers

        /// <summary>
        /// Calls the action once for each class node whose class is the given class or inherits
        /// from it at any depth, passing the property and that node. Example: if C inherits B and B
        /// inherits A, a property of A reaches the nodes of A, B and C, while a property of B
        /// reaches only B and C. Relation nodes are ignored. The property must still be in the
        /// class's Properties, so a removal has to be reported before the property leaves that
        /// list.
        /// </summary>
        private void ProcessAffectedClasses(ContentClass @class, Property property, Action<Property, BaseNodeData> action) {
            ObjectHelper.CheckNotNull(@class, "@class");
            ObjectHelper.CheckNotNull(property, "property");

            if (!@class.Properties.Contains(property)) {
                throw new InvalidOperationException("Internal error: added property does not belong to given class!");
            }

            foreach (BaseNodeData bData in items) {
                if (bData is ClassData) {
                    ContentClass itemClass = (bData as ClassData).Class;
                    ContentClass candidate = itemClass;
                    bool found = false;
                    // Walks up the inheritance chain through InheritGuid until it meets the given
                    // class or reaches a class whose InheritGuid value is null.
                    while (candidate != null && !found) {
                        if (candidate == @class) {
                            found = true;
                        }
                        candidate = candidate.InheritGuid.Value;
                    }
                    if (found) {
                        // Looks the node up again by its class; SingleOrDefault throws if two
                        // nodes show the same class, and the type check below guards the cast in
                        // the actions.
                        BaseNodeData slotParent =
                            items.Where(cd => cd.Data == itemClass).SingleOrDefault();
                        if (slotParent == null) {
                            throw new InvalidOperationException("Internal error: class data is missing for one of diagram items!");
                        }

                        if (!(slotParent is ClassData)) {
                            throw new InvalidOperationException("Internal error: matching class data is of invalid type!");
                        }
                        // The action runs inside the loop over items, so it must not add or remove
                        // nodes; both property actions change only slots and connections.
                        action(property, slotParent);
                    }
                }
            }
        }

        /// <summary>
        /// Removes all connections to and from the removed node.
        /// </summary>
        /// <param name="removed">Removed node.</param>
        private void RemoveConnections(BaseNodeData removed) {
            // The matching connections are copied with ToList first, because removing from the
            // list while a lazy Where still enumerates it would throw.
            List<BaseConnectionData> affectedConnections = this.connections.Where(c => c.DestinationSlot.Parent == removed || c.SourceSlot.Parent == removed).ToList();
            foreach (BaseConnectionData connection in affectedConnections) {
                // Each connection is announced, taken out of the list and then disposed, so
                // controls receive it before it is disposed.
                DoNotifyConnectionRemoving(connection);
                connections.Remove(connection);
                connection.Dispose();
            }
        }

        /// <summary>
        /// Removes all connections to and from the removed slot.
        /// </summary>
        /// <param name="removed">Removed slot.</param>
        private void RemoveConnections(BaseSlotData removed) {
            // Same removal, matched by slot identity; NotifyPropertyRemoving uses it before a
            // property slot is removed from its class node.
            List<BaseConnectionData> affectedConnections = this.connections.Where(c => c.DestinationSlot == removed || c.SourceSlot == removed).ToList();
            foreach (BaseConnectionData connection in affectedConnections) {
                DoNotifyConnectionRemoving(connection);
                connections.Remove(connection);
                connection.Dispose();
            }
        }

        /// <summary>
        /// Removes given connection.
        /// </summary>
        /// <param name="connection">Connection to remove.</param>
        private void RemoveConnection(BaseConnectionData connection) {
            // Single-connection form of the steps above, in the same announce, remove, dispose
            // order.
            DoNotifyConnectionRemoving(connection);
            connections.Remove(connection);
            connection.Dispose();
        }

        /// <summary>
        /// Flags describing one end of a possible connection, filled by GetSlotDescription and
        /// compared in pairs by CanCreateConnection and RequestCreateConnection. A flag that does
        /// not apply to the node or slot kind stays false, because a new struct starts with every
        /// field false.
        /// </summary>
        private struct SlotDescription {
            /// <summary>
            /// Read-only state of the node's object, not of the slot's property.
            /// </summary>
            public bool IsReadOnly { get; set; }
            public bool IsClass { get; set; }
            /// <summary>
            /// IsContentClass and IsInnerContentClass split class nodes by ClassType; any other
            /// class type leaves both false.
            /// </summary>
            public bool IsContentClass { get; set; }
            public bool IsInnerContentClass { get; set; }

            public bool SlotIsClass { get; set; }
            public bool SlotIsProperty { get; set; }
            /// <summary>
            /// SlotIsNodeParent marks a ParentRelation property, SlotIsInnerContents an
            /// InnerContents property.
            /// </summary>
            public bool SlotIsNodeParent { get; set; }
            public bool SlotIsInnerContents { get; set; }

            public bool IsRelation { get; set; }
            public bool SlotIsRelationChild { get; set; }
            public bool SlotIsRelationParent { get; set; }

            /// <summary>
            /// SlotIsClassParent covers Parent and Parents properties, SlotIsClassChild covers
            /// Child and Children; SlotParentChildIsAttached is true when such a property already
            /// references a relation.
            /// </summary>
            public bool SlotIsClassParent { get; set; }
            public bool SlotIsClassChild { get; set; }
            public bool SlotParentChildIsAttached { get; set; }

            /// <summary>
            /// Read-only state of the property behind a property slot; false for every other slot.
            /// </summary>
            public bool SlotPropertyIsReadOnly { get; set; }
        }

        /// <summary>
        /// Gets slot description using reference graph.
        /// </summary>
        /// <param name="sourceNode">Source node.</param>
        /// <param name="sourceSlot">Source slot.</param>
        /// <returns>Slot description.</returns>
        private SlotDescription GetSlotDescription(BaseNodeData sourceNode, BaseSlotData sourceSlot) {
            // The flags are assigned in an order that keeps the casts valid: each && runs the
            // PropertySlotData or ClassData cast on its right only after the flag on its left has
            // confirmed that type.
            SlotDescription sd = new SlotDescription();


            sd.IsReadOnly = sourceNode.Data.ReadOnly;

            sd.IsClass = sourceNode is ClassData;
            sd.IsContentClass = sd.IsClass &&
                                new[] {
                                          ContentClassTypes.ContentClass
                                      }.Contains((sourceNode as ClassData).Class.ClassType.Value);
            sd.IsInnerContentClass = sd.IsClass &&
                                     new[] {
                                               ContentClassTypes.InnerContentClass
                                           }.Contains((sourceNode as ClassData).Class.ClassType.Value);

            sd.SlotIsClass = sd.IsClass && sourceSlot is ClassSlotData;
            sd.SlotIsProperty = sd.IsClass && sourceSlot is PropertySlotData;
            sd.SlotPropertyIsReadOnly = sd.SlotIsProperty &&
                                        ((PropertySlotData)sourceSlot).Property.ReadOnly;
            // A property's kind is read from the base class of its property class, not from the
            // slot.
            sd.SlotIsNodeParent = sd.SlotIsProperty &&
                                  ((PropertySlotData)sourceSlot).Property.PropertyClassGuid.Value.
                                      BaseClass.Value ==
                                  PropertyBaseClassTypes.ParentRelation;
            sd.SlotIsInnerContents = sd.SlotIsProperty &&
                                     ((PropertySlotData)sourceSlot).Property.PropertyClassGuid.Value.
                                         BaseClass.Value ==
                                     PropertyBaseClassTypes.InnerContents;
            sd.SlotIsClassParent = sd.SlotIsProperty &&
                                   new[] {
                                             PropertyBaseClassTypes.Parent,
                                             PropertyBaseClassTypes.Parents
                                         }.Contains(
                                     ((PropertySlotData)sourceSlot).Property.PropertyClassGuid.Value.BaseClass.Value);
            sd.SlotIsClassChild = sd.SlotIsProperty &&
                                  new[] {
                                            PropertyBaseClassTypes.Child,
                                            PropertyBaseClassTypes.Children
                                        }.Contains(
                                    ((PropertySlotData)sourceSlot).Property.PropertyClassGuid.Value.BaseClass.Value);
            // Only relation-bound properties check their Relation setting; a missing setting, a
            // setting of another type or a null value all count as not attached.
            if (sd.SlotIsClassParent || sd.SlotIsClassChild) {
                Property property = ((PropertySlotData)sourceSlot).Property;
                BaseSetting setting =
                    SettingsHelper.GetPropertySetting(property.Settings, property.GetDefinition() as Definition, "Relation");
                sd.SlotParentChildIsAttached = setting != null && setting is RelationReferenceSetting
                                               && ((RelationReferenceSetting)setting).Value.Value != null;
            }

            sd.IsRelation = sourceNode is RelationData;
            // Relation flags are set only for RelationElementSlotData slots, split by the slot's
            // Parents or Children type.
            sd.SlotIsRelationChild = sd.IsRelation && sourceSlot is RelationElementSlotData
                                     && ((sourceSlot as RelationElementSlotData).Type == RelationElementSlotType.Children);
            sd.SlotIsRelationParent = sd.IsRelation && sourceSlot is RelationElementSlotData
                                      && ((sourceSlot as RelationElementSlotData).Type == RelationElementSlotType.Parents);

            return sd;
        }

        #endregion

        #endregion

        #region IDiagramEditorController Members

        /// <summary>
        /// Adds the control and at once sends it the diagram's stored view point and zoom;
        /// registering the same control twice throws.
        /// </summary>
        void IDiagramEditorController.RegisterControl(IDiagramControl control) {
            ObjectHelper.CheckNotNull(control, "control");

            if (diagramControls.Contains(control))
                throw new InvalidOperationException("This control is already registered!");

            diagramControls.Add(control);
            control.NotifySetGeometry(diagram.DiagramPoint.Value, diagram.Zoom.Value);
        }

        /// <summary>
        /// Removes a registered control; throws when the control is not in the list.
        /// </summary>
        void IDiagramEditorController.UnregisterControl(IDiagramControl control) {
            ObjectHelper.CheckNotNull(control, "control");

            if (!diagramControls.Contains(control))
                throw new InvalidOperationException("This control is not registered!");

            diagramControls.Remove(control);
        }

        /// <summary>
        /// Changes only the node's in-memory position and tells the controls; the stored diagram
        /// item keeps its old position until RequestAnchorNode copies the new one. An unknown UID
        /// throws.
        /// </summary>
        void IDiagramEditorController.RequestMoveNode(long nodeUID, Point targetPos) {
            BaseNodeData node = items.Where(i => i.UID == nodeUID).SingleOrDefault();
            if (node == null)
                throw new InvalidOperationException("Internal error: inalid node data!");

            node.Position = targetPos;

            DoNotifyNodeMoved(node);
        }

        /// <summary>
        /// Writes the node's current position into the diagram item whose GUID matches the node's
        /// class or relation, and notifies no control. A node with no matching diagram item throws,
        /// as does any object that is neither a class nor a relation.
        /// </summary>
        void IDiagramEditorController.RequestAnchorNode(long nodeUID) {
            BaseNodeData visualData = items.Where(i => i.UID == nodeUID).SingleOrDefault();
            if (visualData.Data is ContentClass) {
                BaseDiagramItem item =
                    diagram.Items.Where(di => di.ObjectGuid.Value == (visualData.Data as ContentClass).Guid.Value).SingleOrDefault();
                if (item == null)
                    throw new InvalidOperationException("Internal error: no diagram item associated with this object!");

                item.Position.Value = visualData.Position;
            } else if (visualData.Data is Relation) {
                BaseDiagramItem item =
                    diagram.Items.Where(di => di.ObjectGuid.Value == (visualData.Data as Relation).Guid.Value).SingleOrDefault();
                if (item == null)
                    throw new InvalidOperationException("Internal error: no diagram item associated with this object!");

                item.Position.Value = visualData.Position;
            }
            else {
                throw new InvalidOperationException("Internal error: unsupported diagram item!");
            }
        }

        /// <summary>
        /// Removes a node and everything attached to it. Its connections go first, each announced
        /// to the controls, then the node is announced and taken out of the list, and last the
        /// diagram item with the same GUID is dropped. The class or relation itself stays in its
        /// definition; only its place on the diagram goes. Single throws for an unknown UID.
        /// </summary>
        void IDiagramEditorController.RequestRemoveNode(long nodeUID) {
            BaseNodeData node = items.Where(i => i.UID == nodeUID).Single();

            // The GUID is read before anything is removed; it is the only link between the node
            // and its stored diagram item.
            Guid guid;
            if (node is ClassData) {
                guid = (node as ClassData).Class.Guid.Value;
            }
            else if (node is RelationData) {
                guid = (node as RelationData).Relation.Guid.Value;
            }
            else {
                throw new InvalidOperationException("Internal error: invalid removed object!");
            }
            
            // remove connections
            this.RemoveConnections(node);

            // notify controls about removal
            this.DoNotifyNodeRemoving(node);

            // remove the object from visual items
            items.Remove(node);
            
            // remove the object from diagram items
            BaseDiagramItem diagramItemToRemove = this.diagram.Items.Where(i => i.ObjectGuid.Value.Equals(guid)).SingleOrDefault();
            // A missing diagram item is accepted here, so the node still leaves the view.
            if (diagramItemToRemove != null)
                this.diagram.Items.Remove(diagramItemToRemove);
        }

        /// <summary>
        /// Deletes a connection by clearing the property setting that produces it, so a later
        /// rebuild does not bring it back. The request is ignored without error when the source
        /// property or the source node's object is read-only. Controls are told before the settings
        /// change, and the connection is disposed last.
        /// </summary>
        void IDiagramEditorController.RequestDeleteConnection(long connectionUID) {
            BaseConnectionData baseData = connections.Where(c => c.UID == connectionUID).Single();
            // The source node is found through the UID of the slot's parent; Single throws if that
            // node is not in the list.
            BaseNodeData sourceData = items.Where(i => i.UID == baseData.SourceSlot.Parent.UID).Single();
            if ((baseData.SourceSlot is PropertySlotData
                 && (baseData.SourceSlot as PropertySlotData).Property.ReadOnly) ||
                sourceData.Data.ReadOnly)
                return;

            if (baseData is ConnectionData) {
                #region Process object connections

                ConnectionData connection = baseData as ConnectionData;

                DoNotifyConnectionRemoving(connection);

                // Only connections from a property slot change settings; any other ConnectionData
                // is just taken out of the list below.
                if (connection.SourceSlot is PropertySlotData) {
                    #region Set settings

                    PropertySlotData sourceSlot = connection.SourceSlot as PropertySlotData;

                    ClassData parentData = sourceSlot.Parent as ClassData;
                    if (parentData == null)
                        throw new InvalidOperationException("Internal error: invalid parent!");

                    ContentClass parentClass = parentData.Class;
                    Property property = sourceSlot.Property;

                    // The branch follows the property kind, which also chose the setting key when
                    // the connection was derived.
                    switch (property.PropertyClassGuid.Value.BaseClass.Value) {
                        #region Relation setting

                        case PropertyBaseClassTypes.Child:
                        case PropertyBaseClassTypes.Children:
                        case PropertyBaseClassTypes.Parent:
                        case PropertyBaseClassTypes.Parents: {
                            BaseSetting setting =
                                SettingsHelper.GetPropertySetting(property.Settings, property.GetDefinition() as Definition,
                                                                  "Relation");
                            if (setting == null) {
                                throw new InvalidOperationException("Internal error: connection is invalid!");
                            }

                            RelationReferenceSetting relationRef = setting as RelationReferenceSetting;
                            if (relationRef == null) {
                                throw new InvalidOperationException("Internal error: invalid setting type!");
                            }

                            // A relation-bound property holds one relation, so clearing the value
                            // is enough; it also frees the property for a new link in
                            // CanCreateConnection.
                            relationRef.Value.Value = null;

                            break;
                        }

                            #endregion

                            #region Contents setting

                        case PropertyBaseClassTypes.ParentRelation: {
                            BaseSetting setting =
                                SettingsHelper.GetPropertySetting(property.Settings, property.GetDefinition() as Definition,
                                                                  "ContentClasses");
                            if (setting == null) {
                                throw new InvalidOperationException("Internal error: connection is invalid!");
                            }

                            ContentClassReferencesSetting contents = setting as ContentClassReferencesSetting;

                            if (contents == null) {
                                throw new InvalidOperationException("Internal error: invalid setting type!");
                            }

                            // The destination must be a class slot on a class node; its class
                            // identifies the reference to drop.
                            ClassSlotData targetSlot = connection.DestinationSlot as ClassSlotData;
                            if (targetSlot == null) {
                                throw new InvalidOperationException("Internal error: connection is invalid!");
                            }

                            ClassData targetClass = targetSlot.Parent as ClassData;
                            if (targetClass == null) {
                                throw new InvalidOperationException("Internal error: connection is invalid!");
                            }

                            // Single requires exactly one reference to that class in the setting;
                            // none or several throw before anything is removed from it.
                            ContentClassReference toRemove =
                                contents.Classes.Where(r => r.ReferencedClass.Value == targetClass.Class).Single();

                            contents.Classes.Remove(toRemove);

                            break;
                        }

                            #endregion

                            #region Inner contents setting

                        // Same steps as the ParentRelation case, against the InnerContentClasses
                        // setting.
                        case PropertyBaseClassTypes.InnerContents: {
                            BaseSetting setting =
                                SettingsHelper.GetPropertySetting(property.Settings, property.GetDefinition() as Definition,
                                                                  "InnerContentClasses");
                            if (setting == null) {
                                throw new InvalidOperationException("Internal error: connection is invalid!");
                            }

                            InnerContentClassReferencesSetting innerContents = setting as InnerContentClassReferencesSetting;

                            if (innerContents == null) {
                                throw new InvalidOperationException("Internal error: invalid setting type!");
                            }

                            ClassSlotData targetSlot = connection.DestinationSlot as ClassSlotData;
                            if (targetSlot == null) {
                                throw new InvalidOperationException("Internal error: connection is invalid!");
                            }

                            ClassData targetClass = targetSlot.Parent as ClassData;
                            if (targetClass == null) {
                                throw new InvalidOperationException("Internal error: connection is invalid!");
                            }

                            ContentClassReference toRemove =
                                innerContents.Classes.Where(r => r.ReferencedClass.Value == targetClass.Class).Single();

                            innerContents.Classes.Remove(toRemove);

                            break;
                        }

                            #endregion

                        // RescanConnections and RequestCreateConnection make connections only for
                        // the kinds above, so any other kind throws.
                        default:
                            throw new InvalidEnumArgumentException("Internal error: invalid property type attached to slot!");
                    }

                    #endregion
                }

                // The connection leaves the list only after the settings change has succeeded; an
                // exception above leaves it in the list.
                connections.Remove(connection);

                connection.Dispose();

                #endregion
            }
            else {
                throw new InvalidOperationException("Internal error: unsupported connection kind!");
            }
        }

        /// <summary>
        /// Raises RequestOpenItem with the node's class or relation; nothing happens when no
        /// handler is attached.
        /// </summary>
        void IDiagramEditorController.RequestOpenNode(long nodeUID) {
            BaseNodeData item = items.Where(i => i.UID == nodeUID).Single();
            if (item is ClassData) {
                OnRequestOpenItem((item as ClassData).Class);
            } else if (item is RelationData) {
                OnRequestOpenItem((item as RelationData).Relation);
            } else {
                throw new InvalidOperationException("Internal error: invalid item!");
            }
        }

        /// <summary>
        /// A class slot opens its class and a property slot opens its property; any slot of a
        /// relation node opens the relation.
        /// </summary>
        void IDiagramEditorController.RequestOpenSlot(long nodeUID, long slotUID) {
            BaseNodeData item = items.Where(i => i.UID == nodeUID).Single();
            if (item is ClassData) {
                BaseSlotData slot = item.GetSlot(slotUID);
                if (slot is ClassSlotData) {
                    OnRequestOpenItem((item as ClassData).Class);
                }
                else if (slot is PropertySlotData) {
                    OnRequestOpenItem((slot as PropertySlotData).Property);
                }
                else {
                    throw new InvalidOperationException("Internal error: invalid slot!");
                }
            }
            else if (item is RelationData) {
                OnRequestOpenItem((item as RelationData).Relation);
            }
            else {
                throw new InvalidOperationException("Internal error: invalid item!");
            }
        }

        /// <summary>
        /// Replaces any earlier selection with the node and tells the controls; an unknown UID
        /// throws and leaves the selection as it was.
        /// </summary>
        void IDiagramEditorController.RequestSelectNode(long nodeUID) {
            selected = items.Where(i => i.UID == nodeUID).Single();
            DoNotifySelectionChanged();
        }

        /// <summary>
        /// Connection counterpart; one field holds both kinds, so a node and a connection are never
        /// selected together.
        /// </summary>
        void IDiagramEditorController.RequestSelectConnection(long connectionUID) {
            selected = connections.Where(c => c.UID == connectionUID).Single();
            DoNotifySelectionChanged();
        }

        /// <summary>
        /// Clears the selection and notifies even when nothing was selected.
        /// </summary>
        void IDiagramEditorController.RequestUnselect() {
            selected = null;
            DoNotifySelectionChanged();
        }

        /// <summary>
        /// Creates a connection by writing the matching reference into the source property's
        /// settings and adding a ConnectionData. Unknown UIDs throw ArgumentException with the
        /// parameter name as message, and any pairing the rules below refuse throws
        /// InvalidOperationException. The source must be a property slot of a writable class node;
        /// the allowed destination depends on the property kind.
        /// </summary>
        void IDiagramEditorController.RequestCreateConnection(long sourceNodeUID, long sourceSlotUID, long destinationNodeUID,
                                                              long destinationSlotUID) {
            BaseNodeData sourceNode = items.Where(i => i.UID == sourceNodeUID).SingleOrDefault();
            if (sourceNode == null)
                throw new ArgumentException("sourceNodeUID");

            BaseSlotData sourceSlot = sourceNode.GetSlot(sourceSlotUID);
            if (sourceSlot == null)
                throw new ArgumentException("sourceSlotUID");

            BaseNodeData destinationNode = items.Where(i => i.UID == destinationNodeUID).SingleOrDefault();
            if (destinationNode == null)
                throw new ArgumentException("destinationNodeUID");

            BaseSlotData destinationSlot = destinationNode.GetSlot(destinationSlotUID);
            if (destinationSlot == null)
                throw new ArgumentException("destinationSlotUID");

            // A node cannot link to itself, not even between two of its own slots.
            if (sourceNode == destinationNode || sourceSlot == destinationSlot) {
                throw new InvalidOperationException("Internal error: cannot create connection!");
            }

            SlotDescription srcInfo = GetSlotDescription(sourceNode, sourceSlot);
            SlotDescription dstInfo = GetSlotDescription(destinationNode, destinationSlot);

            // Only the node's read-only flag is tested here; SlotPropertyIsReadOnly is tested in
            // CanCreateConnection.
            if (srcInfo.IsReadOnly) {
                throw new InvalidOperationException("Internal error: cannot create connections in read-only objects!");
            }

            if (srcInfo.IsClass) {
                #region What is the source?

                if (srcInfo.SlotIsProperty) {
                    // ParentRelation property: the destination node must be a plain content class,
                    // which is added to the ContentClasses setting.
                    if (srcInfo.SlotIsNodeParent) {
                        #region Content class

                        ClassData dstNodeData = destinationNode as ClassData;
                        if (dstNodeData == null)
                            throw new InvalidOperationException("Internal error: cannot create connection!");

                        if (!new[]{ContentClassTypes.ContentClass}.Contains(dstNodeData.Class.ClassType.Value))
                            throw new InvalidOperationException("Internal error: cannot create connection!");

                        PropertySlotData slotData = sourceSlot as PropertySlotData;
                        if (slotData == null)
                            throw new InvalidOperationException("Internal error: cannot create connection!");

                        // When the property has no ContentClasses setting yet, one is created with
                        // that key and added to the property; existing references are kept, so one
                        // property can list several classes.
                        ContentClassReferencesSetting setting = SettingsHelper.GetPropertySetting(slotData.Property.Settings, slotData.Property.GetDefinition() as Definition, "ContentClasses") as ContentClassReferencesSetting;
                        if (setting == null) {
                            setting = new ContentClassReferencesSetting(false);
                            setting.Key.Value = "ContentClasses";
                            slotData.Property.Settings.Add(setting);
                        }

                        ContentClassReference reference = new ContentClassReference(false);
                        reference.ReferencedClass.Value = dstNodeData.Class;

                        setting.Classes.Add(reference);

                        // The new connection is added and announced directly, without a rescan.
                        ConnectionData newConnection = new ConnectionData(sourceSlot, destinationSlot, GetNextConnectionUID());
                        connections.Add(newConnection);

                        DoNotifyConnectionAdded(newConnection);
                        
                        #endregion
                    }
                    else if (srcInfo.SlotIsInnerContents) {
                        #region Inner content class

                        // InnerContents property: same steps with an inner content class as
                        // destination and the InnerContentClasses setting.
                        ClassData dstNodeData = destinationNode as ClassData;
                        if (dstNodeData == null)
                            throw new InvalidOperationException("Internal error: cannot create connection!");

                        if (!new[]{ContentClassTypes.InnerContentClass }.Contains(dstNodeData.Class.ClassType.Value))
                            throw new InvalidOperationException("Internal error: cannot create connection!");

                        PropertySlotData slotData = sourceSlot as PropertySlotData;
                        if (slotData == null)
                            throw new InvalidOperationException("Internal error: cannot create connection!");

                        InnerContentClassReferencesSetting setting = SettingsHelper.GetPropertySetting(slotData.Property.Settings, slotData.Property.GetDefinition() as Definition, "InnerContentClasses") as InnerContentClassReferencesSetting;
                        if (setting == null) {
                            setting = new InnerContentClassReferencesSetting(false);
                            setting.Key.Value = "InnerContentClasses";
                            slotData.Property.Settings.Add(setting);
                        }

                        ContentClassReference reference = new ContentClassReference(false);
                        reference.ReferencedClass.Value = dstNodeData.Class;

                        setting.Classes.Add(reference);

                        ConnectionData newConnection = new ConnectionData(sourceSlot, destinationSlot, GetNextConnectionUID());
                        connections.Add(newConnection);

                        DoNotifyConnectionAdded(newConnection);

                        #endregion
                    }
                    else if (srcInfo.SlotIsClassParent || srcInfo.SlotIsClassChild) {
                        #region Class relations


                        // Parent or Parents properties may end only on a relation's Parents slot
                        // and Child or Children only on its Children slot; for example a Children
                        // property dropped on a Parents slot throws.
                        if (!(srcInfo.SlotIsClassParent && dstInfo.SlotIsRelationParent) &&
                            !(srcInfo.SlotIsClassChild && dstInfo.SlotIsRelationChild))
                            throw new InvalidOperationException("Internal error: cannot create connection!");

                        RelationData dstRelationData = destinationNode as RelationData;
                        if (dstRelationData == null)
                            throw new InvalidOperationException("Internal error: cannot create connection!");

                        if (!(destinationSlot is RelationElementSlotData))
                            throw new InvalidOperationException("Internal error: cannot create connection!");
                            
                        PropertySlotData slotData = sourceSlot as PropertySlotData;
                        if (slotData == null)
                            throw new InvalidOperationException("Internal error: cannot create connection!");

                        RelationReferenceSetting setting = SettingsHelper.GetPropertySetting(slotData.Property.Settings, slotData.Property.GetDefinition() as Definition, "Relation") as RelationReferenceSetting;
                        if (setting == null) {
                            setting = new RelationReferenceSetting(false);
                            setting.Key.Value = "Relation";
                            slotData.Property.Settings.Add(setting);
                        }

                        // A relation-bound property holds a single relation, so an existing link
                        // must first be removed through RequestDeleteConnection.
                        if (setting.Value.Value != null) {
                            throw new InvalidOperationException("Internal error: cannot create connection!");
                        }

                        // Stores the relation itself, which from now on makes
                        // SlotParentChildIsAttached true for this slot.
                        setting.Value.Value = dstRelationData.Relation;

                        ConnectionData newConnection = new ConnectionData(sourceSlot, destinationSlot, GetNextConnectionUID());
                        connections.Add(newConnection);

                        DoNotifyConnectionAdded(newConnection);

                        #endregion
                    }
                    else
                        throw new InvalidOperationException("Internal error: cannot create connection!");
                }
                else
                    throw new InvalidOperationException("Internal error: cannot create connection!");

                #endregion
            }
            else
                throw new InvalidOperationException("Internal error: cannot create connection!");
        }

        /// <summary>
        /// Asks the RequestGetRelated handler for objects related to the node's object and adds
        /// those not yet shown, each 20 units right and down from the one before. Example: from a
        /// node at (100, 50) the first new object goes to (120, 70) and the second to (140, 90);
        /// objects already on the diagram are skipped without moving the offset. A null answer, as
        /// when no handler is attached, adds nothing.
        /// </summary>
        void IDiagramEditorController.RequestAddRelated(long nodeUID) {
            BaseNodeData candidate = items.Where(i => i.UID == nodeUID).Single();
            IEnumerable<BaseObject> related = OnRequestGetRelated(candidate.Data);
            if (related != null) {
                Point startPos = candidate.Position;
                foreach (BaseObject item in related) {
                    if (!items.Any(i => i.Data == item)) {
                        startPos += new Vector(20, 20);
                        AddToDiagram(item, startPos);
                    }
                }
            }
        }

        /// <summary>
        /// Tells whether RequestCreateConnection would accept this pairing, without changing
        /// anything. Unknown UIDs still throw; every other refusal returns false. It also refuses a
        /// second connection between the same two slots and any source property marked read-only.
        /// </summary>
        bool IDiagramEditorController.CanCreateConnection(long sourceNodeUID, long sourceSlotUID, long destinationNodeUID, long destinationSlotUID) {
            BaseNodeData sourceNode = items.Where(i => i.UID == sourceNodeUID).SingleOrDefault();
            if (sourceNode == null)
                throw new ArgumentException("sourceNodeUID");

            BaseSlotData sourceSlot = sourceNode.GetSlot(sourceSlotUID);
            if (sourceSlot == null)
                throw new ArgumentException("sourceSlotUID");

            BaseNodeData destinationNode = items.Where(i => i.UID == destinationNodeUID).SingleOrDefault();
            if (destinationNode == null)
                throw new ArgumentException("destinationNodeUID");

            BaseSlotData destinationSlot = destinationNode.GetSlot(destinationSlotUID);
            if (destinationSlot == null)
                throw new ArgumentException("destinationSlotUID");

            if (sourceNode == destinationNode || sourceSlot == destinationSlot) {
                return false;
            }

            if (connections.Exists(c => c.SourceSlot == sourceSlot && c.DestinationSlot == destinationSlot)) {
                return false;
            }

            SlotDescription srcInfo = GetSlotDescription(sourceNode, sourceSlot);
            SlotDescription dstInfo = GetSlotDescription(destinationNode, destinationSlot);

            if (srcInfo.IsReadOnly || (srcInfo.SlotIsProperty && srcInfo.SlotPropertyIsReadOnly)) {
                return false;
            }

            if (srcInfo.IsClass) {
                if(srcInfo.SlotIsProperty) {
                    // The accepted pairs: a ParentRelation property to a content class's class
                    // slot, an InnerContents property to an inner content class's class slot, and
                    // a relation-bound property not yet attached to the matching Parents or
                    // Children slot of a relation.
                    if ((srcInfo.SlotIsNodeParent && dstInfo.IsContentClass && dstInfo.SlotIsClass) ||
                        (srcInfo.SlotIsInnerContents && dstInfo.IsInnerContentClass && dstInfo.SlotIsClass) ||
                        (srcInfo.SlotParentChildIsAttached == false && (
                            (srcInfo.SlotIsClassParent && dstInfo.IsRelation && dstInfo.SlotIsRelationParent) ||
                            (srcInfo.SlotIsClassChild && dstInfo.IsRelation && dstInfo.SlotIsRelationChild)))){
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Only the read-only flag of the source node's object decides here; the source property's
        /// own flag is tested when RequestDeleteConnection runs.
        /// </summary>
        bool IDiagramEditorController.CanRemoveConnection(long connectionUID) {
            BaseConnectionData baseData = connections.Where(c => c.UID == connectionUID).Single();
            BaseNodeData sourceData = items.Where(i => i.UID == baseData.SourceSlot.Parent.UID).Single();
            return !sourceData.Data.ReadOnly;
        }

        /// <summary>
        /// The hint names what the slot can be joined to. For a class slot, inner content classes
        /// get the inner contents wording and every other type gets the parent relation wording.
        /// </summary>
        string IDiagramEditorController.GetSlotHint(long nodeUID, long slotUID) {
            BaseNodeData node = items.Where(i => i.UID == nodeUID).Single();
            IBaseSlotData slot = node.Slots.Where(s => s.UID == slotUID).Single();
            if (node is ClassData) {
                if (slot is ClassSlotData) {
                    if ((node as ClassData).Class.ClassType.Value == ContentClassTypes.InnerContentClass)
                        return "InnerContents property";
                    return "ParentRelation property";
                }
                else if(slot is PropertySlotData) {
                    // For a property slot the hint names the kind of node or slot it can reach,
                    // following the pairs CanCreateConnection accepts; the line breaks split the
                    // text over two lines.
                    switch ((slot as PropertySlotData).Property.PropertyClassGuid.Value.BaseClass.Value) {
                        case PropertyBaseClassTypes.Child:
                        case PropertyBaseClassTypes.Children:
                            return "Children slot\nof a relation";
                        case PropertyBaseClassTypes.Parent:
                        case PropertyBaseClassTypes.Parents:
                            return "Parents slot\nof a relation";
                        case PropertyBaseClassTypes.ParentRelation:
                            return "A content class";
                        case PropertyBaseClassTypes.InnerContents:
                            return "An inner\ncontent class";
                        default:
                            throw new InvalidEnumArgumentException("Unsupported property base class type!");
                    }
                }
            }
            else if (node is RelationData && slot is RelationElementSlotData) {
                // A relation slot's hint names the property kinds that can end on it.
                switch ((slot as RelationElementSlotData).Type) {
                    case RelationElementSlotType.Children:
                        return "Child or Children\nproperty";
                    case RelationElementSlotType.Parents:
                        return "Parent or Parents\nproperty";
                    default:
                        throw new InvalidEnumArgumentException("Unsupported relation slot kind!");
                }
            }
            // Reached for a class-node slot of any other kind, or for a relation-node slot that is
            // not a RelationElementSlotData.
            throw new InvalidOperationException("Internal error: Cannot get hint for a slot!");
        }

        /// <summary>
        /// Stores the view point and zoom in the diagram and notifies no control; controls
        /// registered later receive these values in RegisterControl.
        /// </summary>
        void IDiagramEditorController.NotifyGeometryChanged(Point diagramPoint, int zoomFactor) {
            diagram.DiagramPoint.Value = diagramPoint;
            diagram.Zoom.Value = zoomFactor;
        }

        /// <summary>
        /// The live node list is returned, not a copy, so callers see later additions and removals.
        /// </summary>
        IEnumerable<IBaseNodeData> IDiagramEditorController.Nodes {
            get { return items; }
        }

        IEnumerable<IBaseConnectionData> IDiagramEditorController.Connections {
            get { return connections; }
        }

        IBaseObjectData IDiagramEditorController.Selected {
            get { return selected; }
        }

        #endregion

        #region Public events

        /// <summary>
        /// Raised through OnRequestOpenItem when a node or slot is opened; the handler receives the
        /// class, relation or property.
        /// </summary>
        public event RequestOpenItemDelegate RequestOpenItem;
        public event RequestGetRelated RequestGetRelated;

        public void OnRequestOpenItem(BaseObject obj) {
            if(RequestOpenItem != null)
                RequestOpenItem(this, new RequestOpenItemEventArgs(obj));
        }

        /// <summary>
        /// Returns null when no handler is attached; with several handlers attached, the result of
        /// the last one invoked is returned, as with any multicast delegate.
        /// </summary>
        public IEnumerable<BaseObject> OnRequestGetRelated(BaseObject obj) {
            return RequestGetRelated == null
                ? null
                : RequestGetRelated(this, new RequestGetRelatedEventArgs(obj));
        }

        #endregion

        #region Public interface

        /// <summary>
        /// Checks both arguments, copies the definitions and builds the nodes and connections from
        /// the diagram before any control can register.
        /// </summary>
        public DiagramEditorController(Diagram diagram, IEnumerable<Definition> definitions) {
            ObjectHelper.CheckNotNull(diagram, "diagram");
            ObjectHelper.CheckNotNull(definitions, "definitions");

            diagramControls = new List<IDiagramControl>();

            this.diagram = diagram;
            this.definitions = definitions.ToList();
            items = new List<BaseNodeData>();
            connections = new List<BaseConnectionData>();
            selected = null;

            DoRebuildVisualNodes();

            DoNotifyRebuild();
        }

        /// <summary>
        /// Notifies controller about a given class removal.
        /// </summary>
        /// <param name="class">Removed class.</param>
        public void NotifyRemovingObject(ContentClass @class) {
            // Unlike RequestRemoveNode this does not require a node: when the class is not shown,
            // only a diagram item with its GUID is dropped, if one exists. When it is shown, its
            // connections are removed and announced first, then the node.
            ClassData data = items.OfType<ClassData>().Where(c => c.Class == @class).SingleOrDefault();
            if (data != null) {
                // remove connections
                this.RemoveConnections(data);

                // notify controls about removal
                DoNotifyNodeRemoving(data);

                // remove the object from visual items
                items.Remove(data);
            }

            // remove the object from diagram items
            BaseDiagramItem diagramItemToRemove = this.diagram.Items.Where(i => i.ObjectGuid.Value == @class.Guid.Value).SingleOrDefault();
            if (diagramItemToRemove != null)
                this.diagram.Items.Remove(diagramItemToRemove);
        }

        /// <summary>
        /// Notifies controller about a given relation removal.
        /// </summary>
        /// <param name="relation">Removed relation.</param>
        public void NotifyRemovingObject(Relation relation) {
            // Relation counterpart of the method above, with the same order of steps.
            RelationData data = items.OfType<RelationData>().Where(r => r.Relation == relation).SingleOrDefault();
            if (data != null) {
                // remove connections
                this.RemoveConnections(data);

                // notify controls about removal
                DoNotifyNodeRemoving(data);

                // remove the object from visual items
                items.Remove(data);
            }

            // remove the object from diagram items
            BaseDiagramItem diagramItemToRemove = this.diagram.Items.Where(i => i.ObjectGuid.Value == relation.Guid.Value).SingleOrDefault();
            if (diagramItemToRemove != null)
                this.diagram.Items.Remove(diagramItemToRemove);
        }

        /// <summary>
        /// Adds a slot for the new property to the node of the class and to the node of every shown
        /// class inheriting from it, and tells the controls about each changed node. No connection
        /// is created for the new slot here.
        /// </summary>
        public void NotifyPropertyAdded(ContentClass @class, Property property) {
            ProcessAffectedClasses(@class, property, delegate(Property prop, BaseNodeData classData) {
                                                         (classData as ClassData).AddSlot(prop);
                                                         DoNotifyNodeChanged(classData);
                                                     });
        }

        /// <summary>
        /// For each affected node the slot's connections are removed and announced before the slot
        /// itself, so no connection is left pointing at a removed slot. Must be called while the
        /// property is still in the class's Properties.
        /// </summary>
        public void NotifyPropertyRemoving(ContentClass @class, Property property) {
            ProcessAffectedClasses(@class, property, delegate(Property prop, BaseNodeData classData) {
                                                         RemoveConnections((classData as ClassData).GetSlot(prop));
                                                         (classData as ClassData).RemoveSlot(prop);
                                                         DoNotifyNodeChanged(classData);
                                                     });
        }

        /// <summary>
        /// Adds a new object to the diagram at point (0, 0).
        /// </summary>
        /// <param name="selectedData">Object to add.</param>
        public void AddToDiagram(BaseObject selectedData) {
            // Uses the origin as placement.
            AddToDiagram(selectedData, new Point(0, 0));
        }

        /// <summary>
        /// Adds a new object to the diagram.
        /// </summary>
        /// <param name="selectedData">Object to add.</param>
        /// <param name="placement">Placement to use.</param>
        public void AddToDiagram(BaseObject selectedData, Point placement) {
            // An object already shown is ignored, so calling this twice for one object adds a
            // single node.
            if (items.Where(i => i.Data == selectedData).Any())
                return;

            if (selectedData is ContentClass) {
                ContentClass @class = selectedData as ContentClass;
                ClassData data = new ClassData(@class, placement, GetNextNodeUID());
                items.Add(data);

                // Controls hear about the node before its diagram item exists and before any of
                // its connections are added.
                DoNotifyNodeAdded(data);

                // The stored item records only the object's GUID and placement;
                // DoRebuildVisualNodes uses that GUID to find the object again.
                ContentClassDiagramItem item = new ContentClassDiagramItem(false);
                item.ObjectGuid.Value = @class.Guid.Value;
                item.Position.Value = placement;
                diagram.Items.Add(item);
            }
            else if (selectedData is Relation) {
                Relation relation = selectedData as Relation;
                RelationData data = new RelationData(relation, placement, GetNextNodeUID());
                items.Add(data);

                DoNotifyNodeAdded(data);

                RelationDiagramItem item = new RelationDiagramItem(false);
                item.ObjectGuid.Value = relation.Guid.Value;
                item.Position.Value = placement;
                diagram.Items.Add(item);
            } else
                throw new InvalidOperationException("Internal error: unsupported diagram item!");

            // Rescans every class, not just the new node, because the new object can be the target
            // of links from classes already shown as well as the source of its own links; only
            // slot pairs not yet connected get a new, announced connection.
            RescanConnections(
                delegate(BaseSlotData input, BaseSlotData output) {
                    if (!connections.Any(c => c.SourceSlot == input && c.DestinationSlot == output)) {
                        ConnectionData newConnection = new ConnectionData(input, output, GetNextConnectionUID());
                        connections.Add(newConnection);

                        DoNotifyConnectionAdded(newConnection);
                    }
                });
        }

        #endregion
    }
}
