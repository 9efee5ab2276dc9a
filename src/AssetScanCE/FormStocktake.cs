/*
 * Runs a stocktake screen: the user gives a location, then an asset barcode, then optionally a
 * serial number, by scanning or typing, and each completed entry becomes a record in a working
 * upload file. On load, the upload file is renamed to a working name, the serial-number setting is
 * read and the UserFile is opened; on close, an empty file is deleted, the file is renamed back
 * and the setting is saved. Key handlers, scanner reads and buttons all move between steps through
 * DoFormState, which decides which box is enabled and focused and records the step in
 * FCurrentState.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using RenroVik;
using AssetScanCE;


namespace AssetScanCE
{
	public class FormStocktake : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Steps of the entry sequence, in the order the user goes through them after ClearAll.
		/// </summary>
		enum FormStates
		{
			ClearAll		= 1, 
			AskLocation		= 2, 
			AskBarcode		= 3, 
			AskSerialNb		= 4
		}

		private System.Windows.Forms.TextBox textBoxBarcode;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Button buttonClose;
		private datalogic.device.Beeper beeper1;
		private KBDStatusLabelLib.KBDStatusLabel kbdStatusLabel1;
		private System.Windows.Forms.Label labelSerialNb;
		private System.Windows.Forms.TextBox textBoxSerialNb;
		internal System.Windows.Forms.Button BtnEnquiry;
		private System.Windows.Forms.TextBox textBoxLocation;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		internal System.Windows.Forms.Button buttonSerNumToggle;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label labelLastAssetSaved;
		private System.Windows.Forms.Label labelLastSerNb;
		private System.Windows.Forms.Label label5;

		/// <summary>
		/// Opened in Load and left null if opening fails, which the Closed handler checks.
		/// </summary>
		UserFile						TheUserFile;
		/// <summary>
		/// Shared scanner passed in by the caller; this form only enables, disables and subscribes
		/// to it.
		/// </summary>
		BLLaserScanner					BarcodeScanner;
		/// <summary>
		/// Loaded from the ini file in Load, flipped by F2 and written back in Closed.
		/// </summary>
		bool							FPromptForSerialNb;
		/// <summary>
		/// Replayed by DoFormState(FCurrentState, false) after the enquiry dialog or a toggle, so
		/// focus returns to the same box without clearing its text.
		/// </summary>
		FormStates						FCurrentState;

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
			this.labelSerialNb = new System.Windows.Forms.Label();
			this.textBoxSerialNb = new System.Windows.Forms.TextBox();
			this.BtnEnquiry = new System.Windows.Forms.Button();
			this.textBoxLocation = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.buttonSerNumToggle = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.labelLastAssetSaved = new System.Windows.Forms.Label();
			this.labelLastSerNb = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// textBoxBarcode
			// 
			this.textBoxBarcode.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.textBoxBarcode.Location = new System.Drawing.Point(4, 91);
			this.textBoxBarcode.MaxLength = 32;
			this.textBoxBarcode.Name = "textBoxBarcode";
			this.textBoxBarcode.Size = new System.Drawing.Size(232, 29);
			this.textBoxBarcode.TabIndex = 1;
			this.textBoxBarcode.Text = "textBoxBarcode";
			this.textBoxBarcode.GotFocus += new System.EventHandler(this.textBoxBarcode_GotFocus);
			this.textBoxBarcode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxBarcode_KeyDown);
			this.textBoxBarcode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxBarcode_KeyPress);
			this.textBoxBarcode.LostFocus += new System.EventHandler(this.textBoxBarcode_LostFocus);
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
			this.buttonClose.TabIndex = 0;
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
			this.labelTitle.Text = "Scan Assets";
			// 
			// beeper1
			// 
			this.beeper1.Frequency = 440;
			this.beeper1.Time = 1000;
			// 
			// labelSerialNb
			// 
			this.labelSerialNb.Location = new System.Drawing.Point(4, 124);
			this.labelSerialNb.Name = "labelSerialNb";
			this.labelSerialNb.Size = new System.Drawing.Size(119, 20);
			this.labelSerialNb.Text = "Serial Number";
			// 
			// textBoxSerialNb
			// 
			this.textBoxSerialNb.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.textBoxSerialNb.Location = new System.Drawing.Point(4, 141);
			this.textBoxSerialNb.MaxLength = 32;
			this.textBoxSerialNb.Name = "textBoxSerialNb";
			this.textBoxSerialNb.Size = new System.Drawing.Size(232, 29);
			this.textBoxSerialNb.TabIndex = 2;
			this.textBoxSerialNb.Text = "textBoxSerialNb";
			this.textBoxSerialNb.GotFocus += new System.EventHandler(this.textBoxBarcode_GotFocus);
			this.textBoxSerialNb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxBarcode_KeyDown);
			this.textBoxSerialNb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxBarcode_KeyPress);
			this.textBoxSerialNb.LostFocus += new System.EventHandler(this.textBoxBarcode_LostFocus);
			// 
			// BtnEnquiry
			// 
			this.BtnEnquiry.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.BtnEnquiry.Location = new System.Drawing.Point(4, 281);
			this.BtnEnquiry.Name = "BtnEnquiry";
			this.BtnEnquiry.Size = new System.Drawing.Size(109, 32);
			this.BtnEnquiry.TabIndex = 3;
			this.BtnEnquiry.Text = "F1  View";
			this.BtnEnquiry.Click += new System.EventHandler(this.BtnEnquiry_Click);
			// 
			// textBoxLocation
			// 
			this.textBoxLocation.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.textBoxLocation.Location = new System.Drawing.Point(4, 42);
			this.textBoxLocation.MaxLength = 32;
			this.textBoxLocation.Name = "textBoxLocation";
			this.textBoxLocation.Size = new System.Drawing.Size(232, 29);
			this.textBoxLocation.TabIndex = 0;
			this.textBoxLocation.Text = "textBoxLocation";
			this.textBoxLocation.GotFocus += new System.EventHandler(this.textBoxBarcode_GotFocus);
			this.textBoxLocation.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxBarcode_KeyDown);
			this.textBoxLocation.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxBarcode_KeyPress);
			this.textBoxLocation.LostFocus += new System.EventHandler(this.textBoxBarcode_LostFocus);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(4, 75);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(119, 20);
			this.label1.Text = "Asset";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(4, 25);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(119, 20);
			this.label2.Text = "Location";
			// 
			// buttonSerNumToggle
			// 
			this.buttonSerNumToggle.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.buttonSerNumToggle.Location = new System.Drawing.Point(130, 281);
			this.buttonSerNumToggle.Name = "buttonSerNumToggle";
			this.buttonSerNumToggle.Size = new System.Drawing.Size(107, 32);
			this.buttonSerNumToggle.TabIndex = 8;
			this.buttonSerNumToggle.Text = "F2  Ser Nb Off";
			this.buttonSerNumToggle.Click += new System.EventHandler(this.buttonSerNumToggle_Click);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(4, 197);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(149, 20);
			this.label3.Text = "Last Asset Saved to File";
			// 
			// labelLastAssetSaved
			// 
			this.labelLastAssetSaved.BackColor = System.Drawing.Color.Linen;
			this.labelLastAssetSaved.Location = new System.Drawing.Point(4, 213);
			this.labelLastAssetSaved.Name = "labelLastAssetSaved";
			this.labelLastAssetSaved.Size = new System.Drawing.Size(232, 19);
			this.labelLastAssetSaved.Text = "labelLastAssetSaved";
			// 
			// labelLastSerNb
			// 
			this.labelLastSerNb.BackColor = System.Drawing.Color.Linen;
			this.labelLastSerNb.Location = new System.Drawing.Point(4, 247);
			this.labelLastSerNb.Name = "labelLastSerNb";
			this.labelLastSerNb.Size = new System.Drawing.Size(232, 19);
			this.labelLastSerNb.Text = "labelLastSerNb";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(4, 231);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(149, 20);
			this.label5.Text = "Serial Nb";
			// 
			// FormStocktake
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.Bisque;
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.ControlBox = false;
			this.Controls.Add(this.labelLastSerNb);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.labelLastAssetSaved);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.buttonSerNumToggle);
			this.Controls.Add(this.textBoxLocation);
			this.Controls.Add(this.BtnEnquiry);
			this.Controls.Add(this.textBoxSerialNb);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.textBoxBarcode);
			this.Controls.Add(this.labelSerialNb);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormStocktake";
			this.Load += new System.EventHandler(this.FormStocktake_Load);
			this.Closed += new System.EventHandler(this.FormStocktake_Closed);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormStocktake_KeyDown);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// The GoodRead handler is attached in Load rather than here so that it pairs with the
		/// removal in Closed.
		/// </summary>
		public FormStocktake(BLLaserScanner TheScanner)
		{
			InitializeComponent();
			BarcodeScanner = TheScanner;
		}
		//=========================================================================
		// FormStocktake Events:

		private void FormStocktake_Load(object sender, EventArgs e)
		{
			// Removed again in Closed and, for the time the enquiry dialog is open, in
			// BtnEnquiry_Click.
			BarcodeScanner.GoodRead					+= new GoodReadEventHandler(BarcodeScanner_GoodRead);
			kbdStatusLabel1.AlphaModeOff();
			kbdStatusLabel1.Start();	
			// Continue in the working copy of the upload file:
			if(System.IO.File.Exists("\\Backup\\BLData\\AssetScan_Upload.txt"))
			{
				// Records are written under the temporary name during the session, and Closed
				// renames the file back.
				System.IO.File.Move("\\Backup\\BLData\\AssetScan_Upload.txt", "\\Backup\\BLData\\AssetScan_Upload_Temp.txt");
			}

			BLXMLIniFile Ini									= new BLXMLIniFile("\\Backup\\BLData", "AssetScanIni");
			// Read before EnableDisableSerialNb so the serial box visibility and button caption
			// match the stored setting.
			FPromptForSerialNb									= Ini.GetSetting("General", "PromptForSerialNb", true);
			EnableDisableSerialNb();

			TheUserFile = new UserFile("\\Backup\\BLData\\AssetScan_Upload_Temp.txt");
			// If the working file cannot be opened the form closes at once; TheUserFile is cleared
			// first, so the Closed handler does not delete the working file. The setting was read
			// above, so the Closed handler saves it unchanged.
			if(!TheUserFile.Open())
			{
				TheUserFile = null;
				Close();
				return;
			}

			// ClearAll empties every box and both last-saved labels; AskLocation then enables and
			// focuses only the location box.
			DoFormState(FormStates.ClearAll	, true);
			DoFormState(FormStates.AskLocation, true);
		}

		private void FormStocktake_Closed(object sender, EventArgs e)
		{
			// Delete runs before Close, so a session that saved no records leaves no working file
			// and the rename below finds nothing to move.
			if(TheUserFile != null && TheUserFile.RecordCount == 0)
			{
				TheUserFile.Delete();
			}

			if(TheUserFile != null)
			{
				TheUserFile.Close();
			}

			if(System.IO.File.Exists("\\Backup\\BLData\\AssetScan_Upload_Temp.txt"))
			{
				System.IO.File.Move("\\Backup\\BLData\\AssetScan_Upload_Temp.txt", "\\Backup\\BLData\\AssetScan_Upload.txt");
			}

			// The scanner outlives this form, so it is disabled and the handler detached to stop
			// reads reaching a closed form.
			BarcodeScanner.Disable();
			BarcodeScanner.GoodRead					-= new GoodReadEventHandler(BarcodeScanner_GoodRead);
			kbdStatusLabel1.Stop();

			BLXMLIniFile Ini									= new BLXMLIniFile("\\Backup\\BLData", "AssetScanIni");
			Ini.SaveSetting("General", "PromptForSerialNb", FPromptForSerialNb);
		}
		//-------------------------------------------------------------------------
		// Locals:
		private void EnableDisableSerialNb()
		{
			// Changes only visibility and the button caption; the step order is decided in the
			// Return and GoodRead handlers.
			labelSerialNb.Visible				= FPromptForSerialNb;
			textBoxSerialNb.Visible				= FPromptForSerialNb;
			if(FPromptForSerialNb)
				buttonSerNumToggle.Text	= "F2  Ser Nb Off";
			else
				buttonSerNumToggle.Text	= "F2  Ser Nb On";
		}

		private void ToggleSerialNb()
		{
			// The button is disabled only in AskSerialNb, so the prompt cannot be switched off
			// while the serial box is the active input; F2 reaches here through the click handler,
			// so the check covers the key too.
			if(!buttonSerNumToggle.Enabled)
				return;
			FPromptForSerialNb					= !(FPromptForSerialNb);
			EnableDisableSerialNb();
		}

		private void ClearTextBoxes()
		{
			textBoxLocation.Text				= "";
			textBoxBarcode.Text					= "";
			textBoxSerialNb.Text				= "";
			textBoxLocation.Enabled				= false;
			textBoxBarcode.Enabled				= false;
			textBoxSerialNb.Enabled				= false;
			labelLastAssetSaved.Text			= "";
			labelLastSerNb.Text					= "";
		}

		/// <summary>
		/// ClearTextBox false keeps the text of the box being returned to, as when Escape steps
		/// back. Moving to a step always clears the boxes after it, so a later field never survives
		/// a move to an earlier step.
		/// </summary>
		private void DoFormState(FormStates State,bool ClearTextBox)
		{
			FCurrentState							= State;
			// Re-enabled on every step; only AskSerialNb turns it off again.
			buttonSerNumToggle.Enabled				= true;
			switch(State)
			{
				case FormStates.ClearAll:
					ClearTextBoxes();
					break;

				case FormStates.AskLocation:
					if(ClearTextBox)
						textBoxLocation.Text		= "";
					textBoxBarcode.Text				= "";
					textBoxSerialNb.Text			= "";
					textBoxLocation.Enabled			= true;
					textBoxBarcode.Enabled			= false;
					textBoxSerialNb.Enabled			= false;
					textBoxLocation.SelectAll();
					textBoxLocation.Focus();
					BarcodeScanner.Enable();
					break;

				case FormStates.AskBarcode:
					if(ClearTextBox)
						textBoxBarcode.Text			= "";
					textBoxSerialNb.Text			= "";
					textBoxLocation.Enabled			= false;
					textBoxBarcode.Enabled			= true;
					textBoxSerialNb.Enabled			= false;
					textBoxBarcode.SelectAll();
					textBoxBarcode.Focus();
					BarcodeScanner.Enable();
					break;

				case FormStates.AskSerialNb:
					buttonSerNumToggle.Enabled		= false;
					if(ClearTextBox)
						textBoxSerialNb.Text		= "";
					textBoxLocation.Enabled			= false;
					textBoxBarcode.Enabled			= false;
					textBoxSerialNb.Enabled			= true;
					textBoxSerialNb.SelectAll();
					textBoxSerialNb.Focus();
					BarcodeScanner.Enable();
					break;

				default:
					break;
			}
		}

		private void WriteToFile()
		{
			// The labels and beep change only when CreateNewRecord returns true, but the callers
			// move on to AskBarcode either way, which clears the barcode and serial boxes.
			if( TheUserFile.CreateNewRecord(
						textBoxLocation.Text , 
						textBoxBarcode.Text , 
						textBoxSerialNb.Text ))
			{
				labelLastAssetSaved.Text	= textBoxBarcode.Text;
				labelLastSerNb.Text			= textBoxSerialNb.Text;
				beeper1.Beep(300,300);
			}
		}

		//-------------------------------------------------------------------------
		// Keyboard:

		private void textBoxBarcode_KeyDown(object sender, KeyEventArgs e)
		{
			// Get the name of the calling control:
			TextBox TheTextbox					= (TextBox)sender;
			// Escape works in two levels: a box with text is cleared and keeps focus, while an
			// empty box steps back one step. For example, barcode "A1" plus Escape empties the
			// box; a second Escape returns to the location box with its text kept and selected,
			// and Escape on an empty location closes the form.
			if(e.KeyCode == Keys.Escape)
			{
				switch(TheTextbox.Name)
				{
					case "textBoxLocation":
						if(textBoxLocation.Text.Length > 0)
							DoFormState(FormStates.AskLocation, true);
						else
							Close();
						break;

					case "textBoxBarcode":
					if(textBoxBarcode.Text.Length > 0)
						DoFormState(FormStates.AskBarcode, true);
					else
						DoFormState(FormStates.AskLocation, false);
					break;

					case "textBoxSerialNb":
						if(textBoxSerialNb.Text.Length > 0)
							DoFormState(FormStates.AskSerialNb, true);
						else
							DoFormState(FormStates.AskBarcode, false);
						break;

					default:
						break;
				}
			}
			else if(e.KeyCode == Keys.Return)
			{
				switch(TheTextbox.Name)
				{
					case "textBoxLocation":
						if(textBoxLocation.Text.Length > 0)
							DoFormState(FormStates.AskBarcode, true);
						break;

					case "textBoxBarcode":
						if(textBoxBarcode.Text.Length > 0)
						{
							if(FPromptForSerialNb)
								DoFormState(FormStates.AskSerialNb, true);
							else
							{
								WriteToFile();
								// Staying on AskBarcode keeps the location, so consecutive assets
								// are recorded against the same location.
								DoFormState(FormStates.AskBarcode, true);
							}
						}
						break;

					case "textBoxSerialNb":
						WriteToFile();
						DoFormState(FormStates.AskBarcode, true);
						break;

					default:
						break;
				}
			}
		}


		/// <summary>
		/// Shared by all three text boxes, so the scanner is live only while one of them has focus.
		/// </summary>
		private void textBoxBarcode_GotFocus(object sender, EventArgs e)
		{
			BarcodeScanner.Enable();
		}

		private void textBoxBarcode_LostFocus(object sender, EventArgs e)
		{
			BarcodeScanner.Disable();
		}

		private void BtnEnquiry_Click(object sender, System.EventArgs e)
		{
			if(TheUserFile.RecordCount == 0)
			{
				beeper1.Beep(700, 400);
				MessageBox.Show("No items have been scanned", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
			else
			{
				
				// The handler is detached while the modal dialog is open so that scans then do not
				// change this form's boxes; it is reattached afterwards.
				BarcodeScanner.GoodRead						-= new GoodReadEventHandler(BarcodeScanner_GoodRead);
				kbdStatusLabel1.Stop();	
				FormEnquiry TheEnquiryForm					= new FormEnquiry(TheUserFile);
				TheEnquiryForm.ShowDialog();
				TheEnquiryForm.Dispose();
				kbdStatusLabel1.AlphaModeOff();
				kbdStatusLabel1.Start();	
				BarcodeScanner.GoodRead						+= new GoodReadEventHandler(BarcodeScanner_GoodRead);
			}
			// Runs in both branches to put focus back on the current step's box after the message
			// box or dialog.
			DoFormState(FCurrentState, false);
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		

		private void textBoxBarcode_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Marks the Enter character as handled; the step change for Return is already done in
			// KeyDown.
			if (e.KeyChar == (char)Keys.Return) 
			{
				e.Handled = true;
			}
		}
		//-------------------------------------------------------------------------
		// User has scanned a barcode:
		public void BarcodeScanner_GoodRead(object sender, GoodReadEventArgs e)
		{
			// Disabled first; DoFormState enables it again for the next step. The target is the
			// focused box, so a read with none of the three focused changes nothing.
			BarcodeScanner.Disable();
			// Mirrors the Return path, except that a scanned location or barcode needs no length
			// check.
			if(textBoxLocation.Focused)
			{				
				textBoxLocation.Text	= e.TheScanner.BarcodeDataAsText;
				DoFormState(FormStates.AskBarcode, true);
			}
			else if(textBoxBarcode.Focused)
			{
				textBoxBarcode.Text		= e.TheScanner.BarcodeDataAsText;
				if(FPromptForSerialNb)
					DoFormState(FormStates.AskSerialNb, true);
				else
				{
					WriteToFile();
					DoFormState(FormStates.AskBarcode, true);
				}
			}
			else if(textBoxSerialNb.Focused)
			{
				textBoxSerialNb.Text	= e.TheScanner.BarcodeDataAsText;
				WriteToFile();
				DoFormState(FormStates.AskBarcode, true);
			}
		}

		private void buttonSerNumToggle_Click(object sender, System.EventArgs e)
		{
			ToggleSerialNb();
			DoFormState(FCurrentState, false);
		}

		private void FormStocktake_KeyDown(object sender, KeyEventArgs e)
		{
			// These keys reach the form because KeyPreview is true, even while a text box has
			// focus.
			if(e.KeyCode == Keys.F1)
			{
				BtnEnquiry_Click(sender, e);
			}
			if(e.KeyCode == Keys.F2)
			{
				buttonSerNumToggle_Click(sender, e);
			}
		}

	}
}
