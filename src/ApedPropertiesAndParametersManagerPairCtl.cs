/*
 * Lets a user browse, add, clone, change and remove the pair parameters of a database, and turns
 * those edits into pending change records. SetDatabase builds a name-sorted working list from the
 * database's pair parameters and from pending property changes, then fills the look-up combo box.
 * Picking a name loads its fields into the inputs and its labels into a two-row grid: row one
 * holds symmetry codes and row two holds labels, and codes 0 and 3 take an extra read-only column
 * for the reversed "ji" label. Add, Change and Remove only rewrite the working list and set a
 * dirty flag. CreateAndSaveApedPropertyChange later turns every flagged entry into a change
 * record, keeps it in this control's own list and merges it into the database-wide list. The
 * IApedEdit methods then commit, cancel, undo or clear those records.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Stingray.Grid;
using Apdm = BelneLia.APED.Controls;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedPropertiesAndParametersManagerPairCtl.
	/// </summary>
	public class ApedPropertiesAndParametersManagerPairCtl : System.Windows.Forms.UserControl, IApedEdit
	{
		private System.Windows.Forms.ComboBox comboBoxExistingProperties;
		private System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.TextBox textBoxDescription;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.Button buttonChange;
		private System.Windows.Forms.Button buttonRemove;
		/// <summary>
		/// Row nLabelCode holds symmetry codes and row nLabelRow holds labels. Column 0 carries the
		/// row headings, and data columns start at 1.
		/// </summary>
		private Stingray.Grid.GridControl gridControlPropLabels;
		private System.Windows.Forms.NumericUpDown numericUpDownPropElements;
		private System.Windows.Forms.TextBox textBoxStatus;
		private System.Windows.Forms.ComboBox comboBoxType;
		private System.Windows.Forms.Label labelName;

		// Component designer variable
		private System.Windows.Forms.GroupBox groupBoxPropBox;
		private System.Windows.Forms.GroupBox groupBoxPropType;
		private System.Windows.Forms.GroupBox groupBoxPropStatus;
		private System.Windows.Forms.GroupBox groupBoxPropElements;
		private System.Windows.Forms.GroupBox groupBoxPropLabels;
		private System.Windows.Forms.Label labelPropDescription;
		private System.ComponentModel.Container components;
		
		/// <summary>
		/// Only stored and handed back through the TabControl property; no code here reads it.
		/// </summary>
		private ApedPropertiesAndParametersManagerTabCtl myTabControl;

		/// <summary>
		/// Both database references are set by SetDatabase. IsNameAlreadyExisted and
		/// CreateAndSaveApedPropertyChange dereference myApedDatabase, so SetDatabase must run
		/// before either of them.
		/// </summary>
		private IDatabase myDatabase;
		private IApedDatabase myApedDatabase;
		/// <summary>
		/// Working list keyed by parameter name, with IApedProperty values. Each value's bProperty
		/// flag (Add, Change, Remove or Delete) marks its pending edit. It stays null until
		/// SetDatabase creates it.
		/// </summary>
		private SortedList myPairParameters;
		/// <summary>
		/// Holds only the change records built by this control, keyed by property name.
		/// RemoveChangedProperties uses these keys to take this control's earlier records back out
		/// of the shared list before they are rebuilt.
		/// </summary>
		private SortedList myChangedProperties = new SortedList();
		/// <summary>
		/// Database-wide change list. When taken from myApedDatabase.AllChangedProperties it is the
		/// database's own SortedList instance, so records merged here are also seen through the
		/// database.
		/// </summary>
		private SortedList myAllChangedProperties;
		private string myPropName = "";
		private string myPropDescription = "";
		private ApedDataType myPropType = ApedDataType.Unknown;
		/// <summary>
		/// Read by SetLabels. Add and Change make the grid cells white and editable; any other
		/// value greys them out and locks them.
		/// </summary>
		private ApedChangeType myChangeType = ApedChangeType.Add;
		private string myPropStatus = "";
		private int myPropElements = 1;
		/// <summary>
		/// Maximum name length. ValidateInput checks against it, and SetUniqueName uses it to
		/// decide when to truncate before appending a counter.
		/// </summary>
		private int myLength = 8; 
		private bool mybPendingChanges;
		/// <summary>
		/// Dirty flag, set by Add, Change and Remove. The flush methods rebuild change records only
		/// while it is set, and then clear it.
		/// </summary>
		private bool mybChange;

		/// <summary>
		/// A string[] of labels and an int[] of symmetry codes, held as object. SetLabels uses a
		/// stored pair once and then nulls both, and GetLabels refills both from the grid.
		/// </summary>
		private object myPropLabels;
		private object mySymmetryList;
		/// <summary>
		/// Grid coordinates: symmetry codes sit in row 1 and labels in row 2. Column 0 is the
		/// heading column and column 1 is the first data column.
		/// </summary>
		private int nLabelCode = 1;
		private int nLabelRow = 2;
		private int nLabelCol = 0;
		private int nLabelCol1 = 1;
		/// <summary>
		/// Number of grid columns in use, checked against the twelve-label cap whenever a change
		/// would add a column.
		/// </summary>
		private int myTotalElements = 0;

		/// <summary>
		/// Gates the twelve-label check in numericUpDownPropElements_ValueChanged. A type change
		/// clears it so the first element count a type sets up is not blocked, and each accepted
		/// count sets it again.
		/// </summary>
		private bool mybCheck;
		/// <summary>
		/// Set when the type box gains focus and cleared after Return is handled, so the Leave
		/// handler checks the text only when Return has not already done so.
		/// </summary>
		private bool mybType;
		/// <summary>
		/// Set only when the mouse enters the name box. Code that writes the name clears it first,
		/// so textBoxName_TextChanged adjusts the buttons only for names the user has typed.
		/// </summary>
		private bool mybName;

		/// <summary>
		/// The three arrays are filled by SetInitialStage. The two label arrays are parallel:
		/// myPropertyDefaultLabels[i] is myPropertyLetters[i] followed by "ij".
		/// </summary>
		private string[] myPropertyTypes;
		private string[] myPropertyLetters;
		private string[] myPropertyDefaultLabels;
		/// <summary>
		/// Built in gridControlPropLabels_GridInitialized and registered as the cell control for
		/// the whole symmetry-code row.
		/// </summary>
		private System.Windows.Forms.ComboBox comboBoxSymmetric;
		private System.Windows.Forms.ToolTip toolTips;

		public ApedPropertiesAndParametersManagerPairCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			textBoxName.Focus();
			// The element spinner stays off until a T-Dependent type is chosen.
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedPropertiesAndParametersManagerPairCtl));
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
			System.Windows.Forms.Label labelExistingProperties = new System.Windows.Forms.Label();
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
			this.groupBoxPropBox.Controls.Add(labelExistingProperties);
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
			this.labelPropDescription.Location = new System.Drawing.Point(55, 80);
			this.labelPropDescription.Name = "labelPropDescription";
			this.labelPropDescription.Size = new System.Drawing.Size(137, 12);
			this.labelPropDescription.TabIndex = 14;
			this.labelPropDescription.Text = "Parameter description:";
			this.labelPropDescription.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.labelPropDescription.Click += new System.EventHandler(this.labelPropDescription_Click);
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point(97, 48);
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
			labelExistingProperties.AutoSize = true;
			labelExistingProperties.Location = new System.Drawing.Point(79, 16);
			labelExistingProperties.Name = "labelExistingProperties";
			labelExistingProperties.Size = new System.Drawing.Size(113, 12);
			labelExistingProperties.TabIndex = 12;
			labelExistingProperties.Text = "Parameter look-up:";
			labelExistingProperties.TextAlign = System.Drawing.ContentAlignment.TopRight;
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
			// ApedPropertiesAndParametersManagerPairCtl
			// 
			this.Controls.Add(this.groupBoxPropBox);
			this.Name = "ApedPropertiesAndParametersManagerPairCtl";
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
		/// Ctrl+C passes to the base key handler so grid cells can be copied. Every other key is
		/// marked handled.
		/// </summary>
		private void gridControlPropLabels_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.Control && e.KeyCode == Keys.C)
			{
				base.OnKeyDown(e);
			}
				// Ignore CTRL-V - disables pasting
			else
			{
				e.Handled=true;
				// For Ctrl+V, any Unicode text on the clipboard is moved into
				// GlobalControl.ClipboardData, and the clipboard is then cleared so nothing
				// reaches the grid.
				if(e.Control && e.KeyCode == Keys.V)
				{
					if(Clipboard.GetDataObject() != null && Clipboard.GetDataObject().GetDataPresent(DataFormats.UnicodeText))
					{
					GlobalControl.ClipboardData = Clipboard.GetDataObject().GetData(DataFormats.UnicodeText);
					}
					Clipboard.Clear();
				}
			}
		}

		public ApedPropertiesAndParametersManagerTabCtl TabControl
		{
			get{ return this.myTabControl; }
			set{ this.myTabControl = value; }
		}

		public IDatabase Database
		{
			get{ return this.myDatabase; }
			set{ this.myDatabase = value; }
		}
		
		/// <summary>
		/// Both database references must be non-null. The working list is cleared and reused if it
		/// already exists, then rebuilt from two sources. Database pair parameters come first, and
		/// pending changes are laid over them, so an edit still waiting to be saved replaces the
		/// stored version under the same name.
		/// </summary>
		public void SetDatabase(IDatabase database, IApedDatabase apedDatabase)
		{
			this.myDatabase = database;
			this.myApedDatabase = apedDatabase;

			if(this.myPairParameters != null)
			{
				this.myPairParameters.Clear();
			}
			else
			{
				this.myPairParameters = new SortedList();
			}

			// An entry with no underlying Property is always kept. An entry that has one is kept
			// only if its SymmetryList is non-null and non-empty and its first code is not -1. For
			// example, symmetry {-1} is dropped and {2, 0} is kept.
			if(this.myApedDatabase.bPairParameters)
			{
				SortedList sortedList = (SortedList)this.myApedDatabase.PairParameters;
				if(sortedList.Count > 0)
				{
					// Add new Binary Interaction Parameters from database
					for(int i=0; i< sortedList.Count; i++)
					{
                        string strName = sortedList.GetKey(i).ToString();
						IApedProperty  apedProperty = (IApedProperty)sortedList[strName];
						Apdm.IProperty dprop = (Apdm.IProperty)apedProperty.Property;
						if(dprop == null)
						{
							this.myPairParameters.Add(apedProperty.Name, apedProperty);
						}
							// Filter out scalar binaries
						else
						{
							if(dprop.SymmetryList != null)
							{
								int[] symmetryList = dprop.SymmetryList;
								if (symmetryList.Length > 0)
								{
									int nValue = symmetryList[0];
									if(nValue != -1)
									{
										this.myPairParameters.Add(apedProperty.Name, apedProperty);
									}
								}
							}
						}
					}
				}
			}
			// Only Property-type changes that are neither identifiers nor global are considered.
			// They are taken as pair parameters when their underlying Property, or the change
			// itself if there is none, has the Pair interaction type. Any existing entry with the
			// same name is replaced in place.
			if(this.myApedDatabase.AllChangedProperties != null)
			{
				// Keeps a reference to the database's list instead of a copy, so later merges by
				// CreateAndSaveApedPropertyChange go straight into it.
				this.myAllChangedProperties = (SortedList)this.myApedDatabase.AllChangedProperties;
				if(this.myAllChangedProperties.Count > 0)
				{
					for(int i=0; i < this.myAllChangedProperties.Count; i++)
					{
						IApedPropertyChange change = (IApedPropertyChange)this.myAllChangedProperties.GetByIndex(i);
						if(change.Type == ApedPropertyChangeType.Property)
						{
							IApedProperty apedProperty = (IApedProperty)change.Value;
							// Ignore pending identifier
							if(apedProperty.bIdentifier == true)
							{

							}
								// Ignore pending global property
							else if(apedProperty.bGlobal == true)
							{
							}
							else
							{
								Apdm.IProperty dprop = (Apdm.IProperty)apedProperty.Property;
								if(dprop != null)
								{
									// Add new Binary Interaction Parameters richieved by user
									if(dprop.InteractionType == Apdm.InteractionType.Pair)
									{
										if(!this.myPairParameters.ContainsKey(apedProperty.Name))
										{
											this.myPairParameters.Add(apedProperty.Name, apedProperty);
										}
										else
										{
											int index = this.myPairParameters.IndexOfKey(apedProperty.Name);
											this.myPairParameters.SetByIndex(index, apedProperty);
										}
									}
								}
								else if(apedProperty.InteractionType == ApedInteractionType.Pair)
								{
									if(!this.myPairParameters.ContainsKey(apedProperty.Name))
									{
										this.myPairParameters.Add(apedProperty.Name, apedProperty);
									}
									else
									{
										int index = this.myPairParameters.IndexOfKey(apedProperty.Name);
										this.myPairParameters.SetByIndex(index, apedProperty);
									}
								}
							}
						}
					}
				}
			}
			// FillExistingProperties clears the inputs and lists the names. SetInitialStage then
			// resets the grid, buttons and type choices.
			this.FillExistingProperties();
			this.SetInitialStage();
		}

		/// <summary>
		/// Puts the form into the blank "new parameter" state with status "User", and Change and
		/// Remove off. The type list gets an empty first item followed by the two type names; the
		/// empty item is what ClearUpAll and the Leave check fall back to.
		/// </summary>
		public void SetInitialStage()
		{
			this.gridControlPropLabels.Initialize();
			this.textBoxName.Focus();
			this.textBoxStatus.Text = "User";
			this.textBoxStatus.Enabled=false;
			this.buttonChange.Enabled = false;
			this.buttonRemove.Enabled = false;
			this.myPropertyTypes = new string[]{"Scalar","T-Dependent"};
			this.comboBoxType.Items.Add("");
			for(int i=0; i<this.myPropertyTypes.Length; i++)
			{
				this.comboBoxType.Items.Add(this.myPropertyTypes[i]);
			}
			// Parallel arrays indexed the same way by SetLabels and the symmetry handler. For
			// example, index 0 yields default label "aij" and reversed label "a" + "ji" = "aji".
			this.myPropertyLetters  = new string[]{"a", "b", "c", "d", "e", "f", "g", "h", "k", "l", "m", "n", "o", "p", "q", "r", "s", "u", "v", "w", "x", "y", "z"};
			this.myPropertyDefaultLabels = new string[]{"aij", "bij", "cij", "dij", "eij", "fij","gij", "hij", "kij", "lij", "mij",  "nij", "oij", "pij", "qij", "rij", "sij", "uij", "vij", "wij", "xij", "yij", "zij"};
		}

		/// <summary>
		/// Locks only the input fields. Callers set the buttons themselves afterwards.
		/// </summary>
		private void DisableAll()
		{
			this.textBoxName.Enabled=false;
			this.textBoxDescription.Enabled=false;
			this.comboBoxType.Enabled=false;
			this.numericUpDownPropElements.Enabled=false;
		}

		/// <summary>
		/// Like DisableAll, but also locks all three buttons and the status box.
		/// </summary>
		private void DisableAll1()
		{
			this.textBoxName.Enabled=false;
			this.textBoxDescription.Enabled=false;
			this.comboBoxType.Enabled=false;
			this.numericUpDownPropElements.Enabled=false;
			this.buttonAdd.Enabled=false;
			this.buttonChange.Enabled=false;
			this.buttonRemove.Enabled=false;
			this.textBoxStatus.Enabled=false;
		}

		/// <summary>
		/// Unlocks the input fields. Callers that need the name, type or spinner locked switch them
		/// off again right after.
		/// </summary>
		private void EnableAll()
		{
			this.textBoxName.Enabled=true;
			this.textBoxDescription.Enabled=true;
			this.comboBoxType.Enabled=true;
			this.numericUpDownPropElements.Enabled=true;
		}

		/// <summary>
		/// Resets the inputs to empty. Setting the spinner back to 1 raises ValueChanged when the
		/// value actually changes, which redraws the grid.
		/// </summary>
		private void ClearUpAll()
		{
			this.comboBoxExistingProperties.Text="";
			this.textBoxName.Text="";
			this.textBoxDescription.Text="";
			this.comboBoxType.Text="";
			this.numericUpDownPropElements.Enabled=false;
			this.numericUpDownPropElements.Value=1;
		}

		/// <summary>
		/// The leading empty item lets the user go back to new-parameter mode;
		/// comboBoxExistingProperties_SelectedIndexChanged handles it in its else branch.
		/// </summary>
		private void FillExistingProperties()
		{
			this.ClearUpAll();
			this.comboBoxExistingProperties.Items.Clear();
			this.comboBoxExistingProperties.Items.Add("");
			for(int i=0; i < this.myPairParameters.Count; i++)
			{
				this.comboBoxExistingProperties.Items.Add(this.myPairParameters.GetKey(i));
			}
		}

        /// <summary>
        /// Merges one property into the working list. For a known name, the entry is replaced, or,
        /// if it is flagged Delete, it is removed together with every shared change keyed by or
        /// pointing at that name. For an unknown name, it is added unless flagged Delete; a Delete
        /// for an unknown name does nothing. An entry flagged Remove stays listed so it can become
        /// a removal record.
        /// </summary>
        private void UpdateExistingProperties(IApedProperty apedCurrentProperty)
        {
            if (apedCurrentProperty != null)
            {
                if (this.myPairParameters.ContainsKey(apedCurrentProperty.Name))
                {
                    if (apedCurrentProperty.bProperty != ApedChangeType.Delete)
                    {
                        int index = this.myPairParameters.IndexOfKey(apedCurrentProperty.Name);
                        this.myPairParameters.SetByIndex(index, apedCurrentProperty);
                    }
                    else
                    {
                        this.myPairParameters.Remove(apedCurrentProperty.Name);
                        this.RemoveAnyValueWithName(apedCurrentProperty.Name);
                    }
                }
                else
                {
                    if (apedCurrentProperty.bProperty != ApedChangeType.Delete)
                    {
                        this.myPairParameters.Add(apedCurrentProperty.Name, apedCurrentProperty);
                    }
                }
            }
        }

		/// <summary>
		/// Loads the chosen entry into the form and switches the Add button to "Clone". mybName is
		/// cleared first so writing the name does not run the button logic in
		/// textBoxName_TextChanged.
		/// </summary>
		private void comboBoxExistingProperties_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string strName = this.comboBoxExistingProperties.SelectedItem.ToString();
			if(strName != "")
			{
				IApedProperty   apedProperty = (IApedProperty)this.myPairParameters[strName];
				if(apedProperty != null)
				{
					Apdm.IProperty dprop = (Apdm.IProperty)apedProperty.Property;
					this.mybName = false;
					this.textBoxName.Text = strName;
					if(apedProperty.Description != "")
					{
						this.textBoxDescription.Text = apedProperty.Description;
					}
					else
					{
						this.textBoxDescription.Text = "";
					}
					if(apedProperty.DataType != ApedDataType.Unknown)
					{
						if(apedProperty.DataType == ApedDataType.Constant)
						{
							this.comboBoxType.Text="Scalar";
						}
						else if(apedProperty.DataType == ApedDataType.Vector)
						{
							this.comboBoxType.Text="T-Dependent";
						}
					}
					// For "User" entries the status text gets the pending edit appended, for
					// example "User (changed)", and that edit becomes myChangeType. Any other
					// status counts as NoChange, which makes SetLabels show the grid read-only.
					string strStatus = apedProperty.Status;
					if(strStatus == "User")
					{
						string strName1 = "";
						if (apedProperty.bProperty == ApedChangeType.Add)
						{
							strName1 = "(added)";
							this.myChangeType = ApedChangeType.Add;
						}
						else if(apedProperty.bProperty == ApedChangeType.Change)
						{
							strName1 = "(changed)";
							this.myChangeType = ApedChangeType.Change;
						}
						else if (apedProperty.bProperty == ApedChangeType.Remove)
						{
							strName1 = "(removed)";
							this.myChangeType = ApedChangeType.Remove;
						}
						if(strName1 != "")
						{
							strStatus = strStatus + " " + strName1;
						}
					}
					else
					{
						this.myChangeType = ApedChangeType.NoChange;
					}
					this.textBoxStatus.Text=strStatus;
					// Labels and symmetry codes come from the underlying Property when there is
					// one, and otherwise from the entry itself.
					this.myPropLabels = null;
					this.mySymmetryList = null;
					if(dprop == null)
					{
						if(apedProperty.LabelList != null)
						{
							this.myPropLabels = apedProperty.LabelList;
						}
						if(apedProperty.SymmetryList != null)
						{
							this.mySymmetryList = apedProperty.SymmetryList;
						}
					}
					else
					{
						if(dprop.LabelList != null)
						{
							this.myPropLabels = dprop.LabelList;
						}

						if(dprop.SymmetryList != null)
						{
							this.mySymmetryList = dprop.SymmetryList;
						}
					}
					// If the spinner already shows the element count, SetLabels is called
					// directly. Otherwise setting the value raises ValueChanged, which calls
					// SetLabels, so the stored labels are drawn once either way.
					int nElements = (int)this.numericUpDownPropElements.Value;
					if(nElements == apedProperty.ElementCount)
					{
						this.myPropElements = (int)this.numericUpDownPropElements.Value;
						this.SetLabels();
					}
					else
					{
						this.numericUpDownPropElements.Value = apedProperty.ElementCount;
					}
					this.buttonAdd.Text = "Clone";
					{
                        // "System" entries are read-only and can only be cloned. Removed entries
                        // are fully locked. Other entries are editable with the name locked, but a
                        // user-added entry with no pending value changes referring to it keeps its
                        // name editable. Type is always locked for an existing entry, and a Scalar
                        // entry keeps the spinner off.
                        if (this.textBoxStatus.Text == "System")
                        {
                            this.DisableAll();
                            this.buttonAdd.Enabled = true;
                            this.buttonChange.Enabled = false;
                            this.buttonRemove.Enabled = false;
                        }
                        else
                        {
                            if (apedProperty.bProperty == ApedChangeType.Remove)
                            {
                                this.DisableAll();
                                this.buttonChange.Enabled = false;
                                this.buttonRemove.Enabled = false;
                            }
                            else
                            {
                                this.EnableAll();
                                this.textBoxName.Enabled = false;
                                this.buttonChange.Enabled = true;
                                this.buttonRemove.Enabled = true;
                                if (apedProperty.bProperty == ApedChangeType.Add)
                                {
                                    if (!this.IsAnyValueWithName(strName))
                                    {
                                        this.textBoxName.Enabled = true;
                                    }
                                }
                            }
                            this.buttonAdd.Enabled = false;
                            this.comboBoxType.Enabled = false;
                            if (this.comboBoxType.Text == "Scalar")
                            {
                                this.numericUpDownPropElements.Enabled = false;
                            }
                        }
					}
				}
			}
			else
			{
				// The empty item returns the form to new-parameter mode with status "User" and
				// only Add available.
				this.ClearUpAll();
				this.EnableAll();
				this.numericUpDownPropElements.Enabled=false;
				this.textBoxStatus.Text = "User";
				this.buttonAdd.Text = "Add";
				this.buttonAdd.Enabled = true;
				this.buttonChange.Enabled = false;
				this.buttonRemove.Enabled = false;
				this.textBoxName.Focus();
			}
		}

		private void textBoxName_MouseEnter(object sender, System.EventArgs e)
		{
			// Marks that the user is working in the name box, so later text changes drive the
			// button states.
			this.mybName = true;
		}
	
		/// <summary>
		/// Runs the button logic only for user-driven edits. A typed name matching a "System" entry
		/// while in Clone mode turns Remove and Change off and Clone on. A name matching a user
		/// entry, or an unknown name, in Clone mode turns Change and Remove on and Clone off. In
		/// Add mode an unknown name turns Remove on.
		/// </summary>
		private void textBoxName_TextChanged(object sender, System.EventArgs e)
		{
			if(this.textBoxName.Text != "")
			{
				this.myPropName = this.textBoxName.Text.ToString();
				if(this.mybName)
				{
					if(this.myPairParameters.ContainsKey(this.myPropName))
					{
						IApedProperty apedProperty = (IApedProperty)this.myPairParameters[this.myPropName];
						if(apedProperty.Status == "System")
						{
							if(this.buttonRemove.Enabled)
							{
								this.buttonRemove.Enabled = false;
							}
							if(	this.buttonAdd.Text == "Clone" &&
								this.buttonAdd.Enabled == false &&
								this.buttonChange.Enabled == true)
							{
								this.buttonChange.Enabled = false;
							}
							if(	this.buttonAdd.Text == "Clone" &&
								this.buttonAdd.Enabled == false)
							{
								this.buttonAdd.Enabled = true;
							}
						}
						else
						{
							if(	this.buttonAdd.Text == "Clone" &&
								this.buttonAdd.Enabled == true)
							{
								this.buttonAdd.Enabled = false;
							}
							if(	this.buttonAdd.Text == "Clone" &&
								this.buttonAdd.Enabled == false)
							{
								if(this.buttonRemove.Enabled == false)
								{
									this.buttonRemove.Enabled = true;
								}
								if(this.buttonChange.Enabled == false)
								{
									this.buttonChange.Enabled = true;
								}
							}
						}
					}
					else
					{
						if(this.buttonAdd.Text == "Add")
						{
							if(this.buttonRemove.Enabled == false)
							{
								this.buttonRemove.Enabled = true;
							}
						}
						else if(this.buttonAdd.Text == "Clone")
						{
							if(this.buttonRemove.Enabled == false)
							{
								this.buttonRemove.Enabled = true;
							}
							if(this.buttonChange.Enabled == false)
							{
								this.buttonChange.Enabled = true;
							}
							if(this.buttonAdd.Enabled == true)
							{
								this.buttonAdd.Enabled = false;
							}
						}
					}
				}
			}
			else
			{
				// Emptying the name box turns Remove off.
				if(this.mybName)
				{
					if(this.buttonRemove.Enabled) this.buttonRemove.Enabled = false;
				}
			}
		}

		private void textBoxDescription_TextChanged(object sender, System.EventArgs e)
		{
			// Only non-empty text is copied, so clearing the box leaves the previous value. Add
			// and Change read the box directly anyway.
			if(this.textBoxDescription.Text != "")
			{
				this.myPropDescription = this.textBoxDescription.Text.ToString();
			}
		}

		/// <summary>
		/// A new type drops any stored labels and sets myChangeType to Add, so SetLabels builds
		/// fresh, editable defaults. T-Dependent starts at 2 elements; Scalar and blank start at 1.
		/// For example, Scalar to T-Dependent: the spinner goes from 1 to 2 and ValueChanged draws
		/// two columns, "aij" and "bij", each with code 2.
		/// </summary>
		private void comboBoxType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.myPropLabels = null;
			this.mySymmetryList = null;
			this.myChangeType = ApedChangeType.Add;
			int nCount = (int)this.numericUpDownPropElements.Value;
			this.myTotalElements = 0;
			// Clearing mybCheck skips the twelve-label check for the spinner change this method is
			// about to cause.
			this.mybCheck = false;
			switch(this.comboBoxType.Text)
			{
				case "T-Dependent":
					this.myPropType = ApedDataType.Vector;
					this.numericUpDownPropElements.Enabled=true;
					this.myPropElements = 2;
					break;
				case "Scalar":
					this.myPropType = ApedDataType.Constant;
					this.numericUpDownPropElements.Enabled=false;
					this.myPropElements = 1;
					break;
				case "":
					this.myPropType = ApedDataType.Constant;
					this.numericUpDownPropElements.Enabled=false;
					this.myPropElements = 1;
					break;
			}
			// Setting the spinner to a different value raises ValueChanged, which calls SetLabels.
			// When the value is unchanged no event fires, so SetLabels is called here.
			if(nCount != this.myPropElements)
			{
				this.numericUpDownPropElements.Value = this.myPropElements;
			}
			else
			{
				this.SetLabels();
			}
		}

		private void comboBoxType_Enter(object sender, System.EventArgs e)
		{
			this.mybType = true;
		}
		
		/// <summary>
		/// On leaving the box, text that is not one of the items is cleared and the spinner is
		/// reset to 1. Matching text is made the selected item, which runs
		/// comboBoxType_SelectedIndexChanged.
		/// </summary>
		private void comboBoxType_Leave(object sender, System.EventArgs e)
		{
			if(this.mybType && this.comboBoxType.Text.Trim() != "")
			{
				if(!this.comboBoxType.Items.Contains(this.comboBoxType.Text.Trim()))
				{
					this.comboBoxType.Text = "";
					this.numericUpDownPropElements.Value = 1;
				}
				else
				{
					this.comboBoxType.SelectedItem = this.comboBoxType.Text.Trim();
				}
			}
		}

		/// <summary>
		/// Return applies the same check as leaving the box. mybType is then cleared so the later
		/// Leave does not repeat it.
		/// </summary>
		private void comboBoxType_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == System.Windows.Forms.Keys.Return)
			{
				e.Handled = true;

				if (this.comboBoxType.Text.Trim() != "")
				{
					if(!this.comboBoxType.Items.Contains(this.comboBoxType.Text.Trim()))
					{
						this.comboBoxType.Text = "";
						this.numericUpDownPropElements.Value = 1;
					}
					else
					{
						this.comboBoxType.SelectedItem = this.comboBoxType.Text.Trim();
					}
				}
				this.mybType = false;
			}
		}

		private void textBoxStatus_TextChanged(object sender, System.EventArgs e)
		{
			// Only non-empty text is copied into myPropStatus.
			if(this.textBoxStatus.Text != "")
			{
				this.myPropStatus = this.textBoxStatus.Text;
			}
		}

		/// <summary>
		/// Accepts or rejects a new element count. Rejections put the spinner back to
		/// myPropElements; that raises this handler again, which takes the accept branch and
		/// redraws the grid.
		/// </summary>
		private void numericUpDownPropElements_ValueChanged(object sender, System.EventArgs e)
		{
			// The twelve-label cap counts grid columns, including reversed ones. For example, six
			// asymmetric elements already use 12 columns, so raising the count to 7 gives 13,
			// which is refused with a warning.
			if((int)this.numericUpDownPropElements.Value > this.myPropElements && this.mybCheck)
			{
				this.myTotalElements = this.gridControlPropLabels.ColCount + 1;
				if(this.myTotalElements > 12)
				{
					string sInfo = "T-Dependent parameter cannot exceed twelve labels.";
					MessageBox.Show(sInfo, "APED",
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
					this.myTotalElements--;
					this.mybCheck = false;
					this.numericUpDownPropElements.Value = this.myPropElements;
					this.Refresh();
					return;
				}
			}

			int nCount=(int)this.numericUpDownPropElements.Value;
			// A T-Dependent parameter needs at least two elements, so a lower value is refused and
			// the old count restored.
			if(nCount < 2 && this.comboBoxType.Text == "T-Dependent")
			{
				string sInfo = "T-Dependent parameter must have at least two elements";
					MessageBox.Show(sInfo, "APED",
						MessageBoxButtons.OK, MessageBoxIcon.Warning);

				this.numericUpDownPropElements.Value = this.myPropElements;
				this.Refresh();
				return;
			}
			else
			{
				// The accepted count is stored, the grid is redrawn, and the column count is
				// recorded for the next cap check.
				this.myPropElements = nCount;
				this.SetLabels();
				this.myTotalElements = this.gridControlPropLabels.ColCount;
				this.mybCheck = true;
			}
		}

		/// <summary>
		/// Draws the label grid from stored labels if there are any, otherwise from the codes
		/// already in the grid. Codes 0 and 3 take a second, greyed column whose code is blank and
		/// whose label is the reversed one. Cells are editable only when myChangeType is Add or
		/// Change.
		/// </summary>
		private void SetLabels()
		{
			// Stored path: this needs a non-null symmetry array with at least myPropElements
			// codes, and one label per column including reversed ones. For example, codes {0, 2}
			// with labels {"aij", "aji", "bij"} give column 1 code 0 "aij", column 2 blank "aji"
			// and column 3 code 2 "bij", so ColCount is 3.
			if(this.myPropLabels != null)
			{
				string[] sLabels = (string[])this.myPropLabels;
                int[] nSymmetry = (int[])this.mySymmetryList;
				if(sLabels.Length != 0)
				{
					// ColCount is first set to the label count so every column written in the loop
					// exists. It is then trimmed to the columns actually used.
					this.gridControlPropLabels.ColCount = sLabels.Length;
					int nCol = 1;
					for(int i=0; i< this.myPropElements; i++)
					{
						int nValue = nSymmetry[i];
						this.gridControlPropLabels.get_Cell(this.nLabelCode, nCol).Style.Value = nValue.ToString();
						this.gridControlPropLabels.get_Cell(this.nLabelRow, nCol).Style.Value = sLabels[nCol-1];
						if(this.myChangeType == ApedChangeType.Add || this.myChangeType == ApedChangeType.Change)
						{
							this.gridControlPropLabels.get_Cell(this.nLabelCode, nCol).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(Color.White);
							this.gridControlPropLabels.get_Cell(this.nLabelCode, nCol).Style.Enabled = true;
							this.gridControlPropLabels.get_Cell(this.nLabelRow, nCol).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(Color.White);
							this.gridControlPropLabels.get_Cell(this.nLabelRow, nCol).Style.Enabled = true;
						}
						else
						{
							this.gridControlPropLabels.get_Cell(this.nLabelCode, nCol).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
							this.gridControlPropLabels.get_Cell(this.nLabelCode, nCol).Style.Enabled = false;
							this.gridControlPropLabels.get_Cell(this.nLabelRow, nCol).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
							this.gridControlPropLabels.get_Cell(this.nLabelRow, nCol).Style.Enabled = false;
						}
						if(nSymmetry[i] == 0 || nSymmetry[i] == 3)
						{
							nCol ++;

							this.gridControlPropLabels.get_Cell(this.nLabelCode, nCol).Style.Value = "";
							this.gridControlPropLabels.get_Cell(this.nLabelRow, nCol).Style.Value = sLabels[nCol-1];
							this.gridControlPropLabels.get_Cell(this.nLabelCode, nCol).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
							this.gridControlPropLabels.get_Cell(this.nLabelCode, nCol).Style.Enabled = false;
							this.gridControlPropLabels.get_Cell(this.nLabelRow, nCol).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
							this.gridControlPropLabels.get_Cell(this.nLabelRow, nCol).Style.Enabled = false;
						}
						nCol ++;
					}
					this.gridControlPropLabels.ColCount = nCol - 1;
					this.gridControlPropLabels.Refresh();
				}
				else
				{
                    // With no labels, a single column is drawn from the first symmetry code, or -1
                    // if there are none. Codes 0 and 3 get "aij" plus a greyed "aji". Any other
                    // code gets "aij". With no code at all, the column defaults to code 2.
                    int nSymmetryCode = -1;
                    if (nSymmetry.Length > 0)
                    {
                        nSymmetryCode = nSymmetry[0];
                    }
					if(nSymmetryCode == 0 || nSymmetryCode == 3)
					{
						this.gridControlPropLabels.ColCount = 2;
					}
					else
					{
						this.gridControlPropLabels.ColCount = 1;
					}
					if(this.myChangeType == ApedChangeType.Add || this.myChangeType == ApedChangeType.Change)
					{
                        if (nSymmetryCode == 0 || nSymmetryCode == 3)
                        {
                            this.gridControlPropLabels.get_Cell(this.nLabelCode, 1).Style.Value = nSymmetryCode.ToString();
                            this.gridControlPropLabels.get_Cell(this.nLabelCode, 1).Style.Interior = OGBrush.OGSolidBrush(Color.White);
                            this.gridControlPropLabels.get_Cell(this.nLabelCode, 1).Style.Enabled = true;
                            this.gridControlPropLabels.get_Cell(this.nLabelRow, 1).Style.Value = this.myPropertyDefaultLabels[0];
                            this.gridControlPropLabels.get_Cell(this.nLabelRow, 1).Style.Interior = OGBrush.OGSolidBrush(Color.White);
                            this.gridControlPropLabels.get_Cell(this.nLabelRow, 1).Style.Enabled = true;
                            this.gridControlPropLabels.get_Cell(this.nLabelCode, 2).Style.Value = "";
                            this.gridControlPropLabels.get_Cell(this.nLabelCode, 2).Style.Interior = OGBrush.OGSolidBrush(SystemColors.Control);
                            this.gridControlPropLabels.get_Cell(this.nLabelCode, 2).Style.Enabled = false;
                            this.gridControlPropLabels.get_Cell(this.nLabelRow, 2).Style.Value = this.myPropertyLetters[0] + "ji";
                            this.gridControlPropLabels.get_Cell(this.nLabelRow, 2).Style.Interior = OGBrush.OGSolidBrush(SystemColors.Control);
                            this.gridControlPropLabels.get_Cell(this.nLabelRow, 2).Style.Enabled = false;
						}
						else if(nSymmetryCode != -1)
						{
                            this.gridControlPropLabels.get_Cell(this.nLabelCode, 1).Style.Value = nSymmetryCode.ToString();
                            this.gridControlPropLabels.get_Cell(this.nLabelCode, 1).Style.Interior = OGBrush.OGSolidBrush(Color.White);
                            this.gridControlPropLabels.get_Cell(this.nLabelCode, 1).Style.Enabled = true;
                            this.gridControlPropLabels.get_Cell(this.nLabelRow, 1).Style.Value = this.myPropertyDefaultLabels[0];
                            this.gridControlPropLabels.get_Cell(this.nLabelRow, 1).Style.Interior = OGBrush.OGSolidBrush(Color.White);
                            this.gridControlPropLabels.get_Cell(this.nLabelRow, 1).Style.Enabled = true;
						}
						else
						{
                            this.gridControlPropLabels.get_Cell(this.nLabelCode, 1).Style.Value = "2";
                            this.gridControlPropLabels.get_Cell(this.nLabelCode, 1).Style.Interior = OGBrush.OGSolidBrush(Color.White);
                            this.gridControlPropLabels.get_Cell(this.nLabelCode, 1).Style.Enabled = true;
                            this.gridControlPropLabels.get_Cell(this.nLabelRow, 1).Style.Value = this.myPropertyDefaultLabels[0];
                            this.gridControlPropLabels.get_Cell(this.nLabelRow, 1).Style.Interior = OGBrush.OGSolidBrush(Color.White);
                            this.gridControlPropLabels.get_Cell(this.nLabelRow, 1).Style.Enabled = true;
						}
					}
					else
					{
						this.gridControlPropLabels.get_Cell(this.nLabelCode, 1).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
						this.gridControlPropLabels.get_Cell(this.nLabelCode, 1).Style.Enabled = false;
						this.gridControlPropLabels.get_Cell(this.nLabelRow, 1).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
						this.gridControlPropLabels.get_Cell(this.nLabelRow, 1).Style.Enabled = false;
					}
				}
				// Stored labels are used once. Later redraws, such as spinner changes, rebuild
				// from the grid's own codes instead.
				this.myPropLabels = null;
				this.mySymmetryList = null;
			}
			else
			{
				// With no type chosen, the grid shrinks to one blank, greyed column.
				if(this.comboBoxType.Text == "")
				{
					this.gridControlPropLabels.get_Cell(this.nLabelCode, 1).Style.Value = "";
					this.gridControlPropLabels.get_Cell(this.nLabelCode, 1).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
					this.gridControlPropLabels.get_Cell(this.nLabelCode, 1).Style.Enabled = false;
					this.gridControlPropLabels.get_Cell(this.nLabelRow, 1).Style.Value = "";
					this.gridControlPropLabels.get_Cell(this.nLabelRow, 1).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
					this.gridControlPropLabels.get_Cell(this.nLabelRow, 1).Style.Enabled = false;
					this.gridControlPropLabels.ColCount = 1;
					this.gridControlPropLabels.Refresh();
				}
				else
				{
					// Grid path: columns are first widened to twice the element count so each
					// element has room for a reversed column. An empty code cell starts a new
					// element with code 2 and default label i. Existing codes keep their values,
					// and 0 or 3 steps over its reversed column.
					this.gridControlPropLabels.ColCount = 2 * this.myPropElements;
					int nCol = 1;
					for(int i=0; i < this.myPropElements; i++)
					{
						string s = this.gridControlPropLabels.get_Cell(this.nLabelCode, nCol).Style.Value;
						if( s == "")
						{
							this.gridControlPropLabels.get_Cell(this.nLabelCode, nCol).Style.Value = "2";
							this.gridControlPropLabels.get_Cell(this.nLabelCode, nCol).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(Color.White);
							this.gridControlPropLabels.get_Cell(this.nLabelCode, nCol).Style.Enabled = true;
							this.gridControlPropLabels.get_Cell(this.nLabelRow, nCol).Style.Value = this.myPropertyDefaultLabels[i];
							this.gridControlPropLabels.get_Cell(this.nLabelRow, nCol).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(Color.White);
							this.gridControlPropLabels.get_Cell(this.nLabelRow, nCol).Style.Enabled = true;
						}
						else
						{
							if(this.myChangeType == ApedChangeType.Add || this.myChangeType == ApedChangeType.Change)
							{
								this.gridControlPropLabels.get_Cell(this.nLabelCode, nCol).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(Color.White);
								this.gridControlPropLabels.get_Cell(this.nLabelCode, nCol).Style.Enabled = true;
								this.gridControlPropLabels.get_Cell(this.nLabelRow, nCol).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(Color.White);
								this.gridControlPropLabels.get_Cell(this.nLabelRow, nCol).Style.Enabled = true;
							}
							else
							{
								this.gridControlPropLabels.get_Cell(this.nLabelCode, nCol).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
								this.gridControlPropLabels.get_Cell(this.nLabelCode, nCol).Style.Enabled = false;
								this.gridControlPropLabels.get_Cell(this.nLabelRow, nCol).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
								this.gridControlPropLabels.get_Cell(this.nLabelRow, nCol).Style.Enabled = false;
							}
							if(s == "0" || s == "3")
							{
								nCol ++;
								this.gridControlPropLabels.get_Cell(this.nLabelCode, nCol).Style.Value = "";
								this.gridControlPropLabels.get_Cell(this.nLabelCode, nCol).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
								this.gridControlPropLabels.get_Cell(this.nLabelCode, nCol).Style.Enabled = false;
								this.gridControlPropLabels.get_Cell(this.nLabelRow, nCol).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
								this.gridControlPropLabels.get_Cell(this.nLabelRow, nCol).Style.Enabled = false;
							}
						}
						// Example: codes "0", "", "2" with elements going from 2 to 3. Element 0
						// is column 1 and its reversed column 2. Element 1 is column 3. Element 2
						// is column 4; if that code cell is empty it becomes "2" with "cij".
						// ColCount ends at 4.
						nCol ++;
					}
					this.gridControlPropLabels.ColCount = nCol - 1;
					this.gridControlPropLabels.Refresh();
				}
			}
		}

		/// <summary>
		/// Reads the grid back into myPropLabels and mySymmetryList, the same layout SetLabels
		/// reads. Only non-empty code cells become symmetry codes, so reversed columns add a label
		/// but no code, and myPropElements becomes the number of codes found.
		/// </summary>
		private void GetLabels()
		{
			if(this.gridControlPropLabels.ColCount >= 1)
			{
				ArrayList aData = new ArrayList();
                ArrayList bData = new ArrayList();
				for(int i=0; i < this.gridControlPropLabels.ColCount; i++)
				{
					string sData = this.gridControlPropLabels.get_Cell(this.nLabelCode, i+1).Style.Value;
                    string sDatb;
					if(sData != "")
					{
						// Code cells are filled from the symmetry combo's "0" to "3" or from the
						// "2" defaults, which is what makes the integer conversion succeed.
						int nData = Convert.ToInt32(sData);
						aData.Add(nData);
					}

                    sDatb = this.gridControlPropLabels.get_Cell(this.nLabelRow, i + 1).Style.Value;
					bData.Add(sDatb);
				}
				
				if(aData.Count > 0)
				{
					int[] nData = new int[aData.Count];
					for(int i=0; i< aData.Count; i++)
					{
						nData[i] = (int)aData[i];
					}
					this.mySymmetryList = nData;
					if(this.myPropElements != nData.Length)
					{
						this.myPropElements = nData.Length;
					}
				}

				if(bData.Count > 0)
				{
					string[] sData = new string[bData.Count];
					for(int i=0; i< bData.Count; i++)
					{
						sData[i] = bData[i].ToString();
					}
					// Example: codes "0", "", "2" with labels "aij", "aji", "bij" give symmetry
					// {0, 2}, labels {"aij", "aji", "bij"} and 2 elements.
					this.myPropLabels = sData;
				}
			}
		}

		private void gridControlPropLabels_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}

		/// <summary>
		/// Appends counter i to the name, truncating so the result fits myLength: 7 characters plus
		/// one digit for i below 10, 6 plus two digits below 100. If the result already exists in
		/// the working list, it recurses with i + 1 on the suffixed name. For example, "ABC" with i
		/// = 1 gives "ABC1"; if that is taken, i = 2 gives "ABC12". Only the working list is
		/// checked; Add later checks the other sources.
		/// </summary>
		private void SetUniqueName(int i, ref string name)
		{
			if(i < 10)
			{
				if(name.Length < this.myLength)
				{
					name = name + i.ToString();
				}
				else
				{
					name = name.Substring(0,7) + i.ToString();
				}
				i++;
			}
			else if(i < 100)
			{
				if(name.Length < this.myLength - 1)
				{
					name = name + i.ToString();
				}
				else
				{
					name = name.Substring(0,6) + i.ToString();
				}
				i++;
			}

			if(this.myPairParameters.ContainsKey(name))
			{
				this.SetUniqueName(i, ref name);
			}
		}

		/// <summary>
		/// In Clone mode the form is turned into an unsaved copy under a new name and switched to
		/// Add mode; nothing enters the list until Add is pressed again. In Add mode the input is
		/// validated, the name is checked against every known source, and a new "User" pair
		/// parameter flagged Add is put into the working list.
		/// </summary>
		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			if(this.buttonAdd.Text == "Clone")
			{
				// Cleared so that writing the generated name does not run the name-box button
				// logic.
				this.mybName = false;
				string name = this.textBoxName.Text.Trim();
				this.SetUniqueName(1, ref name);
				this.textBoxName.Text = name;

				this.EnableAll();
				this.comboBoxType.Enabled = false;
				this.textBoxStatus.Text = "User";
				if(this.comboBoxType.Text == "Scalar")
				{
					this.numericUpDownPropElements.Enabled = false;
				}
				// Every column that has a code becomes editable. Reversed columns, whose code is
				// blank, stay greyed.
				for(int i=0; i < this.gridControlPropLabels.ColCount; i++)
				{
					if(this.gridControlPropLabels.get_Cell(this.nLabelCode, i+1).Style.Value != "")
					{
						this.gridControlPropLabels.get_Cell(this.nLabelCode, i+1).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(Color.White);
						this.gridControlPropLabels.get_Cell(this.nLabelCode, i+1).Style.Enabled = true;
						this.gridControlPropLabels.get_Cell(this.nLabelRow, i+1).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(Color.White);
						this.gridControlPropLabels.get_Cell(this.nLabelRow, i+1).Style.Enabled = true;
					}
				}
				// Dropping the stored labels makes later redraws rebuild from the grid, and
				// setting myChangeType to Add keeps the cells editable.
				this.myPropLabels = null;
				this.mySymmetryList = null;
				this.myChangeType = ApedChangeType.Add;
				this.buttonAdd.Text = "Add";
				this.buttonChange.Enabled = false;
				this.buttonRemove.Enabled = true;
			}
			else if(this.buttonAdd.Text == "Add")
			{
				if(this.ValidateInput())
				{
					string existingNameType = "";
					if(this.IsNameAlreadyExisted(this.textBoxName.Text.Trim().ToString(), out existingNameType))
					{
						string info = this.textBoxName.Text.Trim().ToString() + " already exists as " + existingNameType;
						MessageBox.Show(info, "Add",
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
						this.textBoxName.Focus();
						return;
					}
					this.myPropName = this.textBoxName.Text.ToString();
					this.myPropDescription = this.textBoxDescription.Text.ToString();
					string searchDataType = this.comboBoxType.Text;
					switch(searchDataType) 
					{
						case "Scalar":    
							this.myPropType = ApedDataType.Constant;
							break;
						case "T-Dependent":    
							this.myPropType = ApedDataType.Vector; 
							break;
					}
					this.myPropStatus = "User";

					IApedProperty apedProperty = new ApedProperty();
					apedProperty.Name = this.myPropName;
					apedProperty.Description = this.myPropDescription;
					apedProperty.CompoundType = ApedCompoundType.ElectrolytePair;
					apedProperty.DataType = this.myPropType;
					apedProperty.Status = this.myPropStatus;
					apedProperty.InteractionType = ApedInteractionType.Pair;
					apedProperty.bProperty = ApedChangeType.Add;
               
					// The spinner value is stored first, but GetLabels then overwrites
					// myPropElements with the number of codes read from the grid.
					this.myPropElements = (int) this.numericUpDownPropElements.Value;
					apedProperty.ElementCount = this.myPropElements;
					this.GetLabels();
					apedProperty.LabelList = myPropLabels;
					apedProperty.SymmetryList = mySymmetryList;
					// New parameters start with an empty units list.
					Apdm.IUnitRow[] unitTypeList = new Apdm.UnitRowObject[0];
					apedProperty.UnitsTypeList = unitTypeList;

					this.myChangeType = ApedChangeType.Add;

					this.mybChange = true;
					// The working list is updated before FillExistingProperties so the new name
					// shows in the look-up list. ClearUpAll then empties the form.
					this.UpdateExistingProperties(apedProperty);
					this.FillExistingProperties();
					this.ClearUpAll();
				}
			}
		}

		/// <summary>
		/// The entry being changed is named by the look-up combo, while its new name comes from the
		/// name box; they differ when the name was editable. A new property object copies the old
		/// one's underlying Property, so the database values stay reachable for undo and for
		/// restoring attributes.
		/// </summary>
		private void buttonChange_Click(object sender, System.EventArgs e)
		{
			string strName = this.comboBoxExistingProperties.Text.Trim();
			if(strName != "")
			{
				if(this.myPairParameters.ContainsKey(strName))
				{
					if(this.ValidateInput())
					{
						string name = this.textBoxName.Text.Trim().ToString();
						if(name != strName)
						{
							string existingNameType = "";
							if(this.IsNameAlreadyExisted(name, out existingNameType))
							{
								string info = name + " already exists as " + existingNameType;
								MessageBox.Show(info, "Add",
									MessageBoxButtons.OK, MessageBoxIcon.Warning);
								this.textBoxName.Focus();
								return;
							}
						}
						IApedProperty oldApedProperty = (IApedProperty)this.myPairParameters[strName];
						IApedProperty apedProperty = new ApedProperty();    
						this.myPropDescription = this.textBoxDescription.Text.Trim().ToString();
						this.myPropElements = (int)this.numericUpDownPropElements.Value;
						this.GetLabels();
						this.myPropStatus = "User";
						switch (this.comboBoxType.Text)
						{
							case "Text":
								this.myPropType      = ApedDataType.Text;
								break;
							case "Text vector":
								this.myPropType      = ApedDataType.TextList;
								break;
							case "Scalar":        
								this.myPropType      = ApedDataType.Constant;
								break;
							case "T-Dependent":
								this.myPropType      = ApedDataType.Vector;
								break;
						}
						apedProperty.Name = name;
						apedProperty.Description = this.myPropDescription;
						apedProperty.DataType = this.myPropType;
						apedProperty.InteractionType = ApedInteractionType.Pair;
						apedProperty.CompoundType = ApedCompoundType.ElectrolytePair;
						apedProperty.Status = this.myPropStatus;
						apedProperty.Property       = oldApedProperty.Property;
						apedProperty.ElementCount = this.myPropElements;
						if(this.mySymmetryList != null)
						{
							apedProperty.SymmetryList = this.mySymmetryList;
						}
						if(this.myPropLabels != null)
						{
							apedProperty.LabelList = this.myPropLabels;
						}
						// An entry flagged Add has never been saved. On rename, the old object is
						// flagged Delete and dropped, and the new one is added still flagged Add.
						// Without a rename, it is replaced only if SetAttributeChangedFlags finds
						// a difference; otherwise a warning is shown.
						if(oldApedProperty.bProperty == ApedChangeType.Add)
						{
							apedProperty.bProperty = ApedChangeType.Add;
							if(name != strName)
							{
								oldApedProperty.bProperty = ApedChangeType.Delete;
								this.UpdateExistingProperties(oldApedProperty);
								this.UpdateExistingProperties(apedProperty);
								this.mybChange = true;
								this.FillExistingProperties();
								this.ClearUpAll();
								this.buttonAdd.Text = "Add";
								this.buttonChange.Enabled = false;
								this.buttonRemove.Enabled = false;
							}
							else
							{
								ApedSharedMethods.SetAttributeChangedFlags(apedProperty, oldApedProperty);
								if(ApedSharedMethods.IsAnyAttributeChanged(apedProperty))
								{
									this.mybChange = true;
									this.UpdateExistingProperties(apedProperty);
									this.FillExistingProperties();
									this.ClearUpAll();
									this.myChangeType = ApedChangeType.Add;
									this.buttonAdd.Text = "Add";
									this.buttonChange.Enabled = false;
									this.buttonRemove.Enabled = false;
								}
								else
								{
									MessageBox.Show("No field is changed for " + this.textBoxName.Text.Trim().ToString(), 
										"APED",
										MessageBoxButtons.OK, MessageBoxIcon.Warning);
									this.textBoxName.Focus();
								}
							}
						}
						else
						{
							// A saved entry is flagged Change only when some attribute differs. On
							// rename, the old entry is flagged Remove and stays listed, so it
							// still yields a removal record, and the new entry records the old
							// name in OldName.
							ApedSharedMethods.SetAttributeChangedFlags(apedProperty, oldApedProperty);
							if(ApedSharedMethods.IsAnyAttributeChanged(apedProperty))
							{
								apedProperty.bProperty = ApedChangeType.Change;
								if(name != strName)
								{
									oldApedProperty.bProperty = ApedChangeType.Remove;
									this.UpdateExistingProperties(oldApedProperty);
									apedProperty.OldName = strName;
								}

								this.UpdateExistingProperties(apedProperty);
                    
								this.mybChange = true;
                    
								this.FillExistingProperties();
								this.ClearUpAll();
								this.myChangeType = ApedChangeType.Add;
								this.buttonAdd.Text = "Add";
								this.buttonChange.Enabled = false;
								this.buttonRemove.Enabled = false;
							}
							else
							{
								MessageBox.Show("No field is changed for " + this.textBoxName.Text.Trim().ToString(), 
									"APED",
									MessageBoxButtons.OK, MessageBoxIcon.Warning);
								this.textBoxDescription.Focus();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Acts on the name in the name box. An unknown name just resets the form. After
		/// confirmation, an entry flagged Add is flagged Delete, which drops it and any pending
		/// values. Any other entry is flagged Remove and kept, so it becomes a removal record.
		/// </summary>
		private void buttonRemove_Click(object sender, System.EventArgs e)
		{
			this.myPropName = this.textBoxName.Text.Trim().ToString();
			if(this.myPropName != "")
			{
				if(!this.myPairParameters.ContainsKey(this.myPropName))
				{
					this.ClearUpAll();
					this.myChangeType = ApedChangeType.Add;
					this.buttonAdd.Text = "Add";
					this.buttonChange.Enabled = false;
					this.buttonRemove.Enabled = false;
					return;
				}

				string info = "Are you sure you want to permamnently remove " + this.myPropName + 
								" and its values associated with all compounds in Database " + this.myDatabase.Alias + "? ";
				DialogResult result = MessageBox.Show(info, 
					"APED Warning",
					MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				if(result == DialogResult.Yes)
				{
					IApedProperty apedProperty = (IApedProperty)this.myPairParameters[this.myPropName];
					if(apedProperty.bProperty == ApedChangeType.Add)
					{
						apedProperty.bProperty = ApedChangeType.Delete;
						this.UpdateExistingProperties(apedProperty);
					}
					else
					{
						if(apedProperty.bProperty == ApedChangeType.Add)
						{
							apedProperty.bOldProperty = apedProperty.bProperty;
						}
						else if(apedProperty.bProperty == ApedChangeType.Change)
						{
                            // For a changed entry, Name and Description are put back to the
                            // underlying Property's values, with their flags set to Add, before
                            // the entry is flagged Remove. Label and Units changes are left as
                            // they are.
                            ArrayList attributeList;
							ApedSharedMethods.GetChangedAttributes(apedProperty, out attributeList);
							if(attributeList.Count > 0)
							{
								Apdm.IProperty dprop = (Apdm.IProperty)apedProperty.Property;
								foreach(ApedAttributeType type in attributeList)
								{
									switch(type)
									{
										case ApedAttributeType.Name:
											apedProperty.Name = dprop.Name;
											apedProperty.bName = ApedChangeType.Add;
											break;
										case ApedAttributeType.Description:
											apedProperty.Description = dprop.Description;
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
						this.UpdateExistingProperties(apedProperty);
					}
					this.mybChange = true;
					this.FillExistingProperties();
					this.ClearUpAll();
					this.myChangeType = ApedChangeType.Add;
					this.buttonAdd.Text = "Add";
					this.buttonChange.Enabled = false;
					this.buttonRemove.Enabled = false;
					return;
				}
			}
		}

		/// <summary>
		/// Sets up the grid once it exists. It has two rows and is briefly widened to six columns
		/// so the widths can be set: column 0 gets two eighths of the client width and columns 1 to
		/// 6 one eighth each. For a 384-pixel client width that is 96 and 48 pixels. It is then cut
		/// back to one data column.
		/// </summary>
		private void gridControlPropLabels_GridInitialized(object sender, System.EventArgs e)
		{
			this.gridControlPropLabels.Param.NumberedColHeaders = false;
			this.gridControlPropLabels.Param.NumberedRowHeaders = false;
			this.gridControlPropLabels.RowCount = this.nLabelRow;
			this.gridControlPropLabels.ColCount = 6;
			int nLabelHeight = 15;
			this.gridControlPropLabels.SetRowHeight(0,0,nLabelHeight);

			int nWidth = (this.gridControlPropLabels.ClientRectangle.Right - this.gridControlPropLabels.ClientRectangle.Left)/(8);
			this.gridControlPropLabels.SetColWidth(0,0,2*nWidth);
			this.gridControlPropLabels.SetColWidth(1,6,nWidth);
			this.gridControlPropLabels.get_Cell(this.nLabelCode, this.nLabelCol).Style.Value = "Symmetric code";
			this.gridControlPropLabels.get_Cell(this.nLabelRow, this.nLabelCol).Style.Value = "Labels";
			this.gridControlPropLabels.get_Cell(this.nLabelRow, this.nLabelCol).Style.Enabled = false;
			this.gridControlPropLabels.get_Cell(this.nLabelRow, this.nLabelCol1).Style.Enabled = false;
			this.gridControlPropLabels.ColCount = 1;

			// The drop-down list registered for the whole code row offers only the four codes "0"
			// to "3", so a code cell can hold no other value.
			this.comboBoxSymmetric = new System.Windows.Forms.ComboBox();
			this.comboBoxSymmetric.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSymmetric.SelectedIndexChanged += new System.EventHandler(this.comboBoxSymmetric_SelectedIndexChanged);
			string[] symmetricCodes = new string[]{"0", "1", "2", "3"};

			for(int i=0; i < symmetricCodes.Length; i++)
			{
				this.comboBoxSymmetric.Items.Add(symmetricCodes[i]);
			}
			CellControl cellControlType = null;
			cellControlType = this.gridControlPropLabels.RegisterControl(this.comboBoxSymmetric);
			Stingray.Grid.Style typeCellStyle = new Stingray.Grid.Style();
			typeCellStyle.CustomControl = cellControlType;
			this.gridControlPropLabels.SetStyleRange(Stingray.Grid.Range.Row(this.nLabelCode), typeCellStyle);
			// The tooltip is created here, and gridControlPropLabels_MouseEnter needs it to exist.
			this.toolTips = new ToolTip();
		}

		/// <summary>
		/// When the current cell is a data cell in the code row, the tooltip on the symmetry combo
		/// is set to describe that cell's code.
		/// </summary>
		private void gridControlPropLabels_MouseEnter(object sender, System.EventArgs e)
		{
			Cell c = this.gridControlPropLabels.CurrentCell;
			if(c != null && c.Row == this.nLabelCode && c.Col > 0)
			{
				string value = c.Style.Value;
					
				switch(value)
				{
					case "0":
						this.toolTips.SetToolTip(this.comboBoxSymmetric, "Asymmetric, rqeuire two labels");
						break;
					case "1":
						this.toolTips.SetToolTip(this.comboBoxSymmetric, "Henry, restricted to one label");
						break;
					case "2":
						this.toolTips.SetToolTip(this.comboBoxSymmetric, "Symmetric, rqeuire one label");
						break;
					case "3":
						this.toolTips.SetToolTip(this.comboBoxSymmetric, "Antisymmetric, rqeuire two labels");
						break;
				}
			}
		}

		private void gridControlPropLabels_MouseLeave(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Applies a new symmetry code to the current cell and adds or removes the reversed column.
		/// Moving from a non-0/3 code to 0 or 3 adds a column, so the twelve-column cap is checked
		/// first. On refusal the old code is reselected and nothing else changes.
		/// </summary>
		private void comboBoxSymmetric_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Cell c = this.gridControlPropLabels.CurrentCell;
			if(c != null)
			{
				string symOld = this.gridControlPropLabels.get_Cell(c.Row, c.Col).Style.Value;
				string symNew = this.comboBoxSymmetric.SelectedItem.ToString();

				if(symOld != "0" && symOld != "3")
				{
					//Asymmetric new
					if(symNew == "0" || symNew == "3")
					{
						this.myTotalElements = this.gridControlPropLabels.ColCount + 1;
						if(this.myTotalElements > 12)
						{
							string sInfo = "T-Dependent parameter cannot exceed twelve labels.";
							MessageBox.Show(sInfo, "APED",
								MessageBoxButtons.OK, MessageBoxIcon.Warning);
							this.myTotalElements--;
							this.comboBoxSymmetric.SelectedItem = symOld;
							this.Refresh();
							return;
						}
					}
				}

				this.gridControlPropLabels.get_Cell(c.Row, c.Col).Style.Value = symNew;

				// A column is added if the code is asymmetric
				string newv = this.gridControlPropLabels.get_Cell(c.Row, c.Col).Style.Value;

				// Codes and labels of all columns are copied before any shifting, because the
				// loops below overwrite cells they still need to read from.
				string[] labels   = new string[this.gridControlPropLabels.ColCount];
				string nm = this.gridControlPropLabels.get_Cell(this.nLabelRow, c.Col).Style.Value;
				string[] theName = new string[this.gridControlPropLabels.ColCount];
				for(int i=0; i < this.gridControlPropLabels.ColCount; i++)
				{
					labels[i] = this.gridControlPropLabels.get_Cell(this.nLabelCode, i+1).Style.Value;
					theName[i] = this.gridControlPropLabels.get_Cell(this.nLabelRow, i+1).Style.Value;
				}
				if(newv == "0" || newv == "3")
				{
					if(symOld == "1" || symOld == "2")
					{
						// Builds the "ij" and "ji" pair from the cell's label. A label of three or
						// more characters ending in "ij" keeps its stem, so "bij" gives "bij" and
						// "bji". Other labels get both suffixes appended, so "x1" gives "x1ij" and
						// "x1ji". An empty label uses the default label and letter at index c.Col.
						string lname = "";
						string cifNames = "";
						if(nm.Length >= 3)
						{
							string fName = nm.Substring(0, nm.Length-2);
							string lName = nm.Substring(nm.Length-2, 2);
							if(lName == "ij")
							{
								lname = nm;
								cifNames = fName + "ji";
							}
							else
							{
								lname = nm + "ij";
								cifNames = nm + "ji";
							}
						}
						else if(nm == "")
						{
							lname = this.myPropertyDefaultLabels[c.Col];
							cifNames = this.myPropertyLetters[c.Col] + "ji";
						}
						else
						{
							lname = nm + "ij";
							cifNames = nm + "ji";
						}

							// One column is added. The changed column gets the new code, the next
							// column gets the greyed reversed label, and every later column takes
							// the copied contents of the column before it. Blank-code columns are
							// greyed and the rest are white.
							gridControlPropLabels.ColCount += 1;
							for(int i=0; i < gridControlPropLabels.ColCount; i++)
							{
								if(i+1 >= c.Col)
								{
									if(i+1 == c.Col)
									{
										gridControlPropLabels.get_Cell(nLabelCode, i+1).Style.Value = symNew;
										gridControlPropLabels.get_Cell(nLabelRow, i+1).Style.Value = lname;
										gridControlPropLabels.get_Cell(nLabelCode, i+1).Style.Interior = OGBrush.OGSolidBrush(Color.White);
										gridControlPropLabels.get_Cell(nLabelCode, i+1).Style.Enabled = true;
										gridControlPropLabels.get_Cell(nLabelRow, i+1).Style.Interior = OGBrush.OGSolidBrush(Color.White);
										gridControlPropLabels.get_Cell(nLabelRow, i+1).Style.Enabled = true;
									}
									else if(i+1 == c.Col+1)
									{
										gridControlPropLabels.get_Cell(nLabelCode, i+1).Style.Value = "";
										gridControlPropLabels.get_Cell(nLabelRow, i+1).Style.Value = cifNames;
										gridControlPropLabels.get_Cell(nLabelCode, i+1).Style.Interior = OGBrush.OGSolidBrush(SystemColors.Control);
										gridControlPropLabels.get_Cell(nLabelCode, i+1).Style.Enabled = false;
										gridControlPropLabels.get_Cell(nLabelRow, i+1).Style.Interior = OGBrush.OGSolidBrush(SystemColors.Control);
										gridControlPropLabels.get_Cell(nLabelRow, i+1).Style.Enabled = false;
									}
									else
									{
										gridControlPropLabels.get_Cell(nLabelCode, i+1).Style.Value = labels[i-1];
										gridControlPropLabels.get_Cell(nLabelRow, i+1).Style.Value = theName[i-1];
										if(gridControlPropLabels.get_Cell(nLabelCode, i+1).Style.Value == "")
										{
											gridControlPropLabels.get_Cell(nLabelCode, i+1).Style.Interior = OGBrush.OGSolidBrush(SystemColors.Control);
											gridControlPropLabels.get_Cell(nLabelCode, i+1).Style.Enabled = false;
											gridControlPropLabels.get_Cell(nLabelRow, i+1).Style.Interior = OGBrush.OGSolidBrush(SystemColors.Control);
											gridControlPropLabels.get_Cell(nLabelRow, i+1).Style.Enabled = false;
										}
										else
										{
											gridControlPropLabels.get_Cell(nLabelCode, i+1).Style.Interior = OGBrush.OGSolidBrush(Color.White);
											gridControlPropLabels.get_Cell(nLabelCode, i+1).Style.Enabled = true;
											gridControlPropLabels.get_Cell(nLabelRow, i+1).Style.Interior = OGBrush.OGSolidBrush(Color.White);
											gridControlPropLabels.get_Cell(nLabelRow, i+1).Style.Enabled = true;
										}
                            
									}
								}
							}
							this.gridControlPropLabels.Refresh();
						}
					}//end of else if 2->0 or 2-->3
					else if(symOld == "0" || symOld == "3")
					{
						// Moving from 0 or 3 to a non-0/3 code removes the reversed column, and
						// each later column takes the copy from the column after it. For example,
						// codes "0", "", "2" with column 1 set to "2" give "2", "2" with labels
						// "aij", "bij". Changing between 0 and 3 leaves the columns as they are.
						this.gridControlPropLabels.ColCount -= 1;
						for(int i=0; i < this.gridControlPropLabels.ColCount; i++)
						{
							if(i+1 > c.Col)
							{
								this.gridControlPropLabels.get_Cell(this.nLabelCode, i+1).Style.Value = labels[i+1];
								this.gridControlPropLabels.get_Cell(this.nLabelRow, i+1).Style.Value = theName[i+1];
								if(this.gridControlPropLabels.get_Cell(this.nLabelCode, i+1).Style.Value == "")
								{
									this.gridControlPropLabels.get_Cell(this.nLabelCode, i+1).Style.Interior = OGBrush.OGSolidBrush(SystemColors.Control);
									this.gridControlPropLabels.get_Cell(this.nLabelCode, i+1).Style.Enabled = false;
									this.gridControlPropLabels.get_Cell(this.nLabelRow, i+1).Style.Interior = OGBrush.OGSolidBrush(SystemColors.Control);
									this.gridControlPropLabels.get_Cell(this.nLabelRow, i+1).Style.Enabled = false;
								}
								else
								{
									this.gridControlPropLabels.get_Cell(this.nLabelCode, i+1).Style.Interior = OGBrush.OGSolidBrush(Color.White);
									this.gridControlPropLabels.get_Cell(this.nLabelCode, i+1).Style.Enabled = true;
									this.gridControlPropLabels.get_Cell(this.nLabelRow, i+1).Style.Interior = OGBrush.OGSolidBrush(Color.White);
									this.gridControlPropLabels.get_Cell(this.nLabelRow, i+1).Style.Enabled = true;
								}
							}
						}
						this.gridControlPropLabels.Refresh();
					}
				}
			// The column count is recorded and the cap check enabled for the next change.
			this.myTotalElements = this.gridControlPropLabels.ColCount;
			this.mybCheck = true;
		}

		#region Misc

		/// <summary>
		/// Keeps the reversed label in step after the user edits a label in a 0 or 3 column. For
		/// example, typing "cij" writes "cji" into the next column. A label shorter than three
		/// characters, or not ending in "ij", is refused with a warning, and the cell is rebuilt
		/// from the reversed label, so "cji" gives back "cij".
		/// </summary>
		private void gridControlPropLabels_EndEditing(object sender, Stingray.Grid.EndEditingEventArgs e)
		{
			if(e.IsValid)
			{
				if(e.Row == this.nLabelRow && e.Col > 0)
				{
					string symCode = this.gridControlPropLabels.get_Cell(this.nLabelCode, e.Col).Style.Value;
					string value = this.gridControlPropLabels.get_Cell(e.Row, e.Col).Style.Value;
					string fName = "";
					string lName = "";
					string revName = "";
					if(symCode == "0" || symCode == "3")
					{
							if(value.Length >= 3)
							{
								fName = value.Substring(0, value.Length-2);
								lName = value.Substring(value.Length-2, 2);
								if(lName == "ij")
								{
									revName = fName + "ji";
									this.gridControlPropLabels.get_Cell(e.Row, e.Col+1).Style.Value = revName;
								}
								else
								{
									string sInfo = "This label must end with \" ij\" as compound index.";
									MessageBox.Show(sInfo, "APED",
										MessageBoxButtons.OK, MessageBoxIcon.Warning);
									revName = this.gridControlPropLabels.get_Cell(e.Row, e.Col+1).Style.Value;
									fName = revName.Substring(0, revName.Length-2);
									value = fName + "ij";
									this.gridControlPropLabels.get_Cell(e.Row, e.Col).Style.Value = value;
								}
							}
							else
							{
								string sInfo = "This label requires a minimum of three characters.";
								MessageBox.Show(sInfo, "APED",
									MessageBoxButtons.OK, MessageBoxIcon.Warning);
								revName = this.gridControlPropLabels.get_Cell(e.Row, e.Col+1).Style.Value;
								fName = revName.Substring(0, revName.Length-2);
								value = fName + "ij";
								this.gridControlPropLabels.get_Cell(e.Row, e.Col).Style.Value = value;
							}
						this.gridControlPropLabels.Refresh();
					}
				}
			}
		}

		/// <summary>
		/// Checks the inputs in a fixed order and stops at the first failure, showing a warning and
		/// focusing the box at fault. The name must be non-empty, no longer than myLength, free of
		/// special characters and start with a letter. The description must be non-empty, pass
		/// IsAnyNoWhiteSpaceSpecialCharacter, and start with an upper-case letter. A type must be
		/// chosen.
		/// </summary>
		public bool ValidateInput()
		{
			if(this.textBoxName.Text.Trim() == "")
			{
				MessageBox.Show("A name is required", 
					"APED",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.textBoxName.Focus();
				return false;
			}

			if(this.textBoxName.Text.Trim().Length > this.myLength)
			{
				string sInfo = "A name cannot exceed six characters.";
				MessageBox.Show(sInfo, "APED",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.textBoxName.Focus();
				return false;
			}

			char cChar = ' ';
			if(ApedSharedMethods.IsAnySpecialCharacter(this.textBoxName.Text.Trim(), out cChar))
			{
				// A space is reported with its own message; any other character is quoted in the
				// warning.
				if(cChar == ' ')
				{
					MessageBox.Show("A name cannot contain a white space",  "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
				{
					string sInfo = "A name cannot contain \"" + cChar.ToString() + "\"";
					MessageBox.Show(sInfo, 
						"APED",
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
				this.textBoxName.Focus();
				return false;
			}
			if(!ApedSharedMethods.IsFirstALetter(this.textBoxName.Text.Trim()))
			{
				char fName = ' ';
				ApedSharedMethods.GetFirstLetter(this.textBoxName.Text.Trim(), out fName);
				MessageBox.Show("The name cannot begin with \"" + fName.ToString() + "\"",  "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.textBoxName.Focus();
				return false;
			}
	
			// Validate Description
			if(this.textBoxDescription.Text.Trim() == "")
			{
				MessageBox.Show("The description for " + this.textBoxName.Text.ToString() + " is required", 
					"APED",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.textBoxDescription.Focus();
				return false;
			}

			char cChar1 = ' ';
			if(ApedSharedMethods.IsAnyNoWhiteSpaceSpecialCharacter(this.textBoxDescription.Text, out cChar1))
			{
				string sInfo = "The description cannot contain \"" + cChar1.ToString() + "\"";
				MessageBox.Show(sInfo,  "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.textBoxDescription.Focus();
				return false;
			}

			if(!ApedSharedMethods.IsFirstALetter(this.textBoxDescription.Text.Trim()))
			{
				char fName = ' ';
				ApedSharedMethods.GetFirstLetter(this.textBoxDescription.Text.Trim(), out fName);
				string sInfo = "The description cannot begin with \"" + fName.ToString() + "\""; //first letter
				MessageBox.Show(sInfo, "APED",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.textBoxDescription.Focus();
				return false;
			}
			if(!ApedSharedMethods.IsFirstAUpperLetter(this.textBoxDescription.Text.Trim()))
			{
				string sInfo = "The description must begin with a capital letter";
				MessageBox.Show(sInfo, "APED",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.textBoxDescription.Focus();
				return false;
			}
			
			// Validate Type
			if(this.comboBoxType.Text == "")
			{
				MessageBox.Show("The type for " + this.textBoxName.Text.Trim().ToString() + " is required", 
					"APED",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.comboBoxType.Focus();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Passes only when the type box shows "T-Dependent".
		/// </summary>
		public bool ValidateInput1()
		{
			if(this.comboBoxType.Text != "T-Dependent")
			{
				MessageBox.Show("The property type must be T-Dependent",
					"APED",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.comboBoxType.Focus();
				return false;
			}
			return true;
		}

		// IApedEdit Methods

		public bool bChange
		{
			// Dirty flag exposed through IApedEdit. It is the same flag that Add, Change and
			// Remove set and that the flush methods clear.
			get{return this.mybChange;}
			set{this.mybChange = value;}
		}

		public SortedList ChangedProperties
		{
			get{return this.myChangedProperties;}
			set{myChangedProperties = value;}
		}

		/// <summary>
		/// Flushes unsaved edits into change records first, so the answer reflects the current
		/// working list. It returns true when this control holds at least one record.
		/// </summary>
		public bool IsAnyPendingChanges()
		{
			if(this.mybChange)
			{
				this.CreateAndSaveApedPropertyChange();
				this.mybChange = false;
			}
			if(this.myChangedProperties.Count > 0)
			{
				return (true);
			}
			return (false);
		}

		/// <summary>
		/// Rebuilds this control's change records from the working list. The previous records are
		/// first taken out of the shared list, so an entry whose edit has since been undone leaves
		/// no stale record. For example, entries A flagged Add, B with no flag and C flagged Remove
		/// produce records for A and C only.
		/// </summary>
		public void CreateAndSaveApedPropertyChange()
		{
			if(this.myChangedProperties.Count > 0)
			{
				this.RemoveChangedProperties();
			}
			if(this.myPairParameters.Count > 0)
			{
				for(int i=0; i<this.myPairParameters.Count; i++)
				{
					IApedProperty addProperty = (IApedProperty)this.myPairParameters.GetByIndex(i);
					this.myPropName = addProperty.Name;
					if(addProperty.bProperty == ApedChangeType.Add || 
						addProperty.bProperty == ApedChangeType.Change || 
						addProperty.bProperty == ApedChangeType.Remove)
					{
						IApedPropertyChange propertyChange = new ApedPropertyChange();
						propertyChange.Key = this.myPropName;
						propertyChange.PropertyName = this.myPropName;
						propertyChange.ApedProperty = addProperty;
						propertyChange.Value = addProperty;
						propertyChange.Type = ApedPropertyChangeType.Property;
						if(addProperty.bProperty == ApedChangeType.Add)
						{
							propertyChange.ChangeType = ApedChangeType.Add;
						}
						else if(addProperty.bProperty == ApedChangeType.Change)
						{
							// Change records also carry the list of changed attributes when there
							// is at least one.
							propertyChange.ChangeType = ApedChangeType.Change;
                            ArrayList attributeList;
							ApedSharedMethods.GetChangedAttributes(addProperty, out attributeList);
							if(attributeList.Count > 0)
							{
								propertyChange.AttributeList = attributeList;
							}
						}
						else if(addProperty.bProperty == ApedChangeType.Remove)
						{
							propertyChange.ChangeType = ApedChangeType.Remove;
						}
						if(!this.myChangedProperties.ContainsKey(propertyChange.Key))
						{
							this.myChangedProperties.Add(propertyChange.Key, propertyChange);
						}
						else
						{
							int index = this.myChangedProperties.IndexOfKey(this.myPropName);
							this.myChangedProperties.SetByIndex(index, propertyChange);
						}
					}
				}
				// The new records are merged into the shared list, replacing any entry with the
				// same key. If no shared list is known yet, the database's list is used, or a new
				// one is created and handed to the database.
				if(this.myChangedProperties.Count > 0)
				{
                    if(this.myAllChangedProperties == null)
					{
						if(this.myApedDatabase.AllChangedProperties != null)
						{
							this.myAllChangedProperties = (SortedList)this.myApedDatabase.AllChangedProperties;
							for(int i=0; i< this.myChangedProperties.Count; i++)
							{
								IApedPropertyChange change = (IApedPropertyChange)this.myChangedProperties.GetByIndex(i);

								if(!this.myAllChangedProperties.ContainsKey(change.Key))
								{
									this.myAllChangedProperties.Add(change.Key, change);
								}
								else
								{
									int index = this.myAllChangedProperties.IndexOfKey(change.Key);
									this.myAllChangedProperties.SetByIndex(index, change);
								}
							}
						}
						else
						{
							this.myAllChangedProperties = new SortedList();

							for(int i=0; i< this.myChangedProperties.Count; i++)
							{
								IApedPropertyChange change = (IApedPropertyChange)this.myChangedProperties.GetByIndex(i);
								this.myAllChangedProperties.Add(change.Key, change);
							}
							this.myApedDatabase.AllChangedProperties = this.myAllChangedProperties;
						}
					}
					else
					{
						for(int i=0; i< this.myChangedProperties.Count; i++)
						{
							IApedPropertyChange change = (IApedPropertyChange)this.myChangedProperties.GetByIndex(i);

							if(!this.myAllChangedProperties.ContainsKey(change.Key))
							{
								this.myAllChangedProperties.Add(change.Key, change);
							}
							else
							{
								int index = this.myAllChangedProperties.IndexOfKey(change.Key);
								this.myAllChangedProperties.SetByIndex(index, change);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Takes this control's record keys out of the shared list and clears its own list. It does
		/// nothing when the shared list is null or this control holds no records.
		/// </summary>
		public void RemoveChangedProperties()
		{
			if(this.myAllChangedProperties != null && this.myChangedProperties.Count > 0)
			{
				for(int i=0; i <this.myChangedProperties.Count; i++)
				{
					string key = this.myChangedProperties.GetKey(i).ToString();
					if(this.myAllChangedProperties.ContainsKey(key))
					{
						this.myAllChangedProperties.Remove(key);
					}
				}
				this.myChangedProperties.Clear();
			}
		}

		/// <summary>
		/// Flushes pending edits into change records only while the dirty flag is set.
		/// </summary>
		public void OnCreateAndSaveApedPropertyChange()
		{
			if(this.mybChange)
			{
				this.CreateAndSaveApedPropertyChange();
				this.mybChange = false;
			}
		}

		/// <summary>
		/// After the flush, the records remain in the shared list for the database to save. The
		/// working list and this control's record list are emptied, so SetDatabase must run again
		/// before any further editing.
		/// </summary>
		public void OnSaveChangedPropertiesToApedDatabase()
		{
			if(this.mybChange)
			{
				this.CreateAndSaveApedPropertyChange();
				this.mybChange = false;
			}
			if(this.myPairParameters != null)
			{
				this.myPairParameters.Clear();
			}
			this.myChangedProperties.Clear();
		}

		/// <summary>
		/// Takes this control's records back out of the shared list, then empties the working list
		/// and its own record list. Edits never flushed were never in the shared list and are
		/// simply dropped.
		/// </summary>
		public void OnCancelChangedApedProperties()
		{
			if(this.myAllChangedProperties != null && this.myChangedProperties.Count > 0)
			{
				for(int i=0; i < this.myChangedProperties.Count; i++)
				{
					string key = this.myChangedProperties.GetKey(i).ToString();
					IApedPropertyChange change = (IApedPropertyChange)this.myChangedProperties[key];
					if(this.myAllChangedProperties.ContainsKey(key))
					{
						this.myAllChangedProperties.Remove(key);
					}
				}
			}
			if(this.myPairParameters != null)
			{
				this.myPairParameters.Clear();
			}
			this.myChangedProperties.Clear();
		}

		/// <summary>
		/// Each undo item names a property and, optionally, a field. An empty field undoes the
		/// whole edit: an added entry is dropped, and a removed entry gets back its bOldProperty
		/// flag. A named field restores Name or Description from the underlying Property, and the
		/// entry's flag is set to Add once no changed attributes remain. Records and the look-up
		/// list are then rebuilt.
		/// </summary>
		public void OnUndoSelectedChangedApedProperties(object changedPropertyList)
		{
			if(this.myPairParameters != null)
			{
				if(this.myPairParameters.Count > 0)
				{
					SortedList list = (SortedList)changedPropertyList;
					if(list.Count > 0)
					{
						for(int i=0; i < list.Count; i++)
						{
							string key = list.GetKey(i).ToString();
							IApedUndoField undoField = (IApedUndoField)list[key];
							string        changeKey  = undoField.ChangeKey;
							string        name       = undoField.PropertyName;
							if(this.myPairParameters.ContainsKey(name))
							{
								string field = undoField.Field;
								IApedProperty apedProperty = (IApedProperty)this.myPairParameters[name];

								int nIndex = this.myPairParameters.IndexOfKey(name);

								if(field == "")
								{
									if(apedProperty.bProperty == ApedChangeType.Add)
									{
										this.myPairParameters.Remove(name);
									}
									else if(apedProperty.bProperty == ApedChangeType.Remove)
									{
										apedProperty.bProperty = apedProperty.bOldProperty;
										this.myPairParameters.SetByIndex(nIndex, apedProperty);
									}
								}
								else
								{
									Apdm.IProperty p = (Apdm.IProperty)apedProperty.Property;
									switch(field)
									{
										case "Name":
											apedProperty.Name = p.Name;
											apedProperty.bName = ApedChangeType.Add;
											break;
										case "Description":
											apedProperty.Description = p.Description;
											apedProperty.bDescription = ApedChangeType.Add;
											break;
										case "Label":
											break;
										case "Units":
											break;
									}

                                    ArrayList list1 = null;
									ApedSharedMethods.GetChangedAttributes(apedProperty, out list1);
									if(list1.Count == 0)
									{
										apedProperty.bProperty = ApedChangeType.Add;
									}
									this.myPairParameters.SetByIndex(nIndex, apedProperty);
								}
							}
						}
						this.CreateAndSaveApedPropertyChange();
						this.FillExistingProperties();
					}
				}
			}
		}

		/// <summary>
		/// Scans the shared list for a Value-type change whose PropertyName matches. The selection
		/// handler uses it to decide whether an added entry's name may still be edited.
		/// </summary>
		public bool IsAnyValueWithName(string name)
		{
			if(this.myAllChangedProperties != null && this.myAllChangedProperties.Count > 0)
			{
				for(int i=0; i < this.myAllChangedProperties.Count; i++)
				{
					IApedPropertyChange change = (IApedPropertyChange)this.myAllChangedProperties.GetByIndex(i);
					if(change.Type == ApedPropertyChangeType.Value)
					{
						if(name == change.PropertyName)
						{
							return(true);
						}
					}
				}
			}
			return(false);
		}

		/// <summary>
		/// Removes every shared change keyed by the name or whose PropertyName matches it. Keys are
		/// collected first and removed afterwards, because removing while walking by index would
		/// shift later entries.
		/// </summary>
		public void RemoveAnyValueWithName(string name)
		{
			if(this.myAllChangedProperties != null && this.myAllChangedProperties.Count > 0)
			{
				ArrayList removeList = new ArrayList();
				for(int i=0; i < this.myAllChangedProperties.Count; i++)
				{
					IApedPropertyChange change = (IApedPropertyChange)this.myAllChangedProperties.GetByIndex(i);
					if(name == change.Key.ToString())
					{
						if(!removeList.Contains(name))
						{
							removeList.Add(name);
						}
					}
					else if(name == change.PropertyName.ToString())
					{
						if(!removeList.Contains(change.Key.ToString()))
						{
							removeList.Add(change.Key.ToString());
						}
					}
				}

				if(removeList.Count > 0)
				{
					foreach(string key in removeList)
					{
						if(this.myAllChangedProperties.ContainsKey(key))
						{
							this.myAllChangedProperties.Remove(key);
						}
					}
				}
			}
		}

		/// <summary>
		/// Looks for the name in three places in order: the working list, the shared pending
		/// changes, then the database's list of all properties. The first hit returns true, with
		/// nameType set from its flags or interaction type. A pending change that is not
		/// Property-type still returns true, but nameType stays empty.
		/// </summary>
		public bool IsNameAlreadyExisted(string name, out string nameType)
		{
			nameType = "";
			// Another tab may have created the shared change list after this one was set up.
			if (this.myAllChangedProperties == null)
				this.myAllChangedProperties = (SortedList)this.myApedDatabase.AllChangedProperties;
			// A name already in the working list is reported as a pair parameter straight away.
			if(this.myPairParameters != null)
			{
				if(this.myPairParameters.ContainsKey(name))
				{
					nameType = "Pair Parameter";
					return(true);
				}
			}

			if(this.myAllChangedProperties != null)
			{
				if(this.myAllChangedProperties.ContainsKey(name))
				{
					IApedPropertyChange change = (IApedPropertyChange)this.myAllChangedProperties[name];
					if(change.Type == ApedPropertyChangeType.Property)
					{
						IApedProperty addProperty = (IApedProperty)change.Value;
						if(addProperty != null)
						{
							if(addProperty.bIdentifier == true)
							{
								nameType = "Identifier";
							}
							else if(addProperty.bGlobal == true)
							{
								nameType = "Global Property";
							}
							else
							{
								Apdm.IProperty dprop1 = (Apdm.IProperty)addProperty.Property;
								if(dprop1 == null)
								{
									switch(addProperty.InteractionType)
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
									switch(dprop1.InteractionType)
									{
										case Apdm.InteractionType.Unary:
											nameType = "Pure Property";
											break;
										case Apdm.InteractionType.Binary:
											nameType = "Binary Parameter";
											break;
										case Apdm.InteractionType.Ternary:
											nameType = "Ternary Parameter";
											break;
										case Apdm.InteractionType.Pair:
											nameType = "Pair Parameter";
											break;
									}
								}
							}
						}
					}
					return(true);
				}
			}

			// The database's full property list catches names that exist under a different
			// interaction type with no pending edit.
			if(this.myApedDatabase.AllProperties != null)
			{
				SortedList list = (SortedList)this.myApedDatabase.AllProperties;
				if(list.ContainsKey(name))
				{
					IApedProperty addProperty = (IApedProperty)list[name];
					if(addProperty != null)
					{
						if(addProperty.bIdentifier == true)
						{
							nameType = "Identifier";
						}
						else if(addProperty.bGlobal == true)
						{
							nameType = "Global Property";
						}
						else
						{
							Apdm.IProperty dprop = (Apdm.IProperty)addProperty.Property;
							if(dprop == null)
							{
								switch(addProperty.InteractionType)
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
								switch(dprop.InteractionType)
								{
									case Apdm.InteractionType.Unary:
										nameType = "Pure Property";
										break;
									case Apdm.InteractionType.Binary:
										nameType = "Binary Parameter";
										break;
									case Apdm.InteractionType.Ternary:
										nameType = "Ternary Parameter";
										break;
									case Apdm.InteractionType.Pair:
										nameType = "Pair Parameter";
										break;
								}
							}
						}
					}
					return(true);
				}
			}
			return(false);
		}

		/// <summary>
		/// Empties the working list and this control's records without touching the shared list.
		/// </summary>
		public void OnCleanChangedProperties()
		{
			if(this.myPairParameters != null)
			{
				this.myPairParameters.Clear();
			}
			this.myChangedProperties.Clear();
		}

		private void labelPropDescription_Click(object sender, System.EventArgs e)
		{

		}
		#endregion
	}
}
