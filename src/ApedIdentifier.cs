/*
 * Stores an identifier's name, description, element count and value as settable fields behind
 * IApedIdentifier, with no logic of its own.
 */
namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Description of the ApedIdentifier class.
	/// </summary>
	public class ApedIdentifier: IApedIdentifier
	{
		/// <summary>
		/// The wrapped identifier and its value are held as object and stay null until set, so
		/// callers must cast them.
		/// </summary>
		private object myIdentifier;	
		private string myName = "";
		private string myDescription = "";
		/// <summary>
		/// Defaults to 1, so an identifier whose count is never set reads as a single element.
		/// </summary>
		private int myElementCount = 1;
		private object myValue;

		public ApedIdentifier()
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

		public object Identifier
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

		public object Value
		{
			get
			{
				return this.myValue;
			}
			set
			{
				this.myValue = value;
			}
		}
	}
}
