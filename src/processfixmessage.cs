using System;
using System.Xml;

using System.Xml.Serialization;

namespace fixmessageviewer
{
	/// <summary>
	/// processfixmessage parsed a String of a Fix Message into an Array of strings.
	/// splitFixString[i] contains a FixTag; splitFixString[i+1] the Value.
	/// 
	/// </summary>
	public class processfixmessage
	{
		private string[] splitFixString;
		/// <summary>
		/// Gets the splitted fix string array.
		/// </summary>
		/// <returns>
		/// string[]
		/// </returns>
		public string[] GetsplitFixString ()
		{
			return splitFixString;
		}
		private System.FIXDataset ds;
		/// <summary>
		/// Gets the datatable.
		/// After populating the datatable this method can be used to get the datatable.
		/// </summary>
		/// <returns>
		/// System.FIXDataset
		/// </returns>
		public System.FIXDataset GetDatatable ()
		{
			return ds;
		}
		/// <summary>
		/// splits the Fix String to a string array. The Delimiters are [<1>=]
		/// </summary>
		/// <param name="fixString">
		/// A <see cref="System.String">
		/// </see>
		/// </param>
		public void ParseFixString (string fixString)
		{
			// Splitting on both SOH and '=' gives one array of tag, value, tag, value and so on.
			char delimiter1 = Convert.ToChar (1); // SOH
			string delimiter_c = delimiter1 + "=";
			char[] delim = delimiter_c.ToCharArray ();

			splitFixString = null;
			Console.WriteLine
						("The delimiters are -{0}-", delimiter_c);
			if(fixString.IndexOf (delimiter1) < 0)
				throw new ArgumentException ("The message holds no SOH delimiter.");
			// Each field is split at its first '=' only, since a value may itself hold '='.
			System.Collections.ArrayList parts = new System.Collections.ArrayList ();
			foreach(string field in fixString.Split (delimiter1))
				parts.AddRange (field.Split (delim, 2));
			splitFixString = (string[]) parts.ToArray (typeof (string));
		}
		/// <summary>
		/// reads the splitted fix string above and puts it into the Dataset of this class. This also could be passed on for example to a textfile.
		/// </summary>
		/// <param name="splitFixString">
		/// A <see cref="System.String">
		/// </see>
		/// </param>
		public void ReadAndShowSplitFixString (string[] splitFixString, System.Xml.XmlTextReader xmlReader)
		{
			ds= new System.FIXDataset();
			// Steps through pairs. A trailing SOH leaves an empty last element, which this bound
			// skips: "8=FIX.4.2<SOH>9=12<SOH>" gives five elements and rows for tags 8 and 9.
			for (int i=0; i < splitFixString.Length-1; i+=2)
			{
				System.FIXDataset.FixTableRow newRow = ds.FixTable.NewFixTableRow();
				// A tag that is not a number makes Convert.ToInt32 throw.
				newRow.Field = Convert.ToInt32 (splitFixString[i]);
				//reading from xml-FileField
				FieldListEntry fieldEntry = field_c.GetFieldListEntry(newRow.Field);
				newRow.Description= fieldEntry.name_f;
				newRow.Value= splitFixString[i +1];
				EnumListEntry enumEntry = fieldEntry.GetEnumListEntry (newRow.Value);
				if(enumEntry != null)
				{
					// Known enum values carry their meaning in brackets, e.g. "1 [description]".
					newRow.Value = splitFixString[i +1] + " [" + enumEntry.description_e + "]";
				}
				else newRow.Value = splitFixString[i + 1];
				
				ds.FixTable.Rows.Add(newRow);
			}
					
		}
		
		private FieldContainer field_c;
		public processfixmessage (string fixString, System.Xml.XmlTextReader xmlReader, FieldContainer field_c)
		{
			// Must be set before parsing, since building rows looks up each field here.
			this.field_c=field_c;
			ParseFixString (fixString);
			ReadAndShowSplitFixString (GetsplitFixString (),xmlReader );
		}

		
	}
}
