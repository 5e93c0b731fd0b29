namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Kind of a compound or of the compounds a property applies to. Names of one group share a value.
	/// </summary>
	public enum CompoundType
	{
		Standard = 0,
		Compound = Standard,
		REGULAR = Standard,
		Unifac = 1,
		UnifacGroup = Unifac,
		Electrolyte = 2,
		ElectrolytePair = Electrolyte,
		/// <summary>
		/// An electrolyte pair row ("CATION ANION"), however it was made. The pair editor pairs a
		/// Solvent (a plain compound) with non-solvents only, and a Solute (a pair row) with any other.
		/// </summary>
		PropOnly = Electrolyte,
		Solute = Electrolyte,
		Solvent = Standard
	}
}
