using System;
using System.Collections;
using System.Windows.Forms;


namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedGUIProperty.
	/// </summary>
	public class ApedGUIProperty
	{
		private object myPropertyValue;
		private IApedProperty myApedProperty;
		private IApedPropertyValue myApedPropertyValue;
		private ApedChangeType myChangeType;
		private string myPropName = "";
		private int myRowOrig;
		private int myRowUpdate;
		private bool mybIdentifier;
		private bool mybGlobal;
		private bool mybPress;
		private SortedList myTextListNames = new SortedList();
		private SortedList myTextListColors = new SortedList();

		// Empty constructor needed to pass aped prop to a state
		public ApedGUIProperty()
		{
		}

		/// <summary>
		/// Marks the entry as an Add; only this constructor sets ChangeType, the others leave it at
		/// the enum default.
		/// </summary>
		public ApedGUIProperty(string propName, IPropertyValue propertyValue)
		{
			myPropName = propName;
			myChangeType = ApedChangeType.Add;

			if (propertyValue != null)
			{
				this.myPropertyValue = propertyValue;
			}
		}
		
		public ApedGUIProperty(string propName, IApedProperty apedProperty, IPropertyValue propertyValue, ICompound compound)
		{
			this.DealWithGlobal(propName, apedProperty, propertyValue, compound);
		}


		public ApedGUIProperty(string propName, IApedProperty apedProperty, IPropertyValue propertyValue, ICompound compound, IDatabank databank)
		{
			this.DealWithProperty(propName, apedProperty, propertyValue, compound, databank);
	
		}

		/// <summary>
		/// Global property entry. ElementCount starts at 0 and is replaced by the property's count,
		/// or by the row count for a text list.
		/// </summary>
		private void DealWithGlobal(string propName, IApedProperty apedProperty, IPropertyValue propertyValue, ICompound compound)
		{
			this.myPropName = propName;
			this.myApedProperty = apedProperty;
			this.mybGlobal = true;

			this.myApedPropertyValue = new ApedPropertyValue();
			this.myApedPropertyValue.Name = this.myPropName;
			this.myApedPropertyValue.ElementCount = 0;
			this.myApedPropertyValue.ApedProperty = this.myApedProperty;
			this.myApedPropertyValue.Compounds = compound;
			this.myApedPropertyValue.bGlobal = true;

			if (apedProperty != null)
			{
				this.myApedPropertyValue.ElementCount = apedProperty.ElementCount;
			}

			if (propertyValue != null)
			{
				this.myPropertyValue = propertyValue;
				this.myApedPropertyValue.PropertyValue = propertyValue;

				if (propertyValue.Value != null)
				{
					// Dereferences myApedProperty, so a non-null value with a null apedProperty
					// throws here.
					if (this.myApedProperty.DataType == ApedDataType.TextList)
					{
						int iRow = 0;
						if (propertyValue.Value.GetType() == typeof(System.String[]))
						{
							string[] Values = (string[])propertyValue.Value;
							iRow = Values.Length;
							for (int i = 0; i < Values.Length; i++) 
							{
								// Rows are taken up to the first null or empty string; later
								// values are dropped. For example {"a","b","","d"} gives rows 0
								// and 1 and iRow 2.
								if ((Values[i] != null) && (!ApedGlobal.IsEmpty(Values[i].ToString()))) 
								{
									myTextListNames.Add(i, Values[i]);
									myTextListColors.Add(i, "Black");
								} 
								else 
								{
									iRow = i;
									break;
								}
							}
							this.myRowOrig = iRow;
							this.myRowUpdate = iRow;
						}
						else
						{
							// A non-array value is shown as a single row holding its ToString
							// text.
							myTextListNames.Add(0, propertyValue.Value.ToString());
							myTextListColors.Add(0, "Black");
							this.myRowOrig = 1;
							this.myRowUpdate = 1;
						}

						// Set appropriate element count for text list of variable length 
						// (M.B. for integer or something else!!!)
						if (iRow > 0)
						{
							this.myApedPropertyValue.ElementCount = iRow;   
						}
					}
				}
			}
		}

		/// <summary>
		/// Per-databank property entry; the row count comes from the label list. Throws if
		/// apedProperty is null.
		/// </summary>
		private void DealWithProperty(string propName, IApedProperty apedProperty, IPropertyValue propertyValue, ICompound compound, IDatabank databank)
		{
			this.myPropName = propName;
			this.myApedProperty = apedProperty;
			this.myApedPropertyValue = new ApedPropertyValue();
			this.myApedPropertyValue.Name = this.myPropName;
			this.myApedPropertyValue.ElementCount = this.myApedProperty.ElementCount;
			this.myApedPropertyValue.ApedProperty = this.myApedProperty;
			this.myApedPropertyValue.Compounds = compound;
			this.myApedPropertyValue.Databank = databank;

			if (propertyValue != null)
			{
				this.myPropertyValue = propertyValue;
				this.myApedPropertyValue.PropertyValue = propertyValue;
			}

			// Need to set the number of grid rows according to the length
			// of the label list
			IProperty nativeProperty = (IProperty)apedProperty.Property;

			string[] labelList = null;

			// With no native property the label list is read from the ApedProperty itself and must
			// be a string array or the cast throws.
			if (nativeProperty == null)
			{
				// This is a HANDLED property so it has no native Property
				labelList = (string[])apedProperty.LabelList;
			}
			else
			{
				labelList = nativeProperty.LabelList;
			}

			// No label list means one row.
			if (labelList == null)
			{
				// Just reset these once and for all
				this.myRowOrig = 1;
				this.myRowUpdate = 1;
				return;
			}

			this.myRowOrig = labelList.Length;
			this.myRowUpdate = labelList.Length;

		}

		/// <summary>
		/// Same as DealWithProperty but also records the ApedCompound on the value.
		/// </summary>
		public ApedGUIProperty(string propName, IApedProperty apedProperty, IApedCompound apedCompound, 
			IPropertyValue propertyValue, ICompound compound, IDatabank databank)
		{
			this.myPropName = propName;
			this.myApedProperty = apedProperty;
			this.myApedPropertyValue = new ApedPropertyValue();
			this.myApedPropertyValue.Name = this.myPropName;
			this.myApedPropertyValue.ElementCount = this.myApedProperty.ElementCount;
			this.myApedPropertyValue.ApedProperty = this.myApedProperty;
			this.myApedPropertyValue.Compounds = compound;
			this.myApedPropertyValue.ApedCompound = apedCompound;
			this.myApedPropertyValue.Databank = databank;

			if (propertyValue != null)
			{
				this.myPropertyValue = propertyValue;
				this.myApedPropertyValue.PropertyValue = propertyValue;
			}

			// Need to set the number of grid rows according to the length
			// of the label list
			IProperty nativeProperty = (IProperty)apedProperty.Property;

			string[] labelList = null;

			if (nativeProperty == null)
			{
				// This is a HANDLED property so it has no native Property
				labelList = (string[])apedProperty.LabelList;
			}
			else
			{
				labelList = nativeProperty.LabelList;
			}

			if (labelList == null)
			{
				// Just reset these once and for all
				this.myRowOrig = 1;
				this.myRowUpdate = 1;
				return;
			}

			this.myRowOrig = labelList.Length;
			this.myRowUpdate = labelList.Length;

		}

		/// <summary>
		/// Identifier entry; the rows come from ValueList, which must be a string array.
		/// </summary>
		public ApedGUIProperty(string propName, IApedProperty apedProperty, IIdentifierValue identifierValue, ICompound compound)
		{
			this.myPropName = propName;
			this.myApedProperty = apedProperty;
			this.mybIdentifier = true;

			this.myApedPropertyValue = new ApedPropertyValue();
			this.myApedPropertyValue.Name = this.myPropName;
			this.myApedPropertyValue.ElementCount = 0;
			this.myApedPropertyValue.ApedProperty = this.myApedProperty;
			this.myApedPropertyValue.Compounds = compound;
			this.myApedPropertyValue.bIdentifier = true;

			if (apedProperty != null)
			{
				this.myApedPropertyValue.ElementCount = apedProperty.ElementCount;
			}

			if (identifierValue != null)
			{
				this.myPropertyValue = identifierValue;
				this.myApedPropertyValue.PropertyValue = identifierValue;

				if (identifierValue.ValueList != null)
				{
					if (this.myApedProperty.DataType == ApedDataType.TextList)
					{
						int iRow = 0;
						string[] strValues = identifierValue.ValueList;
						// An empty list still gets one blank row so the grid shows a line to type
						// into; iRow stays 0 so ElementCount is not overwritten.
						if (strValues.Length == 0)
						{
							// No values!! (valid)
							myTextListNames.Add(0, "");
							myTextListColors.Add(0, "Black");
							this.myRowOrig = 1;
							this.myRowUpdate = 1;
						}
						else
						{
							iRow = strValues.Length;
							for (int i = 0; i < strValues.Length; i++) 
							{
								// Null values are skipped without stopping, unlike an empty
								// string, which ends the list; iRow still counts the nulls before
								// that point.
								if (strValues[i] != null) 
								{
									string Name = strValues[i].ToString();

									if (!ApedGlobal.IsEmpty(Name))
									{
										// Attention all! All strings list are now of infinite size!
										myTextListNames.Add(i, strValues[i]);
										myTextListColors.Add(i, "Black");
									} 
									else 
									{
										iRow = i;
										break;
									}
								}
							}
							this.myRowOrig = iRow;
							this.myRowUpdate = iRow;
						}

						// Set appropriate element count for text list of variable length 
						// (M.B. for integer or something else!!!)
						if (iRow > 0)
						{
							this.myApedPropertyValue.ElementCount = iRow;  
						}
					}
				}
			}
		}

		/// <summary>
		/// Editor constructor
		/// </summary>
		/// <param name="propName"></param>
		/// <param name="apedProperty"></param>
		/// <param name="propertyValue"></param>
		public ApedGUIProperty(string propName, IApedProperty apedProperty, object propertyValue, ICompound compound)
		{
			this.myPropName = propName;
			this.myApedProperty = apedProperty;
			this.myApedPropertyValue = new ApedPropertyValue();
			this.myApedPropertyValue.Compounds = compound;
			this.myApedPropertyValue.Name = this.myPropName;
			this.myApedPropertyValue.ApedProperty = this.myApedProperty;

			if (propertyValue != null)
			{
				this.myPropertyValue = propertyValue;
				this.myApedPropertyValue.Value = propertyValue;
				this.myApedPropertyValue.PropertyValue = propertyValue;
			}
		}


		public string PropName 
		{
			get
			{	
				return this.myPropName;
			}
		}

		public bool bIdentifier 
		{
			get
			{
				return this.mybIdentifier;
			}
		}

		public bool bGlobal
		{
			get
			{
				return this.mybGlobal;
			}
		}

		public object PropertyValue 
		{
			get
			{	
				return this.myPropertyValue;
			}
			// Set only while empty, so the first value stored is kept as the original and later
			// assignments are ignored.
			set
			{
				// Needed for when 'Editing' a property, in order to
				// save off it's original value
				if (this.myPropertyValue == null)
				{
					this.myPropertyValue = value;
				}
			}
		}

		public IApedProperty ApedProperty 
		{
			get
			{	
				return this.myApedProperty;
			}
		}

		public IApedPropertyValue ApedPropertyValue 
		{
			get
			{	
				return this.myApedPropertyValue;
			}
			set
			{	
				this.myApedPropertyValue = value;
			}
		}

		public ApedChangeType ChangeType 
		{
			get
			{	
				return this.myChangeType;
			}
			set
			{	
				this.myChangeType = value;
			}
		}

		/// <summary>
		/// Rows at load time; RowUpdate starts equal and is changed by the editor.
		/// </summary>
		public int RowOrig
		{
			get
			{	
				return this.myRowOrig;
			}
			set
			{	
				this.myRowOrig = value;
			}
		}

		public int RowUpdate
		{
			get
			{	
				return this.myRowUpdate;
			}
			set
			{	
				this.myRowUpdate = value;
			}
		}

		// Sorted lists can actually have "holes" in them, owing
		// to the fact that one can delete strings from the middle of 
		// them (which is also the case in right-click calculator???) 
		public SortedList TextListNames
		{
			get
			{	
				return this.myTextListNames;
			}
			set
			{	
				this.myTextListNames = value;
			}
		}

		// Might not need this (if all values are BLACK), but
		// this is for future colored list values (correlation wins!!)
		public SortedList TextListColors
		{
			get
			{	
				return this.myTextListColors;
			}
			set
			{	
				this.myTextListColors = value;
			}
		}

		public bool bPress
		{
			get
			{	
				return this.mybPress;
			}
			set
			{	
				this.mybPress = value;
			}
		}
	}
}
