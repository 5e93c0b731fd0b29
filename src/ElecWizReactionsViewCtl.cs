/*
 * Lets the user pick compounds and a databank, gathers the reactions that link them, and shows
 * those reactions in a grid where each row can be checked for later use. SetCompounds stores the
 * working compound, databank and reaction lists, and SetupListBoxs copies them into the two list
 * boxes, keeps the earlier selection by matching item text, and redraws the grid through
 * ClearUpCompareGrid and ShowAllReactions. FindElectrolyicRxns queries the owning tab control's
 * reaction manager again and again, growing the species list until a pass adds nothing; it then
 * may rewrite H3O+ as H+ and hands the result back to the tab control. The option check boxes and
 * radio buttons either redraw the grid or rewrite myWorkingIReactions, and rxnsBeingShown ties
 * each grid row to a reaction name so the GetGenerated methods can read back the checked rows. The
 * query and drawing paths dereference the TabControl property, so it has to be assigned before
 * they run.
 */
#region Using directives

using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using Stingray.Grid;


#endregion


namespace BelneLia.APED.Controls
{
    /// <summary>
    /// Besides the grid view, the control answers the IFindCompoundLauncher callbacks near the end
    /// of the class with fixed values, and passes added compounds on through the NewCompoundsAdded
    /// event.
    /// </summary>
    public class ElecWizReactionsViewCtl : UserControl, IFindCompoundLauncher
    {

        private GroupBox groupBox1;
        private ListBox listBoxCompounds;
        private ListBox listBoxDatabanks;
        private Label labelCompounds;
        private Label labelDatabanks;
        private GroupBox groupBox2;
        private Stingray.Grid.GridControl gridControl1;
        private Button buttonElecWizard;
        private ToolTip toolTipAdd;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Owning tab control, reached through the TabControl property. It supplies the reaction
        /// manager, the database and the equation text for each grid row, and it receives the
        /// working reactions after a search.
        /// </summary>
        private ElecWizReactionsTabCtl myTabControl;
        /// <summary>
        /// Display strings shown in the compound list box after the leading "All" entry;
        /// SetupListBoxs copies them in order.
        /// </summary>
        private ArrayList myWorkingCompoundList;
        /// <summary>
        /// Item texts for the databank list box. FindElectrolyicRxns uses only the part after a
        /// single '.' as the databank name for queries.
        /// </summary>
        private ArrayList myWorkingDatabankList;
        private ArrayList myWorkingReactionsList;
        /// <summary>
        /// Maps compound display text to ICompound. Tooltips use it to get Compound1Name, and
        /// buttonSearchReactions_Click uses it to turn names into compound Ids.
        /// </summary>
        private SortedList myWorkingICompounds;
        /// <summary>
        /// Maps databank item text to IDatabank, so a list selection can be turned into that
        /// databank's Database.
        /// </summary>
        private SortedList myWorkingIDatabanks;
        /// <summary>
        /// Working reactions keyed by reaction name. Because it is a SortedList, grid rows come out
        /// in key order, not in query order. UpdateRxnsUsingH and UpdateRxnsUsingH3O replace the
        /// whole object rather than editing it.
        /// </summary>
        private SortedList myWorkingIReactions;
        /// <summary>
        /// Re-read from TabControl.ReactionManager just before each query, so a manager swapped on
        /// the tab control is picked up.
        /// </summary>
        private IReactionManager myReactionManager;
        public event ApedSelectedCompoundsCtlEventHandler NewCompoundsAdded;

        private RadioButton hRadioButton;
        private RadioButton h3oRadioButton;
        private GroupBox ionGroupBox;
        private GroupBox optionsGroupBox;
        private CheckBox checkBox_iceformation;
        private CheckBox checkBox_waterdissociation;
        private CheckBox checkBox_saltformation;
        private Button button_unselectall;
        private Button button_selectall;
        private IDatabank myDatabank;

        private double[] controlBottoms3;

        /// <summary>
        /// Records every child control up to four levels deep (this control, group boxes, nested
        /// group boxes, their check and radio buttons) as an IChildControl keyed by control Name in
        /// m_Controls. ResizeAllControls later scales these stored bounds. It has to run after
        /// InitializeComponent has built the tree. SortedList.Add throws on a key that already
        /// exists, so every nested control needs its own Name.
        /// </summary>
        private void SaveOrigBounds()
        {
            if (this.Controls != null && this.Controls.Count > 0)
            {
                foreach (Control childControl in this.Controls)
                {
                    IChildControl cc = new ChildControl(this, childControl);
                    m_Controls.Add(childControl.Name, cc);

                    if (childControl != null)
                        foreach (Control childControl1 in childControl.Controls)
                        {
                            IChildControl cc1 = new ChildControl(this, childControl1);
                            m_Controls.Add(childControl1.Name, cc1);
                            if (childControl1 != null)
                                foreach (Control childControl2 in childControl1.Controls)
                                {
                                    IChildControl cc2 = new ChildControl(this, childControl2);
                                    m_Controls.Add(childControl2.Name, cc2);
                                    if (childControl2 != null)
                                        foreach (Control childControl3 in childControl2.Controls)
                                        {
                                            IChildControl cc3 = new ChildControl(this, childControl3);
                                            m_Controls.Add(childControl3.Name, cc3);
                                        }
                                }
                        }
                }
            }
        }

        /// <summary>
        /// Snapshots of the texts selected in the two list boxes. SetupListBoxs rebuilds them right
        /// before it clears and refills the boxes, so the old selection can be found again by text.
        /// </summary>
        Hashtable mySelectedCompoundHT = new Hashtable();
        Hashtable mySelectedDatabankHT = new Hashtable();
        /// <summary>
        /// Reaction names in grid row order: index i belongs to grid row i + 1, because row 0 holds
        /// the column headers. ShowAllReactions fills it, and the GetGenerated methods depend on
        /// this mapping.
        /// </summary>
        ArrayList rxnsBeingShown = new ArrayList();

        /// <summary>
        /// IChildControl entries keyed by control Name, filled once by SaveOrigBounds and walked by
        /// ResizeAllControls.
        /// </summary>
        SortedList m_Controls = new SortedList();


