using System;
using System.Collections.Generic;
using System.IO;


namespace AssetScanCE
{
	/// <summary>
	/// The working upload file: one record a line, location, asset and serial number separated by
	/// commas. Records are written through at once so that none is lost if the terminal goes down.
	/// </summary>
	public class UserFile
	{
		string							FFileName;
		StreamWriter					FWriter;
		int								FRecordCount;

		public UserFile(string FileName)
		{
			FFileName							= FileName;
		}

		public int RecordCount
		{
			get { return FRecordCount; }
		}

		//=========================================================================
		// Opens the file for appending, creating it and its folder when missing; the records of a
		// continued file are counted.
		//-------------------------------------------------------------------------
		public bool Open()
		{
			try
			{
				Directory.CreateDirectory(Path.GetDirectoryName(FFileName));
				FileStream Stream				= new FileStream(FFileName, FileMode.Append, FileAccess.Write, FileShare.Read, 4096, FileOptions.WriteThrough);
				FWriter							= new StreamWriter(Stream);
				FWriter.AutoFlush				= true;
				FRecordCount					= GetRecords().Count;
				return true;
			}
			catch(IOException)
			{
				return false;
			}
			catch(UnauthorizedAccessException)
			{
				return false;
			}
		}

		public bool CreateNewRecord(string Location, string Asset, string SerialNb)
		{
			try
			{
				FWriter.WriteLine(Location + "," + Asset + "," + SerialNb);
				FRecordCount++;
				return true;
			}
			catch(IOException)
			{
				return false;
			}
		}

		//-------------------------------------------------------------------------
		// Every record in the file, each split into location, asset and serial number.
		public List<string[]> GetRecords()
		{
			List<string[]> Records				= new List<string[]>();
			using(StreamReader Reader = new StreamReader(new FileStream(FFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
			{
				string Line;
				while((Line = Reader.ReadLine()) != null)
				{
					if(Line.Length > 0)
						Records.Add(Line.Split(','));
				}
			}
			return Records;
		}

		public void Delete()
		{
			Close();
			File.Delete(FFileName);
		}

		public void Close()
		{
			if(FWriter != null)
			{
				FWriter.Close();
				FWriter							= null;
			}
		}
	}
}
