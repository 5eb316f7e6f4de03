/*
 * Lets the user pick the XML that defines FIX fields: one of three files embedded in the assembly,
 * or a file on disk. Load checks FIX 4.4 by default. Browse opens an XmlTextReader on a disk file
 * and keeps it in browsexmlReader. Apply reopens that reader for a newly typed path, moves it or a
 * reader on the checked version's embedded resource into xmlReader, and closes the form. Callers
 * read the outcome afterwards through GetxmlReader and GetxmlFile.
 */
using System;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Resources;

namespace fixmessageviewer
{
	public class XmlVersion : System.Windows.Forms.Form
	{
		/// <summary>
		/// Last browsed or typed path; stays null until one is given and is kept when a later
		/// browse dialog is cancelled.
		/// </summary>
		private string xmlFile;
		private XmlTextReader xmlReader;
		private XmlTextReader browsexmlReader;

		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.RadioButton radioButton41Xml;
		private System.Windows.Forms.RadioButton radioButton42Xml;
		private System.Windows.Forms.RadioButton radioButton44Xml;
		private System.Windows.Forms.Button Apply;
		private System.Windows.Forms.Button BrowseXmlFile;
		private System.Windows.Forms.TextBox Path;
		private System.Windows.Forms.RadioButton radioButtonPath;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button buttonCancel;
		
