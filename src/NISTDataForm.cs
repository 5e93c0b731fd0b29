/*
 * Declares the NIST data button-click delegate. Its arguments match
 * INISTDataLauncher.ButtonClicked, except that a sender replaces windowTitle.
 */
using System.Collections;

namespace BelneLia.APED.Controls
{
	public delegate void NISTDataButtonClickedEventHandler(object sender, ArrayList propNames, string tabName, ArrayList TDEReevalT,  int iHelpCode);

}
