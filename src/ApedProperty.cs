/*
 * Describes one property as settable fields behind IApedProperty: its name, description, data
 * type, status, element count, label, symmetry and units lists, a set of ApedChangeType markers,
 * and its old, new and all values. For properties not already in the global list,
 * ApedGUIProperties fills Name, Description, Property, DataType and either bIdentifier or bGlobal.
 * ApedGUIProperty reads DataType, ElementCount, Property and LabelList to set up its rows. No
 * setter checks or converts its input.
 */
namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Description of the ApedProperty class.
	/// </summary>
	public class ApedProperty : IApedProperty
	{
		private string myName = "";
		/// <summary>
		/// Held as object and null until set. ApedGUIProperties stores an IIdentifier or an
		/// IProperty here, and ApedGUIProperty's databank constructors cast it to IProperty,
		/// falling back to LabelList when the cast result is null.
		/// </summary>
		private object myProperty;
		private string myDescription = "";
		private ApedDataType myDataType = ApedDataType.Unknown;
		private string myStatus = "System";
		private ApedInteractionType myInteractionType = ApedInteractionType.Unknown;
		private ApedCompoundType myCompoundType = ApedCompoundType.Unknown;
		/// <summary>
		/// Defaults to 1. ApedGUIProperties sets it only for Real8 properties with more than one
		/// element, so a Real8 with ElementCount 3 stores 3 here, while a scalar Real8 or a Real4
		/// keeps 1. ApedGUIProperty copies this value into each ApedPropertyValue it builds.
		/// </summary>
		private int myElementCount = 1;
		private object mySymmetryList;
		/// <summary>
		/// When Property is null, ApedGUIProperty casts this to string[] and uses its length as the
		/// row count. For example, three labels give RowOrig and RowUpdate of 3, and a null list
		/// gives 1.
		/// </summary>
		private object myLabelList;
		private object myUnitsTypeList;
		/// <summary>
		/// These markers are ApedChangeType values despite the b prefix, and each holds the enum's
		/// zero-valued default until set.
		/// </summary>
		private ApedChangeType mybProperty;
		private ApedChangeType mybOldProperty;
		private ApedChangeType mybName;
		private ApedChangeType mybDescription;
		private ApedChangeType mybLabelList;
		private ApedChangeType mybUnitsTypeList;
		private ApedChangeType mybValue;
		private bool mybIdentifier;
		private bool mybGlobal;
		private string myOldName = "";
		private object myOldValues;
		private object myNewValues;
		private object myAllValues;

		public ApedProperty()
		{
		}

		public string Name
		{
			get
			{
				return this.myName;
			}
			set
			{
				this.myName = value;
			}
		}

		public object Property
		{
			get
			{
				return this.myProperty;
			}
			set
			{
				this.myProperty = value;
			}
		}

		public string Description
		{
			get
			{
				return this.myDescription;
			}
			set
			{
				this.myDescription = value;
			}
		}

		public ApedDataType DataType
		{
			get
			{
				return this.myDataType;
			}
			set
			{
				this.myDataType = value;
			}
		}

		public string Status
		{
			get
			{
				return this.myStatus;
			}
			set
			{
				this.myStatus = value;
			}
		}

		public ApedInteractionType InteractionType
		{
			get
			{
				return this.myInteractionType;
			}
			set
			{
				this.myInteractionType = value;
			}
		}

		public ApedCompoundType CompoundType
		{
			get
			{
				return this.myCompoundType;
			}
			set
			{
				this.myCompoundType = value;
			}
		}

		public int ElementCount
		{
			get
			{
				return this.myElementCount;
			}
			set
			{
				this.myElementCount = value;
			}
		}

		public object SymmetryList
		{
			get
			{
				return this.mySymmetryList;
			}
			set
			{
				this.mySymmetryList = value;
			}
		}

		public object LabelList
		{
			get
			{
				return this.myLabelList;
			}
			set
			{
				this.myLabelList = value;
			}
		}

		public object UnitsTypeList
		{
			get
			{
				return this.myUnitsTypeList;
			}
			set
			{
				this.myUnitsTypeList = value;
			}
		}

		public ApedChangeType bProperty
		{
			get
			{
				return this.mybProperty;
			}
			set
			{
				this.mybProperty = value;
			}
		}

		public ApedChangeType bOldProperty
		{
			get
			{
				return this.mybOldProperty;
			}
			set
			{
				this.mybOldProperty = value;
			}
		}

		public ApedChangeType bName
		{
			get
			{
				return this.mybName;
			}
			set
			{
				this.mybName = value;
			}
		}

		public ApedChangeType bDescription
		{
			get
			{
				return this.mybDescription;
			}
			set
			{
				this.mybDescription = value;
			}
		}

		public ApedChangeType bLabelList
		{
			get
			{
				return this.mybLabelList;
			}
			set
			{
				this.mybLabelList = value;
			}
		}

		public ApedChangeType bUnitsTypeList
		{
			get
			{
				return this.mybUnitsTypeList;
			}
			set
			{
				this.mybUnitsTypeList = value;
			}
		}

		public ApedChangeType bValue
		{
			get
			{
				return this.mybValue;
			}
			set
			{
				this.mybValue = value;
			}
		}

		public string OldName
		{
			get
			{
				return this.myOldName;
			}
			set
			{
				this.myOldName = value;
			}
		}

		public bool bIdentifier
		{
			get
			{
				return this.mybIdentifier;
			}
			set
			{
				this.mybIdentifier = value;
			}
		}

		public bool bGlobal
		{
			get
			{
				return this.mybGlobal;
			}
			set
			{
				this.mybGlobal = value;
			}
		}

		public object OldValues
		{
			get
			{
				return this.myOldValues;
			}
			set
			{
				this.myOldValues = value;
			}
		}

		public object NewValues
		{
			get
			{
				return this.myNewValues;
			}
			set
			{
				this.myNewValues = value;
			}
		}

		public object AllValues
		{
			get
			{
				return this.myAllValues;
			}
			set
			{
				this.myAllValues = value;
			}
		}


	}
}
