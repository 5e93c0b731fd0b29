/*
 * A Windows Forms user control that lists chosen compounds in a grid and lets the user remove
 * checked rows or all rows. Callers pass a SortedList of IDbankCompound values to ShowCompounds,
 * and UpdateShowCompounds copies each entry's fields into rows 1 to n. The remove buttons change
 * that list or drop it, then raise CompoundsRemoved with what was removed. At construction,
 * SaveOrigBounds records each child's bounds as fractions of the control's size, and OnResize
 * passes those fractions to ApedGlobal.ResizeControls. Grid column widths are recomputed whenever
 * the grid resizes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Stingray.Grid;


namespace BelneLia.APED.Controls
{
	public class ApedPureSelectedCompoundsCtl : System.Windows.Forms.UserControl
	{
		private Stingray.Grid.GridControl       gridControlSelectedCompounds;

        /// <summary>
        /// Holds the caller's list object, not a copy, so "Remove checked" deletes entries the
        /// caller can also see. It stays null until ShowCompounds gets a non-empty list, and
        /// "Remove all" sets it back to null.
        /// </summary>
        private SortedList      myCompounds;
        private ApedPureCompoundsTabCtl     myTabControl;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        // resizing 
        private Control.ControlCollection  controls;
        /// <summary>
        /// Keyed by each child's TabIndex, so SortedList.Add in SaveOrigBounds throws if two
        /// children share a TabIndex.
        /// </summary>
        private SortedList         controlIndexs;
        private SortedList         controlBounds;
        /// <summary>
        /// These arrays are indexed by each child's position in Controls at the time SaveOrigBounds
        /// ran.
        /// </summary>
        private double[]           controlLefts;
        private double[]           controlWidths;
        private double[]           controlRights;
        private double[]           controlTops;
        private double[]           controlHeights;
		private System.Windows.Forms.Button buttonRemoveAll;
		private System.Windows.Forms.Button buttonRemoveChecked;
        private double[]           controlBottoms;		

		// Event handler

		public event ApedSelectedCompoundsCtlEventHandler CompoundsRemoved;


        // Resizing handling routines of separate controls

        private void SaveOrigBounds()
        {
            controlIndexs = new SortedList();
            controlBounds = new SortedList();

            controls = Controls;

            controlLefts = new double[controls.Count];
            controlWidths = new double[controls.Count];
            controlRights = new double[controls.Count];
            controlTops = new double[controls.Count];
            controlHeights = new double[controls.Count];
            controlBottoms = new double[controls.Count];

            // These are the control's size at construction, 504 by 360 from the designer. For the
            // grid at Left 8, Width 488, this gives left 8/504, width 488/504 and right
            // (504-8-488)/504. A zero size makes the double divisions yield Infinity or NaN rather
            // than throwing.
            int clientWidth = Bounds.Width;
            int clientHeight = Bounds.Height;

            int i = 0;
            foreach (Control c in controls)
            {
                int tabindex =  c.TabIndex;

                controlIndexs.Add(tabindex, i);
                controlBounds.Add(tabindex, c.Bounds);
                controlLefts[i] = (double)c.Left / (double)clientWidth;
                controlWidths[i] = (double)c.Width / (double)clientWidth;
                controlRights[i] = (double)(clientWidth - c.Left - c.Width) / (double)clientWidth;
                controlTops[i] = (double)c.Top / (double)clientHeight;
                controlHeights[i] = (double)c.Height / (double)clientHeight;
                controlBottoms[i] = (double)(clientHeight - c.Top - c.Height) / (double)clientHeight;
                i++;
            }
        }
        private void OnResize(object sender, EventArgs e)
        {
            // Resize events are skipped until SaveOrigBounds has filled the arrays.
            if (controls != null)
            {
                ApedGlobal.ResizeControls(this, controls, controlIndexs, controlBounds,
                                 controlLefts, controlWidths, controlRights, 
                                 controlTops, controlHeights, controlBottoms);
                Refresh();
            }
        }

        // Constructor
        public ApedPureSelectedCompoundsCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // resizing
            SaveOrigBounds();

            gridControlSelectedCompounds.Initialize();
        }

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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.gridControlSelectedCompounds = new Stingray.Grid.GridControl();
			this.buttonRemoveAll = new System.Windows.Forms.Button();
			this.buttonRemoveChecked = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.gridControlSelectedCompounds)).BeginInit();
			this.SuspendLayout();
			// 
			// gridControlSelectedCompounds
			// 
			this.gridControlSelectedCompounds.HierarchicalGrid = false;
			this.gridControlSelectedCompounds.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gridControlSelectedCompounds.ColCount = 6;
			this.gridControlSelectedCompounds.CurrentCellDirty = false;
			this.gridControlSelectedCompounds.DefaultColWidth = 70;
			this.gridControlSelectedCompounds.DefaultRowHeight = 20;
			this.gridControlSelectedCompounds.EnableUndo = true;
			this.gridControlSelectedCompounds.FrozenCols = 0;
			this.gridControlSelectedCompounds.FrozenRows = 0;
			this.gridControlSelectedCompounds.HeaderCols = 0;
			this.gridControlSelectedCompounds.HeaderRows = 0;
			this.gridControlSelectedCompounds.Location = new System.Drawing.Point(8, 8);
			this.gridControlSelectedCompounds.Name = "gridControlSelectedCompounds";
			this.gridControlSelectedCompounds.Param.Selections.EnableSelectCell = true;
			this.gridControlSelectedCompounds.Param.Selections.EnableSelectCol = true;
			this.gridControlSelectedCompounds.Param.Selections.EnableSelectKeyboard = true;
			this.gridControlSelectedCompounds.Param.Selections.EnableSelectMultiple = true;
			this.gridControlSelectedCompounds.Param.Selections.EnableSelectRow = true;
			this.gridControlSelectedCompounds.Param.Selections.EnableSelectShift = true;
			this.gridControlSelectedCompounds.Param.Selections.EnableSelectTable = true;
			this.gridControlSelectedCompounds.RowCount = 1;
			this.gridControlSelectedCompounds.Size = new System.Drawing.Size(488, 296);
			this.gridControlSelectedCompounds.TabIndex = 0;
			this.gridControlSelectedCompounds.Click += new System.EventHandler(this.gridControlSelectedCompounds_Click);
			this.gridControlSelectedCompounds.Resize += new System.EventHandler(this.gridControlSelectedCompounds_Resize);
			this.gridControlSelectedCompounds.RButtonClickedRowCol += new Stingray.Grid.RButtonClickedRowColEventHandler(this.gridControlSelectedCompounds_RButtonClickedRowCol);
			this.gridControlSelectedCompounds.GridInitialized += new System.EventHandler(this.gridControlSelectedCompounds_GridInitialized);
			this.gridControlSelectedCompounds.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControlSelectedCompounds_KeyDown);
			// 
			// buttonRemoveAll
			// 
			this.buttonRemoveAll.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.buttonRemoveAll.Location = new System.Drawing.Point(352, 320);
			this.buttonRemoveAll.Name = "buttonRemoveAll";
			this.buttonRemoveAll.Size = new System.Drawing.Size(144, 23);
			this.buttonRemoveAll.TabIndex = 1;
			this.buttonRemoveAll.Text = "Remove all compounds";
			this.buttonRemoveAll.Click += new System.EventHandler(this.buttonRemoveAll_Click);
			// 
			// buttonRemoveChecked
			// 
			this.buttonRemoveChecked.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.buttonRemoveChecked.Location = new System.Drawing.Point(160, 320);
			this.buttonRemoveChecked.Name = "buttonRemoveChecked";
			this.buttonRemoveChecked.Size = new System.Drawing.Size(168, 23);
			this.buttonRemoveChecked.TabIndex = 2;
			this.buttonRemoveChecked.Text = "Remove checked compounds";
			this.buttonRemoveChecked.Click += new System.EventHandler(this.buttonRemoveChecked_Click);
			// 
			// ApedPureSelectedCompoundsCtl
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.buttonRemoveChecked,
																		  this.buttonRemoveAll,
																		  this.gridControlSelectedCompounds});
			this.Name = "ApedPureSelectedCompoundsCtl";
			this.Size = new System.Drawing.Size(504, 360);
			this.Resize += new System.EventHandler(this.OnResize);
			((System.ComponentModel.ISupportInitialize)(this.gridControlSelectedCompounds)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Ctrl+C goes to the base handler. Every other key is marked handled, so the grid cannot
		/// be edited from the keyboard.
		/// </summary>
		private void gridControlSelectedCompounds_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if( e.Control && e.KeyCode == Keys.C )
			{
				base.OnKeyDown(e);
			}
			else
			{
				e.Handled = true;
				if( e.Control && e.KeyCode == Keys.V )
				{
					// On Ctrl+V, Unicode text is moved into GlobalControl.ClipboardData instead of
					// being pasted into the grid. The clipboard is cleared whether or not it held
					// text.
					if( Clipboard.GetDataObject() != null && Clipboard.GetDataObject().GetDataPresent(DataFormats.UnicodeText))
					{	 
						GlobalControl.ClipboardData = Clipboard.GetDataObject().GetData(DataFormats.UnicodeText);
					}	
					Clipboard.Clear();	
				}
			}
		}

        public ApedPureCompoundsTabCtl tabControl
        {
            get { return myTabControl; }
            set { myTabControl = value; }
        }

        public void ShowCompounds(SortedList compounds)
        {
            // An empty list is ignored, so the previous list and rows stay on screen. A null
            // argument throws on Count.
            if (compounds.Count > 0)
            {
                myCompounds = compounds;

                // update contents
                UpdateShowCompounds();
            }
        }
        public void SetGridColumnWidth()
        {
            int GridWidth = gridControlSelectedCompounds.ClientRectangle.Right - gridControlSelectedCompounds.ClientRectangle.Left;
            int FirstColWidth = 15;
            // Column 1 is a fixed 15-pixel checkbox column, and columns 2 to 6 split the rest
            // equally using integer division. For example, a client width of 488 gives (488-15)/5
            // = 94 per column, leaving 3 pixels unused.
            int ColWidth = (GridWidth - FirstColWidth) / 5;
            gridControlSelectedCompounds.SetColWidth(1, 1, FirstColWidth);
            gridControlSelectedCompounds.SetColWidth(2, 6, ColWidth);
        }

        // Private function

        void EmptyFirstRow()
        {
            // Display the information
            bool prevStatus = gridControlSelectedCompounds.LockUpdate(true);

            // Keeps one blank data row under the header instead of zero rows. LockUpdate returns
            // the previous lock state, which is restored afterwards.
            gridControlSelectedCompounds.RowCount = 1;
            gridControlSelectedCompounds[1,1].Style.Value = "";
            gridControlSelectedCompounds[1,2].Style.Value = "";
            gridControlSelectedCompounds[1,3].Style.Value = "";
            gridControlSelectedCompounds[1,4].Style.Value = "";
            gridControlSelectedCompounds[1,5].Style.Value = "";
            gridControlSelectedCompounds[1,6].Style.Value = "";

            gridControlSelectedCompounds.LockUpdate(prevStatus);
            Refresh();

        }


        void UpdateShowCompounds()
        {
            if (myCompounds.Count > 0)
            {

                // Display the information
                bool prevStatus = gridControlSelectedCompounds.LockUpdate(true);

                // Row 0 is the header, so data rows run from 1 to Count. The loop below clears the
                // hidden column 0 for every row, including the header.
                gridControlSelectedCompounds.RowCount = myCompounds.Count;
                for (int i=0; i <= gridControlSelectedCompounds.RowCount; i++) gridControlSelectedCompounds[i, 0].Style.Value = "";

                for (int i = 0; i < myCompounds.Count; i++)
                {
                    IDbankCompound c = (IDbankCompound)myCompounds.GetByIndex(i);
                    int row = i + 1;

                    // Writing "" here clears the checkbox, so every refresh unchecks all rows.
                    gridControlSelectedCompounds[row, 1].Style.Value = "";
                    gridControlSelectedCompounds[row, 2].Style.Value = c.AspenName;
                    gridControlSelectedCompounds[row, 3].Style.Value = c.AspenAlias;
                    gridControlSelectedCompounds[row, 4].Style.Value = c.CASnumber;

                    string[] compoundClass = new string[] { c.CompoundClass }; 
                    string[] synonyms = null;
                    synonyms = (string[])c.Synonyms;

                    if (compoundClass != null) gridControlSelectedCompounds[row, 5].Style.Value = compoundClass[0];
                    else                       gridControlSelectedCompounds[row, 5].Style.Value = "";

                    // Only the first synonym is shown, and a null array leaves the cell blank.
                    if (synonyms      != null) gridControlSelectedCompounds[row, 6].Style.Value = synonyms[0];
                    else                       gridControlSelectedCompounds[row, 6].Style.Value = "";
                }

                gridControlSelectedCompounds.LockUpdate(prevStatus);
                Refresh();
            }
            else
            {
                EmptyFirstRow();
            }
        }

        private void gridControlSelectedCompounds_GridInitialized(object sender, EventArgs e)
        {
            // Column 0 is hidden, row 0 gets the column titles, and column 1 becomes a centred
            // checkbox column on a control-coloured background.
            gridControlSelectedCompounds.HideCols(0, 0, true);
            SetGridColumnWidth();
            gridControlSelectedCompounds[0, 1].Style.Value = "";
            gridControlSelectedCompounds[0, 2].Style.Value = "Name";
            gridControlSelectedCompounds[0, 3].Style.Value = "Alias";
            gridControlSelectedCompounds[0, 4].Style.Value = "CAS number";
            gridControlSelectedCompounds[0, 5].Style.Value = "Compound class";
            gridControlSelectedCompounds[0, 6].Style.Value = "Alternate name";

            Style Mystyle1 = new Style();
            Mystyle1.Control = ControlType.CheckBoxAutoSize;
            Mystyle1.HorzAlign = Stingray.Grid.HorizontalAlignment.Center;
            Mystyle1.Interior = OGBrush.OGSolidBrush(SystemColors.Control);
            gridControlSelectedCompounds.SetStyleRange(Range.Cols(1, 1), Mystyle1);
        }

        private void gridControlSelectedCompounds_Click(object sender, EventArgs e)
        {
            Refresh();
        }

        private void gridControlSelectedCompounds_RButtonClickedRowCol(object sender, RButtonClickedRowColEventArgs e)
        {
            Refresh();
        }

        private void gridControlSelectedCompounds_Resize(object sender, EventArgs e)
        {
            SetGridColumnWidth();
            Refresh();
        }

        private void buttonRemoveChecked_Click(object sender, EventArgs e)
        {
            if (myCompounds != null)
            {
                if (myCompounds.Count > 0)
                {    
                    SortedList remove = new SortedList();

                    // The loop walks backwards so that RemoveAt(i) only shifts entries that have
                    // already been visited. Each grid row i+1 matches list index i, and a checked
                    // cell holds "1".
                    for (int i = myCompounds.Count - 1; i >= 0; i--)
                    {
                        int row = i + 1;
                        if (gridControlSelectedCompounds[row, 1].Style.Value == "1")
                        {
                            IDbankCompound c = (IDbankCompound)myCompounds.GetByIndex(i);
                            // Removed entries are keyed by AspenName, so two checked compounds
                            // with the same AspenName make Add throw.
                            remove.Add(c.AspenName, c);
                            myCompounds.RemoveAt(i);
                        }
                    }
                    object rSend = remove;
                    // The event fires even when nothing was checked, carrying an empty list.
                    OnCompoundsRemoved(rSend);
                }
                // If every row was removed, myCompounds stays as an empty, non-null list and
                // UpdateShowCompounds shows one blank row.
                UpdateShowCompounds();
            }
        }

        private void buttonRemoveAll_Click(object sender, EventArgs e)
        {
            if (myCompounds != null)
            {
                // Subscribers receive the whole list object before this control drops its
                // reference. The list itself is not cleared, and "Remove checked" does nothing
                // until ShowCompounds supplies a new list.
                Object send = myCompounds;
                OnCompoundsRemoved(send);

                EmptyFirstRow();
                myCompounds = null;
            }
        }
        private void OnCompoundsRemoved(object compounds)
        {
            // The event is raised only when at least one handler is attached. The payload is the
            // SortedList of removed compounds.
            if (CompoundsRemoved != null) CompoundsRemoved(this, compounds);
        }
    }
}
