/*
 * Produces DataType elements for C type names, reusing the DslType of types already in a model.
 * The cache is filled once from the model's DataTypes and keyed by CType, then consulted on each
 * create. Every call makes a new element in the given store. The out Name returns the cached
 * element's name when there is one.
 */
using ValraLix.Flow.HardwareDescription;
using ValraLix.Flow.HardwareDescription.Data;
using Microsoft.VisualStudio.Modeling;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValraLix.Flow.HardwareDescription
{
    class DataTypeCreator
    {
        Dictionary<String, DataType> cache;


        public DataTypeCreator()
        {
            cache = new Dictionary<String, DataType>();
        }

        public void InitDataTypesFromModel(HardwareDescriptionModel model)
        {
            foreach (DataType element in model.DataTypes)
            {
                // Dictionary.Add throws if two model data types share the same CType.
                this.cache.Add(element.CType, element);               
            }
        }

        public DataType CreateDataType(String cType, Store store,
            out string Name)
        {
            // A cache hit still creates a new element, copying only DslType; its Name stays cType
            // while the out Name is the cached name.
            if (this.cache.ContainsKey(cType))
            {
                var original = this.cache[cType];
                var retVal = new DataType(store);
                retVal.Name = cType;
                retVal.CType = cType;
                retVal.DslType = original.DslType;
                Name = original.Name;
                return retVal;                
            }

            var dataType = new DataType(store);
            dataType.Name = cType;
            dataType.CType = cType;
            
            // This check is a case-sensitive substring test, so "uint16_t" contains "int" and
            // becomes Numeric. The Boolean and String checks that follow need an exact match.
            if (new string[] { "byte", "int", "uint", "float", "double", "single" }.Any(
                x => cType.Contains(x)))
                dataType.DslType = Data.DslDataType.Numeric;
            else if (new string[] { "bool", "boolean" }.Contains(cType))
                dataType.DslType = Data.DslDataType.Boolean;
            else if (new string[] { "string", "String", "char" }.Contains(cType))
                dataType.DslType = Data.DslDataType.String;
            else
                dataType.DslType = Data.DslDataType.Complex;

            Name = cType;
            return dataType;
        }
    }
}
