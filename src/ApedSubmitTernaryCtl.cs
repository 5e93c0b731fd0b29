/*
 * Shows the ternary parameter group in a 30-by-30 grid, with a description box below it. The tab
 * control sets TabControl as a back reference and passes its ternary list through
 * ShowChangedProperties, which only stores the reference. The grid's KeyDown handler passes Ctrl+C
 * on and marks every other key handled. On Ctrl+V it moves the clipboard's Unicode text into
 * GlobalControl.ClipboardData and then clears the system clipboard.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Stingray;
using Stingray.Grid;
using DataFormats = System.Windows.Forms.DataFormats;

namespace BelneLia.APED.Controls
{
    /// <summary>
    /// Defines the control ApedSubmitTernaryCtl
    /// </summary>
    public class ApedSubmitTernaryCtl : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.GroupBox groupBoxGeneral;
        private Stingray.Grid.GridControl gridControl1;
        private System.ComponentModel.Container components = null;

        private System.Windows.Forms.GroupBox groupBoxDescription;
        private System.Windows.Forms.TextBox textBoxDescription;

        /// <summary>
        /// Set by the ApedSubmitTabCtl constructor; null until then.
        /// </summary>
        private ApedSubmitTabCtl myTabControl = null;
        /// <summary>
        /// Same instance as the tab control's ternary list, so its contents change whenever
        /// SetDatabase clears and refills that list.
        /// </summary>
        private System.Collections.SortedList myTabChangedProperties = null;
        private int nNextChangeRow;

        public ApedSubmitTernaryCtl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Gives the description box the system control colour instead of the default window
            // colour. ReadOnly stays unset, so its text can still be edited.
            textBoxDescription.BackColor = System.Drawing.SystemColors.Control;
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

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxGeneral = new System.Windows.Forms.GroupBox();
            this.groupBoxDescription = new System.Windows.Forms.GroupBox();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.gridControl1 = new Stingray.Grid.GridControl();
            this.groupBoxGeneral.SuspendLayout();
            this.groupBoxDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxGeneral
            // 
            this.groupBoxGeneral.Controls.Add(this.groupBoxDescription);
            this.groupBoxGeneral.Controls.Add(this.gridControl1);
            this.groupBoxGeneral.Location = new System.Drawing.Point(0, 0);
            this.groupBoxGeneral.Name = "groupBoxGeneral";
            this.groupBoxGeneral.Size = new System.Drawing.Size(608, 288);
            this.groupBoxGeneral.TabIndex = 0;
            this.groupBoxGeneral.TabStop = false;
            this.groupBoxGeneral.Text = "Changes for Values and Information of Ternary Parameters";
            // 
            // groupBoxDescription
            // 
            this.groupBoxDescription.Controls.Add(this.textBoxDescription);
            this.groupBoxDescription.Location = new System.Drawing.Point(6, 184);
            this.groupBoxDescription.Name = "groupBoxDescription";
            this.groupBoxDescription.Size = new System.Drawing.Size(596, 98);
            this.groupBoxDescription.TabIndex = 1;
            this.groupBoxDescription.TabStop = false;
            this.groupBoxDescription.Text = "Description";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(6, 16);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxDescription.Size = new System.Drawing.Size(584, 74);
            this.textBoxDescription.TabIndex = 0;
            this.textBoxDescription.Text = "";
            this.textBoxDescription.TextChanged += new System.EventHandler(this.textBoxDescription_TextChanged);
            // 
            // gridControl1
            // 
            this.gridControl1.HierarchicalGrid = false;
            this.gridControl1.ColCount = 30;
            this.gridControl1.CurrentCellDirty = false;
            this.gridControl1.DefaultColWidth = 70;
            this.gridControl1.DefaultRowHeight = 20;
            this.gridControl1.EnableUndo = true;
            this.gridControl1.FrozenCols = 0;
            this.gridControl1.FrozenRows = 0;
            this.gridControl1.HeaderCols = 0;
            this.gridControl1.HeaderRows = 0;
            this.gridControl1.Location = new System.Drawing.Point(6, 14);
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Param.Selections.EnableSelectCell = true;
            this.gridControl1.Param.Selections.EnableSelectCol = true;
            this.gridControl1.Param.Selections.EnableSelectKeyboard = true;
            this.gridControl1.Param.Selections.EnableSelectMultiple = true;
            this.gridControl1.Param.Selections.EnableSelectRow = true;
            this.gridControl1.Param.Selections.EnableSelectShift = true;
            this.gridControl1.Param.Selections.EnableSelectTable = true;
            this.gridControl1.RowCount = 30;
            this.gridControl1.Size = new System.Drawing.Size(596, 170);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.Paint += new System.Windows.Forms.PaintEventHandler(this.gridControl1_Paint);
            this.gridControl1.Click += new System.EventHandler(this.gridControl1_Click);
            this.gridControl1.EndEditing += new Stingray.Grid.EndEditingEventHandler(this.gridControl1_EndEditing);
            this.gridControl1.Undo += new Stingray.Grid.UndoEventHandler(this.gridControl1_Undo);
            this.gridControl1.LButtonDblClkRowCol += new Stingray.Grid.LButtonDblClkRowColEventHandler(this.gridControl1_LButtonDblClkRowCol);
            this.gridControl1.LButtonClickedRowCol += new Stingray.Grid.LButtonClickedRowColEventHandler(this.gridControl1_LButtonClickedRowCol);
            this.gridControl1.GridInitialized += new System.EventHandler(this.gridControl1_GridInitialized);
            this.gridControl1.Cut += new Stingray.Grid.CutEventHandler(this.gridControl1_Cut);
            this.gridControl1.Copy += new Stingray.Grid.CopyEventHandler(this.gridControl1_Copy);
            this.gridControl1.Redo += new Stingray.Grid.RedoEventHandler(this.gridControl1_Redo);
            this.gridControl1.Paste += new Stingray.Grid.PasteEventHandler(this.gridControl1_Paste);
            this.gridControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl1_KeyDown);
            // 
            // ApedSubmitTernaryCtl
            // 
            this.Controls.Add(this.groupBoxGeneral);
            this.Name = "ApedSubmitTernaryCtl";
            this.Size = new System.Drawing.Size(616, 296);
            this.groupBoxGeneral.ResumeLayout(false);
            this.groupBoxDescription.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Useful Events

        // Blocks editing keys in the grid; only Ctrl-C is passed on and
        // Ctrl-V moves the clipboard text into the shared clipboard store.
        private void gridControl1_KeyDown(object sender, KeyEventArgs e)
        {
            // If Ctrl-C is pressed, the key is passed on
            if ((e.Control && (e.KeyCode == Keys.C)))
            {
                // e.Control is true for any Ctrl combination, so Ctrl+Shift+C also lands here.
                // Handled stays false, and base.OnKeyDown raises this user control's own KeyDown
                // with the same arguments.
                base.OnKeyDown(e);
                return;
            }

            // All other keys are swallowed
            e.Handled = true;

            // If Ctrl-V is pressed, the clipboard text is kept and the clipboard is cleared.
            if (e.Control && e.KeyCode == Keys.V)
            {
                // GetDataPresent guards GetData, so only Unicode text is stored. Any other
                // clipboard format leaves ClipboardData unchanged.
                if (Clipboard.GetDataObject() != null && Clipboard.GetDataObject().GetDataPresent(DataFormats.UnicodeText))
                {
                    GlobalControl.ClipboardData = Clipboard.GetDataObject().GetData(DataFormats.UnicodeText);
                }

                // The clipboard is cleared even when it held no Unicode text, so a later paste
                // from the system clipboard finds nothing.
                Clipboard.Clear();
            }
        }

        #endregion Useful Events

        #region public Methods
        public ApedSubmitTabCtl TabControl
        {
            // Defines the Tab Control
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
        /// Only keeps the reference; nothing here fills or redraws gridControl1.
        /// </summary>
        public void ShowChangedProperties(System.Collections.SortedList tabChangedProperties)
        {
            // Store the changed properties
            myTabChangedProperties = tabChangedProperties;
        }
        #endregion Public Methods

        #region ApedGridEvents
        private void gridControl1_GridInitialized(object sender, System.EventArgs e)
        {


        }

        private void gridControl1_Click(object sender, System.EventArgs e)
        {

        }

        private void gridControl1_EndEditing(object sender, Stingray.Grid.EndEditingEventArgs e)
        {

        }

        private void gridControl1_LButtonClickedRowCol(object sender, Stingray.Grid.LButtonClickedRowColEventArgs e)
        {

        }

        private void gridControl1_LButtonDblClkRowCol(object sender, Stingray.Grid.LButtonDblClkRowColEventArgs e)
        {

        }

        private void gridControl1_Copy(object sender, System.EventArgs e)
        {

        }

        private void gridControl1_Cut(object sender, System.EventArgs e)
        {

        }

        private void gridControl1_Paste(object sender, System.EventArgs e)
        {

        }

        private void gridControl1_Redo(object sender, System.EventArgs e)
        {

        }

        private void gridControl1_Undo(object sender, System.EventArgs e)
        {

        }

        private void gridControl1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {

        }

        private void textBoxDescription_TextChanged(object sender, System.EventArgs e)
        {

        }
        #endregion ApedGridEvents
    }
}
