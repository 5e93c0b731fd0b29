/*
 * Pairs an old and a new reaction with a flag for a new reaction.
 */
using System;

namespace BelneLia.APED.Controls
{
	public interface IReactionChange
	{	
		IReaction OldReactionObject{get; set;}
		IReaction NewReactionObject{get; set;}
		Boolean IsNewReaction{get; set;}

	}
}
