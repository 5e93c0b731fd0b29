/*
 * Lets a user edit one compound's single-valued text properties in one grid, its text-list
 * properties as collapsible groups in a second grid, and its molecular structure in an embedded
 * viewer, and turns those edits into change records. ShowGlobalPropertyValues lays each
 * ApedGUIProperty out by name, while the grid EndEditing handlers and the COMPCLASS dropdown mark
 * each property Add, Change, Remove or NoChange and set mybChange. IsAnyPendingChanges, called by
 * the View, Save, Submit and Cancel buttons, rebuilds myChangedProperties from those marks and
 * merges them into the database-wide list held in myAllChangedProperties. Row positions live in
 * two name-to-row hashtables and next-row counters, and the text-list handlers find a group by
 * walking its header rows with each property's RowUpdate, so the counters and RowUpdate must stay
 * in step with the grid's rows. TabControl must be set first, because its ApedDatabase supplies
 * the property catalogue and the shared change list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Stingray.Grid;
using BelneLia.APED;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Control for editing the text and text list properties and the molecular structure of a compound.
	/// </summary>
	///
	public class ApedCompoundEditCtl : System.Windows.Forms.UserControl, IApedEdit
	{
		/// <summary>
		/// Text properties, one per row: column 1 holds the read-only name and column 2 the
		/// editable value; row 0 is the header row.
		/// </summary>
		private Stingray.Grid.GridControl gridControlTextProperties;
		/// <summary>
		/// Text-list properties as groups: a header row with a "+" or "-" toggle in column 1 and
		/// the name in column 2, then one row per list item, then one blank row for typing or
		/// picking a new item.
		/// </summary>
		private Stingray.Grid.GridControl gridControlTextListProperties;
		private System.Windows.Forms.GroupBox groupBoxMolecularStructure;
		private System.Windows.Forms.ComboBox comboBoxTextPropertyNames;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonViewChanges;
		private System.Windows.Forms.Button buttonMolecularStructure;
		private System.Windows.Forms.Button buttonSave;
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Structure string the viewer is loaded from. DealWithMolStructure sets it to the original
        /// value when the property is unchanged and to the edited value otherwise. An empty string
        /// means no structure is loaded.
        /// </summary>
        string myMoleStruct = "";
		private ApedCompoundTabCtl myTabControl;
		/// <summary>
		/// Name-keyed list of ApedGUIProperty used by the SortedList overload of
		/// ShowGlobalPropertyValues, by the add-by-name combo handlers for duplicate checks, and by
		/// GetEditTextPropertyList to leave out names already being edited.
		/// </summary>
		SortedList myEditGlobalPropertyValues;
		/// <summary>
		/// Property catalogue taken from the database in the TabControl setter. Entries are looked
		/// up by name when a property is added through a combo, and GetEditTextPropertyList adds
		/// identifier or global properties it finds in the change list.
		/// </summary>
		SortedList myGlobalProperties;

		private AxMOLESTRUCTLib.AxMoleStruct axMoleStruct1;

		/// <summary>
		/// The Hashtable passed to ShowGlobalPropertyValues, keyed by property name with
		/// ApedGUIProperty values. The edit handlers find a property here by the name shown in the
		/// grid, and CreateAndSaveApedPropertyChange builds change records from its values.
		/// </summary>
		Hashtable myEditGlobalProperties;
		const int nFirstNonHeaderRowProperty = 1;

		/// <summary>
		/// Column numbers for the text grid; column 0 is the narrow row-header column sized in
		/// SetGridTextColumnWidth.
		/// </summary>
		int nTextPropertyNameCol = 1;
		int nTextPropertyValCol = 2;
		/// <summary>
		/// Row the next newly seen text property will take; it restarts at 1 whenever the row map
		/// is cleared.
		/// </summary>
		int nNextRowTextProperty = 1;
		/// <summary>
		/// Property name to text-grid row, so showing a property again rewrites its existing row
		/// instead of adding another.
		/// </summary>
		Hashtable hashTextPropertyOffsets = new Hashtable();

		int nTextListPropertyPlusCol = 1;
		int nTextListPropertyNameCol = 2;
		/// <summary>
		/// First row of the next text-list group. Each group takes its header, one row per item and
		/// the blank row, so adding or removing an item moves this by one.
		/// </summary>
		int nNextRowTextListProperty = 1;

		Style comboBoxTextPropertyStyle;

		/// <summary>
		/// Property name to the row of that group's header in the text-list grid.
		/// </summary>
		Hashtable hashTextListPropertyOffsets = new Hashtable();

		/// <summary>
		/// Text property names that can still be added, filled by GetEditTextPropertyList.
		/// </summary>
		ArrayList myEditTextPropertyList;

		/// <summary>
		/// Gates the text grid's EndEditing handler: set when the mouse enters that grid and
		/// cleared when a compound is shown or after Save, so value changes made while the mouse
		/// has not entered the grid since then are not recorded.
		/// </summary>
		bool mybTextEdit = false;
		/// <summary>
		/// Same gate as mybTextEdit, for the text-list grid.
		/// </summary>
		bool mybTextListEdit = false;

		/// <summary>
		/// Change records this control produced, keyed like the shared list, so they can be
		/// replaced or removed there without touching other controls' entries.
		/// </summary>
		SortedList myChangedProperties = new SortedList();
		/// <summary>
		/// Set by every recorded edit; IsAnyPendingChanges and the flush methods rebuild the change
		/// records only while it is true and then clear it.
		/// </summary>
		bool mybChange = false;

		/// <summary>
		/// The database-wide change list, shared by reference with
		/// TabControl.ApedDatabase.AllChangedProperties once fetched; OnSubmitOKClicked drops the
		/// reference so it is fetched again on the next rebuild.
		/// </summary>
		SortedList myAllChangedProperties;

		/// <summary>
		/// Compound being edited; its Compound1Name decides which entries of the shared change list
		/// belong to this control.
		/// </summary>
		ICompound myCompound;

		/// <summary>
		/// The STRUCTURE property last shown; DisplayMoleStruct reads its ChangeType to set the
		/// viewer's buttons.
		/// </summary>
		ApedGUIProperty myThisProp;
		/// <summary>
		/// Dropdown used as the cell editor for COMPCLASS items, filled once by SetupForCompClass.
		/// </summary>
		ComboBox comboBox1;

		/// <summary>
		/// Grid style carrying comboBox1 as the custom cell control; applied to COMPCLASS item rows
		/// and the blank row after them.
		/// </summary>
		Style style1;
		/// <summary>
		/// COMPCLASS property from the first compound that had one; while it is set,
		/// SetupForCompClass is not run again.
		/// </summary>
		IApedProperty myCompClassProp;

		/// <summary>
		/// Key of the structure property in myEditGlobalProperties and in change records.
		/// </summary>
		string moleStruct = "STRUCTURE";

		/// <summary>
		/// Raised by OnFinishClicked with null event arguments.
		/// </summary>
		public event ApedClickEventHandler FinishClicked;

		Style comboBoxTextListPropertyStyle;
		ComboBox comboBoxTextListPropertyNames;

		#region Resize
		/// members for resizing this control
		System.Windows.Forms.Control.ControlCollection controls;
		/// <summary>
		/// controlIndexs maps each child's TabIndex to its slot in the ratio arrays, and
		/// controlBounds maps it to the child's original Bounds.
		/// </summary>
		System.Collections.SortedList controlIndexs;
		System.Collections.SortedList controlBounds;

		/// <summary>
		/// Per-child fractions of this control's size at construction (left, width, right margin,
		/// top, height, bottom margin), indexed by the order of this.Controls, passed to
		/// ApedGlobal.ResizeControls.
		/// </summary>
		double[] controlLefts;
		double[] controlWidths;
		double[] controlRights;
		double[] controlTops;
		double[] controlHeights;
		double[] controlBottoms;
		/// end of members for resizing the panel

		/// Put this function at where the original bounds of the control is stored.
		private void SaveOrigBounds()
		{
			/// for resizing this dialog
			controlIndexs = new System.Collections.SortedList();
			// TabIndex is the key in both lists, and SortedList.Add throws on a duplicate key, so
			// every direct child needs a distinct TabIndex; the seven designer children use 0 to
			// 6.
			controlBounds = new System.Collections.SortedList();

			// Only direct children are recorded; the viewer and the button inside the group box
			// are not in this collection.
			controls = this.Controls;

			controlLefts = new double[controls.Count];
			controlWidths = new double[controls.Count];
			controlRights = new double[controls.Count];
			controlTops = new double[controls.Count];
			controlHeights = new double[controls.Count];
			controlBottoms = new double[controls.Count];

			// Sizes are stored as fractions of the designer size. For gridControlTextProperties at
			// left 8 and width 256 in a 552-wide control, left is 8/552 ≈ 0.0145, width 256/552 ≈
			// 0.464 and right margin (552-8-256)/552 ≈ 0.522.
			int parentWidth  = this.Bounds.Width;
			int parentHeight = this.Bounds.Height;
			int i = 0;

			foreach (System.Windows.Forms.Control control in controls)
			{
				int cIndex = control.TabIndex;
				controlIndexs.Add(cIndex, i);
				controlBounds.Add(cIndex, control.Bounds);

				controlLefts[i] = (double)control.Left/parentWidth;
				controlWidths[i] = (double)control.Width/parentWidth;
				controlRights[i] = (double)(parentWidth - control.Left - control.Width)/parentWidth;

				controlTops[i] = (double)control.Top/parentHeight;
				controlHeights[i] = (double)control.Height/parentHeight;
				controlBottoms[i] = (double)(parentHeight-control.Top-control.Height)/parentHeight;
				i++;
			}
			/// end of saving orig bounds
		}

		/// <summary>
		/// The Resize handler is attached inside InitializeComponent, before SaveOrigBounds runs,
		/// so resizes during construction find controls null and skip the layout pass.
		/// </summary>
		private void OnResize(object sender, System.EventArgs e)
		{
			/// for resizing the tablecontrol ////
			if (controls != null)
			{
				ApedGlobal.ResizeControls(this, this.controls, this.controlIndexs, this.controlBounds,
					this.controlLefts, this.controlWidths, this.controlRights, this.controlTops, this.controlHeights, this.controlBottoms);

				// The viewer is rebuilt at its new centred position after the group box has been
				// resized.
				ShowMoleStruct();
				this.Refresh();
			}
			/// end of resizing
		}
		#endregion

		public ApedCompoundEditCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The pop-up structure button stays hidden and disabled; the structure appears in the
			// viewer placed inside the group box instead.
			buttonMolecularStructure.Enabled = false;
            buttonMolecularStructure.Visible = false;

			// for resizing
			this.SaveOrigBounds();
			// end of resize

			gridControlTextProperties.Initialize();
			// Runs after SaveOrigBounds, so the recorded ratios come from the designer layout.
			gridControlTextListProperties.Initialize();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only designer-owned components are disposed here; the viewer is disposed through
			// DeleteMoleStruct or when it is replaced.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedCompoundEditCtl));
			this.gridControlTextProperties = new Stingray.Grid.GridControl();
			this.gridControlTextListProperties = new Stingray.Grid.GridControl();
			this.groupBoxMolecularStructure = new System.Windows.Forms.GroupBox();
			this.buttonMolecularStructure = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonViewChanges = new System.Windows.Forms.Button();
			this.buttonSave = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.gridControlTextProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControlTextListProperties)).BeginInit();
			this.groupBoxMolecularStructure.SuspendLayout();
			this.SuspendLayout();
			// 
			// gridControlTextProperties
			// 
			this.gridControlTextProperties.HierarchicalGrid = false;
			this.gridControlTextProperties.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.gridControlTextProperties.ColCount = 2;
			this.gridControlTextProperties.CurrentCellDirty = false;
			this.gridControlTextProperties.DefaultColWidth = 70;
			this.gridControlTextProperties.DefaultRowHeight = 23;
			this.gridControlTextProperties.EnableUndo = true;
			this.gridControlTextProperties.FrozenCols = 0;
			this.gridControlTextProperties.FrozenRows = 0;
			this.gridControlTextProperties.HeaderCols = 0;
			this.gridControlTextProperties.HeaderRows = 0;
			this.gridControlTextProperties.Location = new System.Drawing.Point(8, 8);
			this.gridControlTextProperties.Name = "gridControlTextProperties";
			this.gridControlTextProperties.Param.Selections.EnableSelectCell = true;
			this.gridControlTextProperties.Param.Selections.EnableSelectCol = true;
			this.gridControlTextProperties.Param.Selections.EnableSelectKeyboard = true;
			this.gridControlTextProperties.Param.Selections.EnableSelectMultiple = true;
			this.gridControlTextProperties.Param.Selections.EnableSelectRow = true;
			this.gridControlTextProperties.Param.Selections.EnableSelectShift = true;
			this.gridControlTextProperties.Param.Selections.EnableSelectTable = true;
			this.gridControlTextProperties.RowCount = 1;
			this.gridControlTextProperties.Size = new System.Drawing.Size(256, 128);
			this.gridControlTextProperties.TabIndex = 0;
			this.gridControlTextProperties.EndEditing += new Stingray.Grid.EndEditingEventHandler(this.gridControlTextProperties_EndEditing);
			this.gridControlTextProperties.Click += new System.EventHandler(this.gridControlTextProperties_Click);
			this.gridControlTextProperties.Copy += new Stingray.Grid.CopyEventHandler(this.gridControlTextProperties_Copy);
			this.gridControlTextProperties.LButtonHitRowCol += new Stingray.Grid.LButtonHitRowColEventHandler(this.gridControlTextProperties_LButtonHitRowCol);
			this.gridControlTextProperties.Resize += new System.EventHandler(this.gridControlTextProperties_Resize);
			this.gridControlTextProperties.Paste += new Stingray.Grid.PasteEventHandler(this.gridControlTextProperties_Paste);
			this.gridControlTextProperties.DoubleClick += new System.EventHandler(this.gridControlTextProperties_DoubleClick);
			this.gridControlTextProperties.ClickedButtonRowCol += new Stingray.Grid.ClickedButtonRowColEventHandler(this.gridControlTextProperties_ClickedButtonRowCol);
			this.gridControlTextProperties.Paint += new System.Windows.Forms.PaintEventHandler(this.gridControlTextProperties_Paint);
			this.gridControlTextProperties.RButtonClickedRowCol += new Stingray.Grid.RButtonClickedRowColEventHandler(this.gridControlTextProperties_RButtonClickedRowCol);
			this.gridControlTextProperties.GridInitialized += new System.EventHandler(this.gridControlTextProperties_GridInitialized);
			this.gridControlTextProperties.LButtonDblClkRowCol += new Stingray.Grid.LButtonDblClkRowColEventHandler(this.gridControlTextProperties_LButtonDblClkRowCol);
			this.gridControlTextProperties.VerticalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControlTextProperties_VerticalScroll);
			this.gridControlTextProperties.MouseEnter += new System.EventHandler(this.gridControlTextProperties_MouseEnter);
			this.gridControlTextProperties.HorizontalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControlTextProperties_HorizontalScroll);
			this.gridControlTextProperties.Undo += new Stingray.Grid.UndoEventHandler(this.gridControlTextProperties_Undo);
			this.gridControlTextProperties.Cut += new Stingray.Grid.CutEventHandler(this.gridControlTextProperties_Cut);
			this.gridControlTextProperties.LButtonClickedRowCol += new Stingray.Grid.LButtonClickedRowColEventHandler(this.gridControlTextProperties_LButtonClickedRowCol);
			this.gridControlTextProperties.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControlTextProperties_KeyDown);
			// 
			// gridControlTextListProperties
			// 
			this.gridControlTextListProperties.HierarchicalGrid = false;
			this.gridControlTextListProperties.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.gridControlTextListProperties.ColCount = 2;
			this.gridControlTextListProperties.CurrentCellDirty = false;
			this.gridControlTextListProperties.DefaultColWidth = 70;
			this.gridControlTextListProperties.DefaultRowHeight = 23;
			this.gridControlTextListProperties.EnableUndo = true;
			this.gridControlTextListProperties.FrozenCols = 0;
			this.gridControlTextListProperties.FrozenRows = 0;
			this.gridControlTextListProperties.HeaderCols = 0;
			this.gridControlTextListProperties.HeaderRows = 0;
			this.gridControlTextListProperties.Location = new System.Drawing.Point(272, 8);
			this.gridControlTextListProperties.Name = "gridControlTextListProperties";
			this.gridControlTextListProperties.Param.Selections.EnableSelectCell = true;
			this.gridControlTextListProperties.Param.Selections.EnableSelectCol = true;
			this.gridControlTextListProperties.Param.Selections.EnableSelectKeyboard = true;
			this.gridControlTextListProperties.Param.Selections.EnableSelectMultiple = true;
			this.gridControlTextListProperties.Param.Selections.EnableSelectRow = true;
			this.gridControlTextListProperties.Param.Selections.EnableSelectShift = true;
			this.gridControlTextListProperties.Param.Selections.EnableSelectTable = true;
			this.gridControlTextListProperties.RowCount = 2;
			this.gridControlTextListProperties.Size = new System.Drawing.Size(272, 128);
			this.gridControlTextListProperties.TabIndex = 1;
			this.gridControlTextListProperties.EndEditing += new Stingray.Grid.EndEditingEventHandler(this.gridControlTextListProperties_EndEditing);
			this.gridControlTextListProperties.Click += new System.EventHandler(this.gridControlTextListProperties_Click);
			this.gridControlTextListProperties.Copy += new Stingray.Grid.CopyEventHandler(this.gridControlTextListProperties_Copy);
			this.gridControlTextListProperties.LButtonHitRowCol += new Stingray.Grid.LButtonHitRowColEventHandler(this.gridControlTextListProperties_LButtonHitRowCol);
			this.gridControlTextListProperties.Resize += new System.EventHandler(this.gridControlTextListProperties_Resize);
			this.gridControlTextListProperties.Paste += new Stingray.Grid.PasteEventHandler(this.gridControlTextListProperties_Paste);
			this.gridControlTextListProperties.DoubleClick += new System.EventHandler(this.gridControlTextListProperties_DoubleClick);
			this.gridControlTextListProperties.ClickedButtonRowCol += new Stingray.Grid.ClickedButtonRowColEventHandler(this.gridControlTextListProperties_ClickedButtonRowCol);
			this.gridControlTextListProperties.Paint += new System.Windows.Forms.PaintEventHandler(this.gridControlTextListProperties_Paint);
			this.gridControlTextListProperties.RButtonClickedRowCol += new Stingray.Grid.RButtonClickedRowColEventHandler(this.gridControlTextListProperties_RButtonClickedRowCol);
			this.gridControlTextListProperties.GridInitialized += new System.EventHandler(this.gridControlTextListProperties_GridInitialized);
			this.gridControlTextListProperties.LButtonDblClkRowCol += new Stingray.Grid.LButtonDblClkRowColEventHandler(this.gridControlTextListProperties_LButtonDblClkRowCol);
			this.gridControlTextListProperties.VerticalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControlTextListProperties_VerticalScroll);
			this.gridControlTextListProperties.MouseEnter += new System.EventHandler(this.gridControlTextListProperties_MouseEnter);
			this.gridControlTextListProperties.HorizontalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControlTextListProperties_HorizontalScroll);
			this.gridControlTextListProperties.Undo += new Stingray.Grid.UndoEventHandler(this.gridControlTextListProperties_Undo);
			this.gridControlTextListProperties.Cut += new Stingray.Grid.CutEventHandler(this.gridControlTextListProperties_Cut);
			this.gridControlTextListProperties.LButtonClickedRowCol += new Stingray.Grid.LButtonClickedRowColEventHandler(this.gridControlTextListProperties_LButtonClickedRowCol);
			this.gridControlTextListProperties.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControlTextListProperties_KeyDown);
			// 
			// groupBoxMolecularStructure
			// 
			this.groupBoxMolecularStructure.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.groupBoxMolecularStructure.Controls.Add(this.buttonMolecularStructure);
			this.groupBoxMolecularStructure.Location = new System.Drawing.Point(8, 144);
			this.groupBoxMolecularStructure.Name = "groupBoxMolecularStructure";
			this.groupBoxMolecularStructure.Size = new System.Drawing.Size(536, 168);
			this.groupBoxMolecularStructure.TabIndex = 2;
			this.groupBoxMolecularStructure.TabStop = false;
			this.groupBoxMolecularStructure.Text = "Molecular structure";
			this.groupBoxMolecularStructure.VisibleChanged += new System.EventHandler(this.groupBoxMolecularStructure_VisibleChanged);
			this.groupBoxMolecularStructure.Click += new System.EventHandler(this.groupBoxMolecularStructure_Click);
			this.groupBoxMolecularStructure.ParentChanged += new System.EventHandler(this.groupBoxMolecularStructure_ParentChanged);
			// 
			// buttonMolecularStructure
			// 
			this.buttonMolecularStructure.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.buttonMolecularStructure.Location = new System.Drawing.Point(192, 64);
			this.buttonMolecularStructure.Name = "buttonMolecularStructure";
			this.buttonMolecularStructure.Size = new System.Drawing.Size(152, 23);
			this.buttonMolecularStructure.TabIndex = 0;
			this.buttonMolecularStructure.Text = "View Molecular Structure";
			this.buttonMolecularStructure.Click += new System.EventHandler(this.buttonMolecularStructure_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.buttonCancel.AutoSize = true;
			this.buttonCancel.Location = new System.Drawing.Point(440, 320);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(104, 23);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel Changes";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.buttonOK.AutoSize = true;
			this.buttonOK.Location = new System.Drawing.Point(232, 320);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(96, 23);
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "Submit Changes";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonViewChanges
			// 
			this.buttonViewChanges.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.buttonViewChanges.AutoSize = true;
			this.buttonViewChanges.Location = new System.Drawing.Point(128, 320);
			this.buttonViewChanges.Name = "buttonViewChanges";
			this.buttonViewChanges.Size = new System.Drawing.Size(96, 23);
			this.buttonViewChanges.TabIndex = 5;
			this.buttonViewChanges.Text = "View Changes";
			this.buttonViewChanges.Click += new System.EventHandler(this.buttonViewChanges_Click);
			// 
			// buttonSave
			// 
			this.buttonSave.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.buttonSave.AutoSize = true;
			this.buttonSave.Location = new System.Drawing.Point(336, 320);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(96, 23);
			this.buttonSave.TabIndex = 6;
			this.buttonSave.Text = "Save Changes";
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// ApedCompoundEditCtl
			// 
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.buttonViewChanges);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.groupBoxMolecularStructure);
			this.Controls.Add(this.gridControlTextListProperties);
			this.Controls.Add(this.gridControlTextProperties);
			this.Name = "ApedCompoundEditCtl";
			this.Size = new System.Drawing.Size(552, 440);
			this.Load += new System.EventHandler(this.ApedCompoundEditCtl_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ApedCompoundEditCtl_Paint);
			this.Click += new System.EventHandler(this.ApedCompoundEditCtl_Click);
			this.Resize += new System.EventHandler(this.OnResize);
			((System.ComponentModel.ISupportInitialize)(this.gridControlTextProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControlTextListProperties)).EndInit();
			this.groupBoxMolecularStructure.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// Allow copying from this grid control only
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void gridControlTextListProperties_KeyDown(object sender, KeyEventArgs e)
		{
			// Ctrl+C leaves e.Handled false so the grid can still copy, and base.OnKeyDown raises
			// this control's own KeyDown with the same arguments.
			if (e.Control && (e.KeyCode == Keys.C))
			{			
				// Every other key, including Ctrl+X and Ctrl+V, is marked handled below.
				base.OnKeyDown(e);
			}
			else
			{
				//suppress the default key handling because cut and paste 
				//could be performed, which is not allowed
				e.Handled = true;
				// For Ctrl+V the clipboard text is moved into GlobalControl.ClipboardData and the
				// system clipboard is emptied, so the grid finds nothing to paste.
				if (e.Control && (e.KeyCode == Keys.V))
				{
					//keep the pasted text in the global clipboard data
					if (Clipboard.GetDataObject() != null && Clipboard.GetDataObject().GetDataPresent(DataFormats.UnicodeText))
					{
						// Only Unicode text is kept; other clipboard formats are discarded by the
						// Clear below.
						GlobalControl.ClipboardData = Clipboard.GetDataObject().GetData(DataFormats.UnicodeText);
					}
					Clipboard.Clear();
				}
			}
		}

        /// <summary>
        /// Allow copying from this grid control only
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void gridControlTextProperties_KeyDown(object sender, KeyEventArgs e)
		{
			// Same key filter as the text-list grid handler, applied to the text grid.
			if (e.Control && (e.KeyCode == Keys.C))
			{			
				base.OnKeyDown(e);
			}
			else
			{
				//suppress the default key handling because cut and paste 
				//could be performed, which is not allowed
				e.Handled = true;
				if (e.Control && (e.KeyCode == Keys.V))
				{
					//keep the pasted text in the global clipboard data
					if (Clipboard.GetDataObject() != null && Clipboard.GetDataObject().GetDataPresent(DataFormats.UnicodeText))
					{
						GlobalControl.ClipboardData = Clipboard.GetDataObject().GetData(DataFormats.UnicodeText);
					}
					Clipboard.Clear();
				}
			}
		}

		/// <summary>
		/// Clicking the group box rebuilds the viewer from myMoleStruct.
		/// </summary>
		private void groupBoxMolecularStructure_Click(object sender, System.EventArgs e)
		{
			ShowMoleStruct();
		}

		/// <summary>
		/// The setter also picks up the shared change list and the property catalogue from the tab
		/// control's ApedDatabase; when either source is null the earlier value of that field is
		/// kept.
		/// </summary>
		public ApedCompoundTabCtl TabControl
		{
			get { return myTabControl; }
			set 
			{ 
				myTabControl = value;
				if (myTabControl != null)
				{
					if (myTabControl.ApedDatabase.AllChangedProperties != null)
					{
						// Held by reference, so entries added here later are seen by the database
						// object and by other users of the same list.
						myAllChangedProperties = (SortedList)myTabControl.ApedDatabase.AllChangedProperties;
					}
					if (myTabControl.ApedDatabase.GlobalProperties != null)
					{
						myGlobalProperties = (SortedList)myTabControl.ApedDatabase.GlobalProperties;
					}
				}
			}
		}

		/// <summary>
		/// Shows one compound's values. Both row maps restart at row 1, so rows are reassigned in
		/// the order of GlobalControl.GlobalProperties and earlier rows are overwritten in place.
		/// </summary>
		public void ShowGlobalPropertyValues(ICompound compound, Hashtable allGlobalPropertyValues)
		{
			myCompound = compound;
			// Both edit gates close until the mouse enters a grid again.
			mybTextEdit = false;
			mybTextListEdit = false;

			// Clear hashtable and Show text properties and textlist properties
			if (hashTextListPropertyOffsets.Count > 0)
			{
				hashTextListPropertyOffsets.Clear();
				nNextRowTextListProperty = 1;
			}
			if (hashTextPropertyOffsets.Count > 0)
			{
				// Clear hashtable and Show text properties
				hashTextPropertyOffsets.Clear();
				nNextRowTextProperty = 1;
			}

			// The caller's Hashtable object itself is kept and changed by the edit handlers, not a
			// copy.
			myEditGlobalProperties = allGlobalPropertyValues;
			// The COMPCLASS dropdown is built once, the first time a COMPCLASS entry appears;
			// later compounds reuse the same choices.
			if (myEditGlobalProperties.ContainsKey("COMPCLASS")
				&& myCompClassProp == null)
			{
				SetupForCompClass();
			}
			// Iterating the global list rather than the hashtable fixes the row order; names not
			// in the hashtable are skipped.
			for (int i = 0; i < GlobalControl.GlobalProperties.Count; i++)
			{
				string propName = GlobalControl.GlobalProperties[i].ToString();
				if (myEditGlobalProperties.Contains(propName))
				{
					ApedGUIProperty thisProp = (ApedGUIProperty)myEditGlobalProperties[propName];
					if (thisProp.ApedProperty.DataType == ApedDataType.Text)
					{
						// STRUCTURE goes to the viewer, and DATABANKLIST, HYSIDX and EDLIDX are
						// not shown at all.
						if (thisProp.PropName == "STRUCTURE")
						{
							DealWithMolStructure(thisProp);
						}
						else if ((thisProp.PropName == "DATABANKLIST") || 
							(thisProp.PropName == "HYSIDX") || (thisProp.PropName == "EDLIDX"))
						{
							continue;
						}
						else
						{
							DealWithTextProperty(thisProp);
						}
					}
					else if (thisProp.ApedProperty.DataType == ApedDataType.TextList)
					{
						// COMPCLASS is shown only when it has a non-empty list of choices, the
						// same case in which SetupForCompClass creates style1.
						if (thisProp.PropName == "COMPCLASS")
						{
							if (thisProp.ApedProperty.OldValues != null)
							{
								if (((ArrayList)thisProp.ApedProperty.OldValues).Count > 0)
								{
									DealWithTextListProperty(thisProp);
								}
							}
						}
						else
						{
							DealWithTextListProperty(thisProp);
						}
					}
				}
			}
			// Throws if TabControl was never set.
			TabControl.Refresh();
			this.Refresh();
		}

		/// <summary>
		/// Disposes any current viewer and picks the string to load. An unchanged property shows
		/// its stored PropertyValue; any pending change shows the edited ApedPropertyValue.Value,
		/// so after an edit the viewer shows the new structure.
		/// </summary>
		private void DealWithMolStructure(ApedGUIProperty thisProp)
		{
			if (axMoleStruct1 != null)
			{
				axMoleStruct1.Dispose();
				axMoleStruct1 = null;
			}
			// Kept so DisplayMoleStruct and later rebuilds know whether the shown structure is
			// edited.
			myThisProp = thisProp;
			if (thisProp.ChangeType == ApedChangeType.NoChange)
			{
				if (thisProp.PropertyValue == null || thisProp.PropertyValue == "")
				{
					myMoleStruct = "";
				}
				else
				{
					myMoleStruct = thisProp.PropertyValue.ToString();
				}
			}
			else
			{
				if (thisProp.ApedPropertyValue.Value == null || thisProp.ApedPropertyValue.Value == "")
				{
					myMoleStruct = "";
				}
				else
				{
					myMoleStruct = thisProp.ApedPropertyValue.Value.ToString();
				}
			}
			// Creates a fresh viewer loaded from myMoleStruct.
			DisplayMoleStruct();
		}

		/// <summary>
		/// A workaround of the AxMolEditCtrl resizing problem
		/// </summary>
		public void ShowMoleStruct()
		{	
			// Does nothing until a viewer exists, so clicks and scrolls before a structure has
			// been shown create none. Otherwise the viewer is thrown away, the surrounding
			// controls repaint, and a new one is loaded from myMoleStruct, so it shows only what
			// was last stored there.
			if (axMoleStruct1 != null)
			{			
				axMoleStruct1.Dispose();
				axMoleStruct1 = null;
				groupBoxMolecularStructure.Refresh();
				TabControl.Refresh();
				this.Refresh();
				DisplayMoleStruct();
			}
		}

		/// <summary>
		/// Creates and wires a new viewer inside the group box, centred for a fixed 352x152 size.
		/// Any earlier viewer should already be disposed, since this overwrites axMoleStruct1.
		/// </summary>
		public void DisplayMoleStruct()
		{
			axMoleStruct1 = new AxMOLESTRUCTLib.AxMoleStruct();
			axMoleStruct1.AfterImportStructure += new AxMOLESTRUCTLib._DMoleStructEvents_AfterImportStructureEventHandler(this.axMoleStruct1_AfterImportStructure);
			axMoleStruct1.AfterSaveStructure += new AxMOLESTRUCTLib._DMoleStructEvents_AfterSaveStructureEventHandler(this.axMoleStruct1_AfterSaveStructure);
			axMoleStruct1.AfterClick += new System.EventHandler(this.axMoleStruct1_AfterClick);
			axMoleStruct1.Leave += new System.EventHandler(this.axMoleStruct1_Leave);
			axMoleStruct1.Disposed += new System.EventHandler(this.axMoleStruct1_Disposed);
			axMoleStruct1.Invalidated += new System.Windows.Forms.InvalidateEventHandler(this.axMoleStruct1_Invalidated);
			axMoleStruct1.VisibleChanged += new System.EventHandler(this.axMoleStruct1_VisibleChanged);
			axMoleStruct1.TabIndex = 1;
			axMoleStruct1.TabStop = true;

			// formLeft and formTop are not used for placement; the location is relative to the
			// group box because the viewer is added to its Controls.
			int formLeft = groupBoxMolecularStructure.Bounds.Left;
			int formTop = groupBoxMolecularStructure.Bounds.Top;
			int formWidth = groupBoxMolecularStructure.Width;
			int formHeight = groupBoxMolecularStructure.Height;

			int controlWidth = 352;
			int controlHeight = 152;

			int axWidth = 4;
			int axHeight = 4;
			// For the designer group box of 536x168 the offsets are (536-352)/2 = 92 and
			// (168-152)/2 = 8; a box no wider or taller than the viewer falls back to an offset of
			// 4 on that axis.
			if (formWidth > controlWidth)
			{
				axWidth = (formWidth - controlWidth) / 2;
			}
			if (formHeight > controlHeight)
			{
				axHeight = (formHeight - controlHeight) / 2;
			}

			axMoleStruct1.Location = new System.Drawing.Point(axWidth, axHeight);
			axMoleStruct1.Size = new System.Drawing.Size(352, 152);

			groupBoxMolecularStructure.Controls.Add(axMoleStruct1);

			// SetupForAped runs before any structure is loaded. With an empty string nothing is
			// loaded and SetApedButtons is not called.
			axMoleStruct1.SetupForAped();
            if (myMoleStruct != "")
			{
                // The second button flag is true only when the shown structure is the unchanged
                // original.
                if (myThisProp.ChangeType == ApedChangeType.NoChange)
                {
                    axMoleStruct1.SetApedButtons(true, true);
                }
                else
                {
                    axMoleStruct1.SetApedButtons(true, false);
                }
                axMoleStruct1.GetMoleStructFromString(myMoleStruct);

			}
			// Clears and shows the new viewer.
			ReDraw();
		}

		/// <summary>
		/// Paints the viewer's area with the system control colour before showing it, so the new
		/// viewer does not show leftover pixels from the previous one.
		/// </summary>
		private void ReDraw()
		{
			System.Drawing.Rectangle r = axMoleStruct1.Bounds;
			Graphics g = axMoleStruct1.CreateGraphics();
			g.Clear(System.Drawing.SystemColors.Control);
			g.Dispose();
			axMoleStruct1.Show();
		}

		/// <summary>
		/// Lets the owner drop the viewer; ShowMoleStruct will not bring it back until
		/// DealWithMolStructure runs again.
		/// </summary>
		public void DeleteMoleStruct()
		{
			if (axMoleStruct1 != null)
			{
				axMoleStruct1.Dispose();
				axMoleStruct1 = null;
			}
		}

		/// <summary>
		/// Raises FinishClicked only when a handler is attached.
		/// </summary>
		private void OnFinishClicked()
		{
			if (FinishClicked != null)
			{
				FinishClicked(this, null);
			}
		}

		/// <summary>
		/// Records the viewer's current structure as a change to STRUCTURE and redraws. An empty
		/// molfile string or a missing STRUCTURE entry records nothing.
		/// </summary>
		private void SaveStructure()
		{
			string molfileString = axMoleStruct1.GetMoleFileString();
			if (molfileString == null || molfileString == "")
			{
				return;
			}
			ApedGUIProperty thisProp = (ApedGUIProperty)myEditGlobalProperties[moleStruct];
			if (thisProp == null)
			{
				return;
			}
			IApedPropertyValue pvalue = thisProp.ApedPropertyValue;
			object value = thisProp.PropertyValue;
			string sValue = molfileString;
			// Compared with the stored original: no original makes the state Add, an identical
			// string makes NoChange and clears the pending value, and any other string makes
			// Change.
			if (value == null || value == "")
			{
				thisProp.ChangeType = ApedChangeType.Add;
				pvalue.bPropertyValue = ApedChangeType.Add;
				pvalue.bValue = ApedChangeType.Add;
				pvalue.Value = sValue;
			}
			else if (molfileString == value.ToString())
			{
				// The pending value is cleared so DealWithMolStructure, seeing NoChange, shows the
				// stored original.
				thisProp.ChangeType = ApedChangeType.NoChange;
				pvalue.bPropertyValue = ApedChangeType.NoChange;
				pvalue.bValue = ApedChangeType.NoChange;
				pvalue.Value = null;
			}
			else
			{
				thisProp.ChangeType = ApedChangeType.Change;
				pvalue.bPropertyValue = ApedChangeType.Change;
				pvalue.bValue = ApedChangeType.Change;
				pvalue.Value = sValue;
			}
			thisProp.ApedPropertyValue = pvalue;
			myEditGlobalProperties[thisProp.PropName] = thisProp;
			myThisProp = thisProp;
			// The flag tells IsAnyPendingChanges to rebuild the change records, including when the
			// structure went back to NoChange.
			mybChange = true;
			// Replaces axMoleStruct1 with a new viewer loaded from the value just recorded.
			DealWithMolStructure(thisProp);
		}

		/// <summary>
		/// SaveStructure has already replaced axMoleStruct1 through DealWithMolStructure, so
		/// SetApedButtons acts on the new viewer, and ShowMoleStruct then replaces it once more
		/// with buttons set again from myThisProp.ChangeType.
		/// </summary>
		private void axMoleStruct1_AfterImportStructure(object sender, AxMOLESTRUCTLib._DMoleStructEvents_AfterImportStructureEvent e)
		{
			SaveStructure();
			axMoleStruct1.SetApedButtons(true, false);
			ShowMoleStruct();
		}

		/// <summary>
		/// After a save or a click in the viewer it is rebuilt from myMoleStruct.
		/// </summary>
		private void axMoleStruct1_AfterSaveStructure(object sender, AxMOLESTRUCTLib._DMoleStructEvents_AfterSaveStructureEvent e)
		{
			ShowMoleStruct();
		}

		private void axMoleStruct1_AfterClick(object sender, System.EventArgs e)
		{
			ShowMoleStruct();
		}

		private void axMoleStruct1_Enter(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Leave, Disposed, Invalidated and VisibleChanged are attached in DisplayMoleStruct but do
		/// nothing.
		/// </summary>
		private void axMoleStruct1_Leave(object sender, System.EventArgs e)
		{
		}

		private void axMoleStruct1_Disposed(object sender, System.EventArgs e)
		{
		}

		private void axMoleStruct1_Invalidated(object sender, System.Windows.Forms.InvalidateEventArgs e)
		{
		}

		private void axMoleStruct1_VisibleChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Opens the structure form modally on the current string; the dialog result is not used,
		/// and the control only repaints afterwards.
		/// </summary>
		private void buttonMoleStruct_Click(object sender, System.EventArgs e)
		{
			ApedMoleStructForm moleStructForm = new ApedMoleStructForm(myMoleStruct);
			if (moleStructForm != null)
			{
				DialogResult result = moleStructForm.ShowDialog(this);
			}
			TabControl.Refresh();
			this.Refresh();
		}

		/// <summary>
		/// Handler of the hidden button; same behaviour as buttonMoleStruct_Click.
		/// </summary>
		private void buttonMolecularStructure_Click(object sender, System.EventArgs e)
		{
			ApedMoleStructForm moleStructForm = new ApedMoleStructForm(myMoleStruct);
			if (moleStructForm != null)
			{
				DialogResult result = moleStructForm.ShowDialog(this);
			}
			TabControl.Refresh();
			this.Refresh();
		}

		/// <summary>
		/// Puts one text property in its row. A new name takes row nNextRowTextProperty, and
		/// RowCount grows to that row because row 0 is the header; for example the first property
		/// gets row 1 with RowCount 1, and the next gets row 2.
		/// </summary>
		private void DealWithTextProperty(ApedGUIProperty thisProp)
		{
			int nPropOffset = -1;
			if (hashTextPropertyOffsets.Contains(thisProp.PropName))
			{
				nPropOffset = (int)hashTextPropertyOffsets[thisProp.PropName];
			}
			else
			{
				nPropOffset = nNextRowTextProperty;
				hashTextPropertyOffsets[thisProp.PropName] = nPropOffset;
				gridControlTextProperties.RowCount  = nNextRowTextProperty;
				nNextRowTextProperty++;
			}

			// The original value comes from the identifier value list or the global value (the
			// identifier wins when both flags are set), and the edited value from
			// ApedPropertyValue; only element 0 of either array is shown.
			IApedPropertyValue pvalue = thisProp.ApedPropertyValue;
			IIdentifierValue ivalue = null;
			IPropertyValue gvalue = null;

			if (thisProp.bGlobal)
			{
				gvalue = (IPropertyValue)thisProp.PropertyValue;
			}
			if (thisProp.bIdentifier)
			{
				ivalue = (IIdentifierValue)thisProp.PropertyValue;
			}
			string[] bvalues = null;
			string[] avalues = null;
			if (gvalue != null)
			{
				if (gvalue.Value != null)
				{
					bvalues = (string [])gvalue.Value;
				}
			}
			if (ivalue != null)
			{
				if (ivalue.ValueList != null)
				{
					bvalues = ivalue.ValueList;
				}
			}
			if (pvalue != null)
			{
				if (pvalue.Value != null)
				{
					avalues = (string [])pvalue.Value;
				}
			}
			string oldValue = "";
			// Add and Change show the edited value in blue, Remove shows the original in red, and
			// NoChange shows the original in the normal text colour. An empty string is drawn in
			// the normal colour whatever the state.
			if (pvalue.bValue == ApedChangeType.Add || pvalue.bValue == ApedChangeType.Change)
			{
				if (pvalue.Value != null)
				{
					oldValue = avalues[0];
				}
				if (oldValue != "")
				{
					gridControlTextProperties[nPropOffset, nTextPropertyValCol].Style.TextColor = System.Drawing.Color.Blue;
				}
				else
				{
					gridControlTextProperties[nPropOffset, nTextPropertyValCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
				}
			}
			else if (pvalue.bValue == ApedChangeType.Remove)
			{
				if (bvalues != null && bvalues.Length != 0)
				{
					oldValue = bvalues[0];
				}
				if (oldValue != "")
				{
					gridControlTextProperties[nPropOffset, nTextPropertyValCol].Style.TextColor = System.Drawing.Color.Red;
				}
				else
				{
					gridControlTextProperties[nPropOffset, nTextPropertyValCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
				}
			}
			else if (pvalue.bValue == ApedChangeType.NoChange)
			{
				if (bvalues != null && bvalues.Length != 0)
				{
					oldValue = bvalues[0];
				}
				gridControlTextProperties[nPropOffset, nTextPropertyValCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
			}
			// The name cell is disabled so only the value column can be edited, which is the only
			// column EndEditing acts on.
			gridControlTextProperties[nPropOffset, nTextPropertyNameCol].Style.Value = thisProp.PropName;
			gridControlTextProperties[nPropOffset, nTextPropertyNameCol].Style.Enabled = false;
			gridControlTextProperties[nPropOffset, nTextPropertyValCol].Style.Value = oldValue;
			gridControlTextProperties[nPropOffset, nTextPropertyValCol].Style.Enabled = true;
			gridControlTextProperties[nPropOffset, nTextPropertyValCol].Style.Interior = OGBrush.OGSolidBrush(System.Drawing.Color.White);
		}

		/// <summary>
		/// Adds the text property picked in comboBoxTextPropertyNames as a new entry in the Add
		/// state. A name already present in myEditGlobalPropertyValues gives a warning and resets
		/// the combo to its blank first item.
		/// </summary>
		private void OnAddTextPropertySelect(object sender, System.EventArgs e)
		{
			//Bind cell to propertyname
			Cell currentCell = gridControlTextProperties.CurrentCell;
			string currentPropName = currentCell.Style.Value;
			string newPropName = comboBoxTextPropertyNames.SelectedItem.ToString();
			if (newPropName != "" && newPropName != null)
			{
				if (myEditGlobalPropertyValues.Contains(newPropName))
				{
					MessageBox.Show("This property is already selected", 
						"APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					comboBoxTextPropertyNames.SelectedIndex = 0;
					return;
				}
				else
				{
					// The property definition is looked up in the catalogue by name to build the
					// new ApedGUIProperty.
					int index = myGlobalProperties.IndexOfKey(newPropName);
					IApedProperty property = (IApedProperty)myGlobalProperties.GetByIndex(index);
					ApedGUIProperty thisProp = null;
					if (property.bIdentifier)
					{
						// The null is typed so the compiler picks the identifier-value or the
						// global-value constructor overload.
						IIdentifierValue ivalue = null;
						thisProp = new ApedGUIProperty(newPropName, property, 
							ivalue, TabControl.Compound);
					}
					else
					{
						IPropertyValue gvalue = null;
						thisProp = new ApedGUIProperty(newPropName, property, 
							gvalue, TabControl.Compound);
					}
					if (thisProp != null)
					{
						thisProp.ChangeType = ApedChangeType.Add;
						myEditGlobalPropertyValues.Add(newPropName, thisProp);
						// Recomputes the names still available now that this one is taken.
						GetEditTextPropertyList(out myEditTextPropertyList);
						DealWithTextProperty(thisProp);  
					}
				}
			}
		}

		/// <summary>
		/// Places one text-list group. A new group starts at nNextRowTextListProperty and takes a
		/// header, one row per item and a blank row. For 2 items at row 1, nRowsToAdd is 3,
		/// RowCount becomes 1+3 = 4, and the next group starts at 1+3+1 = 5.
		/// </summary>
		private void DealWithTextListProperty(ApedGUIProperty thisProp)
		{
			int nPropOffset = -1;
			int nRowsToAdd = -1;
			if (hashTextListPropertyOffsets.Contains(thisProp.PropName))
			{
				nPropOffset = (int)hashTextListPropertyOffsets[thisProp.PropName];
				// An already placed group keeps its header row; its size is recomputed from the
				// current item count.
				nRowsToAdd = thisProp.TextListNames.Count + 1;
			}
			else
			{
				nPropOffset = nNextRowTextListProperty;
				hashTextListPropertyOffsets[thisProp.PropName] = nPropOffset;
				nRowsToAdd = thisProp.TextListNames.Count + 1;
				gridControlTextListProperties.RowCount = nNextRowTextListProperty + nRowsToAdd;
				nNextRowTextListProperty += nRowsToAdd + 1;
				// Lists with a set of choices (COMPCLASS) get the dropdown style on every item row
				// and the blank row, rows 2 to 4 in the example above.
				if (thisProp.ApedProperty.OldValues != null)
				{
					if (((ArrayList)thisProp.ApedProperty.OldValues).Count > 0)
					{
						Range comboBoxTextListPropertyRange = Range.Cells(nPropOffset + 1, 
							nTextListPropertyNameCol, nPropOffset + nRowsToAdd, nTextListPropertyNameCol);
						gridControlTextListProperties.SetStyleRange(comboBoxTextListPropertyRange,
							style1);
					}
				}
			}
			// RowUpdate is the number of rows under the header; the grid handlers add it to a
			// header row to find the group's blank row and the next header.
			thisProp.RowUpdate = nRowsToAdd;
			DealWithRowTextListProperty(nPropOffset, thisProp);
		}

		/// <summary>
		/// Draws a group at nPropOffset: the header with "-" and the name, both disabled, then each
		/// item in white with a colour from its state, then the blank row, and finally unhides the
		/// group's rows.
		/// </summary>
		private void DealWithRowTextListProperty(int nPropOffset, ApedGUIProperty thisProp)
		{
			gridControlTextListProperties[nPropOffset, nTextListPropertyPlusCol].Style.Enabled = false;
			gridControlTextListProperties[nPropOffset, nTextListPropertyNameCol].Style.Enabled = false;
			gridControlTextListProperties[nPropOffset, nTextListPropertyPlusCol].Style.Value = "-";
			gridControlTextListProperties[nPropOffset, nTextListPropertyNameCol].Style.Value = thisProp.PropName.ToString();

			// The properties that are included in the group
			int nTextListNames = thisProp.TextListNames.Count + 1;
			// The count includes the blank row, so it is at least 1 and the block runs for every
			// group.
			if (nTextListNames > 0)
			{
				// State ("Black" for not changed, "Green" for new,
				//         "Red" for deleted)
				for (int i = 0; i < thisProp.TextListNames.Count; i++)
				{
					int nNameOffset = nPropOffset + i + 1;
					string listValue = thisProp.TextListNames.GetByIndex(i).ToString();
					gridControlTextListProperties[nNameOffset, nTextListPropertyNameCol].Style.Value = listValue;
					gridControlTextListProperties[nNameOffset, nTextListPropertyNameCol].Style.Interior = 
						OGBrush.OGSolidBrush(System.Drawing.Color.White);

					// State names map to colours: "Black" to the normal text colour, "Green"
					// (added or edited) to blue, and "Red" (removed) to red. Any other state
					// leaves the colour as it was.
					switch (thisProp.TextListColors.GetByIndex(i).ToString())
					{
						case "Black":
							gridControlTextListProperties[nNameOffset, nTextListPropertyNameCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
							break;
						case "Green":
							gridControlTextListProperties[nNameOffset, nTextListPropertyNameCol].Style.TextColor = System.Drawing.Color.Blue;
							break;
						case "Red":
							gridControlTextListProperties[nNameOffset, nTextListPropertyNameCol].Style.TextColor = System.Drawing.Color.Red;
							break;
					}

				}
				// Show an empty textbox for adding a new item
				gridControlTextListProperties[nPropOffset + nTextListNames, nTextListPropertyNameCol].Style.Value = "";
				gridControlTextListProperties[nPropOffset + nTextListNames, nTextListPropertyNameCol].Style.Interior = 
					OGBrush.OGSolidBrush(System.Drawing.Color.White);
				// false unhides the item and blank rows, matching the "-" (expanded) marker set
				// above.
				gridControlTextListProperties.HideRows(nPropOffset + 1, nPropOffset + nTextListNames, false);
			}
		}

		/// <summary>
		/// Text-list counterpart of OnAddTextPropertySelect: adds the picked name as a new group in
		/// the Add state, after the same duplicate check.
		/// </summary>
		private void OnAddTextListPropertySelect(object sender, System.EventArgs e)
		{
			//Bind cell to propertyname
			Cell currentCell = gridControlTextListProperties.CurrentCell;
			string currentPropName = currentCell.Style.Value;
			string newPropName = comboBoxTextListPropertyNames.SelectedItem.ToString();
			if (newPropName != "" && newPropName != null)
			{
				if (myEditGlobalPropertyValues.Contains(newPropName))
				{
					MessageBox.Show("This property is already selected", 
						"APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					comboBoxTextListPropertyNames.SelectedIndex = 0;
					return;
				}
				else
				{
					int index = myGlobalProperties.IndexOfKey(newPropName);
					IApedProperty property = (IApedProperty)myGlobalProperties.GetByIndex(index);
					ApedGUIProperty thisProp = null;
					if (property.bIdentifier)
					{
						IIdentifierValue ivalue = null;
						thisProp = new ApedGUIProperty(newPropName, property, 
							ivalue, TabControl.Compound);
					}
					else
					{
						IPropertyValue gvalue = null;
						thisProp = new ApedGUIProperty(newPropName, property, 
							gvalue, TabControl.Compound);
					}
					if (thisProp != null)
					{
						thisProp.ChangeType = ApedChangeType.Add;
						myEditGlobalPropertyValues.Add(newPropName, thisProp);
						thisProp.RowUpdate = thisProp.ApedProperty.ElementCount;
						DealWithTextListProperty(thisProp);  
					}
				}
			}
		}

		/// <summary>
		/// Shows a SortedList of properties in its key order and keeps it in
		/// myEditGlobalPropertyValues. Only the text-list row map is reset, so text properties
		/// shown before keep their rows, and only DATABANKLIST is skipped.
		/// </summary>
		public void ShowGlobalPropertyValues(SortedList allGlobalPropertyValues)
		{
			// Clear hashtable and Show text properties and textlist properties
			if (hashTextListPropertyOffsets.Count > 0)
			{
				hashTextListPropertyOffsets.Clear();
				nNextRowTextListProperty = 1;
			}

			myEditGlobalPropertyValues = allGlobalPropertyValues;
			for (int i = 0; i < myEditGlobalPropertyValues.Count; i++)
			{
				ApedGUIProperty thisProp = (ApedGUIProperty)myEditGlobalPropertyValues.GetByIndex(i);
				if (thisProp.ApedProperty.DataType == ApedDataType.Text)
				{
					if (thisProp.PropName == "STRUCTURE")
					{
						DealWithMolStructure(thisProp);
					}
					else if (thisProp.PropName == "DATABANKLIST")
					{
						continue;
					}
					else
					{
						DealWithTextProperty(thisProp);
					}
				}
				else if (thisProp.ApedProperty.DataType == ApedDataType.TextList)
				{
					DealWithTextListProperty(thisProp);
				}
			}
			TabControl.Refresh();
			this.Refresh();
		}

		/// <summary>
		/// Re-renders everything in myEditGlobalPropertyValues: both row maps restart at 1, the
		/// text grid is emptied, and the list of names that can be added is refreshed first.
		/// </summary>
		private void RefreshControl()
		{
			if (hashTextListPropertyOffsets.Count > 0)
			{
				hashTextListPropertyOffsets.Clear();
				nNextRowTextListProperty = 1;
			}
			if (hashTextPropertyOffsets.Count > 0)
			{
				// Clear hashtable and Show text properties
				gridControlTextProperties.RowCount = 0;
				hashTextPropertyOffsets.Clear();
				nNextRowTextProperty = 1;
			}
			SetEditTextPropertyList();
			for (int i = 0; i < myEditGlobalPropertyValues.Count; i++)
			{
				ApedGUIProperty thisProp = (ApedGUIProperty)myEditGlobalPropertyValues.GetByIndex(i);
				if (thisProp.ApedProperty.DataType == ApedDataType.Text)
				{
					if (thisProp.PropName == "STRUCTURE")
					{
						DealWithMolStructure(thisProp);
					}
					else if (thisProp.PropName == "DATABANKLIST")
					{
						continue;
					}
					else
					{
						DealWithTextProperty(thisProp);
					}
				}
				else if (thisProp.ApedProperty.DataType == ApedDataType.TextList)
				{
					DealWithTextListProperty(thisProp);
				}
			}
			TabControl.Refresh();
			this.Refresh();
		}

		/// <summary>
		/// Refills the add-by-name combo with a blank first item, which the duplicate check resets
		/// to, followed by the available names. When none are available the old items stay.
		/// </summary>
		private void SetEditTextPropertyList()
		{
			GetEditTextPropertyList(out myEditTextPropertyList);
			if (myEditTextPropertyList != null && myEditTextPropertyList.Count > 0)
			{
				comboBoxTextPropertyNames.Items.Clear();
				comboBoxTextPropertyNames.Items.Add("");
				for (int i = 0; i < myEditTextPropertyList.Count; i++)
				{
					comboBoxTextPropertyNames.Items.Add(myEditTextPropertyList[i].ToString());
				}
			}
		}

		/// <summary>
		/// Collects text property names that can still be added: Text type, not STRUCTURE or
		/// CompoundIndex, and not already edited. Names come first from the catalogue, then from
		/// value changes in the shared change list, and the out value is null when there are none.
		/// </summary>
		private void GetEditTextPropertyList(out ArrayList editTextPropertyList)
		{
			editTextPropertyList = null;
			ArrayList textPropertyList = new ArrayList();
			if (myGlobalProperties != null && myGlobalProperties.Count > 0)
			{
				for (int i = 0; i < myGlobalProperties.Count; i++)
				{
					IApedProperty property = (IApedProperty)myGlobalProperties.GetByIndex(i);
					if (property.DataType == ApedDataType.Text 
						&& property.Name != "STRUCTURE" 
						&& property.Name != "CompoundIndex" 
						&& !myEditGlobalPropertyValues.Contains(property.Name))
					{
						textPropertyList.Add(property.Name);
					}
				}
			}

			if (myAllChangedProperties != null && myAllChangedProperties.Count > 0)
			{
				for (int i = 0; i < myAllChangedProperties.Count; i++)
				{
					IApedPropertyChange ptyChange = (IApedPropertyChange)myAllChangedProperties.GetByIndex(i);
					if (ptyChange.Type == ApedPropertyChangeType.Value)
					{
						IApedProperty property = (IApedProperty)(ptyChange.Value);
						// Identifier or global properties found only in the change list are also
						// added to the catalogue, so a later add by name can find their
						// definition.
						if (property.bIdentifier || property.bGlobal)
						{
							if (!myGlobalProperties.ContainsKey(property.Name))
							{
								myGlobalProperties.Add(property.Name, property);
							}
							if (property.DataType == ApedDataType.Text 
								&& property.Name != "STRUCTURE" 
								&& property.Name != "CompoundIndex"
								&& !myEditGlobalPropertyValues.Contains(property.Name)
								&& !textPropertyList.Contains(property.Name))
							{
								textPropertyList.Add(property.Name);
							}
						}
					}
				}
			}

			if (textPropertyList.Count > 0)
			{
				editTextPropertyList = textPropertyList;	
			}
		}

		/// <summary>
		/// Any click on this control rebuilds the viewer.
		/// </summary>
		private void ApedCompoundEditCtl_Click(object sender, System.EventArgs e)
		{
			ShowMoleStruct();
		}

		/// <summary>
		/// Turns off numbered headers and starts the grid with only the header row and one data row
		/// before sizing the columns.
		/// </summary>
		private void gridControlTextProperties_GridInitialized(object sender, System.EventArgs e)
		{
			gridControlTextProperties.Param.NumberedColHeaders = false;
			gridControlTextProperties.Param.NumberedRowHeaders = false;
			gridControlTextProperties.RowCount = 1;
			gridControlTextProperties.ColCount = 2;
			SetGridTextColumnWidth();
		}

		/// <summary>
		/// Fixes row 0 and column 0 at 15 pixels and splits the rest 25/75 between name and value.
		/// A client width of 256 gives 241, a name width of (int)60.25 = 60 and a value width of
		/// 181.
		/// </summary>
		public void SetGridTextColumnWidth()
		{
			int TopRowHeight = 15;
			int LeftColWidth = 15;
			int width = gridControlTextProperties.ClientRectangle.Right -
				gridControlTextProperties.ClientRectangle.Left - LeftColWidth;
			int nameWidth = (int)(0.25 * width);
			int valWidth = width - nameWidth;
			gridControlTextProperties.SetRowHeight(0, 0, TopRowHeight);
			gridControlTextProperties.SetColWidth(0, 0, LeftColWidth);
			gridControlTextProperties.SetColWidth(nTextPropertyNameCol, nTextPropertyNameCol, nameWidth);
			gridControlTextProperties.SetColWidth(nTextPropertyValCol, nTextPropertyValCol, valWidth);
			ShowMoleStruct();
		}

		private void gridControlTextProperties_Click(object sender, System.EventArgs e)
		{
			ShowMoleStruct();
		}

		/// <summary>
		/// Opens the gate EndEditing checks, so only edits made after the mouse has entered this
		/// grid are recorded.
		/// </summary>
		private void gridControlTextProperties_MouseEnter(object sender, System.EventArgs e)
		{
			mybTextEdit = true;
		}

		private void gridControlTextProperties_Resize(object sender, System.EventArgs e)
		{
		}

		private void gridControlTextProperties_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}

		/// <summary>
		/// Turns a committed value-cell edit into a change state on the property named in the same
		/// row, then redraws that row.
		/// </summary>
		private void gridControlTextProperties_EndEditing(object sender, Stingray.Grid.EndEditingEventArgs e)
		{
			if (e.IsValid == false)
			{
				return;
			}

			if (!mybTextEdit)
			{
				return;
			}

			if (e.Col != nTextPropertyValCol)
			{
				return;
			}

			// Marks that an edit has been made since the last cancel;
			// OnCancelChangedApedProperties chooses its branch by this flag.
			if (!ApedGlobal.bEdit)
			{
				ApedGlobal.bEdit = true;
			}

			string propName = gridControlTextProperties[e.Row, nTextPropertyNameCol].Style.Value;
			if (propName == "")
			{
				return;
			}

			#region  get properties that were not changed in compound edit control
			// A row whose name is not in myEditGlobalProperties only repaints and records nothing.
			ApedGUIProperty thisProp = (ApedGUIProperty)myEditGlobalProperties[propName];
			if (thisProp == null)
			{
				TabControl.Refresh();
				this.Refresh();
				return;
			}
			IApedPropertyValue pvalue = thisProp.ApedPropertyValue;
			IIdentifierValue ivalue = null;
			IIdentifier identifier = null;
			IPropertyValue gvalue = null;
			IProperty property = null;
			// valueOrig is the first stored value, or "" when the property has no stored value.
			string valueOrig = "";
			if (thisProp.bIdentifier)
			{
                ivalue = (IIdentifierValue)thisProp.PropertyValue;
				if (ivalue != null)
				{
					identifier = ivalue.Identifier;
				}
				if (ivalue != null)
				{
					valueOrig = ivalue.ValueList[0];
				}
			}
			if (thisProp.bGlobal)
			{
				gvalue = (IPropertyValue)thisProp.PropertyValue;
				if (gvalue != null)
				{
					property = gvalue.Property;
				}
				if (gvalue != null)
				{
					valueOrig = ((string [])gvalue.Value)[0];
				}
			}
			#endregion

			string valueNew = gridControlTextProperties[e.Row, e.Col].Style.Value;
			if (valueNew == "")
			{
				// A NAME or ALIAS identifier cannot be cleared: the cell gets its original value
				// back and nothing changes.
				if ((identifier != null && identifier.Name == "NAME"))
				{
					string errMess = "A compound name cannot be removed.";
					MessageBox.Show(errMess, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					gridControlTextProperties[e.Row, e.Col].Style.Value = valueOrig;
					return;
				}
				else if ((identifier != null && identifier.Name == "ALIAS"))
				{
					string errMess = "A compound alias cannot be removed.";
					MessageBox.Show(errMess, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					gridControlTextProperties[e.Row, e.Col].Style.Value = valueOrig;
					return;
				}
			}
			#region data changed from enter/leave event
			// Non-empty input: typing the original value into a non-red cell clears the pending
			// change, typing another value into a red (removed) cell also resets it to NoChange,
			// any other new value becomes Change, and a value where there was none becomes Add. In
			// the NoChange cases valueNew is cleared so the stored edit becomes an empty string.
			if (valueNew != "")
			{
				if (valueOrig != "")
				{
					if (valueNew == valueOrig)
					{
						if (gridControlTextProperties[e.Row, e.Col].Style.TextColor != System.Drawing.Color.Red)
						{
							gridControlTextProperties[e.Row, e.Col].Style.TextColor = System.Drawing.SystemColors.ControlText;
							valueNew = "";
							thisProp.ChangeType = ApedChangeType.NoChange;
							pvalue.bPropertyValue = ApedChangeType.NoChange;
							pvalue.bValue = ApedChangeType.NoChange;
						}
					}
					else
					{
						if (gridControlTextProperties[e.Row, e.Col].Style.TextColor == System.Drawing.Color.Red)
						{
							gridControlTextProperties[e.Row, e.Col].Style.TextColor = System.Drawing.SystemColors.ControlText;
							valueNew = "";
							thisProp.ChangeType = ApedChangeType.NoChange;
							pvalue.bPropertyValue = ApedChangeType.NoChange;
							pvalue.bValue = ApedChangeType.NoChange;
						}
						else
						{
							gridControlTextProperties[e.Row, e.Col].Style.TextColor = System.Drawing.Color.Blue;
							thisProp.ChangeType = ApedChangeType.Change;
							pvalue.bPropertyValue = ApedChangeType.Change;
							pvalue.bValue = ApedChangeType.Change;
						}
					}
				}
				else
				{
					gridControlTextProperties[e.Row, e.Col].Style.TextColor = System.Drawing.Color.Blue;
					thisProp.ChangeType = ApedChangeType.Add;
					pvalue.bPropertyValue = ApedChangeType.Add;
					pvalue.bValue = ApedChangeType.Add;
				}
			}
			else
			{
				// Empty input: a property with no stored value stays NoChange. Clearing a cell
				// that has an original puts the original back and toggles removal: red becomes
				// NoChange, otherwise it becomes Remove and turns red.
				if ((thisProp.bIdentifier && ivalue == null) || (thisProp.bGlobal && gvalue == null))
				{
					gridControlTextProperties[e.Row, e.Col].Style.TextColor = System.Drawing.SystemColors.ControlText;
					thisProp.ChangeType = ApedChangeType.NoChange;
					pvalue.bPropertyValue = ApedChangeType.NoChange;
					pvalue.bValue = ApedChangeType.NoChange;
				}
				else if (valueOrig != "")
				{
					gridControlTextProperties[e.Row, e.Col].Style.Value = valueOrig;
					if (gridControlTextProperties[e.Row, e.Col].Style.TextColor == System.Drawing.Color.Red)
					{
						gridControlTextProperties[e.Row, e.Col].Style.TextColor = System.Drawing.SystemColors.ControlText;
						thisProp.ChangeType = ApedChangeType.NoChange;
						pvalue.bPropertyValue = ApedChangeType.NoChange;
						pvalue.bValue = ApedChangeType.NoChange;
					}
					else
					{
						gridControlTextProperties[e.Row, e.Col].Style.TextColor = System.Drawing.Color.Red;
						thisProp.ChangeType = ApedChangeType.Remove;
						pvalue.bPropertyValue = ApedChangeType.Remove;
						pvalue.bValue = ApedChangeType.Remove;
					}
				}
				else
				{
					gridControlTextProperties[e.Row, e.Col].Style.TextColor = System.Drawing.SystemColors.ControlText;
					thisProp.ChangeType = ApedChangeType.NoChange;
					pvalue.bPropertyValue = ApedChangeType.NoChange;
					pvalue.bValue = ApedChangeType.NoChange;
				}
			}
			// The edit is always stored as a one-element array. For original "abc": typing "xyz"
			// stores ["xyz"] as Change in blue; clearing the cell then stores [""] as Remove and
			// DealWithTextProperty shows "abc" in red.
			string[] newValues = { valueNew };
			pvalue.Value = newValues;

			thisProp.ApedPropertyValue = pvalue;
			myEditGlobalProperties[thisProp.PropName] = thisProp;

			// Any edit, including one back to NoChange, sets the flag that tells
			// IsAnyPendingChanges to rebuild the change list.
			if (thisProp.ChangeType == ApedChangeType.NoChange)
			{
				mybChange = true;
			}
			else
			{
				mybChange = true;
			}

			// Redraws the row from the recorded state, so the cell's text and colour follow
			// ChangeType rather than what was typed.
			DealWithTextProperty(thisProp);
			gridControlTextProperties.Refresh();
			#endregion
		}

		private void gridControlTextProperties_LButtonClickedRowCol(object sender, Stingray.Grid.LButtonClickedRowColEventArgs e)
		{
		}

		private void gridControlTextProperties_LButtonHitRowCol(object sender, Stingray.Grid.LButtonHitRowColEventArgs e)
		{
		}

		private void gridControlTextProperties_LButtonDblClkRowCol(object sender, Stingray.Grid.LButtonDblClkRowColEventArgs e)
		{
		}

		/// <summary>
		/// Scrolling either grid rebuilds the viewer.
		/// </summary>
		private void gridControlTextProperties_HorizontalScroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			ShowMoleStruct();
		}
		 
		private void gridControlTextProperties_VerticalScroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			ShowMoleStruct();
		}
		 
		private void gridControlTextProperties_ClickedButtonRowCol(object sender, 
			Stingray.Grid.ClickedButtonRowColEventArgs e)
		{
		}

		private void gridControlTextProperties_Copy(object sender, System.EventArgs e)
		{
		}

		private void gridControlTextProperties_Cut(object sender, System.EventArgs e)
		{
		}

		private void gridControlTextProperties_DoubleClick(object sender, System.EventArgs e)
		{	
		}

		private void gridControlTextProperties_RButtonClickedRowCol(object sender, Stingray.Grid.RButtonClickedRowColEventArgs e)
		{
		}

		private void gridControlTextProperties_Paste(object sender, System.EventArgs e)
		{
		}

		private void gridControlTextProperties_Undo(object sender, System.EventArgs e)
		{
		}


		/// <summary>
		/// Same start-up settings as the text grid, for the text-list grid.
		/// </summary>
		private void gridControlTextListProperties_GridInitialized(object sender, System.EventArgs e)
		{
			gridControlTextListProperties.Param.NumberedColHeaders = false;
			gridControlTextListProperties.Param.NumberedRowHeaders = false;
			gridControlTextListProperties.RowCount = 1;
			gridControlTextListProperties.ColCount = 2;
			SetGridTextListColumnWidth();
		}

		/// <summary>
		/// Row 0, column 0 and the +/- column are each 15 pixels and the name column takes the
		/// rest; a client width of 272 gives 257 and a name column of 242.
		/// </summary>
		public void SetGridTextListColumnWidth()
		{
			int TopRowHeight = 15;
			int LeftColWidth = 15;
			int width = gridControlTextListProperties.ClientRectangle.Right -
				gridControlTextListProperties.ClientRectangle.Left - LeftColWidth;
			gridControlTextListProperties.SetRowHeight(0, 0, TopRowHeight);
			gridControlTextListProperties.SetColWidth(0, 0, LeftColWidth);
			int nPlusWidth = 15;
			gridControlTextListProperties.SetColWidth(nTextListPropertyPlusCol, nTextListPropertyPlusCol, nPlusWidth);
			gridControlTextListProperties.SetColWidth(nTextListPropertyNameCol, nTextListPropertyNameCol, width-nPlusWidth);
			ShowMoleStruct();
		}

		/// <summary>
		/// Builds the COMPCLASS dropdown from the property's OldValues. The list is sorted in
		/// place, each entry is upper-cased, and a blank first item means "remove". The combo is
		/// registered as a grid cell control and wrapped in style1. Callers must make sure
		/// myEditGlobalProperties holds COMPCLASS.
		/// </summary>
		public void SetupForCompClass()
		{
			myCompClassProp = ((ApedGUIProperty)myEditGlobalProperties["COMPCLASS"]).ApedProperty;
			if (myCompClassProp != null)
			{
				ArrayList list1 = (ArrayList)(myCompClassProp.OldValues);
				if (list1 != null)
				{
					if (list1.Count > 0)
					{
						comboBox1 = new ComboBox();
						comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
						comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);

						list1.Sort();
						comboBox1.Items.Clear();
						comboBox1.Items.Add("");
						for (int i = 0; i < list1.Count; i++)
						{
							comboBox1.Items.Add(list1[i].ToString().ToUpperInvariant());
						}

						// Enlist the control into GridCellControlCollection
						CellControl control1 = null;
						control1 = gridControlTextListProperties.RegisterControl(comboBox1);
						style1 = new Style();
						style1.CustomControl = control1;
					}
				}
			}
		}

		/// <summary>
		/// Applies a dropdown pick in the text-list grid: adds an item on the blank row, replaces
		/// or restores an item on an item row, or removes the item when the blank choice is picked,
		/// then recomputes the property's value list and change state.
		/// </summary>
		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Cell thisCell = gridControlTextListProperties.CurrentCell;
			if (thisCell == null)
			{
				ShowMoleStruct();
				TabControl.Refresh();
				this.Refresh();
				gridControlTextListProperties.Refresh();
				return;
			}
			string thisCellValue = thisCell.Style.Value;
			string selectedItem = comboBox1.SelectedItem.ToString();
			// Picking the value the cell already holds changes nothing.
			if (thisCellValue == selectedItem)
			{
				ShowMoleStruct();
				TabControl.Refresh();
				this.Refresh();
				gridControlTextListProperties.Refresh();
				return;
			}
			int thisRow = thisCell.Row;

			// Walks the groups from row 1: i2 = i1 + RowUpdate is the group's blank row, and while
			// it lies above thisRow the walk moves to the next header and subtracts that group's
			// rows from thisRow2. With group A at rows 1 to 4 (RowUpdate 3) and a click on row 7,
			// the walk stops at header 5 with thisRow2 = 3.
			int i1 = 1;
			string propName = gridControlTextListProperties[i1, nTextListPropertyNameCol].Style.Value;
			ApedGUIProperty thisProp = null;
			int i2 = 0;
			int thisRow2 = thisRow;
			do
			{	
				// We need to find right group to add a new or update
				thisProp = (ApedGUIProperty)myEditGlobalProperties[propName];
				// A header name missing from myEditGlobalProperties ends the walk without changes.
				if (thisProp == null)
				{
					TabControl.Refresh();
					this.Refresh();
					return;
				}
				i2 = i1 + thisProp.RowUpdate;
				if (i2 < thisRow)
				{
					thisRow2 = thisRow2 - (thisProp.RowUpdate + 1);
					i1 = i1 + (thisProp.RowUpdate + 1);
					propName = gridControlTextListProperties[i1, nTextListPropertyNameCol].Style.Value;
					thisProp = null;
				}
			}while(i2 < thisRow);
			
			if (propName == "")
			{
				ShowMoleStruct();
				TabControl.Refresh();
				this.Refresh();
				gridControlTextListProperties.Refresh();
				return;
			}

			IApedPropertyValue pvalue = thisProp.ApedPropertyValue;
			SortedList names = thisProp.TextListNames;
			SortedList state = thisProp.TextListColors;

			// The same choice may not appear twice in one group.
			if (selectedItem != "")
			{
				foreach (string existedItem in names.Values)
				{
					if (existedItem == selectedItem)
					{
						string strMessage = "This compound class already selected.";
						MessageBox.Show(strMessage, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						comboBox1.Text = "";
						comboBox1.Focus();
						ShowMoleStruct();
						return;
					}
				}
			}

			if (!ApedGlobal.bEdit)
			{
				ApedGlobal.bEdit = true;
			}

			#region get properties that were not changed in compound edit control
			
			string[] valueOrig = null;
			IApedProperty compClassProp = thisProp.ApedProperty;
			if (compClassProp.bIdentifier)
			{
				IIdentifierValue ivalue = null;
				if (thisProp.PropertyValue != null)
				{
					ivalue = (IIdentifierValue)thisProp.PropertyValue;
					if (ivalue.ValueList != null)
					{
						valueOrig = ivalue.ValueList;
					}
				}
			}
			else if (compClassProp.bGlobal)
			{
				IPropertyValue gvalue = null;
				if (thisProp.PropertyValue != null)
				{
					gvalue = (IPropertyValue)thisProp.PropertyValue;
					if (gvalue.Value != null)
					{
						valueOrig = (string [])gvalue.Value;
					}
				}
			}
			#region  add, change or remove the selected row
			// nOffset is the zero-based item index: thisRow2 counts the header as 1, so row 7 in
			// the example, the third row of its group, gives index 1.
			int nOffset = thisRow2-2;
			// On the blank row a pick adds the item in the "Green" state, lengthens the group and
			// all later rows by one, and gives the new blank row the dropdown style.
			if (thisRow == i2)
			{
				if (selectedItem != "")
				{
					names.Add(nOffset, selectedItem);
					state.Add(nOffset, "Green");
					thisProp.RowUpdate++;
					this.nNextRowTextListProperty++;
					if (thisRow == gridControlTextListProperties.RowCount)
					{
						gridControlTextListProperties.RowCount++;
					}
					else
					{
						gridControlTextListProperties.InsertRows(thisRow+1, 1);
					}
					Range comboBoxTextListPropertyRange = Range.Cells(thisRow+1, 
							nTextListPropertyNameCol, thisRow+1, nTextListPropertyNameCol);
					gridControlTextListProperties.SetStyleRange(comboBoxTextListPropertyRange,
							style1);
				}
				else
				{
					return;
				}
			}
			else if (selectedItem != "")
			{
				// Item positions past thisProp.RowOrig are left as they are.
				if ((thisRow2 - 1) > thisProp.RowOrig)
				{
					return;
				}
				// modifying existed row, but still original value
				string valOld = valueOrig[nOffset].ToString();
				// Picking the original back restores "Black" unless the cell is red or already in
				// the normal colour; a different pick turns a normal-coloured cell blue and
				// "Green". Red or blue cells are left as they are.
				if (selectedItem == valOld)
				{
					if ((gridControlTextListProperties.get_Cell(thisRow, nTextListPropertyNameCol).Style.TextColor != Color.Red)
						&& (gridControlTextListProperties.get_Cell(thisRow, nTextListPropertyNameCol).Style.TextColor != SystemColors.ControlText))
					{
						gridControlTextListProperties.get_Cell(thisRow, nTextListPropertyNameCol).Style.TextColor = SystemColors.ControlText;
						names.SetByIndex(nOffset, selectedItem);
						state.SetByIndex(nOffset, "Black");
					}
					else
					{
						return;
					}
				}
				else if ((gridControlTextListProperties.get_Cell(thisRow, nTextListPropertyNameCol).Style.TextColor != Color.Red)
					&& (gridControlTextListProperties.get_Cell(thisRow, nTextListPropertyNameCol).Style.TextColor != Color.Blue))
				{
					gridControlTextListProperties.get_Cell(thisRow, nTextListPropertyNameCol).Style.TextColor = Color.Blue;
					names.SetByIndex(nOffset, selectedItem);
					state.SetByIndex(nOffset, "Green");
				}
				else
				{
					return;
				}
			}
			else
			{
				// A blank pick removes the item and renumbers the remaining items with keys 0 to
				// n-1 so the keys again match their row positions; the group and the following
				// rows shrink by one.
				int count = names.IndexOfValue(thisCellValue);
				if (count >= 0)
				{
					names.RemoveAt(count);
					state.RemoveAt(count);
					SortedList names1 = new SortedList();
					SortedList state1 = new SortedList();
					for (int i = 0; i < names.Count; i++)
					{
						string name = names.GetByIndex(i).ToString();
						string color = state.GetByIndex(i).ToString();
						names1.Add(i, name);
						state1.Add(i, color);
					}
					names.Clear();
					state.Clear();
					names = names1;
					state = state1;
					thisProp.TextListNames = names;
					thisProp.TextListColors = state;
				}
				thisProp.RowUpdate--;
				nNextRowTextListProperty--;
				if (thisRow == gridControlTextListProperties.RowCount)
				{
					gridControlTextListProperties.RowCount--;
				}
				else
				{
					gridControlTextListProperties.RemoveRows(thisRow, thisRow);
				}
			}
			#endregion

			// The new value list is every non-red, non-empty cell under the header in row order;
			// the blank row is empty and is left out.
			int valuesCount = 0;
			for (int i=1;i<=thisProp.RowUpdate;i++)
			{
				if (gridControlTextListProperties.get_Cell(i1+i, nTextListPropertyNameCol).Style.TextColor != System.Drawing.Color.Red
					&& gridControlTextListProperties.get_Cell(i1+i, nTextListPropertyNameCol).Style.Value != "")
				{
					valuesCount++;
				}
			}
			string[] values = new string[valuesCount];
			valuesCount = 0;
			for (int i=1;i<=thisProp.RowUpdate;i++)
			{
				if (gridControlTextListProperties.get_Cell(i1+i, nTextListPropertyNameCol).Style.TextColor != System.Drawing.Color.Red
					&& gridControlTextListProperties.get_Cell(i1+i, nTextListPropertyNameCol).Style.Value != "")
				{
					values[valuesCount] = gridControlTextListProperties.get_Cell(i1+i, nTextListPropertyNameCol).Style.Value;
					valuesCount++;
				}
			}

			// The list counts as unchanged only when it has the same count as RowOrig and each
			// position matches the original. Otherwise it is Add when there was no original,
			// Change when there was, and Remove when nothing is left.
			bool bChanged = false;
			if (valuesCount == thisProp.RowOrig)
			{
				for (int i=0;i<valuesCount;i++)
				{
					if (values[i] != valueOrig[i])
					{
						bChanged = true;
						break;
					}
				}
			}
			else
			{
				bChanged = true;
			}

			if (bChanged)
			{
				if (valueOrig == null)
				{
					thisProp.ChangeType = ApedChangeType.Add;
					pvalue.bPropertyValue = ApedChangeType.Add;
					pvalue.bValue = ApedChangeType.Add;
				}
				else
				{
					thisProp.ChangeType = ApedChangeType.Change;
					pvalue.bPropertyValue = ApedChangeType.Change;
					pvalue.bValue = ApedChangeType.Change;
				}
				if (values.Length == 0)
				{
					thisProp.ChangeType = ApedChangeType.Remove;
					pvalue.bPropertyValue = ApedChangeType.Remove;
					pvalue.bValue = ApedChangeType.Remove;
				}
				pvalue.Value = values;
				thisProp.ApedPropertyValue = pvalue;
				thisProp.TextListNames = names;
				thisProp.TextListColors = state;
				// The flag and the write-back happen only for a changed state that is still in
				// myEditGlobalProperties.
				if (myEditGlobalProperties.Contains(thisProp.PropName))
				{
					if (thisProp.ChangeType != ApedChangeType.NoChange)
					{
						mybChange = true;
						myEditGlobalProperties[(thisProp.PropName)] = thisProp;

					}
				}
			}
			else
			{
				thisProp.ChangeType = ApedChangeType.NoChange;
				pvalue.bPropertyValue = ApedChangeType.NoChange;
				pvalue.bValue = ApedChangeType.NoChange;
			}
			#endregion
			// Redraws the whole group from its header so colours follow the updated states.
			DealWithRowTextListProperty(i1, thisProp);
			ShowMoleStruct();
			TabControl.Refresh();
			this.Refresh();
			gridControlTextListProperties.Refresh();
		}

		private void gridControlTextListProperties_Click(object sender, System.EventArgs e)
		{
			ShowMoleStruct();
		}

		/// <summary>
		/// Opens the gate the text-list EndEditing handler checks.
		/// </summary>
		private void gridControlTextListProperties_MouseEnter(object sender, System.EventArgs e)
		{
			mybTextListEdit = true;
		}

		private void gridControlTextListProperties_Resize(object sender, System.EventArgs e)
		{
		}

		private void gridControlTextListProperties_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}

		/// <summary>
		/// Applies typed edits in the name column of the text-list grid. It locates the group
		/// exactly as comboBox1_SelectedIndexChanged does, then acts only for lists without a set
		/// of choices (OldValues null); dropdown lists are handled by comboBox1.
		/// </summary>
		private void gridControlTextListProperties_EndEditing
			(object sender, Stingray.Grid.EndEditingEventArgs e)
		{
			if (e.IsValid == false)
			{
				return;
			}

			if (!mybTextListEdit)
			{
				return;
			}

			if (e.Col != nTextListPropertyNameCol)
			{
				return;
			}

			if (!ApedGlobal.bEdit)
			{
				ApedGlobal.bEdit = true;
			}

			GridControl gControl = (GridControl) sender;
			Cell thisCell = gControl.CurrentCell;
			int thisRow = e.Row;

			int i1 = 1;
			string propName = gControl[i1, nTextListPropertyNameCol].Style.Value;
			ApedGUIProperty thisProp = null;

			int i2 = 0;
			int thisRow2 = thisRow;
			do
			{	
				// We need to find right group to add a new or update
				thisProp = (ApedGUIProperty)myEditGlobalProperties[propName];
				if (thisProp == null)
				{
					TabControl.Refresh();
					this.Refresh();
					return;
				}
				i2 = i1 + thisProp.RowUpdate;
				if (i2 < thisRow)
				{
					thisRow2 = thisRow2 - (thisProp.RowUpdate + 1);
					i1 = i1 + (thisProp.RowUpdate + 1);
					propName = gControl[i1, nTextListPropertyNameCol].Style.Value;
					thisProp = null;
				}
			}while(i2 < thisRow);

			#region get properties that were not changed in compound edit control
			if (thisProp.ApedProperty.OldValues == null)
			{
				string[] valueOrig = null;
				IApedProperty compClassProp = thisProp.ApedProperty;
				if (compClassProp.bIdentifier)
				{
					IIdentifierValue ivalue = null;
					if (thisProp.PropertyValue != null)
					{
						ivalue = (IIdentifierValue)thisProp.PropertyValue;
						if (ivalue.ValueList != null)
						{
							valueOrig = ivalue.ValueList;
						}
					}
				}
				else if (compClassProp.bGlobal)
				{
					IPropertyValue gvalue = null;
					if (thisProp.PropertyValue != null)
					{
						gvalue = (IPropertyValue)thisProp.PropertyValue;
						if (gvalue.Value != null)
						{
							valueOrig = (string [])gvalue.Value;
						}
					}
				}

				IApedPropertyValue pvalue = thisProp.ApedPropertyValue;
				SortedList names = thisProp.TextListNames;
				SortedList state = thisProp.TextListColors;
				string thisCellValue = gridControlTextListProperties.CurrentCell.Style.Value;
				string thisRowValue = gridControlTextListProperties.get_Cell(thisRow, nTextListPropertyNameCol).Style.Value;

				int nOffset = thisRow2-2;
				// now adding a new row?
				if (thisRow == i2)
				{
					// Text typed on the blank row becomes a new "Green" item in blue, and a new
					// white blank row is added after it; an empty blank row changes nothing.
					if (thisRowValue != "")
					{
						names.Add(nOffset, thisRowValue);
						state.Add(nOffset, "Green");

						thisProp.RowUpdate++;
						nNextRowTextListProperty++;
						if (thisRow == gControl.RowCount)
						{
							gControl.RowCount++;
						}
						else
						{
							gControl.InsertRows(thisRow+1, 1);
						}
						gControl[thisRow, nTextListPropertyNameCol].Style.TextColor = Color.Blue;
						gControl[thisRow+1, nTextListPropertyNameCol].Style.Interior = OGBrush.OGSolidBrush(Color.White);
					}
					else
					{
						return;
					}
				}
				else if (thisRowValue != "")
				{
					// Retyping an item follows the same rules as a dropdown pick: the original
					// value restores "Black" and the normal colour, and another value on a
					// normal-coloured cell becomes blue "Green". Positions past RowOrig are left
					// alone.
					if ((thisRow2 - 1) > thisProp.RowOrig)
					{
						return;
					}
					string valOld = valueOrig[nOffset].ToString();
					if (thisRowValue == valOld)
					{
						if (gControl[thisRow, nTextListPropertyNameCol].Style.TextColor != Color.Red 
							&& gControl[thisRow, nTextListPropertyNameCol].Style.TextColor != SystemColors.ControlText)
						{
							gControl[thisRow, nTextListPropertyNameCol].Style.TextColor = SystemColors.ControlText;
							names.SetByIndex(nOffset, thisRowValue);
							state.SetByIndex(nOffset, "Black");
						}
						else
						{
							return;
						}
					}
					else if (gControl[thisRow, nTextListPropertyNameCol].Style.TextColor != Color.Red 
						&& gControl[thisRow, nTextListPropertyNameCol].Style.TextColor != Color.Blue)
					{
						gControl[thisRow, nTextListPropertyNameCol].Style.TextColor = Color.Blue;
						names.SetByIndex(nOffset, thisRowValue);
						state.SetByIndex(nOffset, "Green");
					}
					else
					{
						return;
					}
				}
				else if ((thisRow2 - 1) > thisProp.RowOrig)
				{
					thisProp.RowUpdate--;
					nNextRowTextListProperty--;
					if (thisRow == gControl.RowCount)
					{
						gControl.RowCount--;
					}
					else
					{
						gControl.RemoveRows(thisRow, thisRow);
					}
					for (int i = nOffset; i < names.Count; i++)
					{
						if (i < (names.Count-1))
						{
							string nameTemp = names.GetByIndex(i+1).ToString();
							string colorTemp = state.GetByIndex(i+1).ToString();
							names.SetByIndex(i, nameTemp);
							state.SetByIndex(i, colorTemp);
						}
						else
						{
							names.Remove(i);
							state.Remove(i);
						}
					}
				}
				else
				{
					// Clearing an original item keeps its row, puts the original text back in red
					// and marks it "Red", so it is dropped from the value list below.
					string strValue = valueOrig[nOffset].ToString();
					gControl[thisRow, nTextListPropertyNameCol].Style.Value = strValue;
					gControl[thisRow, nTextListPropertyNameCol].Style.TextColor = Color.Red;
					state.SetByIndex(nOffset, "Red");
				}
				#endregion

				// Recomputes the value list and change state with the same rules as the dropdown
				// handler.
				int valuesCount = 0;
				for (int i=1;i<=thisProp.RowUpdate;i++)
				{
					if (gControl[i1+i, nTextListPropertyNameCol].Style.TextColor != System.Drawing.Color.Red
						&& gControl[i1+i, nTextListPropertyNameCol].Style.Value != "")
					{
						valuesCount++;
					}
				}
				string[] values = new string[valuesCount];
				valuesCount = 0;
				for (int i=1;i<=thisProp.RowUpdate;i++)
				{
					if (gControl[i1+i, nTextListPropertyNameCol].Style.TextColor != System.Drawing.Color.Red
						&& gControl[i1+i, nTextListPropertyNameCol].Style.Value != "")
					{
						values[valuesCount] = gControl[i1+i, nTextListPropertyNameCol].Style.Value;
						valuesCount++;
					}
				}

				bool bChanged = false;

				if (valuesCount == thisProp.RowOrig)
				{
					for (int i=0;i<valuesCount;i++)
					{
						if (values[i] != valueOrig[i])
						{
							bChanged = true;
							break;
						}
					}
				}
				else
				{
					bChanged = true;
				}

				if (bChanged)
				{
					if (valueOrig == null)
					{
						thisProp.ChangeType = ApedChangeType.Add;
						pvalue.bPropertyValue = ApedChangeType.Add;
						pvalue.bValue = ApedChangeType.Add;
					}
					else
					{
						thisProp.ChangeType = ApedChangeType.Change;
						pvalue.bPropertyValue = ApedChangeType.Change;
						pvalue.bValue = ApedChangeType.Change;
					}
					if (values.Length == 0)
					{
						thisProp.ChangeType = ApedChangeType.Remove;
						pvalue.bPropertyValue = ApedChangeType.Remove;
						pvalue.bValue = ApedChangeType.Remove;
					}
					pvalue.Value = values;
					thisProp.ApedPropertyValue = pvalue;
					thisProp.TextListNames = names;
					thisProp.TextListColors = state;
					if (myEditGlobalProperties.Contains(thisProp.PropName))
					{
						if (thisProp.ChangeType != ApedChangeType.NoChange)
						{
							mybChange = true;
							myEditGlobalProperties[(thisProp.PropName)] = thisProp;
						}
					}
				}
				else
				{
					thisProp.ChangeType = ApedChangeType.NoChange;
					pvalue.bPropertyValue = ApedChangeType.NoChange;
					pvalue.bValue = ApedChangeType.NoChange;
				}
				DealWithRowTextListProperty(i1, thisProp);
			}
		}

		/// <summary>
		/// A click in the +/- column of a header row collapses or expands its group. Rows whose
		/// name cell is not a key in myEditGlobalProperties only repaint.
		/// </summary>
		private void gridControlTextListProperties_LButtonClickedRowCol(object sender, Stingray.Grid.LButtonClickedRowColEventArgs e)
		{
			if (e.Row < 1)
			{
				TabControl.Refresh();
				this.Refresh();
				return;
			}

			ApedGUIProperty thisProp = null;
			string propName = gridControlTextListProperties.get_Cell(e.Row, nTextListPropertyNameCol).Style.Value;
			thisProp = (ApedGUIProperty)myEditGlobalProperties[propName];
			if (thisProp == null)
			{
				TabControl.Refresh();
				this.Refresh();
				return;
			}

			// collapse or expand the group
			if (e.Col == nTextListPropertyPlusCol)
			{
				// The rows toggled are the items plus the blank row; for 2 items under a header at
				// row 5 that is rows 6 to 8.
				int rowUpdate = thisProp.TextListNames.Count + 1;
				if (gridControlTextListProperties.get_Cell(e.Row, e.Col).Style.Value == "+")
				{
					gridControlTextListProperties.get_Cell(e.Row, e.Col).Style.Value = "-";
					if (rowUpdate > 0)
					{
						gridControlTextListProperties.HideRows(e.Row+1, e.Row+rowUpdate, false);
					}
				}
				else if (gridControlTextListProperties.get_Cell(e.Row, e.Col).Style.Value == "-")
				{
					gridControlTextListProperties.get_Cell(e.Row, e.Col).Style.Value = "+";
					if (rowUpdate > 0)
					{
						gridControlTextListProperties.HideRows(e.Row+1, e.Row+rowUpdate, true);
					}
				}
				gridControlTextListProperties.Refresh();
				TabControl.Refresh();
				this.Refresh();
			}
		}

		private void gridControlTextListProperties_LButtonHitRowCol(object sender, Stingray.Grid.LButtonHitRowColEventArgs e)
		{
		}

		private void gridControlTextListProperties_LButtonDblClkRowCol(object sender, Stingray.Grid.LButtonDblClkRowColEventArgs e)
		{
		}

		private void gridControlTextListProperties_HorizontalScroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			ShowMoleStruct();
		}
		 
		private void gridControlTextListProperties_VerticalScroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			ShowMoleStruct();
		}
		 
		private void gridControlTextListProperties_ClickedButtonRowCol(object sender, 
			Stingray.Grid.ClickedButtonRowColEventArgs e)
		{
		}

		private void gridControlTextListProperties_Copy(object sender, System.EventArgs e)
		{
		}

		private void gridControlTextListProperties_Cut(object sender, System.EventArgs e)
		{
		}

		private void gridControlTextListProperties_DoubleClick(object sender, System.EventArgs e)
		{	
		}

		private void gridControlTextListProperties_RButtonClickedRowCol(object sender, Stingray.Grid.RButtonClickedRowColEventArgs e)
		{
		}

		private void gridControlTextListProperties_Paste(object sender, System.EventArgs e)
		{
		}

		private void gridControlTextListProperties_Undo(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Showing or hiding the group box rebuilds the viewer.
		/// </summary>
		private void groupBoxMolecularStructure_VisibleChanged(object sender, System.EventArgs e)
		{
			ShowMoleStruct();
		}

		private void groupBoxMolecularStructure_ParentChanged(object sender, System.EventArgs e)
		{
		}

		private void ApedCompoundEditCtl_Load(object sender, System.EventArgs e)
		{
		}

		private void ApedCompoundEditCtl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}

		/// <summary>
		/// IsAnyPendingChanges is asked first because it flushes this control's edits into the
		/// shared list the form reads; otherwise the form opens when the database reports any
		/// change. Undo requests from the form come back through OnUndoSelectedChange.
		/// </summary>
		private void buttonViewChanges_Click(object sender, System.EventArgs e)
		{
            if (IsAnyPendingChanges())
            {
                ApedViewChangesForm viewChangesForm = new ApedViewChangesForm(TabControl.Database, TabControl.ApedDatabase);
                viewChangesForm.apedViewChangesTabCtl1.UndoSelectedPurePropertyValues += new ApedClickEventHandler(this.OnUndoSelectedChange);
                viewChangesForm.ShowDialog(this);
            }
            else if (ApedSharedMethods.IsAnyPropertyChanged(TabControl.ApedDatabase))
            {
                ApedViewChangesForm viewChangesForm = new ApedViewChangesForm(TabControl.Database, TabControl.ApedDatabase);
                viewChangesForm.apedViewChangesTabCtl1.UndoSelectedPurePropertyValues += new ApedClickEventHandler(this.OnUndoSelectedChange);
                viewChangesForm.ShowDialog(this);
            }
            else
            {
                MessageBox.Show(this, "Currently there are no pending changes", "No Changes");
            }
            ShowMoleStruct();
            TabControl.Refresh();
			this.Refresh();
			// Runs whether or not the form opened.
			ApedGlobal.DataManager.Update(ApedUpdateType.Node, "");
		}

		/// <summary>
		/// Flushes pending edits into the shared change list and then forgets them locally, so they
		/// count as saved changes for this compound. Both edit gates close until the mouse enters a
		/// grid again.
		/// </summary>
		private void buttonSave_Click(object sender, System.EventArgs e)
		{
            if (IsAnyPendingChanges())
            {
                OnSaveChangedPropertiesToApedDatabase();
            }
            else
            {
                MessageBox.Show(this, "Currently there are no pending changes", "No Changes");
            }

			ShowMoleStruct();
			TabControl.Refresh();
			this.Refresh();

			mybChange = false;
			mybTextEdit = false;
			mybTextListEdit = false;
        }

		/// <summary>
		/// Opens the submit form under the same conditions as View Changes; a confirmed submit
		/// clears this control's change lists through OnSubmitOKClicked.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
        {
            if (IsAnyPendingChanges())
            {
                ApedSubmitForm submitForm = new ApedSubmitForm(TabControl.Database, TabControl.ApedDatabase);
                submitForm.SubmitOKClicked += new ApedClickEventHandler(OnSubmitOKClicked);
                submitForm.ShowDialog(this);
            }
            else if (ApedSharedMethods.IsAnyPropertyChanged(TabControl.ApedDatabase))
            {
                ApedSubmitForm submitForm = new ApedSubmitForm(TabControl.Database, TabControl.ApedDatabase);
                submitForm.SubmitOKClicked += new ApedClickEventHandler(OnSubmitOKClicked);
                submitForm.ShowDialog(this);
            }
            else
            {
                MessageBox.Show(this, "Currently there are no pending changes", "No Changes");
            }
			// The viewer is rebuilt only when DataManager.ChangedCompounds is null afterwards, and
			// any exception from that rebuild is caught and ignored.
			if (ApedGlobal.DataManager.ChangedCompounds == null)
			{
				try
				{
					ShowMoleStruct();
				}
				catch (Exception ex)
				{
					string strMessage = ex.Message;
				}
				TabControl.Refresh();
				this.Refresh();
				ApedGlobal.DataManager.Update(ApedUpdateType.Node, "");
			}

		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// Both checks run before the question, and IsAnyPendingChanges also flushes pending
			// edits into the shared list.
			bool pendingChanges1 = IsAnyPendingChanges();
			bool savedChanges1 = IsAnySavedChanges();
			if (pendingChanges1 || savedChanges1)
			{
				string strMessage = "Are you sure you want to cancel all pending changes you made through this control?";
				DialogResult result = MessageBox.Show(strMessage, "Pending Changes", 
					MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				if (result == DialogResult.Yes)
				{
					if (pendingChanges1)
					{
						// Clearing bEdit first sends OnCancelChangedApedProperties down its branch
						// that resets and redraws each changed property, instead of the branch
						// that clears the whole property table.
						ApedGlobal.bEdit = false;
						OnCancelChangedApedProperties();
					}
					if (savedChanges1)
					{
						OnCancelSavedChangedApedProperties();
					}
				}
			}
			else
			{
				MessageBox.Show(this, "Currently there are no pending changes", "No Changes");
			}
			ShowMoleStruct();
			TabControl.Refresh();
			this.Refresh();
		}

		private void OnUndoSelectedChange(object sender, object changePropertyList)
		{
			OnUndoSelectedChangedApedProperties(changePropertyList);
		}

		/// <summary>
		/// Clears local records and drops the shared list reference, so the next rebuild fetches
		/// the list from the database again.
		/// </summary>
		private void OnSubmitOKClicked(object sender, object changedPropertyList)
		{
			myChangedProperties.Clear();
			myAllChangedProperties = null;
		}

		/// <summary>
		/// True when the shared list holds a value change on an identifier, a global or the
		/// structure property whose compound (from Compounds or ApedCompound) has the same
		/// Compound1Name as myCompound.
		/// </summary>
		public bool IsAnySavedChanges()
		{
			if (myAllChangedProperties != null && myAllChangedProperties.Count > 0)
			{
				for (int i = 0; i < myAllChangedProperties.Count; i++)
				{
					IApedPropertyChange propChange = (IApedPropertyChange)myAllChangedProperties.GetByIndex(i);
					string propChangeName = propChange.PropertyName;
					IApedPropertyValue propValue = (IApedPropertyValue)propChange.Value;
					if (propValue.bIdentifier || propValue.bGlobal || (propChangeName == moleStruct))
					{
						string currCompound1 = "";
						ICompound compound = (ICompound)propChange.Compounds;
						IApedCompound aCompound = propChange.ApedCompound;
						if (compound != null)
						{
							currCompound1 = compound.Compound1Name;
						}
						else if (aCompound != null)
						{
							currCompound1 = aCompound.Compound1Name;
						}
						if (currCompound1 == myCompound.Compound1Name)
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Undoes saved changes for this compound. Each matching property still being edited goes
		/// back to NoChange (an Add also loses its value) and is redrawn. Callers check
		/// IsAnySavedChanges first, so the shared list is not null here.
		/// </summary>
		public void OnCancelSavedChangedApedProperties()
		{
			ArrayList myKeyList = new ArrayList();
			for (int i = 0; i < myAllChangedProperties.Count; i++)
			{
				IApedPropertyChange propChange = (IApedPropertyChange)myAllChangedProperties.GetByIndex(i);
				string propChangeName = propChange.PropertyName;
				IApedPropertyValue propValue = (IApedPropertyValue)propChange.Value;
				if (!(propValue.bIdentifier || propValue.bGlobal || (propChangeName == moleStruct)))
				{
					continue;
				}
				string currCompound1 = "";
				ICompound compound = (ICompound)propChange.Compounds;
				IApedCompound aCompound = propChange.ApedCompound;
				if (compound != null)
				{
					currCompound1 = compound.Compound1Name;
				}
				else if (aCompound != null)
				{
					currCompound1 = aCompound.Compound1Name;
				}
				if (currCompound1 == myCompound.Compound1Name)
				{
					string currentKey = myAllChangedProperties.GetKey(i).ToString();
					myKeyList.Add(currentKey);
					// Resets the ApedGUIProperty stored in the change record, not necessarily the
					// one in myEditGlobalProperties.
					ApedGUIProperty thisProp = (ApedGUIProperty)propChange.GUIProperty;
					if (myEditGlobalProperties.ContainsKey(propChangeName))
					{
						if (thisProp.ChangeType == ApedChangeType.Add)
						{
							propValue.Value = null;
						}
						thisProp.ChangeType = ApedChangeType.NoChange;
						propValue.bPropertyValue = ApedChangeType.NoChange;
						propValue.bValue = ApedChangeType.NoChange;
						myEditGlobalProperties[propChangeName] = thisProp;
						if (propChangeName == moleStruct)
						{
							DealWithMolStructure(thisProp);
						}
						else if (thisProp.ApedProperty.DataType == ApedDataType.TextList)
						{
							DealWithTextListProperty(thisProp);
						}
						else
						{
							DealWithTextProperty(thisProp);
						}
					}
				}
			}
			// Keys are removed only after the loop, since removing during it would shift the
			// indices still being visited.
			if (myKeyList.Count > 0)
			{
				foreach (string temKey in myKeyList)
				{ 
					if (myAllChangedProperties.ContainsKey(temKey))
					{
						myAllChangedProperties.Remove(temKey);
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds the change records first when mybChange is set, so the answer always reflects
		/// the latest edits; callers rely on this side effect.
		/// </summary>
		public bool IsAnyPendingChanges()
		{
			if (mybChange == true)
			{
				CreateAndSaveApedPropertyChange();
				mybChange = false;
			}

			if (myChangedProperties.Count > 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Replaces this control's change records: the previous ones are withdrawn from the shared
		/// list, one record is built for each property in the Add, Change or Remove state, and all
		/// of them are merged back in, so properties returned to NoChange disappear from the list.
		/// </summary>
		public void CreateAndSaveApedPropertyChange()
		{
			if (myEditGlobalProperties.Count > 0)
			{
				RemoveChangedProperties();
				foreach (ApedGUIProperty guiProp in myEditGlobalProperties.Values)
				{
					if (guiProp != null)
					{
						if (guiProp.ChangeType == ApedChangeType.Add
							|| guiProp.ChangeType == ApedChangeType.Change
							|| guiProp.ChangeType == ApedChangeType.Remove)
						{
							string key = "";
							IApedPropertyValue pvalue = guiProp.ApedPropertyValue;
							ICompound compound = (ICompound)pvalue.Compounds;
							// The key is the property name followed by the compound name, for
							// example NAME on compound ABC gives "NAMEABC"; other properties get
							// an empty key.
							if (pvalue.bIdentifier || pvalue.bGlobal || (guiProp.PropName == moleStruct))
							{
								key = guiProp.PropName + compound.Compound1Name.ToString();
							}
							IApedPropertyChange propChange = new ApedPropertyChange();
							propChange.Key = key;
							propChange.PropertyName = guiProp.PropName;
							propChange.Compounds = pvalue.Compounds;
							propChange.ApedProperty = guiProp.ApedProperty;
							propChange.Type = ApedPropertyChangeType.Value;
							propChange.Value = guiProp.ApedPropertyValue;
							propChange.GUIProperty = guiProp;
							ArrayList changedAttributes;
							ApedSharedMethods.GetChangedAttributes(pvalue, out changedAttributes);
							if (changedAttributes.Count > 0)
							{
								propChange.AttributeList = changedAttributes;
							}
							if (guiProp.ChangeType == ApedChangeType.Add)
							{
								propChange.ChangeType = ApedChangeType.Add;
							}
							else if (guiProp.ChangeType == ApedChangeType.Change)
							{
								propChange.ChangeType = ApedChangeType.Change;
							}
							else if (guiProp.ChangeType == ApedChangeType.Remove)
							{
								propChange.ChangeType = ApedChangeType.Remove;
							}
							// A second record with the same key replaces the first instead of
							// throwing.
							if (!myChangedProperties.ContainsKey(propChange.Key))
							{
								myChangedProperties.Add(propChange.Key, propChange);
							}
							else
							{
								int nIndex = myChangedProperties.IndexOfKey(propChange.Key);
								myChangedProperties.SetByIndex(nIndex, propChange);
							}
						}
					}
				}
				if (myChangedProperties.Count > 0)
				{
					// With no shared list yet, the database's list is adopted or, when it has
					// none, a new one is created and published back to it, so later readers see
					// the same object.
					if (myAllChangedProperties == null)
					{
						if (myTabControl.ApedDatabase.AllChangedProperties != null)
						{
							myAllChangedProperties = (SortedList)myTabControl.ApedDatabase.AllChangedProperties;
							for (int i = 0; i < myChangedProperties.Count; i++)
							{
								IApedPropertyChange propChange = (IApedPropertyChange)myChangedProperties.GetByIndex(i);
								if (!myAllChangedProperties.ContainsKey(propChange.Key))
								{
									myAllChangedProperties.Add(propChange.Key, propChange);
								}
								else
								{
									int nIndex = myAllChangedProperties.IndexOfKey(propChange.Key);
									myAllChangedProperties.SetByIndex(nIndex, propChange);
								}
							}
						}
						else
						{
							myAllChangedProperties = new SortedList();
							for (int i = 0; i < myChangedProperties.Count; i++)
							{
								IApedPropertyChange propChange = (IApedPropertyChange)myChangedProperties.GetByIndex(i);
								myAllChangedProperties.Add(propChange.Key, propChange);
							}
							myTabControl.ApedDatabase.AllChangedProperties = myAllChangedProperties;
						}
					}
					else
					{
						for (int i = 0; i < myChangedProperties.Count; i++)
						{
							IApedPropertyChange propChange = (IApedPropertyChange)myChangedProperties.GetByIndex(i);
							if (!myAllChangedProperties.ContainsKey(propChange.Key))
							{
								myAllChangedProperties.Add(propChange.Key, propChange);
							}
							else
							{
								int nIndex = myAllChangedProperties.IndexOfKey(propChange.Key);
								myAllChangedProperties.SetByIndex(nIndex, propChange);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Withdraws this control's records from the shared list and clears them locally; when the
		/// shared list is null or there are no local records, nothing is changed.
		/// </summary>
		public void RemoveChangedProperties()
		{
			if (myAllChangedProperties != null && myChangedProperties.Count > 0)
			{
				// Remove changes those from AllChangedProperties
				for (int i = 0; i < myChangedProperties.Count; i++)
				{
					string propChangeKey = myChangedProperties.GetKey(i).ToString();
					if (myAllChangedProperties.ContainsKey(propChangeKey))
					{
						myAllChangedProperties.Remove(propChangeKey);
					}
				}
				myChangedProperties.Clear();
			}
		}

		/// <summary>
		/// Flushes pending edits without asking whether any exist.
		/// </summary>
		public void OnCreateAndSaveApedPropertyChange()
		{
			if (mybChange == true)
			{
				CreateAndSaveApedPropertyChange();
				mybChange = false;
			}
		}

		/// <summary>
		/// Flushes pending edits and then forgets them locally; the records stay only in the shared
		/// list.
		/// </summary>
		public void OnSaveChangedPropertiesToApedDatabase()
		{
			if (mybChange == true)
			{
				CreateAndSaveApedPropertyChange();
				mybChange = false;
			}

			myChangedProperties.Clear();
		}

		/// <summary>
		/// After an edit (bEdit true) the records are withdrawn and the property table is cleared;
		/// it is the same Hashtable object passed to ShowGlobalPropertyValues. Otherwise each
		/// changed property goes back to NoChange, is redrawn, and its record is removed from the
		/// shared list.
		/// </summary>
		public void OnCancelChangedApedProperties()
		{
			if (ApedGlobal.bEdit == true)
			{
				if (myChangedProperties.Count > 0)
				{
					RemoveChangedProperties();
					if (myEditGlobalProperties != null)
					{
						myEditGlobalProperties.Clear();
					}
				}
			}
			else
			{
				if (myChangedProperties.Count > 0)
				{
					// Need to convert all changes into original stage
					for (int i = 0; i < myChangedProperties.Count; i++)
                    {
						string propChangeKey = myChangedProperties.GetKey(i).ToString();
                        IApedPropertyChange propChange = (IApedPropertyChange)myChangedProperties.GetByIndex(i);
						string propChangeName = propChange.PropertyName;
						if (myEditGlobalProperties.ContainsKey(propChangeName))
						{
							ApedGUIProperty thisProp = (ApedGUIProperty)myEditGlobalProperties[propChangeName];
							IApedPropertyValue pvalue = thisProp.ApedPropertyValue;
							if (pvalue.bIdentifier || pvalue.bGlobal || (propChangeName == moleStruct))
							{
								// Undoing clears the entered value, so the property holds only its
								// original again.
								if (thisProp.ChangeType != ApedChangeType.NoChange)
								{
									pvalue.Value = null;
								}
								thisProp.ChangeType = ApedChangeType.NoChange;
								pvalue.bPropertyValue = ApedChangeType.NoChange;
								pvalue.bValue = ApedChangeType.NoChange;
								myEditGlobalProperties[propChangeName] = thisProp;

								if (thisProp.ApedProperty.DataType == ApedDataType.Text)
								{
									if (propChangeName == moleStruct)
									{
										DealWithMolStructure(thisProp);
									}
									else 
									{
										DealWithTextProperty(thisProp);
									}
								}
								else if (thisProp.ApedProperty.DataType == ApedDataType.TextList)
								{
									DealWithTextListProperty(thisProp);
								}
							}
						}

						if (myAllChangedProperties != null && myAllChangedProperties.ContainsKey(propChangeKey))
						{
							myAllChangedProperties.Remove(propChangeKey);
						}
					}
				}
				myChangedProperties.Clear();
				this.Refresh();
			}
		}

		// Called when undo from view changes
		public void OnUndoSelectedChangedApedProperties(object changedPropertyList)
		{
			string propChangeKey = "";
			string field = "";
			string changeKey = "";
			SortedList unDoneChanges = (SortedList)changedPropertyList;
			if (unDoneChanges.Count > 0)
			{
				// Need to convert all changes into original stage
				for (int i = 0; i < unDoneChanges.Count; i++)
				{
					propChangeKey = unDoneChanges.GetKey(i).ToString();
					IApedUndoField field1 = (IApedUndoField)unDoneChanges[propChangeKey];
					string propChangeName = field1.PropertyName;
					field = field1.Field;
					changeKey = field1.ChangeKey;
					if (myEditGlobalProperties.ContainsKey(propChangeName))
					{
						ApedGUIProperty thisProp = (ApedGUIProperty)myEditGlobalProperties[propChangeName];
						IApedPropertyValue pvalue = thisProp.ApedPropertyValue;
						if (pvalue.bIdentifier || pvalue.bGlobal || (propChangeName == moleStruct))
						{
							if (thisProp.ChangeType != ApedChangeType.NoChange)
							{
								pvalue.Value = null;
							}
							thisProp.ChangeType = ApedChangeType.NoChange;
							pvalue.bPropertyValue = ApedChangeType.NoChange;
							pvalue.bValue = ApedChangeType.NoChange;
							myEditGlobalProperties[propChangeName] = thisProp;

							if (thisProp.ApedProperty.DataType == ApedDataType.Text)
							{
								if (propChangeName == moleStruct)
								{
									DealWithMolStructure(thisProp);
								}
								else 
								{
									DealWithTextProperty(thisProp);
								}
							}
							else if (thisProp.ApedProperty.DataType == ApedDataType.TextList)
							{
								DealWithTextListProperty(thisProp);
							}
						}
					}
				}
				CreateAndSaveApedPropertyChange();
				this.Refresh();
			}
		}

		public bool IsAnyValueWithName(string name)
		{
			return false;
		}

		public void RemoveAnyValueWithName(string name)
		{
		}

		public bool IsNameAlreadyExisted(string name, out string nameType)
		{
			nameType = null;
			return false;
		}

		/// <summary>
		/// Forgets the edited properties and local records without touching the shared change list.
		/// </summary>
		public void OnCleanChangedProperties()
		{
			if (myEditGlobalProperties != null)
			{
				myEditGlobalProperties.Clear();
			}
			myChangedProperties.Clear();
		}
    }
}
