using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using ValraLix.Flow.HardwareDescription.Data;

namespace ValraLix.Flow.DataTypes
{
    /// <summary>
    /// The data types known to each store: the hardware description registers its data types
    /// (name, C type and kind) in its own store and in the stores of the datastructures and
    /// dataflows that use them.
    /// </summary>
    public static class DataTypeConverter
    {
        private class Entry
        {
            public string CType;
            public DslDataType DslType;
        }

        private static readonly Dictionary<Store, Dictionary<string, Entry>> dataTypes =
            new Dictionary<Store, Dictionary<string, Entry>>();

        public static void AddDataType(Store store, string name, string cType, DslDataType dslType)
        {
            if (store == null || name == null)
                return;
            lock (dataTypes)
            {
                Dictionary<string, Entry> types;
                if (!dataTypes.TryGetValue(store, out types))
                {
                    types = new Dictionary<string, Entry>();
                    dataTypes.Add(store, types);
                }
                types[name] = new Entry { CType = cType, DslType = dslType };
            }
        }

        public static void RemoveDataType(Store store, string name)
        {
            if (store == null || name == null)
                return;
            lock (dataTypes)
            {
                Dictionary<string, Entry> types;
                if (dataTypes.TryGetValue(store, out types))
                    types.Remove(name);
            }
        }

        /// <summary>
        /// Forgets every data type of the store.
        /// </summary>
        public static void RemoveDataTypes(Store store)
        {
            if (store == null)
                return;
            lock (dataTypes)
            {
                dataTypes.Remove(store);
            }
        }

        /// <summary>
        /// The name of the first data type of the store that has the given kind, or null if the
        /// store has none.
        /// </summary>
        public static string GetDefaultDataType(Store store, DslDataType dslType)
        {
            lock (dataTypes)
            {
                Dictionary<string, Entry> types;
                if (store == null || !dataTypes.TryGetValue(store, out types))
                    return null;
                return types.Where(x => x.Value.DslType == dslType).Select(x => x.Key).FirstOrDefault();
            }
        }

        internal static DslDataType GetDslType(Store store, string name)
        {
            Entry entry = Find(store, name);
            return entry == null ? DslDataType.Unknown : entry.DslType;
        }

        internal static string GetCType(Store store, string name)
        {
            Entry entry = Find(store, name);
            return entry == null ? name : entry.CType;
        }

        private static Entry Find(Store store, string name)
        {
            lock (dataTypes)
            {
                Dictionary<string, Entry> types;
                Entry entry;
                if (store == null || name == null || !dataTypes.TryGetValue(store, out types) || !types.TryGetValue(name, out entry))
                    return null;
                return entry;
            }
        }
    }
}
