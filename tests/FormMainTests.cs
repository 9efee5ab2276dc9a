/*
 * Opens each of the main form's two dialogs, checks that the stocktake one gets scanner reads,
 * closes both, and expects the X on the main form to end its UI thread.
 */
using System.Windows.Forms;
using Xunit;

public class FormMainTests
{
	[Fact]
	public void EachButtonOpensItsFormWithTheScannerAndTheXEndsTheProgram()
	{
		using(App App = new App())
		{
			App.ClickMain("buttonStocktake");
			Form Stocktake					= App.Form("FormStocktake");
			App.Scan("LOC1");
			App.Until(() => App.Find(Stocktake, "textBoxLocation").Text == "LOC1");
			App.Click(Stocktake, "buttonClose");
			App.Closed(Stocktake);

			App.ClickMain("buttonPOSScanner");
			Form POSScanner					= App.Form("FormPOSScanner");
			App.Enter(POSScanner, null, Keys.Escape);
			App.Closed(POSScanner);

			App.Click(App.Form("FormMain"), "buttonClose");
			Assert.True(App.Ended());
		}
	}
}
