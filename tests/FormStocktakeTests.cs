/*
 * Drives the stocktake form through App, both by scanned lines and by keys typed into the focused
 * box. Checks the upload file in App.Folder and the serial-number setting kept in the ini file,
 * and the last test checks BLXMLIniFile alone. Records are expected as location, asset and serial
 * number joined by commas.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;
using RenroVik;

public class FormStocktakeTests
{
	static Form OpenStocktake(App App)
	{
		App.ClickMain("buttonStocktake");
		return App.Form("FormStocktake");
	}

	static void CloseStocktake(App App, Form Stocktake)
	{
		// Closed waits until FormMain has disposed the form, so the checks after this run once the
		// dialog has returned.
		App.Click(Stocktake, "buttonClose");
		App.Closed(Stocktake);
	}

	[Fact]
	public void ARecordIsWrittenFromLocationAssetAndSerialNumber()
	{
		using(App App = new App())
		{
			Form Stocktake					= OpenStocktake(App);
			App.Scan("LOC1");
			// The part after the tab is the symbology. Only ASSET1 must reach the record and the
			// label.
			App.Scan("ASSET1\tCode128");
			App.Scan("SER1");
			App.Until(() => App.Find(Stocktake, "labelLastSerNb").Text == "SER1");
			Assert.Equal("ASSET1", App.Text(Stocktake, "labelLastAssetSaved"));

			// A keyed asset with an empty serial number.
			App.Enter(Stocktake, "ASSET2", Keys.Return);
			App.Enter(Stocktake, "", Keys.Return);
			Assert.Equal("ASSET2", App.Text(Stocktake, "labelLastAssetSaved"));
			CloseStocktake(App, Stocktake);
			Assert.Equal(new string[] { "LOC1,ASSET1,SER1", "LOC1,ASSET2," }, File.ReadAllLines(App.UploadFile));
		}
	}

	[Fact]
	public void SerialNumberPromptingIsToggledByF2AndKeptInTheIniFile()
	{
		using(App App = new App())
		{
			Form Stocktake					= OpenStocktake(App);
			// F2 turns prompting off, so after ASSET1 focus goes back to the barcode box and no
			// serial number is asked for.
			App.Enter(Stocktake, null, Keys.F2);
			App.Enter(Stocktake, "LOC1", Keys.Return);
			App.Enter(Stocktake, "ASSET1", Keys.Return);
			Assert.Equal("textBoxBarcode", App.FocusedName(Stocktake));
			CloseStocktake(App, Stocktake);
		}
		Assert.Equal(new string[] { "LOC1,ASSET1," }, File.ReadAllLines(App.UploadFile));

		// Started again: prompting is still off. Turned on, F2 is refused while the serial
		// number is asked for.
		using(App App = new App(true))
		{
			// App(true) keeps the folder, so the ini file saved by the first run is read again.
			Form Stocktake					= OpenStocktake(App);
			Assert.Equal("F2  Ser Nb On", App.Text(Stocktake, "buttonSerNumToggle"));
			App.Enter(Stocktake, null, Keys.F2);
			App.Enter(Stocktake, "LOC1", Keys.Return);
			App.Enter(Stocktake, "ASSET2", Keys.Return);
			App.Enter(Stocktake, null, Keys.F2);
			App.Enter(Stocktake, "SER2", Keys.Return);
			CloseStocktake(App, Stocktake);
		}
		Assert.Equal("LOC1,ASSET2,SER2", File.ReadAllLines(App.UploadFile)[1]);
	}

	[Fact]
	public void AnUploadFileIsContinuedAndAnEmptyOneDeleted()
	{
		using(App App = new App())
		{
			Directory.CreateDirectory(App.Folder);
			// Written after App is built, because its constructor clears the folder.
			File.WriteAllLines(App.UploadFile, new string[] { "L,A1,S1", "L,A2," });

			// Its records are counted, so closing with nothing scanned keeps them.
			Form Stocktake					= OpenStocktake(App);
			// While the form is open, the upload file is expected to be gone from this path.
			Assert.False(File.Exists(App.UploadFile));
			CloseStocktake(App, Stocktake);
			Assert.Equal(2, File.ReadAllLines(App.UploadFile).Length);

			Stocktake						= OpenStocktake(App);
			App.Scan("L");
			App.Scan("A3");
			App.Scan("S3");
			App.Until(() => App.Find(Stocktake, "labelLastSerNb").Text == "S3");
			CloseStocktake(App, Stocktake);
			Assert.Equal(new string[] { "L,A1,S1", "L,A2,", "L,A3,S3" }, File.ReadAllLines(App.UploadFile));

			// With no file to continue and nothing scanned, closing must leave no AssetScan_Upload
			// file, the working file included.
			File.Delete(App.UploadFile);
			CloseStocktake(App, OpenStocktake(App));
			Assert.Empty(Directory.GetFiles(App.Folder, "AssetScan_Upload*"));
		}
	}

	[Fact]
	public void ReturnOnAnEmptyBoxIsIgnoredAndEscapeClearsStepsBackAndCloses()
	{
		using(App App = new App())
		{
			Form Stocktake					= OpenStocktake(App);
			App.Enter(Stocktake, "", Keys.Return);
			Assert.Equal("textBoxLocation", App.FocusedName(Stocktake));
			App.Enter(Stocktake, "LOC1", Keys.Return);
			App.Enter(Stocktake, "", Keys.Return);
			Assert.Equal("textBoxBarcode", App.FocusedName(Stocktake));

			// Escape clears a box that holds text. On an empty barcode box it steps back to the
			// location, whose text stays. The next Escape clears the location, and the one after
			// closes the form.
			App.Enter(Stocktake, "ASSET1", Keys.Escape);
			Assert.Equal("", App.Text(Stocktake, "textBoxBarcode"));
			App.Enter(Stocktake, null, Keys.Escape);
			Assert.Equal("textBoxLocation", App.FocusedName(Stocktake));
			Assert.Equal("LOC1", App.Text(Stocktake, "textBoxLocation"));
			App.Enter(Stocktake, null, Keys.Escape);
			Assert.Equal("", App.Text(Stocktake, "textBoxLocation"));
			App.Enter(Stocktake, null, Keys.Escape);
			App.Closed(Stocktake);
			Assert.False(File.Exists(App.UploadFile));
		}
	}

	[Fact]
	public void AWorkingFileThatCannotBeOpenedClosesTheFormAndIsLeftAlone()
	{
		using(App App = new App())
		{
			// A folder under the working file's name stops it being opened as a file.
			Directory.CreateDirectory(App.Folder + "/AssetScan_Upload_Temp.txt");
			App.ClickMain("buttonStocktake");
			App.Until(() => Application.OpenForms.Count == 1);
			Assert.True(Directory.Exists(App.Folder + "/AssetScan_Upload_Temp.txt"));
			Assert.True(new BLXMLIniFile("\\Backup\\BLData", "AssetScanIni").GetSetting("General", "PromptForSerialNb", true));
		}
	}

	[Fact]
	public void AMissingSettingGivesTheDefaultAndSavingKeepsTheOthers()
	{
		// The test uses a temp folder of its own and deletes the file first, so the first read
		// gets the default 7.
		string Folder						= Path.Combine(Path.GetTempPath(), "AssetScanIniTest");
		Directory.CreateDirectory(Folder);
		File.Delete(Path.Combine(Folder, "Ini"));
		BLXMLIniFile Ini					= new BLXMLIniFile(Folder, "Ini");
		Assert.Equal(7, Ini.GetSetting("General", "Count", 7));
		Ini.SaveSetting("General", "First", false);
		Ini.SaveSetting("Other", "Second", true);
		// Second was saved under Other, so reading it under General gives back the default.
		Assert.True(Ini.GetSetting("General", "Second", true));
		Assert.False(Ini.GetSetting("General", "First", true));
		Assert.True(Ini.GetSetting("Other", "Second", false));
	}
}
