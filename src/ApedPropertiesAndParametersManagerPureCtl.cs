/*
 * Provides a Windows Forms editor for pure (unary) properties of an APED database, keeping every
 * edit in an in-memory sorted list of IApedProperty objects keyed by property name. SetDatabase
 * seeds that working set from the database's unary properties, overlays pending property changes
 * from the database's shared change list, then fills the look-up combo and resets the form. The
 * Add/Clone, Change and Remove handlers validate the form, build or mark ApedProperty objects with
 * a change type, and push them through UpdateExistingProperties. Any such edit sets mybChange.
 * CreateAndSaveApedPropertyChange later turns each marked property into an ApedPropertyChange in
 * myChangedProperties and merges those into the shared list. SetDatabase has to run before the
 * event handlers, because most of them read the lists it fills.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Stingray.Grid;


namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedPropertiesAndParametersManagerPureCtl.
	/// </summary>
	public class ApedPropertiesAndParametersManagerPureCtl : System.Windows.Forms.UserControl, 
															 IApedEdit
	{
		private System.Windows.Forms.ComboBox comboBoxExistingProperties;
		private System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.TextBox textBoxDescription;
		private System.Windows.Forms.ComboBox comboBoxUnits;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.Button buttonChange;
		private System.Windows.Forms.Button buttonRemove;
		private Stingray.Grid.GridControl gridControlPropLabels;
		private System.Windows.Forms.NumericUpDown numericUpDownPropElements;
		private System.Windows.Forms.TextBox textBoxStatus;
		private System.Windows.Forms.ComboBox comboBoxType;
		private System.Windows.Forms.TextBox textBoxUnits;
		private System.Windows.Forms.Label labelExistingProperties;
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.GroupBox groupBoxPropType;
		private System.Windows.Forms.GroupBox groupBoxPropStatus;
		private System.Windows.Forms.GroupBox groupBoxPropElements;
		private System.Windows.Forms.GroupBox groupBoxPropBox;
		private System.Windows.Forms.GroupBox groupBoxPropLabels;
		private System.Windows.Forms.Label labelPropUnits;
		private System.Windows.Forms.Label labelPropDescription;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		
		/// <summary>
		/// Stored and returned by the TabControl property; this control does not read it itself.
		/// </summary>
		private ApedPropertiesAndParametersManagerTabCtl myTabControl;

		private IDatabase myDatabase;
		private IApedDatabase myApedDatabase;

		/// <summary>
		/// Changes produced by this control, keyed by property name; these are exactly the keys it
		/// withdraws from the shared list when rebuilding or cancelling.
		/// </summary>
		private System.Collections.SortedList myChangedProperties = new System.Collections.SortedList();

		/// <summary>
		/// Working set of pure properties keyed by Name; each value's bProperty (Add, Change,
		/// Remove, Delete, NoChange) records the edit still pending for it.
		/// </summary>
		private System.Collections.SortedList myUnaryProperties;
		
		/// <summary>
		/// Holds the same SortedList object the database exposes as AllChangedProperties once
		/// fetched, so adding or removing entries here changes the database's list too.
		/// </summary>
		private System.Collections.SortedList myAllChangedProperties;
		
		private bool mybPendingChanges;
		/// <summary>
		/// Raised by every Add, Change or Remove that touches the working set; cleared once the
		/// working set has been turned into change entries.
		/// </summary>
		private bool mybChange;
	    private string myPropName = "";
		private string myPropDescription = "";
		/// <summary>
		/// Key into myPropertyUnitsList and myPropertyUnitRows; updated by the units combo and read
		/// by the Add and Change handlers.
		/// </summary>
		private string myPropUnitsName = "";
		/// <summary>
		/// Units text looked up from myPropertyUnitsList for myPropUnitsName; shown in the
		/// read-only units text box.
		/// </summary>
		private string myPropUnits = "";

		private ApedDataType myPropType = ApedDataType.Unknown;
		/// <summary>
		/// Decides in SetLabels whether label cells are editable: Add and Change allow editing, any
		/// other value greys them out.
		/// </summary>
		private ApedChangeType myChangeType = ApedChangeType.Add;
		private string myPropStatus = "";
		
		/// <summary>
		/// Number of label columns: 1 for Scalar or no type, from 2 up to 12 for T-Dependent.
		/// </summary>
		private int myPropElements = 1;
        /// <summary>
        /// Maximum property name length, enforced by ValidateInput and respected by SetUniqueName
        /// when it appends a counter.
        /// </summary>
        private int myLength = 8;
		
		private System.Collections.ArrayList myPropertyNameList;
		/// <summary>
		/// Maps a unit name to its units text; its keys fill the units combo after a leading blank
		/// item.
		/// </summary>
		private System.Collections.SortedList myPropertyUnitsList;
		/// <summary>
		/// Maps a unit name to the IUnitRow stored in a property's UnitsTypeList.
		/// </summary>
		private System.Collections.SortedList myPropertyUnitRows;		
		/// <summary>
		/// A string[] of labels waiting to be written into the grid by SetLabels, or just read from
		/// the grid by GetLabels.
		/// </summary>
		private object myPropLabels;

		//Label variable for the grid control
		private int nLabelRow = 1;
		/// <summary>
		/// Left at 0, so (nLabelRow, nLabelCol) is the row-header cell that carries the "Labels"
		/// caption.
		/// </summary>
		private int nLabelCol;
		private int nLabelCol1 = 1;

		private int myTotalElements;
		/// <summary>
		/// Set after a successful element-count change; while set, growing the count is also
		/// checked against the grid's current column count.
		/// </summary>
		private bool mybCheck;
		private bool mybType;
		private bool mybUnits;
		private bool mybNum;
		private bool mybName;
		private string[] myPropertyTypes;
		private string[] myPropertyDefaultLabels;

		public ApedPropertiesAndParametersManagerPureCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The element spinner stays off until a T-Dependent type is chosen, since Scalar
			// properties always have one element.
			textBoxName.Focus();
			numericUpDownPropElements.Enabled = false;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedPropertiesAndParametersManagerPureCtl));
			this.groupBoxPropBox = new System.Windows.Forms.GroupBox();
			this.textBoxUnits = new System.Windows.Forms.TextBox();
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
			this.comboBoxUnits = new System.Windows.Forms.ComboBox();
			this.labelPropUnits = new System.Windows.Forms.Label();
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
			this.groupBoxPropBox.Controls.Add(this.textBoxUnits);
			this.groupBoxPropBox.Controls.Add(this.buttonRemove);
			this.groupBoxPropBox.Controls.Add(this.buttonChange);
			this.groupBoxPropBox.Controls.Add(this.buttonAdd);
			this.groupBoxPropBox.Controls.Add(this.groupBoxPropLabels);
			this.groupBoxPropBox.Controls.Add(this.groupBoxPropElements);
			this.groupBoxPropBox.Controls.Add(this.groupBoxPropStatus);
			this.groupBoxPropBox.Controls.Add(this.groupBoxPropType);
			this.groupBoxPropBox.Controls.Add(this.comboBoxUnits);
			this.groupBoxPropBox.Controls.Add(this.labelPropUnits);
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
			// textBoxUnits
			// 
			this.textBoxUnits.Location = new System.Drawing.Point(312, 112);
			this.textBoxUnits.Name = "textBoxUnits";
			this.textBoxUnits.Size = new System.Drawing.Size(96, 21);
			this.textBoxUnits.TabIndex = 0;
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
			this.groupBoxPropLabels.Location = new System.Drawing.Point(8, 184);
			this.groupBoxPropLabels.Name = "groupBoxPropLabels";
			this.groupBoxPropLabels.Size = new System.Drawing.Size(400, 80);
			this.groupBoxPropLabels.TabIndex = 7;
			this.groupBoxPropLabels.TabStop = false;
			this.groupBoxPropLabels.Text = "Property labels";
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
			this.gridControlPropLabels.Size = new System.Drawing.Size(384, 56);
			this.gridControlPropLabels.TabIndex = 0;
			this.gridControlPropLabels.GridInitialized += new System.EventHandler(this.gridControlPropLabels_GridInitialized);
			this.gridControlPropLabels.Paint += new System.Windows.Forms.PaintEventHandler(this.gridControlPropLabels_Paint);
			this.gridControlPropLabels.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControlPropLabels_KeyDown);
			// 
			// groupBoxPropElements
			// 
			this.groupBoxPropElements.Controls.Add(this.numericUpDownPropElements);
			this.groupBoxPropElements.Location = new System.Drawing.Point(280, 136);
			this.groupBoxPropElements.Name = "groupBoxPropElements";
			this.groupBoxPropElements.Size = new System.Drawing.Size(128, 48);
			this.groupBoxPropElements.TabIndex = 6;
			this.groupBoxPropElements.TabStop = false;
			this.groupBoxPropElements.Text = "Property elements";
			// 
			// numericUpDownPropElements
			// 
			this.numericUpDownPropElements.Location = new System.Drawing.Point(8, 16);
			this.numericUpDownPropElements.Maximum = new System.Decimal(new int[] {
																					  12,
																					  0,
																					  0,
																					  0});
			this.numericUpDownPropElements.Minimum = new System.Decimal(new int[] {
																					  1,
																					  0,
																					  0,
																					  0});
			this.numericUpDownPropElements.Name = "numericUpDownPropElements";
			this.numericUpDownPropElements.Size = new System.Drawing.Size(112, 21);
			this.numericUpDownPropElements.TabIndex = 0;
			this.numericUpDownPropElements.Value = new System.Decimal(new int[] {
																					1,
																					0,
																					0,
																					0});
			this.numericUpDownPropElements.ValueChanged += new System.EventHandler(this.numericUpDownPropElements_ValueChanged);
			this.numericUpDownPropElements.Click += new System.EventHandler(this.numericUpDownPropElements_Click);
			this.numericUpDownPropElements.Leave += new System.EventHandler(this.numericUpDownPropElements_Leave);
			this.numericUpDownPropElements.Enter += new System.EventHandler(this.numericUpDownPropElements_Enter);
			// 
			// groupBoxPropStatus
			// 
			this.groupBoxPropStatus.Controls.Add(this.textBoxStatus);
			this.groupBoxPropStatus.Location = new System.Drawing.Point(144, 136);
			this.groupBoxPropStatus.Name = "groupBoxPropStatus";
			this.groupBoxPropStatus.Size = new System.Drawing.Size(128, 48);
			this.groupBoxPropStatus.TabIndex = 5;
			this.groupBoxPropStatus.TabStop = false;
			this.groupBoxPropStatus.Text = "Property status";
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
			this.groupBoxPropType.Location = new System.Drawing.Point(8, 136);
			this.groupBoxPropType.Name = "groupBoxPropType";
			this.groupBoxPropType.Size = new System.Drawing.Size(128, 48);
			this.groupBoxPropType.TabIndex = 4;
			this.groupBoxPropType.TabStop = false;
			this.groupBoxPropType.Text = "Property type";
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
			// comboBoxUnits
			// 
			this.comboBoxUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxUnits.Location = new System.Drawing.Point(208, 112);
			this.comboBoxUnits.Name = "comboBoxUnits";
			this.comboBoxUnits.Size = new System.Drawing.Size(96, 20);
			this.comboBoxUnits.TabIndex = 2;
			this.comboBoxUnits.SelectedIndexChanged += new System.EventHandler(this.comboBoxUnits_SelectedIndexChanged);
			this.comboBoxUnits.Leave += new System.EventHandler(this.comboBoxUnits_Leave);
			this.comboBoxUnits.Enter += new System.EventHandler(this.comboBoxUnits_Enter);
			this.comboBoxUnits.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxUnits_KeyDown);
			// 
			// labelPropUnits
			// 
			this.labelPropUnits.Location = new System.Drawing.Point(95, 112);
			this.labelPropUnits.Name = "labelPropUnits";
			this.labelPropUnits.Size = new System.Drawing.Size(95, 12);
			this.labelPropUnits.TabIndex = 15;
			this.labelPropUnits.Text = "Property units:";
			this.labelPropUnits.TextAlign = System.Drawing.ContentAlignment.TopRight;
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
			this.labelPropDescription.Location = new System.Drawing.Point(59, 80);
			this.labelPropDescription.Name = "labelPropDescription";
			this.labelPropDescription.Size = new System.Drawing.Size(131, 12);
			this.labelPropDescription.TabIndex = 14;
			this.labelPropDescription.Text = "Property description:";
			this.labelPropDescription.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point(101, 48);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(89, 12);
			this.labelName.TabIndex = 13;
			this.labelName.Text = "Property name:";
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
			this.labelExistingProperties.Location = new System.Drawing.Point(83, 16);
			this.labelExistingProperties.Name = "labelExistingProperties";
			this.labelExistingProperties.Size = new System.Drawing.Size(107, 12);
			this.labelExistingProperties.TabIndex = 12;
			this.labelExistingProperties.Text = "Property look-up:";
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
			// ApedPropertiesAndParametersManagerPureCtl
			// 
			this.Controls.Add(this.groupBoxPropBox);
			this.Name = "ApedPropertiesAndParametersManagerPureCtl";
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
		/// Passes Ctrl+C on so grid text can be copied, and marks every other key as handled.
		/// Ctrl+V stores Unicode clipboard text in GlobalControl.ClipboardData instead of pasting
		/// it into the grid.
		/// </summary>
		private void gridControlPropLabels_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{	//if the user "copies" the text then 
			//allow to do so
			if (e.Control && e.KeyCode == Keys.C) 
			{
				OnKeyDown(e);
			}
			else
			{
			e.Handled = true;
			if(e.Control && e.KeyCode == Keys.V)
			{
				if (Clipboard.GetDataObject() != null && Clipboard.GetDataObject().GetDataPresent(DataFormats.UnicodeText))
				{
					GlobalControl.ClipboardData = Clipboard.GetDataObject().GetData(DataFormats.UnicodeText);
				
				}
					// Runs on every Ctrl+V, whether or not Unicode text was found, so the system
					// clipboard is empty afterwards.
					Clipboard.Clear();
			}
			}
		}
		public ApedPropertiesAndParametersManagerTabCtl TabControl
		{
			get{return myTabControl;}
			set{myTabControl = value;}
		}

		public IDatabase Database
		{
			get {return myDatabase;}
			set {myDatabase = value;}
		}

		/// <summary>
		/// Binds the control to a database and rebuilds the working set, look-up list and units
		/// list from it. The three lookup lists are taken only on the first call; the working set
		/// is rebuilt on every call.
		/// </summary>
		public void SetDatabase(IDatabase database, IApedDatabase apedDatabase)
		{
			myDatabase = database;
			myApedDatabase = apedDatabase;
			
			// The name, units and unit-row lists are fetched only while still null, so later calls
			// keep the lists from the first call.
			if (myPropertyNameList == null)
			{
				if (myApedDatabase.UnaryPropertyNameList != null)
					myPropertyNameList = (System.Collections.ArrayList)myApedDatabase.UnaryPropertyNameList;
			}

			if (myPropertyUnitsList == null)
			{
				if (myApedDatabase.PropertyUnitsList != null)
					myPropertyUnitsList = (System.Collections.SortedList)myApedDatabase.PropertyUnitsList;
			}
				
			if (myPropertyUnitRows == null)
			{
				if (myApedDatabase.PropertyUnitRows != null)
					myPropertyUnitRows = (System.Collections.SortedList)myApedDatabase.PropertyUnitRows;
			}
				
			// Cleared rather than replaced, so one working-set object lasts for the life of the
			// control.
			if (myUnaryProperties != null)
			{
				myUnaryProperties.Clear();
			}
			else myUnaryProperties = new System.Collections.SortedList();

			if (myApedDatabase.bUnaryProperties)
			{
				System.Collections.SortedList tempUnaryProperties = (System.Collections.SortedList)myApedDatabase.UnaryProperties;
				if (tempUnaryProperties.Count > 0)
				{	
					//gets all pure properties in database and save them into myUnaryProperties.
					for (int i = 0; i < tempUnaryProperties.Count; i++)
					{
						// Entries are re-keyed by apedProperty.Name, whatever key the database
						// list uses; SortedList.Add throws if two entries share a Name.
						string key = tempUnaryProperties.GetKey(i).ToString();
						IApedProperty apedProperty = (IApedProperty)tempUnaryProperties[key];
						myUnaryProperties.Add(apedProperty.Name, apedProperty);
					}
				}
			}
			
			// Overlays pending edits: only property-type changes to non-identifier, non-global
			// properties are used. The unary test uses the underlying IProperty when there is one,
			// otherwise the APED interaction type, and a pending version replaces the stored one.
			if (myApedDatabase.AllChangedProperties != null)
			{
				myAllChangedProperties = (System.Collections.SortedList)myApedDatabase.AllChangedProperties;
				
				if (myAllChangedProperties.Count > 0)
				{	
					for (int i = 0; i < myAllChangedProperties.Count; i++)
					{
						IApedPropertyChange apedPropertyChange = (IApedPropertyChange)myAllChangedProperties.GetByIndex(i);
						if (apedPropertyChange.Type == ApedPropertyChangeType.Property)
						{
							IApedProperty apedProperty = (IApedProperty)apedPropertyChange.Value;

							if (!apedProperty.bIdentifier && !apedProperty.bGlobal)
							{
								IProperty property = (IProperty)apedProperty.Property;
								if (property != null)
								{
									if (property.InteractionType == InteractionType.Unary)
									{	
										if (!myUnaryProperties.ContainsKey(apedProperty.Name))
											myUnaryProperties.Add(apedProperty.Name, apedProperty);
										else
										{
											int index = myUnaryProperties.IndexOfKey(apedProperty.Name);
											myUnaryProperties.SetByIndex(index, apedProperty);
										}
									}
								}
								else
								{
									if (apedProperty.InteractionType == ApedInteractionType.Unary)
									{
										if (!myUnaryProperties.ContainsKey(apedProperty.Name))
											myUnaryProperties.Add(apedProperty.Name, apedProperty);
										else
										{
											int index = myUnaryProperties.IndexOfKey(apedProperty.Name);
											myUnaryProperties.SetByIndex(index, apedProperty);
										}
									}
								}
							}
							
						}
					}
				}
			}
						
			// Also clears the form fields, because FillExistingProperties starts with ClearUpAll.
			FillExistingProperties();

			if (myPropertyUnitsList != null)
			{
				if (myPropertyUnitsList.Count > 0)
				{
					// The leading blank item shifts every unit down one place, so unit i in
					// myPropertyUnitsList sits at combo index i + 1; the look-up handler relies on
					// that offset.
					comboBoxUnits.Items.Add("");
					for (int i = 0; i < myPropertyUnitsList.Count; i++)
					{
						comboBoxUnits.Items.Add(myPropertyUnitsList.GetKey(i));
					}
				}
			}
			
			SetInitialStage();

		}

		/// <summary>
		/// Resets the grid, status and buttons to the new-property state and fills the type combo.
		/// Items are appended on every call, and the combo ends up as blank, Scalar, T-Dependent
		/// after the first call.
		/// </summary>
		public void SetInitialStage()
		{
			this.gridControlPropLabels.Initialize();
			
			textBoxName.Focus();
			textBoxStatus.Text = "User";
				   	
			textBoxUnits.Enabled = false;
			textBoxStatus.Enabled = false;
			buttonChange.Enabled = false;
			buttonRemove.Enabled = false;
     
			myPropertyTypes = new string [] {"Scalar", "T-Dependent"};
			
			comboBoxType.Items.Add("");
			
			for (int i = 0; i < myPropertyTypes.Length; i++)
			{
				comboBoxType.Items.Add(myPropertyTypes[i]);
			}

			// Default label for column j is letter j - 1, so with at most 12 elements only A
			// through L are ever used.
			myPropertyDefaultLabels = new string[] {"A","B","C","D","E","F","G","H","I","J","K","L","M","N","O","P","Q","R","S","T","U","V","W","X","Y","Z"};

		}

		/// <summary>
		/// Locks only the editing fields; callers set the buttons themselves afterwards.
		/// </summary>
		private void DisableAll()
		{
			textBoxName.Enabled = false;
			textBoxDescription.Enabled = false;
			comboBoxUnits.Enabled = false;
			comboBoxType.Enabled = false;
			numericUpDownPropElements.Enabled = false;
		}

		/// <summary>
		/// Unlike DisableAll, this also turns off all three buttons and the status and units boxes.
		/// </summary>
		private void DisableAll1()
		{
			textBoxName.Enabled = false;
			textBoxDescription.Enabled = false;
			comboBoxUnits.Enabled = false;
			buttonAdd.Enabled = false;
			buttonChange.Enabled = false;
			buttonRemove.Enabled = false;
			comboBoxType.Enabled = false;
			numericUpDownPropElements.Enabled = false;
			textBoxStatus.Enabled = false;
			comboBoxType.Enabled = false;
			textBoxUnits.Enabled = false;
		}

		private void EnableAll()
		{
			textBoxName.Enabled = true;
			textBoxDescription.Enabled = true;
			comboBoxUnits.Enabled = true;
			comboBoxType.Enabled = true;
			numericUpDownPropElements.Enabled = true;
		}
		
		/// <summary>
		/// Resets the form fields only; buttons and the look-up list are left to the caller.
		/// </summary>
		private void ClearUpAll()
		{
			comboBoxExistingProperties.Text = "";
			textBoxName.Text = "";
			textBoxDescription.Text = "";
			comboBoxUnits.Text = "";
			comboBoxType.Text = "";
			textBoxUnits.Text = "";

			numericUpDownPropElements.Enabled = false;
			// Setting Value raises ValueChanged when the old value differed, which runs the
			// element checks and SetLabels again.
			numericUpDownPropElements.Value = 1;
		}

		/// <summary>
		/// Rebuilds the look-up combo in working-set key order, with a leading blank entry that the
		/// selection handler treats as "start a new property".
		/// </summary>
		private void FillExistingProperties()
		{	
			ClearUpAll();
			comboBoxExistingProperties.Items.Clear();
			comboBoxExistingProperties.Items.Add("");
			for (int i = 0; i < myUnaryProperties.Count; i++)
			{
				comboBoxExistingProperties.Items.Add(myUnaryProperties.GetKey(i));
			}
		}

		/// <summary>
		/// Applies one property to the working set: a non-Delete property replaces or inserts the
		/// entry under its Name. Delete drops an existing entry and also purges shared change
		/// entries tied to that name. A Delete for an unknown name, or a null argument, changes
		/// nothing.
		/// </summary>
		private void UpdateExistingProperties(IApedProperty apedCurrentProperty)
		{
			if (apedCurrentProperty != null)
			{
				if (myUnaryProperties.ContainsKey(apedCurrentProperty.Name))
				{
					if (apedCurrentProperty.bProperty != ApedChangeType.Delete)
					{
						int index = myUnaryProperties.IndexOfKey(apedCurrentProperty.Name);
						myUnaryProperties.SetByIndex(index, apedCurrentProperty);
					}
					else
					{
						myUnaryProperties.Remove(apedCurrentProperty.Name);
						//Need to remove all changed values for this property
						RemoveAnyValueWithName(apedCurrentProperty.Name);
					}    
				}
				else
				{
					if (apedCurrentProperty.bProperty != ApedChangeType.Delete)
					{
						myUnaryProperties.Add(apedCurrentProperty.Name, apedCurrentProperty);
					}
				}	
			}
		}
			   
		/// <summary>
		/// Loads the chosen property into the form and sets which fields and buttons are usable,
		/// depending on its status and pending change. The blank entry switches the form back to
		/// new-property mode.
		/// </summary>
		private void comboBoxExistingProperties_SelectedIndexChanged(object sender, System.EventArgs e)
		{	
			string selectedPropName = comboBoxExistingProperties.SelectedItem.ToString();
			if (selectedPropName != "")
			{	
				IApedProperty apedProperty = (IApedProperty)myUnaryProperties[selectedPropName];

				if (apedProperty != null)
				{
						// Clearing mybName keeps the name box's TextChanged handler from
						// re-toggling the buttons while the name is set from code.
						mybName = false;
						textBoxName.Text = selectedPropName;
						
						if (apedProperty.Description != "")
							textBoxDescription.Text = apedProperty.Description;
						else
							textBoxDescription.Text = "";
						
						comboBoxUnits.Text = "";
				
						// Units and labels come from the underlying IProperty when there is one,
						// otherwise from the APED object itself; only the first unit row is shown.
						IProperty property = (IProperty)apedProperty.Property;
						IUnitRow[] unitRows = null;
						if (property == null)
						{
							if (apedProperty.UnitsTypeList != null)
								unitRows = (IUnitRow[])apedProperty.UnitsTypeList;
						}
						else
						{
							if (property.UnitsTypeList != null)
								unitRows = property.UnitsTypeList;
						}
						
						if (unitRows != null)
						{	
							if (unitRows.Length > 0)
							{
								string unitName = (unitRows[0]).UnitRowName;
                                
								if ( myPropertyUnitsList.ContainsKey(unitName))
								{
									int i = myPropertyUnitsList.IndexOfKey(unitName);
									// The +1 skips the blank first item. Setting SelectedIndex
									// raises the units handler, which fills textBoxUnits.
									comboBoxUnits.SelectedIndex = i + 1;
								}
								else 
								{
									textBoxUnits.Text = "";
								}
							}
							else 
							{
								textBoxUnits.Text = "";
							}
						}
						else 
						{
							textBoxUnits.Text = "";
						}
											
						// Only Constant and Vector map to combo text; any other data type leaves
						// the type combo as it was.
						if (apedProperty.DataType != ApedDataType.Unknown)
						{
							switch (apedProperty.DataType)
							{
								case ApedDataType.Constant: comboBoxType.Text = "Scalar"; break;
								case ApedDataType.Vector: comboBoxType.Text = "T-Dependent"; break;
							}
						}

						string status = apedProperty.Status;
						// Only "User" properties get a change suffix such as "User (changed)". Any
						// other status sets NoChange, which makes SetLabels grey the label cells
						// out.
						if (status == "User")
						{
							string sstatus = "";
							if (apedProperty.bProperty == ApedChangeType.Add)
							{
								sstatus = "(added)";
								myChangeType = ApedChangeType.Add;
							}
							else if(apedProperty.bProperty == ApedChangeType.Change)
							{
								sstatus = "(changed)";
								myChangeType = ApedChangeType.Change;
							}
							else if(apedProperty.bProperty == ApedChangeType.Remove)
							{
								sstatus = "(removed)";
								myChangeType = ApedChangeType.Remove;
							}
	
							if (sstatus != "")
							{
								status = status + " " + sstatus;
							}
						}
						else myChangeType = ApedChangeType.NoChange;
						
						textBoxStatus.Text = status;

						myPropLabels = null;
						if (property == null)
						{
							if (apedProperty.LabelList != null)
								myPropLabels = apedProperty.LabelList;
						}
						else
						{
							if (property.LabelList != null)
								myPropLabels = property.LabelList;
						}

						// If the spinner already shows the element count, ValueChanged will not
						// fire, so labels are drawn directly. Otherwise setting Value fires it:
						// with a count of 3 and the spinner at 1, setting 3 makes the handler take
						// myPropElements = 3 and call SetLabels with the stored labels.
						int newElementCount = (int)this.numericUpDownPropElements.Value; 
						if (newElementCount == apedProperty.ElementCount)
						{
							myPropElements = (int)this.numericUpDownPropElements.Value;
							SetLabels();
						}
						else
						{
							numericUpDownPropElements.Value = apedProperty.ElementCount;
						}	

						// While an existing property is shown, the first button clones it instead
						// of adding.
						buttonAdd.Text = "Clone";		
						// System properties are read-only here; only cloning is allowed, and the
						// early return skips the lines below that would disable the button again.
						if (textBoxStatus.Text == "System")
						{
							DisableAll();
							buttonAdd.Enabled = true;
							buttonChange.Enabled = false;
							buttonRemove.Enabled = false;
							return;
						}
						else if (apedProperty.bProperty == ApedChangeType.Remove)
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
							
							// An added, still unsaved property may be renamed as long as no value
							// changes in the shared list refer to its name.
							if (apedProperty.bProperty == ApedChangeType.Add)
							{
								if (!this.IsAnyValueWithName(selectedPropName))
								{
									textBoxName.Enabled = true;
								}
							}
						}	
						
						// The type of an existing property is fixed; Scalar also keeps the element
						// spinner off.
						buttonAdd.Enabled = false;
						comboBoxType.Enabled = false;
						if (comboBoxType.Text == "Scalar")
							numericUpDownPropElements.Enabled = false;
				}
			}
			else
			{
				// Blank selection: clear the form and return to plain Add mode with status User.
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


		private void textBoxName_MouseEnter(object sender, System.EventArgs e)
		{
			// Arms the button logic in TextChanged only once the pointer has been over the name
			// box, so names set from code do not re-toggle the buttons.
			mybName = true;
		}
		
		/// <summary>
		/// Keeps myPropName in step with the box and, when armed, adjusts the buttons to what the
		/// typed name matches. In Clone mode, a System name enables only Clone and a user
		/// property's name enables Change and Remove. An unknown name enables Remove, and emptying
		/// the box disables it.
		/// </summary>
		private void textBoxName_TextChanged(object sender, System.EventArgs e)
		{
			if (textBoxName.Text != "")
			{
				myPropName = textBoxName.Text.ToString();
                
				if (mybName)
				{	
					if (myUnaryProperties.ContainsKey(myPropName))
					{
						IApedProperty apedCurrentProperty = (IApedProperty)myUnaryProperties[myPropName]; 
						if (apedCurrentProperty.Status == "System")
						{
							if (buttonRemove.Enabled)
								buttonRemove.Enabled = false;

							if (buttonAdd.Text == "Clone")
							{
								if (!buttonAdd.Enabled)
								{
									if (buttonChange.Enabled)
									{
										buttonChange.Enabled = false;
									}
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
								
								if (!buttonAdd.Enabled)
								{
									if (!buttonRemove.Enabled) 
										buttonRemove.Enabled = true;
									if (!buttonChange.Enabled) 
										buttonChange.Enabled = true;
								}
							}
						}	
					}
					else 
					{	
						// In Add mode an unknown name enables Remove; pressing it then only clears
						// the form, because the name is not in the working set.
						if (buttonAdd.Text == "Add")
						{
							if (!buttonRemove.Enabled)
								buttonRemove.Enabled = true;
						}
						else if (buttonAdd.Text == "Clone")
						{
							if (!buttonRemove.Enabled) 
								buttonRemove.Enabled = true;
							if (!buttonChange.Enabled) 
								buttonChange.Enabled = true;
							if (buttonAdd.Enabled)
							{	
								buttonAdd.Enabled = false;
							}
						}
					}
				}
			}
			else
			{
				if (mybName)
					if (buttonRemove.Enabled)
						buttonRemove.Enabled = false;
			}

		}

		private void textBoxDescription_TextChanged(object sender, System.EventArgs e)
		{
			// Only a non-empty description is kept, so clearing the box leaves the last value in
			// myPropDescription. The buttons read the text box directly anyway.
			if (textBoxDescription.Text != "")
			{
				myPropDescription = textBoxDescription.Text.ToString();
                
			}
		}


		private void comboBoxUnits_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Picking the blank item sets the name to "" but leaves myPropUnits and the units text
			// as they were.
			myPropUnitsName = comboBoxUnits.SelectedItem.ToString();
			if (myPropUnitsName != "")
			{	
				myPropUnits = myPropertyUnitsList[myPropUnitsName].ToString();
				if (myPropUnits != "")
				{	
					textBoxUnits.Text = myPropUnits;
				}
				else
				{
					textBoxUnits.Text = "";
				}
			}
		}

		private void comboBoxUnits_Enter(object sender, System.EventArgs e)
		{
			mybUnits = true;
		}

		/// <summary>
		/// Typed text that matches no item clears the units; matching text is selected so the
		/// selection handler fills the units text.
		/// </summary>
		private void comboBoxUnits_Leave(object sender, System.EventArgs e)
		{
			if (comboBoxUnits.Text.Trim() != "")
			{
				if (!comboBoxUnits.Items.Contains(comboBoxUnits.Text.Trim() ))
				{		
					comboBoxUnits.Text = "";
					textBoxUnits.Text = "";
				}
				else
				{
					comboBoxUnits.SelectedItem = comboBoxUnits.Text.Trim();
				}
			}
			else
			{
				textBoxUnits.Text = "";
			}
		}

		/// <summary>
		/// Return does the same check as leaving the combo and disarms mybUnits; e.Handled stops
		/// further processing of the key.
		/// </summary>
		private void comboBoxUnits_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Return )
			{
				e.Handled = true;
				if (comboBoxUnits.Text.Trim() != "")
				{
					if (!comboBoxUnits.Items.Contains(comboBoxUnits.Text.Trim() ))
					{		
						comboBoxUnits.Text = "";
						textBoxUnits.Text = "";
					}
					else
					{
						comboBoxUnits.SelectedItem = comboBoxUnits.Text.Trim();
					}
				}
				else
				{
					textBoxUnits.Text = "";
				}
				mybUnits = false;
			}
		}

		private void textBoxUnits_TextChanged(object sender, System.EventArgs e)
		{
		}


		/// <summary>
		/// Sets type and element count for the chosen type and redraws the labels. Labels and
		/// change type are reset first, so the redraw uses default letters in editable cells, and
		/// mybCheck is cleared so the twelve-element check in ValueChanged is skipped.
		/// </summary>
		private void comboBoxType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			myPropLabels = null;
			myChangeType = ApedChangeType.Add;
			int nPropElements = (int)this.numericUpDownPropElements.Value;
			
			myTotalElements = 0;
			mybCheck = false;
			switch (comboBoxType.Text.Trim())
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
				default :
					break;
			}
			
			// Example: the spinner shows 1 and T-Dependent is chosen, giving a target of 2.
			// Setting Value = 2 raises ValueChanged, which passes every check, stores 2 and calls
			// SetLabels, which fills the empty cells with A and B.
			if (nPropElements == myPropElements)
			{
				SetLabels();
			}
			else 
				this.numericUpDownPropElements.Value = myPropElements;
			
		}
		
		private void comboBoxType_Enter(object sender, System.EventArgs e)
		{
			mybType = true;
		}

		private void comboBoxType_Leave(object sender, System.EventArgs e)
		{
			// Only runs the check after the combo has been entered, so focus leaving a combo that
			// was never entered changes nothing.
			if (mybType)
			{	
				if (comboBoxType.Text.Trim() != "")
				{
					if (!comboBoxType.Items.Contains(comboBoxType.Text.Trim() ))
					{		
						comboBoxType.Text = "";
                        // Falling back to one element matches the blank type, which always has a
                        // single label column.
                        this.numericUpDownPropElements.Value = 1;
					}
					else
					{
						comboBoxType.SelectedItem = comboBoxType.Text.Trim();
					}					
				}
			}
		}

		private void comboBoxType_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Return )
			{
				e.Handled = true;
				if (comboBoxType.Text.Trim() != "")
				{
					if (!comboBoxType.Items.Contains(comboBoxType.Text.Trim() ))
					{		
						comboBoxType.Text = "";
                        this.numericUpDownPropElements.Value = 1;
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
			if (textBoxStatus.Text != "")
			{
				// An empty status text is ignored, so myPropStatus keeps its last value.
				myPropStatus = textBoxStatus.Text;
			}
		}

		private void numericUpDownPropElements_Click(object sender, System.EventArgs e)
		{
			mybNum = true;
		}

		private void numericUpDownPropElements_Enter(object sender, System.EventArgs e)
		{
		}


		private void numericUpDownPropElements_Leave(object sender, System.EventArgs e)
		{
		}
		
		/// <summary>
		/// Validates a new element count, shows a message and restores the previous value if it
		/// fails, or else commits it and redraws the labels. Each restore sets Value again, so the
		/// handler runs once more with the previous count, which passes.
		/// </summary>
		private void numericUpDownPropElements_ValueChanged(object sender, System.EventArgs e)
		{
			if ((int)this.numericUpDownPropElements.Value > 12)
			{
				string message = "T-Dependent property cannot exceed twelve elements.";
				MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				this.numericUpDownPropElements.Value = 12;
				return;
			}
			else if ((int)this.numericUpDownPropElements.Value > myPropElements)
			{
				// Only after an earlier successful change: growing past twelve is judged by the
				// grid's current column count plus one. For example, 12 columns gives 13, which is
				// refused.
				if (mybCheck)
				{
					myTotalElements = gridControlPropLabels.ColCount + 1;
					if (myTotalElements > 12)
					{
						string message = "T-Dependent property cannot exceed twelve elements.";
						MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						myTotalElements--;
						mybCheck = false;
                        this.numericUpDownPropElements.Value = myPropElements;
						this.Refresh();
						return;
					}
				}
			}
		
		
			int nNewPropElements = (int)this.numericUpDownPropElements.Value;
			// Example: a T-Dependent property with 2 elements stepped down to 1 shows the message
			// and puts 2 back.
			if (nNewPropElements < 2 && this.comboBoxType.Text == "T-Dependent")
			{
				string message = "T-Dependent property must have at least two elements";
				MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				this.numericUpDownPropElements.Value = myPropElements;
				this.Refresh();
				return;
			}
			
			myPropElements = nNewPropElements;
			SetLabels();
		    // Records the committed column count and arms the growth check for the next change.
		    myTotalElements = gridControlPropLabels.ColCount;
			mybCheck = true;
		}

		/// <summary>
		/// Sizes the label grid to myPropElements and fills row nLabelRow. Stored labels in
		/// myPropLabels are written as they are; otherwise empty cells get default letters. Cells
		/// are editable only when myChangeType is Add or Change.
		/// </summary>
		private void SetLabels()
		{	
			gridControlPropLabels.ColCount = myPropElements;
			
			if (myPropLabels != null)
			{
				// Label j goes into column j, so the array needs at least myPropElements entries,
				// or the indexer throws.
				string[] newLabels = (string[])myPropLabels;
				if (newLabels.Length > 0)
				{
					int j = 1;
					for (int i = 0; i < myPropElements; i++)
					{
						gridControlPropLabels.get_Cell(nLabelRow, j).Style.Value  = newLabels[j - 1];
						
						//if new property add/modified property
						if (myChangeType == ApedChangeType.Add || myChangeType == ApedChangeType.Change)
						{
							gridControlPropLabels.get_Cell(nLabelRow, j).Style.Interior = OGBrush.OGSolidBrush(System.Drawing.Color.White);
							gridControlPropLabels.get_Cell(nLabelRow, j).Style.Enabled = true;
						}
						else
						{
							gridControlPropLabels.get_Cell(nLabelRow, j).Style.Interior = OGBrush.OGSolidBrush(SystemColors.Control);
							gridControlPropLabels.get_Cell(nLabelRow, j).Style.Enabled = false;
						}
						j++;
					}
				}
				else
				{
					// An empty label array still gets one default label "A" in column 1 when
					// editing is allowed.
					if (myChangeType == ApedChangeType.Add || myChangeType == ApedChangeType.Change)
					{
						gridControlPropLabels.get_Cell(nLabelRow, 1).Style.Value  = myPropertyDefaultLabels[0]; 
						gridControlPropLabels.get_Cell(nLabelRow, 1).Style.Interior = OGBrush.OGSolidBrush(System.Drawing.Color.White);
						gridControlPropLabels.get_Cell(nLabelRow, 1).Style.Enabled = true;
					}
					else
					{
						gridControlPropLabels.get_Cell(nLabelRow, 1).Style.Interior = OGBrush.OGSolidBrush(SystemColors.Control);
						gridControlPropLabels.get_Cell(nLabelRow, 1).Style.Enabled = false;
					}
					
				}

				//after used, clear the label in saving space, because property changes 
				//may cause number of elments/properties changed
				myPropLabels = null;
			}
			else
			{
				//if type is null.  Label is empty and disabled.
				if (comboBoxType.Text == "")
				{
					gridControlPropLabels.get_Cell(nLabelRow, 1).Style.Value  = ""; 
					gridControlPropLabels.get_Cell(nLabelRow, 1).Style.Interior = OGBrush.OGSolidBrush(SystemColors.Control);
					gridControlPropLabels.get_Cell(nLabelRow, 1).Style.Enabled = false;
				}
				else
				{
					int j = 1;
					for (int i = 0; i < myPropElements; i++)
					{
						if (myChangeType == ApedChangeType.Add || myChangeType == ApedChangeType.Change)
						{
							// Only empty cells get defaults, so labels the user already typed
							// survive a count change. Example: 3 columns with "X" typed in column
							// 2 become A, X, C.
							if (gridControlPropLabels.get_Cell(nLabelRow, j).Style.Value == "")
							{
								gridControlPropLabels.get_Cell(nLabelRow, j).Style.Value = myPropertyDefaultLabels[j-1];
							}
							gridControlPropLabels.get_Cell(nLabelRow, j).Style.Interior = OGBrush.OGSolidBrush(System.Drawing.Color.White);
							gridControlPropLabels.get_Cell(nLabelRow, j).Style.Enabled = true;
						}
						else
						{
							gridControlPropLabels.get_Cell(nLabelRow, j).Style.Interior = OGBrush.OGSolidBrush(System.Drawing.SystemColors.Control);
							gridControlPropLabels.get_Cell(nLabelRow, j).Style.Enabled = false;
						}
						j++;
					}
				}
			}

            this.gridControlPropLabels.Refresh();
		}

		/// <summary>
		/// Reads labels from columns 1 to myPropElements of the label row into a new array in
		/// myPropLabels, which the Add and Change handlers then copy onto the property.
		/// </summary>
		private void GetLabels()
		{
			string[] propLabels = new string[myPropElements];
			
			for (int i = 0; i < myPropElements; i++)
			{
				propLabels [i] = gridControlPropLabels.get_Cell(nLabelRow, i + 1).Style.Value; 
			}

			myPropLabels = propLabels;
			
		}
        
		private void gridControlPropLabels_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}

		/// <summary>
		/// Appends counter i to the name and keeps the result within eight characters. One-digit
		/// counters cut the name to 7 characters, two-digit counters to 6. It then recurses with
		/// the next counter while the result is still in the working set. Example: "DENSITY" with
		/// "DENSITY1" taken gives "DENSITY1", which recurses with i = 2 and becomes "DENSITY" +
		/// "2".
		/// </summary>
		private void SetUniqueName(int i, ref string name)
		{	
                if (i < 10)
				{
					if (name.Length < myLength)
						name = (name + i.ToString());
					else
						name = name.Substring(0,7) + i.ToString();
					
					i++;
				}
				else if (i < 100)
				{
					if (name.Length < myLength - 1)
						name = (name + i.ToString());
					else
						name = name.Substring(0,6) + i.ToString();
					
					i++;
				}
				
				if (myUnaryProperties.ContainsKey(name))
					SetUniqueName(i, ref  name);
		}

		/// <summary>
		/// In Clone mode, prepares a copy of the shown property under a free name and switches back
		/// to Add mode; nothing is stored until Add is pressed. In Add mode, validates the form,
		/// refuses names already in use anywhere, builds a new unary ApedProperty marked Add, and
		/// puts it in the working set.
		/// </summary>
		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			if (buttonAdd.Text == "Clone")
			{
				mybName = false;
				string name = textBoxName.Text.Trim();
				// Only names in this control's working set are avoided here; the wider name check
				// happens when Add is pressed.
				SetUniqueName(1, ref name);
				textBoxName.Text = name;
				
				EnableAll();
				comboBoxType.Enabled = false;

				textBoxStatus.Text = "User";
				
				if (comboBoxType.Text == "Scalar")
				{
					numericUpDownPropElements.Enabled = false;
				}
				
				// A clone's labels become editable, since the copy is a new user property.
				for (int i = 0; i < gridControlPropLabels.ColCount; i++)
				{
					gridControlPropLabels.get_Cell(nLabelRow, i + 1).Style.Interior = OGBrush.OGSolidBrush(System.Drawing.Color.White);
					gridControlPropLabels.get_Cell(nLabelRow, i + 1).Style.Enabled = true;
				}
				
				myPropLabels = null;
				myChangeType = ApedChangeType.Add;
				buttonAdd.Text = "Add";
				buttonChange.Enabled = false;
				buttonRemove.Enabled = true;
			}
			else if (buttonAdd.Text == "Add")
			{
				if (ValidateInput())
				{
					string nameType = "";
					// Checks the working set, then the shared change list, then the database's
					// full property list; nameType names the kind of the clash for the message.
					if ( IsNameAlreadyExisted(this.textBoxName.Text.Trim().ToString(), out nameType))
					{	
						string message = this.textBoxName.Text.Trim().ToString() + " already exists as " + nameType ;
						MessageBox.Show(message, "Add", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						textBoxName.Focus();
						return;
					}
					else
					{
						//if pass all input validation then should save the new infor.
						myPropName = this.textBoxName.Text.ToString();
						myPropDescription = this.textBoxDescription.Text.ToString();
						string str = comboBoxType.Text.Trim();
						switch (str)
						{
							case "Scalar": myPropType = ApedDataType.Constant; break;
							case "T-Dependent": myPropType = ApedDataType.Vector; break;
						}
						myPropStatus = "User";
				
						IApedProperty apedProperty = new ApedProperty();
						
						apedProperty.Name = myPropName;
						apedProperty.Description = myPropDescription;
						apedProperty.CompoundType = ApedCompoundType.Compound;
						apedProperty.DataType = myPropType;
						
						apedProperty.Status = myPropStatus;
						apedProperty.InteractionType = ApedInteractionType.Unary;
						apedProperty.bProperty = ApedChangeType.Add;
				
						myPropElements = (int)numericUpDownPropElements.Value;
						apedProperty.ElementCount = myPropElements;

						GetLabels();
						apedProperty.LabelList = myPropLabels;

						// Every element gets symmetry value 2.
						int [] symmetryList = new int [myPropElements];
						for (int i = 0; i < myPropElements; i++)
						{
							symmetryList[i] = 2;
						}
						apedProperty.SymmetryList = symmetryList;
		
						// If the combo shows a unit but no units text was looked up yet, the unit
						// is read from the combo text.
						if (myPropUnits == "" && comboBoxUnits.Text != "")
						{
							myPropUnitsName = comboBoxUnits.Text.Trim();
							myPropUnits = myPropertyUnitsList[myPropUnitsName].ToString();
						}
						IUnitRow[] unitRows = null;
						// The new property has one unit row for the chosen unit, or an empty array
						// when there is none.
						if (myPropUnitsName != "")
						{
							IUnitRow unitRow = (IUnitRow)myPropertyUnitRows[myPropUnitsName];
							IUnitRow[] temp = new UnitRowObject[1];
							unitRows = temp;
							unitRows[0] = unitRow;
						}
						else
						{
							IUnitRow[] temp = new UnitRowObject[0];
							unitRows = temp;
						}
                                                
						apedProperty.UnitsTypeList = unitRows;
                      
                        myChangeType = ApedChangeType.Add;
						mybChange = true;
					
						UpdateExistingProperties(apedProperty);

						// Refilling the look-up list also clears the form through ClearUpAll; the
						// second ClearUpAll resets it again.
						FillExistingProperties();
						ClearUpAll();
					}
				}
			}
		}


		/// <summary>
		/// Applies the form to the property selected in the look-up combo. A fresh ApedProperty is
		/// built from the fields, keeps the old one's underlying IProperty, and replaces the old
		/// entry only if something differs.
		/// </summary>
		private void buttonChange_Click(object sender, System.EventArgs e)
		{
			string selectedName = comboBoxExistingProperties.Text.Trim();
	
			// Nothing happens unless an existing working-set property is selected.
			if (selectedName == "") return;
			if (!myUnaryProperties.ContainsKey(selectedName)) return;
				
			if (ValidateInput())
			{
				string changeName = textBoxName.Text.Trim().ToString();

				// The clash check runs only for a rename, so the property's own name never counts
				// as a clash.
				if (changeName != selectedName)
				{	
					string nameType = "";
					if ( IsNameAlreadyExisted(changeName, out nameType))
					{	
						string message = changeName + " already exists as " + nameType ;
						MessageBox.Show(message, "Add", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						textBoxName.Focus();
						return;
					}
				}
				
				IApedProperty apedOldProperty = (IApedProperty)myUnaryProperties[selectedName];
				
				IApedProperty apedNewProperty = new ApedProperty();

				myPropDescription = this.textBoxDescription.Text.Trim().ToString();
				
				myPropElements = (int)numericUpDownPropElements.Value;
				GetLabels();
				
				myPropStatus = "User";
                
				switch (comboBoxType.Text)
				{
					case "Text": myPropType = ApedDataType.Text; break;
					case "Text vector": myPropType = ApedDataType.TextList; break;
					case "Scalar": myPropType = ApedDataType.Constant; break;
					case "T-Dependent": myPropType = ApedDataType.Vector; break;
				}

				apedNewProperty.Name = changeName;
				apedNewProperty.Description = myPropDescription;
				apedNewProperty.DataType = myPropType;	
				apedNewProperty.InteractionType = ApedInteractionType.Unary;
				apedNewProperty.CompoundType = ApedCompoundType.Compound;
				apedNewProperty.Status = myPropStatus;
				apedNewProperty.Property = apedOldProperty.Property;
				
				apedNewProperty.ElementCount = myPropElements;
                
				if (myPropLabels != null)
				{
					apedNewProperty.LabelList = myPropLabels;
				}
				
				if (myPropUnits == "" && comboBoxUnits.Text != "")
				{
					myPropUnitsName = comboBoxUnits.Text.Trim();
					myPropUnits = myPropertyUnitsList[myPropUnitsName].ToString();
				}	
				
				IUnitRow[] unitRows;
				if (myPropUnitsName != "")
				{
					// The old unit list is reused when its first row already has the chosen unit.
					// Otherwise the first row is replaced and any later rows are kept: old rows
					// [R1, R2] with unit U give [U, R2].
					if (myPropertyUnitsList.ContainsKey(myPropUnitsName)
						&& apedOldProperty.UnitsTypeList != null)
					{
						unitRows = (IUnitRow[])apedOldProperty.UnitsTypeList;
						if (unitRows.Length > 0 && myPropUnitsName == unitRows[0].UnitRowName)
						{
							apedNewProperty.UnitsTypeList = apedOldProperty.UnitsTypeList;
						}
						else
						{
							IUnitRow unitRow = (IUnitRow)myPropertyUnitRows[myPropUnitsName];
							IUnitRow[] temp = new UnitRowObject[Math.Max(1, unitRows.Length)];
							IUnitRow[] newUnitRows = temp;
							newUnitRows[0] = unitRow;
							if (newUnitRows.Length > 1)
							{
								for (int i = 1; i < newUnitRows.Length; i++)
								{
									newUnitRows[i] = unitRows[i];
								}
							}
                              
							apedNewProperty.UnitsTypeList = newUnitRows;
						}
					}
					else
					{
						// With no usable old list, the property gets a single row for the chosen
						// unit.
						IUnitRow[] temp = new UnitRowObject[1];
						temp[0] = (IUnitRow)myPropertyUnitRows[myPropUnitsName];
						apedNewProperty.UnitsTypeList = temp;
					}
				}
				else
				{
					IUnitRow[] temp = new UnitRowObject[0];
					IUnitRow[] newArray = temp;
					apedNewProperty.UnitsTypeList = newArray;
				}
                                

				// A property added in this session stays an Add. On a rename the old entry is
				// marked Delete, which removes it and any value changes under its name, and the
				// new entry is inserted. Without a rename it is replaced only if an attribute
				// changed.
				if (apedOldProperty.bProperty == ApedChangeType.Add)
				{
					apedNewProperty.bProperty = ApedChangeType.Add;
					if (changeName != selectedName)
					{
						apedOldProperty.bProperty = ApedChangeType.Delete;
						UpdateExistingProperties(apedOldProperty);
						UpdateExistingProperties(apedNewProperty);
						mybChange = true;
						FillExistingProperties();
						ClearUpAll();
						buttonAdd.Text = "Add";
						buttonChange.Enabled = false;
						buttonRemove.Enabled = false;
					}
					else
					{
						
						ApedSharedMethods.SetAttributeChangedFlags(apedNewProperty, apedOldProperty);
						if (ApedSharedMethods.IsAnyAttributeChanged(apedNewProperty))
						{
							mybChange = true;
							UpdateExistingProperties(apedNewProperty);
							FillExistingProperties();
							ClearUpAll();
							myChangeType = ApedChangeType.Add;
							buttonAdd.Text = "Add";
							buttonChange.Enabled = false;
							buttonRemove.Enabled = false;
						}
						else
						{
							string message1 = "No field is changed for " + textBoxName.Text.Trim().ToString();
							MessageBox.Show(message1, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							textBoxName.Focus();
						}
					}
				}
				else
				{
					// An existing property becomes a Change only if an attribute differs. On a
					// rename, the old entry is marked Remove and the new one records the previous
					// name in OldName.
					ApedSharedMethods.SetAttributeChangedFlags(apedNewProperty, apedOldProperty);
					if (ApedSharedMethods.IsAnyAttributeChanged(apedNewProperty) )
					{
						apedNewProperty.bProperty = ApedChangeType.Change;
						
						if (changeName != selectedName)
						{
							apedOldProperty.bProperty = ApedChangeType.Remove;
							UpdateExistingProperties(apedOldProperty);
							apedNewProperty.OldName = selectedName;
						}
					
						UpdateExistingProperties(apedNewProperty);
						mybChange = true;
						FillExistingProperties();
						ClearUpAll();
						myChangeType = ApedChangeType.Add;
						buttonAdd.Text = "Add";
						buttonChange.Enabled = false;
						buttonRemove.Enabled = false;
					}
					else
					{
						string message1 = "No field is changed for " + textBoxName.Text.Trim().ToString();
						MessageBox.Show(message1, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						textBoxDescription.Focus();
					}
				}
				
			}
		}

		
		/// <summary>
		/// Removes the property named in the name box after a Yes/No confirmation. A name not in
		/// the working set only resets the form, for example when abandoning a clone.
		/// </summary>
		private void buttonRemove_Click(object sender, System.EventArgs e)
		{
			myPropName = textBoxName.Text.Trim().ToString();
			if (myPropName != "")
			{
				if (!myUnaryProperties.ContainsKey(myPropName))
				{
					ClearUpAll();
					myChangeType = ApedChangeType.Add;
					buttonAdd.Text = "Add";
					buttonChange.Enabled = false;
					buttonRemove.Enabled = false;
					
				}
				else
				{  	
					string message = "Are you sure you want to permamnently remove "
						+ myPropName
						+ " and its values associated with all compounds in Database "
						+ myDatabase.Alias
						+ "? ";
					DialogResult dr = MessageBox.Show(message, "APED Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
					if (dr == DialogResult.Yes)
					{
						IApedProperty apedCurrentProperty = (IApedProperty)myUnaryProperties[myPropName];
						// A property added in this session and not saved is removed outright as a
						// Delete, together with value changes under its name.
						if (apedCurrentProperty.bProperty == ApedChangeType.Add)
						{
							apedCurrentProperty.bProperty = ApedChangeType.Delete;
							UpdateExistingProperties(apedCurrentProperty);
						}
						else
						{
							if (apedCurrentProperty.bProperty == ApedChangeType.Add)
								apedCurrentProperty.bOldProperty = apedCurrentProperty.bProperty;
							else if (apedCurrentProperty.bProperty == ApedChangeType.Change)
							{
								ArrayList myChangedAttributeList;
								ApedSharedMethods.GetChangedAttributes(apedCurrentProperty, out myChangedAttributeList);
								if (myChangedAttributeList.Count > 0)
								{
									IProperty originalProperty = (IProperty)apedCurrentProperty.Property;
									foreach (ApedAttributeType attributeType in myChangedAttributeList)
									{
										switch (attributeType)
										{
											case ApedAttributeType.Name:
												apedCurrentProperty.Name = originalProperty.Name;
												apedCurrentProperty.bName = ApedChangeType.Add;
												break;

											case ApedAttributeType.Description:
												apedCurrentProperty.Description = originalProperty.Description;
												apedCurrentProperty.bDescription = ApedChangeType.Add;
												break;

											case ApedAttributeType.Label:
												break;

											case ApedAttributeType.Units:
												break;
										}
									}
								}
							}
							// A Remove entry stays in the working set, so it still shows in the
							// look-up list and can be undone.
							apedCurrentProperty.bProperty = ApedChangeType.Remove;
							UpdateExistingProperties(apedCurrentProperty);
						}

						mybChange = true;

						FillExistingProperties();
						ClearUpAll();
						myChangeType = ApedChangeType.Add;
						buttonAdd.Text = "Add";
						buttonChange.Enabled = false;
						buttonRemove.Enabled = false;
					}
				}
			}
					
		}

		
		/// <summary>
		/// Sets the label grid up as a single row under a row-header column. Row and column headers
		/// are not numbered, the row height is 15, and columns 0 to 6 start at one seventh of the
		/// client width each; a 350-pixel client area gives 50-pixel columns.
		/// </summary>
		private void gridControlPropLabels_GridInitialized(object sender, System.EventArgs e)
		{
			gridControlPropLabels.Param.NumberedColHeaders = false;
            gridControlPropLabels.Param.NumberedRowHeaders = false;

			gridControlPropLabels.RowCount = nLabelRow;
			gridControlPropLabels.ColCount = 6;
			int rowheight = 15;
			gridControlPropLabels.SetRowHeight(0, 0, rowheight);
			
			//Set's initial width of columns to one seventh of width of grid
			int maxsizecol =  (this.gridControlPropLabels.ClientRectangle.Right - this.gridControlPropLabels.ClientRectangle.Left)/7; 
			gridControlPropLabels.SetColWidth(0, 6, maxsizecol);

			// With nLabelCol at 0 the caption goes in the row header. Cell (1, 1) starts disabled
			// until SetLabels enables it.
			gridControlPropLabels.get_Cell(nLabelRow, nLabelCol).Style.Value  = "Labels"; 
			gridControlPropLabels.get_Cell(nLabelRow, nLabelCol).Style.Enabled = false;
			gridControlPropLabels.get_Cell(nLabelRow, nLabelCol1).Style.Enabled = false;
		}
        

		/// <summary>
		/// Checks the form in a fixed order: name present, name length, name characters, name
		/// starts with a letter, description present, description characters, description starts
		/// with a capital letter, type chosen. The first failure shows a message, focuses the field
		/// and returns false.
		/// </summary>
		public bool ValidateInput()
		{		
			// check to ensure user entered in some property name
			if (this.textBoxName.Text.Trim() == "")
			{
				string message = "A name is required";
				MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				textBoxName.Focus();
				return false;
			}

			//Check to ensure the name does not exceed the length limit
			if (this.textBoxName.Text.Trim().Length > this.myLength)
			{
				string message = "A name cannot exceed eight characters.";
				MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				textBoxName.Focus();
				return false;
			}

			//Check to ensure that no illegal characters exist in the name.
			char tempchar = ' ';
			if (ApedSharedMethods.IsAnySpecialCharacter(this.textBoxName.Text.Trim(), out tempchar))
			{
				// The out character is still a space when the offending character was whitespace,
				// so that case gets its own message.
				if (tempchar == ' ')
					MessageBox.Show("A name cannot contain a white space", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				else
				{
					string message = "A name cannot contain \"" + tempchar + "\"";
					MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				textBoxName.Focus();
				return false;
			}

			//Check to ensure first character of the name is a letter.
			if (!ApedSharedMethods.IsFirstALetter(this.textBoxName.Text.Trim()))
			{
				char firstletter = ' ';
				ApedSharedMethods.GetFirstLetter(this.textBoxName.Text.Trim(), out firstletter);
				string message = "The name cannot begin with \"" + firstletter + "\"";
				MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				textBoxName.Focus();
				return false;
			}

			// check to ensure user entered in some description
			if (this.textBoxDescription.Text.Trim() == "")
			{
				string message = "The description for "+ textBoxName.Text.ToString() + " is required";
				MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				textBoxDescription.Focus();
				return false;
			}
		
			//Check to ensure no illegal characters exist in the description.
			char tempchar1 = ' ';
			if (ApedSharedMethods.IsAnyNoWhiteSpaceSpecialCharacter(this.textBoxDescription.Text, out tempchar1))
			{
				string message = "The description cannot contain \"" + tempchar1 + "\"";
				MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                
				textBoxDescription.Focus();
				
				return false;
			}

			//Check to ensure first character of the description is a letter.
			if (!ApedSharedMethods.IsFirstALetter(this.textBoxDescription.Text.Trim()))
			{
				char firstletter = ' ';
				ApedSharedMethods.GetFirstLetter(this.textBoxDescription.Text.Trim(), out firstletter);
				string message = "The description cannot begin with \"" + firstletter + "\"";
				MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				textBoxDescription.Focus();
				return false;
			}

			//Check to ensure first character of the description is a capital.
			if (!ApedSharedMethods.IsFirstAUpperLetter(this.textBoxDescription.Text.Trim()))
			{
				string message = "The description must begin with a capital letter";
				MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				textBoxDescription.Focus();
				return false;
			}

			// check to ensure user entered in type.
			if (comboBoxType.Text.Trim() == "")
			{
                string message = "The type for " + textBoxName.Text.Trim().ToString() + " is required";
				MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				comboBoxType.Focus();
				return false;
			}
				
			return true;
		}
		//checks if T-Dependent has been requested and ensures at least two elements is in request
		public bool ValidateInput1()
		{
			// Refuses more than one element unless the type is T-Dependent.
			if ((myPropElements > 1) && (comboBoxType.Text != "T-Dependent"))
			{
				string message = "The property type must be T-Dependent";
				MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				comboBoxType.Focus();
				return false;
			}
			return true;
		}

		public bool bChange 
		{
			get { return mybChange; }
			set { mybChange = value; }
		}

		public SortedList ChangedProperties 
		{
			get { return myChangedProperties; }
			set { myChangedProperties = value; }
		}
		
		/// <summary>
		/// Rebuilds the change list first if the working set changed since the last rebuild, then
		/// reports whether this control has any change entries.
		/// </summary>
		public bool IsAnyPendingChanges()
		{
            if (mybChange)
			{
				CreateAndSaveApedPropertyChange(); 
				mybChange = false;
			}

			if (myChangedProperties.Count > 0) 
				return true;

			return false;
		}

		/// <summary>
		/// Rebuilds this control's change entries from the working set and merges them into the
		/// shared change list. Earlier entries are withdrawn first, then one entry is made per
		/// property marked Add, Change or Remove; NoChange and Delete entries are skipped.
		/// </summary>
		public void CreateAndSaveApedPropertyChange()
		{
			if (myChangedProperties.Count > 0)
			{
                RemoveChangedProperties();
			}

			if (myUnaryProperties.Count > 0)
			{	

				for (int i = 0; i < myUnaryProperties.Count; i++)
				{
					IApedProperty apedProperty = (IApedProperty)myUnaryProperties.GetByIndex(i);
					myPropName = apedProperty.Name;
                  
					if (apedProperty.bProperty == ApedChangeType.Add
						|| apedProperty.bProperty == ApedChangeType.Change
						|| apedProperty.bProperty == ApedChangeType.Remove)
					{
					
						IApedPropertyChange mySingleChange = new ApedPropertyChange();
				
						// Change entries are keyed by property name, so a later rebuild replaces
						// rather than duplicates them.
						mySingleChange.Key = myPropName;
						mySingleChange.PropertyName = myPropName;
						mySingleChange.ApedProperty = apedProperty;
						mySingleChange.Value = apedProperty;
					
						mySingleChange.Type = ApedPropertyChangeType.Property;

						if (apedProperty.bProperty == ApedChangeType.Add)
						{	
							mySingleChange.ChangeType = ApedChangeType.Add;
						}
						else if (apedProperty.bProperty == ApedChangeType.Change)
						{
							mySingleChange.ChangeType = ApedChangeType.Change;
						
							ArrayList myChangedAttributeList;

							ApedSharedMethods.GetChangedAttributes(apedProperty, out myChangedAttributeList);

							// A Change entry carries only the attributes that actually differ; an
							// empty list leaves AttributeList unset.
							if (myChangedAttributeList.Count > 0)
							{
								mySingleChange.AttributeList = myChangedAttributeList;
							}
					   
						}
						else if (apedProperty.bProperty == ApedChangeType.Remove)
						{
							mySingleChange.ChangeType = ApedChangeType.Remove;
						}

						if (!myChangedProperties.ContainsKey(mySingleChange.Key))
						{
							myChangedProperties.Add(mySingleChange.Key, mySingleChange);
						}
						else
						{
							int indexSingle = myChangedProperties.IndexOfKey(myPropName);
							myChangedProperties.SetByIndex(indexSingle, mySingleChange);
						}
					}
				}
				if (myChangedProperties.Count > 0)
				{
					
					// With no shared list held yet, the database's list is adopted and merged
					// into. If the database has none, a new list is built and given to the
					// database so other users see the same object.
					if (myAllChangedProperties == null)
					{
						if (myApedDatabase.AllChangedProperties != null)
						{
							myAllChangedProperties = (System.Collections.SortedList)myApedDatabase.AllChangedProperties;

							for (int i = 0; i < myChangedProperties.Count; i++)
							{
								IApedPropertyChange apedPropertyChange = (IApedPropertyChange)myChangedProperties.GetByIndex(i);
								if (!myAllChangedProperties.ContainsKey(apedPropertyChange.Key))
								{
									myAllChangedProperties.Add(apedPropertyChange.Key, apedPropertyChange);
								}
								else
								{
									int index = myAllChangedProperties.IndexOfKey(apedPropertyChange.Key);
									myAllChangedProperties.SetByIndex(index, apedPropertyChange);
								}

							}
						}
						else
						{
							myAllChangedProperties = new SortedList();
							
							for (int i = 0; i < myChangedProperties.Count; i++)
							{
								IApedPropertyChange apedPropertyChange = (IApedPropertyChange)myChangedProperties.GetByIndex(i);
								myAllChangedProperties.Add(apedPropertyChange.Key, apedPropertyChange);
							}
							myApedDatabase.AllChangedProperties = myAllChangedProperties;
						}
					}
					else
					{
						for (int i = 0; i < myChangedProperties.Count; i++)
						{
							IApedPropertyChange apedPropertyChange = (IApedPropertyChange)myChangedProperties.GetByIndex(i);
							if (!myAllChangedProperties.ContainsKey(apedPropertyChange.Key))
							{
								myAllChangedProperties.Add(apedPropertyChange.Key, apedPropertyChange);
							}
							else
							{
								int index = myAllChangedProperties.IndexOfKey(apedPropertyChange.Key);
								myAllChangedProperties.SetByIndex(index, apedPropertyChange);
							}

						}
					}
				}
			}
		}

		/// <summary>
		/// Withdraws this control's entries from the shared list and clears its own list. When no
		/// shared list is held, nothing is done and myChangedProperties keeps its entries.
		/// </summary>
		public void RemoveChangedProperties()
		{
			if (myAllChangedProperties != null)
			{
				if (myChangedProperties.Count > 0)
				{
					for (int i = 0; i < myChangedProperties.Count; i++)
					{
						string key = myChangedProperties.GetKey(i).ToString();
						if (myAllChangedProperties.ContainsKey(key))
						{
							myAllChangedProperties.Remove(key);
						}
					}
					myChangedProperties.Clear();
				}
			}
		}

		/// <summary>
		/// Rebuilds change entries only when the working set changed since the last rebuild.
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
		/// After a final rebuild, empties the working set and this control's own list; the entries
		/// already merged into the shared list stay there.
		/// </summary>
		public void OnSaveChangedPropertiesToApedDatabase()
		{
			if (mybChange)
			{	
				CreateAndSaveApedPropertyChange();
				mybChange = false;
			}

			if (myUnaryProperties != null)
				myUnaryProperties.Clear();
			
			myChangedProperties.Clear();
		}


		/// <summary>
		/// Takes this control's entries back out of the shared list and empties the working set and
		/// its own list, so the edits are dropped.
		/// </summary>
		public void OnCancelChangedApedProperties()
		{  
			if (myAllChangedProperties != null)
			{	
				if (myChangedProperties.Count > 0)
				{
					for (int i = 0; i < myChangedProperties.Count; i++)
					{
						string key = myChangedProperties.GetKey(i).ToString();
						IApedPropertyChange apedChange = (IApedPropertyChange)myChangedProperties[key];
						if (myAllChangedProperties.ContainsKey(key))
						{
							myAllChangedProperties.Remove(key);
						}
					}
				}
			}
            
			if (myUnaryProperties != null)
				myUnaryProperties.Clear();
			
			myChangedProperties.Clear();
		}


		/// <summary>
		/// Undoes selected changes given as IApedUndoField values, then rebuilds the change entries
		/// and the look-up list. Fields naming properties not in the working set are skipped.
		/// </summary>
		public void OnUndoSelectedChangedApedProperties(object changedPropertyList)
		{
            if (myUnaryProperties != null)
			{
				if (myUnaryProperties.Count > 0)
				{
					System.Collections.SortedList selectedChangedPropertyList = (System.Collections.SortedList)changedPropertyList;
					
					if (selectedChangedPropertyList.Count > 0)
					{
						for (int i = 0; i < selectedChangedPropertyList.Count; i++)
						{
							string changeKey = selectedChangedPropertyList.GetKey(i).ToString();
							
							IApedUndoField undoField = (IApedUndoField)selectedChangedPropertyList[changeKey];
							
							string Key = undoField.ChangeKey;
							string propertyName = undoField.PropertyName;

							if (myUnaryProperties.ContainsKey(propertyName))
							{
								string field = undoField.Field;

								IApedProperty changedProperty = (IApedProperty)myUnaryProperties[propertyName];
								int index = myUnaryProperties.IndexOfKey(propertyName);
   								
								//an empty field means the whole property was added or removed
								if (field == "")
								{
									if (changedProperty.bProperty == ApedChangeType.Add)
									{
										myUnaryProperties.Remove(propertyName);
									}
									else if (changedProperty.bProperty == ApedChangeType.Remove)
									{	
										changedProperty.bProperty = changedProperty.bOldProperty;
										myUnaryProperties.SetByIndex(index, changedProperty);
									}
								}
								else
								{
                                    // Undoing one field restores name or description from the
                                    // underlying IProperty, so that object must be present; label
                                    // and units fields are left as they are.
                                    IProperty originalProperty = (IProperty)changedProperty.Property;
									switch (field)
									{
										case "Name":
											changedProperty.Name = originalProperty.Name;
											changedProperty.bName = ApedChangeType.NoChange;
											break;
									
										case "Description":
											changedProperty.Description = originalProperty.Description;
											changedProperty.bDescription = ApedChangeType.NoChange;
											break;
										
										case "Label":
											break;
										
										case "Units":
											break;
									}

									System.Collections.ArrayList myChangedAttributeList = null;
									ApedSharedMethods.GetChangedAttributes(changedProperty, out myChangedAttributeList);

									// When no attribute differs any more, the property is no
									// longer marked changed, and the rebuild below emits no entry
									// for it.
									if (myChangedAttributeList.Count == 0)
									{
										changedProperty.bProperty = ApedChangeType.NoChange;
									}

									myUnaryProperties.SetByIndex(index, changedProperty);
								}
							}
						}
						
						CreateAndSaveApedPropertyChange();
						
						FillExistingProperties();
					}
				}
			}
		}

		/// <summary>
		/// Returns true when the shared change list has any value-type change whose PropertyName
		/// equals name. The look-up handler uses this to decide whether an added property may still
		/// be renamed.
		/// </summary>
		public bool IsAnyValueWithName(string name)
		{
			if (myAllChangedProperties != null)
			{
				if (myAllChangedProperties.Count > 0)
				{	
					for (int i = 0; i < myAllChangedProperties.Count; i++)
					{
						IApedPropertyChange apedChange = (IApedPropertyChange)myAllChangedProperties.GetByIndex(i);
						if (apedChange.Type == ApedPropertyChangeType.Value)
						{	
							if (name == apedChange.PropertyName.ToString())
							{
								return true;
							}
						}
					}
				}
			}	
			return false;
		}

		public void RemoveAnyValueWithName(string name)
		{
			if (myAllChangedProperties != null)
			{
				if (myAllChangedProperties.Count > 0)
				{	
					// Keys are collected first and removed afterwards, so the sorted list is not
					// changed while its indexes are being walked.
					ArrayList myKeyList = new ArrayList();
					for (int i = 0; i < myAllChangedProperties.Count; i++)
					{
						IApedPropertyChange apedChange = (IApedPropertyChange)myAllChangedProperties.GetByIndex(i);
						// Matches the entry keyed by the name itself and every entry whose
						// PropertyName is that name, so a property change and its value changes
						// all go.
						if (name == apedChange.Key.ToString())
						{	
							if (!myKeyList.Contains(name))
								myKeyList.Add(name);
						}
						else if (name == apedChange.PropertyName.ToString())
						{	
							if (!myKeyList.Contains(apedChange.Key.ToString()))
								myKeyList.Add(apedChange.Key.ToString());
						}
 					}

					if (myKeyList.Count > 0)
					{
						foreach (string key in myKeyList)
						{
							if (myAllChangedProperties.ContainsKey(key))
							{	 
								myAllChangedProperties.Remove(key);
							}
						}	
					}
				}
			}	
		}
    
		/// <summary>
		/// Reports whether name is used in the working set, the shared change list or the
		/// database's full property list, checked in that order. nameType is set to a label such as
		/// "Pure Property" or "Binary Parameter" for the message.
		/// </summary>
		public bool IsNameAlreadyExisted(string name, out string nameType)
		{
			nameType = "";
			// Another tab may have created the shared change list after this one was set up.
			if (myAllChangedProperties == null)
				myAllChangedProperties = (System.Collections.SortedList)myApedDatabase.AllChangedProperties;

			if (myUnaryProperties != null )
			{	
				if (myUnaryProperties.ContainsKey(name))
				{	
					nameType = "Pure Property";
					return true;
				}
			}
            
			if (myAllChangedProperties != null)
			{	
				if ( myAllChangedProperties.ContainsKey(name))
				{	
					IApedPropertyChange apedChange = (IApedPropertyChange)myAllChangedProperties[name];
					if (apedChange.Type == ApedPropertyChangeType.Property)
					{
						IApedProperty apedProperty = (IApedProperty)apedChange.Value;
						if (apedProperty != null)
						{
							if (apedProperty.bIdentifier)
								nameType = "Identifier";
							else if (apedProperty.bGlobal)
								nameType = "Global Property";
							else
							{
								IProperty property = (IProperty)apedProperty.Property;
								if (property == null)
								{
									switch (apedProperty.InteractionType)
									{
										case ApedInteractionType.Unary:	nameType = "Pure Property"; break;
										case ApedInteractionType.Binary:	nameType = "Binary Parameter"; break;
										case ApedInteractionType.Ternary:	nameType = "Ternary Parameter"; break;
										case ApedInteractionType.Pair:	nameType = "Pair Parameter"; break;
									}
								}
								else
								{
									switch (property.InteractionType)
									{
										case InteractionType.Unary:	nameType = "Pure Property"; break;
										case InteractionType.Binary:	nameType = "Binary Parameter"; break;
										case InteractionType.Ternary:	nameType = "Ternary Parameter"; break;
										case InteractionType.Pair:	nameType = "Pair Parameter"; break;
									}
								}
							}
						}
					}
					// Any entry under that key counts as a clash; nameType stays empty when the
					// entry is not a property change.
					return true;
				}
			}
            
			if (myApedDatabase.AllProperties != null)
			{	
				System.Collections.SortedList myAllProperties = (System.Collections.SortedList)myApedDatabase.AllProperties;

				if ( myAllProperties.ContainsKey(name))
				{	
					IApedProperty apedProperty = (IApedProperty)myAllProperties[name];
					if (apedProperty != null)
					{
						if (apedProperty.bIdentifier)
							nameType = "Identifier";
						else if (apedProperty.bGlobal)
							nameType = "Global Property";
						else
						{
							IProperty property = (IProperty)apedProperty.Property;
							if (property == null)
							{
								switch (apedProperty.InteractionType)
								{
									case ApedInteractionType.Unary:	nameType = "Pure Property"; break;
									case ApedInteractionType.Binary:	nameType = "Binary Parameter"; break;
									case ApedInteractionType.Ternary:	nameType = "Ternary Parameter"; break;
									case ApedInteractionType.Pair:	nameType = "Pair Parameter"; break;
								}
							}
							else
							{
								switch (property.InteractionType)
								{
									case InteractionType.Unary:	nameType = "Pure Property"; break;
									case InteractionType.Binary:	nameType = "Binary Parameter"; break;
									case InteractionType.Ternary:	nameType = "Ternary Parameter"; break;
									case InteractionType.Pair:	nameType = "Pair Parameter"; break;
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
		/// Empties the working set and this control's own change list without touching the shared
		/// change list.
		/// </summary>
		public void OnCleanChangedProperties() 
		{	
			if (myUnaryProperties != null)
				myUnaryProperties.Clear();
		
			myChangedProperties.Clear();
		}
	}
}
