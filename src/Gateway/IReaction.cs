namespace BelneLia.APED.Controls
{
	/// <summary>
	/// A chemical reaction of a databank; Name is unique in the database. Every reaction the
	/// database hands out is a ReactionObject.
	/// </summary>
	public interface IReaction
	{
		IDatabank Databank { get; }
		string Name { get; }
		/// <summary>"DISS", "SALT", "STOIC", "WATER", "ICE", "KINETIC" ...</summary>
		string Type { get; }
	}
}
