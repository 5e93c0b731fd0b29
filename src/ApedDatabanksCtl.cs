/*
 * A WinForms user control that shows summary facts about one database: its name, description,
 * schema version, and the counts of databanks, compounds, pure properties, and binary, pair and
 * ternary parameters. The caller hands over the database through SetApedDatabase, which fills the
 * name and description and then lets SetDatabaseInformation fill the version and counts, packing
 * nonzero counts into the first free rows. The constructor runs InitializeComponent and then
 * SaveOrigBounds, which records where each direct child sits as fractions of the control's size.
 * OnResize keeps the control at least that first size and passes those fractions to
 * ApedGlobal.ResizeControls.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;




namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Control to select or to specify Aped Database
	/// </summary>
	public class ApedDatabanksCtl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components;
		/// <summary>
		/// Set by SetApedDatabase; it stays null until that method is called.
		/// </summary>
		private IApedDatabase	myApedDatabase = null;
		private bool myIsReadOnly = false;
		private Label labelDatabase;
		private Label labelDescription;
		private Label labelDatabanks;
		private Label labelCompounds;
		private TextBox textBoxDescription;
		private TextBox textBoxDatabanks;
		private TextBox textBoxCompounds;
		private TextBox textBoxDatabase;
		private GroupBox groupBoxApedDatabase;
		private Label labelProperties;
		private Label labelParameters;
		private TextBox textBoxParameters;
		private TextBox textBoxProperties;
		private Label labelDC;
		private TextBox textBoxPairParameters;
		private Label labelPairParameters;
		private Label labelpp;
		private TextBox textBoxTernaryParameters;
		private Label labelTernaryParameters;

		/// <summary>
		/// The size captured by SaveOrigBounds, used by OnResize as the minimum width and height.
		/// </summary>
		private Rectangle m_initBounds;
		/// <summary>
		/// The size after the last handled resize, so events that leave width and height unchanged
		/// (for example a pure move) do no work.
		/// </summary>
		private Rectangle m_prevBounds;
		/// <summary>
		/// Only the direct children of this control; InitializeComponent adds just the group box
		/// here, so the arrays below hold one entry each.
		/// </summary>
		private Control.ControlCollection controls;
		/// <summary>
		/// Keyed by TabIndex. SortedList.Add throws on a duplicate key, so two direct children with
		/// the same TabIndex would make SaveOrigBounds fail.
		/// </summary>
		private SortedList	controlIndexs;
		private SortedList  controlBounds;
		/// <summary>
		/// Each array holds, per child in Controls order, a distance or size divided by the
		/// control's width or height at capture time.
		/// </summary>
		private double[] controlLefts;
		private double[] controlWidths;
		private double[] controlRights;
		private double[] controlTops;
		private double[] controlHeights;

		private TextBox textBoxVersion;
		private Label labelVersion;
		private double[] controlBottoms;


		/// <summary>
		/// Must run after InitializeComponent, since it reads the finished size and children. With
		/// the designer sizes (control 510x552, group box at 12,8 sized 486x530) it stores left
		/// 12/510≈0.024, width 486/510≈0.953, right 12/510, top 8/552≈0.014, height 530/552≈0.960,
		/// and bottom 14/552≈0.025.
		/// </summary>
		private void SaveOrigBounds()
		{
			// Save the original form size and create collections to hold the control bounds and indices
			m_initBounds = this.Bounds;
			m_prevBounds = m_initBounds;
			controlIndexs = new SortedList();
			controlBounds = new SortedList();
			
			controls = this.Controls;

			controlLefts = new double[controls.Count];
			controlWidths = new double[controls.Count];
			controlRights = new double[controls.Count];
			controlTops = new double[controls.Count];
			controlHeights = new double[controls.Count];
			controlBottoms = new double[controls.Count];

			int formWidth = this.Bounds.Width;
			int formHeight = this.Bounds.Height;

			int i=0;
			foreach(Control ctrl in controls)
			{
				int index = ctrl.TabIndex;
				controlIndexs.Add(index, i);
				controlBounds.Add(index, ctrl.Bounds);

				controlLefts[i] = (double)ctrl.Left / (double)formWidth;
				controlWidths[i] = (double)ctrl.Width / (double)formWidth;
				// The right margin is what remains of the width after the left edge and the
				// child's width, so left + width + right always sums to 1.
				controlRights[i] = (double)(formWidth - ctrl.Left - ctrl.Width) / (double)formWidth;
				controlTops[i] = (double)ctrl.Top / (double)formHeight;
				controlHeights[i] = (double)ctrl.Height / (double)formHeight;
				controlBottoms[i] = (double)(formHeight - ctrl.Top - ctrl.Height) / (double)formHeight;
				++i;
			}
		}

		private void OnResize(object sender, System.EventArgs e)
		{
			Rectangle rect = this.Bounds;
			if (rect.Height != m_prevBounds.Height || rect.Width != m_prevBounds.Width)
			{
				// Height and width are clamped separately, so a drag that shrinks only one side
				// leaves the other as the user set it.
				if (rect.Height < m_initBounds.Height)
				{
					this.SetBounds(this.Bounds.Left, this.Bounds.Top, this.Bounds.Width, m_initBounds.Height, BoundsSpecified.Height);
				}
				
				if (rect.Width < m_initBounds.Width)
				{
					this.SetBounds(this.Bounds.Left, this.Bounds.Top, m_initBounds.Width, this.Bounds.Height, BoundsSpecified.Width);
				}
			
				// Read again after the clamps, so the stored size is the enforced one and not the
				// requested rect.
				m_prevBounds = this.Bounds;
				// Stays null until SaveOrigBounds has run, which skips rescaling for any Resize
				// raised during construction. Before then m_initBounds is empty, so no clamp
				// applies either.
				if (controls != null)
				{
					ApedGlobal.ResizeControls(this, controls, controlIndexs, controlBounds, 
						                       controlLefts, controlWidths, controlRights,
								               controlTops, controlHeights, controlBottoms);
					this.Refresh();
				}
			}
		}

		public ApedDatabanksCtl()
		{
			InitializeComponent();
			// The order matters: bounds can only be captured once InitializeComponent has created
			// and sized the children.
			SaveOrigBounds();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// All labels and text boxes are placed inside the group box, and only the group box is
		/// added to this control. The rows start with label and text pairs stacked top to bottom:
		/// version, databanks, compounds, then the properties, binary, pair and ternary rows that
		/// SetDatabaseInformation may rename or hide.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBoxApedDatabase = new System.Windows.Forms.GroupBox();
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
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.labelCompounds = new System.Windows.Forms.Label();
            this.labelDatabanks = new System.Windows.Forms.Label();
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
            this.groupBoxApedDatabase.Controls.Add(this.textBoxDescription);
            this.groupBoxApedDatabase.Controls.Add(this.labelCompounds);
            this.groupBoxApedDatabase.Controls.Add(this.labelDatabanks);
            this.groupBoxApedDatabase.Controls.Add(this.labelDescription);
            this.groupBoxApedDatabase.Controls.Add(this.textBoxDatabase);
            this.groupBoxApedDatabase.Controls.Add(this.labelDatabase);
            this.groupBoxApedDatabase.Location = new System.Drawing.Point(12, 8);
            this.groupBoxApedDatabase.Name = "groupBoxApedDatabase";
            this.groupBoxApedDatabase.Size = new System.Drawing.Size(486, 530);
            this.groupBoxApedDatabase.TabIndex = 0;
            this.groupBoxApedDatabase.TabStop = false;
            this.groupBoxApedDatabase.Text = "Aspen Physical Properties Databases";
            // 
            // textBoxVersion
            // 
            this.textBoxVersion.Location = new System.Drawing.Point(185, 180);
            this.textBoxVersion.Name = "textBoxVersion";
            this.textBoxVersion.Size = new System.Drawing.Size(232, 20);
            this.textBoxVersion.TabIndex = 19;
            // 
            // labelVersion
            // 
            this.labelVersion.Location = new System.Drawing.Point(54, 180);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(125, 20);
            this.labelVersion.TabIndex = 18;
            this.labelVersion.Text = "Schema Version:";
            // 
            // textBoxTernaryParameters
            // 
            this.textBoxTernaryParameters.Location = new System.Drawing.Point(185, 471);
            this.textBoxTernaryParameters.Name = "textBoxTernaryParameters";
            this.textBoxTernaryParameters.Size = new System.Drawing.Size(232, 20);
            this.textBoxTernaryParameters.TabIndex = 17;
            // 
            // labelTernaryParameters
            // 
            this.labelTernaryParameters.Location = new System.Drawing.Point(54, 471);
            this.labelTernaryParameters.Name = "labelTernaryParameters";
            this.labelTernaryParameters.Size = new System.Drawing.Size(125, 16);
            this.labelTernaryParameters.TabIndex = 16;
            this.labelTernaryParameters.Text = "Ternary Parameters:";
            this.labelTernaryParameters.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxPairParameters
            // 
            this.textBoxPairParameters.Location = new System.Drawing.Point(185, 434);
            this.textBoxPairParameters.Name = "textBoxPairParameters";
            this.textBoxPairParameters.Size = new System.Drawing.Size(232, 20);
            this.textBoxPairParameters.TabIndex = 15;
            // 
            // labelPairParameters
            // 
            this.labelPairParameters.Location = new System.Drawing.Point(54, 434);
            this.labelPairParameters.Name = "labelPairParameters";
            this.labelPairParameters.Size = new System.Drawing.Size(125, 16);
            this.labelPairParameters.TabIndex = 14;
            this.labelPairParameters.Text = "Pair Parameters:";
            this.labelPairParameters.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelpp
            // 
            this.labelpp.Location = new System.Drawing.Point(54, 333);
            this.labelpp.Name = "labelpp";
            this.labelpp.Size = new System.Drawing.Size(327, 16);
            this.labelpp.TabIndex = 13;
            this.labelpp.Text = "This database contains definition for (may not have data):";
            this.labelpp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelDC
            // 
            this.labelDC.Location = new System.Drawing.Point(54, 227);
            this.labelDC.Name = "labelDC";
            this.labelDC.Size = new System.Drawing.Size(217, 16);
            this.labelDC.TabIndex = 12;
            this.labelDC.Text = "This database contains data for:";
            this.labelDC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelParameters
            // 
            this.labelParameters.Location = new System.Drawing.Point(54, 399);
            this.labelParameters.Name = "labelParameters";
            this.labelParameters.Size = new System.Drawing.Size(125, 16);
            this.labelParameters.TabIndex = 11;
            this.labelParameters.Text = "Binary Parameters:";
            this.labelParameters.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelProperties
            // 
            this.labelProperties.Location = new System.Drawing.Point(54, 362);
            this.labelProperties.Name = "labelProperties";
            this.labelProperties.Size = new System.Drawing.Size(125, 16);
            this.labelProperties.TabIndex = 10;
            this.labelProperties.Text = "Pure Properties:";
            this.labelProperties.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxParameters
            // 
            this.textBoxParameters.Location = new System.Drawing.Point(185, 399);
            this.textBoxParameters.Name = "textBoxParameters";
            this.textBoxParameters.Size = new System.Drawing.Size(232, 20);
            this.textBoxParameters.TabIndex = 9;
            // 
            // textBoxProperties
            // 
            this.textBoxProperties.Location = new System.Drawing.Point(185, 362);
            this.textBoxProperties.Name = "textBoxProperties";
            this.textBoxProperties.Size = new System.Drawing.Size(232, 20);
            this.textBoxProperties.TabIndex = 8;
            // 
            // textBoxCompounds
            // 
            this.textBoxCompounds.Location = new System.Drawing.Point(185, 292);
            this.textBoxCompounds.Name = "textBoxCompounds";
            this.textBoxCompounds.Size = new System.Drawing.Size(232, 20);
            this.textBoxCompounds.TabIndex = 7;
            // 
            // textBoxDatabanks
            // 
            this.textBoxDatabanks.Location = new System.Drawing.Point(185, 257);
            this.textBoxDatabanks.Name = "textBoxDatabanks";
            this.textBoxDatabanks.Size = new System.Drawing.Size(232, 20);
            this.textBoxDatabanks.TabIndex = 6;
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(185, 71);
            this.textBoxDescription.MaxLength = 256;
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(232, 91);
            this.textBoxDescription.TabIndex = 5;
            // 
            // labelCompounds
            // 
            this.labelCompounds.Location = new System.Drawing.Point(54, 292);
            this.labelCompounds.Name = "labelCompounds";
            this.labelCompounds.Size = new System.Drawing.Size(125, 16);
            this.labelCompounds.TabIndex = 4;
            this.labelCompounds.Text = "Compounds:";
            this.labelCompounds.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelDatabanks
            // 
            this.labelDatabanks.Location = new System.Drawing.Point(54, 257);
            this.labelDatabanks.Name = "labelDatabanks";
            this.labelDatabanks.Size = new System.Drawing.Size(125, 16);
            this.labelDatabanks.TabIndex = 3;
            this.labelDatabanks.Text = "Databanks:";
            this.labelDatabanks.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelDescription
            // 
            this.labelDescription.Location = new System.Drawing.Point(54, 71);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(125, 20);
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
            this.labelDatabase.Location = new System.Drawing.Point(54, 35);
            this.labelDatabase.Name = "labelDatabase";
            this.labelDatabase.Size = new System.Drawing.Size(125, 17);
            this.labelDatabase.TabIndex = 0;
            this.labelDatabase.Text = "Database:";
            this.labelDatabase.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ApedDatabanksCtl
            // 
            this.Controls.Add(this.groupBoxApedDatabase);
            this.Name = "ApedDatabanksCtl";
            this.Size = new System.Drawing.Size(510, 552);
            this.Resize += new System.EventHandler(this.OnResize);
            this.groupBoxApedDatabase.ResumeLayout(false);
            this.groupBoxApedDatabase.PerformLayout();
            this.ResumeLayout(false);

		}

        /// <summary>
        /// Flag which indicates whether or not the control should
        /// allow the user to edit the field values.
        /// </summary>
        public bool IsReadOnly
        {
            get { return myIsReadOnly; }
            // Uses Enabled rather than ReadOnly, so the nine text boxes become gray and cannot
            // take focus; the labels are left unchanged.
            set 
            { 
                myIsReadOnly = value;
                textBoxDatabase.Enabled = !value;
                textBoxDescription.Enabled = !value;
                textBoxVersion.Enabled = !value;
                textBoxDatabanks.Enabled = !value;
                textBoxCompounds.Enabled = !value;
                textBoxProperties.Enabled = !value;
                textBoxParameters.Enabled = !value;
                textBoxPairParameters.Enabled = !value;
                textBoxTernaryParameters.Enabled = !value;
            }
        }

		/// <summary>
		/// The argument and its Database must be non-null, because Name and Database.Description
		/// are read here before any null check.
		/// </summary>
		public void SetApedDatabase(IApedDatabase apedDatabase)
		{
			myApedDatabase = apedDatabase;
			textBoxDatabase.Text = myApedDatabase.Name;
			textBoxDescription.Text	= myApedDatabase.Database.Description;
			SetDatabaseInformation(myApedDatabase);	
		}

		/// <summary>
		/// Changes made here only hide rows or rename labels and never restore them, so a second
		/// call keeps whatever an earlier call changed.
		/// </summary>
		private void SetDatabaseInformation(IApedDatabase apedDatabase)
		{
			IDatabase db = apedDatabase.Database;
			// The loading call runs before the null test on db below, so it is reached even when
			// db is null.
			if (!apedDatabase.bSetup)
			{
				ApedUtils.GetAllInformation(db, apedDatabase);
			}
			if (db != null)
			{
				//Version
				int version = db.Version;
				// A version of 0 hides the version row. Any other value must be a key in
				// APVersions, since a missing key makes the SortedList indexer return null and
				// ToString then throws.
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
				//Databanks
				IDatabankCollection databanks = (IDatabankCollection)apedDatabase.Databanks;
				// Zero or a null collection shows as a blank box, not as "0"; the compound count
				// below follows the same rule.
				if (databanks != null && databanks.Count > 0)
				{
					textBoxDatabanks.Text = databanks.Count.ToString();
				}
				else
				{
					textBoxDatabanks.Text = "";
				}

				//Compound Ids
				int compoundIds = apedDatabase.CompoundIds;
				if (compoundIds != 0)					
				{
					textBoxCompounds.Text = compoundIds.ToString();
				}
				else
				{
					textBoxCompounds.Text = "";
				}
		
				// A null collection counts as zero; each non-null one is cast to ICollection only
				// to read its Count.
				int countProperty = 0, countParameter = 0, countPair = 0, countTernary = 0;
				if (apedDatabase.UnaryProperties != null)
				{
					countProperty = ((ICollection)apedDatabase.UnaryProperties).Count;
				}
				if (apedDatabase.BinaryParameters != null)
				{
					countParameter = ((ICollection)apedDatabase.BinaryParameters).Count;
				}
				if (apedDatabase.PairParameters != null)
				{
					countPair = ((ICollection)apedDatabase.PairParameters).Count;
				}
				if (apedDatabase.TernaryParameters != null)
				{
					countTernary = ((ICollection)apedDatabase.TernaryParameters).Count;
				}
                // The four counts fill the four rows in order, skipping zeros and renaming each
                // label to match, and every row left over in a branch is hidden. For example,
                // properties 0, binary 5, pair 0, ternary 2 goes to the countParameter branch: the
                // properties row reads "Binary Parameters" 5, the binary row reads "Ternary
                // Parameters" 2, and the pair and ternary rows are hidden.
                if (countProperty > 0)
                {
                    textBoxProperties.Text = countProperty.ToString();
                    if (countParameter > 0)
                    {
                        textBoxParameters.Text = countParameter.ToString();

                        if (countPair > 0)
                        {
                            textBoxPairParameters.Text = countPair.ToString();
                            if (countTernary > 0)
                            {
                                textBoxTernaryParameters.Text = countTernary.ToString();
                            }
                            else
                            {
                                labelTernaryParameters.Visible = false;
                                textBoxTernaryParameters.Visible = false;
                            }
                        }
                        else if (countTernary > 0)
                        {
                            labelPairParameters.Text = "Ternary Parameters";
                            textBoxPairParameters.Text = countTernary.ToString();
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
                    else if(countPair > 0)
                    {
                        labelParameters.Text = "Pair Parameters";
                        textBoxParameters.Text = countPair.ToString();

                        if (countTernary > 0)
                        {
                            labelPairParameters.Text = "Ternary Parameters";
                            textBoxPairParameters.Text = countTernary.ToString();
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
                    else if (countTernary > 0)
                    {
                        labelParameters.Text = "Ternary Parameters";
                        textBoxParameters.Text = countTernary.ToString();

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
                else if (countParameter > 0)
                {
                    labelProperties.Text = "Binary Parameters";
                    textBoxProperties.Text = countParameter.ToString();

                    if (countPair > 0)
                    {
                        labelParameters.Text = "Pair Parameters";
                        textBoxParameters.Text = countPair.ToString();

                        if (countTernary > 0)
                        {
                            labelPairParameters.Text = "Ternary Parameters";
                            textBoxPairParameters.Text = countTernary.ToString();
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
                    else if (countTernary > 0)
                    {
                        labelParameters.Text = "Ternary Parameters";
                        textBoxParameters.Text = countTernary.ToString();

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
                else if (countPair > 0)
                {
                    // Pair parameters are the first nonzero count, so they take the first row, and
                    // ternary moves up into the second row if present.
                    labelProperties.Text = "Pair Parameters";
                    textBoxProperties.Text = countPair.ToString();

                    if (countTernary > 0)
                    {
                        labelParameters.Text = "Ternary Parameters";
                        textBoxParameters.Text = countTernary.ToString();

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
                else if (countTernary > 0)
                {
                    // Only the first row is changed in this case; the other three rows keep their
                    // designer labels and visibility.
                    labelProperties.Text = "Ternary Parameters";
                    textBoxProperties.Text = countTernary.ToString();
                }
                else
                {
                    // With every count zero, the "contains definition for" header goes along with
                    // all four rows, while the "contains data for" header stays.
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

		private void textBoxDatabase_TextChanged(object sender, System.EventArgs e)
		{
		}

	}
}
