/*
 * Converts between Modeling SDK domain elements that live in a store Partition and plain data
 * objects, in both directions, with one static extension class per element type. Each loader pairs
 * a fill method for each direction with a factory method for each direction. The fill methods copy
 * scalar properties and recursively map child collections. The factories either allocate a new
 * target and fill it, or, for abstract bases, test the runtime type and forward to the concrete
 * type's factory. Derived loaders first call the base loader's fill method through an explicit
 * upcast and then copy their own properties, so inherited values are set before specific ones. On
 * the data-to-domain path, each new child element is created in its parent's partition.
 */
namespace ValraLix.Flow.HardwareDescription.Data
{
	/// <summary>
	/// Maps an Input port and its InputField children: Call and the field list are its own, while
	/// port and shape-level properties come from the base loaders.
	/// </summary>
	[System.CLSCompliant(true)]
	public static class InputLoader
	{
		/// <summary>
		/// Extra step that runs only on the domain-to-data path: it stamps the data object with the
		/// version of the model that owns the input's platform. The reverse method does not read
		/// ModelVersion back.
		/// </summary>
		private static void AdditionalToDataClass(Input domainclass, InputData dataclass)
		{
			// Walks Input to Platform to HardwareDescriptionModel, so when serialized the input
			// must already sit under a platform that sits under a model; a null link on that path
			// throws NullReferenceException.
			dataclass.ModelVersion = domainclass.Platform.HardwareDescriptionModel.Version;
		}

		/// <summary>
		/// Fill order: base port data first, then Call, then each field mapped to a new
		/// InputFieldData, and the model version last.
		/// </summary>
		public static void ToDataClass(this Input domainclass, InputData dataclass)
		{
			// The cast to PortData makes overload resolution pick PortLoader.ToDataClass(Port,
			// PortData); passing the InputData unchanged would bind back to this more specific
			// method and recurse until the stack overflows.
			domainclass.ToDataClass((PortData)dataclass);
			dataclass.Call = domainclass.Call;
			// Fields are appended in the domain collection's order, so an input with fields A and
			// B yields Fields [A, B] after anything already in dataclass.Fields.
			foreach (InputField element in domainclass.Fields)
			{
				InputFieldData mapped = element.ToDataClass();
				dataclass.Fields.Add(mapped);
			}
			AdditionalToDataClass(domainclass, (InputData)dataclass);
		}

		/// <summary>
		/// Fills an existing Input from data. Fields are appended, not replaced, so running this
		/// twice on the same Input leaves each field in the collection twice.
		/// </summary>
		public static void ToDomainClass(this InputData dataclass, Input domainclass)
		{
			// Upcast to Port for the same reason as in ToDataClass: it selects the base overload
			// that fills port properties instead of recursing here.
			dataclass.ToDomainClass((Port)domainclass);
			domainclass.Call = dataclass.Call;
			foreach (InputFieldData element in dataclass.Fields)
			{
				// Each new InputField is created in the parent Input's partition, so it lands in
				// the same partition as its input.
				InputField mapped = element.ToDomainClass(domainclass.Partition);
				domainclass.Fields.Add(mapped);
			}
		}

		/// <summary>
		/// Data-to-domain factory: creates a new Input in the given partition, then fills it
		/// through the method above.
		/// </summary>
		public static Input ToDomainClass(this InputData dataclass, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			Input domainClass = null;
			if (domainClass == null)
			{
				domainClass = new Input(partition);
				dataclass.ToDomainClass(domainClass);
			}
			return domainClass;
		}

		/// <summary>
		/// Domain-to-data factory: allocates a fresh InputData on every call and fills it, so each
		/// call returns an independent data object.
		/// </summary>
		public static InputData ToDataClass(this Input domainclass)
		{
			InputData dataclass = null;
			if (dataclass == null)
			{
				dataclass = new InputData();
				domainclass.ToDataClass(dataclass);
			}
			return dataclass;
		}
	}

