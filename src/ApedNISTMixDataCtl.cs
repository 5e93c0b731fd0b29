/*
 * Shows binary-mixture property data in a tree and grid, lets the user plot, save and
 * consistency-test data sets, and starts and displays model regressions, while the host does the
 * actual work. The host loads data through SetNISTMixPropList, which keys every data set by
 * DesProp in myMixPropSortedList; SetupTreeView turns that list into a tree, and selecting a node
 * fills gridControl1Data with one data set or with a summary of the leaves under it. Button
 * handlers only pack data-set names, a tab name, an optional extra list and an integer code into
 * OnButtonClicked, which raises ButtonClicked for the host. Results come back through the Push
 * methods: consistency test values, per-data-set calculated values, and fitted parameters. The
 * constructor records child layout as fractions so the resize handlers can scale everything.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Generic;

using Stingray.Grid;
using System.Resources;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// ApedNISTMixDataCtl is a user control showing NIST mixture data.
	/// </summary>
	public class ApedNISTMixDataCtl : System.Windows.Forms.UserControl,IApedNISTMixDataCtl
	{	
		/// <summary>
		/// Worker created anew by each Start click; StopThread checks whether it is still alive
		/// before aborting it.
		/// </summary>
		private System.Threading.Thread m_WorkerThread;
		/// <summary>
		/// Reset before each worker starts and Set by StopThread when the user stops a running
		/// worker.
		/// </summary>
		private ManualResetEvent m_EventStopThread;
		/// <summary>
		/// Reset together with m_EventStopThread before each worker starts.
		/// </summary>
		private ManualResetEvent m_EventThreadStopped;

		// declare a variable of type DelegateAddString
		public DelegateAddString m_DelegateAddString;
		
		// declare a variable of type DelegateThreadFinished
		public DelegateThreadFinished m_DelegateThreadFinished;

		/// <summary>
		/// Raised with (sender, names, tab name, extra list, code); the host decides what to do
		/// from the integer code. Most raises go through OnButtonClicked, which checks for
		/// subscribers, but the dialog helpers and the regress button invoke it directly with codes
		/// -999 and 153, so a handler must be attached before those buttons are used.
		/// </summary>
		public event NISTDataButtonClickedEventHandler ButtonClicked;

		/// <summary>
		/// Top-level tabs; it starts with only the data page, and SetTabPages adds or removes the
		/// console and results pages.
		/// </summary>
		private System.Windows.Forms.TabControl tabControl2;
		
		/// <summary>
		/// Disposed in Dispose when it is not null.
		/// </summary>
		System.ComponentModel.Container components;
		
		/// <summary>
		/// Snapshot of this.Controls taken by SaveOrigBounds and read by OnResize.
		/// </summary>
		private System.Windows.Forms.Control.ControlCollection controls;
		/// <summary>
		/// Maps each top-level control's TabIndex to its slot in the fraction arrays below.
		/// </summary>
		private SortedList controlIndexs = null; 
		/// <summary>
		/// Maps each top-level control's TabIndex to the Bounds it had when SaveOrigBounds ran.
		/// </summary>
		private SortedList controlBounds = null;
		/// <summary>
		/// These six arrays hold each control's position and size as fractions of the control's
		/// original size, indexed by enumeration order. For example, tabControl2 at 0,0 sized
		/// 544x416 inside a 544x416 control gets left 0, width 1, right 0, top 0, height 1 and
		/// bottom 0.
		/// </summary>
		private double[] controlLefts = null;
		private double[] controlWidths = null;	
		private double[] controlRights = null;
		private double[] controlTops = null;
		private double[] controlHeights = null; 
		private double[] controlBottoms = null; 
		private System.Windows.Forms.TabPage tabPageMixData;
		private System.Windows.Forms.TabPage tabPageConsole;
		private System.Windows.Forms.TabPage tabPageResults;
		private Stingray.Grid.GridControl gridControl1Data;
		private Stingray.Grid.GridControl gridControl2Results;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TreeView treeView1Data;
		private System.Windows.Forms.TreeView treeView2Results;
		private System.Windows.Forms.Button button1PlotData;
		private System.Windows.Forms.Button button2SaveData;
		private System.Windows.Forms.Button button7RegressData;
		private System.Windows.Forms.Button button8Consistency;
        private System.Windows.Forms.Button button9Help;

		/// <summary>
		/// When checked, the single-data-set view unhides the even-numbered uncertainty columns and
		/// doubles the width divisor.
		/// </summary>
		private System.Windows.Forms.CheckBox checkBox1_unc;
		private System.Windows.Forms.Button button3PlotResults;
		private System.Windows.Forms.Button button4ReCaclculate;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBox1ACModel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox comboBox2GasModel;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.RadioButton radioButton1Simplex;
		private System.Windows.Forms.RadioButton radioButton2Simulated;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Button button5Regression;
		private System.Windows.Forms.Button button6Stop;
		/// <summary>
		/// Progress log for a regression; Start seeds it, PushParaFitting appends to it and
		/// StopThread overwrites it.
		/// </summary>
		private System.Windows.Forms.TextBox textBox_fitting;
		private System.Windows.Forms.TabControl tabControl2_datset;
		private System.Windows.Forms.TabPage tabPage1_dataset;
		private System.Windows.Forms.TabPage tabPage1_param;
		/// <summary>
		/// Data sets offered for regression: column 1 is a check box ("1" checked), column 2 the
		/// data-set name, column 3 the weight and column 4 the point count. The worker reads
		/// columns 1 and 2.
		/// </summary>
		private Stingray.Grid.GridControl gridControl4_dat;
		/// <summary>
		/// Parameter choices: five rows Aij to Eij. Column 1 marks a parameter for regression,
		/// column 2 holds its name and column 3 asks for the symmetric form.
		/// </summary>
		private Stingray.Grid.GridControl gridControl4_para;
		private System.Windows.Forms.TextBox textBox1Citation;

		/// <summary>
		/// The host's own list object, stored by reference, so clearing it in SetMixCompoundName
		/// empties the caller's list as well.
		/// </summary>
		private ArrayList myMixPropList = null;
		/// <summary>
		/// Every lookup in this control goes through this list, keyed by DesProp, which is also the
		/// text of each data-set leaf in both trees. Keys are unique, so the host must not send two
		/// data sets with the same DesProp.
		/// </summary>
		private SortedList myMixPropSortedList = null;
		/// <summary>
		/// DesProp names in the host's order, handed to the save dialog as the full list of
		/// choices.
		/// </summary>
		private ArrayList myMixPropNames = null;
		private SortedList myMixPropDesList = null;

		private SortedList myMixCalPropSortedList = null;
		
		/// <summary>
		/// Appended to the mole-fraction column headers in the single-data-set view.
		/// </summary>
		private string myCompName = "";
		private string myCompName2 = "";

        private SortedList m_parentControls = new SortedList();
		
		/// <summary>
		/// Size at construction; the Resize handler keeps the control from shrinking below it.
		/// </summary>
		private System.Drawing.Rectangle m_initBounds;
		/// <summary>
		/// Last size the Resize handler acted on; the handler does layout work only when width or
		/// height differs from this.
		/// </summary>
		private System.Drawing.Rectangle m_prevBounds;

		/// <summary>
		/// Node currently painted with highlight colours. It is shared by both trees, so the
		/// previous node is restored to the colours of whichever tree is being handled.
		/// </summary>
		private TreeNode prevSelc = null;
		
		/// <summary>
		/// Plot mode decided from the data. 0 makes the Plot button ask the user, and 1 to 4 map to
		/// plot codes 111, 112, 117 and 118. The VLE check, the property check, the LLE case and
		/// the results view each set it.
		/// </summary>
		private int PlotType = 0;
		/// <summary>
		/// Plot code chosen in the plot dialog; 0 after the dialog is cancelled, and then nothing
		/// is sent.
		/// </summary>
		private int UserSelectPlotType = 0;
		/// <summary>
		/// Records which column groups hold data for the shown data set: 1 to 7 for Binary VLE, 11
		/// to 16 for other properties, 0 when no pattern matches. It is passed to the plot dialog.
		/// </summary>
		private int ExptDataType = 0;
		
		/// <summary>
		/// Acts both as the divisor for column widths and as a layout mode for ResizeAllControls: 0
		/// or 5 means the summary layout, 10 the consistency summary, and any other value the
		/// single-data-set layout with that many equal visible columns.
		/// </summary>
		private int NumberOfRowDisplayed = 0;
		
		/// <summary>
		/// True while the grid shows a summary. In that case the grid gets the full page height,
		/// because the citation box and check box are hidden.
		/// </summary>
		private bool IsMultiPropNode = false;
		private string mySelectProperty = "";
		/// <summary>
		/// Passed to both property dialogs; set by the host through PushPropDRSDefaultPropertyBack.
		/// </summary>
		private string myDRSDefaultProperty = "";
		/// <summary>
		/// Holds the one leaf name last shown in the single view. Selecting a branch node leaves it
		/// unchanged, so Plot, Save and Consistency act on the last leaf.
		/// </summary>
		private ArrayList mySelectProperties = new ArrayList();
		/// <summary>
		/// Name-to-layout map for every control the constructor reaches, up to six levels deep;
		/// ResizeAllControls repositions each entry.
		/// </summary>
		private SortedList m_Controls = new SortedList();

		private string myLevel = "level1";

		/// <summary>
		/// Copied from the shown data set. When true, Save bypasses the dialog and sends code 104,
		/// and the regress button stays disabled.
		/// </summary>
		private bool myIsFromDataSetForm = false;

		/// <summary>
		/// Set by PushPropConsistencyTestBack. After that, the Consistency button opens results
		/// instead of starting a test, and VLE branch nodes show test columns.
		/// </summary>
		private bool IsConsistencyTestDone = false;

		/// <summary>
		/// Names of data sets that received calculated values (code 1000 in PushParaFitting); the
		/// results tree is built from it and ThreadFinished clears it.
		/// </summary>
		private ArrayList myVLEResults = new ArrayList();
		/// <summary>
		/// From code 2000: entries 0 to 5 are the pressure, mole-fraction and temperature lower and
		/// upper bounds shown on the Parameters results node.
		/// </summary>
		private ArrayList myFitParamRange = new ArrayList();
		/// <summary>
		/// From code 2000: entries 0 to 4 are the i-j values of a to e, and entries 5 to 9 the
		/// matching j-i values.
		/// </summary>
		private ArrayList myFitParam = new ArrayList();

		/// <summary>
		/// Last calculated arrays received with code 1000; the same lists are also attached to the
		/// data set itself.
		/// </summary>
		private ArrayList MycalValue = null;
		private ArrayList MycalX1 = null;
		private ArrayList MycalTemp = null;
		private ArrayList MycalPres = null;

		/// <summary>
		/// Names the user has saved, kept sorted. A selected leaf enables Evaluate/Regress only
		/// when its name is in here.
		/// </summary>
		private ArrayList mySavedDataSet = new ArrayList();
		/// <summary>
		/// Saved name to user-defined value from the save dialog; the regression dialog receives
		/// it.
		/// </summary>
		private SortedList mySavedDataSetUserDefined = new SortedList();

		public ApedNISTMixDataCtl()
		{
			// Everything below reads designer-created controls, so this must run first.
			InitializeComponent();

			gridControl1Data.Initialize();

			ToolTip tipButtons = new ToolTip();

			tipButtons.ShowAlways = true;
			tipButtons.SetToolTip(this.button1PlotData, "Plot selected data");
			tipButtons.SetToolTip(this.button2SaveData, "Save selected data to Aspen Data form");
			tipButtons.SetToolTip(this.button7RegressData, "Perform model evaluation or data regression");
			tipButtons.SetToolTip(this.button8Consistency, "Perform consistency test for all VLE data/View consistency test result for selected data");

			// Wraps ThreadFinished so it can be handed around as a delegate.
			m_DelegateThreadFinished = new DelegateThreadFinished(ThreadFinished);

			// Both events start unsignaled; Start resets them again before each new worker.
			m_EventStopThread = new ManualResetEvent(false);
			m_EventThreadStopped = new ManualResetEvent(false);

           
            // Fractions are taken against the designer size (544x416), which is also what
            // m_initBounds records below as the minimum size.
            SaveOrigBounds();
			m_initBounds = this.Bounds;
			m_prevBounds = m_initBounds;

			// Registers every control down to five levels below the top one, keyed by Name, so
			// ResizeAllControls can place each one. Only tabPageMixData sits in tabControl2 at
			// this point, so the console and results pages and their children are not reached. Two
			// controls with the same Name would make SortedList.Add throw.
			if(this.Controls != null && this.Controls.Count > 0)
			{
				foreach(Control ctlControl in this.Controls)
				{
					// ResizeAllControls multiplies this object's X, Y, W and H by the client size,
					// so they are treated as fractions of this control.
					IChildControl acc = new ChildControl(this, ctlControl);
					m_Controls.Add(ctlControl.Name, acc);
					if (ctlControl != null)
					{
						foreach (Control childctlControl in ctlControl.Controls)
						{
							IChildControl childacc = new ChildControl(this, childctlControl);
							m_Controls.Add(childctlControl.Name, childacc);
							if (childctlControl != null)
							{
								foreach (Control child2ctlControl in childctlControl.Controls)
								{
									IChildControl child2acc = new ChildControl(this, child2ctlControl);
									m_Controls.Add(child2ctlControl.Name, child2acc);
									if (child2ctlControl != null)
									{
										foreach (Control child3ctlControl in child2ctlControl.Controls)
										{
											IChildControl child3acc = new ChildControl(this, child3ctlControl);
											m_Controls.Add(child3ctlControl.Name, child3acc);
											if (child3ctlControl != null)
											{
												foreach (Control child4ctlControl in child3ctlControl.Controls)
												{
													IChildControl child4acc = new ChildControl(this, child4ctlControl);
													m_Controls.Add(child4ctlControl.Name, child4acc);
													if (child4ctlControl != null)
													{
														foreach (Control child5ctlControl in child4ctlControl.Controls)
														{
															IChildControl child5acc = new ChildControl(this, child5ctlControl);
															m_Controls.Add(child5ctlControl.Name, child5acc);
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases the designer container only on an explicit Dispose, not from the finalizer
			// path.
			if( disposing && ( components != null ) )
			{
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
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tabPageMixData = new System.Windows.Forms.TabPage();
            this.button1PlotData = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBox1Citation = new System.Windows.Forms.TextBox();
            this.treeView1Data = new System.Windows.Forms.TreeView();
            this.gridControl1Data = new Stingray.Grid.GridControl();
            this.button2SaveData = new System.Windows.Forms.Button();
            this.button7RegressData = new System.Windows.Forms.Button();
            this.button8Consistency = new System.Windows.Forms.Button();
            this.button9Help = new System.Windows.Forms.Button();
            this.checkBox1_unc = new System.Windows.Forms.CheckBox();
            this.tabPageConsole = new System.Windows.Forms.TabPage();
            this.button5Regression = new System.Windows.Forms.Button();
            this.button6Stop = new System.Windows.Forms.Button();
            this.textBox_fitting = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.comboBox1ACModel = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox2GasModel = new System.Windows.Forms.ComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.radioButton1Simplex = new System.Windows.Forms.RadioButton();
            this.radioButton2Simulated = new System.Windows.Forms.RadioButton();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.tabControl2_datset = new System.Windows.Forms.TabControl();
            this.tabPage1_dataset = new System.Windows.Forms.TabPage();
            this.tabPage1_param = new System.Windows.Forms.TabPage();
            this.gridControl4_dat = new Stingray.Grid.GridControl();
            this.gridControl4_para = new Stingray.Grid.GridControl();
            this.tabPageResults = new System.Windows.Forms.TabPage();
            this.button3PlotResults = new System.Windows.Forms.Button();
            this.button4ReCaclculate = new System.Windows.Forms.Button();
            this.gridControl2Results = new Stingray.Grid.GridControl();
            this.treeView2Results = new System.Windows.Forms.TreeView();
            this.tabControl2.SuspendLayout();
            this.tabPageMixData.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.textBox1Citation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1Data)).BeginInit();
            this.tabPageConsole.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.tabPageResults.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2Results)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl4_dat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl4_para)).BeginInit();
            this.tabControl2_datset.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.tabPageMixData);
            this.tabControl2.Controls.Remove(this.tabPageConsole);
            this.tabControl2.Controls.Remove(this.tabPageResults);
            this.tabControl2.Location = new System.Drawing.Point(0, 0);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(544, 416);
            this.tabControl2.TabIndex = 0;
            this.tabControl2.Click += new System.EventHandler(this.tabControl2_Click);
            this.tabControl2.TabIndexChanged += new System.EventHandler(this.tabControl2_TabIndexChanged);
            this.tabControl2.SelectedIndexChanged += new System.EventHandler(this.tabControl2_SelectedIndexChanged);
            // 
            // tabPageMixData
            // 
            this.tabPageMixData.Controls.Add(this.button1PlotData);
            this.tabPageMixData.Controls.Add(this.groupBox1);
            this.tabPageMixData.Controls.Add(this.treeView1Data);
            this.tabPageMixData.Controls.Add(this.gridControl1Data);
            this.tabPageMixData.Controls.Add(this.button2SaveData);
            this.tabPageMixData.Controls.Add(this.button7RegressData);
            this.tabPageMixData.Controls.Add(this.button8Consistency);
            this.tabPageMixData.Controls.Add(this.button9Help);
            this.tabPageMixData.Controls.Add(this.checkBox1_unc);
            this.tabPageMixData.Controls.Add(this.textBox1Citation);
            this.tabPageMixData.Location = new System.Drawing.Point(4, 22);
            this.tabPageMixData.Name = "tabPageMixData";
            this.tabPageMixData.Size = new System.Drawing.Size(536, 390);
            this.tabPageMixData.TabIndex = 0;
            this.tabPageMixData.Text = "Experimental Data";
            this.tabPageMixData.Click += new System.EventHandler(this.tabPageMixData_Click);
            // 
            // button1PlotData
            // 
            this.button1PlotData.Location = new System.Drawing.Point(160, 360);
            this.button1PlotData.Name = "button1PlotData";
            this.button1PlotData.Size = new System.Drawing.Size(44, 24);
            this.button1PlotData.TabIndex = 3;
            this.button1PlotData.Text = "Plot";
            this.button1PlotData.Enabled = false;
            this.button1PlotData.Click += new System.EventHandler(this.button1PlotData_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(160, 280);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(320, 72);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Citation";
            this.groupBox1.Visible = false;
            // 
            // textBox1Citation
            // 
            this.textBox1Citation.Location = new System.Drawing.Point(160, 290);
            this.textBox1Citation.Multiline = true;
            this.textBox1Citation.Name = "textBox1Citation";
            this.textBox1Citation.Size = new System.Drawing.Size(320, 45);
            this.textBox1Citation.TabIndex = 0;
            this.textBox1Citation.Text = "";
            this.textBox1Citation.ReadOnly = true;
            //
            // treeView1Data
            // 
            this.treeView1Data.Dock = System.Windows.Forms.DockStyle.Left;
            this.treeView1Data.ImageIndex = -1;
            this.treeView1Data.Location = new System.Drawing.Point(0, 0);
            this.treeView1Data.Name = "treeView1Data";
            this.treeView1Data.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            new System.Windows.Forms.TreeNode("Data")});
            this.treeView1Data.SelectedImageIndex = -1;
            this.treeView1Data.Size = new System.Drawing.Size(152, 390);
            this.treeView1Data.TabIndex = 1;
            this.treeView1Data.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1Data_AfterSelect);
            // 
            // gridControl1Data
            // 
            this.gridControl1Data.HierarchicalGrid = false;
            this.gridControl1Data.ColCount = 30;
            this.gridControl1Data.CurrentCellDirty = false;
            this.gridControl1Data.DefaultColWidth = 100;
            this.gridControl1Data.DefaultRowHeight = 20;
            this.gridControl1Data.EnableUndo = true;
            this.gridControl1Data.FrozenCols = 1;
            this.gridControl1Data.FrozenRows = 0;
            this.gridControl1Data.HeaderCols = 0;
            this.gridControl1Data.HeaderRows = 0;
            this.gridControl1Data.Location = new System.Drawing.Point(160, 0);
            this.gridControl1Data.Name = "gridControl1Data";
            this.gridControl1Data.Param.Selections.EnableSelectCell = false;
            this.gridControl1Data.Param.Selections.EnableSelectCol = true;
            this.gridControl1Data.Param.Selections.EnableSelectKeyboard = true;
            this.gridControl1Data.Param.Selections.EnableSelectMultiple = true;
            this.gridControl1Data.Param.Selections.EnableSelectRow = true;
            this.gridControl1Data.Param.Selections.EnableSelectShift = true;
            this.gridControl1Data.Param.Selections.EnableSelectTable = true;
            this.gridControl1Data.Param.EnableHorizontalSorting = true;
            this.gridControl1Data.RowCount = 30;
            this.gridControl1Data.Size = new System.Drawing.Size(320, 252);
            this.gridControl1Data.TabIndex = 0;
            this.gridControl1Data.Visible = false;

            this.gridControl1Data.GridInitialized += new System.EventHandler(this.gridControl1Data_GridInitialized);
            this.gridControl1Data.VerticalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControl1Data_VerticalScroll);
            this.gridControl1Data.RButtonClickedRowCol += new Stingray.Grid.RButtonClickedRowColEventHandler(this.gridControl1Data_RButtonClickedRowCol);
            // 
            // button2SaveData
            // 
            this.button2SaveData.Location = new System.Drawing.Point(288, 360);
            this.button2SaveData.Name = "button2SaveData";
            this.button2SaveData.Size = new System.Drawing.Size(44, 24);
            this.button2SaveData.TabIndex = 4;
            this.button2SaveData.Text = "Save";
            this.button2SaveData.Enabled = false;
            this.button2SaveData.Click += new System.EventHandler(this.button2SaveData_Click);
            // 
            // button7RegressData
            // 
            this.button7RegressData.Location = new System.Drawing.Point(337, 360);
            this.button7RegressData.Name = "button7RegressData";
            this.button7RegressData.Size = new System.Drawing.Size(94, 24);
            this.button7RegressData.TabIndex = 5;
            this.button7RegressData.Text = "Evaluate/Regress";
            this.button7RegressData.Enabled = false;
            this.button7RegressData.Click += new System.EventHandler(this.button7RegressData_Click);
            // 
            // button8Consistency
            // 
            this.button8Consistency.Location = new System.Drawing.Point(209, 360);
            this.button8Consistency.Name = "button8Consistency";
            this.button8Consistency.Size = new System.Drawing.Size(74, 24);
            this.button8Consistency.TabIndex = 5;
            this.button8Consistency.Text = "Consistency";
            this.button8Consistency.Enabled = false;
            this.button8Consistency.Visible = true;
            this.button8Consistency.Click += new System.EventHandler(this.button8Consistency_Click);
            // 
            // button9Help
            // 
            this.button9Help.Location = new System.Drawing.Point(436, 360);
            this.button9Help.Name = "button9Help";
            this.button9Help.Size = new System.Drawing.Size(44, 24);
            this.button9Help.TabIndex = 5;
            this.button9Help.Text = "Help";
            this.button9Help.Enabled = true;
            this.button9Help.Visible = true;
            this.button9Help.Click += new System.EventHandler(this.button9Help_Click);
            // 
            // checkBox1_unc
            // 
            this.checkBox1_unc.AutoSize = true;
            this.checkBox1_unc.Location = new System.Drawing.Point(160, 338);
            this.checkBox1_unc.Name = "checkBox1_unc";
            this.checkBox1_unc.Size = new System.Drawing.Size(182, 17);
            this.checkBox1_unc.TabIndex = 4;
            this.checkBox1_unc.Text = "Display uncertainty";
            this.checkBox1_unc.UseVisualStyleBackColor = true;
            this.checkBox1_unc.Checked = false;
            this.checkBox1_unc.CheckedChanged += new System.EventHandler(this.checkBox1_unc_CheckedChanged);
            // 
            // tabPageConsole
            // 
            this.tabPageConsole.Controls.Add(this.button5Regression);
            this.tabPageConsole.Controls.Add(this.button6Stop);
            this.tabPageConsole.Controls.Add(this.textBox_fitting);
            this.tabPageConsole.Controls.Add(this.groupBox2);
            this.tabPageConsole.Controls.Add(this.groupBox3);
            this.tabPageConsole.Controls.Add(this.groupBox4);
            this.tabPageConsole.Location = new System.Drawing.Point(4, 22);
            this.tabPageConsole.Name = "tabPageConsole";
            this.tabPageConsole.Size = new System.Drawing.Size(536, 390);
            this.tabPageConsole.TabIndex = 1;
            this.tabPageConsole.Text = "Regression Console";
            this.tabPageConsole.Click += new System.EventHandler(this.tabPageConsole_Click);
            // 
            // button5Regression
            // 
            this.button5Regression.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button5Regression.Location = new System.Drawing.Point(8, 328);
            this.button5Regression.Name = "button5Regression";
            this.button5Regression.Size = new System.Drawing.Size(72, 24);
            this.button5Regression.TabIndex = 2;
            this.button5Regression.Text = "Start";
            this.button5Regression.Click += new System.EventHandler(this.button5Regression_Click);
            // 
            // button6Stop
            // 
            this.button6Stop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button6Stop.Location = new System.Drawing.Point(8, 360);
            this.button6Stop.Name = "button6Stop";
            this.button6Stop.Size = new System.Drawing.Size(72, 24);
            this.button6Stop.TabIndex = 2;
            this.button6Stop.Text = "Stop";
            this.button6Stop.Enabled = false;
            this.button6Stop.Click += new System.EventHandler(this.button6Stop_Click);
            // 
            // textBox_fitting
            // 
            this.textBox_fitting.Location = new System.Drawing.Point(88, 328);
            this.textBox_fitting.Multiline = true;
            this.textBox_fitting.Name = "textBox_fitting";
            this.textBox_fitting.Size = new System.Drawing.Size(376, 56);
            this.textBox_fitting.TabIndex = 3;
            this.textBox_fitting.Text = "";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.comboBox1ACModel);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.comboBox2GasModel);
            this.groupBox2.Location = new System.Drawing.Point(8, 8);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(296, 80);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Model Selection";
            // 
            // comboBox1ACModel
            // 
            this.comboBox1ACModel.Items.AddRange(new object[] {
            "NRTL",
            "UNIQUAC",
            "Wilson"});
            this.comboBox1ACModel.Location = new System.Drawing.Point(160, 24);
            this.comboBox1ACModel.Name = "comboBox1ACModel";
            this.comboBox1ACModel.Size = new System.Drawing.Size(120, 21);
            this.comboBox1ACModel.TabIndex = 1;
            this.comboBox1ACModel.Text = "Please Select...";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(136, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Activity Coefficient Model";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(96, 16);
            this.label2.TabIndex = 0;
            this.label2.Text = "Gas Phase Model";
            // 
            // comboBox2GasModel
            // 
            this.comboBox2GasModel.Items.AddRange(new object[] {
            "Ideal Gas",
            "Redich-Kwong",
            "Hayden-O'Connell"});
            this.comboBox2GasModel.Location = new System.Drawing.Point(128, 48);
            this.comboBox2GasModel.Name = "comboBox2GasModel";
            this.comboBox2GasModel.Size = new System.Drawing.Size(152, 21);
            this.comboBox2GasModel.TabIndex = 1;
            this.comboBox2GasModel.Text = "Please Select...";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.radioButton1Simplex);
            this.groupBox3.Controls.Add(this.radioButton2Simulated);
            this.groupBox3.Location = new System.Drawing.Point(320, 8);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(144, 80);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Regression Algorithm";
            // 
            // radioButton1Simplex
            // 
            this.radioButton1Simplex.Checked = true;
            this.radioButton1Simplex.Location = new System.Drawing.Point(8, 24);
            this.radioButton1Simplex.Name = "radioButton1Simplex";
            this.radioButton1Simplex.TabIndex = 0;
            this.radioButton1Simplex.TabStop = true;
            this.radioButton1Simplex.Text = "Simplex method";
            // 
            // radioButton2Simulated
            // 
            this.radioButton2Simulated.Location = new System.Drawing.Point(8, 48);
            this.radioButton2Simulated.Name = "radioButton2Simulated";
            this.radioButton2Simulated.Size = new System.Drawing.Size(128, 24);
            this.radioButton2Simulated.TabIndex = 0;
            this.radioButton2Simulated.Text = "Simulated annealing";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.tabControl2_datset);
            this.groupBox4.Location = new System.Drawing.Point(8, 96);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(456, 224);
            this.groupBox4.TabIndex = 1;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Data Sets and Parameters Selection";
            // 
            // tabControl2_datset
            // 
            this.tabControl2_datset.Controls.Add(this.tabPage1_dataset);
            this.tabControl2_datset.Controls.Add(this.tabPage1_param);
            this.tabControl2_datset.Location = new System.Drawing.Point(8, 16);
            this.tabControl2_datset.Name = "tabControl2_datset";
            this.tabControl2_datset.SelectedIndex = 0;
            this.tabControl2_datset.Size = new System.Drawing.Size(440, 200);
            this.tabControl2_datset.TabIndex = 0;
            this.tabControl2_datset.SelectedIndexChanged += new System.EventHandler(this.tabControl2_datset_SelectedIndexChanged);
            // 
            // tabPage1_dataset
            // 
            this.tabPage1_dataset.Controls.Add(this.gridControl4_dat);
            this.tabPage1_dataset.Location = new System.Drawing.Point(4, 22);
            this.tabPage1_dataset.Name = "tabPage1_dataset";
            this.tabPage1_dataset.Size = new System.Drawing.Size(432, 174);
            this.tabPage1_dataset.TabIndex = 0;
            this.tabPage1_dataset.Text = "Data Sets";
            // 
            // tabPage1_param
            // 
            this.tabPage1_param.Controls.Add(this.gridControl4_para);
            this.tabPage1_param.Location = new System.Drawing.Point(4, 22);
            this.tabPage1_param.Name = "tabPage1_param";
            this.tabPage1_param.Size = new System.Drawing.Size(432, 174);
            this.tabPage1_param.TabIndex = 1;
            this.tabPage1_param.Text = "Parameters";
            // 
            // gridControl4_dat
            // 
            this.gridControl4_dat.HierarchicalGrid = false;
            this.gridControl4_dat.ColCount = 4;
            this.gridControl4_dat.CurrentCellDirty = false;
            this.gridControl4_dat.DefaultColWidth = 100;
            this.gridControl4_dat.DefaultRowHeight = 20;
            this.gridControl4_dat.EnableUndo = true;
            this.gridControl4_dat.FrozenCols = 0;
            this.gridControl4_dat.FrozenRows = 0;
            this.gridControl4_dat.HeaderCols = 0;
            this.gridControl4_dat.HeaderRows = 0;
            this.gridControl4_dat.Location = new System.Drawing.Point(0, 8);
            this.gridControl4_dat.Name = "gridControl4_dat";
            this.gridControl4_dat.Param.Selections.EnableSelectCell = true;
            this.gridControl4_dat.Param.Selections.EnableSelectCol = true;
            this.gridControl4_dat.Param.Selections.EnableSelectKeyboard = true;
            this.gridControl4_dat.Param.Selections.EnableSelectMultiple = true;
            this.gridControl4_dat.Param.Selections.EnableSelectRow = true;
            this.gridControl4_dat.Param.Selections.EnableSelectShift = true;
            this.gridControl4_dat.Param.Selections.EnableSelectTable = true;
            this.gridControl4_dat.RowCount = 500;
            this.gridControl4_dat.Size = new System.Drawing.Size(424, 160);
            this.gridControl4_dat.TabIndex = 0;
            this.gridControl4_dat.GridInitialized += new System.EventHandler(this.gridControl4_dat_GridInitialized);
            // 
            // gridControl4_para
            // 
            this.gridControl4_para.HierarchicalGrid = false;
            this.gridControl4_para.ColCount = 4;
            this.gridControl4_para.CurrentCellDirty = false;
            this.gridControl4_para.DefaultColWidth = 75;
            this.gridControl4_para.DefaultRowHeight = 20;
            this.gridControl4_para.EnableUndo = true;
            this.gridControl4_para.FrozenCols = 0;
            this.gridControl4_para.FrozenRows = 0;
            this.gridControl4_para.HeaderCols = 0;
            this.gridControl4_para.HeaderRows = 0;
            this.gridControl4_para.Location = new System.Drawing.Point(0, 8);
            this.gridControl4_para.Name = "gridControl4_para";
            this.gridControl4_para.Param.Selections.EnableSelectCell = true;
            this.gridControl4_para.Param.Selections.EnableSelectCol = true;
            this.gridControl4_para.Param.Selections.EnableSelectKeyboard = true;
            this.gridControl4_para.Param.Selections.EnableSelectMultiple = true;
            this.gridControl4_para.Param.Selections.EnableSelectRow = true;
            this.gridControl4_para.Param.Selections.EnableSelectShift = true;
            this.gridControl4_para.Param.Selections.EnableSelectTable = true;
            this.gridControl4_para.RowCount = 30;
            this.gridControl4_para.Size = new System.Drawing.Size(424, 160);
            this.gridControl4_para.TabIndex = 0;
            this.gridControl4_para.GridInitialized += new System.EventHandler(this.gridControl4_para_GridInitialized);
            // 
            // tabPageResults
            // 
            this.tabPageResults.Controls.Add(this.button3PlotResults);
            this.tabPageResults.Controls.Add(this.button4ReCaclculate);
            this.tabPageResults.Controls.Add(this.gridControl2Results);
            this.tabPageResults.Controls.Add(this.treeView2Results);
            this.tabPageResults.Location = new System.Drawing.Point(4, 22);
            this.tabPageResults.Name = "tabPageResults";
            this.tabPageResults.Size = new System.Drawing.Size(536, 390);
            this.tabPageResults.TabIndex = 2;
            this.tabPageResults.Text = "Regression Results";
            this.tabPageResults.Click += new System.EventHandler(this.tabPageResults_Click);
            // 
            // button3PlotResults
            // 
            this.button3PlotResults.Location = new System.Drawing.Point(168, 360);
            this.button3PlotResults.Name = "button3PlotResults";
            this.button3PlotResults.Size = new System.Drawing.Size(104, 24);
            this.button3PlotResults.TabIndex = 5;
            this.button3PlotResults.Text = "Plot";
            // 
            // button4ReCaclculate
            // 
            this.button4ReCaclculate.Location = new System.Drawing.Point(288, 360);
            this.button4ReCaclculate.Name = "button4ReCaclculate";
            this.button4ReCaclculate.Size = new System.Drawing.Size(104, 24);
            this.button4ReCaclculate.TabIndex = 4;
            this.button4ReCaclculate.Text = "ReCalculate";
            // 
            // gridControl2Results
            // 
            this.gridControl2Results.ColCount = 30;
            this.gridControl2Results.CurrentCellDirty = false;
            this.gridControl2Results.DefaultColWidth = 100;
            this.gridControl2Results.DefaultRowHeight = 20;
            this.gridControl2Results.EnableUndo = true;
            this.gridControl2Results.FrozenCols = 0;
            this.gridControl2Results.FrozenRows = 0;
            this.gridControl2Results.HeaderCols = 0;
            this.gridControl2Results.HeaderRows = 0;
            this.gridControl2Results.Location = new System.Drawing.Point(160, 0);
            this.gridControl2Results.Name = "gridControl2Results";
            this.gridControl2Results.Param.Selections.EnableSelectCell = true;
            this.gridControl2Results.Param.Selections.EnableSelectCol = true;
            this.gridControl2Results.Param.Selections.EnableSelectKeyboard = true;
            this.gridControl2Results.Param.Selections.EnableSelectMultiple = true;
            this.gridControl2Results.Param.Selections.EnableSelectRow = true;
            this.gridControl2Results.Param.Selections.EnableSelectShift = true;
            this.gridControl2Results.Param.Selections.EnableSelectTable = true;
            this.gridControl2Results.RowCount = 30;
            this.gridControl2Results.Size = new System.Drawing.Size(320, 352);
            this.gridControl2Results.TabIndex = 3;
            // 
            // treeView2Results
            // 
            this.treeView2Results.Dock = System.Windows.Forms.DockStyle.Left;
            this.treeView2Results.ImageIndex = -1;
            this.treeView2Results.Location = new System.Drawing.Point(0, 0);
            this.treeView2Results.Name = "treeView2Results";
            this.treeView2Results.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            new System.Windows.Forms.TreeNode("Results")});
            this.treeView2Results.SelectedImageIndex = -1;
            this.treeView2Results.Size = new System.Drawing.Size(152, 390);
            this.treeView2Results.TabIndex = 2;
            this.treeView2Results.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView2Results_AfterSelect);
            // 
            // ApedNISTMixDataCtl
            // 
            this.Controls.Add(this.tabControl2);
            this.Name = "ApedNISTMixDataCtl";
            this.Size = new System.Drawing.Size(544, 416);
            this.Click += new System.EventHandler(this.ApedNISTMixDataCtl_Click);
            this.VisibleChanged += new System.EventHandler(this.ApedNISTMixDataCtl_VisibleChanged);
            this.Resize += new System.EventHandler(this.ApedNISTMixDataCtl_Resize);
            this.Load += new System.EventHandler(this.ApedNISTMixDataCtl_Load);
            this.Enter += new System.EventHandler(this.ApedNISTMixDataCtl_Enter);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ApedNISTMixDataCtl_KeyDown);
            this.Leave += new System.EventHandler(this.ApedNISTMixDataCtl_Leave);
            this.tabControl2.ResumeLayout(false);
            this.tabPageMixData.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.textBox1Citation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1Data)).EndInit();
            this.tabPageConsole.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.tabPageResults.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2Results)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl4_dat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl4_para)).EndInit();
            this.tabControl2_datset.ResumeLayout(false);
            this.ResumeLayout(false);
		}
		#endregion

		private void checkBox1_unc_CheckedChanged(object sender, System.EventArgs e)
		{
			string sPropName = "";
			// Nothing is redrawn until a node is selected and data is loaded. The grid is redrawn
			// so the uncertainty columns appear or disappear.
			if (this.treeView1Data.SelectedNode == null || myMixPropSortedList == null)
			{
				return;
			}
			// The node text is the lookup key. A branch node's text is normally not a key, so only
			// the visibility settings in ShowSingleMixProperties change for it.
			sPropName = this.treeView1Data.SelectedNode.Text.ToString();
			if (sPropName != "")
			{
				ShowSingleMixProperties(sPropName);
			}
		}
		
		private void gridControl1Data_GridInitialized(object sender, System.EventArgs e)
		{
			
		}

		private void gridControl1Data_RButtonClickedRowCol(object sender, Stingray.Grid.RButtonClickedRowColEventArgs e)
		{
			// A right-click on the header row or the row-number column copies the current
			// selection to the clipboard; right-clicks on data cells do nothing.
			if (e.Row == 0 || e.Col == 0) 
			{
				//copy the selected area to clipboard
				this.gridControl1Data.OnCopy();
				MessageBox.Show("Selected area is copied");
			}
		}

		private void gridControl1Data_VerticalScroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
		}
		
		private void gridControl4_para_GridInitialized(object sender, System.EventArgs e)
		{
			// Parameter grid: column 1 (regress) and column 3 (symmetric) become check boxes whose
			// values are "1" or "0".
			SetCheckBoxColumn2(ref gridControl4_para, 1);
			SetCheckBoxColumn2(ref gridControl4_para, 3);
		}

		private void gridControl4_dat_GridInitialized(object sender, System.EventArgs e)
		{
			// Data-set grid: column 1 becomes the include check box.
			SetCheckBoxColumn2(ref gridControl4_dat, 1);
		}

		/// <summary>
		/// Styles rows 0 to RowCount of one column, header included. RowCount is read at call time,
		/// so rows added later keep the default style.
		/// </summary>
		private void SetCheckBoxColumn(ref Stingray.Grid.GridControl gridControl0, int nCol)
		{
			Stingray.Grid.Style s = new Stingray.Grid.Style();
			s.Control = 	Stingray.Grid.ControlType.CheckBox;
			s.HorzAlign = Stingray.Grid.HorizontalAlignment.Center;
			s.Interior = OGBrush.OGSolidBrush(SystemColors.Control);
			gridControl0.SetStyleRange(Range.Cells(0,nCol,gridControl0.RowCount,nCol), s);
		}

		/// <summary>
		/// Same as SetCheckBoxColumn but starts at row 1, so the header cell keeps its caption. The
		/// designer row counts (500 and 30) decide how many rows get the check box.
		/// </summary>
		private void SetCheckBoxColumn2(ref Stingray.Grid.GridControl gridControl0, int nCol)
		{
			Stingray.Grid.Style s = new Stingray.Grid.Style();
			s.Control = 	Stingray.Grid.ControlType.CheckBox;
			s.HorzAlign = Stingray.Grid.HorizontalAlignment.Center;
			s.Interior = OGBrush.OGSolidBrush(SystemColors.Control);
			gridControl0.SetStyleRange(Range.Cells(1,nCol,gridControl0.RowCount,nCol), s);
		}
		
		/// <summary>
		/// Rebuilds the data tree from myMixPropSortedList under a single "Data" root. Binary VLE
		/// data sets go under one "Binary VLE" node, grouped into Isothermal, Isobaric and Others
		/// by PhaseVarIdx. Every other property is grouped by consecutive runs of PropNameIdx and
		/// then PhaseVarIdx. Leaves carry DesProp as text and AuthorIdx as tooltip.
		/// </summary>
		private void SetupTreeView()
		{
			int i = 0;

			treeView1Data.BeginUpdate();

			treeView1Data.Nodes.Clear();
			TreeNode propRoot = treeView1Data.Nodes.Add("Data");

			string prevNodeText = "";
			string prevNodeText01 = "";
			TreeNode propNameNode = null;
			TreeNode propNode = null;
			TreeNode propItemNode = null;
			TreeNode propItemNodeIso = null;
			TreeNode propItemNodeIso01 = null;
			TreeNode propItemNodeIso02 = null;
			
			bool IsBinaryVLE = false;
			bool IsIsothermal = false;
			bool IsIsobaric = false;
			bool IsOthers = false;

			i = 0;
			// Walks entries in key order, that is sorted by DesProp, not in the host's order; the
			// run-based grouping below depends on this order.
			while (i < myMixPropSortedList.Count)
			{
				string pkey = myMixPropSortedList.GetKey(i).ToString();
				IApedNISTMixPropValue propMixValue = (IApedNISTMixPropValue)myMixPropSortedList[pkey];

				if (propMixValue.PropNameIdx == "Binary VLE")
				{
					// The first VLE entry creates the property node and the first group node its
					// phase calls for.
					if (!IsBinaryVLE)
					{
						propNameNode = new TreeNode(propMixValue.PropNameIdx);
						propRoot.Nodes.Add(propNameNode);
						IsBinaryVLE = true;

						if (!IsIsothermal && propMixValue.PhaseVarIdx == "Isothermal")
						{
							propItemNodeIso = new TreeNode("Isothermal");
							propNameNode.Nodes.Add(propItemNodeIso);
							IsIsothermal = true;
						}

						if (!IsIsobaric && propMixValue.PhaseVarIdx == "Isobaric")
						{
							propItemNodeIso01 = new TreeNode("Isobaric");
							propNameNode.Nodes.Add(propItemNodeIso01);
							IsIsobaric = true;
						}

						if (!IsOthers && propMixValue.PhaseVarIdx != "Isothermal" && propMixValue.PhaseVarIdx != "Isobaric")
						{
							propItemNodeIso02 = new TreeNode("Others");
							propNameNode.Nodes.Add(propItemNodeIso02);
							IsOthers = true;
						}

						// The leaf text is DesProp, the same key later used to find the data set
						// again.
						propNode = new TreeNode(propMixValue.DesProp);

						if (propMixValue.PhaseVarIdx == "Isothermal")
						{
							propItemNodeIso.Nodes.Add(propNode);
						}
						else if (propMixValue.PhaseVarIdx == "Isobaric")
						{
							propItemNodeIso01.Nodes.Add(propNode);
						}
						else
						{
							propItemNodeIso02.Nodes.Add(propNode);
						}

						propNode.ToolTipText = propMixValue.AuthorIdx;
					}
					else
					{
						// Later VLE entries create a group the first time that phase appears, then
						// add the leaf to it, whatever order the phases arrive in.
						if (propMixValue.PhaseVarIdx == "Isothermal")
						{
							if (!IsIsothermal)
							{
								propItemNodeIso = new TreeNode("Isothermal");
								propNameNode.Nodes.Add(propItemNodeIso);
								IsIsothermal = true;
							}
							propNode = new TreeNode(propMixValue.DesProp);
							propItemNodeIso.Nodes.Add(propNode);
						}
						if (propMixValue.PhaseVarIdx == "Isobaric")
						{
							if (!IsIsobaric)
							{
								propItemNodeIso01 = new TreeNode("Isobaric");
								propNameNode.Nodes.Add(propItemNodeIso01);
								IsIsobaric = true;
							}
							propNode = new TreeNode(propMixValue.DesProp);
							propItemNodeIso01.Nodes.Add(propNode);
						}
						if (propMixValue.PhaseVarIdx != "Isothermal" && propMixValue.PhaseVarIdx != "Isobaric")
						{
							if (!IsOthers)
							{
								propItemNodeIso02 = new TreeNode("Others");
								propNameNode.Nodes.Add(propItemNodeIso02);
								IsOthers = true;
							}
							propNode = new TreeNode(propMixValue.DesProp);
							propItemNodeIso02.Nodes.Add(propNode);
						}
						propNode.ToolTipText = propMixValue.AuthorIdx;
					}
					// Remembers the last property and phase so that a following non-VLE entry
					// starts fresh nodes when its property name differs.
					prevNodeText = propMixValue.PropNameIdx;
					prevNodeText01 = propMixValue.PhaseVarIdx;
				}
				else
				{
					// The very first entry, when it is not VLE, creates the property, phase and
					// leaf nodes.
					if (prevNodeText == "" && prevNodeText01 == "")
					{
						propNameNode = new TreeNode(propMixValue.PropNameIdx);
						propRoot.Nodes.Add(propNameNode);
						propItemNode = new TreeNode(propMixValue.PhaseVarIdx);
						propNameNode.Nodes.Add(propItemNode);
						propNode = new TreeNode(propMixValue.DesProp);
						propItemNode.Nodes.Add(propNode);
						propNode.ToolTipText = propMixValue.AuthorIdx;
						prevNodeText = propMixValue.PropNameIdx;
						prevNodeText01 = propMixValue.PhaseVarIdx;
					}
					else if (prevNodeText != propMixValue.PropNameIdx)
					{
						propNameNode = new TreeNode(propMixValue.PropNameIdx);
						propRoot.Nodes.Add(propNameNode);
						propItemNode = new TreeNode(propMixValue.PhaseVarIdx);
						propNameNode.Nodes.Add(propItemNode);
						propNode = new TreeNode(propMixValue.DesProp);
						propItemNode.Nodes.Add(propNode);
						propNode.ToolTipText = propMixValue.AuthorIdx;
						prevNodeText = propMixValue.PropNameIdx;
						prevNodeText01 = propMixValue.PhaseVarIdx;
					}
					else if (prevNodeText01 != propMixValue.PhaseVarIdx)
					{
						propItemNode = new TreeNode(propMixValue.PhaseVarIdx);
						propNameNode.Nodes.Add(propItemNode);
						propNode = new TreeNode(propMixValue.DesProp);
						propItemNode.Nodes.Add(propNode);
						propNode.ToolTipText = propMixValue.AuthorIdx;
						prevNodeText = propMixValue.PropNameIdx;
						prevNodeText01 = propMixValue.PhaseVarIdx;
					}
					else
					{
						propNode = new TreeNode(propMixValue.DesProp);
						propItemNode.Nodes.Add(propNode);
						propNode.ToolTipText = propMixValue.AuthorIdx;
					}
				}
				i ++;
			}

			treeView1Data.ShowNodeToolTips = true;
         
			// Sort orders the nodes alphabetically by text, so the final display order does not
			// follow the build order.
			treeView1Data.ExpandAll();
			treeView1Data.Sort();
			treeView1Data.EndUpdate();

			// select the root node as default.
			treeView1Data.SelectedNode = propRoot;
			treeView1Data.Select();
		}
		
		/// <summary>
		/// Builds the results tree the same run-based way, from myVLEResults in arrival order. Each
		/// name must be a key in myMixPropSortedList; PushParaFitting adds a name only after
		/// finding it there. A separate "Parameters" root follows.
		/// </summary>
		private void SetupTreeViewResult()
		{
			int i = 0;

			treeView2Results.BeginUpdate();
			treeView2Results.Nodes.Clear();
			TreeNode propRoot = treeView2Results.Nodes.Add("Results");

			string prevNodeText = "";
			string prevNodeText01 = "";
			TreeNode propNameNode = null;
			TreeNode propItemNode = null;
			TreeNode propNode = null;

			i = 0;
			while (i < myVLEResults.Count)
			{
				string pkey = myVLEResults[i].ToString();
				IApedNISTMixPropValue propMixValue = (IApedNISTMixPropValue)myMixPropSortedList[pkey];

				if (prevNodeText == "" && prevNodeText01 == "")
				{
					propNameNode = new TreeNode(propMixValue.PropNameIdx);
					propRoot.Nodes.Add(propNameNode);
					propItemNode = new TreeNode(propMixValue.PhaseVarIdx);
					propNameNode.Nodes.Add(propItemNode);
					propNode = new TreeNode(propMixValue.DesProp);
					propItemNode.Nodes.Add(propNode);
					propNode.ToolTipText = propMixValue.AuthorIdx;
					prevNodeText = propMixValue.PropNameIdx;
					prevNodeText01 = propMixValue.PhaseVarIdx;
				}
				else if (prevNodeText != propMixValue.PropNameIdx)
				{
					propNameNode = new TreeNode(propMixValue.PropNameIdx);
					propRoot.Nodes.Add(propNameNode);
					propItemNode = new TreeNode(propMixValue.PhaseVarIdx);
					propNameNode.Nodes.Add(propItemNode);
					propNode = new TreeNode(propMixValue.DesProp);
					propItemNode.Nodes.Add(propNode);
					propNode.ToolTipText = propMixValue.AuthorIdx;
					prevNodeText = propMixValue.PropNameIdx;
					prevNodeText01 = propMixValue.PhaseVarIdx;
				}
				else if (prevNodeText01 != propMixValue.PhaseVarIdx)
				{
					propItemNode = new TreeNode(propMixValue.PhaseVarIdx);
					propNameNode.Nodes.Add(propItemNode);
					propNode = new TreeNode(propMixValue.DesProp);
					propItemNode.Nodes.Add(propNode);
					propNode.ToolTipText = propMixValue.AuthorIdx;
					prevNodeText = propMixValue.PropNameIdx;
					prevNodeText01 = propMixValue.PhaseVarIdx;
				}
				else
				{
					propNode = new TreeNode(propMixValue.DesProp);
					propItemNode.Nodes.Add(propNode);
					propNode.ToolTipText = propMixValue.AuthorIdx;
				}
				i ++;
			}

			// A second top-level node; selecting it makes ShowSingleMixPropertiesResults show the
			// fitted parameters.
			TreeNode propNameNode01 = treeView2Results.Nodes.Add("Parameters");

			treeView2Results.ShowNodeToolTips = true;
         
			treeView2Results.ExpandAll();
			treeView2Results.Sort();
			treeView2Results.EndUpdate();

			// select the root node as default.
			treeView2Results.SelectedNode = propRoot;
			treeView2Results.Select();
		}

		private void ShowSelectMixProperties()
		{
			int nNumSelChild = 0;
			string sPropName = "";

			// Counts direct children only. Zero means a leaf, so one data set is shown; otherwise
			// a summary is shown. The caller must ensure a node is selected.
			nNumSelChild = this.treeView1Data.SelectedNode.GetNodeCount(false);

			ArrayList PropSum = new ArrayList();
			ArrayList PropSumPnt = new ArrayList();
			ArrayList PropSumYear = new ArrayList();
			ArrayList PropSumTRnge = new ArrayList();
			ArrayList PropSumPRnge = new ArrayList();

			if (nNumSelChild > 0)
			{
				// generate the states from selected node.
				CollectNodesSummary(PropSum, PropSumPnt, PropSumYear, PropSumTRnge, PropSumPRnge);
			}

			object pObj = this.treeView1Data.SelectedNode;
			if (prevSelc != treeView1Data.SelectedNode && prevSelc != null)
			{
				// Paints the new selection with system highlight colours and restores the previous
				// node, so the current choice stays marked visibly.
				prevSelc.BackColor = treeView1Data.BackColor;
				prevSelc.ForeColor = treeView1Data.ForeColor;
				treeView1Data.SelectedNode.BackColor = SystemColors.Highlight;
				treeView1Data.SelectedNode.ForeColor = SystemColors.HighlightText;
				prevSelc = treeView1Data.SelectedNode;
			}
			else
			{
				prevSelc = treeView1Data.SelectedNode;
				treeView1Data.SelectedNode.BackColor = SystemColors.Highlight;
				treeView1Data.SelectedNode.ForeColor = SystemColors.HighlightText;
			}

			if (pObj != null)
			{
				sPropName = this.treeView1Data.SelectedNode.Text.ToString();
			}

			// Leaf: show its data and make it the single current selection.
			if (sPropName != "" && nNumSelChild == 0)
			{
				ShowSingleMixProperties(sPropName);
				mySelectProperties.Clear();
                mySelectProperties.Add(treeView1Data.SelectedNode.Text.ToString());
			}

			if (sPropName != "" && nNumSelChild > 0)
			{
                if (IsConsistencyTestDone)
                {
                    // The match is on text, so any node labelled with one of these four names gets
                    // the test columns once a test has been done.
                    if (sPropName == "Binary VLE" || sPropName == "Isobaric" || sPropName == "Isothermal" || sPropName == "Others")
                    {
                        ShowMultiMixPropertiesConsistencyTest(PropSum, PropSumPnt, PropSumYear, PropSumTRnge, PropSumPRnge, sPropName);
                    }
                    else
                    {
                        ShowMultiMixProperties(PropSum, PropSumPnt, PropSumYear, PropSumTRnge, PropSumPRnge, sPropName);
                    }
                }
                else
                {
                    ShowMultiMixProperties(PropSum, PropSumPnt, PropSumYear, PropSumTRnge, PropSumPRnge, sPropName);
                }
			}
		}

		private void ShowSelectMixPropertiesResults()
		{
			int nNumSelChild = 0;
			string sPropName = "";

			// Same leaf-or-branch decision as the data tree, but on the results tree, with no
			// consistency variant.
			nNumSelChild = this.treeView2Results.SelectedNode.GetNodeCount(false);

			ArrayList PropSum = new ArrayList();
			ArrayList PropSumPnt = new ArrayList();
			ArrayList PropSumYear = new ArrayList();
			ArrayList PropSumTRnge = new ArrayList();
			ArrayList PropSumPRnge = new ArrayList();

			if (nNumSelChild > 0)
			{
				// generate the states from selected node.
				CollectResultsNodesSummary(PropSum, PropSumPnt, PropSumYear, PropSumTRnge, PropSumPRnge);
			}

			object pObj = this.treeView2Results.SelectedNode;
			if (prevSelc != treeView2Results.SelectedNode && prevSelc != null)
			{
				prevSelc.BackColor = treeView2Results.BackColor;
				prevSelc.ForeColor = treeView2Results.ForeColor;
				treeView2Results.SelectedNode.BackColor = SystemColors.Highlight;
				treeView2Results.SelectedNode.ForeColor = SystemColors.HighlightText;
				prevSelc = treeView2Results.SelectedNode;
			}
			else
			{
				prevSelc = treeView2Results.SelectedNode;
				treeView2Results.SelectedNode.BackColor = SystemColors.Highlight;
				treeView2Results.SelectedNode.ForeColor = SystemColors.HighlightText;
			}

			if (pObj != null)
			{
				sPropName = this.treeView2Results.SelectedNode.Text.ToString();
			}

			if (sPropName != "" && nNumSelChild == 0)
			{
				ShowSingleMixPropertiesResults(sPropName);
				mySelectProperties.Clear();
                mySelectProperties.Add(treeView2Results.SelectedNode.Text.ToString());
			}

			if (sPropName != "" && nNumSelChild > 0)
			{
				ShowMultiMixPropertiesResults(PropSum, PropSumPnt, PropSumYear, PropSumTRnge, PropSumPRnge);
			}
		}

		/// <summary>
		/// Collects the names of the deepest nodes under the selected node, up to four levels down,
		/// in tree order. Four levels are enough from the root: Data &gt; property &gt; phase &gt;
		/// data set. Then fills four parallel lists with each name's point count, year, temperature
		/// range and pressure range.
		/// </summary>
		private void CollectNodesSummary(ArrayList PropSum, ArrayList PropSumPnt, ArrayList PropSumYear, ArrayList PropSumTRnge, ArrayList PropSumPRnge)
		{
			int i = 0;
			int j = 0;
			int k = 0;
			int m = 0;
			int nNumSelChild = 0;
			int nNumSelSub = 0;
			int nNumSelSub2 = 0;
			int nNumStates = 0;

			nNumSelChild = this.treeView1Data.SelectedNode.GetNodeCount(false);

			if (nNumSelChild > 0)
			{
				for (i = 0; i < nNumSelChild; i ++)
				{
					nNumSelSub = this.treeView1Data.SelectedNode.Nodes[i].GetNodeCount(false);
					if (nNumSelSub > 0)
					{
						for (j = 0; j < nNumSelSub; j ++)
						{
							nNumSelSub2 = this.treeView1Data.SelectedNode.Nodes[i].Nodes[j].GetNodeCount(false);
							if (nNumSelSub2 > 0)
							{
								for (k = 0; k < nNumSelSub2; k ++)
								{
									nNumStates = this.treeView1Data.SelectedNode.Nodes[i].Nodes[j].Nodes[k].GetNodeCount(false);
									if (nNumStates > 0)
									{
										for (m = 0; m < nNumStates; m ++)
										{
											// Where a path goes four levels deep, the fourth-level
											// node's text is collected.
											PropSum.Add(this.treeView1Data.SelectedNode.Nodes[i].Nodes[j].Nodes[k].Nodes[m].Text.ToString());
										}
									}
									else
									{
										// Otherwise the deepest node on that path is collected.
										// From the root this is the data-set level.
										PropSum.Add(this.treeView1Data.SelectedNode.Nodes[i].Nodes[j].Nodes[k].Text.ToString());
									}
								}
							}
							else
							{
								PropSum.Add(this.treeView1Data.SelectedNode.Nodes[i].Nodes[j].Text.ToString());
							}
						}
					}
					else
					{
						PropSum.Add(this.treeView1Data.SelectedNode.Nodes[i].Text.ToString());
					}
				}
			}
			
			// Names not found as keys get no entries in the four lists.
			for (i = 0; i < PropSum.Count; i ++)
			{
				string pkey = PropSum[i].ToString();
				IApedNISTMixPropValue propMixValue = (IApedNISTMixPropValue)myMixPropSortedList[pkey];
				if (propMixValue != null)
				{
					PropSumPnt.Add(propMixValue.ExpNumMix.ToString());
					PropSumYear.Add(propMixValue.DataYear.ToString());
					PropSumTRnge.Add(propMixValue.DataTRange.ToString());
					PropSumPRnge.Add(propMixValue.DataPRange.ToString());
				}
			}
		}

		/// <summary>
		/// Identical to CollectNodesSummary but walks the results tree.
		/// </summary>
		private void CollectResultsNodesSummary(ArrayList PropSum, ArrayList PropSumPnt, ArrayList PropSumYear, ArrayList PropSumTRnge, ArrayList PropSumPRnge)
		{
			int i = 0;
			int j = 0;
			int k = 0;
			int m = 0;
			int nNumSelChild = 0;
			int nNumSelSub = 0;
			int nNumSelSub2 = 0;
			int nNumStates = 0;

			nNumSelChild = this.treeView2Results.SelectedNode.GetNodeCount(false);

			if (nNumSelChild > 0)
			{
				for (i = 0; i < nNumSelChild; i ++)
				{
					nNumSelSub = this.treeView2Results.SelectedNode.Nodes[i].GetNodeCount(false);
					if (nNumSelSub > 0)
					{
						for (j = 0; j < nNumSelSub; j ++)
						{
							nNumSelSub2 = this.treeView2Results.SelectedNode.Nodes[i].Nodes[j].GetNodeCount(false);
							if (nNumSelSub2 > 0)
							{
								for (k = 0; k < nNumSelSub2; k ++)
								{
									nNumStates = this.treeView2Results.SelectedNode.Nodes[i].Nodes[j].Nodes[k].GetNodeCount(false);
									if (nNumStates > 0)
									{
										for (m = 0; m < nNumStates; m ++)
										{
											PropSum.Add(this.treeView2Results.SelectedNode.Nodes[i].Nodes[j].Nodes[k].Nodes[m].Text.ToString());
										}
									}
									else
									{
										PropSum.Add(this.treeView2Results.SelectedNode.Nodes[i].Nodes[j].Nodes[k].Text.ToString());
									}
								}
							}
							else
							{
								PropSum.Add(this.treeView2Results.SelectedNode.Nodes[i].Nodes[j].Text.ToString());
							}
						}
					}
					else
					{
						PropSum.Add(this.treeView2Results.SelectedNode.Nodes[i].Text.ToString());
					}
				}
			}
			
			for (i = 0; i < PropSum.Count; i ++)
			{
				string pkey = PropSum[i].ToString();
				IApedNISTMixPropValue propMixValue = (IApedNISTMixPropValue)myMixPropSortedList[pkey];
				if (propMixValue != null)
				{
					PropSumPnt.Add(propMixValue.ExpNumMix.ToString());
					PropSumYear.Add(propMixValue.DataYear.ToString());
					PropSumTRnge.Add(propMixValue.DataTRange.ToString());
					PropSumPRnge.Add(propMixValue.DataPRange.ToString());
				}
			}
		}

		
		/// <summary>
		/// Fills the data grid with one data set. Columns hold x1, temperature, pressure and
		/// property value, each followed by its uncertainty. The method hides empty or unwanted
		/// columns, sets captions, and classifies the data for plotting.
		/// </summary>
		private void ShowSingleMixProperties(string propertyName)
		{
			int i = 0;

			bool IsUnc = this.checkBox1_unc.Checked;
			int NumberPlusUnc = 1;

			// The grid is made writable only while cells are filled, and the method ends by
			// setting it read-only again.
			gridControl1Data.ReadOnly = false;

			this.textBox1Citation.Show();
			this.checkBox1_unc.Show();

			this.IsMultiPropNode = false;

			mySelectProperty = propertyName;
			// A missing key (for example a branch name) skips everything below except the final
			// read-only reset.
			IApedNISTMixPropValue propMixValue = (IApedNISTMixPropValue)myMixPropSortedList[propertyName];

			if (propMixValue != null)
			{
				if (propMixValue.IsFromDataSetForm)
				{
					myIsFromDataSetForm = true;
				}
				else
				{
					myIsFromDataSetForm = false;
				}

				// Consistency tests are offered only for Binary VLE.
				if (propMixValue.PropNameIdx == "Binary VLE")
				{
					this.button8Consistency.Enabled = true;
				}
				else
				{
					this.button8Consistency.Enabled = false;
				}

				this.gridControl1Data.Visible = true;

                // These properties can be saved. Regression additionally needs the set to have
                // been saved before and not to come from the data-set form. All other properties
                // can only be plotted.
                if (propMixValue.PropNameIdx == "Binary VLE" || propMixValue.PropNameIdx == "Density" || propMixValue.PropNameIdx == "Viscosity" || propMixValue.PropNameIdx == "Thermal conductivity" || propMixValue.PropNameIdx == "Surface tension" || propMixValue.PropNameIdx == "Heat capacity at constant pressure" || propMixValue.PropNameIdx == "Excess enthalpy"|| propMixValue.PropNameIdx == "Binary LLE")
				{
					this.button1PlotData.Enabled = true;
					this.button2SaveData.Enabled = true;

					if (mySavedDataSet.Contains(propertyName) && !myIsFromDataSetForm)
					{
						button7RegressData.Enabled = true;
					}
					else
					{
						button7RegressData.Enabled = false;
					}
				}
				else
				{
					this.button1PlotData.Enabled = true;
					this.button2SaveData.Enabled = false;
					this.button7RegressData.Enabled = false;
				}

				int nVar = propMixValue.nVar;
				ArrayList expValue = propMixValue.ExpValues;
				ArrayList expX1 = propMixValue.ExpX1;
				ArrayList expTemp = propMixValue.ExpTemp;
				ArrayList expPres = propMixValue.ExpPres;
				ArrayList expUnc = propMixValue.ExpUncertainty;
				ArrayList expUncX1 = propMixValue.ExpUncX1;
				ArrayList expUncT = propMixValue.ExpUncT;
				ArrayList expUncP = propMixValue.ExpUncP;
				ArrayList expStatus = propMixValue.ExpStatus;

				// One row per experimental point; row 0 is the header, so data sit in rows 1 to
				// ExpNumMix. Each Exp list must have at least ExpNumMix entries.
				this.gridControl1Data.RowCount = propMixValue.ExpNumMix;
				gridControl1Data.ColCount = 8;
				// Columns 1 to 6 are unhidden first, then the rules below hide what does not
				// apply. Column 7 is never hidden here.
				gridControl1Data.HideCols(1, 6, false);
				
				if (IsUnc)
				{
					this.gridControl1Data.HideCols(2, 2, false);
					this.gridControl1Data.HideCols(4, 4, false);
					this.gridControl1Data.HideCols(6, 6, false);
					this.gridControl1Data.HideCols(8, 8, false);
					// Counts the uncertainty column beside each value column, doubling the width
					// divisor.
					NumberPlusUnc = 2;
				}
				else
				{
					this.gridControl1Data.HideCols(2, 2, true);
					this.gridControl1Data.HideCols(4, 4, true);
					this.gridControl1Data.HideCols(6, 6, true);
					this.gridControl1Data.HideCols(8, 8, true);
					NumberPlusUnc = 1;
				}

				// specify the column to be hidden.
				if (nVar == 1)
				{
					// With one variable, the first row decides: a non-negative x1, T or P marks
					// that variable as present, and the others' columns are hidden. Example:
					// x1[0]=0.3, T[0]=-1, P[0]=-1 hides 3 to 6, leaving x1 and the value.
					if ((double)expX1[0] >= 0)
					{
						gridControl1Data.HideCols(3, 6, true);
					}
					if ((double)expTemp[0] >= 0)
					{
						gridControl1Data.HideCols(1, 2, true);
						gridControl1Data.HideCols(5, 6, true);
					}
					if ((double)expPres[0] >= 0)
					{
						gridControl1Data.HideCols(1, 4, true);
					}
				}
				if (nVar == 2)
				{
					// With two variables, each variable pair whose first entry is negative
					// (absent) is hidden.
					if ((double)expX1[0] < 0)
					{
						gridControl1Data.HideCols(1, 2, true);
					}
					if ((double)expTemp[0] < 0)
					{
						gridControl1Data.HideCols(3, 4, true);
					}
					if ((double)expPres[0] < 0)
					{
						gridControl1Data.HideCols(5, 6, true);
					}
				}

				if (nVar == 1)
				{
					// Visible value columns: nVar 1 gives 2 (variable and property), nVar 2 gives
					// 3, anything else 4. Example: nVar 2 with uncertainty gives 6, so each
					// visible column gets a sixth of the width.
					NumberOfRowDisplayed = 2 * NumberPlusUnc;
				}
				else if (nVar == 2)
				{
					NumberOfRowDisplayed = 3 * NumberPlusUnc;
				}
				else
				{
					NumberOfRowDisplayed = 4 * NumberPlusUnc;
				}

				// Reads NumberOfRowDisplayed and IsMultiPropNode, so it must run after both are
				// set above.
				SetGridColumnWidth(ref gridControl1Data);

				// Taller header row so the longer captions fit.
				this.gridControl1Data.SetRowHeight(0, 0, 40);

				this.gridControl1Data[0,1].Style.Value = "Mole fraction " + this.myCompName;
				this.gridControl1Data[0,2].Style.Value = "Uncertainty";
				this.gridControl1Data[0,3].Style.Value = "Temperature (K)";
				this.gridControl1Data[0,4].Style.Value = "Uncertainty (K)";
				this.gridControl1Data[0,5].Style.Value = "Pressure (N/sqm)";
				this.gridControl1Data[0,6].Style.Value = "Uncertainty (N/sqm)";
				this.gridControl1Data[0,7].Style.Value = propMixValue.PropNameIdx + " (" + propMixValue.PropUnit + ")";
				this.gridControl1Data[0,8].Style.Value = "Uncertainty (" + propMixValue.PropUnit + ")";

				if (propMixValue.PropNameIdx == "Binary VLE")
				{
					// For VLE, ExpPres holds the gas mole fraction and ExpValues the total
					// pressure, so the captions of columns 5 to 8 are changed to match.
					this.gridControl1Data[0,1].Style.Value = "Liquid Mole fraction " + this.myCompName;
					this.gridControl1Data[0,5].Style.Value = "Gas Mole fraction " + this.myCompName;
					this.gridControl1Data[0,6].Style.Value = "Uncertainty";
					this.gridControl1Data[0,7].Style.Value = "Total pressure(N/sqm)";
					this.gridControl1Data[0,8].Style.Value = "Uncertainty (N/sqm)";
				}
                if (propMixValue.PropNameIdx == "Binary LLE")
                {
                    // For LLE, the value column holds the second liquid phase's mole fraction.
                    this.gridControl1Data[0, 1].Style.Value = "Liquid1 Mole fraction " + this.myCompName;
                    this.gridControl1Data[0, 7].Style.Value = "Liquid2 Mole fraction " + this.myCompName;
                    this.gridControl1Data[0, 8].Style.Value = "Uncertainty";
                }
				// Each flag turns true if any row has a non-negative entry in that pair; the flags
				// drive the ExptDataType choice.
				bool UnhideCol1 = false;
				bool UnhideCol2 = false;
				bool UnhideCol3 = false;
				bool UnhideCol4 = false;
				
				for (i = 0; i < gridControl1Data.RowCount; i ++)
				{
					// A negative stored value means "absent" and leaves both cells of the pair
					// blank.
					if ((double)expX1[i] >= 0)
					{
						this.gridControl1Data[i+1,1].Style.Value = expX1[i].ToString();
						this.gridControl1Data[i+1,2].Style.Value = expUncX1[i].ToString();
						UnhideCol1 = true;
					}
					else
					{
						this.gridControl1Data[i+1,1].Style.Value = "";
						this.gridControl1Data[i+1,2].Style.Value = "";
					}
				
					if ((double)expTemp[i] >= 0)
					{
						this.gridControl1Data[i+1,3].Style.Value = expTemp[i].ToString();
						this.gridControl1Data[i+1,4].Style.Value = expUncT[i].ToString();
						UnhideCol2 = true;
					}
					else
					{
						this.gridControl1Data[i+1,3].Style.Value = "";
						this.gridControl1Data[i+1,4].Style.Value = "";
					}
				
					if ((double)expPres[i] >= 0)
					{
						this.gridControl1Data[i+1,5].Style.Value = expPres[i].ToString();
						this.gridControl1Data[i+1,6].Style.Value = expUncP[i].ToString();
						UnhideCol3 = true;
					}
					else
					{
						this.gridControl1Data[i+1,5].Style.Value = "";
						this.gridControl1Data[i+1,6].Style.Value = "";
					}

					// Excess enthalpy can be negative, so its values are written even when below
					// zero.
					if ((double)expValue[i] >= 0 || propMixValue.PropNameIdx == "Excess enthalpy")
					{
						this.gridControl1Data[i+1,7].Style.Value = expValue[i].ToString();
						this.gridControl1Data[i+1,8].Style.Value = expUnc[i].ToString();
						UnhideCol4 = true;
					}
					else
					{
						this.gridControl1Data[i+1,7].Style.Value = "";
						this.gridControl1Data[i+1,8].Style.Value = "";
					}
				}

				this.textBox1Citation.Text = propMixValue.TheCitation;
				
				if (propMixValue.PropNameIdx == "Binary VLE")
				{
					// Needs RowCount already set, because it loops over the grid's row count.
					CheckVLEDataPlotType(propMixValue);

					// VLE flags stand for x, T, y and P: all four gives 1; x,T,P gives 2; x,T,y
					// gives 3; x,y,P gives 4; x,T gives 5; x,y gives 6; x,P gives 7; anything else
					// gives 0. Example: data with x, T and P but no y gives 2.
					if (UnhideCol1 && UnhideCol2 && UnhideCol3 && UnhideCol4)
					{
						ExptDataType = 1;
					}
					else if (UnhideCol1 && UnhideCol2 && UnhideCol4)
					{
						ExptDataType = 2;
					}
					else if (UnhideCol1 && UnhideCol2 && UnhideCol3)
					{
						ExptDataType = 3;
					}
					else if (UnhideCol1 && UnhideCol3 && UnhideCol4)
					{
						ExptDataType = 4;
					}
					else if (UnhideCol1 && UnhideCol2)
					{
						ExptDataType = 5;
					}
					else if (UnhideCol1 && UnhideCol3)
					{
						ExptDataType = 6;
					}
					else if (UnhideCol1 && UnhideCol4)
					{
						ExptDataType = 7;
					}
					else
					{
						ExptDataType = 0;
					}
				}
                else if (propMixValue.PropNameIdx == "Binary LLE")
                {
                    // LLE fixes the plot mode and leaves ExptDataType at whatever it held before.
                    PlotType = 4;
                }
				else
				{
					// Reset first so that CheckPropDataPlotType either sets 3 or leaves 0.
					PlotType = 0;

					CheckPropDataPlotType(propMixValue);

					// Flags here stand for x, T, P and value: all four gives 11; T,P,value gives
					// 12; x,P,value gives 13; x,T,value gives 14; T,value gives 15; x,value gives
					// 16; otherwise 0.
					if (UnhideCol1 && UnhideCol2 && UnhideCol3 && UnhideCol4)
					{
						ExptDataType = 11;
					}
					else if (!UnhideCol1 && UnhideCol2 && UnhideCol3 && UnhideCol4)
					{
						ExptDataType = 12;
					}
					else if (UnhideCol1 && !UnhideCol2 && UnhideCol3 && UnhideCol4)
					{
						ExptDataType = 13;
					}
					else if (UnhideCol1 && UnhideCol2 && !UnhideCol3 && UnhideCol4)
					{
						ExptDataType = 14;
					}
					else if (!UnhideCol1 && UnhideCol2 && !UnhideCol3 && UnhideCol4)
					{
						ExptDataType = 15;
					}
					else if (UnhideCol1 && !UnhideCol2 && !UnhideCol3 && UnhideCol4)
					{
						ExptDataType = 16;
					}
					else
					{
						ExptDataType = 0;
					}
				}

				this.gridControl1Data.Refresh();
				this.tabPageMixData.Refresh();
			}
			
			gridControl1Data.ReadOnly = true; 
		}
		/// <summary>
		/// Guesses whether VLE data run along constant temperature or constant pressure (ExpValues)
		/// by counting repeated values. It sets PlotType to 0, 1 or 2 and uses the grid's RowCount
		/// as the point count.
		/// </summary>
		private void CheckVLEDataPlotType(IApedNISTMixPropValue propMixValue)
		{
			double Threshold1 = 0.001;
			double Threshold  = 0.1;

			ArrayList expValue = propMixValue.ExpValues;
			ArrayList expTemp = propMixValue.ExpTemp;

			int nNumExpMix = gridControl1Data.RowCount;

			bool IsPresFixed = true;
			bool IsValueExist = false;

			int iTemp = 0;
			int nTempRept = 0;
			bool IsStartNew = true;
			//--- find out how many points on a single isothermal line
			for(int iMix=1;iMix<nNumExpMix;iMix++)
			{
				if((double)expTemp[iMix] > 0)
				{
					if(Math.Abs((double)expTemp[iTemp]-(double)expTemp[iMix]) < Threshold1)
					{
						if(IsStartNew)
						{
							IsStartNew = false;
							nTempRept ++;
						}
						nTempRept++;
					}
					else
					{
						iTemp = iMix;
						IsStartNew = true;
					}

					// Any positive temperature after the first row clears IsPresFixed.
					IsPresFixed = false;
				}
			}

			iTemp = 0;
			int nPresRept = 0;
			IsStartNew = true;
			//--- find out how many points on a single isobaric line
			for(int iMix=1;iMix<nNumExpMix;iMix++)
			{
				if((double)expValue[iMix] >= 0)
				{
					// Pressure uses a looser tolerance (0.1, in the data's units) than temperature
					// (0.001).
					if(Math.Abs((double)expValue[iTemp]-(double)expValue[iMix]) < Threshold)
					{
						if(IsStartNew)
						{
							IsStartNew = false;
							nPresRept ++;
						}
						nPresRept ++;
					}
					else
					{
						iTemp = iMix;
						IsStartNew = true;
					}

					IsValueExist = true;
				}
			} 
			
			// More temperature repeats than pressure repeats give 2, provided a non-negative
			// ExpValues entry exists after the first row. Fewer give 1, provided a positive
			// temperature exists after the first row. No repeats or ties give 0.
			if(nTempRept == 0 && nPresRept == 0)
			{
				PlotType = 0; // Not determined
			}
			else if(nTempRept > nPresRept && IsValueExist)
			{
				PlotType = 2; // TXY
			}
			else if(nTempRept < nPresRept && !IsPresFixed)
			{
				PlotType = 1; // PXY
			}
			else
			{
				PlotType = 0; // Not determined
			}
		}

		/// <summary>
		/// For non-VLE properties, counts repeats of T (within 0.001), P (within 0.1) and x1
		/// (within 0.01) with the same run counting as CheckVLEDataPlotType. PlotType becomes 3
		/// when composition repeats less often than the other variables, and stays 0 otherwise.
		/// </summary>
		private void CheckPropDataPlotType(IApedNISTMixPropValue propMixValue)
		{
			double Threshold1 = 0.001;
			double Threshold  = 0.1;
			double ThresholdX = 0.01;

			bool IsXConstant = true;

			ArrayList expX1 = propMixValue.ExpX1;
			ArrayList expTemp = propMixValue.ExpTemp;
			ArrayList expPres = propMixValue.ExpPres;

			int nNumExpMix = gridControl1Data.RowCount;

			int iTemp = 0;
			int nTempRept = 0;
			bool IsStartNew = true;
			//--- find out how many points on a single isothermal line
			for(int iMix=1;iMix<nNumExpMix;iMix++)
			{
				if((double)expTemp[iMix] > 0)
				{
					if(Math.Abs((double)expTemp[iTemp]-(double)expTemp[iMix]) < Threshold1)
					{
						if(IsStartNew)
						{
							IsStartNew = false;
							nTempRept ++;
						}
						nTempRept++;
					}
					else
					{
						iTemp = iMix;
						IsStartNew = true;
					}
				}
			}

			iTemp = 0;
			int nPresRept = 0;
			IsStartNew = true;
			//--- find out how many points on a single isobaric line
			for(int iMix=1;iMix<nNumExpMix;iMix++)
			{
				if((double)expPres[iMix] >= 0)
				{
					if(Math.Abs((double)expPres[iTemp]-(double)expPres[iMix]) < Threshold)
					{
						if(IsStartNew)
						{
							IsStartNew = false;
							nPresRept ++;
						}
						nPresRept ++;
					}
					else
					{
						iTemp = iMix;
						IsStartNew = true;
					}
				}
			} 
			
			//--- find out if X is constant
			int iX1 = 0;
			int nX1Rept = 0;
			IsStartNew = true;
			for(int iMix=1;iMix<nNumExpMix;iMix++)
			{
				if((double)expX1[iMix] >= 0)
				{
					if(Math.Abs((double)expX1[iX1]-(double)expX1[iMix]) < ThresholdX)
					{
						if(IsStartNew)
						{
							IsStartNew = false;
							nX1Rept ++;
						}
						nX1Rept++;
					}
					else
					{
						iX1 = iMix;
						IsStartNew = true;
					}
				}
				else
				{
					IsXConstant = false;
				}
			} 
			
			// to be more specific
			if(nX1Rept == nNumExpMix-1 && (double)expX1[0] >= 0 )
			{
				PlotType = 3; // pXY
			}
			else if((double)expX1[0] < 0)
			{
				PlotType = 0; // Not determined
			}
			else if(nX1Rept <= nPresRept && (double)expTemp[0] < 0)
			{
				PlotType = 3; // pXY
			}
			else if(nX1Rept <= nTempRept && (double)expPres[0] < 0)
			{
				PlotType = 3; // pXY
			}
			else if(nX1Rept <= nPresRept && nX1Rept <= nTempRept)
			{
				PlotType = 3; // pXY
			}
			else
			{
				PlotType = 0; // Not determined
			}
		}

		/// <summary>
		/// Shows one results node. "Parameters" lists the fitted model, ranges and parameters. A
		/// data-set leaf shows experimental against calculated values for x1, T, y and P, with an
		/// accept or reject flag per point, then picks a plot mode.
		/// </summary>
		private void ShowSingleMixPropertiesResults(string propertyName)
		{
			int i = 0;
	
			mySelectProperty = propertyName;

			if (propertyName == "Parameters")
			{
				// Nine rows: model, three ranges and five parameter pairs. myFitParamRange needs
				// six entries and myFitParam ten.
				this.gridControl2Results.RowCount = 9;
				this.gridControl2Results.ColCount = 3;
				this.gridControl2Results.HideCols(1, 3, false);
				this.gridControl2Results.SetColWidth(1, 3, 150);

				this.gridControl2Results[0, 1].Style.Value = "Name";
				this.gridControl2Results[0, 2].Style.Value = "Value";
				this.gridControl2Results[0, 3].Style.Value = "Value";
				this.gridControl2Results[1, 1].Style.Value = "Model Name";
				this.gridControl2Results[2, 1].Style.Value = "Pressure range";
				this.gridControl2Results[3, 1].Style.Value = "Mole fraction range";
				this.gridControl2Results[4, 1].Style.Value = "Temperature range";
				this.gridControl2Results[5, 1].Style.Value = "aij and aji";
				this.gridControl2Results[6, 1].Style.Value = "bij and bji";
				this.gridControl2Results[7, 1].Style.Value = "cij and cji";
				this.gridControl2Results[8, 1].Style.Value = "dij and dji";
				this.gridControl2Results[9, 1].Style.Value = "eij and eji";

				// Both combo boxes need a selected item; Start refuses to run without one.
				string Aprod1 = this.comboBox1ACModel.SelectedItem.ToString() + " with " + this.comboBox2GasModel.SelectedItem.ToString();
				this.gridControl2Results[1, 2].Style.Value = Aprod1;
				this.gridControl2Results[1, 3].Style.Value = "";

				string Aprod2 = myFitParamRange[0].ToString() + " Pa to " + myFitParamRange[1].ToString() + " Pa";
				this.gridControl2Results[2, 2].Style.Value = Aprod2;
				this.gridControl2Results[2, 3].Style.Value = "";

				string Aprod3 = myFitParamRange[2].ToString() + " to " + myFitParamRange[3].ToString();
				this.gridControl2Results[3, 2].Style.Value = Aprod3;
				this.gridControl2Results[3, 3].Style.Value = "";

				string Aprod4 = myFitParamRange[4].ToString() + " K to " + myFitParamRange[5].ToString() + " K";
				this.gridControl2Results[4, 2].Style.Value = Aprod4;
				this.gridControl2Results[4, 3].Style.Value = "";

				// Column 2 shows the i-j value (entries 0 to 4) and column 3 the j-i value
				// (entries 5 to 9); for example row "bij and bji" shows entries 1 and 6.
				this.gridControl2Results[5, 2].Style.Value = myFitParam[0].ToString();
				this.gridControl2Results[5, 3].Style.Value = myFitParam[5].ToString();
				this.gridControl2Results[6, 2].Style.Value = myFitParam[1].ToString();
				this.gridControl2Results[6, 3].Style.Value = myFitParam[6].ToString();
				this.gridControl2Results[7, 2].Style.Value = myFitParam[2].ToString();
				this.gridControl2Results[7, 3].Style.Value = myFitParam[7].ToString();
				this.gridControl2Results[8, 2].Style.Value = myFitParam[3].ToString();
				this.gridControl2Results[8, 3].Style.Value = myFitParam[8].ToString();
				this.gridControl2Results[9, 2].Style.Value = myFitParam[4].ToString();
				this.gridControl2Results[9, 3].Style.Value = myFitParam[9].ToString();
			}

			IApedNISTMixPropValue propMixValue = (IApedNISTMixPropValue)myMixPropSortedList[propertyName];

			if (propMixValue != null)
			{
				this.gridControl2Results.Visible = true;

				// Plot and ReCalculate are enabled only for VLE results.
				if (propMixValue.PropNameIdx == "Binary VLE")
				{
					this.button3PlotResults.Enabled = true;
					this.button4ReCaclculate.Enabled = true;
				}
				else
				{
					this.button3PlotResults.Enabled = false;
					this.button4ReCaclculate.Enabled = false;
				}

				int nVar = propMixValue.nVar;
				ArrayList expValue = propMixValue.ExpValues;
				ArrayList expX1 = propMixValue.ExpX1;
				ArrayList expTemp = propMixValue.ExpTemp;
				ArrayList expPres = propMixValue.ExpPres;
				ArrayList calValue = propMixValue.CalValues;
				ArrayList calX1 = propMixValue.CalX1;
				ArrayList calTemp = propMixValue.CalTemp;
				ArrayList calPres = propMixValue.CalPres;
				ArrayList expUnc = propMixValue.ExpUncertainty;
				ArrayList expStatus = propMixValue.ExpStatus;

				// The Cal lists must have ExpNumMix entries; PushParaFitting code 1000 attaches
				// them.
				this.gridControl2Results.RowCount = propMixValue.ExpNumMix;
				gridControl2Results.ColCount = 8;
				gridControl2Results.HideCols(1, 7, false);
				gridControl2Results.SetColWidth(1, 7, 100);

				this.gridControl2Results[0, 1].Style.Value = "Expt. Liquid Mole fraction of X1";
				this.gridControl2Results[0, 2].Style.Value = "Expt. Temperature (K)";
				this.gridControl2Results[0, 3].Style.Value = "Calc. Temperature (K)";
				this.gridControl2Results[0, 4].Style.Value = "Expt. Gas Mole fraction of X1";
				this.gridControl2Results[0, 5].Style.Value = "Calc. Gas Mole fraction of X1";
				this.gridControl2Results[0, 6].Style.Value = "Expt. Total pressure(N/sqm)";
				this.gridControl2Results[0, 7].Style.Value = "Calc. Total pressure(N/sqm)";
				this.gridControl2Results[0, 8].Style.Value = "Accept/Reject";

				for (i = 0; i < gridControl2Results.RowCount; i ++)
				{
					// Column order: 1 x1, 2 T, 3 calculated T, 4 y (ExpPres), 5 calculated y
					// (CalPres), 6 P (ExpValues), 7 calculated P (CalValues). Negative values
					// leave blanks.
					if ((double)expX1[i] >= 0)
					{
						this.gridControl2Results[i+1,1].Style.Value = expX1[i].ToString();
					}
					else
					{
						this.gridControl2Results[i+1,1].Style.Value = "";
					}
				
					if ((double)expTemp[i] >= 0)
					{
						this.gridControl2Results[i+1,2].Style.Value = expTemp[i].ToString();
					}
					else
					{
						this.gridControl2Results[i+1,2].Style.Value = "";
					}

					if ((double)calTemp[i] >= 0)
					{
						this.gridControl2Results[i+1,3].Style.Value = calTemp[i].ToString();
					}
					else
					{
						this.gridControl2Results[i+1,3].Style.Value = "";
					}

					if ((double)expPres[i] >= 0)
					{
						this.gridControl2Results[i+1,4].Style.Value = expPres[i].ToString();
					}
					else
					{
						this.gridControl2Results[i+1,4].Style.Value = "";
					}

					if ((double)calPres[i] >= 0)
					{
						this.gridControl2Results[i+1,5].Style.Value = calPres[i].ToString();
					}
					else
					{
						this.gridControl2Results[i+1,5].Style.Value = "";
					}

					if ((double)expValue[i] >= 0)
					{
						this.gridControl2Results[i+1,6].Style.Value = expValue[i].ToString();
					}
					else
					{
						this.gridControl2Results[i+1,6].Style.Value = "";
					}
				
					if ((double)calValue[i] >= 0)
					{
						this.gridControl2Results[i+1,7].Style.Value = calValue[i].ToString();
					}
					else
					{
						this.gridControl2Results[i+1,7].Style.Value = "";
					}

					// Status 0 reads "Accept" and any other value "Reject". Without a status list
					// the column keeps its earlier contents.
					if (expStatus != null && expStatus.Count > 0 && expStatus[i] != null)
					{
						if ((int)expStatus[i] == 0)
						{
							this.gridControl2Results[i+1,8].Style.Value = "Accept";
						}
						else
						{
							this.gridControl2Results[i+1,8].Style.Value = "Reject";
						}
					}
				}
				this.gridControl2Results.Refresh();
				
				// Compares every ordered pair of rows. A row counts only if it has a pressure and
				// a positive temperature, and only exactly equal values count. Example: T = 300,
				// 300, 310 with P = 1, 2, 3 gives nDupTemp 2 and nDupPres 0, so PlotType 2.
				int nDupTemp = 0;
				int nDupPres = 0;

				for (i = 0; i < gridControl2Results.RowCount; i ++)
				{
					for (int j = 0; j < gridControl2Results.RowCount; j ++)
					{
						if (i == j)
						{
							continue;
						}
						else if ((double)expValue[i] >= 0 && (double)expTemp[i] > 0)
						{
							if ((double)expTemp[i] == (double)expTemp[j])
							{
								nDupTemp ++;
							}
							if ((double)expValue[i] == (double)expValue[j])
							{
								nDupPres ++;
							}
						}
					}
				}
				// Repeated temperature alone gives 2, repeated pressure alone gives 1, and both or
				// neither give 0.
				if (nDupTemp > 0 && nDupPres == 0)
				{
					PlotType = 2;
				}
				else if (nDupTemp > 0 && nDupPres > 0)
				{
					PlotType = 0;
				}
				else if (nDupTemp == 0 && nDupPres == 0)
				{
					PlotType = 0;
				}
				else if (nDupTemp == 0 && nDupPres > 0)
				{
					PlotType = 1;
				}
				else
				{
					PlotType = 0;
				}
			}

		}

		/// <summary>
		/// Summary view for a branch node: one row per collected name with points, year,
		/// temperature range and pressure range. The four summary lists must line up with PropSum
		/// index by index.
		/// </summary>
		private void ShowMultiMixProperties(ArrayList PropSum, ArrayList PropSumPnt, ArrayList PropSumYear, ArrayList PropSumTRnge, ArrayList PropSumPRnge, string propertyName)
		{
			int i = 0;

			this.gridControl1Data.Visible = true;

			gridControl1Data.ReadOnly = false;

			// Set before SetGridColumnWidthSum, which uses it to give the grid the full page
			// height.
			this.IsMultiPropNode = true;

			this.textBox1Citation.Text = "";
			this.textBox1Citation.Hide();
			this.checkBox1_unc.Hide();
			
			this.gridControl1Data.RowCount = PropSum.Count;
			gridControl1Data.ColCount = 5;
			SetGridColumnWidthSum(ref gridControl1Data);

			// Value 5 selects the summary layout in ResizeAllControls.
			this.NumberOfRowDisplayed = 5;

			this.gridControl1Data.SetRowHeight(0, 0, 40);
			gridControl1Data.HideCols(1, 5, false);

			this.gridControl1Data[0,1].Style.Value = "Name";
			this.gridControl1Data[0,2].Style.Value = "Points";
			this.gridControl1Data[0,3].Style.Value = "Year";
			this.gridControl1Data[0,4].Style.Value = "Temp. ranges (K)";
			this.gridControl1Data[0,5].Style.Value = "Press. ranges (N/sqm)";

			for (i = 0; i < PropSum.Count; i ++)
			{
				this.gridControl1Data[i+1,1].Style.Value = PropSum[i].ToString();
				this.gridControl1Data[i+1,2].Style.Value = PropSumPnt[i].ToString();
				this.gridControl1Data[i+1,3].Style.Value = PropSumYear[i].ToString();
				this.gridControl1Data[i+1,4].Style.Value = PropSumTRnge[i].ToString();
				this.gridControl1Data[i+1,5].Style.Value = PropSumPRnge[i].ToString();
			}
			this.gridControl1Data.Refresh();

			gridControl1Data.ReadOnly = true; 

			this.tabPageMixData.Refresh();
		}

		/// <summary>
		/// Like ShowMultiMixProperties but adds overall quality and four test columns for VLE data
		/// sets. Each test result is read from the first element of its list: 0 means not
		/// performed, -1 not available, 1 passed, anything else failed, all matched within 1e-5.
		/// Example: a Herington value of 0.5 shows "Failed".
		/// </summary>
		private void ShowMultiMixPropertiesConsistencyTest(ArrayList PropSum, ArrayList PropSumPnt, ArrayList PropSumYear, ArrayList PropSumTRnge, ArrayList PropSumPRnge, string propertyName)
		{
			int i = 0;

			this.gridControl1Data.Visible = true;

			gridControl1Data.ReadOnly = false;

			this.IsMultiPropNode = true;

			this.textBox1Citation.Text = "";
			this.textBox1Citation.Hide();
			this.checkBox1_unc.Hide();

			// Full page height less room for the buttons, since the citation box and check box are
			// hidden.
			this.gridControl1Data.Height = this.tabPageMixData.Height - 2 * this.button1PlotData.Height;
			this.gridControl1Data.FrozenCols = 1;
			this.gridControl1Data.RowCount = PropSum.Count;
			gridControl1Data.ColCount = 10;
			this.gridControl1Data.SetColWidth(1, 1, 100);
			this.gridControl1Data.SetColWidth(2, 3, 50);
			this.gridControl1Data.SetColWidth(4, 5, 100);
			this.gridControl1Data.SetColWidth(6, 10, 80);

			// Value 10 makes ResizeAllControls adjust only the height, keeping the fixed widths
			// set here.
			this.NumberOfRowDisplayed = 10;

			this.gridControl1Data.SetRowHeight(0, 0, 40);
			gridControl1Data.HideCols(1, 10, false);

			this.gridControl1Data[0,1].Style.Value = "Name";
			this.gridControl1Data[0,2].Style.Value = "Points";
			this.gridControl1Data[0,3].Style.Value = "Year";
			this.gridControl1Data[0,4].Style.Value = "Temp. ranges (K)";
			this.gridControl1Data[0,5].Style.Value = "Press. ranges (N/sqm)";
			this.gridControl1Data[0,6].Style.Value = "Overall data quality";
			this.gridControl1Data[0,7].Style.Value = "Herington test";
			this.gridControl1Data[0,8].Style.Value = "Van Ness test";
			this.gridControl1Data[0,9].Style.Value = "Point test";
			this.gridControl1Data[0,10].Style.Value = "Infinite dilution test";

			for (i = 0; i < PropSum.Count; i ++)
			{
				this.gridControl1Data[i+1,1].Style.Value = PropSum[i].ToString();
				this.gridControl1Data[i+1,2].Style.Value = PropSumPnt[i].ToString();
				this.gridControl1Data[i+1,3].Style.Value = PropSumYear[i].ToString();
				this.gridControl1Data[i+1,4].Style.Value = PropSumTRnge[i].ToString();
				this.gridControl1Data[i+1,5].Style.Value = PropSumPRnge[i].ToString();

				string pkey = PropSum[i].ToString();
				IApedNISTMixPropValue propMixValue = (IApedNISTMixPropValue)myMixPropSortedList[pkey];
				if (propMixValue != null)
				{
					// Each found data set must carry non-empty t1 to t4 lists;
					// PushPropConsistencyTestBack stores them.
					this.gridControl1Data[i+1,6].Style.Value = propMixValue.t0VLEQuality.ToString();
						
					double Herington = (double)propMixValue.t1Herington[0];
					if (Math.Abs(Herington - 0.0) < 0.00001)
					{
						this.gridControl1Data[i+1,7].Style.Value = "Not Performed";
					}
					else if (Math.Abs(Herington - (-1.0)) < 0.00001)
					{
						this.gridControl1Data[i+1,7].Style.Value = "Not Available";
					}
					else if (Math.Abs(Herington - 1.0) < 0.00001)
					{
						this.gridControl1Data[i+1,7].Style.Value = "Passed";
					}
					else
					{
						this.gridControl1Data[i+1,7].Style.Value = "Failed";
					}

					double VanNess = (double)propMixValue.t2VanNess[0];
					if (Math.Abs(VanNess - 0.0) < 0.00001)
					{
						this.gridControl1Data[i+1,8].Style.Value = "Not Performed";
					}
					else if (Math.Abs(VanNess - (-1.0)) < 0.00001)
					{
						this.gridControl1Data[i+1,8].Style.Value = "Not Available";
					}
					else if (Math.Abs(VanNess - 1.0) < 0.00001)
					{
						this.gridControl1Data[i+1,8].Style.Value = "Passed";
					}
					else
					{
						this.gridControl1Data[i+1,8].Style.Value = "Failed";
					}

					double PointTest = (double)propMixValue.t3Point[0];
					if (Math.Abs(PointTest - 0.0) < 0.00001)
					{
						this.gridControl1Data[i+1,9].Style.Value = "Not Performed";
					}
					else if (Math.Abs(PointTest - (-1.0)) < 0.00001)
					{
						this.gridControl1Data[i+1,9].Style.Value = "Not Available";
					}
					else if (Math.Abs(PointTest - 1.0) < 0.00001)
					{
						this.gridControl1Data[i+1,9].Style.Value = "Passed";
					}
					else
					{
						this.gridControl1Data[i+1,9].Style.Value = "Failed";
					}

					double InfDilution = (double)propMixValue.t4Infinite[0];
					if (Math.Abs(InfDilution - 0.0) < 0.00001)
					{
						this.gridControl1Data[i+1,10].Style.Value = "Not Performed";
					}
					else if (Math.Abs(InfDilution - (-1.0)) < 0.00001)
					{
						this.gridControl1Data[i+1,10].Style.Value = "Not Available";
					}
					else if (Math.Abs(InfDilution - 1.0) < 0.00001)
					{
						this.gridControl1Data[i+1,10].Style.Value = "Passed";
					}
					else
					{
						this.gridControl1Data[i+1,10].Style.Value = "Failed";
					}
				}
			}
			this.gridControl1Data.Refresh();

			gridControl1Data.ReadOnly = true; 

			this.tabPageMixData.Refresh();
		}
		
		/// <summary>
		/// Results-tree summary with fixed column widths; same four summary lists as the data
		/// summary.
		/// </summary>
		private void ShowMultiMixPropertiesResults(ArrayList PropSum, ArrayList PropSumPnt, ArrayList PropSumYear, ArrayList PropSumTRnge, ArrayList PropSumPRnge)
		{
			int i = 0;

			this.gridControl2Results.Visible = true;

			this.gridControl2Results.RowCount = PropSum.Count;
			gridControl2Results.ColCount = 5;

			this.gridControl2Results.SetColWidth(1, 1, 150);
			this.gridControl2Results.SetColWidth(2, 3, 50);
			this.gridControl2Results.SetColWidth(4, 4, 100);
			this.gridControl2Results.SetColWidth(5, 5, 120);
			gridControl2Results.HideCols(1, 5, false);

			this.gridControl2Results[0,1].Style.Value = "Name";
			this.gridControl2Results[0,2].Style.Value = "Points";
			this.gridControl2Results[0,3].Style.Value = "Year";
			this.gridControl2Results[0,4].Style.Value = "Temp. ranges (K)";
			this.gridControl2Results[0,5].Style.Value = "Press. ranges (Pa)";

			for (i = 0; i < PropSum.Count; i ++)
			{
				this.gridControl2Results[i+1,1].Style.Value = PropSum[i].ToString();
				this.gridControl2Results[i+1,2].Style.Value = PropSumPnt[i].ToString();
				this.gridControl2Results[i+1,3].Style.Value = PropSumYear[i].ToString();
				this.gridControl2Results[i+1,4].Style.Value = PropSumTRnge[i].ToString();
				this.gridControl2Results[i+1,5].Style.Value = PropSumPRnge[i].ToString();
			}
			this.gridControl2Results.Refresh();
		}
		
		/// <summary>
		/// Splits the client width, less the 30-pixel row-number column, into ninths: name 3,
		/// points 1, year 1, and 2 for each range. Example: client width 350 gives 320, so a ninth
		/// is 35: name 105, points 35, year 35, ranges 70 each.
		/// </summary>
		private void SetGridColumnWidthSum(ref Stingray.Grid.GridControl gridControl0)
		{
			if (gridControl0.ColCount <= 0)
			{
				return;
			}

			int nColWidth = 30;

			gridControl0.SetColWidth(0, 0, nColWidth);
			// Also sizes gridControl1Data itself, whichever grid was passed in. The single view
			// reserves space for the citation box (1.3 times its height) and the check box.
			if (this.IsMultiPropNode)
			{
				gridControl1Data.Height = this.tabPageMixData.Height - 2 * this.button1PlotData.Height;
			}
			else
			{
				gridControl1Data.Height = this.tabPageMixData.Height - 2 * this.button1PlotData.Height - (int)(1.3 * this.textBox1Citation.Height) - this.checkBox1_unc.Height;
			}
			int ClientWidth = gridControl0.ClientRectangle.Right - gridControl0.ClientRectangle.Left - nColWidth;
			int iCol = gridControl0.ColCount;
			int colWidth = ClientWidth/9;
			
			int colWidth1 = 2 * colWidth;
			int colWidth0 = 3 * colWidth; // for name column
		
			gridControl0.SetColWidth(1, 1, colWidth0);
			gridControl0.SetColWidth(2, 3, colWidth);
			gridControl0.SetColWidth(4, 4, colWidth1);
			gridControl0.SetColWidth(5, 5, colWidth1);
			gridControl0.Refresh();
		}

		/// <summary>
		/// Gives every visible column among 1 to 8 an equal share of the client width less the
		/// row-number column. Example: 350 wide with NumberOfRowDisplayed 4 gives (350-30)/4 = 80.
		/// ResizeAllControls sends a zero divisor to the summary method instead, so this one is
		/// reached with a non-zero value.
		/// </summary>
		private void SetGridColumnWidth(ref Stingray.Grid.GridControl gridControl0)
		{
			if (gridControl0.ColCount <= 0)
			{
				return;
			}

			int nColWidth = 30;

			gridControl0.SetColWidth(0, 0, nColWidth);
			if (this.IsMultiPropNode)
			{
				gridControl1Data.Height = this.tabPageMixData.Height - 2 * this.button1PlotData.Height;
			}
			else
			{
				gridControl1Data.Height = this.tabPageMixData.Height - 2 * this.button1PlotData.Height - (int)(1.3 * this.textBox1Citation.Height) - this.checkBox1_unc.Height;
			}
			int ClientWidth = gridControl0.ClientRectangle.Right - gridControl0.ClientRectangle.Left - nColWidth;
			int iCol = gridControl0.ColCount;
			int colWidth = ClientWidth/NumberOfRowDisplayed;
			
			for (int i = 1; i <= 8; i ++)
			{
				if (!gridControl0.IsColHidden(i))
				{
					gridControl0.SetColWidth(i, i, colWidth);
				}
			}
		}

		/// <summary>
		/// Central dispatch to ButtonClicked. Codes 4, 6 and 7 pass the names unchanged with no
		/// extra list, and 8 passes both unchanged. Every other code first keeps only names that
		/// are keys in myMixPropSortedList. Of those, 121 to 139, 150, 152 and 102 to 104 pass the
		/// extra list, and all others (plot codes, 160) pass null.
		/// </summary>
		private void OnButtonClicked(ArrayList desNames, string tabeName, ArrayList TDEReevalT, int iHelpCode)
		{
			if (ButtonClicked != null)
			{
				// These checks come before the filtering loop, so the Help button can pass a null
				// name list.
				if(iHelpCode == 4 || iHelpCode == 6 || iHelpCode == 7)
				{
					this.ButtonClicked(this, desNames, tabeName, null, iHelpCode);
					return;
				}

				if(iHelpCode == 8)
				{
					this.ButtonClicked(this, desNames, tabeName, TDEReevalT, iHelpCode);
					return;
				}

				
				// Example: names ["A", "X"] with only A loaded leaves ["A"]. A null name list
				// reaching this loop would throw.
				ArrayList aN = new ArrayList();
				foreach(string desN in desNames)
				{
					if(myMixPropSortedList.ContainsKey(desN))
					{
						aN.Add(desN.ToString());
					}
				}

				if (iHelpCode > 120 && iHelpCode < 140)
				{
					this.ButtonClicked(this, aN, tabeName, TDEReevalT, iHelpCode);
					return;
				}

				if (iHelpCode == 150 || iHelpCode == 152)
				{
					this.ButtonClicked(this, aN, tabeName, TDEReevalT, iHelpCode);
					return;
				}

                if (iHelpCode == 102 || iHelpCode == 103 || iHelpCode == 104)
                {
                    this.ButtonClicked(this, aN, tabeName, TDEReevalT, iHelpCode);                   
                    return;
                }
				this.ButtonClicked(this,aN,tabeName, null, iHelpCode);
			}
		}
		/// <summary>
		/// Forwards events from the property, plot and consistency dialogs, with the dialog as
		/// sender and without the extra list.
		/// </summary>
		public void OnFormButtonClickedMix(object sender, ArrayList propNames, string tabName, ArrayList TDEReevalT, int iHelpCode)
		{
			if (ButtonClicked != null)
			{
				//---- from binary data regression
				this.ButtonClicked(sender, propNames, tabName, null, iHelpCode);
			}
		}
		
		/// <summary>
		/// Builds the regression code from the algorithm and the two model choices, checks that at
		/// least one parameter is selected, then starts a worker that collects the grid choices and
		/// raises the request.
		/// </summary>
		private void button5Regression_Click(object sender, System.EventArgs e)
		{
			//regress thermo values

			int iHelpCode = 120;
			int nCheck = 0;

			// Simplex gives 121 to 129 and annealing 131 to 139. Within each block, NRTL starts at
			// +0, UNIQUAC at +3 and Wilson at +6, with Ideal Gas +1, Redlich-Kwong +2 and
			// Hayden-O'Connell +3. Example: UNIQUAC with Hayden-O'Connell gives 126 with simplex
			// and 136 with annealing.
			if (radioButton1Simplex.Checked)
			{
				if (comboBox1ACModel.SelectedItem == "NRTL" && comboBox2GasModel.SelectedItem == "Ideal Gas")
				{
					iHelpCode = 121;
				}
				else if (comboBox1ACModel.SelectedItem == "NRTL" && comboBox2GasModel.SelectedItem == "Redich-Kwong")
				{
					iHelpCode = 122;
				}
				else if (comboBox1ACModel.SelectedItem == "NRTL" && comboBox2GasModel.SelectedItem == "Hayden-O'Connell")
				{
					iHelpCode = 123;
				}
				else if (comboBox1ACModel.SelectedItem == "UNIQUAC" && comboBox2GasModel.SelectedItem == "Ideal Gas")
				{
					iHelpCode = 124;
				}
				else if (comboBox1ACModel.SelectedItem == "UNIQUAC" && comboBox2GasModel.SelectedItem == "Redich-Kwong")
				{
					iHelpCode = 125;
				}
				else if (comboBox1ACModel.SelectedItem == "UNIQUAC" && comboBox2GasModel.SelectedItem == "Hayden-O'Connell")
				{
					iHelpCode = 126;
				}
				else if (comboBox1ACModel.SelectedItem == "Wilson" && comboBox2GasModel.SelectedItem == "Ideal Gas")
				{
					iHelpCode = 127;
				}
				else if (comboBox1ACModel.SelectedItem == "Wilson" && comboBox2GasModel.SelectedItem == "Redich-Kwong")
				{
					iHelpCode = 128;
				}
				else if (comboBox1ACModel.SelectedItem == "Wilson" && comboBox2GasModel.SelectedItem == "Hayden-O'Connell")
				{
					iHelpCode = 129;
				}
				else
				{
					MessageBox.Show("Please select AC model and gas model");
					return;
				}
			}
			else 
			{
				if (comboBox1ACModel.SelectedItem == "NRTL" && comboBox2GasModel.SelectedItem == "Ideal Gas")
				{
					iHelpCode = 131;
				}
				else if (comboBox1ACModel.SelectedItem == "NRTL" && comboBox2GasModel.SelectedItem == "Redich-Kwong")
				{
					iHelpCode = 132;
				}
				else if (comboBox1ACModel.SelectedItem == "NRTL" && comboBox2GasModel.SelectedItem == "Hayden-O'Connell")
				{
					iHelpCode = 133;
				}
				else if (comboBox1ACModel.SelectedItem == "UNIQUAC" && comboBox2GasModel.SelectedItem == "Ideal Gas")
				{
					iHelpCode = 134;
				}
				else if (comboBox1ACModel.SelectedItem == "UNIQUAC" && comboBox2GasModel.SelectedItem == "Redich-Kwong")
				{
					iHelpCode = 135;
				}
				else if (comboBox1ACModel.SelectedItem == "UNIQUAC" && comboBox2GasModel.SelectedItem == "Hayden-O'Connell")
				{
					iHelpCode = 136;
				}
				else if (comboBox1ACModel.SelectedItem == "Wilson" && comboBox2GasModel.SelectedItem == "Ideal Gas")
				{
					iHelpCode = 137;
				}
				else if (comboBox1ACModel.SelectedItem == "Wilson" && comboBox2GasModel.SelectedItem == "Redich-Kwong")
				{
					iHelpCode = 138;
				}
				else if (comboBox1ACModel.SelectedItem == "Wilson" && comboBox2GasModel.SelectedItem == "Hayden-O'Connell")
				{
					iHelpCode = 139;
				}
				else
				{
					MessageBox.Show("Please select AC model and gas model");
					return;
				}
			}

			// Only the regress column counts; ticking "Set symmetric" alone is not enough.
			for (int ipara = 0; ipara < 5; ipara ++)
			{
				if (this.gridControl4_para.get_Cell(ipara+1, 1).Style.Value == "1")
				{
					nCheck ++;
				}
			}
			if (nCheck == 0)
			{
				MessageBox.Show("Please select parameters to be regressed");
				return;
			}
			
			// Start stays disabled and Stop enabled until ThreadFinished reverses them.
			this.button6Stop.Enabled = true;
			this.button5Regression.Enabled = false;

			this.textBox_fitting.Clear(); 
			this.textBox_fitting.Text = "Start initialization";

			this.textBox_fitting.Text += Environment.NewLine;
			this.textBox_fitting.Text += "Doing evaluation for component 1...";

			// Clears any stop signal left from an earlier run before the new worker starts.
			m_EventStopThread.Reset();
			m_EventThreadStopped.Reset();

			m_WorkerThread = new Thread(new ParameterizedThreadStart(WorkerThreadFunction));
			m_WorkerThread.Name = "BinFit Worker Thread";
			// The code reaches WorkerThreadFunction as a boxed int.
			m_WorkerThread.Start(iHelpCode);

		}
		
		/// <summary>
		/// Runs on the worker thread. It reads the grid cells directly, collects the ticked
		/// data-set names and parameter names, and raises the request through OnButtonClicked, so
		/// the host's handler runs on this thread. PushParaFitting therefore marshals its UI
		/// updates with Invoke.
		/// </summary>
		private void WorkerThreadFunction(object modelcode)
		{
			string tabSource = "Regression Console";     
			ArrayList desNames = new ArrayList();
			ArrayList modelCode = new ArrayList();
			int numSel = this.gridControl4_dat.RowCount;
			int halpCode = (int)modelcode;

			// Scans every row up to the data grid's RowCount; column 2 gives the data-set name.
			for (int i = 0; i < numSel; i ++)
			{
				if (this.gridControl4_dat.get_Cell(i+1, 1).Style.Value == "1")
				{
					desNames.Add(this.gridControl4_dat.get_Cell(i+1, 2).Style.Value);
				}
			}

			for (int j = 0; j < 5; j ++)
			{
				if(this.gridControl4_para.get_Cell(j+1, 1).Style.Value == "1")
				{
					modelCode.Add(this.gridControl4_para.get_Cell(j+1, 2).Style.Value);
				}
				// A ticked symmetric box adds the name with "sym" appended. Example: Bij with both
				// boxes ticked adds "Bij" and "Bijsym".
				if(this.gridControl4_para.get_Cell(j+1, 3).Style.Value == "1")
				{
					modelCode.Add(this.gridControl4_para.get_Cell(j+1, 2).Style.Value+"sym");
				}
			}

			if (desNames != null && modelCode != null)
			{
				OnButtonClicked(desNames, tabSource, modelCode, halpCode);
			}
		}

		private void button6Stop_Click(object sender, System.EventArgs e)
		{
			StopThread();
		}

		/// <summary>
		/// Saves data sets through the host. Normally a dialog picks the sets and the choices are
		/// recorded in mySavedDataSet. A set from the data-set form is saved alone and replaces the
		/// saved list. Incomplete sets trigger a warning, then the host receives code 102, 103 or
		/// 104.
		/// </summary>
		private void button2SaveData_Click(object sender, System.EventArgs e)
		{
			string tabSource = "Experimental Data";

			ArrayList selPropNames = new ArrayList();

			ArrayList SelPropNamesUserDefined = new ArrayList();

			bool bSaveAccepted = false;

			if (!myIsFromDataSetForm)
			{
				// The dialog must return the user-defined list in the same order and length as the
				// names, since both are indexed by i below.
				ShowPropForm(myMixPropNames, mySelectProperties, myMixPropSortedList, tabSource, out selPropNames, out bSaveAccepted, out SelPropNamesUserDefined);

				if (selPropNames != null && selPropNames.Count > 0)
				{
					for (int i = 0; i < selPropNames.Count; i ++)
					{
						if (!mySavedDataSet.Contains(selPropNames[i]))
						{
							mySavedDataSet.Add(selPropNames[i]);
							mySavedDataSetUserDefined.Add(selPropNames[i], SelPropNamesUserDefined[i]);
						}
						else
						{
							// Saving a name again only updates its user-defined value.
							int Index = mySavedDataSetUserDefined.IndexOfKey(selPropNames[i]);
							mySavedDataSetUserDefined.SetByIndex(Index, SelPropNamesUserDefined[i]);
						}
					}
					mySavedDataSet.Sort();
				}
			}
			else
			{
				// The data-set-form path never sets bSaveAccepted, so it always ends with code 104
				// below.
				selPropNames.Add(mySelectProperties[0]);
				mySavedDataSet.Clear();
				mySavedDataSet.Add(selPropNames[0]);
			}

			if (selPropNames != null && selPropNames.Count > 0)
			{
				string sWarning = "";
				bool bWarning = false;
				for (int i = 0; i < selPropNames.Count; i ++)
				{
					IApedNISTMixPropValue propMixValue = (IApedNISTMixPropValue)myMixPropSortedList[selPropNames[i]];

					if (propMixValue != null)
					{
						int nVar = propMixValue.nVar;
						ArrayList expValue = propMixValue.ExpValues;
						ArrayList expX1 = propMixValue.ExpX1;
						ArrayList expTemp = propMixValue.ExpTemp;
						ArrayList expPres = propMixValue.ExpPres;

                        string sVias = ".";
                        bool IsTemperatureMissing = false;
                        bool IsPressureMissing = false;
                        bool IsXMissing = false;
                        bool IsVariable1 = false;

                        // With one variable a set is always flagged. With two variables, a missing
                        // x1, T or P on any row flags it, and the reason of the last missing entry
                        // found is the one reported.
                        if (nVar == 1)
                        {
                            IsVariable1 = true;
                            sVias = " because only one variable exists.";
                        }
                        if (nVar == 2)
                        {
                            for (int i1 = 0; i1 < (propMixValue.ExpNumMix); i1++)
                            {
                                if ((double)expX1[i1] < 0)
                                {
                                    IsXMissing = true;
                                    sVias = " because liquid composition (X1) is missing.";
                                }
                                if ((double)expTemp[i1] < 0)
                                {
                                    // Temperature counts as missing only for these two
                                    // pressure-based phase descriptions, and pressure only for the
                                    // temperature-based one, excluding surface tension.
                                    if (propMixValue.PhaseVarIdx == " (Liquid vs. Gas ) (X1(L), P )" || propMixValue.PhaseVarIdx == " (Liquid vs. Gas ) (X1(G), P )")
                                    {
                                        IsTemperatureMissing = true;
                                        sVias = " because temperature (T) is missing.";
                                    }
                                }
                                if ((double)expPres[i1] < 0)
                                {
                                    if (propMixValue.PhaseVarIdx == " (Liquid vs. Gas ) (X1(G), T )" && propMixValue.PropNameIdx != "Surface tension")
                                    {
                                        IsPressureMissing = true;
                                        sVias = " because pressure (P) is missing.";
                                    }
                                }
                            }
                        }

                        if (IsVariable1 || IsXMissing || IsTemperatureMissing || IsPressureMissing)
                        {
                            sWarning = sWarning + selPropNames[i] + " will be saved as incomplete dataset " + sVias + "\n";
                            bWarning = true;
                        }
					}
				}

				if (bWarning)
				{
					System.Windows.Forms.MessageBox.Show(sWarning, "NIST/TDE", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
				}

				// 102 when the dialog reports an accepted save, 103 when not, and 104 for
				// data-set-form data.
				int iHelpCode = 102;
				if (tabSource == "Experimental Data" && !bSaveAccepted)
				{
					if (myIsFromDataSetForm)
					{
						iHelpCode = 104;
					}
					else
					{
						iHelpCode = 103;
					}
				}
				OnButtonClicked(selPropNames, tabSource, SelPropNamesUserDefined, iHelpCode);

				// Re-evaluates the regress button for the leaf currently shown.
				if (mySavedDataSet.Contains(mySelectProperties[0]) && !myIsFromDataSetForm)
				{
					button7RegressData.Enabled = true;
				}
				else
				{
					button7RegressData.Enabled = false;
				}
			}

			this.Refresh();
		}

		/// <summary>
		/// Opens the regression dialog for the saved sets. Code 153 is sent before the dialog
		/// opens; the dialog helper sends -999 after it closes. The choice is then sent as 150
		/// (regression) or 152 (evaluation).
		/// </summary>
		private void button7RegressData_Click(object sender, System.EventArgs e)
		{
			string tabSource = "Experimental Data";
			ArrayList selectDRSMixPropNames = null;
			bool IsRegression = false;
			ArrayList EnterDRSID = null;
			ArrayList selPropNamesUserDefined = new ArrayList();
			if (mySavedDataSet != null && mySavedDataSet.Count > 0)
			{
				int iHelpCode = 153;

				ButtonClicked.Invoke(this, null, "", null, iHelpCode);

				ShowTDEBinMixDataRegressionForm(mySavedDataSet, mySavedDataSetUserDefined, mySelectProperties, myMixPropSortedList, tabSource, 
						out selectDRSMixPropNames, out EnterDRSID, out IsRegression, out selPropNamesUserDefined);

				if (IsRegression)
				{
					iHelpCode = 150;
				}
				else
				{
					iHelpCode = 152;
				}

				if (selectDRSMixPropNames != null && selectDRSMixPropNames.Count > 0 && EnterDRSID != null && EnterDRSID.Count > 0 && selPropNamesUserDefined != null && selPropNamesUserDefined.Count > 0)
				{
					for (int i = 0; i < selPropNamesUserDefined.Count; i ++)
					{
						EnterDRSID.Add(selPropNamesUserDefined[i]);
					}
					selectDRSMixPropNames.Sort();
					OnButtonClicked(selectDRSMixPropNames, tabSource, EnterDRSID, iHelpCode);
				}
			}
		}
		
		/// <summary>
		/// First use asks the host to test the current selection (code 160) and shows a busy state
		/// until PushPropConsistencyTestBack restores the button as "Result". Afterwards the button
		/// opens the stored results for the first selected name.
		/// </summary>
		private void button8Consistency_Click(object sender, System.EventArgs e)
		{
			string tabSource = "Experimental Data";
			if (!IsConsistencyTestDone)
			{
				if (mySelectProperties != null && mySelectProperties.Count > 0)
				{
                    System.Windows.Forms.MessageBox.Show("NIST/TDE is performing consistency test, this will take a few minutes. Please wait...", "NIST/TDE", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
					button8Consistency.Text = "Testing...";
                    button8Consistency.Enabled = false;
                    button8Consistency.Refresh();
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

					int iHelpCode = 160;
					OnButtonClicked(mySelectProperties, tabSource, null, iHelpCode);

                    
                }
			}
            else
			{
                if (mySelectProperties != null && mySelectProperties.Count > 0)
                {
                    string prop = mySelectProperties[0].ToString();
                    IApedNISTMixPropValue propMixValu = (IApedNISTMixPropValue)myMixPropSortedList[prop];
                    if (propMixValu != null)
                    {
                        ShowTDEBinMixConsistencyForm(prop, mySelectProperties,
                            propMixValu.t1Herington,
                            propMixValu.t2VanNess,
                            propMixValu.t3Point,
                            propMixValu.t4Infinite);
                    }
                }
				return;
			}
		}

        private void button9Help_Click(object sender, System.EventArgs e)
        {
            string tabSource = "Experimental Data";

            // Code 6 with no names; OnButtonClicked forwards it without filtering.
            int iHelpCode = 6;
            OnButtonClicked(null, tabSource, null, iHelpCode);
        }

		/// <summary>
		/// Opens the property dialog in mode 3 with the saved names. The outputs stay null or false
		/// unless the dialog returns a selection. Code -999 is sent after the dialog closes.
		/// </summary>
		private void ShowTDEBinMixDataRegressionForm(ArrayList propNames, SortedList propNamesUserDefined, ArrayList selectProperties, SortedList propSortedList, string tabName, out ArrayList selectDRSMixPropNames, out ArrayList EnterDRSID, out bool IsRegression, out ArrayList selectDRSMixPropNamesUserDefined)
		{
			selectDRSMixPropNames = null;
			selectDRSMixPropNamesUserDefined = null;
			EnterDRSID = null;
			IsRegression = false;

			TDEPropertiesForm Dlg = new TDEPropertiesForm(propNames, propNamesUserDefined, selectProperties, propSortedList, tabName, 3, myDRSDefaultProperty);
            
			if (Dlg != null)
			{
				// Lets the dialog send its own requests to the host while it is open.
				Dlg.ButtonClicked +=new NISTDataButtonClickedEventHandler(this.OnFormButtonClickedMix);
				Dlg.ShowDialog();		
				
				if (Dlg.SelectPropNames.Count > 0)
				{
					selectDRSMixPropNames = Dlg.SelectPropNames;
					selectDRSMixPropNamesUserDefined = Dlg.SelectPropNamesUserDefined;
					EnterDRSID = Dlg.DRSID;
					IsRegression = Dlg.IsRregression;
				}
			}

            this.Refresh();

            int iHelpCode = -999;
            ButtonClicked.Invoke(this, null, "", null, iHelpCode);
		}

		private void button1PlotData_Click(object sender, System.EventArgs e)
		{
			string tabSource = "Experimental Data";

			if (mySelectProperties != null && mySelectProperties.Count > 0)
			{
				int plotCode;
				// PlotType 0 asks the user, while 1 to 4 map straight to 111, 112, 117 and 118.
				// Only codes above 110 are sent, so cancelling the dialog (0) sends nothing.
				if (PlotType == 0)
				{
					ShowTDEBinMixPlotForm(ref UserSelectPlotType);
					plotCode = UserSelectPlotType;
				}
				else if (PlotType == 1)
				{
					plotCode = 111;
				}
				else if (PlotType == 2)
				{
					plotCode = 112;
				}
				else if (PlotType == 3)
				{
					plotCode = 117;
				}
                else if (PlotType == 4)
                {
                    plotCode = 118;
                }
				else
				{
					plotCode = 112; // default for T-x-y
				}

				if (plotCode > 110)
				{
					OnButtonClicked(mySelectProperties, tabSource, null, plotCode);
				}
			}
		}
		/// <summary>
		/// Hands ExptDataType to the dialog and reads back the chosen code, or 0 when cancelled.
		/// The parameter shadows the field it is called with.
		/// </summary>
		private void ShowTDEBinMixPlotForm(ref int UserSelectPlotType)
		{
			TDEBinMixPlot Dlg = new TDEBinMixPlot();

			if (Dlg != null)
			{
				Dlg.PutPlotType(this.ExptDataType);
				DialogResult dlgResult = Dlg.ShowDialog();
				if (!Dlg.GetCancelStatus())
				{
					Dlg.GetUserInput(ref UserSelectPlotType);
				}
				else
				{
					UserSelectPlotType = 0;
				}
			}
		}

		/// <summary>
		/// Opens the property dialog in mode 2. bSaveAccepted starts true, so closing without a
		/// selection returns null names with true, and the caller then skips saving.
		/// </summary>
		private void ShowPropForm(ArrayList propNames, ArrayList selectProperties, SortedList propSortedList, string tabName, out ArrayList selectPropNames, out bool bSaveAccepted, out ArrayList SelectPropNamesUserDefined)
		{
			selectPropNames = null;
			bSaveAccepted = true;
			SelectPropNamesUserDefined = null;

			TDEPropertiesForm Dlg = new TDEPropertiesForm(propNames, null, selectProperties, propSortedList, tabName, 2, myDRSDefaultProperty);

			if (Dlg != null)
			{
				Dlg.ButtonClicked +=new NISTDataButtonClickedEventHandler(this.OnFormButtonClickedMix);
				Dlg.ShowDialog();			
				
				if (Dlg.SelectPropNames.Count > 0)
				{
					selectPropNames = Dlg.SelectPropNames;
					bSaveAccepted = Dlg.bSaveAcceptedOnly;
					SelectPropNamesUserDefined = Dlg.SelectPropNamesUserDefined;
				}
			}

			this.Refresh();

            int iHelpCode = -999;
            ButtonClicked.Invoke(this, null, "", null, iHelpCode);
		}

		private void ShowTDEBinMixConsistencyForm(string desProp, ArrayList SelectProperties, 
			ArrayList t1Herington, ArrayList t2VanNess, ArrayList t3Point, ArrayList t4Infinite)
		{
			// Shows the four stored test-result lists for one data set; the dialog's requests are
			// forwarded to the host.
			TDEBinMixConsistency Dlg = new TDEBinMixConsistency(desProp, SelectProperties,
				t1Herington, t2VanNess, t3Point, t4Infinite);

			if (Dlg != null)
			{
				Dlg.ButtonClicked +=new NISTDataButtonClickedEventHandler(this.OnFormButtonClickedMix);
				DialogResult dlgResult = Dlg.ShowDialog();
			}
		}

		// TreeView control.
		private void treeView1Data_AfterSelect(object sender, System.EventArgs e)
		{
			// All data buttons are disabled first; ShowSingleMixProperties re-enables the ones
			// that fit the selected data set, and a branch node leaves them off.
			this.button1PlotData.Enabled = false;
			this.button2SaveData.Enabled = false;
			this.button7RegressData.Enabled = false;
			this.button8Consistency.Enabled = false;
			ShowSelectMixProperties();
			this.Refresh();
		}

		private void treeView2Results_AfterSelect(object sender, System.EventArgs e)
		{
			ShowSelectMixPropertiesResults();
		}

		private void ApedNISTMixDataCtl_Load(object sender, System.EventArgs e)
		{

		}

		private void ApedNISTMixDataCtl_Click(object sender, System.EventArgs e)
		{
		}

		private void ApedNISTMixDataCtl_Enter(object sender, System.EventArgs e)
		{
		}

		private void ApedNISTMixDataCtl_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{

		}

		private void ApedNISTMixDataCtl_Leave(object sender, System.EventArgs e)
		{
		}

		private void ApedNISTMixDataCtl_VisibleChanged(object sender, System.EventArgs e)
		{
			if (this.Visible)
			{
				this.ApedNISTMixDataCtl_Load(sender, e);
			}
		}

		#region Object methods
		/// <summary>
		/// Records each top-level control's bounds and its edges as fractions of the control's
		/// current size, keyed by TabIndex. Duplicate TabIndex values would make the SortedList
		/// adds throw; here this.Controls holds only tabControl2.
		/// </summary>
		private void SaveOrigBounds()
		{
			controlIndexs = new SortedList();
			controlBounds = new SortedList();
			controls = this.Controls;

			controlLefts = new double[controls.Count];	
			controlWidths = new double[controls.Count];
			controlRights = new double[controls.Count];		
			controlTops = new double[controls.Count];
			controlHeights = new double[controls.Count];
			controlBottoms = new double[controls.Count];
			int clientWidth = this.Bounds.Width;
			int clientHeight = this.Bounds.Height;	
			int displayNumber = 0;

			foreach(Control crtl in controls)
			{
				int idx = crtl.TabIndex;	
				controlIndexs.Add(idx, displayNumber);
				controlBounds.Add(idx, crtl.Bounds);

				controlLefts[displayNumber] = (double)crtl.Left/(double)clientWidth;
				controlWidths[displayNumber] = (double)crtl.Width/(double)clientWidth;	
				controlRights[displayNumber] = (double)(clientWidth - crtl.Left - crtl.Width)/(double)clientWidth;
				controlTops[displayNumber] = (double)crtl.Top/(double)clientHeight;
				controlHeights[displayNumber] = (double)crtl.Height/(double)clientHeight;
				controlBottoms[displayNumber] = (double)(clientHeight - crtl.Top - crtl.Height)/(double)clientHeight;
			
				displayNumber ++;
			}
		}

		/// <summary>
		/// The main machinery. When the docklet is resized, the original value of all positions and  
		/// dimensions are multiplied by the corresponding ratios.
		/// </summary>
        private void OnResize(System.Object sender, System.EventArgs e)
        {
			// Does nothing until SaveOrigBounds has captured the controls.
			if(controls != null)
			{
				ApedGlobal.ResizeControls(this, controls, controlIndexs, controlBounds, controlLefts, 
					controlWidths, controlRights, controlTops, controlHeights,
					controlBottoms );	
				this.Refresh();
			}
        } 

		public void ApedNISTMixDataCtl_Resize(object sender, System.EventArgs e)
		{
			System.Drawing.Rectangle rectBounds = this.Bounds;

			// Example: shrinking to 500 wide with an initial width of 544 sets the width back to
			// 544. SetBounds can raise Resize again, re-entering this handler with the clamped
			// size.
			if( rectBounds.Height != this.m_prevBounds.Height || rectBounds.Width != this.m_prevBounds.Width )
			{
				if( rectBounds.Height < this.m_initBounds.Height ) 
				{
					this.SetBounds( this.Bounds.Left, this.Bounds.Top, this.Bounds.Width, this.m_initBounds.Height, BoundsSpecified.Height );
				}
				if( rectBounds.Width < this.m_initBounds.Width )
				{
					this.SetBounds( this.Bounds.Left, this.Bounds.Top, this.m_initBounds.Width, this.Bounds.Height, BoundsSpecified.Width );
				}
				this.m_prevBounds = this.Bounds;
				// Layout uses ClientSize, read after any clamping above.
				ResizeAllControls( ClientSize.Width, ClientSize.Height);
				this.Refresh();
			}
		}

		public void ResizeAllControls(int width, int height)
		{
			if (this.m_Controls != null && this.m_Controls.Count > 0)
			{
				// Each registered control is placed at its stored fractions of the new client
				// size, truncated to whole pixels.
				foreach(IChildControl cChild in this.m_Controls.Values)
				{                  
					Control child = cChild.Child;
					int splitX = (int)(cChild.X * width);
					int splitY = (int)(cChild.Y * height);
					int splitWidth = (int)(cChild.W * width);
					int splitHeight = (int)(cChild.H * height);

					child.SetBounds(splitX, splitY, splitWidth, splitHeight);
				}
			}

			// 0 and 5 (startup or summary) use the ninths split, 10 (consistency summary) only
			// resets the height, and any other value uses the equal split.
			switch (NumberOfRowDisplayed)
			{
				case 0:
					SetGridColumnWidthSum(ref this.gridControl1Data);
					break;
				case 5:
					SetGridColumnWidthSum(ref this.gridControl1Data);
					break;
				case 10:
					this.gridControl1Data.Height = tabPageMixData.Height - 2 * this.button1PlotData.Height;
					break;
				default:
					SetGridColumnWidth(ref this.gridControl1Data);
					break;
			}
			this.Refresh();
		}
		#endregion

		#region interface methods
		// description: SetTabPages
		// =========================================================
		public void SetTabPages(bool bProperty, bool bParameter)
		{
			// bProperty controls the console page and bParameter the results page; adding a page
			// that is already there or removing one that is absent is avoided.
			if (!bProperty)
			{
				if (this.tabControl2.TabPages.Contains(tabPageConsole))
				{
					this.tabControl2.TabPages.Remove(tabPageConsole);
				}
			}
			else
			{
				if (!this.tabControl2.TabPages.Contains(tabPageConsole))
				{
					this.tabControl2.TabPages.Add(tabPageConsole);
				}
			}

			if (!bParameter)
			{
				if (this.tabControl2.TabPages.Contains(tabPageResults))
				{
					this.tabControl2.TabPages.Remove(tabPageResults);
				}
			}
			else
			{
				if (!this.tabControl2.TabPages.Contains(tabPageResults))
				{
					this.tabControl2.TabPages.Add(tabPageResults);
				}
			}
			// Changing the selected tab raises SelectedIndexChanged, which refreshes the data
			// view.
			this.tabControl2.SelectedTab = tabPageMixData;
		}

		private void tabControl2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int i = 0;
			int j = 0;

			int numNISTBinMixProp = 0;
			int numBinary = 0;
			int numBinarySel = 0;
			int calWeight = 1;
			ArrayList numBinLiqGasName = new ArrayList();
			ArrayList numBinLiqGasPnt = new ArrayList();

			// Nodes[0] is the "Data" root; its children are the property nodes.
			numNISTBinMixProp = this.treeView1Data.Nodes[0].GetNodeCount(false);

			// Returning to the data tab restores the selection state from the data tree.
			if (this.tabControl2.SelectedTab == tabPageMixData && this.treeView1Data.SelectedNode != null && myMixPropSortedList != null)
			{
				ShowSelectMixProperties();
			}

			if (this.tabControl2.SelectedTab.Text == "Regression Console")
			{
				for (i = 0; i < numNISTBinMixProp; i ++)
				{
					string sNISTPorpName = this.treeView1Data.Nodes[0].Nodes[i].Text.ToString();
					if (sNISTPorpName == "Binary VLE")
					{
						// Uses the first group under Binary VLE, which after sorting is the
						// alphabetically first of Isobaric, Isothermal and Others. Leaves have no
						// children, so the deep count equals the number of data sets.
						numBinary = this.treeView1Data.Nodes[0].Nodes[i].Nodes[0].GetNodeCount(true);
						for (j = 0; j < numBinary; j ++)
						{
							string sPropName = this.treeView1Data.Nodes[0].Nodes[i].Nodes[0].Nodes[j].Text;
							IApedNISTMixPropValue propMixValue = (IApedNISTMixPropValue)myMixPropSortedList[sPropName];
							if (propMixValue != null && propMixValue.PropNameIdx == "Binary VLE")
							{
								numBinLiqGasName.Add(sPropName);
								numBinLiqGasPnt.Add(propMixValue.ExpNumMix.ToString());
							}
						}
					}
				}

				for (j = 0; j < numBinLiqGasName.Count; j ++)
				{
					if (this.gridControl4_dat.get_Cell(j+1, 1).Style.Value == "1")
					{
						numBinarySel ++;
					}
				}
				// The grid is seeded only when no row is ticked, so the user's choices survive tab
				// changes. Seeding ticks every set with weight 1.
				if (numBinarySel == 0)
				{
					this.gridControl4_dat.RowCount = numBinLiqGasName.Count;
					this.gridControl4_dat.ColCount = 4;
					this.gridControl4_dat.SetColWidth(1, 1, 25);
					this.gridControl4_dat.SetColWidth(2, 2, 100);
					this.gridControl4_dat.SetColWidth(3, 4, 50);
					this.gridControl4_dat[0, 1].Style.Value = "";
					this.gridControl4_dat[0, 2].Style.Value = "Data set";
					this.gridControl4_dat[0, 3].Style.Value = "Weight";
					this.gridControl4_dat[0, 4].Style.Value = "Points";

					for (j = 0; j < numBinLiqGasName.Count; j ++)
					{
						this.gridControl4_dat[j+1, 1].Style.Value = "1";
						this.gridControl4_dat[j+1, 2].Style.Value = numBinLiqGasName[j].ToString();
						this.gridControl4_dat[j+1, 3].Style.Value = calWeight.ToString();
						this.gridControl4_dat[j+1, 4].Style.Value = numBinLiqGasPnt[j].ToString();
					}
				}
			}
		}

		private void tabControl2_datset_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int i = 0;

			int numSelPara = 0;

			// The same rule applies to parameters: on first visit, or when nothing is ticked, five
			// rows Aij to Eij are seeded with both boxes cleared.
			if (tabControl2_datset.SelectedTab.Text == "Parameters")
			{
				for (i = 0; i < 5; i ++)
				{
					if (this.gridControl4_para.get_Cell(i+1, 1).Style.Value == "1")
					{
						numSelPara ++;
					}
				}
				if (numSelPara == 0)
				{
					this.gridControl4_para.RowCount = 5;
					this.gridControl4_para.ColCount = 3;
					this.gridControl4_para.SetColWidth(1, 1, 25);
					this.gridControl4_para.SetColWidth(2, 2, 100);
					this.gridControl4_para.SetColWidth(3, 3, 100);
					this.gridControl4_para[0, 1].Style.Value = "";
					this.gridControl4_para[0, 2].Style.Value = "T dep. param.";
					this.gridControl4_para[0, 3].Style.Value = "Set symmetric";

					this.gridControl4_para[1, 1].Style.Value = "0";
					this.gridControl4_para[1, 2].Style.Value = "Aij";
					this.gridControl4_para[1, 3].Style.Value = "0";

					this.gridControl4_para[2, 1].Style.Value = "0";
					this.gridControl4_para[2, 2].Style.Value = "Bij";
					this.gridControl4_para[2, 3].Style.Value = "0";

					this.gridControl4_para[3, 1].Style.Value = "0";
					this.gridControl4_para[3, 2].Style.Value = "Cij";
					this.gridControl4_para[3, 3].Style.Value = "0";

					this.gridControl4_para[4, 1].Style.Value = "0";
					this.gridControl4_para[4, 2].Style.Value = "Dij";
					this.gridControl4_para[4, 3].Style.Value = "0";

					this.gridControl4_para[5, 1].Style.Value = "0";
					this.gridControl4_para[5, 2].Style.Value = "Eij";
					this.gridControl4_para[5, 3].Style.Value = "0";
				}
			}
		}

		private void tabControl2_Click(object sender, System.EventArgs e)
		{

		}

		private void tabControl2_TabIndexChanged(object sender, System.EventArgs e)
		{

		}

		private void tabPageMixData_Click(object sender, System.EventArgs e)
		{

		}

		private void tabPageConsole_Click(object sender, System.EventArgs e)
		{

		}

		private void tabPageResults_Click(object sender, System.EventArgs e)
		{

		}

		//empty the NISTMixPropList when first time open manager or swith to another system.
		public void SetMixCompoundName(string compName, string compName2)
		{
			// Stored for the mole-fraction column captions.
			myCompName = compName;
			myCompName2 = compName2;

			// Clearing here lets the next SetNISTMixPropList add the same names without
			// duplicate-key errors.
			if(this.myMixPropList != null && this.myMixPropList.Count > 0)
			{
				myMixPropList.Clear();
				myMixPropSortedList.Clear();
				myMixPropNames.Clear();
			}
		}

		public void SetNISTMixPropList(ArrayList NISTMixPorpList)
		{
			// A null or empty list is ignored and the current data stay.
			if(NISTMixPorpList != null && NISTMixPorpList.Count > 0)
			{
				this.myMixPropList = NISTMixPorpList;

				if(this.myMixPropSortedList == null)
				{
					myMixPropSortedList = new SortedList();
					myMixPropNames = new ArrayList();
				}

				foreach(IApedNISTMixPropValue Mix in this.myMixPropList)
				{
					// SortedList.Add throws on a DesProp already present, so data for a new system
					// must follow SetMixCompoundName.
					this.myMixPropSortedList.Add(Mix.DesProp,Mix);
					this.myMixPropNames.Add(Mix.DesProp);
				}
				// Rebuilding the tree selects the root, which shows the summary.
				SetupTreeView();
			}
		}
		#endregion

		/// <summary>
		/// Progress callback from the host, possibly on the worker thread. Codes 1 and 2 log steps,
		/// 999 ends the run, 1000 attaches calculated values to one data set, and 2000 delivers the
		/// fit ranges (CalValue) and parameters (CalX1) and rebuilds the results tree. Invoke
		/// blocks until the UI thread has run each update. Other codes are ignored.
		/// </summary>
		public void PushParaFitting(int Fitting, string desProp,  int numExpMix, ArrayList CalValue, ArrayList CalX1, ArrayList CalTemp, ArrayList CalPres)
		{
			if (Fitting == 1)
			{
                this.Invoke((MethodInvoker)(() =>
                {
                    textBox_fitting.Text += "Done.";
                    textBox_fitting.Text += Environment.NewLine;
                    textBox_fitting.Text += "Doing evaluation for component 2...";
                }));                
			}
			if (Fitting == 2)
			{
                this.Invoke((MethodInvoker)(() =>
                {
                    textBox_fitting.Text += "Done.";
                    textBox_fitting.Text += Environment.NewLine;
                    textBox_fitting.Text += "Start data regression.";
                }));                
			}
			if (Fitting == 999)
			{
                this.Invoke((MethodInvoker)(() =>
                {
                    textBox_fitting.Text += Environment.NewLine;
                    textBox_fitting.Text += "Data regression finished successfully.";
                }));

                // ThreadFinished does its own marshalling, so it is called outside Invoke.
                ThreadFinished();
            }
            if(Fitting == 1000)
			{
				// These fields are written on the calling thread before the Invoke. The lambda
				// uses the captured parameters.
				MycalValue = CalValue;
				MycalX1 = CalX1;
				MycalTemp = CalTemp;
				MycalPres = CalPres;

                this.Invoke((MethodInvoker)(() =>
                {
                    IApedNISTMixPropValue MixProp = (IApedNISTMixPropValue)myMixPropSortedList[desProp];
                    if (MixProp != null)
                    {
                        MixProp.CalValues = CalValue;
                        MixProp.CalX1 = CalX1;
                        MixProp.CalTemp = CalTemp;
                        MixProp.CalPres = CalPres;
                        // Only found data sets are listed, so the results tree can look each of
                        // them up.
                        myVLEResults.Add(desProp);
                    }
                }));

			}
			if(Fitting == 2000)
			{
                this.Invoke((MethodInvoker)(() =>
                {
                    myFitParamRange = CalValue;
                    myFitParam = CalX1;
                    // ThreadFinished clears myVLEResults, so code 2000 must arrive before 999 for
                    // the results tree to list the data sets.
                    SetupTreeViewResult();
                }));				
            }
		}

		/// <summary>
		/// Stores one data set's test results and marks testing as done. It touches controls
		/// directly, so it must be called on the UI thread.
		/// </summary>
		public void PushPropConsistencyTestBack(string desProp, 
			double t0VLEQuality,
			ArrayList t1Herington,
			ArrayList t2VanNess,
			ArrayList t3Point,
			ArrayList t4Infinite)
		{
			IApedNISTMixPropValue prop = (IApedNISTMixPropValue)myMixPropSortedList[desProp];
			if(prop != null)
			{
				prop.t0VLEQuality = t0VLEQuality;
				prop.t1Herington = t1Herington;
				prop.t2VanNess = t2VanNess;
				prop.t3Point = t3Point;
				prop.t4Infinite = t4Infinite;
			}

			this.IsConsistencyTestDone = true;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			this.button8Consistency.Enabled = true;
			this.button8Consistency.Text = "Result";
		}

		public void PushPropDRSDefaultPropertyBack(string DRSDefaultProperty)
		{
			// Used as the default the next time a property dialog opens.
			myDRSDefaultProperty = DRSDefaultProperty;
		}
        /// <summary>
        /// Re-enables Start and disables Stop from any thread, then clears the list of data sets
        /// with calculated values.
        /// </summary>
        private void ThreadFinished()
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)(() => this.button5Regression.Enabled = true));
                this.Invoke((MethodInvoker)(() => this.button6Stop.Enabled = false));
            }
            else
            {
                button5Regression.Enabled = true;
                button6Stop.Enabled = false;
            }

            // empty myVLEResults
            if (myVLEResults != null)
            {
                myVLEResults.Clear();
            }
        }
        
        private void StopThread()
        {
            // Signals the stop event, aborts the worker and logs the abort. ThreadFinished runs
            // even when no worker is alive, so Stop always returns the buttons to their idle
            // state.
            if ((m_WorkerThread != null) && (m_WorkerThread.IsAlive))
            {
                m_EventStopThread.Set();
                m_WorkerThread.Abort();
                textBox_fitting.Text = "Data regression aborted by user";
            }
            ThreadFinished();
        }
	}      
}
