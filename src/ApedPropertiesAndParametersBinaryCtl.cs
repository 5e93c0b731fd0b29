/*
 * A Windows Forms user control that shows the binary parameters of a databank or database in a
 * Stingray grid inside a group box. Each property gets one summary row, and a property with
 * several element labels also gets hidden child rows beneath it. ShowProperties keeps the source
 * and passes its sorted parameter list to ShowAllProperties, which clears the grid, lays out the
 * rows and records each property's element count in hashPropertyElements. A left click on a "+" or
 * "-" cell in the Element label column reads that count to show or hide the child rows. Column
 * positions are found from the header titles written by gridControl1_GridInitialized, so that
 * header row has to exist before either path runs.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Apen Pure component properties and parameters control.
	/// </summary>
	public class ApedPropertiesAndParametersBinaryCtl : System.Windows.Forms.UserControl
	{
		#region Member variables

		private System.ComponentModel.Container components = null;

		// Databank and Database
		private IApedDatabank myApedDatabank = null;
		private IApedDatabase myApedDatabase = null;

		// Other columns
		private System.Collections.Hashtable hashPropertyElements = new Hashtable();

		#region Added for resizing of ctl
		private System.Windows.Forms.Control.ControlCollection controls = null;
		private System.Collections.SortedList controlIndexs = null;
		private System.Collections.SortedList controlBounds = null;										  
		private double[] controlLefts = null;
		private double[] controlWidths = null;
		private double[] controlRights = null;
		private double[] controlTops = null;
		private double[] controlHeights = null;
		private double[] controlBottoms = null;

		/// <summary>
		/// Records each direct child's position as fractions of this control's size, which OnResize
		/// hands to ApedGlobal.ResizeControls. For example, the 504-wide group box at left 8 in a
		/// 520-wide control gives left 8/520, width 504/520 and right 8/520. Only groupBoxPure is a
		/// direct child, because the grid is added to the group box. The sorted lists are keyed by
		/// TabIndex, and SortedList.Add throws if two children share one.
		/// </summary>
		private void SaveOrigBounds()
		{
			controlIndexs = new System.Collections.SortedList();
			controlBounds = new System.Collections.SortedList();
			controls = Controls;
			
			controlLefts = new double[controls.Count];
			controlWidths = new double[controls.Count];
			controlRights = new double[controls.Count];
			controlTops = new double[controls.Count];
			controlHeights = new double[controls.Count];
			controlBottoms = new double[controls.Count];

			int iWidth = this.Bounds.Width; 
			int iHeight = this.Bounds.Height;

			int i = 0;
			foreach(Control c in controls)
			{
				int iTabIndex = c.TabIndex;
				// controlIndexs maps a tab index to the slot in the ratio arrays. This is needed
				// because the arrays follow enumeration order, while controlBounds is sorted by
				// tab order.
				controlIndexs.Add(iTabIndex, i);
				controlBounds.Add(iTabIndex, c.Bounds);      // sorted on tab order
				controlLefts[i] = (double)(c.Left) / iWidth;
				controlWidths[i] = (double)(c.Width) / iWidth;
				controlRights[i] = (double)(iWidth - c.Left - c.Width) / iWidth;
				controlTops[i] = (double)(c.Top) / iHeight;
				controlHeights[i] = (double)(c.Height) / iHeight;
				controlBottoms[i] = (double)(iHeight - c.Top - c.Height) / iHeight;
				i += 1;
			}
		}

		/// <summary>
		/// controls stays null until SaveOrigBounds runs at the end of the constructor, so a resize
		/// before that is skipped.
		/// </summary>
		private void OnResize(object sender, System.EventArgs e)
		{
			// Scale components
			if (controls != null)
			{
				ApedGlobal.ResizeControls(this, controls, controlIndexs, controlBounds,
					controlLefts, controlWidths, controlRights,
					controlTops, controlHeights, controlBottoms);

				Refresh();
			}
		}
			
		#endregion 

		#endregion

		private System.Windows.Forms.GroupBox groupBoxPure;

		// Binary parameter title
		private const string sName = "Name";
		private const string sDescription = "Description";
		private const string sUnits = "Units";
		private const string sElementLabel = "Element label";
		private const string sStatus = "Status";

		// The order in the initial Grid
		private int nName = 1;
		private int nDescription = 2;
		private int nUnits = 3;
		private int nElementLabel = 4;
		private int nStatus = 5;

		private Stingray.Grid.GridControl gridControl1;
		
		public void SetGroupBoxTitle(string title)
		{
			groupBoxPure.Text = title;
		}


		/// <summary>
		/// SaveOrigBounds must come after InitializeComponent so that it captures the designer
		/// sizes of the child controls.
		/// </summary>
		public ApedPropertiesAndParametersBinaryCtl()
		{
			InitializeComponent();
			gridControl1.Initialize();
			SaveOrigBounds();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				components?.Dispose();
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
			this.groupBoxPure = new System.Windows.Forms.GroupBox();
			this.gridControl1 = new Stingray.Grid.GridControl();
			this.groupBoxPure.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBoxPure
			// 
			this.groupBoxPure.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxPure.Controls.Add(this.gridControl1);
			this.groupBoxPure.Location = new System.Drawing.Point(8, 8);
			this.groupBoxPure.Name = "groupBoxPure";
			this.groupBoxPure.Size = new System.Drawing.Size(504, 360);
			this.groupBoxPure.TabIndex = 0;
			this.groupBoxPure.TabStop = false;
			this.groupBoxPure.Text = "General information of binary parameters";
			this.groupBoxPure.Resize += new System.EventHandler(this.groupBoxPure_Resize);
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
			// ApedPropertiesAndParametersBinaryCtl
			// 
			this.Controls.Add(this.groupBoxPure);
			this.Name = "ApedPropertiesAndParametersBinaryCtl";
			this.Size = new System.Drawing.Size(520, 376);
			this.Click += new System.EventHandler(this.ApedPropertiesAndParametersBinaryCtl_Click);
			this.VisibleChanged += new System.EventHandler(this.ApedPropertiesAndParametersBinaryCtl_VisibleChanged);
			this.Resize += new System.EventHandler(this.OnResize);
			this.Load += new System.EventHandler(this.ApedPropertiesAndParametersBinaryCtl_Load);
			this.Leave += new System.EventHandler(this.ApedPropertiesAndParametersBinaryCtl_Leave);
			this.groupBoxPure.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Data operation functions
		/// <summary>
		/// Ctrl+C goes to this control's base OnKeyDown and is left unhandled. Every other key is
		/// marked handled. Ctrl+V also copies any Unicode text into GlobalControl.ClipboardData and
		/// then empties the system clipboard.
		/// </summary>
		private void gridControl1_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.C)
            {
                base.OnKeyDown(e);
				return;
			}

			e.Handled = true;

			if (e.Control && (e.KeyCode == Keys.V))
			{
				if (Clipboard.GetDataObject() != null && Clipboard.GetDataObject().GetDataPresent(DataFormats.UnicodeText))
				{
					GlobalControl.ClipboardData = Clipboard.GetDataObject().GetData(DataFormats.UnicodeText);
				}

				Clipboard.Clear();
			}
		}

	    #endregion

		#region Event handlers for form

		private void ApedPropertiesAndParametersBinaryCtl_Click(object sender, System.EventArgs e)
		{
		}

		private void ApedPropertiesAndParametersBinaryCtl_Leave(object sender, System.EventArgs e)
		{
		}

		private void ApedPropertiesAndParametersBinaryCtl_VisibleChanged(object sender, System.EventArgs e)
		{
			
		}

		private void ApedPropertiesAndParametersBinaryCtl_Load(object sender, System.EventArgs e)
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

		/// <summary>
		/// Clicks on the header row (row 0) or beyond RowCount are ignored. Example: a property
		/// with three labels at row 4 shows "+". Clicking that cell sets it to "-" and unhides rows
		/// 5 to 7, and a second click hides them again.
		/// </summary>
		private void gridControl1_LButtonClickedRowCol(object sender, Stingray.Grid.LButtonClickedRowColEventArgs e)
		{
			if (e.Row <= 0 || e.Row > gridControl1.RowCount)
				return;

			SetupColumnIndex();
			
			string sPropertyName  = gridControl1[e.Row, nName].Style.Value.ToString();

			if (sPropertyName != "" && gridControl1[0, e.Col].Style.Value == sElementLabel)
			{
				if (gridControl1[e.Row, e.Col].Style.Value == "+" || gridControl1[e.Row, e.Col].Style.Value == "-")
				{
					// Unboxes the count that ShowAllProperties stored under this property's name,
					// which gives how many rows follow the summary row.
					int numElement = (int)hashPropertyElements[sPropertyName];

					// Expand
					if (gridControl1[e.Row, e.Col].Style.Value == "+")
					{
						gridControl1[e.Row, e.Col].Style.Value = "-";
						gridControl1.HideRows(e.Row + 1, e.Row + numElement, false);
					}
					// Shrink
					else if (gridControl1[e.Row, e.Col].Style.Value == "-")
					{
						gridControl1[e.Row, e.Col].Style.Value = "+";
						gridControl1.HideRows(e.Row + 1, e.Row + numElement, true);
					}
				}
			}
        }

		/// <summary>
		/// Shrinks the grid to 2 rows and 5 columns, then writes the titles into header row 0 at
		/// the starting column positions. It also turns off Enabled for columns 1 through 5.
		/// </summary>
		private void gridControl1_GridInitialized(object sender, System.EventArgs e)
		{
			gridControl1.Param.NumberedColHeaders = false;
			gridControl1.Param.NumberedRowHeaders = false;

			gridControl1.RowCount = 2;
		    gridControl1.ColCount = 5;
			SetGridColumnWidth();

			gridControl1[0, nName].Style.Value = sName;
			gridControl1[0, nDescription].Style.Value = sDescription;
			gridControl1[0, nUnits].Style.Value = sUnits;
			gridControl1[0,nElementLabel].Style.Value = sElementLabel;
			gridControl1[0,nStatus].Style.Value = sStatus;

			Stingray.Grid.Range ar = Stingray.Grid.Range.Cols(1, gridControl1.ColCount);
			Stingray.Grid.Style stl = new Stingray.Grid.Style();
			stl.Enabled = false;
			gridControl1.SetStyleRange(ar, stl);
        }
	
		/// <summary>
		/// Splits the client width, less the row header, by position into 15, 35, 15, 20 and 15
		/// percent for columns 1 to 5. Example: a width of 488 gives a view width of 473, so the
		/// columns are 70, 165, 70, 94 and 70 wide after truncation.
		/// </summary>
		public void SetGridColumnWidth()
		{
			if (gridControl1.ColCount <= 0)
				return;

			int nHSBarWidth = 15;
            int rowHeaderWidth = 15;
			int viewWidth = (gridControl1.ClientRectangle.Right - gridControl1.ClientRectangle.Left) - rowHeaderWidth;
			
            // Calculate width by percent
			int widthRep = (int)(viewWidth * 0.15);
			int widthName = (int)(viewWidth * 0.35);
			int widthUnits = (int)(viewWidth * 0.15);			
			int widthElementLabel = (int)(viewWidth * 0.20);
			int widthStatus = (int)(viewWidth * 0.15);

			gridControl1.SetColWidth(0, 0, rowHeaderWidth);
			gridControl1.SetColWidth(1, 1, widthRep);
			gridControl1.SetColWidth(2, 2, widthName);
			gridControl1.SetColWidth(3, 3, widthUnits);
			gridControl1.SetColWidth(4, 4, widthElementLabel);
			gridControl1.SetColWidth(5, 5, widthStatus);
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


		#region Data access functions

		// Used to print properties
		public void ShowProperties(IApedDatabank apedDatabank)
		{
			// Throws if apedDatabank is null. It also throws an InvalidCastException if
			// BinaryParameters is not a SortedList.
			myApedDatabank = apedDatabank;

			if (myApedDatabank.BinaryParameters != null)
			{
				SortedList aBinaryParameters = (SortedList)myApedDatabank.BinaryParameters;	
			    ShowAllProperties(aBinaryParameters);
			}
		}	

	
		public void ShowProperties(IApedDatabase apedDatabase)
		{			
			// Same flow as the databank overload. The database is kept in its own field, and the
			// other field is left as it was.
			myApedDatabase = apedDatabase;

			if (myApedDatabase.BinaryParameters != null)
			{
				SortedList aBinaryParameters = (SortedList)myApedDatabase.BinaryParameters;	
				ShowAllProperties(aBinaryParameters);
			}
		}

		/// <summary>
		/// Rows are filled in the key order of the SortedList. RowCount is set for each property so
		/// that it ends at that property's last row. Example: A with no labels goes to row 1. B
		/// with three labels goes to row 2, with child rows 3 to 5, and RowCount becomes 5. C with
		/// one label goes to row 6, and the final RowCount is 6.
		/// </summary>
		private void ShowAllProperties(SortedList binaryParameters)
		{
			SetupColumnIndex();
			// Values and hidden rows left from an earlier fill are cleared first.
			if (gridControl1.RowCount >= 1)
			{
				gridControl1.HideRows(1, gridControl1.RowCount, false);
				for (int r = 1; r <= gridControl1.RowCount; r++)
				{
					for (int c = 1; c <= gridControl1.ColCount; c++)
					{
						gridControl1[r, c].Style.Value = "";
					}
				}
			}
			hashPropertyElements.Clear();
			int nRow = 1;

			foreach (IApedProperty apedProperty in binaryParameters.Values)
			{
				// The cast throws if Property is not an IProperty.
				IProperty typeProperty = (IProperty)apedProperty.Property;
				int startRow = nRow;
				string[] labels = null;

				if (typeProperty.LabelList != null && typeProperty.LabelList.Length > 0)
				{
					labels = typeProperty.LabelList;

					// Scalar property with vector value
					if (labels.Length <= 1)
					{
						// For a single label, the label is written in the summary row itself, so
						// no child row is reserved.
						hashPropertyElements[typeProperty.Name] = 1;
						gridControl1.RowCount = nRow;
						nRow+= 1;
					}
					// General property with nonscalar value(s)
					else
					{
						hashPropertyElements[typeProperty.Name] = labels.Length;
						// One summary row plus one row per label.
						gridControl1.RowCount = nRow + labels.Length;
						nRow+= (labels.Length + 1);
					}
				}
				else
				{
					hashPropertyElements[typeProperty.Name] = 0;
					gridControl1.RowCount = nRow;
					nRow+= 1;
				}

				gridControl1[startRow, nName].Style.Value = typeProperty.Name.ToString();
			
				if (typeProperty.Description != null && typeProperty.Description != "")
				{
					gridControl1[startRow, nDescription].Style.Value = typeProperty.Description.ToString();
				}
				
				if (typeProperty.UnitsTypeList != null && typeProperty.UnitsTypeList.Length > 0)
				{
					IUnitRow[] units = typeProperty.UnitsTypeList;
					// Only the first entry's default unit of measure is shown.
					string strDefaultUOM = units[0].DefaultUOM;

					gridControl1[startRow, nUnits].Style.Value = strDefaultUOM;
				}

			

				if (labels != null)
				{ 
					// Scalar property with vector value
					if (labels.Length <= 1)
					{
						gridControl1[startRow, nElementLabel].Style.Value = labels[0];
					}
						// Nonscalar property
					else
					{
						gridControl1[startRow, nElementLabel].Style.Value = "+";

						for (int i = 0; i < labels.Length; i++)
						{
							// The child row for label i is startRow + i + 1. A label that is null,
							// empty, or reported empty by ApedGlobal.IsEmpty is shown as its
							// 1-based position. For example, labels {"x", "", null} give "x", "2"
							// and "3".
							int numElement = i + 1;
							int newRow = startRow + numElement;

							if (labels != null)
							{
								if (labels[i] != null && labels[i] != "")
								{
									if (!ApedGlobal.IsEmpty(labels[i].ToString()))
									{
										gridControl1[newRow, nElementLabel].Style.Value = labels[i].ToString();
									}
									else
									{
										gridControl1[newRow, nElementLabel].Style.Value = numElement.ToString();
									}
								}
								else
								{
									gridControl1[newRow, nElementLabel].Style.Value = numElement.ToString();
								}
							}
                        }
								
						// Child rows start collapsed, which matches the "+" set in the summary
						// row.
						gridControl1.HideRows(startRow + 1, startRow + labels.Length, true);
					}
				}
			
				gridControl1[startRow, nStatus].Style.Value = apedProperty.Status.ToString();
			}
		}


		#region Setup column index
		/// <summary>
		/// Scans header columns 1 to 5 and points each index at the column whose title matches. A
		/// title that is not found keeps its earlier index, and a duplicate title takes the last
		/// column. A null header value makes ToString throw.
		/// </summary>
		private void SetupColumnIndex()
		{
			// Find the column index by the title
			for (int i = 1; i <= 5; i++)
			{
				switch (gridControl1[0, i].Style.Value.ToString())
				{
					case sName:
						nName = i;
						break;
					case sDescription:
						nDescription = i;
						break;
					case sUnits:
						nUnits = i;
						break;
					case sElementLabel:
						nElementLabel = i;
						break;
					case sStatus:
						nStatus = i;
						break;
					default:
						break;
				}
			}

		}
		#endregion

		#endregion
	}
}
