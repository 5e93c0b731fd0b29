/*
 * A Windows Forms user control lists the databases held in a SortedList in a combo box and shows
 * counts for the selected one. A caller passes the list to SetApedDatabases, which fills the combo
 * box and picks an entry. The resulting SelectedIndexChanged event finds the matching entry by
 * name through GetApedDatabase, and SetDatabaseInformation then fills the text boxes, packing the
 * nonzero property and parameter counts into the top rows. myName carries the last selected name
 * between these calls. The constructor records the starting size and each top-level child's
 * position as fractions of it, which OnResize uses to keep a minimum size and rescale.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Shows the available property databases and a summary of the selected one.
	/// </summary>
	public class ApedDatabasesCtl : System.Windows.Forms.UserControl 
	{
		private System.ComponentModel.Container components;
		/// <summary>
		/// Set by SetApedDatabases, and its values are read as IApedDatabase. Both the combo box
		/// order and the name search follow its key order.
		/// </summary>
		private System.Collections.SortedList myApedDatabases;
		private bool myIsReadOnly=false;

		private System.Windows.Forms.GroupBox groupBoxApedDatabases;
		private System.Windows.Forms.Label labelDatabase;
		private System.Windows.Forms.ComboBox comboBoxDatabase;
		private System.Windows.Forms.Label labelDescription;
		private System.Windows.Forms.Label labelDatabanks;
		private System.Windows.Forms.Label labelCompounds;
		private System.Windows.Forms.Label labelReactions;
		private System.Windows.Forms.TextBox textBoxDescription;
		private System.Windows.Forms.TextBox textBoxDatabanks;
		private System.Windows.Forms.TextBox textBoxCompounds;
		private System.Windows.Forms.TextBox textBoxReactions;
		private System.Windows.Forms.TextBox textBoxProperties;
		private System.Windows.Forms.TextBox textBoxParameters;
		private System.Windows.Forms.Label labelProperties;
		private System.Windows.Forms.Label labelParameters;
		private System.Windows.Forms.Label labelDC;
		private System.Windows.Forms.TextBox textBoxPairParameters;
		private System.Windows.Forms.Label labelPairParameters;
		private System.Windows.Forms.Label labelpp;
		private System.Windows.Forms.TextBox textBoxTernaryParameters;
		private System.Windows.Forms.Label labelTernaryParameters;
		/// <summary>
		/// Index of the last item chosen in the combo box, recorded by the selection handler.
		/// </summary>
		private int myIndex=0;
		/// <summary>
		/// Size when SaveOrigBounds ran; OnResize never lets the control stay smaller than this in
		/// either dimension.
		/// </summary>
		private System.Drawing.Rectangle m_initBounds;
		/// <summary>
		/// Size at the end of the last handled resize. Resize events that change neither width nor
		/// height are ignored by comparing against it, including the one raised by OnResize's own
		/// SetBounds.
		/// </summary>
		private System.Drawing.Rectangle m_prevBounds;
		/// <summary>
		/// Snapshot of this.Controls taken by SaveOrigBounds. It is null until then, which OnResize
		/// checks before rescaling.
		/// </summary>
		private Control.ControlCollection controls;
		/// <summary>
		/// Keyed by TabIndex: the first list maps each control to its slot in the ratio arrays, and
		/// the second holds its bounds at start.
		/// </summary>
		private System.Collections.SortedList controlIndexs;
		private System.Collections.SortedList controlBounds;
		/// <summary>
		/// Per-control fractions of the starting width (left, width, right margin) and height (top,
		/// height, bottom margin), indexed in Controls order.
		/// </summary>
		private Double[] controlLefts;
		private Double[] controlWidths;
		private Double[] controlRights;
		private Double[] controlTops;
		private Double[] controlHeights;
		private Double[] controlBottoms;
		private System.Windows.Forms.TextBox textBoxVersion;
		private System.Windows.Forms.Label labelVersion;	

		/// <summary>
		/// Only the top-level Controls are captured, which here is the group box alone. Example
		/// with the 504 by 557 starting size and the box at (8, 8) sized 488 by 535: left 8/504 ≈
		/// 0.016, width 488/504 ≈ 0.968, right (504 − 8 − 488)/504 ≈ 0.016, top 8/557 ≈ 0.014,
		/// height 535/557 ≈ 0.960, bottom 14/557 ≈ 0.025.
		/// </summary>
		void SaveOrigBounds()
		{
			m_initBounds = this.Bounds;
			m_prevBounds = m_initBounds;

			controlIndexs = new System.Collections.SortedList();
			controlBounds = new System.Collections.SortedList();
			controls = this.Controls;

			controlLefts = new double[controls.Count];
			controlWidths = new double[controls.Count];
			controlRights = new double[controls.Count];
			controlTops = new double[controls.Count];
			controlHeights = new double[controls.Count];
			controlBottoms = new double[controls.Count];

			int width = this.Bounds.Width;
			int height = this.Bounds.Height;

			int i = 0;
			foreach (System.Windows.Forms.Control control in controls)
			{
				int tabIndex = control.TabIndex;
				// SortedList.Add throws ArgumentException when two controls share a TabIndex, so
				// tab indexes among the top-level controls must be distinct.
				controlIndexs.Add(tabIndex, i);
				controlBounds.Add(tabIndex, control.Bounds);
	
				controlLefts[i] = (Double)control.Left / (Double)width;
				controlWidths[i] = (Double)control.Width / (Double)width;
				controlRights[i] = (Double)(width - control.Left - control.Width) / (Double)width;
				controlTops[i] = (Double)control.Top / (Double)height;
				controlHeights[i] = (Double)control.Height / (Double)height;
				controlBottoms[i] = (Double)(height - control.Top - control.Height) / (Double)height;

				i++;
			}
		}
		
		/// <summary>
		/// Acts only when width or height changed since the last handled resize, and a dimension
		/// below the starting one is set back to it. Shrinking to 400 high calls SetBounds with
		/// 557, and the Resize that call raises sees the same size as m_prevBounds, so it returns
		/// at once.
		/// </summary>
		private void OnResize(object sender, System.EventArgs e)
		{
			System.Drawing.Rectangle bounds = this.Bounds;
			if (bounds.Height != m_prevBounds.Height || bounds.Width != m_prevBounds.Width)
			{
				if (bounds.Height < m_initBounds.Height)
					this.SetBounds(this.Bounds.Left, this.Bounds.Top, this.Bounds.Width, m_initBounds.Height, BoundsSpecified.Height);
				// Both checks compare bounds captured before either SetBounds, while each call
				// passes the current other dimension. A shrink in both directions therefore
				// restores both.
				if (bounds.Width < m_initBounds.Width)
					this.SetBounds(this.Bounds.Left, this.Bounds.Top, m_initBounds.Width, this.Bounds.Height, BoundsSpecified.Width);

				// Recorded after the corrections so the next event compares against the size
				// actually applied.
				m_prevBounds = this.Bounds;

				if (controls != null)
				{
					// The saved fractions and bounds go to ApedGlobal.ResizeControls, then the
					// control repaints.
					ApedGlobal.ResizeControls(this, controls, controlIndexs, controlBounds, controlLefts, controlWidths, controlRights, controlTops, controlHeights, controlBottoms);
					this.Refresh();
				}
			}
		}
		
		string myName = "";
		public ApedDatabasesCtl()
		{
			InitializeComponent();
			// Must follow InitializeComponent, since SaveOrigBounds reads the designer size and
			// the children it added.
			SaveOrigBounds();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			this.groupBoxApedDatabases = new System.Windows.Forms.GroupBox();
			this.textBoxVersion = new System.Windows.Forms.TextBox();
			this.labelVersion = new System.Windows.Forms.Label();
			this.textBoxTernaryParameters = new System.Windows.Forms.TextBox();
			this.labelTernaryParameters = new System.Windows.Forms.Label();
			this.textBoxPairParameters = new System.Windows.Forms.TextBox();
			this.labelPairParameters = new System.Windows.Forms.Label();
			this.labelpp = new System.Windows.Forms.Label();
			this.labelDC = new System.Windows.Forms.Label();
			this.labelParameters = new System.Windows.Forms.Label();
			this.labelProperties = new System.Windows.Forms.Label();
			this.textBoxParameters = new System.Windows.Forms.TextBox();
			this.textBoxProperties = new System.Windows.Forms.TextBox();
			this.textBoxCompounds = new System.Windows.Forms.TextBox();
			this.textBoxDatabanks = new System.Windows.Forms.TextBox();
			this.textBoxReactions = new System.Windows.Forms.TextBox();
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.labelCompounds = new System.Windows.Forms.Label();
			this.labelDatabanks = new System.Windows.Forms.Label();
			this.labelReactions = new System.Windows.Forms.Label();
			this.labelDescription = new System.Windows.Forms.Label();
			this.comboBoxDatabase = new System.Windows.Forms.ComboBox();
			this.labelDatabase = new System.Windows.Forms.Label();
			this.groupBoxApedDatabases.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxApedDatabases
			// 
			this.groupBoxApedDatabases.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxApedDatabases.Controls.Add(this.textBoxVersion);
			this.groupBoxApedDatabases.Controls.Add(this.labelVersion);
			this.groupBoxApedDatabases.Controls.Add(this.textBoxTernaryParameters);
			this.groupBoxApedDatabases.Controls.Add(this.labelTernaryParameters);
			this.groupBoxApedDatabases.Controls.Add(this.textBoxPairParameters);
			this.groupBoxApedDatabases.Controls.Add(this.labelPairParameters);
			this.groupBoxApedDatabases.Controls.Add(this.labelpp);
			this.groupBoxApedDatabases.Controls.Add(this.labelDC);
			this.groupBoxApedDatabases.Controls.Add(this.labelParameters);
			this.groupBoxApedDatabases.Controls.Add(this.labelProperties);
			this.groupBoxApedDatabases.Controls.Add(this.textBoxParameters);
			this.groupBoxApedDatabases.Controls.Add(this.textBoxProperties);
			this.groupBoxApedDatabases.Controls.Add(this.textBoxCompounds);
			this.groupBoxApedDatabases.Controls.Add(this.textBoxDatabanks);
			this.groupBoxApedDatabases.Controls.Add(this.textBoxReactions);
			this.groupBoxApedDatabases.Controls.Add(this.textBoxDescription);
			this.groupBoxApedDatabases.Controls.Add(this.labelCompounds);
			this.groupBoxApedDatabases.Controls.Add(this.labelDatabanks);
			this.groupBoxApedDatabases.Controls.Add(this.labelReactions);
			this.groupBoxApedDatabases.Controls.Add(this.labelDescription);
			this.groupBoxApedDatabases.Controls.Add(this.comboBoxDatabase);
			this.groupBoxApedDatabases.Controls.Add(this.labelDatabase);
			this.groupBoxApedDatabases.Location = new System.Drawing.Point(8, 8);
			this.groupBoxApedDatabases.Name = "groupBoxApedDatabases";
			this.groupBoxApedDatabases.Size = new System.Drawing.Size(488, 535);
			this.groupBoxApedDatabases.TabIndex = 0;
			this.groupBoxApedDatabases.TabStop = false;
			this.groupBoxApedDatabases.Text = "Aspen Physical Properties Databases";
			// 
			// textBoxVersion
			// 
			this.textBoxVersion.Location = new System.Drawing.Point(184, 179);
			this.textBoxVersion.Name = "textBoxVersion";
			this.textBoxVersion.Size = new System.Drawing.Size(232, 20);
			this.textBoxVersion.TabIndex = 21;
			// 
			// labelVersion
			// 
			this.labelVersion.Location = new System.Drawing.Point(45, 179);
			this.labelVersion.Name = "labelVersion";
			this.labelVersion.Size = new System.Drawing.Size(133, 20);
			this.labelVersion.TabIndex = 20;
			this.labelVersion.Text = "Schema Version:";
			// 
			// textBoxTernaryParameters
			// 
			this.textBoxTernaryParameters.Location = new System.Drawing.Point(184, 499);
			this.textBoxTernaryParameters.Name = "textBoxTernaryParameters";
			this.textBoxTernaryParameters.Size = new System.Drawing.Size(232, 20);
			this.textBoxTernaryParameters.TabIndex = 17;
			// 
			// labelTernaryParameters
			// 
			this.labelTernaryParameters.Location = new System.Drawing.Point(45, 499);
			this.labelTernaryParameters.Name = "labelTernaryParameters";
			this.labelTernaryParameters.Size = new System.Drawing.Size(133, 16);
			this.labelTernaryParameters.TabIndex = 16;
			this.labelTernaryParameters.Text = "Ternary Parameters:";
			this.labelTernaryParameters.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxPairParameters
			// 
			this.textBoxPairParameters.Location = new System.Drawing.Point(184, 462);
			this.textBoxPairParameters.Name = "textBoxPairParameters";
			this.textBoxPairParameters.Size = new System.Drawing.Size(232, 20);
			this.textBoxPairParameters.TabIndex = 15;
			// 
			// labelPairParameters
			// 
			this.labelPairParameters.Location = new System.Drawing.Point(45, 462);
			this.labelPairParameters.Name = "labelPairParameters";
			this.labelPairParameters.Size = new System.Drawing.Size(133, 16);
			this.labelPairParameters.TabIndex = 14;
			this.labelPairParameters.Text = "Pair Parameters:";
			this.labelPairParameters.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelpp
			// 
			this.labelpp.Location = new System.Drawing.Point(45, 361);
			this.labelpp.Name = "labelpp";
			this.labelpp.Size = new System.Drawing.Size(327, 16);
			this.labelpp.TabIndex = 13;
			this.labelpp.Text = "This database contains definition for (may not have data):";
			this.labelpp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelDC
			// 
			this.labelDC.Location = new System.Drawing.Point(45, 221);
			this.labelDC.Name = "labelDC";
			this.labelDC.Size = new System.Drawing.Size(218, 16);
			this.labelDC.TabIndex = 12;
			this.labelDC.Text = "This database contains data for:";
			this.labelDC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelParameters
			// 
			this.labelParameters.Location = new System.Drawing.Point(45, 427);
			this.labelParameters.Name = "labelParameters";
			this.labelParameters.Size = new System.Drawing.Size(133, 16);
			this.labelParameters.TabIndex = 11;
			this.labelParameters.Text = "Binary Parameters:";
			this.labelParameters.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelProperties
			// 
			this.labelProperties.Location = new System.Drawing.Point(45, 390);
			this.labelProperties.Name = "labelProperties";
			this.labelProperties.Size = new System.Drawing.Size(133, 16);
			this.labelProperties.TabIndex = 10;
			this.labelProperties.Text = "Pure Properties:";
			this.labelProperties.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxParameters
			// 
			this.textBoxParameters.Location = new System.Drawing.Point(184, 427);
			this.textBoxParameters.Name = "textBoxParameters";
			this.textBoxParameters.Size = new System.Drawing.Size(232, 20);
			this.textBoxParameters.TabIndex = 9;
			// 
			// textBoxProperties
			// 
			this.textBoxProperties.Location = new System.Drawing.Point(184, 390);
			this.textBoxProperties.Name = "textBoxProperties";
			this.textBoxProperties.Size = new System.Drawing.Size(232, 20);
			this.textBoxProperties.TabIndex = 8;
			// 
			// textBoxCompounds
			// 
			this.textBoxCompounds.Location = new System.Drawing.Point(184, 285);
			this.textBoxCompounds.Name = "textBoxCompounds";
			this.textBoxCompounds.Size = new System.Drawing.Size(232, 20);
			this.textBoxCompounds.TabIndex = 7;
			// 
			// textBoxDatabanks
			// 
			this.textBoxDatabanks.Location = new System.Drawing.Point(184, 250);
			this.textBoxDatabanks.Name = "textBoxDatabanks";
			this.textBoxDatabanks.Size = new System.Drawing.Size(232, 20);
			this.textBoxDatabanks.TabIndex = 6;
			// 
			// textBoxReactions
			// 
			this.textBoxReactions.Location = new System.Drawing.Point(184, 320);
			this.textBoxReactions.Name = "textBoxReactions";
			this.textBoxReactions.Size = new System.Drawing.Size(232, 20);
			this.textBoxReactions.TabIndex = 19;
			// 
			// textBoxDescription
			// 
			this.textBoxDescription.Location = new System.Drawing.Point(184, 71);
			this.textBoxDescription.MaxLength = 256;
			this.textBoxDescription.Multiline = true;
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.Size = new System.Drawing.Size(232, 91);
			this.textBoxDescription.TabIndex = 5;
			// 
			// labelCompounds
			// 
			this.labelCompounds.Location = new System.Drawing.Point(45, 285);
			this.labelCompounds.Name = "labelCompounds";
			this.labelCompounds.Size = new System.Drawing.Size(133, 16);
			this.labelCompounds.TabIndex = 4;
			this.labelCompounds.Text = "Compounds:";
			this.labelCompounds.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelDatabanks
			// 
			this.labelDatabanks.Location = new System.Drawing.Point(45, 250);
			this.labelDatabanks.Name = "labelDatabanks";
			this.labelDatabanks.Size = new System.Drawing.Size(133, 16);
			this.labelDatabanks.TabIndex = 3;
			this.labelDatabanks.Text = "Databanks:";
			this.labelDatabanks.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelReactions
			// 
			this.labelReactions.Location = new System.Drawing.Point(45, 320);
			this.labelReactions.Name = "labelReactions";
			this.labelReactions.Size = new System.Drawing.Size(133, 16);
			this.labelReactions.TabIndex = 18;
			this.labelReactions.Text = "Reactions:";
			this.labelReactions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelDescription
			// 
			this.labelDescription.Location = new System.Drawing.Point(45, 71);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(133, 20);
			this.labelDescription.TabIndex = 2;
			this.labelDescription.Text = "Description:";
			this.labelDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelDescription.Click += new System.EventHandler(this.labelDescription_Click);
			// 
			// comboBoxDatabase
			// 
			this.comboBoxDatabase.Location = new System.Drawing.Point(184, 32);
			this.comboBoxDatabase.Name = "comboBoxDatabase";
			this.comboBoxDatabase.Size = new System.Drawing.Size(232, 21);
			this.comboBoxDatabase.TabIndex = 1;
			this.comboBoxDatabase.SelectedIndexChanged += new System.EventHandler(this.comboBoxDatabase_SelectedIndexChanged);
			// 
			// labelDatabase
			// 
			this.labelDatabase.Location = new System.Drawing.Point(45, 32);
			this.labelDatabase.Name = "labelDatabase";
			this.labelDatabase.Size = new System.Drawing.Size(133, 21);
			this.labelDatabase.TabIndex = 0;
			this.labelDatabase.Text = "Database:";
			this.labelDatabase.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ApedDatabasesCtl
			// 
			this.Controls.Add(this.groupBoxApedDatabases);
			this.Name = "ApedDatabasesCtl";
			this.Size = new System.Drawing.Size(504, 557);
			this.Resize += new System.EventHandler(this.OnResize);
			this.groupBoxApedDatabases.ResumeLayout(false);
			this.groupBoxApedDatabases.PerformLayout();
			this.ResumeLayout(false);

		}		
		#endregion
		/// <summary>
		/// Setting it enables or disables the summary text boxes, while the combo box stays enabled
		/// so a database can still be chosen. textBoxVersion is not touched here;
		/// SetDatabaseInformation disables it whenever it shows it.
		/// </summary>
		public bool IsReadOnly
		{
			get {return myIsReadOnly;}
			set 
			{
				myIsReadOnly = value;
				textBoxDescription.Enabled = !value;
				textBoxDescription.Enabled = !value;
				textBoxDatabanks.Enabled = !value;
				textBoxCompounds.Enabled = !value;
				textBoxReactions.Enabled = !value;
				textBoxProperties.Enabled = !value;
				textBoxParameters.Enabled = !value;
				textBoxPairParameters.Enabled = !value;
				textBoxTernaryParameters.Enabled = !value;
			}
		}

		/// <summary>
		/// apedDatabases must not be null and each value must be an IApedDatabase, or the loop
		/// throws. Names are added in the list's key order, not sorted by name.
		/// </summary>
		public void SetApedDatabases(System.Collections.SortedList apedDatabases,string selectedDatabase)
		{
			myApedDatabases=apedDatabases;

			// Clearing drops the selection, so setting SelectedIndex below is a change and raises
			// SelectedIndexChanged, which fills the summary.
			comboBoxDatabase.Items.Clear();
			foreach(IApedDatabase apedDatabase in myApedDatabases.Values)
			{
				comboBoxDatabase.Items.Add(apedDatabase.Name);
			}
			if(comboBoxDatabase.Items.Count>0)
			{
                // The previous name is looked up again only when the caller asks again for the name
                // that was last selected; otherwise the first entry is chosen. An empty list
                // leaves nothing selected and the fields unchanged.
                if (!string.IsNullOrEmpty(selectedDatabase) && myName == selectedDatabase)
                {
                    // IndexOf returns -1 when that name is no longer in the list, and the first
                    // entry is then used.
                    int index = comboBoxDatabase.Items.IndexOf(selectedDatabase);
                    comboBoxDatabase.SelectedIndex = index >= 0 ? index : 0;
                }
                else
                {
				    comboBoxDatabase.SelectedIndex=0;
                }
			}
		}

		/// <summary>
		/// Returns early when nothing is selected. Index and name are recorded first, so myName
		/// holds the new choice even if the lookup fails. Any exception is shown in a message box
		/// and leaves the fields as far as they were filled.
		/// </summary>
		private void comboBoxDatabase_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(comboBoxDatabase.SelectedItem==null)
			{
				return;
			}

			try
			{
				myIndex = comboBoxDatabase.SelectedIndex;
				myName = comboBoxDatabase.SelectedItem.ToString();
				string apedDatabaseName=comboBoxDatabase.SelectedItem.ToString();
				// An empty item name leaves all fields untouched.
				if(apedDatabaseName!="")
				{
					IApedDatabase apedDatabase;
					GetApedDatabase(apedDatabaseName,out apedDatabase);

					if(apedDatabase!=null)
					{
						SetDatabaseInformation(apedDatabase);
						textBoxDescription.Text=apedDatabase.Database.Description;
					}
					else//default database in APED
					{
						// No list entry has this name, so only the description is replaced with a
						// fixed text. The count boxes keep their previous values.
						textBoxDescription.Text="Aspen Physical Properties Database";			
					}
				}
			}
			catch(System.Exception ex)
			{
				MessageBox.Show(ex.Message,"APED",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
			}

		}
		/// <summary>
		/// Linear scan of the list values with an ordinal, case-sensitive name match. When names
		/// repeat, the first match wins; when none match, the out value stays null.
		/// </summary>
		private void GetApedDatabase(string apedDatabaseName,out IApedDatabase apedDatabase1)
		{
			apedDatabase1=null;
			foreach(IApedDatabase apedDatabase in myApedDatabases.Values)
			{
				if(apedDatabase.Name==apedDatabaseName)
				{
					apedDatabase1=apedDatabase;
					break;
				}
			}
		}
		/// <summary>
		/// Fills the version, databank, compound and reaction boxes, then the four count rows.
		/// Nothing is written when Database is null.
		/// </summary>
		private void SetDatabaseInformation(IApedDatabase apedDatabase)
		{
			// Read before GetAllInformation runs, so the null check and version below use the
			// value from before that call. The reaction lookup reads apedDatabase.Database again.
			IDatabase database = apedDatabase.Database;
			// ApedUtils.GetAllInformation runs only while bSetup is false.
			if (!apedDatabase.bSetup)
			{
				ApedUtils.GetAllInformation(database, apedDatabase);
			}
			if(database!=null)
			{
				int version=database.Version;
				// A version of 0 hides the version row. Any other value must be a key of
				// GlobalControl.APVersions, whose entry supplies the shown text.
				if(version!=0)
				{
					SortedList apenVersions=GlobalControl.APVersions;
					textBoxVersion.Text = apenVersions[version].ToString();
					textBoxVersion.Enabled=false;
					labelVersion.Visible=true;
					textBoxVersion.Visible=true;
				}
				else
				{
					labelVersion.Visible=false;
					textBoxVersion.Visible=false;
				}
				IDatabankCollection databanks=(IDatabankCollection)apedDatabase.Databanks;
				// A null or empty databank collection shows a blank box rather than 0.
				if(databanks!=null && databanks.Count>0)
				{
					textBoxDatabanks.Text=databanks.Count.ToString();
				}
				else
				{
					textBoxDatabanks.Text="";
				}

				int nCompounds=apedDatabase.CompoundIds;
				// A compound count of 0 likewise shows a blank box.
				if(nCompounds!=0)
				{
					textBoxCompounds.Text=nCompounds.ToString();
				}
				else
				{
					textBoxCompounds.Text="";
				}
				// Reactions are counted only when three conditions hold: the database implements
				// ISupportsReactions, it has a reaction manager, and its DatabaseVersion differs
				// from the value tested below. Otherwise the count stays 0 and the box is blank.
				ISupportsReactions reactionsDatabase=apedDatabase.Database as ISupportsReactions;
	            IReactionManager reactionManager=null;
                int nAllReactions=0;
                ArrayList databankNames=new ArrayList();
			    if (reactionsDatabase != null)
			    {
				    reactionManager=reactionsDatabase.ReactionManager;
                if (reactionManager != null && apedDatabase.Database.DatabaseVersion != 2006)
				    {
                        reactionManager.GetAllReactionsCount(null, ref nAllReactions);
				    }
			    }
                
                if (nAllReactions != 0)
                {
                    textBoxReactions.Text = nAllReactions.ToString();
                }
                else
                {
                    textBoxReactions.Text = "";
                }

				int nProperties=0;
				int nParameters=0;
                int nPairParameters = 0;
                int nTernaryParameters = 0;
				// A null collection counts as 0; a non-null one must implement ICollection for its
				// count to be read.
				if(apedDatabase.UnaryProperties!=null)
				{
					nProperties=((ICollection)apedDatabase.UnaryProperties).Count;
				}
				if(apedDatabase.BinaryParameters!=null)
				{
					nParameters=((ICollection)apedDatabase.BinaryParameters).Count;
				}
				if (apedDatabase.PairParameters != null)
				{
					nPairParameters = ((ICollection)apedDatabase.PairParameters).Count;
				}
                if (apedDatabase.TernaryParameters != null)
                {
                    nTernaryParameters = ((ICollection)apedDatabase.TernaryParameters).Count;
                }
               
				// All four rows are first reset to their default labels and shown. The branches
				// below write the nonzero counts into the topmost rows in the order pure, binary,
				// pair, ternary, skipping zeros, and hide the unused rows, whose boxes keep their
				// earlier text. Example: pure 0, binary 5, pair 0, ternary 3 puts "Binary
				// Parameters" 5 in row one and "Ternary Parameters" 3 in row two, and hides rows
				// three and four.
				labelpp.Visible = true;
				labelProperties.Text = "Pure Properties:";
				labelProperties.Visible = true;
				textBoxProperties.Visible = true;
				labelParameters.Text = "Binary Parameters:";
				labelParameters.Visible = true;
				textBoxParameters.Visible = true;
				labelPairParameters.Text = "Pair Parameters:";
				labelPairParameters.Visible = true;
				textBoxPairParameters.Visible = true;
				labelTernaryParameters.Text = "Ternary Parameters:";
				labelTernaryParameters.Visible = true;
				textBoxTernaryParameters.Visible = true;
				// Pure properties present: they take row one, and the rest fill from row two.
				if(nProperties>0)//pure properties
				{
					textBoxProperties.Text=nProperties.ToString();

					// Binary parameters present: they take row two, and pair and ternary fill rows
					// three and four.
					if(nParameters>0)//pre-computed parameters
					{
						textBoxParameters.Text=nParameters.ToString();
                        if (nPairParameters > 0) //pair parameters
                        {
                            textBoxPairParameters.Text = nPairParameters.ToString();
                            if (nTernaryParameters > 0) //ternary parameters
                            {
                                textBoxTernaryParameters.Text = nTernaryParameters.ToString();
                            }
                            else
                            {
                                labelTernaryParameters.Visible = false;
                                textBoxTernaryParameters.Visible = false;
                            }
                        }
                        else //pair parameters
                        {
                            // No pair parameters: ternary moves up into row three and row four is
                            // hidden.
                            if (nTernaryParameters > 0) //ternary parameters
                            {
                                labelPairParameters.Text = "Ternary Parameters";
                                textBoxPairParameters.Text = nTernaryParameters.ToString();

                                labelTernaryParameters.Visible = false;
                                textBoxTernaryParameters.Visible = false;
                            }
                            else
                            {
                                labelPairParameters.Visible = false;
                                textBoxPairParameters.Visible = false;

                                labelTernaryParameters.Visible = false;
                                textBoxTernaryParameters.Visible = false;
                            }
                        }
					}
                    else //parameters
                    {
                        // No binary parameters: pair takes row two if present. When pair is also
                        // zero, ternary moves up into row two.
                        if (nPairParameters > 0) //pair parameters
                        {
                            labelParameters.Text = "Pair Parameters";
                            textBoxParameters.Text = nPairParameters.ToString();
                            if (nTernaryParameters > 0) //ternary parameters
                            {
                                labelPairParameters.Text = "Ternary Parameters";
                                textBoxPairParameters.Text = nTernaryParameters.ToString();

                                labelTernaryParameters.Visible = false;
                                textBoxTernaryParameters.Visible = false;
                            }
                            else
                            {
                                labelPairParameters.Visible = false;
                                textBoxPairParameters.Visible = false;

                                labelTernaryParameters.Visible = false;
                                textBoxTernaryParameters.Visible = false;
                            }
                        }
                        else //pair parameters
                        {
                            if (nTernaryParameters > 0) //ternary parameters
                            {
                                labelParameters.Text = "Ternary Parameters";
                                textBoxParameters.Text = nTernaryParameters.ToString();

                                labelPairParameters.Visible = false;
                                textBoxPairParameters.Visible = false;

                                labelTernaryParameters.Visible = false;
                                textBoxTernaryParameters.Visible = false;
                            }
                            else
                            {
                                labelParameters.Visible = false;
                                textBoxParameters.Visible = false;

                                labelPairParameters.Visible = false;
                                textBoxPairParameters.Visible = false;

                                labelTernaryParameters.Visible = false;
                                textBoxTernaryParameters.Visible = false;
                            }
                        }
                    }
				}
				else//properties
				{
					// No pure properties: binary, if present, moves into row one and every later
					// category shifts up a row.
					if(nParameters>0)//pre-computed parameters
					{
						labelProperties.Text="Binary Parameters";
						textBoxProperties.Text=nParameters.ToString();
                        if (nPairParameters > 0) //pair parameters
                        {
                            labelParameters.Text = "Pair Parameters";
                            textBoxParameters.Text = nPairParameters.ToString();
                            if (nTernaryParameters > 0) //ternary parameters
                            {
                                labelPairParameters.Text = "Ternary Parameters";
                                textBoxPairParameters.Text = nTernaryParameters.ToString();

                                labelTernaryParameters.Visible = false;
                                textBoxTernaryParameters.Visible = false;
                            }
                            else
                            {
                                labelPairParameters.Visible = false;
                                textBoxPairParameters.Visible = false;

                                labelTernaryParameters.Visible = false;
                                textBoxTernaryParameters.Visible = false;
                            }
                        }
                        else //pair parameters
                        {
                            if (nTernaryParameters > 0) //ternary parameters
                            {
                                labelParameters.Text = "Ternary Parameters";
                                textBoxParameters.Text = nTernaryParameters.ToString();
                                labelPairParameters.Visible = false;
                                textBoxPairParameters.Visible = false;

                                labelTernaryParameters.Visible = false;
                                textBoxTernaryParameters.Visible = false;
                            }
                            else
                            {
                                labelParameters.Visible = false;
                                textBoxParameters.Visible = false;
                                labelPairParameters.Visible = false;
                                textBoxPairParameters.Visible = false;

                                labelTernaryParameters.Visible = false;
                                textBoxTernaryParameters.Visible = false;
                            }
                        }
					}
					else//pair parameters
					{
						// Neither pure nor binary: pair, if present, takes row one and ternary row
						// two.
						if(nPairParameters>0)//pair parameters
						{
							labelProperties.Text="Pair Parameters";
							textBoxProperties.Text=nPairParameters.ToString();
                            if (nTernaryParameters > 0) //ternary parameters
                            {
                                labelParameters.Text = "Ternary Parameters";
                                textBoxParameters.Text = nTernaryParameters.ToString();
                                labelPairParameters.Visible = false;
                                textBoxPairParameters.Visible = false;

                                labelTernaryParameters.Visible = false;
                                textBoxTernaryParameters.Visible = false;
                            }
                            else
                            {
                                labelParameters.Visible = false;
                                textBoxParameters.Visible = false;
                                labelPairParameters.Visible = false;
                                textBoxPairParameters.Visible = false;

                                labelTernaryParameters.Visible = false;
                                textBoxTernaryParameters.Visible = false;
                            }
						}
                        else//ternary parameters
                        {
                            // Only ternary parameters: they take row one and the other rows are
                            // hidden.
                            if (nTernaryParameters > 0)//ternary 
                            {
                                labelProperties.Text="Ternary Parameters";
                                textBoxProperties.Text=nTernaryParameters.ToString();
                                labelParameters.Visible = false;
                                textBoxParameters.Visible = false;
                                labelPairParameters.Visible = false;
                                textBoxPairParameters.Visible = false;
                                labelTernaryParameters.Visible = false;
                                textBoxTernaryParameters.Visible = false;
                            }
                            else
                            {
                                // All four counts are zero, so the heading line above the rows is
                                // hidden too.
                                labelpp.Visible = false;
                                labelProperties.Visible = false;
                                textBoxProperties.Visible = false;
                                labelParameters.Visible = false;
                                textBoxParameters.Visible = false;
                                labelPairParameters.Visible = false;
                                textBoxPairParameters.Visible = false;

                                labelTernaryParameters.Visible = false;
                                textBoxTernaryParameters.Visible = false;
                            }
                        }
					}
				}
			}
		}

        private void labelDescription_Click(object sender, EventArgs e)
        {

        }

	}
}
