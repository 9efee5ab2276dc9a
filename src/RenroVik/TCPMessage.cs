using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace RenroVik
{
	/// <summary>
	/// Sends each message to the host as a line of text over TCP. The host is read from the
	/// program's ini file, section POSScanner, keys HostName and HostPort.
	/// </summary>
	public class TCPMessage
	{
		const string					DefaultHostName		= "localhost";
		const int						DefaultHostPort		= 6100;

		TcpClient						TheClient;

		string							FHostName;
		int								FHostPort;

		public TCPMessage()
		{
			BLXMLIniFile Ini					= new BLXMLIniFile("\\Backup\\BLData", "AssetScanIni");
			FHostName							= Ini.GetSetting("POSScanner", "HostName", DefaultHostName);
			FHostPort							= Ini.GetSetting("POSScanner", "HostPort", DefaultHostPort);
		}

		//=========================================================================
		// A connection that fails leaves no client, so that every send returns false.
		//-------------------------------------------------------------------------
		public void ConnectToHost()
		{
			try
			{
				TheClient						= new TcpClient(FHostName, FHostPort);
			}
			catch(SocketException)
			{
				TheClient						= null;
			}
		}

		public void DisconnectFromHost()
		{
			if(TheClient != null)
				TheClient.Close();
			TheClient							= null;
		}

		public bool SendMessage(string Message)
		{
			if(TheClient == null)
				return false;
			try
			{
				byte[] Data						= Encoding.ASCII.GetBytes(Message + "\r\n");
				TheClient.GetStream().Write(Data, 0, Data.Length);
				return true;
			}
			catch(IOException)
			{
				return false;
			}
			catch(InvalidOperationException)
			{
				return false;
			}
		}
	}
}