	/// <summary>
	/// Maps a platform's descriptive properties and its four child collections; the base Platform
	/// is reached through its concrete subtypes, which the factory methods below dispatch to.
	/// </summary>
	[System.CLSCompliant(true)]
	public static class PlatformLoader
	{
		/// <summary>
		/// Copies ten scalar properties, then Variables, Inputs, Outputs and Events in that order,
		/// each child through its own factory. HardwarePlatformLoader calls this first and adds
		/// AppName afterwards.
		/// </summary>
		public static void ToDataClass(this Platform domainclass, PlatformData dataclass)
		{
			dataclass.Name = domainclass.Name;
			dataclass.VendorName = domainclass.VendorName;
			dataclass.ProductName = domainclass.ProductName;
			dataclass.Description = domainclass.Description;
			dataclass.Version = domainclass.Version;
			dataclass.VendorUrl = domainclass.VendorUrl;
			dataclass.ProductUrl = domainclass.ProductUrl;
			dataclass.Guid = domainclass.Guid;
			dataclass.UserDescription = domainclass.UserDescription;
			dataclass.HeaderFile = domainclass.HeaderFile;
			foreach (Variable element in domainclass.Variables)
			{
				VariableData mapped = element.ToDataClass();
				dataclass.Variables.Add(mapped);
			}
			foreach (Input element in domainclass.Inputs)
			{
				// Resolves to InputLoader.ToDataClass(Input), which creates the data object and
				// also records the owning model's version on it.
				InputData mapped = element.ToDataClass();
				dataclass.Inputs.Add(mapped);
			}
			foreach (Output element in domainclass.Outputs)
			{
				OutputData mapped = element.ToDataClass();
				dataclass.Outputs.Add(mapped);
			}
			foreach (Event element in domainclass.Events)
			{
				EventData mapped = element.ToDataClass();
				dataclass.Events.Add(mapped);
			}
		}

		/// <summary>
		/// Mirror of ToDataClass: copies the same ten properties back and appends new child
		/// elements created in this platform's partition; children already present are kept.
		/// </summary>
		public static void ToDomainClass(this PlatformData dataclass, Platform domainclass)
		{
			domainclass.Name = dataclass.Name;
			domainclass.VendorName = dataclass.VendorName;
			domainclass.ProductName = dataclass.ProductName;
			domainclass.Description = dataclass.Description;
			domainclass.Version = dataclass.Version;
			domainclass.VendorUrl = dataclass.VendorUrl;
			domainclass.ProductUrl = dataclass.ProductUrl;
			domainclass.Guid = dataclass.Guid;
			domainclass.UserDescription = dataclass.UserDescription;
			domainclass.HeaderFile = dataclass.HeaderFile;
			foreach (VariableData element in dataclass.Variables)
			{
				Variable mapped = element.ToDomainClass(domainclass.Partition);
				domainclass.Variables.Add(mapped);
			}
			foreach (InputData element in dataclass.Inputs)
			{
				Input mapped = element.ToDomainClass(domainclass.Partition);
				domainclass.Inputs.Add(mapped);
			}
			foreach (OutputData element in dataclass.Outputs)
			{
				Output mapped = element.ToDomainClass(domainclass.Partition);
				domainclass.Outputs.Add(mapped);
			}
			foreach (EventData element in dataclass.Events)
			{
				Event mapped = element.ToDomainClass(domainclass.Partition);
				domainclass.Events.Add(mapped);
			}
		}

		/// <summary>
		/// Type switch for the abstract base: forwards to the factory for the concrete data type.
		/// If dataclass is neither HardwarePlatformData nor DriverPlatformData, the method returns
		/// null.
		/// </summary>
		public static Platform ToDomainClass(this PlatformData dataclass, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			Platform domainClass = null;
			if (dataclass is HardwarePlatformData)
			{
				domainClass = ((HardwarePlatformData)dataclass).ToDomainClass(partition);
			}
			if (dataclass is DriverPlatformData)
			{
				domainClass = ((DriverPlatformData)dataclass).ToDomainClass(partition);
			}
			return domainClass;
		}

		/// <summary>
		/// Same dispatch in the domain-to-data direction, keyed on the platform's runtime type; a
		/// platform of any other type gives null.
		/// </summary>
		public static PlatformData ToDataClass(this Platform domainclass)
		{
			PlatformData dataclass = null;
			if (domainclass is HardwarePlatform)
			{
				dataclass = ((HardwarePlatform)domainclass).ToDataClass();
			}
			if (domainclass is DriverPlatform)
			{
				dataclass = ((DriverPlatform)domainclass).ToDataClass();
			}
			return dataclass;
		}
	}

