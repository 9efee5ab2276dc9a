/*
 * Runs the POS form against a TcpListener on the loopback address, whose port reaches the form
 * through the ini file.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

public class FormPOSScannerTests
{
	// Points the POS form at a port on this machine through the program's ini file.
	static void SetHostPort(int Port)
	{
		Directory.CreateDirectory(App.Folder);
		File.WriteAllText(App.Folder + "/AssetScanIni", "<Settings><POSScanner><HostPort>" + Port + "</HostPort></POSScanner></Settings>");
	}

	[Fact]
	public void EachBarcodeIsSentToTheHostAndTheLastShownUntilClosed()
	{
		TcpListener Host					= new TcpListener(IPAddress.Loopback, 0);
		Host.Start();
		using(App App = new App())
		{
			// Set after App is built, because building it deletes the ini file's folder.
			SetHostPort(((IPEndPoint)Host.LocalEndpoint).Port);
			App.ClickMain("buttonPOSScanner");
			Form POSScanner					= App.Form("FormPOSScanner");
			using(TcpClient Connection = Host.AcceptTcpClient())
			{
				StreamReader Received		= new StreamReader(Connection.GetStream());
				// Return on the empty box sends nothing, so the host's first line is TYPED1.
				App.Enter(POSScanner, "", Keys.Return);
				App.Enter(POSScanner, "TYPED1", Keys.Return);
				App.Scan("SCAN2\tEAN13");
				Assert.Equal("TYPED1", Received.ReadLine());
				Assert.Equal("SCAN2", Received.ReadLine());
				App.Until(() => App.Find(POSScanner, "labelBarcode").Text == "SCAN2");
				Assert.Equal("", App.Text(POSScanner, "textBoxBarcode"));
				Connection.ReceiveTimeout	= 5000;
				App.Enter(POSScanner, null, Keys.Escape);
				App.Closed(POSScanner);
				// Closing the form closes the connection, so the host reads end of stream.
				Assert.Null(Received.ReadLine());
			}
		}
		Host.Stop();
	}

	[Fact]
	public void AFailedSendClearsTheEntryAndIsNotShown()
	{
		// A listener is started only to get a free port and then stopped, so the form's connection
		// to that port fails.
		TcpListener Closed					= new TcpListener(IPAddress.Loopback, 0);
		Closed.Start();
		int Port							= ((IPEndPoint)Closed.LocalEndpoint).Port;
		Closed.Stop();
		using(App App = new App())
		{
			SetHostPort(Port);
			App.ClickMain("buttonPOSScanner");
			Form POSScanner					= App.Form("FormPOSScanner");
			App.Enter(POSScanner, "TYPED1", Keys.Return);
			// Nothing was sent, yet the box is still cleared and the label is left empty.
			Assert.Equal("", App.Text(POSScanner, "textBoxBarcode"));
			Assert.Equal("", App.Text(POSScanner, "labelBarcode"));
		}
	}
}
