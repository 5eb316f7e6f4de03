/*
 * Turns the text typed into textBoxMessage into a table of fields. Show first makes sure a
 * dictionary is loaded, opening the XmlVersion dialog when none is. It then passes the text, the
 * stored reader and the FieldContainer to processfixmessage and binds the resulting FixTable to
 * the read-only grid. The Fix Version menu item replaces the dictionary at any time, and Export
 * passes the last bound table to SaveFixTable. fieldContainer, xmlReader and fixTable are the
 * state these handlers share.
 */
using System;
using System.Windows.Forms;

namespace fixmessageviewer
{
	/// <summary>
	/// Main window: shows a raw FIX message field by field, described by the chosen dictionary.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		private System.Xml.XmlTextReader xmlReader;
		private FieldContainer fieldContainer;
		private System.Data.DataTable fixTable;

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItemFile;
		private System.Windows.Forms.MenuItem menuItemExport;
		private System.Windows.Forms.MenuItem menuItemExit;
		private System.Windows.Forms.MenuItem menuItemFixVersion;
		private System.Windows.Forms.MenuItem menuItemHelp;
		private System.Windows.Forms.MenuItem menuItemInfo;
		private System.Windows.Forms.TextBox textBoxMessage;
		private System.Windows.Forms.Button buttonShow;
		private System.Windows.Forms.DataGrid dataGridFix;
		/// <summary>
		/// Nothing assigns this, so it stays null and Dispose skips it.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public MainForm()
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
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItemFile = new System.Windows.Forms.MenuItem();
			this.menuItemExport = new System.Windows.Forms.MenuItem();
			this.menuItemExit = new System.Windows.Forms.MenuItem();
			this.menuItemFixVersion = new System.Windows.Forms.MenuItem();
			this.menuItemHelp = new System.Windows.Forms.MenuItem();
			this.menuItemInfo = new System.Windows.Forms.MenuItem();
			this.textBoxMessage = new System.Windows.Forms.TextBox();
			this.buttonShow = new System.Windows.Forms.Button();
			this.dataGridFix = new System.Windows.Forms.DataGrid();
			((System.ComponentModel.ISupportInitialize)(this.dataGridFix)).BeginInit();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuItemFile,
				this.menuItemHelp});
			// 
			// menuItemFile
			// 
			this.menuItemFile.Index = 0;
			this.menuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuItemFixVersion,
				this.menuItemExport,
				this.menuItemExit});
			this.menuItemFile.Text = "&File";
			// 
			// menuItemExport
			// 
			this.menuItemExport.Index = 1;
			this.menuItemExport.Text = "Export as CSV";
			this.menuItemExport.Click += new System.EventHandler(this.menuItemExport_Click);
			// 
			// menuItemExit
			// 
			this.menuItemExit.Index = 2;
			this.menuItemExit.Text = "Exit";
			this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
			// 
			// menuItemFixVersion
			// 
			this.menuItemFixVersion.Index = 0;
			this.menuItemFixVersion.Text = "Fix &Version...";
			this.menuItemFixVersion.Click += new System.EventHandler(this.menuItemFixVersion_Click);
			// 
			// menuItemHelp
			// 
			this.menuItemHelp.Index = 1;
			this.menuItemHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuItemInfo});
			this.menuItemHelp.Text = "&Help";
			// 
			// menuItemInfo
			// 
			this.menuItemInfo.Index = 0;
			this.menuItemInfo.Text = "Info";
			this.menuItemInfo.Click += new System.EventHandler(this.menuItemInfo_Click);
			// 
			// textBoxMessage
			// 
			this.textBoxMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxMessage.Location = new System.Drawing.Point(8, 8);
			this.textBoxMessage.Name = "textBoxMessage";
			this.textBoxMessage.Size = new System.Drawing.Size(424, 20);
			this.textBoxMessage.TabIndex = 0;
			this.textBoxMessage.Text = "";
			// 
			// buttonShow
			// 
			this.buttonShow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonShow.Location = new System.Drawing.Point(440, 7);
			this.buttonShow.Name = "buttonShow";
			this.buttonShow.Size = new System.Drawing.Size(72, 23);
			this.buttonShow.TabIndex = 1;
			this.buttonShow.Text = "Show";
			this.buttonShow.Click += new System.EventHandler(this.buttonShow_Click);
			// 
			// dataGridFix
			// 
			this.dataGridFix.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.dataGridFix.CaptionVisible = false;
			this.dataGridFix.DataMember = "";
			this.dataGridFix.Location = new System.Drawing.Point(8, 40);
			this.dataGridFix.Name = "dataGridFix";
			this.dataGridFix.PreferredColumnWidth = 150;
			this.dataGridFix.ReadOnly = true;
			this.dataGridFix.Size = new System.Drawing.Size(504, 320);
			this.dataGridFix.TabIndex = 2;
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(520, 368);
			this.Controls.Add(this.dataGridFix);
			this.Controls.Add(this.buttonShow);
			this.Controls.Add(this.textBoxMessage);
			this.Menu = this.mainMenu1;
			this.Name = "MainForm";
			this.Text = "FIXMessageViewer";
			((System.ComponentModel.ISupportInitialize)(this.dataGridFix)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Windows Forms and its common file dialogs need a single-threaded apartment on the UI
		/// thread.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new MainForm());
		}

		/// <summary>
		/// Opens the Fix Version dialog. After Apply the chosen dictionary is read and used from
		/// then on; Cancel, no reader or a file that is not a dictionary keep the one in use.
		/// </summary>
		private void ChooseXmlVersion()
		{
			XmlVersion xmlVersion = new XmlVersion();
			if (xmlVersion.ShowDialog(this) == DialogResult.OK && xmlVersion.GetxmlReader() != null)
			{
				try
				{
					// The container is built before the reader and title are replaced. When the
					// file is not a dictionary, the constructor throws first, and the previous
					// dictionary, reader and title are all left unchanged.
					this.fieldContainer = new FieldContainer(xmlVersion.GetxmlReader());
					this.xmlReader = xmlVersion.GetxmlReader();
					this.Text = "FIXMessageViewer - " + xmlVersion.GetxmlFile();
				}
				catch (Exception exp)
				{
					MessageBox.Show ("Invalid Xml-File: " + exp.Message, "Error");
				}
			}
			xmlVersion.Dispose();
		}

		private void buttonShow_Click(object sender, System.EventArgs e)
		{
			if (this.fieldContainer == null)
				ChooseXmlVersion();
			// The second check catches a cancelled dialog or a rejected file, either of which
			// leaves fieldContainer null.
			if (this.fieldContainer == null)
				return;
			try
			{
				processfixmessage fixMessage = new processfixmessage(this.textBoxMessage.Text, this.xmlReader, this.fieldContainer);
				// The table is kept so that Export writes exactly the rows now shown.
				this.fixTable = fixMessage.GetDatatable().FixTable;
				this.dataGridFix.DataSource = this.fixTable;
			}
			// processfixmessage refuses a message that holds no SOH.
			catch (ArgumentException exp)
			{
				MessageBox.Show (exp.Message, "Error");
			}
			catch (FormatException)
			{
				// Raised when a tag does not convert to an int, for example x in 8=FIX.4.2␁x=1␁.
				MessageBox.Show ("A tag of the message is not a number.", "Error");
			}
		}

		private void menuItemExport_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show (SaveFixTable.SaveAsCSVExport(this.fixTable), "Export as CSV");
		}

		private void menuItemExit_Click(object sender, System.EventArgs e)
		{
			this.Close ();
		}

		private void menuItemFixVersion_Click(object sender, System.EventArgs e)
		{
			ChooseXmlVersion();
		}

		private void menuItemInfo_Click(object sender, System.EventArgs e)
		{
			Info info = new Info();
			info.ShowDialog(this);
			info.Dispose();
		}
	}
}
