using System;
using System.Collections.Generic;

namespace Flow.NodeSimulator
{

    /// <summary>
    /// represents a basic data package
    /// can encapsulate different kinds of data in name-value-pairs (or key-value-pairs)
    /// </summary>
    public class Record
    {
        private readonly Dictionary<String, object> content;


        public int Id { get; private set; }
        public String Name { get; private set; }


        //creates a new Record
        //the argument must be a unique string based name (like CTP, RTP, ...)
        public Record(String name, int id)
        {
            // Name and Id are never checked for uniqueness here.
            this.Name = name;
            this.Id = id;
            //initialize generic data container to be storage as string-value-pair
            content = new Dictionary<String, object>();
        }

        public void AddData(String name, Object data)
        {
            // Dictionary.Add throws on a duplicate name, so each key can be added only once per
            // record.
            content.Add(name, data);
        }

        public Object GetData(string name)
        {
            // A missing name and a stored null both return null and cannot be told apart.
            return content.ContainsKey(name) ? content[name] : null;
        }

        public T GetData<T>(string name)
        {
            // A stored value of another type throws InvalidCastException. A boxed int read as long
            // fails too, because unboxing needs the exact type.
            return content.ContainsKey(name) ? (T)content[name] : default(T); //default is unbox-compatible value for T
        }

        // is used to visualize the Record.
        public override String ToString()
        {
            // Pairs are listed in dictionary enumeration order, for example "CTP-Record (3): a =
            // 1; b = 2".
            var nameValueBuilder = new List<string>();
            foreach (var nameValue in content)
            {
                nameValueBuilder.Add(nameValue.Key + " = " + nameValue.Value);
            }
            return String.Format("{0}-Record ({1}): {2}", Name, Id, String.Join("; ", nameValueBuilder.ToArray()));
        }

    }
}
