/*
 * Describes a compound search control. It is given selected and all databanks, databases and a
 * database, plus an optional starting string and help handler. It returns the selection through
 * GetSelectedCompounds and raises CompoundsAdded.
 */
namespace BelneLia.APED.Controls 
{
	public interface IFindCompoundCtl
	{
		event FindCompoundChangeEventHandler CompoundsAdded;
		void	SetSelectedDatabanks(System.Collections.IList dblist);
		void	SetAllDatabanks(System.Collections.IList dblist);
		void	SetAllDatabases(IDatabaseCollection dblist);

		void	GetSelectedCompounds(out System.Collections.IList compoundList);
		bool	IsAdvanced { get;  set; }
		void	SetInitialFocus();

		void	SetInitialSearchString(string strNameOrAlias);
		void	SetDatabase(BelneLia.APED.Controls.IDatabase database);
		void	attachAppSpecificHelp(System.Windows.Forms.HelpEventHandler handler);
	}
}
