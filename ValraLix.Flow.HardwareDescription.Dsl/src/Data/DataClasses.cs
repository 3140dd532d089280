using System;
using System.Xml.XPath;
using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.HardwareDescription.Data
{
	/// <summary>
	/// Data class loader for Valralix.Flow.Hardwaredescription.Driverplatform
	/// </summary>
	[CLSCompliant (true)]
	public static class DriverPlatformLoader
	{
		/// <summary>
		/// load the data from the domain class to the data class
		/// </summary>
		/// <param name="domainclass">domain class containing the data</param>
		/// <param name="dataclass">data class to load data in</param>
		public static void ToDataClass(this ValraLix.Flow.HardwareDescription.DriverPlatform domainclass, DriverPlatformData dataclass)
		{
			// The inherited platform fields are copied first, then the one field specific to
			// driver platforms. This keeps one copy of the shared mapping in PlatformLoader.
			PlatformLoader.ToDataClass(domainclass, dataclass);
			dataclass.CompatibilityInfo = domainclass.CompatibilityInfo;
		}

		/// <summary>
		/// load the data from the data class to the domain class
		/// </summary>
		/// <param name="dataclass">data class containing the data</param>
		/// <param name="domainclass">domain class to load data in</param>
		public static void ToDomainClass(this DriverPlatformData dataclass, ValraLix.Flow.HardwareDescription.DriverPlatform domainclass)
		{
			// The same order applies in this direction: the base platform properties are written
			// through PlatformLoader, then CompatibilityInfo.
			PlatformLoader.ToDomainClass(dataclass, domainclass);
			domainclass.CompatibilityInfo = dataclass.CompatibilityInfo;
		}

		/// <summary>
		/// create a new domain class based on the data class
		/// </summary>
		/// <param name="dataclass">data class containing the data</param>
		/// <param name="partition">partition in which the new domain class should be created in</param>
		/// <returns>domain class with the data</returns>
		public static ValraLix.Flow.HardwareDescription.DriverPlatform ToDomainClass(this DriverPlatformData dataclass, Partition partition)
		{
			// The variable is set to null just above this test, so the block always runs and a new
			// element is always created.
			ValraLix.Flow.HardwareDescription.DriverPlatform domainclass = null;
			if (domainclass == null)
			{
				// The element is created with no property assignments and then filled through the
				// instance overload. Each property change is applied to the element inside the
				// given partition, so the caller must provide the transaction the store requires.
				domainclass = new ValraLix.Flow.HardwareDescription.DriverPlatform(partition, new PropertyAssignment[] {});
				DriverPlatformLoader.ToDomainClass(dataclass, domainclass);
			}
			return domainclass;
		}

		/// <summary>
		/// create a new data class based on the domain class
		/// </summary>
		/// <param name="domainclass">domain class containing the data</param>
		/// <returns>data class with data</returns>
		public static DriverPlatformData ToDataClass(this ValraLix.Flow.HardwareDescription.DriverPlatform domainclass)
		{
			// Always null at this point, so a fresh DriverPlatformData is always built and
			// returned. The method never returns null.
			DriverPlatformData dataclass = null;
			if (dataclass == null)
			{
				dataclass = new DriverPlatformData();
				// This resolves to the two-argument extension overload, not to this method,
				// because the data object is passed in.
				domainclass.ToDataClass(dataclass);
			}

			return dataclass;
		}
	}

	/// <summary>
	/// Data class loader for Valralix.Flow.Hardwaredescription.Datatype
	/// </summary>
	[CLSCompliant (true)]
	public static class DataTypeLoader
	{
		/// <summary>
		/// load the data from the domain class to the data class
		/// </summary>
		/// <param name="domainclass">domain class containing the data</param>
		/// <param name="dataclass">data class to load data in</param>
		public static void ToDataClass(this ValraLix.Flow.HardwareDescription.DataType domainclass, DataTypeData dataclass)
		{
			// Copies three properties one by one. The reverse method must list the same properties
			// for a round trip to preserve them.
			dataclass.Name = domainclass.Name;
			dataclass.CType = domainclass.CType;
			dataclass.DslType = domainclass.DslType;
		}

		/// <summary>
		/// load the data from the data class to the domain class
		/// </summary>
		/// <param name="dataclass">data class containing the data</param>
		/// <param name="domainclass">domain class to load data in</param>
		public static void ToDomainClass(this DataTypeData dataclass, ValraLix.Flow.HardwareDescription.DataType domainclass)
		{
			domainclass.Name = dataclass.Name;
			domainclass.CType = dataclass.CType;
			domainclass.DslType = dataclass.DslType;
		}

		/// <summary>
		/// create a new domain class based on the data class
		/// </summary>
		/// <param name="dataclass">data class containing the data</param>
		/// <param name="partition">partition in which the new domain class should be created in</param>
		/// <returns>domain class with the data</returns>
		public static ValraLix.Flow.HardwareDescription.DataType ToDomainClass(this DataTypeData dataclass, Partition partition)
		{
			ValraLix.Flow.HardwareDescription.DataType domainclass = null;
			if (domainclass == null)
			{
				// A new DataType element is always created in the partition. Its Name, CType and
				// DslType are then overwritten from the data object.
				domainclass = new ValraLix.Flow.HardwareDescription.DataType(partition, new PropertyAssignment[] {});
				DataTypeLoader.ToDomainClass(dataclass, domainclass);
			}
			return domainclass;
		}

		/// <summary>
		/// create a new data class based on the domain class
		/// </summary>
		/// <param name="domainclass">domain class containing the data</param>
		/// <returns>data class with data</returns>
		public static DataTypeData ToDataClass(this ValraLix.Flow.HardwareDescription.DataType domainclass)
		{
			DataTypeData dataclass = null;
			if (dataclass == null)
			{
				// A new data object is always returned, even for an element whose properties are
				// unset.
				dataclass = new DataTypeData();
				domainclass.ToDataClass(dataclass);
			}

			return dataclass;
		}
	}

	/// <summary>
	/// Data class loader for Valralix.Flow.Hardwaredescription.Enableableshapemappeddomainclass
	/// </summary>
	[CLSCompliant (true)]
	public static class EnableableShapeMappedDomainClassLoader
	{
		/// <summary>
		/// load the data from the domain class to the data class
		/// </summary>
		/// <param name="domainclass">domain class containing the data</param>
		/// <param name="dataclass">data class to load data in</param>
		public static void ToDataClass(this ValraLix.Flow.HardwareDescription.EnableableShapeMappedDomainClass domainclass, EnableableShapeMappedDomainClassData dataclass)
		{
			// No fields are specific to this level, so only the fields handled by
			// EnableableDomainClassLoader are copied.
			EnableableDomainClassLoader.ToDataClass(domainclass, dataclass);
		}

		/// <summary>
		/// load the data from the data class to the domain class
		/// </summary>
		/// <param name="dataclass">data class containing the data</param>
		/// <param name="domainclass">domain class to load data in</param>
		public static void ToDomainClass(this EnableableShapeMappedDomainClassData dataclass, ValraLix.Flow.HardwareDescription.EnableableShapeMappedDomainClass domainclass)
		{
			// Writes only the fields handled by EnableableDomainClassLoader. Fields belonging to
			// subtypes are not set by this call.
			EnableableDomainClassLoader.ToDomainClass(dataclass, domainclass);
		}


		/// <summary>
		/// create a new domain class based on the data class
		/// </summary>
		/// <param name="dataclass">data class containing the data</param>
		/// <param name="partition">partition in which the new domain class should be created in</param>
		/// <returns>domain class with the data</returns>
		public static ValraLix.Flow.HardwareDescription.EnableableShapeMappedDomainClass ToDomainClass(this EnableableShapeMappedDomainClassData dataclass, Partition partition)
		{
			// Stays null unless one of the type checks below matches.
			ValraLix.Flow.HardwareDescription.EnableableShapeMappedDomainClass domainclass = null;

			// Chooses the concrete converter by the runtime type of the data object. Only PortData
			// and VariableData are handled; any other subtype, or null, yields null.
			if (dataclass is PortData)
				domainclass = ((PortData) dataclass).ToDomainClass(partition);
			// These checks are independent ifs, not else-ifs. If a data object matched both types,
			// the variable conversion would run second and its result would win.
			if (dataclass is VariableData)
				domainclass = ((VariableData) dataclass).ToDomainClass(partition);
			return domainclass;
		}

		/// <summary>
		/// create a new data class based on the domain class
		/// </summary>
		/// <param name="domainclass">domain class containing the data</param>
		/// <returns>data class with data</returns>
		public static EnableableShapeMappedDomainClassData ToDataClass(this ValraLix.Flow.HardwareDescription.EnableableShapeMappedDomainClass domainclass)
		{
			EnableableShapeMappedDomainClassData dataclass = null;

			// Dispatches on the runtime type of the domain element. A Port or a Variable returns
			// its own converter's data object; anything else, or null, returns null.
			if (domainclass is ValraLix.Flow.HardwareDescription.Port)
				dataclass = ((ValraLix.Flow.HardwareDescription.Port) domainclass).ToDataClass();
			if (domainclass is ValraLix.Flow.HardwareDescription.Variable)
				dataclass = ((ValraLix.Flow.HardwareDescription.Variable) domainclass).ToDataClass();
			return dataclass;
		}
	}

	/// <summary>
	/// Data class loader for Valralix.Flow.Hardwaredescription.Comment
	/// </summary>
	[CLSCompliant (true)]
	public static class CommentLoader
	{
		/// <summary>
		/// load the data from the domain class to the data class
		/// </summary>
		/// <param name="domainclass">domain class containing the data</param>
		/// <param name="dataclass">data class to load data in</param>
		public static void ToDataClass(this ValraLix.Flow.HardwareDescription.Comment domainclass, CommentData dataclass)
		{
			// Text is the only property mapped for comments.
			dataclass.Text = domainclass.Text;
		}

		/// <summary>
		/// load the data from the data class to the domain class
		/// </summary>
		/// <param name="dataclass">data class containing the data</param>
		/// <param name="domainclass">domain class to load data in</param>
		public static void ToDomainClass(this CommentData dataclass, ValraLix.Flow.HardwareDescription.Comment domainclass)
		{
			domainclass.Text = dataclass.Text;
		}

		/// <summary>
		/// create a new domain class based on the data class
		/// </summary>
		/// <param name="dataclass">data class containing the data</param>
		/// <param name="partition">partition in which the new domain class should be created in</param>
		/// <returns>domain class with the data</returns>
		public static ValraLix.Flow.HardwareDescription.Comment ToDomainClass(this CommentData dataclass, Partition partition)
		{
			ValraLix.Flow.HardwareDescription.Comment domainclass = null;
			if (domainclass == null)
			{
				// A new Comment element is always created, and its Text is then taken from the
				// data object.
				domainclass = new ValraLix.Flow.HardwareDescription.Comment(partition, new PropertyAssignment[] {});
				CommentLoader.ToDomainClass(dataclass, domainclass);
			}
			return domainclass;
		}

		/// <summary>
		/// create a new data class based on the domain class
		/// </summary>
		/// <param name="domainclass">domain class containing the data</param>
		/// <returns>data class with data</returns>
		public static CommentData ToDataClass(this ValraLix.Flow.HardwareDescription.Comment domainclass)
		{
			CommentData dataclass = null;
			if (dataclass == null)
			{
				// A fresh CommentData is built on each call, so the result is always non-null.
				dataclass = new CommentData();
				domainclass.ToDataClass(dataclass);
			}

			return dataclass;
		}
	}
}
