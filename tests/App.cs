using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using AssetScanCE;

// The tests share \Backup\BLData and the console's input, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs FormMain as Program.Main does, on a UI thread of its own, with the scanner's reads fed
/// as lines of standard input; keys reach the focused box as the message loop hands them on.
/// </summary>
sealed class App : IDisposable
{
	public const string					Folder				= "/Backup/BLData";
	public const string					UploadFile			= Folder + "/AssetScan_Upload.txt";

	readonly BlockingCollection<string>	Lines				= new BlockingCollection<string>();
	readonly Thread						UIThread;
	Control								Pump;
	FormMain							Main;
	Exception							Fault;

	public App(bool KeepFiles = false)
	{
		if(!KeepFiles && Directory.Exists(Folder))
			Directory.Delete(Folder, true);
		Console.SetIn(new LineReader(Lines));
		ManualResetEvent Shown				= new ManualResetEvent(false);
		// An exception on the UI thread fails the test, where Mono would show a dialog.
		Application.ThreadException			+= OnThreadException;
		UIThread							= new Thread(delegate()
		{
			Pump							= new Control();
			Pump.CreateControl();
			Main							= new FormMain();
			Main.Shown						+= delegate { Shown.Set(); };
			Application.Run(Main);
		});
		UIThread.Start();
		Assert.True(Shown.WaitOne(10000), "FormMain was not shown");
	}

	public void Scan(string Barcode)
	{
		Lines.Add(Barcode);
	}

	public T On<T>(Func<T> Action)
	{
		return (T)Pump.Invoke(Action);
	}

	public void Until(Func<bool> Condition)
	{
		for(int Tries = 0; Tries < 200 && Fault == null && !On(Condition); Tries++)
			Thread.Sleep(25);
		Assert.Null(Fault);
		Assert.True(On(Condition), "timed out");
	}

	public Form Form(string Name)
	{
		Until(() => Application.OpenForms[Name] != null);
		return On(() => Application.OpenForms[Name]);
	}

	// FormMain disposes a form once its dialog has returned.
	public void Closed(Form Form)
	{
		Until(() => Form.IsDisposed);
	}

	public static Control Find(Form Form, string Name)
	{
		return Form.Controls.Find(Name, true)[0];
	}

	public string Text(Form Form, string Name)
	{
		return On(() => Find(Form, Name).Text);
	}

	// Posted, since a button that opens a dialog returns only when the dialog closes.
	public void Click(Form Form, string Button)
	{
		Pump.BeginInvoke(new Action(delegate { ((Button)Find(Form, Button)).PerformClick(); }));
	}

	public void ClickMain(string Button)
	{
		Click(Main, Button);
	}

	//-------------------------------------------------------------------------
	// Types the text, if any, into the focused box of the form, then presses the key. Posted, as a
	// key may open a dialog; what is asked of the UI thread next waits for it.
	public void Enter(Form Form, string Text, Keys Key)
	{
		Pump.BeginInvoke(new Action(delegate
		{
			Control Box						= Focused(Form);
			if(Text != null)
				Box.Text					= Text;
			MethodInfo WndProc				= typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
			foreach(int Msg in new int[] { 0x100, 0x101 })		// WM_KEYDOWN, WM_KEYUP
				WndProc.Invoke(Box, new object[] { Message.Create(Box.Handle, Msg, (IntPtr)(int)Key, IntPtr.Zero) });
		}));
	}

	public string FocusedName(Form Form)
	{
		return On(() => Focused(Form) == null ? null : Focused(Form).Name);
	}

	static Control Focused(Control Parent)
	{
		foreach(Control Child in Parent.Controls)
		{
			if(Child.Focused)
				return Child;
			Control Inner					= Focused(Child);
			if(Inner != null)
				return Inner;
		}
		return null;
	}

	public bool Ended()
	{
		return UIThread.Join(5000);
	}

	// Closes the open forms from the top down, so that each one's Closed handler runs, then ends
	// the UI thread if closing FormMain has not. After a fault the forms are disposed instead.
	public void Dispose()
	{
		for(int Tries = 0; UIThread.IsAlive && Tries < 20; Tries++)
		{
			Pump.BeginInvoke(new Action(delegate
			{
				if(Application.OpenForms.Count > 0 && Fault == null)
					Application.OpenForms[Application.OpenForms.Count - 1].Close();
				else if(Application.OpenForms.Count > 0)
					Application.OpenForms[Application.OpenForms.Count - 1].Dispose();
				else
					Application.ExitThread();
			}));
			UIThread.Join(250);
		}
		Lines.CompleteAdding();
		Application.ThreadException			-= OnThreadException;
	}

	void OnThreadException(object Sender, ThreadExceptionEventArgs e)
	{
		Fault								= e.Exception;
	}

	class LineReader : TextReader
	{
		readonly BlockingCollection<string>	Lines;

		public LineReader(BlockingCollection<string> Lines)
		{
			this.Lines						= Lines;
		}

		public override string ReadLine()
		{
			string Line;
			return Lines.TryTake(out Line, Timeout.Infinite) ? Line : null;
		}
	}
}
