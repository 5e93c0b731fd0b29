/*
 * Holds the compound identifier type setting, which starts as "NAME" until a caller sets another
 * value.
 */
namespace BelneLia.APED.Controls
{
	public class UserOptionsClass
	{
		private string strCompoundIdentifierType_ = "NAME";

		public UserOptionsClass()
		{ }

		public string CompoundIdentifierType
		{
			get{return strCompoundIdentifierType_;}
			set{strCompoundIdentifierType_ = value;}
		}
	}
}
