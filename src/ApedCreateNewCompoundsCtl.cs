/*
 * Provides a wizard panel where the user enters a name, an alias and an optional CAS number for
 * each new compound, checks them, and collects accepted entries in a SortedList keyed by name.
 * Leaving a text box checks its value against the entries already collected and, when the database
 * supports compounds, looks it up through the database's compound manager. The Add button runs
 * ValidateInput before storing an entry. Picking an entry in the list copies it back into the
 * boxes and switches to a viewing state, from which SetFocus returns the panel to entry. When the
 * panel loses focus while ApedGlobal.bCheck is set, the collected list is attached to the database
 * object and sent through NewCompoundsSent.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BelneLia.APED;
namespace BelneLia.APED.Controls

{
    /// <summary>
    /// Summary description for ApedCreateNewCompoundCtl.
    /// </summary>
    public class ApedCreateNewCompoundsCtl : System.Windows.Forms.UserControl
    {
        #region members
        private System.Windows.Forms.GroupBox groupBoxTitle;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonRemove;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label labelAlias;
        private System.Windows.Forms.Label labelCASNumber;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.TextBox textBoxAlias;
        private System.Windows.Forms.TextBox textBoxCASNumber;
        private System.Windows.Forms.Label labelNewCompounds;
        private System.Windows.Forms.ListBox listBoxNewCompounds;
        private System.Windows.Forms.GroupBox groupBoxSelectDatabanks;
        private System.Windows.Forms.ListBox listBoxSelectDatabanks;
        /// <summary>
        /// Databank names shown by ReSetDatabanks; SetNewDatabanks refills it from the keys of
        /// myNewDatabanks.
        /// </summary>
        private System.Collections.ArrayList myDatabankNames = new ArrayList();
        /// <summary>
        /// The entries built on this panel, keyed by compound name with IApedNewCompound values.
        /// This is the list attached to the database and passed with NewCompoundsSent when the
        /// panel is left.
        /// </summary>
        private System.Collections.SortedList myNewCompounds = new SortedList();

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// ReSetDatabanks fills the databank list only while this is null.
        /// </summary>
        private IDatabank myDatabank;
        /// <summary>
        /// Database object that receives the collected list on Leave; the second constructor reads
        /// its compound lists and its underlying database.
        /// </summary>
        private IApedDatabase myApedDatabase;
        /// <summary>
        /// Names of all known compounds, taken from the database object by the second constructor.
        /// </summary>
        private ArrayList myCompoundNames = new ArrayList();
        private ArrayList myCompoundAlias = new ArrayList();
        /// <summary>
        /// Names of the databanks currently picked in the multi-select list, rebuilt on every
        /// selection change.
        /// </summary>
        private ArrayList mySelectedDatabankList = new ArrayList();
        /// <summary>
        /// The underlying database; it supplies the compound manager when it implements
        /// ISupportsCompounds.
        /// </summary>
        private IDatabase myDatabase;
        private IDatabankCollection myDatabanks;
        private SortedList myNewDatabanks;
        private bool mybSelect = true;
        /// <summary>
        /// Gate for the Leave checks on the three text boxes. SetText clears it while an entry is
        /// on show, so moving between that entry's boxes does not flag it as a duplicate of itself.
        /// SetFocus sets it again.
        /// </summary>
        private bool mybCheck = true;
        /// <summary>
        /// Which wizard page this panel serves; the second constructor uses it to decide whether
        /// groupBox1 gets a title naming the database.
        /// </summary>
        private ApedWizardForm myWizardForm = ApedWizardForm.Unknown;

        #endregion

        #region Constructors
        /// <summary>
        /// Form with no database: builds the layout and registers controls for resizing only, so
        /// the database and compound manager stay null and the wizard form stays Unknown.
        /// </summary>
        public ApedCreateNewCompoundsCtl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Both fields start as the size and position that the layout produced.
            m_initBounds = this.Bounds;
            m_prevBounds = m_initBounds;
            // Registers each top-level control and each of its direct children under its Name.
            // Deeper descendants are not registered, so ResizeAllControls does not move them.
            // SortedList.Add throws on a repeated key, so control names must stay unique across
            // these two levels.
            if (this.Controls != null && this.Controls.Count > 0)
            {
                foreach (System.Windows.Forms.Control ctrl in this.Controls)
                {
                    IChildControl childCtrl = new ChildControl(this, ctrl);
                    m_Controls.Add(ctrl.Name, childCtrl);
                    // With the designer layout this walks groupBoxTitle's label and the ten
                    // controls inside groupBox1.
                    if (ctrl != null && ctrl.Controls.Count > 0)
                    {
                        foreach (System.Windows.Forms.Control c in ctrl.Controls)
                        {
                            IChildControl child = new ChildControl(this, c);
                            m_Controls.Add(c.Name, child);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Wizard constructor: ties the panel to the database object it adds compounds to and
        /// prepares that object's compound lists.
        /// </summary>
        public ApedCreateNewCompoundsCtl(ApedWizardForm wizardForm, 
            IDatabank databank, IApedDatabase apedDatabase)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Sets the shared flag that the Leave handler tests before it attaches and sends the
            // list.
            ApedGlobal.bCheck = true;
            myWizardForm = wizardForm;
            if (apedDatabase != null)
            {
                myApedDatabase = apedDatabase;
                myDatabase = myApedDatabase.Database;
                // Loads the full compound set through ApedUtils when none is cached yet or the
                // object's bCompounds flag asks for a reload. The casts below rely on this having
                // filled the lists.
                if (myApedDatabase.AllCompounds == null || myApedDatabase.bCompounds)
                {
                    ApedUtils.GetAllCompounds(myDatabase, myApedDatabase);
                }
                //This should not throw an exception if the All Compounds is not null
                myCompoundNames = (ArrayList)myApedDatabase.CompoundNames; 
                // These casts throw InvalidCastException if the lists are not ArrayList instances;
                // a null value passes through unchanged.
                myCompoundAlias = (ArrayList)myApedDatabase.CompoundAlias;
                // Only the Compounds and Database wizard pages title the entry group with the
                // database name, which is upper-cased with the invariant culture.
                if (myWizardForm == ApedWizardForm.Compounds ||
                    myWizardForm == ApedWizardForm.Database)
                {
                    groupBox1.Text = "Add new compounds to Database " +
                        myApedDatabase.Name.ToUpperInvariant();
                }
            }
            // This runs outside the null check on apedDatabase, so it tests for a null database
            // itself. When it does exist, any list left from an earlier visit
            // is cleared, so the Leave handler will attach the list built on this panel.
            if (myApedDatabase != null && myApedDatabase.NewCompounds != null)
            {
                myApedDatabase.NewCompounds = null;
            }

            // Same control registration as the parameterless constructor, run after the database
            // setup.
            m_initBounds = this.Bounds;
            m_prevBounds = m_initBounds;
            if (this.Controls != null && this.Controls.Count > 0)
            {
                foreach (System.Windows.Forms.Control ctrl in this.Controls)
                {
                    IChildControl childCtrl = new ChildControl(this, ctrl);
                    m_Controls.Add(ctrl.Name, childCtrl);
                    if (ctrl != null && ctrl.Controls.Count > 0)
                    {
                        foreach (System.Windows.Forms.Control c in ctrl.Controls)
                        {
                            IChildControl child = new ChildControl(this, c);
                            m_Controls.Add(c.Name, child);
                        }
                    }
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Rebuilds myDatabankNames from the keys of myNewDatabanks, so that field must be set
        /// before this is called.
        /// </summary>
        private void SetNewDatabanks()
        {
            // Cleared first so that repeated calls replace the names rather than append to them.
            // GetKey walks the keys in the SortedList's sorted order.
            myDatabankNames.Clear();
            for (int i = 0; i < myNewDatabanks.Count; i++)
            {
                myDatabankNames.Add(myNewDatabanks.GetKey(i));
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, not during
            // finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Builds the layout used by both constructors: a title strip and one group holding the
        /// three text boxes, the Add and Remove buttons and the sorted list of new compounds. Every
        /// text box forces upper case. This keeps the case-sensitive comparisons and SortedList
        /// keys consistent: typing "benzene" is stored and compared as "BENZENE". The KeyDown
        /// handlers wired here let Return step through Name, Alias, CAS number and Add in turn.
        /// </summary>
        private void InitializeComponent() {
            this.groupBoxTitle = new System.Windows.Forms.GroupBox();
            this.labelTitle = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.listBoxNewCompounds = new System.Windows.Forms.ListBox();
            this.labelNewCompounds = new System.Windows.Forms.Label();
            this.textBoxCASNumber = new System.Windows.Forms.TextBox();
            this.textBoxAlias = new System.Windows.Forms.TextBox();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelCASNumber = new System.Windows.Forms.Label();
            this.labelAlias = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.groupBoxTitle.SuspendLayout();
            this.groupBox1.SuspendLayout();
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
            this.labelTitle.Location = new System.Drawing.Point(16, 16);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(504, 16);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "Add new compounds:";
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelTitle.Click += new System.EventHandler(this.labelTitle_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.listBoxNewCompounds);
            this.groupBox1.Controls.Add(this.labelNewCompounds);
            this.groupBox1.Controls.Add(this.textBoxCASNumber);
            this.groupBox1.Controls.Add(this.textBoxAlias);
            this.groupBox1.Controls.Add(this.textBoxName);
            this.groupBox1.Controls.Add(this.labelCASNumber);
            this.groupBox1.Controls.Add(this.labelAlias);
            this.groupBox1.Controls.Add(this.labelName);
            this.groupBox1.Controls.Add(this.buttonRemove);
            this.groupBox1.Controls.Add(this.buttonAdd);
            this.groupBox1.Location = new System.Drawing.Point(16, 44);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(504, 252);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // listBoxNewCompounds
            // 
            this.listBoxNewCompounds.HorizontalScrollbar = true;
            this.listBoxNewCompounds.ItemHeight = 12;
            this.listBoxNewCompounds.Location = new System.Drawing.Point(273, 38);
            this.listBoxNewCompounds.Name = "listBoxNewCompounds";
            this.listBoxNewCompounds.Size = new System.Drawing.Size(210, 196);
            this.listBoxNewCompounds.Sorted = true;
            this.listBoxNewCompounds.TabIndex = 5;
            this.listBoxNewCompounds.SelectedIndexChanged += new System.EventHandler(this.listBoxNewCompounds_SelectedIndexChanged);
            this.listBoxNewCompounds.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listBoxNewCompounds_KeyDown);
            // 
            // labelNewCompounds
            // 
            this.labelNewCompounds.Location = new System.Drawing.Point(273, 24);
            this.labelNewCompounds.Name = "labelNewCompounds";
            this.labelNewCompounds.Size = new System.Drawing.Size(100, 16);
            this.labelNewCompounds.TabIndex = 6;
            this.labelNewCompounds.Text = "New compounds:";
            // 
            // textBoxCASNumber
            // 
            this.textBoxCASNumber.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxCASNumber.Location = new System.Drawing.Point(13, 160);
            this.textBoxCASNumber.Name = "textBoxCASNumber";
            this.textBoxCASNumber.Size = new System.Drawing.Size(242, 21);
            this.textBoxCASNumber.TabIndex = 3;
            this.textBoxCASNumber.TextChanged += new System.EventHandler(this.textBoxCASNumber_TextChanged);
            this.textBoxCASNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxCASNumber_KeyDown);
            this.textBoxCASNumber.Leave += new System.EventHandler(this.textBoxCASNumber_Leave);
            this.textBoxCASNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxCASNumber_KeyPress);
            this.textBoxCASNumber.Enter += new System.EventHandler(this.textBoxCASNumber_Enter);
            // 
            // textBoxAlias
            // 
            this.textBoxAlias.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxAlias.Location = new System.Drawing.Point(13, 100);
            this.textBoxAlias.Name = "textBoxAlias";
            this.textBoxAlias.Size = new System.Drawing.Size(242, 21);
            this.textBoxAlias.TabIndex = 2;
            this.textBoxAlias.TextChanged += new System.EventHandler(this.textBoxAlias_TextChanged);
            this.textBoxAlias.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxAlias_KeyDown);
            this.textBoxAlias.Leave += new System.EventHandler(this.textBoxAlias_Leave);
            this.textBoxAlias.Enter += new System.EventHandler(this.textBoxAlias_Enter);
            // 
            // textBoxName
            // 
            this.textBoxName.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxName.Location = new System.Drawing.Point(13, 40);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(242, 21);
            this.textBoxName.TabIndex = 0;
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            this.textBoxName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxName_KeyDown);
            this.textBoxName.Leave += new System.EventHandler(this.textBoxName_Leave);
            this.textBoxName.Enter += new System.EventHandler(this.textBoxName_Enter);
            // 
            // labelCASNumber
            // 
            this.labelCASNumber.Location = new System.Drawing.Point(13, 145);
            this.labelCASNumber.Name = "labelCASNumber";
            this.labelCASNumber.Size = new System.Drawing.Size(96, 12);
            this.labelCASNumber.TabIndex = 8;
            this.labelCASNumber.Text = "CAS number:";
            // 
            // labelAlias
            // 
            this.labelAlias.Location = new System.Drawing.Point(13, 83);
            this.labelAlias.Name = "labelAlias";
            this.labelAlias.Size = new System.Drawing.Size(64, 12);
            this.labelAlias.TabIndex = 9;
            this.labelAlias.Text = "Alias:";
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(13, 24);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(64, 12);
            this.labelName.TabIndex = 10;
            this.labelName.Text = "Name:";
            // 
            // buttonRemove
            // 
            this.buttonRemove.Location = new System.Drawing.Point(109, 214);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(75, 23);
            this.buttonRemove.TabIndex = 12;
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            this.buttonRemove.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonRemove_KeyDown);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(13, 214);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonAdd.TabIndex = 11;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            this.buttonAdd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonAdd_KeyDown);
            // 
            // ApedCreateNewCompoundsCtl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBoxTitle);
            this.Name = "ApedCreateNewCompoundsCtl";
            this.Size = new System.Drawing.Size(536, 300);
            this.Load += new System.EventHandler(this.ApedCreateNewCompoundsCtl_Load);
            this.VisibleChanged += new System.EventHandler(this.ApedCreateNewCompoundsCtl_VisibleChanged);
            this.Leave += new System.EventHandler(this.ApedCreateNewCompoundsCtl_Leave);
            this.groupBoxTitle.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Starts the panel in entry mode, with empty boxes and a list rebuilt from myNewCompounds.
        /// </summary>
        private void ApedCreateNewCompoundsCtl_Load(object sender, EventArgs e)
        {
            SetFocus();
        }

        /// <summary>
        /// Hands the collected entries on when focus leaves the whole panel, but only while the
        /// shared ApedGlobal flag is set.
        /// </summary>
        private void ApedCreateNewCompoundsCtl_Leave(object sender, EventArgs e)
        {
            if (ApedGlobal.bCheck)
            {
                // Attaches the list only when it has entries and the database object holds none.
                // The constructor cleared that property, so the first leave with entries attaches
                // this panel's list, and later leaves find it already set.
                if (myNewCompounds.Count > 0 && myApedDatabase.NewCompounds == null)
                {
                    myApedDatabase.NewCompounds = myNewCompounds;
                }
                // Fires on every leave while the flag is set, even when the list is empty.
                OnNewCompoundsSent();
            }
        }

        private void ApedCreateNewCompoundsCtl_VisibleChanged(object sender, EventArgs e)
        {
            // Each time the panel becomes visible again it is reset as on first load; hiding it
            // does nothing.
            if (this.Visible)
            {
                ApedCreateNewCompoundsCtl_Load(sender, e);
            }
        }

        private void textBoxName_TextChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Rebuilding the list on entry keeps it in step with myNewCompounds after an add or a
        /// remove.
        /// </summary>
        private void textBoxName_Enter(object sender, System.EventArgs e)
        {
            ReSetCompounds();
        }

        /// <summary>
        /// Checks the typed name when focus leaves its box. Every problem shows a warning, empties
        /// the box and puts focus back in it.
        /// </summary>
        private void textBoxName_Leave(object sender, System.EventArgs e)
        {
            try
            {
                // Runs only for non-blank text while mybCheck is set, so an entry being viewed
                // through SetText is not checked.
                if (textBoxName.Text.Trim() != "" && mybCheck)
                {
                    char c;
                    // The name must not equal the name or the alias of any collected entry. The
                    // comparison is exact, which works because the box forces upper case.
                    foreach (IApedNewCompound aCompound in myNewCompounds.Values)
                    {
                        if (aCompound.Name == textBoxName.Text.Trim().ToString())
                        {
                            MessageBox.Show("A new compound with this name already exists", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            textBoxName.Text = "";
                            textBoxName.Focus();
                        }
                        if (aCompound.Alias == textBoxName.Text.Trim().ToString())
                        {
                            MessageBox.Show("A new compound with this alias already exists", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            textBoxName.Text = "";
                            textBoxName.Focus();
                        }
                    }
                    // Names must start with a letter as judged by ApedSharedMethods; the first
                    // character is fetched only to name it in the message. None of these checks
                    // returns early, so once one empties the box, the later checks and the lookup
                    // see the empty text.
                    if (!ApedSharedMethods.IsFirstALetter(textBoxName.Text.Trim()))
                    {
                        char aChar = ' ';
                        ApedSharedMethods.GetFirstLetter(textBoxName.Text.Trim(), out aChar);
                        MessageBox.Show("A compound name cannot begin with \"" +
                            aChar.ToString() + "\"", "APED", 
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        textBoxName.Text = "";
                        textBoxName.Focus();
                    }
                    // Only trailing spaces are trimmed here, so a leading space still reaches the
                    // character check. A reported space gets its own message.
                    if (ApedSharedMethods.IsAnySpecialCharacterForCompound(textBoxName.Text.TrimEnd(), out c))
                    {
                        if (c == ' ')
                        {
                            MessageBox.Show("A compound name cannot contain a white space", "APED", 
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            string msgTemp = "A compound name cannot contain \"" + c.ToString() + "\"";
                            MessageBox.Show(msgTemp, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        textBoxName.Text = "";
                        textBoxName.Focus();
                    }
                    // The compound manager is fetched once, by the first Leave check that gets
                    // this far, and only if the database implements ISupportsCompounds; otherwise
                    // the lookup is skipped.
                    if (myCompoundManager == null)
                    {
                        ISupportsCompounds suppCompounds = myDatabase as ISupportsCompounds;
                        if (suppCompounds != null)
                        {
                            myCompoundManager = suppCompounds.CompoundManager;
                        }
                    }
                    // The call's result is not used. Only an exception from it changes what the
                    // user sees, through the catch below.
                    if (myCompoundManager != null)
                    {
                        ArrayList alInput = new ArrayList();
                        alInput.Add(textBoxName.Text.Trim());
                        myCompoundManager.NameAliasCasrnAlreadyExists(alInput);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the checks or the lookup is shown with its own message, and
                // the name is emptied for re-entry.
                MessageBox.Show(ex.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxName.Text = "";
                textBoxName.Focus();
            }
        }

        private void textBoxAlias_TextChanged(object sender, System.EventArgs e)
        {

        }

        private void textBoxAlias_Enter(object sender, System.EventArgs e)
        {
            ReSetCompounds();
        }

        /// <summary>
        /// Applies the same checks to the alias, except that the first-letter rule does not apply.
        /// </summary>
        private void textBoxAlias_Leave(object sender, System.EventArgs e)
        {
            try
            {
                if (textBoxAlias.Text.Trim() != "" && mybCheck)
                {
                    char c;
                    // An alias may not repeat any collected name or alias either, so names and
                    // aliases share one pool among the new entries.
                    foreach (IApedNewCompound aCompound in myNewCompounds.Values)
                    {
                        if (aCompound.Name == textBoxAlias.Text.Trim().ToString())
                        {
                            MessageBox.Show("A new compound with this name already exists", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            textBoxAlias.Text = "";
                            textBoxAlias.Focus();
                        }
                        if (aCompound.Alias == textBoxAlias.Text.Trim().ToString())
                        {
                            MessageBox.Show("A new compound with this alias already exists", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            textBoxAlias.Text = "";
                            textBoxAlias.Focus();
                        }
                    }
                    
                    // Alias characters follow their own rule in ApedSharedMethods; as with names,
                    // only trailing spaces are trimmed first.
                    if (ApedSharedMethods.IsAnySpecialCharacterForAlias(textBoxAlias.Text.TrimEnd(), out c))
                    {
                        if (c == ' ')
                        {
                            MessageBox.Show("A compound alias cannot contain a white space", "APED", 
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            string msgTemp = "A compound alias cannot contain \"" + c.ToString() + "\"";
                            MessageBox.Show(msgTemp, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        textBoxAlias.Text = "";
                        textBoxAlias.Focus();
                    }
                    // Shares the cached manager with the other Leave handlers.
                    if (myCompoundManager == null)
                    {
                        ISupportsCompounds suppCompounds = myDatabase as ISupportsCompounds;
                        if (suppCompounds != null)
                        {
                            myCompoundManager = suppCompounds.CompoundManager;
                        }
                    }
                    // The trimmed alias is looked up alone, in a one-element list.
                    if (myCompoundManager != null)
                    {
                        ArrayList alInput = new ArrayList();
                        alInput.Add(textBoxAlias.Text.Trim());
                        myCompoundManager.NameAliasCasrnAlreadyExists(alInput);
                    }
                }
            }
            catch (Exception ex)
            {
                // On any exception the alias box is emptied and refocused.
                MessageBox.Show(ex.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxAlias.Text = "";
                textBoxAlias.Focus();
            }
        }

        private void textBoxCASNumber_TextChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Checks the CAS number when focus leaves its box, against collected entries and then
        /// through the compound manager.
        /// </summary>
        private void textBoxCASNumber_Leave(object sender, System.EventArgs e)
        {
            try
            {
                // The CAS number is optional, so an empty box skips every check. Unlike the name
                // and alias, the text is compared here without trimming.
                if (textBoxCASNumber.Text != "" && mybCheck)
                {
                    if (myNewCompounds.Count > 0)
                    {
                        // Only duplicates among the collected entries are caught here; its
                        // characters are checked by ValidateInput when Add is pressed.
                        foreach (IApedNewCompound aCompound in myNewCompounds.Values)
                        {
                            if (textBoxCASNumber.Text == aCompound.CASNum)
                            {
                                MessageBox.Show("A new compound with this CAS number already exists", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                textBoxCASNumber.Text = "";
                                textBoxCASNumber.Focus();
                            }
                        }
                    }
                    if (myCompoundManager == null)
                    {
                        ISupportsCompounds suppCompounds = myDatabase as ISupportsCompounds;
                        if (suppCompounds != null)
                        {
                            myCompoundManager = suppCompounds.CompoundManager;
                        }
                    }
                    // The trimmed value goes to the compound manager for the same lookup as names
                    // and aliases.
                    if (myCompoundManager != null)
                    {
                        ArrayList alInput = new ArrayList();
                        alInput.Add(textBoxCASNumber.Text.Trim());
                        myCompoundManager.NameAliasCasrnAlreadyExists(alInput);
                    }
                }
            }
            catch (Exception ex)
            {
                // On any exception the CAS box is emptied and refocused.
                MessageBox.Show(ex.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxCASNumber.Text = "";
                textBoxCASNumber.Focus();
            }
        }

        /// <summary>
        /// Refreshes the compound list as the other boxes do on entry.
        /// </summary>
        private void textBoxCASNumber_Enter(object sender, System.EventArgs e)
        {
            ReSetCompounds();
        }

        /// <summary>
        /// Rebuilds the selection from scratch on each change. The databank list allows extended
        /// multi-select, so it may hold several names or none.
        /// </summary>
        private void listBoxSelectDatabanks_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            IEnumerator aEnumerator = listBoxSelectDatabanks.SelectedItems.GetEnumerator();
            mySelectedDatabankList.Clear();
            while (aEnumerator.MoveNext())
            {
                mySelectedDatabankList.Add(aEnumerator.Current.ToString());
            }
        }

        /// <summary>
        /// Entering the databank list also refreshes the compound list.
        /// </summary>
        private void listBoxSelectDatabanks_Enter(object sender, System.EventArgs e)
        {
            ReSetCompounds();
        }

        /// <summary>
        /// Clicking Add and pressing Return on it share AddNewCompound.
        /// </summary>
        private void buttonAdd_Click(object sender, System.EventArgs e)
        {
            AddNewCompound();
        }

        /// <summary>
        /// Stores the typed values as a new entry, or returns to entry mode when the panel is in
        /// viewing mode.
        /// </summary>
        private void AddNewCompound()
        {
            // In viewing mode the button reads "New" and only empties the boxes; nothing is added.
            if (buttonAdd.Text == "New")
            {
                SetFocus();
                return;
            }
            // ValidateInput shows its own message and focuses the failing box, so a false result
            // leaves the typed values in place for correction.
            if (ValidateInput() == true)
            {
                // The key is the raw name text, untrimmed and compared case-sensitively; because
                // the box forces upper case, "abc" and "ABC" map to one key.
                if (myNewCompounds.ContainsKey(textBoxName.Text) == true)
                {
                    MessageBox.Show("A new compound with this name already exists", "APED", 
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    // The second constructor argument is an empty string; the alias and CAS number
                    // are passed as typed, and the CAS number may be empty.
                    IApedNewCompound aNewCompound = new ApedNewCompound(textBoxName.Text, "", textBoxAlias.Text, textBoxCASNumber.Text);
                    myNewCompounds.Add(textBoxName.Text, aNewCompound);
                    // The list box is sorted, so the new name appears in alphabetical place.
                    listBoxNewCompounds.Items.Add(textBoxName.Text);
                }
                // Runs for both a stored entry and a rejected duplicate, so the boxes are emptied
                // either way.
                SetFocus();
            }
        }

        private void buttonChange_Click(object sender, System.EventArgs e)
        {
        }

        private void buttonRemove_Click(object sender, System.EventArgs e)
        {
            RemoveNewCompound();
        }

        /// <summary>
        /// Removes the entry whose name is selected in the list.
        /// </summary>
        private void RemoveNewCompound()
        {
            // With nothing selected, a warning is shown and focus goes to the list so the user can
            // pick an entry.
            if (listBoxNewCompounds.SelectedItem == null)
            {
                MessageBox.Show("No compound selected to be removed", "APED", 
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                listBoxNewCompounds.Focus();
                return;
            }
            string newCompoundName = listBoxNewCompounds.SelectedItem.ToString();
            // A name not found in the SortedList leaves everything unchanged. Otherwise SetFocus
            // rebuilds the list box, which drops the removed name.
            if (myNewCompounds.ContainsKey(newCompoundName) == true)
            {
                myNewCompounds.Remove(newCompoundName);
                SetFocus();
            }
        }

        /// <summary>
        /// Shows the selected entry in the boxes and switches to viewing mode through SetText; with
        /// no selection there is nothing to show.
        /// </summary>
        private void listBoxNewCompounds_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (listBoxNewCompounds.SelectedItem == null)
            {
                return;
            }
            string strName = listBoxNewCompounds.SelectedItem.ToString();
            if (strName != "")
            {
                // List items are the SortedList keys, so the selected name finds its entry
                // directly.
                IApedNewCompound aNewCompound = (IApedNewCompound)myNewCompounds[strName];
                SetText(aNewCompound);
            }
        }

        private void labelTitle_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Return moves on to the alias only once a name is present; with a blank name the key is
        /// not handled here.
        /// </summary>
        private void textBoxName_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (string.IsNullOrEmpty(textBoxName.Text.Trim()) == false)
            {
                if (e.KeyCode == Keys.Return)
                {
                    e.Handled = true;
                    textBoxAlias.Focus();
                }
            }
        }

        /// <summary>
        /// Return likewise moves to the CAS box only after an alias has been typed.
        /// </summary>
        private void textBoxAlias_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (string.IsNullOrEmpty(textBoxAlias.Text.Trim()) == false)
            {
                if (e.KeyCode == Keys.Return)
                {
                    e.Handled = true;
                    textBoxCASNumber.Focus();
                }
            }
        }

        private void textBoxCASNumber_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// The CAS number is optional, so Return always moves on to the Add button, and the CAS
        /// box's Leave check runs on the way.
        /// </summary>
        private void textBoxCASNumber_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                buttonAdd.Focus();
            }
        }

        /// <summary>
        /// Return on the Add button takes the same path as a click.
        /// </summary>
        private void buttonAdd_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                AddNewCompound();
            }
        }

        /// <summary>
        /// Return on the Remove button takes the same path as a click.
        /// </summary>
        private void buttonRemove_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                RemoveNewCompound();
            }
        }

        private void listBoxNewCompounds_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
        }
        #region OnAddNewComponents2Sent
        /// <summary>
        /// Raised from the Leave handler, with this panel as sender and the SortedList of entries
        /// as the object argument.
        /// </summary>
        public event ApedSelectEventHandler NewCompoundsSent;
        private void OnNewCompoundsSent()
        {
            // Skipped when no handler is attached.
            if (NewCompoundsSent != null)
            {
                object obj = myNewCompounds;
                NewCompoundsSent(this, obj);
            }
        }
        #endregion
        #endregion

        #region SetUIValues
        /// <summary>
        /// Returns the panel to entry mode. The boxes are emptied before focus moves to the name
        /// box, so the Leave handler of whichever box had focus sees blank text and skips its
        /// checks. mybCheck is set so that the next typed values are checked again.
        /// </summary>
        private void SetFocus()
        {
            mybCheck = true;
            textBoxName.Text = "";
            textBoxAlias.Text = "";
            textBoxCASNumber.Text = "";
            buttonAdd.Text = "Add";
            // Remove stays disabled until an entry is picked in the list.
            buttonRemove.Enabled = false;
            ReSetCompounds();
            textBoxName.Focus();
        }

        /// <summary>
        /// Refills the databank list from myDatabankNames, only when no single databank is set and
        /// there are names to show; otherwise the list keeps its items.
        /// </summary>
        private void ReSetDatabanks()
        {
            if (myDatabank == null && myDatabankNames.Count > 0)
            {
                listBoxSelectDatabanks.Items.Clear();
                for (int i = 0; i < myDatabankNames.Count; i++)
                {
                    listBoxSelectDatabanks.Items.Add(myDatabankNames[i]);
                }
                listBoxSelectDatabanks.Refresh();
            }
        }

        /// <summary>
        /// Rebuilds the list box from the entries' Name values; with a null or empty SortedList the
        /// box is left empty.
        /// </summary>
        private void ReSetCompounds()
        {
            listBoxNewCompounds.Items.Clear();
            if (myNewCompounds != null && myNewCompounds.Count > 0)
            {
                listBoxNewCompounds.Items.Clear();
                foreach (IApedNewCompound aCompound in myNewCompounds.Values)
                {
                    listBoxNewCompounds.Items.Add(aCompound.Name);
                }
            }
            listBoxNewCompounds.Refresh();
        }

        /// <summary>
        /// Shows an entry for viewing. mybCheck is cleared first: otherwise leaving a box that
        /// holds, say, BENZENE would find BENZENE among the collected entries and reject it as a
        /// duplicate of itself. Add becomes "New" and Remove is enabled until SetFocus resets both.
        /// </summary>
        private void SetText(IApedNewCompound newCompound)
        {
            mybCheck = false;
            textBoxName.Text = newCompound.Name.ToString();
            textBoxAlias.Text = newCompound.Alias.ToString();
            textBoxCASNumber.Text = newCompound.CASNum.ToString();
            buttonAdd.Text = "New";
            buttonRemove.Enabled = true;
        }

        /// <summary>
        /// Checks the name, then the alias, then the CAS number, and stops at the first failure
        /// with a warning, focus on that box and false. Name and alias are required. A box that
        /// fails a character check is also emptied, while a missing value only gets focus. For
        /// example, name "ABC" with an empty alias fails on the alias and keeps "ABC".
        /// </summary>
        private bool ValidateInput()
        {
            if (textBoxName.Text.Trim() == "")
            {
                MessageBox.Show("The compound name is required", "APED",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxName.Focus();
                return false;
            }
            char c = ' ';
            if (ApedSharedMethods.IsAnySpecialCharacterForCompound(textBoxName.Text.TrimEnd(), out c))
            {
                if (c == ' ')
                {
                    MessageBox.Show("A compound name cannot contain a white space", "APED", 
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    string msgTemp = "A compound name cannot contain \"" + c.ToString() + "\"";
                    MessageBox.Show(msgTemp, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                textBoxName.Text = "";
                textBoxName.Focus();
                return false;
            }
            if (textBoxAlias.Text.Trim() == "")
            {
                MessageBox.Show("The compound alias is required", "APED",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxAlias.Focus();
                return false;
            }
            char d = ' ';
            if (ApedSharedMethods.IsAnySpecialCharacterForAlias(textBoxAlias.Text.TrimEnd(), out d))
            {
                if (d == ' ')
                {
                    MessageBox.Show("A compound alias cannot contain a white space", "APED",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    string msgTemp = "A compound alias cannot contain \"" + d.ToString() + "\"";
                    MessageBox.Show(msgTemp, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                textBoxAlias.Text = "";
                textBoxAlias.Focus();
                return false;
            }
            // The CAS number may be empty; when given, its characters must pass the CAS rule in
            // ApedSharedMethods, with trailing spaces trimmed first.
            if (textBoxCASNumber.Text != "")
            {
                char cc = ' ';
                if (ApedSharedMethods.IsAnySpecialCharacterForCAS(textBoxCASNumber.Text.TrimEnd(), out cc))
                {
                    if (cc == ' ')
                    {
                        MessageBox.Show("A compound CAS number cannot contain a white space", "APED",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        string msgTemp = "A compound CAS number cannot contain \"" + cc.ToString() + "\"";
                        MessageBox.Show(msgTemp, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    textBoxCASNumber.Text = "";
                    textBoxCASNumber.Focus();
                    return false;

                }
            }
            return true;
        }

        /// <summary>
        /// Builds a narrower layout with the same controls, each created anew and placed in the two
        /// groups on this control. It wires TextChanged, Enter and Leave handlers but no KeyDown
        /// handlers, so Return does not move focus in this layout. These controls are not in
        /// m_Controls, which only the constructors fill.
        /// </summary>
        private void SetWithoutDatabanks()
        {
            this.groupBoxTitle = new System.Windows.Forms.GroupBox();
            this.labelTitle = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.listBoxNewCompounds = new System.Windows.Forms.ListBox();
            this.labelNewCompounds = new System.Windows.Forms.Label();
            this.textBoxCASNumber = new System.Windows.Forms.TextBox();
            this.textBoxAlias = new System.Windows.Forms.TextBox();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelCASNumber = new System.Windows.Forms.Label();
            this.labelAlias = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.groupBoxTitle.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();

            this.groupBoxTitle.BackColor = System.Drawing.SystemColors.HighlightText;
            this.groupBoxTitle.Controls.Add(this.labelTitle);
            this.groupBoxTitle.Location = new System.Drawing.Point(-2, -6);
            this.groupBoxTitle.Name = "groupBoxTitle";
            this.groupBoxTitle.Size = new System.Drawing.Size(470, 46);
            this.groupBoxTitle.TabIndex = 0;
            this.groupBoxTitle.TabStop = false;

            this.labelTitle.Location = new System.Drawing.Point(160, 16);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(128, 16);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "Add new compounds:";
            this.labelTitle.Click += new System.EventHandler(this.labelTitle_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.listBoxNewCompounds);
            this.groupBox1.Controls.Add(this.labelNewCompounds);
            this.groupBox1.Controls.Add(this.textBoxCASNumber);
            this.groupBox1.Controls.Add(this.textBoxAlias);
            this.groupBox1.Controls.Add(this.textBoxName);
            this.groupBox1.Controls.Add(this.labelCASNumber);
            this.groupBox1.Controls.Add(this.labelAlias);
            this.groupBox1.Controls.Add(this.labelName);
            this.groupBox1.Controls.Add(this.buttonRemove);
            this.groupBox1.Controls.Add(this.buttonAdd);
            this.groupBox1.Location = new System.Drawing.Point(16, 44);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(440, 252);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // listBoxNewCompounds
            // 
            this.listBoxNewCompounds.HorizontalScrollbar = true;
            this.listBoxNewCompounds.Location = new System.Drawing.Point(256, 32);
            this.listBoxNewCompounds.Name = "listBoxNewCompounds";
            this.listBoxNewCompounds.Size = new System.Drawing.Size(176, 212);
            this.listBoxNewCompounds.Sorted = true;
            this.listBoxNewCompounds.TabIndex = 5;
            this.listBoxNewCompounds.SelectedIndexChanged += new System.EventHandler(this.listBoxNewCompounds_SelectedIndexChanged);
            // 
            // labelNewCompounds
            // 
            this.labelNewCompounds.Location = new System.Drawing.Point(256, 16);
            this.labelNewCompounds.Name = "labelNewCompounds";
            this.labelNewCompounds.Size = new System.Drawing.Size(100, 16);
            this.labelNewCompounds.TabIndex = 6;
            this.labelNewCompounds.Text = "New compounds:";
            // 
            // textBoxCASNumber
            // 
            this.textBoxCASNumber.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxCASNumber.Location = new System.Drawing.Point(88, 152);
            this.textBoxCASNumber.Name = "textBoxCASNumber";
            this.textBoxCASNumber.Size = new System.Drawing.Size(152, 20);
            this.textBoxCASNumber.TabIndex = 3;
            this.textBoxCASNumber.Text = "";
            this.textBoxCASNumber.TextChanged += new System.EventHandler(this.textBoxCASNumber_TextChanged);
            this.textBoxCASNumber.Leave += new System.EventHandler(this.textBoxCASNumber_Leave);
            this.textBoxCASNumber.Enter += new System.EventHandler(this.textBoxCASNumber_Enter);
            // 
            // textBoxAlias
            // 
            this.textBoxAlias.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxAlias.Location = new System.Drawing.Point(88, 96);
            this.textBoxAlias.Name = "textBoxAlias";
            this.textBoxAlias.Size = new System.Drawing.Size(152, 20);
            this.textBoxAlias.TabIndex = 2;
            this.textBoxAlias.Text = "";
            this.textBoxAlias.TextChanged += new System.EventHandler(this.textBoxAlias_TextChanged);
            this.textBoxAlias.Leave += new System.EventHandler(this.textBoxAlias_Leave);
            this.textBoxAlias.Enter += new System.EventHandler(this.textBoxAlias_Enter);
            // 
            // textBoxName
            // 
            this.textBoxName.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxName.Location = new System.Drawing.Point(88, 40);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(152, 20);
            this.textBoxName.TabIndex = 0;
            this.textBoxName.Text = "";
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            this.textBoxName.Leave += new System.EventHandler(this.textBoxName_Leave);
            this.textBoxName.Enter += new System.EventHandler(this.textBoxName_Enter);
            // 
            // labelCASNumber
            // 
            this.labelCASNumber.Location = new System.Drawing.Point(8, 152);
            this.labelCASNumber.Name = "labelCASNumber";
            this.labelCASNumber.Size = new System.Drawing.Size(72, 12);
            this.labelCASNumber.TabIndex = 8;
            this.labelCASNumber.Text = "CAS number:";
            // 
            // labelAlias
            // 
            this.labelAlias.Location = new System.Drawing.Point(8, 96);
            this.labelAlias.Name = "labelAlias";
            this.labelAlias.Size = new System.Drawing.Size(64, 12);
            this.labelAlias.TabIndex = 9;
            this.labelAlias.Text = "Alias:";
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(8, 48);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(64, 12);
            this.labelName.TabIndex = 10;
            this.labelName.Text = "Name:";
            // 
            // buttonRemove
            // 
            this.buttonRemove.Location = new System.Drawing.Point(96, 222);
            // No Size is set for either button, so both keep the Button default size.
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.TabIndex = 12;
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(8, 222);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.TabIndex = 11;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);

            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBoxTitle);
            this.Name = "ApedCreateNewCompoundsCtl";
            this.Size = new System.Drawing.Size(536, 300);

            this.VisibleChanged += new System.EventHandler(this.ApedCreateNewCompoundsCtl_VisibleChanged);
            this.Load += new System.EventHandler(this.ApedCreateNewCompoundsCtl_Load);
            this.Leave += new System.EventHandler(this.ApedCreateNewCompoundsCtl_Leave);
            this.groupBoxTitle.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Builds the same layout as SetWithoutDatabanks plus a "Target databanks" group, with the
        /// text boxes moved up to make room. The databank list's Enter handler refreshes the
        /// compound list and its selection handler fills mySelectedDatabankList.
        /// </summary>
        private void SetWithDatabanks()
        {
            this.groupBoxTitle = new System.Windows.Forms.GroupBox();
            this.labelTitle = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBoxSelectDatabanks = new System.Windows.Forms.GroupBox();
            this.listBoxSelectDatabanks = new System.Windows.Forms.ListBox();
            this.listBoxNewCompounds = new System.Windows.Forms.ListBox();
            this.labelNewCompounds = new System.Windows.Forms.Label();
            this.textBoxCASNumber = new System.Windows.Forms.TextBox();
            this.textBoxAlias = new System.Windows.Forms.TextBox();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelCASNumber = new System.Windows.Forms.Label();
            this.labelAlias = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.groupBoxTitle.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBoxSelectDatabanks.SuspendLayout();
            this.SuspendLayout();

            this.groupBoxTitle.BackColor = System.Drawing.SystemColors.HighlightText;
            this.groupBoxTitle.Controls.Add(this.labelTitle);
            this.groupBoxTitle.Location = new System.Drawing.Point(-2, -6);
            this.groupBoxTitle.Name = "groupBoxTitle";
            this.groupBoxTitle.Size = new System.Drawing.Size(470, 46);
            this.groupBoxTitle.TabIndex = 0;
            this.groupBoxTitle.TabStop = false;

            this.labelTitle.Location = new System.Drawing.Point(160, 16);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(128, 16);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "Add new compounds:";
            this.labelTitle.Click += new System.EventHandler(this.labelTitle_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.groupBoxSelectDatabanks);
            this.groupBox1.Controls.Add(this.listBoxNewCompounds);
            this.groupBox1.Controls.Add(this.labelNewCompounds);
            this.groupBox1.Controls.Add(this.textBoxCASNumber);
            this.groupBox1.Controls.Add(this.textBoxAlias);
            this.groupBox1.Controls.Add(this.textBoxName);
            this.groupBox1.Controls.Add(this.labelCASNumber);
            this.groupBox1.Controls.Add(this.labelAlias);
            this.groupBox1.Controls.Add(this.labelName);
            this.groupBox1.Controls.Add(this.buttonRemove);
            this.groupBox1.Controls.Add(this.buttonAdd);
            this.groupBox1.Location = new System.Drawing.Point(16, 44);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(440, 252);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // groupBoxSelectDatabanks
            // 
            this.groupBoxSelectDatabanks.Controls.Add(this.listBoxSelectDatabanks);
            this.groupBoxSelectDatabanks.Location = new System.Drawing.Point(8, 136);
            this.groupBoxSelectDatabanks.Name = "groupBoxSelectDatabanks";
            this.groupBoxSelectDatabanks.Size = new System.Drawing.Size(232, 80);
            this.groupBoxSelectDatabanks.TabIndex = 4;
            this.groupBoxSelectDatabanks.TabStop = false;
            this.groupBoxSelectDatabanks.Text = "Target databanks";
            // 
            // listBoxSelectDatabanks
            // 
            this.listBoxSelectDatabanks.HorizontalScrollbar = true;
            this.listBoxSelectDatabanks.Location = new System.Drawing.Point(16, 16);
            this.listBoxSelectDatabanks.Name = "listBoxSelectDatabanks";
            // MultiExtended lets the user pick several databanks with Shift and Ctrl.
            this.listBoxSelectDatabanks.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBoxSelectDatabanks.Size = new System.Drawing.Size(200, 56);
            this.listBoxSelectDatabanks.TabIndex = 0;
            this.listBoxSelectDatabanks.Enter += new System.EventHandler(this.listBoxSelectDatabanks_Enter);
            this.listBoxSelectDatabanks.SelectedIndexChanged += new System.EventHandler(this.listBoxSelectDatabanks_SelectedIndexChanged);
            // 
            // listBoxNewCompounds
            // 
            this.listBoxNewCompounds.HorizontalScrollbar = true;
            this.listBoxNewCompounds.Location = new System.Drawing.Point(256, 32);
            this.listBoxNewCompounds.Name = "listBoxNewCompounds";
            this.listBoxNewCompounds.Size = new System.Drawing.Size(176, 212);
            this.listBoxNewCompounds.Sorted = true;
            this.listBoxNewCompounds.TabIndex = 5;
            this.listBoxNewCompounds.SelectedIndexChanged += new System.EventHandler(this.listBoxNewCompounds_SelectedIndexChanged);
            // 
            // labelNewCompounds
            // 
            this.labelNewCompounds.Location = new System.Drawing.Point(256, 16);
            this.labelNewCompounds.Name = "labelNewCompounds";
            this.labelNewCompounds.Size = new System.Drawing.Size(100, 16);
            this.labelNewCompounds.TabIndex = 6;
            this.labelNewCompounds.Text = "New compounds:";
            // 
            // textBoxCASNumber
            // 
            this.textBoxCASNumber.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxCASNumber.Location = new System.Drawing.Point(88, 104);
            this.textBoxCASNumber.Name = "textBoxCASNumber";
            this.textBoxCASNumber.Size = new System.Drawing.Size(152, 20);
            this.textBoxCASNumber.TabIndex = 3;
            this.textBoxCASNumber.Text = "";
            this.textBoxCASNumber.TextChanged += new System.EventHandler(this.textBoxCASNumber_TextChanged);
            this.textBoxCASNumber.Leave += new System.EventHandler(this.textBoxCASNumber_Leave);
            this.textBoxCASNumber.Enter += new System.EventHandler(this.textBoxCASNumber_Enter);
            // 
            // textBoxAlias
            // 
            this.textBoxAlias.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxAlias.Location = new System.Drawing.Point(88, 64);
            this.textBoxAlias.Name = "textBoxAlias";
            this.textBoxAlias.Size = new System.Drawing.Size(152, 20);
            this.textBoxAlias.TabIndex = 2;
            this.textBoxAlias.Text = "";
            this.textBoxAlias.TextChanged += new System.EventHandler(this.textBoxAlias_TextChanged);
            this.textBoxAlias.Leave += new System.EventHandler(this.textBoxAlias_Leave);
            this.textBoxAlias.Enter += new System.EventHandler(this.textBoxAlias_Enter);
            // 
            // textBoxName
            // 
            this.textBoxName.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxName.Location = new System.Drawing.Point(88, 19);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(152, 20);
            this.textBoxName.TabIndex = 0;
            this.textBoxName.Text = "";
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            this.textBoxName.Leave += new System.EventHandler(this.textBoxName_Leave);
            this.textBoxName.Enter += new System.EventHandler(this.textBoxName_Enter);
            // 
            // labelCASNumber
            // 
            this.labelCASNumber.Location = new System.Drawing.Point(8, 104);
            this.labelCASNumber.Name = "labelCASNumber";
            this.labelCASNumber.Size = new System.Drawing.Size(72, 12);
            this.labelCASNumber.TabIndex = 8;
            this.labelCASNumber.Text = "CAS number:";
            // 
            // labelAlias
            // 
            this.labelAlias.Location = new System.Drawing.Point(8, 64);
            this.labelAlias.Name = "labelAlias";
            this.labelAlias.Size = new System.Drawing.Size(64, 12);
            this.labelAlias.TabIndex = 9;
            this.labelAlias.Text = "Alias:";
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(8, 23);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(64, 12);
            this.labelName.TabIndex = 10;
            this.labelName.Text = "Name:";
            // 
            // buttonRemove
            // 
            this.buttonRemove.Location = new System.Drawing.Point(96, 222);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.TabIndex = 12;
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(8, 222);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.TabIndex = 11;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);

            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBoxTitle);
            this.Name = "ApedCreateNewCompoundsCtl";
            this.Size = new System.Drawing.Size(536, 300);

            this.VisibleChanged += new System.EventHandler(this.ApedCreateNewCompoundsCtl_VisibleChanged);
            this.Load += new System.EventHandler(this.ApedCreateNewCompoundsCtl_Load);
            this.Leave += new System.EventHandler(this.ApedCreateNewCompoundsCtl_Leave);
            this.groupBoxTitle.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBoxSelectDatabanks.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region User Defined Events
        /// <summary>
        /// Bounds recorded by the constructors right after layout.
        /// </summary>
        Rectangle m_initBounds;
        Rectangle m_prevBounds;
        /// <summary>
        /// Lays the panel out for a new size. Each registered control gets bounds from multiplying
        /// its X, Y, W and H by the given width and height; the int casts truncate, so a product of
        /// 133.9 gives 133. Controls not registered by the constructors stay where they are, and a
        /// repaint follows.
        /// </summary>
        public void ResizeAllControls(int width, int height)
        {
            if (m_Controls != null && m_Controls.Count > 0)
            {
                foreach (IChildControl childCtrl in m_Controls.Values)
                {
                    System.Windows.Forms.Control ctrl = childCtrl.Child;

                    int CtrlLeft = (int)(childCtrl.X * width);
                    int CtrlTop = (int)(childCtrl.Y * height);
                    int CtrlWidth = (int)(childCtrl.W * width);
                    int CtrlHeight = (int)(childCtrl.H * height);


                    ctrl.SetBounds(CtrlLeft, CtrlTop, CtrlWidth, CtrlHeight);
                }
            }
            this.Refresh();
        }
        /// <summary>
        /// Registered controls keyed by control Name, with IChildControl values. The initializer
        /// runs before any constructor body, so the constructors can add to it.
        /// </summary>
        System.Collections.SortedList m_Controls = new System.Collections.SortedList();
        #endregion

        #region Compound Manager Members
        /// <summary>
        /// Cached from the database by the first Leave check that needs it; stays null when the
        /// database does not implement ISupportsCompounds.
        /// </summary>
        ICompoundManager myCompoundManager;
        #endregion
    }
}
