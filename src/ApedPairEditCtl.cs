using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using Stingray.Grid;
using Stingray.Utilities;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for APEDPairEditCtl
	/// </summary>
	public class ApedPairEditCtl : UserControl, IApedEdit
	{
        #region Data members

        private System.Windows.Forms.Label labelDatabanks;
        private System.Windows.Forms.ComboBox comboBoxDatabanks;
        private System.Windows.Forms.Label labelPropertys;
        private System.Windows.Forms.ComboBox comboBoxPropertys;
        private System.Windows.Forms.GroupBox groupBoxView;
        private Stingray.Grid.GridControl gridControl1;
        private System.Windows.Forms.GroupBox groupBoxDescription;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.Label labelCompoundsI;
        private System.Windows.Forms.ComboBox comboBoxCompoundsI;
        private System.Windows.Forms.ComboBox comboBoxCompoundsJ;
        private System.Windows.Forms.Label labelCompoundsJ;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonViewChanges;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonChange;
        private System.Windows.Forms.Button buttonRemove;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem undoToolStripMenuItem;

        /// <summary>
        /// Static, so the count is shared by every instance of this control.
        /// </summary>
        private static int myChangeCount = 0;
        private static string[] arrEmptyStrArray = new string[] { "" };

		private ApedPairTabCtl myTabControl;

		private ArrayList myWorkingCompoundList;
		private ArrayList myWorkingDatabankList;
		private SortedList myWorkingICompounds;
		private SortedList myWorkingIDatabanks;

		private IPropertyValueManager myPropertyValueManager;
		private IIdentifier myIdentifier;
		private SortedList myPropertyUnitsList = null;

		private ArrayList myApedDatabanks = null;

		/// <summary>
		/// Pending change list shared through ApedDatabase.AllChangedProperties, keyed like
		/// myChangedProperties.
		/// </summary>
		private SortedList myAllChangedProperties = null;

		private bool mybChange;
		private bool mybSetup;
		private bool mybProperties;
		private bool mybAddPress;
		private bool mybChangePress;
		private bool mybRemovePress;
		private bool mybAnyChange;

		/// <summary>
		/// Parameter name to IApedProperty, taken from ApedDatabase.EditedPairParameters.
		/// </summary>
		private SortedList myEditedParameters;
		/// <summary>
		/// The cached pair list for myKey; the same object as myEditParameterList[myKey].
		/// </summary>
		private SortedList myCompoundEditedParameters;

		private bool mybRegress;

		private ICitation myCitation;
		private int mynTitile;
		private bool mybShow;

		/// <summary>
		/// Marker for a missing point, compared exactly against stored and edited arrays.
		/// </summary>
		private double DMISS;

		private Control.ControlCollection controls;
		private SortedList controlIndexs;
		private SortedList controlBounds;
		private double[] controlLefts;
		private double[] controlWidths;
		private double[] controlRights;
		private double[] controlTops;
		private double[] controlHeights;
		private double[] controlBottoms;
		#endregion

		#region Resize methods
		/// <summary>
		/// Save origianl bounds of controls
		/// </summary>
		private void SaveOrigBounds()
		{
			// Stores each direct child's position as fractions of this control's size. Left 274 in
			// a width of 504 gives 0.544, width 110 gives 0.218, right margin 120 gives 0.238.
			controlIndexs  = new SortedList();
			controlBounds  = new SortedList();

			controls = this.Controls;
			controlLefts = new double[controls.Count];
			controlWidths = new double[controls.Count];
			controlRights = new double[controls.Count];
			controlTops = new double[controls.Count];
			controlHeights = new double[controls.Count];
			controlBottoms = new double[controls.Count];

			int width = this.Bounds.Width;
			int height = this.Bounds.Height;
			int index = 0;
	
			foreach (Control ctl in controls)
			{
				// Keyed by TabIndex, so direct child controls need unique TabIndex values or
				// SortedList.Add throws. A zero width or height gives infinite or NaN fractions
				// rather than an exception.
				int id = ctl.TabIndex;
				controlIndexs.Add(id, index);
				controlBounds.Add(id, ctl.Bounds);
				controlLefts[index] = (double)ctl.Left/(double)width;
				controlWidths[index] = (double)ctl.Width/(double)width;
				controlRights[index] = (double)(width-ctl.Left-ctl.Width)/(double)width;
				controlTops[index] = (double)ctl.Top/(double)height;
				controlHeights[index] = (double)ctl.Height/(double)height;
				controlBottoms[index] = (double)(height-ctl.Top-ctl.Height)/(double)height;
				index ++;
			} // end foreach
		}

		
		/// <summary>
		/// Handle the resize of the control
		/// </summary>
		/// <param name="sender">event sender</param>
		/// <param name="e">event arg</param>
		private void OnResize(object sender, System.EventArgs e)
		{
			// Resize events raised inside InitializeComponent arrive before SaveOrigBounds has
			// run, so they are skipped.
			if (controls != null)
			{
				ApedGlobal.ResizeControls(this,
										controls,
										controlIndexs,
										controlBounds,
										controlLefts,
										controlWidths,
										controlRights,
										controlTops,
										controlHeights,
										controlBottoms);
				this.Refresh();
			}
		}
		#endregion

		#region Pair Edit Grid Contol properties
		/// <summary>
		/// Change records made by this control, keyed by parameter name + databank + compound I +
		/// compound J.
		/// </summary>
		private SortedList myChangedProperties = new SortedList();

		private bool mybRepeat = true;
		private bool mybEnd = true;

		private GridContextMenu myContextMenu = GridContextMenu.Unknown;

		private string mySelectedCompoundI = "";
		private string mySelectedCompoundJ = "";
		private string mySelectedDatabank = "";
		private string mySelectedProperty = "";
		private string myKey = "";

		/// <summary>
		/// Pair key (databank + I + J) mapped to a SortedList of parameter name to ApedGUIProperty.
		/// </summary>
		private SortedList myEditParameterList = new SortedList();

		/// <summary>
		/// Number of labels of the parameter shown; also the number of rows hidden or shown by
		/// "+"/"-".
		/// </summary>
		private int myCount = 1;
		private string myNotes = "";
		private string myHistory = "";

		private Hashtable myHashPropertyElements = new System.Collections.Hashtable();
		private Hashtable myHashPropertyOffsets = new System.Collections.Hashtable();
		private Hashtable myHashPropertyCitations = new System.Collections.Hashtable();
		private Hashtable myHashPropertyNotes = new System.Collections.Hashtable();

		/// <summary>
		/// Defaults to column 1 for labels and column 2 for values until SetViewColumnIndex finds
		/// the label elsewhere.
		/// </summary>
		private int nPropertyDescCol = 1;
		private int nPropertyValCol = 2;

		/// <summary>
		/// Text shown in a cell whose point is missing.
		/// </summary>
		private string RMISS = "0.0";
		/// <summary>
		/// Edits equal to plus or minus this value are rejected.
		/// </summary>
		private double DMISS1 = 1e35;

		#endregion
		
		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public ApedPairEditCtl()
		{
			InitializeComponent();
			// Must follow InitializeComponent so that Controls is filled and the size is the
			// designer size.
			SaveOrigBounds();

			// Title row index. Row arithmetic in EditProperty and CheckProperty uses literals that
			// assume it is 0.
			mynTitile = 0;

			gridControl1.Initialize();

			copyToolStripMenuItem.Enabled = false;
			undoToolStripMenuItem.Visible = false;
		}
		#endregion

		#region Clean up any resources being used.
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
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedPairEditCtl));
            this.labelCompoundsI = new System.Windows.Forms.Label();
            this.comboBoxCompoundsI = new System.Windows.Forms.ComboBox();
            this.labelDatabanks = new System.Windows.Forms.Label();
            this.comboBoxDatabanks = new System.Windows.Forms.ComboBox();
            this.labelPropertys = new System.Windows.Forms.Label();
            this.comboBoxPropertys = new System.Windows.Forms.ComboBox();
            this.groupBoxView = new System.Windows.Forms.GroupBox();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonChange = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.gridControl1 = new Stingray.Grid.GridControl();
            this.groupBoxDescription = new System.Windows.Forms.GroupBox();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.comboBoxCompoundsJ = new System.Windows.Forms.ComboBox();
            this.labelCompoundsJ = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonViewChanges = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.undoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBoxView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            this.groupBoxDescription.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelCompoundsI
            // 
            this.labelCompoundsI.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelCompoundsI.Location = new System.Drawing.Point(8, 0);
            this.labelCompoundsI.Name = "labelCompoundsI";
            this.labelCompoundsI.Size = new System.Drawing.Size(95, 16);
            this.labelCompoundsI.TabIndex = 0;
            this.labelCompoundsI.Text = "Compounds (I):";
            // 
            // comboBoxCompoundsI
            // 
            this.comboBoxCompoundsI.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboBoxCompoundsI.Location = new System.Drawing.Point(8, 22);
            this.comboBoxCompoundsI.Name = "comboBoxCompoundsI";
            this.comboBoxCompoundsI.Size = new System.Drawing.Size(120, 24);
            this.comboBoxCompoundsI.TabIndex = 1;
            this.comboBoxCompoundsI.SelectedIndexChanged += new System.EventHandler(this.comboBoxCompoundsI_SelectedIndexChanged);
            // 
            // labelDatabanks
            // 
            this.labelDatabanks.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelDatabanks.Location = new System.Drawing.Point(264, 0);
            this.labelDatabanks.Name = "labelDatabanks";
            this.labelDatabanks.Size = new System.Drawing.Size(95, 16);
            this.labelDatabanks.TabIndex = 2;
            this.labelDatabanks.Text = "Databanks:";
            // 
            // comboBoxDatabanks
            // 
            this.comboBoxDatabanks.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboBoxDatabanks.Location = new System.Drawing.Point(264, 22);
            this.comboBoxDatabanks.Name = "comboBoxDatabanks";
            this.comboBoxDatabanks.Size = new System.Drawing.Size(112, 24);
            this.comboBoxDatabanks.TabIndex = 3;
            this.comboBoxDatabanks.SelectedIndexChanged += new System.EventHandler(this.comboBoxDatabanks_SelectedIndexChanged);
            // 
            // labelPropertys
            // 
            this.labelPropertys.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelPropertys.Location = new System.Drawing.Point(384, 0);
            this.labelPropertys.Name = "labelPropertys";
            this.labelPropertys.Size = new System.Drawing.Size(95, 16);
            this.labelPropertys.TabIndex = 4;
            this.labelPropertys.Text = "Parameters:";
            // 
            // comboBoxPropertys
            // 
            this.comboBoxPropertys.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboBoxPropertys.Location = new System.Drawing.Point(384, 22);
            this.comboBoxPropertys.Name = "comboBoxPropertys";
            this.comboBoxPropertys.Size = new System.Drawing.Size(112, 24);
            this.comboBoxPropertys.TabIndex = 5;
            this.comboBoxPropertys.SelectedIndexChanged += new System.EventHandler(this.comboBoxPropertys_SelectedIndexChanged);
            // 
            // groupBoxView
            // 
            this.groupBoxView.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.groupBoxView.Controls.Add(this.buttonRemove);
            this.groupBoxView.Controls.Add(this.buttonChange);
            this.groupBoxView.Controls.Add(this.buttonAdd);
            this.groupBoxView.Controls.Add(this.gridControl1);
            this.groupBoxView.Location = new System.Drawing.Point(8, 47);
            this.groupBoxView.Name = "groupBoxView";
            this.groupBoxView.Size = new System.Drawing.Size(488, 204);
            this.groupBoxView.TabIndex = 6;
            this.groupBoxView.TabStop = false;
            this.groupBoxView.Text = "Edit pair parameter values ";
            // 
            // buttonRemove
            // 
            this.buttonRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonRemove.Location = new System.Drawing.Point(184, 168);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(75, 23);
            this.buttonRemove.TabIndex = 3;
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonChange
            // 
            this.buttonChange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonChange.Location = new System.Drawing.Point(96, 168);
            this.buttonChange.Name = "buttonChange";
            this.buttonChange.Size = new System.Drawing.Size(75, 23);
            this.buttonChange.TabIndex = 2;
            this.buttonChange.Text = "Change";
            this.buttonChange.Click += new System.EventHandler(this.buttonChange_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonAdd.Location = new System.Drawing.Point(8, 168);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonAdd.TabIndex = 1;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // gridControl1
            // 
            this.gridControl1.HierarchicalGrid = false;
            this.gridControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControl1.ColCount = 30;
            this.gridControl1.CurrentCellDirty = false;
            this.gridControl1.DefaultColWidth = 70;
            this.gridControl1.DefaultRowHeight = 20;
            this.gridControl1.EnableUndo = true;
            this.gridControl1.FrozenCols = 2;
            this.gridControl1.FrozenRows = 0;
            this.gridControl1.HeaderCols = 0;
            this.gridControl1.HeaderRows = 0;
            this.gridControl1.Location = new System.Drawing.Point(8, 16);
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Param.Selections.EnableSelectCell = true;
            this.gridControl1.Param.Selections.EnableSelectCol = true;
            this.gridControl1.Param.Selections.EnableSelectKeyboard = true;
            this.gridControl1.Param.Selections.EnableSelectMultiple = true;
            this.gridControl1.Param.Selections.EnableSelectRow = true;
            this.gridControl1.Param.Selections.EnableSelectShift = true;
            this.gridControl1.Param.Selections.EnableSelectTable = true;
            this.gridControl1.RowCount = 30;
            this.gridControl1.Size = new System.Drawing.Size(472, 144);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.Undo += new Stingray.Grid.UndoEventHandler(this.gridControl1_Undo);
            this.gridControl1.Paste += new Stingray.Grid.PasteEventHandler(this.gridControl1_Paste);
            this.gridControl1.Cut += new Stingray.Grid.CutEventHandler(this.gridControl1_Cut);
            this.gridControl1.Copy += new Stingray.Grid.CopyEventHandler(this.gridControl1_Copy);
            this.gridControl1.RButtonClickedRowCol += new Stingray.Grid.RButtonClickedRowColEventHandler(this.gridControl1_RButtonClickedRowCol);
            this.gridControl1.LButtonHitRowCol += new Stingray.Grid.LButtonHitRowColEventHandler(this.gridControl1_LButtonHitRowCol);
            this.gridControl1.LButtonDblClkRowCol += new Stingray.Grid.LButtonDblClkRowColEventHandler(this.gridControl1_LButtonDblClkRowCol);
            this.gridControl1.LButtonClickedRowCol += new Stingray.Grid.LButtonClickedRowColEventHandler(this.gridControl1_LButtonClickedRowCol);
            this.gridControl1.GridInitialized += new System.EventHandler(this.gridControl1_GridInitialized);
            this.gridControl1.EndEditing += new Stingray.Grid.EndEditingEventHandler(this.gridControl1_EndEditing);
            this.gridControl1.ClickedButtonRowCol += new Stingray.Grid.ClickedButtonRowColEventHandler(this.gridControl1_ClickedButtonRowCol);
            this.gridControl1.HorizontalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControl1_HorizontalScroll);
            this.gridControl1.VerticalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControl1_VerticalScroll);
            this.gridControl1.Paint += new System.Windows.Forms.PaintEventHandler(this.gridControl1_Paint);
            this.gridControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl1_KeyDown);
            this.gridControl1.Click += new System.EventHandler(this.gridControl1_Click);
            this.gridControl1.DoubleClick += new System.EventHandler(this.gridControl1_DoubleClick);
            this.gridControl1.Resize += new System.EventHandler(this.gridControl1_Resize);
            // 
            // groupBoxDescription
            // 
            this.groupBoxDescription.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.groupBoxDescription.Controls.Add(this.textBoxDescription);
            this.groupBoxDescription.Location = new System.Drawing.Point(8, 251);
            this.groupBoxDescription.Name = "groupBoxDescription";
            this.groupBoxDescription.Size = new System.Drawing.Size(488, 80);
            this.groupBoxDescription.TabIndex = 7;
            this.groupBoxDescription.TabStop = false;
            this.groupBoxDescription.Text = "Description";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDescription.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxDescription.Location = new System.Drawing.Point(8, 16);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxDescription.Size = new System.Drawing.Size(472, 56);
            this.textBoxDescription.TabIndex = 0;
            this.textBoxDescription.TextChanged += new System.EventHandler(this.textBoxDescription_TextChanged);
            // 
            // comboBoxCompoundsJ
            // 
            this.comboBoxCompoundsJ.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboBoxCompoundsJ.Location = new System.Drawing.Point(136, 22);
            this.comboBoxCompoundsJ.Name = "comboBoxCompoundsJ";
            this.comboBoxCompoundsJ.Size = new System.Drawing.Size(120, 24);
            this.comboBoxCompoundsJ.TabIndex = 8;
            this.comboBoxCompoundsJ.SelectedIndexChanged += new System.EventHandler(this.comboBoxCompoundsJ_SelectedIndexChanged);
            // 
            // labelCompoundsJ
            // 
            this.labelCompoundsJ.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelCompoundsJ.Location = new System.Drawing.Point(136, 0);
            this.labelCompoundsJ.Name = "labelCompoundsJ";
            this.labelCompoundsJ.Size = new System.Drawing.Size(95, 16);
            this.labelCompoundsJ.TabIndex = 9;
            this.labelCompoundsJ.Text = "Compounds (J):";
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonCancel.AutoSize = true;
            this.buttonCancel.Location = new System.Drawing.Point(377, 341);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(121, 27);
            this.buttonCancel.TabIndex = 10;
            this.buttonCancel.Text = "Cancel Changes";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonOK.AutoSize = true;
            this.buttonOK.Location = new System.Drawing.Point(155, 341);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(121, 27);
            this.buttonOK.TabIndex = 11;
            this.buttonOK.Text = "Submit Changes";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonViewChanges
            // 
            this.buttonViewChanges.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonViewChanges.AutoSize = true;
            this.buttonViewChanges.Location = new System.Drawing.Point(53, 341);
            this.buttonViewChanges.Name = "buttonViewChanges";
            this.buttonViewChanges.Size = new System.Drawing.Size(107, 27);
            this.buttonViewChanges.TabIndex = 12;
            this.buttonViewChanges.Text = "View Changes";
            this.buttonViewChanges.Click += new System.EventHandler(this.buttonViewChanges_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonSave.AutoSize = true;
            this.buttonSave.Location = new System.Drawing.Point(274, 341);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(110, 27);
            this.buttonSave.TabIndex = 13;
            this.buttonSave.Text = "Save Changes";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.undoToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(115, 76);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(114, 24);
            this.copyToolStripMenuItem.Text = "&Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(114, 24);
            this.pasteToolStripMenuItem.Text = "&Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // undoToolStripMenuItem
            // 
            this.undoToolStripMenuItem.Name = "undoToolStripMenuItem";
            this.undoToolStripMenuItem.Size = new System.Drawing.Size(114, 24);
            this.undoToolStripMenuItem.Text = "&Undo";
            this.undoToolStripMenuItem.Click += new System.EventHandler(this.undoToolStripMenuItem_Click);
            // 
            // ApedPairEditCtl
            // 
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonViewChanges);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelCompoundsJ);
            this.Controls.Add(this.comboBoxCompoundsJ);
            this.Controls.Add(this.groupBoxDescription);
            this.Controls.Add(this.groupBoxView);
            this.Controls.Add(this.comboBoxPropertys);
            this.Controls.Add(this.labelPropertys);
            this.Controls.Add(this.comboBoxDatabanks);
            this.Controls.Add(this.labelDatabanks);
            this.Controls.Add(this.comboBoxCompoundsI);
            this.Controls.Add(this.labelCompoundsI);
            this.Name = "ApedPairEditCtl";
            this.Size = new System.Drawing.Size(504, 382);
            this.Load += new System.EventHandler(this.ApedPairEditCtl_Load);
            this.Click += new System.EventHandler(this.ApedPairEditCtl_Click);
            this.Resize += new System.EventHandler(this.OnResize);
            this.groupBoxView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            this.groupBoxDescription.ResumeLayout(false);
            this.groupBoxDescription.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }


		private void gridControl1_KeyDown(object sender, KeyEventArgs e)
		{
			// Ctrl+C is passed to the base handler. Every other key below is marked handled.
			if ((e.Control) && (e.KeyCode == System.Windows.Forms.Keys.C))
			{
				base.OnKeyDown(e);
				return;
			} // end if

			e.Handled = true;

			if ((e.Control) && (e.KeyCode == System.Windows.Forms.Keys.V))
			{
				// Ctrl+V moves any Unicode clipboard text into GlobalControl.ClipboardData and
				// empties the system clipboard. The right-click handler puts it back before
				// enabling Paste.
				IDataObject iDataObject = Clipboard.GetDataObject();
				if (iDataObject != null && iDataObject.GetDataPresent(DataFormats.UnicodeText))
				{
					GlobalControl.ClipboardData = iDataObject.GetData(DataFormats.UnicodeText);
				}
				Clipboard.Clear();

				pasteToolStripMenuItem.Enabled = false;
			} // end if
		}

		#endregion

		#region Properties
		/// <summary>
		/// The pair property tab control this dialog is on
		/// </summary>
		public ApedPairTabCtl TabControl
		{
			get
			{
				return myTabControl;
			}
			set
			{
				myTabControl = value;
			}
		}

		/// <summary>
		/// Set up the working component list and i-component dictionary list
		/// for the pair property parameter edit control
		/// </summary>
		/// <param name="workingCompoundList">working component list</param>
		/// <param name="workingICompounds">working I-component dictionary list</param>
		public void SetCompounds(ArrayList workingCompoundList, SortedList workingICompounds)
		{
			// A null or empty list leaves the previous lists in place.
			if ((workingCompoundList != null) && (workingCompoundList.Count >0))
			{
				myWorkingCompoundList = workingCompoundList;
				myWorkingICompounds = workingICompounds;
				// Sorts the caller's list in place, since the same ArrayList object is kept.
				myWorkingCompoundList.Sort();
			}
		}

		/// <summary>
		/// Set up the working databank list and i-databank diction for the ionic
		/// property parameter edit control 
		/// </summary>
		public void SetDatabanks()
		{
			// Databanks are read once, while the name lists are rebuilt on every call. A duplicate
			// databank name makes SortedList.Add throw.
			if (myApedDatabanks == null)
			{			
				myApedDatabanks = (ArrayList)TabControl.ApedDatabase.ApedDatabanks;
			} // end if

			if (myApedDatabanks != null)
			{
				myWorkingDatabankList = new ArrayList();
				myWorkingIDatabanks = new SortedList();
				foreach (IApedDatabank apedDatabank in myApedDatabanks)
				{
					myWorkingDatabankList.Add(apedDatabank.Name);
					myWorkingIDatabanks.Add(apedDatabank.Name, apedDatabank.Databank);
				} // end foreach

				myWorkingDatabankList.Sort();
			} // end if

			if (myPropertyValueManager == null)
			{
				myPropertyValueManager = TabControl.PropertyValueManager;
			} // end if

			if (myIdentifier == null)
			{
				myIdentifier = TabControl.Identifier;
			} // end if

			if (myPropertyUnitsList == null)
			{
				myPropertyUnitsList = (SortedList)TabControl.ApedDatabase.PropertyUnitsList;
			} // end if
		}

		/// <summary>
		/// Set up the edited pair property list and Edited pait property - GUI propery diction list
		/// for the pair property dialog
		/// </summary>
		public void SetEditedParameters()
		{
			// Clearing the cache forces every pair list to be rebuilt against the new parameter
			// set.
			myEditedParameters = (SortedList)TabControl.ApedDatabase.EditedPairParameters;
			myEditParameterList.Clear();
		}

		/// <summary>
		/// bSetup  (readwrite)
		/// </summary>
		public bool bSetup
		{
			get
			{
				return mybSetup;
			}
			set
			{
				mybSetup = value;
			}
		}
		#endregion

		#region code to setup and use the ComboBox controls

		/// <summary>
		/// Setup the component and databank combobox selections
		/// </summary>
		public void SetupComboBoxs()
		{
			if (mybSetup)
			{ // if doing the setup, need to clean up everything and setup everything from the start
				mybProperties = true;
				ClearUpViewGrid();

				comboBoxCompoundsI.Items.Clear();
				for(int i = 0 ; i < myWorkingCompoundList.Count; i++)
				{
					comboBoxCompoundsI.Items.Add(myWorkingCompoundList[i]);			
				} // end for

				if (comboBoxCompoundsI.Items.Count > 0)
				{
					// Assigned before SelectedIndex, so the SelectedIndexChanged handler sees no
					// change of compound. mybProperties, set above, still forces the parameter
					// list to be rebuilt.
					mySelectedCompoundI = myWorkingCompoundList[0].ToString();
					comboBoxCompoundsI.SelectedIndex = 0;
				} // end if
				int nPropertys = comboBoxCompoundsI.Items.Count;
				labelCompoundsI.Text = "Compounds (I): " + nPropertys.ToString();

				// The J list depends on compound I's type. A solvent pairs only with compounds of
				// another type, a solute pairs with every other compound, and any other type gets
				// no partners.
				ICompound thisCompoundI = (ICompound)myWorkingICompounds[mySelectedCompoundI];
				comboBoxCompoundsJ.Items.Clear();
				for (int i = 0; i < myWorkingCompoundList.Count; i++)
				{
					if (myWorkingCompoundList[i] != (object)mySelectedCompoundI)
					{
						ICompound thisCompoundJ = (ICompound)myWorkingICompounds[myWorkingCompoundList[i]];
						if (thisCompoundI.CompoundType == CompoundType.Solvent)
						{
							if ( thisCompoundJ.CompoundType != thisCompoundI.CompoundType)
							{
								comboBoxCompoundsJ.Items.Add(myWorkingCompoundList[i]);
							}
						} // end if
						else if (thisCompoundI.CompoundType == CompoundType.Solute)
						{
							comboBoxCompoundsJ.Items.Add(myWorkingCompoundList[i]);
						} // end else if
					} // end if
				} // end for

				nPropertys = comboBoxCompoundsJ.Items.Count;
				labelCompoundsJ.Text = "Compounds (J): " + nPropertys.ToString();
		
				if (comboBoxCompoundsJ.Items.Count > 0)
				{
					mySelectedCompoundJ = myWorkingCompoundList[0].ToString();
					comboBoxCompoundsJ.SelectedIndex = 0;
				} // end if
		
				if (myWorkingDatabankList != null && myWorkingDatabankList.Count > 0 )
				{
					comboBoxDatabanks.Items.Clear();
					for(int i = 0 ; i < myWorkingDatabankList.Count; i++)
					{				
						comboBoxDatabanks.Items.Add(myWorkingDatabankList[i]);			
					} // end for

					if (comboBoxDatabanks.Items.Count > 0)
					{
						mySelectedDatabank = myWorkingDatabankList[0].ToString();
						comboBoxDatabanks.SelectedIndex = 0;
					} // end if
				} // end if
		
				nPropertys = comboBoxDatabanks.Items.Count;
				labelDatabanks.Text = "Databanks: " + nPropertys.ToString();

				// Cleared so later calls take the lighter refresh path below.
				mybSetup = false;
			} // end if
			else
			{ // it's used to view more than the prior property choices
				ClearUpViewGrid();
				// Set when a pair was deleted elsewhere. The cached parameter list is reconciled
				// only while no pair list is cached.
				if (TabControl.ApedDatabase.bAllChangedProperties)
				{ // the prior component pair was deleted (usually because of deleting a compound)
					if (myCompoundEditedParameters != null && myEditParameterList.Count == 0)
                    { // need to make sure the existing parameter list is still valid for this system
                        // so iterate through edited parameter list to weed out any that have been deleted
                        ArrayList alDeleted = new ArrayList();
                        // Parameters no longer in the edited set are dropped from the current
                        // list.
                        for (int i = 0; i < myCompoundEditedParameters.Count; i++)
						{
							string name = myCompoundEditedParameters.GetKey(i).ToString();
							if (!myEditedParameters.ContainsKey(name))
							{
								alDeleted.Add(name);
							} // end if
						} // end for

						if (alDeleted.Count > 0)
						{
							foreach (string name in alDeleted)
							{
								myCompoundEditedParameters.Remove(name);
							} // end foreach
						} // end if

						// Second, check whether it is a add between pair compounds
						ArrayList arrNames = new ArrayList();
						// Parameters new to the edited set are added with no stored value.
						for (int i = 0; i < myEditedParameters.Count; i++)
						{
							string name = myEditedParameters.GetKey(i).ToString();
							if (!myCompoundEditedParameters.ContainsKey(name))
							{
								arrNames.Add(name);
							} // end if
						} // end for

						if (arrNames.Count > 0)
						{ // this is an add, as not all properties are loaded
							IDatabank databank = (IDatabank)myWorkingIDatabanks[mySelectedDatabank];

							ICompound tempCompound = null;
							IPropertyValue tempPropertyValue = null;
							IApedCompound newCompound = new ApedCompound();
							newCompound.Name = mySelectedCompoundI + mySelectedCompoundJ;
							newCompound.Compound1Name = mySelectedCompoundI;
							newCompound.Compound2Name = mySelectedCompoundJ;
							if (myWorkingICompounds != null && myWorkingICompounds.Count >0)
							{
								if (myWorkingICompounds.ContainsKey(mySelectedCompoundI))
								{
									newCompound.Compounds = (ICompound)myWorkingICompounds[mySelectedCompoundI];
								} // end if

								if (myWorkingICompounds.ContainsKey(mySelectedCompoundJ))
								{
									newCompound.Compound2 = (ICompound)myWorkingICompounds[mySelectedCompoundJ];
								} // end if
							} // end if

							foreach(string thisName in arrNames)
							{
								IApedProperty thisEditedProperty = (IApedProperty)myEditedParameters[thisName];
								
								ApedGUIProperty thisProp = new ApedGUIProperty(thisEditedProperty.Name,
																			thisEditedProperty,
																			newCompound,
																			tempPropertyValue,
																			tempCompound,
																			databank);
								myCompoundEditedParameters.Add(thisName, thisProp);
							} // end foreach
						} // end if

						// The reconciled list is cached under the current pair key. If the
						// previously selected parameter is gone, the first one in name order is
						// selected.
						if (myKey != "" && myCompoundEditedParameters.Count > 0)
						{
							myEditParameterList.Add(myKey, myCompoundEditedParameters);
						
							// Whether the prior selected property applied on new selection
							if (!myCompoundEditedParameters.ContainsKey(mySelectedProperty))
							{ // it doesn't, so need to just assume that the first one in the list is
								// going to be the selection
								mySelectedProperty = myCompoundEditedParameters.GetKey(0).ToString();
							} // end if

							UpdatePropertyComboBox();
						} // end if
						else
						{ // the variables all need to be cleaned up
							// With no pair key or no parameters, all selections are reset to the
							// first items.
							mySelectedCompoundI = "";
							mySelectedCompoundJ = "";
							mySelectedDatabank = "";
							mySelectedProperty = "";
							comboBoxCompoundsI.SelectedIndex = 0;
							comboBoxCompoundsJ.SelectedIndex = 0;
							comboBoxDatabanks.SelectedIndex = 0;
						} // end else
					} // end if
				} // end if
				else
				{
					UpdatePropertyList();

					// need to make sure the property GUI reflects the modified list
					mybProperties = false;
					// Runs after mybProperties is cleared, for the same re-entry reason as in
					// MakeFinalDecision.
					UpdatePropertyComboBox();
				} // end else
			} // end else
		}
	
		private void comboBoxCompoundsI_SelectedIndexChanged(object sender, System.EventArgs e)
	    {
			if (!mybRepeat)
			{ // now locked due to the enter RETURN handling, so no other repeat until reset
				return;
			} // end if

			ClearUpViewGrid();

			string sSelectedCompoundI = comboBoxCompoundsI.SelectedItem.ToString();
			if (sSelectedCompoundI != mySelectedCompoundI)
			{
				// mySelectedProperty can not be cleared up, as may the second choice is same
				mybProperties = true;
				mySelectedCompoundI = sSelectedCompoundI;

				// Update another compound J combobox also
				UpdateCompoundJList();
			} // end if

			MakeFinalDecision();
		}

		private void UpdateCompoundJList()
		{
			//mySelectedCompoundJ remain no change in newly generated the JCombobox
			ICompound thisCompoundI = (ICompound)myWorkingICompounds[mySelectedCompoundI];
			comboBoxCompoundsJ.Items.Clear();
			for (int i = 0; i < myWorkingCompoundList.Count; i++)
			{
				if (myWorkingCompoundList[i] != (object)mySelectedCompoundI)
				{
					ICompound thisCompoundJ = (ICompound)myWorkingICompounds[myWorkingCompoundList[i]];
					if (thisCompoundI.CompoundType == CompoundType.Solvent)
					{
						if ( thisCompoundJ.CompoundType != thisCompoundI.CompoundType)
						{
							comboBoxCompoundsJ.Items.Add(myWorkingCompoundList[i]);
						}
					} // end if
					else if (thisCompoundI.CompoundType == CompoundType.Solute)
					{
						comboBoxCompoundsJ.Items.Add(myWorkingCompoundList[i]);
					} // end else if
				} // end if
			} // end for

			// Compound J is kept if it is still a valid partner; otherwise the first partner in
			// the list is chosen.
			if (!comboBoxCompoundsJ.Items.Contains(mySelectedCompoundJ) && 
				comboBoxCompoundsJ.Items.Count >0)
			{
				mySelectedCompoundJ = comboBoxCompoundsJ.Items[0].ToString();
			}
		}


		private void comboBoxCompoundsJ_SelectedIndexChanged(object sender, System.EventArgs e)
	    {
			if (!mybRepeat)
			{ // now locked due to the enter RETURN handling, so no other repeat until reset
				return;
			} // end if

			ClearUpViewGrid();

			string sSelectedCompoundJ = comboBoxCompoundsJ.SelectedItem.ToString();
			if (sSelectedCompoundJ != mySelectedCompoundJ)
			{
				// mySelectedProperty can not be cleared up, as may the second choice is same
				mybProperties = true;
				mySelectedCompoundJ = sSelectedCompoundJ;

				// Update anothe compound I combobox in either case
				UpdateCompoundIList();
			} // end if

			MakeFinalDecision();
		}

		private void UpdateCompoundIList()
		{
			// mySelectedCompoundI remain no change in newly generated the ICombobox
			ICompound thisCompoundJ = (ICompound)myWorkingICompounds[mySelectedCompoundJ];
			comboBoxCompoundsI.Items.Clear();
			for (int i = 0; i < myWorkingCompoundList.Count; i++)
			{
				if (myWorkingCompoundList[i] != (object)mySelectedCompoundJ)
				{
					ICompound thisCompoundI = (ICompound)myWorkingICompounds[myWorkingCompoundList[i]];
					if (thisCompoundJ.CompoundType == CompoundType.Solvent)
					{
						if ( thisCompoundI.CompoundType != thisCompoundJ.CompoundType)
						{
							comboBoxCompoundsI.Items.Add(myWorkingCompoundList[i]);
						}
					} // end if
					else if (thisCompoundJ.CompoundType == CompoundType.Solute)
					{
						comboBoxCompoundsI.Items.Add(myWorkingCompoundList[i]);
					} // end else if
				} // end if
			} // end for

			if (!comboBoxCompoundsI.Items.Contains(mySelectedCompoundI) && 
				comboBoxCompoundsI.Items.Count >0)
			{
				mySelectedCompoundI = comboBoxCompoundsI.Items[0].ToString();
			}
		}


        private void comboBoxDatabanks_SelectedIndexChanged(object sender, System.EventArgs e)
        {
			if (!mybRepeat)
			{ // now locked due to the enter RETURN handling, so no other repeat until reset
				return;
			} // end if

			ClearUpViewGrid();

			string sSelectedDatabank = comboBoxDatabanks.SelectedItem.ToString();
			if (sSelectedDatabank != mySelectedDatabank)
			{
				// mySelectedProperty can not be cleared up, as may the second choice is same
				mybProperties = true;
				mySelectedDatabank = sSelectedDatabank;
			} // end if

			MakeFinalDecision();
		}

		private void comboBoxPropertys_SelectedIndexChanged(object sender, System.EventArgs e)
        {
			if (!mybRepeat)
			{ // now locked due to the enter RETURN handling, so no other repeat until reset
				return;
			} // end if

			ClearUpViewGrid();
	
			// Changing only the parameter reuses the cached pair list; MakeFinalDecision just
			// redraws.
			mySelectedProperty = comboBoxPropertys.SelectedItem.ToString();
				
			MakeFinalDecision();
		}
		#endregion
		
		#region data handling code for buttons

		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
            ApedGUIProperty thisProp = (ApedGUIProperty)myCompoundEditedParameters[mySelectedProperty];
			// Add and Change only act on a parameter that already has a pending edit. Pressing
			// marks it (bPress) so the next flush turns it into a change record.
			if (thisProp != null && thisProp.ChangeType != ApedChangeType.NoChange)
			{
				myChangeCount++;

                mybChange = true;
                mybAddPress = true;
                thisProp.bPress = true;

                SetPropertyChangeType1(thisProp);
                myCompoundEditedParameters[mySelectedProperty] = thisProp;
                ShowView();
			} // end if
		}
        private void buttonChange_Click(object sender, System.EventArgs e)
		{
            ApedGUIProperty thisProp = (ApedGUIProperty)myCompoundEditedParameters[mySelectedProperty];
			if (thisProp != null && thisProp.ChangeType != ApedChangeType.NoChange)
			{
				myChangeCount++;

                mybChange = true;
                mybChangePress = true;
                thisProp.bPress = true;

                SetPropertyChangeType1(thisProp);
                myCompoundEditedParameters[mySelectedProperty] = thisProp;
                ShowView();
            } // end if
		}
        private void buttonRemove_Click(object sender, System.EventArgs e)
		{
            ApedGUIProperty thisProp = (ApedGUIProperty)myCompoundEditedParameters[mySelectedProperty];
            if (thisProp != null)
            {
                mybChange = true;
                mybRemovePress = true;
                // The button text picks the action. "Remove" marks the stored value for removal;
                // "Cancel" or "Restore" reverts to NoChange and unmarks the parameter.
                if (buttonRemove.Text == "Remove")
                {
                    myChangeCount++;

                    thisProp.ChangeType = ApedChangeType.Remove;
                    thisProp.bPress = true;
                } // end if
                else
                {
                    myChangeCount--;

                    thisProp.ChangeType = ApedChangeType.NoChange;
                    thisProp.bPress = false;
                    mybAddPress = false;
                    mybChangePress = false;
                } // end else

                // Both branches discard edited points and, through SetPropertyValueChangeType, the
                // edited uncertainty, source, citation, note and history.
                RemoveAllNewValues(ref thisProp);
                SetPropertyValueChangeType(thisProp);

                myCompoundEditedParameters[mySelectedProperty] = thisProp;
                ShowView();
            } // end if
		}
		#endregion

		#region Make final decision

		[System.Security.Permissions.StrongNameIdentityPermissionAttribute(System.Security.Permissions.SecurityAction.Assert,
		PublicKey="00240000048000009400000006020000002400005253413100040000010001006f3ee58866ffab8eb756cb2b21145fe5681c6e596dd"+
		"1b677cce9b7231737c78ed675cedde2d76ebb8cf3d768d60fee51cdcaf996c115041eac4b7e4e6645d7479f9ff849317ccaefd44cb2756922a463e0"+
		"7e90bb02a3fe56077445bb2bdcb3d2461c79bd13909210548ea3424909f9c118cd6aabee1a3463cec5faba821540af")]

		/// <summary>
		/// Make final decision on how to handle the GUI based on the information in the component,
		/// databank and property combobox
		/// </summary>
		public void MakeFinalDecision()
		{
			// first time in or user forced redisplay
			if (mySelectedCompoundI == "")
			{
				return;
			} // end if

			if (mySelectedCompoundJ == "")
			{
				return;
			} // end if

			if (mySelectedDatabank == "")
			{
				return;
			} // end if
	
			// Rebuilds only when a compound or databank selection actually changed, or a full
			// setup forced it.
			if (mybProperties)
			{
				UpdatePropertyList();

				// need to do the rest again, as the property combo box has changed
				mybProperties = false;
				if (mySelectedProperty == "")
				{
					// With no parameter chosen yet, the first key in sorted name order becomes the
					// selection. This requires a non-empty parameter list.
					mySelectedProperty = myCompoundEditedParameters.GetKey(0).ToString();
  					UpdatePropertyComboBox();
				} // end if
			} // end if

			if (mySelectedProperty == "")
			{
				return;
			} // end if
			
			// Press flags are cleared and then restored from the selected parameter's bPress, so
			// Add/Change enabling follows the parameter being shown.
			mybAddPress = false;
			mybChangePress = false;
			mybRemovePress = false;

            ApedGUIProperty thisProp = (ApedGUIProperty)myCompoundEditedParameters[mySelectedProperty];
			if (thisProp != null)
			{
				SetbPress(thisProp);
			} // end if

			ShowView();
		}

		/// <summary>
		/// Update the Property list combobox
		/// </summary>
		private void UpdatePropertyList()
		{
			// Update new Current Property List and Current Property Selection index
			myCompoundEditedParameters = null;
			
            IPropertyValue thisPropertyValue = null;

			IDatabank thisDatabank = (IDatabank)myWorkingIDatabanks[mySelectedDatabank];
			ICompound thisCompound = null;

			ICompound compound = (ICompound)myWorkingICompounds[mySelectedCompoundI];
			ICompound compound2 = (ICompound)myWorkingICompounds[mySelectedCompoundJ];
			IApedCompound thisPairCompound = new ApedCompound();
			thisPairCompound.Name = mySelectedCompoundI + mySelectedCompoundJ;
			thisPairCompound.Compound1Name = mySelectedCompoundI;
			thisPairCompound.Compound2Name = mySelectedCompoundJ;
			if (myWorkingICompounds != null && myWorkingICompounds.Count > 0)
			{
				if (myWorkingICompounds.ContainsKey(mySelectedCompoundI))
				{
					thisPairCompound.Compound1 = (ICompound)myWorkingICompounds[mySelectedCompoundI];
				} // end if

				if (myWorkingICompounds.ContainsKey(mySelectedCompoundJ))
				{
					thisPairCompound.Compound2 = (ICompound)myWorkingICompounds[mySelectedCompoundJ];
				} // end if
			} // end if


			myKey = mySelectedDatabank + mySelectedCompoundI + mySelectedCompoundJ;

			// Each databank/pair combination is built once. Later selections reuse the cached
			// list, so unsaved edits survive switching between pairs.
			if (!myEditParameterList.ContainsKey(myKey))
			{ // only does the big job if it needs to
				SortedList newApedPropertyPair = new SortedList();
				// Every edited parameter gets a GUI entry even if the databank holds no value for
				// it. All entries share the one pair compound object built above.
				foreach (IApedProperty thisEditedProperty in myEditedParameters.Values)
				{
					ApedGUIProperty thisProp = new ApedGUIProperty(thisEditedProperty.Name,
																	thisEditedProperty,
																	thisPairCompound,
																	thisPropertyValue,
																	thisCompound,
																	thisDatabank);

					newApedPropertyPair.Add(thisProp.PropName, thisProp);
				} // end foreach

				// Setup Current PropertyVar List default values
				ICollection thisPairValues1 = null;
				ICollection thisPairValues2 = null;
				ICollection thisPairValues3 = null;
				ICollection thisPairValues4 = null;
				ICollection thisEnumPropertValues = null;
				try
				{
					ArrayList thisDatabanks = new ArrayList();
					thisDatabanks.Add(thisDatabank);
					ArrayList thisCompounds = new ArrayList();
					thisCompounds.Add(compound);
					ArrayList thisCompounds2 = new ArrayList();
					thisCompounds2.Add(compound2);
					myPropertyValueManager.GetAllPairPropertyValues(thisDatabanks,
																	thisCompounds,
																	thisCompounds2,
																	myIdentifier,
																	null,
																	ref thisPairValues1,
																	ref thisPairValues2,
																	ref thisPairValues3,
																	ref thisPairValues4,
																	true,
                                                                    ref thisEnumPropertValues);
				} // end try
				catch (GatewayException gex)
				{
					// A gateway error with an empty message is replaced by
					// ApedGlobal.GatewayError(), and nothing is shown if that is empty too.
					if (gex.Message == "")
                    {
                        string sMessage = ApedGlobal.GatewayError(); // error message
                        if (sMessage != "")
                        {
                            MessageBox.Show(sMessage, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        } // end if
                    } // end if
                    else
                    {
                        MessageBox.Show(gex.Message, "APED",
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    } // end else
				} // end catch
				catch (Exception ex)
                {
                    // Errors whose message contains "Cannot access a disposed object" are not
                    // shown. After any failure the list is still built, just without stored
                    // values.
                    if (!ex.Message.Contains("Cannot access a disposed object"))
                    {
                        MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    } // end if
                } // end catch

				// Stored values are matched to entries by property name. Values for names not in
				// the edited parameter list are ignored.
				if (thisEnumPropertValues != null)
				{
					IEnumerator thisEnumerator = thisEnumPropertValues.GetEnumerator();
					while (thisEnumerator.MoveNext())
					{
						IPropertyValue thisPropertyValueTemp = (IPropertyValue)thisEnumerator.Current;
						IProperty thisProperty = thisPropertyValueTemp.Property;
						if (newApedPropertyPair.ContainsKey(thisProperty.Name))
						{
							ApedGUIProperty thisProp = (ApedGUIProperty)newApedPropertyPair[thisProperty.Name];
							thisProp.PropertyValue = thisPropertyValueTemp;
							thisProp.ApedPropertyValue.PropertyValue = thisPropertyValueTemp;
							thisProp.ApedPropertyValue.Compounds = thisPropertyValueTemp.Compound;
							thisProp.ApedPropertyValue.ApedCompound.Compounds = thisPropertyValueTemp.Compound;
						} // end if
					} // end while
				} // end if

				// The shared pending-change list is taken from the database object once and then
				// held. OnSubmitOKClicked drops the reference so it is read again.
				if (myAllChangedProperties == null)
				{
					if (TabControl.ApedDatabase.AllChangedProperties != null)
					{
						myAllChangedProperties = (SortedList)TabControl.ApedDatabase.AllChangedProperties;
					} // end if
				} // end if

				if (myAllChangedProperties != null)
				{
					if (myAllChangedProperties.Count > 0)
					{
						// Pending changes overlay the stored values. A matching value change
						// replaces the whole GUI entry, so an earlier edit wins over what was just
						// read from the databank.
						foreach (IApedPropertyChange thisPropertyChange in myAllChangedProperties.Values)
						{
							if (thisPropertyChange.Type == ApedPropertyChangeType.Value)
							{
								IApedProperty thisProperty = thisPropertyChange.ApedProperty;
								// Only per-pair value changes apply here. Identifier and global
								// parameters never match a pair key.
								if (!thisProperty.bIdentifier &&
									!thisProperty.bGlobal &&
									thisProperty.InteractionType == ApedInteractionType.Pair)
								{
									string thisName = thisPropertyChange.PropertyName;
									string thisDatabankKey = thisPropertyChange.DatabankName;
									ICompound thisPropCompound = (ICompound)thisPropertyChange.Compounds;
									// When the change carries no compound, the pair names come
									// from its GUI property, so the key is built the same way as
									// myKey.
									if (thisPropCompound == null)
									{
										ApedGUIProperty thisGUIProp = (ApedGUIProperty)thisPropertyChange.GUIProperty;
										IApedCompound tempApedCompound = thisGUIProp.ApedPropertyValue.ApedCompound;
										thisDatabankKey = thisDatabankKey + tempApedCompound.Compound1Name +
											tempApedCompound.Compound2Name;
									} // end if
									else
									{
										thisDatabankKey = thisDatabankKey + thisPropCompound.Compound1Name +	thisPropCompound.Compound2Name;
									} // end else

									if (myKey == thisDatabankKey)
									{
										if (newApedPropertyPair.ContainsKey(thisName))
										{
											int nPropertyIndex = newApedPropertyPair.IndexOfKey(thisName);
                                            ApedGUIProperty thisGUIProp = (ApedGUIProperty)thisPropertyChange.GUIProperty;
                                            newApedPropertyPair.SetByIndex(nPropertyIndex, thisGUIProp);
										} // end if
									} // end if
								} // end if
							} // end if
						} // end foreach
					} // end if
				} // end if

				myEditParameterList.Add(myKey, newApedPropertyPair);
			} // end if

			myCompoundEditedParameters = (SortedList)myEditParameterList[myKey];
		}

		/// <summary>
		/// Update the property combobox
		/// </summary>
		private void UpdatePropertyComboBox()
		{
			// now reset the properties combobox
			comboBoxPropertys.Items.Clear();
            // Items appear in SortedList key order, which is parameter name order.
            foreach (ApedGUIProperty thisProp in myCompoundEditedParameters.Values)
            {
                comboBoxPropertys.Items.Add(thisProp.PropName);
            }

			comboBoxPropertys.SelectedItem = mySelectedProperty;

			int nPropertys = myCompoundEditedParameters.Count;
			labelPropertys.Text = "Parameters: " + nPropertys.ToString();
		}

		/// <summary>
		/// Clearup the View Parameter grid
		/// </summary>
		private void ClearUpViewGrid()
		{
			// Reset the Table Origin to (1, 1)
			// There are two title rows and one empty row, so greater than 2
			// grid control call back handling, because this resets the table
			if (gridControl1.RowCount > 2)
			{ // it needs to be cleared to nothing, but can't be everything
				// Shrinks the grid to one row before clearing, which drops the rows of the
				// previous parameter.
				gridControl1.RowCount = 1;
			} // end if
			Stingray.Grid.Range clearRange = Stingray.Grid.Range.Row(1);
			gridControl1.ClearCells(clearRange);


			// Make sure Property Desc column and Property Current Value column are correct
			nPropertyDescCol = 1;
			nPropertyValCol = 2;

			// property name
			gridControl1.get_Cell(mynTitile, nPropertyDescCol).Style.Value = "Compound I";

            // Every column is greyed and disabled. DealWithProperty re-enables only the point
            // cells.
            SetReadyOnly(gridControl1.ColCount);
		}

		private void SetViewColumnIndex()
		{
			// make sure that the column list in view data grid is right
			for (int i = 1; i <= gridControl1.ColCount; i++)
			{
				// The value column is found from where the "Compound I" label sits in the title
				// row. It is whichever of columns 1 and 2 the label is not in.
				System.String sPropertyIndicator = gridControl1.get_Cell(mynTitile, i).Style.Value.ToString();
				if (sPropertyIndicator == "Compound I")
				{
					nPropertyDescCol = i;
				} // end if
			} // end for

			if (nPropertyDescCol == 1)
			{
				nPropertyValCol = 2;
			} // end if
			else
			{
				nPropertyValCol = 1;
			} // end else
		}

		private void ShowView()
		{
			groupBoxDescription.Text = "";
			textBoxDescription.Lines = arrEmptyStrArray;
			textBoxDescription.Enabled = false;

			myHashPropertyElements.Clear();
			myHashPropertyOffsets.Clear();
			myHashPropertyCitations.Clear();
			myHashPropertyNotes.Clear();

			ApedGUIProperty thisProp = null;
			// Nothing is drawn when the selected parameter does not exist for this pair.
			if (myCompoundEditedParameters.ContainsKey(mySelectedProperty))
			{
				thisProp = (ApedGUIProperty)myCompoundEditedParameters[mySelectedProperty];
			} // end if

			if (thisProp != null)
			{
				DealWithProperty(thisProp);
			} // end if

			gridControl1.Refresh();
			TabControl.Refresh();
			this.Refresh();
		}

		private void DealWithProperty(ApedGUIProperty thisProp)
		{
			// Must run before the cells are filled, because the fill below reads buttonRemove.Text
			// to decide whether removed points are locked.
			SetButtons(thisProp);

			int nSPROW = mynTitile + 2;
			int nSPCOL = nPropertyDescCol + 1;

			gridControl1.ColCount = nSPCOL;

			int nStartRow = nSPROW;

			IApedPropertyValue thisApedPropertyValue = thisProp.ApedPropertyValue;
			IPropertyValue thisPropertyValue = (IPropertyValue)thisProp.PropertyValue;
			IApedProperty thisApedProperty = thisProp.ApedProperty;
			IProperty thisProperty = (IProperty)thisApedProperty.Property;

            IApedCompound thisApedCompound = thisApedPropertyValue.ApedCompound;
			string thisEditPropName = thisProp.PropName;
			string thisDatabankName = thisApedPropertyValue.Databank.Name;
			string thisCompoundINames = thisApedCompound.Compound1Name;
			string thisCompoundJNames = thisApedCompound.Compound2Name;
			string thisGroupBoxText = thisEditPropName + " for " + thisCompoundINames + "/" + thisCompoundJNames + " in " + thisDatabankName;
			groupBoxView.Text = thisGroupBoxText;

			string sPropertyDescription = "";
			string[] sPropertyAttributes = null;
			// The description and labels come from the edited definition while the parameter
			// itself is being added or changed, and from the stored parameter otherwise.
			if (thisApedProperty.bProperty == ApedChangeType.Add || 
				thisApedProperty.bProperty == ApedChangeType.Change)
			{
				sPropertyDescription = thisApedProperty.Description;
				sPropertyAttributes = (string[])thisApedProperty.LabelList;			
			} // end if
			else
			{
				sPropertyDescription = thisProperty.Description;
				sPropertyAttributes = thisProperty.LabelList;			
			} // end else


			// The label count sets the whole row layout. With 3 labels, row 2 holds the
			// description, rows 3-5 the points and rows 6-9 Regression Info, Citation, Note and
			// History, so RowCount is 2 + 3 + 4 = 9.
			myCount = sPropertyAttributes.Length;
			if (myCount > 1)
			{
				gridControl1.RowCount = nSPROW + myCount + 4;
			} // end if
			else
			{
				// A single value goes on the description row (row 2), with the four info rows at
				// 3-6, so RowCount is 2 + 4 = 6.
				gridControl1.RowCount = nSPROW + 4;
			} // end else

			// compound row
			gridControl1.get_Cell(mynTitile, nPropertyDescCol).Style.Value = "Compound I";
			gridControl1.get_Cell(mynTitile + 1, nPropertyDescCol).Style.Value = "Compound J";

			// property name
			gridControl1.get_Cell(nSPROW, nPropertyDescCol).Style.Value = sPropertyDescription;

			if (myCount > 1)
			{
				for (int j = 0; j < myCount; j++ )
				{
					int k = nStartRow + (j + 1);
					if (sPropertyAttributes != null)
					{ // first determine if they would like row information
						if ((sPropertyAttributes[j] != null) && sPropertyAttributes[j] != "")
						{ // at least did not specify anything, need to go back to the temperatures call
							if (!ApedGlobal.IsEmpty(sPropertyAttributes[j].ToString()))
							{
								gridControl1.get_Cell(k, nPropertyDescCol).Style.Value = sPropertyAttributes[j].ToString();
							} // end if
							else
							{
								gridControl1.get_Cell(k, nPropertyDescCol).Style.Value = (j+1).ToString();
							} // end else
						} // end if
						else
						{
							gridControl1.get_Cell(k, nPropertyDescCol).Style.Value = (j+1).ToString();
						} // end else
					} // end if
				} // end for
			} // end if
		
			if (myCount > 1)
			{
				nStartRow = nSPROW + myCount + 1;
			} // end if
			else
			{
				nStartRow = nSPROW + 1;
			} // end else
		
			gridControl1.get_Cell(nStartRow, nPropertyDescCol).Style.Value = "Regression Info";
			gridControl1.get_Cell(nStartRow + 1, nPropertyDescCol).Style.Value = "Citation";
			myCitation = thisPropertyValue == null ? null : thisPropertyValue.Citation;
            gridControl1.get_Cell(nStartRow + 2, nPropertyDescCol).Style.Value = "Note";
            gridControl1.get_Cell(nStartRow + 3, nPropertyDescCol).Style.Value = "History";

			// property current value
			gridControl1.get_Cell(mynTitile, nSPCOL).Style.Value = thisCompoundINames;
			gridControl1.get_Cell(mynTitile + 1, nSPCOL).Style.Value = thisCompoundJNames;

			double[] dActuralValues = null;
			double[] dNewValues = null;

            // Added points are drawn from the edit, removed ones from the store. Changed points
            // compare the two: equal ones are drawn normally, new values blue, and points cleared
            // by the edit show their old value in red.
            if (thisApedPropertyValue.bValue == ApedChangeType.Add)
            { // only new value
                dNewValues = (double[])thisApedPropertyValue.Value;
            } // end if
            else if (thisApedPropertyValue.bValue == ApedChangeType.Change)
            { // value replaced
                dActuralValues = (double[])thisPropertyValue.Value;
                dNewValues = (double[])thisApedPropertyValue.Value;
            } // end if
            else if (thisApedPropertyValue.bValue == ApedChangeType.Remove)
            { // old value removed
                dActuralValues = (double[])thisPropertyValue.Value;
            } // end if
            else if (thisApedPropertyValue.bValue == ApedChangeType.NoChange)
            {
                if (thisPropertyValue != null)
                { // no change
                    dActuralValues = (double[])thisPropertyValue.Value;
                }  // end if
            } // end if

            if (myCount > 1)
			{
				// "-" marks the point rows as expanded; clicking it collapses them.
				gridControl1.get_Cell(nSPROW, nSPCOL).Style.Value = "-";
				for (int j = 0; j < myCount; j++)
				{
					int k = nSPROW + j + 1;
                    if (thisApedPropertyValue.bValue == ApedChangeType.Add)
                    { // only new value
                        if (dNewValues[j] == DMISS)
                        {
                            gridControl1.get_Cell(k, nSPCOL).Style.Value = RMISS;
                            gridControl1.get_Cell(k, nSPCOL).Style.TextColor = SystemColors.ControlText;
                        } // end if
                        else
                        {
                            gridControl1.get_Cell(k, nSPCOL).Style.Value = dNewValues[j].ToString();
                            gridControl1.get_Cell(k, nSPCOL).Style.TextColor = Color.Blue;
                        } // end else
                    } // end if
                    else if (thisApedPropertyValue.bValue == ApedChangeType.Change)
                    { // value replaced
                        if (dNewValues[j] == dActuralValues[j])
                        { // no change
                            if (dActuralValues[j] == DMISS)
                            {
                                gridControl1.get_Cell(k, nSPCOL).Style.Value = RMISS;
                            } // end if
                            else
                            {
                                gridControl1.get_Cell(k, nSPCOL).Style.Value = dActuralValues[j].ToString();
                            } // end else

                            gridControl1.get_Cell(k, nSPCOL).Style.TextColor = SystemColors.ControlText;
                        } // end if
                        else if (dNewValues[j] != dActuralValues[j])
                        {
                            if (dNewValues[j] == DMISS)
                            { // remove it
                                gridControl1.get_Cell(k, nSPCOL).Style.Value = dActuralValues[j].ToString();
                                gridControl1.get_Cell(k, nSPCOL).Style.TextColor = Color.Red;

                            } // end if
                            else
                            {
                                gridControl1.get_Cell(k, nSPCOL).Style.Value = dNewValues[j].ToString();
                                gridControl1.get_Cell(k, nSPCOL).Style.TextColor = Color.Blue;

                            } // end else
                        } // end else if
                    } // end if
                    else if (thisApedPropertyValue.bValue == ApedChangeType.Remove)
                    { // old value removed
                        if (dActuralValues[j] == DMISS)
                        {
                            gridControl1.get_Cell(k, nSPCOL).Style.Value = RMISS;
                        } // end if
                        else
                        {
                            gridControl1.get_Cell(k, nSPCOL).Style.Value = dActuralValues[j].ToString();
                        } // end else

                        gridControl1.get_Cell(k, nSPCOL).Style.TextColor = Color.Red;
                    } // end if
                    else if (thisApedPropertyValue.bValue == ApedChangeType.NoChange)
					{
						if (dActuralValues != null)
						{
							if (dActuralValues[j] == DMISS)
							{
								gridControl1.get_Cell(k, nSPCOL).Style.Value = RMISS;
							} // end if
							else
							{
								gridControl1.get_Cell(k, nSPCOL).Style.Value = dActuralValues[j].ToString();
							} // end else
						} // end if
						else
						{
							gridControl1.get_Cell(k, nSPCOL).Style.Value = RMISS;
						} // end else

						gridControl1.get_Cell(k, nSPCOL).Style.TextColor = SystemColors.ControlText;
					} // end if

					// While the Remove button reads "Restore", the points of a removed value are
					// greyed and disabled so they cannot be edited. Otherwise they are white and
					// enabled. The right-click handler treats a white interior as editable.
					if ((thisApedPropertyValue.bValue == ApedChangeType.Remove) && (buttonRemove.Text == "Restore"))
					{
						gridControl1.get_Cell(k, nSPCOL).Style.Interior  = OGBrush.OGSolidBrush(System.Drawing.SystemColors.Control);
						gridControl1.get_Cell(k, nSPCOL).Style.Enabled = false;
					} // end if
					else
					{
						gridControl1.get_Cell(k, nSPCOL).Style.Interior  = OGBrush.OGSolidBrush(System.Drawing.Color.White);
						gridControl1.get_Cell(k, nSPCOL).Style.Enabled = true;
					} // end else
				} // end for
			} // end if
			else
            {
                if (thisApedPropertyValue.bValue == ApedChangeType.Add)
                { // only new value
                    if (dNewValues[0] == DMISS)
                    {
                        gridControl1.get_Cell(nSPROW, nSPCOL).Style.Value = RMISS;
                    } // end if
                    else
                    {
                        gridControl1.get_Cell(nSPROW, nSPCOL).Style.Value = dNewValues[0].ToString();
                    } // end else

                    gridControl1.get_Cell(nSPROW, nSPCOL).Style.TextColor = Color.Blue;
                } // end if
                else if (thisApedPropertyValue.bValue == ApedChangeType.Change)
                { // value replaced
                    if (dNewValues[0] == DMISS)
                    {
                        gridControl1.get_Cell(nSPROW, nSPCOL).Style.Value = RMISS;
                    } // end if
                    else
                    {
                        gridControl1.get_Cell(nSPROW, nSPCOL).Style.Value = dNewValues[0].ToString();
                    } // end else

                    gridControl1.get_Cell(nSPROW, nSPCOL).Style.TextColor = Color.Blue;
                } // end if
                else if (thisApedPropertyValue.bValue == ApedChangeType.Remove)
                { // old value removed
                    gridControl1.get_Cell(nSPROW, nSPCOL).Style.Value = dActuralValues[0].ToString();

                    gridControl1.get_Cell(nSPROW, nSPCOL).Style.TextColor = Color.Red;
                } // end if
                else if (thisApedPropertyValue.bValue == ApedChangeType.NoChange)
                {
                    if (dActuralValues != null)
                    {
                        if (dActuralValues[0] == DMISS)
                        {
                            gridControl1.get_Cell(nSPROW, nSPCOL).Style.Value = RMISS;
                        } // end if
                        else
                        {
                            gridControl1.get_Cell(nSPROW, nSPCOL).Style.Value = dActuralValues[0].ToString();
                        } // end else
                    } // end if
                    else
                    {
                        gridControl1.get_Cell(nSPROW, nSPCOL).Style.Value = RMISS;
                    } // end if

                    gridControl1.get_Cell(nSPROW, nSPCOL).Style.TextColor = SystemColors.ControlText;

                } // end if

				if ((thisApedPropertyValue.bValue == ApedChangeType.Remove) && (buttonRemove.Text == "Restore"))
				{
					gridControl1.get_Cell(nSPROW, nSPCOL).Style.Interior  = OGBrush.OGSolidBrush(System.Drawing.SystemColors.Control);
					gridControl1.get_Cell(nSPROW, nSPCOL).Style.Enabled = false;
				} // end if
				else
				{
					gridControl1.get_Cell(nSPROW, nSPCOL).Style.Interior  = OGBrush.OGSolidBrush(System.Drawing.Color.White);
					gridControl1.get_Cell(nSPROW, nSPCOL).Style.Enabled = true;
				} // end else
			} // end if
		}

		private void gridControl1_GridInitialized(object sender, EventArgs e)
		{
			// FIRST DISABLE NUMBERED HEADERS
			gridControl1.Param.NumberedColHeaders = false;
			gridControl1.Param.NumberedRowHeaders = false;

			// Freeze first two rows from scrolling
			gridControl1.FrozenRows = mynTitile + 1;
			// Rows up to mynTitile + 1 (the two compound title rows) stay frozen as headers.
			gridControl1.HeaderRows = mynTitile + 1;

			//hide some rows
			gridControl1.HideCols(nPropertyDescCol, nPropertyDescCol, mybShow);
			gridControl1.HideRows(mynTitile, mynTitile, mybShow);

			gridControl1.RowCount = 1;
			gridControl1.ColCount = 9;

			// set the cell data width = 150
			SetGridColumnWidth();

			// property name
			gridControl1.get_Cell(mynTitile, nPropertyDescCol).Style.Value = "Compound I";

			SetReadyOnly(gridControl1.ColCount);
		}

		/// <summary>
		/// Helper function to setup the position & width of columns
		/// </summary>
		public void SetGridColumnWidth()
		{
			ApedSharedMethods.SetGridColumnWidth(ref gridControl1);
		}

		/// <summary>
		/// Set specific cell to ReadOnly
		/// </summary>
		/// <param name="nCols"> Number of Col </param>
		private void SetReadyOnly(int nCols)
		{
			// Applies the disabled grey style to columns 1 to nCols. The white interior set later
			// by DealWithProperty is what marks a cell as editable.
			Stingray.Grid.Range styleRange = Stingray.Grid.Range.Cols(1, nCols);
			Stingray.Grid.Style style = new Stingray.Grid.Style();
            style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(System.Drawing.SystemColors.Control);
			style.Enabled = false;
			gridControl1.SetStyleRange(styleRange, style);
		}

		private void gridControl1_Click(object sender, System.EventArgs e)
		{
			// grid control call back handling, because this resets the table
			gridControl1.Refresh();
			TabControl.Refresh();
			this.Refresh();
		}

		private void gridControl1_Resize(object sender, System.EventArgs e)
		{		
		}

		private void gridControl1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}

		/// <summary>
		/// Occurs after the user has finished editing the edit control.
		/// </summary>
		/// <param name="sender">objext sending the event</param>
		/// <param name="e">Stingray.Grid.EndEditingEventArgs</param>
		private void gridControl1_EndEditing(object sender, Stingray.Grid.EndEditingEventArgs e)
		{
			if (!e.IsValid)
			{
				return;
			} // end if

			// A copy, cut, paste or undo sets myContextMenu. The next EndEditing is swallowed and
			// the flag reset, because paste results are read back by DealWithContextMenu instead.
			if (myContextMenu != GridContextMenu.Unknown)
			{
				myContextMenu = GridContextMenu.Unknown;
				return;
			} // end if

			SetViewColumnIndex();

			if (e.Col == nPropertyValCol)
			{
				// Raises the global edit flag that buttonCancel_Click clears again.
				if (!ApedGlobal.bEdit)
				{
					ApedGlobal.bEdit = true;
				} // end if

				IApedProperty thisEditedProperty = (IApedProperty)myEditedParameters[mySelectedProperty];
				IProperty thisProperty = (IProperty)thisEditedProperty.Property;

				string[] sAttributeLabels = null;
				if (thisEditedProperty.Property == null)
				{
					sAttributeLabels = (string[])thisEditedProperty.LabelList;
				} // end if
				else
				{
					sAttributeLabels = thisProperty.LabelList;
				} // end else

				if (sAttributeLabels.Length > 1)
				{ // allow input into rows between 3 and count
					// With several points, rows 0-2 (two compound title rows and the description
					// row) are not editable.
					if ((e.Row <= 2) || (e.Row > gridControl1.RowCount))
					{ // first and second row are description and property name (not allowed to edit)
						// and one more empty row (not allowed to edit)
						return;
					} // end if
				} // end if
				else
				{ // count is one
					// A single value lives on row 2, so only rows 0 and 1 are rejected.
					if ((e.Row <=1) || (e.Row > gridControl1.RowCount))
					{ // allow input into rows between 2 and count
						// first and second row are description and property name (not allowed to edit)
						return;
					} // end if
				} // else

				EditProperty(e);

				mybChange = true;

                // Reclassifies the edited parameter and redraws it, so colours and buttons match
                // the new state.
                ApedGUIProperty thisProp = (ApedGUIProperty)myCompoundEditedParameters[mySelectedProperty];
                SetPropertyChangeType1(thisProp);
                SetPressChange(thisProp);

                DealWithProperty(thisProp);
			} // end if	
		}

		/// <summary>
		/// Edit the property 
		/// </summary>
		/// <param name="e"></param>
		private void EditProperty(Stingray.Grid.EndEditingEventArgs e)
		{
			Stingray.Grid.Cell thisCell = gridControl1.CurrentCell;
			int nSELRow = e.Row;

            ApedGUIProperty thisProp = (ApedGUIProperty)myCompoundEditedParameters[mySelectedProperty];
            if (thisProp == null)
            {
                TabControl.Refresh();
                this.Refresh();
                return;
            }

            // work out which location was edited by the end user in the grid
            IPropertyValue thisPV = null;
            double[] thisPVValue = null;
            if (thisProp.PropertyValue != null)
            {
                thisPV = (IPropertyValue)thisProp.PropertyValue;
                thisPVValue = (double[])thisPV.Value;
            } // end if

            IApedPropertyValue thisAPV = thisProp.ApedPropertyValue;
            double[] thisAPVValue = (double[])thisAPV.Value;
			// The first edit starts from a copy of the stored points, so editing one point keeps
			// the others. With no stored value it starts from an all-missing array sized by the
			// label count.
			if (thisAPVValue == null)
			{ // need to setup the array objects
				if (thisPVValue == null)
				{
					IApedProperty thisApedProperty = thisAPV.ApedProperty;

					string[] temLabels = null;
					if (thisApedProperty.Property == null)
					{
						temLabels = (string[])thisApedProperty.LabelList;
					} // end if
					else
					{
						IProperty thisProp1 = (IProperty)thisApedProperty.Property;

						temLabels = thisProp1.LabelList;
					} // end else

					thisAPVValue = new double[temLabels.Length];
					for (int i=0; i<thisAPVValue.Length; i++)
					{
						thisAPVValue[i] = DMISS;
					} // end for
				} // end if
				else
				{
					thisAPVValue = new double[thisPVValue.Length];
					thisPVValue.CopyTo(thisAPVValue, 0);
				} // end else
			} // end if

			// Maps the grid row to a point index, assuming the title row is row 0. With several
			// points they start at row 3, so row 4 gives 4 - 2 - 1 = 1. A single value sits at row
			// 2, so 2 - 3 + 1 = 0.
			int nIndex = nSELRow - 2 - 1;
			if (thisAPVValue.Length == 1)
			{ // handle the case of a single value
				nIndex = nIndex + 1;
			} // end if

			// allow the edit to occur if it is a double value
			string thisStyleValue = gridControl1.get_Cell(e.Row, e.Col).Style.Value;
			// Only parsable text is accepted. Overflow or bad format puts the stored point back,
			// or RMISS, without touching the edited array.
			if (thisStyleValue != "")
			{ // check to see if the entry is a double value
				double dnCTpValue = 0.0;
				try
				{
					dnCTpValue = System.Convert.ToDouble(thisStyleValue);
				} // end try
				catch (System.OverflowException)
				{
					// time for a tough decision, as they did not enter a double, need to
					// either reset to what it was originally or leave it if it was a new value
					if (thisPVValue != null)
					{
						if (thisPVValue[nIndex] != DMISS)
						{
							gridControl1.get_Cell(e.Row, e.Col).Style.Value = thisPVValue[nIndex].ToString();
						} // end if
						else
						{
							gridControl1.get_Cell(e.Row, e.Col).Style.Value = RMISS;
						} // end else
					} // end if
					else
					{
						gridControl1.get_Cell(e.Row, e.Col).Style.Value = RMISS;
					} // end else

					return;
				} // end catch
				catch (System.FormatException)
				{
					// time for a tough decision, as they did not enter a double, need to
					// either reset to what it was originally or leave it if it was a new value
					if (thisPVValue != null)
					{
						if (thisPVValue[nIndex] != DMISS)
						{
							gridControl1.get_Cell(e.Row, e.Col).Style.Value = thisPVValue[nIndex].ToString();
						} // end if
						else
						{
							gridControl1.get_Cell(e.Row, e.Col).Style.Value = RMISS;
						} // end else
					} // end if
					else
					{
						gridControl1.get_Cell(e.Row, e.Col).Style.Value = RMISS;
					} // end else

					return;
				} // end catch

				// Entries of exactly 1e35 or -1e35 are rejected like unparsable text. The cell
				// returns to the stored point, or RMISS if there is none, and the edited array is
				// left untouched.
				if (dnCTpValue == DMISS1 || dnCTpValue == -DMISS1)
				{ // reset, as the cell only accepts double values, and infinity is not a double value
					if (thisPVValue != null)
					{
						if (thisPVValue[nIndex] != DMISS)
						{
							gridControl1.get_Cell(e.Row, e.Col).Style.Value = thisPVValue[nIndex].ToString();
						} // end if
						else
						{
							gridControl1.get_Cell(e.Row, e.Col).Style.Value = RMISS;
						} // end else
					} // end if
					else
					{
						gridControl1.get_Cell(e.Row, e.Col).Style.Value = RMISS;
					} // end else

					return;
				} // end if

				if (thisPVValue != null)
				{ // there was an orignal value in the database for the value
                    //------------------------------------------------------------------------------------
                    // Note that gridControl1.get_Cell(e.Row, e.Col).Style.TextColor is used TO DETERMINE
                    // IF THE USER HAS SELECTED A NEW VALUE AND PLACE IT INTO THE CELL WE HAVE
                    //------------------------------------------------------------------------------------
                    if (dnCTpValue == thisPVValue[nIndex])
                    { // no change, so user doesn't want to edit it unless it was orignally a removed value
						// TextColor carries state between edits. Red means the point is shown as
						// removed, so any entry on a red cell restores the stored value instead of
						// accepting the typed text.
						if (gridControl1.get_Cell(e.Row, e.Col).Style.TextColor == Color.Red)
						{
							thisAPVValue[nIndex] = thisPVValue[nIndex];
							gridControl1.get_Cell(e.Row, e.Col).Style.TextColor = SystemColors.ControlText;
						} // end if
                        
                            // else do nothing:  user wants to see the value but has made no change
                    } // end if
                    else
                    {
                        // On a red cell, a different typed value is thrown away and the stored
                        // value is put back in normal colour.
                        if (gridControl1.get_Cell(e.Row, e.Col).Style.TextColor == Color.Red)
                        {
                            thisAPVValue[nIndex] = thisPVValue[nIndex];
                            if (thisPVValue[nIndex] != DMISS)
                            {
                                gridControl1.get_Cell(e.Row, e.Col).Style.Value = 
                                    thisPVValue[nIndex].ToString();
                            } // end if
                            else
                            {
                                gridControl1.get_Cell(e.Row, e.Col).Style.Value = RMISS;
                            } // end else

                            gridControl1.get_Cell(e.Row, e.Col).Style.TextColor = 
                                SystemColors.ControlText;
                        } // end if
                        else
                        {
                            // A negated missing marker is stored as the marker itself, so every
                            // later comparison against DMISS treats it as missing.
                            if (dnCTpValue == -DMISS)
                            {
                                dnCTpValue = DMISS;
                            } // end if

                            thisAPVValue[nIndex] = dnCTpValue;
                            if (dnCTpValue == DMISS)
                            {
                                gridControl1.get_Cell(e.Row, e.Col).Style.Value = RMISS;
                            } // end if
                            gridControl1.get_Cell(e.Row, e.Col).Style.TextColor = Color.Blue;
						} // end else
                    } // end else
				} // end if
				else
				{ // there was not an original value, so this is an add
					if (dnCTpValue == -DMISS)
					{
						dnCTpValue = DMISS;
					} // end if
					thisAPVValue[nIndex] = dnCTpValue;
					if (dnCTpValue == DMISS)
					{ // if not DMISS, it will be changed from blank to DMISS because it has changed
						gridControl1.get_Cell(e.Row, e.Col).Style.Value = RMISS;
					} // end if

					if (thisAPVValue[nIndex] == DMISS)
					{
						gridControl1.get_Cell(e.Row, e.Col).Style.TextColor = SystemColors.ControlText;
					} // end if
					else
					{
						gridControl1.get_Cell(e.Row, e.Col).Style.TextColor = Color.Blue;
					} // end else
				} // end else
			} // end if
			else
			{ // value in cell is blank
				// A blank cell means no value. With nothing stored it stays missing; otherwise the
				// stored point is shown again.
				if (thisPVValue == null)
				{ // no value to remove, and nothing changed
					gridControl1.get_Cell(e.Row, e.Col).Style.Value = RMISS;
					thisAPVValue[nIndex] = DMISS;
					gridControl1.get_Cell(e.Row, e.Col).Style.TextColor = SystemColors.ControlText;
				} // end if
				else
				{
                    // Restore the original value
                    if (thisPVValue[nIndex] != DMISS)
                    {
                        gridControl1.get_Cell(e.Row, e.Col).Style.Value = thisPVValue[nIndex].ToString();
                    } // end if
                    else
                    {
                        gridControl1.get_Cell(e.Row, e.Col).Style.Value = RMISS;
                    } // end else

					// "To keep" as an SimpleApedProperty mulitple points property
					if (thisPVValue.Length > 1)
					{
						// Blanking one point of a multi-point value never changes the edited
						// array. The cell is restored and the method returns before thisAPV.Value
						// is written, so only the Remove button can clear such a value.
						string strInfo = "To remove values from a " +
							"Temperature-dependent property, use \"Remove\" button";
						MessageBox.Show(strInfo, "APED",
							MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

						// Update the system after editting the PropertyVar, updated version number
						ApedGlobal.DataManager.Update(
							ApedUpdateType.Node, TabControl.ApedDatabase.Name);
						
						return;
					} // end if
					else
					{ // mark it as removed except it was already marked as removed originally
						// For a single value, blanking a red cell undoes the removal. Blanking a
						// normal cell marks the stored value as removed, in red, unless it was
						// already missing.
						if (gridControl1.get_Cell(e.Row, e.Col).Style.TextColor == Color.Red)
						{ // was orginally a value, but had been marked as removed
							thisAPVValue[nIndex] = thisPVValue[nIndex];
							gridControl1.get_Cell(e.Row, e.Col).Style.TextColor = SystemColors.ControlText;
						} // end if
						else
						{ // removal of an orignal value inside a pre-existing PropertyVar
							thisAPVValue[nIndex] = DMISS;
							if (thisPVValue[nIndex] == DMISS)
							{ // no change from and old to a new removed value
								gridControl1.get_Cell(e.Row, e.Col).Style.TextColor = SystemColors.ControlText;
							} // end if
							else
							{ // there was an orignal value, so this is a remove
								gridControl1.get_Cell(e.Row, e.Col).Style.TextColor = Color.Red;
							} // end else
						} // end else
					} // end else
				} // end 
			} // end else
			
			// The edited array is written back before classifying, so the checks below see this
			// edit.
			thisAPV.Value = thisAPVValue;

			// check to see if it is a full remove (all points) or a change (but not marked as a change yet)
			bool bRemove = true;
			// A full remove needs an existing stored value with every edited point now missing.
			// Without a stored value the result can only be Add or NoChange.
			if (thisPVValue != null)
			{
				for (int i=0; i<thisAPVValue.Length; i++)
				{
					if (thisAPVValue[i] != DMISS)
					{
						bRemove =  false;
					} // end if

					if (!bRemove)
					{
						break;
					} // end if
				} // end for
			} // end if
			else
			{
				bRemove = false;
			} // end else

			if (bRemove)
			{
				thisProp.ChangeType = ApedChangeType.Remove;
				thisAPV.bPropertyValue = ApedChangeType.Remove;
				thisAPV.bValue = ApedChangeType.Remove;
			} // end if
			else if (thisPVValue != null)
			{
				// A point counts as changed only when at least one side holds a real value and the
				// two differ. Points missing on both sides are ignored.
				bool bChange = false;
				for (int i=0; i<thisAPVValue.Length; i++)
				{
					if (thisPVValue[i] != DMISS || thisAPVValue[i] != DMISS)
					{
						if (thisAPVValue[i] != thisPVValue[i])
						{
							bChange = true;
							break;
						} // end if
					} // end if
				} // end for

				if (bChange)
				{
					thisProp.ChangeType = ApedChangeType.Change;
					thisAPV.bPropertyValue = ApedChangeType.Change;
					thisAPV.bValue = ApedChangeType.Change;
				} // end if
				else
				{
					// With no real difference the edited array is dropped, so the display falls
					// back to the stored value and SetButtons sees NoChange.
					thisAPV.Value = null;
					thisProp.ChangeType = ApedChangeType.NoChange;
					thisAPV.bPropertyValue = ApedChangeType.NoChange;
					thisAPV.bValue = ApedChangeType.NoChange;
				} // end else
			} // end else if
			else
			{
				bool bChange = false;
				for (int i=0; i<thisAPVValue.Length; i++)
				{
					if (thisAPVValue[i] != DMISS)
					{
						bChange = true;
						break;
					} // end if
				} // end for

				if (bChange)
				{
					thisProp.ChangeType = ApedChangeType.Add;
					thisAPV.bPropertyValue = ApedChangeType.Add;
					thisAPV.bValue = ApedChangeType.Add;
				} // end if
				else
				{
					thisAPV.Value = null;
					thisProp.ChangeType = ApedChangeType.NoChange;
					thisAPV.bPropertyValue = ApedChangeType.NoChange;
					thisAPV.bValue = ApedChangeType.NoChange;
				} // end else
			} // end else
			 
			thisProp.ApedPropertyValue = thisAPV;
			myCompoundEditedParameters[thisProp.PropName] = thisProp;

			// to avoid the display have the missing issue
			gridControl1.Refresh();
		}

		private void gridControl1_RButtonClickedRowCol(object sender, Stingray.Grid.RButtonClickedRowColEventArgs e)
		{
			SetViewColumnIndex();

			// A "+" or "-" cell toggles every expand marker in the value column at once, hiding or
			// showing the myCount point rows under each marker.
			if (gridControl1.get_Cell(e.Row, e.Col).Style.Value == "+")
			{ // For expanding the Temperature/Properties Description Lines for the whole Property Dialogue
				for (int j = mynTitile + 2; j <= gridControl1.RowCount; j++)
				{
					if (gridControl1.get_Cell(j, nPropertyValCol).Style.Value == "+")
					{ // Get more details about the Properties
						gridControl1.get_Cell(j, nPropertyValCol).Style.Value = "-";

						gridControl1.HideRows(j+1, j+myCount, false);
					} // end if
				} // end for
			} // end if
			else if (gridControl1.get_Cell(e.Row, e.Col).Style.Value == "-")
			{ // For shrinking the Property/Temperatures Description Lines for the whole Property Dialogue
				for (int j = mynTitile + 2; j <= gridControl1.RowCount; j++)
				{
					if (gridControl1.get_Cell(j, nPropertyValCol).Style.Value == "-")
					{ // Get back from the details

						gridControl1.get_Cell(j, nPropertyValCol).Style.Value = "+";

						gridControl1.HideRows(j+1, j+myCount, true);
					} // end if
				} // end for
			} // end else if
			else if (gridControl1.get_Cell(e.Row, e.Col).Style.Interior.ForeColor == Color.White)
			{ // for editable region only
				// Only white (editable) cells open the menu. Copy is offered only when the cell
				// holds text.
				if (String.IsNullOrEmpty(gridControl1.get_Cell(e.Row, e.Col).Style.Value))
				{
					copyToolStripMenuItem.Enabled = false;
				} // end if
				else
				{
					copyToolStripMenuItem.Enabled = true;
				} // end else


				// add functionality to handle paste
				IDataObject iDataObject = Clipboard.GetDataObject();
				if (iDataObject.GetDataPresent(DataFormats.UnicodeText))
				{
					pasteToolStripMenuItem.Enabled = true;
				} // end if
				else if (iDataObject.GetDataPresent(DataFormats.UnicodeText))
				{ // clipboard data from other build control is assumed to be unicode
					pasteToolStripMenuItem.Enabled = true;
				} // end else if
				else if (GlobalControl.ClipboardData != null)
				{
					object oStringData = GlobalControl.ClipboardData;
					// Restores text held back by the Ctrl+V handler so the grid paste can read it
					// from the system clipboard.
					Clipboard.SetData(DataFormats.UnicodeText, oStringData);

					pasteToolStripMenuItem.Enabled = true;
				} // end else if
				else
				{
					pasteToolStripMenuItem.Enabled = false;
				} // end else

				contextMenuStrip1.Show((Control)sender, e.Point.X, e.Point.Y);
			} // end if
		}

		private void gridControl1_LButtonClickedRowCol(object sender, Stingray.Grid.LButtonClickedRowColEventArgs e)
		{
			// Checking for processing the shring or expanding operation
			if ((e.Row <= mynTitile + 1) || (e.Row > gridControl1.RowCount))
			{
				// Clicks on the two title rows, or past the last row, are ignored.
				return;
			} // end if

			SetViewColumnIndex();

			// The "+"/"-" marker on the description row shows or hides the point rows below it,
			// and the citation, if one is set, is shown in the description box.
			if (e.Col == nPropertyValCol)
			{ // only care about the "+" and "-" 
				if (gridControl1.get_Cell(e.Row, e.Col).Style.Value == "+" ||	// "+" for one T_Dependent
					gridControl1.get_Cell(e.Row, e.Col).Style.Value == "-")	// "-" for more than one 
				{
					if (gridControl1.get_Cell(e.Row, e.Col).Style.Value == "+")
					{ // To expand the details
						gridControl1.get_Cell(e.Row, e.Col).Style.Value = "-";

						gridControl1.HideRows(e.Row + 1, e.Row + myCount, false);
					} // end if
					else if (gridControl1.get_Cell(e.Row, e.Col).Style.Value == "-")
					{ // to restore the details
						gridControl1.get_Cell(e.Row, e.Col).Style.Value = "+";


						gridControl1.HideRows(e.Row + 1, e.Row + myCount, true);
					} // end else if
				} // end if
				
				if (myCitation != null)
				{ // show the citation information
					ShowICitation(mySelectedProperty, myCitation);
				} // end if
				else
				{
					groupBoxDescription.Text = "";
					textBoxDescription.Lines = arrEmptyStrArray;
				} // end else
			} // end if

			gridControl1.Refresh();
			TabControl.Refresh();
			this.Refresh();
		}

		/// <summary>
		/// Show the citation information of the iProperty
		/// </summary>
		/// <param name="propName">Property Name</param>
		/// <param name="iCitation">ICitation</param>
		private void ShowICitation(string propName, ICitation iCitation)
		{
			groupBoxDescription.Text = "Citation for " + propName;
			string[] lines = new string[1];

			string one;
			ApedSharedMethods.GetCitationString(iCitation, out one);

			lines[0] = one;
			textBoxDescription.Lines = lines;
		}

		private void gridControl1_LButtonHitRowCol(object sender, Stingray.Grid.LButtonHitRowColEventArgs e)
		{
		}

		private void gridControl1_LButtonDblClkRowCol(object sender, Stingray.Grid.LButtonDblClkRowColEventArgs e)
		{

		}

		private void gridControl1_HorizontalScroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			TabControl.Refresh();
			this.Refresh();
		}

		private void gridControl1_VerticalScroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			TabControl.Refresh();
			this.Refresh();
		}

		private void gridControl1_ClickedButtonRowCol(object sender, Stingray.Grid.ClickedButtonRowColEventArgs e)
		{
		}

		private void gridControl1_DoubleClick(object sender, System.EventArgs e)
		{

		}
		#endregion

		#region Data handling routines to support the callback code
		private void gridControl1_Copy(object sender, System.EventArgs e)
		{
			// Cut, paste, copy and undo only set this flag; the next EndEditing then skips its
			// single-cell handling.
			myContextMenu = GridContextMenu.Copy;
		}

		private void gridControl1_Cut(object sender, System.EventArgs e)
		{ // not allowed to cut as reset the value would have to be performed
			myContextMenu = GridContextMenu.Cut;
		}

		private void gridControl1_Paste(object sender, System.EventArgs e)
		{
			myContextMenu = GridContextMenu.Paste;
		}

		private void gridControl1_Undo(object sender, System.EventArgs e)
		{ // not allowed to undo as it would have to call back into the entity manager to get the prior value
			myContextMenu = GridContextMenu.Undo;
		}

		private void textBoxDescription_TextChanged(object sender, System.EventArgs e)
		{ 
		}
		#endregion

		#region generic form handlers
		private void ApedPairEditCtl_Load(object sender, System.EventArgs e)
		{
		}

		private void ApedPairEditCtl_Click(object sender, System.EventArgs e)
		{
			TabControl.Refresh();
			this.Refresh();
		}
		#endregion

		#region pressed buttons under grid

		private void buttonViewChanges_Click(object sender, System.EventArgs e)
		{
			bool bChange = false;
			if (IsAnyPendingChanges())
			{
				ApedViewChangesForm viewChangesForm = new ApedViewChangesForm(TabControl.Database, TabControl.ApedDatabase);
				viewChangesForm.apedViewChangesTabCtl1.UndoSelectedPairParameterValues += new ApedClickEventHandler(OnUndoSelectedChange);
				viewChangesForm.ShowDialog(this);
				bChange = true;
			} // end if
			else if (ApedSharedMethods.IsAnyPropertyChanged(TabControl.ApedDatabase))
			{
				ApedViewChangesForm viewChangesForm = new ApedViewChangesForm(TabControl.Database, TabControl.ApedDatabase);
				viewChangesForm.apedViewChangesTabCtl1.UndoSelectedPairParameterValues += new ApedClickEventHandler(OnUndoSelectedChange);
				viewChangesForm.ShowDialog(this);
				bChange = true;
			} // end else if
			else
			{
				MessageBox.Show(this, "Currently there are no pending changes", "No Changes");
			} // end else


			TabControl.Refresh();
			this.Refresh();
		}

		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			if (IsAnyPendingChanges())
			{
				OnSaveChangedPropertiesToApedDatabase();
			} // end if
			else
			{
				MessageBox.Show(this, "Currently there are no pending changes", "No Changes");
			} // end else

			TabControl.Refresh();
			this.Refresh();
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			bool bChange = false;
			if (IsAnyPendingChanges())
			{
				ApedSubmitForm submitForm = new ApedSubmitForm(TabControl.Database, TabControl.ApedDatabase);
				submitForm.SubmitOKClicked += new ApedClickEventHandler(OnSubmitOKClicked);
				submitForm.ShowDialog(this);
				bChange = true;
			} // end if
			else if (ApedSharedMethods.IsAnyPropertyChanged(TabControl.ApedDatabase))
			{
				ApedSubmitForm submitForm = new ApedSubmitForm(TabControl.Database, TabControl.ApedDatabase);
				submitForm.SubmitOKClicked += new ApedClickEventHandler(OnSubmitOKClicked);
				submitForm.ShowDialog(this);
				bChange = true;
			} // end else if
			else
			{
				MessageBox.Show(this, "Currently there are no pending changes", "No Changes");
			} // end else
			
			// After a submit dialog, the whole node is updated instead of only refreshing this
			// control.
			if (bChange)
			{
				// Update the system after editting the PropertyVar, updated version number
				ApedGlobal.DataManager.Update(ApedUpdateType.Node, "");
			} // end if
			else
			{
				TabControl.Refresh();
				this.Refresh();
			} // end else
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			if (IsAnyPendingChanges())
			{
				string sMessage = "Are you sure you want to cancel all pending changes " +
					"you made through this control?";
				DialogResult result = MessageBox.Show(sMessage, "Pending Changes",
					MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation,
					MessageBoxDefaultButton.Button1);
				if (result == DialogResult.Yes)
				{
					// Clearing the flag first makes OnCancelChangedApedProperties reset each
					// recorded change instead of dropping the whole cache.
					ApedGlobal.bEdit = false;

					OnCancelChangedApedProperties();
				} // end if
			} // end if
			else
			{
				MessageBox.Show(this, "Currently there are no pending changes", "No Changes");
			} // end else

			TabControl.Refresh();
			this.Refresh();
		}

		private void OnUndoSelectedChange(object sender, System.Object changePropertyList)
		{
			OnUndoSelectedChangedApedProperties(changePropertyList);
		}

		private void OnSubmitOKClicked(object sender, System.Object changedPropertyList)
		{
			// After a submit, the local records are dropped and the shared list reference is
			// released so it is read again on next use.
			myChangedProperties.Clear();
			myAllChangedProperties = null;
		}
		#endregion

		#region Setup of pair property data structure
		/// <summary>
		/// Set the property change type.
		/// </summary>
		/// <param name="thisProp">current ApedGUIProperty</param>
		private void SetPropertyChangeType1(ApedGUIProperty thisProp)
        {
			IApedPropertyValue thisApedPropertyValue = thisProp.ApedPropertyValue;
			IPropertyValue thisOrginalPropertyValue = (IPropertyValue)thisApedPropertyValue.PropertyValue;
			
			// Once nothing is left to add (no stored value and no edit), or the whole stored value
			// is being removed, the edited attributes are cleared. Otherwise the change type is
			// worked out from the value and the attributes.
			if ((thisOrginalPropertyValue == null && thisApedPropertyValue.bValue == ApedChangeType.NoChange)||
				(thisOrginalPropertyValue != null && thisApedPropertyValue.bValue == ApedChangeType.Remove))
			{ // only do this when the property has everything cleared up
				string thisPropName = thisProp.PropName;
				thisApedPropertyValue.Uncertainty = null;
				thisApedPropertyValue.bUncertainty = ApedChangeType.NoChange;
				thisApedPropertyValue.DataSourceType = null;
				thisApedPropertyValue.bDataSourceType = ApedChangeType.NoChange;
				thisApedPropertyValue.UncertaintySource = null;
				thisApedPropertyValue.bUncertaintySource = ApedChangeType.NoChange;
				thisApedPropertyValue.Citation = null;
				thisApedPropertyValue.bCitation = ApedChangeType.NoChange;
				if (myHashPropertyCitations.ContainsKey(thisPropName))
				{
					myHashPropertyCitations.Remove(thisPropName);
				} // end if 
				thisApedPropertyValue.Note = null;
				thisApedPropertyValue.bNote = ApedChangeType.NoChange;
				if (myHashPropertyNotes.ContainsKey(thisPropName))
				{
					myHashPropertyNotes.Remove(thisPropName);
				} // end if 
				thisApedPropertyValue.History = null;
				thisApedPropertyValue.bHistory = ApedChangeType.NoChange;

				if ((thisOrginalPropertyValue == null && thisApedPropertyValue.bValue == ApedChangeType.NoChange))
				{
					thisProp.ChangeType = ApedChangeType.NoChange;
					thisApedPropertyValue.bPropertyValue = ApedChangeType.NoChange;
				} // end if
				else if ((thisOrginalPropertyValue != null && thisApedPropertyValue.bValue == ApedChangeType.Remove))
				{
					thisProp.ChangeType = ApedChangeType.Remove;
					thisApedPropertyValue.bPropertyValue = ApedChangeType.Remove;
				} // end else if
			} // end if
			else
			{ // handle the changes
				SetPropertyChangeType(thisProp);
			} // end else
		}

		/// <summary>
		/// Set the property change type.
		/// </summary>
		/// <param name="thisProp">ApedGUIProperty</param>
		private void SetPropertyChangeType(ApedGUIProperty thisProp)
		{
			string thisPropName = thisProp.PropName;
			IApedPropertyValue thisApedPropertyValue = thisProp.ApedPropertyValue;
			IPropertyValue thisOrginalPropertyValue = (IPropertyValue)thisApedPropertyValue.PropertyValue;

			// if pending changes to the property value
			if (thisApedPropertyValue.bValue == ApedChangeType.Add ||
				thisApedPropertyValue.bValue == ApedChangeType.Change ||
				thisApedPropertyValue.bValue == ApedChangeType.Remove)
			{
				// A value change takes priority. Attribute edits are only looked at when the value
				// itself is unchanged.
				thisProp.ChangeType = thisApedPropertyValue.bValue;
				thisApedPropertyValue.bPropertyValue = thisApedPropertyValue.bValue;
			} // end if
			else if ((thisApedPropertyValue.bValue == ApedChangeType.NoChange))
			{ // check to see if there are any pending changes to the attributes that would be worth making an
                // update about (Databank, Data Source Type, Uncertaincy, Uncertainty Source, Citation, Note  
                if (ApedSharedMethods.IsAnyAttributeChanged(thisApedPropertyValue))
				{ // has attribute change(s)
					// An unchanged value with edited attributes still counts as a Change.
					thisProp.ChangeType = ApedChangeType.Change;
					thisApedPropertyValue.bPropertyValue = ApedChangeType.Change;
				} // end if
				else
				{ // do not has any value and attribute change
					thisProp.ChangeType = ApedChangeType.NoChange;
					thisApedPropertyValue.bPropertyValue = ApedChangeType.NoChange;
				} // end else
			} // end else if
		}

		/// <summary>
		/// Set the property value change type
		/// </summary>
		/// <param name="thisProp">ApedGUIProperty</param>
		private void SetPropertyValueChangeType(ApedGUIProperty thisProp)
		{
			IApedPropertyValue thisApedPropertyValue = thisProp.ApedPropertyValue;
			string thisPropName = thisProp.PropName;

			if (thisProp.ChangeType == ApedChangeType.Remove)
			{
				thisApedPropertyValue.bValue = ApedChangeType.Remove;
				thisApedPropertyValue.bPropertyValue = ApedChangeType.Remove;
			} // end if
			else if (thisProp.ChangeType == ApedChangeType.NoChange)
			{
				thisApedPropertyValue.bValue = ApedChangeType.NoChange;
				thisApedPropertyValue.bPropertyValue = ApedChangeType.NoChange;
			} // end else if

			thisApedPropertyValue.Uncertainty = null;
			thisApedPropertyValue.bUncertainty = ApedChangeType.NoChange;
			thisApedPropertyValue.DataSourceType = null;
			thisApedPropertyValue.bDataSourceType = ApedChangeType.NoChange;
			thisApedPropertyValue.UncertaintySource = null;
			thisApedPropertyValue.bUncertaintySource = ApedChangeType.NoChange;
			thisApedPropertyValue.Citation = null;
			thisApedPropertyValue.bCitation = ApedChangeType.NoChange;
			if (myHashPropertyCitations.ContainsKey(thisPropName))
			{
				myHashPropertyCitations.Remove(thisPropName);
			} // end if 
			thisApedPropertyValue.Note = null;
			thisApedPropertyValue.bNote = ApedChangeType.NoChange;
			if (myHashPropertyNotes.ContainsKey(thisPropName))
			{
				myHashPropertyNotes.Remove(thisPropName);
			} // end if 
			thisApedPropertyValue.History = null;
			thisApedPropertyValue.bHistory = ApedChangeType.NoChange;

			thisProp.ApedPropertyValue = thisApedPropertyValue;
		}


		/// <summary>
		/// Set the button according to the ChangeType
		/// </summary>
		/// <param name="thisProp">ApedGUIProperty</param>
		private void SetButtons(ApedGUIProperty thisProp)
		{
			IApedPropertyValue thisApedPropertyValue = thisProp.ApedPropertyValue;
			// Add shows only for added values and Change only for changed ones, each disabled once
			// pressed. Remove doubles as "Cancel" for pending edits and "Restore" for pending
			// removals.
			if (thisProp.ChangeType == ApedChangeType.Add)
			{
				if (mybAddPress)
				{
					buttonAdd.Enabled = false;
				} // end if
				else
				{
					buttonAdd.Enabled = true;
				} // end else

				buttonChange.Enabled = false;
					
				buttonRemove.Enabled = true;
				buttonRemove.Text = "Cancel";
			} // end if
			else if (thisProp.ChangeType == ApedChangeType.Change)
			{
				buttonAdd.Enabled = false;

				if (mybChangePress)
				{
					buttonChange.Enabled = false;
				} // end if
				else
				{
					buttonChange.Enabled = true;
				} // end else

				buttonRemove.Enabled = true;
				buttonRemove.Text = "Cancel";
			} // end else if
			else if (thisProp.ChangeType == ApedChangeType.Remove)
			{
				buttonAdd.Enabled = false;				
				buttonChange.Enabled = false;
				
				buttonRemove.Enabled = true;
				buttonRemove.Text = "Restore";
			} // end else if
			else if (thisProp.ChangeType == ApedChangeType.NoChange)
			{
				buttonAdd.Enabled = false;				
				buttonChange.Enabled = false;
				
				buttonRemove.Text = "Remove";

                // Remove is offered only when a stored value exists.
                if (thisApedPropertyValue.PropertyValue == null)
				{
					buttonRemove.Enabled = false;					
				} // end if
				else
				{
					buttonRemove.Enabled = true;					
				} // end else
			} // end else if
		}

		/// <summary>
		/// Set the mybAddPress or mybChangePress button
		/// </summary>
		/// <param name="thisProp">ApedGUIProperty</param>
		private void SetPressChange(ApedGUIProperty thisProp)
		{
			// After a new edit, the matching press flag is cleared so Add or Change is enabled
			// again to mark the new value.
			if (thisProp.ChangeType == ApedChangeType.Add)
			{
				mybAddPress = false;
			} // end if
			else if (thisProp.ChangeType == ApedChangeType.Change)
			{
				mybChangePress = false;
			} // end if
		}

		/// <summary>
		/// Set the valurous bPress
		/// </summary>
		/// <param name="thisProp">ApedGUIProperty</param>
		private void SetbPress(ApedGUIProperty thisProp)
		{
			mybAddPress = false;
			mybChangePress = false;
			mybRemovePress = false;

			if (thisProp.ChangeType == ApedChangeType.Add)
			{
				if (thisProp.bPress == true)
				{
					mybAddPress = true;
				} // end if
			} // end if
			else if (thisProp.ChangeType == ApedChangeType.Change)
			{
				if (thisProp.bPress == true)
				{
					mybChangePress = true;
				} // end if
			} // end else
		}

		/// <summary>
		/// Determine whether any pending changes
		/// </summary>
		/// <returns>boolean, false - no pending change, true - has pending change</returns>
		public bool IsAnyPendingChanges()
		{
			// Asking the question has a side effect: unflushed edits are turned into change
			// records first. Because of this, the View, Save, Submit and Cancel buttons all commit
			// grid edits before acting.
			if (mybChange)
			{ // not sure if this will work at all times, as it causes problems being called more
                // than once.
				CreateAndSaveApedPropertyChange();
				mybChange = false;
			} // end if

			if (myChangedProperties.Count > 0)
			{
				return true;
			} // end if

			// Pending reaction changes held on the database object also count, not only this
			// control's parameter changes.
			if (TabControl.ApedDatabase.AllChangedReactions != null)
			{
				if (((SortedList)TabControl.ApedDatabase.AllChangedReactions).Count > 0)
				{
					return true;
				} // end if
			} // end if

			// no pending changes
			return false;
		}
		
		/// <summary>
		/// Make a group of ApedPropertyChange when EditProperty and Select control been pressed 
		/// </summary>
		public void CreateAndSaveApedPropertyChange()
		{
			if (myEditParameterList.Count > 0)
			{
				// This control's earlier records are first removed from the shared list and the
				// local list is cleared. Parameters no longer pressed, for example after an undo,
				// then drop out when the records are rebuilt.
				RemoveChangedProperties();
				for (int i = 0; i < myEditParameterList.Count; i++)
				{
					string databankCompoundsKey = myEditParameterList.GetKey(i).ToString();
					SortedList apedPropertyPair = 
                        (SortedList)myEditParameterList.GetByIndex(i);
					foreach (ApedGUIProperty thisProp in apedPropertyPair.Values)
					{
						// Only parameters marked by Add, Change or Remove (bPress) become change
						// records. Grid edits alone set mybChange but create no record.
						if (thisProp != null && thisProp.bPress)
						{ // one has been edit
							// A change record key is the parameter name plus the pair key.
							// Parameter "P" in databank "DB" for A/B gives "PDBAB".
							string strDictKey = thisProp.PropName + databankCompoundsKey;
								
							IApedPropertyValue thisProperty = thisProp.ApedPropertyValue;
							ICompound thisCompound = (ICompound)thisProperty.Compounds;
							IDatabank thisDatabank = thisProperty.Databank;
							IApedCompound thisApedCompound = thisProperty.ApedCompound;
							
							// create conrrespond ApedPropertyChange
							ApedPropertyChange thisApedPropertyChange = new ApedPropertyChange();
							thisApedPropertyChange.Key = strDictKey;
							thisApedPropertyChange.PropertyName = thisProp.PropName;
							thisApedPropertyChange.Compounds = thisCompound;
							thisApedPropertyChange.DatabankName = thisDatabank.Name;
							thisApedPropertyChange.ApedProperty = thisProp.ApedProperty;
							thisApedPropertyChange.ApedCompound = thisApedCompound;

							thisApedPropertyChange.Type = ApedPropertyChangeType.Value;
							thisApedPropertyChange.Value = thisProp.ApedPropertyValue;
							thisApedPropertyChange.GUIProperty = thisProp; 
							
							ArrayList attributes = null;
							ApedSharedMethods.GetChangedAttributes(thisProperty, out attributes);
							if (attributes.Count > 0)
							{
								thisApedPropertyChange.AttributeList = attributes;
							} // end if
							
							// what type the change would be
							if (thisProp.ChangeType == ApedChangeType.Add)
							{
								thisApedPropertyChange.ChangeType = ApedChangeType.Add;
							} // end if
							else if (thisProp.ChangeType == ApedChangeType.Change)
							{
								thisApedPropertyChange.ChangeType = ApedChangeType.Change;
							} // end else if
							else if (thisProp.ChangeType == ApedChangeType.Remove)
							{
								thisApedPropertyChange.ChangeType = ApedChangeType.Remove;
							} // end else if
							
							// A record with the same key replaces the earlier one instead of
							// throwing on a duplicate key.
							if (!myChangedProperties.ContainsKey(thisApedPropertyChange.Key))
							{
								myChangedProperties.Add(thisApedPropertyChange.Key, thisApedPropertyChange);
							} // end if
							else
							{
								int nIndex = myChangedProperties.IndexOfKey(thisApedPropertyChange.Key);
								myChangedProperties.SetByIndex(nIndex, thisApedPropertyChange);
							} // end else
						} // end if
					} // end foreach
				} // end for
			
				// then add each (ApedPropertyVar, ApedPropertyChange)pair to the Pending Change Conrrection
				// if the model already has the conrrection list, make use of it
				if (myChangedProperties.Count > 0)
				{
					// If the database object has no shared list yet, one is created here and
					// published back to it, so the other tabs see these changes.
					if (myAllChangedProperties == null)
					{
						if (TabControl.ApedDatabase.AllChangedProperties != null)
						{
							myAllChangedProperties = (SortedList)TabControl.ApedDatabase.AllChangedProperties;

							for (int i = 0; i < myChangedProperties.Count; i++)
							{
								IApedPropertyChange thisProp = (IApedPropertyChange)myChangedProperties.GetByIndex(i);

								if (!myAllChangedProperties.ContainsKey(thisProp.Key))
								{
									myAllChangedProperties.Add(thisProp.Key, thisProp);
								} // end if
								else
								{
									int nIndex = myAllChangedProperties.IndexOfKey(thisProp.Key);
									myAllChangedProperties.SetByIndex(nIndex, thisProp);
								} // end else
							} // end for
						} // end if
						else
						{
							myAllChangedProperties = new SortedList();

							for (int i = 0; i < myChangedProperties.Count; i++)
							{
								IApedPropertyChange thisProp = (IApedPropertyChange)myChangedProperties.GetByIndex(i);
								myAllChangedProperties.Add(thisProp.Key, thisProp);
							} // end for

							TabControl.ApedDatabase.AllChangedProperties = myAllChangedProperties;
						} // end else
					} // end if
					else
					{
						for (int i = 0; i < myChangedProperties.Count; i++)
						{
							IApedPropertyChange thisProp = (IApedPropertyChange)myChangedProperties.GetByIndex(i);

							if (!myAllChangedProperties.ContainsKey(thisProp.Key))
							{
								myAllChangedProperties.Add(thisProp.Key, thisProp);
							} // end if
							else
							{
								int nIndex = myAllChangedProperties.IndexOfKey(thisProp.Key);
								myAllChangedProperties.SetByIndex(nIndex, thisProp);
							} // end else
						} // end for
					} // end else
				} // end if
			} // end if
		}

		/// <summary>
		/// Remove indicated Changed Apedproperties from All Changed Apedproperties
		/// </summary>
		public void RemoveChangedProperties()
		{
			if (myAllChangedProperties != null)
			{
				if (myChangedProperties.Count > 0)
				{
					for(int i = 0; i < myChangedProperties.Count; i++)
					{
						string strKey = myChangedProperties.GetKey(i).ToString();

						if (myAllChangedProperties.ContainsKey(strKey))
						{
							myAllChangedProperties.Remove(strKey);
						} // end if
					} // end for

					myChangedProperties.Clear();
				} // end if
			} // end if
		}

		/// <summary>
        /// Create an ApedPropertyChange of the current property value
        /// </summary>
		public void OnCreateAndSaveApedPropertyChange()
		{
			if (mybChange)
			{ // not sure if this will work at all times, as it causes problems being called more
                // than once.
				CreateAndSaveApedPropertyChange();
				mybChange = false;
			} // end if
		}


		/// <summary>
		/// Save the pair property changes
		/// </summary>
		public void OnSaveChangedPropertiesToApedDatabase()
		{
			if (mybChange)
			{ // not sure if this will work at all times, as it causes problems being called more
                // than once.
				CreateAndSaveApedPropertyChange();
				mybChange = false;
			} // end if

			// Saving only flushes edits into the shared list; the local records are then
			// forgotten.
			myChangedProperties.Clear();
		}

		/// <summary>
		/// Cancel the edit
		/// </summary>
		public void OnCancelChangedApedProperties()
		{
			// buttonCancel_Click clears ApedGlobal.bEdit first, so the button always takes the
			// per-record reset below. The bEdit branch drops the whole cache, so every pair is
			// rebuilt from the databank on its next selection.
			if (ApedGlobal.bEdit)
			{ // just remove all this callback stuff
				if (myChangedProperties.Count > 0)
				{
					RemoveChangedProperties();

					if (myEditParameterList != null)
					{
						myEditParameterList.Clear();
					} // end if
				} // end if
			} // end if
			else
			{
				if (myChangedProperties.Count > 0)
				{
					// Each recorded change is reset in the cache. Its new values are discarded,
					// bPress is cleared and the change types go back to NoChange, so a later flush
					// cannot recreate the record.
					for (int i = 0; i < myChangedProperties.Count; i++)
					{
						string strKey = myChangedProperties.GetKey(i).ToString();
						IApedPropertyChange thisPropertyChange = (IApedPropertyChange)myChangedProperties.GetByIndex(i);

						string strPropertyName = thisPropertyChange.PropertyName;
						IApedCompound thisCompound = thisPropertyChange.ApedCompound;
						string strDatabankComponentNames
							= thisPropertyChange.DatabankName + thisCompound.Compound1Name + thisCompound.Compound2Name;
					
						// need to guarantee that the other location will also be no change
						if (myEditParameterList.ContainsKey(strDatabankComponentNames))
						{
							SortedList dictApedPropertyPair = (SortedList)myEditParameterList[strDatabankComponentNames];
				
							if (dictApedPropertyPair.ContainsKey(strPropertyName))
							{
								ApedGUIProperty thisProp = (ApedGUIProperty)dictApedPropertyPair[strPropertyName];
								IApedPropertyValue thisApedPropertyValue = thisProp.ApedPropertyValue;

								if (thisProp.ChangeType != ApedChangeType.NoChange)
								{
									thisApedPropertyValue.Value = null;
								} // end if
						
								if (thisProp.bPress)
								{
									thisProp.bPress = false;
								} // end if

								thisProp.ChangeType = ApedChangeType.NoChange;

                                thisApedPropertyValue.bPropertyValue = ApedChangeType.NoChange;
                        
                                thisApedPropertyValue.bValue = ApedChangeType.NoChange;

								dictApedPropertyPair[strPropertyName] = thisProp; 

								// The grid is redrawn only when the reset parameter is the one on
								// screen.
								if ((myKey == strDatabankComponentNames && myCompoundEditedParameters.ContainsKey(strPropertyName)))
								{
									myCompoundEditedParameters[strPropertyName] = thisProp;
									DealWithProperty(thisProp);
								} // end if
							} // end if
						} // end if

						// Each change is also taken out of the shared list so the other views stop
						// showing it.
						if ((myAllChangedProperties != null) && myAllChangedProperties.ContainsKey(strKey))
						{
							myAllChangedProperties.Remove(strKey);
						} // end if
					} // end for
				} // end if
				myChangedProperties.Clear();

				this.Refresh();
			} // end else
		}

		/// <summary>
		/// Undo the selected ApedProperty changes
		/// </summary>
		/// <param name="changedPropertyList">Selected ChangePropertyList From Viewform</param>
		public void OnUndoSelectedChangedApedProperties(object changedPropertyList)
		{
			SortedList changePropertyList = (SortedList)changedPropertyList;
			if (changePropertyList.Count > 0)
			{
				for (int i = 0; i < changePropertyList.Count; i++)
				{
					string strKey = changePropertyList.GetKey(i).ToString();
					IApedUndoField thisUndoField = (IApedUndoField)changePropertyList[strKey];

					string oldpropertyName = thisUndoField.PropertyName;
					string field = thisUndoField.Field;
					string changekey = thisUndoField.ChangeKey;

					IApedPropertyChange thisPropertyChange = null;
					if (myChangedProperties.ContainsKey(changekey))
					{
						thisPropertyChange = (IApedPropertyChange)myChangedProperties[changekey];
					} // end if

					if ((thisPropertyChange != null) && thisPropertyChange.Type == ApedPropertyChangeType.Value )
					{
						IApedProperty apedProperty = thisPropertyChange.ApedProperty;
						IApedCompound apedCompound = thisPropertyChange.ApedCompound;
						if (!apedProperty.bIdentifier &&
							!apedProperty.bGlobal &&
							apedProperty.InteractionType == ApedInteractionType.Pair)
						{
							string thisDatabank = thisPropertyChange.DatabankName;
							string thisCompound1 = apedCompound.Compound1Name;
							string thisCompound1Databank = thisDatabank + thisCompound1;
						
							string thisCompound2 = apedCompound.Compound2Name;
						
							// Built as databank + I, then + J, which gives the same string as
							// myKey.
							string thisCompoundPair = thisCompound1Databank + thisCompound2;

							if (myEditParameterList.ContainsKey(thisCompoundPair))
							{
								SortedList dictApedPropertyPair = 
									(SortedList)myEditParameterList[thisCompoundPair];
				
								if (dictApedPropertyPair.ContainsKey(oldpropertyName))
								{ // first find the location(Type, neme, iden) within hashtable
									ApedGUIProperty thisProp = (ApedGUIProperty)dictApedPropertyPair[oldpropertyName];
									IApedPropertyValue thisApedPropertyValue = thisProp.ApedPropertyValue;

									if (thisProp.ChangeType != ApedChangeType.NoChange)
									{
										thisApedPropertyValue.Value = null;
									} // end if
						
									if (thisProp.bPress)
									{
										thisProp.bPress = false;
									} // end if

									thisProp.ChangeType = ApedChangeType.NoChange;
									thisApedPropertyValue.bPropertyValue = ApedChangeType.NoChange;
						
									thisApedPropertyValue.bValue = ApedChangeType.NoChange;

									dictApedPropertyPair[oldpropertyName] = thisProp; 

									if ((myKey == thisCompoundPair && myCompoundEditedParameters.ContainsKey(oldpropertyName)))
									{
										myCompoundEditedParameters[oldpropertyName] = thisProp;
										DealWithProperty(thisProp);
									} // end if
								} // end if
							} // end if
						} // end if
					} // end if
				} // end if

				// Rebuilds the records from the parameters still pressed. The undone ones had
				// bPress cleared above, so they drop out of both the local and the shared list.
				CreateAndSaveApedPropertyChange();

				this.Refresh();
			} // end if
		}
		#endregion

		#region bits of extra functionality for the IApedEdit interface

		/// <summary>
		/// Determine whether there is a pending value for the Name
		/// </summary>
		/// <param name="name">Name</param>
		/// <returns>boolean, false - no pending value fro the Name, true - has pending value for the Name
		/// </returns>
		public bool IsAnyValueWithName(string name)
		{
            return false;
		}

		/// <summary>
		/// Remove all pending values for the Name
		/// </summary>
		/// <param name="name">Name</param>
		public void RemoveAnyValueWithName(string name)
		{
		}

		/// <summary>
		/// Determine the name already has
		/// </summary>
		/// <param name="name">Name</param>
		/// <returns>boolean, false - databank name, true - compound name</returns>
		public bool IsNameAlreadyExisted(string name, out string nameType)
		{
			nameType = null;
			return false;
		}

		/// <summary>
		/// Clear up all changed properties
		/// </summary>
		public void OnCleanChangedProperties()
		{
			// Clears only this control's cache and records; the shared pending list is left as it
			// is.
			if (myEditParameterList != null)
			{
				myEditParameterList.Clear();
			} // end if
			
			myChangedProperties.Clear();
		}
		#endregion

		private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Paste can fill several cells, so DealWithContextMenu reads back every point instead
			// of one edited cell.
			gridControl1.OnPaste();
			DealWithContextMenu();

			gridControl1.Refresh();
			TabControl.Refresh();
			this.Refresh();
		}

		private void copyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			gridControl1.OnCopy();
			// Copy stays disabled until the next right-click on a non-empty editable cell.
			copyToolStripMenuItem.Enabled = false;

			gridControl1.Refresh();
			TabControl.Refresh();
			this.Refresh();
		}

		private void undoToolStripMenuItem_Click(object sender, EventArgs e)
		{
			gridControl1.OnUndo();
			
			gridControl1.Refresh();
			TabControl.Refresh();
			this.Refresh();
		}

		/// <summary>
		/// Deal with context menu
		/// </summary>
		private void DealWithContextMenu()
		{
			SetViewColumnIndex();
			Stingray.Grid.Cell thisCell = gridControl1.CurrentCell;
			int row = thisCell.Row;
			int col = thisCell.Col;

			// update the modified indication
			if (!ApedGlobal.bEdit)
			{
				ApedGlobal.bEdit = true;
			} // end if

			// Reads every point cell back after the paste, then reclassifies and redraws the
			// parameter like an ordinary edit.
			CheckProperty();
			mybChange = true;

            ApedGUIProperty thisProp = (ApedGUIProperty)myCompoundEditedParameters[mySelectedProperty];
            SetPropertyChangeType1(thisProp);
            SetPressChange(thisProp);
            DealWithProperty(thisProp);
		}

        // check parameter if it is old value in cell could be replaced if new input is not a double
		private void CheckProperty()
		{
			Stingray.Grid.Cell thisCell = gridControl1.CurrentCell;
			int row = thisCell.Row;
			int col = thisCell.Col;

            ApedGUIProperty thisProp = (ApedGUIProperty)myCompoundEditedParameters[mySelectedProperty];
            if (thisProp == null)
            {
                TabControl.Refresh();
                this.Refresh();
                return;
            }
			// work out which location was edited by the end user in the grid
            IPropertyValue thisPV = null;
            double[] thisPVValue = null;
            if (thisProp.PropertyValue != null)
            {
                thisPV = (IPropertyValue)thisProp.PropertyValue;
				thisPVValue = (double[])thisPV.Value;
			} // end if

            IApedPropertyValue thisAPV = thisProp.ApedPropertyValue;
            double[] thisAPVValue = (double[])thisAPV.Value;
			if (thisAPVValue == null)
			{ // no value set as changed
				if (thisPVValue == null)
				{
					IApedProperty thisApedProperty = thisAPV.ApedProperty;
					string[] temLabels = null;
					if (thisApedProperty.Property == null)
					{
						temLabels = (string[])thisApedProperty.LabelList;
					} // end if
					else
					{
						IProperty thisProp1 = (IProperty)thisApedProperty.Property;
						temLabels = thisProp1.LabelList;
					} // end else

					thisAPVValue = new double[temLabels.Length];
					for (int i=0; i<thisAPVValue.Length; i++)
					{
						thisAPVValue[i] = DMISS;
					} // end for
				} // end if
				else
				{
					thisAPVValue = new double[thisPVValue.Length];
					thisPVValue.CopyTo(thisAPVValue, 0);
				} // end else
			} // end if

			// Point rows start at 3 when there are several points (row 2 holds the description)
			// and at 2 for a single value. For 3 points, rows 3-5 are read and nEndRow is 2 + 3 +
			// 4 = 9.
			int nColRow = 2;
			int nEndRow = 0;
			if (thisAPVValue.Length == 1)
			{ // single values start at 3
				nEndRow = 2 + thisAPVValue.Length + 4;
			} // end if
			else
			{ // one blank line for counting purposes in front of the multi-values
				nColRow = 3;
				nEndRow = 2 + thisAPVValue.Length + 4;
			} // end else

			// set the extra items to blank
			int nHold = gridControl1.RowCount;
			// Only trims rows, never adds them. A single value gives nEndRow 7, but
			// DealWithProperty sets 6 rows, so the count stays 6.
			if (nHold > nEndRow)
			{
				gridControl1.RowCount = nEndRow;
			} // end if
			// Blank or unparsable cells keep the previous edited point, so only parsable text
			// changes a value.
			double[] dHoldValues = new double[thisAPVValue.Length];
			for (int i = nColRow; i <= gridControl1.RowCount; i++)
			{
				// The value column below the last point is blanked, so pasted text that ran past
				// the points is dropped.
				if (i >= (nColRow + thisAPVValue.Length))
				{ // clear it out to a blank for any further values
					gridControl1.get_Cell(i, nPropertyValCol).Style.Value = "";
				} // end if
				else
				{ // these have the double values on each line
					// look for invalid entry
					string thisStyleValue = gridControl1.get_Cell(i, nPropertyValCol).Style.Value;
					if (String.IsNullOrEmpty(thisStyleValue))
					{ // put back the prior value
						dHoldValues[i-nColRow] = thisAPVValue[i-nColRow];
						if (thisAPVValue[i-nColRow] != DMISS)
						{
							gridControl1.get_Cell(i, nPropertyValCol).Style.Value = thisAPVValue[i-nColRow].ToString();
						} // end if
						else
						{
							gridControl1.get_Cell(i, nPropertyValCol).Style.Value = RMISS;
						} // end else
					} // end if
					else
					{
						// need a way to test it to check that it is a double entry, if not, fall into below logic
						double dnTpValue = 0.0;
						try
						{
							dnTpValue = System.Convert.ToDouble(thisStyleValue);
							dHoldValues[i-nColRow] = dnTpValue;
						} // end try
						catch (System.OverflowException)
						{
							dHoldValues[i-nColRow] = thisAPVValue[i-nColRow];
							if (thisAPVValue[i-nColRow] != DMISS)
							{
								gridControl1.get_Cell(i, nPropertyValCol).Style.Value = thisAPVValue[i-nColRow].ToString();
							} // end if
							else
							{
								gridControl1.get_Cell(i, nPropertyValCol).Style.Value = RMISS;
							} // end else
						} // end catch
						catch (System.FormatException)
						{
							dHoldValues[i-nColRow] = thisAPVValue[i-nColRow];
							if (thisAPVValue[i-nColRow] != DMISS)
							{
								gridControl1.get_Cell(i, nPropertyValCol).Style.Value = thisAPVValue[i-nColRow].ToString();
							} // end if
							else
							{
								gridControl1.get_Cell(i, nPropertyValCol).Style.Value = RMISS;
							} // end else
						} // end catch
					} // end else
				} // end else
			} // end for

			// update the working arrays if and how they have been changed by the end user
			for (int i = nColRow; i < (nColRow + thisAPVValue.Length); i++)
			{ // these have the double values on each line
				// look for invalid entry
				thisAPVValue[i-nColRow] = dHoldValues[i-nColRow];
				// Colours are worked out again for every point, because a paste can change several
				// cells at once.
				if (thisAPVValue[i-nColRow] != DMISS)
				{ // there was an entry
					if (thisPVValue != null)
					{
						if (dHoldValues[i-nColRow] == thisPVValue[i-nColRow])
						{
							gridControl1.get_Cell(i, nPropertyValCol).Style.TextColor = SystemColors.ControlText;
						} // end if
						else
						{
							gridControl1.get_Cell(i, nPropertyValCol).Style.TextColor = Color.Blue;
						} // end else
					} // end if
					else
					{
						gridControl1.get_Cell(i, nPropertyValCol).Style.TextColor = Color.Blue;
					} // end else
				} // end if
				else
				{ // it is empty now
					gridControl1.get_Cell(i, nPropertyValCol).Style.Value = RMISS;

					if (thisPVValue != null)
					{
						if (thisPVValue[i-nColRow] == DMISS)
						{
							// not changed no color change
							gridControl1.get_Cell(i, nPropertyValCol).Style.TextColor = SystemColors.ControlText;
						} // end if
						else
						{ // existing value removed
							gridControl1.get_Cell(i, nPropertyValCol).Style.TextColor = Color.Blue;
						} // end else
					} // end if
					else
					{ // nothing changed
						gridControl1.get_Cell(i, nPropertyValCol).Style.TextColor = SystemColors.ControlText;
					} // end else
				} // end else
			} 
			
			// now set the new value to the attribute
			thisAPV.Value = thisAPVValue;

			// check to see if it is a full remove (all points) or a change (but not marked as a change yet)
			bool bRemove = true;
			// Same classification as in EditProperty: Remove needs a stored value with all points
			// missing, Add needs at least one real point where nothing was stored.
			if (thisPVValue != null)
			{
				for (int i=0; i<thisAPVValue.Length; i++)
				{
					if (thisAPVValue[i] != DMISS)
					{ // was value, but all could be empty now
						bRemove =  false;
					} // end if
				} // end for
			} // end if
			else
			{ // it was not an existing remove, so can't be a remove unless they made all blanks
				bRemove = false;
			} // end else

			if (bRemove)
			{ // orignally had a value and all the points are blank now,
                // so in a remove condition
				thisProp.ChangeType = ApedChangeType.Remove;
				thisAPV.bPropertyValue = ApedChangeType.Remove;
				thisAPV.bValue = ApedChangeType.Remove;
			} // end if
			else if (thisPVValue != null)
			{
				bool bChange = false;
				for (int i=0; i<thisAPVValue.Length; i++)
				{ // check to see if they changed anything
					if (thisPVValue[i] != DMISS || thisAPVValue[i] != DMISS)
					{
						if (thisAPVValue[i] != thisPVValue[i])
						{ // at least one value changed
							bChange = true;
							break;
						} // end if
					} // end if
				} // end for

				if (bChange)
				{
					thisProp.ChangeType = ApedChangeType.Change;
					thisAPV.bPropertyValue = ApedChangeType.Change;
					thisAPV.bValue = ApedChangeType.Change;
				} // end if
				else
				{ // nothing changed on the property except attributes
					thisProp.ChangeType = ApedChangeType.NoChange;
					thisAPV.bPropertyValue = ApedChangeType.NoChange;
					thisAPV.bValue = ApedChangeType.NoChange;
				} // end else
			} // end else if
			else
			{
				bool bChange = false;
				for (int i=0; i<thisAPVValue.Length; i++)
				{ // double check to see if the entry is fully empty or not
					if (thisAPVValue[i] != DMISS)
					{ // there is a new entry
						bChange = true;
						break;
					} // end if
				} // end for

				if (bChange)
				{
					thisProp.ChangeType = ApedChangeType.Add;
					thisAPV.bPropertyValue = ApedChangeType.Add;
					thisAPV.bValue = ApedChangeType.Add;
				} // end if
				else
				{ // still no change edition to the property
					thisProp.ChangeType = ApedChangeType.NoChange;
					thisAPV.bPropertyValue = ApedChangeType.NoChange;
					thisAPV.bValue = ApedChangeType.NoChange;
				} // end else
			} // end else

			thisProp.ApedPropertyValue = thisAPV;
			myCompoundEditedParameters[thisProp.PropName] = thisProp;

			// to avoid the display have the missing issue
			gridControl1.Refresh();
		}

		/// <summary>
		/// Remove all new values from the property
		/// </summary>
		/// <param name="thisProp">ApedGUIProperty</param>
		private void RemoveAllNewValues(ref ApedGUIProperty thisProp)
		{
            IApedPropertyValue thisPropertyValue = thisProp.ApedPropertyValue;
            // Only the edited points are dropped; the stored value and attributes are left
            // untouched.
            thisPropertyValue.Value = null;
            thisPropertyValue.bValue = ApedChangeType.NoChange;
        }

    }
}
