using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedPropertiesAndParametersManagerTernaryCtl.
	/// </summary>
	public class ApedPropertiesAndParametersManagerTernaryCtl : System.Windows.Forms.UserControl, IApedEdit
	{
		private System.Windows.Forms.GroupBox groupBoxPropBox;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private ApedPropertiesAndParametersManagerTabCtl myTabControl;
		private IDatabase myDatabase;
		private IApedDatabase myApedDatabase;
		/// <summary>
		/// ChangeList is only stored and returned here. Nothing in this control reads it.
		/// </summary>
		private int myChangeList;
		/// <summary>
		/// Each tab keeps its own list. The designer may replace it through PropertyChanges with a
		/// list from resources.
		/// </summary>
		private SortedList myPropertyChanges = new SortedList();	// This object is placed here to allow each tab control the opportunity to
																	// maintain its own SortedList of ApedProperties that have changed.
		
		public ApedPropertiesAndParametersManagerTernaryCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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
			this.groupBoxPropBox = new System.Windows.Forms.GroupBox();
			this.SuspendLayout();
			// 
			// groupBoxPropBox
			// 
			this.groupBoxPropBox.Location = new System.Drawing.Point(8, 0);
			this.groupBoxPropBox.Name = "groupBoxPropBox";
			this.groupBoxPropBox.Size = new System.Drawing.Size(416, 306);
			this.groupBoxPropBox.TabIndex = 0;
			this.groupBoxPropBox.TabStop = false;
			// 
			// ApedPropertiesAndParametersManagerTernaryCtl
			// 
			this.Controls.Add(this.groupBoxPropBox);
			this.Name = "ApedPropertiesAndParametersManagerTernaryCtl";
			this.Size = new System.Drawing.Size(432, 314);
			this.ResumeLayout(false);
		}
		#endregion

		public ApedPropertiesAndParametersManagerTabCtl TabControl
		{
			get 
			{
				return myTabControl;
			}
			set 
			{
				myTabControl = value;
			}
		}

		public IDatabase Database
		{
			get 
			{
				return myDatabase;
			}
			set 
			{
				myDatabase = value;
			}
		}

		/// <summary>
		/// Both references are stored without a null check. Database turns non-null here, which
		/// stops the parent from calling this again.
		/// </summary>
		public void SetDatabase(IDatabase database, IApedDatabase apedDatabase)
		{
			myDatabase = database;
			myApedDatabase = apedDatabase;
		}

		public int ChangeList
		{
			get 
			{
				return myChangeList;
			}
			set 
			{
				myChangeList = value;
			}
		}

		public SortedList PropertyChanges
		{
			get 
			{
				return myPropertyChanges;
			}
			set 
			{
				myPropertyChanges = value;
			}
		}

		#region IApedEdit Members
		/// <summary>
		/// This always returns false, so the parent editor never counts the ternary tab as having
		/// pending changes.
		/// </summary>
		public bool IsAnyPendingChanges()
		{
            return false;
		}

		public void CreateAndSaveApedPropertyChange()
		{
		}

		public void RemoveChangedProperties()
		{
		}


        public void OnCreateAndSaveApedPropertyChange()
        {
        }

		/// <summary>
		/// This has no body, so saving, cancelling, undoing or cleaning through the parent leaves
		/// this tab unchanged.
		/// </summary>
		public void OnSaveChangedPropertiesToApedDatabase()
		{
		}

		public void OnCancelChangedApedProperties()
		{
		}

		public void OnUndoSelectedChangedApedProperties(object changedPropertyList)
		{
		}

		public bool IsAnyValueWithName(string name)
		{
			return false;
		}

		public void RemoveAnyValueWithName(string name)
		{
		}


		public bool IsNameAlreadyExisted(string name, out string nameType)
		{
			nameType = null;
			return false;
		}

		public void OnCleanChangedProperties()
		{
		}
		#endregion
	}
}
