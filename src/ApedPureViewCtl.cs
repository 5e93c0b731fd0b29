using System;
using System.Collections;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// View page of the pure tab: the stored unary property values of the working compounds, side by
	/// side across the databanks that hold them.
	/// </summary>
	public class ApedPureViewCtl : ApedValueViewCtl
	{
		private ApedPureTabCtl myTabControl = null;

		public ApedPureViewCtl()
		{
			InitializeComponent();
			SetViewKind(false, false, "Compounds", "", false);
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
			// ApedPureViewCtl
			// 
			this.Name = "ApedPureViewCtl";
			this.Size = new System.Drawing.Size(504, 357);
			this.ResumeLayout(false);
		}
		#endregion

		public ApedPureTabCtl TabControl
		{
			get { return myTabControl; }
			set { myTabControl = value; }
		}

		/// <summary>
		/// compoundNames / compounds: the compounds that hold values (Compound1Name -> ICompound);
		/// databankNames, propertyNames: the databanks and properties of those values;
		/// propertyValues: the IPropertyValue objects.
		/// </summary>
		public void SetCompounds(ArrayList compoundNames, SortedList compounds, ArrayList databankNames, SortedList databanks,
			ArrayList propertyNames, SortedList properties, ICollection propertyValues)
		{
			SetViewData(compoundNames, compounds, null, null, databankNames, propertyNames, null, propertyValues);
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