	/// <summary>
	/// Maps what Input, Output and Event ports have in common: the InitCall string and the
	/// Parameter list, on top of the shape-level data handled by the
	/// EnableableShapeMappedDomainClass overloads.
	/// </summary>
	[System.CLSCompliant(true)]
	public static class PortLoader
	{
		public static void ToDataClass(this Port domainclass, PortData dataclass)
		{
			// The upcast selects the shape-level overload, so base properties are copied before
			// InitCall and Parameters; without it the call would bind to this method again.
			domainclass.ToDataClass((EnableableShapeMappedDomainClassData)dataclass);
			dataclass.InitCall = domainclass.InitCall;
			// Parameters map through ParameterLoader, so each one carries Name, Guid, Description,
			// Type, Call and Value.
			foreach (Parameter element in domainclass.Parameters)
			{
				ParameterData mapped = element.ToDataClass();
				dataclass.Parameters.Add(mapped);
			}
		}

		public static void ToDomainClass(this PortData dataclass, Port domainclass)
		{
			dataclass.ToDomainClass((EnableableShapeMappedDomainClass)domainclass);
			domainclass.InitCall = dataclass.InitCall;
			foreach (ParameterData element in dataclass.Parameters)
			{
				// New Parameter elements are created in the port's partition and appended after
				// any that are already present.
				Parameter mapped = element.ToDomainClass(domainclass.Partition);
				domainclass.Parameters.Add(mapped);
			}
		}

		/// <summary>
		/// Dispatches on the concrete port data type to the Input, Output or Event factory; any
		/// other PortData yields null.
		/// </summary>
		public static Port ToDomainClass(this PortData dataclass, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			Port domainClass = null;
			if (dataclass is InputData)
			{
				domainClass = ((InputData)dataclass).ToDomainClass(partition);
			}
			if (dataclass is OutputData)
			{
				domainClass = ((OutputData)dataclass).ToDomainClass(partition);
			}
			if (dataclass is EventData)
			{
				domainClass = ((EventData)dataclass).ToDomainClass(partition);
			}
			return domainClass;
		}

		public static PortData ToDataClass(this Port domainclass)
		{
			PortData dataclass = null;
			if (domainclass is Input)
			{
				dataclass = ((Input)domainclass).ToDataClass();
			}
			if (domainclass is Output)
			{
				dataclass = ((Output)domainclass).ToDataClass();
			}
			if (domainclass is Event)
			{
				dataclass = ((Event)domainclass).ToDataClass();
			}
			return dataclass;
		}
	}

	/// <summary>
	/// Copies the five properties shared by Parameter and EventField: Name, Guid, Description, Type
	/// and Call. No Enabled flag is involved, unlike the enableable field loaders.
	/// </summary>
	[System.CLSCompliant(true)]
	public static class FieldBaseLoader
	{
		public static void ToDataClass(this FieldBase domainclass, FieldBaseData dataclass)
		{
			dataclass.Name = domainclass.Name;
			dataclass.Guid = domainclass.Guid;
			dataclass.Description = domainclass.Description;
			dataclass.Type = domainclass.Type;
			dataclass.Call = domainclass.Call;
		}

		public static void ToDomainClass(this FieldBaseData dataclass, FieldBase domainclass)
		{
			domainclass.Name = dataclass.Name;
			domainclass.Guid = dataclass.Guid;
			domainclass.Description = dataclass.Description;
			domainclass.Type = dataclass.Type;
			domainclass.Call = dataclass.Call;
		}

		/// <summary>
		/// Creates the concrete FieldBase for the data's runtime type; data that is neither
		/// ParameterData nor EventFieldData returns null.
		/// </summary>
		public static FieldBase ToDomainClass(this FieldBaseData dataclass, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			FieldBase domainClass = null;
			if (dataclass is ParameterData)
			{
				domainClass = ((ParameterData)dataclass).ToDomainClass(partition);
			}
			if (dataclass is EventFieldData)
			{
				domainClass = ((EventFieldData)dataclass).ToDomainClass(partition);
			}
			return domainClass;
		}

		public static FieldBaseData ToDataClass(this FieldBase domainclass)
		{
			FieldBaseData dataclass = null;
			if (domainclass is Parameter)
			{
				dataclass = ((Parameter)domainclass).ToDataClass();
			}
			if (domainclass is EventField)
			{
				dataclass = ((EventField)domainclass).ToDataClass();
			}
			return dataclass;
		}
	}

	/// <summary>
	/// InputField adds nothing of its own, so both fill methods only delegate to the
	/// enableable-field base.
	/// </summary>
	[System.CLSCompliant(true)]
	public static class InputFieldLoader
	{
		public static void ToDataClass(this InputField domainclass, InputFieldData dataclass)
		{
			// Through EnableableFieldBaseLoader and then EnableableDomainClassLoader, an
			// InputFieldData ends up with Enabled, Name, Description, Guid, Type and Call; the
			// cast picks that base overload instead of this method.
			domainclass.ToDataClass((EnableableFieldBaseData)dataclass);
		}

