namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Used to smuggle stuff into state
	/// </summary>
	public class ApedItem
	{
		private object myValue;
		private string myName = "";

		public ApedItem(string Name, object Value)
		{
			this.myName = Name;
			this.myValue = Value;
		}

		public string Name
		{
			get
			{
				return this.myName;
			}
		}

		public object Value
		{
			get 
			{
				return this.myValue;
			}
		}
	}
}
