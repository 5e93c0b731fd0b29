// Stands in for the process simulator (host) that opens the NIST TDE and electrolyte dialogs: the
// input of the stand-in host, i.e. the compounds, TDE property data, the answers of the TDE engine
// and the electrolyte settings that the real host would hold.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using BelneLia.APED.Controls;

namespace SimulatorStandIn
{
	/// <summary>
	/// Input of the simulator stand-in, read from a text file with one record per line, fields
	/// separated by '|', '#' starting a comment line:
	///   COMPOUND|name                      one (pure data) or two (mixture data)
	///   CITATION|index|text                citation text that the host returns on request
	///   METHOD|property method             default property method of the regression form
	///   FAMILY|family|sub family           compound family shown with the pure parameters
	///   PURE|DesProp|PropName|ModelName|DesPara|units[|uncertainty]
	///   PARAM|value|unit                   one parameter element of the last PURE
	///   EXP|T|P|value|uncertainty|status|citation index   experimental point of the last PURE
	///                                      (EVAL: predicted, CALC: evaluated; T and P may be empty)
	///   MIX|DesProp|DesPropShort|PropNameIdx|PhaseVarIdx|author|unit|year|citation index
	///   POINT|x1|T|P|value|uncertainty|status   point of the last MIX; -1 or empty = not measured;
	///                                      for "Binary VLE" P is the gas mole fraction and value the
	///                                      total pressure (Pa)
	///   REEVAL|T|value                     re-evaluated point of the last PURE (answer to Reevaluate)
	///   FITPOINT|value|x1|T|P              calculated point of the last MIX (answer to a regression)
	///   FIT|Pmin|Pmax|xmin|xmax|Tmin|Tmax|Aij|Bij|Cij|Dij|Eij|Aji|Bji|Cji|Dji|Eji   regressed parameters
	///   TEST|quality|Herington|Van Ness|point|infinite dilution   consistency test of the last MIX,
	///                                      each test a list of numbers separated by spaces
	///   RXNDATABANK|database.databank, COMPONENT|alias, IDTYPE|identifier type (electrolyte wizard)
	/// Status 0 = accepted, any other number = rejected.
	/// </summary>
	public class SimulatorInput
	{
		public ArrayList Compounds = new ArrayList();
		public Hashtable Citations = new Hashtable();
		public string Method = "";
		/// <summary>ApedNISTPropValue per PURE record.</summary>
		public ArrayList PureProperties = new ArrayList();
		/// <summary>ApedNISTMixPropValue per MIX record.</summary>
		public ArrayList MixProperties = new ArrayList();
		public ArrayList RxnDatabanks = new ArrayList();
		public ArrayList Components = new ArrayList();
		public string IdentifierType = "Mixed";
		/// <summary>Per PropName: T and values re-evaluated.</summary>
		public Hashtable Reevaluations = new Hashtable();
		/// <summary>Per DesProp: calculated values, x1, T and P.</summary>
		public Hashtable Fitted = new Hashtable();
		public ArrayList FitRanges = new ArrayList();
		public ArrayList FitParameters = new ArrayList();
		/// <summary>Per DesProp: the quality and the four test result lists.</summary>
		public Hashtable Tests = new Hashtable();

