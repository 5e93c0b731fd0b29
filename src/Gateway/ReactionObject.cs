using System;
using System.Collections;
using System.Globalization;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// A reaction: its species (Synonyms, aliases) with stoichiometric Coefficients (&lt;= 0 on
	/// the left, &gt; 0 on the right) and Exponents, and its equilibrium or rate constants.
	/// </summary>
	public class ReactionObject : IReaction
	{
		private IDatabank myDatabank;
		private int myId;
		private string myName;
		private string myType;
		private string myBasis;
		private ArrayList mySynonyms;
		private ArrayList myCoefficients;
		private ArrayList myExponents;
		private ArrayList myEqConsts;
		private string myPhase;
		private string myEquationType;
		private ArrayList mySymmetricEqConsts;
		private string mySymmetricEqConstBasis;

		public ReactionObject(IDatabank databank, int id, string name, string type, string basis, ArrayList synonyms,
			ArrayList coefficients, ArrayList exponents, ArrayList eqConsts, string phase, string equationType,
			ArrayList symmetricEqConsts, string symmetricEqConstBasis)
		{
			myDatabank = databank;
			myId = id;
			myName = name;
			myType = type;
			myBasis = basis;
			mySynonyms = synonyms;
			myCoefficients = coefficients;
			myExponents = exponents;
			myEqConsts = eqConsts;
			myPhase = phase;
			myEquationType = equationType;
			mySymmetricEqConsts = symmetricEqConsts;
			mySymmetricEqConstBasis = symmetricEqConstBasis;
		}

		public IDatabank Databank { get { return myDatabank; } }
		public int Id { get { return myId; } }
		public string Name { get { return myName; } }
		public string Type { get { return myType; } }
		public string Basis { get { return myBasis; } }
		/// <summary>Species aliases (string), parallel to Coefficients and Exponents.</summary>
		public ArrayList Synonyms { get { return mySynonyms; } }
		/// <summary>Stoichiometric coefficients (double).</summary>
		public ArrayList Coefficients { get { return myCoefficients; } }
		public ArrayList Exponents { get { return myExponents; } }
		/// <summary>ln K = A + B/T + C lnT + D T (first four); for KINETIC reactions k, n, E, To.</summary>
		public ArrayList EqConsts { get { return myEqConsts; } }
		public string Phase { get { return myPhase; } }
		public string EquationType { get { return myEquationType; } }
		public ArrayList SymmetricEqConsts { get { return mySymmetricEqConsts; } }
		public string SymmetricEqConstBasis { get { return mySymmetricEqConstBasis; } }

		/// <summary>
		/// "lhs ----&gt; rhs": species with coefficient &lt;= 0 on the left printed with the magnitude
		/// (a coefficient of 1 is left out, a zero one drops the species); a two-way arrow for
		/// STOIC, SALT, WATER and ICE. For SALT, left species other than water carry "(S)".
		/// </summary>
		public string GetReactionEquation()
		{
			string left = "", right = "";
			int n = mySynonyms == null ? 0 : mySynonyms.Count;
			for (int i = 0; i < n; i++)
			{
				double c = (myCoefficients != null && i < myCoefficients.Count && myCoefficients[i] != null)
					? Convert.ToDouble(myCoefficients[i], CultureInfo.InvariantCulture) : 0.0;
				string species = Convert.ToString(mySynonyms[i], CultureInfo.InvariantCulture);
				if (c <= 0)
				{
					if (c == 0) continue;
					string term = (c == -1 ? "" : (-c).ToString() + " ") + species;
					if (myType == "SALT" && string.Compare(species, "H2O", StringComparison.OrdinalIgnoreCase) != 0) term += "(S)";
					left += (left.Length > 0 ? " + " : "") + term;
				}
				else right += (right.Length > 0 ? "  +  " : "") + (c == 1 ? "" : c.ToString() + " ") + species;
			}
			bool twoWay = myType == "STOIC" || myType == "SALT" || myType == "WATER" || myType == "ICE";
			return left + (twoWay ? "  <---->  " : "  ---->  ") + right;
		}

		/// <summary>Species name to exponent (double) for every species that has one.</summary>
		public SortedList GetReactionExponents()
		{
			SortedList exponents = new SortedList();
			int n = mySynonyms == null || myExponents == null ? 0 : Math.Min(mySynonyms.Count, myExponents.Count);
			for (int i = 0; i < n; i++)
			{
				if (mySynonyms[i] != null && myExponents[i] != null)
					exponents[mySynonyms[i].ToString()] = Convert.ToDouble(myExponents[i], CultureInfo.InvariantCulture);
			}
			return exponents;
		}
	}
}
