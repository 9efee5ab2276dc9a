// Stand-in for the terminal's laser scanner library (RenroVik.BLLaserScanner). Each line on
// standard input is one read: the barcode data, optionally followed by a tab and the symbology.
// A line is taken only while the scanner is enabled, and GoodRead is raised on the UI thread.
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace RenroVik
{
	public delegate void GoodReadEventHandler(object sender, GoodReadEventArgs e);

	public class GoodReadEventArgs : EventArgs
	{
		public BLLaserScanner			TheScanner;

		public GoodReadEventArgs(BLLaserScanner Scanner)
		{
			TheScanner							= Scanner;
		}
	}

	public class BLLaserScanner
	{
		public event GoodReadEventHandler	GoodRead;
		public string						BarcodeDataAsText	= "";
		public string						BarcodeTypeAsText	= "";

		ManualResetEvent					FEnabled			= new ManualResetEvent(false);
		Control								FUIThread			= new Control();

		//=========================================================================
		// Created on the UI thread; the reads are delivered back to it.
		//-------------------------------------------------------------------------
		public BLLaserScanner()
		{
			FUIThread.CreateControl();
			TextReader Input					= Console.In;
			Thread Reader						= new Thread(delegate() { ReadLines(Input); });
			Reader.IsBackground					= true;
			Reader.Start();
		}

		public void Enable()
		{
			FEnabled.Set();
		}

		public void Disable()
		{
			FEnabled.Reset();
		}

		//-------------------------------------------------------------------------
		// Locals:
		private void ReadLines(TextReader Input)
		{
			string Line;
			while((Line = Input.ReadLine()) != null)
			{
				// The line waits until the scanner is enabled, and is taken on the UI thread
				// only if it still is there.
				do
				{
					FEnabled.WaitOne();
				}
				while(!(bool)FUIThread.Invoke(new Func<string, bool>(Deliver), Line));
			}
		}

		private bool Deliver(string Line)
		{
			if(!FEnabled.WaitOne(0))
				return false;
			string[] Parts						= Line.Split('\t');
			BarcodeDataAsText					= Parts[0];
			BarcodeTypeAsText					= Parts.Length > 1 ? Parts[1] : "";
			if(GoodRead != null)
				GoodRead(this, new GoodReadEventArgs(this));
			return true;
		}
	}
}
