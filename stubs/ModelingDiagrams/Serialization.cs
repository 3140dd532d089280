// Stand-in for the Modeling SDK: XML serializers of shapes, connectors and diagrams. A shape is
// written with its bounds and state as attributes, the element it shows as a <subject> element
// (by id, and by moniker where the model file keeps no id; a link by its relationship and role
// players), its nested shapes inside
// <nestedChildShapes> and, for a connector, its end shapes inside <nodes>. Reading rebuilds the
// shapes and links them again to the model, which is read before the diagram.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	/// <summary>Base of the shape serializers: reads and writes what every shape has.</summary>
	public class ShapeElementSerializer : DomainClassXmlSerializer
	{
		private const string SubjectTag = "subject";
		private const string NestedChildShapesTag = "nestedChildShapes";
		private const string NodesTag = "nodes";
		private const string NodeTag = "node";
		private const string CompartmentTag = "elementListCompartment";

		/// <summary>Connector ends read but not yet connected (the end shapes may come later in the file).</summary>
		private static readonly ConditionalWeakTable<BinaryLinkShape, Guid[]> pendingEnds = new ConditionalWeakTable<BinaryLinkShape, Guid[]>();

		public ShapeElementSerializer() { }

		#region Attributes
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			var shape = element as ShapeElement;
			if (shape == null) return;
			RectangleD bounds;
			if (TryRead(serializationContext, reader, "absoluteBounds", out bounds)) shape.AbsoluteBounds = bounds;
			bool flag;
			if (TryRead(serializationContext, reader, "isExpanded", out flag)) shape.IsExpanded = flag;
			if (TryRead(serializationContext, reader, "visible", out flag)) shape.Visible = flag;
			string name = reader.GetAttribute("name");
			if (name != null)
			{
				var compartment = shape as Compartment;
				if (compartment != null) compartment.Name = name;
				var diagram = shape as Diagram;
				if (diagram != null) diagram.Name = name;
			}
		}

		private static bool TryRead<T>(SerializationContext serializationContext, XmlReader reader, string attribute, out T value)
		{
			value = default(T);
			string text = reader.GetAttribute(attribute);
			if (text == null) return false;
			try
			{
				value = (T)System.ComponentModel.TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(text);
				return true;
			}
			catch (Exception ex)
			{
				if (!(ex is FormatException || ex is NotSupportedException || ex.InnerException is FormatException)) throw;
				SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Warning,
					string.Format(CultureInfo.CurrentCulture, "Attribute '{0}' has an invalid value '{1}'; it is ignored.", attribute, text), reader as IXmlLineInfo);
				return false;
			}
		}

		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			var shape = element as ShapeElement;
			if (shape == null) return;
			writer.WriteAttributeString("absoluteBounds", shape.AbsoluteBounds.ToString());
			if (!shape.IsExpanded || serializationContext.WriteOptionalPropertiesWithDefaultValue)
				writer.WriteAttributeString("isExpanded", shape.IsExpanded ? "true" : "false");
			if (!shape.Visible || serializationContext.WriteOptionalPropertiesWithDefaultValue)
				writer.WriteAttributeString("visible", shape.Visible ? "true" : "false");
			var diagram = shape as Diagram;
			if (diagram != null && !string.IsNullOrEmpty(diagram.Name)) writer.WriteAttributeString("name", diagram.Name);
		}
		#endregion

		#region Elements
		/// <summary>Reads the subject, the nested shapes and the connector ends; returns on the first other element.</summary>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
			var shape = element as ShapeElement;
			if (shape == null) return;
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				switch (reader.LocalName)
				{
					case SubjectTag:
						ReadSubject(serializationContext, shape, reader);
						break;
					case NestedChildShapesTag:
						ReadNestedChildShapes(serializationContext, shape, reader);
						if (shape is Diagram) ConnectPendingConnectors((Diagram)shape);
						break;
					case NodesTag:
						ReadNodes(serializationContext, shape, reader);
						break;
					default:
						return;
				}
			}
		}

		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
			var shape = element as ShapeElement;
			if (shape == null) return;
			WriteSubject(serializationContext, shape, writer);
			var children = shape.NestedChildShapes.Where(c => !c.IsDeleted).ToList();
			if (children.Count > 0)
			{
				writer.WriteStartElement(NestedChildShapesTag);
				foreach (var child in children)
				{
					if (serializationContext.Result.Failed) break;
					WriteChild(serializationContext, child, writer);
				}
				writer.WriteEndElement();
			}
			var link = shape as BinaryLinkShape;
			if (link != null && link.FromShape != null && link.ToShape != null)
			{
				writer.WriteStartElement(NodesTag);
				foreach (var end in new[] { link.FromShape, link.ToShape })
				{
					// Each end is written as a <node> element with an Id attribute. The Modeling
					// SDK writes a moniker element of the end shape's class instead.
					writer.WriteStartElement(NodeTag);
					writer.WriteAttributeString("Id", end.Id.ToString("D", CultureInfo.InvariantCulture));
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
		}

		private static void WriteSubject(SerializationContext serializationContext, ShapeElement shape, XmlWriter writer)
		{
			var subject = shape.ModelElement;
			if (subject == null || subject.IsDeleted) return;
			// This stub writes the element's id, and any monikers, as attributes of the <subject>
			// element itself. The Modeling SDK writes a moniker element for the element inside
			// <subject>.
			writer.WriteStartElement(SubjectTag);
			var link = subject as ElementLink;
			if (link != null)
			{
				writer.WriteAttributeString("relationship", link.GetDomainClass().Id.ToString("D", CultureInfo.InvariantCulture));
				writer.WriteAttributeString("source", link.LinkedElements[0].Id.ToString("D", CultureInfo.InvariantCulture));
				writer.WriteAttributeString("target", link.LinkedElements[1].Id.ToString("D", CultureInfo.InvariantCulture));
				WriteMonikerOf(serializationContext, link.LinkedElements[0], "sourceMoniker", writer);
				WriteMonikerOf(serializationContext, link.LinkedElements[1], "targetMoniker", writer);
			}
			writer.WriteAttributeString("Id", subject.Id.ToString("D", CultureInfo.InvariantCulture));
			if (WriteMonikerOf(serializationContext, subject, "moniker", writer))
				writer.WriteAttributeString("domainClass", subject.GetDomainClass().Id.ToString("D", CultureInfo.InvariantCulture));
			writer.WriteEndElement();
		}

		/// <summary>
		/// An element whose serializer names a moniker attribute keeps no id in the model file; the shape names it
		/// by its qualified name as well, to find it again after the model is read.
		/// </summary>
		private static bool WriteMonikerOf(SerializationContext serializationContext, ModelElement element, string attribute, XmlWriter writer)
		{
			var serializer = serializationContext.Directory.GetSerializer(element.GetDomainClass().Id);
			if (serializer == null || string.IsNullOrEmpty(serializer.MonikerAttributeName)) return false;
			writer.WriteAttributeString(attribute, serializer.CalculateQualifiedName(serializationContext.Directory, element));
			return true;
		}

		/// <summary>Whether the element plays the role of the link, or the moniker still standing for the role names it.</summary>
		private static bool Plays(ElementLink link, DomainRoleInfo role, ModelElement element, string moniker)
		{
			var player = link.GetRolePlayer(role);
			if (player != null) return player == element;
			var pending = link.Store.FindPendingMoniker(link, role);
			return pending != null && !string.IsNullOrEmpty(moniker) && pending.MonikerName == moniker;
		}

		/// <summary>The element of the class (or a derived class) with the given id, else with the given qualified name.</summary>
		private static ModelElement FindSubject(SerializationContext serializationContext, Store store, Guid domainClassId, string id, string moniker)
		{
			Guid guid;
			ModelElement found = Guid.TryParse(id ?? string.Empty, out guid) ? store.ElementDirectory.FindElement(guid) : null;
			if (found != null || string.IsNullOrEmpty(moniker) || store.DomainDataDirectory.FindDomainClass(domainClassId) == null) return found;
			return store.ElementDirectory.FindElements(domainClassId).FirstOrDefault(e =>
			{
				var serializer = serializationContext.Directory.GetSerializer(e.GetDomainClass().Id);
				return serializer != null && !string.IsNullOrEmpty(serializer.MonikerAttributeName)
					&& serializer.CalculateQualifiedName(serializationContext.Directory, e) == moniker;
			});
		}

		/// <summary>Links the shape to the element it shows: by id, else (for a link) by its relationship and role players.</summary>
		private static void ReadSubject(SerializationContext serializationContext, ShapeElement shape, XmlReader reader)
		{
			var store = shape.Store;
			Guid classId;
			Guid.TryParse(reader.GetAttribute("domainClass") ?? string.Empty, out classId);
			ModelElement subject = FindSubject(serializationContext, store, classId, reader.GetAttribute("Id"), reader.GetAttribute("moniker"));
			Guid relId;
			if (subject == null
				&& Guid.TryParse(reader.GetAttribute("relationship") ?? string.Empty, out relId))
			{
				var rel = store.DomainDataDirectory.FindDomainRelationship(relId);
				var source = rel == null ? null : FindSubject(serializationContext, store, rel.DomainRoles[0].RolePlayer.Id, reader.GetAttribute("source"), reader.GetAttribute("sourceMoniker"));
				var target = rel == null ? null : FindSubject(serializationContext, store, rel.DomainRoles[1].RolePlayer.Id, reader.GetAttribute("target"), reader.GetAttribute("targetMoniker"));
				if (source != null && target != null)
					subject = rel.DomainRoles[0].GetElementLinks(source)
						.FirstOrDefault(l => l.GetDomainClass().IsDerivedFrom(rel) && Plays(l, rel.DomainRoles[1], target, reader.GetAttribute("targetMoniker")));
			}
			if (subject != null && !subject.IsDeleted)
				DomainRoleInfo.SetLinkedElement(shape, PresentationViewsSubject.PresentationDomainRoleId, subject);
			else
				SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Warning,
					string.Format(CultureInfo.CurrentCulture, "The element shown by {0} {1} is not in the model.", shape.GetDomainClass().Name, shape.Id), reader as IXmlLineInfo);
			SerializationUtilities.Skip(reader);
		}

		private static void ReadNestedChildShapes(SerializationContext serializationContext, ShapeElement parent, XmlReader reader)
		{
			if (reader.IsEmptyElement)
			{
				SerializationUtilities.Skip(reader);
				return;
			}
			SerializationUtilities.SkipToFirstChild(reader);
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				if (reader.LocalName == CompartmentTag)
				{
					var compartment = new ElementListCompartment(parent.Partition);
					parent.NestedChildShapes.Add(compartment);
					new ShapeElementSerializer().Read(serializationContext, compartment, reader);
					continue;
				}
				var serializer = FindShapeSerializer(serializationContext, parent.Store, reader.LocalName);
				var child = serializer == null ? null : serializer.TryCreateInstance(serializationContext, reader, parent.Partition) as ShapeElement;
				if (child == null)
				{
					SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Warning,
						string.Format(CultureInfo.CurrentCulture, "Unexpected shape '{0}' is ignored.", reader.LocalName), reader as IXmlLineInfo);
					SerializationUtilities.Skip(reader);
					continue;
				}
				parent.NestedChildShapes.Add(child);
				serializer.Read(serializationContext, child, reader);
			}
			SerializationUtilities.Skip(reader);
		}

		/// <summary>The serializer (of a class derived from ShapeElement) whose tag is the given one.</summary>
		private static DomainClassXmlSerializer FindShapeSerializer(SerializationContext serializationContext, Store store, string tag)
		{
			var shapeClass = store.DomainDataDirectory.FindDomainClass(ShapeElement.DomainClassId);
			if (shapeClass == null) return null;
			foreach (var d in shapeClass.AllDescendants)
			{
				if (d.ImplementationClass.IsAbstract) continue;
				var s = serializationContext.Directory.GetSerializer(d.Id);
				if (s != null && string.Equals(s.XmlTagName, tag, StringComparison.Ordinal)) return s;
			}
			return null;
		}

		private static void WriteChild(SerializationContext serializationContext, ShapeElement child, XmlWriter writer)
		{
			if (child is ElementListCompartment)
			{
				var compartment = (ElementListCompartment)child;
				writer.WriteStartElement(CompartmentTag);
				writer.WriteAttributeString("name", compartment.Name ?? string.Empty);
				new ShapeElementSerializer().WritePropertiesAsAttributes(serializationContext, compartment, writer);
				writer.WriteEndElement();
				return;
			}
			var serializer = serializationContext.Directory.GetSerializer(child.GetDomainClass().Id);
			if (serializer == null)
			{
				SerializationUtilities.AddMessage(serializationContext.Result, serializationContext.Location, SerializationMessageKind.Warning,
					string.Format(CultureInfo.CurrentCulture, "No serializer for {0}; the shape is not saved.", child.GetDomainClass().Name), 0, 0);
				return;
			}
			serializer.Write(serializationContext, child, writer, null);
		}

		private static void ReadNodes(SerializationContext serializationContext, ShapeElement shape, XmlReader reader)
		{
			var ids = new List<Guid>();
			if (!reader.IsEmptyElement)
			{
				SerializationUtilities.SkipToFirstChild(reader);
				while (!reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					Guid id;
					// Only <node> children are read here. Ends written as shape monikers by the
					// Modeling SDK are therefore skipped, and the connector gets the warning
					// below.
					if (reader.LocalName == NodeTag && Guid.TryParse(reader.GetAttribute("Id") ?? string.Empty, out id)) ids.Add(id);
					SerializationUtilities.Skip(reader);
				}
			}
			SerializationUtilities.Skip(reader);
			var link = shape as BinaryLinkShape;
			if (link == null) return;
			if (ids.Count == 2)
			{
				pendingEnds.Remove(link);
				pendingEnds.Add(link, ids.ToArray());
			}
			else
				SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Warning,
					string.Format(CultureInfo.CurrentCulture, "Connector {0} does not name its two end shapes.", shape.Id), reader as IXmlLineInfo);
		}

		/// <summary>Connects the connectors read on the diagram to their end shapes.</summary>
		internal static void ConnectPendingConnectors(Diagram diagram)
		{
			var store = diagram.Store;
			foreach (var link in diagram.NestedChildShapes.OfType<BinaryLinkShape>().ToList())
			{
				Guid[] ends;
				if (!pendingEnds.TryGetValue(link, out ends)) continue;
				pendingEnds.Remove(link);
				var from = store.ElementDirectory.FindElement(ends[0]) as NodeShape;
				var to = store.ElementDirectory.FindElement(ends[1]) as NodeShape;
				if (from != null && to != null) link.Connect(from, to);
			}
		}
		#endregion
	}

	/// <summary>Serializer base of node shapes.</summary>
	public class NodeShapeSerializer : ShapeElementSerializer
	{
		public NodeShapeSerializer() { }
	}

	/// <summary>Serializer base of compartment shapes (their compartments are nested shapes).</summary>
	public class CompartmentShapeSerializer : NodeShapeSerializer
	{
		public CompartmentShapeSerializer() { }
	}

	/// <summary>Serializer base of swimlanes.</summary>
	public class SwimlaneShapeSerializer : NodeShapeSerializer
	{
		public SwimlaneShapeSerializer() { }
	}

	/// <summary>Serializer base of connectors (their end shapes are written in &lt;nodes&gt;).</summary>
	public class BinaryLinkShapeSerializer : ShapeElementSerializer
	{
		public BinaryLinkShapeSerializer() { }
	}

	/// <summary>Serializer base of diagrams.</summary>
	public class DiagramSerializer : NodeShapeSerializer
	{
		public DiagramSerializer() { }
	}

	public abstract partial class ShapeElement
	{
		/// <summary>
		/// Called after loading for a shape whose element is gone: the shape is deleted (in a
		/// transaction of its own) and a warning says so.
		/// </summary>
		public virtual void OnOrphaned(SerializationResult serializationResult)
		{
			if (serializationResult == null) throw new ArgumentNullException("serializationResult");
			if (IsDeleted) return;
			string name = GetDomainClass().Name;
			Guid id = Id;
			if (Store.TransactionActive) Delete();
			else
				using (var t = Store.TransactionManager.BeginTransaction("Delete orphaned shape"))
				{
					Delete();
					t.Commit();
				}
			SerializationUtilities.AddMessage(serializationResult, null, SerializationMessageKind.Warning,
				string.Format(CultureInfo.CurrentCulture, "Shape {0} {1} showed an element that is not in the model; it was removed.", name, id), 0, 0);
		}
	}
}