        /// <summary>
        /// The order matters: the designer controls must exist before SaveOrigBounds records them,
        /// and the grid is set up before any method writes cells into it.
        /// </summary>
        public ElecWizReactionsViewCtl()
        {


            InitializeComponent();

            // save the original bounds
            SaveOrigBounds();

            gridControl1.Initialize();

            // Stays disabled until SetupListBoxs finds at least one compound besides the "All"
            // entry.
            buttonElecWizard.Enabled = false;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region COMPONENT DESIGNER GENERATED CODE
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElecWizReactionsViewCtl));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.optionsGroupBox = new System.Windows.Forms.GroupBox();
            this.checkBox_iceformation = new System.Windows.Forms.CheckBox();
            this.checkBox_waterdissociation = new System.Windows.Forms.CheckBox();
            this.checkBox_saltformation = new System.Windows.Forms.CheckBox();
            this.labelDatabanks = new System.Windows.Forms.Label();
            this.ionGroupBox = new System.Windows.Forms.GroupBox();
            this.hRadioButton = new System.Windows.Forms.RadioButton();
            this.h3oRadioButton = new System.Windows.Forms.RadioButton();
            this.labelCompounds = new System.Windows.Forms.Label();
            this.listBoxDatabanks = new System.Windows.Forms.ListBox();
            this.buttonElecWizard = new System.Windows.Forms.Button();
            this.listBoxCompounds = new System.Windows.Forms.ListBox();
            this.button_unselectall = new System.Windows.Forms.Button();
            this.button_selectall = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.gridControl1 = new Stingray.Grid.GridControl();
            this.toolTipAdd = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            this.optionsGroupBox.SuspendLayout();
            this.ionGroupBox.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.optionsGroupBox);
            this.groupBox1.Controls.Add(this.labelDatabanks);
            this.groupBox1.Controls.Add(this.ionGroupBox);
            this.groupBox1.Controls.Add(this.labelCompounds);
            this.groupBox1.Controls.Add(this.listBoxDatabanks);
            this.groupBox1.Controls.Add(this.buttonElecWizard);
            this.groupBox1.Controls.Add(this.listBoxCompounds);
            this.groupBox1.Location = new System.Drawing.Point(5, 7);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(491, 191);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Setup Options";
            // 
            // optionsGroupBox
            // 
            this.optionsGroupBox.Controls.Add(this.checkBox_iceformation);
            this.optionsGroupBox.Controls.Add(this.checkBox_waterdissociation);
            this.optionsGroupBox.Controls.Add(this.checkBox_saltformation);
            this.optionsGroupBox.Location = new System.Drawing.Point(329, 103);
            this.optionsGroupBox.Name = "optionsGroupBox";
            this.optionsGroupBox.Size = new System.Drawing.Size(153, 77);
            this.optionsGroupBox.TabIndex = 12;
            this.optionsGroupBox.TabStop = false;
            this.optionsGroupBox.Text = "Include reactions of";
            // 
            // checkBox_iceformation
            // 
            this.checkBox_iceformation.Location = new System.Drawing.Point(7, 51);
            this.checkBox_iceformation.Name = "checkBox_iceformation";
            this.checkBox_iceformation.Size = new System.Drawing.Size(115, 17);
            this.checkBox_iceformation.TabIndex = 2;
            this.checkBox_iceformation.Text = "Ice formation";
            this.checkBox_iceformation.UseVisualStyleBackColor = true;
            this.checkBox_iceformation.CheckedChanged += new System.EventHandler(this.checkBox_iceformation_CheckedChanged);
            // 
            // checkBox_waterdissociation
            // 
            this.checkBox_waterdissociation.Location = new System.Drawing.Point(7, 33);
            this.checkBox_waterdissociation.Name = "checkBox_waterdissociation";
            this.checkBox_waterdissociation.Size = new System.Drawing.Size(140, 17);
            this.checkBox_waterdissociation.TabIndex = 1;
            this.checkBox_waterdissociation.Text = "Water dissociation";
            this.checkBox_waterdissociation.UseVisualStyleBackColor = true;
            this.checkBox_waterdissociation.CheckedChanged += new System.EventHandler(this.checkBox_waterdissociation_CheckedChanged);
            // 
            // checkBox_saltformation
            // 
            this.checkBox_saltformation.Checked = true;
            this.checkBox_saltformation.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_saltformation.Location = new System.Drawing.Point(7, 15);
            this.checkBox_saltformation.Name = "checkBox_saltformation";
            this.checkBox_saltformation.Size = new System.Drawing.Size(115, 17);
            this.checkBox_saltformation.TabIndex = 0;
            this.checkBox_saltformation.Text = "Salt formation";
            this.checkBox_saltformation.UseVisualStyleBackColor = true;
            this.checkBox_saltformation.CheckedChanged += new System.EventHandler(this.checkBox_saltformation_CheckedChanged);
            // 
            // labelDatabanks
            // 
            this.labelDatabanks.Location = new System.Drawing.Point(181, 19);
            this.labelDatabanks.Name = "labelDatabanks";
            this.labelDatabanks.Size = new System.Drawing.Size(100, 16);
            this.labelDatabanks.TabIndex = 6;
            this.labelDatabanks.Text = "Databanks";
            // 
            // ionGroupBox
            // 
            this.ionGroupBox.Controls.Add(this.hRadioButton);
            this.ionGroupBox.Controls.Add(this.h3oRadioButton);
            this.ionGroupBox.Location = new System.Drawing.Point(329, 63);
            this.ionGroupBox.Name = "ionGroupBox";
            this.ionGroupBox.Size = new System.Drawing.Size(153, 40);
            this.ionGroupBox.TabIndex = 11;
            this.ionGroupBox.TabStop = false;
            this.ionGroupBox.Text = "Hydrogen ion type";
            // 
            // hRadioButton
            // 
            this.hRadioButton.AutoSize = true;
            this.hRadioButton.Location = new System.Drawing.Point(72, 17);
            this.hRadioButton.Name = "hRadioButton";
            this.hRadioButton.Size = new System.Drawing.Size(39, 17);
            this.hRadioButton.TabIndex = 10;
            this.hRadioButton.TabStop = true;
            this.hRadioButton.Text = "H+";
            this.hRadioButton.UseVisualStyleBackColor = true;
            this.hRadioButton.CheckedChanged += new System.EventHandler(this.hRadioButton_CheckedChanged);
            // 
            // h3oRadioButton
            // 
            this.h3oRadioButton.AutoSize = true;
            this.h3oRadioButton.Checked = true;
            this.h3oRadioButton.Location = new System.Drawing.Point(6, 17);
            this.h3oRadioButton.Name = "h3oRadioButton";
            this.h3oRadioButton.Size = new System.Drawing.Size(53, 17);
            this.h3oRadioButton.TabIndex = 9;
            this.h3oRadioButton.TabStop = true;
            this.h3oRadioButton.Text = "H3O+";
            this.h3oRadioButton.UseVisualStyleBackColor = true;
            this.h3oRadioButton.CheckedChanged += new System.EventHandler(this.h3oRadioButton_CheckedChanged);
            // 
            // labelCompounds
            // 
            this.labelCompounds.Location = new System.Drawing.Point(6, 19);
            this.labelCompounds.Name = "labelCompounds";
            this.labelCompounds.Size = new System.Drawing.Size(100, 16);
            this.labelCompounds.TabIndex = 5;
            this.labelCompounds.Text = "Compounds";
            // 
            // listBoxDatabanks
            // 
            this.listBoxDatabanks.Location = new System.Drawing.Point(169, 36);
            this.listBoxDatabanks.Name = "listBoxDatabanks";
            this.listBoxDatabanks.Size = new System.Drawing.Size(150, 147);
            this.listBoxDatabanks.TabIndex = 1;
            this.listBoxDatabanks.SelectedIndexChanged += new System.EventHandler(this.listBoxDatabanks_SelectedIndexChanged);
            // 
            // buttonElecWizard
            // 
            this.buttonElecWizard.Location = new System.Drawing.Point(329, 36);
            this.buttonElecWizard.Name = "buttonElecWizard";
            this.buttonElecWizard.Size = new System.Drawing.Size(153, 23);
            this.buttonElecWizard.TabIndex = 3;
            this.buttonElecWizard.Text = "Get Reactions";
            this.buttonElecWizard.Click += new System.EventHandler(this.elecWizardButton_Click);
            // 
            // listBoxCompounds
            // 
            this.listBoxCompounds.Location = new System.Drawing.Point(8, 36);
            this.listBoxCompounds.Name = "listBoxCompounds";
            this.listBoxCompounds.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBoxCompounds.Size = new System.Drawing.Size(150, 147);
            this.listBoxCompounds.TabIndex = 0;
            this.listBoxCompounds.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listBoxCompounds_MouseClick);
            this.listBoxCompounds.SelectedIndexChanged += new System.EventHandler(this.listBoxCompounds_SelectedIndexChanged);
            // 
            // button_unselectall
            // 
            this.button_unselectall.Location = new System.Drawing.Point(379, 195);
            this.button_unselectall.Name = "button_unselectall";
            this.button_unselectall.Size = new System.Drawing.Size(98, 23);
            this.button_unselectall.TabIndex = 14;
            this.button_unselectall.Text = "Unselect All";
            this.button_unselectall.UseVisualStyleBackColor = true;
            this.button_unselectall.Click += new System.EventHandler(this.button_unselectall_Click);
            // 
            // button_selectall
            // 
            this.button_selectall.Location = new System.Drawing.Point(8, 195);
            this.button_selectall.Name = "button_selectall";
            this.button_selectall.Size = new System.Drawing.Size(98, 23);
            this.button_selectall.TabIndex = 13;
            this.button_selectall.Text = "Select All";
            this.button_selectall.UseVisualStyleBackColor = true;
            this.button_selectall.Click += new System.EventHandler(this.button_selectall_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.button_unselectall);
            this.groupBox2.Controls.Add(this.gridControl1);
            this.groupBox2.Controls.Add(this.button_selectall);
            this.groupBox2.Location = new System.Drawing.Point(5, 204);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(491, 228);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Select Reactions";
            // 
            // gridControl1
            // 
            this.gridControl1.HierarchicalGrid = false;
            this.gridControl1.ColCount = 10;
            this.gridControl1.CurrentCellDirty = false;
            this.gridControl1.DefaultColWidth = 70;
            this.gridControl1.DefaultRowHeight = 15;
            this.gridControl1.EnableUndo = true;
            this.gridControl1.FrozenCols = 2;
            this.gridControl1.FrozenRows = 0;
            this.gridControl1.HeaderCols = 0;
            this.gridControl1.HeaderRows = 0;
            this.gridControl1.Location = new System.Drawing.Point(8, 19);
            this.gridControl1.Name = "gridControl1";
            // 
            // 
            // 
            this.gridControl1.Param.NumberedColHeaders = false;
            this.gridControl1.Param.NumberedRowHeaders = false;
            this.gridControl1.Param.Selections.EnableSelectCell = true;
            this.gridControl1.Param.Selections.EnableSelectCol = true;
            this.gridControl1.Param.Selections.EnableSelectKeyboard = true;
            this.gridControl1.Param.Selections.EnableSelectMultiple = true;
            this.gridControl1.Param.Selections.EnableSelectRow = true;
            this.gridControl1.Param.Selections.EnableSelectShift = true;
            this.gridControl1.Param.Selections.EnableSelectTable = true;
            this.gridControl1.RowCount = 1;
            this.gridControl1.Size = new System.Drawing.Size(474, 170);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.Click += new System.EventHandler(this.gridControl1_Click);
            this.gridControl1.Resize += new System.EventHandler(this.gridControl1_Resize);
            this.gridControl1.Paint += new System.Windows.Forms.PaintEventHandler(this.gridControl1_Paint);
            this.gridControl1.VerticalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControl1_VerticalScroll);
            this.gridControl1.HorizontalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControl1_HorizontalScroll);
            this.gridControl1.LButtonClickedRowCol += new Stingray.Grid.LButtonClickedRowColEventHandler(this.gridControl1_LButtonClickedRowCol);
            // 
            // ElecWizReactionsViewCtl
            // 
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "ElecWizReactionsViewCtl";
            this.Size = new System.Drawing.Size(505, 435);
            this.Resize += new System.EventHandler(this.OnResize);
            this.groupBox1.ResumeLayout(false);
            this.optionsGroupBox.ResumeLayout(false);
            this.ionGroupBox.ResumeLayout(false);
            this.ionGroupBox.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Event Handeling


        /// <summary>
        /// Index 0 is the "All" entry that SetupListBoxs adds. SelectedIndex gives the lowest
        /// selected index, so when "All" is among the selected items the list switches to single
        /// selection, which keeps "All" from being combined with single compounds. Any other
        /// selection brings back multi-extended mode.
        /// </summary>
        private void listBoxCompounds_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBoxCompounds.SelectedIndex == 0)
                listBoxCompounds.SelectionMode = SelectionMode.One;
            else
                listBoxCompounds.SelectionMode = SelectionMode.MultiExtended;
        }

        /// <summary>
        /// Scrolling the grid repaints the tab control and this control; the horizontal handler
        /// below does the same.
        /// </summary>
        private void gridControl1_VerticalScroll(object sender, ScrollEventArgs e)
        {
            TabControl.Refresh();
            this.Refresh();
        }
        private void gridControl1_HorizontalScroll(object sender, ScrollEventArgs e)
        {
            TabControl.Refresh();
            this.Refresh();
        }
        private void gridControl1_Click(object sender, EventArgs e)
        {
            gridControl1.Refresh();
            TabControl.Refresh();

            this.Refresh();

        }

        private void gridControl1_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Turns each stored child bound into pixels by multiplying it by the new client width or
        /// height and truncating to int. For example, a stored X of 0.5 with width 600 gives x =
        /// 300. Column widths are then worked out again, because they depend on the grid's new
        /// width.
        /// </summary>
        public void ResizeAllControls(int width, int height)
        {
            if (m_Controls != null && m_Controls.Count > 0)
            {
                foreach (IChildControl cc in m_Controls.Values)
                {
                    Control ctl = cc.Child;
                    int x = (int)(cc.X * width);
                    int y = (int)(cc.Y * height);
                    int w = (int)(cc.W * width);
                    int h = (int)(cc.H * height);
                    ctl.SetBounds(x, y, w, h);
                }
            }
            SetColumnWidths();
            this.Refresh();
        }

        /// <summary>
        /// Wired to this control's Resize event; it scales to the client area, not to the outer
        /// size.
        /// </summary>
        private void OnResize(object sender, System.EventArgs e)
        {
            this.ResizeAllControls(this.ClientSize.Width, this.ClientSize.Height);
            this.Refresh();
        }

        private void elecWizardButton_Click(object sender, EventArgs e)
        {
            FindElectrolyicRxns();
        }

        /// <summary>
        /// Returns at once when no compound is selected. Otherwise it builds the search set, adds
        /// water, reads the databank filter, and then queries in rounds until the species list
        /// stops growing, filtering each reaction on the way. Afterward it may add back the
        /// held-back water reaction, converts to H+ form if the H3O+ option is off, refreshes the
        /// list boxes and grid, and passes the reactions to the tab control.
        /// checkBox_waterdissociation_CheckedChanged also calls it.
        /// </summary>
        public void FindElectrolyicRxns()
        {
            IIdentifier iSearchBy = null;

            if (listBoxCompounds.SelectedIndex == -1)
            {
                return;
            }

            Array searchArray = null;
            if (myWorkingIReactions == null)
                myWorkingIReactions = new SortedList();
            else
                myWorkingIReactions.Clear();

            // Only "All" is selected, so the search covers every listed compound. The array is
            // sized Items.Count - 1 because SetupListBoxs puts exactly one "All" entry at index 0,
            // and that entry is skipped by a case-insensitive text check.
            if (listBoxCompounds.SelectedItems.Count == 1 &&
                listBoxCompounds.SelectedIndex == 0)
            {
                // All chosen
                searchArray = Array.CreateInstance(typeof(System.String), listBoxCompounds.Items.Count - 1);
                int sidx = 0;
                foreach (object o in listBoxCompounds.Items)
                {
                    if (o.ToString().ToLowerInvariant().CompareTo("all") != 0)
                    {
                        searchArray.SetValue(o, sidx);
                        sidx++;
                    }
                }
            }
            else
            {
                searchArray = Array.CreateInstance(typeof(System.String), listBoxCompounds.SelectedItems.Count);
                listBoxCompounds.SelectedItems.CopyTo(searchArray, 0);
            }


            // workingCompList grows during the rounds below, while originalCompList keeps only the
            // user's choices; isValidReaction checks DISS reactants against the second list.
            ArrayList workingCompList = new ArrayList();
            ArrayList originalCompList = new ArrayList();
            foreach (string cmpound in searchArray)
            {
                workingCompList.Add(cmpound);
                originalCompList.Add(cmpound);
            }

            // Water is always in the search, even when the user did not select it.
            if (workingCompList.Contains("H2O") == false)
                workingCompList.Add("H2O");


            Array indexArray = null;
            ArrayList dbankList = null;
            {
                dbankList = new ArrayList();
                // Databank items are split on '.', and only items with exactly two parts give a
                // name, the second part. For example, "A.B" gives "B", while "A" or "A.B.C" gives
                // nothing. This list box keeps the default single selection mode, so at most one
                // name is passed.
                indexArray = Array.CreateInstance(typeof(System.String), listBoxDatabanks.SelectedItems.Count);
                listBoxDatabanks.SelectedItems.CopyTo(indexArray, 0);
                for (int kk = 0; kk < indexArray.Length; kk++)
                {
                    string dbankName = (string)indexArray.GetValue(kk);
                    string[] indexinfo = dbankName.Split('.');
                    if (indexinfo != null && indexinfo.Length == 2)
                        dbankList.Add(indexinfo[1]);
                }
            }
            int prevCompNum = -1;
            IReaction h2oRxn = null;
            // Repeats until a round adds no new species. Each round asks for reactions of the
            // enlarged list by "ALIAS". For example, if round one starts from {NaCl, H2O} and
            // returns a DISS reaction whose products are Na+ and Cl-, these two are added and
            // round two queries with four species; if that round adds nothing, the loop ends.
            // Within the loop the list only grows.
            while (workingCompList.Count != prevCompNum)
            {
                prevCompNum = workingCompList.Count;

                myReactionManager = TabControl.ReactionManager;
                ICollection outputList = null;

                myReactionManager.GetCompoundsReactions(workingCompList, "ALIAS", dbankList, ref outputList);

                ArrayList workList = new ArrayList();
                foreach (IReaction rxObj1 in outputList)
                    workList.Add(rxObj1);
                if (workList != null)
                {
                    foreach (IReaction rxObj in workList)
                    {
                        // When water dissociation is switched off, water-type reactions are not
                        // kept. The last one seen is held in h2oRxn so it can still be added after
                        // the loop if both of its ion sides turn up.
                        if (checkBox_waterdissociation.Checked == false && rxObj.Type.ToLowerInvariant().CompareTo("water") == 0)
                        {
                            h2oRxn = rxObj;
                            continue;
                        }
                        if (isValidReaction(rxObj, workingCompList, originalCompList) == false)
                            continue;
                        // The same reaction comes back in later rounds, so it is kept only the
                        // first time its name is seen.
                        if (!myWorkingIReactions.ContainsKey(rxObj.Name))
                            myWorkingIReactions.Add(rxObj.Name, rxObj);
                        ReactionObject robj = (ReactionObject)rxObj;
                        // For a DISS reaction only products (positive coefficients) join the
                        // search list. For every other type all species join, reactants included,
                        // which can pull in more reactions in the next round.
                        for (int ii = 0; ii < robj.Synonyms.Count; ii++)
                        {
                            if (robj.Type == "DISS")
                            {
                                if ((double)robj.Coefficients[ii] > 0.0 &&
                                    workingCompList.Contains(robj.Synonyms[ii]) == false)
                                    workingCompList.Add(robj.Synonyms[ii]);
                            }
                            else
                            {
                                if (workingCompList.Contains(robj.Synonyms[ii]) == false)
                                    workingCompList.Add(robj.Synonyms[ii]);
                            }
                        }
                    }
                }
            } // end while
            // The held-back water reaction is added only when OH- and at least one of H+ or H3O+
            // came out of the rounds.
            if (checkBox_waterdissociation.Checked == false && workingCompList.Contains("OH-") && h2oRxn != null)
            {
                if (workingCompList.Contains("H+") || workingCompList.Contains("H3O+"))
                    myWorkingIReactions.Add(h2oRxn.Name, h2oRxn);
            }

            // Results are kept as returned when H3O+ is chosen; otherwise every reaction with an
            // H3O+ product is rewritten to H+ form first.
            if (h3oRadioButton.Checked == false)
                UpdateRxnsUsingH();

            // SetupListBoxs refills both list boxes, which may change the current selection, and
            // redraws the grid from the new myWorkingIReactions.
            SetupListBoxs();
            TabControl.SetWorkingReactionsForEditCtl(myWorkingIReactions.Values);
        }

        /// <summary>
        /// For a DISS reaction, it is rejected if any reactant (negative coefficient) is not one of
        /// the compounds the user picked. For any other type, one flag goes false when some
        /// reactant is missing from compoundList and another when some product is missing; the
        /// reaction is rejected only when both sides have a missing species. Example: reactants A
        /// and B present, product C missing gives true for LHS and false for RHS, so it is valid. A
        /// coefficient of exactly 0 counts for neither side.
        /// </summary>
        private bool isValidReaction(IReaction rn, ArrayList compoundList, ArrayList originalCompList)
        {
            ReactionObject rn1 = (ReactionObject)rn;
            bool isValid = true;
            if (rn.Type == "DISS")
            {
                for (int ii1 = 0; ii1 < rn1.Synonyms.Count; ii1++)
                {
                    if ((double)rn1.Coefficients[ii1] < 0.0 &&
                        originalCompList.Contains(rn1.Synonyms[ii1]) == false)
                    {
                        isValid = false;
                        break;
                    }
                }
            }
            else
            {
                bool isLHSCompNotExist = true;
                bool isRHSCompNotExist = true;
                for (int ii1 = 0; ii1 < rn1.Synonyms.Count; ii1++)
                {
                    if ((double)rn1.Coefficients[ii1] < 0.0 &&
                        compoundList.Contains(rn1.Synonyms[ii1]) == false)
                    {
                        isLHSCompNotExist = false;
                    }
                    else if ((double)rn1.Coefficients[ii1] > 0.0 &&
                        compoundList.Contains(rn1.Synonyms[ii1]) == false)
                    {
                        isRHSCompNotExist = false;
                    }
                }
                if (isLHSCompNotExist == false && isRHSCompNotExist == false)
                    isValid = false;
            }
            return isValid;
        }
        /// <summary>
        /// A single left click on an item sets the list box tooltip to that compound's
        /// Compound1Name. The item text is looked up in myWorkingICompounds, so entries with no
        /// match, such as "All", leave the tooltip unchanged.
        /// </summary>
        private void listBoxCompounds_MouseClick(object sender, MouseEventArgs evt)
        {
            if (evt.Button == MouseButtons.Left &&
                evt.Clicks == 1)
            {
                int index = listBoxCompounds.IndexFromPoint(evt.X, evt.Y);
                if (index != -1)
                {
                    object obj = listBoxCompounds.Items[index];
                    if (obj != null)
                    {
                        string csz_id = obj.ToString();
                        ICompound comp = (ICompound)myWorkingICompounds[csz_id];
                        if (comp != null)
                        {
                            string tipstr = comp.Compound1Name;
                            toolTipAdd.SetToolTip(listBoxCompounds, tipstr);
                        }
                    }
                }
            }
        }
        private void gridControl1_LButtonClickedRowCol(object sender, LButtonClickedRowColEventArgs e)
        {
        }


        private void gridControl1_Paint(object sender, PaintEventArgs e)
        {
        }

        private void LaunchSelectCompoundsDlg()
        {
            DbankCompoundDialogBox searchCompDlg = new DbankCompoundDialogBox(this);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// A one-pass search that turns the selected display names into compound Ids through
        /// myWorkingICompounds and queries by "CompoundIndex". Names with no entry are skipped.
        /// Unlike FindElectrolyicRxns it adds no water, runs no rounds and applies no validity or
        /// option filters.
        /// </summary>
        private void buttonSearchReactions_Click(object sender, System.EventArgs e)
        {
            ArrayList workingCompList = new ArrayList();
            if (listBoxCompounds.SelectedIndex == -1)
                return;

            Array searchArray = null;
            if (myWorkingIReactions == null)
                myWorkingIReactions = new SortedList();
            if (listBoxCompounds.SelectedItems.Count == 1 &&
                listBoxCompounds.SelectedIndex == 0)
            {
                // All chosen
                searchArray = Array.CreateInstance(typeof(System.String), listBoxCompounds.Items.Count - 1);
                int sidx = 0;
                foreach (object o in listBoxCompounds.Items)
                {
                    if (o.ToString().ToLowerInvariant().CompareTo("all") != 0)
                    {
                        searchArray.SetValue(o, sidx);
                        sidx++;
                    }
                }
            }
            else
            {
                searchArray = Array.CreateInstance(typeof(System.String), listBoxCompounds.SelectedItems.Count);
                listBoxCompounds.SelectedItems.CopyTo(searchArray, 0);
            }

            ArrayList dbankList = new ArrayList();
            Array indexArray = Array.CreateInstance(typeof(System.String), listBoxDatabanks.SelectedItems.Count);
            listBoxDatabanks.SelectedItems.CopyTo(indexArray, 0);
            for (int kk = 0; kk < indexArray.Length; kk++)
            {
                string dbankName = (string)indexArray.GetValue(kk);
                string[] indexinfo = dbankName.Split('.');
                if (indexinfo != null && indexinfo.Length == 2)
                    dbankList.Add(indexinfo[1]);
            }

            // Cleared only after the databank filter is read; every reaction returned is then kept
            // once by name.
            myWorkingIReactions.Clear();
            for (int k = 0; k < searchArray.Length; k++)
            {
                object o = searchArray.GetValue(k);
                ICompound comp = (ICompound)myWorkingICompounds[o.ToString()];
                if (comp != null)
                    workingCompList.Add(comp.Id.ToString());
            }
            myReactionManager = TabControl.ReactionManager;
            ICollection outputList = null;
            myReactionManager.GetCompoundsReactions(workingCompList, "CompoundIndex", dbankList, ref outputList);

            ArrayList workList = new ArrayList();
            foreach (IReaction rxObj in outputList)
                workList.Add(rxObj);

            if (workList != null)
            {
                foreach (IReaction rxObj in workList)
                {
                    if (!myWorkingIReactions.ContainsKey(rxObj.Name))
                        myWorkingIReactions.Add(rxObj.Name, rxObj);
                }
                SetupListBoxs();
                TabControl.SetWorkingReactionsForEditCtl(myWorkingIReactions.Values);
            }
        }


        #endregion


        private void selectedCompListBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Points the tab control at the database of the selected databank. A null selection or a
        /// text with no entry in myWorkingIDatabanks leaves it unchanged.
        /// </summary>
        private void listBoxDatabanks_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string csz_id = (string)listBoxDatabanks.SelectedItem;
            if (csz_id == null)
                return;
            IDatabank dBank = (IDatabank)myWorkingIDatabanks[csz_id];
            if (dBank != null)
                TabControl.SetDatabase(dBank.Database);
        }

        private void hScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {

        }

        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
        }

        private void hScrollBar2_Scroll(object sender, ScrollEventArgs e)
        {
        }

        #region "IReactionLauncher Members"

        /// <summary>
        /// Each list and its lookup table are replaced only when that list argument is not null, so
        /// passing null keeps the earlier pair. The reactions list reference is stored and then
        /// sorted in place, so the caller's list is sorted too. Nothing is redrawn here;
        /// SetupListBoxs shows the new data.
        /// </summary>
        public void SetCompounds(ArrayList workingCompoundList, SortedList workingICompounds,
            ArrayList workingDatabankList, SortedList workingIDatabanks,
            ArrayList workingReactionsList, SortedList workingIReactions,
            ICollection reactionsList)
        {
            myReactionManager = TabControl.ReactionManager;
            if (workingCompoundList != null)
            {
                myWorkingCompoundList = workingCompoundList;
                myWorkingICompounds = workingICompounds;
            }
            if (workingDatabankList != null)
            {
                myWorkingDatabankList = workingDatabankList;
                myWorkingIDatabanks = workingIDatabanks;
            }
            if (workingReactionsList != null)
            {
                myWorkingReactionsList = workingReactionsList;
                myWorkingIReactions = workingIReactions;
                myWorkingReactionsList.Sort();
            }
        }

        /// <summary>
        /// Resets the grid to its header row only.
        /// </summary>
        public void ActivateAddCompounds()
        {
            ClearUpCompareGrid();
        }
        public ElecWizReactionsTabCtl TabControl
        {
            get { return myTabControl; }
            set { myTabControl = value; }
        }



        /// <summary>
        /// First snapshots the current selections, then rebuilds the compound list with "All" at
        /// index 0 and selects again by matching text. "All" is chosen when nothing was selected
        /// before or "All" was. Databanks default to the first entry. When a working list is null
        /// or empty, its list box keeps its old items. Ends by clearing and redrawing the reaction
        /// grid.
        /// </summary>
        public void SetupListBoxs()
        {
            mySelectedCompoundHT.Clear();
            mySelectedDatabankHT.Clear();

            IEnumerator enumerator1 = this.listBoxCompounds.SelectedItems.GetEnumerator();
            while (enumerator1.MoveNext())
            {
                if (mySelectedCompoundHT.Contains(enumerator1.Current.ToString()) == false)
                    mySelectedCompoundHT.Add(enumerator1.Current.ToString(), enumerator1.Current.ToString());
            }

            IEnumerator enumerator2 = this.listBoxDatabanks.SelectedItems.GetEnumerator();
            while (enumerator2.MoveNext())
            {
                if (mySelectedDatabankHT.Contains(enumerator2.Current.ToString()) == false)
                    mySelectedDatabankHT.Add(enumerator2.Current.ToString(), enumerator2.Current.ToString());
            }


            if (myWorkingCompoundList != null && myWorkingCompoundList.Count > 0)
            {
                listBoxCompounds.Items.Clear();
                listBoxCompounds.Items.Add("All");

                for (int ii = 0; ii < myWorkingCompoundList.Count; ii++)
                    listBoxCompounds.Items.Add(myWorkingCompoundList[ii]);
                if (mySelectedCompoundHT.Count == 0 ||
                    mySelectedCompoundHT.Contains("All") == true)
                    listBoxCompounds.SelectedItem = "All";
                else
                {
                    for (int ii = 0; ii < myWorkingCompoundList.Count; ii++)
                    {
                        if (mySelectedCompoundHT.Contains(myWorkingCompoundList[ii]) == true)
                        {
                            listBoxCompounds.SelectedItem = myWorkingCompoundList[ii];
                        }
                    }
                }
                labelCompounds.Text = "Compounds: " + myWorkingCompoundList.Count.ToString();
            }

            if (myWorkingDatabankList != null && myWorkingDatabankList.Count > 0)
            {
                listBoxDatabanks.Items.Clear();
                for (int ii = 0; ii < myWorkingDatabankList.Count; ii++)
                    listBoxDatabanks.Items.Add(myWorkingDatabankList[ii]);


                if (mySelectedDatabankHT.Count == 0)
                    listBoxDatabanks.SelectedItem = myWorkingDatabankList[0];
                else
                {
                    for (int ii = 0; ii < myWorkingDatabankList.Count; ii++)
                    {
                        if (mySelectedDatabankHT.Contains(myWorkingDatabankList[ii]) == true)
                        {
                            listBoxDatabanks.SelectedItem = myWorkingDatabankList[ii];
                        }
                    }
                }
                labelDatabanks.Text = "Databanks: " + myWorkingDatabankList.Count.ToString();
            }

            // More than one item means at least one real compound next to "All". This method only
            // enables the button; it never disables it.
            if (this.listBoxCompounds.Items != null && this.listBoxCompounds.Items.Count > 1)
                this.buttonElecWizard.Enabled = true;
            ClearUpCompareGrid();
            ShowAllReactions();

        }


        /// <summary>
        /// Columns 0 and 1 get 14 pixels each, which is why 28 is subtracted. The rest is split in
        /// tenths: 4 for the equation, 1 each for type and basis, and 4 for the constants. For
        /// example, width 474 leaves 446, so one tenth is 44 and the columns are 176, 44, 44 and
        /// 176; integer division leaves 6 pixels unassigned.
        /// </summary>
        private void SetColumnWidths()
        {
            int totalwidth = gridControl1.Width - 28;
            int smallwidth = totalwidth / 10;
            gridControl1.SetColWidth(0, 0, 14);
            gridControl1.SetColWidth(1, 1, 14);

            gridControl1.SetColWidth(2, 2, 4 * smallwidth);
            gridControl1.SetColWidth(3, 3, smallwidth);
            gridControl1.SetColWidth(4, 4, smallwidth);
            gridControl1.SetColWidth(5, 5, 4 * smallwidth);
        }

        /// <summary>
        /// Wipes the cells in rows 0 to 1, writes the headers into row 0, and trims the grid to
        /// five columns and one row. When there are no working reactions the row count drops to 0.
        /// ShowAllReactions then sets the real row count.
        /// </summary>
        private void ClearUpCompareGrid()
        {
            if (gridControl1.RowCount > 0)
            {
                Stingray.Grid.Range rowz = Stingray.Grid.Range.Rows(0, 1);
                gridControl1.ClearCells(rowz);
            }


            gridControl1.get_Cell(0, 1).Style.Value = "";
            gridControl1.get_Cell(0, 2).Style.Value = "Reaction";
            gridControl1.get_Cell(0, 3).Style.Value = "Type";

            gridControl1.get_Cell(0, 4).Style.Value = "Basis";
            gridControl1.get_Cell(0, 5).Style.Value = "Reaction Constants";


            gridControl1.Param.NumberedColHeaders = false;
            gridControl1.Param.NumberedRowHeaders = false;

            SetColumnWidths();

            gridControl1.RowCount = 1;
            gridControl1.ColCount = 5;
            this.groupBox2.Text = "Reaction Information ";
            if (myWorkingIReactions == null || myWorkingIReactions.Count == 0)
                gridControl1.RowCount = 0;

        }

        /// <summary>
        /// Works in two passes. The first counts how many reactions pass the salt and ice filters,
        /// so RowCount is known before any cell is written; the second writes those same reactions
        /// into rows 1 to nTotal. The skip rules in both passes must match, or grid rows and
        /// rxnsBeingShown would no longer line up.
        /// </summary>
        private void ShowAllReactions()
        {
            rxnsBeingShown.Clear();
            if (myWorkingIReactions != null && myWorkingIReactions.Count > 0)
            {
                this.gridControl1.Param.NumberedColHeaders = false;
                this.gridControl1.Param.NumberedRowHeaders = false;

                SetColumnWidths();

                int nTotal = myWorkingIReactions.Count;
                // With salt formation off, SALT reactions are hidden, and so are DISS reactions
                // with a reactant that is not an item in the compound list box. Each DISS reaction
                // is counted once, because of the break.
                if (checkBox_saltformation.Checked == false)
                {
                    int indx = 0;

                    for (int curindx = 0; curindx < myWorkingIReactions.Count; curindx++)
                    {
                        ReactionObject rn = (ReactionObject)myWorkingIReactions.GetByIndex(curindx);
                        if (rn.Type.ToLowerInvariant().CompareTo("salt") == 0)
                        {
                            indx++;
                            continue;
                        }
                        if (rn.Type.ToLowerInvariant().CompareTo("diss") == 0)
                        {
                            for (int k = 0; k < rn.Coefficients.Count; k++)
                            {
                                if ((double)rn.Coefficients[k] < 0.0 &&
                                    listBoxCompounds.Items.Contains(rn.Synonyms[k]) == false)
                                {
                                    indx++;
                                    break;
                                }
                            }
                        }

                    }
                    nTotal = myWorkingIReactions.Count - indx;
                }

                int iniceIndx = 0;
                if (checkBox_iceformation.Checked == false)
                {
                    for (int curindx = 0; curindx < myWorkingIReactions.Count; curindx++)
                    {
                        ReactionObject rn = (ReactionObject)myWorkingIReactions.GetByIndex(curindx);
                        if (rn.Type.ToLowerInvariant().CompareTo("ice") == 0)
                        {
                            iniceIndx++;
                        }
                    }
                    // Example: 10 reactions with 2 salt, 1 DISS whose reactant is not listed, and
                    // 1 ice, with both boxes unchecked, give 10 - 3 - 1 = 6 rows.
                    nTotal -= iniceIndx;
                }

                this.gridControl1.RowCount = nTotal;
                this.gridControl1.ColCount = 5;
                groupBox2.Text = string.Concat("Select Reactions (", nTotal.ToString(), ")");
                // Returns after the title shows the count, leaving an empty grid when every
                // reaction was filtered out.
                if (nTotal < 1) return;
                int row = 0;
                for (int curindx = 0; curindx < myWorkingIReactions.Count; curindx++)
                {
                    ReactionObject rn = (ReactionObject)myWorkingIReactions.GetByIndex(curindx);

                    if (checkBox_iceformation.Checked == false && rn.Type.ToLowerInvariant().CompareTo("ice") == 0)
                        continue;

                    if (checkBox_saltformation.Checked == false)
                    {
                        if (rn.Type.ToLowerInvariant().CompareTo("salt") == 0)
                            continue;
                        if (rn.Type.ToLowerInvariant().CompareTo("diss") == 0)
                        {
                            bool diss_flag = false;
                            for (int k = 0; k < rn.Coefficients.Count; k++)
                            {
                                if ((double)rn.Coefficients[k] < 0.0 &&
                                    listBoxCompounds.Items.Contains(rn.Synonyms[k]) == false)
                                {
                                    diss_flag = true;
                                    break;
                                }
                            }
                            if (diss_flag)
                                continue;
                        }
                    }

                    // The check box style is set on all of column 1 on each pass. Every shown row
                    // starts checked ("1"), so by default all shown reactions count as selected.
                    Stingray.Grid.Style sd = new Stingray.Grid.Style();
                    sd.Control = Stingray.Grid.ControlType.CheckBox3D;
                    sd.HorzAlign = Stingray.Grid.HorizontalAlignment.Center;
                    sd.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
                    gridControl1.SetStyleRange(Stingray.Grid.Range.Cols(1, 1), sd);
                    gridControl1.get_Cell(row + 1, 1).Style.Value = "1";
                    gridControl1.SetRowHeight(1, nTotal, 18);
                    ArrayList stList = rn.Synonyms;
                    ArrayList stCeff = rn.Coefficients;
                    ArrayList EqCosts = rn.EqConsts;
                    gridControl1.get_Cell(row + 1, 2).Style.Value = TabControl.GetReactionEquation(rn);
                    gridControl1.get_Cell(row + 1, 3).Style.Value = rn.Type;
                    gridControl1.get_Cell(row + 1, 4).Style.Value = rn.Basis;
                    // Added in the same order as rows are written, which keeps rxnsBeingShown[row]
                    // matched to grid row row + 1.
                    rxnsBeingShown.Add(rn.Name);
                    string strCost = "";
                    // For types other than kinetic and DISS, column 5 shows ln(Keq) as A + B/T + C
                    // lnT + D T from the first four EqConsts, leaving out zero terms and writing
                    // signs as separate operators. Example: [1.5, -200, 0, 0.01] gives "ln(Keq) =
                    // 1.5  -  200/T   +  0.01T  ". DISS rows leave column 5 blank.
                    if (rn.Type.ToLowerInvariant().CompareTo("kinetic") != 0)
                    {
                        if (rn.Type.ToLowerInvariant().CompareTo("diss") != 0)
                        {
                            //// Show equilibrium constants
                            if (EqCosts != null && EqCosts.Count > 0)
                            {
                                if (EqCosts[0] != null && (double)EqCosts[0] != 0.0)
                                    strCost += ((double)EqCosts[0]).ToString();
                                if (EqCosts.Count > 1 && EqCosts[1] != null && (double)EqCosts[1] != 0.0)
                                {
                                    if ((double)EqCosts[1] < 0.0)
                                        strCost += "  -  ";
                                    else
                                        strCost += "  +  ";
                                    strCost += System.Math.Abs((double)EqCosts[1]).ToString() + "/T ";
                                }
                                if (EqCosts.Count > 2 && EqCosts[2] != null && (double)EqCosts[2] != 0.0)
                                {
                                    if ((double)EqCosts[2] < 0.0)
                                        strCost += "  -  ";
                                    else
                                        strCost += "  +  ";
                                    strCost += System.Math.Abs((double)EqCosts[2]).ToString() + "lnT ";
                                }
                                if (EqCosts.Count > 3 && EqCosts[3] != null && (double)EqCosts[3] != 0.0)
                                {
                                    if ((double)EqCosts[3] < 0.0)
                                        strCost += "  -  ";
                                    else
                                        strCost += "  +  ";
                                    strCost += System.Math.Abs((double)EqCosts[3]).ToString() + "T  ";
                                }
                            }
                            if (String.IsNullOrEmpty(strCost) == false)
                                gridControl1.get_Cell(row + 1, 5).Style.Value = "ln(Keq) = " + strCost;
                        }
                    }
                    else
                        gridControl1.get_Cell(row + 1, 5).Style.Value = "r = k(T/To)^n * e^{(-E/R)(1/T - 1/To)} where k = " +
                            ((double)EqCosts[0]).ToString() + " n = " + ((double)EqCosts[1]).ToString() + " E = "
                            + ((double)EqCosts[2]).ToString() + " To = " + ((double)EqCosts[3]).ToString();
                    row++;
                }
            }
        }

        #endregion

        #region IFindCompoundLauncher Members

        /// <summary>
        /// Passes the added compounds to NewCompoundsAdded subscribers through OnCompoundsAdded.
        /// </summary>
        public void CompoundsAdded(System.Collections.IList AddedCompounds)
        {
            Object args = AddedCompounds;

            OnCompoundsAdded(args);
        }

        /// <summary>
        /// This launcher does not let databank lists be changed or the databanks tab be shown; the
        /// Set methods below ignore their input.
        /// </summary>
        public bool CanModifyDatabankLists()
        {
            return false;
        }

        public bool CanShowDatabanksTab()
        {
            return false;
        }
        /// <summary>
        /// Returns a one-element collection holding myDatabank when it is set, and null otherwise.
        /// </summary>
        public void GetSelectedDatabanks(out IDatabankCollection selectedDbanks)
        {
            if (myDatabank != null)
            {
                selectedDbanks = new DatabankCollection(new IDatabank[] { myDatabank });
                return;
            }
            selectedDbanks = null;
        }
        public void SetSelectedDatabanks(IDatabankCollection selectedDbanks)
        {
        }
        public void GetAvailableDatabanks(out IDatabankCollection availableDbanks)
        {
            availableDbanks = null;
        }
        public void SetAvailableDatabanks(IDatabankCollection availableDbanks)
        {
        }

        public bool FilterEnabled()
        {
            return true;
        }

        public string GetInitialSearchString()
        {
            return "";
        }

        #endregion


        /// <summary>
        /// Taken straight from the owning tab control, so TabControl must be set before this is
        /// read.
        /// </summary>
        public IDatabase Database
        {
            get { return myTabControl.Database; }
        }


        private void OnCompoundsAdded(Object compounds)
        {
            // Event will be null if there are no subscribers
            if (NewCompoundsAdded != null)
            {
                // Use the () operator to raise the event.
                NewCompoundsAdded(this, compounds);
            }
        }

        /// <summary>
        /// Rewrites each reaction that has "H+" among its products into H3O+ form. Reactants are
        /// kept, but H2O goes one lower (more negative), or is added at -1 when absent. Products
        /// keep their coefficients, with H+ renamed to H3O+, and they come after the reactants. ICE
        /// reactions and reactions with no H+ product are copied as they are. Example: HA -1, H+ 1,
        /// A- 1 becomes HA -1, H2O -1, H3O+ 1, A- 1. A zero coefficient counts as a reactant.
        /// </summary>
        private void UpdateRxnsUsingH3O()
        {
            if (myWorkingIReactions == null || myWorkingIReactions.Count == 0)
                return;
            SortedList newIReactions = new SortedList();
            for (int ii = 0; ii < myWorkingIReactions.Count; ii++)
            {
                ReactionObject robj = (ReactionObject)myWorkingIReactions.GetByIndex(ii);
                if (robj.Type.ToLowerInvariant().CompareTo("ice") == 0)
                {
                    newIReactions.Add(robj.Name, robj);
                    continue;
                }
                ArrayList synonyms = robj.Synonyms;
                ArrayList coeffs = robj.Coefficients;
                ArrayList newSynonyms = new ArrayList();
                ArrayList newCoeffs = new ArrayList();
                ArrayList H3oSynonyms = new ArrayList();
                ArrayList H3oCoeffs = new ArrayList();
                ArrayList LHSsynonyms = new ArrayList();
                ArrayList RHSsynonyms = new ArrayList();
                for (int jj = 0; jj < synonyms.Count; jj++)
                {
                    if ((double)coeffs[jj] <= 0.0)
                        LHSsynonyms.Add(synonyms[jj]);
                    else
                        RHSsynonyms.Add(synonyms[jj]);
                }
                if (RHSsynonyms.Contains("H+") == false)
                {
                    newIReactions.Add(robj.Name, robj);
                    continue;
                }
                for (int jj = 0; jj < synonyms.Count; jj++)
                {
                    if ((double)coeffs[jj] <= 0.0)
                    {
                        newSynonyms.Add(synonyms[jj]);
                        if (synonyms[jj].ToString().ToLowerInvariant().CompareTo("h2o") == 0)
                            newCoeffs.Add((double)coeffs[jj] - (1.0));
                        else
                            newCoeffs.Add((double)coeffs[jj]);
                    }
                    else
                    {
                        if (synonyms[jj].ToString().ToLowerInvariant().CompareTo("h+") == 0)
                            H3oSynonyms.Add("H3O+");
                        else
                            H3oSynonyms.Add(synonyms[jj]);
                        H3oCoeffs.Add(coeffs[jj]);
                    }
                }
                if (newSynonyms.Contains("H2O") == false)
                {
                    newSynonyms.Add("H2O");
                    newCoeffs.Add(-1.0);
                }
                newSynonyms.AddRange(H3oSynonyms);
                newCoeffs.AddRange(H3oCoeffs);
                // A new ReactionObject is built from the new species and coefficients; every other
                // property, the equilibrium constants included, is passed on from the original.
                // The new list keeps the same name keys.
                ReactionObject newrxobj = new ReactionObject(robj.Databank, robj.Id, robj.Name, robj.Type, robj.Basis,
                    newSynonyms, newCoeffs, robj.Exponents, robj.EqConsts, robj.Phase, robj.EquationType,
                    robj.SymmetricEqConsts, robj.SymmetricEqConstBasis);
                newIReactions.Add(newrxobj.Name, newrxobj);
            }
            myWorkingIReactions = newIReactions;
        }

        /// <summary>
        /// Toggling the radio pair raises this handler and hRadioButton_CheckedChanged, one for the
        /// button being unchecked and one for the button being checked. Both clear the grid, but
        /// only the newly checked one converts and redraws.
        /// </summary>
        private void h3oRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            ClearUpCompareGrid();
            if (h3oRadioButton.Checked == true)
            {
                UpdateRxnsUsingH3O();
                ShowAllReactions();
            }
        }

        /// <summary>
        /// Reverses UpdateRxnsUsingH3O for reactions with an "H3O+" product. H3O+ becomes H+ with
        /// the same coefficient. An H2O reactant below -1 goes up by one, while an H2O reactant
        /// between -1 and 0 is dropped. Example: HA -1, H2O -1, H3O+ 1, A- 1 becomes HA -1, H+ 1,
        /// A- 1; H2O at -2 stays as H2O -1. ICE reactions and reactions with no H3O+ product are
        /// copied as they are.
        /// </summary>
        private void UpdateRxnsUsingH()
        {
            if (myWorkingIReactions == null || myWorkingIReactions.Count == 0)
                return;
            SortedList newIReactions = new SortedList();
            for (int ii = 0; ii < myWorkingIReactions.Count; ii++)
            {
                ReactionObject robj = (ReactionObject)myWorkingIReactions.GetByIndex(ii);
                if (robj.Type.ToLowerInvariant().CompareTo("ice") == 0)
                {
                    newIReactions.Add(robj.Name, robj);
                    continue;
                }
                ArrayList synonyms = robj.Synonyms;
                ArrayList coeffs = robj.Coefficients;
                ArrayList newSynonyms = new ArrayList();
                ArrayList newCoeffs = new ArrayList();
                ArrayList H3oSynonyms = new ArrayList();
                ArrayList H3oCoeffs = new ArrayList();
                ArrayList LHSsynonyms = new ArrayList();
                ArrayList RHSsynonyms = new ArrayList();
                for (int jj = 0; jj < synonyms.Count; jj++)
                {
                    if ((double)coeffs[jj] <= 0.0)
                        LHSsynonyms.Add(synonyms[jj]);
                    else
                        RHSsynonyms.Add(synonyms[jj]);
                }
                if (RHSsynonyms.Contains("H3O+") == false)
                {
                    newIReactions.Add(robj.Name, robj);
                    continue;
                }
                for (int jj = 0; jj < synonyms.Count; jj++)
                {
                    if ((double)coeffs[jj] <= 0.0)
                    {
                        if (synonyms[jj].ToString().ToLowerInvariant().CompareTo("h2o") == 0)
                        {
                            if ((double)coeffs[jj] < -1.0)
                            {
                                newSynonyms.Add(synonyms[jj]);
                                newCoeffs.Add((double)coeffs[jj] + (1.0));
                            }
                        }
                        else
                        {
                            newSynonyms.Add(synonyms[jj]);
                            newCoeffs.Add((double)coeffs[jj]);
                        }
                    }
                    else
                    {
                        if (synonyms[jj].ToString().ToLowerInvariant().CompareTo("h3o+") == 0)
                            H3oSynonyms.Add("H+");
                        else
                            H3oSynonyms.Add(synonyms[jj]);
                        H3oCoeffs.Add(coeffs[jj]);
                    }
                }
                newSynonyms.AddRange(H3oSynonyms);
                newCoeffs.AddRange(H3oCoeffs);
                ReactionObject newrxobj = new ReactionObject(robj.Databank, robj.Id, robj.Name, robj.Type, robj.Basis,
                    newSynonyms, newCoeffs, robj.Exponents, robj.EqConsts, robj.Phase, robj.EquationType,
                    robj.SymmetricEqConsts, robj.SymmetricEqConstBasis);
                newIReactions.Add(newrxobj.Name, newrxobj);
            }
            myWorkingIReactions = newIReactions;
        }
        private void hRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            ClearUpCompareGrid();
            if (hRadioButton.Checked == true)
            {
                UpdateRxnsUsingH();
                ShowAllReactions();
            }
        }

        /// <summary>
        /// Returns the species of checked rows that are not yet in myWorkingCompoundList, each
        /// once, in order of first appearance. A row counts as checked when its column 1 value is
        /// "1", and row ii maps to rxnsBeingShown[ii - 1]. Returns null when no reactions are
        /// shown, and an empty list when nothing is checked or the working compound list is null or
        /// empty.
        /// </summary>
        public ArrayList GetGeneratedCompList()
        {
            if (rxnsBeingShown == null || rxnsBeingShown.Count == 0)
                return null;
            ArrayList genCompList = new ArrayList();
            for (int ii = 1; ii <= gridControl1.RowCount; ii++)
            {
                if (gridControl1.get_Cell(ii, 1).Style.Value == "1")
                {
                    ReactionObject robj = (ReactionObject)myWorkingIReactions[(string)rxnsBeingShown[ii - 1]];
                    ArrayList synonyms = robj.Synonyms;
                    for (int jj = 0; jj < synonyms.Count; jj++)
                    {
                        if (myWorkingCompoundList != null && myWorkingCompoundList.Count > 0 &&
                            myWorkingCompoundList.Contains(synonyms[jj]) == false &&
                            genCompList.Contains(synonyms[jj]) == false)
                            genCompList.Add(synonyms[jj]);
                    }
                }
            }
            return genCompList;
        }


        /// <summary>
        /// Same walk as GetGeneratedCompList, but every species of the checked reactions is
        /// returned once, including compounds the user already has.
        /// </summary>
        public ArrayList GetGeneratedCompListIncludingExistingCompounds()
        {
            if (rxnsBeingShown == null || rxnsBeingShown.Count == 0)
                return null;
            ArrayList genCompList = new ArrayList();
            for (int ii = 1; ii <= gridControl1.RowCount; ii++)
            {
                if (gridControl1.get_Cell(ii, 1).Style.Value == "1")
                {
                    ReactionObject robj = (ReactionObject)myWorkingIReactions[(string)rxnsBeingShown[ii - 1]];
                    ArrayList synonyms = robj.Synonyms;
                    for (int jj = 0; jj < synonyms.Count; jj++)
                    {
                        if (genCompList.Contains(synonyms[jj]) == false)
                            genCompList.Add(synonyms[jj]);
                    }
                }
            }
            return genCompList;
        }

        /// <summary>
        /// Returns the ReactionObjects of the checked rows in grid order, or null when no reactions
        /// are shown.
        /// </summary>
        public ArrayList GetGeneratedRxnList()
        {
            if (rxnsBeingShown == null || rxnsBeingShown.Count == 0)
                return null;
            ArrayList genRxnList = new ArrayList();
            for (int ii = 1; ii <= gridControl1.RowCount; ii++)
            {
                if (gridControl1.get_Cell(ii, 1).Style.Value == "1")
                {
                    ReactionObject robj = (ReactionObject)myWorkingIReactions[(string)rxnsBeingShown[ii - 1]];
                    genRxnList.Add(robj);
                }
            }
            return genRxnList;
        }

        /// <summary>
        /// Ice and salt options only change which stored reactions are shown, so redrawing is
        /// enough.
        /// </summary>
        private void checkBox_iceformation_CheckedChanged(object sender, EventArgs e)
        {
            ClearUpCompareGrid();
            ShowAllReactions();
        }

        /// <summary>
        /// Water dissociation changes which reactions enter the search rounds, so the whole search
        /// runs again instead of a redraw. It only runs once reactions exist, and
        /// FindElectrolyicRxns itself returns when no compound is selected.
        /// </summary>
        private void checkBox_waterdissociation_CheckedChanged(object sender, EventArgs e)
        {
            if (myWorkingIReactions != null)
            {
                FindElectrolyicRxns();
            }
        }

        private void checkBox_saltformation_CheckedChanged(object sender, EventArgs e)
        {
            ClearUpCompareGrid();
            ShowAllReactions();
        }

        /// <summary>
        /// Checks every data row from 1 to RowCount; row 0 is the header and is left alone.
        /// </summary>
        private void button_selectall_Click(object sender, EventArgs e)
        {
            for (int ii = 1; ii <= gridControl1.RowCount; ii++)
            {
                if (gridControl1.get_Cell(ii, 1).Style.Value != "1")
                    gridControl1.get_Cell(ii, 1).Style.Value = "1";
            }
        }

        /// <summary>
        /// An empty value clears the check, and the GetGenerated methods skip any row whose value
        /// is not "1".
        /// </summary>
        private void button_unselectall_Click(object sender, EventArgs e)
        {
            for (int ii = 1; ii <= gridControl1.RowCount; ii++)
            {
                if (gridControl1.get_Cell(ii, 1).Style.Value == "1")
                    gridControl1.get_Cell(ii, 1).Style.Value = "";
            }
        }

    }
}