		public XmlVersion()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		private void InitializeComponent()
		{
			this.radioButton41Xml = new System.Windows.Forms.RadioButton();
			this.radioButton42Xml = new System.Windows.Forms.RadioButton();
			this.radioButton44Xml = new System.Windows.Forms.RadioButton();
			this.BrowseXmlFile = new System.Windows.Forms.Button();
			this.Apply = new System.Windows.Forms.Button();
			this.Path = new System.Windows.Forms.TextBox();
			this.radioButtonPath = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// radioButton41Xml
			// 
			this.radioButton41Xml.Location = new System.Drawing.Point(16, 32);
			this.radioButton41Xml.Name = "radioButton41Xml";
			this.radioButton41Xml.TabIndex = 1;
			this.radioButton41Xml.Text = "FIX 4.1";
			// 
			// radioButton42Xml
			// 
			this.radioButton42Xml.Location = new System.Drawing.Point(16, 72);
			this.radioButton42Xml.Name = "radioButton42Xml";
			this.radioButton42Xml.TabIndex = 2;
			this.radioButton42Xml.Text = "FIX 4.2";
			// 
			// radioButton44Xml
			// 
			this.radioButton44Xml.Location = new System.Drawing.Point(16, 112);
			this.radioButton44Xml.Name = "radioButton44Xml";
			this.radioButton44Xml.TabIndex = 4;
			this.radioButton44Xml.Text = "FIX 4.4";
			// 
			// BrowseXmlFile
			// 
			this.BrowseXmlFile.Location = new System.Drawing.Point(224, 152);
			this.BrowseXmlFile.Name = "BrowseXmlFile";
			this.BrowseXmlFile.Size = new System.Drawing.Size(56, 23);
			this.BrowseXmlFile.TabIndex = 5;
			this.BrowseXmlFile.Text = "Browse";
			this.BrowseXmlFile.Click += new System.EventHandler(this.browseXmlFile_Click);
			// 
			// Apply
			// 
			this.Apply.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Apply.Location = new System.Drawing.Point(213, 216);
			this.Apply.Name = "Apply";
			this.Apply.Size = new System.Drawing.Size(88, 24);
			this.Apply.TabIndex = 7;
			this.Apply.Text = "Apply";
			this.Apply.Click += new System.EventHandler(this.Apply_Click);
			// 
			// Path
			// 
			this.Path.Location = new System.Drawing.Point(40, 152);
			this.Path.Name = "Path";
			this.Path.Size = new System.Drawing.Size(168, 20);
			this.Path.TabIndex = 9;
			this.Path.Text = "";
			this.Path.TextChanged += new System.EventHandler(this.Path_TextChanged);
			// 
			// radioButtonPath
			// 
			this.radioButtonPath.BackColor = System.Drawing.Color.Transparent;
			this.radioButtonPath.Location = new System.Drawing.Point(16, 152);
			this.radioButtonPath.Name = "radioButtonPath";
			this.radioButtonPath.Size = new System.Drawing.Size(16, 24);
			this.radioButtonPath.TabIndex = 10;
			this.radioButtonPath.Text = "radioButton1";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.radioButton41Xml);
			this.groupBox1.Controls.Add(this.radioButton42Xml);
			this.groupBox1.Controls.Add(this.radioButton44Xml);
			this.groupBox1.Controls.Add(this.radioButtonPath);
			this.groupBox1.Controls.Add(this.Path);
			this.groupBox1.Controls.Add(this.BrowseXmlFile);
			this.groupBox1.Location = new System.Drawing.Point(5, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(296, 192);
			this.groupBox1.TabIndex = 11;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Fix Version";
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(112, 216);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(88, 24);
			this.buttonCancel.TabIndex = 13;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// XmlVersion
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(306, 255);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.Apply);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "XmlVersion";
			this.Text = "Fix Version";
			this.Load += new System.EventHandler(this.XmlVersion_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		

		private void browseXmlFile_Click(object sender, System.EventArgs e)
		{
			// Focusing the path radio button checks it, so browsing switches the source to a disk
			// file.
			radioButtonPath.Select ();
			ReadXmlFile ();
			Path.Text = xmlFile;
		}
		public void ReadXmlFile()
		{
			OpenFileDialog dlg = new OpenFileDialog ();
			dlg.InitialDirectory = @"c:\";
			dlg.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*" ;
			// FilterIndex is 1-based, so 2 preselects "All files" rather than the .txt filter.
			dlg.FilterIndex = 2 ;
			dlg.RestoreDirectory = true;
			if(dlg.ShowDialog() == DialogResult.OK)
				xmlFile = dlg.FileName;

			// A cancelled dialog leaves xmlFile unchanged, so an earlier file is reopened; only
			// with no file ever chosen does this return.
			if(xmlFile == null)
				return;
					
			// A reader from an earlier Browse is no longer needed.
			if(browsexmlReader != null)
				browsexmlReader.Close ();
			try
			{
				browsexmlReader = new XmlTextReader(xmlFile);
				// With no resolver the reader does not fetch external resources such as a
				// referenced DTD.
				browsexmlReader.XmlResolver = null;
				browsexmlReader.Read ();
			}
				// Handle error
			catch (System.Xml.XmlException)
			{
				MessageBox.Show ("Invalid Xml-File", "Error");
				browsexmlReader.Close ();
				browsexmlReader = null;

			}

		}
		/// <summary>
		/// reads the embedded xml file of the chosen Fix version into xmlReader
		/// </summary>
		private void ChosenXmlFile ()
		{
			
			if (radioButton41Xml.Checked)
			{
				ReadRadioXmlFile ("fixmessageviewer.XmlFiles.FIX41.xml");

			}

			else if (radioButton42Xml.Checked)
			{
				ReadRadioXmlFile ("fixmessageviewer.XmlFiles.FIX42.xml");

			}
			else if (radioButton44Xml.Checked)
			{
				ReadRadioXmlFile ("fixmessageviewer.XmlFiles.FIX44.xml");

			}
			
		}
		/// <summary>
		/// sets the xml reader; If the path option is chosen but no xml-File was given, a file is asked for.
		/// </summary>
		private void Apply_Click(object sender, System.EventArgs e)
		{
			
			// A path not ending in ".xml" counts as no file: the user browses again, and whatever
			// browsexmlReader then holds, null after a parse error, becomes the result.
			if(radioButtonPath.Checked && !Path.Text.EndsWith (".xml"))
			{
				MessageBox.Show ("No XML file is chosen!", "Error");
				ReadXmlFile ();
					xmlReader = browsexmlReader;
					this.Close ();

			}
			else
			{
				// A typed path is read in place of any file browsed before.
				if(radioButtonPath.Checked && Path.Text != xmlFile)
				{
					xmlFile = Path.Text;
					browsexmlReader = new XmlTextReader(xmlFile);
					browsexmlReader.XmlResolver = null;
				}
				// The disk reader is used only while the path option is checked; otherwise the
				// checked version's embedded file is loaded.
				if(browsexmlReader !=null && true == radioButtonPath.Checked)
					xmlReader = browsexmlReader;
				else
					ChosenXmlFile ();
				this.Close ();
			}
		}

		
		/// <summary>
		/// Default is Fix44
		/// </summary>
		public void DefaultRadioButton ()
		{
			
				this.radioButton44Xml.Select ();
		}
		private void ReadRadioXmlFile (string file)
		{
			System.Reflection.Assembly myAssembly = this.GetType ().Assembly;
			xmlReader = new XmlTextReader (myAssembly.GetManifestResourceStream(file));
			xmlReader.Read ();
		}

		/// <summary>
		/// Gets the xml reader.
		/// Xml Reader is initialized to Read XML file
		/// </summary>
		/// <returns>
		/// System.Xml.XmlTextReader
		/// </returns>
		public System.Xml.XmlTextReader GetxmlReader()
		{
			return xmlReader;
		}

		private void XmlVersion_Load(object sender, System.EventArgs e)
		{
			DefaultRadioButton ();
		}

		private void Path_TextChanged(object sender, System.EventArgs e)
		{
			// Only typing has focus here, so Browse setting Path.Text does not trigger this;
			// selecting the radio button takes focus, which is handed back so typing continues.
			if(Path.Focused)
			{

				radioButtonPath.Select ();
				Path.Focus ();
			}
		}
		/// <summary>
		/// Gets the chosen Fix version or the path of the chosen xml file.
		/// </summary>
		/// <returns>
		/// string
		/// </returns>
		public string GetxmlFile ()
		{
			// A version option returns its caption, e.g. "FIX 4.2", not a file path; only the path
			// option yields xmlFile.
			if (this.radioButton41Xml.Checked == true)
				return this.radioButton41Xml.Text;
			else if (this.radioButton42Xml.Checked == true)
				return this.radioButton42Xml.Text;
			else if (this.radioButton44Xml.Checked == true)
				return this.radioButton44Xml.Text;
			else if (this.radioButtonPath.Checked == true)
				return xmlFile;
			else
				return null;
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.Close ();
		}
	}

}
