/*
 * Shows pending interaction-parameter edits for compound pairs in a grid, one row per changed
 * pair, and depending on its mode lets the user only look at them, submit the checked ones to the
 * database, or discard the checked ones. A caller builds the dialog with a mode, sets
 * ParentBinCtl, calls AddPendingChange for each edited GUIIPObject and then shows it. The changes
 * button walks the filled rows and finds each pair's object in the parent control's hashIpObjs
 * under an "I_J" key. GUIIPObject keeps a pair's stored values beside a lazily created array of
 * new values, with 1e35 marking a missing value.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Stingray.Grid;

namespace BelneLia.APED.Controls
{
	public class BinIpPendingChangesDlg : System.Windows.Forms.Form
	{
		protected internal Stingray.Grid.GridControl gridChanges_;
		private System.Windows.Forms.Button buttonUncheckAll_;
		private System.Windows.Forms.Button buttonCheckAll_;
		private System.Windows.Forms.Button buttonChanges_;
		private System.Windows.Forms.Label labelSubmitWarning_;
		private System.Windows.Forms.Button buttonCancel_;
		/// <summary>
		/// Rows 0 and column 0 are hidden and row 1 holds the headers, so data starts at row 2;
		/// this is always one past the last filled row, e.g. after two added changes rows 2 and 3
		/// are filled and it is 4.
		/// </summary>
		private int nNextChangeRow_ = 2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Set only by the typed constructor; it decides which buttons show, which checkbox column
		/// is hidden and what the changes button does.
		/// </summary>
		private BinIpPendingChangesDlgType eDlgType_;
		private BinaryInteractionCtl parentBinCtl_;

		public BinIpPendingChangesDlg()
		{
			// 
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public BinIpPendingChangesDlg(BinIpPendingChangesDlgType eType)
		{
			// Assigned before InitializeComponent and Initialize so handlers wired there,
			// including gridChanges_OnGridInitialized, which hides columns by mode, see the chosen
			// mode.
			eDlgType_ = eType;

			// Required for Windows Form Designer support
			InitializeComponent();

			// ReviewChanges hides every button and the warning, leaving a read-only list; the
			// other two modes differ only in the action button's text and whether the warning
			// shows.
			switch (eDlgType_)
			{
				case BinIpPendingChangesDlgType.ReviewChanges:
					this.buttonUncheckAll_.Visible = false;
					this.buttonCheckAll_.Visible = false;
					this.buttonChanges_.Visible = false;
					this.buttonCancel_.Visible = false;
					this.labelSubmitWarning_.Visible = false;
					break;
				case BinIpPendingChangesDlgType.SubmitChanges:
					this.buttonUncheckAll_.Visible = true;
					this.buttonCheckAll_.Visible = true;
					this.buttonChanges_.Visible = true;
					this.buttonChanges_.Text = "Submit Changes";
					this.buttonCancel_.Visible = true;
					this.labelSubmitWarning_.Visible = true;
					break;
				case BinIpPendingChangesDlgType.ClearChanges:
					this.buttonUncheckAll_.Visible = true;
					this.buttonCheckAll_.Visible = true;
					this.buttonChanges_.Visible = true;
					this.buttonChanges_.Text = "Clear Changes";
					this.buttonCancel_.Visible = true;
					this.labelSubmitWarning_.Visible = false;
					break;
			}

			gridChanges_.Initialize();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.gridChanges_  = new Stingray.Grid.GridControl();
			this.buttonUncheckAll_ = new System.Windows.Forms.Button();
			this.buttonCheckAll_ = new System.Windows.Forms.Button();
			this.buttonChanges_ = new System.Windows.Forms.Button();
			this.labelSubmitWarning_ = new System.Windows.Forms.Label();
			this.buttonCancel_ = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.gridChanges_)).BeginInit();
			this.SuspendLayout();
			// 
			// gridChanges_
			// 
			this.gridChanges_.HierarchicalGrid = false;
			this.gridChanges_.ColCount = 8;
			this.gridChanges_.CurrentCellDirty = false;
			this.gridChanges_.DefaultColWidth = 70;
			this.gridChanges_.DefaultRowHeight = 15;
			this.gridChanges_.EnableUndo = true;
			this.gridChanges_.FrozenCols = 0;
			this.gridChanges_.FrozenRows = 1;
			this.gridChanges_.HeaderCols = 0;
			this.gridChanges_.HeaderRows = 1;
			this.gridChanges_.Location = new System.Drawing.Point(4, 16);
			this.gridChanges_.Name = "gridChanges_";
			this.gridChanges_.Param.Selections.EnableSelectCell =true;
			this.gridChanges_.Param.Selections.EnableSelectCol =true;
			this.gridChanges_.Param.Selections.EnableSelectKeyboard =true;
			this.gridChanges_.Param.Selections.EnableSelectMultiple =true;
			this.gridChanges_.Param.Selections.EnableSelectRow =true;
			this.gridChanges_.Param.Selections.EnableSelectShift =true;
			this.gridChanges_.Param.Selections.EnableSelectTable =true;
			this.gridChanges_.RowCount = 1;
			this.gridChanges_.Size = new System.Drawing.Size(676, 264);
			this.gridChanges_.TabIndex = 0;
			this.gridChanges_.GridInitialized += new System.EventHandler(this.gridChanges_OnGridInitialized);
			this.gridChanges_.KeyDown += new KeyEventHandler(gridChanges__KeyDown);
			// 
			// buttonUncheckAll_
			// 
			this.buttonUncheckAll_.Location = new System.Drawing.Point(224, 312);
			this.buttonUncheckAll_.Name = "buttonUncheckAll_";
			this.buttonUncheckAll_.Size = new System.Drawing.Size(104, 23);
			this.buttonUncheckAll_.TabIndex = 4;
			this.buttonUncheckAll_.Text = "Uncheck All";
			this.buttonUncheckAll_.Visible = false;
			this.buttonUncheckAll_.Click += new System.EventHandler(this.buttonUncheckAll__Click);
			// 
			// buttonCheckAll_
			// 
			this.buttonCheckAll_.Location = new System.Drawing.Point(104, 312);
			this.buttonCheckAll_.Name = "buttonCheckAll_";
			this.buttonCheckAll_.Size = new System.Drawing.Size(104, 23);
			this.buttonCheckAll_.TabIndex = 3;
			this.buttonCheckAll_.Text = "Check All";
			this.buttonCheckAll_.Visible = false;
			this.buttonCheckAll_.Click += new System.EventHandler(this.buttonCheckAll__Click);
			// 
			// buttonChanges_
			// 
			this.buttonChanges_.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonChanges_.Location = new System.Drawing.Point(344, 312);
			this.buttonChanges_.Name = "buttonChanges_";
			this.buttonChanges_.Size = new System.Drawing.Size(104, 23);
			this.buttonChanges_.TabIndex = 5;
			this.buttonChanges_.Text = "Changes";
			this.buttonChanges_.Visible = false;
			this.buttonChanges_.Click += new System.EventHandler(this.buttonChanges__Click);
			// 
			// labelSubmitWarning_
			// 
			this.labelSubmitWarning_.ForeColor = System.Drawing.Color.Red;
			this.labelSubmitWarning_.Location = new System.Drawing.Point(4, 0);
			this.labelSubmitWarning_.Name = "labelSubmitWarning_";
			this.labelSubmitWarning_.Size = new System.Drawing.Size(676, 16);
			this.labelSubmitWarning_.TabIndex = 6;
			this.labelSubmitWarning_.Text = "Warning: Submitted changes will go to the pending changes table.  Changes will no" +
				"t show up on the form unitil they are approved.";
			// 
			// buttonCancel_
			// 
			this.buttonCancel_.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel_.Location = new System.Drawing.Point(464, 312);
			this.buttonCancel_.Name = "buttonCancel_";
			this.buttonCancel_.Size = new System.Drawing.Size(104, 23);
			this.buttonCancel_.TabIndex = 7;
			this.buttonCancel_.Text = "Cancel";
			this.buttonCancel_.Click += new System.EventHandler(this.buttonCancel__Click);
			// 
			// BinIpPendingChangesDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(680, 346);
			this.Controls.Add(this.buttonCancel_);
			this.Controls.Add(this.labelSubmitWarning_);
			this.Controls.Add(this.buttonChanges_);
			this.Controls.Add(this.buttonUncheckAll_);
			this.Controls.Add(this.buttonCheckAll_);
			this.Controls.Add(this.gridChanges_);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "BinIpPendingChangesDlg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Pending Changes";
			((System.ComponentModel.ISupportInitialize)(this.gridChanges_)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Only Ctrl+C reaches the form's own key handling; every other key is marked handled, so
		/// nothing can be typed into the grid. Ctrl+V moves any Unicode text on the system
		/// clipboard into GlobalControl.ClipboardData and then empties the system clipboard.
		/// </summary>
		private void gridChanges__KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.C)
			{
				base.OnKeyDown(e);
				return;
			}
			else
			{
				e.Handled=true;
				if (e.Control && e.KeyCode == Keys.V)
				{
					if (Clipboard.GetDataObject() != null && Clipboard.GetDataObject().GetDataPresent(DataFormats.UnicodeText))
					{
						GlobalControl.ClipboardData = Clipboard.GetDataObject().GetData(DataFormats.UnicodeText);
					}
					Clipboard.Clear();
				}		
			}
		}

		/// <summary>
		/// Runs the grid layout that depends on the mode: headers go in row 1, columns 1 and 2
		/// become centred checkboxes, columns 3 to 8 are disabled, and one checkbox column or both
		/// are hidden by eDlgType_.
		/// </summary>
		private void gridChanges_OnGridInitialized(object sender, System.EventArgs e)
		{
			this.gridChanges_.Param.NumberedColHeaders = false;
			this.gridChanges_.Param.NumberedRowHeaders = false;

			this.gridChanges_.HideCols(0,0, true);
			this.gridChanges_.HideRows(0,0, true);

			// Get client rectangle width.
			int nWidth = this.gridChanges_.ClientRectangle.Right - this.gridChanges_.ClientRectangle.Left;

			this.gridChanges_[1, 1].Style.Value = "Submit";
			this.gridChanges_[1, 2].Style.Value = "Clear";
			this.gridChanges_[1, 3].Style.Value = "Category";
			this.gridChanges_[1, 4].Style.Value = "Param Name";
			this.gridChanges_[1, 5].Style.Value = "Compound I";
			this.gridChanges_[1, 6].Style.Value = "Compound J";
			this.gridChanges_[1, 7].Style.Value = "Old Value";
			this.gridChanges_[1, 8].Style.Value = "New Value";

			// Set Column Widths.
			int[] arrWidths = new int[8] {(int)(nWidth * .10), (int)(nWidth * .10), 
											 (int)(nWidth * .10), (int)(nWidth * .10), 
											 (int)(nWidth * .15), (int)(nWidth * .15),
											 (int)(nWidth * .15), (int)(nWidth * .15)};
			this.gridChanges_.SetColWidth(1, 8, 0, arrWidths);

			// Set Checkbox Style for Checkboxes.
			Stingray.Grid.Style styleCheck = new Stingray.Grid.Style();
			styleCheck.Control = (Stingray.Grid.ControlType)GridControl.CT_CHECKBOX;
			styleCheck.HorzAlign = (Stingray.Grid.HorizontalAlignment)GridControl.HORZALIGN_CENTER;

			this.gridChanges_.SetStyleRange(Stingray.Grid.Range.Cols(1,2), styleCheck);

			// Disable editing for all the columns after the checkboxes.
			Stingray.Grid.Style styleDisableEdit = new Stingray.Grid.Style();
			
			styleDisableEdit.Enabled = false;

			this.gridChanges_.SetStyleRange(Stingray.Grid.Range.Cols(3,8), styleDisableEdit);

			// Review hides both checkbox columns, Submit hides the Clear column and Clear hides
			// the Submit column, so only the checkbox that buttonChanges__Click reads is visible.
			switch (eDlgType_)
			{
				case BinIpPendingChangesDlgType.ReviewChanges:
					this.gridChanges_.HideCols(1, 2, true);
					break;
				case BinIpPendingChangesDlgType.SubmitChanges:
					this.gridChanges_.HideCols(2, 2, true);
					break;
				case BinIpPendingChangesDlgType.ClearChanges:
					this.gridChanges_.HideCols(1, 1, true);
					break;
			}
		}

		/// <summary>
		/// Adds nothing when the object's values match its stored ones, so rows are only used for
		/// real differences. Growing RowCount to nNextChangeRow_ makes room for the new row, e.g.
		/// the first call sets it to 2, giving the header row plus row 2.
		/// </summary>
		public void AddPendingChange(string strParmName, string strCompoundI, string strCompoundJ, GUIIPObject objPending)
		{
			if (!objPending.HasBeenUpdated)
				return;

			gridChanges_.RowCount = nNextChangeRow_;
			string strCell;
			string strCheckedVal;
			// The match is on the formatted text, so only values whose ToString gives exactly this
			// text are shown as 0.
			string strMissingVal = "1E+35";

			strCheckedVal = "1";

			// Set Submit box as default to checked &
			// Set Clear box as default to checked.
			gridChanges_[nNextChangeRow_, 1].Style.Value = strCheckedVal;
			gridChanges_[nNextChangeRow_, 2].Style.Value = strCheckedVal;
			gridChanges_[nNextChangeRow_, 3].Style.Value = "Change Value";
			gridChanges_[nNextChangeRow_, 4].Style.Value = strParmName;
			gridChanges_[nNextChangeRow_, 5].Style.Value = strCompoundI;
			gridChanges_[nNextChangeRow_, 6].Style.Value = strCompoundJ;

			// Get string of old values and replace all instances of 1e35 in the original val list with 0.
			string strOldVals;
			// With no stored values the Old Value column shows "0"; otherwise values are listed as
			// "{ a, b, ... }", e.g. stored {0.5, 1e35} becomes "{ 0.5, 0 }".
			if (objPending.OrigIPValObj == null || objPending.OrigIPValObj.Parameters == null)
				gridChanges_[nNextChangeRow_, 7].Style.Value = "0";
			else
			{
				strOldVals = "{ ";
				strCell = objPending.OrigIPValObj.Parameters[0].ToString();
				if (strCell == strMissingVal)
					strOldVals = strOldVals + "0";
				else
					strOldVals = strOldVals + strCell;

				for (int i=1; i< objPending.OrigIPValObj.Parameters.Length; i++)
				{
					strCell = objPending.OrigIPValObj.Parameters[i].ToString();
					if (strCell == strMissingVal)
						strOldVals = strOldVals + ", 0";
					else
						strOldVals = strOldVals + ", " + strCell;
				}
				strOldVals = strOldVals + " }";
				gridChanges_[nNextChangeRow_, 7].Style.Value = strOldVals;
			}

			// Get string of new values and replace all instances of 1e35 in the new val list with 0.
			string strNewVals;
			if (objPending.NewVals == null)
				gridChanges_[nNextChangeRow_, 8].Style.Value = "0";
			else
			{
				strNewVals = "{ ";
				strCell = objPending.NewVals[0].ToString();
				if (strCell == strMissingVal)
					strNewVals = strNewVals + "0";
				else
					strNewVals = strNewVals + strCell;

				for (int i=1; i< objPending.NewVals.Length; i++)
				{
					strCell = objPending.NewVals[i].ToString();
					if (strCell == strMissingVal)
						strNewVals = strNewVals + ", 0";
					else
						strNewVals = strNewVals + ", " + strCell;
				}
				strNewVals = strNewVals + " }";
				gridChanges_[nNextChangeRow_, 8].Style.Value = strNewVals;
			}

			// Advanced only after the row is written, so the buttons' loops never reach a
			// half-filled row.
			nNextChangeRow_ = nNextChangeRow_ + 1;
		}

		private void buttonCheckAll__Click(object sender, System.EventArgs e)
		{
			int nRow;
			string strCheckedVal;

			strCheckedVal = "1";

			// "1" is the checked value that buttonChanges__Click tests for; both columns are set
			// even though one is hidden.
			for (nRow = 2; nRow < nNextChangeRow_; nRow++)
			{
				this.gridChanges_[nRow, 1].Style.Value = strCheckedVal;
				this.gridChanges_[nRow, 2].Style.Value = strCheckedVal;
			}
		}

		private void buttonUncheckAll__Click(object sender, System.EventArgs e)
		{
			int nRow;
			string strUncheckedVal;

			// Any value other than "1" counts as unchecked in buttonChanges__Click.
			strUncheckedVal = "";

			for (nRow = 2; nRow < nNextChangeRow_; nRow++)
			{
				this.gridChanges_[nRow, 1].Style.Value = strUncheckedVal;
				this.gridChanges_[nRow, 2].Style.Value = strUncheckedVal;
			}
		}

		/// <summary>
		/// ParentBinCtl must be set before this runs, since both branches dereference it. A
		/// submitted row whose object is missing or unchanged is just reset, and a row whose
		/// SubmitChange fails is skipped so its edits stay pending. The dialog closes afterwards in
		/// every mode.
		/// </summary>
		private void buttonChanges__Click(object sender, System.EventArgs e)
		{
			if (eDlgType_ == BinIpPendingChangesDlgType.SubmitChanges)
			{
				// Submit valid changes.
				for (int i=2; i < this.nNextChangeRow_; i++)
				{
					if (this.gridChanges_[i,1].Style.Value == "1")
					{
						string strCompoundI = this.gridChanges_[i,5].Style.Value;
						string strCompoundJ = this.gridChanges_[i,6].Style.Value;
						// Key is the two compound cells joined by an underscore, e.g. "12" and
						// "34" give "12_34", so lookups only succeed when AddPendingChange was
						// passed the same strings the parent uses as keys.
						GUIIPObject objSubmit = (GUIIPObject)this.parentBinCtl_.hashIpObjs[strCompoundI + "_" + strCompoundJ];
						// A pair whose values could not be stored keeps its changes.
						if (objSubmit != null && objSubmit.HasBeenUpdated && !SubmitChange(strCompoundI, strCompoundJ, objSubmit))
							continue;
						this.parentBinCtl_.ResetChanges(strCompoundI, strCompoundJ);
					}
				}
			}
			else if (eDlgType_ == BinIpPendingChangesDlgType.ClearChanges)
			{
				// Clear valid changes.
				for (int i=2; i < this.nNextChangeRow_; i++)
				{
					if (this.gridChanges_[i,2].Style.Value == "1")
					{
						string strCompoundI = this.gridChanges_[i,5].Style.Value;
						string strCompoundJ = this.gridChanges_[i,6].Style.Value;
						this.parentBinCtl_.ResetChanges(strCompoundI, strCompoundJ);
					}
				}
			}
			this.Close();
		}

		/// <summary>
		/// Stores the pair's new values through the property value manager of the databank's
		/// database: an update when the pair had stored values, otherwise an addition.
		/// </summary>
		private bool SubmitChange(string strCompoundI, string strCompoundJ, GUIIPObject objSubmit)
		{
			// The stored value's own databank is preferred; the parent control's databank is used
			// when the pair has no stored value or that value carries none.
			IDatabank iDatabank = (objSubmit.OrigIPValObj != null && objSubmit.OrigIPValObj.Databank != null) ? objSubmit.OrigIPValObj.Databank : this.parentBinCtl_.iDatabank_;
			string strParamName = this.parentBinCtl_.strParamName_;
			IPropertyValue iValue = null;
			try
			{
				// A database that does not implement ISupportsPropertyValues throws an
				// InvalidCastException here, which the catch below reports like any other failure.
				IPropertyValueManager iManager = ((ISupportsPropertyValues)iDatabank.Database).PropertyValueManager;
				// A pair with no stored value is added as new; otherwise the existing value is
				// updated with the full new array.
				if (objSubmit.OrigIPValObj == null)
					iManager.AddBinaryPropertyValue(iDatabank, strCompoundI, strCompoundJ, this.parentBinCtl_.strIdType_, strParamName,
						objSubmit.NewVals, null, null, null, null, null, ref iValue);
				else
					iManager.UpdateBinaryPropertyValue(iDatabank, strCompoundI, strCompoundJ, this.parentBinCtl_.strIdType_, strParamName,
						false, objSubmit.NewVals, null, null, null, null, null, ref iValue);
				return true;
			}
			catch (Exception ex)
			{
				// Every exception is shown to the user and turned into false, so the caller keeps
				// that pair's pending edits instead of resetting them.
				MessageBox.Show(this, "Submitting " + strParamName + " for " + strCompoundI + "/" + strCompoundJ + " failed: " + ex.Message,
					"APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
		}

		private void buttonCancel__Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Must be assigned before the changes button is used; the constructors do not set it.
		/// </summary>
		public BinaryInteractionCtl ParentBinCtl
		{
			get { return this.parentBinCtl_; }
			set { this.parentBinCtl_ = value; }
		}
	}

	/// <summary>
	/// Holds one pair's stored values, which may be null, and its edited values; arrNewVals_ stays
	/// null until the first SetVal, and nNumVals_ only sizes that array when there are no stored
	/// values.
	/// </summary>
	public class GUIIPObject
	{
		private IInteractionParameterValueObject iOrigIPValObj_ = null;
		private int nNumVals_;
		private double[] arrNewVals_ = null;

		public GUIIPObject(IInteractionParameterValueObject iOrigIPValObj, int nNumVals)
		{
			iOrigIPValObj_ = iOrigIPValObj;
			nNumVals_ = nNumVals;
		}

		public IInteractionParameterValueObject OrigIPValObj
		{
			get { return iOrigIPValObj_; }
		}

		public double[] NewVals
		{
			get { return arrNewVals_; }
		}

		/// <summary>
		/// The first edit copies the stored values, or fills nNumVals_ slots with 1e35 when there
		/// are none, then overwrites one slot; e.g. with no stored values and nNumVals_ 3,
		/// SetVal(1, 2.5) gives {1e35, 2.5, 1e35}.
		/// </summary>
		public void SetVal(int nParamNum, double dNew)
		{
			// If not initialized, new vals = old vals.
			if (arrNewVals_ == null)
			{
				if (iOrigIPValObj_ != null && iOrigIPValObj_.Parameters != null)
				{
					arrNewVals_ = new double[iOrigIPValObj_.Parameters.Length];

					for (int i = 0; i < iOrigIPValObj_.Parameters.Length; i++)
						arrNewVals_[i] = iOrigIPValObj_.Parameters[i];
				}
				else
				{
					arrNewVals_ = new double[nNumVals_];
					for (int i = 0; i < arrNewVals_.Length; i++)
						arrNewVals_[i] = 1e35;
				}
			}

			arrNewVals_[nParamNum] = dNew;
		}

		/// <summary>
		/// Before any edit it returns the stored value, or 1e35 when none exists, as not updated;
		/// after edits a slot counts as updated when there are no stored values or when it differs
		/// from the stored one.
		/// </summary>
		public void GetVal(int nParamNum, out double dVal, out bool bIsUpdated)
		{
			if (arrNewVals_ == null)
			{
				if (iOrigIPValObj_ != null && iOrigIPValObj_.Parameters != null)
				{
					dVal = iOrigIPValObj_.Parameters[nParamNum];
					bIsUpdated = false;
					return;
				}
				else
				{
					dVal = 1e35;
					bIsUpdated = false;
					return;
				}
			}

			if (iOrigIPValObj_ == null || iOrigIPValObj_.Parameters == null)
			{
				dVal = arrNewVals_[nParamNum];
				bIsUpdated = true;
				return;
			}
			
			if (iOrigIPValObj_[nParamNum] == arrNewVals_[nParamNum])
				bIsUpdated = false;
			else
				bIsUpdated = true;

			dVal = arrNewVals_[nParamNum];
		}

		/// <summary>
		/// Dropping the array makes HasBeenUpdated false and GetVal return stored values again.
		/// </summary>
		public void ClearChanges()
		{
			arrNewVals_ = null;
		}

		/// <summary>
		/// Exact double comparison, so setting a value back to its stored value makes the object
		/// unchanged again, while an edit with no stored values always counts as a change.
		/// </summary>
		public bool HasBeenUpdated
		{
			get
			{
				// no changes
				if (arrNewVals_ == null)
					return false;

				// New Values - No original values
				if (iOrigIPValObj_ == null || iOrigIPValObj_.Parameters == null)
					return true;

				// Changed Values
				for (int i = 0; i < iOrigIPValObj_.Parameters.Length; i++)
				{
					if (arrNewVals_[i] != iOrigIPValObj_.Parameters[i])
						return true;
				}

				return false;
			}
		}
	}
}
