/*
 * Carries settable state for creating a compound: identifier strings, object-typed slots for
 * databank names, properties and source items, typed databank and database links, and bool flags
 * for success and overwrite.
 */
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	public interface IApedNewCompound
	{
		string Name{get;set;}
		string Alias{get;set;}
		string CASNum{get;set;}
		/// <summary>
		/// MW is a string, not a number, so callers convert it themselves.
		/// </summary>
		string MW{get;set;}
		object DatabankNames{get;set;}
		object Compound{get;set;}
		IDatabank Databank{get;set;}
		IDatabase Database{get;set;}
		object SourceCompound{get;set;}
		object SourceDatabank{get;set;}
		bool bSuccess{get;set;}
		object Properties{get;set;}
		bool bIdentifierValues{get;set;}
		IFoundCompounds TargetCompound{get;set;}
		bool bOverwritten{get;set;}
	}
}
