using System;
using System.IO;
using System.Xml;

namespace RenroVik
{
	/// <summary>
	/// Settings kept in an XML file: one element a section under the root, one element a key in
	/// its section, the value as the key's text.
	/// </summary>
	public class BLXMLIniFile
	{
		string							FFileName;

		public BLXMLIniFile(string Folder, string Name)
		{
			FFileName							= Folder + "\\" + Name;
		}

		//=========================================================================
		// The default is returned when the file or the setting is missing.
		//-------------------------------------------------------------------------
		public bool GetSetting(string Section, string Key, bool Default)
		{
			string Value						= GetSetting(Section, Key, Default.ToString());
			bool Setting;
			return bool.TryParse(Value, out Setting) ? Setting : Default;
		}

		public int GetSetting(string Section, string Key, int Default)
		{
			string Value						= GetSetting(Section, Key, Default.ToString());
			int Setting;
			return int.TryParse(Value, out Setting) ? Setting : Default;
		}

		public string GetSetting(string Section, string Key, string Default)
		{
			if(!File.Exists(FFileName))
				return Default;
			XmlDocument Doc						= new XmlDocument();
			Doc.Load(FFileName);
			XmlNode Node						= Doc.DocumentElement.SelectSingleNode(Section + "/" + Key);
			return Node != null ? Node.InnerText : Default;
		}

		//-------------------------------------------------------------------------
		// The file is created when missing; the settings already in it are kept.
		public void SaveSetting(string Section, string Key, bool Value)
		{
			XmlDocument Doc						= new XmlDocument();
			if(File.Exists(FFileName))
				Doc.Load(FFileName);
			else
				Doc.AppendChild(Doc.CreateElement("Settings"));
			XmlNode SectionNode					= Doc.DocumentElement.SelectSingleNode(Section);
			if(SectionNode == null)
				SectionNode						= Doc.DocumentElement.AppendChild(Doc.CreateElement(Section));
			XmlNode KeyNode						= SectionNode.SelectSingleNode(Key);
			if(KeyNode == null)
				KeyNode							= SectionNode.AppendChild(Doc.CreateElement(Key));
			KeyNode.InnerText					= Value.ToString();
			Doc.Save(FFileName);
		}
	}
}
