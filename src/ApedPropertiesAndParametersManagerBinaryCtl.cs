/*
 * Edits the binary parameters of one database inside a WinForms user control. SetDatabase builds a
 * working list keyed by name from the database's binary parameters and any pending property
 * changes. A look-up combo box, input fields and a two-row Stingray grid of symmetric codes and
 * labels then let the user add, clone, change or remove entries. Add, Change and Remove edit that
 * working list and set mybChange; the IApedEdit methods later turn marked entries into
 * IApedPropertyChange records, keep them in this control's own list and merge them into the change
 * list shared through the database. Codes 0 and 3 take a second, greyed grid column for the paired
 * "ji" label, so SetLabels, GetLabels and the symmetric-code handler all walk columns with a
 * counter that skips those partners. SetDatabase has to run before other members, because it
 * creates the working list and, through SetInitialStage, the type choices.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Stingray.Grid;

#region BelneLia.APED.Controls namespace

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Implements IApedEdit so a host can ask for, flush, cancel or undo pending edits. The
	/// TabControl and Database properties are set from outside, while the APED database object
	/// arrives only through SetDatabase.
	/// </summary>
	public class ApedPropertiesAndParametersManagerBinaryCtl : System.Windows.Forms.UserControl, IApedEdit 
	{
        private System.Windows.Forms.ComboBox comboBoxExistingProperties;
		private System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.TextBox textBoxDescription;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.Button buttonChange;
		private System.Windows.Forms.Button buttonRemove;
		/// <summary>
		/// Row 1 (nLabelCode) holds symmetric codes and row 2 (nLabelRow) holds labels. Column 0 is
		/// the header column, and data starts at column 1.
		/// </summary>
		private Stingray.Grid.GridControl gridControlPropLabels;
		private System.Windows.Forms.NumericUpDown numericUpDownPropElements;
		private System.Windows.Forms.TextBox textBoxStatus;
		private System.Windows.Forms.ComboBox comboBoxType;
		private System.Windows.Forms.Label labelExistingProperties;
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.GroupBox groupBoxPropType;
		private System.Windows.Forms.GroupBox groupBoxPropStatus;
		private System.Windows.Forms.GroupBox groupBoxPropElements;
		private System.Windows.Forms.GroupBox groupBoxPropBox;
		private System.Windows.Forms.GroupBox groupBoxPropLabels;
		private System.Windows.Forms.Label labelPropDescription;
        private System.ComponentModel.Container components = null;

        private ApedPropertiesAndParametersManagerTabCtl myTabControl = null;
        /// <summary>
        /// Read for its Alias in the removal confirmation message, so it must be set before Remove
        /// is used.
        /// </summary>
        private IDatabase myDatabase = null;
        /// <summary>
        /// Source of BinaryParameters, AllProperties and the shared AllChangedProperties list. It
        /// is assigned only by SetDatabase, so name checks and saving need SetDatabase to have run
        /// first.
        /// </summary>
        private IApedDatabase myApedDatabase = null;
		
		/// <summary>
		/// Working list of IApedProperty entries keyed by name. The look-up combo shows it, and
		/// Add, Change, Remove and undo modify it; SetDatabase creates or empties it.
		/// </summary>
		private System.Collections.SortedList myBinaryParameters = null;
		/// <summary>
		/// IApedPropertyChange records built by CreateAndSaveApedPropertyChange from this control's
		/// edits, keyed by property name. It also records which keys this control put into the
		/// shared list, so they can be taken back out later.
		/// </summary>
		private System.Collections.SortedList myChangedProperties = new System.Collections.SortedList();
		/// <summary>
		/// The database's AllChangedProperties list, shared beyond this control. Records are added
		/// or replaced here by key. It may be null until the first save creates it or adopts one
		/// from the database.
		/// </summary>
		private System.Collections.SortedList myAllChangedProperties = null;

		private string myPropName = "";
		private string myPropDescription = "";
		/// <summary>
		/// Data type for the entry being built: Constant for Scalar and for a blank type, Vector
		/// for T-Dependent.
		/// </summary>
		private ApedDataType myPropType = ApedDataType.Unknown;
		/// <summary>
		/// Decides in SetLabels whether grid cells are painted white and editable (Add or Change)
		/// or greyed and locked (Remove or NoChange).
		/// </summary>
		private ApedChangeType myChangeType = ApedChangeType.Add;
		private string myPropStatus = "";
		/// <summary>
		/// Number of parameter elements, one per symmetric code. It is kept in step with the
		/// spinner, and GetLabels resets it to the number of codes read from the grid.
		/// </summary>
		private int myPropElements = 1;

		private bool mybPendingChanges = false;
		/// <summary>
		/// Set by Add, Change and Remove. The IApedEdit methods test it, rebuild the change records
		/// once, and then clear it.
		/// </summary>
		private bool mybChange = false;

		/// <summary>
		/// Label array (string[]) staged for SetLabels to paint, or filled by GetLabels from the
		/// grid. SetLabels clears it after use, so later rebuilds read the grid instead.
		/// </summary>
		private object myPropLabels = null;
		/// <summary>
		/// Symmetric code array (int[]) paired with myPropLabels. It holds one code per element,
		/// while the label array holds one entry per grid column, so the two differ in length
		/// whenever a code is 0 or 3.
		/// </summary>
		private object mySymmetryList = null;
		/// <summary>
		/// Column count used by the twelve-column limit when elements or paired codes are added.
		/// </summary>
		private int myTotalElements = 0;

		/// <summary>
		/// Gates the twelve-column check in numericUpDownPropElements_ValueChanged. A type change
		/// sets it false so the next rebuild goes unchecked, and every completed rebuild sets it
		/// true.
		/// </summary>
		private bool mybCheck = false;
		/// <summary>
		/// Set when the type box gets focus; comboBoxType_Leave validates typed text only when it
		/// is set.
		/// </summary>
		private bool mybType = false;
		/// <summary>
		/// True once the mouse has entered the name box. textBoxName_TextChanged adjusts the
		/// buttons only then, and code that fills the name box sets it false first, so text set by
		/// code does not toggle buttons.
		/// </summary>
		private bool mybName = false;

		/// <summary>
		/// Type names offered by comboBoxType, filled in SetInitialStage after a blank first item.
		/// </summary>
		private string[] myPropertyTypes = null;
		/// <summary>
		/// Letters used to build labels. Each entry of myPropertyDefaultLabels is the letter at the
		/// same index followed by "ij", and pair labels are a letter followed by "ji".
		/// </summary>
		private string[] myPropertyLetters = null;
		/// <summary>
		/// Default label for element i, indexed by element number. The spinner's maximum of 12
		/// keeps the index well inside the 23 entries.
		/// </summary>
		private string[] myPropertyDefaultLabels = null;
		/// <summary>
		/// Maximum name length checked by ValidateInput. It is also the length at which
		/// SetUniqueName truncates a name before appending a counter.
		/// </summary>
		private int myLength = 8;

		/// <summary>
		/// Grid header column, which holds the row titles "Symmetric code" and "Labels".
		/// </summary>
		private int nLabelCol = 0;
		/// <summary>
		/// Grid row of symmetric codes; every cell in it uses comboBoxSymmetric as its editor.
		/// </summary>
		private int nLabelCode = 1;
		/// <summary>
		/// Grid row of labels. It is also used as the grid's row count, since it is the last row.
		/// </summary>
		private int nLabelRow = 2;
		/// <summary>
		/// First data column, the start of the column range whose widths are set.
		/// </summary>
		private int nLabelCol1 = 1;
        /// <summary>
        /// Created in gridControlPropLabels_GridInitialized and registered as the editor for the
        /// code row, offering codes 0 to 3.
        /// </summary>
        private ComboBox comboBoxSymmetric;
        /// <summary>
        /// Also created in GridInitialized; gridControlPropLabels_MouseEnter uses it, so it must
        /// exist before the mouse first enters the grid.
        /// </summary>
        private ToolTip toolTips;
		
		public ApedPropertiesAndParametersManagerBinaryCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			textBoxName.Focus();
			// The element spinner stays locked until a T-Dependent type is chosen.
			numericUpDownPropElements.Enabled = false;
		}

		/// Clean up any resources being used.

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

		#region Windows Form Designer generated code
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedPropertiesAndParametersManagerBinaryCtl));
            this.groupBoxPropBox = new System.Windows.Forms.GroupBox();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonChange = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.groupBoxPropLabels = new System.Windows.Forms.GroupBox();
            this.gridControlPropLabels = new Stingray.Grid.GridControl();
            this.groupBoxPropElements = new System.Windows.Forms.GroupBox();
            this.numericUpDownPropElements = new System.Windows.Forms.NumericUpDown();
            this.groupBoxPropStatus = new System.Windows.Forms.GroupBox();
            this.textBoxStatus = new System.Windows.Forms.TextBox();
            this.groupBoxPropType = new System.Windows.Forms.GroupBox();
            this.comboBoxType = new System.Windows.Forms.ComboBox();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.labelPropDescription = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelExistingProperties = new System.Windows.Forms.Label();
            this.comboBoxExistingProperties = new System.Windows.Forms.ComboBox();
            this.groupBoxPropBox.SuspendLayout();
            this.groupBoxPropLabels.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlPropLabels)).BeginInit();
            this.groupBoxPropElements.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPropElements)).BeginInit();
            this.groupBoxPropStatus.SuspendLayout();
            this.groupBoxPropType.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxPropBox
            // 
            this.groupBoxPropBox.Controls.Add(this.buttonRemove);
            this.groupBoxPropBox.Controls.Add(this.buttonChange);
            this.groupBoxPropBox.Controls.Add(this.buttonAdd);
            this.groupBoxPropBox.Controls.Add(this.groupBoxPropLabels);
            this.groupBoxPropBox.Controls.Add(this.groupBoxPropElements);
            this.groupBoxPropBox.Controls.Add(this.groupBoxPropStatus);
            this.groupBoxPropBox.Controls.Add(this.groupBoxPropType);
            this.groupBoxPropBox.Controls.Add(this.textBoxDescription);
            this.groupBoxPropBox.Controls.Add(this.labelPropDescription);
            this.groupBoxPropBox.Controls.Add(this.labelName);
            this.groupBoxPropBox.Controls.Add(this.textBoxName);
            this.groupBoxPropBox.Controls.Add(this.labelExistingProperties);
            this.groupBoxPropBox.Controls.Add(this.comboBoxExistingProperties);
            this.groupBoxPropBox.Location = new System.Drawing.Point(8, 0);
            this.groupBoxPropBox.Name = "groupBoxPropBox";
            this.groupBoxPropBox.Size = new System.Drawing.Size(416, 306);
            this.groupBoxPropBox.TabIndex = 0;
            this.groupBoxPropBox.TabStop = false;
            // 
            // buttonRemove
            // 
            this.buttonRemove.Location = new System.Drawing.Point(168, 272);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(75, 23);
            this.buttonRemove.TabIndex = 10;
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonChange
            // 
            this.buttonChange.Location = new System.Drawing.Point(88, 272);
            this.buttonChange.Name = "buttonChange";
            this.buttonChange.Size = new System.Drawing.Size(75, 23);
            this.buttonChange.TabIndex = 9;
            this.buttonChange.Text = "Change";
            this.buttonChange.Click += new System.EventHandler(this.buttonChange_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(8, 272);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonAdd.TabIndex = 8;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // groupBoxPropLabels
            // 
            this.groupBoxPropLabels.Controls.Add(this.gridControlPropLabels);
            this.groupBoxPropLabels.Location = new System.Drawing.Point(8, 168);
            this.groupBoxPropLabels.Name = "groupBoxPropLabels";
            this.groupBoxPropLabels.Size = new System.Drawing.Size(400, 96);
            this.groupBoxPropLabels.TabIndex = 7;
            this.groupBoxPropLabels.TabStop = false;
            this.groupBoxPropLabels.Text = "Parameter labels";
            // 
            // gridControlPropLabels
            // 
            this.gridControlPropLabels.HierarchicalGrid = false;
            this.gridControlPropLabels.ColCount = 2;
            this.gridControlPropLabels.CurrentCellDirty = false;
            this.gridControlPropLabels.DefaultColWidth = 50;
            this.gridControlPropLabels.DefaultRowHeight = 20;
            this.gridControlPropLabels.EnableUndo = true;
            this.gridControlPropLabels.FrozenCols = 0;
            this.gridControlPropLabels.FrozenRows = 0;
            this.gridControlPropLabels.HeaderCols = 0;
            this.gridControlPropLabels.HeaderRows = 0;
            this.gridControlPropLabels.Location = new System.Drawing.Point(8, 16);
            this.gridControlPropLabels.Name = "gridControlPropLabels";
            this.gridControlPropLabels.Param.Selections.EnableSelectCell = true;
            this.gridControlPropLabels.Param.Selections.EnableSelectCol = true;
            this.gridControlPropLabels.Param.Selections.EnableSelectKeyboard = true;
            this.gridControlPropLabels.Param.Selections.EnableSelectMultiple = true;
            this.gridControlPropLabels.Param.Selections.EnableSelectRow = true;
            this.gridControlPropLabels.Param.Selections.EnableSelectShift = true;
            this.gridControlPropLabels.Param.Selections.EnableSelectTable = true;
            this.gridControlPropLabels.RowCount = 30;
            this.gridControlPropLabels.Size = new System.Drawing.Size(384, 72);
            this.gridControlPropLabels.TabIndex = 0;
            this.gridControlPropLabels.EndEditing += new Stingray.Grid.EndEditingEventHandler(this.gridControlPropLabels_EndEditing);
            this.gridControlPropLabels.MouseLeave += new System.EventHandler(this.gridControlPropLabels_MouseLeave);
            this.gridControlPropLabels.Paint += new System.Windows.Forms.PaintEventHandler(this.gridControlPropLabels_Paint);
            this.gridControlPropLabels.GridInitialized += new System.EventHandler(this.gridControlPropLabels_GridInitialized);
            this.gridControlPropLabels.MouseEnter += new System.EventHandler(this.gridControlPropLabels_MouseEnter);
            this.gridControlPropLabels.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControlPropLabels_KeyDown);
            // 
            // groupBoxPropElements
            // 
            this.groupBoxPropElements.Controls.Add(this.numericUpDownPropElements);
            this.groupBoxPropElements.Location = new System.Drawing.Point(280, 112);
            this.groupBoxPropElements.Name = "groupBoxPropElements";
            this.groupBoxPropElements.Size = new System.Drawing.Size(128, 48);
            this.groupBoxPropElements.TabIndex = 6;
            this.groupBoxPropElements.TabStop = false;
            this.groupBoxPropElements.Text = "Parameter elements";
            // 
            // numericUpDownPropElements
            // 
            this.numericUpDownPropElements.Location = new System.Drawing.Point(8, 16);
            this.numericUpDownPropElements.Maximum = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.numericUpDownPropElements.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownPropElements.Name = "numericUpDownPropElements";
            this.numericUpDownPropElements.Size = new System.Drawing.Size(112, 21);
            this.numericUpDownPropElements.TabIndex = 0;
            this.numericUpDownPropElements.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownPropElements.ValueChanged += new System.EventHandler(this.numericUpDownPropElements_ValueChanged);
            // 
            // groupBoxPropStatus
            // 
            this.groupBoxPropStatus.Controls.Add(this.textBoxStatus);
            this.groupBoxPropStatus.Location = new System.Drawing.Point(144, 112);
            this.groupBoxPropStatus.Name = "groupBoxPropStatus";
            this.groupBoxPropStatus.Size = new System.Drawing.Size(128, 48);
            this.groupBoxPropStatus.TabIndex = 5;
            this.groupBoxPropStatus.TabStop = false;
            this.groupBoxPropStatus.Text = "Parameter status";
            // 
            // textBoxStatus
            // 
            this.textBoxStatus.Location = new System.Drawing.Point(8, 16);
            this.textBoxStatus.Name = "textBoxStatus";
            this.textBoxStatus.Size = new System.Drawing.Size(112, 21);
            this.textBoxStatus.TabIndex = 0;
            this.textBoxStatus.TextChanged += new System.EventHandler(this.textBoxStatus_TextChanged);
            // 
            // groupBoxPropType
            // 
            this.groupBoxPropType.Controls.Add(this.comboBoxType);
            this.groupBoxPropType.Location = new System.Drawing.Point(8, 112);
            this.groupBoxPropType.Name = "groupBoxPropType";
            this.groupBoxPropType.Size = new System.Drawing.Size(128, 48);
            this.groupBoxPropType.TabIndex = 4;
            this.groupBoxPropType.TabStop = false;
            this.groupBoxPropType.Text = "Parameter type";
            // 
            // comboBoxType
            // 
            this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxType.Location = new System.Drawing.Point(8, 16);
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Size = new System.Drawing.Size(112, 20);
            this.comboBoxType.TabIndex = 0;
            this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
            this.comboBoxType.Leave += new System.EventHandler(this.comboBoxType_Leave);
            this.comboBoxType.Enter += new System.EventHandler(this.comboBoxType_Enter);
            this.comboBoxType.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxType_KeyDown);
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(208, 80);
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(200, 21);
            this.textBoxDescription.TabIndex = 1;
            this.textBoxDescription.TextChanged += new System.EventHandler(this.textBoxDescription_TextChanged);
            // 
            // labelPropDescription
            // 
            this.labelPropDescription.Location = new System.Drawing.Point(53, 80);
            this.labelPropDescription.Name = "labelPropDescription";
            this.labelPropDescription.Size = new System.Drawing.Size(137, 12);
            this.labelPropDescription.TabIndex = 14;
            this.labelPropDescription.Text = "Parameter description:";
            this.labelPropDescription.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(95, 48);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(95, 12);
            this.labelName.TabIndex = 13;
            this.labelName.Text = "Parameter name:";
            this.labelName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxName
            // 
            this.textBoxName.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxName.Location = new System.Drawing.Point(208, 48);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(200, 21);
            this.textBoxName.TabIndex = 0;
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            this.textBoxName.MouseEnter += new System.EventHandler(this.textBoxName_MouseEnter);
            // 
            // labelExistingProperties
            // 
            this.labelExistingProperties.Location = new System.Drawing.Point(77, 16);
            this.labelExistingProperties.Name = "labelExistingProperties";
            this.labelExistingProperties.Size = new System.Drawing.Size(113, 12);
            this.labelExistingProperties.TabIndex = 12;
            this.labelExistingProperties.Text = "Parameter look-up:";
            this.labelExistingProperties.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxExistingProperties
            // 
            this.comboBoxExistingProperties.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxExistingProperties.Location = new System.Drawing.Point(208, 16);
            this.comboBoxExistingProperties.Name = "comboBoxExistingProperties";
            this.comboBoxExistingProperties.Size = new System.Drawing.Size(200, 20);
            this.comboBoxExistingProperties.TabIndex = 11;
            this.comboBoxExistingProperties.SelectedIndexChanged += new System.EventHandler(this.comboBoxExistingProperties_SelectedIndexChanged);
            // 
            // ApedPropertiesAndParametersManagerBinaryCtl
            // 
            this.Controls.Add(this.groupBoxPropBox);
            this.Name = "ApedPropertiesAndParametersManagerBinaryCtl";
            this.Size = new System.Drawing.Size(432, 314);
            this.groupBoxPropBox.ResumeLayout(false);
            this.groupBoxPropBox.PerformLayout();
            this.groupBoxPropLabels.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlPropLabels)).EndInit();
            this.groupBoxPropElements.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPropElements)).EndInit();
            this.groupBoxPropStatus.ResumeLayout(false);
            this.groupBoxPropStatus.PerformLayout();
            this.groupBoxPropType.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Filters keys in the grid. Ctrl+C goes on to the base key handling, and every other key
		/// is marked handled; Ctrl+V also captures clipboard text into GlobalControl.ClipboardData.
		/// </summary>
		private void gridControlPropLabels_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == System.Windows.Forms.Keys.C) 
			{
				// Passing the event to this control's own OnKeyDown lets a copy go ahead.
				base.OnKeyDown(e);
			}
			else 
			{
				// Marking the key handled stops the grid's default processing of typing and
				// pasting.
				e.Handled = true;
				if(e.Control && e.KeyCode == System.Windows.Forms.Keys.V)
				{
					// Only Unicode text is captured; any other clipboard format is ignored.
					if(System.Windows.Forms.Clipboard.GetDataObject() != null && System.Windows.Forms.Clipboard.GetDataObject().GetDataPresent(System.Windows.Forms.DataFormats.UnicodeText))
					{
						GlobalControl.ClipboardData = (System.String) System.Windows.Forms.Clipboard.GetDataObject().GetData (System.Windows.Forms.DataFormats.UnicodeText);
					}

					// The system clipboard is cleared after every Ctrl+V, whether or not text was
					// captured, so the grid has nothing to paste.
					System.Windows.Forms.Clipboard.Clear();
				}
			}
		}

        #region Public Properties

        public ApedPropertiesAndParametersManagerTabCtl TabControl
        {
            get { return myTabControl; }
            set { myTabControl = value; }
        }
        public IDatabase Database
        {
            get { return myDatabase; }
            set { myDatabase = value; }
        }
        /// <summary>
        /// Lets the host read or reset the pending-edit flag that the IApedEdit methods also test.
        /// </summary>
        public bool bChange
        {
            get { return mybChange; }
            set { mybChange = value; }
        }
        /// <summary>
        /// Exposes this control's change records. Replacing the list changes which keys
        /// RemoveChangedProperties and OnCancelChangedApedProperties take out of the shared list.
        /// </summary>
        public System.Collections.SortedList ChangedProperties
        {
            get { return myChangedProperties; }
            set { myChangedProperties = value; }
        }
        
        #endregion  

        #region Public Methods 

        /// <summary>
        /// Loads the working list for a database and resets the form. It has to come before any
        /// editing, because it creates myBinaryParameters and, through SetInitialStage, fills the
        /// type choices.
        /// </summary>
        public void SetDatabase(IDatabase database, IApedDatabase apedDatabase)
        {
            myDatabase = database;
            myApedDatabase = apedDatabase;

            //Make sure modified list and change list are empty
            if (myBinaryParameters != null)
            {
                // Reusing the list keeps one instance across database switches, and entries from
                // the previous database are dropped.
                myBinaryParameters.Clear();
            }
            else
            {
                myBinaryParameters = new SortedList();
            }

            //Load user property list into modified list
            if (myApedDatabase.bBinaryParameters)
            {
                // The cast expects BinaryParameters to be a SortedList. Entries are visited in key
                // order and looked up by key.
                SortedList apedBinaryParameters = (SortedList)myApedDatabase.BinaryParameters;
                if (apedBinaryParameters.Count > 0)
                {
                    for (int i = 0; i < apedBinaryParameters.Count; i++)
                    {
                        string key = apedBinaryParameters.GetKey(i).ToString();
                        IApedProperty apedCurrentProperty = (IApedProperty)apedBinaryParameters[key];
                        IProperty currentProperty = (IProperty)apedCurrentProperty.Property;
                        // An entry with no underlying IProperty is kept without further checks.
                        if (currentProperty == null)
                        {
                            myBinaryParameters.Add(apedCurrentProperty.Name, apedCurrentProperty);
                        }
                        else if (currentProperty.SymmetryList != null)
                        {
                            // An entry with an underlying IProperty is kept only when its symmetry
                            // list is non-empty and its first code is not -1; a null or empty list
                            // drops it.
                            int[] symmetryList = currentProperty.SymmetryList;
                            if (symmetryList.Length > 0)
                            {
                                int symmetricCode = symmetryList[0];
                                if (symmetricCode != -1)
                                {
                                    myBinaryParameters.Add(apedCurrentProperty.Name, apedCurrentProperty);
                                }
                            }
                        }
                    }
                }
            }

            //Find changed properties for that particular database
            myAllChangedProperties = null;
            // Pending changes override stored entries. Each Property change for a binary parameter
            // that is neither identifier nor global is added, or replaces the entry of the same
            // name, so an edit made earlier in the session shows instead of the stored version.
            if (myApedDatabase.AllChangedProperties != null)
            {
                myAllChangedProperties = (SortedList)myApedDatabase.AllChangedProperties;
                if (myAllChangedProperties.Count > 0)
                {
                    for (int i = 0; i < myAllChangedProperties.Count; i++)
                    {
                        IApedPropertyChange apedPropertyChange = (IApedPropertyChange)myAllChangedProperties.GetByIndex(i);
                        // Value changes are skipped, since only Property changes carry an
                        // IApedProperty in Value.
                        if (apedPropertyChange.Type == ApedPropertyChangeType.Property)
                        {
                            IApedProperty apedCurrentProperty = (IApedProperty)apedPropertyChange.Value;
                            if (!apedCurrentProperty.bIdentifier && !apedCurrentProperty.bGlobal)
                            {
                                IProperty currentProperty = (IProperty)apedCurrentProperty.Property;
                                if (currentProperty != null)
                                {
                                    // With an underlying IProperty, its interaction type decides.
                                    // Without one, the IApedProperty's own interaction type
                                    // decides.
                                    if (currentProperty.InteractionType == InteractionType.Binary)
                                    {
                                        if (!myBinaryParameters.ContainsKey(apedCurrentProperty.Name))
                                        {
                                            myBinaryParameters.Add(apedCurrentProperty.Name, apedCurrentProperty);
                                        }
                                        else
                                        {
                                            // SetByIndex replaces the value in place without
                                            // disturbing the key order.
                                            int index = myBinaryParameters.IndexOfKey(apedCurrentProperty.Name);
                                            myBinaryParameters.SetByIndex(index, apedCurrentProperty);
                                        }
                                    }
                                }
                                else
                                {
                                    if (apedCurrentProperty.InteractionType == ApedInteractionType.Binary)
                                    {
                                        if (!myBinaryParameters.ContainsKey(apedCurrentProperty.Name))
                                        {
                                            myBinaryParameters.Add(apedCurrentProperty.Name, apedCurrentProperty);
                                        }
                                        else
                                        {
                                            int index = myBinaryParameters.IndexOfKey(apedCurrentProperty.Name);
                                            myBinaryParameters.SetByIndex(index, apedCurrentProperty);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // FillExistingProperties rebuilds the look-up list and clears the input fields before
            // SetInitialStage resets statuses and buttons.
            FillExistingProperties();
            SetInitialStage();
        }
        /// <summary>
        /// Resets the grid and the form's status and buttons, and fills the type list and the label
        /// tables that SetLabels and the code handler index into.
        /// </summary>
        public void SetInitialStage()
        {
            gridControlPropLabels.Initialize();

            textBoxName.Focus();
            // New entries start with status User. The box shows the status, but the user cannot
            // edit it.
            textBoxStatus.Text = "User";
            textBoxStatus.Enabled = false;
            buttonChange.Enabled = false;
            buttonRemove.Enabled = false;

            myPropertyTypes = new string []{"Scalar", "T-Dependent"};
            // The blank first item lets the type be cleared; comboBoxType_SelectedIndexChanged
            // treats blank like Scalar, with one element.
            comboBoxType.Items.Add("");
            for (int i = 0; i < myPropertyTypes.Length; i++)
            {
                comboBoxType.Items.Add(myPropertyTypes[i]);
            }

            myPropertyLetters = new string[] { "a", "b", "c", "d", "e", "f", "g", "h", "k", "l", "m", "n", "o", "p", "q", "r", "s", "u", "v", "w", "x",  "y", "z"};
            myPropertyDefaultLabels = new string[] { "aij", "bij", "cij", "dij", "eij", "fij", "gij", "hij", "kij", "lij", "mij", "nij", "oij", "pij", "qij", "rij", "sij", "uij", "vij", "wij", "xij", "yij", "zij"};
        }
        
        #endregion

        #region Private Methods UI Controls 

        /// <summary>
        /// Locks the four input fields and leaves the buttons to the caller.
        /// </summary>
        private void DisableAll()
        {
            textBoxName.Enabled = false;
            textBoxDescription.Enabled = false;
            comboBoxType.Enabled = false;
            numericUpDownPropElements.Enabled = false;
        }

        /// <summary>
        /// Locks the input fields, all three buttons and the status box.
        /// </summary>
        private void DisableAll1()
        {
            textBoxName.Enabled = false;
            textBoxDescription.Enabled = false;
            comboBoxType.Enabled = false;
            numericUpDownPropElements.Enabled = false;
            buttonAdd.Enabled = false;
            buttonChange.Enabled = false;
            buttonRemove.Enabled = false;
            textBoxStatus.Enabled = false;
        }

        private void EnableAll()
        {
            textBoxName.Enabled = true;
            textBoxDescription.Enabled = true;
            comboBoxType.Enabled = true;
            numericUpDownPropElements.Enabled = true;
        }

        /// <summary>
        /// Empties the input fields and resets the spinner to 1, locked. Assigning the spinner can
        /// raise numericUpDownPropElements_ValueChanged, which rebuilds the grid. Because the type
        /// text is cleared first, that handler's T-Dependent minimum check does not fire.
        /// </summary>
        private void ClearUpAll()
        {
            comboBoxExistingProperties.Text = "";
            textBoxName.Text = "";
            textBoxDescription.Text = "";
            comboBoxType.Text = "";
            numericUpDownPropElements.Enabled = false;
            numericUpDownPropElements.Value = 1;
        }

        /// <summary>
        /// Rebuilds the look-up combo from the working list in key order. The blank first item,
        /// when chosen, returns the form to Add mode.
        /// </summary>
        private void FillExistingProperties()
        {
            ClearUpAll();

            comboBoxExistingProperties.Items.Clear();
            comboBoxExistingProperties.Items.Add("");
            for (int i = 0; i < myBinaryParameters.Count; i++)
            {
                comboBoxExistingProperties.Items.Add(myBinaryParameters.GetKey(i));
            }
        }

        /// <summary>
        /// Applies one edited entry to the working list by name. A Delete mark removes an existing
        /// entry and purges the shared change records tied to that name; any other mark adds the
        /// entry or replaces the existing one. A Delete for a name not in the list does nothing,
        /// and null is ignored.
        /// </summary>
        private void UpdateExistingProperties(IApedProperty apedCurrentProperty)
        {
            if (apedCurrentProperty != null)
            {
                if (myBinaryParameters.ContainsKey(apedCurrentProperty.Name))
                {
                    if (apedCurrentProperty.bProperty != ApedChangeType.Delete)
                    {
                        int index = myBinaryParameters.IndexOfKey(apedCurrentProperty.Name);
                        myBinaryParameters.SetByIndex(index, apedCurrentProperty);
                    }
                    else
                    {
                        //Remove value if it is associated with its name.  8.1
                        myBinaryParameters.Remove(apedCurrentProperty.Name);
                        // Without this, shared records keyed by this name or carrying it as
                        // PropertyName would stay in the shared list after the parameter is gone.
                        RemoveAnyValueWithName(apedCurrentProperty.Name);
                    }
                }
                else
                {
                    if (apedCurrentProperty.bProperty != ApedChangeType.Delete)
                    {
                        myBinaryParameters.Add(apedCurrentProperty.Name, apedCurrentProperty);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the chosen entry into the form and decides which actions are allowed. The blank
        /// item instead resets the form for a new parameter.
        /// </summary>
        private void comboBoxExistingProperties_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string apedPropName = comboBoxExistingProperties.SelectedItem.ToString();
            if(apedPropName != "")
            {
                IApedProperty apedProperty = (IApedProperty)myBinaryParameters[apedPropName];
                if (apedProperty != null)
                {
                    IProperty property = (IProperty)apedProperty.Property;

                    //Always display existing name
                    mybName = false;
                    // mybName is cleared first so that this assignment does not run the button
                    // logic in textBoxName_TextChanged.
                    textBoxName.Text = apedPropName;
                    if (apedProperty.Description != "")
                    {
                        textBoxDescription.Text = apedProperty.Description;
                    }
                    else
                    {
                        textBoxDescription.Text = "";
                    }

                    if (apedProperty.DataType != ApedDataType.Unknown)
                    {
                        // Setting Text on the drop-down list selects the matching type, which can
                        // raise comboBoxType_SelectedIndexChanged. That handler clears the staged
                        // lists and the change type, so both are set only after this switch.
                        switch (apedProperty.DataType)
                        {
                            case ApedDataType.Constant:
                                comboBoxType.Text = "Scalar";
                                break;
                            case ApedDataType.Vector:
                                comboBoxType.Text = "T-Dependent";
                                break;
                        }
                    }

                    // Only User entries get a change tag. Example: a User entry marked Change
                    // shows "User (changed)". Any other status sets NoChange, which makes
                    // SetLabels grey the grid.
                    string status = apedProperty.Status;
                    if (status == "User") 
                    {
                        string tag = "";
                        if (apedProperty.bProperty == ApedChangeType.Add)
                        {
                            tag = "(added)";		
                            myChangeType = ApedChangeType.Add;
                        }
                        else if (apedProperty.bProperty == ApedChangeType.Change)
                        {
                            tag = "(changed)";
                            myChangeType = ApedChangeType.Change;
                        }
                        else if (apedProperty.bProperty == ApedChangeType.Remove)
                        {
                            tag = "(removed)";
                            myChangeType = ApedChangeType.Remove;
                        }

                        if (tag != "")
                        {
                            status = status + " "  + tag; 
                        }
                    }
                    else 
                    {
                        myChangeType = ApedChangeType.NoChange;
                    }
                    textBoxStatus.Text = status;

                    myPropLabels = null;
                    mySymmetryList = null;
                    // When an underlying IProperty exists, its label and symmetry lists are staged
                    // instead of the IApedProperty's own lists.
                    if (property == null)
                    {
                        if (apedProperty.LabelList != null)
                        {
                            myPropLabels = apedProperty.LabelList;
                        }
                        if (apedProperty.SymmetryList != null)
                        {
                            mySymmetryList = apedProperty.SymmetryList;
                        }
                    }
                    else
                    {
                        if (property.LabelList != null)
                        {
                            myPropLabels = property.LabelList;
                        }
                        if (property.SymmetryList != null)
                        {
                            mySymmetryList = property.SymmetryList;
                        }
                    }

                    // If the spinner already shows the element count, SetLabels is called here.
                    // Otherwise assigning Value raises numericUpDownPropElements_ValueChanged,
                    // which calls SetLabels with the staged lists. Example: spinner at 1 and an
                    // entry with 3 elements, so the assignment triggers the rebuild.
                    int oValue = (int)numericUpDownPropElements.Value;
                    if (oValue == apedProperty.ElementCount)
                    {
                        myPropElements = (int)numericUpDownPropElements.Value;
                        SetLabels();
                    }
                    else
                    {
                        numericUpDownPropElements.Value = apedProperty.ElementCount;
                    }

                    // With an entry loaded, the Add button becomes Clone, which only prepares a
                    // renamed copy in the form.
                    buttonAdd.Text = "Clone";

                    // System entries are read-only; only Clone is offered.
                    if (textBoxStatus.Text == "System") 
                    {
                        DisableAll();
                        buttonAdd.Enabled = true;
                        buttonChange.Enabled = false;
                        buttonRemove.Enabled = false;
                    } 
                    else
                    {
                        // An entry already marked Remove is shown locked, with Change and Remove
                        // off.
                        if(apedProperty.bProperty == ApedChangeType.Remove) 
                        {
                            DisableAll();
                            buttonChange.Enabled = false;
                            buttonRemove.Enabled = false;
                        } 
                        else 
                        {
                            EnableAll();
                            textBoxName.Enabled = false;
                            buttonChange.Enabled = true;  
                            buttonRemove.Enabled = true;

                            // The name stays editable only for an entry added in this session that
                            // has no value change recorded under its name, because those records
                            // refer to the parameter by name.
                            if(apedProperty.bProperty == ApedChangeType.Add &&( ! IsAnyValueWithName(apedPropName)))
                            {
                                textBoxName.Enabled = true;
                            }
                        }

                        buttonAdd.Enabled = false;
                        // The type of an existing entry cannot be changed here, and a Scalar keeps
                        // its single element.
                        comboBoxType.Enabled = false;

                        if(comboBoxType.Text == "Scalar") 
                        {
                            numericUpDownPropElements.Enabled = false;
                        }
                    }
                }
            }
            else
            {
                // Blank item: back to an empty Add form with status User.
                ClearUpAll();
                EnableAll();
                numericUpDownPropElements.Enabled = false;
                textBoxName.Focus();
                textBoxStatus.Text = "User";
                buttonAdd.Text = "Add";
                buttonAdd.Enabled = true;
                buttonChange.Enabled = false;
                buttonRemove.Enabled = false;
            }
        }

        /// <summary>
        /// Marks that the user may now be typing in the name box, which enables the button logic in
        /// textBoxName_TextChanged.
        /// </summary>
        private void textBoxName_MouseEnter(object sender, System.EventArgs e)
        {
            mybName = true;
        }

        /// <summary>
        /// Re-evaluates the buttons as the name is typed, but only once mybName is set. A name
        /// matching a System entry offers Clone only. A name matching a User entry in Clone mode
        /// offers Change and Remove. An unknown name in Clone mode counts as a rename: Change and
        /// Remove are enabled and Clone is disabled.
        /// </summary>
        private void textBoxName_TextChanged(object sender, System.EventArgs e)
        {
            if(textBoxName.Text != "") 
            {
                // myPropName follows every non-empty value, even while mybName is false.
                myPropName = textBoxName.Text.ToString();
                if (mybName) 
                {
                    if(myBinaryParameters.ContainsKey(myPropName))
                    {
                        IApedProperty apedProp = (IApedProperty)myBinaryParameters[myPropName];
                        if(apedProp.Status == "System") 
                        {
                            if(buttonRemove.Enabled)
                            {
                                buttonRemove.Enabled = false; 
                            }

                            if (buttonAdd.Text == "Clone")
                            {
                                if (!buttonAdd.Enabled && buttonChange.Enabled)
                                {
                                    buttonChange.Enabled = false; 
                                }

                                if (!buttonAdd.Enabled)
                                {
                                    buttonAdd.Enabled = true;
                                }
                            }
                        } 
                        else 
                        {
                            if (buttonAdd.Text == "Clone")
                            {
                                if (buttonAdd.Enabled)
                                {
                                    buttonAdd.Enabled = false; 
                                }

                                if(!buttonAdd.Enabled) 
                                {
                                    if(!buttonRemove.Enabled) 
                                    { 
                                        buttonRemove.Enabled = true; 
                                    }
                                    if(!buttonChange.Enabled) 
                                    {
                                        buttonChange.Enabled = true; 
                                    }
                                }
                            }
                        }
                    } 
                    else 
                    {
                        // In Add mode an unknown name enables Remove. buttonRemove_Click then only
                        // resets the form, because the name is not in the working list.
                        if (buttonAdd.Text == "Add")
                        {                   
                            if(!buttonRemove.Enabled) 
                            { 
                                buttonRemove.Enabled = true; 
                            }
                        }
                        else if (buttonAdd.Text == "Clone")
                        {
                            if(!buttonRemove.Enabled) 
                            { 
                                buttonRemove.Enabled = true; 
                            }
                            if(!buttonChange.Enabled) 
                            {
                                buttonChange.Enabled = true; 
                            }
                            if(buttonAdd.Enabled) 
                            {
                                buttonAdd.Enabled = false; 
                            }
                        }
                    }
                }
            } 
            else 
            {
                // An emptied name disables Remove.
                if(mybName) 
                {
                    if(buttonRemove.Enabled)
                    {
                        buttonRemove.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the last non-empty description. Clearing the box leaves the old value here, but
        /// Add and Change read the box itself.
        /// </summary>
        private void textBoxDescription_TextChanged(object sender, System.EventArgs e)
        {
            if(textBoxDescription.Text != "") 
            {
                myPropDescription = textBoxDescription.Text.ToString();
            }
        }

        /// <summary>
        /// Resets the grid for a new type. Staged lists are dropped, the change type becomes Add so
        /// cells are editable, and the element count becomes 2 for T-Dependent or 1 otherwise.
        /// </summary>
        private void comboBoxType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            myPropLabels = null;
            mySymmetryList = null;

            myChangeType = ApedChangeType.Add;

            int oValue = (int)numericUpDownPropElements.Value;
            myTotalElements = 0;
            // With mybCheck false, the rebuild that follows skips the twelve-column check.
            mybCheck = false;

            switch(comboBoxType.Text) 
            {
                case "T-Dependent":
                    myPropType = ApedDataType.Vector;
                    numericUpDownPropElements.Enabled = true;
                    myPropElements = 2;
                    break;
                case "Scalar":
                    myPropType = ApedDataType.Constant;
                    numericUpDownPropElements.Enabled = false;
                    myPropElements = 1;
                    break;
                case "":
                    myPropType = ApedDataType.Constant;
                    numericUpDownPropElements.Enabled = false;
                    myPropElements = 1;
                    break;
            }

            // Same pattern as the look-up handler: rebuild directly when the count is unchanged,
            // otherwise let the spinner's ValueChanged rebuild. Example: going from Scalar to
            // T-Dependent moves the spinner from 1 to 2, so ValueChanged rebuilds with two default
            // labels.
            if(oValue == myPropElements) 
            {
                SetLabels();
            } 
            else 
            {
                numericUpDownPropElements.Value = myPropElements;
            }
        }
        private void comboBoxType_Enter(object sender, System.EventArgs e)
        {
            mybType = true;
        }

        /// <summary>
        /// Accepts typed type text only when the trimmed text matches an item. Otherwise it clears
        /// the type and sets the spinner back to 1.
        /// </summary>
        private void comboBoxType_Leave(object sender, System.EventArgs e)
        {
            if (mybType && comboBoxType.Text.Trim() != "")
            {
                if (!comboBoxType.Items.Contains(comboBoxType.Text.Trim()))
                {
                    comboBoxType.Text = "";
                    numericUpDownPropElements.Value = 1;
                }
                else
                {
                    comboBoxType.SelectedItem = comboBoxType.Text.Trim();
                }
            }
        }

        /// <summary>
        /// Return applies the same check as Leave, stops the key from going further, and clears
        /// mybType.
        /// </summary>
        private void comboBoxType_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                if (comboBoxType.Text.Trim() != "")
                {
                    if (!comboBoxType.Items.Contains(comboBoxType.Text.Trim()))
                    {
                        comboBoxType.Text = "";
                        numericUpDownPropElements.Value = 1;
                    }
                    else
                    {
                        comboBoxType.SelectedItem = comboBoxType.Text.Trim();
                    }
                }
                mybType = false;
            }
        }       

        private void textBoxStatus_TextChanged(object sender, System.EventArgs e)
        {
            if(textBoxStatus.Text != "") 
            {
                myPropStatus = textBoxStatus.Text;
            }
        }

        /// <summary>
        /// Keeps the element count in range before rebuilding the grid. Growing past twelve
        /// columns, or taking a T-Dependent below two elements, shows a warning and puts the old
        /// count back.
        /// </summary>
        private void numericUpDownPropElements_ValueChanged(object sender, System.EventArgs e)
        {
            // Only growth is checked, and only after an earlier rebuild has set mybCheck. Example:
            // with 11 columns in use, raising the spinner gives 11 + 1 = 12, which passes; with 12
            // columns, 13 fails.
            if((int) numericUpDownPropElements.Value > myPropElements && mybCheck) 
            {
                myTotalElements = gridControlPropLabels.ColCount + 1;
                if(myTotalElements > 12) 
                {
                    string sMsg = "T-Dependent parameter cannot exceed twelve labels.";
                    System.Windows.Forms.MessageBox.Show(sMsg, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    myTotalElements--;					        
                    mybCheck = false;
                    // Reassigning the old count raises this handler again. That pass is not
                    // growth, so it rebuilds the grid for the old count.
                    numericUpDownPropElements.Value = myPropElements;
                    Refresh();
                    return;			
                }
            }

            int oValue = (int)numericUpDownPropElements.Value;	                        
            // The minimum applies only to T-Dependent; Scalar and blank types stay at one element.
            if(oValue < 2 && comboBoxType.Text == "T-Dependent") 
            {
                string sMsg = "T-Dependent parameter must have at least two elements";
                System.Windows.Forms.MessageBox.Show(sMsg, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                numericUpDownPropElements.Value = myPropElements;
                Refresh();
                return;
            }

            // After the rebuild, the column count becomes the baseline for the next growth check.
            myPropElements = oValue;
            SetLabels();
            myTotalElements = gridControlPropLabels.ColCount;
            mybCheck = true;
        }

        #endregion

        #region Set up the Prop Values (Labels, Elements, Symmetries) 

        /// <summary>
        /// Paints the grid for the current element count. Staged lists from an existing entry are
        /// drawn as they are; without them, the current code row is reused and empty code cells get
        /// code 2 and a default label. Cells are editable only while myChangeType is Add or Change.
        /// </summary>
        private void SetLabels()
        {
            //Load label and symmetry from an existing  -- if myPropLabels and mySymmetryList are not null 
            if (myPropLabels != null)    
            {
                // The casts expect myPropLabels to be a string[] and mySymmetryList an int[]
                // holding at least myPropElements codes.
                string[] labels = (string[])myPropLabels;
                int[] symmetryList = (int[])mySymmetryList;
                if (labels.Length > 0)
                {
                    // Starts with one column per label, then trims to the columns actually filled.
                    gridControlPropLabels.ColCount = labels.Length;
                    int count = 1;
                    // count is the 1-based grid column, and a 0 or 3 code uses two columns.
                    // Example: codes {0, 2} with labels {aij, aji, bij}. Column 1 gets 0 and aij,
                    // column 2 the greyed aji, column 3 gets 2 and bij, and ColCount ends at 3.
                    for (int i = 0; i < myPropElements; i++)
                    {
                        //Label Symmetric code
                        int symmetricCode = symmetryList[i];
                        gridControlPropLabels.get_Cell(nLabelCode, count).Style.Value = symmetricCode.ToString();

                        //Label name for each symmetric code
                        gridControlPropLabels.get_Cell(nLabelRow, count).Style.Value = labels[count - 1];
                        //Label that can not be edited
                        if (myChangeType == ApedChangeType.Add || myChangeType == ApedChangeType.Change)
                        {
                            //Label
                            gridControlPropLabels.get_Cell(nLabelCode, count).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(Color.White);
                            gridControlPropLabels.get_Cell(nLabelCode, count).Style.Enabled = true;

                            //Label
                            gridControlPropLabels.get_Cell(nLabelRow, count).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(Color.White);
                            gridControlPropLabels.get_Cell(nLabelRow, count).Style.Enabled = true;
                        }
                        else
                        {
                            //Label Code
                            gridControlPropLabels.get_Cell(nLabelCode, count).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
                            gridControlPropLabels.get_Cell(nLabelCode, count).Style.Enabled = false;

                            //Label
                            gridControlPropLabels.get_Cell(nLabelRow, count).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
                            gridControlPropLabels.get_Cell(nLabelRow, count).Style.Enabled = false;
                        }

                        //Actual label count
                        if (symmetricCode == 0 || symmetricCode == 3)
                        {
                            // The partner column has no code of its own and is greyed whatever the
                            // change type.
                            count = count + 1;
                            //Label Symmetric code
                            gridControlPropLabels.get_Cell(nLabelCode, count).Style.Value = "";

                            //Label name for each symmetric code
                            gridControlPropLabels.get_Cell(nLabelRow, count).Style.Value = labels[count - 1];
                            //Label that can not be edited
                            //Label Code
                            gridControlPropLabels.get_Cell(nLabelCode, count).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
                            gridControlPropLabels.get_Cell(nLabelCode, count).Style.Enabled = false;

                            //Label
                            gridControlPropLabels.get_Cell(nLabelRow, count).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
                            gridControlPropLabels.get_Cell(nLabelRow, count).Style.Enabled = false;
                        }
                        count++;
                    }

                    gridControlPropLabels.ColCount = count - 1;
                    gridControlPropLabels.Refresh();
                }
                else
                {
                    // With an empty label array, only the first code counts. -1 here means the
                    // symmetry list was empty, and it picks one or two default columns.
                    int symmetricCode = -1;                
                    //If the symmetriCode is -1, then 0 was inserted.
                    if (symmetryList.Length > 0)
                    {
                        symmetricCode = symmetryList[0];
                    }

                    if (symmetricCode == 0 || symmetricCode == 3)
                    {
                        gridControlPropLabels.ColCount = 2;            
                    }
                    else
                    {
                        gridControlPropLabels.ColCount = 1;
                    }
                    
                    if (myChangeType == ApedChangeType.Add || myChangeType == ApedChangeType.Change)
                    {
                        // Paired codes get aij plus a greyed partner aji; other codes get aij
                        // alone.
                        if (symmetricCode == 0 || symmetricCode == 3)
                        {
                            //Symmetric code
                            gridControlPropLabels.get_Cell(nLabelCode, 1).Style.Value = symmetricCode.ToString();                    
                            gridControlPropLabels.get_Cell(nLabelCode, 1).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(Color.White);
                            gridControlPropLabels.get_Cell(nLabelCode, 1).Style.Enabled = true;

                            //Label name

                            gridControlPropLabels.get_Cell(nLabelRow, 1).Style.Value = myPropertyDefaultLabels[0];
                            gridControlPropLabels.get_Cell(nLabelRow, 1).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(Color.White);
                            gridControlPropLabels.get_Cell(nLabelRow, 1).Style.Enabled = true;

                            //Symmetric code
                            gridControlPropLabels.get_Cell(nLabelCode, 2).Style.Value = "";                    
                            gridControlPropLabels.get_Cell(nLabelCode, 2).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
                            gridControlPropLabels.get_Cell(nLabelCode, 2).Style.Enabled = false;

                            //Label name
                            gridControlPropLabels.get_Cell(nLabelRow, 2).Style.Value = myPropertyLetters[0] + "ji";
                            gridControlPropLabels.get_Cell(nLabelRow, 2).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
                            gridControlPropLabels.get_Cell(nLabelRow, 2).Style.Enabled = false;
                        }
                        else
                        {
                            // A -1 code, meaning the symmetry list was empty, is shown as code 2
                            // with label aij.
                            if (symmetricCode != -1)
                            {
                                //Symmetric code
                                gridControlPropLabels.get_Cell(nLabelCode, 1).Style.Value = symmetricCode.ToString();
                                gridControlPropLabels.get_Cell(nLabelCode, 1).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(Color.White);
                                gridControlPropLabels.get_Cell(nLabelCode, 1).Style.Enabled = true;

                                //Label name
                                gridControlPropLabels.get_Cell(nLabelRow, 1).Style.Value = myPropertyDefaultLabels[0];
                                gridControlPropLabels.get_Cell(nLabelRow, 1).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(Color.White);
                                gridControlPropLabels.get_Cell(nLabelRow, 1).Style.Enabled = true;
                            }
                            else
                            {
                                //Symmetric code
                                gridControlPropLabels.get_Cell(nLabelCode, 1).Style.Value = "2";
                                gridControlPropLabels.get_Cell(nLabelCode, 1).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(Color.White);
                                gridControlPropLabels.get_Cell(nLabelCode, 1).Style.Enabled = true;

                                //Label name
                                gridControlPropLabels.get_Cell(nLabelRow, 1).Style.Value = myPropertyDefaultLabels[0];
                                gridControlPropLabels.get_Cell(nLabelRow, 1).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(Color.White);
                                gridControlPropLabels.get_Cell(nLabelRow, 1).Style.Enabled = true;
                            }
                        }
                    }
                    else
                    {
                        //Symmetric code
                        gridControlPropLabels.get_Cell(nLabelCode, 1).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
                        gridControlPropLabels.get_Cell(nLabelCode, 1).Style.Enabled = false;

                        //Label name
                        gridControlPropLabels.get_Cell(nLabelRow, 1).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
                        gridControlPropLabels.get_Cell(nLabelRow, 1).Style.Enabled = false;
                    }               
                }

                // Staged lists are used once, and later rebuilds work from the grid itself.
                myPropLabels = null;
                mySymmetryList = null;
            }
            else
            {
                //Reset label categories.
                if (comboBoxType.Text == "")
                {
                    //Symmetric code
                    gridControlPropLabels.get_Cell(nLabelCode, 1).Style.Value = "";
                    // With no type chosen, the grid shrinks to one blank, greyed column.
                    gridControlPropLabels.get_Cell(nLabelCode, 1).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
                    gridControlPropLabels.get_Cell(nLabelCode, 1).Style.Enabled = false;

                    //Label name
                    gridControlPropLabels.get_Cell(nLabelRow, 1).Style.Value = "";
                    gridControlPropLabels.get_Cell(nLabelRow, 1).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
                    gridControlPropLabels.get_Cell(nLabelRow, 1).Style.Enabled = false;
                    gridControlPropLabels.ColCount = 1;
                    gridControlPropLabels.Refresh();
                }
                else
                {
                    // Room for every element to be paired is made first. The walk then reuses the
                    // existing code cells, and ColCount is trimmed to the columns used. Example:
                    // two elements with empty code cells give columns 1 and 2 code 2 with aij and
                    // bij, and ColCount ends at 2.
                    gridControlPropLabels.ColCount = 2 * myPropElements;
                    int count = 1;
                    for (int i = 0; i < myPropElements; i++)
                    {
                        // An empty code cell is a new element and gets code 2 and the default
                        // label for element i. A filled cell keeps its code and label, and only
                        // its editability is refreshed.
                        string symmetryCode = gridControlPropLabels.get_Cell(nLabelCode, count).Style.Value;
                        if (symmetryCode == "")
                        {
                            //Label Code
                            gridControlPropLabels.get_Cell(nLabelCode, count).Style.Value = "2";
                            gridControlPropLabels.get_Cell(nLabelCode, count).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(Color.White);
                            gridControlPropLabels.get_Cell(nLabelCode, count).Style.Enabled = true;

                            //Label
                            gridControlPropLabels.get_Cell(nLabelRow, count).Style.Value = myPropertyDefaultLabels[i];
                            gridControlPropLabels.get_Cell(nLabelRow, count).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(Color.White);
                            gridControlPropLabels.get_Cell(nLabelRow, count).Style.Enabled = true;
                        }
                        else
                        {
                            //Label Code
                            if (myChangeType == ApedChangeType.Add || myChangeType == ApedChangeType.Change)
                            {
                                gridControlPropLabels.get_Cell(nLabelCode, count).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(Color.White);
                                gridControlPropLabels.get_Cell(nLabelCode, count).Style.Enabled = true;

                                //Label
                                gridControlPropLabels.get_Cell(nLabelRow, count).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(Color.White);
                                gridControlPropLabels.get_Cell(nLabelRow, count).Style.Enabled = true;
                            }
                            else
                            {
                                gridControlPropLabels.get_Cell(nLabelCode, count).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
                                gridControlPropLabels.get_Cell(nLabelCode, count).Style.Enabled = false;

                                //Label
                                gridControlPropLabels.get_Cell(nLabelRow, count).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
                                gridControlPropLabels.get_Cell(nLabelRow, count).Style.Enabled = false;
                            }
                            // A paired code skips over its partner column and greys it.
                            if (symmetryCode == "0" || symmetryCode == "3")
                            {
                                count = count + 1;
                                gridControlPropLabels.get_Cell(nLabelCode, count).Style.Value = "";
                                gridControlPropLabels.get_Cell(nLabelCode, count).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
                                gridControlPropLabels.get_Cell(nLabelCode, count).Style.Enabled = false;

                                //Label
                                gridControlPropLabels.get_Cell(nLabelRow, count).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
                                gridControlPropLabels.get_Cell(nLabelRow, count).Style.Enabled = false;
                            }
                        }
                        count = count + 1;
                    }
                    gridControlPropLabels.ColCount = count - 1;
                    gridControlPropLabels.Refresh();
                }
            }
        }

        /// <summary>
        /// Reads the grid back into the staged arrays. Each non-empty code becomes one symmetry
        /// entry, every column contributes its label, and myPropElements becomes the number of
        /// codes. Example: codes 0, blank, 2 with labels aij, aji, bij give symmetry {0, 2}, labels
        /// {aij, aji, bij} and two elements.
        /// </summary>
        private void GetLabels()
        {
            //Reset label categories.
            if (gridControlPropLabels.ColCount >= 1)
            {
                ArrayList labelsLocal = new ArrayList();
                ArrayList symmetryListLocal = new ArrayList();
                for (int i = 0; i < gridControlPropLabels.ColCount; i++)
                {
                    string symmetricCode = gridControlPropLabels.get_Cell(nLabelCode, i + 1).Style.Value;
                    if (symmetricCode != "")
                    {
                        // Codes come from the comboBoxSymmetric editor, so they are 0 to 3.
                        int symmetricValue = Convert.ToInt32(symmetricCode);
                        symmetryListLocal.Add(symmetricValue);
                    }

                    string labelsValue = gridControlPropLabels.get_Cell(nLabelRow, i + 1).Style.Value;
                    labelsLocal.Add(labelsValue);
                }

                // If no code is found, mySymmetryList keeps whatever it held before.
                if (symmetryListLocal.Count > 0)
                {
                    int[] symmetryArrayList = new int[symmetryListLocal.Count];
                    for (int i = 0; i < symmetryListLocal.Count; i++)
                    {
                        symmetryArrayList[i] = (int) symmetryListLocal[i];
                    }

                    mySymmetryList = symmetryArrayList;

                    if (myPropElements != symmetryArrayList.Length)
                    {
                        myPropElements = symmetryArrayList.Length;
                    }
                }

                if (labelsLocal.Count > 0)
                {
                    string[] labelArrayList = new string[labelsLocal.Count];
                    for (int i = 0; i < labelsLocal.Count; i++)
                    {
                        labelArrayList[i] = labelsLocal[i].ToString();
                    }

                    myPropLabels = labelArrayList;
                }
            }
        }

        #endregion

        #region GridControl Events

        private void gridControlPropLabels_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Appends a counter to name until it is no longer a key of the working list, truncating so
        /// that the result fits in myLength characters. Example: "ALPHA" becomes "ALPHA1";
        /// "ABCDEFGH", at 8 characters, becomes "ABCDEFG1".
        /// </summary>
        private void SetUniqueName(int i, ref string name)
        {
            if (i < 10)
            {
                if (name.Length < myLength)
                {
                    name = name + i.ToString();
                }
                else
                {
                    name = name.Substring(0, 7) + i.ToString();
                }
                // i is a value parameter, so the increment only changes the number passed to the
                // recursive call, which works on the name that already has a suffix. Example:
                // "ABC" with "ABC1" taken gives the call i = 2 and "ABC1", producing "ABC12".
                i++;
            }
            else if (i < 100)
            {
                // A two-digit counter needs one more character, hence the limit of myLength - 1
                // and truncation to 6 characters.
                if (name.Length < myLength - 1)
                {
                    name = name + i.ToString();
                }
                else
                {
                    name = name.Substring(0, 6) + i.ToString();
                }
                i++;
            }

            if (myBinaryParameters.ContainsKey(name))
            {
                SetUniqueName(i, ref name);
            }
        }

        /// <summary>
        /// The button has two modes, chosen by its text. Clone turns the loaded entry into an
        /// unsaved copy with a new name. Add validates the form and adds a new User entry to the
        /// working list.
        /// </summary>
        private void buttonAdd_Click(object sender, System.EventArgs e)
        {
            //Clone
            if (buttonAdd.Text == "Clone")
            {
                // mybName false keeps the rename below from running the button logic in
                // textBoxName_TextChanged.
                mybName = false;
                string name = textBoxName.Text.Trim();
                SetUniqueName(1, ref name);
                textBoxName.Text = name;
                EnableAll();
                comboBoxType.Enabled = false;
                textBoxStatus.Text = "User";
                if (comboBoxType.Text == "Scalar")
                {
                    numericUpDownPropElements.Enabled = false;
                }

                // Only columns whose code cell holds a value, that is element columns, are
                // re-enabled; paired partner columns stay greyed.
                for (int i = 0; i < gridControlPropLabels.ColCount; i++)
                {
                    if (gridControlPropLabels.get_Cell(nLabelCode, i + 1).Style.Value != "")
                    {
                        //Label
                        gridControlPropLabels.get_Cell(nLabelCode, i + 1).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(Color.White);
                        gridControlPropLabels.get_Cell(nLabelCode, i + 1).Style.Enabled = true;

                        //Label
                        gridControlPropLabels.get_Cell(nLabelRow, i + 1).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(Color.White);
                        gridControlPropLabels.get_Cell(nLabelRow, i + 1).Style.Enabled = true;
                    }
                }
                
                // Dropping the staged lists makes later rebuilds keep the copied grid, and Add
                // mode keeps its cells editable.
                myPropLabels = null;
                mySymmetryList = null;

                myChangeType = ApedChangeType.Add;
                buttonAdd.Text = "Add";
                buttonChange.Enabled = false;
                // Nothing is stored yet; the copy is created by the next Add click.
                buttonRemove.Enabled = true;
            }
            else if (buttonAdd.Text == "Add")
            {
                //Add a new parameter
                if (ValidateInput())
                {
                    //Check to see if an Name is already in the system
                    string propType = "";
                    // The name must be unused in the working list, the shared change list and the
                    // database's AllProperties.
                    if (IsNameAlreadyExisted(textBoxName.Text.Trim().ToString(), out propType))
                    {
                        string sMsg = textBoxName.Text.Trim().ToString() + " already exists as " + propType;
                        System.Windows.Forms.MessageBox.Show(sMsg, "Add", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        textBoxName.Focus();
                    }
                    else
                    {
                        //Insert New Name
                        //Insert New Description
                        myPropName = textBoxName.Text.ToString();
                        myPropDescription = textBoxDescription.Text.ToString();

                        // Only Scalar and T-Dependent map to a type; ValidateInput has already
                        // rejected a blank type.
                        string type = comboBoxType.Text;
                        switch (type)
                        {
                            case "Scalar":
                                myPropType = ApedDataType.Constant;
                                break;
                            case "T-Dependent":
                                myPropType = ApedDataType.Vector;
                                break;
                        }

                        myPropStatus = "User";

                        //Create a new parameter
                        IApedProperty apedProperty = new ApedProperty();
                        // A new entry has no underlying IProperty, so its own interaction type,
                        // labels and symmetry list define it for later loads and name checks.
                        apedProperty.Name = myPropName;
                        apedProperty.Description = myPropDescription;
                        apedProperty.CompoundType = ApedCompoundType.Compound;
                        apedProperty.DataType = myPropType;
                        apedProperty.Status = myPropStatus;
                        apedProperty.InteractionType = ApedInteractionType.Binary;
                        apedProperty.bProperty = ApedChangeType.Add;

                        // ElementCount is taken from the spinner before GetLabels recounts
                        // myPropElements from the codes.
                        myPropElements = (int)numericUpDownPropElements.Value;
                        apedProperty.ElementCount = myPropElements;

                        GetLabels();

                        apedProperty.LabelList = myPropLabels;                        
                        apedProperty.SymmetryList = mySymmetryList;

                        //Units Type is undefined since we can not use unit conversion to convert the values
                        IUnitRow[] unitsTypeList = new UnitRowObject[0];
                        apedProperty.UnitsTypeList = unitsTypeList;

                        myChangeType = ApedChangeType.Add;

                        // mybChange makes the next IApedEdit call rebuild the change records from
                        // the working list.
                        mybChange = true;
                        UpdateExistingProperties(apedProperty);
                        FillExistingProperties();
                        ClearUpAll();
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the entry selected in the look-up combo with one built from the form. Entries
        /// added this session stay Add, and others become Change. A rename either deletes the old
        /// Add entry outright or leaves the old entry marked Remove, with the new entry carrying
        /// OldName.
        /// </summary>
        private void buttonChange_Click(object sender, System.EventArgs e)
        {
            string selectedApedProp = comboBoxExistingProperties.Text.Trim();
            // The selection, not the name box, names the entry being changed; the name box may
            // hold a new name.
            if (selectedApedProp != "" && myBinaryParameters.ContainsKey(selectedApedProp))
            {
                if (ValidateInput())
                {
                    //Check to see if an Name is already in the system, new name may not be the same as the selected name
                    //Thus, need to check the Name validity
                    string newName = textBoxName.Text.Trim().ToString();
                    if (newName != selectedApedProp)
                    {
                        string propType = "";
                        if (IsNameAlreadyExisted(newName, out propType))
                        {
                            string sMsg = newName + " already exists as " + propType;
                            System.Windows.Forms.MessageBox.Show(sMsg, "Add", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                            textBoxName.Focus();
                            return;
                        }
                    }

                    //Get property by name
                    IApedProperty formerApedProperty = (IApedProperty)myBinaryParameters[selectedApedProp];

                    //Create a new property first
                    IApedProperty newApedProperty = new ApedProperty();
                    myPropDescription = textBoxDescription.Text.Trim().ToString();
                    myPropElements = (int)numericUpDownPropElements.Value;

                    GetLabels();

                    //Update modified list
                    myPropStatus = "User";

                    // Maps the type text to a data type; a text that matches no case leaves
                    // myPropType as it was.
                    string sType = comboBoxType.Text;
                    switch (sType)
                    {
                        case "Text":
                            myPropType = ApedDataType.Text;
                            break;
                        case "Text vector":
                            myPropType = ApedDataType.TextList;
                            break;
                        case "Scalar":
                            myPropType = ApedDataType.Constant;
                            break;
                        case "T-Dependent":
                            myPropType = ApedDataType.Vector;
                            break;
                    }

                    newApedProperty.Name = newName;
                    newApedProperty.Description = myPropDescription;
                    newApedProperty.DataType = myPropType;
                    newApedProperty.InteractionType = ApedInteractionType.Binary;
                    newApedProperty.CompoundType = ApedCompoundType.Compound;
                    newApedProperty.Status = myPropStatus;
                    // The new entry points at the same underlying IProperty, so label display and
                    // attribute comparison still refer to the stored parameter.
                    newApedProperty.Property = formerApedProperty.Property;
                    newApedProperty.ElementCount = myPropElements;

                    // Staged lists from GetLabels are copied only when present; otherwise the new
                    // entry has no labels or symmetry list.
                    if (mySymmetryList != null)
                    {
                        newApedProperty.SymmetryList = (int[])mySymmetryList;
                    }
                    if (myPropLabels != null)
                    {
                        newApedProperty.LabelList = (string[])myPropLabels;
                    }

                    // Entries added in this session have no stored version to change, so they stay
                    // Add.
                    if (formerApedProperty.bProperty == ApedChangeType.Add)
                    {
                        newApedProperty.bProperty = ApedChangeType.Add;

                        //Name Changed
                        if (newName != selectedApedProp)
                        {
                            // A rename of an Add entry deletes the old name, together with shared
                            // records under it, and adds the new name.
                            formerApedProperty.bProperty = ApedChangeType.Delete;
                            UpdateExistingProperties(formerApedProperty);
                            UpdateExistingProperties(newApedProperty);
                            mybChange = true;

                            FillExistingProperties();
                            ClearUpAll();

                            buttonAdd.Text = "Add";
                            buttonChange.Enabled = false;
                            buttonRemove.Enabled = false;
                        }
                        else
                        {
                            // SetAttributeChangedFlags compares the new entry with the former one.
                            // If no attribute differs, a warning is shown and nothing is stored.
                            ApedSharedMethods.SetAttributeChangedFlags(newApedProperty, formerApedProperty);
                            if (ApedSharedMethods.IsAnyAttributeChanged(newApedProperty))
                            {
                                mybChange = true;
                                UpdateExistingProperties(newApedProperty);
                                FillExistingProperties();
                                ClearUpAll();

                                myChangeType = ApedChangeType.Add;
                                buttonAdd.Text = "Add";
                                buttonChange.Enabled = false;
                                buttonRemove.Enabled = false;
                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show("No field is changed for " + textBoxName.Text.Trim().ToString(), "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                textBoxName.Focus();
                            }
                        }
                    }
                    else
                    {
                        ApedSharedMethods.SetAttributeChangedFlags(newApedProperty, formerApedProperty);
                        if (ApedSharedMethods.IsAnyAttributeChanged(newApedProperty))
                        {
                            newApedProperty.bProperty = ApedChangeType.Change;

                            //Name changed
                            if (newName != selectedApedProp)
                            {
                                //Set the old name to remove
                                formerApedProperty.bProperty = ApedChangeType.Remove;
                                // The old name stays in the working list marked Remove, and
                                // OldName on the new entry links the two.
                                UpdateExistingProperties(formerApedProperty);

                                //Set the old name for the new Name to be changed
                                newApedProperty.OldName = selectedApedProp;
                            }
                            UpdateExistingProperties(newApedProperty);
                            mybChange = true;

                            FillExistingProperties();
                            ClearUpAll();

                            // Resetting myChangeType to Add makes the next grid rebuild editable.
                            myChangeType = ApedChangeType.Add;
                            buttonAdd.Text = "Add";
                            buttonChange.Enabled = false;
                            buttonRemove.Enabled = false;
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("No field is changed for " + textBoxName.Text.Trim().ToString(), "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                            textBoxDescription.Focus();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Asks for confirmation, then drops an entry added this session or marks a stored one
        /// Remove. A name not in the working list only resets the form.
        /// </summary>
        private void buttonRemove_Click(object sender, System.EventArgs e)
        {
            myPropName = textBoxName.Text.Trim().ToString();
            if (myPropName != "")
            {
                if (myBinaryParameters.ContainsKey(myPropName))
                {
                    string sMsg = "Are you sure you want to permamnently remove " + myPropName + " and its values associated with all compounds in Database " + myDatabase.Alias + "? ";
                    DialogResult sResult = System.Windows.Forms.MessageBox.Show(sMsg, "APED Warning", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                    if (sResult == System.Windows.Forms.DialogResult.Yes)
                    {
                        IApedProperty apedProperty = (IApedProperty)myBinaryParameters[myPropName];
                        // An entry added this session is deleted outright, together with the
                        // shared records under its name.
                        if (apedProperty.bProperty == ApedChangeType.Add)
                        {
                            apedProperty.bProperty = ApedChangeType.Delete;
                            UpdateExistingProperties(apedProperty);
                        }
                        else
                        {
                            //Record for undo
                            if (apedProperty.bProperty == ApedChangeType.Add)
                            {
                                apedProperty.bOldProperty = apedProperty.bProperty;
                            }
                            else if (apedProperty.bProperty == ApedChangeType.Change)
                            {
                                // For a changed entry, Name and Description edits are reverted to
                                // the underlying IProperty's values before the entry is marked
                                // Remove; label and units edits are left as they are.
                                ArrayList changedAttributeList;
                                ApedSharedMethods.GetChangedAttributes(apedProperty, out changedAttributeList);
                                if (changedAttributeList.Count > 0)
                                {
                                    IProperty property = (IProperty)apedProperty.Property;
                                    foreach (ApedAttributeType attributeType in changedAttributeList)
                                    {
                                        switch (attributeType)
                                        {
                                            case ApedAttributeType.Name:
                                                apedProperty.Name = property.Name;
                                                apedProperty.bName = ApedChangeType.Add;
                                                break;
                                            case ApedAttributeType.Description:
                                                apedProperty.Description = property.Description;
                                                apedProperty.bDescription = ApedChangeType.Add;
                                                break;
                                            case ApedAttributeType.Label:
                                                break;
                                            case ApedAttributeType.Units:
                                                break;
                                        }
                                    }
                                }
                            }
                            apedProperty.bProperty = ApedChangeType.Remove;
                            UpdateExistingProperties(apedProperty);
                        }

                        // Both paths end with the look-up list rebuilt and the form reset to Add
                        // mode.
                        mybChange = true;
                        FillExistingProperties();
                        ClearUpAll();

                        myChangeType = ApedChangeType.Add;
                        buttonAdd.Text = "Add";
                        buttonChange.Enabled = false;
                        buttonRemove.Enabled = false;
                    }
                }
                else
                {
                    ClearUpAll();
                    
                    myChangeType = ApedChangeType.Add;
                    buttonAdd.Text = "Add";
                    buttonChange.Enabled = false;
                    buttonRemove.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Lays out the two-row grid: a double-width header column, titles for the code and label
        /// rows, and a drop-down editor for the code row.
        /// </summary>
        private void gridControlPropLabels_GridInitialized(object sender, System.EventArgs e)
        {
            gridControlPropLabels.Param.NumberedColHeaders = false;
            gridControlPropLabels.Param.NumberedRowHeaders = false;
            gridControlPropLabels.RowCount = nLabelRow;
            // Six columns exist while widths are set. Each of columns 1 to 6 gets an eighth of the
            // client width and the header two eighths; the grid then drops back to one column.
            gridControlPropLabels.ColCount = 6;

            //Row Height
            int rheight = 15;
            gridControlPropLabels.SetRowHeight(0, 0, rheight);

            //Setting Header's Width
            int hWidth = (gridControlPropLabels.ClientRectangle.Right - gridControlPropLabels.ClientRectangle.Left) / 8;
            gridControlPropLabels.SetColWidth(nLabelCol, nLabelCol, 2 * hWidth);
            gridControlPropLabels.SetColWidth(nLabelCol1, gridControlPropLabels.ColCount, hWidth);

            //Label
            //Symmetric Code, Label
            gridControlPropLabels.get_Cell(nLabelCode, nLabelCol).Style.Value = "Symmetric code";
            gridControlPropLabels.get_Cell(nLabelRow, nLabelCol).Style.Value = "Labels";

            gridControlPropLabels.get_Cell(nLabelRow, nLabelCol).Style.Enabled = false;
            // The label row's title cell and first label cell start disabled.
            gridControlPropLabels.get_Cell(nLabelRow, nLabelCol1).Style.Enabled = false;

            gridControlPropLabels.ColCount = 1;

            comboBoxSymmetric = new System.Windows.Forms.ComboBox();
            this.comboBoxSymmetric.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSymmetric.SelectedIndexChanged += new System.EventHandler(comboBoxSymmetric_SelectedIndexChanged);
                        
            // The editor offers codes 0 to 3, and its SelectedIndexChanged applies the choice to
            // the current cell.
            string[] itemList = {"0", "1","2","3"};
            for (int i = 0; i < itemList.Length; i++)
            {
                this.comboBoxSymmetric.Items.Add(itemList[i]);
            }

            CellControl customControl = null;
            customControl = gridControlPropLabels.RegisterControl(comboBoxSymmetric);

            Stingray.Grid.Style style = new Stingray.Grid.Style();
            style.CustomControl = customControl;
            // The style covers the whole code row, so every cell in that row edits through the
            // drop-down.
            gridControlPropLabels.SetStyleRange(Stingray.Grid.Range.Row(nLabelCode), style);

            toolTips = new System.Windows.Forms.ToolTip();            
        }

        /// <summary>
        /// Sets the code editor's tooltip to describe the current cell's code, but only for a code
        /// cell in a data column. Codes 0 and 3 are described as needing two labels, and 1 and 2 as
        /// one label.
        /// </summary>
        private void gridControlPropLabels_MouseEnter(object sender, System.EventArgs e)
        {
            Stingray.Grid.Cell cell = gridControlPropLabels.CurrentCell;
            if (cell != null)
            {
                if (cell.Row == nLabelCode)
                { 
                    if (cell.Col > 0)
                    { 
                        string symmetricCode = cell.Style.Value;
                        switch (symmetricCode)
                        {
                            case "0":
                                toolTips.SetToolTip(comboBoxSymmetric, "Asymmetric, rqeuire two labels");
                                break;
                            case "1":
                                toolTips.SetToolTip(comboBoxSymmetric, "Henry, restricted to one label");
                                break;
                            case "2":
                                toolTips.SetToolTip(comboBoxSymmetric, "Symmetric, rqeuire one label");
                                break;
                            case "3":
                                toolTips.SetToolTip(comboBoxSymmetric, "Antisymmetric, rqeuire two labels");
                                break;
                        }
                    }
                }
            }               
        }

        private void gridControlPropLabels_MouseLeave(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Applies a code chosen in the current cell and reshapes the grid. Changing from 1 or 2 to
        /// a paired code 0 or 3 inserts a greyed partner column after the cell; changing from a
        /// paired code to any other removes it. Switching between 0 and 3, or between 1 and 2, only
        /// updates the code.
        /// </summary>
        private void comboBoxSymmetric_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Stingray.Grid.Cell cell = gridControlPropLabels.CurrentCell;
            if (cell != null)
            {
                string propSymmetricCode = gridControlPropLabels.get_Cell(cell.Row, cell.Col).Style.Value;
                string selectedSymmetricCode = comboBoxSymmetric.SelectedItem.ToString();
                // Only a change that adds a column is checked against the twelve-column limit.
                // Example: with 12 columns, choosing 0 in a cell coded 2 would need 13 and is
                // refused.
                if (propSymmetricCode != "0" && propSymmetricCode != "3")
                {
                    if (selectedSymmetricCode == "0" || selectedSymmetricCode == "3")
                    {
                        myTotalElements = gridControlPropLabels.ColCount + 1;
                        if (myTotalElements > 12)
                        {
                            string sMsg = "T-Dependent parameter cannot exceed twelve labels.";
                            System.Windows.Forms.MessageBox.Show(sMsg, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                            myTotalElements--;
                            // Reselecting the old code raises this handler again, which writes the
                            // old code back without reshaping.
                            comboBoxSymmetric.SelectedItem = propSymmetricCode;
                            Refresh();
                            return;
                        }                        
                    }
                }

                //Save changes here
                gridControlPropLabels.get_Cell(cell.Row, cell.Col).Style.Value = selectedSymmetricCode;
                string symmetricCode = gridControlPropLabels.get_Cell(cell.Row, cell.Col).Style.Value;

                //Get things out
                string[] symmetricCodeList = new string[gridControlPropLabels.ColCount];
                string proplabel = gridControlPropLabels.get_Cell(nLabelRow, cell.Col).Style.Value;
                string[] symmetricLabels = new string[gridControlPropLabels.ColCount];
                for (int i = 0; i < gridControlPropLabels.ColCount; i++)
                {
                    symmetricCodeList[i] = gridControlPropLabels.get_Cell(nLabelCode, i + 1).Style.Value;
                    symmetricLabels[i] = gridControlPropLabels.get_Cell(nLabelRow, i + 1).Style.Value;
                }

                if (symmetricCode == "0" || symmetricCode == "3")
                {
                    if (propSymmetricCode == "1" || propSymmetricCode == "2")
                    { 
                        string newPropLabel="";
                        string newLabel="";
                        // Builds the label pair for the new code. A label of three or more
                        // characters ending in ij keeps its stem; other labels get ij and ji
                        // appended; an empty label takes the default for its column number.
                        // Example: "cij" gives "cij" and "cji"; "k" gives "kij" and "kji".
                        if (proplabel.Length >= 3)
                        {
                            string aPropLabel = proplabel.Substring(0, proplabel.Length - 2);
                            string lastLabel = proplabel.Substring(proplabel.Length - 2, 2);
                            if (lastLabel == "ij")
                            {
                               newLabel = proplabel;
                               newPropLabel = aPropLabel + "ji";
                            }
                            else
                            {
                                newLabel =proplabel + "ij";     
                                newPropLabel = proplabel + "ji";
                            }
                        }
                        else if (proplabel =="")
                        {
                            newLabel = myPropertyDefaultLabels[cell.Col];
                            newPropLabel = myPropertyLetters[cell.Col] + "ji";
                        }
                        else
                        {
                            newLabel = proplabel + "ij";
                            newPropLabel = proplabel + "ji";
                        }

                        gridControlPropLabels.ColCount = gridControlPropLabels.ColCount + 1;

                        // Columns from the edited one onward are rewritten: the edited column,
                        // then the partner, then each later column taking the snapshot value one
                        // place to its left. Example: codes 2, 2 with labels aij, bij; choosing 0
                        // in column 1 gives 0/aij, blank/aji, 2/bij.
                        for (int i = 0; i < gridControlPropLabels.ColCount; i++)
                        {
                            if ( i + 1 >= cell.Col)
                            {
                                if (i + 1 == cell.Col)
                                {
                                    gridControlPropLabels.get_Cell(nLabelCode, i + 1).Style.Value = symmetricCode;
                                    gridControlPropLabels.get_Cell(nLabelRow, i + 1).Style.Value = newLabel;
                                    gridControlPropLabels.get_Cell(nLabelCode, i + 1).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(Color.White);
                                    gridControlPropLabels.get_Cell(nLabelCode, i + 1).Style.Enabled = true;

                                    gridControlPropLabels.get_Cell(nLabelRow, i + 1).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(Color.White);
                                    gridControlPropLabels.get_Cell(nLabelRow, i + 1).Style.Enabled = true;
                                }
                                else if (i + 1 == cell.Col + 1)
                                {
                                    gridControlPropLabels.get_Cell(nLabelCode, i + 1).Style.Value = "";
                                    gridControlPropLabels.get_Cell(nLabelRow, i + 1).Style.Value = newPropLabel;
                                    gridControlPropLabels.get_Cell(nLabelCode, i + 1).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
                                    gridControlPropLabels.get_Cell(nLabelCode, i + 1).Style.Enabled = false;
                                    gridControlPropLabels.get_Cell(nLabelRow, i + 1).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
                                    gridControlPropLabels.get_Cell(nLabelRow, i + 1).Style.Enabled = false;
                                }
                                else
                                {
                                    gridControlPropLabels.get_Cell(nLabelCode, i + 1).Style.Value = symmetricCodeList[i - 1];
                                    gridControlPropLabels.get_Cell(nLabelRow, i + 1).Style.Value = symmetricLabels[i - 1];

                                    // Shifted columns keep their greyed state by their code, since
                                    // a blank code marks a partner column.
                                    if (gridControlPropLabels.get_Cell(nLabelCode, i + 1).Style.Value == "")
                                    {
                                        gridControlPropLabels.get_Cell(nLabelCode, i + 1).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
                                        gridControlPropLabels.get_Cell(nLabelCode, i + 1).Style.Enabled = false;

                                        gridControlPropLabels.get_Cell(nLabelRow, i + 1).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
                                        gridControlPropLabels.get_Cell(nLabelRow, i + 1).Style.Enabled = false;
                                    }
                                    else
                                    {
                                        gridControlPropLabels.get_Cell(nLabelCode, i + 1).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(Color.White);
                                        gridControlPropLabels.get_Cell(nLabelCode, i + 1).Style.Enabled = true;

                                        gridControlPropLabels.get_Cell(nLabelRow, i + 1).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(Color.White);
                                        gridControlPropLabels.get_Cell(nLabelRow, i + 1).Style.Enabled = true;
                                    }
                                }
                            }
                        }
                        gridControlPropLabels.Refresh();
                    }
                }
                else
                {
                    if (propSymmetricCode == "0" || propSymmetricCode == "3")
                    {
                        // Dropping a partner shrinks the grid by one column and moves each later
                        // column one place left from the snapshot. Example: codes 0, blank, 2 with
                        // labels aij, aji, bij; choosing 2 in column 1 leaves 2/aij and 2/bij.
                        gridControlPropLabels.ColCount = gridControlPropLabels.ColCount - 1;
                        for (int i = 0; i < gridControlPropLabels.ColCount; i++)
                        {
                            if (i + 1 > cell.Col)
                            {
                                gridControlPropLabels.get_Cell(nLabelCode, i + 1).Style.Value = symmetricCodeList[i + 1];
                                gridControlPropLabels.get_Cell(nLabelRow, i + 1).Style.Value = symmetricLabels[i + 1];

                                if (gridControlPropLabels.get_Cell(nLabelCode, i + 1).Style.Value == "")
                                {
                                    gridControlPropLabels.get_Cell(nLabelCode, i + 1).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
                                    gridControlPropLabels.get_Cell(nLabelCode, i + 1).Style.Enabled = false;

                                    gridControlPropLabels.get_Cell(nLabelRow, i + 1).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
                                    gridControlPropLabels.get_Cell(nLabelRow, i + 1).Style.Enabled = false;
                                }
                                else
                                {
                                    gridControlPropLabels.get_Cell(nLabelCode, i + 1).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(Color.White);
                                    gridControlPropLabels.get_Cell(nLabelCode, i + 1).Style.Enabled = true;

                                    gridControlPropLabels.get_Cell(nLabelRow, i + 1).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(Color.White);
                                    gridControlPropLabels.get_Cell(nLabelRow, i + 1).Style.Enabled = true;
                                }
                            }
                        }
                        gridControlPropLabels.Refresh();
                    }
                }
            }
            // The new column count becomes the baseline for later growth checks.
            myTotalElements = gridControlPropLabels.ColCount;
            mybCheck = true;
        }

        /// <summary>
        /// After a label edit in a paired column, keeps the partner in step. The label must be at
        /// least three characters and end in ij, and the partner gets the same stem followed by ji.
        /// Example: "cij" sets the partner to "cji".
        /// </summary>
        private void gridControlPropLabels_EndEditing(object sender, Stingray.Grid.EndEditingEventArgs e)
        {
            if (!e.IsValid)
            {
                return;
            }

            //Copy from the last letter as index to new label
            if (e.Row == nLabelRow && e.Col > 0)
            {
                string symmetricCode = gridControlPropLabels.get_Cell(nLabelCode, e.Col).Style.Value;
                string proplabel = gridControlPropLabels.get_Cell(e.Row, e.Col).Style.Value;
                string aPropLabel = "";
                string lastLabel = "";
                string newPropLabel = "";
                if ((symmetricCode == "0" || symmetricCode == "3"))
                {
                    //Update the second as index of the first.
                    if (proplabel.Length >= 3)
                    {
                        aPropLabel = proplabel.Substring(0, proplabel.Length - 2);
                        lastLabel = proplabel.Substring(proplabel.Length - 2, 2);

                        if (lastLabel == "ij")
                        {
                            newPropLabel = aPropLabel + "ji";
                            gridControlPropLabels.get_Cell(e.Row, e.Col + 1).Style.Value = newPropLabel;
                        }
                        else
                        {
                            string sMsg = "This label must end with " + "\" ij\"" + " as compound index.";
                            System.Windows.Forms.MessageBox.Show(sMsg, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

                            // An invalid label is rebuilt from the partner's stem. Example:
                            // partner "aji" restores "aij".
                            newPropLabel = gridControlPropLabels.get_Cell(e.Row, e.Col + 1).Style.Value;
                            aPropLabel = newPropLabel.Substring(0, newPropLabel.Length - 2);
                            proplabel = aPropLabel + "ij";
                            gridControlPropLabels.get_Cell(e.Row, e.Col).Style.Value = proplabel;
                        }
                    }
                    else
                    {
                        string sMsg = "This label requires a minimum of three characters.";
                        System.Windows.Forms.MessageBox.Show(sMsg, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

                        newPropLabel = gridControlPropLabels.get_Cell(e.Row, e.Col + 1).Style.Value;
                        aPropLabel = newPropLabel.Substring(0, newPropLabel.Length - 2);
                        proplabel = aPropLabel + "ij";
                        gridControlPropLabels.get_Cell(e.Row, e.Col).Style.Value = proplabel;
                    }
                    gridControlPropLabels.Refresh();
                }
            }
        }

        /// <summary>
        /// Checks the form in order and stops at the first failure, showing a warning and focusing
        /// the field. The name must be present, at most myLength characters, free of characters
        /// flagged by IsAnySpecialCharacter and start with a letter. The description must be
        /// present, free of characters flagged by IsAnyNoWhiteSpaceSpecialCharacter and start with
        /// an upper-case letter. A type must be chosen.
        /// </summary>
        public bool ValidateInput()
        {
            if (textBoxName.Text.Trim() == "")
            {
                System.Windows.Forms.MessageBox.Show("A name is required", "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                textBoxName.Focus();
                return false;
            }
            else
            {
                //Name must not exceed the maximum length
                if (textBoxName.Text.Trim().Length > myLength)
                {
                    string sMsg = "A name cannot exceed six characters.";
                    System.Windows.Forms.MessageBox.Show(sMsg, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    textBoxName.Focus();
                    return false;
                }

                //Name must not contain any special char
                char symbol = ' ';
                if (ApedSharedMethods.IsAnySpecialCharacter(textBoxName.Text.Trim(), out symbol))
                {
                    // A space found by the check gets its own message.
                    if (symbol == ' ')
                    {
                        System.Windows.Forms.MessageBox.Show("A name cannot contain a white space", "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    }
                    else
                    {
                        string sMsg = "A name cannot contain " + "\"" + symbol.ToString() + "\"";
                        System.Windows.Forms.MessageBox.Show(sMsg, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    }
                    textBoxName.Focus();
                    return false;
                }

                //Name must be started with a letter(case does not matter)
                char leadingLetter;
                if (!ApedSharedMethods.IsFirstALetter(textBoxName.Text.Trim()))
                {
                    leadingLetter = ' ';
                    ApedSharedMethods.GetFirstLetter(textBoxName.Text.Trim(), out leadingLetter);
                    System.Windows.Forms.MessageBox.Show("The name cannot begin with " + "\"" + leadingLetter.ToString() + "\"", "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    textBoxName.Focus();
                    return false;
                }
            }

            //Description must not be empty
            if (textBoxDescription.Text.Trim() == "")
            {
                System.Windows.Forms.MessageBox.Show("The description for " + textBoxName.Text.ToString() + " is required", "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                textBoxDescription.Focus();
                return false;
            }
            else
            {
                //Description must not contain any special char and white space except "," and " "
                char symbol = ' ';
                if (ApedSharedMethods.IsAnyNoWhiteSpaceSpecialCharacter(textBoxDescription.Text, out symbol))
                {
                    string sMsg = "The description cannot contain " + "\"" + symbol.ToString() + "\"";
                    System.Windows.Forms.MessageBox.Show(sMsg, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    textBoxDescription.Focus();
                    return false;
                }

                //Description must be started with a letter(case does not matter)
                if (!ApedSharedMethods.IsFirstALetter(textBoxDescription.Text.Trim()))
                {
                    char leadingLetter = ' ';
                    ApedSharedMethods.GetFirstLetter(textBoxDescription.Text.Trim(), out leadingLetter);
                    System.Windows.Forms.MessageBox.Show("The description cannot begin with " + "\"" + leadingLetter.ToString() + "\"", "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    textBoxDescription.Focus();
                    return false;
                }
                else
                {
                    if (!ApedSharedMethods.IsFirstAUpperLetter(textBoxDescription.Text.Trim()))
                    {
                        System.Windows.Forms.MessageBox.Show("The description must begin with a capital letter", "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        textBoxDescription.Focus();
                        return false;
                    }
                }
            }

            //Type must be selected
            if (comboBoxType.Text == "")
            {
                System.Windows.Forms.MessageBox.Show("The type for " + textBoxName.Text.Trim().ToString() + " is required", "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                comboBoxType.Focus();
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Checks that the type is T-Dependent, warning and focusing the type box on failure.
        /// </summary>
        public bool ValidateInput1()
        {
            if (comboBoxType.Text != "T-Dependent")
            {
                System.Windows.Forms.MessageBox.Show("The property type must be T-Dependent", "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                comboBoxType.Focus();
                return false;
            }
            return true;
        }

        #endregion

		#region IApedEdit 

		/// <summary>
		/// Flushes edits into change records if any were made since the last flush, then reports
		/// whether this control holds any change records.
		/// </summary>
		public bool IsAnyPendingChanges()
		{
			if(mybChange) 
			{
                CreateAndSaveApedPropertyChange();
				mybChange = false;
			}

			if(myChangedProperties.Count > 0) 
			{
				return true;
			} 

			return false;
		}

		/// <summary>
		/// Rebuilds this control's change records from scratch. The previous keys are first removed
		/// from the shared list; then one record is built for each working entry marked Add, Change
		/// or Remove; then all records are merged into the shared list by key. Entries with any
		/// other mark produce no record.
		/// </summary>
		public void CreateAndSaveApedPropertyChange()
		{	
			if(myChangedProperties.Count > 0)
			{
				// Withdrawing the old records first means an entry whose mark was undone leaves no
				// record behind in the shared list.
				RemoveChangedProperties();
				myChangedProperties.Clear();
			}
			if(myBinaryParameters.Count > 0) 
			{			
				if(myChangedProperties.Count > 0) 
				{
					RemoveChangedProperties();
				}

				for(int i =0; i < myBinaryParameters.Count; i++) 
				{
					/*--------------------------------------------------------
 					-- Only saved modified 
					---------------------------------------------------------*/
					IApedProperty modifiedApedProperty = (IApedProperty)myBinaryParameters.GetByIndex(i);
					myPropName = modifiedApedProperty.Name;
					if(modifiedApedProperty.bProperty == ApedChangeType.Add || modifiedApedProperty.bProperty == ApedChangeType.Change || modifiedApedProperty.bProperty == ApedChangeType.Remove) 
					{
						// Key and PropertyName both hold the entry's name, which also becomes the
						// key in the shared list; Value and ApedProperty hold the same entry.
						IApedPropertyChange propertyChange = new ApedPropertyChange();
						propertyChange.Key = myPropName; 
						propertyChange.PropertyName = myPropName;
						propertyChange.ApedProperty = modifiedApedProperty;
						propertyChange.Value = modifiedApedProperty;			
						propertyChange.Type = ApedPropertyChangeType.Property;

						if(modifiedApedProperty.bProperty == ApedChangeType.Add) 
						{
							propertyChange.ChangeType = ApedChangeType.Add;
						}
						else if(modifiedApedProperty.bProperty == ApedChangeType.Change) 
						{
							propertyChange.ChangeType = ApedChangeType.Change;
							// Record changed attributes
							ArrayList changedAttributeList;
							// A Change record also lists which attributes differ, when any do.
							ApedSharedMethods.GetChangedAttributes(modifiedApedProperty, out changedAttributeList);
							if(changedAttributeList.Count > 0)
							{
								propertyChange.AttributeList = changedAttributeList;
							}
						}
						else if(modifiedApedProperty.bProperty == ApedChangeType.Remove) 
						{
							propertyChange.ChangeType = ApedChangeType.Remove;
						}						

						if(!myChangedProperties.ContainsKey(propertyChange.Key))
						{
							myChangedProperties.Add(propertyChange.Key, propertyChange);
						}
						else
						{
							int index = myChangedProperties.IndexOfKey(myPropName);
							myChangedProperties.SetByIndex(index, propertyChange);
						}
					}
				}
                
				if (myChangedProperties.Count > 0) 
				{
                    //Only first time when myApedDatabase loaded and edited, myAllChangedProperties will be empty
                    if (myAllChangedProperties == null)
                    {
                        // The database may have a list by now. It is adopted and merged into, so
                        // this control and the database share one list.
                        if (myApedDatabase.AllChangedProperties != null)
                        {
                            myAllChangedProperties = (SortedList)myApedDatabase.AllChangedProperties;
                            for (int i = 0; i < myChangedProperties.Count; i++)
                            {
                                IApedPropertyChange aChangedProperty = (IApedPropertyChange)myChangedProperties.GetByIndex(i);
                                if (!myAllChangedProperties.ContainsKey(aChangedProperty.Key))
                                {
                                    myAllChangedProperties.Add(aChangedProperty.Key, aChangedProperty);
                                }
                                else
                                {
                                    int index = myAllChangedProperties.IndexOfKey(aChangedProperty.Key);
                                    myAllChangedProperties.SetByIndex(index, aChangedProperty);
                                }
                            }
                        }
                        else
                        {
                            // Otherwise a new list is created and handed to the database, so later
                            // reads of AllChangedProperties return it.
                            myAllChangedProperties = new SortedList();
                            for (int i = 0; i < myChangedProperties.Count; i++)
                            {
                                IApedPropertyChange aChangedProperty = (IApedPropertyChange)myChangedProperties.GetByIndex(i);
                                myAllChangedProperties.Add(aChangedProperty.Key, aChangedProperty);
                            }
                            myApedDatabase.AllChangedProperties = myAllChangedProperties;
                        }
                    }
                    else 
                    {
                        for (int i = 0; i < myChangedProperties.Count; i++)
                        {
                            IApedPropertyChange aChangedProperty = (IApedPropertyChange)myChangedProperties.GetByIndex(i);
                            if (!myAllChangedProperties.ContainsKey(aChangedProperty.Key))
                            {
                                myAllChangedProperties.Add(aChangedProperty.Key, aChangedProperty);
                            }
                            else
                            {
                                int index = myAllChangedProperties.IndexOfKey(aChangedProperty.Key);
                                myAllChangedProperties.SetByIndex(index, aChangedProperty);
                            }
                        }
                    }
				}
			}
		}

		/// <summary>
		/// Takes this control's record keys out of the shared list and clears its own records.
		/// Nothing happens when the shared list is null or there are no records.
		/// </summary>
		public void RemoveChangedProperties()
		{
			if(myAllChangedProperties != null && myChangedProperties.Count > 0) 
			{
				for(int i =0; i < myChangedProperties.Count; i++) 
				{
					string key = myChangedProperties.GetKey(i).ToString();
					if(myAllChangedProperties.ContainsKey(key))
					{
						myAllChangedProperties.Remove(key);
					}
				}
				myChangedProperties.Clear();
			}
		}

        /// <summary>
        /// Flushes pending edits into change records once, then clears mybChange.
        /// </summary>
        public void OnCreateAndSaveApedPropertyChange()
        {
            if (mybChange)
            {
                CreateAndSaveApedPropertyChange();
                mybChange = false;
            }
        }

		/// <summary>
		/// Flushes pending edits, then empties the working list and this control's record list. The
		/// shared list keeps the merged records.
		/// </summary>
		public void OnSaveChangedPropertiesToApedDatabase()
		{
			if(mybChange) 
			{
				CreateAndSaveApedPropertyChange();        
				mybChange = false;
			}

			if(myBinaryParameters != null)
			{			
				myBinaryParameters.Clear();						
			}

			myChangedProperties.Clear();
		}

		/// <summary>
		/// Discards this control's edits: its record keys are removed from the shared list, and the
		/// working list and record list are emptied.
		/// </summary>
		public void OnCancelChangedApedProperties()
		{
			if(myAllChangedProperties != null && myChangedProperties.Count > 0) 
			{
				for(int i =0; i < myChangedProperties.Count; i++) 
				{
					string key = myChangedProperties.GetKey(i).ToString();
					IApedPropertyChange propertyChange = (IApedPropertyChange)myChangedProperties[key];
					if(myAllChangedProperties.ContainsKey(key))
					{
						myAllChangedProperties.Remove(key);
					}
				}
			}

            if (myBinaryParameters != null)
            {
                myBinaryParameters.Clear();
            }

			myChangedProperties.Clear();
		}

        /// <summary>
        /// Undoes selected changes passed as a SortedList of IApedUndoField. A blank Field undoes
        /// the whole entry, deleting an Add entry or restoring a Remove entry's bOldProperty. Name
        /// or Description restores that attribute from the underlying IProperty. Afterwards the
        /// change records and the look-up list are rebuilt.
        /// </summary>
        public void OnUndoSelectedChangedApedProperties(object changedPropertyList)
        {
            if (myBinaryParameters != null && myBinaryParameters.Count > 0)
            {
                SortedList aSortedList = (SortedList)changedPropertyList;
                if (aSortedList.Count > 0)
                {
                    for (int i = 0; i < aSortedList.Count; i++)
                    {
                        string key = aSortedList.GetKey(i).ToString();
                        IApedUndoField aApedUndoField = (IApedUndoField)aSortedList[key];

                        string thisPropertyKey = aApedUndoField.ChangeKey;
                        string propertyName = aApedUndoField.PropertyName;
                        if (myBinaryParameters.ContainsKey(propertyName))
                        {
                            string groupType = aApedUndoField.Field;

                            IApedProperty aIApedProperty = (IApedProperty)myBinaryParameters[propertyName];
                            int index = myBinaryParameters.IndexOfKey(propertyName);
                            if (groupType == "")
                            {
                                if (aIApedProperty.bProperty == ApedChangeType.Add)
                                {
                                    myBinaryParameters.Remove(propertyName);
                                }
                                else if (aIApedProperty.bProperty == ApedChangeType.Remove)
                                {
                                    aIApedProperty.bProperty = aIApedProperty.bOldProperty;
                                    myBinaryParameters.SetByIndex(index, aIApedProperty);
                                }
                            }
                            else
                            {
                                IProperty aIProperty = (IProperty)aIApedProperty.Property;
                                switch (groupType)
                                {
                                    case "Name":
                                        aIApedProperty.Name = aIProperty.Name;
                                        aIApedProperty.bName = ApedChangeType.Add;
                                        break;
                                    case "Description":
                                        aIApedProperty.Description = aIProperty.Description;
                                        aIApedProperty.bDescription = ApedChangeType.Add;
                                        break;
                                    case "Label":
                                        break;
                                    case "Units":
                                        break;
                                }
                                ArrayList eArrayList = null;
                                ApedSharedMethods.GetChangedAttributes(aIApedProperty, out eArrayList);
                                // If no attribute differences remain after the revert, the entry's
                                // mark goes back to Add.
                                if (eArrayList.Count == 0)
                                {
                                    aIApedProperty.bProperty = ApedChangeType.Add;
                                }
                                myBinaryParameters.SetByIndex(index, aIApedProperty);
                            }
                        }
                    }

                    //These changes must be done so that other attributes those are not in the grid 
                    //will be saved 
                    CreateAndSaveApedPropertyChange();
                    FillExistingProperties();
                }
            }
        }
        #endregion

        #region Misc
        /// <summary>
        /// True when the shared list holds a Value change whose PropertyName is name. The look-up
        /// handler uses it to keep such an entry's name fixed.
        /// </summary>
        public bool IsAnyValueWithName(string name)
        {
            if (myAllChangedProperties != null && myAllChangedProperties.Count > 0)
            {
                for (int i = 0; i < myAllChangedProperties.Count; i++)
                {
                    IApedPropertyChange apedPropertyChange = (IApedPropertyChange)myAllChangedProperties.GetByIndex(i);
                    if (apedPropertyChange.Type == ApedPropertyChangeType.Value && name == apedPropertyChange.PropertyName.ToString())
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Removes from the shared list the record keyed by name and every record whose
        /// PropertyName is name. Keys are gathered first and removed afterwards, because removing
        /// inside the index loop would shift later entries and skip some.
        /// </summary>
        public void RemoveAnyValueWithName(string name)
        {
            if (myAllChangedProperties != null && myAllChangedProperties.Count > 0)
            {
                ArrayList removedValueList = new ArrayList();
                for (int i = 0; i < myAllChangedProperties.Count; i++)
                {
                    IApedPropertyChange apedPropertyChange = (IApedPropertyChange)myAllChangedProperties.GetByIndex(i);
                    if (name == apedPropertyChange.Key.ToString())
                    {
                        if (!removedValueList.Contains(name))
                        {
                            removedValueList.Add(name);
                        }
                    }
                    else if (name == apedPropertyChange.PropertyName.ToString() && !removedValueList.Contains(apedPropertyChange.Key.ToString()))
                    {
                        removedValueList.Add(apedPropertyChange.Key.ToString());
                    }
                }

                if (removedValueList.Count > 0)
                {
                    foreach (string key in removedValueList)
                    {
                        if (myAllChangedProperties.ContainsKey(key))
                        {
                            myAllChangedProperties.Remove(key);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks for name in the working list, then the shared change list, then the database's
        /// AllProperties, and returns at the first hit. nameType names what was found, such as
        /// Identifier, Global Property or Binary Parameter.
        /// </summary>
        public bool IsNameAlreadyExisted(string name, out string nameType)
        {
            nameType = "";
            // Another tab may have created the shared change list after this one was set up.
            if (myAllChangedProperties == null)
                myAllChangedProperties = (SortedList)myApedDatabase.AllChangedProperties;
            //Check Binary Parameters
            if (myBinaryParameters != null && myBinaryParameters.ContainsKey((name)))
            {
                nameType = "Binary Parameter";
                return true;
            }

            //Local Changed Property
            if (myAllChangedProperties != null && myAllChangedProperties.ContainsKey(name))
            {
                // Any record under this key counts as taken. nameType is filled only for Property
                // records and stays empty for others.
                IApedPropertyChange apedPropertyChange = (IApedPropertyChange)myAllChangedProperties[name];
                if (apedPropertyChange.Type == ApedPropertyChangeType.Property)
                {
                    IApedProperty apedProperty = (IApedProperty)apedPropertyChange.Value;
                    if (apedProperty != null)
                    {
                        if (apedProperty.bIdentifier)
                        {
                            nameType = "Identifier";
                        }
                        else if (apedProperty.bGlobal)
                        {
                            nameType = "Global Property";
                        }
                        else
                        {
                            // The underlying IProperty's interaction type decides when present;
                            // otherwise the entry's own interaction type does.
                            IProperty property = (IProperty)apedProperty.Property;
                            if (property == null)
                            {
                                switch (apedProperty.InteractionType)
                                {
                                    case ApedInteractionType.Unary:
                                        nameType = "Pure Property";
                                        break;
                                    case ApedInteractionType.Binary:
                                        nameType = "Binary Parameter";
                                        break;
                                    case ApedInteractionType.Ternary:
                                        nameType = "Ternary Parameter";
                                        break;
                                    case ApedInteractionType.Pair:
                                        nameType = "Pair Parameter";
                                        break;
                                }
                            }
                            else
                            {
                                switch (property.InteractionType)
                                {
                                    case InteractionType.Unary:
                                        nameType = "Pure Property";
                                        break;
                                    case InteractionType.Binary:
                                        nameType = "Binary Parameter";
                                        break;
                                    case InteractionType.Ternary:
                                        nameType = "Ternary Parameter";
                                        break;
                                    case InteractionType.Pair:
                                        nameType = "Pair Parameter";
                                        break;
                                }
                            }
                        }
                    }
                }
                return true;
            }

            //System All Properties
            if (myApedDatabase.AllProperties != null)
            {
                // Expects AllProperties to be a SortedList keyed by name.
                SortedList allProperties = (SortedList)myApedDatabase.AllProperties;
                if (allProperties.ContainsKey(name))
                {
                    IApedProperty apedProperty = (IApedProperty)allProperties[name];
                    if (apedProperty != null)
                    {
                        if (apedProperty.bIdentifier)
                        {
                            nameType = "Identifier";
                        }
                        else if (apedProperty.bGlobal)
                        {
                            nameType = "Global Property";
                        }
                        else
                        {
                            IProperty property = (IProperty)apedProperty.Property;
                            if (property == null)
                            {
                                switch (apedProperty.InteractionType)
                                {
                                    case ApedInteractionType.Unary:
                                        nameType = "Pure Property";
                                        break;
                                    case ApedInteractionType.Binary:
                                        nameType = "Binary Parameter";
                                        break;
                                    case ApedInteractionType.Ternary:
                                        nameType = "Ternary Parameter";
                                        break;
                                    case ApedInteractionType.Pair:
                                        nameType = "Pair Parameter";
                                        break;
                                }
                            }
                            else
                            {
                                switch (property.InteractionType)
                                {
                                    case InteractionType.Unary:
                                        nameType = "Pure Property";
                                        break;
                                    case InteractionType.Binary:
                                        nameType = "Binary Parameter";
                                        break;
                                    case InteractionType.Ternary:
                                        nameType = "Ternary Parameter";
                                        break;
                                    case InteractionType.Pair:
                                        nameType = "Pair Parameter";
                                        break;
                                }
                            }
                        }
                    }
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Empties the working list and this control's records without touching the shared list.
        /// </summary>
        public void OnCleanChangedProperties() 
        {
            if (myBinaryParameters != null)
            {
                myBinaryParameters.Clear();
            }

            myChangedProperties.Clear();
        }

        #endregion
    }
}


#endregion
