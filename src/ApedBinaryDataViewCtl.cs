using System;
using System.Collections;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// View page of the databank binary data tab: the stored binary parameters of one databank, each
	/// value once in the values grid and the compound pairs side by side in the compare grid.
	/// </summary>
	public class ApedBinaryDataViewCtl : ApedValueViewCtl
	{
		private ApedBinaryDataTabCtl myTabControl = null;

		public ApedBinaryDataViewCtl()
		{
			InitializeComponent();
			SetViewKind(true, true, "Compounds I", "Compounds J", true);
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
			// ApedBinaryDataViewCtl
			// 
			this.Name = "ApedBinaryDataViewCtl";
			this.Size = new System.Drawing.Size(504, 360);
			this.ResumeLayout(false);
		}
		#endregion

		public ApedBinaryDataTabCtl TabControl
		{
			get { return myTabControl; }
			set { myTabControl = value; }
		}

		/// <summary>
		/// compoundNames / compounds and compoundNames2 / compounds2: the i and j compounds of the
		/// databank's stored pairs; parameterNames: their parameters; databank: the databank;
		/// parameterValues: the IPropertyValue objects.
		/// </summary>
		public void SetCompounds(ArrayList compoundNames, SortedList compounds, ArrayList compoundNames2, SortedList compounds2,
			ArrayList parameterNames, SortedList parameters, IDatabank databank, ICollection parameterValues)
		{
			ArrayList databankNames = new ArrayList();
			if (databank != null) databankNames.Add(databank.Name);
			SetViewData(compoundNames, compounds, compoundNames2, compounds2, databankNames, parameterNames, databank, parameterValues);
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
