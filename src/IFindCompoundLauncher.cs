/*
 * Lists the callbacks a compound search caller supplies: it answers permission and filter
 * questions, supplies and accepts databank collections, provides an initial search string and a
 * database, and receives added compounds.
 */
using System.Collections;

namespace BelneLia.APED.Controls
{
	public interface IFindCompoundLauncher
	{
		void	CompoundsAdded(System.Collections.IList AddedCompounds);
		bool	CanModifyDatabankLists();
		bool	CanShowDatabanksTab();
		void	GetSelectedDatabanks(out IDatabankCollection selectedDbanks);
		void	SetSelectedDatabanks(IDatabankCollection selectedDbanks);
		void	GetAvailableDatabanks(out IDatabankCollection availableDbanks);
		void	SetAvailableDatabanks(IDatabankCollection availableDbanks);
		bool	FilterEnabled();
		string	GetInitialSearchString();
		BelneLia.APED.Controls.IDatabase Database { get;}
	}
}
