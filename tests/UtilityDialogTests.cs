/*
 * Drives the string selection form without a person: a repeated available string must appear once,
 * a selected one must leave the available list, and the move-all button must select both.
 */
using System.Windows.Forms;
using BelneLia.APED.Controls;
using Xunit;

namespace BelneLia.APED.Controls.Tests
{
	public class UtilityDialogTests
	{
		[Fact]
		public void StringSelectionMovesAllAndKeepsNoDuplicates()
		{
			using (ApedStringSelectionForm form = new ApedStringSelectionForm())
			{
				form.AddAvailableString("NAME");
				form.AddAvailableString("ALIAS");
				form.AddAvailableString("ALIAS");
				form.AddSelectedString("NAME");
				Assert.Equal(new object[] { "NAME" }, form.SelectedStrings.ToArray());
				Assert.Equal(new object[] { "ALIAS" }, form.UnSelectedStrings.ToArray());
				// PerformClick acts only on a shown, enabled button.
				form.Show();
				Button all = (Button)form.Controls.Find("buttonMoveAllToSelected", true)[0];
				all.PerformClick();
				Assert.Equal(2, form.SelectedStrings.Count);
				Assert.Empty(form.UnSelectedStrings);
			}
		}
	}
}
