using System;
using System.Collections;
using System.Xml;

namespace fixmessageviewer
{
	/// <summary>
	/// The fields of a FIX dictionary (QuickFIX format) by number, each with the meanings of its
	/// enum values.
	/// </summary>
	public class FieldContainer
	{
		private Hashtable fields = new Hashtable();

		/// <summary>
		/// Reads every field that carries a number, and its values, from a reader that already
		/// stands on its first node. A file without such fields is not a dictionary.
		/// </summary>
		public FieldContainer(System.Xml.XmlTextReader xmlReader)
		{
			FieldListEntry entry = null;
			do
			{
				if (xmlReader.NodeType != XmlNodeType.Element)
					continue;
				if (xmlReader.Name == "field" && xmlReader.GetAttribute("number") != null)
				{
					entry = new FieldListEntry(xmlReader.GetAttribute("name"));
					fields[Convert.ToInt32(xmlReader.GetAttribute("number"))] = entry;
				}
				else if (xmlReader.Name == "value" && entry != null)
					entry.AddEnumListEntry(xmlReader.GetAttribute("enum"), xmlReader.GetAttribute("description"));
			}
			while (xmlReader.Read());
			if (fields.Count == 0)
				throw new XmlException("No FIX fields found");
		}

		/// <summary>
		/// A tag the dictionary lacks gets an entry with an empty name and no values.
		/// </summary>
		public FieldListEntry GetFieldListEntry(int number)
		{
			FieldListEntry entry = (FieldListEntry)fields[number];
			return entry != null ? entry : new FieldListEntry("");
		}
	}

	public class FieldListEntry
	{
		public string name_f;
		private Hashtable enums = new Hashtable();

		public FieldListEntry(string name_f)
		{
			this.name_f = name_f;
		}

		public void AddEnumListEntry(string enumValue, string description_e)
		{
			enums[enumValue] = new EnumListEntry(description_e);
		}

		/// <summary>
		/// Returns null for a value the field does not list.
		/// </summary>
		public EnumListEntry GetEnumListEntry(string enumValue)
		{
			return (EnumListEntry)enums[enumValue];
		}
	}

	public class EnumListEntry
	{
		public string description_e;

		public EnumListEntry(string description_e)
		{
			this.description_e = description_e;
		}
	}
}