		public static void ToDomainClass(this InputFieldData dataclass, InputField domainclass)
		{
			dataclass.ToDomainClass((EnableableFieldBase)domainclass);
		}

		/// <summary>
		/// Creates the InputField in whatever partition the caller passes in; InputLoader passes
		/// the parent input's partition.
		/// </summary>
		public static InputField ToDomainClass(this InputFieldData dataclass, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			InputField domainClass = null;
			if (domainClass == null)
			{
				domainClass = new InputField(partition);
				dataclass.ToDomainClass(domainClass);
			}
			return domainClass;
		}

		public static InputFieldData ToDataClass(this InputField domainclass)
		{
			InputFieldData dataclass = null;
			if (dataclass == null)
			{
				dataclass = new InputFieldData();
				domainclass.ToDataClass(dataclass);
			}
			return dataclass;
		}
	}

	/// <summary>
	/// Same mapping as InputField, plus the Optional flag, which is copied in each direction after
	/// the base properties.
	/// </summary>
	[System.CLSCompliant(true)]
	public static class OutputFieldLoader
	{
		public static void ToDataClass(this OutputField domainclass, OutputFieldData dataclass)
		{
			domainclass.ToDataClass((EnableableFieldBaseData)dataclass);
			dataclass.Optional = domainclass.Optional;
		}

		public static void ToDomainClass(this OutputFieldData dataclass, OutputField domainclass)
		{
			dataclass.ToDomainClass((EnableableFieldBase)domainclass);
			domainclass.Optional = dataclass.Optional;
		}

		public static OutputField ToDomainClass(this OutputFieldData dataclass, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			OutputField domainClass = null;
			if (domainClass == null)
			{
				domainClass = new OutputField(partition);
				dataclass.ToDomainClass(domainClass);
			}
			return domainClass;
		}

		public static OutputFieldData ToDataClass(this OutputField domainclass)
		{
			OutputFieldData dataclass = null;
			if (dataclass == null)
			{
				dataclass = new OutputFieldData();
				domainclass.ToDataClass(dataclass);
			}
			return dataclass;
		}
	}

	/// <summary>
	/// Extends the FieldBase mapping with Value; PortLoader uses these factories for every port
	/// parameter.
	/// </summary>
	[System.CLSCompliant(true)]
	public static class ParameterLoader
	{
		public static void ToDataClass(this Parameter domainclass, ParameterData dataclass)
		{
			// Base properties come first through the FieldBaseData overload, then Value. For
			// example, a parameter named "rate" with Value "9600" yields ParameterData with both
			// set, plus Guid, Description, Type and Call from the base.
			domainclass.ToDataClass((FieldBaseData)dataclass);
			dataclass.Value = domainclass.Value;
		}

		public static void ToDomainClass(this ParameterData dataclass, Parameter domainclass)
		{
			dataclass.ToDomainClass((FieldBase)domainclass);
			domainclass.Value = dataclass.Value;
		}

		public static Parameter ToDomainClass(this ParameterData dataclass, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			Parameter domainClass = null;
			if (domainClass == null)
			{
				domainClass = new Parameter(partition);
				dataclass.ToDomainClass(domainClass);
			}
			return domainClass;
		}

		public static ParameterData ToDataClass(this Parameter domainclass)
		{
			ParameterData dataclass = null;
			if (dataclass == null)
			{
				dataclass = new ParameterData();
				domainclass.ToDataClass(dataclass);
			}
			return dataclass;
		}
	}

	/// <summary>
	/// EventField carries only the FieldBase properties, so each fill method is a single delegation
	/// through an upcast.
	/// </summary>
	[System.CLSCompliant(true)]
	public static class EventFieldLoader
	{
		public static void ToDataClass(this EventField domainclass, EventFieldData dataclass)
		{
			domainclass.ToDataClass((FieldBaseData)dataclass);
		}

		public static void ToDomainClass(this EventFieldData dataclass, EventField domainclass)
		{
			dataclass.ToDomainClass((FieldBase)domainclass);
		}

		public static EventField ToDomainClass(this EventFieldData dataclass, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			EventField domainClass = null;
			if (domainClass == null)
			{
				domainClass = new EventField(partition);
				dataclass.ToDomainClass(domainClass);
			}
			return domainClass;
		}

