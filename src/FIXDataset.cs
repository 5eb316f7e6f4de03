/*
 * Typed DataSet: the constructor creates a single table named FixTable with an int Field column
 * and string Description and Value columns, and adds it to Tables. The nested table overrides
 * GetRowType and NewRowFromBuilder so that every row it creates is a FixTableRow, whose properties
 * read and write those three columns by name.
 */
using System;
using System.Data;

namespace System
{
	/// <summary>
	/// Typed DataSet holding the parsed message in table FixTable (Field, Description, Value).
	/// </summary>
	public class FIXDataset : System.Data.DataSet
	{
		private FixTableDataTable tableFixTable;

		public FIXDataset()
		{
			this.tableFixTable = new FixTableDataTable();
			this.Tables.Add(this.tableFixTable);
		}

		public FixTableDataTable FixTable
		{
			get { return this.tableFixTable; }
		}

		public class FixTableDataTable : System.Data.DataTable
		{
			public FixTableDataTable() : base("FixTable")
			{
				this.Columns.Add("Field", typeof(int));
				this.Columns.Add("Description", typeof(string));
				this.Columns.Add("Value", typeof(string));
			}

			public FixTableRow NewFixTableRow()
			{
				// The cast always succeeds because NewRowFromBuilder below builds every row of
				// this table as a FixTableRow.
				return (FixTableRow)this.NewRow();
			}

			protected override System.Type GetRowType()
			{
				return typeof(FixTableRow);
			}

			protected override System.Data.DataRow NewRowFromBuilder(System.Data.DataRowBuilder builder)
			{
				return new FixTableRow(builder);
			}
		}

		public class FixTableRow : System.Data.DataRow
		{
			internal FixTableRow(System.Data.DataRowBuilder builder) : base(builder)
			{
			}

			public int Field
			{
				// Casting a DBNull cell throws InvalidCastException, so Field must be set before a
				// row is read.
				get { return (int)this["Field"]; }
				set { this["Field"] = value; }
			}

			public string Description
			{
				get { return (string)this["Description"]; }
				set { this["Description"] = value; }
			}

			public string Value
			{
				get { return (string)this["Value"]; }
				set { this["Value"] = value; }
			}
		}
	}
}
