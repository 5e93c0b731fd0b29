using System;
using System.Collections;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// View page of the databank pure data tab: the stored unary property values of one databank, each
	/// value once in the values grid and the compounds side by side in the compare grid.
	/// </summary>
	public class ApedPureDataViewCtl : ApedValueViewCtl
	{
		private ApedPureDataTabCtl myTabControl = null;

		public ApedPureDataViewCtl()
		{
			InitializeComponent();
			SetViewKind(false, true, "Compounds", "", false);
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
			// ApedPureDataViewCtl
			// 
			this.Name = "ApedPureDataViewCtl";
			this.Size = new System.Drawing.Size(504, 360);
			this.ResumeLayout(false);
		}
		#endregion

		public ApedPureDataTabCtl TabControl
		{
			get { return myTabControl; }
			set { myTabControl = value; }
		}

		/// <summary>
		/// compoundNames / compounds: the databank's compounds that hold values; propertyNames: their
		/// properties; databank: the databank; propertyValues: the IPropertyValue objects.
		/// </summary>
		public void SetCompounds(ArrayList compoundNames, SortedList compounds, ArrayList propertyNames, SortedList properties,
			IDatabank databank, ICollection propertyValues)
		{
			ArrayList databankNames = new ArrayList();
			if (databank != null) databankNames.Add(databank.Name);
			SetViewData(compoundNames, compounds, null, null, databankNames, propertyNames, databank, propertyValues);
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
			get { return myTabControl != null ? myTabControl.ExistingICompounds : null; }
		}
	}
}
