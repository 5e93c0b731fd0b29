namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Authentication modes of a local server, as in GlobalControl.authenticationMode.
	/// </summary>
	public enum APED_AUTHENTICATION_MODE
	{
		AUTHENT_LOCAL_WIN = 1,
		AUTHENT_LOCAL_SQL = 2
	}
}
