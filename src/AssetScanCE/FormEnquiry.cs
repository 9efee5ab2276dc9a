/*
 * Shows the records of a UserFile as rows of a three-column list, read once when the form loads.
 * With no border or control box, Escape or the X button closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace AssetScanCE
{
	/// <summary>
	/// Lists every record in the working upload file: location, asset and serial number.
	/// </summary>
	public class FormEnquiry : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.ListView listViewRecords;
		private System.Windows.Forms.ColumnHeader columnLocation;
		private System.Windows.Forms.ColumnHeader columnAsset;
		private System.Windows.Forms.ColumnHeader columnSerialNb;

		/// <summary>
		/// The caller's file. This form only reads it and never opens or closes it.
		/// </summary>
		UserFile						TheUserFile;

		//=========================================================================
		// Windows Form Designer generated code
		//-------------------------------------------------------------------------


		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.buttonClose = new System.Windows.Forms.Button();
			this.labelTitle = new System.Windows.Forms.Label();
			this.listViewRecords = new System.Windows.Forms.ListView();
			this.columnLocation = new System.Windows.Forms.ColumnHeader();
			this.columnAsset = new System.Windows.Forms.ColumnHeader();
			this.columnSerialNb = new System.Windows.Forms.ColumnHeader();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.Highlight;
			this.panel1.Controls.Add(this.buttonClose);
			this.panel1.Controls.Add(this.labelTitle);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(240, 24);
			// 
			// buttonClose
			// 
			this.buttonClose.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.buttonClose.Location = new System.Drawing.Point(219, 2);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(21, 20);
			this.buttonClose.TabIndex = 1;
			this.buttonClose.Text = "X";
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// labelTitle
			// 
			this.labelTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.labelTitle.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.labelTitle.Location = new System.Drawing.Point(4, 4);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(172, 16);
			this.labelTitle.Text = "Scanned Assets";
			// 
			// listViewRecords
			// 
			this.listViewRecords.Columns.Add(this.columnLocation);
			this.listViewRecords.Columns.Add(this.columnAsset);
			this.listViewRecords.Columns.Add(this.columnSerialNb);
			this.listViewRecords.FullRowSelect = true;
			this.listViewRecords.Location = new System.Drawing.Point(0, 24);
			this.listViewRecords.Name = "listViewRecords";
			this.listViewRecords.Size = new System.Drawing.Size(240, 296);
			this.listViewRecords.TabIndex = 0;
			this.listViewRecords.View = System.Windows.Forms.View.Details;
			// 
			// columnLocation
			// 
			this.columnLocation.Text = "Location";
			this.columnLocation.Width = 70;
			// 
			// columnAsset
			// 
			this.columnAsset.Text = "Asset";
			this.columnAsset.Width = 80;
			// 
			// columnSerialNb
			// 
			this.columnSerialNb.Text = "Serial Nb";
			this.columnSerialNb.Width = 80;
			// 
			// FormEnquiry
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.Bisque;
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.ControlBox = false;
			this.Controls.Add(this.listViewRecords);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEnquiry";
			this.Load += new System.EventHandler(this.FormEnquiry_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormEnquiry_KeyDown);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		public FormEnquiry(UserFile UserFile)
		{
			InitializeComponent();
			TheUserFile = UserFile;
		}
		//=========================================================================
		// FormEnquiry Events:

		private void FormEnquiry_Load(object sender, EventArgs e)
		{
			// GetRecords reads through a separate stream that allows writing, so the caller's
			// writer can stay open. A line such as "LOC1,A2," splits into three parts with the
			// last one empty, which shows as a blank Serial Nb.
			foreach(string[] Record in TheUserFile.GetRecords())
			{
				listViewRecords.Items.Add(new ListViewItem(Record));
			}
		}

		/// <summary>
		/// KeyPreview lets the form see Escape before the focused list does.
		/// </summary>
		private void FormEnquiry_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Escape)
			{
				Close();
			}
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
