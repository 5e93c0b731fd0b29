// Stands in for the process simulator (host) with its embedded NIST ThermoData Engine: a plain
// INISTDataLauncher that hands the TDE dialogs the compounds and property lists of its input, shows
// them in a host window and answers their requests (citation, re-evaluation, regression,
// consistency test, default property method) with the engine's results its input holds.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using BelneLia.APED.Controls;

namespace SimulatorStandIn
{
	/// <summary>
	/// Host of the NIST TDE views. It has no Win32 windows, so the class and window names it gives
	/// are empty and the dialog is placed in its own "[TDE Result]" window. Every request is written
	/// to the output.
	/// </summary>
	public class NISTDataHost : INISTDataLauncher
	{
		private SimulatorInput myInput;
		private TextWriter myOutput;
		private NISTDbankCompoundDialogBox myDialogBox;
		private Form myHostWindow;
		private bool mybClosing = false;

		public NISTDataHost(SimulatorInput input, TextWriter output)
		{
			myInput = input;
			myOutput = output;
		}

		/// <summary>Simulator menu entry: shows the TDE dialog for the compounds of an input file (non-modal).</summary>
		public static Form ShowNISTData(string inputFile)
		{
			return new NISTDataHost(SimulatorInput.Read(inputFile), Console.Out).Launch();
		}

		/// <summary>Creates the dialog, puts it in the host window, shows both and returns the host window.</summary>
		public Form Launch()
		{
			if (GetNumberOfCompound() == 2 && myInput.MixProperties.Count == 0)
				throw new InvalidOperationException("Mixture input needs at least one MIX data set.");
			myDialogBox = new NISTDbankCompoundDialogBox(this);
			NISTTabDialogForm dialog = (NISTTabDialogForm)((Control)myDialogBox.TabDialogControl).FindForm();
			myHostWindow = new Form();
			myHostWindow.Text = string.Join(" / ", (string[])myInput.Compounds.ToArray(typeof(string))) + " - [TDE Result]";
			myHostWindow.ClientSize = new System.Drawing.Size(800, 600);
			dialog.Dock = DockStyle.Fill;
			myHostWindow.Controls.Add(dialog);
			myHostWindow.Resize += delegate { dialog.ResizeAllControls(dialog.ClientSize.Width, dialog.ClientSize.Height); };
			myHostWindow.FormClosing += delegate
			{
				if (!mybClosing)
				{
					mybClosing = true;
					myDialogBox.OnCloseTDEDialog();
				}
			};
			myHostWindow.Show();
			if (GetNumberOfCompound() == 2)
				myDialogBox.LaunchNISTMixDialog();
			else
				myDialogBox.LaunchNISTDialog();
			dialog.ResizeAllControls(dialog.ClientSize.Width, dialog.ClientSize.Height);
			return myHostWindow;
		}

		#region INISTDataLauncher
		public string GetCompoundName() { return myInput.Compounds.Count > 0 ? (string)myInput.Compounds[0] : ""; }
		public string GetCompoundName2() { return myInput.Compounds.Count > 1 ? (string)myInput.Compounds[1] : ""; }
		public int GetNumberOfCompound() { return Math.Min(myInput.Compounds.Count, 2); }
		public void GetNISTPropList(out ArrayList NISTPropList) { NISTPropList = myInput.PureProperties; }
		public void GetNISTMixPropList(out ArrayList NISTMixPropList) { NISTMixPropList = myInput.MixProperties; }
		public string GetClassName() { return ""; }
		public string GetWindowName() { return ""; }
		public string GetClassName2() { return ""; }
		public string GetWindowName2() { return ""; }
		public string GetClassName3() { return ""; }
		public string GetWindowName3() { return ""; }
		public string GetClassName4() { return ""; }
		public string GetWindowName4() { return ""; }

		public void ApedTEDResultFormResize(double x, double y)
		{
			Write("ApedTEDResultFormResize " + x + " x " + y);
		}

		public void ButtonClicked(string windowTitle, ArrayList propNames, string tabName, ArrayList TDEReevalT, int iHelpCode)
		{
			Write("ButtonClicked code=" + iHelpCode + " title='" + windowTitle + "' tab='" + tabName + "' names=[" + Join(propNames) + "] list=[" + Join(TDEReevalT) + "]");
			if (iHelpCode == 4)
				AnswerCitation(windowTitle, propNames);
			else if (iHelpCode == 8)
				AnswerReevaluation(propNames);
			else if (iHelpCode > 120 && iHelpCode < 140)
				AnswerRegression(propNames);
			else if (iHelpCode == 153)
				myDialogBox.PushPropDRSDefaultPropertyBack(myInput.Method);
			else if (iHelpCode == 160)
				AnswerConsistencyTest(propNames);
			else if (iHelpCode == 5 && !mybClosing && myHostWindow != null)
			{
				mybClosing = true;
				myHostWindow.BeginInvoke((MethodInvoker)delegate { myHostWindow.Close(); });
			}
		}
		#endregion

		private void AnswerCitation(string citationIndex, ArrayList propNames)
		{
			string text = (string)myInput.Citations[citationIndex];
			if (text != null)
				myDialogBox.PushParaCitation(propNames != null && propNames.Count > 0 ? propNames[0].ToString() : "", citationIndex, text);
		}

		/// <summary>names = [property, model]: the points the input holds for the property.</summary>
		private void AnswerReevaluation(ArrayList propNames)
		{
			ArrayList[] points = propNames != null && propNames.Count > 0 ? (ArrayList[])myInput.Reevaluations[propNames[0].ToString()] : null;
			if (points != null)
				myDialogBox.PushParaReeval(points[0].Count, points[0], points[1]);
		}

		/// <summary>
		/// Runs on the dialog's worker thread: progress 1 and 2, 1000 per data set the input holds
		/// calculated values for, 2000 with the input's parameters, then 999.
		/// </summary>
		private void AnswerRegression(ArrayList propNames)
		{
			myDialogBox.PushParaFitting(1, "", 0, null, null, null, null);
			myDialogBox.PushParaFitting(2, "", 0, null, null, null, null);
			foreach (object name in propNames)
			{
				ArrayList[] calc = (ArrayList[])myInput.Fitted[name.ToString()];
				if (calc != null)
					myDialogBox.PushParaFitting(1000, name.ToString(), calc[0].Count, calc[0], calc[1], calc[2], calc[3]);
			}
			if (myInput.FitParameters.Count > 0)
				myDialogBox.PushParaFitting(2000, "", 0, myInput.FitRanges, myInput.FitParameters, null, null);
			myDialogBox.PushParaFitting(999, "", 0, null, null, null, null);
		}

		/// <summary>The consistency tests the input holds for the data sets.</summary>
		private void AnswerConsistencyTest(ArrayList propNames)
		{
			foreach (object name in propNames)
			{
				object[] test = (object[])myInput.Tests[name.ToString()];
				if (test != null)
					myDialogBox.PushPropConsistencyTestBack(name.ToString(), (double)test[0], (ArrayList)test[1], (ArrayList)test[2], (ArrayList)test[3], (ArrayList)test[4]);
			}
		}

		private void Write(string text)
		{
			lock (myOutput)
				myOutput.WriteLine(text);
		}

		private static string Join(ArrayList list)
		{
			if (list == null)
				return "";
			string[] items = new string[list.Count];
			for (int i = 0; i < list.Count; i++)
				items[i] = list[i] is double ? ((double)list[i]).ToString("G6", CultureInfo.InvariantCulture) : Convert.ToString(list[i], CultureInfo.InvariantCulture);
			return string.Join(", ", items);
		}
	}
}