		public static EventFieldData ToDataClass(this EventField domainclass)
		{
			EventFieldData dataclass = null;
			if (dataclass == null)
			{
				dataclass = new EventFieldData();
				domainclass.ToDataClass(dataclass);
			}
			return dataclass;
		}
	}

	/// <summary>
	/// Root of the enableable hierarchy in this mapping: it handles the Enabled flag, Name,
	/// Description and Guid.
	/// </summary>
	[System.CLSCompliant(true)]
	public static class EnableableDomainClassLoader
	{
		/// <summary>
		/// Derived loaders reach this through their casts before copying any subtype property, so
		/// these four values are set first.
		/// </summary>
		public static void ToDataClass(this EnableableDomainClass domainclass, EnableableDomainClassData dataclass)
		{
			dataclass.Enabled = domainclass.Enabled;
            dataclass.Name = domainclass.Name;
            dataclass.Description = domainclass.Description;
            dataclass.Guid = domainclass.Guid;
		}

		public static void ToDomainClass(this EnableableDomainClassData dataclass, EnableableDomainClass domainclass)
		{
			domainclass.Enabled = dataclass.Enabled;
            domainclass.Name = dataclass.Name;
            domainclass.Description = dataclass.Description;
            domainclass.Guid = dataclass.Guid;
		}

		/// <summary>
		/// Two-level dispatch: field data goes to EnableableFieldBaseLoader, which dispatches again
		/// to InputField or OutputField, and shape-mapped data goes to its own loader. Anything
		/// else returns null.
		/// </summary>
		public static EnableableDomainClass ToDomainClass(this EnableableDomainClassData dataclass, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			EnableableDomainClass domainClass = null;
			if (dataclass is EnableableFieldBaseData)
			{
				domainClass = ((EnableableFieldBaseData)dataclass).ToDomainClass(partition);
			}
			if (dataclass is EnableableShapeMappedDomainClassData)
			{
				domainClass = ((EnableableShapeMappedDomainClassData)dataclass).ToDomainClass(partition);
			}
			return domainClass;
		}

		public static EnableableDomainClassData ToDataClass(this EnableableDomainClass domainclass)
		{
			EnableableDomainClassData dataclass = null;
			if (domainclass is EnableableFieldBase)
			{
				dataclass = ((EnableableFieldBase)domainclass).ToDataClass();
			}
			if (domainclass is EnableableShapeMappedDomainClass)
			{
				dataclass = ((EnableableShapeMappedDomainClass)domainclass).ToDataClass();
			}
			return dataclass;
		}
	}

	/// <summary>
	/// Adds Type and Call to the enableable base; InputField and OutputField share this step.
	/// </summary>
	[System.CLSCompliant(true)]
	public static class EnableableFieldBaseLoader
	{
		/// <summary>
		/// Copies the enableable base properties first, then Type and Call.
		/// </summary>
		public static void ToDataClass(this EnableableFieldBase domainclass, EnableableFieldBaseData dataclass)
		{
			domainclass.ToDataClass((EnableableDomainClassData)dataclass);
			dataclass.Type = domainclass.Type;
			dataclass.Call = domainclass.Call;
		}

		public static void ToDomainClass(this EnableableFieldBaseData dataclass, EnableableFieldBase domainclass)
		{
			dataclass.ToDomainClass((EnableableDomainClass)domainclass);
			domainclass.Type = dataclass.Type;
			domainclass.Call = dataclass.Call;
		}

		/// <summary>
		/// Picks InputField or OutputField from the data's runtime type; other subtypes give null.
		/// </summary>
		public static EnableableFieldBase ToDomainClass(this EnableableFieldBaseData dataclass, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			EnableableFieldBase domainClass = null;
			if (dataclass is InputFieldData)
			{
				domainClass = ((InputFieldData)dataclass).ToDomainClass(partition);
			}
			if (dataclass is OutputFieldData)
			{
				domainClass = ((OutputFieldData)dataclass).ToDomainClass(partition);
			}
			return domainClass;
		}

		public static EnableableFieldBaseData ToDataClass(this EnableableFieldBase domainclass)
		{
			EnableableFieldBaseData dataclass = null;
			if (domainclass is InputField)
			{
				dataclass = ((InputField)domainclass).ToDataClass();
			}
			if (domainclass is OutputField)
			{
				dataclass = ((OutputField)domainclass).ToDataClass();
			}
			return dataclass;
		}
	}

