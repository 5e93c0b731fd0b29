/*
 * Describes a tab control that receives a database, a databank and a gateway through setters and
 * exposes them, plus three managers, as get-only properties. IsReadOnly is the only settable
 * property.
 */
namespace BelneLia.APED.Controls
{
	public interface IApedTabCtl
	{	
		void SetDatabase(IDatabase database, IApedDatabase apedDatabase);
		void SetDatabank(IDatabank databank);
		void SetGateway(ICompoundPropertyGateway compPropGateway);
		bool IsReadOnly{get;set;}
		IDatabase Database{get;}
		IApedDatabase ApedDatabase{get;}
		IDatabank Databank{get;}
		ICompoundPropertyGateway CompoundPropertyGateway{get;}
		ICompoundManager CompoundManager{get;}
		IPropertyManager PropertyManager{get;}
		IPropertyValueManager PropertyValueManager{get;}
	}
}
