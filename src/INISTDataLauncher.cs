/*
 * Describes what a NIST data host supplies: one or two compound names and their count, pure and
 * mixture property lists through out parameters, four class and window name pairs, a button-click
 * callback and a resize hook.
 */
using System.Collections;

namespace BelneLia.APED.Controls
{
	public interface INISTDataLauncher
	{
		string GetCompoundName();
		string GetCompoundName2();
		int GetNumberOfCompound();
		void GetNISTPropList(out ArrayList NISTPropList);
		void GetNISTMixPropList(out ArrayList NISTMixPropList);
		void ButtonClicked(string windowTitle, ArrayList propNames, string tabName, ArrayList TDEReevalT, int iHelpCode);
		string GetClassName();
		string GetWindowName();
		string GetClassName2();
		string GetWindowName2();
		string GetClassName3();
		string GetWindowName3();
		string GetClassName4();
		string GetWindowName4();
		void ApedTEDResultFormResize(double x, double y);
	}
}
