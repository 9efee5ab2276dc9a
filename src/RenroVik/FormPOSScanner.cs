/*
 * Sends each barcode, whether scanned or typed and confirmed with Return, as a message over a TCP
 * connection opened on load and closed with the form. Both inputs go through ProcessBarcode, whose
 * send result picks the next state: success shows the barcode as the last one sent, failure clears
 * the display. Either way the input box is emptied and refocused.
 */
using System;
using System.Windows.Forms;

namespace RenroVik
{
	public class FormPOSScanner : Form
	{
		BLLaserScanner BarcodeScanner;
		TCPMessage TCPMessageLib;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox textBoxBarcode;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Button buttonClose;
		private datalogic.device.Beeper beeper1;
		private KBDStatusLabelLib.KBDStatusLabel kbdStatusLabel1;
		private System.Windows.Forms.Label labelBarcode;
		private System.Windows.Forms.Label label1;

		enum FormStates
		{
			ClearAll = 1, SentOk = 2
		}

		/// <summary>
		/// The TCPMessage object is created here, but connecting waits until Load.
		/// </summary>
		public FormPOSScanner(BLLaserScanner TheScanner)
		{
			InitializeComponent();
			BarcodeScanner = TheScanner;
			TCPMessageLib = new TCPMessage();
		}

		private void FormPOSScanner_Load(object sender, EventArgs e)
		{
			BarcodeScanner.GoodRead += new GoodReadEventHandler(BarcodeScanner_GoodRead);
			BarcodeScanner.Enable();
			kbdStatusLabel1.AlphaModeOff();
			kbdStatusLabel1.Start();	
			// The connection is opened once per form load and closed with the form; every send
			// afterwards goes through this same TCPMessage instance.
			TCPMessageLib.ConnectToHost();
			DoFormState(FormStates.ClearAll);
		}
		/// <summary>
		/// Undoes Load: the shared scanner is disabled and unsubscribed, and the host connection is
		/// closed.
		/// </summary>
		private void FormPOSScanner_Closed(object sender, EventArgs e)
		{
			BarcodeScanner.Disable();
			BarcodeScanner.GoodRead -= new GoodReadEventHandler(BarcodeScanner_GoodRead);
			kbdStatusLabel1.Stop();
			TCPMessageLib.DisconnectFromHost();
		}

		private void ClearItemDetails()
		{
			labelBarcode.Text			= "";
		}

		private void DisplayItemDetails()
		{
			labelBarcode.Text			= textBoxBarcode.Text;
		}

		private void DoFormState(FormStates State)
		{
			switch(State)
			{
				case FormStates.ClearAll:
					ClearItemDetails();
					textBoxBarcode.Text = "";
					textBoxBarcode.Focus();
					break;
				
				case FormStates.SentOk:
					// DisplayItemDetails reads the box before the next line empties it, so this
					// order is needed for the label to show the sent barcode.
					DisplayItemDetails();
					textBoxBarcode.Text = "";
					textBoxBarcode.Focus();
					break;


				default:
					break;
			}
		}

		private void ProcessBarcode(string barcodestr, string symbology)
		{
			if(TCPMessageLib.SendMessage(barcodestr))
			{
				DoFormState(FormStates.SentOk);
			}
			else
			{
				// A failed send also clears the label, so it shows only a barcode whose send
				// succeeded.
				DoFormState(FormStates.ClearAll);
			}

		}


		private void textBoxBarcode_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Escape)
			{
				// Escape closes the form whatever the box holds.
				Close();
			}
			else if(e.KeyCode == Keys.Return)
			{
				// Return on an empty box sends nothing.
				if(textBoxBarcode.Text.Length == 0)
					return;
				ProcessBarcode(textBoxBarcode.Text, "Unknown");
			}
		}


		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		

		private void textBoxBarcode_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)Keys.Return) 
			{
				e.Handled = true;
			}
		}
		//-------------------------------------------------------------------------
		// User has scanned a barcode:
		public void BarcodeScanner_GoodRead(object sender, GoodReadEventArgs e)
		{
			// The box is filled first because, on a successful send, SentOk copies the box text
			// into the label.
			textBoxBarcode.Text		= e.TheScanner.BarcodeDataAsText;
			ProcessBarcode(e.TheScanner.BarcodeDataAsText , e.TheScanner.BarcodeTypeAsText);
		}

		//=========================================================================
		// Clean up any resources being used.
		//-------------------------------------------------------------------------
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}



		//=========================================================================
		// Windows Form Designer generated code
		//-------------------------------------------------------------------------


		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.textBoxBarcode = new System.Windows.Forms.TextBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.kbdStatusLabel1 = new KBDStatusLabelLib.KBDStatusLabel();
			this.buttonClose = new System.Windows.Forms.Button();
			this.labelTitle = new System.Windows.Forms.Label();
			this.beeper1 = new datalogic.device.Beeper();
			this.labelBarcode = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// textBoxBarcode
			// 
			this.textBoxBarcode.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.textBoxBarcode.Location = new System.Drawing.Point(3, 27);
			this.textBoxBarcode.MaxLength = 25;
			this.textBoxBarcode.Name = "textBoxBarcode";
			this.textBoxBarcode.Size = new System.Drawing.Size(232, 29);
			this.textBoxBarcode.TabIndex = 1;
			this.textBoxBarcode.Text = "textBoxBarcode";
			this.textBoxBarcode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxBarcode_KeyDown);
			this.textBoxBarcode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxBarcode_KeyPress);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.Highlight;
			this.panel1.Controls.Add(this.kbdStatusLabel1);
			this.panel1.Controls.Add(this.buttonClose);
			this.panel1.Controls.Add(this.labelTitle);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(240, 24);
			// 
			// kbdStatusLabel1
			// 
			this.kbdStatusLabel1.BackColor = System.Drawing.Color.White;
			this.kbdStatusLabel1.Location = new System.Drawing.Point(179, 3);
			this.kbdStatusLabel1.Name = "kbdStatusLabel1";
			this.kbdStatusLabel1.Size = new System.Drawing.Size(36, 17);
			this.kbdStatusLabel1.TerminalType = KBDStatusLabelLib.TerminalTypes.Dolphin60;
			this.kbdStatusLabel1.Text = " xxx";
			this.kbdStatusLabel1.TimerIntervalMS = 300;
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
			this.labelTitle.Text = "Cabled USB Scanner";
			// 
			// beeper1
			// 
			this.beeper1.Frequency = 440;
			this.beeper1.Time = 1000;
			// 
			// labelBarcode
			// 
			this.labelBarcode.BackColor = System.Drawing.SystemColors.ControlLight;
			this.labelBarcode.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.labelBarcode.Location = new System.Drawing.Point(4, 109);
			this.labelBarcode.Name = "labelBarcode";
			this.labelBarcode.Size = new System.Drawing.Size(232, 29);
			this.labelBarcode.Text = "labelBarcode";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(4, 89);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 20);
			this.label1.Text = "Last scanned:";
			// 
			// FormPOSScanner
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.Turquoise;
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.labelBarcode);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.textBoxBarcode);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormPOSScanner";
			this.Load += new System.EventHandler(this.FormPOSScanner_Load);
			this.Closed += new System.EventHandler(this.FormPOSScanner_Closed);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
