/*
 * Lets the user pick how a database is cloned with three radio buttons, and reports each choice
 * through the RadioButtonClicked event as an ApedCloneDatabaseOption. The database-aware
 * constructor stores the database and the database list. It also titles the group box with the
 * source database name when one exists. Both constructors disable the databank and compound
 * options. Whenever the control loads or is shown again, the choice is reset to full database and
 * the event is raised.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
    /// <summary>
    /// Description for ApedCloneDatabaseOptionsCtl.
    /// </summary>
    public class ApedCloneDatabaseOptionsCtl : System.Windows.Forms.UserControl
	{
        private System.Windows.Forms.GroupBox groupBoxTitle;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.GroupBox groupBoxSourceDatabases;
        private System.Windows.Forms.RadioButton radioButtonFullDatabase;
        private System.Windows.Forms.RadioButton radioButtonSelectedDatabanks;
        private System.Windows.Forms.RadioButton radioButtonSelectedCompounds;
        private System.ComponentModel.Container components;

        #region Event Handling
        public event ApedSelectEventHandler RadioButtonClicked;
        #endregion

        private IDatabase myDatabase;
        private IApedDatabase myApedDatabase;
        private SortedList myApedDatabases;
        private IApedDatabase myApedSourceDatabase;

        private Rectangle m_initBounds;
        private Rectangle m_prevBounds;

        public void ResizeAllControls(int width, int height)
        {
            if (m_Controls != null && m_Controls.Count > 0)
            {
                foreach (IChildControl info in m_Controls.Values)
                {
                    Control ctrl = info.Child;
                    int x = (int)(info.X * width);
                    int y = (int)(info.Y * height);
                    int newWidth = (int)(info.W * width);
                    int newHeight = (int)(info.H * height);
                    ctrl.SetBounds(x, y, newWidth, newHeight);
                }
            }
            Refresh();
        }

        /// <summary>
        /// Stays Unknown until the Load handler or a radio button change assigns it.
        /// </summary>
        private ApedCloneDatabaseOption myCloneDatabaseOption = ApedCloneDatabaseOption.Unknown;
        private string mySourceDatabaseName = string.Empty;

        private System.Collections.SortedList m_Controls = new System.Collections.SortedList();

        /// <summary>
        /// Null arguments leave the matching fields null and skip the source lookup, so the group
        /// box keeps its designer title. For a source database named Base, the title becomes
        /// "Select an option for cloning Database Base". The cast throws InvalidCastException if
        /// ApedSourceDatabase is not an IApedDatabase.
        /// </summary>
        public ApedCloneDatabaseOptionsCtl(IApedDatabase apedDatabase, SortedList apedDatabases)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            ApedGlobal.bCheck = true;

            if (apedDatabase != null)
            {
                myApedDatabase = apedDatabase;
            }
            if (apedDatabases != null)
            {
                myApedDatabases = apedDatabases;
            }
            // Find source database
            if (myApedDatabase != null && myApedDatabase.ApedSourceDatabase != null)
            {
                myApedSourceDatabase = (IApedDatabase)myApedDatabase.ApedSourceDatabase;

                groupBoxSourceDatabases.Text = "Select an option for cloning Database " + myApedSourceDatabase.Name;
            }

            //Not to enable selected databanks and compounds option for the moment since it is not supported yet
            this.radioButtonSelectedCompounds.Enabled = false;
            this.radioButtonSelectedDatabanks.Enabled = false;

            m_initBounds = Bounds;
            m_prevBounds = m_initBounds;
            // Only the two top-level group boxes are recorded, not the radio buttons inside them,
            // so ResizeAllControls moves and sizes just those boxes.
            if (Controls != null && Controls.Count > 0)
            {
                foreach (Control ctrl in Controls)
                {
                    IChildControl child = new ChildControl(this, ctrl);
                    m_Controls.Add(ctrl.Name, child);
                }
            }
        }

        /// <summary>
        /// Same set-up as the other constructor, except the database fields stay null and the
        /// designer title is kept.
        /// </summary>
        public ApedCloneDatabaseOptionsCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            ApedGlobal.bCheck = true;

            //Not to enable selected databanks and compounds option for the moment since it is not supported yet
            this.radioButtonSelectedCompounds.Enabled = false;
            this.radioButtonSelectedDatabanks.Enabled = false;

            m_initBounds = Bounds;
            m_prevBounds = m_initBounds;
            if (Controls != null && Controls.Count > 0)
            {
                foreach (Control ctrl in Controls)
                {
                    IChildControl child = new ChildControl(this, ctrl);
                    m_Controls.Add(ctrl.Name, child);
                }
            }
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
			this.groupBoxTitle = new System.Windows.Forms.GroupBox();
			this.labelTitle = new System.Windows.Forms.Label();
			this.groupBoxSourceDatabases = new System.Windows.Forms.GroupBox();
			this.radioButtonSelectedCompounds = new System.Windows.Forms.RadioButton();
			this.radioButtonSelectedDatabanks = new System.Windows.Forms.RadioButton();
			this.radioButtonFullDatabase = new System.Windows.Forms.RadioButton();
			this.groupBoxTitle.SuspendLayout();
			this.groupBoxSourceDatabases.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxTitle
			// 
			this.groupBoxTitle.BackColor = System.Drawing.SystemColors.HighlightText;
			this.groupBoxTitle.Controls.Add(this.labelTitle);
			this.groupBoxTitle.Location = new System.Drawing.Point(0, -6);
			this.groupBoxTitle.Name = "groupBoxTitle";
			this.groupBoxTitle.Size = new System.Drawing.Size(536, 46);
			this.groupBoxTitle.TabIndex = 0;
			this.groupBoxTitle.TabStop = false;
			// 
			// labelTitle
			// 
			this.labelTitle.Location = new System.Drawing.Point(22, 16);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(491, 16);
			this.labelTitle.TabIndex = 0;
			this.labelTitle.Text = "Select a clone option:";
			this.labelTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// groupBoxSourceDatabases
			// 
			this.groupBoxSourceDatabases.Controls.Add(this.radioButtonSelectedCompounds);
			this.groupBoxSourceDatabases.Controls.Add(this.radioButtonSelectedDatabanks);
			this.groupBoxSourceDatabases.Controls.Add(this.radioButtonFullDatabase);
			this.groupBoxSourceDatabases.Location = new System.Drawing.Point(22, 48);
			this.groupBoxSourceDatabases.Name = "groupBoxSourceDatabases";
			this.groupBoxSourceDatabases.Size = new System.Drawing.Size(491, 240);
			this.groupBoxSourceDatabases.TabIndex = 1;
			this.groupBoxSourceDatabases.TabStop = false;
			this.groupBoxSourceDatabases.Text = "Select a source database";
			// 
			// radioButtonSelectedCompounds
			// 
			this.radioButtonSelectedCompounds.Location = new System.Drawing.Point(96, 168);
			this.radioButtonSelectedCompounds.Name = "radioButtonSelectedCompounds";
			this.radioButtonSelectedCompounds.Size = new System.Drawing.Size(293, 16);
			this.radioButtonSelectedCompounds.TabIndex = 2;
			this.radioButtonSelectedCompounds.Text = "Selected compounds and properties";
			this.radioButtonSelectedCompounds.CheckedChanged += new System.EventHandler(this.radioButtonSelectedCompounds_CheckedChanged);
			// 
			// radioButtonSelectedDatabanks
			// 
			this.radioButtonSelectedDatabanks.Location = new System.Drawing.Point(96, 112);
			this.radioButtonSelectedDatabanks.Name = "radioButtonSelectedDatabanks";
			this.radioButtonSelectedDatabanks.Size = new System.Drawing.Size(293, 16);
			this.radioButtonSelectedDatabanks.TabIndex = 1;
			this.radioButtonSelectedDatabanks.Text = "Selected databanks";
			this.radioButtonSelectedDatabanks.CheckedChanged += new System.EventHandler(this.radioButtonSelectedDatabanks_CheckedChanged);
			// 
			// radioButtonFullDatabase
			// 
			this.radioButtonFullDatabase.Checked = true;
			this.radioButtonFullDatabase.Location = new System.Drawing.Point(96, 56);
			this.radioButtonFullDatabase.Name = "radioButtonFullDatabase";
			this.radioButtonFullDatabase.Size = new System.Drawing.Size(293, 16);
			this.radioButtonFullDatabase.TabIndex = 0;
			this.radioButtonFullDatabase.TabStop = true;
			this.radioButtonFullDatabase.Text = "Full database";
			this.radioButtonFullDatabase.CheckedChanged += new System.EventHandler(this.radioButtonFullDatabase_CheckedChanged);
			// 
			// ApedCloneDatabaseOptionsCtl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.groupBoxSourceDatabases);
			this.Controls.Add(this.groupBoxTitle);
			this.Name = "ApedCloneDatabaseOptionsCtl";
			this.Size = new System.Drawing.Size(536, 300);
			this.Load += new System.EventHandler(this.ApedCloneDatabaseOptionsCtl_Load);
			this.VisibleChanged += new System.EventHandler(this.ApedCloneDatabaseOptionsCtl_VisibleChanged);
			this.Leave += new System.EventHandler(this.ApedCloneDatabaseOptionsCtl_Leave);
			this.groupBoxTitle.ResumeLayout(false);
			this.groupBoxSourceDatabases.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

        /// <summary>
        /// Raises the event even when nothing changed, so a subscriber always hears the option when
        /// the control appears. Checking the button can fire CheckedChanged on it and on a sibling
        /// being unchecked. Assigning Full afterwards makes the final value Full, whatever order
        /// those handlers ran in.
        /// </summary>
        private void ApedCloneDatabaseOptionsCtl_Load(object sender, System.EventArgs e)
        {
            radioButtonFullDatabase.Checked = true;
            this.myCloneDatabaseOption = ApedCloneDatabaseOption.Full;
            OnRadioButtonClicked();
        }

        private void ApedCloneDatabaseOptionsCtl_Leave(object sender, System.EventArgs e)
        {
            bool bCheck = ApedGlobal.bCheck;
        }
        /// <summary>
        /// Reruns the Load logic each time the control becomes visible, discarding any earlier
        /// choice.
        /// </summary>
        private void ApedCloneDatabaseOptionsCtl_VisibleChanged(object sender, System.EventArgs e)
        {
            if (this.Visible)
            {
                ApedCloneDatabaseOptionsCtl_Load(sender, e);
            }
        }

        /// <summary>
        /// CheckedChanged fires on uncheck as well as check, and these handlers never test Checked.
        /// Switching options therefore runs two handlers and raises RadioButtonClicked twice,
        /// ending with the option of whichever ran last.
        /// </summary>
        private void radioButtonFullDatabase_CheckedChanged(object sender, System.EventArgs e)
        {
            this.myCloneDatabaseOption = ApedCloneDatabaseOption.Full;
            OnRadioButtonClicked();
        }

        private void radioButtonSelectedDatabanks_CheckedChanged(object sender, System.EventArgs e)
        {
            this.myCloneDatabaseOption = ApedCloneDatabaseOption.Databanks;
            OnRadioButtonClicked();
        }

        private void radioButtonSelectedCompounds_CheckedChanged(object sender, System.EventArgs e)
        {
            this.myCloneDatabaseOption = ApedCloneDatabaseOption.Compounds;
            OnRadioButtonClicked();
        }

        /// <summary>
        /// Passes this control and the current option; with no subscribers nothing happens.
        /// </summary>
        private void OnRadioButtonClicked()
        {
            if (RadioButtonClicked != null)
            {
                RadioButtonClicked(this, myCloneDatabaseOption);
            }
        }
	}
}
