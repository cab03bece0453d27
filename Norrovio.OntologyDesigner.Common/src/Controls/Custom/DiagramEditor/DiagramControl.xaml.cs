/*
 * Draws an editable diagram of class and relation nodes joined by Bézier connections, and turns
 * mouse and keyboard input into requests to an IDiagramEditorController. The controller owns the
 * data and the selection. The control registers with it when assigned, receives Notify calls that
 * add, remove or invalidate its NodeInfo and ConnectionInfo wrappers, and sends Request calls back
 * for selection, moves, new connections, deletes and view changes. Layout is lazy: changes only
 * clear MetricsValid flags, and OnRender rebuilds node metrics and then connection metrics, which
 * read the nodes' slot rectangles, before drawing; hit testing reuses those metrics. A nested
 * Geometry holds the world-to-client transform, and a mouse mode paired with a MouseData object
 * carries pan, node-move and connection-drag gestures from mouse down to mouse up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Globalization;
using Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Controller;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;
using Norrovio.Utils.Wpf;

namespace Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor
{
    /// <summary>
    /// Visual item editor.
    /// </summary>
    public partial class DiagramControl : FrameworkElement, IDiagramControl, INotifyPropertyChanged
    {
		/// <summary>
		/// Controller dependency property.
		/// </summary>
		public static readonly DependencyProperty ControllerProperty = DependencyProperty.Register("Controller", typeof(IDiagramEditorController), typeof(DiagramControl), new PropertyMetadata(null, ControllerPropertyChanged));

		/// <summary>
		/// Connection stroke colors: the normal stroke, the stroke of the selected connection, and
		/// the two that tint a dragged connection and the slots under it when the controller
		/// accepts or rejects the drop target.
		/// </summary>
		private static readonly Color CONNECTION_COLOR = Color.FromArgb(Byte.MaxValue, 0x00, 0x54, 0xA6);
		private static readonly Color SELECTED_CONNECTION_COLOR = Color.FromArgb(Byte.MaxValue, 0xF7, 0x94, 0x1D);
		private static readonly Color VALID_CONNECTION_COLOR = Color.FromArgb(Byte.MaxValue, 0x39, 0xB5, 0x4A);
		private static readonly Color INVALID_CONNECTION_COLOR = Color.FromArgb(Byte.MaxValue, 0xFF, 0x1A, 0x1A);
		/// <summary>
		/// Palette for editable, non-inner class nodes in RenderClass; read-only classes use the
		/// same colors passed through Gray.
		/// </summary>
		private static readonly Color CLASS_HEADER_COLOR = Color.FromArgb(Byte.MaxValue, 0x55, 0xA1, 0xED);
		private static readonly Color CLASS_FOOTER_COLOR = DiagramControl.CLASS_HEADER_COLOR;
		private static readonly Color CLASS_BORDER_COLOR = Color.FromArgb(Byte.MaxValue, 0x2D, 0x7E, 0xCF);
		private static readonly Color CLASS_HEADER_TEXT_COLOR = Color.FromArgb(Byte.MaxValue, Byte.MaxValue, Byte.MaxValue, Byte.MaxValue);
		private static readonly Color CLASS_SLOT_TEXT_COLOR = Color.FromArgb(Byte.MaxValue, 0x21, 0x44, 0x62);
		private static readonly Color CLASS_BACKGROUND_GRADIENT_FROM_COLOR = Color.FromArgb(Byte.MaxValue, Byte.MaxValue, Byte.MaxValue, Byte.MaxValue);
		private static readonly Color CLASS_BACKGROUND_GRADIENT_TO_COLOR = Color.FromArgb(Byte.MaxValue, 0xE8, 0xF3, 0xFE);
		/// <summary>
		/// Inner classes and inner interfaces use this palette, with a flat background instead of
		/// the gradient of ordinary classes.
		/// </summary>
		private static readonly Color INNERCLASS_HEADER_COLOR = Color.FromArgb(Byte.MaxValue, 0xE8, 0xF4, 0xFF);
		private static readonly Color INNERCLASS_FOOTER_COLOR = DiagramControl.INNERCLASS_HEADER_COLOR;
		private static readonly Color INNERCLASS_BORDER_COLOR = Color.FromArgb(Byte.MaxValue, 0xBB, 0xC9, 0xD6);
		private static readonly Color INNERCLASS_HEADER_TEXT_COLOR = Color.FromArgb(Byte.MaxValue, 0x41, 0x69, 0x92);
		private static readonly Color INNERCLASS_SLOT_TEXT_COLOR = Color.FromArgb(Byte.MaxValue, 0x21, 0x44, 0x62);
		private static readonly Color INNERCLASS_BACKGROUND_COLOR = Color.FromArgb(Byte.MaxValue, 0xFB, 0xFD, 0xFF);
		/// <summary>
		/// Relation node palette; its border reuses the connection color, so relations and their
		/// connections share one stroke color.
		/// </summary>
		private static readonly Color RELATION_HEADER_COLOR = Color.FromArgb(Byte.MaxValue, Byte.MaxValue, Byte.MaxValue, Byte.MaxValue);
		private static readonly Color RELATION_FOOTER_COLOR = DiagramControl.RELATION_HEADER_COLOR;
		private static readonly Color RELATION_BORDER_COLOR = DiagramControl.CONNECTION_COLOR;
		private static readonly Color RELATION_HEADER_TEXT_COLOR = Color.FromArgb(Byte.MaxValue, 0x41, 0x69, 0x92);
		private static readonly Color RELATION_SLOT_TEXT_COLOR = Color.FromArgb(Byte.MaxValue, 0x21, 0x44, 0x62);
		private static readonly Color RELATION_BACKGROUND_COLOR = Color.FromArgb(Byte.MaxValue, Byte.MaxValue, Byte.MaxValue, Byte.MaxValue);
		/// <summary>
		/// The selected-node palette overrides the kind and read-only palettes of both classes and
		/// relations.
		/// </summary>
		private static readonly Color NODE_SELECTED_BACKGROUND_COLOR = Color.FromArgb(Byte.MaxValue, 0x20, 0x6F, 0xB3);
		private static readonly Color NODE_SELECTED_BORDER_COLOR = Color.FromArgb(Byte.MaxValue, 0x25, 0x52, 0x79);
		private static readonly Color NODE_SELECTED_HEADER_TEXT_COLOR = Color.FromArgb(Byte.MaxValue, Byte.MaxValue, Byte.MaxValue, Byte.MaxValue);
		private static readonly Color NODE_SELECTED_SLOT_TEXT_COLOR = Color.FromArgb(Byte.MaxValue, 0xEF, 0xF8, 0xFF);
		/// <summary>
		/// Slot circles are filled with the same vertical gradient as the class background and
		/// outlined in the connection color unless a drag recolors them.
		/// </summary>
		private static readonly Color SLOT_BORDER_COLOR = DiagramControl.CONNECTION_COLOR;
		private static readonly Color SLOT_BACKGROUND_GRADIENT_FROM_COLOR = DiagramControl.CLASS_BACKGROUND_GRADIENT_FROM_COLOR;
		private static readonly Color SLOT_BACKGROUND_GRADIENT_TO_COLOR = DiagramControl.CLASS_BACKGROUND_GRADIENT_TO_COLOR;
		/// <summary>
		/// Used for read-only slot text only while the owning node is not selected; a selected node
		/// keeps its own slot text brush.
		/// </summary>
		private static readonly Color SLOT_READONLY_TEXT_COLOR = Color.FromArgb(Byte.MaxValue, 0x7D, 0x7D, 0x7D);

		/// <summary>
		/// This is the nested Geometry type below, not System.Windows.Media.Geometry: inside this
		/// class the nested name takes precedence over the imported one.
		/// </summary>
		private Geometry geometry;
		/// <summary>
		/// Gesture state. Each mode goes with one kind of mouseData: Idle with null, Pan with
		/// PanMouseData, MoveNode with MoveNodeMouseData, and both connection modes with a
		/// BaseCreateConnectionMouseData subclass. The mouse handlers throw when the pair does not
		/// match.
		/// </summary>
		private MouseModes mouseMode;
		private MouseData mouseData;
		/// <summary>
		/// Visual wrappers keyed by node data. NodeComparer orders and matches keys by UID, so two
		/// data objects with the same UID count as one key, and enumeration runs in ascending UID
		/// order, which is also the drawing order.
		/// </summary>
		private SortedDictionary<IBaseNodeData, NodeInfo> nodes;
		/// <summary>
		/// Visual wrappers keyed by the connection data object; the Values order is both the
		/// drawing order and, reversed, the hit-test order.
		/// </summary>
		private Dictionary<IBaseConnectionData, ConnectionInfo> connections;
		/// <summary>
		/// Global dirty flags. Each NodeInfo and ConnectionInfo also has its own MetricsValid flag,
		/// and the Validate methods skip objects whose flag is still set.
		/// </summary>
		private Boolean itemMetricsValid;
		private Boolean connectionMetricsValid;
		/// <summary>
		/// nodeMenu opens on a right click over a node; generalMenu opens on a right click over
		/// empty space.
		/// </summary>
		private ContextMenu nodeMenu;
		private ContextMenu generalMenu;
		/// <summary>
		/// Mirror of controller.Selected, refreshed in NotifySelectionChanged; rendering compares
		/// wrappers against it by reference to pick selected colors.
		/// </summary>
		private ObjectInfo selected;
		/// <summary>
		/// Header icons, loaded once from embedded resources; ValidateNodeMetrics picks one per
		/// class type, and relations always get relationImage.
		/// </summary>
		private BitmapImage classImage;
		private BitmapImage innerClassImage;
		private BitmapImage relationImage;
		private BitmapImage abstractClassImage;
		private BitmapImage interfaceImage;
		private BitmapImage innerInterfaceImage;
		private IDiagramEditorController controller;
		/// <summary>
		/// Commands behind the context menu items; each ignores its parameter and calls the
		/// matching Do method.
		/// </summary>
		private SimpleCommand addRelatedCommand;
		private SimpleCommand switchDerivedPropertiesCommand;
		private SimpleCommand switchNonSlotPropertiesCommand;
		/// <summary>
		/// Both flags feed the metrics constructors and decide which property slots are laid out as
		/// visible rows.
		/// </summary>
		private Boolean showDerivedProperties;
		private Boolean showNonSlotProperties;

		/// <summary>
		/// Raised when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Make diagram control.
		/// </summary>
		public DiagramControl()
		{
			// Focusable lets the Focus call in OnMouseDown succeed, so OnKeyDown can receive the
			// Delete key.
			this.SnapsToDevicePixels = true;
			this.Focusable = true;

			this.geometry = new Geometry();
			this.mouseMode = MouseModes.Idle;
			this.mouseData = null;
			this.controller = null;
			// NodeComparer makes the sorted dictionary compare node keys by UID rather than by
			// reference.
			this.nodes = new SortedDictionary<IBaseNodeData, NodeInfo>(new NodeComparer());
			this.connections = new Dictionary<IBaseConnectionData, ConnectionInfo>();
			this.itemMetricsValid = false;
			this.connectionMetricsValid = false;
			this.selected = null;
			// All property slots are shown until a context menu toggle turns a category off.
			this.showDerivedProperties = true;
			this.showNonSlotProperties = true;

			// The executing assembly is the one holding this control, so the resource names below
			// must match its embedded resource paths; GetManifestResourceStream returns null when
			// a name is not found.
			Assembly assembly = Assembly.GetExecutingAssembly();

			// Each icon follows the same steps: open the resource stream, then set it as
			// StreamSource between BeginInit and EndInit.
			Stream abstractClassStream = assembly.GetManifestResourceStream("Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Resources.abstractClass.png");
			this.abstractClassImage = new BitmapImage();
			this.abstractClassImage.BeginInit();
			this.abstractClassImage.StreamSource = abstractClassStream;
			this.abstractClassImage.EndInit();

			Stream classStream = assembly.GetManifestResourceStream("Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Resources.class.png");
			this.classImage = new BitmapImage();
			this.classImage.BeginInit();
			this.classImage.StreamSource = classStream;
			this.classImage.EndInit();

			Stream innerClassStream = assembly.GetManifestResourceStream("Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Resources.innerClass.png");
			this.innerClassImage = new BitmapImage();
			this.innerClassImage.BeginInit();
			this.innerClassImage.StreamSource = innerClassStream;
			this.innerClassImage.EndInit();

			Stream interfaceStream = assembly.GetManifestResourceStream("Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Resources.interface.png");
			this.interfaceImage = new BitmapImage();
			this.interfaceImage.BeginInit();
			this.interfaceImage.StreamSource = interfaceStream;
			this.interfaceImage.EndInit();

			Stream innerInterfaceStream = assembly.GetManifestResourceStream("Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Resources.innerInterface.png");
			this.innerInterfaceImage = new BitmapImage();
			this.innerInterfaceImage.BeginInit();
			this.innerInterfaceImage.StreamSource = innerInterfaceStream;
			this.innerInterfaceImage.EndInit();

			Stream relationStream = assembly.GetManifestResourceStream("Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Resources.relation.png");
			this.relationImage = new BitmapImage();
			this.relationImage.BeginInit();
			this.relationImage.StreamSource = relationStream;
			this.relationImage.EndInit();

			// The lambdas capture this, so the commands act on this control's current selection
			// and flags.
			this.addRelatedCommand = new SimpleCommand(obj => this.DoAddRelated());
			this.switchDerivedPropertiesCommand = new SimpleCommand(obj => this.DoSwitchDerivedProperties());
			this.switchNonSlotPropertiesCommand = new SimpleCommand(obj => this.DoSwitchNonSlotProperties());

			// Selecting the node on right click comes before this menu opens, and its command
			// reads the selected wrapper.
			this.nodeMenu = new ContextMenu();
			this.nodeMenu.Items.Add(new MenuItem() { Header = "Add related items", Command = this.addRelatedCommand });

			this.generalMenu = new ContextMenu();

			// Clicking the item runs the toggle command; the check mark follows
			// ShowDerivedProperties through the binding, which listens to PropertyChanged on this
			// control.
			MenuItem derivedItem = new MenuItem() { Header = "Show derived properties", Command = this.switchDerivedPropertiesCommand };
			this.generalMenu.Items.Add(derivedItem);
			Binding derivedBinding = new Binding();
			derivedBinding.Source = this;
			derivedBinding.Path = new PropertyPath("ShowDerivedProperties");
			derivedBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
			BindingOperations.SetBinding(derivedItem, MenuItem.IsCheckedProperty, derivedBinding);

			// Same pattern as the derived item, bound to ShowNonSlotProperties.
			MenuItem nonSlotItem = new MenuItem() { Header = "Show non-relational properties", Command = this.switchNonSlotPropertiesCommand };
			this.generalMenu.Items.Add(nonSlotItem);
			Binding nonSlotBinding = new Binding();
			nonSlotBinding.Source = this;
			nonSlotBinding.Path = new PropertyPath("ShowNonSlotProperties");
			nonSlotBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
			BindingOperations.SetBinding(nonSlotItem, MenuItem.IsCheckedProperty, nonSlotBinding);
		}

		/// <summary>
		/// Diagram controller.
		/// </summary>
		public IDiagramEditorController Controller
		{
			get 
			{ 
				// Backed by ControllerProperty; setting it in code or by binding runs
				// ControllerPropertyChanged, which keeps the private controller field in sync.
				return (IDiagramEditorController)this.GetValue(ControllerProperty); 
			}

			set 
			{ 
				this.SetValue(ControllerProperty, value); 
			}
		}

		/// <summary>
		/// Determine whether derived properties are shown.
		/// </summary>
		public Boolean ShowDerivedProperties
		{
			get 
			{ 
				return this.showDerivedProperties; 
			}

			set 
			{ 
				// The setter only stores the flag and raises PropertyChanged; metrics built
				// earlier keep the old flag until something invalidates them. The menu toggle goes
				// through DoSwitchDerivedProperties, which also rebuilds.
				this.showDerivedProperties = value;
				this.OnPropertyChanged("ShowDerivedProperties");
			}
		}

		/// <summary>
		/// Determine whether properties without slots are shown.
		/// </summary>
		public Boolean ShowNonSlotProperties
		{
			get 
			{ 
				return this.showNonSlotProperties; 
			}

			set 
			{ 
				// Like ShowDerivedProperties, this setter does not invalidate any metrics by
				// itself.
				this.showNonSlotProperties = value;
				this.OnPropertyChanged("ShowNonSlotProperties");
			}
		}

		/// <summary>
		/// Static callback of the dependency property; it forwards to the instance, and a null or
		/// non-controller new value becomes a null controller.
		/// </summary>
		private static void ControllerPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			DiagramControl control = d as DiagramControl;
			if (control != null)
			{
				control.ControllerChanged(e.NewValue as IDiagramEditorController);
			}
		}

		/// <summary>
		/// The field changes between the two hooks so that OnBeforeControllerChanged unregisters
		/// from and clears with the old controller, and OnAfterControllerChanged registers with and
		/// rebuilds from the new one.
		/// </summary>
		private void ControllerChanged(IDiagramEditorController newController)
		{
			this.OnBeforeControllerChanged();
			this.controller = newController;
			this.OnAfterControllerChanged();
		}

		/// <summary>
		/// Raise property changed event.
		/// </summary>
		protected void OnPropertyChanged(String name)
		{
			// Raised both by the flag setters and by the Do toggles, which keeps the bound menu
			// check marks current.
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(name));
			}
		}

		/// <summary>
		/// Wraps node data in a ClassInfo or RelationInfo and marks its metrics dirty; layout is
		/// computed at the next render. Adding a key whose UID is already present throws.
		/// </summary>
		private void DoAddNode(IBaseNodeData item)
		{
			if (this.nodes.ContainsKey(item))
			{
				throw new InvalidOperationException("This item is already in the item list!");
			}

			// An object that is both IClassData and IRelationData is handled as a class, because
			// this test comes first.
			if (item is IClassData)
			{
				ClassInfo classInfo = new ClassInfo((IClassData)item);
				this.nodes.Add(item, classInfo);
				this.InvalidateNodeMetrics(classInfo);
				this.InvalidateVisual();
				return;
			}

			if (item is IRelationData)
			{
				RelationInfo relationInfo = new RelationInfo((IRelationData)item);
				this.nodes.Add(item, relationInfo);
				this.InvalidateNodeMetrics(relationInfo);
				this.InvalidateVisual();
				return;
			}

			// Only class and relation data can become nodes.
			throw new InvalidOperationException("Internal error: unsupported item type!");
		}

		/// <summary>
		/// Duplicates are detected by a linear scan for a connection with the same source and
		/// destination slot objects, not by key lookup.
		/// </summary>
		private void DoAddConnection(IBaseConnectionData connection)
		{
			if (this.connections.Values.Any(c => c.Connection.SourceSlot == connection.SourceSlot && c.Connection.DestinationSlot == connection.DestinationSlot))
			{
				throw new InvalidOperationException("Internal error: This connection is already in the connection list!");
			}

			// Only IConnectionData gets a wrapper; any other IBaseConnectionData throws below.
			if (connection is IConnectionData)
			{
				ConnectionInfo connectionInfo = new ConnectionInfo((IConnectionData)connection);
				this.connections.Add(connection, connectionInfo);
				this.InvalidateConnectionMetrics(connectionInfo);
				this.InvalidateVisual();
				return;
			}

			throw new InvalidOperationException("Internal error: unsupported item type!");
		}

		/// <summary>
		/// Removes only the node's wrapper. When the removed node is selected, the control asks the
		/// controller to unselect instead of clearing its own selected field, because selection is
		/// mirrored from the controller.
		/// </summary>
		private void DoRemoveNode(IBaseNodeData item)
		{
			if (!this.nodes.ContainsKey(item))
			{
				throw new InvalidOperationException("Cannot remove item - it is not in the internal list!");
			}

			this.nodes.Remove(item);

			// Reference comparison of the selected wrapper's data with the removed item.
			if (this.controller != null && this.selected != null && this.selected.Data == item)
			{
				this.controller.RequestUnselect();
			}

			this.InvalidateVisual();
		}

		/// <summary>
		/// Same rules as DoRemoveNode, for a connection wrapper.
		/// </summary>
		private void DoRemoveConnection(IBaseConnectionData connection)
		{
			if (!this.connections.ContainsKey(connection))
			{
				throw new InvalidOperationException("Cannot remove connection - it is not in the internal list!");
			}

			this.connections.Remove(connection);

			if (this.controller != null && this.selected != null && this.selected.Data == connection)
			{
				this.controller.RequestUnselect();
			}

			this.InvalidateVisual();
		}

		private Point GetCenter()
		{
			Double width = this.ActualWidth;
			Double height = this.ActualHeight;

			return new Point(width / 2, height / 2);
		}

		/// <summary>
		/// Marks one node dirty and clears the global flag so ValidateNodeMetrics does not return
		/// early at the next render.
		/// </summary>
		private void InvalidateNodeMetrics(NodeInfo visual)
		{
			visual.MetricsValid = false;
			this.itemMetricsValid = false;
			this.InvalidateVisual();
		}

		/// <summary>
		/// Marks every node dirty, used after a rebuild so the layout picks up the current show
		/// flags.
		/// </summary>
		private void InvalidateNodeMetrics()
		{
			foreach (NodeInfo node in this.nodes.Values)
			{
				node.MetricsValid = false;
			}

			this.itemMetricsValid = false;
			this.InvalidateVisual();
		}

		/// <summary>
		/// A moved or changed node shifts its slot rectangles, so every connection attached to an
		/// available slot must recompute its curve. Each such connection has to be in connections
		/// already; the dictionary indexer throws otherwise.
		/// </summary>
		private void InvalidateNodeConnectionMetrics(NodeInfo visual)
		{
			ObjectHelper.CheckNotNull(visual, "visual");

			// Slots with SlotAvailable false contribute no connections here.
			foreach (IBaseConnectionData connection in visual.GetData().Slots.Where(s => s.SlotAvailable).SelectMany(s => s.Connections))
			{
				this.InvalidateConnectionMetrics(this.connections[connection]);
			}
		}

		/// <summary>
		/// Per-connection counterpart of InvalidateNodeMetrics.
		/// </summary>
		private void InvalidateConnectionMetrics(ConnectionInfo connection)
		{
			connection.MetricsValid = false;
			this.connectionMetricsValid = false;
			this.InvalidateVisual();
		}

		/// <summary>
		/// Marks every connection dirty, used by RebuildVisualData.
		/// </summary>
		private void InvalidateConnectionMetrics()
		{
			foreach (ConnectionInfo connection in this.connections.Values)
			{
				connection.MetricsValid = false;
			}

			this.connectionMetricsValid = false;
			this.InvalidateVisual();
		}

		/// <summary>
		/// Registration comes before the rebuild; the rebuild then reads the new controller's Nodes
		/// and Connections.
		/// </summary>
		private void OnAfterControllerChanged()
		{
			if (this.controller != null)
			{
				this.controller.RegisterControl(this);
			}

			this.RebuildVisualData();
		}

		/// <summary>
		/// Unregisters the old controller while it is still in the field, then drops every wrapper.
		/// </summary>
		private void OnBeforeControllerChanged()
		{
			if (this.controller != null)
			{
				this.controller.UnregisterControl(this);
			}

			this.ClearVisualData();
		}

		/// <summary>
		/// Throws away all wrappers and recreates them from the controller, nodes first and then
		/// connections. With no controller the diagram ends up empty. The show-flag toggles also go
		/// through here.
		/// </summary>
		private void RebuildVisualData()
		{
			this.ClearVisualData();

			if (this.controller != null)
			{
				foreach (IBaseNodeData node in this.controller.Nodes)
				{
					this.DoAddNode(node);
				}

				foreach (IBaseConnectionData connection in this.controller.Connections)
				{
					this.DoAddConnection(connection);
				}
			}

			// Marks everything dirty even when nothing was added, so the next render runs both
			// Validate methods.
			this.InvalidateNodeMetrics();
			this.InvalidateConnectionMetrics();
			this.InvalidateVisual();
		}

		/// <summary>
		/// The controller is asked to unselect before the wrappers go, since the selected wrapper
		/// would otherwise point at a discarded object.
		/// </summary>
		private void ClearVisualData()
		{
			if (this.controller != null)
			{
				this.controller.RequestUnselect();
			}

			this.nodes.Clear();
			this.connections.Clear();
			this.InvalidateVisual();
		}

		/// <summary>
		/// Hit test in world coordinates. Nodes are tried first, then connections, each in reverse
		/// drawing order, so the item drawn on top wins and a node wins over a curve passing
		/// beneath it. Returns null over empty space. It reads metrics from the last render.
		/// </summary>
		private MouseItem GetItemOverMouse(Point controlPoint)
		{
			Point worldPoint = this.geometry.ClientToWorld.Transform(controlPoint);

			foreach (NodeInfo node in this.nodes.Values.Reverse())
			{
				NodeMetrics metrics = node.GetMetrics();
				if (metrics.IsMouseOver(worldPoint))
				{
					// The part can be null when the point is inside the node's bounding rectangle
					// but over no title, slot circle or slot text, such as the footer.
					NodePartData part = metrics.GetPartUnderMouse(worldPoint);
					return new NodeMouseItem(node, part);
				}
			}

			foreach (ConnectionInfo connection in this.connections.Values.Reverse())
			{
				if (connection.Metrics.IsMouseOver(worldPoint))
				{
					return new ConnectionMouseItem(connection);
				}
			}

			return null;
		}

		/// <summary>
		/// Builds layout metrics for every dirty node using the current show flags and the node's
		/// current position. It runs at the start of each render and returns at once when nothing
		/// is dirty.
		/// </summary>
		private void ValidateNodeMetrics()
		{
			if (this.itemMetricsValid)
			{
				return;
			}

			foreach (NodeInfo node in this.nodes.Values)
			{
				if (node.MetricsValid)
				{
					continue;
				}

				if (node is ClassInfo)
				{
					ClassInfo classInfo = (ClassInfo)node;
					ImageSource icon;

					if (this.controller != null)
					{
						// Finds the key with the same UID and casts it to the concrete ClassData
						// to read its Type; a key that is not a ClassData throws.
						ClassData classData = this.nodes.Keys.Where(n => n.UID == classInfo.GetData().UID).Single() as ClassData;
						if (classData == null)
						{
							throw new InvalidOperationException("Internal error: invalid data!");
						}

						// Each class type maps to its own icon; any other value throws
						// InvalidEnumArgumentException.
						switch (classData.Type)
						{
							case ContentClassTypes.AbstractClass:
								icon = this.abstractClassImage;
								break;
							case ContentClassTypes.ContentClass:
								icon = this.classImage;
								break;
							case ContentClassTypes.InnerContentClass:
								icon = this.innerClassImage;
								break;
							case ContentClassTypes.InnerContentInterface:
								icon = this.innerInterfaceImage;
								break;
							case ContentClassTypes.Interface:
								icon = this.interfaceImage;
								break;
							default:
								throw new InvalidEnumArgumentException("Internal error: unsupported class type!");
						}
					}
					else
					{
						// Without a controller every class gets the plain class icon.
						icon = this.classImage;
					}

					// Metrics are rebuilt from scratch: slot rows, sizes and rectangles are all
					// derived from the data and the flags in the ClassMetrics constructor.
					classInfo.Metrics = new ClassMetrics(classInfo.Node, this.showDerivedProperties, this.showNonSlotProperties, icon);
					classInfo.MetricsValid = true;
				}
				else if (node is RelationInfo)
				{
					RelationInfo relationInfo = (RelationInfo)node;
					// Relations take the same flags but always the relation icon.
					relationInfo.Metrics = new RelationMetrics(relationInfo.Node, this.showDerivedProperties, this.showNonSlotProperties, this.relationImage);
					relationInfo.MetricsValid = true;
				}
			}

			this.itemMetricsValid = true;
		}

		/// <summary>
		/// Rebuilds curves for dirty connections. It must run after ValidateNodeMetrics because it
		/// reads the endpoint nodes' slot metrics, which is the order OnRender uses.
		/// </summary>
		private void ValidateConnectionMetrics()
		{
			if (this.connectionMetricsValid)
			{
				return;
			}

			foreach (ConnectionInfo item in this.connections.Values)
			{
				if (!item.MetricsValid && item != null)
				{
					// Both endpoint nodes must be in nodes; the indexer throws
					// KeyNotFoundException otherwise.
					NodeInfo sourceNode = this.nodes[item.Connection.SourceSlot.Parent];
					NodeInfo destinationNode = this.nodes[item.Connection.DestinationSlot.Parent];

					// SingleOrDefault gives null when no slot metrics match and throws when two
					// entries share the same slot data.
					BaseSlotMetrics sourceSlot = sourceNode.GetMetrics().Slots.Where(s => s.SlotData == item.Connection.SourceSlot).SingleOrDefault();
					BaseSlotMetrics destinationSlot = destinationNode.GetMetrics().Slots.Where(s => s.SlotData == item.Connection.DestinationSlot).SingleOrDefault();

					// A connection whose endpoint slot is hidden, an InvisibleSlotMetrics, gets
					// InvisibleConnectionMetrics: OnRender does not draw it and hit testing never
					// returns it.
					if (sourceSlot is SlotMetrics && destinationSlot is SlotMetrics)
					{
						item.Metrics = new ConnectionMetrics(item, sourceNode.GetMetrics(), destinationNode.GetMetrics());
					}
					else
					{
						item.Metrics = new InvisibleConnectionMetrics();
					}

					item.MetricsValid = true;
				}
			}
		}

		/// <summary>
		/// Uses the selected wrapper's UID; the node menu path selects the node through the
		/// controller before the menu opens.
		/// </summary>
		private void DoAddRelated()
		{
			if (this.controller != null)
			{
				this.controller.RequestAddRelated(this.selected.Data.UID);
			}
		}

		/// <summary>
		/// Flips the field, rebuilds so metrics use the new flag, then notifies the bound menu
		/// item.
		/// </summary>
		private void DoSwitchNonSlotProperties()
		{
			this.showNonSlotProperties = !this.showNonSlotProperties;
			this.RebuildVisualData();
			this.OnPropertyChanged("ShowNonSlotProperties");
		}

		/// <summary>
		/// Same sequence as DoSwitchNonSlotProperties for derived properties.
		/// </summary>
		private void DoSwitchDerivedProperties()
		{
			this.showDerivedProperties = !this.showDerivedProperties;
			this.RebuildVisualData();
			this.OnPropertyChanged("ShowDerivedProperties");
		}

		/// <summary>
		/// Explicit IDiagramControl members are reachable only through the interface, which the
		/// controller gets from RegisterControl.
		/// </summary>
		void IDiagramControl.NotifyAddNode(IBaseNodeData item)
		{
			this.DoAddNode(item);
			this.InvalidateVisual();
		}

		void IDiagramControl.NotifyAddConnection(IBaseConnectionData connection)
		{
			this.DoAddConnection(connection);
			this.InvalidateVisual();
		}

		void IDiagramControl.NotifyRemovingNode(IBaseNodeData item)
		{
			this.DoRemoveNode(item);
			this.InvalidateVisual();
		}

		void IDiagramControl.NotifyRemovingConnection(IBaseConnectionData connection)
		{
			this.DoRemoveConnection(connection);
			this.InvalidateVisual();
		}

		/// <summary>
		/// A change can alter slot names, visibility and sizes, so the node's own metrics and its
		/// attached connections are both invalidated.
		/// </summary>
		void IDiagramControl.NotifyNodeChanged(IBaseNodeData item)
		{
			NodeInfo node = this.nodes[item];
			this.InvalidateNodeMetrics(node);
			this.InvalidateNodeConnectionMetrics(node);
			this.InvalidateVisual();
		}

		/// <summary>
		/// Same invalidation as for a change: the node's rectangles follow its position, and its
		/// connections follow its slots.
		/// </summary>
		void IDiagramControl.NotifyNodeMoved(IBaseNodeData data)
		{
			NodeInfo node = this.nodes[data];
			this.InvalidateNodeMetrics(node);
			this.InvalidateNodeConnectionMetrics(node);
			this.InvalidateVisual();
		}

		void IDiagramControl.NotifyRebuild()
		{
			this.RebuildVisualData();
		}

		/// <summary>
		/// Mirrors the controller's selection into selected. A selected node or connection must
		/// already have a wrapper, or the indexer throws; a selected object of any other kind
		/// throws below.
		/// </summary>
		void IDiagramControl.NotifySelectionChanged()
		{
			IBaseObjectData selectedData = this.controller.Selected;

			if (selectedData is IBaseNodeData)
			{
				this.selected = this.nodes[(IBaseNodeData)selectedData];
			}
			else if (selectedData is IBaseConnectionData)
			{
				this.selected = this.connections[(IBaseConnectionData)selectedData];
			}
			else if (selectedData == null)
			{
				this.selected = null;
			}
			else
			{
				throw new InvalidOperationException("Internal error: invalid selected object!");
			}

			this.InvalidateVisual();
		}

		/// <summary>
		/// Sets the view from the controller. The ZoomLevel setter throws when zoomFactor is
		/// outside -256 to 256.
		/// </summary>
		void IDiagramControl.NotifySetGeometry(Point diagramPoint, Int32 zoomFactor)
		{
			this.geometry.WorldCenterPoint = diagramPoint;
			this.geometry.ZoomLevel = zoomFactor;
			this.InvalidateVisual();
		}

		/// <summary>
		/// Start pan, move or connect procedures, select and open items.
		/// </summary>
		protected override void OnMouseDown(MouseButtonEventArgs e)
		{
			// Taking focus on any click lets a later Delete key reach OnKeyDown.
			this.Focus();

			Point point = e.GetPosition(this);

			// WPF raises MouseDown with ClickCount 1 for the first press of a double click and 2
			// for the second, so a double click on a title first runs the single-click branch.
			if (e.ClickCount == 1)
			{
				// Presses that arrive while a gesture is running are ignored.
				if (this.mouseMode == MouseModes.Idle)
				{
					if (e.ChangedButton == MouseButton.Left)
					{
						MouseItem item = this.GetItemOverMouse(point);
						if (item == null)
						{
							// A left press on empty space clears the selection and starts a pan
							// with the mouse captured, so the drag keeps working outside the
							// control.
							if (this.controller != null)
							{
								this.controller.RequestUnselect();
							}

							Point worldPoint = this.geometry.ClientToWorld.Transform(point);
							this.mouseMode = MouseModes.Pan;
							// The world point under the cursor at press time is kept for the whole
							// pan; OnMouseMove keeps that point under the cursor.
							this.mouseData = new PanMouseData(worldPoint);
							this.CaptureMouse();
						}
						else if (item is NodeMouseItem)
						{
							NodeMouseItem nodeItem = (NodeMouseItem)item;
							IBaseNodeData nodeData = nodeItem.Node.GetData();
							// Selection goes through the controller, which calls
							// NotifySelectionChanged back. When the press is over no part of the
							// node, the node is only selected and no gesture starts.
							this.controller.RequestSelectNode(nodeData.UID);
							this.InvalidateVisual();

							if (nodeItem.Data != null)
							{
								Point worldPoint = this.geometry.ClientToWorld.Transform(point);

								switch (nodeItem.Data.Part)
								{
									// A single click on slot text does nothing; a double click
									// opens the slot.
									case NodeParts.SlotText:
										break;

									case NodeParts.Title:
										this.mouseMode = MouseModes.MoveNode;
										// Offset from cursor to node position. Example: a node at
										// (100, 100) grabbed at world (110, 105) gives (-10, -5);
										// with the cursor at (200, 150) the requested position is
										// (190, 145).
										Vector offset = nodeItem.Node.GetData().Position - worldPoint;
										this.mouseData = new MoveNodeMouseData(nodeItem.Node, offset);
										break;

									case NodeParts.Slot:
										{
											// SlotPartData.SlotIndex indexes both data Slots and
											// metrics Slots; the two lists line up because the
											// metrics keep an entry for each data slot, hidden
											// ones included.
											SlotPartData slotPart = nodeItem.Data as SlotPartData;

											// An empty hint means OnRender draws no hint text.
											String hint = "";
											if (this.controller != null)
											{
												hint = this.controller.GetSlotHint(nodeItem.Node.Data.UID, nodeItem.Node.GetData().Slots[slotPart.SlotIndex].UID);
											}

											if (nodeItem.Node.GetData() is IClassData)
											{
												IBaseSlotData slot = nodeItem.Node.GetData().Slots[slotPart.SlotIndex];
												SlotMetrics slotMetrics = nodeItem.Node.GetMetrics().Slots[slotPart.SlotIndex] as SlotMetrics;
												if (slotMetrics == null)
												{
													throw new InvalidOperationException("Internal error: invalid slot metrics!");
												}

												// Dragging from a class slot starts a reverse drag,
												// in which the dragged slot will be the destination;
												// dragging from a property slot starts a forward
												// drag, in which it will be the source.
												if (slot is ClassSlotData)
												{
													this.mouseMode = MouseModes.CreateConnectionReverse;
													this.mouseData = new CreateConnectionReverseMouseData(slot, slotMetrics, hint, worldPoint);
												}
												else if (slot is PropertySlotData)
												{
													this.mouseMode = MouseModes.CreateConnection;
													this.mouseData = new CreateConnectionMouseData(slot, slotMetrics, hint, worldPoint);
												}
											}
											else if (nodeItem.Node.GetData() is IRelationData)
											{
												IBaseSlotData slot = nodeItem.Node.GetData().Slots[slotPart.SlotIndex];
												SlotMetrics slotMetrics = nodeItem.Node.GetMetrics().Slots[slotPart.SlotIndex] as SlotMetrics;
												if (slotMetrics == null)
												{
													throw new InvalidOperationException("Internal error: invalid slot metrics!");
												}

												// Only relation element slots start a drag on a
												// relation; pressing any other relation slot starts
												// no gesture.
												if (slot is RelationElementSlotData)
												{
													this.mouseMode = MouseModes.CreateConnectionReverse;
													this.mouseData = new CreateConnectionReverseMouseData(slot, slotMetrics, hint, worldPoint);
												}
											}
											else
											{
												throw new InvalidOperationException("Internal error: invalid node kind!");
											}
										}
										break;

									default:
										throw new InvalidEnumArgumentException("Internal error: Unsupported node part!");
								}
							}
						}
						else if (item is ConnectionMouseItem)
						{
							// Clicking a curve only selects the connection; connections cannot be
							// dragged.
							IConnectionData connection = ((ConnectionMouseItem)item).Connection.Connection;
							if (this.controller != null)
							{
								this.controller.RequestSelectConnection(connection.UID);
							}

							this.InvalidateVisual();
						}
					}
					else if (e.ChangedButton == MouseButton.Middle)
					{
						// A middle press pans from anywhere, even over a node, and does not change
						// the selection.
						Point worldPoint = this.geometry.ClientToWorld.Transform(point);
						this.mouseMode = MouseModes.Pan;
						this.mouseData = new PanMouseData(worldPoint);
						this.CaptureMouse();
					}
					else if (e.ChangedButton == MouseButton.Right)
					{
						// A right press over a connection opens no menu.
						MouseItem item = this.GetItemOverMouse(point);
						if (item is NodeMouseItem)
						{
							IBaseNodeData nodeData = ((NodeMouseItem)item).Node.GetData();
							this.controller.RequestSelectNode(nodeData.UID);

							// Both menus are placed at the click point in control coordinates.
							this.nodeMenu.PlacementRectangle = new Rect(point, new Size(32767, 32767));
							this.nodeMenu.IsOpen = true;
						}
						else if (item == null)
						{
							this.generalMenu.PlacementRectangle = new Rect(point, new Size(32767, 32767));
							this.generalMenu.IsOpen = true;
						}
					}
				}
			}
			else if (e.ClickCount == 2)
			{
				// Double click: on a title it asks the controller to open the node, on slot text
				// it opens that slot; other parts do nothing.
				NodeMouseItem nodeItem = this.GetItemOverMouse(point) as NodeMouseItem;
				if (nodeItem != null && nodeItem.Data != null)
				{
					if (nodeItem.Data.Part == NodeParts.Title)
					{
						if (this.controller != null)
						{
							this.controller.RequestOpenNode(nodeItem.Node.GetData().UID);
						}
					}
					else if (nodeItem.Data.Part == NodeParts.SlotText && this.controller != null)
					{
						this.controller.RequestOpenSlot(nodeItem.Node.GetData().UID, nodeItem.Node.GetData().Slots[((SlotTextPartData)nodeItem.Data).SlotIndex].UID);
					}
				}
			}

			base.OnMouseDown(e);
		}

		/// <summary>
		/// Continue pan, move or connect procedures.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			Point point = e.GetPosition(this);

			// Pan continues while either the left or the middle button is held.
			if (this.mouseMode == MouseModes.Pan)
			{
				if (e.MiddleButton == MouseButtonState.Pressed || e.LeftButton == MouseButtonState.Pressed)
				{
					PanMouseData panData = this.mouseData as PanMouseData;
					if (panData == null)
					{
						throw new InvalidOperationException("Internal error: invalid mouse data!");
					}

					Point worldPoint = this.geometry.ClientToWorld.Transform(point);
					// delta is the cursor's offset from the view center in world units. Example at
					// zoom 0 with the client center at (200, 150) and the world center at (0, 0):
					// a press at client (210, 150) stores (10, 0); moving to (230, 150) gives
					// delta (30, 0), so the center becomes (-20, 0) and client (230, 150) maps
					// back to world (10, 0).
					Point delta = new Point(worldPoint.X - this.geometry.WorldCenterPoint.X, worldPoint.Y - this.geometry.WorldCenterPoint.Y);
					this.geometry.WorldCenterPoint = new Point(panData.WorldMousePoint.X - delta.X, panData.WorldMousePoint.Y - delta.Y);
					this.InvalidateVisual();
				}
				else
				{
					// Leaving pan mode when no button is held covers a release that OnMouseUp
					// never saw.
					this.mouseMode = MouseModes.Idle;
					this.mouseData = null;
				}
			}
			else if (this.mouseMode == MouseModes.MoveNode)
			{
				MoveNodeMouseData moveData = this.mouseData as MoveNodeMouseData;
				if (moveData == null)
				{
					throw new InvalidOperationException("Internal error: invalid mouse data!");
				}

				// The control does not move the node itself; it only asks the controller, on every
				// move event, for the new position.
				Point position = this.geometry.ClientToWorld.Transform(point) + moveData.Offset;
				IBaseNodeData nodeData = moveData.Item.GetData();
				if (this.controller != null)
				{
					this.controller.RequestMoveNode(nodeData.UID, position);
				}
			}
			else if (this.mouseMode == MouseModes.CreateConnection || this.mouseMode == MouseModes.CreateConnectionReverse)
			{
				BaseCreateConnectionMouseData connectionData = this.mouseData as BaseCreateConnectionMouseData;
				if (connectionData == null)
				{
					throw new InvalidOperationException("Internal error: invalid mouse data!");
				}

				NewConnectionState state;
				// Validity is checked only while the cursor is over a slot circle; over anything
				// else the state is Unknown and no slot is highlighted as target.
				NodeMouseItem nodeItem = this.GetItemOverMouse(point) as NodeMouseItem;
				if (nodeItem != null && nodeItem.Data is SlotPartData && this.controller != null)
				{
					Int32 slotIndex = ((SlotPartData)nodeItem.Data).SlotIndex;
					IBaseSlotData targetSlot = nodeItem.Node.GetData().Slots[slotIndex];

					// In a forward drag the dragged slot is the source; in a reverse drag the slot
					// under the cursor is the source and the dragged slot is the destination.
					if (this.mouseMode == MouseModes.CreateConnection)
					{
						state = this.controller.CanCreateConnection(connectionData.Slot.Parent.UID, connectionData.Slot.UID, targetSlot.Parent.UID, targetSlot.UID) ? NewConnectionState.Valid : NewConnectionState.Invalid;
					}
					else
					{
						state = this.controller.CanCreateConnection(targetSlot.Parent.UID, targetSlot.UID, connectionData.Slot.Parent.UID, connectionData.Slot.UID) ? NewConnectionState.Valid : NewConnectionState.Invalid;
					}

					// TargetMetrics lets the node renderers color the slot under the cursor with
					// the same state as the curve.
					connectionData.TargetMetrics = nodeItem.Node.GetMetrics().Slots[slotIndex] as SlotMetrics;
				}
				else
				{
					state = NewConnectionState.Unknown;
					connectionData.TargetMetrics = null;
				}

				connectionData.State = state;
				// The end of the rubber-band curve follows the cursor in world coordinates.
				connectionData.MousePoint = this.geometry.ClientToWorld.Transform(point);
				this.InvalidateVisual();
			}

			base.OnMouseMove(e);
		}

		/// <summary>
		/// Finish pan, move or connect procedures.
		/// </summary>
		protected override void OnMouseUp(MouseButtonEventArgs e)
		{
			Point point = e.GetPosition(this);

			if (this.mouseMode == MouseModes.Pan)
			{
				// A pan ends on release of either the left or the middle button.
				if (e.ChangedButton == MouseButton.Middle || e.ChangedButton == MouseButton.Left)
				{
					this.ReleaseMouseCapture();
					this.mouseMode = MouseModes.Idle;
					this.mouseData = null;

					if (this.controller != null)
					{
						// The controller hears about the final view center only once, when the pan
						// ends, not on each move.
						this.controller.NotifyGeometryChanged(this.geometry.WorldCenterPoint, this.geometry.ZoomLevel);
					}
				}
			}
			else if (this.mouseMode == MouseModes.MoveNode)
			{
				if (e.ChangedButton == MouseButton.Left)
				{
					MoveNodeMouseData moveData = this.mouseData as MoveNodeMouseData;
					if (moveData == null)
					{
						throw new InvalidOperationException("Internal error: invalid mouse data!");
					}

					// The drop fixes the node at its last requested position.
					this.controller.RequestAnchorNode(moveData.Item.GetData().UID);

					this.ReleaseMouseCapture();
					this.mouseMode = MouseModes.Idle;
					this.mouseData = null;
				}
			}
			else if (this.mouseMode == MouseModes.CreateConnection || this.mouseMode == MouseModes.CreateConnectionReverse)
			{
				if (e.ChangedButton == MouseButton.Left)
				{
					BaseCreateConnectionMouseData connectionData = this.mouseData as BaseCreateConnectionMouseData;
					if (connectionData == null)
					{
						throw new InvalidOperationException("Internal error: invalid mouse data!");
					}

					// The drop target is found again here rather than taken from TargetMetrics,
					// and the controller is asked again whether the connection is allowed before
					// creating it.
					NodeMouseItem nodeItem = this.GetItemOverMouse(point) as NodeMouseItem;
					if (nodeItem != null && nodeItem.Data is SlotPartData && this.controller != null)
					{
						IBaseSlotData targetSlot = nodeItem.Node.GetData().Slots[((SlotPartData)nodeItem.Data).SlotIndex];

						if (this.mouseMode == MouseModes.CreateConnection)
						{
							if (this.controller.CanCreateConnection(connectionData.Slot.Parent.UID, connectionData.Slot.UID, targetSlot.Parent.UID, targetSlot.UID))
							{
								this.controller.RequestCreateConnection(connectionData.Slot.Parent.UID, connectionData.Slot.UID, targetSlot.Parent.UID, targetSlot.UID);
							}
						}
						else if (this.controller.CanCreateConnection(targetSlot.Parent.UID, targetSlot.UID, connectionData.Slot.Parent.UID, connectionData.Slot.UID))
						{
							this.controller.RequestCreateConnection(targetSlot.Parent.UID, targetSlot.UID, connectionData.Slot.Parent.UID, connectionData.Slot.UID);
						}
					}

					// A left release always ends the drag, whether or not a connection was
					// created; dropping over anything but an allowed slot does nothing.
					this.ReleaseMouseCapture();
					this.mouseMode = MouseModes.Idle;
					this.mouseData = null;
					this.InvalidateVisual();
				}
			}

			base.OnMouseUp(e);
		}

		/// <summary>
		/// Remove selected object on delete key.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Delete acts only on the current selection and only with a controller; other keys are
			// ignored here.
			if (e.Key == Key.Delete && this.selected != null && this.controller != null)
			{
				if (this.selected is NodeInfo)
				{
					this.controller.RequestRemoveNode(((NodeInfo)this.selected).GetData().UID);
				}
				else if (this.selected is ConnectionInfo)
				{
					ConnectionInfo connection = (ConnectionInfo)this.selected;
					// A connection is deleted only if the controller allows it; a node removal is
					// always requested.
					if (this.controller.CanRemoveConnection(connection.GetData().UID))
					{
						this.controller.RequestDeleteConnection(connection.GetData().UID);
					}
				}
				else
				{
					throw new InvalidOperationException("Internal error: unsupported diagram object!");
				}
			}
		}

		/// <summary>
		/// Draw the diagram: connections under the nodes, the nodes in key order, then the
		/// connection being dragged with its hint. Metrics are validated here, and hit testing
		/// reads the metrics of the last render.
		/// </summary>
		protected override void OnRender(DrawingContext context)
		{
			// A transparent background makes the whole area take mouse input, so empty space can
			// be panned and clicked.
			context.DrawRectangle(Brushes.Transparent, null, new Rect(this.RenderSize));

			// Hit testing between renders depends on these two calls; metrics exist only after a
			// render has validated them.
			this.ValidateNodeMetrics();
			this.ValidateConnectionMetrics();

			// Everything drawn until the Pop is in world coordinates; the transform maps it to the
			// control through the current center and zoom.
			context.PushTransform(this.geometry.WorldToClient);

			foreach (ConnectionInfo connection in this.connections.Values)
			{
				ConnectionMetrics metrics = connection.Metrics as ConnectionMetrics;
				if (metrics != null)
				{
					// Only visible connections have ConnectionMetrics; a connection compares to
					// the selected wrapper by reference for its color.
					this.DrawConnection(context, metrics.P1, metrics.C1, metrics.C2, metrics.P2, new Pen(new SolidColorBrush(connection == this.selected ? SELECTED_CONNECTION_COLOR : CONNECTION_COLOR), 1));
				}
			}

			foreach (NodeInfo node in this.nodes.Values)
			{
				if (node is ClassInfo)
				{
					ContentClassTypes type = ((ClassInfo)node).Node.Type;
					// Inner classes and inner interfaces both take the inner palette.
					this.RenderClass(((ClassInfo)node).Metrics, node == this.selected, type == ContentClassTypes.InnerContentClass || type == ContentClassTypes.InnerContentInterface, context);
				}
				else if (node is RelationInfo)
				{
					this.RenderRelation(((RelationInfo)node).Metrics, node == this.selected, context);
				}
			}

			BaseCreateConnectionMouseData connectionData = this.mouseData as BaseCreateConnectionMouseData;
			if (connectionData != null)
			{
				// The curve leaves the slot side that faces the mouse.
				Boolean inverse = connectionData.MousePoint.X < connectionData.Metrics.LeftSlot.GetCenter().X;
				Point start = (inverse ? connectionData.Metrics.LeftSlot : connectionData.Metrics.RightSlot).GetCenter();
				Point c1, c2;
				ConnectionMetrics.EvalControlPoints(inverse, start, connectionData.MousePoint, out c1, out c2);

				// Curve and hint use green-state or red-state colors only once the cursor is over
				// a slot; before that the normal connection color is used.
				Color color = connectionData.State == NewConnectionState.Valid ? VALID_CONNECTION_COLOR : connectionData.State == NewConnectionState.Invalid ? INVALID_CONNECTION_COLOR : CONNECTION_COLOR;
				this.DrawConnection(context, start, c1, c2, connectionData.MousePoint, new Pen(new SolidColorBrush(color), 1));

				if (!String.IsNullOrEmpty(connectionData.Hint))
				{
					FormattedText hintText = new FormattedText(connectionData.Hint, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface(DiagramControl.ClassMetrics.SLOT_FONT), DiagramControl.ClassMetrics.SLOT_FONT_SIZE, new SolidColorBrush(color));
					// The offset is in world units, so the hint moves farther from the cursor as
					// the view zooms in.
					context.DrawText(hintText, connectionData.MousePoint + new Vector(12, 12));
				}
			}

			context.Pop();
		}

		/// <summary>
		/// Draws one cubic Bézier stroke from p1 to p2 with control points c1 and c2; no fill.
		/// </summary>
		private void DrawConnection(DrawingContext context, Point p1, Point c1, Point c2, Point p2, Pen pen)
		{
			StreamGeometry streamGeometry = new StreamGeometry();
			using (StreamGeometryContext geometryContext = streamGeometry.Open())
			{
				// The figure is neither filled nor closed, so only the curve itself is stroked.
				geometryContext.BeginFigure(p1, false, false);
				geometryContext.BezierTo(c1, c2, p2, true, true);
			}

			context.DrawGeometry(null, pen, streamGeometry);
		}

		/// <summary>
		/// Recenter the view on size change.
		/// </summary>
		protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
		{
			// Keeps the view center at the middle of the control after a resize; an infinite size,
			// as under unconstrained measure, puts it at 0.
			this.geometry.ClientCenterPoint = new Point(Double.IsInfinity(sizeInfo.NewSize.Width) ? 0 : sizeInfo.NewSize.Width / 2, Double.IsInfinity(sizeInfo.NewSize.Height) ? 0 : sizeInfo.NewSize.Height / 2);
			this.InvalidateVisual();

			base.OnRenderSizeChanged(sizeInfo);
		}

		/// <summary>
		/// Zoom with mouse wheel.
		/// </summary>
		protected override void OnMouseWheel(MouseWheelEventArgs e)
		{
			// Each wheel event moves the zoom level by 10 steps, whatever the size of Delta.
			// Example: scrolling forward from 0 gives -10, a multiplier of 1.01^-10, about 0.905,
			// so world units draw about 1.1 times larger. The clamp keeps the level inside the
			// range the Geometry setter accepts.
			this.geometry.ZoomLevel = Math.Max(-256, Math.Min(256, this.geometry.ZoomLevel + Math.Sign(e.Delta) * -10));

			if (this.controller != null)
			{
				// Unlike panning, every wheel step is reported to the controller at once.
				this.controller.NotifyGeometryChanged(this.geometry.WorldCenterPoint, this.geometry.ZoomLevel);
			}

			this.InvalidateVisual();
		}

		/// <summary>
		/// Draw rectangle with rounded corners.
		/// </summary>
		public static void DrawRoundedRectangle(DrawingContext dc, Brush brush, Pen pen, Rect rect, CornerRadius cornerRadius)
		{
			// Builds one closed figure clockwise from the top-left: each corner is a 90-degree arc
			// of its own radius, joined by straight edges. With radius 0 an arc's start and end
			// are both the rectangle corner, so that corner stays square; RenderRelation uses this
			// for the bottom corners.
			StreamGeometry streamGeometry = new StreamGeometry();
			using (StreamGeometryContext context = streamGeometry.Open())
			{
				// With no pen the segments are not stroked; with no brush the figure is not
				// filled.
				Boolean stroked = pen != null;

				context.BeginFigure(rect.TopLeft + new Vector(0, cornerRadius.TopLeft), brush != null, true);
				context.ArcTo(new Point(rect.TopLeft.X + cornerRadius.TopLeft, rect.TopLeft.Y), new Size(cornerRadius.TopLeft, cornerRadius.TopLeft), 90, false, SweepDirection.Clockwise, stroked, true);
				context.LineTo(rect.TopRight - new Vector(cornerRadius.TopRight, 0), stroked, true);
				context.ArcTo(new Point(rect.TopRight.X, rect.TopRight.Y + cornerRadius.TopRight), new Size(cornerRadius.TopRight, cornerRadius.TopRight), 90, false, SweepDirection.Clockwise, stroked, true);
				context.LineTo(rect.BottomRight - new Vector(0, cornerRadius.BottomRight), stroked, true);
				context.ArcTo(new Point(rect.BottomRight.X - cornerRadius.BottomRight, rect.BottomRight.Y), new Size(cornerRadius.BottomRight, cornerRadius.BottomRight), 90, false, SweepDirection.Clockwise, stroked, true);
				context.LineTo(rect.BottomLeft + new Vector(cornerRadius.BottomLeft, 0), stroked, true);
				context.ArcTo(new Point(rect.BottomLeft.X, rect.BottomLeft.Y - cornerRadius.BottomLeft), new Size(cornerRadius.BottomLeft, cornerRadius.BottomLeft), 90, false, SweepDirection.Clockwise, stroked, true);
				context.Close();
			}

			dc.DrawGeometry(brush, pen, streamGeometry);
		}

		/// <summary>
		/// Averages the red, green and blue channels and keeps alpha. Example: (30, 60, 90) becomes
		/// (60, 60, 60). The sum is computed as an int, so it cannot overflow before the division.
		/// </summary>
		private Color Gray(Color color)
		{
			Byte value = (Byte)((color.R + color.G + color.B) / 3);
			return Color.FromArgb(color.A, value, value, value);
		}

		/// <summary>
		/// Draws one slot circle filling rect, with a marker centered inside: one string for a
		/// many-slot, "1" for a single slot, both in the pen's brush.
		/// </summary>
		private void DrawSlot(DrawingContext context, Rect rect, Brush brush, Pen pen, Boolean many)
		{
			Double radiusX = rect.Width / 2;
			Double radiusY = rect.Height / 2;
			Point center = new Point(rect.Left + radiusX, rect.Top + radiusY);
			context.DrawEllipse(brush, pen, center, radiusX, radiusY);

			FormattedText text;
			if (many)
			{
				text = new FormattedText("Ý", CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface("Wingdings 2"), 6, pen.Brush);
			}
			else
			{
				text = new FormattedText("1", CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface("Calibri"), 9, pen.Brush);
			}

			// Subtracting half the text size centers the marker on the circle's center.
			Point textPosition = center - new Vector(text.Width / 2, text.Height / 2);
			context.DrawText(text, textPosition);
		}

		/// <summary>
		/// Picks a palette from selection first, then from inner or not, then from read-only, and
		/// draws background, header, footer, border, title, icon and each visible slot row.
		/// </summary>
		private void RenderClass(ClassMetrics metrics, Boolean selected, Boolean isInner, DrawingContext context)
		{
			Brush headerBrush;
			Brush backgroundBrush;
			Pen borderPen;
			Brush headerTextBrush;
			Brush slotTextBrush;

			if (selected)
			{
				headerBrush = new SolidColorBrush(NODE_SELECTED_BACKGROUND_COLOR);
				backgroundBrush = new SolidColorBrush(NODE_SELECTED_BACKGROUND_COLOR);
				borderPen = new Pen(new SolidColorBrush(NODE_SELECTED_BORDER_COLOR), 1);
				headerTextBrush = new SolidColorBrush(NODE_SELECTED_HEADER_TEXT_COLOR);
				slotTextBrush = new SolidColorBrush(NODE_SELECTED_SLOT_TEXT_COLOR);
			}
			else if (!isInner)
			{
				if (!metrics.ReadOnly)
				{
					headerBrush = new SolidColorBrush(CLASS_HEADER_COLOR);
					backgroundBrush = new LinearGradientBrush(CLASS_BACKGROUND_GRADIENT_FROM_COLOR, CLASS_BACKGROUND_GRADIENT_TO_COLOR, new Point(0, 0), new Point(0, 1));
					borderPen = new Pen(new SolidColorBrush(CLASS_BORDER_COLOR), 1);
					headerTextBrush = new SolidColorBrush(CLASS_HEADER_TEXT_COLOR);
					slotTextBrush = new SolidColorBrush(CLASS_SLOT_TEXT_COLOR);
				}
				else
				{
					headerBrush = new SolidColorBrush(this.Gray(CLASS_HEADER_COLOR));
					backgroundBrush = new LinearGradientBrush(this.Gray(CLASS_BACKGROUND_GRADIENT_FROM_COLOR), this.Gray(CLASS_BACKGROUND_GRADIENT_TO_COLOR), new Point(0, 0), new Point(0, 1));
					borderPen = new Pen(new SolidColorBrush(this.Gray(CLASS_BORDER_COLOR)), 1);
					headerTextBrush = new SolidColorBrush(this.Gray(CLASS_HEADER_TEXT_COLOR));
					slotTextBrush = new SolidColorBrush(this.Gray(CLASS_SLOT_TEXT_COLOR));
				}
			}
			else if (!metrics.ReadOnly)
			{
				headerBrush = new SolidColorBrush(INNERCLASS_HEADER_COLOR);
				backgroundBrush = new SolidColorBrush(INNERCLASS_BACKGROUND_COLOR);
				borderPen = new Pen(new SolidColorBrush(INNERCLASS_BORDER_COLOR), 1);
				headerTextBrush = new SolidColorBrush(INNERCLASS_HEADER_TEXT_COLOR);
				slotTextBrush = new SolidColorBrush(INNERCLASS_SLOT_TEXT_COLOR);
			}
			else
			{
				headerBrush = new SolidColorBrush(this.Gray(INNERCLASS_HEADER_COLOR));
				backgroundBrush = new SolidColorBrush(this.Gray(INNERCLASS_BACKGROUND_COLOR));
				borderPen = new Pen(new SolidColorBrush(this.Gray(INNERCLASS_BORDER_COLOR)), 1);
				headerTextBrush = new SolidColorBrush(this.Gray(INNERCLASS_HEADER_TEXT_COLOR));
				slotTextBrush = new SolidColorBrush(this.Gray(INNERCLASS_SLOT_TEXT_COLOR));
			}

			// Fills come before the border so the outline stays on top; the two lines separate
			// header and footer from the slot area.
			context.DrawRectangle(backgroundBrush, null, metrics.NodeRect);
			context.DrawRectangle(headerBrush, null, metrics.TitleRect);
			context.DrawRectangle(headerBrush, null, metrics.FooterRect);
			context.DrawRectangle(null, borderPen, metrics.NodeRect);
			context.DrawLine(borderPen, new Point(metrics.NodeRect.Left, metrics.TitleRect.Bottom), new Point(metrics.NodeRect.Right, metrics.TitleRect.Bottom));
			context.DrawLine(borderPen, new Point(metrics.NodeRect.Left, metrics.FooterRect.Top), new Point(metrics.NodeRect.Right, metrics.FooterRect.Top));

			FormattedText titleText = new FormattedText(metrics.TitleText, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface(DiagramControl.ClassMetrics.HEADER_FONT), DiagramControl.ClassMetrics.HEADER_FONT_SIZE, headerTextBrush);
			context.DrawText(titleText, metrics.TitleTextPosition);

			// Scaling mode is set on the control itself, so it applies to all its bitmaps, not
			// just this icon.
			RenderOptions.SetBitmapScalingMode(this, BitmapScalingMode.HighQuality);
			context.DrawImage(metrics.Icon, metrics.IconRect);

			// Hidden slots are skipped, and the rows of visible slots already sit without gaps
			// from the metrics.
			for (Int32 i = 0; i < metrics.Slots.Count; i++)
			{
				SlotMetrics slot = metrics.Slots[i] as SlotMetrics;
				if (slot == null)
				{
					continue;
				}

				FormattedText slotText;
				// Editable slots use the normal text brush; read-only slots are italic, and gray
				// unless the node is selected.
				if (!slot.ReadOnly)
				{
					slotText = new FormattedText(slot.SlotText, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface(DiagramControl.RelationMetrics.SLOT_FONT), DiagramControl.RelationMetrics.SLOT_FONT_SIZE, slotTextBrush);
				}
				else if (!selected)
				{
					slotText = new FormattedText(slot.SlotText, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface(new FontFamily(DiagramControl.RelationMetrics.SLOT_FONT), FontStyles.Italic, FontWeights.Normal, FontStretches.Normal), DiagramControl.RelationMetrics.SLOT_FONT_SIZE, new SolidColorBrush(SLOT_READONLY_TEXT_COLOR));
				}
				else
				{
					slotText = new FormattedText(slot.SlotText, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface(new FontFamily(DiagramControl.RelationMetrics.SLOT_FONT), FontStyles.Italic, FontWeights.Normal, FontStretches.Normal), DiagramControl.RelationMetrics.SLOT_FONT_SIZE, slotTextBrush);
				}

				context.DrawText(slotText, slot.SlotTextPosition);

				// Slots with SlotsAvailable false show their text but no circles.
				if (slot.SlotsAvailable)
				{
					LinearGradientBrush slotBrush = new LinearGradientBrush(SLOT_BACKGROUND_GRADIENT_FROM_COLOR, SLOT_BACKGROUND_GRADIENT_TO_COLOR, new Point(0, 0), new Point(0, 1));
					Pen slotPen = new Pen(new SolidColorBrush(SLOT_BORDER_COLOR), 1);

					BaseCreateConnectionMouseData connectionData = this.mouseData as BaseCreateConnectionMouseData;
					// A drag recolors both the slot where it started and the slot under the
					// cursor.
					if (connectionData != null && (connectionData.Metrics == slot || connectionData.TargetMetrics == slot))
					{
						switch (connectionData.State)
						{
							// In a class, the Unknown state keeps the slot border pen.
							case NewConnectionState.Unknown:
								break;
							case NewConnectionState.Invalid:
								slotPen = new Pen(new SolidColorBrush(INVALID_CONNECTION_COLOR), 1);
								break;
							case NewConnectionState.Valid:
								slotPen = new Pen(new SolidColorBrush(VALID_CONNECTION_COLOR), 1);
								break;
							default:
								throw new InvalidEnumArgumentException("Unsupported connection state!");
						}
					}

					// Each visible slot gets a circle at both the left and right edges of the
					// node.
					this.DrawSlot(context, slot.LeftSlot, slotBrush, slotPen, slot.Many);
					this.DrawSlot(context, slot.RightSlot, slotBrush, slotPen, slot.Many);
				}
			}
		}

		/// <summary>
		/// Same palette selection as RenderClass without the inner case. The header and outline
		/// have rounded top corners and a square bottom; relations have no footer.
		/// </summary>
		private void RenderRelation(RelationMetrics metrics, Boolean selected, DrawingContext context)
		{
			Brush headerBrush;
			Brush backgroundBrush;
			Pen borderPen;
			Brush headerTextBrush;
			Brush slotTextBrush;

			if (selected)
			{
				headerBrush = new SolidColorBrush(NODE_SELECTED_BACKGROUND_COLOR);
				backgroundBrush = new SolidColorBrush(NODE_SELECTED_BACKGROUND_COLOR);
				borderPen = new Pen(new SolidColorBrush(NODE_SELECTED_BORDER_COLOR), 1);
				headerTextBrush = new SolidColorBrush(NODE_SELECTED_HEADER_TEXT_COLOR);
				slotTextBrush = new SolidColorBrush(NODE_SELECTED_SLOT_TEXT_COLOR);
			}
			else if (!metrics.ReadOnly)
			{
				headerBrush = new SolidColorBrush(RELATION_HEADER_COLOR);
				backgroundBrush = new SolidColorBrush(RELATION_BACKGROUND_COLOR);
				borderPen = new Pen(new SolidColorBrush(RELATION_BORDER_COLOR), 1);
				headerTextBrush = new SolidColorBrush(RELATION_HEADER_TEXT_COLOR);
				slotTextBrush = new SolidColorBrush(RELATION_SLOT_TEXT_COLOR);
			}
			else
			{
				headerBrush = new SolidColorBrush(this.Gray(RELATION_HEADER_COLOR));
				backgroundBrush = new SolidColorBrush(this.Gray(RELATION_BACKGROUND_COLOR));
				borderPen = new Pen(new SolidColorBrush(this.Gray(RELATION_BORDER_COLOR)), 1);
				headerTextBrush = new SolidColorBrush(this.Gray(RELATION_HEADER_TEXT_COLOR));
				slotTextBrush = new SolidColorBrush(this.Gray(RELATION_SLOT_TEXT_COLOR));
			}

			// The rounded header is filled first, the square body under it, and the rounded
			// outline drawn last over both.
			DiagramControl.DrawRoundedRectangle(context, headerBrush, null, metrics.TitleRect, new CornerRadius(6, 6, 0, 0));
			context.DrawRectangle(backgroundBrush, null, metrics.BodyRect);
			context.DrawLine(borderPen, new Point(metrics.NodeRect.Left, metrics.TitleRect.Bottom), new Point(metrics.NodeRect.Right, metrics.TitleRect.Bottom));
			DiagramControl.DrawRoundedRectangle(context, null, borderPen, metrics.NodeRect, new CornerRadius(6, 6, 0, 0));

			FormattedText titleText = new FormattedText(metrics.TitleText, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface(DiagramControl.RelationMetrics.HEADER_FONT), DiagramControl.RelationMetrics.HEADER_FONT_SIZE, headerTextBrush);
			context.DrawText(titleText, metrics.TitleTextPosition);

			RenderOptions.SetBitmapScalingMode(this, BitmapScalingMode.HighQuality);
			context.DrawImage(metrics.Icon, metrics.IconRect);

			for (Int32 i = 0; i < metrics.Slots.Count; i++)
			{
				SlotMetrics slot = metrics.Slots[i] as SlotMetrics;
				if (slot == null)
				{
					continue;
				}

				FormattedText slotText;
				if (!slot.ReadOnly)
				{
					slotText = new FormattedText(slot.SlotText, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface(DiagramControl.RelationMetrics.SLOT_FONT), DiagramControl.RelationMetrics.SLOT_FONT_SIZE, slotTextBrush);
				}
				else if (!selected)
				{
					slotText = new FormattedText(slot.SlotText, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface(new FontFamily(DiagramControl.RelationMetrics.SLOT_FONT), FontStyles.Italic, FontWeights.Normal, FontStretches.Normal), DiagramControl.RelationMetrics.SLOT_FONT_SIZE, new SolidColorBrush(SLOT_READONLY_TEXT_COLOR));
				}
				else
				{
					slotText = new FormattedText(slot.SlotText, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface(new FontFamily(DiagramControl.RelationMetrics.SLOT_FONT), FontStyles.Italic, FontWeights.Normal, FontStretches.Normal), DiagramControl.RelationMetrics.SLOT_FONT_SIZE, slotTextBrush);
				}

				context.DrawText(slotText, slot.SlotTextPosition);

				if (slot.SlotsAvailable)
				{
					LinearGradientBrush slotBrush = new LinearGradientBrush(SLOT_BACKGROUND_GRADIENT_FROM_COLOR, SLOT_BACKGROUND_GRADIENT_TO_COLOR, new Point(0, 0), new Point(0, 1));
					Pen slotPen = new Pen(new SolidColorBrush(SLOT_BORDER_COLOR), 1);

					BaseCreateConnectionMouseData connectionData = this.mouseData as BaseCreateConnectionMouseData;
					if (connectionData != null && (connectionData.Metrics == slot || connectionData.TargetMetrics == slot))
					{
						switch (connectionData.State)
						{
							case NewConnectionState.Unknown:
								// In a relation, the Unknown state uses the node's border pen for
								// the highlighted slot.
								slotPen = borderPen;
								break;
							case NewConnectionState.Invalid:
								slotPen = new Pen(new SolidColorBrush(INVALID_CONNECTION_COLOR), 1);
								break;
							case NewConnectionState.Valid:
								slotPen = new Pen(new SolidColorBrush(VALID_CONNECTION_COLOR), 1);
								break;
							default:
								throw new InvalidEnumArgumentException("Unsupported connection state!");
						}
					}

					this.DrawSlot(context, slot.LeftSlot, slotBrush, slotPen, slot.Many);
					this.DrawSlot(context, slot.RightSlot, slotBrush, slotPen, slot.Many);
				}
			}
		}

		/// <summary>
		/// Child mouse item data.
		/// </summary>
		private abstract class MouseData
        {
            /// <summary>
            /// Base mouse node.
            /// </summary>
            protected MouseData()
            {

            }
        }

        /// <summary>
        /// Mouse item for pan.
        /// </summary>
        private class PanMouseData : MouseData
        {
            /// <summary>
            /// Make mouse pan item data.
            /// </summary>
            /// <param name="worldMousePoint">Point in world coordinates where the mouse was held when pan procedure started</param>
            public PanMouseData(Point worldMousePoint)
            {
                // Fixed for the whole pan; OnMouseMove recomputes the view center so this world
                // point stays under the cursor.
                this.WorldMousePoint = worldMousePoint;
            }

            /// <summary>
            /// Get initial mouse position.
            /// </summary>
            public Point WorldMousePoint { get; private set; }
        }

        /// <summary>
        /// Mouse item for move (drag-and-drop) procedure.
        /// </summary>
        private class MoveNodeMouseData : MouseData
        {
            /// <summary>
            /// Make mouse move node item data.
            /// </summary>		
			/// <param name="item">Diagram tool item that is moved when mouse button is pressed</param>
			/// <param name="offset">Vector describing the distance between current tool item position and cursor position</param>
			public MoveNodeMouseData(NodeInfo item, Vector offset)
            {
                // Offset is added to the cursor's world position on each move to get the requested
                // node position.
                ObjectHelper.CheckNotNull(item, "item");

                this.Offset = offset;
                this.Item = item;
            }

            /// <summary>
            /// Diagram tool moved with mouse.
            /// </summary>
            public NodeInfo Item { get; private set; }

			/// <summary>
			/// Vector describing the distance between current tool item position and cursor position.
			/// </summary>
			public Vector Offset { get; private set; }
        }

        /// <summary>
        /// Mouse item for make link (drag-and-drop) procedure.
        /// </summary>
        private class BaseCreateConnectionMouseData : MouseData
        {
			/// <summary>
			/// slot and metrics describe where the drag started; targetMetrics, mousePoint and
			/// state are updated by OnMouseMove and read by OnRender.
			/// </summary>
			private IBaseSlotData slot;
			private SlotMetrics metrics;
			private SlotMetrics targetMetrics;
			private Point mousePoint;
			private NewConnectionState state;
			private String hint;

			/// <summary>
			/// Make mouse make link item data.
			/// </summary>		
			public BaseCreateConnectionMouseData(IBaseSlotData slot, SlotMetrics metrics, String hint, Point mousePoint)
            {
                ObjectHelper.CheckNotNull(metrics, "metrics");
				ObjectHelper.CheckNotNull(slot, "slot");

				this.slot = slot;
                this.metrics = metrics;
				this.hint = hint;
				// No target and Unknown state until the first mouse move over a slot.
				this.targetMetrics = null;
				this.mousePoint = mousePoint;
				this.state = NewConnectionState.Unknown;
            }
			
			/// <summary>
			/// Diagram source slot.
			/// </summary>
			public IBaseSlotData Slot
			{
				get 
				{ 
					return this.slot; 
				}
			}

			/// <summary>
			/// Metrics of the source node.
			/// </summary>
			public SlotMetrics Metrics
			{
				get 
				{ 
                    return this.metrics; 
                }
			}

			/// <summary>
			/// Metrics of the destination node.
			/// </summary>
			public SlotMetrics TargetMetrics
			{
				get 
				{ 
                    return this.targetMetrics; 
                }

				set 
				{ 
					this.targetMetrics = value; 
				}
			}
			
			/// <summary>
			/// Mouse point.
			/// </summary>
			public Point MousePoint
			{
				get 
				{ 
                    return this.mousePoint; 
                }

				set 
				{ 
					this.mousePoint = value; 
				}
			}
			
			/// <summary>
			/// Connection state.
			/// </summary>
			public NewConnectionState State
			{
				get 
				{ 
                    return this.state; 
                }

				set 
				{ 
					this.state = value; 
				}
			}

			/// <summary>
			/// Connection hint.
			/// </summary>
			public String Hint
			{
				get 
				{ 
                    return this.hint; 
                }
			}
        }

        /// <summary>
        /// Forward drag: the dragged slot will be the source of the new connection.
        /// </summary>
        private class CreateConnectionMouseData : BaseCreateConnectionMouseData
        {
			/// <summary>
			/// Make mouse make link item data.
			/// </summary>		
			public CreateConnectionMouseData(IBaseSlotData slot, SlotMetrics metrics, String hint, Point mousePoint)
                : base(slot, metrics, hint, mousePoint)
            {
            }
        }

        /// <summary>
        /// Reverse drag: the dragged slot will be the destination of the new connection, and the
        /// slot under the cursor its source.
        /// </summary>
        private class CreateConnectionReverseMouseData : BaseCreateConnectionMouseData
        {
			/// <summary>
			/// Make mouse make link item data.
			/// </summary>		
			public CreateConnectionReverseMouseData(IBaseSlotData slot, SlotMetrics metrics, String hint, Point mousePoint)
                : base(slot, metrics, hint, mousePoint)
            {
            }
        }

        /// <summary>
        /// Holds the view: a world point shown at the client center point, scaled by a zoom
        /// multiplier. Every setter rebuilds both transforms, so they always match the current
        /// three values.
        /// </summary>
        private class Geometry
        {
			private Point clientCenterPoint;
			private Point worldCenterPoint;
			private Int32 zoomLevel;
			private Transform clientToWorld;
			private Transform worldToClient;

			/// <summary>
			/// Exponential zoom: each level step scales by 1.01. Level 0 gives 1, level 70 about 2,
			/// level -70 about 0.5.
			/// </summary>
			private Double GetZoomMultiplier()
			{
				return Math.Pow(1.01, this.zoomLevel);
			}

			/// <summary>
			/// World to client: move the world center to the origin, divide by the multiplier, move
			/// to the client center. Example at zoom 0 with world center (100, 50) and client
			/// center (400, 300): world (110, 50) maps to client (410, 300). clientToWorld runs the
			/// inverse steps in reverse order.
			/// </summary>
			private void EvalTransforms()
			{
				this.worldToClient = new TransformGroup();
				((TransformGroup)this.worldToClient).Children.Add(new TranslateTransform(-this.worldCenterPoint.X, -this.worldCenterPoint.Y));
                ((TransformGroup)this.worldToClient).Children.Add(new ScaleTransform(1.0 / this.GetZoomMultiplier(), 1.0 / this.GetZoomMultiplier()));
                ((TransformGroup)this.worldToClient).Children.Add(new TranslateTransform(this.clientCenterPoint.X, this.clientCenterPoint.Y));

				this.clientToWorld = new TransformGroup();
				((TransformGroup)this.clientToWorld).Children.Add(new TranslateTransform(-this.clientCenterPoint.X, -this.clientCenterPoint.Y));
                ((TransformGroup)this.clientToWorld).Children.Add(new ScaleTransform(this.GetZoomMultiplier(), this.GetZoomMultiplier()));
                ((TransformGroup)this.clientToWorld).Children.Add(new TranslateTransform(this.worldCenterPoint.X, this.worldCenterPoint.Y));
			}

			/// <summary>
			/// The transforms are identity until the first setter runs; OnRenderSizeChanged sets
			/// the client center once the control has a size.
			/// </summary>
			public Geometry()
			{
				this.clientCenterPoint = new Point(0, 0);
				this.worldCenterPoint = new Point(0, 0);
                this.zoomLevel = 0;
                this.clientToWorld = Transform.Identity;
                this.worldToClient = Transform.Identity;
			}

			public Point ClientCenterPoint
			{
				get 
				{ 
					return this.clientCenterPoint; 
				}

				set 
				{ 
					this.clientCenterPoint = value;
					this.EvalTransforms();
				}
			}
			
			public Point WorldCenterPoint
			{
				get 
				{ 
					return this.worldCenterPoint; 
				}

				set 
				{ 
					this.worldCenterPoint = value;
					this.EvalTransforms();
				}
			}

			public Int32 ZoomLevel
			{
				get 
				{ 
					return this.zoomLevel; 
				}

				set 
				{ 
					// Throws outside -256 to 256; at 256 the multiplier is about 12.8 and at -256
					// about 0.078.
					if (value < -256 || value > 256)
					{
						throw new ArgumentOutOfRangeException("ZoomLevel");
					}

					this.zoomLevel = value;
					this.EvalTransforms();
				}
			}
			
			public Transform WorldToClient
			{
				get 
				{ 
					return this.worldToClient; 
				}
			}
			
			public Transform ClientToWorld
			{
				get 
				{ 
					return this.clientToWorld; 
				}
			}
		}

		/// <summary>
		/// Orders nodes by UID, ascending, which fixes both drawing and hit-test order.
		/// </summary>
		private class NodeComparer : IComparer<IBaseNodeData>
		{
			public Int32 Compare(IBaseNodeData x, IBaseNodeData y)
			{
				// The sign of the difference decides the result. Example: UIDs 5 and 9 give -4, so
				// -1.
				Int64 subtraction = x.UID - y.UID;

                if (subtraction < 0)
                {
                    return -1;
                }

                if (subtraction > 0)
                {
                    return 1;
                }

				return 0;
			}
		}

        /// <summary>
        /// One entry per data slot of a node; visible slots are SlotMetrics and hidden ones
        /// InvisibleSlotMetrics, so the list index always matches the data slot index.
        /// </summary>
        private abstract class BaseSlotMetrics
        {
			protected readonly IBaseSlotData slotData;
			protected readonly NodeMetrics parent;
			
			public abstract Boolean IsMouseOver(Point point);
			public abstract Boolean Visible
			{
				get;
			}

			public BaseSlotMetrics(NodeMetrics parent, IBaseSlotData slotData)
            {
				ObjectHelper.CheckNotNull(parent, "parent");
				ObjectHelper.CheckNotNull(slotData, "slotData");
                
				this.slotData = slotData;
                this.parent = parent;
            }

			public IBaseSlotData SlotData
			{
				get 
				{ 
					return this.slotData; 
				}
			}
		}

		/// <summary>
		/// Stands in for a hidden slot so indices stay aligned; it is never hit and never drawn.
		/// </summary>
		private class InvisibleSlotMetrics : BaseSlotMetrics
		{
			public InvisibleSlotMetrics(NodeMetrics parent, IBaseSlotData slotData) 
				: base(parent, slotData)
			{
			}

			public override Boolean IsMouseOver(Point point)
			{
				return false;
			}
			
			public override Boolean Visible
			{
				get 
				{ 
					return false; 
				}
			}
		}


        private partial class SlotMetrics : BaseSlotMetrics
        {
            /// <summary>
            /// Initialize slot metrics. A property slot whose setting holds a single relation takes
            /// one connection; class, relation and class-list slots take many.
            /// </summary>
            public SlotMetrics(NodeMetrics parent, IBaseSlotData slotData)
                : base(parent, slotData)
            {
                IPropertySlotData propertySlot = slotData as IPropertySlotData;
                // The && binds tighter than ||, so a non-property slot is many, and a property
                // slot is many only when its slot is available and its base class is one of the
                // two listed.
                this.Many = propertySlot == null || propertySlot.SlotAvailable &&
                    (propertySlot.BaseClass == PropertyBaseClassTypes.ParentRelation ||
                     propertySlot.BaseClass == PropertyBaseClassTypes.InnerContents);
            }

            /// <summary>
            /// Determine whether point is over one of the slots.
            /// </summary>		
            /// <param name="point">Point</param>
            /// <returns>True if point is over one of the slots</returns>
            public override Boolean IsMouseOver(Point point)
            {
                // Only the two circles count; the text rectangle is tested separately in
                // GetPartUnderMouse.
                return (this.LeftSlot.Contains(point) || this.RightSlot.Contains(point));
            }
			
			/// <summary>
			/// Determine whether the slot has any slots left to hook onto.
			/// </summary>
			public Boolean SlotsAvailable { get; set; }

			/// <summary>
			/// Determine the bounding rectangle for left slot.
			/// </summary>
			public Rect LeftSlot { get; set; }
			
			/// <summary>
			/// Determine the bounding rectangle for right slot.
			/// </summary>
			public Rect RightSlot { get; set; }

			/// <summary>
			/// Determine the bounding rectangle for slot text.
			/// </summary>
			public Rect SlotTextRect { get; set; }

			/// <summary>
			/// Determine the slot text.
			/// </summary>
			public String SlotText { get; set; }

			/// <summary>
			/// Determine the point where to draw slot text.
			/// </summary>
			public Point SlotTextPosition { get; set; }

			/// <summary>
			/// True, if slot is read only.
			/// </summary>
			public Boolean ReadOnly { get; set; }

			/// <summary>
			/// True, if slot is "many".
			/// </summary>
			public Boolean Many { get; private set; }

			/// <summary>
			/// Slot parent.
			/// </summary>
			public NodeMetrics Parent
			{
				get 
				{ 
					return this.parent; 
				}
			}

			/// <summary>
			/// True.
			/// </summary>
			public override Boolean Visible
			{
				get 
				{ 
					return true; 
				}
			}
        }

        /// <summary>
        /// Base of the node layouts. Rectangles are in world coordinates, starting at the node's
        /// position, and are computed once in the derived constructor.
        /// </summary>
        private abstract class NodeMetrics
        {
            /// <summary>
            /// Determine real item bounding rectangle.
            /// </summary>		
            protected Rect itemRect;

            /// <summary>
            /// Determine outer bounding rectangle.
            /// </summary>
            protected Rect boundingRect;

            /// <summary>
            /// Title rectangle.
            /// </summary>
            protected Rect titleRect;

            /// <summary>
            /// Title text position.
            /// </summary>
            protected Point titleTextPosition;

			/// <summary>
			/// Title text.
			/// </summary>
			protected String titleText;

			/// <summary>
			/// Icon rectangle.
			/// </summary>
			protected Rect iconRect;

			/// <summary>
			/// Slot metrics.
			/// </summary>
			protected List<BaseSlotMetrics> slotMetrics;

			/// <summary>
			/// Icon.
			/// </summary>
			protected ImageSource icon;

			/// <summary>
			/// Read only flag.
			/// </summary>
			protected Boolean readOnly;

			/// <summary>
            /// Determine whether point is over item.
            /// </summary>		
            /// <param name="location">Point</param>
            /// <returns>True if point is over item's bounding rectangle</returns>
            public Boolean IsMouseOver(Point location)
            {
                // Uses the bounding rectangle, which includes the slot circles sticking out on
                // both sides, so those circles stay clickable.
                return (this.boundingRect.Contains(location));
            }

            /// <summary>
            /// Determine which part of the item is under mouse cursor.
            /// </summary>
            /// <param name="location">Location of mouse pointer</param>
            /// <returns>Item part being under cursor</returns>		
            public NodePartData GetPartUnderMouse(Point location)
            {
                // Title first, then for each visible slot its circles before its text; the
                // returned index is into the slot list, which is also the data slot index.
                if (this.titleRect.Contains(location))
                {
                    return new TitlePartData();
                }

                for (Int32 i = 0; i < this.slotMetrics.Count; i++)
                {
                    if (this.slotMetrics[i] is SlotMetrics)
                    {
                        SlotMetrics metrics = this.slotMetrics[i] as SlotMetrics;
                        if (metrics.LeftSlot.Contains(location) || metrics.RightSlot.Contains(location))
                        {
                            return new SlotPartData(i);
                        }

                        if (metrics.SlotTextRect.Contains(location))
                        {
                            return new SlotTextPartData(i);
                        }
                    }
                }

                // Null means inside the node but over no part; the mouse handlers then only select
                // the node.
                return null;
            }

            /// <summary>
			/// Determine slot metrics.
			/// </summary>
			public IReadOnlyList<BaseSlotMetrics> Slots
            {
                // Contains hidden entries too, so callers cast to SlotMetrics and skip the rest.
                get 
				{ 
					return this.slotMetrics; 
				}
            }

			/// <summary>
            /// Determine title bounding rectangle.
            /// </summary>
            public Rect TitleRect
            {
                get 
                { 
                    return this.titleRect; 
                }
            }

			/// <summary>
            /// Determine icon bounding rectangle.
            /// </summary>
            public Rect IconRect
            {
                get 
                { 
                    return this.iconRect; 
                }
            }

			/// <summary>
			/// Determine title text point.
			/// </summary>
			public Point TitleTextPosition
			{
				get 
				{ 
					return this.titleTextPosition; 
				}
			}

			/// <summary>
			/// Determine title text.
			/// </summary>
			public String TitleText
			{
				get 
				{ 
					return this.titleText; 
				}
			}


			/// <summary>
            /// Determine item rectangle.
            /// </summary>
            public Rect NodeRect
            {
                get 
                { 
                    return this.itemRect; 
                }
            }

			/// <summary>
			/// Determine item bounding rectangle.
			/// </summary>
			public Rect BoundingRect
			{
                get 
                { 
                    return this.boundingRect; 
                }
			}

			/// <summary>
			/// Determine icon.
			/// </summary>
			public ImageSource Icon
			{
				get 
				{ 
					return this.icon; 
				}
			}

			/// <summary>
			/// Determine read only flag.
			/// </summary>
			public Boolean ReadOnly
			{
				get 
				{ 
					return this.readOnly; 
				}
			}
        }

        /// <summary>
        /// Layout of a class node: header with centered icon and title, one row per visible slot,
        /// and a footer band. All sizes follow from the constants below and measured text.
        /// </summary>
        private class ClassMetrics : NodeMetrics
        {
            /// <summary>
            /// Number of pixels between header rectangle left and right edges and title contents.
            /// </summary>
            public static readonly Int32 TITLE_HMARGIN = 3;

            /// <summary>
            /// Number of pixels between header rectangle top and bottom and title text contents.
            /// </summary>
            public static readonly Int32 TITLE_VMARGIN = 1;

            /// <summary>
            /// Number of pixels between middle rectangle left and right edges and slot text.
            /// </summary>
            public static readonly Int32 SLOT_HMARGIN = 3;

            /// <summary>
            /// Number of pixels between middle rectangle top and bottom edges and slot text.
            /// </summary>
            public static readonly Int32 SLOT_VMARGIN = 2;

            /// <summary>
            /// Number of pixels between middle rectangle left edge and the line starting slot rectangle, as well as number of pixels between middle rectangle right edge and the line ending slot rectangle.
            /// </summary>
            public static readonly Int32 SLOT_SIZE = 10;

            /// <summary>
            /// Half of the slot size.
            /// </summary>
            public static readonly Int32 HALF_SLOT_SIZE = DiagramControl.ClassMetrics.SLOT_SIZE / 2;

            /// <summary>
            /// Number of pixels between item bounding rectangle and drawn parts of the item.
            /// </summary>
            public static readonly Int32 BORDER = 1;

            /// <summary>
            /// Number of pixels between parts drawn inside of the item.
            /// </summary>
            public static readonly Int32 INNER_BORDER = 1;

			/// <summary>
            /// Size of the class icon in pixels.
            /// </summary>
            public static readonly Int32 ICON_SIZE = 16;

			/// <summary>
            /// Number of pixels between class icon and label.
            /// </summary>
            public static readonly Int32 ICON_HMARGIN = 4;

			/// <summary>
            /// Height of the footer in pixels.
            /// </summary>
            public static readonly Int32 FOOTER_SIZE = 6;

			/// <summary>
            /// Title font name.
            /// </summary>
            public static readonly String HEADER_FONT = "Calibri";

            /// <summary>
            /// Title font size.
            /// </summary>
            public static readonly Int32 HEADER_FONT_SIZE = 10;

            /// <summary>
            /// Slot font name.
            /// </summary>
            public static readonly String SLOT_FONT = "Calibri";

            /// <summary>
            /// Slot font size.
            /// </summary>
            public static readonly Int32 SLOT_FONT_SIZE = 8;

			/// <summary>
            /// Footer rectangle.
            /// </summary>
            protected Rect footerRect;

			/// <summary>
			/// Initialize metrics for class.
			/// </summary>			
			public ClassMetrics(IBaseNodeData data, Boolean showDerived, Boolean showSlotless, ImageSource icon)
            {
				// Unlike the data, the icon is checked for null here; ValidateNodeMetrics always
				// passes one.
				ObjectHelper.CheckNotNull(icon, "icon");

				this.icon = icon;
				this.slotMetrics = new List<BaseSlotMetrics>(); 

				this.readOnly = data.ReadOnly;

				this.titleText = data.Name;

                for (Int32 i = 0; i < data.Slots.Count; i++)
                {
					// A non-property slot is always visible. A property slot is visible when it is
					// not derived or derived slots are shown, and it has a slot available or
					// slotless properties are shown.
					if (!(data.Slots[i] is PropertySlotData) || 
						(!((PropertySlotData)data.Slots[i]).IsDerived || showDerived) &&
						(((PropertySlotData)data.Slots[i]).SlotAvailable || showSlotless))
					{
						SlotMetrics metrics = new SlotMetrics(this, data.Slots[i]);
						this.slotMetrics.Add(metrics);

						metrics.SlotText = data.Slots[i].Name;
						metrics.SlotsAvailable = data.Slots[i].SlotAvailable;
						metrics.ReadOnly = data.Slots[i].ReadOnly;
					}
					else
					{
						InvisibleSlotMetrics metrics = new InvisibleSlotMetrics(this, data.Slots[i]);
						this.slotMetrics.Add(metrics);
					}
                }

                FormattedText titleTextItem = new FormattedText(titleText, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface(DiagramControl.ClassMetrics.HEADER_FONT), DiagramControl.ClassMetrics.HEADER_FONT_SIZE, Brushes.Black);

                // Example with a title 60 wide and 13 high: titleWidth is 6 + 16 + 4 + 60 = 86 and
                // titleHeight is 2 + 16 = 18, since the icon is taller than the text.
                Double titleWidth = 2 * TITLE_HMARGIN + ICON_SIZE + ICON_HMARGIN + titleTextItem.Width;
                Double titleHeight = 2 * TITLE_VMARGIN + Math.Max(titleTextItem.Height, ICON_SIZE);

                Double slotWidth = 0;
                for (Int32 i = 0; i < slotMetrics.Count; i++)
                {
                    if (this.slotMetrics[i] is SlotMetrics)
                    {
                        FormattedText slotTextItem = new FormattedText(((SlotMetrics)this.slotMetrics[i]).SlotText, CultureInfo.InvariantCulture, System.Windows.FlowDirection.LeftToRight, new Typeface(DiagramControl.ClassMetrics.SLOT_FONT), DiagramControl.ClassMetrics.SLOT_FONT_SIZE, Brushes.Black);
                        // Each slot needs its text width plus margins and two half circles; with
                        // the longest name 50 wide this gives 66.
                        slotWidth = Math.Max(slotWidth, slotTextItem.Width + 2 * DiagramControl.ClassMetrics.SLOT_HMARGIN + 2 * DiagramControl.ClassMetrics.HALF_SLOT_SIZE);
                    }
                }

                // Every row uses the height of this sample in the slot font, whatever its own
                // text.
                Double slotTextHeight = new FormattedText("Wy", CultureInfo.InvariantCulture, System.Windows.FlowDirection.LeftToRight, new Typeface(DiagramControl.ClassMetrics.SLOT_FONT), DiagramControl.ClassMetrics.SLOT_FONT_SIZE, Brushes.Black).Height;
                // Example: with the sample 11 high, a row is max(10, 11) + 4 = 15.
                Double slotRowHeight = Math.Max(DiagramControl.ClassMetrics.SLOT_SIZE, slotTextHeight) + 2 * DiagramControl.ClassMetrics.SLOT_VMARGIN;

                // Example with three visible rows: 1 + 18 + 1 + 45 + 1 + 6 + 1 = 73.
                Double itemHeight = DiagramControl.ClassMetrics.BORDER + titleHeight + DiagramControl.ClassMetrics.INNER_BORDER + (this.slotMetrics.Count(s => s is SlotMetrics) * slotRowHeight) + DiagramControl.ClassMetrics.INNER_BORDER + DiagramControl.ClassMetrics.FOOTER_SIZE + DiagramControl.ClassMetrics.BORDER;
                // Example: 1 + max(86 + 6, 66 + 6) + 1 = 94.
                Double itemWidth = DiagramControl.ClassMetrics.BORDER + Math.Max(titleWidth + 2 * DiagramControl.ClassMetrics.TITLE_HMARGIN, slotWidth + 2 * DiagramControl.ClassMetrics.SLOT_HMARGIN) + DiagramControl.ClassMetrics.BORDER;

                this.titleRect = new Rect(data.Position.X, data.Position.Y, itemWidth, titleHeight);
				
				// Icon and title are centered together. Example: (94 - (60 + 16 + 4)) / 2 = 7, so
				// the icon starts 7 in and the title 27 in.
				Double xTitleTextStart = this.titleRect.Left + ((this.titleRect.Width - (titleTextItem.Width + ICON_SIZE + ICON_HMARGIN)) / 2);
				this.titleTextPosition = new Point(xTitleTextStart + ICON_SIZE + ICON_HMARGIN, this.titleRect.Top + ((this.titleRect.Height - titleTextItem.Height) / 2));
				this.iconRect = new Rect(xTitleTextStart, this.titleRect.Top + ((this.titleRect.Height - ICON_SIZE) / 2), ICON_SIZE, ICON_SIZE);

                // i walks every slot entry and visibleRow counts only visible ones, so hidden slots
                // leave no gap between rows.
                Int32 visibleRow = 0;
				for (Int32 i = 0; i < data.Slots.Count; i++)
				{
					if (this.slotMetrics[i] is SlotMetrics)
					{
						SlotMetrics metrics = (SlotMetrics)this.slotMetrics[i];

						// Slot text starts 9 in from the left edge; its hit rectangle is one row
						// high and its width is derived from titleWidth.
						metrics.SlotTextPosition = new Point(this.titleRect.Left + DiagramControl.ClassMetrics.BORDER + DiagramControl.ClassMetrics.SLOT_HMARGIN + DiagramControl.ClassMetrics.HALF_SLOT_SIZE, this.titleRect.Bottom + DiagramControl.ClassMetrics.INNER_BORDER + (visibleRow * slotRowHeight) + ((slotRowHeight - slotTextHeight) / 2));
						metrics.SlotTextRect = new Rect(this.titleRect.Left + DiagramControl.ClassMetrics.BORDER + DiagramControl.ClassMetrics.SLOT_HMARGIN + DiagramControl.ClassMetrics.HALF_SLOT_SIZE, this.titleRect.Bottom + DiagramControl.ClassMetrics.INNER_BORDER + (visibleRow * slotRowHeight), titleWidth - 2 * DiagramControl.ClassMetrics.BORDER - 2 * DiagramControl.ClassMetrics.SLOT_HMARGIN - 2 * DiagramControl.ClassMetrics.HALF_SLOT_SIZE, slotRowHeight);

						// Circles straddle the edges: the left one spans from 6 outside to 4
						// inside the left edge, the right one from 4 inside to 6 outside the right
						// edge. Example for row 0 of a node at (100, 200): left circle at (94,
						// 221.5), right at (190, 221.5), each 10 square.
						metrics.LeftSlot = new Rect(this.titleRect.Left - DiagramControl.ClassMetrics.HALF_SLOT_SIZE - 1, this.titleRect.Bottom + DiagramControl.ClassMetrics.INNER_BORDER + (visibleRow * slotRowHeight) + ((slotRowHeight - DiagramControl.ClassMetrics.SLOT_SIZE) / 2), SLOT_SIZE, SLOT_SIZE);
						metrics.RightSlot = new Rect(this.titleRect.Right - DiagramControl.ClassMetrics.HALF_SLOT_SIZE + 1, this.titleRect.Bottom + DiagramControl.ClassMetrics.INNER_BORDER + (visibleRow * slotRowHeight) + ((slotRowHeight - DiagramControl.ClassMetrics.SLOT_SIZE) / 2), SLOT_SIZE, SLOT_SIZE);

						visibleRow++;
					}
				}

                // The item rectangle starts at the data position, so moving a node moves all its
                // rectangles once metrics are rebuilt.
                this.itemRect = new Rect(data.Position, new Size(itemWidth, itemHeight));
                // The footer is the bottom band of the item rectangle.
                this.footerRect = new Rect(this.itemRect.Left, this.itemRect.Bottom - DiagramControl.ClassMetrics.FOOTER_SIZE, this.itemRect.Width, DiagramControl.ClassMetrics.FOOTER_SIZE);

                // Starts from the item rectangle and grows to take in the circles. Example: an
                // item spanning 100 to 194 gets a bounding rectangle spanning 94 to 200.
                this.boundingRect = this.itemRect;

                foreach (Rect slotRect in (from sm in this.slotMetrics.Where(sm => sm is SlotMetrics).Cast<SlotMetrics>() select sm.LeftSlot).Union(from sm in this.slotMetrics.Where(sm => sm is SlotMetrics).Cast<SlotMetrics>() select sm.RightSlot))
                {
                    this.boundingRect.Union(new Point(slotRect.Left, slotRect.Top));
                    this.boundingRect.Union(new Point(slotRect.Right, slotRect.Bottom));
                }
            }

        	/// <summary>
        	/// Determine footer rectangle.
        	/// </summary>
        	public Rect FooterRect
        	{
        	    get 
        	    { 
        	        return this.footerRect; 
        	    }
        	}
        }
		
		/// <summary>
		/// Layout of a relation node: same structure as a class, with wider title margins, taller
		/// rows and no footer.
		/// </summary>
		private class RelationMetrics : NodeMetrics
        {
            /// <summary>
            /// Number of pixels between elipse arc and relation title.
            /// </summary>
            public static readonly Int32 BORDER_RADIUS = 14;

            /// <summary>
            /// Number of pixels between header rectangle left and right edges and title contents.
            /// </summary>
            public static readonly Int32 TITLE_HMARGIN = 3 + RelationMetrics.BORDER_RADIUS;

            /// <summary>
            /// Number of pixels between header rectangle top and bottom and title text contents.
            /// </summary>
            public static readonly Int32 TITLE_VMARGIN = 2;

            /// <summary>
            /// Number of pixels between middle rectangle left and right edges and slot text.
            /// </summary>
            public static readonly Int32 SLOT_HMARGIN = 3;

            /// <summary>
            /// Number of pixels between middle rectangle top and bottom edges and slot text.
            /// </summary>
            public static readonly Int32 SLOT_VMARGIN = 3;

            /// <summary>
            /// Number of pixels between middle rectangle left edge and the line starting slot rectangle, as well as number of pixels between middle rectangle right edge and the line ending slot rectangle.
            /// </summary>
            public static readonly Int32 SLOT_SIZE = 10;

            /// <summary>
            /// Half of the slot size.
            /// </summary>
            public static readonly Int32 HALF_SLOT_SIZE = DiagramControl.RelationMetrics.SLOT_SIZE / 2;

            /// <summary>
            /// Number of pixels between item bounding rectangle and drawn parts of the item.
            /// </summary>
            public static readonly Int32 BORDER = 1;

            /// <summary>
            /// Number of pixels between parts drawn inside of the item.
            /// </summary>
            public static readonly Int32 INNER_BORDER = 1;

			/// <summary>
            /// Size of the relation icon in pixels.
            /// </summary>
            public static readonly Int32 ICON_SIZE = 16;

			/// <summary>
            /// Number of pixels between relation icon and label.
            /// </summary>
            public static readonly Int32 ICON_HMARGIN = 4;

			/// <summary>
            /// Title font name.
            /// </summary>
            public static readonly String HEADER_FONT = "Calibri";

            /// <summary>
            /// Title font size.
            /// </summary>
            public static readonly Int32 HEADER_FONT_SIZE = 10;

            /// <summary>
            /// Slot font name.
            /// </summary>
            public static readonly String SLOT_FONT = "Calibri";

            /// <summary>
            /// Slot font size.
            /// </summary>
            public static readonly Int32 SLOT_FONT_SIZE = 8;

			/// <summary>
            /// Body rectangle.
            /// </summary>
            protected Rect bodyRect;

			/// <summary>
			/// Initialize metrics for relation.
			/// </summary>						
			public RelationMetrics(IBaseNodeData data, Boolean showDerived, Boolean showSlotless, ImageSource icon)
            {
				// Slots follow the same visibility rule as in ClassMetrics, so hidden entries keep
				// indices aligned here too.
				ObjectHelper.CheckNotNull(icon, "icon");

				this.icon = icon;
				this.slotMetrics = new List<BaseSlotMetrics>(); 

				this.readOnly = data.ReadOnly;

				this.titleText = data.Name;

                for (Int32 i = 0; i < data.Slots.Count; i++)
                {
					if (!(data.Slots[i] is PropertySlotData) || 
						(!((PropertySlotData)data.Slots[i]).IsDerived || showDerived) &&
						(((PropertySlotData)data.Slots[i]).SlotAvailable || showSlotless))
					{
						SlotMetrics metrics = new SlotMetrics(this, data.Slots[i]);
						this.slotMetrics.Add(metrics);

						metrics.SlotText = data.Slots[i].Name;
						metrics.SlotsAvailable = data.Slots[i].SlotAvailable;
						// Relation slots are never laid out as read-only, whatever the data says.
						metrics.ReadOnly = false;
					}
					else
					{
						InvisibleSlotMetrics metrics = new InvisibleSlotMetrics(this, data.Slots[i]);
						this.slotMetrics.Add(metrics);
					}
                }

                FormattedText titleTextItem = new FormattedText(titleText, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface(DiagramControl.RelationMetrics.HEADER_FONT), DiagramControl.RelationMetrics.HEADER_FONT_SIZE, Brushes.Black);

				// TITLE_HMARGIN is 17 here. Example with a title 60 wide: 34 + 16 + 4 + 60 = 114,
				// and the node is 1 + (114 + 34) + 1 = 150 wide unless a slot is wider.
				Double titleWidth = 2 * TITLE_HMARGIN + ICON_SIZE + ICON_HMARGIN + titleTextItem.Width;
                Double titleHeight = 2 * TITLE_VMARGIN + Math.Max(titleTextItem.Height, ICON_SIZE);

                Double slotWidth = 0;
                for (Int32 i = 0; i < slotMetrics.Count; i++)
                {
                    if (this.slotMetrics[i] is SlotMetrics)
                    {
                        FormattedText slotTextItem = new FormattedText(((SlotMetrics)this.slotMetrics[i]).SlotText, CultureInfo.InvariantCulture, System.Windows.FlowDirection.LeftToRight, new Typeface(DiagramControl.RelationMetrics.SLOT_FONT), DiagramControl.RelationMetrics.SLOT_FONT_SIZE, Brushes.Black);
                        slotWidth = Math.Max(slotWidth, slotTextItem.Width + 2 * DiagramControl.RelationMetrics.SLOT_HMARGIN + 2 * DiagramControl.RelationMetrics.HALF_SLOT_SIZE);
                    }
                }

                Double slotTextHeight = new FormattedText("Wy", CultureInfo.InvariantCulture, System.Windows.FlowDirection.LeftToRight, new Typeface(DiagramControl.RelationMetrics.SLOT_FONT), DiagramControl.RelationMetrics.SLOT_FONT_SIZE, Brushes.Black).Height;
                // Example: with the sample 11 high, a row is max(10, 11) + 6 = 17.
                Double slotRowHeight = Math.Max(DiagramControl.RelationMetrics.SLOT_SIZE, slotTextHeight) + 2 * DiagramControl.RelationMetrics.SLOT_VMARGIN;

                // No footer term, so the body ends right after the last row and the outer border.
                Double itemHeight = DiagramControl.RelationMetrics.BORDER + titleHeight + DiagramControl.RelationMetrics.INNER_BORDER + (this.slotMetrics.Count(s => s is SlotMetrics) * slotRowHeight) + DiagramControl.RelationMetrics.BORDER;
                Double itemWidth = DiagramControl.RelationMetrics.BORDER + Math.Max(titleWidth + 2 * DiagramControl.RelationMetrics.TITLE_HMARGIN, slotWidth + 2 * DiagramControl.RelationMetrics.SLOT_HMARGIN) + DiagramControl.RelationMetrics.BORDER;

                this.titleRect = new Rect(data.Position.X, data.Position.Y, itemWidth, titleHeight);

				Double xTitleTextStart = this.titleRect.Left + ((this.titleRect.Width - (titleTextItem.Width + ICON_SIZE + ICON_HMARGIN)) / 2);	
				this.titleTextPosition = new Point(xTitleTextStart + ICON_SIZE + ICON_HMARGIN, this.titleRect.Top + ((this.titleRect.Height - titleTextItem.Height) / 2));
				this.iconRect = new Rect(xTitleTextStart, this.titleRect.Top + ((this.titleRect.Height - ICON_SIZE) / 2), ICON_SIZE, ICON_SIZE);

				
                Int32 visibleRow = 0;
				for (Int32 i = 0; i < data.Slots.Count; i++)
				{
					if (this.slotMetrics[i] is SlotMetrics)
					{
						SlotMetrics metrics = (SlotMetrics)this.slotMetrics[i];

						metrics.SlotTextPosition = new Point(this.titleRect.Left + DiagramControl.RelationMetrics.BORDER + DiagramControl.RelationMetrics.SLOT_HMARGIN + DiagramControl.RelationMetrics.HALF_SLOT_SIZE, this.titleRect.Bottom + DiagramControl.RelationMetrics.INNER_BORDER + (visibleRow * slotRowHeight) + ((slotRowHeight - slotTextHeight) / 2));
						metrics.SlotTextRect = new Rect(this.titleRect.Left + DiagramControl.RelationMetrics.BORDER + DiagramControl.RelationMetrics.SLOT_HMARGIN + DiagramControl.RelationMetrics.HALF_SLOT_SIZE, this.titleRect.Bottom + DiagramControl.RelationMetrics.INNER_BORDER + (visibleRow * slotRowHeight), titleWidth - 2 * DiagramControl.RelationMetrics.BORDER - 2 * DiagramControl.RelationMetrics.SLOT_HMARGIN - 2 * DiagramControl.RelationMetrics.HALF_SLOT_SIZE, slotRowHeight);

						metrics.LeftSlot = new Rect(this.titleRect.Left - DiagramControl.RelationMetrics.HALF_SLOT_SIZE - 1, this.titleRect.Bottom + DiagramControl.RelationMetrics.INNER_BORDER + (visibleRow * slotRowHeight) + ((slotRowHeight - DiagramControl.RelationMetrics.SLOT_SIZE) / 2), SLOT_SIZE, SLOT_SIZE);
						metrics.RightSlot = new Rect(this.titleRect.Right - DiagramControl.RelationMetrics.HALF_SLOT_SIZE + 1, this.titleRect.Bottom + DiagramControl.RelationMetrics.INNER_BORDER + (visibleRow * slotRowHeight) + ((slotRowHeight - DiagramControl.RelationMetrics.SLOT_SIZE) / 2), SLOT_SIZE, SLOT_SIZE);

						visibleRow++;
					}
				}
				
				this.itemRect = new Rect(data.Position, new Size(itemWidth, itemHeight));
                // The body covers everything below the header, so RenderRelation can fill it with
                // its own brush.
                this.bodyRect = new Rect(this.titleRect.Left, this.titleRect.Bottom, this.titleRect.Width, this.itemRect.Bottom - this.titleRect.Bottom);

                this.boundingRect = this.itemRect;

                foreach (Rect slotRect in (from sm in this.slotMetrics.Where(sm => sm is SlotMetrics).Cast<SlotMetrics>() select sm.LeftSlot).Union(from sm in this.slotMetrics.Where(sm => sm is SlotMetrics).Cast<SlotMetrics>() select sm.RightSlot))
                {
                    this.boundingRect.Union(new Point(slotRect.Left, slotRect.Top));
                    this.boundingRect.Union(new Point(slotRect.Right, slotRect.Bottom));
                }
            }

            /// <summary>
        	/// Determine item body rectangle.
        	/// </summary>
        	public Rect BodyRect
        	{
        	    get 
        	    { 
        	        return this.bodyRect; 
        	    }
        	}
        }
		
		/// <summary>
		/// Curve layout of a connection; Visible tells whether it is drawn and can be hit.
		/// </summary>
		private abstract class BaseConnectionMetrics
		{
			/// <summary>
			/// Determine whether link metrics contains mouse point.
			/// </summary>		
			public abstract Boolean IsMouseOver(Point point);
			public abstract Boolean Visible
			{
				get;
			}
		}
		
		/// <summary>
		/// Used when either endpoint slot is hidden; it is never drawn and never hit.
		/// </summary>
		private class InvisibleConnectionMetrics : BaseConnectionMetrics
		{
			public override Boolean IsMouseOver(Point point)
			{
				return false;
			}

			public InvisibleConnectionMetrics()
				: base()
			{
			}
			
			public override Boolean Visible
			{
				get 
				{ 
					return false; 
				}
			}
		}

        private partial class ConnectionMetrics : BaseConnectionMetrics
        {
            /// <summary>
            /// Start, first control, second control and end points of the cubic Bézier, in world
            /// coordinates.
            /// </summary>
            private Point p1, c1, c2, p2;

            /// <summary>
			/// Initialize link metrics.
            /// </summary>		            
            public ConnectionMetrics(ConnectionInfo info, NodeMetrics sourceNode, NodeMetrics destinationNode)
            {
                // Throws when an endpoint slot is hidden; ValidateConnectionMetrics calls this
                // only when both are SlotMetrics.
                BaseSlotMetrics source = sourceNode.Slots.Where(s => s.SlotData == info.Connection.SourceSlot).SingleOrDefault();
                BaseSlotMetrics destination = destinationNode.Slots.Where(s => s.SlotData == info.Connection.DestinationSlot).SingleOrDefault();
				if (!(source is SlotMetrics) || !(destination is SlotMetrics))
				{
					throw new InvalidOperationException("Internal error: cannot make visible connection to invisible slot!");
				}

                Rect sourceLeft = ((SlotMetrics)source).LeftSlot;
                Rect sourceRight = ((SlotMetrics)source).RightSlot;
                Rect destinationLeft = ((SlotMetrics)destination).LeftSlot;
                Rect destinationRight = ((SlotMetrics)destination).RightSlot;

                // Picks the pair of circles that are closer horizontally. Example: a source
                // spanning 300 to 400 and a destination spanning 0 to 100 give |294 - 96| = 198
                // and |396 - (-6)| = 402, so the curve runs from the source's left circle to the
                // destination's right circle, the inverse direction.
                Double directDistance = Math.Abs(sourceLeft.X - destinationRight.X);
                Double inverseDistance = Math.Abs(sourceRight.X - destinationLeft.X);

                Rect p1rect;
                Rect p2rect;
                Boolean inverse;
                if (directDistance < inverseDistance)
                {
                    inverse = true;
                    p1rect = sourceLeft;
                    p2rect = destinationRight;
                }
                else
                {
                    inverse = false;
                    p1rect = sourceRight;
                    p2rect = destinationLeft;
                }

				// Endpoints are the centers of the chosen circles.
				this.p1 = p1rect.GetCenter();
                this.p2 = p2rect.GetCenter();
                ConnectionMetrics.EvalControlPoints(inverse, this.p1, this.p2, out this.c1, out this.c2);
            }

            /// <summary>
            /// Determine whether the point lies within 3 units of the curve, which is followed in 32
            /// straight pieces.
            /// </summary>
            public override Boolean IsMouseOver(Point point)
            {
                // Samples 32 points along the curve and checks each straight piece between them.
                Maths.BezierSegment curve = new Maths.BezierSegment(this.p1, this.c1, this.c2, this.p2);
                Point previous = this.p1;
                for (Int32 i = 1; i <= 32; i++)
                {
                    Point next = curve.GetPoint(i / 32.0);
                    Vector piece = next - previous;
                    // The nearest point of the piece is the projection, kept between its ends.
                    Double t = piece.LengthSquared > 0 ? Math.Max(0, Math.Min(1, Vector.Multiply(point - previous, piece) / piece.LengthSquared)) : 0;
                    // Within 3 world units of the piece counts as over the curve.
                    if ((previous + t * piece - point).Length <= 3)
                    {
                        return true;
                    }
                    previous = next;
                }
                return false;
            }

			/// <summary>
			/// Evaluate connection controls points.
			/// </summary>
			public static void EvalControlPoints(Boolean inverse, Point p1, Point p2, out Point c1, out Point c2)
			{
				// The control points leave p1 and enter p2 horizontally, each at least 40 units
				// away. Forward example: p1.X 0 and p2.X 300 give 100, so c1.X is 100 and c2.X is
				// 200; p2.X 60 gives 20, raised to 40. Inverse example: p1.X 300 and p2.X 0 give
				// -100, so c1.X is 200 and c2.X is 100.
				Double width = p2.X - p1.X;
				Double controlLength;
				if ((inverse ? -width / 3 : width / 3) < 40)
				{
					controlLength = inverse ? -40 : 40;
				}
				else
				{
					controlLength = width / 3;
				}

				c1 = new Point(p1.X + controlLength, p1.Y);
				c2 = new Point(p2.X - controlLength, p2.Y);
			}

            /// <summary>
            /// Determine first point.
            /// </summary>
            public Point P1
            {
                get 
                { 
                    return this.p1;
                }
            }

            /// <summary>
            /// Determine first control point.
            /// </summary>
            public Point C1
            {
                get 
                { 
                    return this.c1;
                }
            }

            /// <summary>
            /// Determine second control point.
            /// </summary>
            public Point C2
            {
                get 
                { 
                    return this.c2;
                }
            }

            /// <summary>
            /// Determine second point.
            /// </summary>
            public Point P2
            {
                get 
                { 
                    return this.p2;
                }
            }
			
			public override Boolean Visible
			{
				get 
				{ 
					return true; 
				}
			}
        }

		/// <summary>
		/// Gesture state kept in mouseMode; each value goes with a specific MouseData subclass, and
		/// Idle with null.
		/// </summary>
		private enum MouseModes
		{
		    Idle,
		    Pan,
			MoveNode,
			CreateConnection,
			CreateConnectionReverse
		}

		/// <summary>
		/// Whether the controller accepts the slot under the cursor as the other end of a dragged
		/// connection; Unknown while no slot is under the cursor.
		/// </summary>
		private enum NewConnectionState
		{
			Unknown,
			Valid,
			Invalid
		}

        /// <summary>
        /// Result of NodeMetrics.GetPartUnderMouse; Part tells which subclass it is, and the mouse
        /// handlers switch on it.
        /// </summary>
        private abstract class NodePartData
        {
			private readonly NodeParts part;

			public NodePartData(NodeParts part)
            {
				this.part = part;
            }

			/// <summary>
			/// Determine item part.
			/// </summary>
			public NodeParts Part
			{
				get 
				{ 
					return this.part; 
				}
			}
		}


		/// <summary>
		/// Node regions that react to the mouse: the title moves or opens the node, a slot circle
		/// starts a connection drag, and slot text opens the slot.
		/// </summary>
		private enum NodeParts
		{
			Title,
            Slot,
            SlotText
		}

        /// <summary>
        /// SlotIndex indexes both the node's data slots and its metrics slots.
        /// </summary>
        private class SlotPartData : NodePartData
        {
            private Int32 slotIndex;

            public SlotPartData(Int32 slotIndex)
                : base(NodeParts.Slot)
            {
                this.slotIndex = slotIndex;
            }

            public Int32 SlotIndex
            {
                get 
                { 
                    return this.slotIndex; 
                }
            }
        }


        /// <summary>
        /// Hit on slot text; a double click on it opens the slot through the controller.
        /// </summary>
        private class SlotTextPartData : NodePartData
        {
            private Int32 slotIndex;

            public SlotTextPartData(Int32 slotIndex)
                : base(NodeParts.SlotText)
            {
                this.slotIndex = slotIndex;
            }

            public Int32 SlotIndex
            {
                get 
                { 
                    return this.slotIndex; 
                }
            }
        }

        /// <summary>
        /// Hit on the title; it starts a node move, and a double click opens the node.
        /// </summary>
        private class TitlePartData : NodePartData
        {
            public TitlePartData()
                : base(NodeParts.Title)
            {
            }
        }
		
		/// <summary>
		/// Result of GetItemOverMouse; the handlers test it against the two subclasses.
		/// </summary>
		private class MouseItem
		{
			public MouseItem()
			{
			}
		}

		/// <summary>
		/// The node is required, while the part may be null for a hit inside the node over no part.
		/// </summary>
		private class NodeMouseItem : MouseItem
		{
			private readonly NodeInfo node;
			private readonly NodePartData data;

			public NodeMouseItem(NodeInfo node, NodePartData data)
				: base()
			{
				ObjectHelper.CheckNotNull(node, "node");

				this.node = node;
				this.data = data;
			}

			public NodeInfo Node
			{
				get 
				{ 
					return this.node; 
				}
			}

			public NodePartData Data
			{
				get 
				{ 
					return this.data; 
				}
			}
		}

		/// <summary>
		/// Hit on a connection curve; clicking it selects the connection.
		/// </summary>
		private class ConnectionMouseItem : MouseItem
		{
			private readonly ConnectionInfo connection;

			public ConnectionMouseItem(ConnectionInfo connection)
				: base()
			{
				ObjectHelper.CheckNotNull(connection, "connection");

				this.connection = connection;
			}

			public ConnectionInfo Connection
			{
				get 
				{ 
					return this.connection; 
				}
			}
		}

		/// <summary>
		/// Common base of the visual wrappers; MetricsValid is cleared by the Invalidate methods
		/// and set by the Validate methods.
		/// </summary>
		private abstract class ObjectInfo
		{
			protected Boolean metricsValid;

			public ObjectInfo()
			{
				this.metricsValid = false;
			}

			public Boolean MetricsValid
			{
				get 
				{ 
					return this.metricsValid; 
				}

				set 
				{ 
					this.metricsValid = value; 
				}
			}

			/// <summary>
			/// The wrapped data, compared by reference when a removed item is checked against the
			/// selection.
			/// </summary>
			public abstract IBaseObjectData Data { get; }
		}

		/// <summary>
		/// Node wrapper whose GetMetrics returns the last computed layout, used for hit testing and
		/// connection layout.
		/// </summary>
		private abstract class NodeInfo : ObjectInfo
		{
			public NodeInfo()
				: base()
			{
				this.metricsValid = false;
			}

			public abstract NodeMetrics GetMetrics();
			public abstract IBaseNodeData GetData();
		}

		private class ClassInfo : NodeInfo
		{
			private IClassData node;
			private ClassMetrics metrics;

			public ClassInfo(IClassData node)
				: base()
			{
				// The name passed for the null check is "item", not "node".
				ObjectHelper.CheckNotNull(node, "item");

				this.node = node;
				this.metrics = null;
			}

			public override IBaseNodeData GetData()
			{
				return this.node;
			}

			public IClassData Node
			{
				get 
				{ 
					return this.node; 
				}
			}

			/// <summary>
			/// Null until the first ValidateNodeMetrics after the wrapper is created; replaced
			/// whenever the node is dirty at a render.
			/// </summary>
			public ClassMetrics Metrics
			{
				get 
				{ 
					return this.metrics; 
				}

				set 
				{ 
					this.metrics = value; 
				}
			}

			/// <summary>
			/// Returns the same object as Metrics, typed as the base class.
			/// </summary>
			public override NodeMetrics GetMetrics()
			{
				return this.metrics;
			}

			public override IBaseObjectData Data
			{
				get { return this.node; }
			}
		}
		
		/// <summary>
		/// Relation counterpart of ClassInfo; its Metrics stays null until the first validation.
		/// </summary>
		private class RelationInfo : NodeInfo
		{
			private IRelationData node;
			private RelationMetrics metrics;

			public RelationInfo(IRelationData node)
				: base()
			{
				ObjectHelper.CheckNotNull(node, "item");

				this.node = node;
				this.metrics = null;
			}

			public override IBaseNodeData GetData()
			{
				return this.node;
			}

			public IRelationData Node
			{
				get 
				{ 
					return this.node; 
				}
			}

			public RelationMetrics Metrics
			{
				get 
				{ 
					return this.metrics; 
				}

				set 
				{ 
					this.metrics = value; 
				}
			}

			public override NodeMetrics GetMetrics()
			{
				return this.metrics;
			}

			public override IBaseObjectData Data
			{
				get { return this.node; }
			}
		}

		/// <summary>
		/// Connection wrapper; its metrics are ConnectionMetrics when both endpoint slots are
		/// visible and InvisibleConnectionMetrics otherwise.
		/// </summary>
		private class ConnectionInfo : ObjectInfo
		{
			private BaseConnectionMetrics metrics;
			private IConnectionData connection;

			public ConnectionInfo(IConnectionData connection)
				: base()
			{
				ObjectHelper.CheckNotNull(connection, "connection");

				this.connection = connection;

				this.metrics = null;
				this.metricsValid = false;
			}

			/// <summary>
			/// Returns the same object as the Connection property.
			/// </summary>
			public IConnectionData GetData()
			{
				return this.connection;
			}

			public IConnectionData Connection
			{
				get 
				{ 
					return this.connection; 
				}
			}

			public BaseConnectionMetrics Metrics
			{
				get 
				{ 
					return this.metrics; 
				}

				set 
				{ 
					this.metrics = value; 
				}
			}

			public override IBaseObjectData Data
			{
				get { return this.connection; }
			}
		}
    }
}
