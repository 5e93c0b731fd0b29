/*
 * Lets the user choose the compound identifier type that a UserOptionsClass holds.
 * SetDatabaseAndUserOptionsClass must be called first: it checks both arguments, fills the combo
 * box with the property names found across every databank of the database, and selects the stored
 * value. SetUserOptionsToCurrentValuesInDialog later writes the current selection back into the
 * same options object.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	public class ApedUserOptionsCtl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label labelCompoundIdentifier;
		private System.Windows.Forms.ComboBox comboBoxCompoundIdentifier;
		private IDatabase myDatabase;
		private ICompoundPropertyGateway myCompoundGateway;

		private UserOptionsClass myUserOptionsClass;

		private System.ComponentModel.Container components = null;

		public ApedUserOptionsCtl()
		{
			InitializeComponent();
		}
	
		public void SetDatabaseAndUserOptionsClass(UserOptionsClass userOptions, IDatabase iDb)
		{
			// If either argument is null, ArgumentException is thrown before any field changes.
			if (iDb == null || userOptions == null)
				throw new ArgumentException("No database or userOptions were specified for initializing the ApedUserOptionsCtl");
			
			myDatabase = iDb;
			myUserOptionsClass = userOptions;

			// The combo is filled before the stored value is selected. If that value, such as the
			// default "NAME", is not among the property names, no item ends up selected.
			FillIdentifierCombo();

			//setting the combo text of comboBoxCompoundIdentifier from the possible user option values
			comboBoxCompoundIdentifier.SelectedItem = userOptions.CompoundIdentifierType;
		}

		/// <summary>
		/// Leaves the option unchanged when nothing is selected.
		/// </summary>
		public void SetUserOptionsToCurrentValuesInDialog()
		{
			// while the OK button is pressed
			if (comboBoxCompoundIdentifier.SelectedItem != null)
				myUserOptionsClass.CompoundIdentifierType = comboBoxCompoundIdentifier.SelectedItem.ToString();
		}
		
		/// <summary>
		/// Setting this bypasses the argument check and does not refill the combo.
		/// </summary>
		public IDatabase MyDatabase
		{
			set{myDatabase = value;}
		}

		public UserOptionsClass MyUserOptionsClass
		{
			set{myUserOptionsClass = value;} 
		}

		/// <summary>
		/// Builds a gateway over every databank of the current database, keeps it in
		/// myCompoundGateway and fills the combo with the identifiers it finds.
		/// </summary>
		private void FillIdentifierCombo()
		{
			IDatabankCollection dbBaseCollection;
			myDatabase.EnumerateDatabanks(out dbBaseCollection);
			myCompoundGateway = new CompoundPropertyGateway();
			myCompoundGateway.Databanks = dbBaseCollection;
			SortedList myPropertyList;
			myCompoundGateway.GetProperties(out myPropertyList);
			comboBoxCompoundIdentifier.Items.Clear();
			// SortedList keys come back in sorted order, so the combo lists names sorted, and
			// clearing first keeps repeated calls from adding duplicates.
			foreach (string strIdentifier in myPropertyList.Keys)
				comboBoxCompoundIdentifier.Items.Add(strIdentifier);
			
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelCompoundIdentifier = new System.Windows.Forms.Label();
			this.comboBoxCompoundIdentifier = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// labelCompoundIdentifier
			// 
			this.labelCompoundIdentifier.Location = new System.Drawing.Point(24, 16);
			this.labelCompoundIdentifier.Name = "labelCompoundIdentifier";
			this.labelCompoundIdentifier.Size = new System.Drawing.Size(144, 16);
			this.labelCompoundIdentifier.TabIndex = 0;
			this.labelCompoundIdentifier.Text = "Select Compound Identifier:";
			// 
			// comboBoxCompoundIdentifier
			// 
			this.comboBoxCompoundIdentifier.Location = new System.Drawing.Point(168, 16);
			this.comboBoxCompoundIdentifier.Name = "comboBoxCompoundIdentifier";
			this.comboBoxCompoundIdentifier.Size = new System.Drawing.Size(121, 21);
			this.comboBoxCompoundIdentifier.TabIndex = 1;
			// 
			// ApedUserOptionsCtl
			// 
			this.Controls.Add(this.comboBoxCompoundIdentifier);
			this.Controls.Add(this.labelCompoundIdentifier);
			this.Name = "ApedUserOptionsCtl";
			this.Size = new System.Drawing.Size(352, 192);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
