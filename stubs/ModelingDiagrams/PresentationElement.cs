// Stand-in for the Modeling SDK: presentation elements (shapes, connectors, diagrams) and the link
// from each to the model element it shows.
using System;
using System.Collections.ObjectModel;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	/// <summary>An element that shows another model element (its subject).</summary>
	[DomainObjectId("c2975b6d-a17c-415e-b72b-7bac31d9e2d3")]
	[DomainModelOwner(typeof(CoreDesignSurfaceDomainModel))]
	public abstract class PresentationElement : ModelElement
	{
		public static readonly new Guid DomainClassId = new Guid("c2975b6d-a17c-415e-b72b-7bac31d9e2d3");

		protected PresentationElement(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>The model element this element shows; null when it shows none.</summary>
		public ModelElement Subject
		{
			get { return DomainRoleInfo.GetLinkedElement(this, PresentationViewsSubject.PresentationDomainRoleId); }
			set
			{
				if (Store.TransactionActive)
				{
					AssignSubject(value);
					return;
				}
				// With no transaction active, this stub opens and commits one of its own. The
				// Modeling SDK throws instead, since the store can be changed only inside a
				// transaction.
				using (var t = Store.TransactionManager.BeginTransaction("Associate presentation"))
				{
					AssignSubject(value);
					t.Commit();
				}
			}
		}

		/// <summary>Same as <see cref="Subject"/>.</summary>
		public ModelElement ModelElement
		{
			get { return Subject; }
			set { Subject = value; }
		}

		private void AssignSubject(ModelElement value)
		{
			if (value == Subject) return;
			DomainRoleInfo.SetLinkedElement(this, PresentationViewsSubject.PresentationDomainRoleId, value);
			OnSubjectAssigned();
		}

		/// <summary>Called (inside the transaction) after the subject was set.</summary>
		internal virtual void OnSubjectAssigned() { }
	}

	/// <summary>Links a model element (Subject) to each presentation element showing it (Presentation).</summary>
	[DomainObjectId("5ce0af92-5577-4d37-8e09-618207a96a3d")]
	[DomainModelOwner(typeof(CoreDesignSurfaceDomainModel))]
	[DomainRelationship]
	public sealed class PresentationViewsSubject : ElementLink
	{
		public static readonly new Guid DomainClassId = new Guid("5ce0af92-5577-4d37-8e09-618207a96a3d");
		public static readonly Guid SubjectDomainRoleId = new Guid("644c547a-3394-4f2e-a99a-492ccd4727f9");
		public static readonly Guid PresentationDomainRoleId = new Guid("3207847a-967d-470b-80fb-0bf0af0d9546");

		public PresentationViewsSubject(ModelElement subject, PresentationElement presentation)
			: base(subject != null ? subject.Partition : null,
				new RoleAssignment(SubjectDomainRoleId, subject),
				new RoleAssignment(PresentationDomainRoleId, presentation))
		{
		}

		public PresentationViewsSubject(Partition partition, params RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments)
		{
		}

		public PresentationViewsSubject(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}

		[DomainObjectId("644c547a-3394-4f2e-a99a-492ccd4727f9")]
		[DomainRole(DomainRoleOrder.Source, PropertyName = "Presentation", Multiplicity = Multiplicity.ZeroMany, PropagatesCopy = PropagatesCopyOption.DoNotPropagateCopy)]
		public ModelElement Subject
		{
			get { return DomainRoleInfo.GetRolePlayer(this, SubjectDomainRoleId); }
			set { DomainRoleInfo.SetRolePlayer(this, SubjectDomainRoleId, value); }
		}

		[DomainObjectId("3207847a-967d-470b-80fb-0bf0af0d9546")]
		[DomainRole(DomainRoleOrder.Target, PropertyName = "Subject", Multiplicity = Multiplicity.ZeroOne, PropagatesDelete = true, PropagatesCopy = PropagatesCopyOption.DoNotPropagateCopy)]
		public PresentationElement Presentation
		{
			get { return (PresentationElement)DomainRoleInfo.GetRolePlayer(this, PresentationDomainRoleId); }
			set { DomainRoleInfo.SetRolePlayer(this, PresentationDomainRoleId, value); }
		}

		/// <summary>The presentation elements showing the element (on every diagram), in link order.</summary>
		public static LinkedElementCollection<PresentationElement> GetPresentation(ModelElement element)
		{
			if (element == null) throw new ArgumentNullException("element");
			return ModelElement.GetRoleCollection<LinkedElementCollection<PresentationElement>, PresentationElement>(element, SubjectDomainRoleId);
		}

		public static ModelElement GetSubject(PresentationElement element)
		{
			if (element == null) throw new ArgumentNullException("element");
			return DomainRoleInfo.GetLinkedElement(element, PresentationDomainRoleId);
		}

		public static ReadOnlyCollection<PresentationViewsSubject> GetLinksToPresentation(ModelElement subject)
		{
			if (subject == null) throw new ArgumentNullException("subject");
			return DomainRoleInfo.GetElementLinks<PresentationViewsSubject>(subject, SubjectDomainRoleId);
		}

		public static PresentationViewsSubject GetLinkToSubject(PresentationElement presentation)
		{
			if (presentation == null) throw new ArgumentNullException("presentation");
			var links = DomainRoleInfo.GetElementLinks<PresentationViewsSubject>(presentation, PresentationDomainRoleId);
			return links.Count == 0 ? null : links[0];
		}
	}
}
