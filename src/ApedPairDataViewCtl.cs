using System;
using System.Collections;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// View page of the databank pair data tab: the stored pair parameters of one databank, each value
	/// once in the values grid and the pairs side by side in the compare grid.
	/// </summary>
	public class ApedPairDataViewCtl : ApedValueViewCtl
	{
		private ApedPairDataTabCtl myTabControl = null;

		public ApedPairDataViewCtl()
		{
			InitializeComponent();
			SetViewKind(true, true, "Compounds 1", "Compounds 2", true);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ApedPairDataViewCtl
			// 
			this.Name = "ApedPairDataViewCtl";
			this.Size = new System.Drawing.Size(504, 360);
			this.ResumeLayout(false);
		}
		#endregion

		public ApedPairDataTabCtl TabControl
		{
			get { return myTabControl; }
			set { myTabControl = value; }
		}

		/// <summary>
		/// compoundNames / compounds: the first members of the databank's stored pairs;
		/// parameterNames: their parameters; databank: the databank; parameterValues: the
		/// IPropertyValue objects.
		/// </summary>
		public void SetCompounds(ArrayList compoundNames, SortedList compounds, ArrayList parameterNames, SortedList parameters,
			IDatabank databank, ICollection parameterValues)
		{
			ArrayList databankNames = new ArrayList();
			if (databank != null) databankNames.Add(databank.Name);
			SetViewData(compoundNames, compounds, null, null, databankNames, parameterNames, databank, parameterValues);
		}

		protected override IDatabase ViewDatabase
		{
			get { return myTabControl != null ? myTabControl.Database : null; }
		}

		protected override IApedDatabase ViewApedDatabase
		{
			get { return myTabControl != null ? myTabControl.ApedDatabase : null; }
		}

		protected override ICollection ViewWorkingCompounds
		{
			get { return myTabControl != null ? myTabControl.WorkingICompounds : null; }
		}
	}
}
