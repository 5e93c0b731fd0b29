/*
 * Describes a control for choosing databanks. It is set up by one of five Initialize calls: from a
 * config stream, from explicit connection values, from an existing IDatabase, or from the default
 * or a named config file. It then reports selected and available databanks and databases and
 * raises DatabanksChanged.
 */
using System.IO;
using System.Collections;
using BelneLia.APED.Controls;

namespace BelneLia.APED.Controls
{
	public interface IDatabankSpecCtl
	{
		System.Collections.IList GetSelectedDatabanks();
		System.Collections.IList GetAvailableDatabanks();
		BelneLia.APED.Controls.IDatabaseCollection GetAvailableDatabases();

		void	SetSelectedDatabanks(IDatabankCollection colSelectedDbanks);

		void	InitializeDBFromConfigFile(Stream streamConfig, string appPwd);
		void	InitializeDatabase(string strAlias, string strSource, string strUserName, string strPassword, DatabaseProviderType dbType);
		void	InitializeFromIDatabase(IDatabase dbase);
		void	InitializeFromDefaultConfigFile();
		void	InitializeFromNamedConfigFile(string fileName);
		void	AddSelectedDatabank(IDatabank iDbankToAdd);
		/// <summary>
		/// RefreshListOfAllAvailableDatabanks takes no input, while RefreshAvailableDatabanks is
		/// handed the collection to use.
		/// </summary>
		void	RefreshListOfAllAvailableDatabanks();
		void	RefreshAvailableDatabanks(IDatabankCollection colAvailableDbanks);
		void	SetFilterCheckBox(bool bFilter);

		event  DatabankSpecChangeEventHandler DatabanksChanged;
	}
}
