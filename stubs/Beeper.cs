// Stand-in for the terminal's beeper (datalogic.device.Beeper): it sounds the console bell.
using System;

namespace datalogic.device
{
	public class Beeper
	{
		public int							Frequency;
		public int							Time;

		public void Beep(int Frequency, int Time)
		{
			Console.Error.Write('\a');
		}
	}
}