		/// <summary>Reads an input file; a record it cannot read throws FormatException naming the line.</summary>
		public static SimulatorInput Read(string path)
		{
			SimulatorInput input = new SimulatorInput();
			string family = "", subFamily = "";
			ApedNISTPropValue pure = null;
			ApedNISTMixPropValue mix = null;
			string[] lines = File.ReadAllLines(path);
			for (int n = 0; n < lines.Length; n++)
			{
				string line = lines[n].Trim();
				if (line == "" || line.StartsWith("#"))
					continue;
				string[] f = line.Split('|');
				for (int i = 0; i < f.Length; i++)
					f[i] = f[i].Trim();
				try
				{
					switch (f[0].ToUpperInvariant())
					{
						case "COMPOUND": input.Compounds.Add(f[1]); break;
						case "CITATION": input.Citations[f[1]] = f[2]; break;
						case "METHOD": input.Method = f[1]; break;
						case "FAMILY": family = f[1]; subFamily = f.Length > 2 ? f[2] : ""; break;
						case "PURE":
							pure = new ApedNISTPropValue(f[2], f[3], f[1], f[4], 1, "Temperature", "Pressure", f[5], 0,
								new ArrayList(), f.Length > 6 ? Number(f[6]) : 0, 0, new ArrayList(), new ArrayList(), new ArrayList(), new ArrayList(), new ArrayList(), new ArrayList(),
								0, new ArrayList(), new ArrayList(), new ArrayList(), new ArrayList(), new ArrayList(), new ArrayList(),
								0, new ArrayList(), new ArrayList(), new ArrayList(), new ArrayList(), "", "");
							input.PureProperties.Add(pure);
							break;
						case "PARAM":
							pure.PropValues.Add(Number(f[1]));
							pure.ElemUnit.Add(f.Length > 2 ? f[2] : "");
							break;
						case "EXP":
							AddPoint(pure.ExpValues1, pure.ExpValues2, pure.ExpValues, f);
							pure.ExpUncertainty.Add(f.Length > 4 && f[4] != "" ? Number(f[4]) : 0.0);
							pure.ExpStatus.Add(f.Length > 5 && f[5] != "" ? int.Parse(f[5], CultureInfo.InvariantCulture) : 0);
							pure.ExpCitation.Add(f.Length > 6 ? f[6] : "");
							break;
						case "EVAL":
							AddPoint(pure.EvalValues1, pure.EvalValues2, pure.EvalValues, f);
							pure.EvalUncertainty.Add(f.Length > 4 && f[4] != "" ? (object)Number(f[4]) : null);
							pure.EvalStatus.Add(f.Length > 5 && f[5] != "" ? (object)int.Parse(f[5], CultureInfo.InvariantCulture) : null);
							pure.EvalCitation.Add(f.Length > 6 ? f[6] : "");
							break;
						case "CALC":
							AddPoint(pure.CalcValues1, pure.CalcValues2, pure.CalcValues, f);
							break;
						case "MIX":
							mix = new ApedNISTMixPropValue(f[1], f[3], f[4], f[5], 0, new ArrayList(), new ArrayList(), new ArrayList(), new ArrayList(),
								new ArrayList(), new ArrayList(), new ArrayList(), new ArrayList(), new ArrayList(), 0,
								f.Length > 8 ? f[8] : "", f[6], f[7], "", "", f[2], false);
							input.MixProperties.Add(mix);
							break;
						case "POINT":
							mix.ExpX1.Add(Missing(f[1]));
							mix.ExpTemp.Add(Missing(f[2]));
							mix.ExpPres.Add(Missing(f[3]));
							mix.ExpValues.Add(Number(f[4]));
							mix.ExpUncertainty.Add(f.Length > 5 && f[5] != "" ? Number(f[5]) : 0.0);
							mix.ExpStatus.Add(f.Length > 6 && f[6] != "" ? int.Parse(f[6], CultureInfo.InvariantCulture) : 0);
							mix.ExpUncX1.Add(0.0);
							mix.ExpUncT.Add(0.0);
							mix.ExpUncP.Add(0.0);
							break;
						case "REEVAL":
							ArrayList[] reeval = Lists(input.Reevaluations, pure.PropName, 2);
							reeval[0].Add(Number(f[1]));
							reeval[1].Add(Number(f[2]));
							break;
						case "FITPOINT":
							ArrayList[] fitted = Lists(input.Fitted, mix.DesProp, 4);
							for (int i = 0; i < 4; i++)
								fitted[i].Add(Missing(f[i + 1]));
							break;
						case "FIT":
							for (int i = 1; i <= 16; i++)
								(i <= 6 ? input.FitRanges : input.FitParameters).Add(Number(f[i]));
							break;
						case "TEST":
							input.Tests[mix.DesProp] = new object[] { Number(f[1]), NumberList(f[2]), NumberList(f[3]), NumberList(f[4]), NumberList(f[5]) };
							break;
						case "RXNDATABANK": input.RxnDatabanks.Add(f[1]); break;
						case "COMPONENT": input.Components.Add(f[1]); break;
						case "IDTYPE": input.IdentifierType = f[1]; break;
						default: throw new FormatException("unknown record " + f[0]);
					}
				}
				catch (Exception ex)
				{
					if (!(ex is FormatException || ex is IndexOutOfRangeException || ex is NullReferenceException || ex is OverflowException))
						throw;
					throw new FormatException(path + " line " + (n + 1) + ": " + (ex is FormatException ? ex.Message.TrimEnd('.') : "incomplete or misplaced record") + ".");
				}
			}
			foreach (ApedNISTPropValue p in input.PureProperties)
			{
				p.PropNum = p.PropValues.Count;
				p.ExpNum = p.ExpValues.Count;
				p.EvalNum = p.EvalValues.Count;
				p.CalcNum = p.CalcValues.Count;
				p.DipFamily = family;
				p.DipSubgrp = subFamily;
				// 1 = no variable, 2 = temperature, 3 = temperature and pressure.
				bool t = HasValue(p.ExpValues1) || HasValue(p.EvalValues1) || HasValue(p.CalcValues1);
				bool pr = HasValue(p.ExpValues2) || HasValue(p.EvalValues2) || HasValue(p.CalcValues2);
				p.PropVariables = pr ? 3 : t ? 2 : 1;
			}
			foreach (ApedNISTMixPropValue m in input.MixProperties)
			{
				m.TheCitation = input.Citations.ContainsKey(m.TheCitation) ? (string)input.Citations[m.TheCitation] : "";
				m.ExpNumMix = m.ExpValues.Count;
				m.nVar = m.ExpNumMix == 0 ? 0 : ((double)m.ExpX1[0] >= 0 ? 1 : 0) + ((double)m.ExpTemp[0] >= 0 ? 1 : 0) + ((double)m.ExpPres[0] >= 0 ? 1 : 0);
				m.DataTRange = Range(m.ExpTemp);
				m.DataPRange = Range(m.PropNameIdx == "Binary VLE" ? m.ExpValues : m.ExpPres);
			}
			return input;
		}

