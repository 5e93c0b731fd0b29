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
		Solute = 3,
		Solvent = 4,
		/// <summary>A row that only carries property values (an electrolyte pair row).</summary>
		PropOnly = 5
	}
}
