/*
 * Edits the identifiers and global properties of an APED database inside a Windows Forms control.
 * Edits are staged as change flags on the property objects and only later turned into change
 * records. SetDatabase must run before the control is used: it creates the working list
 * myGlobalProperties that every handler reads, filling it from the database plus any pending
 * property changes. The Add, Change and Remove handlers mark entries with an ApedChangeType and
 * set mybChange. IsAnyPendingChanges turns those flags into IApedPropertyChange records in
 * myChangedProperties and merges them into the database's AllChangedProperties list. Save and
 * Cancel then close the parent form; Submit closes it only through the submit dialog's
 * SubmitOKClicked event.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;

namespace BelneLia.APED.Controls
{
    /// <summary>
    /// Summary description for ApedIdentifiersAndGlobalPropertiesManagerCtl.
    /// </summary>
    public class ApedIdentifiersAndGlobalPropertiesManagerCtl : System.Windows.Forms.UserControl, IApedEdit
    {
        private Button buttonAdd;
        private Button buttonChange;
        private Button buttonRemove;
        private GroupBox groupBoxPropBox;
        private Label labelName;
        private Label labelExistingProperties;
        private ComboBox comboBoxExistingProperties;
        private TextBox textBoxName;
        private TextBox textBoxDescription;
        private Label labelType;
        private ComboBox comboBoxType;
        private Label labelStatus;
        private TextBox textBoxStatus;
        private Label labelDescription;
        private Label labelElements;
        private Button buttonCancel;
        private Button buttonOK;
        private Button buttonSave;
        private Button buttonViewChanges;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Container components;
        /// <summary>
        /// The apriori connection: passed to ApedUtils and the dialogs, and its Alias is named in
        /// the removal prompt.
        /// </summary>
        private IDatabase myDatabase = null;
        private IApedDatabase myApedDatabase = null;
        /// <summary>
        /// The working list of identifier and global-property entries, keyed by name. Its key order
        /// is the order of the look-up combo. It stays null until SetDatabase runs.
        /// </summary>
        private SortedList myGlobalProperties = null;
        /// <summary>
        /// Once assigned, this is the APED database's own AllChangedProperties object rather than a
        /// copy. Merges and removals made here therefore act on the database's pending-change list.
        /// </summary>
        private SortedList myAllChangedProperties = null;
        /// <summary>
        /// The change records built from the working list in the last staging run, keyed by
        /// property name. Before each rebuild their keys are used to take the same records back out
        /// of the shared list.
        /// </summary>
        private SortedList myChangedProperties = new SortedList();

        /// <summary>
        /// The myProp fields are scratch values for the entry that Add or Change is building.
        /// myPropName is also reused by Remove and by the staging loop.
        /// </summary>
        private string myPropName = "";
        private string myPropDescription = "";
        private ApedDataType myPropType = ApedDataType.Unknown;
        private int myPropElements = 1;
        private string myPropStatus = "";
        /// <summary>
        /// Written only by the Cancel button, which records whether any change records existed when
        /// the form was closed.
        /// </summary>
        private bool mybPendingChanges = false;
        /// <summary>
        /// Dirty flag set after each staged edit. While it is false the staging methods skip the
        /// rebuild, so records can lag behind the flags until a method that rebuilds them runs.
        /// </summary>
        private bool mybChange = false;
        /// <summary>
        /// Serves two purposes. It is either the single/multiple selector (SetPropertyValue1) or
        /// the list of an entry's actual values (SetPropertyValue2).
        /// </summary>
        private ComboBox comboBoxElements;
        /// <summary>
        /// The value lists of the entry being shown. myNewValues refers to the property's own
        /// NewValues list, while myOldValues becomes an upper-cased copy of OldValues.
        /// </summary>
        private ArrayList myOldValues = null;
        private ArrayList myNewValues = null;
        private ArrayList myAllValues = null;
        /// <summary>
        /// Becomes true after SetPropertyValue2 first replaces myOldValues with an upper-cased
        /// copy. Later calls then only sort the list.
        /// </summary>
        private bool mybUpper = false;

        public ApedIdentifiersAndGlobalPropertiesManagerCtl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Starts the shared ApedGlobal.bCheck flag as true. The button Enter handlers below
            // set it false when focus reaches Cancel and true for the other three buttons.
            ApedGlobal.bCheck = true;
            textBoxName.Focus();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released, and only on an explicit Dispose call, not
            // from finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		#region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxPropBox = new System.Windows.Forms.GroupBox();
            this.comboBoxElements = new System.Windows.Forms.ComboBox();
            this.textBoxStatus = new System.Windows.Forms.TextBox();
            this.labelStatus = new System.Windows.Forms.Label();
            this.labelElements = new System.Windows.Forms.Label();
            this.comboBoxType = new System.Windows.Forms.ComboBox();
            this.labelType = new System.Windows.Forms.Label();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonChange = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.labelDescription = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelName = new System.Windows.Forms.Label();
            this.labelExistingProperties = new System.Windows.Forms.Label();
            this.comboBoxExistingProperties = new System.Windows.Forms.ComboBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonViewChanges = new System.Windows.Forms.Button();
            this.groupBoxPropBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxPropBox
            // 
            this.groupBoxPropBox.Controls.Add(this.comboBoxElements);
            this.groupBoxPropBox.Controls.Add(this.textBoxStatus);
            this.groupBoxPropBox.Controls.Add(this.labelStatus);
            this.groupBoxPropBox.Controls.Add(this.labelElements);
            this.groupBoxPropBox.Controls.Add(this.comboBoxType);
            this.groupBoxPropBox.Controls.Add(this.labelType);
            this.groupBoxPropBox.Controls.Add(this.textBoxDescription);
            this.groupBoxPropBox.Controls.Add(this.buttonRemove);
            this.groupBoxPropBox.Controls.Add(this.buttonChange);
            this.groupBoxPropBox.Controls.Add(this.buttonAdd);
            this.groupBoxPropBox.Controls.Add(this.labelDescription);
            this.groupBoxPropBox.Controls.Add(this.textBoxName);
            this.groupBoxPropBox.Controls.Add(this.labelName);
            this.groupBoxPropBox.Controls.Add(this.labelExistingProperties);
            this.groupBoxPropBox.Controls.Add(this.comboBoxExistingProperties);
            this.groupBoxPropBox.Location = new System.Drawing.Point(6, 0);
            this.groupBoxPropBox.Name = "groupBoxPropBox";
            this.groupBoxPropBox.Size = new System.Drawing.Size(492, 240);
            this.groupBoxPropBox.TabIndex = 0;
            this.groupBoxPropBox.TabStop = false;
            // 
            // comboBoxElements
            // 
            this.comboBoxElements.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxElements.Location = new System.Drawing.Point(266, 144);
            this.comboBoxElements.Name = "comboBoxElements";
            this.comboBoxElements.Size = new System.Drawing.Size(208, 20);
            this.comboBoxElements.TabIndex = 15;
            this.comboBoxElements.SelectedIndexChanged += new System.EventHandler(this.comboBoxElements_SelectedIndexChanged);
            // 
            // textBoxStatus
            // 
            this.textBoxStatus.Location = new System.Drawing.Point(266, 176);
            this.textBoxStatus.Name = "textBoxStatus";
            this.textBoxStatus.Size = new System.Drawing.Size(208, 21);
            this.textBoxStatus.TabIndex = 4;
            this.textBoxStatus.TextChanged += new System.EventHandler(this.textBoxStatus_TextChanged);
            // 
            // labelStatus
            // 
            this.labelStatus.Location = new System.Drawing.Point(112, 174);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(131, 23);
            this.labelStatus.TabIndex = 9;
            this.labelStatus.Text = "Status:";
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelElements
            // 
            this.labelElements.Location = new System.Drawing.Point(112, 141);
            this.labelElements.Name = "labelElements";
            this.labelElements.Size = new System.Drawing.Size(131, 23);
            this.labelElements.TabIndex = 10;
            this.labelElements.Text = "Value:";
            this.labelElements.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxType
            // 
            this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxType.Location = new System.Drawing.Point(266, 112);
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Size = new System.Drawing.Size(208, 20);
            this.comboBoxType.TabIndex = 2;
            this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
            // 
            // labelType
            // 
            this.labelType.Location = new System.Drawing.Point(112, 109);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(131, 23);
            this.labelType.TabIndex = 11;
            this.labelType.Text = "Type:";
            this.labelType.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(266, 80);
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(208, 21);
            this.textBoxDescription.TabIndex = 1;
            this.textBoxDescription.TextChanged += new System.EventHandler(this.textBoxDescription_TextChanged);
            this.textBoxDescription.Leave += new System.EventHandler(this.textBoxDescription_Leave);
            // 
            // buttonRemove
            // 
            this.buttonRemove.Location = new System.Drawing.Point(168, 208);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(75, 23);
            this.buttonRemove.TabIndex = 7;
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonChange
            // 
            this.buttonChange.Location = new System.Drawing.Point(88, 208);
            this.buttonChange.Name = "buttonChange";
            this.buttonChange.Size = new System.Drawing.Size(75, 23);
            this.buttonChange.TabIndex = 6;
            this.buttonChange.Text = "Change";
            this.buttonChange.Click += new System.EventHandler(this.buttonChange_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(8, 208);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonAdd.TabIndex = 5;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // labelDescription
            // 
            this.labelDescription.Location = new System.Drawing.Point(128, 69);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(115, 23);
            this.labelDescription.TabIndex = 12;
            this.labelDescription.Text = "Description:";
            this.labelDescription.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxName
            // 
            this.textBoxName.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxName.Location = new System.Drawing.Point(266, 48);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(208, 21);
            this.textBoxName.TabIndex = 0;
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            this.textBoxName.Leave += new System.EventHandler(this.textBoxName_Leave);
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(160, 46);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(83, 23);
            this.labelName.TabIndex = 13;
            this.labelName.Text = "Name:";
            this.labelName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelExistingProperties
            // 
            this.labelExistingProperties.Location = new System.Drawing.Point(4, 17);
            this.labelExistingProperties.Name = "labelExistingProperties";
            this.labelExistingProperties.Size = new System.Drawing.Size(239, 12);
            this.labelExistingProperties.TabIndex = 14;
            this.labelExistingProperties.Text = "Identifier and Global-Property look-up:";
            this.labelExistingProperties.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxExistingProperties
            // 
            this.comboBoxExistingProperties.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxExistingProperties.Location = new System.Drawing.Point(266, 16);
            this.comboBoxExistingProperties.Name = "comboBoxExistingProperties";
            this.comboBoxExistingProperties.Size = new System.Drawing.Size(208, 20);
            this.comboBoxExistingProperties.TabIndex = 8;
            this.comboBoxExistingProperties.SelectedIndexChanged += new System.EventHandler(this.comboBoxExistingProperties_SelectedIndexChanged);
            // 
            // buttonCancel
            // 
            this.buttonCancel.AutoSize = true;
            this.buttonCancel.Location = new System.Drawing.Point(391, 248);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(99, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel Changes";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.buttonCancel.Enter += new System.EventHandler(this.buttonCancel_Enter);
            // 
            // buttonOK
            // 
            this.buttonOK.AutoSize = true;
            this.buttonOK.Location = new System.Drawing.Point(186, 248);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(99, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "Submit Changes";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            this.buttonOK.Enter += new System.EventHandler(this.buttonOK_Enter);
            // 
            // buttonSave
            // 
            this.buttonSave.AutoSize = true;
            this.buttonSave.Location = new System.Drawing.Point(290, 248);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(96, 23);
            this.buttonSave.TabIndex = 3;
            this.buttonSave.Text = "Save Changes";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            this.buttonSave.Enter += new System.EventHandler(this.buttonSave_Enter);
            // 
            // buttonViewChanges
            // 
            this.buttonViewChanges.AutoSize = true;
            this.buttonViewChanges.Location = new System.Drawing.Point(85, 248);
            this.buttonViewChanges.Name = "buttonViewChanges";
            this.buttonViewChanges.Size = new System.Drawing.Size(96, 23);
            this.buttonViewChanges.TabIndex = 1;
            this.buttonViewChanges.Text = "View Changes";
            this.buttonViewChanges.Click += new System.EventHandler(this.buttonViewChanges_Click);
            this.buttonViewChanges.Enter += new System.EventHandler(this.buttonViewChanges_Enter);
            // 
            // ApedIdentifiersAndGlobalPropertiesManagerCtl
            // 
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupBoxPropBox);
            this.Controls.Add(this.buttonViewChanges);
            this.Name = "ApedIdentifiersAndGlobalPropertiesManagerCtl";
            this.Size = new System.Drawing.Size(503, 280);
            this.Load += new System.EventHandler(this.ApedIdentifiersAndGlobalPropertiesManagerCtl_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ApedIdentifiersAndGlobalPropertiesManagerCtl_Paint);
            this.Click += new System.EventHandler(this.ApedIdentifiersAndGlobalPropertiesManagerCtl_Click);
            this.Leave += new System.EventHandler(this.ApedIdentifiersAndGlobalPropertiesManagerCtl_Leave);
            this.groupBoxPropBox.ResumeLayout(false);
            this.groupBoxPropBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Get / set the apriori connection database
        /// </summary>
        public IDatabase Database
        {
            get
            {
                return myDatabase;
            }
            // Setting this alone loads nothing. SetDatabase also needs the APED database and fills
            // the lists and controls.
            set
            {
                myDatabase = value;
            }
        }

        /// <summary>
        /// Get/Set boolean value for Any Pending Changes.
        /// </summary>
        public bool bPendingChanges
        {
            get
            {
                return mybPendingChanges;
            }
            // The control writes the backing field only in buttonCancel_Click, so callers can read
            // whether records existed when Cancel closed the form.
            set
            {
                mybPendingChanges = value;
            }
        }
        #region Methods


        /// <summary>
        /// Set the apriori database and the APED database
        /// </summary>
        /// <param name="database">APriori global database</param>
        /// <param name="apedDatabase">APED database</param>
        public void SetDatabase(IDatabase database,IApedDatabase apedDatabase)
        {
            myDatabase = database;
            myApedDatabase = apedDatabase;
			// Reloads identifiers and properties from the apriori database when the APED database
			// has no global list yet or its bGlobals flag requests a refresh. Both lists are
			// nulled first so the ApedUtils calls start empty. Both flags are then cleared, so the
			// next SetDatabase reuses what was loaded.
			if(myApedDatabase.GlobalProperties == null || myApedDatabase.bGlobals)
			{
				myApedDatabase.GlobalProperties = null;
				myApedDatabase.PropertiesAndParameters = null;
				ApedUtils.GetAllIdentifiers(myDatabase, myApedDatabase);
				ApedUtils.GetAllProperties(myDatabase, myApedDatabase);
				myApedDatabase.bGlobals = false;
				myApedDatabase.bProperties = false;
			}
            // A repeated SetDatabase call starts from an empty working list instead of merging
            // into the previous one.
            if (myGlobalProperties != null)
            {
                myGlobalProperties.Clear();
            }
            else
            {
                myGlobalProperties = new SortedList();
            }

			// Step 1: Get a list of all identifiers and global properties from APED database.
			if (myApedDatabase.GlobalProperties != null)
			{
				// The database list is read as a SortedList. Only entries flagged bIdentifier or
				// bGlobal are copied, so plain properties and parameters are not brought into this
				// control.
				SortedList temp = (SortedList)myApedDatabase.GlobalProperties;
				for (int i=0; i<temp.Count; i++)
				{
					string aKey = temp.GetKey(i).ToString();
					IApedProperty apedProperty = (IApedProperty)temp[aKey];
					if (apedProperty.bIdentifier || apedProperty.bGlobal)
						myGlobalProperties.Add(aKey, apedProperty);
				}
			}

			// Step 2: Get a list of all changed properties from APED database.
			if (myApedDatabase.AllChangedProperties != null)
			{
				// Keeps a reference to the database's pending list itself. The later merges in
				// CreateAndSaveApedPropertyChange and the removals in RemoveAnyValueWithName
				// therefore change the database's list directly.
				myAllChangedProperties = (SortedList)myApedDatabase.AllChangedProperties;
				if (myAllChangedProperties.Count > 0)
				{
					for (int i = 0; i < myAllChangedProperties.Count; i++)
					{
						IApedPropertyChange apedPropertyChange =
							(IApedPropertyChange)myAllChangedProperties.GetByIndex(i);
						// Only Property-type changes carry an IApedProperty in Value. Value-type
						// changes are skipped when building the working list.
						if (apedPropertyChange.Type == ApedPropertyChangeType.Property)
						{
							IApedProperty apedProperty =
								(IApedProperty)apedPropertyChange.Value;
							if (apedProperty.bIdentifier || apedProperty.bGlobal)
							{
								// A pending change replaces the stored entry of the same name, so
								// the look-up shows the edited state. For example, a stored FOO
								// with description Old and a pending FOO with description New
								// leaves FOO showing New.
								if (!myGlobalProperties.ContainsKey(apedProperty.Name))
									myGlobalProperties.Add(apedProperty.Name, apedProperty);
								else
								{
									int index = myGlobalProperties.IndexOfKey(apedProperty.Name);
									myGlobalProperties.SetByIndex(index, apedProperty);
								}
							}
						}
					}
				}
			}

			// Step 3: Get existing identifiers and global properties.
			FillExistingProperties();

			// Step 4: Other controls initialization.
            SetPropertyType3();
            // Puts the type list in new-entry mode with both choices and the value combo in
            // selector mode. The status is fixed to User, since entries made here are user
            // entries. Change and Remove stay off until a look-up entry is picked.
            SetPropertyValue1();
            textBoxStatus.Text = "User";
            textBoxStatus.Enabled = false;
			buttonChange.Enabled = false;
			buttonRemove.Enabled = false;
        }
        #endregion



        #region Private Methods
        /// <summary>
        /// Set the list of property type1. 
        /// </summary>
        private void SetPropertyType1()
        {
            // Narrows the type list to a blank item plus Identifier, so the list matches an
            // identifier being shown. The combo itself is disabled for existing entries.
            comboBoxType.Items.Clear();
            comboBoxType.Items.Add("");
            comboBoxType.Items.Add("Identifier");
        }

        /// <summary>
        /// Set the list of property type2. 
        /// </summary>
        private void SetPropertyType2()
        {
            // Narrows the type list to a blank item plus Global property, for showing an existing
            // global property.
            comboBoxType.Items.Clear();
            comboBoxType.Items.Add("");
            comboBoxType.Items.Add("Global property");
        }

        /// <summary>
        /// Set the list of property type3. 
        /// </summary>
        private void SetPropertyType3()
        {
            // Offers both types for a new entry. The blank first item is what ValidateInput treats
            // as no type chosen.
            comboBoxType.Items.Clear();
            comboBoxType.Items.Add("");
            comboBoxType.Items.Add("Identifier");
            comboBoxType.Items.Add("Global property");
        }

        /// <summary>
        /// Set the list of property value1.
        /// </summary>
        private void SetPropertyValue1()
        {
            // Turns the value combo into the single/multiple selector. The blank first item lets
            // ValidateInput detect an identifier with no choice made, and lets a global property
            // stay blank.
            comboBoxElements.Items.Clear();
            comboBoxElements.Items.Add("");
            comboBoxElements.Items.Add("Single value");
            comboBoxElements.Items.Add("Multiple values");
        }

        /// <summary>
        /// Set the list of property value2.
        /// </summary>
        private void SetPropertyValue2()
        {
            comboBoxElements.Items.Clear();
            // With no value lists at all the combo is emptied and disabled. The Change and Remove
            // buttons are left as they were.
            if (myOldValues == null && myNewValues == null)
            {
                comboBoxElements.Enabled = false;
                return;
            }
            comboBoxElements.Enabled = true;
            // New values are listed first, upper-cased. They enable Remove, which in
            // buttonRemove_Click then discards only those added values.
            if (myNewValues != null)
            {
                // This is a sorted-list
                myNewValues.Sort();
                // Sorting works on the property's own NewValues list, since myNewValues refers to
                // it, so the property's list is reordered in place.
                foreach(string newValue in myNewValues)
                    comboBoxElements.Items.Add(newValue.ToUpperInvariant());
                buttonRemove.Enabled = true;
            }
            else
            {
                buttonRemove.Enabled = false;
            }

            if (myOldValues != null)
            {
                // The first time only, myOldValues is replaced by an upper-cased copy. The
                // property's OldValues list keeps its own case, and the field no longer refers to
                // it.
                if (!mybUpper)
                {
                    ArrayList newOldValues = new ArrayList();
                    foreach(string oldValue in myOldValues)
                        newOldValues.Add(oldValue.ToUpperInvariant());
                    myOldValues = newOldValues;
                    mybUpper = true;
                }

                myOldValues.Sort();
                foreach(string oldValue in myOldValues)
                    comboBoxElements.Items.Add(oldValue.ToUpperInvariant());
            }
            // Change is only turned on here, never off, so it stays in whatever state the caller
            // left it when the combo is empty.
            if(comboBoxElements.Items.Count > 0)
            {
                buttonChange.Enabled = true;
            }
            // Selects the first item, which is the first new value in sorted order when there are
            // any new values.
            comboBoxElements.SelectedIndex = 0;
        }

        /// <summary>
        /// Disable all controls on the form.
        /// </summary>
        private void DisableAll()
        {
            // Locks the entry fields for System entries and entries marked Remove. Callers set the
            // buttons themselves.
            textBoxName.Enabled = false;
            textBoxDescription.Enabled = false;
            comboBoxType.Enabled = false;
            comboBoxElements.Enabled = false;
        }

        /// <summary>
        /// Enable all controls on the form.
        /// </summary>
        private void EnableAll()
        {
            // Unlocks the entry fields. Callers showing an existing entry then lock the name box
            // and the type combo again.
            textBoxName.Enabled = true;
            textBoxDescription.Enabled = true;
            comboBoxType.Enabled = true;
            comboBoxElements.Enabled = true;
        }

        /// <summary>
        /// Clean up all controls on the form, and set back to default values.
        /// </summary>
        private void ClearUpAll()
        {
            comboBoxExistingProperties.Text = "";
            textBoxName.Text = "";
            textBoxDescription.Text = "";
            comboBoxType.Text = "";
            comboBoxElements.Text = "";
            // Only the value combo loses its items here. The type and look-up lists keep theirs
            // and are refilled by their own setters.
            comboBoxElements.Items.Clear();
        }

        /// <summary>
        /// Fill existing identifiers and global properties due to 
        /// property change.
        /// </summary>
        private void FillExistingProperties()
        {
            // Rebuilds the look-up list from the working list after each edit. The blank first
            // item is the new-entry choice handled by the else branch of the selection handler.
            // Entries marked Remove stay listed and show read-only when picked; entries marked
            // Delete were already taken out by UpdateExistingProperties.
            ClearUpAll();
            comboBoxExistingProperties.Items.Clear();
            comboBoxExistingProperties.Items.Add("");
            if (myGlobalProperties.Count > 0)
            {
                for (int i = 0; i < myGlobalProperties.Count; i++)
                    comboBoxExistingProperties.Items.Add(myGlobalProperties.GetKey(i));
            }
        }

        /// <summary>
        /// Update existing identifiers and global properties due to 
        /// property change.
        /// </summary>
        private void UpdateExistingProperties(IApedProperty apedCurrentProperty)
        {
            // Applies an edited entry to the working list by name. A null entry is ignored.
            if (apedCurrentProperty != null)
            {
                if (myGlobalProperties.ContainsKey(apedCurrentProperty.Name))
                {
                    // Delete is the flag for entries added in this session (see the rename in
                    // buttonChange_Click and buttonRemove_Click). Such an entry is dropped
                    // outright, together with every pending change filed under its name. Every
                    // other flag, including Remove, replaces the entry in place so a record can be
                    // built from it.
                    if (apedCurrentProperty.bProperty != ApedChangeType.Delete)
                    {
                        int index = myGlobalProperties.IndexOfKey(apedCurrentProperty.Name);
                        myGlobalProperties.SetByIndex(index,apedCurrentProperty);
                    }
                    else
                    {
                        myGlobalProperties.Remove(apedCurrentProperty.Name);
                        RemoveAnyValueWithName(apedCurrentProperty.Name);
                    }
                }
                else
                {
                    // A Delete for a name not in the list has nothing to drop. Any other flag
                    // inserts the entry, as for a new Add or the renamed target of a Change.
                    if (apedCurrentProperty.bProperty != ApedChangeType.Delete)
                    {
                        myGlobalProperties.Add(apedCurrentProperty.Name, apedCurrentProperty);
                    }
                }
            }
        }

        /// <summary>
        /// Validate user input, return to false if the format is invalid.
        /// </summary>
        public bool ValidateInput()
        {
            // The checks run in a fixed order and stop at the first failure. Each failure shows
            // one warning and moves focus to the field at fault. The order is name, name
            // characters, name first letter, description, description characters, description
            // first letter and case, type, then the single/multiple choice for identifiers.
            if (textBoxName.Text.Trim() == "")
            {
				MessageBox.Show("A name is required", "APED", MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
                textBoxName.Focus();
                return false;
            }
            // The out character starts as a space. If the reported character is a space, the
            // white-space message is shown instead of quoting the character.
            char cInvalidNameFirstChar = ' ';
            string sInvalidNameFirstCharMessage;
            if (ApedSharedMethods.IsAnySpecialCharacter(textBoxName.Text.Trim(), out cInvalidNameFirstChar))
            {
                if (cInvalidNameFirstChar == ' ')
                {
					MessageBox.Show("A name cannot contain a white space", "APED", MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
                }
                else
                {
                    sInvalidNameFirstCharMessage = "A name cannot contain " + "\"" + cInvalidNameFirstChar.ToString() + "\"";
					MessageBox.Show(sInvalidNameFirstCharMessage, "APED", MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
                }
				textBoxName.Focus();
				return false;
            }
            // The name must start with a letter. GetFirstLetter supplies the offending first
            // character for the message.
            char cInvalidFirstChar = ' ';
            if (!ApedSharedMethods.IsFirstALetter(textBoxName.Text.Trim()))
            {
                ApedSharedMethods.GetFirstLetter(textBoxName.Text.Trim(), out cInvalidFirstChar);
				MessageBox.Show("The name cannot begin with " + "\"" + cInvalidFirstChar.ToString() + "\"", "APED", MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
                textBoxName.Focus();
                return false;
            }
			if (textBoxDescription.Text.Trim() == "")
			{
				MessageBox.Show("The description for " + textBoxName.Text.ToString() + " is required", "APED", MessageBoxButtons.OK,
					MessageBoxIcon.Warning);				
				textBoxDescription.Focus();
				return false;
			}
			else
			{
                char cInvalidDescriptionFirstChar = ' ';
                // This character check uses the untrimmed description. The first-letter and
                // capital-letter checks below use the trimmed text, so leading spaces do not trip
                // those two.
                if (ApedSharedMethods.IsAnyNoWhiteSpaceSpecialCharacter(textBoxDescription.Text, out cInvalidDescriptionFirstChar))
                {
                    string sInvalidDescriptionFirstCharMessage;
                    sInvalidDescriptionFirstCharMessage = "The description cannot contain " + "\"" + cInvalidDescriptionFirstChar.ToString() + "\"";
					MessageBox.Show(sInvalidDescriptionFirstCharMessage, "APED", MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
					textBoxDescription.Focus();
					return false;
            	}
            	
                char cInvalidDescriptionNoWhiteFirstChar;
                if (!ApedSharedMethods.IsFirstALetter(textBoxDescription.Text.Trim()))
            	{
            	    cInvalidDescriptionNoWhiteFirstChar = ' ';
                    ApedSharedMethods.GetFirstLetter(textBoxDescription.Text.Trim(), out cInvalidDescriptionNoWhiteFirstChar);
					MessageBox.Show("The description cannot begin with " + "\"" + cInvalidDescriptionNoWhiteFirstChar.ToString() + "\"", "APED", MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
					textBoxDescription.Focus();
					return false;
				}
				
			    // The first letter of description HAS TO BE UPPER letter
			    if (!ApedSharedMethods.IsFirstAUpperLetter(textBoxDescription.Text.Trim()))
			    {
					MessageBox.Show("The description must begin with a capital letter", "APED", MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
					textBoxDescription.Focus();
					return false;
				}
			}
            // comboBoxType.Text is blank only while its blank first item is selected.
            if (comboBoxType.Text.Trim() == "")
            {
				MessageBox.Show("The type for " + textBoxName.Text.Trim().ToString() + " is required", "APED", MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				comboBoxType.Focus();
                return false;
            }

            // Only identifiers need the single/multiple choice. A global property is saved as
            // multi-valued when the combo is blank (see buttonAdd_Click).
            if (comboBoxType.Text.Trim() == "Identifier")
            {
                if (comboBoxElements.Text.Trim() == "")
                {
					MessageBox.Show("The selection for single value or multiple values" + comboBoxElements.Text.Trim().ToString() + " is required", "APED", MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
					comboBoxElements.Focus();
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Disable all controls on the form.
        /// </summary>
        private void DisableAll1()
        {
            textBoxName.Enabled = false;
            textBoxDescription.Enabled = false;
            comboBoxType.Enabled = false;
            comboBoxElements.Enabled = false;
            buttonAdd.Enabled = false;
            buttonChange.Enabled = false;
            buttonRemove.Enabled = false;
            buttonViewChanges.Enabled = false;
            buttonSave.Enabled = false;
            buttonOK.Enabled = false;
        }
        #endregion


        #region EventHandler and form controls

        private void ApedIdentifiersAndGlobalPropertiesManagerCtl_Click(object sender, System.EventArgs e)
        {
        }

        private void ApedIdentifiersAndGlobalPropertiesManagerCtl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
        }

        private void ApedIdentifiersAndGlobalPropertiesManagerCtl_Load(object sender, System.EventArgs e)
        {
        }

        private void ApedIdentifiersAndGlobalPropertiesManagerCtl_Leave(object sender, System.EventArgs e)
        {
        }

        private void textBoxName_Leave(object sender, System.EventArgs e)
        {
        }

        private void textBoxDescription_Leave(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Focus entering Cancel clears ApedGlobal.bCheck, while Submit, Save and View set it again
        /// on entry. The flag therefore reflects the most recently focused action button.
        /// </summary>
        private void buttonCancel_Enter(object sender, System.EventArgs e)
        {
            ApedGlobal.bCheck = false;
        }

        private void buttonOK_Enter(object sender, System.EventArgs e)
        {
            ApedGlobal.bCheck = true;
        }

        private void buttonSave_Enter(object sender, System.EventArgs e)
        {
            ApedGlobal.bCheck = true;
        }

        private void buttonViewChanges_Enter(object sender, System.EventArgs e)
        {
            ApedGlobal.bCheck = true;
        }

        private void comboBoxExistingProperties_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The selected item is the name key itself. The blank first item means start a new
            // entry and falls through to the else branch.
            string name = comboBoxExistingProperties.SelectedItem.ToString();
            if (name != "")
            {
                // The SortedList indexer returns null for a missing key, and then the field
                // loading below is skipped.
                IApedProperty apedProperty = (IApedProperty)myGlobalProperties[name];
                if (apedProperty != null)
                {
                    // Both value lists are reset before loading, so values from the previously
                    // shown entry never carry over.
                    myOldValues = null;
                    myNewValues = null;
                    textBoxName.Text = name;

                    if (apedProperty.Description != "")
                    {
                        textBoxDescription.Text = apedProperty.Description;
                    }
                    else
                    {
                        textBoxDescription.Text = "";
                    }

                    // bGlobal is tested before bIdentifier, so an entry with both flags shows as a
                    // global property. The type list is narrowed to that one choice.
                    if (apedProperty.bGlobal)
                    {
						SetPropertyType2();						
                        comboBoxType.Text = "Global property";
                    }
                    else if (apedProperty.bIdentifier)
                    {
						SetPropertyType1();
                        comboBoxType.Text = "Identifier";
                    }

                    string propertyStatus = apedProperty.Status;
                    // Only User entries get a suffix naming their pending change; for example, a
                    // User entry flagged Change shows User (changed). System entries show plain
                    // System, which the checks below use to lock the form.
                    if (propertyStatus == "User")
                    {
                        string sPrefix = "";
                        if (apedProperty.bProperty == ApedChangeType.Add)
                            sPrefix = "(added)";
                        else if (apedProperty.bProperty == ApedChangeType.Change)
                            sPrefix = "(changed)";
                        else if (apedProperty.bProperty == ApedChangeType.Remove)
                            sPrefix = "(removed)";
                        if (sPrefix != "")
                            propertyStatus = propertyStatus + " " + sPrefix;
                    }
                    textBoxStatus.Text = propertyStatus;


                    // With value lists the combo shows the values themselves through
                    // SetPropertyValue2. Otherwise it returns to the selector, where ElementCount
                    // 0 shows Multiple values and any other count shows Single value; for example,
                    // an entry with ElementCount 1 shows Single value.
                    if (apedProperty.OldValues != null ||
                        apedProperty.NewValues != null)
                    {
                        if (apedProperty.OldValues != null)
                        {
                            // These casts share the property's own lists, so sorting reorders the
                            // property's lists in place.
                            myOldValues = (ArrayList)apedProperty.OldValues;
                            myOldValues.Sort();
                        }
                        if (apedProperty.NewValues != null)
                        {
                            myNewValues = (ArrayList)apedProperty.NewValues;
                            myNewValues.Sort();
                        }
                        SetPropertyValue2();
                    }
                    else
                    {
                        myOldValues = null;
                        myNewValues = null;
                        SetPropertyValue1();
                        if (apedProperty.ElementCount == 0)
                            comboBoxElements.Text = "Multiple values";
                        else
                            comboBoxElements.Text = "Single value";
                    }
                }
                // The caption switches to New, so a later Add click clears the form for a fresh
                // entry instead of adding.
                buttonAdd.Text = "New";
                // System entries and entries already marked Remove are read-only. Other entries
                // can be edited, but the name stays locked unless the entry is a session Add with
                // no pending Value change filed under its name.
                if (textBoxStatus.Text == "System")
                {
                    DisableAll();
                    buttonRemove.Enabled = false;
                }
                else if (apedProperty.bProperty == ApedChangeType.Remove)
                {
                    DisableAll();
                    buttonRemove.Enabled = false;
                }
                else
                {
                    EnableAll();
                    textBoxName.Enabled = false;
                    buttonChange.Enabled = true;
                    buttonRemove.Enabled = true;
                    if (apedProperty.bProperty == ApedChangeType.Add && 
                        !IsAnyValueWithName(name))
                    {
                        textBoxName.Enabled = true;
                    }
                }
                // Entries with value lists keep Change and the value combo active even when
                // locked, because Change then opens the value dialog instead of editing fields.
                if (apedProperty.OldValues != null ||
                    apedProperty.NewValues != null)
                {
                    buttonChange.Enabled = true;
                    comboBoxElements.Enabled = true;
                }
                else if (textBoxStatus.Text == "System" ||
                    apedProperty.bProperty == ApedChangeType.Remove)
                {
                    buttonChange.Enabled = false;
                    comboBoxElements.Enabled = false;
                }
                // The type of an existing entry cannot be changed in this control.
                comboBoxType.Enabled = false;
            }
            else
            {
                // A blank selection resets the form to new-entry mode, like the New click on the
                // Add button. Unlike that path, it does not call SetPropertyType3 or
                // SetPropertyValue1.
                ClearUpAll();
                EnableAll();
                textBoxName.Focus();
                textBoxStatus.Text = "User";
                buttonAdd.Text = "Add";
                buttonChange.Enabled = false;
                buttonRemove.Enabled = false;
            }
        }

        /// <summary>
        /// Keeps Change and Remove in step with the name typed into the upper-casing name box. An
        /// existing System name turns both off. While the Add button reads New and is enabled, any
        /// other existing name turns both on, and an unknown name keeps Change on but turns Remove
        /// off.
        /// </summary>
        private void textBoxName_TextChanged(object sender, System.EventArgs e)
        {
            string name;
            if (textBoxName.Text != "")
            {
                name = textBoxName.Text.ToString();
                if (myGlobalProperties.ContainsKey(name))
                {
                    IApedProperty apedProperty = (IApedProperty)myGlobalProperties[name];
                    if (apedProperty.Status == "System")
                    {
                        if (buttonRemove.Enabled)
                            buttonRemove.Enabled = false;
                        if (buttonChange.Enabled)
                            buttonChange.Enabled = false;
                    }
                    else
                    {
                        if (buttonAdd.Text == "New" && buttonAdd.Enabled)
                        {
                            if (!buttonRemove.Enabled)
                                buttonRemove.Enabled = true;
                            if (!buttonChange.Enabled)
                                buttonChange.Enabled = true;
                        }
                    }
                }
                else
                {
                    if (buttonAdd.Text == "New" && buttonAdd.Enabled)
                    {
                        if (buttonRemove.Enabled)
                            buttonRemove.Enabled = false;
                        if (!buttonChange.Enabled)
                            buttonChange.Enabled = true;
                    }
                }
            }
		}

        private void textBoxDescription_TextChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Choosing Global property blanks and disables the single/multiple choice, so the entry is
        /// saved with ElementCount 0 and type TextList. Choosing Identifier changes nothing here.
        /// </summary>
        private void comboBoxType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string type = comboBoxType.Text;
            if (type == "Identifier")
            {
            }
            else if (type == "Global property")
            {
                comboBoxElements.Text = "";
                comboBoxElements.Enabled = false;
            }
        }

        /// <summary>
        /// Acts only for the name COMPCLASS. Picking a value listed in GlobalControl.CClassList
        /// shows status System, and any other value shows User (added). For other names the status
        /// is untouched.
        /// </summary>
        private void comboBoxElements_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string name = textBoxName.Text.Trim().ToString();
            if (name != "")
            {
                string type = comboBoxElements.SelectedItem.ToString();
                if (type != "")
                {
                    if (name == "COMPCLASS")
                    {
                        if (GlobalControl.CClassList.Contains(type))
                        {
                            textBoxStatus.Text = "System";
                        }
                        else
                        {
                            textBoxStatus.Text = "User (added)";
                        }
                    }
                }
            }
        }

        private void textBoxStatus_TextChanged(object sender, System.EventArgs e)
        {
        }

        private void buttonAdd_Click(object sender, System.EventArgs e)
        {
            // The button has two modes keyed off its caption. New resets the form for input and
            // switches the caption to Add; Add validates the fields and stages a new entry.
            if (buttonAdd.Text == "New")
            {
                ClearUpAll();
                EnableAll();
                SetPropertyType3();
                SetPropertyValue1();
                textBoxName.Focus();
                textBoxStatus.Text = "User";
                buttonAdd.Text = "Add";
                buttonChange.Enabled = false;
                buttonRemove.Enabled = false;
            }
            else
            {
                // ValidateInput runs only in Add mode and shows its own warning when it fails.
                if (buttonAdd.Text == "Add" && ValidateInput())
                {
                    string tempName = textBoxName.Text.Trim().ToString();
                    string propertyType = comboBoxType.SelectedItem.ToString();
                    string existingType = "";
                    // The name is checked against the working list, all pending changes and every
                    // property in the APED database. A new identifier therefore cannot reuse the
                    // name of a plain property or parameter either.
                    if (IsNameAlreadyExisted(tempName, out existingType))
                    {
						string sError = tempName + " already exists as " + existingType;
						MessageBox.Show(sError, "Add", MessageBoxButtons.OK,
							MessageBoxIcon.Warning);
						textBoxName.Focus();
                        return;
                    }
                    
                    myPropName = tempName;
                    myPropDescription = textBoxDescription.Text.ToString();
                    myPropStatus = "User";

                    // Single value gives ElementCount 1 with type Text. Multiple values, or a
                    // blank choice as used for global properties, gives ElementCount 0 with type
                    // TextList.
                    if (comboBoxElements.Text == "Single value")
                    {
                        myPropElements = 1;
                        myPropType = ApedDataType.Text;
                    }
                    else if (comboBoxElements.Text == "Multiple values" ||
                        comboBoxElements.Text == "")
                    {
                        myPropElements = 0;
                        myPropType = ApedDataType.TextList;
                    }

                    //attributes
                    IApedProperty propertyItem = new ApedProperty();
                    propertyItem.Name = myPropName;
                    propertyItem.Description = myPropDescription;
                    propertyItem.DataType = myPropType;
                    propertyItem.InteractionType = ApedInteractionType.Unary;
                    propertyItem.ElementCount = myPropElements;
                    propertyItem.Status = myPropStatus;
  
                    propertyItem.bProperty = ApedChangeType.Add;
                    // The type text decides which of the two flags is set. The check in
                    // SetDatabase and the look-up labels rely on exactly one of them being set.
                    if (propertyType == "Identifier")
                    {
                        propertyItem.bIdentifier = true;
                    }
                    else if (propertyType == "Global property")
                    {
                        propertyItem.bGlobal = true;
                    }
                    
                    // mybChange means the change records must be rebuilt. The entry goes into the
                    // working list, then the look-up list is refilled and the fields cleared, with
                    // the caption left as Add for further entries.
                    mybChange = true;
                    UpdateExistingProperties(propertyItem);
                    FillExistingProperties();
                    ClearUpAll();
                }
            }
        }

        private void buttonChange_Click(object sender, System.EventArgs e)
        {
            // The look-up selection, not the name box, identifies the entry being changed. With
            // nothing selected, or with a name no longer in the working list, the click does
            // nothing.
            string existingName = comboBoxExistingProperties.Text.Trim();
            if (existingName == "")
            {
                return;
            }
            if (!myGlobalProperties.ContainsKey(existingName))
            {
                return;
            }

            string currentName = textBoxName.Text.Trim().ToString();
            // Looked up by the typed name. If that entry has value lists, the click opens the
            // value dialog instead of editing fields, before any validation runs.
            IApedProperty selectedProperty = (IApedProperty)myGlobalProperties[currentName];
            
            if (selectedProperty != null &&
                (selectedProperty.OldValues != null ||
                selectedProperty.NewValues != null))
            {
                ShowGlobalPropertyForm(selectedProperty);
                return;
            }
            // If Add a new one, need to check validation of the textboxes.
            if (ValidateInput())
            {
                string propertyType = comboBoxType.SelectedItem.ToString();
                // Only a rename needs the collision check; keeping the same name would otherwise
                // find the entry itself.
                if (currentName != existingName)
                {
                    string existingType = "";
                    if (IsNameAlreadyExisted(currentName, out existingType))
                    {
                        string sError = currentName + " already exists as " + existingType;
                        MessageBox.Show(sError, "Add", MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                        textBoxName.Focus();
                        return;
                    }
                }

                // From here on, selectedProperty is the entry chosen in the look-up.
                // targetProperty is a fresh object holding the edited fields plus the original's
                // database link and type flags.
                selectedProperty = (IApedProperty)myGlobalProperties[existingName];
                myPropDescription = textBoxDescription.Text.Trim().ToString();

                if (comboBoxElements.Text == "Single value")
                {
                    myPropElements = 1;
                    myPropType = ApedDataType.Text;
                }
                else if (comboBoxElements.Text == "Multiple values" ||
                    comboBoxElements.Text == "")
                {
                    myPropElements = 0;
                    myPropType = ApedDataType.TextList;
                }
                myPropStatus = "User";

                IApedProperty targetProperty = new ApedProperty();
                targetProperty.Name = currentName;
                targetProperty.Description = myPropDescription;
                targetProperty.DataType = myPropType;
                targetProperty.InteractionType = ApedInteractionType.Unary;
                targetProperty.ElementCount = myPropElements;
                targetProperty.Status = myPropStatus;

                targetProperty.Property = selectedProperty.Property;
                targetProperty.bIdentifier = selectedProperty.bIdentifier;
                targetProperty.bGlobal = selectedProperty.bGlobal;

                // An entry added in this session has no database row, so it stays an Add. A rename
                // deletes the old entry, along with its pending changes, and inserts the new one
                // under the new name.
                if (selectedProperty.bProperty == ApedChangeType.Add)
                {
                    targetProperty.bProperty = ApedChangeType.Add;
                    if (currentName != existingName)
                    {
                        selectedProperty.bProperty = ApedChangeType.Delete;
                        UpdateExistingProperties(selectedProperty);
                        UpdateExistingProperties(targetProperty);
                        mybChange = true;
                        FillExistingProperties();
                        ClearUpAll();
                        buttonAdd.Text = "Add";
                        buttonChange.Enabled = false;
                        buttonRemove.Enabled = false;
                    }
                    else
                    {
                        // SetAttributeChangedFlags records on targetProperty how it differs from
                        // the selected entry. If no attribute is reported changed, a DataType
                        // difference, Text versus TextList, still counts as an edit.
                        ApedSharedMethods.SetAttributeChangedFlags(targetProperty, selectedProperty);
                        if (!ApedSharedMethods.IsAnyAttributeChanged(targetProperty))
                        {
                            // Make sure whether value is changed.
                            if (targetProperty.DataType == selectedProperty.DataType)
                            {
                                // Nothing differs, so the user is told and nothing is staged.
                                MessageBox.Show("No field is changed for " + textBoxName.Text.Trim().ToString(),
                                    "APED", MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                                textBoxName.Focus();
                                return;
                            }
                            else
                            {
                                mybChange = true;
                                UpdateExistingProperties(targetProperty);
                                FillExistingProperties();
                                ClearUpAll();
                                buttonAdd.Text = "Add";
                                buttonChange.Enabled = false;
                                buttonRemove.Enabled = false;
                            }
                        }
                        else
                        {
                            mybChange = true;
                            UpdateExistingProperties(targetProperty);
                            FillExistingProperties();
                            ClearUpAll();
                            buttonAdd.Text = "Add";
                            buttonChange.Enabled = false;
                            buttonRemove.Enabled = false;
                        }
                    }
                }
                else
                {
                    // An entry from the database becomes a Change. On a rename, the old entry is
                    // marked Remove rather than Delete, so it stays listed and gets a Remove
                    // record, and the new entry carries OldName. For example, renaming FOO to BAR
                    // leaves FOO flagged Remove and adds BAR flagged Change with OldName FOO.
                    ApedSharedMethods.SetAttributeChangedFlags(targetProperty, selectedProperty);
                    if (ApedSharedMethods.IsAnyAttributeChanged(targetProperty))
                    {
                        targetProperty.bProperty = ApedChangeType.Change;
                        if (currentName != existingName)
                        {
                            selectedProperty.bProperty = ApedChangeType.Remove;
                            UpdateExistingProperties(selectedProperty);
                            targetProperty.OldName = existingName;
                        }
                        UpdateExistingProperties(targetProperty);
                        mybChange = true;
                        FillExistingProperties();
                        ClearUpAll();
                        buttonAdd.Text = "Add";
                        buttonChange.Enabled = false;
                        buttonRemove.Enabled = false;
                    }
                    else
                    {
                        // Make sure whether value is changed.
                        if (targetProperty.DataType == selectedProperty.DataType)
                        {
                            MessageBox.Show("No field is changed for " + textBoxName.Text.Trim().ToString(),
                                "APED", MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                            textBoxDescription.Focus();
                            return;
                        }
                        else
                        {
                            // A DataType-only edit is staged the same way as an attribute edit,
                            // including the rename handling.
                            targetProperty.bProperty = ApedChangeType.Change;
                            if (currentName != existingName)
                            {
                                selectedProperty.bProperty = ApedChangeType.Remove;
                                UpdateExistingProperties(selectedProperty);
                                targetProperty.OldName = existingName;
                            }
                    
                            UpdateExistingProperties(targetProperty);
                            mybChange = true;
                            FillExistingProperties();
                            ClearUpAll();
                            buttonAdd.Text = "Add";
                            buttonChange.Enabled = false;
                            buttonRemove.Enabled = false;
                        }
                   }
                }
            }
        }

        private void ShowGlobalPropertyForm(IApedProperty apedProperty)
        {
            // The dialog writes the edited value list back to the property only on OK. Afterwards,
            // any new values mark the property as changed, and none returns it to NoChange.
            ApedCompClassValuesForm tempForm = new ApedCompClassValuesForm(apedProperty);
            if (tempForm != null)
            {
                tempForm.ShowDialog();
                if (apedProperty.NewValues != null)
                {
                    // myNewValues shares and sorts the property's own list, and SetPropertyValue2
                    // below rebuilds the value combo from it.
                    myNewValues = (ArrayList)apedProperty.NewValues;
                    myNewValues.Sort();

                    apedProperty.bProperty = ApedChangeType.Change;
                    apedProperty.bValue = ApedChangeType.Add;
                }
                else
                {
                    myNewValues = null;
                    apedProperty.bProperty = ApedChangeType.NoChange;
                    apedProperty.bValue = ApedChangeType.NoChange;
                }
                // The entry goes back into the working list and mybChange is set whatever the
                // dialog returned, so the next rebuild reflects the flags just assigned.
                UpdateExistingProperties(apedProperty);
                mybChange = true;
                SetPropertyValue2();
                this.Refresh();
            }
        }

        private void buttonRemove_Click(object sender, System.EventArgs e)
        {
            // The typed name is used as the key into the working list.
            myPropName = textBoxName.Text.Trim().ToString();
            if (myPropName != "")
            {
                IApedProperty apedProperty = (IApedProperty)myGlobalProperties[myPropName];
                string sCheckString = "";
                // Entries with added values get a narrower removal: only the added values are
                // discarded. Otherwise the whole entry is scheduled for removal, and the prompt
                // names the database alias.
                if (apedProperty.NewValues != null)
                {
                     sCheckString = "Are you sure you want to remove added values for " + myPropName + " in Database " + myDatabase.Alias + "? ";
                }
                else
                {
                     sCheckString = "Are you sure you want to permamnently remove " + myPropName + " and its values associated with all compounds in Database " + myDatabase.Alias + "? ";
                }

                DialogResult result = MessageBox.Show(sCheckString, "APED Warning",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Yes)
                {
                    // Discarding added values resets both flags to NoChange and turns Remove off,
                    // since nothing added remains. The entry stays shown, with its old values in
                    // the combo.
                    if (apedProperty.NewValues != null)
                    {
                        myNewValues = null;
                        apedProperty.NewValues = null;
                        apedProperty.bProperty = ApedChangeType.NoChange;
                        apedProperty.bValue = ApedChangeType.NoChange;
                        UpdateExistingProperties(apedProperty);
                        SetPropertyValue2();
                        buttonRemove.Enabled = false;
                    }
                    else
                    {
                        // An entry that only exists from this session is dropped through Delete,
                        // which also clears its pending changes.
                        if (apedProperty.bProperty == ApedChangeType.Add)
                        {
                            apedProperty.bProperty = ApedChangeType.Delete;
                            UpdateExistingProperties(apedProperty);
                        }
                        else
                        {
                            // For an unchanged database entry, NoChange is kept in bOldProperty;
                            // that is the flag an undo of the removal restores. For a pending
                            // Change, Name and Description are first put back to the linked
                            // object's values, so the entry is removed with its database fields.
                            if (apedProperty.bProperty == ApedChangeType.NoChange)
                            {
                                apedProperty.bOldProperty = apedProperty.bProperty;
                            }
                            else if (apedProperty.bProperty == ApedChangeType.Change)
                            {
                                ArrayList changedAttributes;
                                ApedSharedMethods.GetChangedAttributes(apedProperty, out changedAttributes);
                                if (changedAttributes.Count > 0)
                                {
                                    if (apedProperty.bIdentifier)
                                    {
                                        // Identifiers link an IIdentifier and global properties an
                                        // IProperty. Only Name and Description are put back; other
                                        // attribute kinds keep their edited values.
                                        IIdentifier identifier = (IIdentifier)apedProperty.Property;
                                        foreach (ApedAttributeType attributeType in changedAttributes)
                                        {
                                            switch (attributeType)
                                            {
                                                case ApedAttributeType.Name:
                                                    apedProperty.Name = identifier.Name;
                                                    apedProperty.bName = ApedChangeType.NoChange;
                                                    break;
                                                case ApedAttributeType.Description:
                                                    apedProperty.Description = identifier.Description;
                                                    apedProperty.bDescription = ApedChangeType.NoChange;
                                                    break;
                                                default:
                                                    break;
                                            }
                                        }
                                    }
                                    else if (apedProperty.bGlobal)
                                    {
                                        IProperty property = (IProperty)apedProperty.Property;
                                        foreach (ApedAttributeType attributeType in changedAttributes)
                                        {
                                            switch (attributeType)
                                            {
                                                case ApedAttributeType.Name:
                                                    apedProperty.Name = property.Name;
                                                    apedProperty.bName = ApedChangeType.NoChange;
                                                    break;
                                                case ApedAttributeType.Description:
                                                    apedProperty.Description = property.Description;
                                                    apedProperty.bDescription = ApedChangeType.NoChange;
                                                    break;
                                                default:
                                                    break;
                                            }
                                        }
                                    }
                                }
                            }
                            apedProperty.bProperty = ApedChangeType.Remove;
                            UpdateExistingProperties(apedProperty);
                        }

                        // Both removal paths refresh the look-up list and return the form to
                        // new-entry mode.
                        mybChange = true;
                        FillExistingProperties();
                        ClearUpAll();
                        buttonAdd.Text = "Add";
                        buttonChange.Enabled = false;
                        buttonRemove.Enabled = false;
                    }
                }
            }
        }

        private void buttonViewChanges_Click(object sender, System.EventArgs e)
        {
            // IsAnyPendingChanges first rebuilds the records if mybChange is set. Without local
            // records, the dialog still opens when ApedSharedMethods.IsAnyPropertyChanged reports
            // changes in the APED database. Undo requests from its tab come back through
            // OnUndoSelectedChange.
            if (IsAnyPendingChanges())
            {

				ApedViewChangesForm tempForm = new ApedViewChangesForm(myDatabase, myApedDatabase);
				tempForm.apedViewChangesTabCtl1.UndoSelectedIdentifiersAndGlobalProperties += new
					ApedClickEventHandler(this.OnUndoSelectedChange);
				tempForm.ShowDialog(this);
            }
            else
            {
                if (ApedSharedMethods.IsAnyPropertyChanged(myApedDatabase))
                {
                    ApedViewChangesForm tempForm1 = new ApedViewChangesForm(myDatabase, myApedDatabase);
                    tempForm1.apedViewChangesTabCtl1.UndoSelectedIdentifiersAndGlobalProperties += new
                        ApedClickEventHandler(this.OnUndoSelectedChange);
                    tempForm1.ShowDialog(this);
                }
                else
                {
                    MessageBox.Show(this, "Currently there are no pending changes",
                        "Clear Changes");
                }
            }
 
        }

        private void buttonSave_Click(object sender, System.EventArgs e)
        {
            // Save stages the records, clears local state and has ApedGlobal.DataManager update
            // the database node. The parent form is closed afterwards in both branches, including
            // when there was nothing to save.
            if (IsAnyPendingChanges())
            {
                OnSaveChangedPropertiesToApedDatabase();
                ApedGlobal.DataManager.Update(ApedUpdateType.Node, myApedDatabase.Name);
            }
            else
            {
                MessageBox.Show(this, "Currently there are no pending changes",
                    "No Changes");
            }
            this.ParentForm.Close();
        }

        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // Submission goes through ApedSubmitForm, and only its SubmitOKClicked event clears
            // local state and closes this form. If that event is not raised, the staged flags and
            // records stay as they were.
            if (IsAnyPendingChanges())
            {
                ApedSubmitForm sForm = new ApedSubmitForm(myDatabase, myApedDatabase);
                sForm.SubmitOKClicked += new ApedClickEventHandler(this.OnSubmitOKClicked);
                sForm.ShowDialog(this);
            }
            else
            {
                if (ApedSharedMethods.IsAnyPropertyChanged(myApedDatabase))
                {
                    ApedSubmitForm sForm = new ApedSubmitForm(myDatabase, myApedDatabase);
                    sForm.SubmitOKClicked += new ApedClickEventHandler(this.OnSubmitOKClicked);
                    sForm.ShowDialog(this);
                }
                else
                {
                    MessageBox.Show(this, "Currently there are no pending changes",
                        "No Changes");
                }
            }
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            // Cancel undoes nothing here. It rebuilds the records, stores whether any exist in
            // mybPendingChanges (read through bPendingChanges), and closes the parent form.
            if (IsAnyPendingChanges())
            {
                mybPendingChanges = true;
            }
            else
            {
                mybPendingChanges = false;
            }
			this.ParentForm.Close();
        }
        private void OnUndoSelectedChange(object sender, object changePropertyList)
        {
            // Forwards the view-changes tab's undo event. The payload must be a SortedList of
            // IApedUndoField entries.
            OnUndoSelectedChangedApedProperties(changePropertyList);
        }
        private void OnSubmitOKClicked(object sender, object changedPropertyList)
        {
            // After a submit, the local working and record lists are emptied and the node is
            // updated before closing. myAllChangedProperties is not touched.
            if (myGlobalProperties != null)
            {
                myGlobalProperties.Clear();
            }
            myChangedProperties.Clear();
            myOldValues = null;
            myNewValues = null;
            ApedGlobal.DataManager.Update(ApedUpdateType.Node, myApedDatabase.Name);
            this.ParentForm.Close();
        }

        /// <summary>
        /// Check whether there are any pending changes.
        /// </summary>
        public bool IsAnyPendingChanges()
        {
            // This method has a side effect: when mybChange is set, it rebuilds all change records
            // before counting. Calling it is what turns staged flags into records. It returns true
            // when this control holds at least one record.
            if (mybChange)
            {
                CreateAndSaveApedPropertyChange();
                mybChange = false;
            }
            if (myChangedProperties.Count > 0)
                return true;
            else
                return false;
        }


        /// <summary>
        /// Create and save APED property changes. These changes 
        /// are not saved to the APED database yet.
        /// </summary>
        public void CreateAndSaveApedPropertyChange()
        {
            // With an empty working list nothing happens, so earlier records stay in both lists.
            if (myGlobalProperties.Count > 0)
            {
                // This control's previous records are taken out of the shared list first, so each
                // run rebuilds them from the current flags. An entry that was Changed and has
                // since been undone to NoChange loses its record.
                RemoveChangedProperties();
                for (int i = 0; i < myGlobalProperties.Count; i++)
                {
                    IApedProperty apedGlobalProperty = (IApedProperty)myGlobalProperties.GetByIndex(i);
                    myPropName = apedGlobalProperty.Name;
                        // Only Add, Change and Remove produce records. NoChange entries produce
                        // none.
                        if (apedGlobalProperty.bProperty == ApedChangeType.Add ||
                            apedGlobalProperty.bProperty == ApedChangeType.Change ||
                            apedGlobalProperty.bProperty == ApedChangeType.Remove)
                        {
                            // Key and PropertyName are both the entry's name, and Value and
                            // ApedProperty both hold the entry itself, which is the shape
                            // SetDatabase reads back.
                            IApedPropertyChange apedPropChange = new ApedPropertyChange();
                            apedPropChange.Key = myPropName;
                            apedPropChange.PropertyName = myPropName;
                            apedPropChange.ApedProperty = apedGlobalProperty;
							apedPropChange.Value = apedGlobalProperty;
                            apedPropChange.Type = ApedPropertyChangeType.Property;
                            if (apedGlobalProperty.bProperty == ApedChangeType.Add)
                            {
                                apedPropChange.ChangeType = ApedChangeType.Add;
                            }
                            else if (apedGlobalProperty.bProperty == ApedChangeType.Change)
                            {
                                apedPropChange.ChangeType = ApedChangeType.Change;
                                ArrayList changedValues;
                                // GetChangedAttributes lists which attributes differ. When Value
                                // is among them, AllValues becomes the new values followed by the
                                // old ones; for example, new [B] and old [A, C] give [B, A, C].
                                // With only one list present, AllValues is that same list object.
                                ApedSharedMethods.GetChangedAttributes(apedGlobalProperty, out changedValues);
                                if (changedValues.Count > 0)
                                {
                                    apedPropChange.AttributeList = changedValues;
									foreach (ApedAttributeType attributeType in changedValues)
									{
										if (attributeType == ApedAttributeType.Value)
										{
											ArrayList myAllValues = new ArrayList();
                                            if (apedGlobalProperty.OldValues != null && 
                                                apedGlobalProperty.NewValues != null)
                                            {
                                                myAllValues.AddRange((ArrayList)apedGlobalProperty.NewValues);
                                                myAllValues.AddRange((ArrayList)apedGlobalProperty.OldValues);
                                            }
                                            else if (apedGlobalProperty.OldValues != null && 
                                                apedGlobalProperty.NewValues == null)
                                            {
                                                myAllValues = (ArrayList)apedGlobalProperty.OldValues;
                                            }
                                            else if (apedGlobalProperty.OldValues == null && 
                                                apedGlobalProperty.NewValues != null)
                                            {
                                                myAllValues = (ArrayList)apedGlobalProperty.NewValues;
                                            }
                                            if (myAllValues != null)
                                            {
                                                apedGlobalProperty.AllValues = myAllValues;
                                            }                                            
										}
									}
                                }
                            }
                            else if (apedGlobalProperty.bProperty == ApedChangeType.Remove)
                            {
                                apedPropChange.ChangeType = ApedChangeType.Remove;
                            }
                            // Records are keyed by name, so a second record for the same entry
                            // replaces the first.
                            if (!myChangedProperties.ContainsKey(apedPropChange.Key))
                                myChangedProperties.Add(apedPropChange.Key,apedPropChange);
                            else
                            {
                                int index = myChangedProperties.IndexOfKey(myPropName);
                                myChangedProperties.SetByIndex(index,apedPropChange);
                            }
                        }
                }
                // Merges into the APED database's pending list by key, replacing records of the
                // same name. If the control holds no list yet, it adopts the database's list. If
                // the database has none either, a new list is built and assigned back to the
                // database.
                if (myChangedProperties.Count > 0)
                {
					if (myAllChangedProperties == null)
					{
						if (myApedDatabase.AllChangedProperties != null)
						{
							myAllChangedProperties = (SortedList)myApedDatabase.AllChangedProperties;
							for (int i = 0; i < myChangedProperties.Count; i++)
							{
								IApedPropertyChange tempChange =
									(IApedPropertyChange)myChangedProperties.GetByIndex(i);
								if (!myAllChangedProperties.ContainsKey(tempChange.Key))
									myAllChangedProperties.Add(tempChange.Key, tempChange);
								else
								{
									int index = myAllChangedProperties.IndexOfKey(tempChange.Key);
									myAllChangedProperties.SetByIndex(index, tempChange);
								}
							}
						}
						else
						{
							myAllChangedProperties = new SortedList();
							for (int i = 0; i < myChangedProperties.Count; i++)
							{
								IApedPropertyChange tempChange =
									(IApedPropertyChange)myChangedProperties.GetByIndex(i);
								myAllChangedProperties.Add(tempChange.Key, tempChange);
							}
						
							myApedDatabase.AllChangedProperties = myAllChangedProperties;
						}
					}
					else
					{
						for (int i = 0; i < myChangedProperties.Count; i++)
						{
							IApedPropertyChange tempChange =
								(IApedPropertyChange)myChangedProperties.GetByIndex(i);
							if (!myAllChangedProperties.ContainsKey(tempChange.Key))
								myAllChangedProperties.Add(tempChange.Key, tempChange);
							else
							{
								int index = myAllChangedProperties.IndexOfKey(tempChange.Key);
								myAllChangedProperties.SetByIndex(index, tempChange);
							}
						}
					}
                }
            }
		}

		/// <summary>
		/// Remove APED property changes from myAllChangedProperties. 
		/// the changes should be stored in myChangedProperties.
		/// </summary>
		public void RemoveChangedProperties()
		{
			// Reverses this control's last merge: each key it recorded is removed from the shared
			// list, then the local records and shown value lists are cleared. Nothing happens when
			// there are no local records or no shared list.
			if (myAllChangedProperties != null && myChangedProperties.Count > 0)
			{
				for (int i = 0; i < myChangedProperties.Count; i++)
				{
					string tkey = myChangedProperties.GetKey(i).ToString();
					if (myAllChangedProperties.ContainsKey(tkey))
					{
						myAllChangedProperties.Remove(tkey);
					}
				}
				myChangedProperties.Clear();
				myOldValues = null;
				myNewValues = null;
			}
		}


		/// <summary>
		/// Create and save APED property changes. These changes 
		/// are not saved to the APED database yet.
		/// </summary>
		public void OnCreateAndSaveApedPropertyChange()
		{
			// Runs the same staging step as IsAnyPendingChanges, without the count, for callers
			// that only need the records brought up to date.
			if (mybChange)
			{
				CreateAndSaveApedPropertyChange();
				mybChange = false;
			}
		}
        /// <summary>
        /// Record the pending APED property changes and clear the local state.
        /// </summary>
        public void OnSaveChangedPropertiesToApedDatabase()
        {
			// The records stay in the shared APED list while local state is forgotten. Because
			// myChangedProperties is emptied, a later rebuild will not take these records back out
			// of the shared list.
			if (mybChange)
			{
				CreateAndSaveApedPropertyChange();
				mybChange = false;
			}
			if (myGlobalProperties != null)
			{
				myGlobalProperties.Clear();
			}
			myChangedProperties.Clear();
			myOldValues = null;
			myNewValues = null;
        }



        /// <summary>
        /// Cancel APED properties changes. For value changes, new attribute value
        /// need to be removed.
        /// </summary>
        public void OnCancelChangedApedProperties()
        {
            // Takes this control's records out of the shared list. The APED database's
            // GlobalProperties is then rebuilt from the working list with flags reset.
            if (myAllChangedProperties != null && myChangedProperties.Count > 0)
            {
                for (int i = 0; i < myChangedProperties.Count; i++)
                {
                    string tkey = myChangedProperties.GetKey(i).ToString();
                    IApedPropertyChange apedPropertyChange =
                        (IApedPropertyChange)myChangedProperties[tkey];
                    if (myAllChangedProperties.ContainsKey(tkey))
                    {
                        myAllChangedProperties.Remove(tkey);
                    }
                }
            }

            if (myGlobalProperties != null)
            {
				SortedList un = new SortedList();
				foreach (IApedProperty apedProperty in myGlobalProperties.Values)
				{
					// Session Adds are left out of the rebuilt list. Other flagged entries return
					// to NoChange and lose their added values.
					if (apedProperty.bProperty == ApedChangeType.Add)
						continue;
					if (apedProperty.bProperty != ApedChangeType.NoChange)
					{
                        apedProperty.bProperty = ApedChangeType.NoChange;

						// cleanup identifier/global property values
						if(apedProperty.NewValues != null)
						{
							apedProperty.NewValues = null;
							apedProperty.bValue = ApedChangeType.NoChange;
						}
					}
					un.Add(apedProperty.Name, apedProperty);
				}
				// The database's GlobalProperties becomes this new list, keyed by each entry's
				// current Name and holding only what the working list held. The working list is
				// then emptied.
				myApedDatabase.GlobalProperties = un;
                myGlobalProperties.Clear();
            }
            myChangedProperties.Clear();
            myOldValues = null;
            myNewValues = null;
        }

        /// <summary>
        /// Cancel specified APED properties changes. 
        /// </summary>
        public void OnUndoSelectedChangedApedProperties(object changedPropertyList)
        {
            // Each undo field names a property and, optionally, one field. An empty field undoes
            // the whole entry: a session Add is dropped and a Remove restores the flag saved in
            // bOldProperty.
            SortedList apedUndoFieldLists = (SortedList)changedPropertyList;
            string changeKey;
            string propertyName;
            string fieldName;
            if (apedUndoFieldLists.Count > 0)
            {
                for (int i = 0; i < apedUndoFieldLists.Count; i++)
                {
                    string tkey = apedUndoFieldLists.GetKey(i).ToString();
                    IApedUndoField apedUndoField =
                        (IApedUndoField)apedUndoFieldLists[tkey];
                    changeKey = apedUndoField.ChangeKey;
                    propertyName = apedUndoField.PropertyName;
                    // Undo fields for names not in the working list are skipped.
                    if (myGlobalProperties.ContainsKey(propertyName))
                    {
                        fieldName = apedUndoField.Field;
                        IApedProperty apedProperty = (IApedProperty)myGlobalProperties[propertyName];
                        int index = myGlobalProperties.IndexOfKey(propertyName);
                        if (fieldName == "")
                        {
                            if (apedProperty.bProperty == ApedChangeType.Add)
                            {
                                myGlobalProperties.Remove(propertyName);
                            }
                            else if (apedProperty.bProperty == ApedChangeType.Remove)
                            {
                                apedProperty.bProperty = apedProperty.bOldProperty;
                                myGlobalProperties.SetByIndex(index, apedProperty);
                            }
                        }
                        else
                        {
                            // Name and Description revert to the linked database object's values.
                            // Value is handled only for global properties and drops both the added
                            // values and the merged AllValues list.
                            if (apedProperty.bIdentifier)
                            {
                                IIdentifier tProperty = (IIdentifier)apedProperty.Property;
                                switch (fieldName)
                                {
                                    case "Name":
                                        apedProperty.Name = tProperty.Name;
                                        apedProperty.bName = ApedChangeType.NoChange;
                                        break;
                                    case "Description":
                                        apedProperty.Description = tProperty.Description;
                                        apedProperty.bDescription = ApedChangeType.NoChange;
                                        break;
                                }
                            }
                            else
                            {
                                IProperty gProperty = (IProperty)apedProperty.Property;
                                switch (fieldName)
                                {
                                    case "Name":
                                        apedProperty.Name = gProperty.Name;
                                        apedProperty.bName = ApedChangeType.NoChange;
                                        break;
                                    case "Description":
                                        apedProperty.Description = gProperty.Description;
                                        apedProperty.bDescription = ApedChangeType.NoChange;
                                        break;
                                    case "Value":
                                        apedProperty.bValue = ApedChangeType.NoChange;
                                        apedProperty.NewValues = null;
                                        apedProperty.AllValues = null;
                                        break;
                                }
                            }
                            // When no attribute differs any more, the entry returns to NoChange,
                            // so the rebuild below drops its record.
                            ArrayList changedAttributes;
                            ApedSharedMethods.GetChangedAttributes(apedProperty, out changedAttributes);
                            if (changedAttributes.Count == 0)
                            {
                                apedProperty.bProperty = ApedChangeType.NoChange;
                            }
                            myGlobalProperties.SetByIndex(index, apedProperty);
                        }
                    }
                }
                // The records are rebuilt straight away without checking mybChange, and the
                // look-up list is refilled to show the reverted state.
                CreateAndSaveApedPropertyChange();
                FillExistingProperties();
            }
        }

        /// <summary>
        /// Check whether an APED property is already changed and existed in the APED
        /// database by name.
        /// </summary>
        public bool IsAnyValueWithName(string name)
        {
            // Returns true when the shared list holds a Value-type change filed under this
            // property name. The selection handler uses it to keep a session-added entry's name
            // locked once values refer to it.
            if (myAllChangedProperties != null)
            {
                if (myAllChangedProperties.Count > 0)
                {
                    for (int i = 0; i < myAllChangedProperties.Count; i++)
                    {
                        IApedPropertyChange apedPropertyChange =
                            (IApedPropertyChange)myAllChangedProperties.GetByIndex(i);
                        if (apedPropertyChange.Type == ApedPropertyChangeType.Value)
                        {
                            if (name == apedPropertyChange.PropertyName.ToString())
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Remove all APED properties changes by name in the APED database which is
        /// removed in this change.
        /// </summary>
        public void RemoveAnyValueWithName(string name)
        {
            // Matching keys are collected first and removed afterwards, since removing from a
            // SortedList while indexing through it would shift positions. A record matches when
            // its key equals the name or when its PropertyName does, so value records filed under
            // other keys are removed too.
            ArrayList key = new ArrayList();
            if (myAllChangedProperties != null)
            {
                if (myAllChangedProperties.Count > 0)
                {
                    for (int i = 0; i < myAllChangedProperties.Count; i++)
                    {
                        IApedPropertyChange apedPropertyChange =
                            (IApedPropertyChange)myAllChangedProperties.GetByIndex(i);
                        if (name == apedPropertyChange.Key.ToString())
                        {
                            if (!key.Contains(name))
                                key.Add(name);
                        }
                        else
                        {
                            if ( (name == apedPropertyChange.PropertyName.ToString()) &&
                                !key.Contains(apedPropertyChange.Key.ToString()))
                            {
                                key.Add(apedPropertyChange.Key.ToString());
                            }
                        }
                    }
                    if (key.Count > 0)
                    {
                        foreach (string keyString in key)
                        {
                            if (myAllChangedProperties.ContainsKey(keyString))
                            {
                                myAllChangedProperties.Remove(keyString);
                            }
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Check whether name already exists in the identifier and global properties
		/// list or in the pending changes. Return the property type.
		/// </summary>
		public bool IsNameAlreadyExisted(string name,out string nameType)
		{
            // Checks three sources in order and returns at the first hit: the working list, then
            // the shared pending changes, then every property in the APED database. nameType gets
            // a readable label for the warning, or stays empty.
            nameType = "";
			if (myGlobalProperties != null)
			{
				if (myGlobalProperties.ContainsKey(name))
				{
					IApedProperty apedProperty = (IApedProperty)myGlobalProperties[name];
                    if (apedProperty.bIdentifier)
                    {
                        nameType = "Identifier";
                    }
                    else if (apedProperty.bGlobal)
                    {
                        // nameType stays empty for a working entry with neither flag set.
                        nameType = "Global Property";
                    }
					return true;
				}
			}
			if (myAllChangedProperties != null)
			{
				if (myAllChangedProperties.ContainsKey(name))
				{
					IApedPropertyChange apedPropertyChange = (IApedPropertyChange)
						myAllChangedProperties[name];
					// A match on a Value-type record still returns true, with nameType left empty.
					if (apedPropertyChange.Type == ApedPropertyChangeType.Property)
					{
						IApedProperty apedProperty =
							(IApedProperty)apedPropertyChange.Value;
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
								// For plain properties, the label comes from the linked
								// IProperty's interaction. When there is no link, it comes from
								// the entry's own InteractionType; for example, Binary gives
								// Binary Parameter.
								IProperty property = (IProperty)apedProperty.Property;
								if (property == null)
								{
                                    switch(apedProperty.InteractionType)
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
                                        case (InteractionType)eInteraction.PURE:
                                            nameType = "Pure Property";
                                            break;
                                        case (InteractionType)eInteraction.BINARY:
                                            nameType = "Binary Parameter";
                                            break;
                                        case (InteractionType)eInteraction.TERNARY:
                                            nameType = "Ternary Parameter";
                                            break;
                                        case (InteractionType)eInteraction.PAIR:
                                            nameType = "Pair Parameter";
                                            break;
                                    }
                                }
							}
						}
					}
					return true;
				}
			}
			// AllProperties is read as a SortedList keyed by name, and the labels follow the same
			// rules as for pending changes.
			if (myApedDatabase.AllProperties != null)
			{
				SortedList temp = (SortedList)myApedDatabase.AllProperties;
				if (temp.ContainsKey(name))
				{
					IApedProperty apedProperty = (IApedProperty)temp[name];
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
								switch(apedProperty.InteractionType)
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
									case (InteractionType)eInteraction.PURE:
										nameType = "Pure Property";
										break;
									case (InteractionType)eInteraction.BINARY:
										nameType = "Binary Parameter";
										break;
									case (InteractionType)eInteraction.TERNARY:
										nameType = "Ternary Parameter";
										break;
									case (InteractionType)eInteraction.PAIR:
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
        /// Clean the current changes.
        /// </summary>
        public void OnCleanChangedProperties()
        {
            // Forgets local state without touching the shared change list or the database. Unlike
            // OnSaveChangedPropertiesToApedDatabase, it does not stage pending flags first.
            if (myGlobalProperties != null)
            {
                myGlobalProperties.Clear();
            }
            myChangedProperties.Clear();
            myOldValues = null;
            myNewValues = null;
        }


        #endregion

    }
}
