/*
 * Converts record objects to and from hex text by reflecting over their public instance fields.
 * Each field carries a RecordPos, and fields are handled in ascending position. A bool takes four
 * hex characters, and a uint takes eight in reversed byte order. A string takes its StringLength
 * in bytes, one per character, plus a zero byte when that length is odd. Fields of other types are
 * skipped both ways, and FromHex consumes the input with the same widths and order that ToHex
 * produces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections;
using System.Reflection;
using System.Globalization;
using LanraDex.API.Messaging.Recognizers;
using System.Diagnostics.CodeAnalysis;

namespace LanraDex.SDK.Nodes.Flow
{
	public class RecordPosAttribute : Attribute
	{
		readonly int pos;

		public RecordPosAttribute(int pos)
		{
			this.pos = pos;
		}

		public int Pos { get { return pos; } }

	}

	public abstract class FlowRecordBase
	{
		/// <summary>
		/// FromHex treats only this exact text as true; any other four characters decode as false.
		/// </summary>
		const string BOOLEAN_HEX_TRUE = "0100";
		const string BOOLEAN_HEX_FALSE = "0000";


		public int GetRecordId()
		{
			// Reads the attribute from the runtime type, inherited ones included.
			RecordIdAttribute attr = this.GetType().GetCustomAttributes(typeof(RecordIdAttribute), true).FirstOrDefault() as RecordIdAttribute;
			if (attr == null) throw new MandatoryAttributeMissungException("RecordId", this.GetType().Name);
			return attr.Id;
		}

		[SuppressMessage("Microsoft.Usage", "CA2233:OperationsShouldNotOverflow")]		
		public string ToHex()
		{
			Type t = this.GetType();
			// Keyed by position, so two fields sharing a RecordPos make Add throw.
			SortedList<int, string> values = new SortedList<int, string>();
			foreach (FieldInfo fi in t.GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				RecordPosAttribute attr = fi.GetCustomAttributes(typeof(RecordPosAttribute), true).FirstOrDefault() as RecordPosAttribute;
				if (attr == null) throw new MandatoryAttributeMissungException("RecordPos", t.Name + "." + fi.Name);
				int pos = attr.Pos;
				object value = fi.GetValue(this);
				if (fi.FieldType == typeof(bool))
				{
					if ((bool)value) values.Add(pos, BOOLEAN_HEX_TRUE);
					else values.Add(pos, BOOLEAN_HEX_FALSE);
				}
				else if (fi.FieldType == typeof(uint))
				{
					uint val = (uint)value;
					string str = val.ToString("X8");
					// For example 0x12345678 gives "12345678", which is stored as "78563412".
					values.Add(pos, reverseHexString(str));
				}
				else if (fi.FieldType == typeof(string))
				{
					StringLengthAttribute lengthAttr = fi.GetCustomAttributes(typeof(StringLengthAttribute), true).FirstOrDefault() as StringLengthAttribute;
					if (lengthAttr == null) throw new MandatoryAttributeMissungException("StringLength", t.Name + "." + fi.Name);
					int length = lengthAttr.Length;
					// A null string encodes the same as an all-space string.
					string str = (string)value ?? "";
					if (str.Length > length) str = str.Substring(0, length);
					if (str.Length < length) str = str.PadRight(length);
					
					

					// Each character contributes its low byte, so "AB" becomes "4142".
					string hex = string.Join("", (from c in str.ToCharArray() select ((byte)c).ToString("X2")).ToArray<string>());
					// For length 3, "abc" gives "616263" plus "00", keeping the field a whole
					// number of two-byte units.
					if (length % 2 == 1) hex += "00";
					values.Add(pos, hex);
				}
			}
			return string.Join("", values.Values.ToArray<string>());
		}

		/// <summary>
		/// Returns false as soon as the input runs short; fields already assigned keep their new
		/// values, and surplus input is ignored.
		/// </summary>
		public bool FromHex(string hex)
		{
			Type t = this.GetType();
			SortedList<int, FieldInfo> values = new SortedList<int,FieldInfo>();
			foreach (FieldInfo fi in t.GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				RecordPosAttribute attr = fi.GetCustomAttributes(typeof(RecordPosAttribute), true).FirstOrDefault() as RecordPosAttribute;
				if (attr == null) throw new MandatoryAttributeMissungException("RecordPos", t.Name + "." + fi.Name);
				values.Add(attr.Pos, fi);
			}

			foreach (FieldInfo fi in values.Values)
			{
				if (fi.FieldType == typeof(bool))
				{
					string val = cutLeft(ref hex, BOOLEAN_HEX_TRUE.Length);
					if (val == null) return false;
					if (val == BOOLEAN_HEX_TRUE) fi.SetValue(this, true);
					else fi.SetValue(this, false);
					continue;
				}

				if (fi.FieldType == typeof(uint))
				{
					string val = cutLeft(ref hex, 8);
					if (val == null) return false;
					// Undo the byte reversal so Parse sees the most significant byte first.
					val = reverseHexString(val);
					uint b = uint.Parse(val, NumberStyles.HexNumber);
					fi.SetValue(this, b);
					continue;
				}

				if (fi.FieldType == typeof(string))
				{
					StringLengthAttribute lengthAttr = fi.GetCustomAttributes(typeof(StringLengthAttribute), true).FirstOrDefault() as StringLengthAttribute;
					if (lengthAttr == null) throw new MandatoryAttributeMissungException("StringLength", t.Name + "." + fi.Name);
					int length = lengthAttr.Length;

					StringBuilder sb = new StringBuilder(length);

					string val = cutLeft(ref hex, length * 2);
					if (val == null) return false;
					while (val != "")
					{
						// Each pair of hex digits becomes one character.
						string v = cutLeft(ref val, 2);
						char c = (char)byte.Parse(v, NumberStyles.HexNumber);
						sb.Append(c);
					}
					// Drops the zero pad byte that ToHex adds after odd-length strings.
					if (length % 2 == 1) cutLeft(ref hex, 2);

					// TrimEnd removes the space padding, along with any trailing whitespace in the
					// original value.
					fi.SetValue(this, sb.ToString().TrimEnd());
				}

			}
			return true;
		}

		/// <summary>
		/// Removes and returns the first length characters; when str is too short it returns null
		/// and leaves str unchanged.
		/// </summary>
		private static string cutLeft(ref string str, int length)
		{
			if (str.Length < length) return null;
			string ret = str.Substring(0, length);
			str = str.Substring(length);
			return ret;
		}

		/// <summary>
		/// Reverses byte order by taking two-character pairs from the end; callers pass exactly
		/// eight characters.
		/// </summary>
		private static string reverseHexString(string s)
		{
			StringBuilder sb = new StringBuilder(s.Length);
			while(s.Length >= 2)
			{
				string a = s.Substring(s.Length - 2, 2);
				sb.Append(a);
				s = s.Substring(0, s.Length - 2);
			}
			return sb.ToString();
		}
	}
}
