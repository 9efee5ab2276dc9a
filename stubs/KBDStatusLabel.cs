// Stand-in for the terminal's keyboard-status label (KBDStatusLabelLib.KBDStatusLabel): a plain
// Label that shows the keyboard mode, refreshed between Start and Stop.
using System;
using System.Windows.Forms;

namespace KBDStatusLabelLib
{
	public enum TerminalTypes
	{
		Dolphin60
	}

	public class KBDStatusLabel : Label
	{
		public TerminalTypes				TerminalType;
		bool								FAlphaMode			= true;
		Timer								FTimer				= new Timer();

		public KBDStatusLabel()
		{
			FTimer.Tick							+= delegate { Text = FAlphaMode ? " abc" : " 123"; };
		}

		public int TimerIntervalMS
		{
			get { return FTimer.Interval; }
			set { FTimer.Interval = value; }
		}

		public void AlphaModeOff()
		{
			FAlphaMode							= false;
		}

		public void Start()
		{
			FTimer.Start();
		}

		public void Stop()
		{
			FTimer.Stop();
		}
	}
}
