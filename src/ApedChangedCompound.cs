/*
 * Holds one changed-compound entry as a plain property bag behind IApedChangedCompound: a key, an
 * identifier, the old and new value as strings, and a database name. Each setter only stores its
 * value.
 */
namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Description of the ApedChangedCompound class.
	/// </summary>
	public class ApedChangedCompound : IApedChangedCompound
	{
		private string myKey = "";
		/// <summary>
		/// Starts null, while the string fields start empty, so their getters return "" rather than
		/// null before any setter runs.
		/// </summary>
		private IIdentifier myIdentifier;
		private string myOldValue = "";
		private string myNewValue = "";
		private string myDatabaseName = "";

		public ApedChangedCompound()
		{
		}

		#region IApedChangedCompound members
		public string Key
		{
			get
			{
				return this.myKey;
			}
			set
			{
				this.myKey = value;
			}
		}

		public IIdentifier Identifier
		{
			get
			{
				return this.myIdentifier;
			}
			set
			{
				this.myIdentifier = value;
			}
		}

		public string OldValue
		{
			get
			{
				return this.myOldValue;
			}
			set
			{
				this.myOldValue = value;
			}
		}

		public string NewValue
		{
			get
			{
				return this.myNewValue;
			}
			set
			{
				this.myNewValue = value;
			}
		}

		public string DatabaseName
		{
			get
			{
				return this.myDatabaseName;
			}
			set
			{
				this.myDatabaseName = value;
			}
		}

		#endregion
	}
}
