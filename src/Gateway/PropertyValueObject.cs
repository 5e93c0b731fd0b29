/*
 * Holds an immutable property value read from the database, exposed through IPropertyValue and
 * IInteractionParameterValueObject. Besides the stored fields it gives two derived views.
 * CitationList wraps the single citation. Parameters returns a copy of a numeric value with NaN
 * elements replaced by the 1e35 marker.
 */
using System.Collections;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// A property value as read from the database; Id is its row in the PropertyValue table.
	/// </summary>
	internal sealed class PropertyValueObject : IPropertyValue, IInteractionParameterValueObject
	{
		internal PropertyValueObject(long id, object value, IProperty property, ICompound compound, IDatabank databank,
			string uncertainty, string uncertaintySource, string dataSourceType, string notes, string history, ICitation citation)
		{
			Id = id;
			Value = value;
			Property = property;
			Compound = compound;
			Databank = databank;
			Uncertainty = uncertainty;
			UncertaintySource = uncertaintySource;
			DataSourceType = dataSourceType;
			Notes = notes;
			History = history;
			Citation = citation;
		}

		internal long Id { get; private set; }
		public object Value { get; private set; }
		public IProperty Property { get; private set; }
		public ICompound Compound { get; private set; }
		public IDatabank Databank { get; private set; }
		public string Uncertainty { get; private set; }
		public string UncertaintySource { get; private set; }
		public string DataSourceType { get; private set; }
		public string Notes { get; private set; }
		public string History { get; private set; }
		public ICitation Citation { get; private set; }

		public ArrayList CitationList
		{
			// A new one-element list is built on each call, so a caller that edits it does not
			// change this object.
			get { return Citation == null ? null : new ArrayList(new object[] { Citation }); }
		}

		/// <summary>The numeric elements, a missing one as 1e35 (the GUI's missing marker); null for text values.</summary>
		public double[] Parameters
		{
			get
			{
				// The array is cloned so that replacing NaN elements never alters Value. Any Value
				// that is not a double[], such as text, gives null.
				double[] numbers = Value is double[] ? (double[])((double[])Value).Clone() : null;
				// For example, a Value of {1.5, NaN} comes back as {1.5, 1e35}.
				for (int i = 0; numbers != null && i < numbers.Length; i++)
					if (double.IsNaN(numbers[i])) numbers[i] = 1e35;
				return numbers;
			}
		}

		public double this[int index]
		{
			// Each indexed read goes through Parameters, so it builds and scans a fresh copy of
			// the whole array.
			get { return Parameters[index]; }
		}
	}
}
