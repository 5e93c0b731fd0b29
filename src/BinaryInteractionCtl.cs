/*
 * Shows one binary interaction parameter for pairs of compounds in a grid and lets the user edit
 * it, reading the values from the database given to SetAPEDData. SetAPEDData fills the two
 * compound pickers, the model labels and the row layout. PopulateGrid then builds one column per
 * pair chosen by the pickers, using PopulateCol or PopulateAllCol to fill each column. Each
 * column's values live in a GUIIPObject stored in hashIpObjs under the key "I_J". Editing, the
 * pending-change check, submit, clear and reset all find a column's holder by rebuilding that key
 * from the column's two compound header cells. The Param, Regression Info, References and Notes
 * row numbers only hold meaningful values after SetAPEDData has run.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Stingray.Grid;

namespace BelneLia.APED.Controls
{
	public class BinaryInteractionCtl : System.Windows.Forms.UserControl, IAPEDGUIBinaryInteractionParametersControl
	{
		private System.Windows.Forms.Label labelParameterVal_;
		private System.Windows.Forms.Label labelVaporEOSVal_;
		private System.Windows.Forms.Label labelGammaModelVal_;
		private System.Windows.Forms.ComboBox comboBoxCompoundI_;
		private System.Windows.Forms.ComboBox comboBoxCompoundJ_;
        private Stingray.Grid.GridControl gridBinaryData_;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Design-time bounds, recorded once by SaveOrigBounds. OnResize places the grid and both
        /// buttons from these rather than from their current bounds, so repeated resizes never add
        /// up their offsets.
        /// </summary>
        private System.Drawing.Rectangle rectControlOrigBounds_;
        private System.Drawing.Rectangle rectLabelParameterOrigBounds_;
        private System.Drawing.Rectangle rectLabelVaporEOSOrigBounds_;
        private System.Drawing.Rectangle rectLabelGammaModelOrigBounds_;
        private System.Drawing.Rectangle rectLabelShowCompoundPairsOrigBounds_;
        private System.Drawing.Rectangle rectLabelParameterValOrigBounds_;
        private System.Drawing.Rectangle rectLabelVaporEOSValOrigBounds_;
        private System.Drawing.Rectangle rectLabelGammaModelValOrigBounds_;
        private System.Drawing.Rectangle rectComboBoxCompIOrigBounds_;
        private System.Drawing.Rectangle rectComboBoxCompJOrigBounds_;
        private System.Drawing.Rectangle rectGridBinDataOrigBounds_;
        private System.Drawing.Rectangle rectButtonSubmitOrigBounds_;
        private System.Drawing.Rectangle rectButtonClearChangesOrigBounds_;

        /// <summary>
        /// Set by SetAPEDData. Other methods cast it to ISupportsSundryData, ISupportsProperties
        /// and ISupportsPropertyValues, so it has to implement all three.
        /// </summary>
        private IDatabase iDB_;
        protected internal IDatabank iDatabank_;
		private ISundryDataManager iSundryDataMgr_;

		/// <summary>
		/// Number of values for each pair, taken from the property's ElementCount. It sets how many
		/// Param rows exist and how many values each GUIIPObject is built to hold.
		/// </summary>
		private int nNumVals_;
        /// <summary>
        /// Parameter name passed to every database lookup and to every pending change.
        /// </summary>
        protected internal string strParamName_ = "";
		/// <summary>
		/// Read by PopulateCol and PopulateAllCol when they style cells, so columns filled after
		/// IsReadOnly changes still match it.
		/// </summary>
		private bool bIsReadOnly_;

        /// <summary>
        /// These are grid coordinates counted from 1, because index 0 is the hidden header in both
        /// directions.
        /// </summary>
        private int nLabelCol_ = 1;
        private int nFirstDataCol_ = 2;

        private int nCompoundIRow_ = 1;
        private int nCompoundJRow_ = 2;
        private int nFirstDataRow_ = 3;
        /// <summary>
        /// The three trailing rows come right after the last Param row. SetAPEDData computes them,
        /// and they stay zero until it does.
        /// </summary>
        private int nRegressionInfoRow_;
        private int nRefRow_;
        private int nNotesRow_;

        protected internal Hashtable hashIpObjs = new Hashtable();
        /// <summary>
        /// The same id type is passed for both compounds in every lookup.
        /// </summary>
        protected internal string strIdType_;
        private System.Windows.Forms.Button buttonSubmitChanges_;
        private System.Windows.Forms.Button buttonClearChanges_;
        private System.Windows.Forms.Label labelParameter_;
        private System.Windows.Forms.Label labelVaporEOS_;
        private System.Windows.Forms.Label labelGammaModel_;
        private System.Windows.Forms.Label labelShowCompoundPairs_;

        /// <summary>
        /// SaveOrigBounds must run after InitializeComponent, so that it records the designer
        /// sizes, and before any resize, so those sizes remain the baseline for OnResize.
        /// </summary>
        public BinaryInteractionCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			gridBinaryData_.Initialize();
            SaveOrigBounds();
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
            this.labelParameter_ = new System.Windows.Forms.Label();
            this.labelParameterVal_ = new System.Windows.Forms.Label();
            this.labelVaporEOS_ = new System.Windows.Forms.Label();
            this.labelVaporEOSVal_ = new System.Windows.Forms.Label();
            this.labelGammaModel_ = new System.Windows.Forms.Label();
            this.labelGammaModelVal_ = new System.Windows.Forms.Label();
            this.labelShowCompoundPairs_ = new System.Windows.Forms.Label();
            this.comboBoxCompoundI_ = new System.Windows.Forms.ComboBox();
            this.comboBoxCompoundJ_ = new System.Windows.Forms.ComboBox();
            this.gridBinaryData_ = new Stingray.Grid.GridControl();
            this.buttonSubmitChanges_ = new System.Windows.Forms.Button();
            this.buttonClearChanges_ = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridBinaryData_)).BeginInit();
            this.SuspendLayout();
            // 
            // labelParameter_
            // 
            this.labelParameter_.Location = new System.Drawing.Point(8, 16);
            this.labelParameter_.Name = "labelParameter_";
            this.labelParameter_.Size = new System.Drawing.Size(64, 16);
            this.labelParameter_.TabIndex = 0;
            this.labelParameter_.Text = "Parameter:";
            // 
            // labelParameterVal_
            // 
            this.labelParameterVal_.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelParameterVal_.Location = new System.Drawing.Point(72, 16);
            this.labelParameterVal_.Name = "labelParameterVal_";
            this.labelParameterVal_.Size = new System.Drawing.Size(136, 16);
            this.labelParameterVal_.TabIndex = 1;
            this.labelParameterVal_.Text = "Parameter Value";
            // 
            // labelVaporEOS_
            // 
            this.labelVaporEOS_.Location = new System.Drawing.Point(208, 16);
            this.labelVaporEOS_.Name = "labelVaporEOS_";
            this.labelVaporEOS_.Size = new System.Drawing.Size(64, 16);
            this.labelVaporEOS_.TabIndex = 2;
            this.labelVaporEOS_.Text = "Vapor EOS:";
            // 
            // labelVaporEOSVal_
            // 
            this.labelVaporEOSVal_.Location = new System.Drawing.Point(272, 16);
            this.labelVaporEOSVal_.Name = "labelVaporEOSVal_";
            this.labelVaporEOSVal_.Size = new System.Drawing.Size(100, 16);
            this.labelVaporEOSVal_.TabIndex = 3;
            this.labelVaporEOSVal_.Text = "VaporEOSVal";
            // 
            // labelGammaModel_
            // 
            this.labelGammaModel_.Location = new System.Drawing.Point(376, 16);
            this.labelGammaModel_.Name = "labelGammaModel_";
            this.labelGammaModel_.Size = new System.Drawing.Size(88, 16);
            this.labelGammaModel_.TabIndex = 4;
            this.labelGammaModel_.Text = "Gamma Model:";
            // 
            // labelGammaModelVal_
            // 
            this.labelGammaModelVal_.Location = new System.Drawing.Point(456, 16);
            this.labelGammaModelVal_.Name = "labelGammaModelVal_";
            this.labelGammaModelVal_.Size = new System.Drawing.Size(96, 16);
            this.labelGammaModelVal_.TabIndex = 5;
            this.labelGammaModelVal_.Text = "GammaModelVal";
            // 
            // labelShowCompoundPairs_
            // 
            this.labelShowCompoundPairs_.Location = new System.Drawing.Point(16, 48);
            this.labelShowCompoundPairs_.Name = "labelShowCompoundPairs_";
            this.labelShowCompoundPairs_.Size = new System.Drawing.Size(128, 16);
            this.labelShowCompoundPairs_.TabIndex = 6;
            this.labelShowCompoundPairs_.Text = "Show Compound Pairs:";
            // 
            // comboBoxCompoundI_
            // 
            this.comboBoxCompoundI_.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCompoundI_.Location = new System.Drawing.Point(144, 48);
            this.comboBoxCompoundI_.Name = "comboBoxCompoundI_";
            this.comboBoxCompoundI_.Size = new System.Drawing.Size(136, 21);
            this.comboBoxCompoundI_.TabIndex = 7;
            this.comboBoxCompoundI_.SelectedIndexChanged += new System.EventHandler(this.comboBoxCompoundI__SelectedIndexChanged);
            // 
            // comboBoxCompoundJ_
            // 
            this.comboBoxCompoundJ_.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCompoundJ_.Location = new System.Drawing.Point(296, 48);
            this.comboBoxCompoundJ_.Name = "comboBoxCompoundJ_";
            this.comboBoxCompoundJ_.Size = new System.Drawing.Size(136, 21);
            this.comboBoxCompoundJ_.TabIndex = 8;
            this.comboBoxCompoundJ_.SelectedIndexChanged += new System.EventHandler(this.comboBoxCompoundJ__SelectedIndexChanged);
            // 
            // gridBinaryData_
            // 
            this.gridBinaryData_.HierarchicalGrid = false;
            this.gridBinaryData_.ColCount = 1;
            this.gridBinaryData_.CurrentCellDirty = false;
            this.gridBinaryData_.DefaultColWidth = 100;
            this.gridBinaryData_.DefaultRowHeight = 20;
            this.gridBinaryData_.EnableUndo = true;
            this.gridBinaryData_.FrozenCols = 1;
            this.gridBinaryData_.FrozenRows = 2;
            this.gridBinaryData_.HeaderCols = 1;
            this.gridBinaryData_.HeaderRows = 2;
            this.gridBinaryData_.Location = new System.Drawing.Point(8, 80);
            this.gridBinaryData_.Name = "gridBinaryData_";
            this.gridBinaryData_.Param.Selections.EnableSelectCell = true;
            this.gridBinaryData_.Param.Selections.EnableSelectCol = true;
            this.gridBinaryData_.Param.Selections.EnableSelectKeyboard = true;
            this.gridBinaryData_.Param.Selections.EnableSelectMultiple = true;
            this.gridBinaryData_.Param.Selections.EnableSelectRow = true;
            this.gridBinaryData_.Param.Selections.EnableSelectShift = true;
            this.gridBinaryData_.Param.Selections.EnableSelectTable = true;
            this.gridBinaryData_.RowCount = 2;
            this.gridBinaryData_.Size = new System.Drawing.Size(544, 352);
            this.gridBinaryData_.TabIndex = 9;
            this.gridBinaryData_.EndEditing += new Stingray.Grid.EndEditingEventHandler(this.gridBinaryData_OnEndEditing);
            this.gridBinaryData_.LButtonClickedRowCol += new Stingray.Grid.LButtonClickedRowColEventHandler(this.gridBinaryData_OnLButtonClick);
            this.gridBinaryData_.GridInitialized += new System.EventHandler(this.gridBinaryData_OnGridInitialized);
            this.gridBinaryData_.DeleteCell += new Stingray.Grid.DeleteCellEventHandler(this.gridBinaryData_OnDeleteCell);
            this.gridBinaryData_.Click += new System.EventHandler(this.gridBinaryData__Click);
            this.gridBinaryData_.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridBinaryData__KeyDown);
            // 
            // buttonSubmitChanges_
            // 
            this.buttonSubmitChanges_.Location = new System.Drawing.Point(140, 448);
            this.buttonSubmitChanges_.Name = "buttonSubmitChanges_";
            this.buttonSubmitChanges_.Size = new System.Drawing.Size(112, 24);
            this.buttonSubmitChanges_.TabIndex = 11;
            this.buttonSubmitChanges_.Text = "Submit Changes";
            this.buttonSubmitChanges_.Click += new System.EventHandler(this.buttonSubmitChanges__Click);
            // 
            // buttonClearChanges_
            // 
            this.buttonClearChanges_.Location = new System.Drawing.Point(308, 448);
            this.buttonClearChanges_.Name = "buttonClearChanges_";
            this.buttonClearChanges_.Size = new System.Drawing.Size(112, 24);
            this.buttonClearChanges_.TabIndex = 12;
            this.buttonClearChanges_.Text = "Clear Changes";
            this.buttonClearChanges_.Click += new System.EventHandler(this.buttonClearChanges__Click);
            // 
            // BinaryInteractionCtl
            // 
            this.Controls.Add(this.buttonClearChanges_);
            this.Controls.Add(this.buttonSubmitChanges_);
            this.Controls.Add(this.gridBinaryData_);
            this.Controls.Add(this.comboBoxCompoundJ_);
            this.Controls.Add(this.comboBoxCompoundI_);
            this.Controls.Add(this.labelShowCompoundPairs_);
            this.Controls.Add(this.labelGammaModelVal_);
            this.Controls.Add(this.labelGammaModel_);
            this.Controls.Add(this.labelVaporEOSVal_);
            this.Controls.Add(this.labelVaporEOS_);
            this.Controls.Add(this.labelParameterVal_);
            this.Controls.Add(this.labelParameter_);
            this.Name = "BinaryInteractionCtl";
            this.Size = new System.Drawing.Size(560, 488);
            this.Resize += new System.EventHandler(this.OnResize);
            ((System.ComponentModel.ISupportInitialize)(this.gridBinaryData_)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
        /// <summary>
        /// Only Ctrl+C is passed on without being marked handled; every other key is marked
        /// handled. On Ctrl+V, any Unicode text on the clipboard is copied into
        /// GlobalControl.ClipboardData, and then the system clipboard is emptied.
        /// </summary>
        private void gridBinaryData__KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == System.Windows.Forms.Keys.C)
            {
                base.OnKeyDown(e);
            }
            else
            {
                e.Handled = true;
                if (e.Control && e.KeyCode == System.Windows.Forms.Keys.V)
                {
                    if (System.Windows.Forms.Clipboard.GetDataObject() != null && System.Windows.Forms.Clipboard.GetDataObject().GetDataPresent(System.Windows.Forms.DataFormats.UnicodeText))
                    {
                        GlobalControl.ClipboardData = System.Windows.Forms.Clipboard.GetDataObject().GetData(System.Windows.Forms.DataFormats.UnicodeText);
                    }
                    // The clipboard is cleared on every Ctrl+V, even when it held no Unicode text.
                    System.Windows.Forms.Clipboard.Clear();
                }
            }
        }
        /// <summary>
        /// Called only from the constructor. Calling it again after a resize would make the new
        /// size the baseline that OnResize grows from.
        /// </summary>
        private void SaveOrigBounds()
        {
            this.rectControlOrigBounds_ = this.Bounds;
            this.rectLabelParameterOrigBounds_ = this.labelParameter_.Bounds;
            this.rectLabelVaporEOSOrigBounds_ = this.labelVaporEOS_.Bounds;
            this.rectLabelGammaModelOrigBounds_ = this.labelGammaModel_.Bounds;
            this.rectLabelShowCompoundPairsOrigBounds_ = this.labelShowCompoundPairs_.Bounds;
            this.rectLabelParameterValOrigBounds_ = this.labelParameterVal_.Bounds;
            this.rectLabelVaporEOSValOrigBounds_ = this.labelVaporEOSVal_.Bounds;
            this.rectLabelGammaModelValOrigBounds_ = this.labelGammaModelVal_.Bounds;
            this.rectComboBoxCompIOrigBounds_ = this.comboBoxCompoundI_.Bounds;
            this.rectComboBoxCompJOrigBounds_ = this.comboBoxCompoundJ_.Bounds;
            this.rectGridBinDataOrigBounds_ = this.gridBinaryData_.Bounds;
            this.rectButtonSubmitOrigBounds_ = this.buttonSubmitChanges_.Bounds;
            this.rectButtonClearChangesOrigBounds_ = this.buttonClearChanges_.Bounds;
        }
  
        /// <summary>
        /// Must run before the grid can show any data. It throws if iDB does not implement
        /// ISupportsSundryData, because the sundry data manager supplies the model labels.
        /// </summary>
        public void SetAPEDData(string strParaName, ICollection colCompoundList, string strIdType, IDatabase iDB, IDatabank iDatabank)
        {
            this.strParamName_ = strParaName;
            this.iDB_ = iDB;
            this.iDatabank_ = iDatabank;
            this.strIdType_ = strIdType;

            ISupportsSundryData iUnderlying = iDB_ as ISupportsSundryData;
            if (null == iUnderlying)
                throw new Exception("Database does not support sundry data", null);
            this.iSundryDataMgr_ = iUnderlying.SundryDataManager;
            this.labelParameterVal_.Text = strParamName_;

            // Each picker holds ALL followed by the compounds in collection order, and starts with
            // ALL selected. The column counts in PopulateGrid assume there is exactly one ALL
            // entry.
            string strAll = "ALL";

            this.comboBoxCompoundI_.Items.Clear();
            this.comboBoxCompoundI_.Items.Add(strAll);
            // Setting SelectedItem can raise SelectedIndexChanged, and so run PopulateGrid, before
            // the lists and rows are finished. The explicit PopulateGrid call at the end rebuilds
            // the grid once everything is set.
            this.comboBoxCompoundI_.SelectedItem = strAll;
            foreach (string strCompound in colCompoundList)
            {
                this.comboBoxCompoundI_.Items.Add(strCompound);
            }

            this.comboBoxCompoundJ_.Items.Clear();
            this.comboBoxCompoundJ_.Items.Add(strAll);
            this.comboBoxCompoundJ_.SelectedItem = strAll;
            foreach (string strCompound in colCompoundList)
            {
                this.comboBoxCompoundJ_.Items.Add(strCompound);
            }


            // The databank's sundry item supplies the gamma and vapor model names, taken from the
            // first entry whose ParameterName matches. If the item is of another type or no entry
            // matches, the labels keep their previous text.
            IDatabaseObject iItem = iSundryDataMgr_.GetItem(iDatabank_.Name);
            InteractionParameterDatabankInformationObject iDatabankObject = iItem as InteractionParameterDatabankInformationObject;
            if (null != iDatabankObject)
            {
                foreach (InteractionParameterDatabankInformationObject.GammaModelParameterInformation gmInfo in iDatabankObject.ParameterInfoList)
                {
                    if (gmInfo.ParameterName == this.strParamName_)
                    {
                        labelGammaModelVal_.Text = gmInfo.GammaModelName;
                        this.labelVaporEOSVal_.Text = gmInfo.VaporModelName;
                        break;
                    }
                }
            }
            
            IProperty iParameter;
            ((ISupportsProperties)iDB_).PropertyManager.GetProperty(strParamName_, out iParameter);
            // An unknown parameter gives zero values, which leaves only the three trailing rows.
            // Example: ElementCount 4 gives Param rows 3 to 6, Regression Info at 7, References at
            // 8 and Notes at 9. RowCount is then 3 + 4 + 2 = 9, the last row index.
            int nVals = iParameter == null ? 0 : iParameter.ElementCount;
            this.nNumVals_ = nVals;

            this.gridBinaryData_.RowCount = nFirstDataRow_+nVals+2;
            int i;
            for (i = 0; i < nVals; i++)
            {
                gridBinaryData_.get_Cell(i + nFirstDataRow_,nLabelCol_).Style.Value ="Param "+ (i+1);
            }

            // After the loop i equals nVals, so the trailing rows sit directly below the last
            // Param row.
            this.nRegressionInfoRow_ = nFirstDataRow_ + i;
            this.nRefRow_ = nFirstDataRow_ + i + 1;
            this.nNotesRow_ = nFirstDataRow_ + i + 2;
             
            this.gridBinaryData_.get_Cell(nRegressionInfoRow_, nLabelCol_).Style.Value = "Regression Info";
            this.gridBinaryData_.get_Cell(nRefRow_, nLabelCol_).Style.Value = "References";
            this.gridBinaryData_.get_Cell(nNotesRow_, nLabelCol_).Style.Value = "Notes";

            this.PopulateGrid();

        }

        /// <summary>
        /// Changing either picker rebuilds every column. This replaces the holders of the shown
        /// pairs and so drops their unsubmitted edits.
        /// </summary>
        private void comboBoxCompoundI__SelectedIndexChanged(object sender, System.EventArgs e)
        {
            PopulateGrid();
        }

        private void comboBoxCompoundJ__SelectedIndexChanged(object sender, System.EventArgs e)
        {
            PopulateGrid();
        }
        /// <summary>
        /// Hides the grid's own header row and column. It then draws a solid black bottom border
        /// under the Compound J row, separating the pair names from the values.
        /// </summary>
        private void gridBinaryData_OnGridInitialized(object sender, System.EventArgs e)
        {
            gridBinaryData_.Param.NumberedColHeaders = false;
            gridBinaryData_.Param.NumberedRowHeaders = false;
            gridBinaryData_.HideCols(0, 0, true);
            gridBinaryData_.HideRows(0, 0, true);

            // Cell (2, 1) is the Compound J label cell; the new border keeps its left, top and
            // right borders.
            CellBorders cellBorders = gridBinaryData_.get_Cell(2, 1).Style.Borders;
            CellBorders midRowBorders = new CellBorders(cellBorders.Left, cellBorders.Top, cellBorders.Right, new Stingray.Grid.OGPen(Stingray.Grid.BorderDashStyle.OGDashStyleSolid, Color.Black, 1));

            Stingray.Grid.Style midBorderStyle = new Stingray.Grid.Style();
            midBorderStyle.Borders = midRowBorders;

            // The style is applied to the whole row and then assigned to the label cell as well,
            // before that cell's text is set.
            gridBinaryData_.SetStyleRange(Stingray.Grid.Range.Row(nCompoundJRow_), midBorderStyle);

            gridBinaryData_.get_Cell(nCompoundJRow_, nLabelCol_).Style = midBorderStyle;

            gridBinaryData_.SetColWidth(nLabelCol_, nLabelCol_, 100);

            gridBinaryData_.get_Cell(nCompoundIRow_, nLabelCol_).Style.Value = "Compound I";
            gridBinaryData_.get_Cell(nCompoundJRow_, nLabelCol_).Style.Value = "Compound J";



        }

        private void gridBinaryData__Click(object sender, System.EventArgs e)
        {
            this.Refresh();
        }

        /// <summary>
        /// Chooses the column layout from the two pickers: one column for a single specific pair,
        /// one column per partner when only one side is ALL, or one column per unordered pair when
        /// both are ALL. It returns without changing anything while either picker has no selection.
        /// </summary>
        private void PopulateGrid()
        {
            bool bIAll = false;
            bool bJAll = false;

            if ((null == comboBoxCompoundI_.SelectedItem) || (null == comboBoxCompoundJ_.SelectedItem))
                return;

            

            if (comboBoxCompoundI_.SelectedItem.ToString() == "ALL")
                bIAll = true;

            

            if (comboBoxCompoundJ_.SelectedItem.ToString() == "ALL")
                bJAll = true;

            if (!bIAll && !bJAll)
            {
                // If both pickers name the same specific compound, a message is shown and focus
                // moves to the J picker. The grid keeps its previous columns.
                if (comboBoxCompoundJ_.SelectedItem.ToString() == comboBoxCompoundI_.SelectedItem.ToString())
                {
                    // Can't have the same comp for I and J
                    string MsgText = "Compound J must be different from Compound I";
                    System.Windows.Forms.DialogResult th;
                    string strCaption = "Information";

                    MessageBoxButtons Btn = MessageBoxButtons.OK;
                    th = System.Windows.Forms.MessageBox.Show(this,MsgText,strCaption,Btn);
						
					if ((th == DialogResult.OK) || (th == DialogResult.Cancel))
                    {
                        comboBoxCompoundJ_.Focus();
                        this.Refresh();
                    }
                }
                else
                {
                    // Force the Grid to redraw
                    gridBinaryData_.ColCount = nFirstDataCol_;
                    // ColCount is the last column index, so setting it to the first data column
                    // leaves exactly one data column.
                    PopulateCol(nFirstDataCol_, comboBoxCompoundI_.SelectedItem.ToString(), comboBoxCompoundJ_.SelectedItem.ToString());
                   
                }
            }
            else if (!bIAll)
            {
                int nCol = nFirstDataCol_;
                // Example: 4 compounds give 5 items including ALL, so ColCount is 2 + 5 - 3 = 4.
                // Columns 2 to 4 then hold the three partners, with the selected compound always
                // as I.
                gridBinaryData_.ColCount = nFirstDataCol_ + comboBoxCompoundJ_.Items.Count - 3; //-2 for ALL and selected comp items, - 1 because col counting starts at 1
                foreach (string strJ in comboBoxCompoundJ_.Items)
                {
                    if ((comboBoxCompoundI_.SelectedItem.ToString() == strJ) || (strJ == "ALL"))
                    {// Can't have the same comp for I and J
                        
                    }
                    else
                    {
                        
                        PopulateCol(nCol, comboBoxCompoundI_.SelectedItem.ToString(), strJ);
                        nCol++;
                    }
                }
            }
            else if (!bJAll)
            {
                int nCol = nFirstDataCol_;
                // Mirrors the branch above, with the selected compound fixed as J and each other
                // compound as I.
                gridBinaryData_.ColCount = nFirstDataCol_ + comboBoxCompoundI_.Items.Count - 3; //-2 for ALL and selected comp items, - 1 because col counting starts at 1
                foreach (string strI in comboBoxCompoundI_.Items)
                {
                    if ((comboBoxCompoundJ_.SelectedItem.ToString() == strI) || (strI == "ALL"))
                    {// Can't have the same comp for I and J
                        
                    }
                    else
                    {
                        PopulateCol(nCol, strI, comboBoxCompoundJ_.SelectedItem.ToString());
                        nCol++;
                    }
                }
            }
            else
            {
                int nCol = nFirstDataCol_;
                Hashtable usedCompounds = new Hashtable();
                foreach (string strI in comboBoxCompoundI_.Items)
                {
                    foreach (string strJ in comboBoxCompoundJ_.Items)
                    {
                        if ((strI == "ALL") || (strJ == "ALL") || (strI == strJ) || usedCompounds.Contains(strJ))
                            continue;
                        // The grid is widened to the column being tried. If PopulateAllCol rejects
                        // the pair, nCol does not advance and the next pair reuses that column.
                        gridBinaryData_.ColCount = nCol;  
                        if (PopulateAllCol(nCol, strI,strJ))
                        {
                            gridBinaryData_.ColCount = nCol;
                            nCol++;
                        }
                    }
                    // A compound is added only after its own inner loop, so all of its pairs are
                    // still tried.
                    usedCompounds.Add(strI, 1);
                }
            }
            this.Refresh();

        }

        /// <summary>
        /// Fetches the pair's values, wraps them in a new GUIIPObject and stores it in hashIpObjs.
        /// It then writes the two names into rows 1 and 2 and one value into each Param row,
        /// leaving the trailing rows untouched.
        /// </summary>
        private void PopulateCol(int nColNum, string strCompoundI, string strCompoundJ)
        {
            IInteractionParameterValueObject iIPObject;
            ((ISupportsPropertyValues)iDB_).PropertyValueManager.GetBinaryParameterValues(iDatabank_, strCompoundI, strCompoundJ, strIdType_, strParamName_, out iIPObject);
            GUIIPObject ipHolder = new GUIIPObject(iIPObject, nNumVals_);
            String NullValStr = "1E+35";
            gridBinaryData_.get_Cell(nCompoundIRow_, nColNum).Style.Value = strCompoundI;
            gridBinaryData_.get_Cell(nCompoundJRow_, nColNum).Style.Value = strCompoundJ;

            try
            {
                hashIpObjs[strCompoundI + "_" + strCompoundJ] = ipHolder;
                for (int nRow = 0; nRow < nNumVals_; nRow++)
                {
                    Double dVal;
                    Boolean bIX;
                    ipHolder.GetVal(nRow, out dVal, out bIX);
                    // A value whose text matches NullValStr is shown as 0 here. PopulateAllCol
                    // instead drops the whole pair.
                    if (dVal.ToString() == NullValStr)
                        dVal = 0.0;
                    gridBinaryData_.get_Cell(nFirstDataRow_ + nRow, nColNum).Style.Value = dVal.ToString();
                    // In read-only mode the cell is disabled and painted in the system control
                    // color; otherwise it is editable on white.
                    gridBinaryData_.get_Cell(nFirstDataRow_ + nRow, nColNum).Style.Enabled = !bIsReadOnly_;

                    if (bIsReadOnly_)
                        gridBinaryData_.get_Cell(nFirstDataRow_ + nRow, nColNum).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(System.Drawing.SystemColors.Control);
                    else
                        gridBinaryData_.get_Cell(nFirstDataRow_ + nRow, nColNum).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(System.Drawing.Color.White);


                    // The flag that GetVal returns with each value chooses blue text. The same
                    // blue marks a cell edited in gridBinaryData_OnEndEditing.
                    if (bIX)
                        gridBinaryData_.get_Cell(nFirstDataRow_ + nRow, nColNum).Style.TextColor = System.Drawing.Color.Blue;
                    else
                        gridBinaryData_.get_Cell(nFirstDataRow_ + nRow, nColNum).Style.TextColor = System.Drawing.SystemColors.ControlText;


                }
            }
            catch (Exception e)
            {
                // Exceptions while filling cells are only written to the console, so a column can
                // be left partly filled.
                System.Console.WriteLine(e.Message);
            }

        }

        /// <summary>
        /// Used for the ALL and ALL view. Returns false without writing any cell if any value's
        /// text matches NullValStr, so such a pair gets no column. The holder is stored in
        /// hashIpObjs in either case.
        /// </summary>
        private bool PopulateAllCol(int nColNum, string strCompoundI, string strCompoundJ)
        {
            IInteractionParameterValueObject iIPObject;
            ((ISupportsPropertyValues)iDB_).PropertyValueManager.GetBinaryParameterValues(iDatabank_, strCompoundI, strCompoundJ, strIdType_, strParamName_, out iIPObject);
            GUIIPObject ipHolder = new GUIIPObject(iIPObject, nNumVals_);
            hashIpObjs[strCompoundI + "_" + strCompoundJ] = ipHolder;
            String NullValStr = "1E+35";
            for (int nRow = 0; nRow < nNumVals_; nRow++)
            {
                Double dVal;
                Boolean bIX;
                ipHolder.GetVal(nRow, out dVal, out bIX);
                // The first matching value ends the check.
                if (dVal.ToString() == NullValStr)
                    return false;

            }
            gridBinaryData_.get_Cell(nCompoundIRow_, nColNum).Style.Value = strCompoundI;
            gridBinaryData_.get_Cell(nCompoundJRow_, nColNum).Style.Value = strCompoundJ;

            try
            {
                for (int nRow = 0; nRow < nNumVals_; nRow++)
                {
                    Double dVal;
                    Boolean bIX;
                    ipHolder.GetVal(nRow, out dVal, out bIX);
                    gridBinaryData_.get_Cell(nFirstDataRow_ + nRow, nColNum).Style.Value = dVal.ToString();
                    gridBinaryData_.get_Cell(nFirstDataRow_ + nRow, nColNum).Style.Enabled = !bIsReadOnly_;

                    if (bIsReadOnly_)
                        gridBinaryData_.get_Cell(nFirstDataRow_ + nRow, nColNum).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(System.Drawing.SystemColors.Control);
                    else
                        gridBinaryData_.get_Cell(nFirstDataRow_ + nRow, nColNum).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(System.Drawing.Color.White);


                    if (bIX)
                        gridBinaryData_.get_Cell(nFirstDataRow_ + nRow, nColNum).Style.TextColor = System.Drawing.Color.Blue;
                    else
                        gridBinaryData_.get_Cell(nFirstDataRow_ + nRow, nColNum).Style.TextColor = System.Drawing.SystemColors.ControlText;
                }
                
                
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }

            // Only this path sets the Regression Info cell: lavender when help info exists for the
            // pair, and disabled otherwise.
            if (CheckShowRegressionInfo(strCompoundI, strCompoundJ))
            {
                gridBinaryData_.get_Cell(nRegressionInfoRow_, nColNum).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(Color.Lavender);
            }
            else
            {
                gridBinaryData_.get_Cell(nRegressionInfoRow_, nColNum).Style.Enabled = false;
            }
            return true;



        }

        /// <summary>
        /// Acts only on data columns at or below the Regression Info row, which excludes the Param
        /// rows. The pair is read back from that column's two header cells.
        /// </summary>
        private void gridBinaryData_OnLButtonClick(object sender, Stingray.Grid.LButtonClickedRowColEventArgs e)
        {
            if ((e.Col > nLabelCol_) && (e.Row >= nRegressionInfoRow_))
            {
                string strCompI;
                string strCompJ;
                strCompI = gridBinaryData_.get_Cell(nCompoundIRow_, e.Col).Style.Value;
                strCompJ = gridBinaryData_.get_Cell(nCompoundJRow_, e.Col).Style.Value;
                if (e.Row == nRegressionInfoRow_)
                {
                    ShowRegressionInfo(strCompI, strCompJ);
                }
                else if (e.Row == nRefRow_)
                {
                    // References and Notes only show a message.
                    System.Windows.Forms.MessageBox.Show("This feature not yet implemented");
                    this.Refresh();
                }
                else if (e.Row == nNotesRow_)
                {
                    System.Windows.Forms.MessageBox.Show("This feature not yet implemented");
                    this.Refresh();
                }

            }
            
        }

        /// <summary>
        /// Returns the result of FetchExistingHelpInfo for the pair, passing strIdType_ for both
        /// compounds. The regression status it returns is not used.
        /// </summary>
        private bool CheckShowRegressionInfo(string strCompoundI, string strCompoundJ)
        {


            IpHelpInfoObject iHelpInfoObject = new IpHelpInfoObject();
            iHelpInfoObject.Database = this.iDB_;
            string strRegressionStatus;
            bool DataExists = iHelpInfoObject.FetchExistingHelpInfo(iDatabank_.Name, strParamName_, strCompoundI, strIdType_, strCompoundJ,strIdType_,out strRegressionStatus);
            if (DataExists)
            {
                return true;
            }
            else
            {
                return false;
            }


            
        }

        
        
        /// <summary>
        /// Repeats the same lookup, then opens the dialog that matches ParamType, giving it the
        /// matching info object. Any other type, or a pair with no help info, opens nothing.
        /// </summary>
        private void ShowRegressionInfo(string strCompoundI, string strCompoundJ)
        {
            IpHelpInfoObject iHelpInfoObject = new IpHelpInfoObject();
            iHelpInfoObject.Database = this.iDB_;
            string strRegressionStatus;
            bool DataExists = iHelpInfoObject.FetchExistingHelpInfo(this.iDatabank_.Name, strParamName_, strCompoundI, strIdType_, strCompoundJ,strIdType_,out strRegressionStatus);
            if (DataExists)
            {
                IpHelpInfoType iType = iHelpInfoObject.ParamType;
                switch (iType)
                {
                    case IpHelpInfoType.IpHelpInfoTypeHenry:
                        {
                            HenryRegressionInfoForm iDlg = new HenryRegressionInfoForm();
                            iDlg.SetData(this.iDatabank_, strParamName_, strCompoundI, strCompoundJ, iHelpInfoObject.HenryInfo);
                            iDlg.ShowDialog(this);
                        }
                        break;
                    case IpHelpInfoType.IpHelpInfoTypeLLE:
                        {
                            LLERegressionInfoForm iDlg = new LLERegressionInfoForm();
                            iDlg.SetData(this.iDatabank_, strParamName_, strCompoundI, strCompoundJ, iHelpInfoObject.LleInfo);
                            iDlg.ShowDialog(this);
                        }
                        break;
                    case IpHelpInfoType.IpHelpInfoTypeVLE:
                        {
                            VLERegressionInfoForm iDlg = new VLERegressionInfoForm();
                            iDlg.SetData(this.iDatabank_, strParamName_, strCompoundI, strCompoundJ, iHelpInfoObject.VleInfo);
                            iDlg.ShowDialog(this);
                        }
                        break;
                    case IpHelpInfoType.IpHelpInfoTypeNIST:
                        {
                            NISTRegressionInfoForm iDlg = new NISTRegressionInfoForm();
                            iDlg.SetData(this.iDatabank_, strParamName_, strCompoundI, strCompoundJ, iHelpInfoObject.NistInfo);
                            iDlg.ShowDialog(this);
                        }
                        break;

                }
                this.Refresh();

            }
        }

        /// <summary>
        /// Ignores invalid edits and any cell outside the Param rows and data columns. The column's
        /// holder is found by rebuilding the I_J key from the header rows, and the value index is
        /// the row minus nFirstDataRow_.
        /// </summary>
        private void gridBinaryData_OnEndEditing(object sender, Stingray.Grid.EndEditingEventArgs e)
        {
            if ((!e.IsValid) || (e.Row < nFirstDataRow_) || (e.Row == nRegressionInfoRow_) || (e.Row == nNotesRow_) || (e.Row == nRefRow_) || (e.Col < nFirstDataCol_))
                return;

            string str = gridBinaryData_.get_Cell(e.Row, e.Col).Style.Value;
            double dVal = 0.0;
            double dOld;
            bool bIsVal;
            GUIIPObject ipTmp = (GUIIPObject)this.hashIpObjs[gridBinaryData_.get_Cell(nCompoundIRow_, e.Col).Style.Value + "_" + gridBinaryData_.get_Cell(nCompoundJRow_, e.Col).Style.Value];
            ipTmp.GetVal(e.Row-nFirstDataRow_, out dOld,out bIsVal);
            try
            {
                // Text that is not a number puts the holder's current value back into the cell and
                // changes nothing else.
                dVal = Convert.ToDouble(str);
            }
            catch (FormatException )
            {
                
                gridBinaryData_.get_Cell(e.Row, e.Col).Style.Value = dOld.ToString();
                return;
            }

            // Returning before SetVal means retyping the same number does not count as a change in
            // the holder.
            if (dVal == dOld)
                return; // No need to set anything and it would look silly changing color
            
            
            // Only the holder changes here; this method writes nothing to the database. The blue
            // text marks the cell as edited.
            ipTmp.SetVal(e.Row - nFirstDataRow_, dVal);

            gridBinaryData_.get_Cell(e.Row, e.Col).Style.TextColor = System.Drawing.Color.Blue;
            gridBinaryData_.Refresh();

        }

        /// <summary>
        /// Re-reads every shown column whose header names match the pair. PopulateCol replaces that
        /// pair's holder, which discards its edits and restores the stored values and colors.
        /// </summary>
        protected internal void ResetChanges(string strCompI, string strCompJ)
        {
            for (int col = nFirstDataCol_; col <= gridBinaryData_.ColCount; col++)
            {
                
                if ((gridBinaryData_.get_Cell(nCompoundIRow_, col).Style.Value == strCompI) &&(gridBinaryData_.get_Cell(nCompoundJRow_, col).Style.Value == strCompJ))
                {
                    
                    PopulateCol(col, strCompI, strCompJ);
                }

            }
        }

        /// <summary>
        /// Builds a submit-mode dialog that keeps a reference to this control. It adds one pending
        /// change for each shown column whose holder reports HasBeenUpdated; if there are none,
        /// only an information message appears.
        /// </summary>
        private void buttonSubmitChanges__Click(object sender, System.EventArgs e)
        {
            bool bPendingChanges = false;

            BinIpPendingChangesDlg iDlg = new BinIpPendingChangesDlg(BinIpPendingChangesDlgType.SubmitChanges);
            iDlg.ParentBinCtl = this;

            // The loop runs to ColCount inclusive because ColCount is the last column index.
            for (int col = nFirstDataCol_; col <= gridBinaryData_.ColCount; col ++)
            {
                string strCompI = gridBinaryData_.get_Cell(nCompoundIRow_,col).Style.Value;
                string strCompJ = gridBinaryData_.get_Cell(nCompoundJRow_, col).Style.Value;
                // A column with no holder for its key yields null and is skipped.
                GUIIPObject ipVal = (GUIIPObject)this.hashIpObjs[strCompI + "_" + strCompJ];
                if ((ipVal != null) && (ipVal.HasBeenUpdated))
                {
                    iDlg.AddPendingChange(strParamName_, strCompI, strCompJ, ipVal);
                    bPendingChanges = true;
                }

            }
            if (bPendingChanges)
            {
                iDlg.ShowDialog(this);
            }
            else
            {
                
                string MsgText = "Currently there are no pending changes";
                System.Windows.Forms.DialogResult th;
                string strCaption = "Information";

                MessageBoxButtons Btn = MessageBoxButtons.OK;
                th = System.Windows.Forms.MessageBox.Show(this,MsgText,strCaption,Btn);
						
				if ((th == DialogResult.OK) || (th == DialogResult.Cancel))
                {
                    this.Refresh();
                }
            }
        }

        /// <summary>
        /// Collects pending changes the same way as submit, but opens the dialog in clear mode.
        /// </summary>
        private void buttonClearChanges__Click(object sender, System.EventArgs e)
        {
            bool bPendingChanges = false;

            BinIpPendingChangesDlg iDlg = new BinIpPendingChangesDlg(BinIpPendingChangesDlgType.ClearChanges);
            iDlg.ParentBinCtl = this;

            for (int col = nFirstDataCol_; col <= gridBinaryData_.ColCount; col ++)
            {
                string strCompI = gridBinaryData_.get_Cell(nCompoundIRow_, col).Style.Value;
                string strCompJ = gridBinaryData_.get_Cell(nCompoundJRow_, col).Style.Value;
                GUIIPObject ipVal = (GUIIPObject)this.hashIpObjs[strCompI + "_" + strCompJ];
                if ((ipVal != null) && (ipVal.HasBeenUpdated))
                {
                    iDlg.AddPendingChange(strParamName_, strCompI, strCompJ, ipVal);
                    bPendingChanges = true;
                }

            }
            if (bPendingChanges)
            {
                iDlg.ShowDialog(this);
            }
            else
            {
                
                string MsgText = "Currently there are no pending changes";
                System.Windows.Forms.DialogResult th;
                string strCaption = "Information";

                MessageBoxButtons Btn = MessageBoxButtons.OK;
                th = System.Windows.Forms.MessageBox.Show(this,MsgText,strCaption,Btn);
						
				if ((th == DialogResult.OK) || (th == DialogResult.Cancel))
                {
                    this.Refresh();
                }
            }
        }

        /// <summary>
        /// Refuses every delete request from the grid, so cells cannot be blanked that way.
        /// </summary>
        private void gridBinaryData_OnDeleteCell(object sender, Stingray.Grid.DeleteCellEventArgs e)
        {
            e.CanDelete = false;
        }

        /// <summary>
        /// Only ever grows the layout from the design size. When the right or bottom edge reaches
        /// the design edge, the grid stretches by the growth. The buttons move down by the height
        /// growth and right by half the width growth, which keeps them centered. Example with the
        /// same left edge: a width change from 560 to 660 gives nWdtDiff 100 and an offset of 330 -
        /// 280 = 50.
        /// </summary>
        private void OnResize(object sender, System.EventArgs e)
        {
            System.Drawing.Rectangle rectOrig;
            System.Drawing.Rectangle rectCurrent;

            System.Windows.Forms.Control ctrlRect = (System.Windows.Forms.Control)sender;

            rectCurrent = ctrlRect.Bounds;
            rectOrig = rectControlOrigBounds_;


            // A control that is smaller than its design size in both directions keeps its current
            // layout.
            if ((rectCurrent.Right >= rectOrig.Right) || (rectCurrent.Bottom >= rectOrig.Bottom))
            {
                int nWdtDiff = 0;
                int nHgtDiff = 0;

	            if (rectCurrent.Right > rectOrig.Right)
		            nWdtDiff = rectCurrent.Right - rectOrig.Right;

                if (rectCurrent.Bottom > rectOrig.Bottom)
                    nHgtDiff = rectCurrent.Bottom - rectOrig.Bottom;

                if ((nWdtDiff > 0) || (nHgtDiff > 0))
                {
                    int nCurrentWidthCenter = rectCurrent.Width / 2;
                    int nOrigWidthCenter = rectOrig.Width / 2;
                    int nWdtOffset = (nWdtDiff > 0) ? nCurrentWidthCenter - nOrigWidthCenter : 0;

                    buttonSubmitChanges_.SetBounds(this.rectButtonSubmitOrigBounds_.Left + nWdtOffset,
                                                    this.rectButtonSubmitOrigBounds_.Top + nHgtDiff,
                                                    this.rectButtonSubmitOrigBounds_.Width,
                                                    this.rectButtonSubmitOrigBounds_.Height,
                                                    System.Windows.Forms.BoundsSpecified.All);

                    buttonClearChanges_.SetBounds(this.rectButtonClearChangesOrigBounds_.Left + nWdtOffset,
                                                    this.rectButtonClearChangesOrigBounds_.Top + nHgtDiff,
                                                    this.rectButtonClearChangesOrigBounds_.Width,
                                                    this.rectButtonClearChangesOrigBounds_.Height,
                                                    System.Windows.Forms.BoundsSpecified.All);

                }

                // The grid is sized from its design bounds plus the growth, so a direction that
                // did not grow keeps its design size.
                gridBinaryData_.SetBounds(this.rectGridBinDataOrigBounds_.Left,
                                            this.rectGridBinDataOrigBounds_.Top,
                                            this.rectGridBinDataOrigBounds_.Right - this.rectGridBinDataOrigBounds_.Left + nWdtDiff,
                                            this.rectGridBinDataOrigBounds_.Bottom - this.rectGridBinDataOrigBounds_.Top + nHgtDiff,
                                            System.Windows.Forms.BoundsSpecified.All);
													

            }

        }

        #region IAPEDGUIBinaryInteractionParametersControl Members

        /// <summary>
        /// Setting this hides both buttons when read-only and restyles the Param cells of every
        /// shown column, skipping the three trailing rows. Columns filled later pick the flag up in
        /// PopulateCol and PopulateAllCol.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                
                return bIsReadOnly_;
            }
            set
            { 
                bIsReadOnly_ = value;
                buttonClearChanges_.Visible = !bIsReadOnly_;
				buttonSubmitChanges_.Visible = !bIsReadOnly_;
                for (int col = nFirstDataCol_; col <= gridBinaryData_.ColCount; col++)
                {
                    for (int row = nFirstDataRow_; row < gridBinaryData_.RowCount; row++)
                    {
                        if ((row != nRegressionInfoRow_) && (row != nRefRow_) && (row != nNotesRow_))
                        {
                            gridBinaryData_.get_Cell(row, col).Style.Enabled = !bIsReadOnly_;

                            if ( bIsReadOnly_)
                                gridBinaryData_.get_Cell(row, col).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(System.Drawing.SystemColors.Control);
                            else
                                gridBinaryData_.get_Cell(row, col).Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(System.Drawing.Color.White);

                        }
                    }

                }
            }
        }

        /// <summary>
        /// Always false in read-only mode. Otherwise true as soon as any shown column's holder
        /// reports HasBeenUpdated; holders of pairs that are no longer shown are not checked.
        /// </summary>
        public bool HasPendingChanges
        {
            get
            {
                bool bPendingChanges = false;
                if (bIsReadOnly_)
                    return false;
                for (int col = nFirstDataCol_; col <= gridBinaryData_.ColCount; col ++)
                {
                    string strCompI = gridBinaryData_.get_Cell(nCompoundIRow_, col).Style.Value;
                    string strCompJ = gridBinaryData_.get_Cell(nCompoundJRow_, col).Style.Value;
                    GUIIPObject ipVal = (GUIIPObject)this.hashIpObjs[strCompI + "_" + strCompJ];
                    if ((ipVal != null) && (ipVal.HasBeenUpdated))
                    {
                        bPendingChanges = true;
                        break;
                    }

                }

                return bPendingChanges;
            }
        }

        #endregion
    }

}
