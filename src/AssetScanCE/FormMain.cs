/*
 * Main window that creates one scanner and opens the stocktake and POS forms as modal dialogs on
 * it. Each dialog is disposed as soon as ShowDialog returns. The X closes this form, which ends
 * the message loop.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using RenroVik;


namespace AssetScanCE
{
	/// <summary>
	/// Main window: owns the one laser scanner and hands it to the stocktake and POS forms.
	/// </summary>
	public class FormMain : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Button buttonStocktake;
		private System.Windows.Forms.Button buttonPOSScanner;

		BLLaserScanner					BarcodeScanner;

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
			this.buttonStocktake = new System.Windows.Forms.Button();
			this.buttonPOSScanner = new System.Windows.Forms.Button();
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
			this.buttonClose.TabIndex = 2;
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
			this.labelTitle.Text = "Asset Scan";
			// 
			// buttonStocktake
			// 
			this.buttonStocktake.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.buttonStocktake.Location = new System.Drawing.Point(20, 80);
			this.buttonStocktake.Name = "buttonStocktake";
			this.buttonStocktake.Size = new System.Drawing.Size(200, 48);
			this.buttonStocktake.TabIndex = 0;
			this.buttonStocktake.Text = "Stocktake";
			this.buttonStocktake.Click += new System.EventHandler(this.buttonStocktake_Click);
			// 
			// buttonPOSScanner
			// 
			this.buttonPOSScanner.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.buttonPOSScanner.Location = new System.Drawing.Point(20, 160);
			this.buttonPOSScanner.Name = "buttonPOSScanner";
			this.buttonPOSScanner.Size = new System.Drawing.Size(200, 48);
			this.buttonPOSScanner.TabIndex = 1;
			this.buttonPOSScanner.Text = "POS Scanner";
			this.buttonPOSScanner.Click += new System.EventHandler(this.buttonPOSScanner_Click);
			// 
			// FormMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.Bisque;
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.ControlBox = false;
			this.Controls.Add(this.buttonPOSScanner);
			this.Controls.Add(this.buttonStocktake);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormMain";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		public FormMain()
		{
			InitializeComponent();
			// A second instance would start a second thread reading the same input, so this one is
			// kept and passed to both dialogs.
			BarcodeScanner = new BLLaserScanner();
		}
		//=========================================================================
		// FormMain Events:

		private void buttonStocktake_Click(object sender, System.EventArgs e)
		{
			FormStocktake TheStocktakeForm				= new FormStocktake(BarcodeScanner);
			TheStocktakeForm.ShowDialog();
			// A closed dialog is only hidden, so it is disposed here. The tests wait on IsDisposed
			// for this.
			TheStocktakeForm.Dispose();
		}

		private void buttonPOSScanner_Click(object sender, System.EventArgs e)
		{
			FormPOSScanner ThePOSScannerForm			= new FormPOSScanner(BarcodeScanner);
			ThePOSScannerForm.ShowDialog();
			ThePOSScannerForm.Dispose();
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
