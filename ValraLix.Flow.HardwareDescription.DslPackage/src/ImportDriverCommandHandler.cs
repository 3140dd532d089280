/*
 * Handles the command that imports a driver into a hardware description diagram. QueryStatus shows
 * the command only when a swimlane is selected in a .hardwareinfo file and an import-driver
 * service exists. Invoke asks that service for candidate driver info files and checks each one by
 * loading it into a throwaway Store. After the user picks one and it passes the checks again, the
 * service adds it to the project. Its driver platforms are then copied into the open model in one
 * transaction, and the enable relations between driver and hardware elements are rebuilt by Guid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Shell.Interop;
using ValraLix.VsxTools;
using ValraLix.Flow.HardwareDescription.Data;
using Microsoft.VisualStudio.Shell;

namespace ValraLix.Flow.HardwareDescription
{
	partial class ImportDriverCommandHandler
	{
		/// <summary>
		/// Cached tri-state: -1 not yet checked, 0 missing, 1 available; being static, the first
		/// provider's answer is reused for every later call.
		/// </summary>
		private static int isImportDriverServiceAvailable = -1;

		public const uint cmdId = 0x2010;
		private const string FileFilterDriver = "*.driverInfo|*.driverInfo|*.*|*.*";
		private static Boolean IsImportDriverServiceAvailable(IServiceProvider serviceProvider)
		{
			if (isImportDriverServiceAvailable == -1)
			{
				var service = serviceProvider.GetService(typeof(ValraLix.Flow.HardwareDescription.SImportDriverService)) as ValraLix.Flow.HardwareDescription.IImportDriverService;
				isImportDriverServiceAvailable = service == null ? 0 : 1;
			}

			return isImportDriverServiceAvailable >= 1;
		}

		public static void QueryStatus(object sender, bool isHardwaredescription, bool isSwimlaneSelected, string filename, System.IServiceProvider serviceProvider)
		{
			MenuCommand menuCommand = sender as MenuCommand;
			Debug.Assert(menuCommand != null, "sender is not a MenuCommand");
			// The suffix is matched without a dot and ignoring case, and Enabled and Visible are
			// set together, so the command is hidden rather than greyed out unless all four
			// conditions hold.
			var isHardwareInfofile = filename.EndsWith("hardwareinfo", StringComparison.InvariantCultureIgnoreCase);
			menuCommand.Enabled = menuCommand.Visible = isHardwaredescription && isSwimlaneSelected && isHardwareInfofile && IsImportDriverServiceAvailable(serviceProvider);
		}

		/// <summary>
		/// Loads the driver info file into a separate Store and keeps only a data copy. It then
		/// runs the checks in order; the first failing check sets a message, clears CanImport and
		/// returns, while IsValid stays false only for the platform-count checks.
		/// </summary>
		private static void FillDriverInformation(IDriverInformation di, HardwareDescriptionModel model, HardwarePlatform mainPlatform)
		{
			HardwareDescriptionModelData data;
			using (Store s = new Store())
			{
				s.LoadDomainModels(
					typeof(global::Microsoft.VisualStudio.Modeling.Diagrams.CoreDesignSurfaceDomainModel),
						typeof(ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel));
				// LoadModel runs inside a transaction that is rolled back, because only the data
				// copy is needed and the temporary Store is disposed anyway.
				Transaction t = s.TransactionManager.BeginTransaction("loading driver");
				try
				{
					HardwareDescriptionModel model2 = HardwareDescriptionSerializationHelper.Instance.LoadModel(s, di.DriverInfoFileLocation, null, null, null);
					data = HardwareDescriptionModelLoader.ToDataClass(model2);
					t.Rollback();
				}
				finally
				{
					t.Dispose();
				}
			}
			di.IsValid = true;
			di.CanImport = true;

			// check whether there is only one HardwareDescription Platform
			if (data.Platforms.Count != 1)
			{
				di.IsValid = false;
				di.CanImport = false;
			}

			// check whether the platform is a DriverPlatform
			else if (data.Platforms.OfType<DriverPlatformData>().Count() != 1)
			{
				di.IsValid = false;
				di.CanImport = false;
			}
			else
			{
				var driverPlatFormData = data.Platforms.OfType<DriverPlatformData>().First();
				di.Name = driverPlatFormData.Name;
				di.VendorName = driverPlatFormData.VendorName;
				di.Version = driverPlatFormData.Version;
				
				// check whether there is already a Platform with this guid loaded
				foreach (var p in data.Platforms)
				{
					// Matching any platform Guid already in the open model blocks importing the
					// same driver twice.
					if (model.Platforms.Any(x => x.Guid.Equals(p.Guid)))
					{
						di.UserMessage = "This driver is already loaded.";
						di.CanImport = false;
						return;
					}
				}

				// check whether the driver is compatible to the hardware
				foreach (var p in data.Platforms.OfType<DriverPlatformData>())
					if (!p.CompatibilityInfo.CompatibleHardware.Contains(mainPlatform.Guid))
					{
						di.UserMessage = "This driver is not compatible with the current hardware platfom.";
						di.CanImport = false;
						return;
					}

				// check whether all DataTypes are loaded
				foreach (var type in data.DataTypes)
				{
					// Data types are matched by name. Example: if "uint8" exists on both sides but
					// its CType differs, the import is refused with the second message.
					var mainType = model.DataTypes.FirstOrDefault(x => x.Name.Equals(type.Name));
					if (mainType == null)
					{
						di.UserMessage = string.Format("This driver cannot be loaded. The data type '{0}' is missing in the hardware platform description.", type.Name);
						di.CanImport = false;
						return;
					}
					if (mainType.CType != type.CType || mainType.DslType != type.DslType)
					{
						di.UserMessage = string.Format("This driver cannot be loaded. The definiton of data type '{0}' in the hardware platform description is different from the driver.", type.Name);
						di.CanImport = false;
						return;
					}
				}

				// user can import driver
			}
		}

		/// <summary>
		/// Does nothing unless the model contains a HardwarePlatform, whose Guid the compatibility
		/// check needs.
		/// </summary>
		public static void Invoke(SwimlaneShape swimlane, System.IServiceProvider serviceProvider)
		{
			Platform p = (Platform)swimlane.ModelElement;
			HardwareDescriptionModel model = p.HardwareDescriptionModel;
			HardwarePlatform mainPlatform = model.Platforms.FirstOrDefault(o => o is HardwarePlatform) as HardwarePlatform;
			if (mainPlatform == null)
				return;

			var service = serviceProvider.GetService(typeof(ValraLix.Flow.HardwareDescription.SImportDriverService)) as ValraLix.Flow.HardwareDescription.IImportDriverService;
			Debug.Assert(service != null, "IImportDriverService");
			var list = service.GetAvaiableDriverInfos();

			// Every candidate is checked before the selection is shown, so validity and messages
			// are filled in for the service's selection step.
			foreach (var di in list)
				FillDriverInformation(di, model, mainPlatform);

			var di2 = service.GetUsersSelection(list);
			if (di2 == null)
				return;

			// The chosen entry is checked again right before import, so the decision rests on this
			// last evaluation.
			FillDriverInformation(di2, model, mainPlatform);
			if (!di2.CanImport)
			{
				System.Windows.Forms.MessageBox.Show(di2.UserMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// A non-empty message on an importable driver is treated as a warning; Cancel stops
			// before the project or the model is changed.
			if (!string.IsNullOrEmpty(di2.UserMessage))
			{
				// show message and ask for continuation
				var result = System.Windows.Forms.MessageBox.Show(
					di2.UserMessage + Environment.NewLine + Environment.NewLine + "Do you want to continue?",
					"Warning",
					MessageBoxButtons.OKCancel,
					MessageBoxIcon.Warning,
					MessageBoxDefaultButton.Button1
				);
				if (result == System.Windows.Forms.DialogResult.Cancel)
					return;
			}

			// import driver
			service.ImportDriverToProject(di2);

			// actually import driver
			HardwareDescriptionModelData dataTmp;
			// The driver file is loaded again the same way as in FillDriverInformation, to get the
			// data that is copied into the model.
			using (Store s = new Store())
			{
				s.LoadDomainModels(
					typeof(global::Microsoft.VisualStudio.Modeling.Diagrams.CoreDesignSurfaceDomainModel),
						typeof(ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel));
				Transaction t = s.TransactionManager.BeginTransaction("loading driver");
				try
				{
					HardwareDescriptionModel model2 = HardwareDescriptionSerializationHelper.Instance.LoadModel(s, di2.DriverInfoFileLocation, null, null, null);
					dataTmp = HardwareDescriptionModelLoader.ToDataClass(model2);
					t.Rollback();
				}
				finally
				{
					t.Dispose();
				}
			}

			// All platforms and relationships are added in one transaction; if an exception
			// escapes, Dispose runs without Commit and nothing is kept.
			Transaction transaction = model.Store.TransactionManager.BeginTransaction("Adding driver to HardwareDescription");
			try
			{
				foreach (var driver in dataTmp.Platforms.OfType<DriverPlatformData>())
				{
					var platform = DriverPlatformLoader.ToDomainClass(driver, model.Partition);
					model.Platforms.Add(platform);
				}
				// Relationships are built only after every platform is added, because
				// FindModelElement searches the partition for driver elements that must already
				// exist.
				foreach (var driver in dataTmp.Platforms.OfType<DriverPlatformData>())
					ImportRelationships(driver.CompatibilityInfo.EnableableRelations, model);
				transaction.Commit();
			}
			finally
			{
				transaction.Dispose();
			}
		}

		/// <summary>
		/// Each relation links the shape-mapped ends, where a field is replaced by its owning Input
		/// or Output. SourceEntry and TargetEntry keep the original elements, and an enabled source
		/// forces the target off.
		/// </summary>
		private static void ImportRelationships(List<DriverCompatibility.EnableableRelation> relations, HardwareDescriptionModel model)
		{
			// import relations
			foreach (DriverCompatibility.EnableableRelation r in relations)
			{
				EnableableDomainClass driverElement = FindModelElement(model, r.DriverElement);
				EnableableDomainClass hardwareElement = FindModelElement(model, r.HardwareElement);
				if (driverElement == null || hardwareElement == null)
				{
					// the model was maybe manipulated by the user, ignore the relation
					continue;
				}

				EnableableShapeMappedDomainClass driverRealElement = GetElement(driverElement);
				EnableableShapeMappedDomainClass hardwareRealElement = GetElement(hardwareElement);
				var roleAssignment = new RoleAssignment(EnableableRelationship.SourceDomainRoleId, driverRealElement);
				var roleAssignment2 = new RoleAssignment(EnableableRelationship.TargetDomainRoleId, hardwareRealElement);
				EnableableRelationship relationship = new EnableableRelationship(model.Partition, new RoleAssignment[] { roleAssignment, roleAssignment2 });
				relationship.SourceEntry = GetEntry(driverElement);
				relationship.TargetEntry = GetEntry(hardwareElement);
				if (relationship.GetSourceAsFieldOrShape().Enabled)
					// an enabled driver element disables the hardware element, as both ends must not be enabled
					relationship.GetTargetAsFieldOrShape().Enabled = false;
			}
		}
	
		/// <summary>
		/// Fields map to the Input or Output that owns them; any other type gives null.
		/// </summary>
		private static EnableableShapeMappedDomainClass GetElement(EnableableDomainClass x)
		{
			if (x is EnableableShapeMappedDomainClass)
				return x as EnableableShapeMappedDomainClass;
			else if (x is InputField)
				return (x as InputField).Input;
			else if (x is OutputField)
				return (x as OutputField).Output;
			else
				return null;
		}
		/// <summary>
		/// Scans every element in the partition and returns the first whose Guid matches, or null
		/// when there is none.
		/// </summary>
		private static EnableableDomainClass FindModelElement(HardwareDescriptionModel model, Guid guid)
		{
			var cch = model.Partition.ElementDirectory.AllElements.OfType<EnableableDomainClass>().Where(e => e.Guid.Equals(guid));
			if (cch.Count() == 0)
				return null;
			return cch.ElementAt(0);
		}
	}
}
