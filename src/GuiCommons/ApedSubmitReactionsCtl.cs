using System.Windows.Forms;
using Stingray.Grid;

namespace BelneLia.APED.Controls.GuiCommons 
{
	/// <summary>
	/// Summary description for ApedSubmitReactionsCtl.
	/// </summary>
	internal class ApedSubmitReactionsCtl
	{

		/// <summary>
		/// Not a control: the class has no base type and no members, and construction does nothing.
		/// </summary>
		public ApedSubmitReactionsCtl()
		{
		}
	}
}
