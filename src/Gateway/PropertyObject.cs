/*
 * Holds an immutable property definition. Its values are set once by the internal constructor and
 * exposed through IProperty, plus the internal row Id.
 */
namespace BelneLia.APED.Controls
{
	/// <summary>
	/// A property definition as read from the database; Id is its row in the Property table.
	/// </summary>
	internal sealed class PropertyObject : IProperty
	{
		/// <summary>
		/// The arrays are stored by reference as passed, not copied. Changes made to them later by
		/// the creator show through LabelList, SymmetryList and UnitsTypeList.
		/// </summary>
		internal PropertyObject(long id, string name, string description, bool isGlobal, PropertyDataType dataType,
			InteractionType interactionType, CompoundType compoundType, int elementCount, string[] labels, int[] symmetry,
			IUnitRow[] units, bool status)
		{
			Id = id;
			Name = name;
			Description = description;
			IsGlobal = isGlobal;
			DataType = dataType;
			InteractionType = interactionType;
			CompoundType = compoundType;
			ElementCount = elementCount;
			LabelList = labels;
			SymmetryList = symmetry;
			UnitsTypeList = units;
			Status = status;
		}

		/// <summary>
		/// Internal, so code outside the assembly sees the property only through IProperty, without
		/// its row id.
		/// </summary>
		internal long Id { get; private set; }
		public string Name { get; private set; }
		public string Description { get; private set; }
		public bool IsGlobal { get; private set; }
		public PropertyDataType DataType { get; private set; }
		public InteractionType InteractionType { get; private set; }
		public CompoundType CompoundType { get; private set; }
		public int ElementCount { get; private set; }
		public string[] LabelList { get; private set; }
		public int[] SymmetryList { get; private set; }
		public IUnitRow[] UnitsTypeList { get; private set; }
		public bool Status { get; private set; }
	}
}
