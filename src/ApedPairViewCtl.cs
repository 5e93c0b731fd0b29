using System;
using System.Collections;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// View page of the pair tab: the stored pair parameters of the working compounds (and of the
	/// electrolyte pairs they form), side by side across the databanks that hold them.
	/// </summary>
	public class ApedPairViewCtl : ApedValueViewCtl
	{
		private ApedPairTabCtl myTabControl = null;

		public ApedPairViewCtl()
		{
			InitializeComponent();
			SetViewKind(true, false, "Compounds 1", "Compounds 2", true);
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
			// ApedPairViewCtl
			// 
			this.Name = "ApedPairViewCtl";
			this.Size = new System.Drawing.Size(504, 360);
			this.ResumeLayout(false);
		}
		#endregion

		public ApedPairTabCtl TabControl
		{
			get { return myTabControl; }
			set { myTabControl = value; }
		}

		/// <summary>
		/// compoundNames / compounds: the first members of the stored pairs; databankNames,
		/// parameterNames: the databanks and parameters; parameterValues: the IPropertyValue objects
		/// (the second member is their Compound2Name).
		/// </summary>
		public void SetCompounds(ArrayList compoundNames, SortedList compounds, ArrayList databankNames, SortedList databanks,
			ArrayList parameterNames, SortedList parameters, ICollection parameterValues)
		{
			SetViewData(compoundNames, compounds, null, null, databankNames, parameterNames, null, parameterValues);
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
