namespace BelneLia.APED.Controls
{
	/// <summary>
	/// A database that offers the IReactionManager.
	/// </summary>
	public interface ISupportsReactions
	{
		IReactionManager ReactionManager { get; }
	}
}
