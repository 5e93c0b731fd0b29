/*
 * Carries settable state for creating a databank: name, description, object-typed data-type and
 * compound slots, source and target databank links, and success and overwrite flags.
 */
namespace BelneLia.APED.Controls
{
	public interface IApedNewDatabank
	{
		string Name{get;set;}
		string Description{get;set;}
		object DataTypes{get;set;}
		object Compounds{get;set;}
		IDatabank Databank{get;set;}
		IDatabase Database{get;set;}
		object SourceDatabank{get;set;}
		bool bSuccess{get;set;}
		IDatabank TargetDatabank{get;set;}
		bool bOverwritten{get;set;}
	}
}
