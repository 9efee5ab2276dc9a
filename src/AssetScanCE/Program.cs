/*
 * Entry point: runs FormMain as the application's main form until it closes.
 */
using System;
using System.Windows.Forms;

namespace AssetScanCE
{
	static class Program
	{
		[MTAThread]
		static void Main()
		{
			Application.Run(new FormMain());
		}
	}
}
