/*
 * A Windows Forms user control that shows a summary of one database object: its name, description,
 * schema version, and counts of databanks, compounds, reactions, pure properties and binary, pair
 * and ternary parameters. The constructor builds the child controls and then records their
 * starting bounds as fractions of the control's size. OnResize passes those fractions to
 * ApedGlobal.ResizeControls to rescale the children, and it grows the control back if it is made
 * smaller than its starting size. SetApedDatabase stores the object and fills the fields.
 * SetDatabaseInformation packs the nonzero property and parameter counts into the top rows and
 * hides the rows left over. ToggleDescription and the Submit button let the user edit the
 * description and write it back through the database.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	public class ApedDatabaseCtl : System.Windows.Forms.UserControl
	{

		#region Windows Designer Variables

		private System.Windows.Forms.Label labelDatabase;
		private System.Windows.Forms.Label labelDescription;
		private System.Windows.Forms.Label labelDatabanks;
		private System.Windows.Forms.Label labelCompounds;
		private System.Windows.Forms.Label labelReactions;
		private System.Windows.Forms.TextBox textBoxDescription;
		private System.Windows.Forms.TextBox textBoxDatabanks;
		private System.Windows.Forms.TextBox textBoxCompounds;
		private System.Windows.Forms.TextBox textBoxReactions;
		private System.Windows.Forms.GroupBox groupBoxApedDatabase;
		private System.Windows.Forms.TextBox textBoxDatabase;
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

		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Set by SetApedDatabase. submitButton_Click reads it without a null check, so this must
		/// be set before Submit can be clicked.
		/// </summary>
		private IApedDatabase myApedDatabase;
        private TextBox textBoxVersion;
        private Label labelVersion;
        /// <summary>
        /// Backing field for IsReadOnly. The setter also changes the Enabled state of the editable
        /// fields.
        /// </summary>
        private bool myIsReadOnly;
        private Button submitButton;

		#endregion

		#region Windows Designer Methods

		/// <summary>
		/// Save the original bounds of the form and its controls
		/// </summary>
		private void SaveOrigBounds()
		{
			// m_prevBounds starts equal to the starting bounds, so a first Resize event with an
			// unchanged size returns early in OnResize.
			m_initBounds = Bounds;
			m_prevBounds = m_initBounds;
			controlIndexs = new SortedList();
			controlBounds = new SortedList();
			// This holds only the direct children. After InitializeComponent that is the single
			// group box, so every array below has one element.
			controls = Controls;
			controlLefts   = new double[controls.Count];
			controlWidths  = new double[controls.Count];
			controlRights  = new double[controls.Count];
			controlTops    = new double[controls.Count];
			controlHeights = new double[controls.Count];
			controlBottoms = new double[controls.Count];
			int width   = Bounds.Width;
			int height  = Bounds.Height;
			int index   = 0;
			foreach (System.Windows.Forms.Control control in controls)
			{
				int tabIndex = control.TabIndex;
				// The lookups are keyed by TabIndex. SortedList.Add throws on a duplicate key, so
				// direct children must have distinct TabIndex values.
				controlIndexs.Add(tabIndex, index);
				controlBounds.Add(tabIndex, control.Bounds);
				// Each edge is stored as a fraction of the control's size. For the group box at
				// 8,8 sized 488x527 inside 504x552, left and right are each 8/504 ≈ 0.016, width
				// is 488/504 ≈ 0.968, top is 8/552 ≈ 0.014, height is 527/552 ≈ 0.955, and bottom
				// is 17/552 ≈ 0.031.
				controlLefts[index]  = (double) control.Left/ width;
				controlWidths[index] = (double) control.Width/ width;
				controlRights[index] = (double) (width - control.Left - control.Width)/ width;
				controlTops[index]   = (double) control.Top/ height;
				controlHeights[index]= (double) control.Height/ height;
				controlBottoms[index]= (double) (height - control.Top - control.Height)/ height;
				index = index + 1;
			}
		}

		/// <summary>
		/// Reset the size of the controls on resizing the form
		/// </summary>
		private void OnResize(object sender, System.EventArgs e)
		{
			// looks like once a control gets resized through ApedGlobal.ResizeControls, the OnResize event is fired again.
			// we will only need to resize it when it has been manually resized by the user...
			Rectangle b = Bounds;
			if (b.Height == m_prevBounds.Height && b.Width == m_prevBounds.Width) return;
			
			// Height and width are each clamped to their starting values, so the control never
			// stays smaller than the size it was designed at.
			if (b.Height < m_initBounds.Height)
			{
				SetBounds(Bounds.Left, Bounds.Top, Bounds.Width, m_initBounds.Height, System.Windows.Forms.BoundsSpecified.Height);
			}
			if (b.Width < m_initBounds.Width)
			{
				SetBounds(Bounds.Left, Bounds.Top, m_initBounds.Width, Bounds.Height, System.Windows.Forms.BoundsSpecified.Width);
			}
			// This is recorded after clamping, so a later event that reports the same clamped size
			// returns early at the size check above.
			m_prevBounds = Bounds;
			// The list is null only before SaveOrigBounds has run, so resizing waits until the
			// fractions exist.
			if (controls != null)
			{
				ApedGlobal.ResizeControls(this, controls, controlIndexs, controlBounds, controlLefts, controlWidths, 
					controlRights, controlTops, controlHeights, controlBottoms);
				Refresh();
			}
		}

		private Rectangle m_initBounds;
		private Rectangle m_prevBounds;
		private Control.ControlCollection controls;
		/// <summary>
		/// Maps each child's TabIndex to its position in the parallel fraction arrays below.
		/// </summary>
		private SortedList controlIndexs;
		/// <summary>
		/// Holds each child's starting Rectangle, keyed by TabIndex.
		/// </summary>
		private SortedList controlBounds;
		/// <summary>
		/// These six arrays are parallel and indexed by a child's position in controls. Each value
		/// is a fraction of the control's starting width or height.
		/// </summary>
		private double[] controlLefts;
		private double[] controlWidths;
		private double[] controlRights;
		private double[] controlTops;
		private double[] controlHeights;
		private double[] controlBottoms;
		
		#endregion

		
		public ApedDatabaseCtl()
		{
			InitializeComponent();
			// This must follow InitializeComponent, because it reads the child controls and the
			// 504x552 size that method sets.
			SaveOrigBounds();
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
            this.groupBoxApedDatabase = new System.Windows.Forms.GroupBox();
            this.submitButton = new System.Windows.Forms.Button();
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
            this.textBoxDatabase = new System.Windows.Forms.TextBox();
            this.labelDatabase = new System.Windows.Forms.Label();
            this.groupBoxApedDatabase.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxApedDatabase
            // 
            this.groupBoxApedDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxApedDatabase.Controls.Add(this.submitButton);
            this.groupBoxApedDatabase.Controls.Add(this.textBoxVersion);
            this.groupBoxApedDatabase.Controls.Add(this.labelVersion);
            this.groupBoxApedDatabase.Controls.Add(this.textBoxTernaryParameters);
            this.groupBoxApedDatabase.Controls.Add(this.labelTernaryParameters);
            this.groupBoxApedDatabase.Controls.Add(this.textBoxPairParameters);
            this.groupBoxApedDatabase.Controls.Add(this.labelPairParameters);
            this.groupBoxApedDatabase.Controls.Add(this.labelpp);
            this.groupBoxApedDatabase.Controls.Add(this.labelDC);
            this.groupBoxApedDatabase.Controls.Add(this.labelParameters);
            this.groupBoxApedDatabase.Controls.Add(this.labelProperties);
            this.groupBoxApedDatabase.Controls.Add(this.textBoxParameters);
            this.groupBoxApedDatabase.Controls.Add(this.textBoxProperties);
            this.groupBoxApedDatabase.Controls.Add(this.textBoxCompounds);
            this.groupBoxApedDatabase.Controls.Add(this.textBoxDatabanks);
            this.groupBoxApedDatabase.Controls.Add(this.textBoxReactions);
            this.groupBoxApedDatabase.Controls.Add(this.textBoxDescription);
            this.groupBoxApedDatabase.Controls.Add(this.labelCompounds);
            this.groupBoxApedDatabase.Controls.Add(this.labelDatabanks);
            this.groupBoxApedDatabase.Controls.Add(this.labelReactions);
            this.groupBoxApedDatabase.Controls.Add(this.labelDescription);
            this.groupBoxApedDatabase.Controls.Add(this.textBoxDatabase);
            this.groupBoxApedDatabase.Controls.Add(this.labelDatabase);
            this.groupBoxApedDatabase.Location = new System.Drawing.Point(8, 8);
            this.groupBoxApedDatabase.Name = "groupBoxApedDatabase";
            this.groupBoxApedDatabase.Size = new System.Drawing.Size(488, 527);
            this.groupBoxApedDatabase.TabIndex = 0;
            this.groupBoxApedDatabase.TabStop = false;
            this.groupBoxApedDatabase.Text = "Aspen Physical Properties Databases";
            // 
            // submitButton
            // 
            this.submitButton.Location = new System.Drawing.Point(423, 70);
            this.submitButton.Name = "submitButton";
            this.submitButton.Size = new System.Drawing.Size(52, 21);
            this.submitButton.TabIndex = 22;
            this.submitButton.Text = "Submit";
            this.submitButton.UseVisualStyleBackColor = true;
            this.submitButton.Visible = false;
            this.submitButton.Click += new System.EventHandler(this.submitButton_Click);
            // 
            // textBoxVersion
            // 
            this.textBoxVersion.Location = new System.Drawing.Point(185, 176);
            this.textBoxVersion.Name = "textBoxVersion";
            this.textBoxVersion.Size = new System.Drawing.Size(232, 20);
            this.textBoxVersion.TabIndex = 21;
            // 
            // labelVersion
            // 
            this.labelVersion.Location = new System.Drawing.Point(52, 179);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(117, 17);
            this.labelVersion.TabIndex = 20;
            this.labelVersion.Text = "Schema Version:";
            // 
            // textBoxTernaryParameters
            // 
            this.textBoxTernaryParameters.Location = new System.Drawing.Point(185, 492);
            this.textBoxTernaryParameters.Name = "textBoxTernaryParameters";
            this.textBoxTernaryParameters.Size = new System.Drawing.Size(232, 20);
            this.textBoxTernaryParameters.TabIndex = 17;
            // 
            // labelTernaryParameters
            // 
            this.labelTernaryParameters.Location = new System.Drawing.Point(52, 492);
            this.labelTernaryParameters.Name = "labelTernaryParameters";
            this.labelTernaryParameters.Size = new System.Drawing.Size(125, 16);
            this.labelTernaryParameters.TabIndex = 16;
            this.labelTernaryParameters.Text = "Ternary Parameters:";
            this.labelTernaryParameters.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxPairParameters
            // 
            this.textBoxPairParameters.Location = new System.Drawing.Point(185, 455);
            this.textBoxPairParameters.Name = "textBoxPairParameters";
            this.textBoxPairParameters.Size = new System.Drawing.Size(232, 20);
            this.textBoxPairParameters.TabIndex = 15;
            // 
            // labelPairParameters
            // 
            this.labelPairParameters.Location = new System.Drawing.Point(52, 455);
            this.labelPairParameters.Name = "labelPairParameters";
            this.labelPairParameters.Size = new System.Drawing.Size(125, 16);
            this.labelPairParameters.TabIndex = 14;
            this.labelPairParameters.Text = "Pair Parameters:";
            this.labelPairParameters.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelpp
            // 
            this.labelpp.Location = new System.Drawing.Point(52, 354);
            this.labelpp.Name = "labelpp";
            this.labelpp.Size = new System.Drawing.Size(327, 16);
            this.labelpp.TabIndex = 13;
            this.labelpp.Text = "This database contains definition for (may not have data):";
            this.labelpp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelDC
            // 
            this.labelDC.Location = new System.Drawing.Point(52, 214);
            this.labelDC.Name = "labelDC";
            this.labelDC.Size = new System.Drawing.Size(218, 16);
            this.labelDC.TabIndex = 12;
            this.labelDC.Text = "This database contains data for:";
            this.labelDC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelParameters
            // 
            this.labelParameters.Location = new System.Drawing.Point(52, 420);
            this.labelParameters.Name = "labelParameters";
            this.labelParameters.Size = new System.Drawing.Size(125, 16);
            this.labelParameters.TabIndex = 11;
            this.labelParameters.Text = "Binary Parameters:";
            this.labelParameters.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelParameters.Click += new System.EventHandler(this.labelParameters_Click);
            // 
            // labelProperties
            // 
            this.labelProperties.Location = new System.Drawing.Point(52, 383);
            this.labelProperties.Name = "labelProperties";
            this.labelProperties.Size = new System.Drawing.Size(125, 16);
            this.labelProperties.TabIndex = 10;
            this.labelProperties.Text = "Pure Properties:";
            this.labelProperties.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxParameters
            // 
            this.textBoxParameters.Location = new System.Drawing.Point(185, 420);
            this.textBoxParameters.Name = "textBoxParameters";
            this.textBoxParameters.Size = new System.Drawing.Size(232, 20);
            this.textBoxParameters.TabIndex = 9;
            // 
            // textBoxProperties
            // 
            this.textBoxProperties.Location = new System.Drawing.Point(185, 383);
            this.textBoxProperties.Name = "textBoxProperties";
            this.textBoxProperties.Size = new System.Drawing.Size(232, 20);
            this.textBoxProperties.TabIndex = 8;
            // 
            // textBoxCompounds
            // 
            this.textBoxCompounds.Location = new System.Drawing.Point(185, 278);
            this.textBoxCompounds.Name = "textBoxCompounds";
            this.textBoxCompounds.Size = new System.Drawing.Size(232, 20);
            this.textBoxCompounds.TabIndex = 7;
            // 
            // textBoxDatabanks
            // 
            this.textBoxDatabanks.Location = new System.Drawing.Point(185, 243);
            this.textBoxDatabanks.Name = "textBoxDatabanks";
            this.textBoxDatabanks.Size = new System.Drawing.Size(232, 20);
            this.textBoxDatabanks.TabIndex = 6;
            // 
            // textBoxReactions
            // 
            this.textBoxReactions.Location = new System.Drawing.Point(185, 313);
            this.textBoxReactions.Name = "textBoxReactions";
            this.textBoxReactions.Size = new System.Drawing.Size(232, 20);
            this.textBoxReactions.TabIndex = 19;
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Enabled = false;
            this.textBoxDescription.Location = new System.Drawing.Point(185, 69);
            this.textBoxDescription.MaxLength = 256;
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(232, 91);
            this.textBoxDescription.TabIndex = 5;
            // 
            // labelCompounds
            // 
            this.labelCompounds.Location = new System.Drawing.Point(52, 278);
            this.labelCompounds.Name = "labelCompounds";
            this.labelCompounds.Size = new System.Drawing.Size(117, 16);
            this.labelCompounds.TabIndex = 4;
            this.labelCompounds.Text = "Compounds:";
            this.labelCompounds.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelDatabanks
            // 
            this.labelDatabanks.Location = new System.Drawing.Point(52, 243);
            this.labelDatabanks.Name = "labelDatabanks";
            this.labelDatabanks.Size = new System.Drawing.Size(117, 16);
            this.labelDatabanks.TabIndex = 3;
            this.labelDatabanks.Text = "Databanks:";
            this.labelDatabanks.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelReactions
            // 
            this.labelReactions.Location = new System.Drawing.Point(52, 313);
            this.labelReactions.Name = "labelReactions";
            this.labelReactions.Size = new System.Drawing.Size(117, 16);
            this.labelReactions.TabIndex = 18;
            this.labelReactions.Text = "Reactions:";
            this.labelReactions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelDescription
            // 
            this.labelDescription.Location = new System.Drawing.Point(52, 71);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(117, 16);
            this.labelDescription.TabIndex = 2;
            this.labelDescription.Text = "Description:";
            this.labelDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxDatabase
            // 
            this.textBoxDatabase.Location = new System.Drawing.Point(185, 32);
            this.textBoxDatabase.Name = "textBoxDatabase";
            this.textBoxDatabase.Size = new System.Drawing.Size(232, 20);
            this.textBoxDatabase.TabIndex = 1;
            this.textBoxDatabase.TextChanged += new System.EventHandler(this.textBoxDatabase_TextChanged);
            // 
            // labelDatabase
            // 
            this.labelDatabase.Location = new System.Drawing.Point(52, 32);
            this.labelDatabase.Name = "labelDatabase";
            this.labelDatabase.Size = new System.Drawing.Size(117, 16);
            this.labelDatabase.TabIndex = 0;
            this.labelDatabase.Text = "Database:";
            this.labelDatabase.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ApedDatabaseCtl
            // 
            this.Controls.Add(this.groupBoxApedDatabase);
            this.Name = "ApedDatabaseCtl";
            this.Size = new System.Drawing.Size(504, 552);
            this.Resize += new System.EventHandler(this.OnResize);
            this.groupBoxApedDatabase.ResumeLayout(false);
            this.groupBoxApedDatabase.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

        #region Property
        public bool IsReadOnly
        {
            get { return myIsReadOnly; }
            set
            {
                myIsReadOnly = value;
                // textBoxDescription is not included here. Its Enabled state is controlled only by
                // ToggleDescription and starts as false.
                textBoxDatabase.Enabled = !value;
                textBoxVersion.Enabled = !value;
                textBoxDatabanks.Enabled = !value;
                textBoxCompounds.Enabled = !value;
                textBoxReactions.Enabled = !value;
                textBoxProperties.Enabled = !value;
                textBoxParameters.Enabled = !value;
                textBoxPairParameters.Enabled = !value;
                textBoxTernaryParameters.Enabled = !value;
            }
        }
        #endregion

        #region Update methods

        /// <summary>
		/// Set Data members of class ApedDatabaseCtl given the IApedDatabase object
		/// </summary>
		/// <param name="apedDatabase">IApedDatabase object</param>
		public void SetApedDatabase(IApedDatabase apedDatabase)
		{
			// The argument and its Database are dereferenced here, so either one being null throws
			// before the null check in SetDatabaseInformation is reached.
			myApedDatabase = apedDatabase;
			
			textBoxDatabase.Text      = myApedDatabase.Name;
			textBoxDescription.Text   = myApedDatabase.Database.Description;

			SetDatabaseInformation(myApedDatabase);
		}

		/// <summary>
		/// Set ApedDatabase Information
		/// </summary>
		/// <param name="apedDatabase">IApedDatabase object</param>
		private void SetDatabaseInformation(IApedDatabase apedDatabase)
		{
			IDatabase database = apedDatabase.Database;
			
			// If bSetup is false, ApedUtils.GetAllInformation is called to fill the object before
			// any counts are read. This happens even when database is null.
			if (!apedDatabase.bSetup)  ApedUtils.GetAllInformation(database, apedDatabase);

			if (database != null)
			{
                int version = database.Version;
                // A version of 0 hides the whole row. Otherwise the number must be a key of
                // APVersions: for a missing key the SortedList indexer returns null and ToString
                // throws.
                if (version != 0)
                {
                    SortedList apVersions = GlobalControl.APVersions;
                    textBoxVersion.Text = apVersions[version].ToString();
                }
                else
                {
                    labelVersion.Visible = false;
                    textBoxVersion.Visible = false;
                }

				// Number of databanks
				IDatabankCollection databanks = apedDatabase.Databanks as IDatabankCollection;
				// The "as" cast means that a collection of another type, or a count of zero,
				// leaves the field blank rather than showing 0.
				if (databanks != null && databanks.Count > 0) textBoxDatabanks.Text = databanks.Count.ToString();
				else textBoxDatabanks.Text = "";	

				// Number of compounds
				int compoundCount = apedDatabase.CompoundIds;
				// A compound count of zero shows as a blank field.
				if (compoundCount != 0) textBoxCompounds.Text = compoundCount.ToString();
				else textBoxCompounds.Text = "";

				// Number of reactions
				ISupportsReactions sr = apedDatabase.Database as ISupportsReactions;
				IReactionManager reactionManager = null;
				int reactionCount = 0;
				ArrayList reactionIds = new ArrayList();
				// Reactions are counted only when the database supports reactions, its manager is
				// non-null and its version differs from APV20_NONE. In every other case
				// reactionCount stays 0 and the field is blank.
				if (sr != null)
				{
					reactionManager = sr.ReactionManager;
					if (reactionManager != null && apedDatabase.Database.DatabaseVersion != APRDBAdapterGlobal.APV20_NONE)
					{
						reactionManager.GetAllReactionsCount(null, ref reactionCount);
					}
				}
				if (reactionCount != 0) textBoxReactions.Text = reactionCount.ToString();
				else textBoxReactions.Text = "";

				// Number of Properties
				int numPureProperties = 0;
				int numBinaryParameters = 0;
				int numPairParameters = 0;
				int numTernaryParameters = 0;
				// Each collection is read through ICollection.Count, and a null collection counts
				// as 0.
				if (apedDatabase.UnaryProperties != null)    numPureProperties    = ((ICollection)apedDatabase.UnaryProperties).Count;
				if (apedDatabase.BinaryParameters != null)   numBinaryParameters  = ((ICollection)apedDatabase.BinaryParameters).Count;
				if (apedDatabase.PairParameters != null)     numPairParameters    = ((ICollection)apedDatabase.PairParameters).Count;
				if (apedDatabase.TernaryParameters != null)  numTernaryParameters = ((ICollection)apedDatabase.TernaryParameters).Count;

				// There are four display rows, Properties, Parameters, PairParameters and
				// TernaryParameters. Nonzero counts, in the order pure, binary, pair, ternary,
				// fill the rows from the top, relabeling a row when needed, and unused rows are
				// hidden. For example, pure 0, binary 5, pair 0 and ternary 2 shows "Binary
				// Parameters" 5 in the first row and "Ternary Parameters" 2 in the second, with
				// the last two rows hidden. Rows hidden or relabeled here are never restored, so a
				// repeat call starts from the state left by the earlier call.
				if (numPureProperties > 0)
				{
					textBoxProperties.Text = numPureProperties.ToString();
					if (numBinaryParameters > 0)
					{
						textBoxParameters.Text = numBinaryParameters.ToString();
						if (numPairParameters > 0)
						{
							textBoxPairParameters.Text = numPairParameters.ToString();
							if (numTernaryParameters > 0)
							{
								textBoxTernaryParameters.Text = numTernaryParameters.ToString();
							}
							else
							{
								labelTernaryParameters.Visible = false;
								textBoxTernaryParameters.Visible = false;
							}
						}
						else if (numTernaryParameters > 0)
						{
							// With binary counts present but no pair counts, the ternary count
							// moves up into the pair row.
							labelPairParameters.Text = "Ternary Parameters";
							textBoxPairParameters.Text = numTernaryParameters.ToString();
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
					else if(numPairParameters > 0)
					{
						// With no binary counts, the pair count takes the second row and the
						// ternary count moves up behind it.
						labelParameters.Text = "Pair Parameters";
						textBoxParameters.Text = numPairParameters.ToString();
						if (numTernaryParameters > 0)
						{
							labelPairParameters.Text = "Ternary Parameters";
							textBoxPairParameters.Text = numTernaryParameters.ToString();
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
					else if(numTernaryParameters > 0)
					{
						labelParameters.Text = "Ternary Parameters";
						textBoxParameters.Text = numTernaryParameters.ToString();
						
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
				else if(numBinaryParameters > 0)
				{
					// With no pure properties, the binary count takes the first row and the
					// remaining counts shift up one row each.
					labelProperties.Text = "Binary Parameters";
					textBoxProperties.Text = numBinaryParameters.ToString();
					
					if (numPairParameters > 0)
					{
						labelParameters.Text = "Pair Parameters";
						textBoxParameters.Text = numPairParameters.ToString();

						if (numTernaryParameters > 0)
						{
							labelPairParameters.Text = "Ternary Parameters";
							textBoxPairParameters.Text = numTernaryParameters.ToString();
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
					else if (numTernaryParameters > 0)
					{
						labelParameters.Text = "Ternary Parameters";
						textBoxParameters.Text = numTernaryParameters.ToString();
						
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
				else if(numPairParameters > 0)
				{
					// With no pure or binary counts, the pair count takes the first row.
					labelProperties.Text = "Pair Parameters";
					textBoxProperties.Text = numPairParameters.ToString();
						
					if (numTernaryParameters > 0)
					{
						labelParameters.Text = "Ternary Parameters";
						textBoxParameters.Text = numTernaryParameters.ToString();
						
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
				else if(numTernaryParameters > 0)
				{
					labelProperties.Text = "Ternary Parameters";
					textBoxProperties.Text = numTernaryParameters.ToString();
				}
				else 
				{
					// When there are no counts at all, the heading above the rows is hidden as
					// well.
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

		#endregion

		/// <summary>
		/// This handler is attached to TextChanged in InitializeComponent, so removing it also
		/// means removing that subscription.
		/// </summary>
		private void textBoxDatabase_TextChanged(object sender, EventArgs e)
		{
		
		}

		private void labelParameters_Click(object sender, EventArgs e)
		{
		
		}

        public void ToggleDescription(bool flag)
        {
            // true makes the description editable and shows an enabled Submit button, and false
            // reverses both.
            if (flag)
            {
                textBoxDescription.Enabled = true;
                submitButton.Visible = true;
                submitButton.Enabled = true;
            }
            else
            {
                textBoxDescription.Enabled = false;
                submitButton.Visible = false;
                submitButton.Enabled = false;
            }
        }

        private void submitButton_Click(object sender, EventArgs e)
        {
            // The description text is written back only through UpdateDatabaseDescription. On
            // false, the button and the editable box stay as they are, so the user can submit
            // again.
            if (myApedDatabase.Database.UpdateDatabaseDescription(textBoxDescription.Text))
            {
                submitButton.Visible = false;
                textBoxDescription.Enabled = false;
            }
        }

	}
}
