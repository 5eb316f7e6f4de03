using System;
using System.Data;
using System.Windows.Forms;
using System.IO;

namespace fixmessageviewer
{
	public class SaveFixTable
	{
		public SaveFixTable()
		{
		}
		/// <summary>
		/// Writes one line per row with values joined by ';' and no header. Errors and a cancelled
		/// dialog come back as the returned message, not as an exception.
		/// </summary>
		public static string SaveAsCSVExport(DataTable table)
		{
			StreamWriter writer = null;
			try 
			{
				SaveFileDialog saveFileDialog = new SaveFileDialog();
				saveFileDialog.DefaultExt = "*.CSV";
				saveFileDialog.Filter = "Comma Seperated File|*.CSV";

				string sLine = null;
				
				if((DialogResult.OK==saveFileDialog.ShowDialog())&& (saveFileDialog.FileName.Length > 0))
				{

					writer = new StreamWriter(saveFileDialog.FileName, false);
					int nCols = 0;
					foreach (DataRow row in table.Rows) 
					{
						nCols=0;
						sLine=null;
	
						foreach(Object o in row.ItemArray)
						{
							// A value holding ';', a quote or a line break is quoted, its quotes doubled.
							string sValue = o.ToString ();
							if(sValue.IndexOfAny (new char[] {';', '"', '\r', '\n'}) >= 0)
								sValue = "\"" + sValue.Replace ("\"", "\"\"") + "\"";
							if(nCols==0)
								sLine = sValue;
							else
								sLine = sLine+";"+sValue;
							nCols++;
						}
						writer.WriteLine (sLine);
						// Keeps the window responsive during a long export.
						Application.DoEvents();
						writer.Flush ();

					}
				
					
					
				}
				else
					return "Export to CSV cancelled";
				return "Export to CSV sucessfully";
				}
				catch (Exception exp)
				{
					return "Error while exporting to CSV: "+exp.Message;
				}
			finally
			{
				if(writer != null)
					writer.Close ();
			}
		}

		
	}
}
