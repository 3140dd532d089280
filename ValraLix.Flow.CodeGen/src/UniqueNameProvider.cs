/*
 * Hands out sanitized identifiers for model objects and appends a counter when a base name
 * repeats. Names are cached per key object, so asking again for the same element, field or Guid
 * returns the first name, and the prefix or suffix of a later call is ignored. Counters are kept
 * per formatted base name in index, while names maps each key to its final name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ValraLix.Flow.DataFlow;
using System;

namespace ValraLix.Flow.CodeGen {

	/// <summary>
	/// The class is used to ensure unique names during the code generation.
	/// </summary>
	public class UniqueNameProvider {

		Dictionary<Object, String> names;
		Dictionary<String, int> index;

		/// <summary>
		/// Erstellt eine neue Instanz der Klasse UniqueNameProvider.
		/// </summary>
		public UniqueNameProvider()
		{
			Clear();
		}

		private void Clear() {
			names = new Dictionary<object, string>();
			index = new Dictionary<string, int>();
		}

		public String GetName(FlowElement key) {
			return GetName(key, "");
		}

		/// <summary>
		/// The name is built from the prefix alone; the Guid serves only as the cache key.
		/// </summary>
		public String GetName(Guid key, String prefix) {
			if(names.ContainsKey(key))
				return names[key];

			String n = prefix;
			n = FormatCodeName(n);
			n = addIndex(n);
			names.Add(key, n);
			return n;
		}

		public String GetName(FlowElement key, String prefix) {
			if(names.ContainsKey(key))
				return names[key];

			String n = "unknown";
			if(key is MasterTrigger)
				n = "MasterTrigger";
			else if(key is DefinitionBase)
				n = (key as DefinitionBase).Name;
			else if(key is Operation)
				n = "op";
			else if(key is Formula)
				n = "Formula";
			else if(key is CodeBlock)
				n = (key as CodeBlock).Name;

			n = prefix + n;
			n = FormatCodeName(n);
			n = addIndex(n);
			names.Add(key, n);
			return n;
		}

		public String GetName(FieldBase key) {
			return GetName(key, "");
		}

		public String GetName(FieldBase key, String prefix) {
			return GetName(key, prefix, "");
		}

		/// <summary>
		/// Unlike the FlowElement overload, the base name is formatted before the prefix and suffix
		/// are added, so those two are used verbatim.
		/// </summary>
		public String GetName(FieldBase key, String prefix, String suffix) {
			if(names.ContainsKey(key))
				return names[key];

			String n = "unknown";
			if(key is Field)
				n = (key as Field).Name;
			else if(key is CodeBlockFieldBase)
				n = (key as CodeBlockFieldBase).Name;
			n = FormatCodeName(n);
			n = prefix + n + suffix;
			n = addIndex(n);
			names.Add(key, n);
			return n;
		}
		
		public void ExchangeName(FlowElement key, String newName) {
			// Overrides the cached name without touching the counters, so the new name does not
			// count toward later duplicates.
			names[key] = newName;
		}
		
		public void ExchangeName(FieldBase key, String newName) {
			names[key] = newName;
		}
		
		public string GetSourceName(FlowElementReferencesTargetFlowElements link) {
			var sourceEntry = link.SourceEntry;
			if(sourceEntry.Equals(Guid.Empty))
				return GetName(link.SourceFlowElement);
			else
				return GetName(link.SourceField);
		}
		
		/// <summary>
		/// The first request for a base name returns it unchanged and stores 1; later requests
		/// append the counter, giving e.g. op, op_1, op_2.
		/// </summary>
		private string addIndex(string n) {
			if(index.ContainsKey(n)) {
				int i = index[n];
				index[n] = i+1;
				return n+"_"+i;
			} else {
				index.Add(n, 1);
				return n;
			}
		}

		/// <summary>
		/// Replaces invalid symbols (spaces, etc) within code names
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public static String FormatCodeName(String s) {
			bool f = true;
			StringBuilder b = new StringBuilder(s.Length);
			foreach (char c in s) {
				// Keeps ASCII letters and underscores, and keeps numeric characters only after
				// something has been kept. For example, "3 my var" becomes "myvar", and input
				// where nothing is kept yields "NoName".
				if ((!Char.IsLetter(c) || c >= 127) && c != '_' && (!Char.IsNumber(c) || f))
					continue;
				b.Append(c);
				f = false;
			}
			if(b.Length == 0)
				return "NoName";
			return b.ToString();
		}

	}

}
