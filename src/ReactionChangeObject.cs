
namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ReactionChangeObject.
	/// </summary>
	public class ReactionChangeObject : IReactionChange
	{
		// Passes an old and new IReaction to the BSF on the exit event
		// of a reaction edit button.
		private IReaction oldReactn;
		private IReaction newReactn;
		private bool isnewReaction;

		public ReactionChangeObject(IReaction oldRxn, IReaction newRxn, bool isnewRxn)
		{
			oldReactn = oldRxn;
			newReactn = newRxn;
			isnewReaction = isnewRxn;
		}

		#region IReactionChange members
		public IReaction OldReactionObject
		{
			get 
			{
				return this.oldReactn;
			}

			set
			{
				this.oldReactn = value;
			}
		}

		public IReaction NewReactionObject
		{
			get 
			{
				return this.newReactn;
			}

			set
			{
				this.newReactn = value;
			}
		}

		public bool IsNewReaction
		{
			get 
			{
				return this.isnewReaction;
			}

			set
			{
				this.isnewReaction = value;
			}
		}
		#endregion
	}
}