		internal static double Number(string text)
		{
			return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
		}

		private static ArrayList NumberList(string text)
		{
			ArrayList list = new ArrayList();
			foreach (string item in text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
				list.Add(Number(item));
			return list;
		}

		/// <summary>The lists kept under a key, made on first use.</summary>
		private static ArrayList[] Lists(Hashtable table, string key, int count)
		{
			if (!table.ContainsKey(key))
			{
				ArrayList[] lists = new ArrayList[count];
				for (int i = 0; i < count; i++)
					lists[i] = new ArrayList();
				table[key] = lists;
			}
			return (ArrayList[])table[key];
		}

		private static double Missing(string text)
		{
			return text == "" ? -1.0 : Number(text);
		}

		/// <summary>Adds T, P (a double, or "" when not given) and the value of a pure point.</summary>
		private static void AddPoint(ArrayList t, ArrayList p, ArrayList values, string[] f)
		{
			t.Add(f[1] == "" ? (object)"" : Number(f[1]));
			p.Add(f[2] == "" ? (object)"" : Number(f[2]));
			values.Add(Number(f[3]));
		}

		private static bool HasValue(ArrayList list)
		{
			foreach (object o in list)
				if (o is double)
					return true;
			return false;
		}

		private static string Range(ArrayList values)
		{
			double min = double.MaxValue, max = double.MinValue;
			foreach (double v in values)
				if (v >= 0)
				{
					min = Math.Min(min, v);
					max = Math.Max(max, v);
				}
			return min > max ? "" : min.ToString("G6", CultureInfo.InvariantCulture) + " - " + max.ToString("G6", CultureInfo.InvariantCulture);
		}
	}
}
