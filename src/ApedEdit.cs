/*
 * Provides IApedEdit's pending-change and name queries and its edit actions. Each query answers
 * false, and IsNameAlreadyExisted also sets its name type to null. Every action method returns at
 * once without doing anything, so no change is ever recorded, saved, undone or removed.
 */
namespace BelneLia.APED.Controls
{
	public class ApedEdit : IApedEdit
	{
		public ApedEdit()
		{
		}

		public bool IsAnyPendingChanges()
		{
			return false;
		}

		public void CreateAndSaveApedPropertyChange()
		{
		}

		public void RemoveChangedProperties()
		{
		}

		public void OnCreateAndSaveApedPropertyChange()
		{
		}

		public void OnSaveChangedPropertiesToApedDatabase()
		{
		}

		public void OnCancelChangedApedProperties()
		{
		}

		public void OnUndoSelectedChangedApedProperties(object changedPropertyList)
		{
		}

		public bool IsAnyValueWithName(string name)
		{
			return false;
		}

		public void RemoveAnyValueWithName(string name)
		{
		}

		public bool IsNameAlreadyExisted(string name, out string nameType)
		{
			nameType = null;
			return false;
		}

		public void OnCleanChangedProperties()
		{
		}
	}
}
