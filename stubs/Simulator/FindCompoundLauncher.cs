// Stands in for the process simulator's component list: a plain IFindCompoundLauncher that opens
// the find dialog over the registered databases, keeps the databanks chosen for the simulation
// (in search order) and the components added from the dialog.
using System;
using System.Collections;
using BelneLia.APED.Controls;

namespace SimulatorStandIn
{
	/// <summary>
	/// The simulation's component list and databank choice. It answers the dialog from the
	/// databases it is given (the registered ones): every databank not chosen is offered, the chosen
	/// ones are searched in their order, and the compounds added become components (once by name).
	/// </summary>
	public class FindCompoundLauncher : IFindCompoundLauncher
	{
		private DatabaseCollection myDatabases = new DatabaseCollection();
		private ArrayList mySelected = new ArrayList();
		private ArrayList myComponents = new ArrayList();
		private string mySearchString = "";

		/// <summary>The registered databases the dialog searches.</summary>
		public DatabaseCollection Databases
		{
			get { return myDatabases; }
			set { myDatabases = value ?? new DatabaseCollection(); }
		}

		/// <summary>The components of the simulation: IDbankCompound items in the order added.</summary>
		public IList Components
		{
			get { return ArrayList.ReadOnly(myComponents); }
		}

		/// <summary>
		/// Opens the find dialog (modal: returns when it is closed) with the text the user typed in
		/// the component list.
		/// </summary>
		public void FindCompounds(string searchString)
		{
			mySearchString = searchString ?? "";
			new DbankCompoundDialogBox(this);
		}

		/// <summary>
		/// Opens the dialog (modal) on its Databanks page only; each change of the chosen databanks
		/// is kept as the simulation's search order.
		/// </summary>
		public void ChooseDatabanks()
		{
			DbankCompoundDialogBox dialog = new DbankCompoundDialogBox();
			dialog.InitializeFromIDatabase(Database);
			IDatabankCollection selected, available;
			GetSelectedDatabanks(out selected);
			GetAvailableDatabanks(out available);
			IDatabankSpecCtl databanks = dialog.DatabankSpecificationsControl;
			databanks.SetSelectedDatabanks(selected);
			databanks.RefreshAvailableDatabanks(available);
			databanks.SetFilterCheckBox(FilterEnabled());
			dialog.DatabanksChanged += delegate(object sender, DatabankSpecChangeEventArgs e)
			{
				SetSelectedDatabanks(new DatabankCollection((IDatabank[])new ArrayList(databanks.GetSelectedDatabanks()).ToArray(typeof(IDatabank))));
			};
			dialog.LaunchDialog(Control_Type.Control_Type_Databanks, true);
		}

		/// <summary>The chosen databanks whose database is still registered.</summary>
		private ArrayList Registered(ArrayList databanks)
		{
			ArrayList list = new ArrayList();
			foreach (IDatabank databank in databanks)
				if (myDatabases.Contains(databank.Database.Alias))
					list.Add(databank);
			return list;
		}

		private bool IsSelected(IDatabank databank)
		{
			foreach (IDatabank each in mySelected)
				if (string.Equals(each.Name, databank.Name, StringComparison.OrdinalIgnoreCase)
					&& string.Equals(each.Database.Alias, databank.Database.Alias, StringComparison.OrdinalIgnoreCase))
					return true;
			return false;
		}

		#region IFindCompoundLauncher
		/// <summary>Adds the compounds (IDbankCompound) not yet among the components.</summary>
		public void CompoundsAdded(IList AddedCompounds)
		{
			if (AddedCompounds == null)
				return;
			foreach (IDbankCompound compound in AddedCompounds)
			{
				bool known = false;
				foreach (IDbankCompound each in myComponents)
					known |= string.Equals(each.AspenName, compound.AspenName, StringComparison.OrdinalIgnoreCase);
				if (!known)
					myComponents.Add(compound);
			}
		}

		public bool CanModifyDatabankLists()
		{
			return true;
		}

		public bool CanShowDatabanksTab()
		{
			return true;
		}

		/// <summary>A new collection of the chosen databanks, in search order.</summary>
		public void GetSelectedDatabanks(out IDatabankCollection selectedDbanks)
		{
			selectedDbanks = new DatabankCollection((IDatabank[])Registered(mySelected).ToArray(typeof(IDatabank)));
		}

		public void SetSelectedDatabanks(IDatabankCollection selectedDbanks)
		{
			mySelected = new ArrayList();
			if (selectedDbanks != null)
				foreach (IDatabank databank in selectedDbanks)
					mySelected.Add(databank);
		}

		/// <summary>
		/// A new collection of the databanks of the databases that are not chosen; the dialog moves
		/// databanks in and out of it.
		/// </summary>
		public void GetAvailableDatabanks(out IDatabankCollection availableDbanks)
		{
			availableDbanks = new DatabankCollection();
			foreach (IDatabase database in myDatabases)
			{
				IDatabankCollection databanks;
				database.EnumerateDatabanks(out databanks);
				foreach (IDatabank databank in databanks)
					if (!IsSelected(databank))
						availableDbanks.Add(databank);
			}
		}

		/// <summary>The databanks offered follow the registered databases; nothing is taken here.</summary>
		public void SetAvailableDatabanks(IDatabankCollection availableDbanks)
		{
		}

		/// <summary>Only compounds of the chosen databanks are shown.</summary>
		public bool FilterEnabled()
		{
			return true;
		}

		public string GetInitialSearchString()
		{
			return mySearchString;
		}

		/// <summary>The database of the first chosen databank; null (all databanks) when none is chosen.</summary>
		public IDatabase Database
		{
			get
			{
				ArrayList selected = Registered(mySelected);
				return selected.Count == 0 ? null : ((IDatabank)selected[0]).Database;
			}
		}
		#endregion
	}
}
