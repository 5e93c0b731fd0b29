/*
 * Relays update notices. Update passes its arguments to OnDataManagerUpdate, which raises
 * DataManagerUpdate with this object as sender, and the class also holds one untyped
 * ChangedCompounds value for callers to share.
 */
namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Description of the ApedMMC class.
	/// </summary>
	public class ApedMMC: IApedMMC
	{
		public ApedMMC()
		{
		}

		protected virtual void OnDataManagerUpdate(ApedUpdateType updateType, string database)
		{
			// With no subscribers the event is null, so this check makes Update do nothing instead
			// of throwing.
			if (DataManagerUpdate != null)
			{
				DataManagerUpdate(this, updateType, database);
			}
		}

		#region ApedDataManager Members
		public event ApedMMCEventHandler DataManagerUpdate;

		public void Update(ApedUpdateType updateType, string database)
		{
			this.OnDataManagerUpdate(updateType, database);
		}

		// Hang onto any changed compounds here
		private object myChangedCompounds;  

		public object ChangedCompounds
		{
			get
			{
				return this.myChangedCompounds;
			}
			set
			{
				this.myChangedCompounds = value;
			}
		}
		#endregion		
	}
}
