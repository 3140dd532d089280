// Stand-in for the Modeling SDK (DSL Tools runtime): serialization context, results and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Microsoft.VisualStudio.Modeling
{
	public enum SerializationMessageKind
	{
		Info = 0,
		Warning = 1,
		Error = 2,
	}

	/// <summary>One error, warning or note reported while loading or saving, with the place it concerns.</summary>
	[Serializable]
	public class SerializationMessage
	{
		private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		public SerializationMessage(SerializationMessageKind kind, string message, string location, int line, int column)
			: this(kind, message, location, line, column, null)
		{
		}

		public SerializationMessage(SerializationMessageKind kind, string message, string location, int line, int column, IEnumerable<KeyValuePair<string, object>> properties)
		{
			Kind = kind;
			Message = message ?? string.Empty;
			Location = location;
			Line = line;
			Column = column;
			if (properties != null)
				foreach (var p in properties)
					if (p.Key != null) this.properties[p.Key] = p.Value;
		}

		public SerializationMessageKind Kind { get; private set; }
		public string Message { get; private set; }
		public string Location { get; private set; }
		public int Line { get; private set; }
		public int Column { get; private set; }
		public IDictionary<string, object> Properties { get { return properties; } }

		public override string ToString()
		{
			var sb = new StringBuilder();
			if (!string.IsNullOrEmpty(Location))
			{
				sb.Append(Location);
				if (Line > 0) sb.AppendFormat(CultureInfo.InvariantCulture, "({0},{1})", Line, Column);
				sb.Append(": ");
			}
			sb.Append(Kind.ToString().ToLowerInvariant()).Append(": ").Append(Message);
			return sb.ToString();
		}
	}

	/// <summary>The messages of one load or save; it has failed once it holds an error.</summary>
	[Serializable]
	public class SerializationResult : IEnumerable<SerializationMessage>
	{
		private readonly List<SerializationMessage> messages = new List<SerializationMessage>();

		public SerializationResult() { }

		/// <summary>True once an error was reported (or <see cref="Failed"/> was set).</summary>
		public bool Failed { get; set; }

		/// <summary>The encoding the file was read with or written in.</summary>
		public Encoding Encoding { get; set; }

		public int Count { get { return messages.Count; } }

		public void AddMessage(SerializationMessage message)
		{
			if (message == null) throw new ArgumentNullException("message");
			messages.Add(message);
			if (message.Kind == SerializationMessageKind.Error) Failed = true;
		}

		public IEnumerator<SerializationMessage> GetEnumerator() { return messages.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	/// <summary>What a load or save works with: the serializer directory, the file and the result.</summary>
	public class SerializationContext
	{
		/// <summary>Key under which the load transaction's context holds its serialization context.</summary>
		public static readonly object TransactionContextKey = new object();

		private readonly Dictionary<object, object> contextInfo = new Dictionary<object, object>();

		public SerializationContext(DomainXmlSerializerDirectory directory)
			: this(directory, string.Empty, new SerializationResult())
		{
		}

		public SerializationContext(DomainXmlSerializerDirectory directory, string location, SerializationResult serializationResult)
		{
			if (directory == null) throw new ArgumentNullException("directory");
			if (serializationResult == null) throw new ArgumentNullException("serializationResult");
			Directory = directory;
			Location = location ?? string.Empty;
			Result = serializationResult;
		}

		public DomainXmlSerializerDirectory Directory { get; private set; }
		/// <summary>The file being read or written.</summary>
		public string Location { get; private set; }
		public SerializationResult Result { get; private set; }
		public bool WriteOptionalPropertiesWithDefaultValue { get; set; }
		public IDictionary<object, object> ContextInfo { get { return contextInfo; } }

		/// <summary>The serialization context of the innermost open transaction that carries one, or null.</summary>
		internal static SerializationContext Find(Transaction transaction)
		{
			for (var t = transaction; t != null; t = t.Parent)
			{
				object value;
				if (t.Context != null && t.Context.TryGetValue(TransactionContextKey, out value) && value is SerializationContext)
					return (SerializationContext)value;
			}
			return null;
		}
	}

	/// <summary>Settings for the element written as the root of a file.</summary>
	public class RootElementSettings
	{
		public RootElementSettings() { }
		public string SchemaTargetNamespace { get; set; }
		public Version Version { get; set; }
	}

	/// <summary>Thrown where a failed load or save cannot go on.</summary>
	[Serializable]
	public class SerializationException : Exception
	{
		public SerializationException() : base("Serialization failed.") { }
		public SerializationException(string message) : base(message) { }
		public SerializationException(string message, Exception innerException) : base(message, innerException) { }

		public SerializationException(SerializationResult serializationResult)
			: base(Describe(serializationResult))
		{
			SerializationResult = serializationResult;
		}

		protected SerializationException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		public SerializationResult SerializationResult { get; private set; }

		private static string Describe(SerializationResult result)
		{
			if (result == null) return "Serialization failed.";
			var sb = new StringBuilder("Serialization failed.");
			foreach (var m in result)
				if (m.Kind == SerializationMessageKind.Error) sb.AppendLine().Append(m);
			return sb.ToString();
		}
	}
}