	/// <summary>
	/// Maps the model root: its Version and the Platforms, DataTypes and Comments collections. A
	/// full conversion starting here reaches platforms, ports and fields through the nested
	/// loaders.
	/// </summary>
	[System.CLSCompliant(true)]
	public static class HardwareDescriptionModelLoader
	{
		public static void ToDataClass(this HardwareDescriptionModel domainclass, HardwareDescriptionModelData dataclass)
		{
			// The model's own version is copied here; InputLoader separately copies the same value
			// onto each InputData it creates, through the input's platform link.
			dataclass.Version = domainclass.Version;
			foreach (Platform element in domainclass.Platforms)
			{
				PlatformData mapped = element.ToDataClass();
				dataclass.Platforms.Add(mapped);
			}
			foreach (DataType element in domainclass.DataTypes)
			{
				DataTypeData mapped = element.ToDataClass();
				dataclass.DataTypes.Add(mapped);
			}
			foreach (Comment element in domainclass.Comments)
			{
				CommentData mapped = element.ToDataClass();
				dataclass.Comments.Add(mapped);
			}
		}

		/// <summary>
		/// Builds the children in the model's own partition, with platforms before data types and
		/// comments. Every collection is appended to, so importing into a non-empty model keeps its
		/// existing elements.
		/// </summary>
		public static void ToDomainClass(this HardwareDescriptionModelData dataclass, HardwareDescriptionModel domainclass)
		{
			domainclass.Version = dataclass.Version;
			foreach (PlatformData element in dataclass.Platforms)
			{
				Platform mapped = element.ToDomainClass(domainclass.Partition);
				domainclass.Platforms.Add(mapped);
			}
			foreach (DataTypeData element in dataclass.DataTypes)
			{
				DataType mapped = element.ToDomainClass(domainclass.Partition);
				domainclass.DataTypes.Add(mapped);
			}
			foreach (CommentData element in dataclass.Comments)
			{
				Comment mapped = element.ToDomainClass(domainclass.Partition);
				domainclass.Comments.Add(mapped);
			}
		}

		/// <summary>
		/// Creates the root model element in the given partition and fills it, which in turn
		/// creates the whole element tree in that partition. The Modeling SDK needs an open store
		/// transaction for this element creation.
		/// </summary>
		public static HardwareDescriptionModel ToDomainClass(this HardwareDescriptionModelData dataclass, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			HardwareDescriptionModel domainClass = null;
			if (domainClass == null)
			{
				domainClass = new HardwareDescriptionModel(partition);
				dataclass.ToDomainClass(domainClass);
			}
			return domainClass;
		}

		/// <summary>
		/// Returns a complete, newly allocated data tree for the model.
		/// </summary>
		public static HardwareDescriptionModelData ToDataClass(this HardwareDescriptionModel domainclass)
		{
			HardwareDescriptionModelData dataclass = null;
			if (dataclass == null)
			{
				dataclass = new HardwareDescriptionModelData();
				domainclass.ToDataClass(dataclass);
			}
			return dataclass;
		}
	}

	/// <summary>
	/// Adds AppName on top of the common platform mapping; PlatformLoader dispatches
	/// HardwarePlatform instances here.
	/// </summary>
	[System.CLSCompliant(true)]
	public static class HardwarePlatformLoader
	{
		public static void ToDataClass(this HardwarePlatform domainclass, HardwarePlatformData dataclass)
		{
			// The PlatformData cast selects the shared platform fill, so names, URLs, children and
			// the rest are copied before AppName.
			domainclass.ToDataClass((PlatformData)dataclass);
			dataclass.AppName = domainclass.AppName;
		}

		public static void ToDomainClass(this HardwarePlatformData dataclass, HardwarePlatform domainclass)
		{
			dataclass.ToDomainClass((Platform)domainclass);
			domainclass.AppName = dataclass.AppName;
		}

		/// <summary>
		/// Creates a HardwarePlatform in the given partition and fills it; PlatformLoader's
		/// dispatch calls this for HardwarePlatformData.
		/// </summary>
		public static HardwarePlatform ToDomainClass(this HardwarePlatformData dataclass, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			HardwarePlatform domainClass = null;
			if (domainClass == null)
			{
				domainClass = new HardwarePlatform(partition);
				dataclass.ToDomainClass(domainClass);
			}
			return domainClass;
		}

		public static HardwarePlatformData ToDataClass(this HardwarePlatform domainclass)
		{
			HardwarePlatformData dataclass = null;
			if (dataclass == null)
			{
				dataclass = new HardwarePlatformData();
				domainclass.ToDataClass(dataclass);
			}
			return dataclass;
		}
	}

}
