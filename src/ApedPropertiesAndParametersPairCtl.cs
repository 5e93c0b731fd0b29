/*
 * A Windows Forms user control that lists pair parameters from a databank or a database in a grid
 * inside a group box. Each property gets one row showing its name, description, default unit,
 * element label and status. A property with several element labels also gets hidden child rows
 * beneath it, which the user opens and closes by clicking "+" or "-" in the Element label column.
 * That click handler relies on hashPropertyElements for the child row count and on
 * SetupColumnIndex for the column numbers. The constructor stores each child control's bounds as
 * fractions of the control's size, and OnResize passes them to ApedGlobal.ResizeControls.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using Stingray.Grid;

namespace BelneLia.APED.Controls
{
	public class ApedPropertiesAndParametersPairCtl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components=null;
		private System.Windows.Forms.GroupBox groupBoxPure;
		private Stingray.Grid.GridControl gridControl1;
		/// <summary>
		/// Maps a property name to the number of rows to hide or show under it: 0 with no labels, 1
		/// with one label, otherwise the label count.
		/// </summary>
		private Hashtable			hashPropertyElements= new Hashtable();
		private IApedDatabank		myApedDatabank = null;
		private IApedDatabase       myApedDatabase = null;
		/// <summary>
		/// Default column numbers match the header order written in gridControl1_GridInitialized;
		/// SetupColumnIndex reassigns them from the header text.
		/// </summary>
		private int		nName = 1;
		private int		nDescription = 2;
		private int		nUnits = 3;
		private int		nElementLabel = 4;
		private int		nStatus = 5;
		/// <summary>
		/// Header captions, also used as switch labels in SetupColumnIndex, which is why they must
		/// be constants.
		/// </summary>
		private const string sName = "Name";
		private const string sDescription = "Description";
		private const string sUnits = "Units";
		private const string sElementLabel = "Element label";
		private const string sStatus = "Status";

		// for control resizing
		System.Windows.Forms.Control.ControlCollection controls;
		/// <summary>
		/// Both lists are keyed by TabIndex, so SortedList.Add throws if two direct child controls
		/// share one.
		/// </summary>
		System.Collections.SortedList controlIndexs;
		System.Collections.SortedList controlBounds;
		/// <summary>
		/// Fractions of the control's width (left, width, right margin) and height (top, height,
		/// bottom margin), indexed in the order of the Controls collection.
		/// </summary>
		double[] controlLefts;
		double[] controlWidths;
		double[] controlRights;
		double[] controlTops;
		double[] controlHeights;
		double[] controlBottoms;

		public ApedPropertiesAndParametersPairCtl()
		{
			InitializeComponent();
			gridControl1.Initialize();
			// Runs after InitializeComponent so the designer sizes are the ones recorded as the
			// reference layout.
			SaveOrigBounds();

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

		#region save, resize orig bounds
		private void SaveOrigBounds() 
		{
			// save the control indexs first. And use the index as the key of each Hashtable
			controlIndexs = new System.Collections.SortedList();
			controlBounds = new System.Collections.SortedList();
			// save the control layout information in Dialog resize 
			controls = this.Controls;
			
			controlLefts = new double[controls.Count];
			controlWidths= new double[controls.Count];
			controlRights= new double[controls.Count];
			controlTops  = new double[controls.Count];
			controlHeights = new double[controls.Count];
			controlBottoms = new double[controls.Count];
			
			// At the designer size 520x376, groupBoxPure at (8,8) sized 504x360 gives left 8/520 ≈
			// 0.015, width 504/520 ≈ 0.969, top 8/376 ≈ 0.021 and height 360/376 ≈ 0.957.
			int w = this.Bounds.Width;
			int h = this.Bounds.Height;
			
			int i = 0;
			foreach (Control c in controls) 
			{
				int key = c.TabIndex;
				controlIndexs.Add(key, i);	// use ctl's TabIndex property as the key
				controlBounds.Add(key, c.Bounds);

				controlLefts[i]=  (double)c.Left /(double)w;
				controlWidths[i]= (double)c.Width/(double)w;
				controlRights[i]= (double)(w - c.Left - c.Width)/(double)w;

				controlTops[i]	= (double)c.Top	  /(double)h;
				controlHeights[i]=(double)c.Height/(double)h;
				controlBottoms[i]=(double)(h - c.Top    - c.Height)/(double)h;
				
				i++;
			}
		}

		private void OnResize(object sender, System.EventArgs e)
		{
			// Skips resizing until SaveOrigBounds has filled the layout arrays.
			if (controls != null) 
			{
				ApedGlobal.ResizeControls(this, controls
					, controlIndexs, controlBounds
					, controlLefts, controlWidths, controlRights
					, controlTops, controlHeights, controlBottoms);
				this.Refresh();
			}
		}	
		#endregion

		public void SetGroupBoxTitle(string title) 
		{
			groupBoxPure.Text = title;
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBoxPure = new System.Windows.Forms.GroupBox();
			this.gridControl1 = new Stingray.Grid.GridControl();
			this.groupBoxPure.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBoxPure
			// 
			this.groupBoxPure.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.groupBoxPure.Controls.Add(this.gridControl1);
			this.groupBoxPure.Location = new System.Drawing.Point(8, 8);
			this.groupBoxPure.Name = "groupBoxPure";
			this.groupBoxPure.Size = new System.Drawing.Size(504, 360);
			this.groupBoxPure.TabIndex = 0;
			this.groupBoxPure.TabStop = false;
			this.groupBoxPure.Text = "General information of pair parameters";
			this.groupBoxPure.Resize += new System.EventHandler(this.groupBoxPure_Resize);
			// 
			// gridControl1
			// 
			this.gridControl1.HierarchicalGrid = false;
			this.gridControl1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.gridControl1.ColCount = 30;
			this.gridControl1.CurrentCellDirty = false;
			this.gridControl1.DefaultColWidth = 70;
			this.gridControl1.DefaultRowHeight = 20;
			this.gridControl1.EnableUndo = true;
			this.gridControl1.FrozenCols = 0;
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
			this.gridControl1.Size = new System.Drawing.Size(488, 336);
			this.gridControl1.TabIndex = 0;
			this.gridControl1.VisibleChanged += new System.EventHandler(this.gridControl1_VisibleChanged);
			this.gridControl1.Click += new System.EventHandler(this.gridControl1_Click);
			this.gridControl1.VerticalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControl1_VerticalScroll);
			this.gridControl1.LButtonHitRowCol += new Stingray.Grid.LButtonHitRowColEventHandler(this.gridControl1_LButtonHitRowCol);
			this.gridControl1.Leave += new System.EventHandler(this.gridControl1_Leave);
			this.gridControl1.EndEditing += new Stingray.Grid.EndEditingEventHandler(this.gridControl1_EndEditing);
			this.gridControl1.StartEditing += new Stingray.Grid.StartEditingEventHandler(this.gridControl1_StartEditing);
			this.gridControl1.RButtonClickedRowCol += new Stingray.Grid.RButtonClickedRowColEventHandler(this.gridControl1_RButtonClickedRowCol);
			this.gridControl1.LButtonClickedRowCol += new Stingray.Grid.LButtonClickedRowColEventHandler(this.gridControl1_LButtonClickedRowCol);
			this.gridControl1.GridInitialized += new System.EventHandler(this.gridControl1_GridInitialized);
			this.gridControl1.Enter += new System.EventHandler(this.gridControl1_Enter);
			this.gridControl1.HorizontalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControl1_HorizontalScroll);
			this.gridControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl1_KeyDown);
			// 
			// ApedPropertiesAndParametersPairCtl
			// 
			this.Controls.Add(this.groupBoxPure);
			this.Name = "ApedPropertiesAndParametersPairCtl";
			this.Size = new System.Drawing.Size(520, 376);
			this.Click += new System.EventHandler(this.ApedPropertiesAndParametersPairCtl_Click);
			this.VisibleChanged += new System.EventHandler(this.ApedPropertiesAndParametersPairCtl_VisibleChanged);
			this.Resize += new System.EventHandler(this.OnResize);
			this.Load += new System.EventHandler(this.ApedPropertiesAndParametersPairCtl_Load);
			this.Leave += new System.EventHandler(this.ApedPropertiesAndParametersPairCtl_Leave);
			this.groupBoxPure.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region grid Copy&Paste
		//-------------------------------------------------------------------------
		private void gridControl1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Ctrl+C goes to this control's own OnKeyDown; every other key is marked handled.
			if (e.Control && e.KeyCode == System.Windows.Forms.Keys.C)
			{
				base.OnKeyDown(e);
			}
			else
			{
				// ctrl-V/Paste causes an error message popup or auto-deleting of rows
				e.Handled = true; //STOP ctrl-V/Paste!
				if (e.Control && e.KeyCode == System.Windows.Forms.Keys.V)
				{
					// Unicode text on the clipboard is kept in GlobalControl.ClipboardData before
					// the clipboard is emptied.
					if (System.Windows.Forms.Clipboard.GetDataObject() != null && System.Windows.Forms.Clipboard.GetDataObject().GetDataPresent(System.Windows.Forms.DataFormats.UnicodeText))
						GlobalControl.ClipboardData = System.Windows.Forms.Clipboard.GetDataObject().GetData(System.Windows.Forms.DataFormats.UnicodeText);

					// Runs on every Ctrl+V, with or without text, so the grid's paste finds
					// nothing to insert.
					System.Windows.Forms.Clipboard.Clear(); // prevent the crash from clipboard pasting
				}
			}
		}
		#endregion
		
		#region control level event handlers
		private void ApedPropertiesAndParametersPairCtl_Click(object sender, System.EventArgs e)
		{
		}

		private void ApedPropertiesAndParametersPairCtl_Leave(object sender, System.EventArgs e)
		{
		}

		private void ApedPropertiesAndParametersPairCtl_VisibleChanged(object sender, System.EventArgs e)
		{
		}
		#endregion

		#region grid level event handlers
		private void ApedPropertiesAndParametersPairCtl_Load(object sender, System.EventArgs e)
		{
		}

		private void gridControl1_Click(object sender, System.EventArgs e)
		{
		}

		private void gridControl1_Enter(object sender, System.EventArgs e)
		{
		}

		private void gridControl1_VisibleChanged(object sender, System.EventArgs e)
		{
		}

		private void gridControl1_StartEditing(object sender, Stingray.Grid.StartEditingEventArgs e)
		{
		}

		private void gridControl1_Leave(object sender, System.EventArgs e)
		{
		}

		private void gridControl1_RButtonClickedRowCol(object sender, Stingray.Grid.RButtonClickedRowColEventArgs e)
		{
		}

		private void gridControl1_LButtonClickedRowCol(object sender, Stingray.Grid.LButtonClickedRowColEventArgs e)
		{
			// Row 0 is the header row, so header clicks and rows outside the grid are ignored.
			if (e.Row <= 0 || e.Row > gridControl1.RowCount) return;
			
			// Refreshes the column numbers from the header captions before any cell is read.
			SetupColumnIndex();
			
			string sName = gridControl1[e.Row, nName].Style.Value.ToString();
			// Only acts in the Element label column on a row that has a name; child rows never
			// have a name written.
			if (sName != "" && gridControl1[0,e.Col].Style.Value == sElementLabel) 
			{
				if(gridControl1[e.Row, e.Col].Style.Value == "+" || gridControl1[e.Row, e.Col].Style.Value == "-")
				{
					// "+" means the children are hidden. For a property on row 4 with 3 labels, n
					// is 3 and rows 5 to 7 are shown or hidden.
					int n = (int)hashPropertyElements[sName];
					
					// switch the cell value between "+" and "-".
					if (gridControl1[e.Row, e.Col].Style.Value == "+") 
					{
						gridControl1[e.Row, e.Col].Style.Value = "-";
						gridControl1.HideRows(e.Row+1, e.Row+n, false);
					}
					else if (gridControl1[e.Row, e.Col].Style.Value == "-")
					{
						gridControl1[e.Row, e.Col].Style.Value = "+";
						gridControl1.HideRows(e.Row+1, e.Row+n, true);
					}
				}
			}
		}

		private void gridControl1_GridInitialized(object sender, System.EventArgs e)
		{
			gridControl1.Param.NumberedColHeaders = false;
			gridControl1.Param.NumberedRowHeaders = false;

			// Replaces the designer's 30x30 layout with 5 data columns plus the header column.
			gridControl1.RowCount = 2; 
			gridControl1.ColCount = 5; 
			SetGridColumnWidth();

			gridControl1[0, nName].Style.Value = sName;
			gridControl1[0, nDescription].Style.Value = sDescription;
			gridControl1[0, nUnits].Style.Value = sUnits;
			gridControl1[0, nElementLabel].Style.Value = sElementLabel;
			gridControl1[0, nStatus].Style.Value = sStatus;

			// gray the unchangeable cells first
			Range rangeCol = Stingray.Grid.Range.Cols(1, gridControl1.ColCount);
			Style styleGray = new Stingray.Grid.Style();
			styleGray.Enabled = false;
			gridControl1.SetStyleRange(rangeCol, styleGray);        
		}

		public void SetGridColumnWidth() 
		{
			// Column 0 gets 15 pixels, and columns 1 to 5 share the rest as 15%, 35%, 15%, 20% and
			// 15%. If the client width were 488, the rest would be 473, giving 70, 165, 70, 94 and
			// 70 after truncation.
			if (gridControl1.ColCount <= 0) return;
			int widthSplitter = 15;
			int widthHead  = 15;
			int widthClient= gridControl1.ClientRectangle.Right - gridControl1.ClientRectangle.Left  - widthHead;
			int width1 = (int)(widthClient*0.15);
			int width2 = (int)(widthClient*0.35);
			int width3 = (int)(widthClient*0.15);
			int width4 = (int)(widthClient*0.20);
			int width5 = (int)(widthClient*0.15);
			
			gridControl1.SetColWidth(0, 0, widthHead);
			gridControl1.SetColWidth(1, 1, width1);
			gridControl1.SetColWidth(2, 2, width2);
			gridControl1.SetColWidth(3, 3, width3);
			gridControl1.SetColWidth(4, 4, width4);
			gridControl1.SetColWidth(5, 5, width5);
		}

		private void gridControl1_EndEditing(object sender, Stingray.Grid.EndEditingEventArgs e)
		{
		}

		private void gridControl1_HorizontalScroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
		}

		private void gridControl1_VerticalScroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
		}

		private void gridControl1_LButtonHitRowCol(object sender, Stingray.Grid.LButtonHitRowColEventArgs e)
		{
		}

		private void groupBoxPure_Resize(object sender, System.EventArgs e)
		{
		}
		#endregion

		public void ShowProperties(IApedDatabank apedDatabank) 
		{
			myApedDatabank = apedDatabank;
			// PairParameters must be a SortedList or the cast throws; when it is null the grid is
			// left as it was.
			if (myApedDatabank.PairParameters != null) 
			{
				SortedList properties = (SortedList)myApedDatabank.PairParameters;
				ShowAllProperties(properties);
			}
		}

		public void ShowProperties(IApedDatabase apedDatabase) 
		{
			myApedDatabase = apedDatabase;
			if (myApedDatabase.PairParameters != null) 
			{
				SortedList properties = (SortedList)myApedDatabase.PairParameters;
				ShowAllProperties(properties);
			}
		}

		private void ShowAllProperties(SortedList properties) 
		{
			SetupColumnIndex();

			hashPropertyElements.Clear();

			// Rows from an earlier display are shown again and removed, so no old values or hidden rows remain.
			if (gridControl1.RowCount > 0)
				gridControl1.HideRows(1, gridControl1.RowCount, false);
			// The grid is emptied, then grown one property at a time by setting RowCount.
			gridControl1.RowCount = 0;

			// newly insert a property row
			int row = 1;
			string name;
			// Properties appear in the SortedList's key order.
			foreach (IApedProperty apedProperty in (IList)properties.Values) 
			{
				IProperty iProperty = (IProperty)apedProperty.Property;
					
				// save the row position of a inserted property
				int propertyRow = row;

				name = iProperty.Name.ToString();

				// form the list of element names	
				string[] elementLabels = null;
				// Starting at row 1, a property with 3 labels sets RowCount to 4, uses rows 2 to 4
				// for its labels, and the next property starts on row 5. With one label or none it
				// takes a single row.
				if (iProperty.LabelList != null && iProperty.LabelList.Length > 0) 
				{ 
					elementLabels = iProperty.LabelList;
					// newly insert the element rows.
					if (elementLabels.Length <= 1)
					{
						hashPropertyElements[name] = 1;	// store the # of hiding rows.
						gridControl1.RowCount = row;
						row ++;
					}
					else 
					{
						hashPropertyElements[name] = elementLabels.Length;	// store the # of hiding rows.
						gridControl1.RowCount = row + elementLabels.Length;
						row = row+ elementLabels.Length + 1;
					}
				} 
				else 
				{
					hashPropertyElements[name] = 0;	// store the # of hiding rows.
					gridControl1.RowCount = row;
					row ++;
				}
				
				// put in all information of the property of one grid row
				gridControl1[propertyRow, nName].Style.Value = iProperty.Name.ToString();

				if (iProperty.Description != null && iProperty.Description != "")
					gridControl1[propertyRow, nDescription].Style.Value = iProperty.Description.ToString();
                
				// display only the def_uom of the first unit type.
				if (iProperty.UnitsTypeList != null && iProperty.UnitsTypeList.Length > 0) 
				{
					IUnitRow[] values = iProperty.UnitsTypeList;
					// Only the DefaultUOM of the first unit type is shown.
					string sUOM = values[0].DefaultUOM;
				
					gridControl1[propertyRow, nUnits].Style.Value = sUOM;
				}
				
				// display the element label(s)
				if (elementLabels != null) 
				{
					if (elementLabels.Length <= 1)
					{
						// A single label is shown inline, with no child rows and no "+" marker.
						gridControl1[propertyRow, nElementLabel].Style.Value = elementLabels[0];
					}
					else 
					{
						gridControl1[propertyRow, nElementLabel].Style.Value = "+";
						// Child row i+1 gets label i. A null, empty or ApedGlobal.IsEmpty label
						// shows its 1-based position instead, so labels {"A","","C"} display as A,
						// 2, C.
						for (int i = 0; i < elementLabels.Length; i ++) 
						{
							int n = i + 1;
							int row1= propertyRow + n;
							if (elementLabels != null) 
							{
								if (elementLabels[i]!=null && elementLabels[i] != "") 
								{
									if (!ApedGlobal.IsEmpty(elementLabels[i].ToString()))
										gridControl1[row1, nElementLabel].Style.Value = elementLabels[i].ToString();
									else
										gridControl1[row1, nElementLabel].Style.Value = n.ToString();
								}
								else
									gridControl1[row1, nElementLabel].Style.Value = n.ToString();
							}
						}

						// The child rows start collapsed, which matches the "+" written in the
						// property row.
						gridControl1.HideRows(propertyRow+1, propertyRow+elementLabels.Length, true);
					}
				}
				
				gridControl1[propertyRow, nStatus].Style.Value = apedProperty.Status.ToString();

			}
		}

		// initial the grid cell's column numbers, 
		private void SetupColumnIndex() 
		{
			// Reads header columns 1 to 5. A header that matches no caption leaves that column
			// number unchanged.
			for (int col = 1; col <= 5; col ++)
			{
				switch (gridControl1[0, col].Style.Value.ToString()) 
				{
					case sName:
						nName = col;
						break;
					case sDescription:
						nDescription = col;
						break;
					case sUnits:
						nUnits = col;
						break;
					case sElementLabel:
						nElementLabel = col;
						break;
					case sStatus:
						nStatus = col;
						break;
				}
			}
		}
	}
}
