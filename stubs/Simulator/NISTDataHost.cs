// Stands in for the process simulator (host) with its embedded NIST ThermoData Engine: a plain
// INISTDataLauncher that hands the TDE dialogs the compounds and property lists of its input, shows
// them in a host window and answers their requests (citation, re-evaluation, regression,
// consistency test, default property method) from that data.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using BelneLia.APED.Controls;

namespace SimulatorStandIn
{
	/// <summary>
	/// Host of the NIST TDE views. It has no Win32 windows, so the class and window names it gives
	/// are empty and the dialog is placed in its own "[TDE Result]" window. Every request is written
	/// to the output. Re-evaluation interpolates the property's data linearly in T; regression and
	/// the consistency test fit the data sets by least squares with
	/// y = x1*y1 + x2*y2 + x1*x2*(Gij*x2 + Gji*x1), G = A + B/T + C*lnT + D*T + E*T^2.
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
				AnswerReevaluation(propNames, TDEReevalT);
			else if (iHelpCode > 120 && iHelpCode < 140)
				AnswerRegression(iHelpCode, propNames, TDEReevalT);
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
			Write("  citation " + citationIndex + ": " + (text == null ? "(none)" : text));
			if (text != null)
				myDialogBox.PushParaCitation(propNames != null && propNames.Count > 0 ? propNames[0].ToString() : "", citationIndex, text);
		}

		/// <summary>names = [property, model]; list = [T low, T high, points, increment].</summary>
		private void AnswerReevaluation(ArrayList propNames, ArrayList reevalT)
		{
			IApedNISTPropValue prop = null;
			foreach (IApedNISTPropValue p in myInput.PureProperties)
				if (propNames != null && propNames.Count > 0 && p.PropName == propNames[0].ToString())
					prop = p;
			if (prop == null || reevalT == null || reevalT.Count < 4)
				return;
			// The evaluated curve is used when there is one, else the predicted or the experimental points.
			List<double[]> points = Points(prop.CalcValues1, prop.CalcValues, null);
			if (points.Count == 0)
				points = Points(prop.EvalValues1, prop.EvalValues, null);
			if (points.Count == 0)
				points = Points(prop.ExpValues1, prop.ExpValues, prop.ExpStatus);
			double low = Convert.ToDouble(reevalT[0]), high = Convert.ToDouble(reevalT[1]), step = Convert.ToDouble(reevalT[3]);
			int count = Convert.ToInt32(reevalT[2]);
			if (points.Count == 0 || count <= 0)
				return;
			if (step <= 0)
				step = count > 1 ? (high - low) / (count - 1) : 0;
			ArrayList x = new ArrayList(), y = new ArrayList();
			for (int i = 0; i < count; i++)
			{
				double t = low + i * step;
				x.Add(t);
				y.Add(Interpolate(points, t));
			}
			Write("  re-evaluated " + prop.PropName + " at " + count + " points: " + Join(y));
			myDialogBox.PushParaReeval(count, x, y);
		}

		private static List<double[]> Points(ArrayList t, ArrayList values, ArrayList status)
		{
			List<double[]> points = new List<double[]>();
			for (int i = 0; t != null && i < t.Count && i < values.Count; i++)
				if (t[i] is double && (status == null || status[i] == null || (int)status[i] == 0))
					points.Add(new double[] { (double)t[i], Convert.ToDouble(values[i]) });
			points.Sort(delegate(double[] a, double[] b) { return a[0].CompareTo(b[0]); });
			return points;
		}

		/// <summary>Linear in T between the points, extended from the end segments outside them.</summary>
		private static double Interpolate(List<double[]> p, double t)
		{
			if (p.Count == 1)
				return p[0][1];
			int i = 1;
			while (i < p.Count - 1 && t > p[i][0])
				i++;
			double dt = p[i][0] - p[i - 1][0];
			return dt == 0 ? p[i][1] : p[i - 1][1] + (p[i][1] - p[i - 1][1]) * (t - p[i - 1][0]) / dt;
		}

		/// <summary>Runs on the dialog's worker thread: progress 1 and 2, 1000 per data set, 2000, then 999.</summary>
		private void AnswerRegression(int code, ArrayList propNames, ArrayList parameters)
		{
			myDialogBox.PushParaFitting(1, "", 0, null, null, null, null);
			myDialogBox.PushParaFitting(2, "", 0, null, null, null, null);
			List<IApedNISTMixPropValue> sets = DataSets(propNames);
			bool[] fit = new bool[5], sym = new bool[5];
			foreach (object o in parameters == null ? new ArrayList() : parameters)
			{
				int term = "ABCDE".IndexOf(o.ToString().ToUpperInvariant()[0]);
				if (term >= 0 && o.ToString().EndsWith("sym"))
					sym[term] = true;
				else if (term >= 0)
					fit[term] = true;
			}
			double[] gij, gji;
			Dictionary<IApedNISTMixPropValue, double[]> calc = Fit(sets, fit, sym, out gij, out gji);
			double[] range = { double.MaxValue, double.MinValue, double.MaxValue, double.MinValue, double.MaxValue, double.MinValue };
			foreach (IApedNISTMixPropValue set in sets)
			{
				bool vle = set.PropNameIdx == "Binary VLE";
				ArrayList cal = new ArrayList(), x1 = new ArrayList(), temp = new ArrayList(), pres = new ArrayList();
				for (int i = 0; i < set.ExpNumMix; i++)
				{
					cal.Add(calc[set][i]);
					x1.Add(set.ExpX1[i]);
					temp.Add(set.ExpTemp[i]);
					// The gas composition of VLE data is not calculated.
					pres.Add(vle ? -1.0 : set.ExpPres[i]);
					Widen(range, 0, vle ? (double)set.ExpValues[i] : (double)set.ExpPres[i]);
					Widen(range, 2, (double)set.ExpX1[i]);
					Widen(range, 4, (double)set.ExpTemp[i]);
				}
				myDialogBox.PushParaFitting(1000, set.DesProp, set.ExpNumMix, cal, x1, temp, pres);
			}
			ArrayList ranges = new ArrayList(), values = new ArrayList();
			foreach (double r in range)
				ranges.Add(r == double.MaxValue || r == double.MinValue ? 0.0 : r);
			values.AddRange(gij);
			values.AddRange(gji);
			Write("  regression " + code + " of [" + Join(propNames) + "]: Aij..Eij, Aji..Eji = " + Join(values));
			myDialogBox.PushParaFitting(2000, "", 0, ranges, values, null, null);
			myDialogBox.PushParaFitting(999, "", 0, null, null, null, null);
		}

		private static void Widen(double[] range, int i, double v)
		{
			if (v < 0)
				return;
			range[i] = Math.Min(range[i], v);
			range[i + 1] = Math.Max(range[i + 1], v);
		}

		/// <summary>
		/// Point test of each data set (mean relative deviation d in % from its fit with constant Gij
		/// and Gji; passed when d &lt; 1); the quality is the share of points within 1 %. The
		/// Herington, Van Ness and infinite-dilution tests need activity coefficients the input does
		/// not hold, so they are reported as not available.
		/// </summary>
		private void AnswerConsistencyTest(ArrayList propNames)
		{
			foreach (IApedNISTMixPropValue set in DataSets(propNames))
			{
				double d = 0, quality = 0;
				int n = 0;
				if (set.ExpNumMix >= 5)
				{
					double[] gij, gji;
					double[] calc = Fit(new List<IApedNISTMixPropValue> { set }, new bool[] { true, false, false, false, false }, new bool[5], out gij, out gji)[set];
					for (int i = 0; i < set.ExpNumMix; i++)
					{
						double y = (double)set.ExpValues[i];
						if (calc[i] < 0 || y == 0)
							continue;
						double dev = Math.Abs(calc[i] - y) / Math.Abs(y) * 100;
						d += dev;
						quality += dev < 1 ? 1 : 0;
						n++;
					}
				}
				double status = n == 0 ? -1.0 : d / n < 1 ? 1.0 : 2.0;
				d = n == 0 ? 0 : d / n;
				quality = n == 0 ? 0 : quality / n;
				Write("  consistency of " + set.DesProp + ": point test " + (status == 1 ? "passed" : status == 2 ? "failed" : "not available") + ", d = " + d + " %, quality = " + quality);
				myDialogBox.PushPropConsistencyTestBack(set.DesProp, quality, NotAvailable(6), NotAvailable(8), new ArrayList(new double[] { status, d }), NotAvailable(7));
			}
		}

		private static ArrayList NotAvailable(int count)
		{
			ArrayList list = new ArrayList();
			list.Add(-1.0);
			for (int i = 1; i < count; i++)
				list.Add(0.0);
			return list;
		}

		private List<IApedNISTMixPropValue> DataSets(ArrayList names)
		{
			List<IApedNISTMixPropValue> sets = new List<IApedNISTMixPropValue>();
			foreach (IApedNISTMixPropValue m in myInput.MixProperties)
				if (names != null && names.Contains(m.DesProp))
					sets.Add(m);
			return sets;
		}

		/// <summary>
		/// Least-squares fit of all points (x1 and value measured; T taken as 298.15 K when not
		/// measured) with own end values y1, y2 per data set. Returns the calculated value per point
		/// (-1 where not calculated) and the terms A..E of Gij and Gji (equal when symmetric, 0 when not
		/// fitted).
		/// </summary>
		private static Dictionary<IApedNISTMixPropValue, double[]> Fit(List<IApedNISTMixPropValue> sets, bool[] fit, bool[] sym, out double[] gij, out double[] gji)
		{
			// Columns: y2 and y1 of each set, then per fitted term either one shared column or ij and ji.
			List<int[]> terms = new List<int[]>();
			for (int t = 0; t < 5; t++)
				if (fit[t])
					terms.Add(new int[] { t, sym[t] ? 0 : 1 });
			int columns = 2 * sets.Count;
			foreach (int[] term in terms)
				columns += 1 + term[1];
			List<double[]> rows = new List<double[]>();
			List<double> ys = new List<double>();
			for (int s = 0; s < sets.Count; s++)
				for (int i = 0; i < sets[s].ExpNumMix; i++)
				{
					double[] row = Row(sets, s, i, terms, columns);
					if (row != null)
					{
						rows.Add(row);
						ys.Add((double)sets[s].ExpValues[i]);
					}
				}
			double[] c = Solve(rows, ys, columns);
			gij = new double[5];
			gji = new double[5];
			int k = 2 * sets.Count;
			foreach (int[] term in terms)
			{
				gij[term[0]] = c[k++];
				gji[term[0]] = term[1] == 0 ? gij[term[0]] : c[k++];
			}
			Dictionary<IApedNISTMixPropValue, double[]> calc = new Dictionary<IApedNISTMixPropValue, double[]>();
			for (int s = 0; s < sets.Count; s++)
			{
				double[] values = new double[sets[s].ExpNumMix];
				for (int i = 0; i < values.Length; i++)
				{
					double[] row = Row(sets, s, i, terms, columns);
					values[i] = -1;
					if (row != null)
					{
						values[i] = 0;
						for (int j = 0; j < columns; j++)
							values[i] += row[j] * c[j];
					}
				}
				calc[sets[s]] = values;
			}
			return calc;
		}

		private static double[] Row(List<IApedNISTMixPropValue> sets, int s, int i, List<int[]> terms, int columns)
		{
			IApedNISTMixPropValue set = sets[s];
			double x1 = (double)set.ExpX1[i], t = (double)set.ExpTemp[i], y = (double)set.ExpValues[i];
			if (x1 < 0 || x1 > 1 || (y < 0 && set.PropNameIdx != "Excess enthalpy"))
				return null;
			if (t <= 0)
				t = 298.15;
			double x2 = 1 - x1;
			double[] f = { 1, 1 / t, Math.Log(t), t, t * t };
			double[] row = new double[columns];
			row[2 * s] = x2;
			row[2 * s + 1] = x1;
			int k = 2 * sets.Count;
			foreach (int[] term in terms)
			{
				if (term[1] == 0)
					row[k++] = x1 * x2 * f[term[0]];
				else
				{
					row[k++] = x1 * x2 * x2 * f[term[0]];
					row[k++] = x1 * x2 * x1 * f[term[0]];
				}
			}
			return row;
		}

		/// <summary>Normal equations on scaled columns, Gaussian elimination; an undetermined unknown is 0.</summary>
		private static double[] Solve(List<double[]> rows, List<double> ys, int n)
		{
			double[] scale = new double[n];
			foreach (double[] r in rows)
				for (int j = 0; j < n; j++)
					scale[j] = Math.Max(scale[j], Math.Abs(r[j]));
			double[,] a = new double[n, n + 1];
			for (int k = 0; k < rows.Count; k++)
				for (int i = 0; i < n; i++)
				{
					double ri = scale[i] == 0 ? 0 : rows[k][i] / scale[i];
					for (int j = 0; j < n; j++)
						a[i, j] += ri * (scale[j] == 0 ? 0 : rows[k][j] / scale[j]);
					a[i, n] += ri * ys[k];
				}
			double[] c = new double[n];
			bool[] free = new bool[n];
			for (int col = 0; col < n; col++)
			{
				int pivot = col;
				for (int i = col + 1; i < n; i++)
					if (Math.Abs(a[i, col]) > Math.Abs(a[pivot, col]))
						pivot = i;
				for (int j = 0; j <= n; j++)
				{
					double tmp = a[col, j]; a[col, j] = a[pivot, j]; a[pivot, j] = tmp;
				}
				if (Math.Abs(a[col, col]) < 1e-10 * Math.Max(1, rows.Count))
				{
					free[col] = true;
					continue;
				}
				for (int i = 0; i < n; i++)
					if (i != col && a[i, col] != 0)
					{
						double m = a[i, col] / a[col, col];
						for (int j = col; j <= n; j++)
							a[i, j] -= m * a[col, j];
					}
			}
			for (int i = 0; i < n; i++)
				c[i] = free[i] || scale[i] == 0 ? 0 : a[i, n] / a[i, i] / scale[i];
			return c;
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
