/*
 * Gives read-only access to a parameter array, both whole and by index, along with its databank.
 */
using System;

namespace BelneLia.APED.Controls
{	
	public interface IInteractionParameterValueObject
	{	
		double this[int Index]
		{
			get;
		}

		IDatabank Databank
		{
			get;
		}

		double[] Parameters
		{
			get;
		}

	}

}
