/*
 * An about dialog: a borderless, control-coloured rich text box inside a group box shows fixed
 * version text, and the OK button closes the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace fixmessageviewer
{
	public class Info : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ImageList imageListInfo;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.RichTextBox richTextBox1;
		private System.ComponentModel.IContainer components;
		public Info()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Disposing the container also releases the image list, the only component created with
		/// it.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Info));
			this.imageListInfo = new System.Windows.Forms.ImageList(this.components);
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageListInfo
			// 
			this.imageListInfo.ImageSize = new System.Drawing.Size(16, 16);
			this.imageListInfo.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListInfo.ImageStream")));
			this.imageListInfo.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.richTextBox1);
			this.groupBox1.Location = new System.Drawing.Point(16, 24);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(208, 96);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "FIXMessageViewer";
			// 
			// richTextBox1
			// 
			this.richTextBox1.BackColor = System.Drawing.SystemColors.Control;
			this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.richTextBox1.Location = new System.Drawing.Point(32, 32);
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.Size = new System.Drawing.Size(152, 48);
			this.richTextBox1.TabIndex = 1;
			this.richTextBox1.Text = "FIXMessageViewer Version 1.0 \n\nCopyright © Northwind Software 2005 ";
			this.richTextBox1.TextChanged += new System.EventHandler(this.richTextBox1_TextChanged);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(160, 136);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(64, 23);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// Info
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(240, 173);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.groupBox1);
			this.Name = "Info";
			this.Text = "InfoFIXMessageViewer";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void richTextBox1_TextChanged(object sender, System.EventArgs e)
		{
		
		}
	}
}
