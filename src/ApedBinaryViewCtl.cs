using System;
using System.Collections;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// View page of the binary tab: the stored binary parameters of the working compound pairs, side by
	/// side across the databanks that hold them.
	/// </summary>
	public class ApedBinaryViewCtl : ApedValueViewCtl
	{
		private ApedBinaryTabCtl myTabControl = null;

		public ApedBinaryViewCtl()
		{
			InitializeComponent();
			SetViewKind(true, false, "Compounds I", "Compounds J", true);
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
			// ApedBinaryViewCtl
			// 
			this.Name = "ApedBinaryViewCtl";
			this.Size = new System.Drawing.Size(504, 360);
			this.ResumeLayout(false);
		}
		#endregion

		public ApedBinaryTabCtl TabControl
		{
			get { return myTabControl; }
			set { myTabControl = value; }
		}

		/// <summary>
		/// compoundNames / compounds: the i compounds of the stored pairs; compoundNames2 /
		/// compounds2: the j compounds; databankNames, parameterNames: the databanks and parameters;
		/// parameterValues: the IPropertyValue objects (Compound1Name = i, Compound2Name = j).
		/// </summary>
		public void SetCompounds(ArrayList compoundNames, SortedList compounds, ArrayList compoundNames2, SortedList compounds2,
			ArrayList databankNames, SortedList databanks, ArrayList parameterNames, SortedList parameters, ICollection parameterValues)
		{
			SetViewData(compoundNames, compounds, compoundNames2, compounds2, databankNames, parameterNames, null, parameterValues);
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
