/*
 * Checks that F1 in the stocktake form lists the records written so far and leaves the typed entry
 * in place.
 */
using System.Windows.Forms;
using Xunit;

public class FormEnquiryTests
{
	[Fact]
	public void F1ListsTheRecordsWrittenAndReturnsToTheCurrentBox()
	{
		using(App App = new App())
		{
			App.ClickMain("buttonStocktake");
			Form Stocktake					= App.Form("FormStocktake");
			// The empty read is A2's serial number, so its row ends in a blank column.
			foreach(string Read in new string[] { "LOC1", "A1", "S1", "A2", "", "A3", "S3" })
				App.Scan(Read);
			App.Until(() => App.Find(Stocktake, "labelLastSerNb").Text == "S3");

			// A4 is typed but not entered, so it is not listed and must still be in the box
			// afterwards.
			App.Enter(Stocktake, "A4", Keys.F1);
			Form Enquiry					= App.Form("FormEnquiry");
			Assert.Equal("LOC1 A1 S1|LOC1 A2 |LOC1 A3 S3|", App.On(delegate
			{
				string Rows					= "";
				foreach(ListViewItem Item in ((ListView)App.Find(Enquiry, "listViewRecords")).Items)
					Rows					+= Item.SubItems[0].Text + " " + Item.SubItems[1].Text + " " + Item.SubItems[2].Text + "|";
				return Rows;
			}));
			App.Enter(Enquiry, null, Keys.Escape);
			App.Until(() => Enquiry.IsDisposed);
			Assert.Equal("textBoxBarcode", App.FocusedName(Stocktake));
			Assert.Equal("A4", App.Text(Stocktake, "textBoxBarcode"));
		}
	}
}
