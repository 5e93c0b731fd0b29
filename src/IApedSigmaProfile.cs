/*
 * Describes a sigma-profile entry: key and identifier strings, an int beside each identifier, a
 * volume, a surface and an object-typed profile.
 */
namespace BelneLia.APED.Controls
{
	public interface IApedSigmaProfile
	{
		string Key{get;set;}
		string Name{get;set;}
		string Alias{get;set;}
		string CASNum{get;set;}
		int iName{get;set;}
		int iAlias{get;set;}
		int iCASNum{get;set;}
		double Volume{get;set;}
		double Surface{get;set;}
		object SigmaProfile{get;set;}
	}
}
