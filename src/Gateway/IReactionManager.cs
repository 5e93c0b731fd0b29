using System.Collections;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Reads and writes reactions.
	/// </summary>
	public interface IReactionManager
	{
		IDatabase Database { get; }
		/// <summary>
		/// Every reaction in the named databanks (null = all) with a species among the keys, read
		/// as "ALIAS", "CompoundName" or "CompoundIndex".
		/// </summary>
		void GetCompoundsReactions(ArrayList compoundKeys, string identifierName, ArrayList databankNames, ref ICollection reactions);
		/// <summary>A null databank counts the whole database.</summary>
		void GetAllReactionsCount(IDatabank databank, ref int count);
		void AddReaction(IDatabank databank, string name, string type, ArrayList synonyms, ArrayList coefficients, ArrayList exponents,
			ArrayList eqConsts, string basis, string phase, string equationType, ArrayList symmetricEqConsts, string symmetricEqConstBasis,
			ref IReaction reaction);
		void DeleteReaction(string name);
	}
}
