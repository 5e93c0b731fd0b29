/*
 * Describes the tab control that the compound dialog exposes through TabDialogControl. Show calls
 * toggle the databank, find-compound and NIST data tabs, and the SetActive calls report their
 * outcome as a bool. An Initialize family like the databank control's sets up the database.
 */
using System.IO;
using BelneLia.APED.Controls;

namespace BelneLia.APED.Controls
{
	public interface IDbankFindTabDialogCtl
	{
		void ShowDatabankSpecTab(bool bVisable);
		void	ShowFindCompoundTab(bool bVisable);
		bool	SetDatabankSpecTabAsActive();
		bool	SetFindCompoundTabAsActive();
		/// <summary>
		/// Unlike the databank control's version, this overload takes no application password.
		/// </summary>
		void	InitializeDBFromConfigFile(Stream streamConfig);
		void	InitializeDatabase(string strAlias, string strSource, string strUserName,	string strPassword, DatabaseProviderType dbType);
		void	InitializeFromIDatabase(IDatabase dbase);
		void	InitializeFromDefaultConfigFile();
		void	InitializeFromNamedConfigFile(string fileName);
		/// <summary>
		/// Takes an int PureOrMix and two compound strings along with the visibility flag.
		/// </summary>
		void	ShowNISTDataTab(bool bVisable, int PureOrMix, string comp1, string comp2);
		event DbankFindTabDialogCloseEventHandler ClosedTabDialog;
		event FindCompoundChangeEventHandler CompoundsAdded;
		event  DatabankSpecChangeEventHandler DatabanksChanged;
		event NISTDataButtonClickedEventHandler ButtonClicked;

		IDatabankSpecCtl DatabankSpecificationsControl { get; }
		IFindCompoundCtl FindCompoundControl { get; }
		IApedNISTDataCtl ApedNISTDataControl { get; }
		IApedNISTMixDataCtl ApedNISTMixDataControl { get; }
		/// <summary>
		/// Reports how the dialog closed, using the Close_Type nested in the close event args.
		/// </summary>
		DbankFindTabDialogCloseEventArgs.Close_Type OKorCancel { get; }
	}
}
