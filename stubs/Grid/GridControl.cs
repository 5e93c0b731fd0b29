// Stands in for the third-party grid control library (namespaces Stingray.*) that src/ draws with:
// the grid control. It holds the cells and their styles, paints and scrolls them, edits text cells
// through a TextBox overlay, toggles check boxes, and raises the grid events.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using GridCell = Stingray.Grid.Cell;

namespace Stingray.Grid
{
	/// <summary>
	/// A spreadsheet-like grid. Row 0 and column 0 are header cells; data rows and columns are
	/// 1-based and RowCount/ColCount count them only.
	/// </summary>
	public class GridControl : Panel, ISupportInitialize
	{
		public const int CT_CHECKBOX = (int)ControlType.CheckBox;
		public const int HORZALIGN_CENTER = (int)HorizontalAlignment.Center;

		private class Line { internal StyleData Style; internal int Size = -1; internal bool Hidden; }
		private struct Change { internal int Row, Col; internal string Old, New; }

		/// <summary>The in-cell editor; Enter, Tab and Escape reach its own key handler.</summary>
		private class EditBox : TextBox
		{
			protected override bool IsInputKey(Keys keyData)
			{
				Keys k = keyData & Keys.KeyCode;
				return k == Keys.Enter || k == Keys.Escape || k == Keys.Tab || base.IsInputKey(keyData);
			}
		}

		private static int ourInstances;
		internal static readonly StyleData ourCellDefaults = new StyleData
		{
			Value = "", TextColor = SystemColors.ControlText, Enabled = true, ReadOnly = false,
			Interior = OGBrush.OGSolidBrush(SystemColors.Window), Control = ControlType.TextBox,
			HorzAlign = HorizontalAlignment.OGAlignLeft, Borders = new CellBorders(null, null, null, null), MaxLength = 0
		};
		private static readonly StyleData ourHeaderDefaults = new StyleData
		{
			Value = "", TextColor = SystemColors.ControlText, Enabled = true, ReadOnly = false,
			Interior = OGBrush.OGSolidBrush(SystemColors.Control), Control = ControlType.TextBox,
			HorzAlign = HorizontalAlignment.Center, Borders = new CellBorders(null, null, null, null), MaxLength = 0
		};

		private readonly List<Line> myRows = new List<Line> { new Line() }, myCols = new List<Line> { new Line() };
		private Dictionary<long, StyleData> myCells = new Dictionary<long, StyleData>();
		private readonly List<List<Change>> myUndo = new List<List<Change>>(), myRedo = new List<List<Change>>();
		private int myFrozenRows, myFrozenCols, myDefaultColWidth = 70, myDefaultRowHeight = 20;
		private int myCurRow = -1, myCurCol = -1;
		private bool mySel;
		private int mySelR1, mySelC1, mySelR2, mySelC2;
		private int myDownRow = -1, myDownCol = -1;
		private bool myDownWasCurrent, myDragging;
		private bool myInitialized, myLocked, myInInit, myInUndo, myReadOnly;

		// Layout: scrollable (not frozen, not hidden) rows/columns, the scroll position in them,
		// and the rows/columns on screen with their pixel starts.
		private bool myLayoutDirty = true, myPlacing;
		private readonly List<int> myScrollRows = new List<int>(), myScrollCols = new List<int>();
		private int myVPos, myHPos;
		private readonly List<int> myShownRows = new List<int>(), myRowTops = new List<int>();
		private readonly List<int> myShownCols = new List<int>(), myColLefts = new List<int>();
		private Size myDataSize;
		private readonly VScrollBar myVBar = new VScrollBar();
		private readonly HScrollBar myHBar = new HScrollBar();

		private readonly EditBox myEditor = new EditBox();
		private bool myEditing;
		private int myEditRow, myEditCol;
		private Control myShownCustom;
		private string myCustomValue;

		public GridControl()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
				| ControlStyles.Selectable | ControlStyles.ResizeRedraw, true);
			BorderStyle = BorderStyle.FixedSingle;
			BackColor = SystemColors.AppWorkspace;
			int n = ++ourInstances;
			// The children are added to Controls only when first needed, and are uniquely named.
			myVBar.Name = "gridVScroll" + n; myHBar.Name = "gridHScroll" + n; myEditor.Name = "gridEditor" + n;
			myVBar.Visible = myHBar.Visible = myEditor.Visible = false;
			myVBar.Scroll += delegate (object s, ScrollEventArgs e) { ScrollTo(e.NewValue, myHPos, e, true); };
			myHBar.Scroll += delegate (object s, ScrollEventArgs e) { ScrollTo(myVPos, e.NewValue, e, false); };
			myVBar.LocationChanged += OnBarMoved; myVBar.SizeChanged += OnBarMoved;
			myHBar.LocationChanged += OnBarMoved; myHBar.SizeChanged += OnBarMoved;
			myEditor.BorderStyle = BorderStyle.None;
			myEditor.KeyDown += OnEditorKeyDown;
			myEditor.LostFocus += delegate { CommitEdit(); };
			Cell = new CellIndexer(this);
			ParamCore = new ParamCore(this);
		}

		#region Events
		public event EventHandler GridInitialized;
		public event EndEditingEventHandler EndEditing;
		public event StartEditingEventHandler StartEditing;
		public event LButtonClickedRowColEventHandler LButtonClickedRowCol;
		public event RButtonClickedRowColEventHandler RButtonClickedRowCol;
		public event LButtonDblClkRowColEventHandler LButtonDblClkRowCol;
		public event LButtonHitRowColEventHandler LButtonHitRowCol;
		public event ClickedButtonRowColEventHandler ClickedButtonRowCol;
		public event DeleteCellEventHandler DeleteCell;
		public event UndoEventHandler Undo;
		public event RedoEventHandler Redo;
		public event CutEventHandler Cut;
		public event CopyEventHandler Copy;
		public event PasteEventHandler Paste;
		public event ClearEventHandler Clear;
		/// <summary>Raised when the grid scrolls vertically (hides ScrollableControl.VerticalScroll).</summary>
		public new event ScrollEventHandler VerticalScroll;
		/// <summary>Raised when the grid scrolls horizontally (hides ScrollableControl.HorizontalScroll).</summary>
		public new event ScrollEventHandler HorizontalScroll;
		#endregion

		#region Properties
		/// <summary>Number of data rows (row 0, the header row, not counted). Shrinking discards rows.</summary>
		public int RowCount
		{
			get { return myRows.Count - 1; }
			set { SetLineCount(myRows, value, true); ClearUndo(); }
		}
		/// <summary>Number of data columns (column 0 not counted). Shrinking discards columns.</summary>
		public int ColCount
		{
			get { return myCols.Count - 1; }
			set { SetLineCount(myCols, value, false); ClearUndo(); }
		}
		/// <summary>Rows after row 0 that do not scroll.</summary>
		public int FrozenRows { get { return myFrozenRows; } set { myFrozenRows = Math.Max(0, value); LayoutChanged(); } }
		/// <summary>Columns after column 0 that do not scroll.</summary>
		public int FrozenCols { get { return myFrozenCols; } set { myFrozenCols = Math.Max(0, value); LayoutChanged(); } }
		public int HeaderRows { get; set; }
		public int HeaderCols { get; set; }
		public int DefaultColWidth { get { return myDefaultColWidth; } set { myDefaultColWidth = Math.Max(0, value); LayoutChanged(); } }
		public int DefaultRowHeight { get { return myDefaultRowHeight; } set { myDefaultRowHeight = Math.Max(0, value); LayoutChanged(); } }
		public bool HierarchicalGrid { get; set; }
		public bool CurrentCellDirty { get; set; }
		/// <summary>Whether user changes (typing, paste, cut, check-box toggles) are recorded for undo.</summary>
		public bool EnableUndo { get; set; } = true;
		/// <summary>When true the user cannot change cells; the program still can.</summary>
		public bool ReadOnly
		{
			get { return myReadOnly; }
			set { myReadOnly = value; if (value) { CommitEdit(); HideCustom(); } }
		}
		public Param Param { get; } = new Param();
		public ParamCore ParamCore { get; }
		/// <summary>Cell access as <c>grid.Cell[row, col]</c>.</summary>
		public CellIndexer Cell { get; }
		public GridCell this[int row, int col] { get { return get_Cell(row, col); } }
		/// <summary>The current cell, or null when there is none.</summary>
		public GridCell CurrentCell { get { return myCurRow < 0 ? null : new GridCell(this, myCurRow, myCurCol); } }
		#endregion

		#region Cell model
		private static long Key(int row, int col) { return ((long)row << 32) | (uint)col; }

		public GridCell get_Cell(int row, int col) { return new GridCell(this, row, col); }
		public GridCell GetDesignerCell(int row, int col) { return get_Cell(row, col); }

		/// <summary>The effective settings of a cell: cell, then row, then column, then defaults.</summary>
		internal StyleData Effective(int row, int col)
		{
			StyleData d = new StyleData(), s;
			if (myCells.TryGetValue(Key(row, col), out s)) d.Merge(s);
			if (row >= 0 && row < myRows.Count) d.Under(myRows[row].Style);
			if (col >= 0 && col < myCols.Count) d.Under(myCols[col].Style);
			d.Under(row == 0 || col == 0 ? ourHeaderDefaults : ourCellDefaults);
			return d;
		}

		internal string GetValue(int row, int col)
		{
			StyleData s;
			if (myCells.TryGetValue(Key(row, col), out s) && s.Value != null) return s.Value;
			if (row >= 0 && row < myRows.Count && myRows[row].Style != null && myRows[row].Style.Value != null) return myRows[row].Style.Value;
			if (col >= 0 && col < myCols.Count && myCols[col].Style != null && myCols[col].Style.Value != null) return myCols[col].Style.Value;
			return "";
		}

		/// <summary>Merges settings into a cell (outside the grid: ignored). A read-only cell takes nothing but a ReadOnly change.</summary>
		internal void WriteCell(int row, int col, StyleData change)
		{
			if (row < 0 || col < 0 || row > RowCount || col > ColCount) return;
			if (row == myCurRow && col == myCurCol) StoreCustom();
			if (Effective(row, col).ReadOnly == true)
			{
				if (change.ReadOnly == null) return;
				change = new StyleData { ReadOnly = change.ReadOnly };
			}
			StyleData s;
			if (!myCells.TryGetValue(Key(row, col), out s)) myCells[Key(row, col)] = s = new StyleData();
			s.Merge(change);
			if (change.CustomControl != null && row == myCurRow && col == myCurCol) ShowCustom();
			Inv();
		}

		/// <summary>Stores a value as the user's action does, regardless of Enabled/ReadOnly.</summary>
		private void StoreValue(int row, int col, string value, List<Change> batch)
		{
			string old = GetValue(row, col);
			if (batch != null) batch.Add(new Change { Row = row, Col = col, Old = old, New = value });
			StyleData s;
			if (!myCells.TryGetValue(Key(row, col), out s)) myCells[Key(row, col)] = s = new StyleData();
			s.Value = value;
			Inv();
		}

		private void PushUndo(List<Change> batch)
		{
			if (!EnableUndo || batch.Count == 0) return;
			myUndo.Add(batch);
			myRedo.Clear();
		}

		private void ClearUndo() { myUndo.Clear(); myRedo.Clear(); }

		/// <summary>Sets the row or column count: truncates or extends every per-line structure.</summary>
		private void SetLineCount(List<Line> lines, int count, bool rows)
		{
			count = Math.Max(0, count);
			StoreCustom();
			if (count < lines.Count - 1)
			{
				if (myEditing && (rows ? myEditRow : myEditCol) > count) CancelEdit();
				lines.RemoveRange(count + 1, lines.Count - count - 1);
				List<long> gone = new List<long>();
				foreach (long k in myCells.Keys)
					if ((rows ? (int)(k >> 32) : (int)(k & 0xffffffff)) > count) gone.Add(k);
				foreach (long k in gone) myCells.Remove(k);
				if ((rows ? myCurRow : myCurCol) > count) { HideCustom(); myCurRow = myCurCol = -1; }
			}
			while (lines.Count < count + 1) lines.Add(new Line());
			LayoutChanged();
		}

		/// <summary>Sets the row count; the redraw hint makes no difference here.</summary>
		public bool SetRowCount(int rows, RedrawFlags flags)
		{
			RowCount = rows;
			return true;
		}

		/// <summary>Inserts <paramref name="count"/> empty rows before <paramref name="beforeRow"/>.</summary>
		public bool InsertRows(int beforeRow, int count)
		{
			if (count <= 0 || beforeRow < 1 || beforeRow > RowCount + 1) return false;
			CancelEdit();
			StoreCustom();
			for (int i = 0; i < count; i++) myRows.Insert(beforeRow, new Line());
			ShiftRows(beforeRow, int.MaxValue, count);
			if (myCurRow >= beforeRow) myCurRow += count;
			mySel = false;
			ClearUndo();
			LayoutChanged();
			return true;
		}

		/// <summary>Removes rows <paramref name="fromRow"/> to <paramref name="toRow"/> inclusive.</summary>
		public bool RemoveRows(int fromRow, int toRow)
		{
			fromRow = Math.Max(1, fromRow); toRow = Math.Min(RowCount, toRow);
			if (fromRow > toRow) return false;
			CancelEdit();
			StoreCustom();
			int n = toRow - fromRow + 1;
			myRows.RemoveRange(fromRow, n);
			ShiftRows(fromRow, toRow, -n);
			if (myCurRow >= fromRow && myCurRow <= toRow) { HideCustom(); myCurRow = myCurCol = -1; }
			else if (myCurRow > toRow) myCurRow -= n;
			mySel = false;
			ClearUndo();
			LayoutChanged();
			return true;
		}

		/// <summary>Re-keys the cells: rows from..to are dropped when delta is negative, later rows move by delta.</summary>
		private void ShiftRows(int from, int to, int delta)
		{
			Dictionary<long, StyleData> cells = new Dictionary<long, StyleData>();
			foreach (KeyValuePair<long, StyleData> p in myCells)
			{
				int r = (int)(p.Key >> 32), c = (int)(p.Key & 0xffffffff);
				if (delta > 0 && r >= from) r += delta;
				else if (delta < 0 && r >= from && r <= to) continue;
				else if (delta < 0 && r > to) r += delta;
				cells[Key(r, c)] = p.Value;
			}
			myCells = cells;
		}

		/// <summary>
		/// Applies the settings a style carries. Cell ranges merge into the cells; row and column
		/// ranges go to the row/column style (rows/columns added later included) and override the
		/// same settings held by the cells in them.
		/// </summary>
		public bool SetStyleRange(Range range, Style style)
		{
			StyleData t = style.Settings;
			if (range.Kind == Range.Kinds.Cells)
			{
				for (int r = Math.Max(0, range.Top); r <= Math.Min(RowCount, range.Bottom); r++)
					for (int c = Math.Max(0, range.Left); c <= Math.Min(ColCount, range.Right); c++)
						WriteCell(r, c, t);
				return true;
			}
			bool rows = range.Kind == Range.Kinds.Rows;
			List<Line> lines = rows ? myRows : myCols;
			int from = Math.Max(0, rows ? range.Top : range.Left), to = Math.Min(lines.Count - 1, rows ? range.Bottom : range.Right);
			for (int i = from; i <= to; i++)
			{
				if (lines[i].Style == null) lines[i].Style = new StyleData();
				lines[i].Style.Merge(t);
			}
			foreach (KeyValuePair<long, StyleData> p in myCells)
			{
				int i = rows ? (int)(p.Key >> 32) : (int)(p.Key & 0xffffffff);
				if (i >= from && i <= to && p.Value.ReadOnly != true) p.Value.Strip(t);
			}
			if (myShownCustom != null) { HideCustom(); ShowCustom(); }
			Inv();
			return true;
		}

		/// <summary>Clears the values and cell-level settings in a range; the cells fall back to their row/column styles.</summary>
		public bool ClearCells(Range range)
		{
			List<long> gone = new List<long>();
			foreach (long k in myCells.Keys)
			{
				int r = (int)(k >> 32), c = (int)(k & 0xffffffff);
				bool inRows = range.Kind == Range.Kinds.Cols || (r >= range.Top && r <= range.Bottom);
				bool inCols = range.Kind == Range.Kinds.Rows || (c >= range.Left && c <= range.Right);
				if (inRows && inCols) gone.Add(k);
			}
			if (myEditing) CancelEdit();
			foreach (long k in gone) myCells.Remove(k);
			ClearUndo();
			Inv();
			return true;
		}
		#endregion

		#region Sizes and hiding
		private bool SetLines(List<Line> lines, int from, int to, Action<Line, int> set)
		{
			from = Math.Max(0, from); to = Math.Min(lines.Count - 1, to);
			for (int i = from; i <= to; i++) set(lines[i], i);
			LayoutChanged();
			return from <= to;
		}

		/// <summary>Hides (or with false shows) rows from..to inclusive.</summary>
		public bool HideRows(int fromRow, int toRow, bool hide) { return SetLines(myRows, fromRow, toRow, (l, i) => l.Hidden = hide); }
		/// <summary>Hides (or with false shows) columns from..to inclusive.</summary>
		public bool HideCols(int fromCol, int toCol, bool hide) { return SetLines(myCols, fromCol, toCol, (l, i) => l.Hidden = hide); }
		public bool IsColHidden(int col) { return col >= 0 && col < myCols.Count && myCols[col].Hidden; }
		public bool SetColWidth(int fromCol, int toCol, int width) { return SetLines(myCols, fromCol, toCol, (l, i) => l.Size = Math.Max(0, width)); }
		/// <summary>Sets columns from..to to the widths in <paramref name="widths"/>, one per column.</summary>
		public bool SetColWidth(int fromCol, int toCol, int width, int[] widths)
		{
			return SetLines(myCols, fromCol, toCol, (l, i) => l.Size = Math.Max(0, widths != null && i - fromCol < widths.Length ? widths[i - fromCol] : width));
		}
		public bool SetRowHeight(int fromRow, int toRow, int height) { return SetLines(myRows, fromRow, toRow, (l, i) => l.Size = Math.Max(0, height)); }

		private int RowHeight(int r) { Line l = myRows[r]; return l.Hidden ? 0 : l.Size >= 0 ? l.Size : myDefaultRowHeight; }
		private int ColWidth(int c) { Line l = myCols[c]; return l.Hidden ? 0 : l.Size >= 0 ? l.Size : c == 0 ? 30 : myDefaultColWidth; }
		#endregion

		#region Initialization and update
		/// <summary>Raises GridInitialized (synchronously).</summary>
		public void Initialize()
		{
			myInitialized = true;
			GridInitialized?.Invoke(this, EventArgs.Empty);
			LayoutChanged();
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if (!myInitialized) Initialize();
		}

		void ISupportInitialize.BeginInit() { myInInit = true; }
		void ISupportInitialize.EndInit() { myInInit = false; LayoutChanged(); }

		/// <summary>Turns repainting on cell changes off or on; returns the previous state.</summary>
		public bool LockUpdate(bool lockUpdate)
		{
			bool old = myLocked;
			myLocked = lockUpdate;
			if (!lockUpdate) Inv();
			return old;
		}

		/// <summary>Registers a control (a ComboBox) that edits the cells whose style names it.</summary>
		public CellControl RegisterControl(Control control)
		{
			control.Visible = false;
			if (control.Parent != this) Controls.Add(control);
			return new CellControl(control);
		}

		private void Inv()
		{
			if (!myLocked && !myInInit && IsHandleCreated && !InvokeRequired) Invalidate();
		}

		private void LayoutChanged() { myLayoutDirty = true; Inv(); }

		private void OnBarMoved(object sender, EventArgs e) { if (!myPlacing) LayoutChanged(); }

		protected override void OnResize(EventArgs e) { LayoutChanged(); base.OnResize(e); }
		#endregion

		#region Layout
		private void EnsureLayout()
		{
			if (!myLayoutDirty) return;
			myLayoutDirty = false;
			int fixedH = 0, fixedW = 0, scrollH = 0, scrollW = 0;
			myScrollRows.Clear(); myScrollCols.Clear();
			for (int r = 0; r < myRows.Count; r++)
				if (r <= myFrozenRows) fixedH += RowHeight(r);
				else if (!myRows[r].Hidden) { myScrollRows.Add(r); scrollH += RowHeight(r); }
			for (int c = 0; c < myCols.Count; c++)
				if (c <= myFrozenCols) fixedW += ColWidth(c);
				else if (!myCols[c].Hidden) { myScrollCols.Add(c); scrollW += ColWidth(c); }
			Size client = ClientSize;
			int vw = SystemInformation.VerticalScrollBarWidth, hh = SystemInformation.HorizontalScrollBarHeight;
			bool needV = false, needH = false;
			for (int pass = 0; pass < 2; pass++)
			{
				needV = fixedH + scrollH > client.Height - (needH ? hh : 0);
				needH = fixedW + scrollW > client.Width - (needV ? vw : 0);
			}
			myDataSize = new Size(Math.Max(0, client.Width - (needV ? vw : 0)), Math.Max(0, client.Height - (needH ? hh : 0)));
			myPlacing = true;
			try
			{
				myVPos = SetBar(myVBar, needV, myScrollRows, myDataSize.Height - fixedH, myVPos, RowHeight,
					new Rectangle(client.Width - vw, 0, vw, myDataSize.Height));
				myHPos = SetBar(myHBar, needH, myScrollCols, myDataSize.Width - fixedW, myHPos, ColWidth,
					new Rectangle(0, client.Height - hh, myDataSize.Width, hh));
			}
			finally { myPlacing = false; }
			Place(myRows, myFrozenRows, myScrollRows, myVPos, myDataSize.Height, RowHeight, myShownRows, myRowTops);
			Place(myCols, myFrozenCols, myScrollCols, myHPos, myDataSize.Width, ColWidth, myShownCols, myColLefts);
			PlaceOverlays();
		}

		/// <summary>Sets up a scroll bar over the scrollable lines; returns the clamped position.</summary>
		private int SetBar(ScrollBar bar, bool need, List<int> lines, int room, int pos, Func<int, int> size, Rectangle bounds)
		{
			if (!need)
			{
				bar.Visible = false;
				return 0;
			}
			// The last position is the first line from which all the remaining lines fit.
			int last = lines.Count, sum = 0;
			while (last > 0 && sum + size(lines[last - 1]) <= room) sum += size(lines[--last]);
			last = Math.Min(last, Math.Max(0, lines.Count - 1));
			int fit = Math.Max(1, lines.Count - last);
			pos = Math.Max(0, Math.Min(pos, last));
			if (bar.Parent == null) Controls.Add(bar);
			bar.Bounds = bounds;
			bar.Minimum = 0;
			bar.Maximum = last + fit - 1;
			bar.LargeChange = fit;
			bar.SmallChange = 1;
			bar.Value = pos;
			bar.Visible = true;
			return pos;
		}

		private static void Place(List<Line> lines, int frozen, List<int> scroll, int pos, int limit, Func<int, int> size, List<int> shown, List<int> starts)
		{
			shown.Clear(); starts.Clear();
			int at = 0;
			for (int i = 0; i <= frozen && i < lines.Count; i++)
				if (!lines[i].Hidden && at < limit) { shown.Add(i); starts.Add(at); at += size(i); }
			for (int k = pos; k < scroll.Count && at < limit; k++) { shown.Add(scroll[k]); starts.Add(at); at += size(scroll[k]); }
		}

		/// <summary>The on-screen rectangle of a cell, or Rectangle.Empty when it is not shown.</summary>
		private Rectangle CellRect(int row, int col)
		{
			EnsureLayout();
			int i = myShownRows.IndexOf(row), j = myShownCols.IndexOf(col);
			if (i < 0 || j < 0) return Rectangle.Empty;
			return new Rectangle(myColLefts[j], myRowTops[i], ColWidth(col), RowHeight(row));
		}

		private bool HitTest(Point p, out int row, out int col)
		{
			EnsureLayout();
			row = col = -1;
			for (int i = 0; i < myShownRows.Count; i++)
				if (p.Y >= myRowTops[i] && p.Y < myRowTops[i] + RowHeight(myShownRows[i])) row = myShownRows[i];
			for (int j = 0; j < myShownCols.Count; j++)
				if (p.X >= myColLefts[j] && p.X < myColLefts[j] + ColWidth(myShownCols[j])) col = myShownCols[j];
			return row >= 0 && col >= 0 && p.X < myDataSize.Width && p.Y < myDataSize.Height;
		}

		private void PlaceOverlays()
		{
			if (myEditing)
			{
				Rectangle rc = CellRect(myEditRow, myEditCol);
				int h = myEditor.PreferredHeight;
				myEditor.Bounds = rc.IsEmpty ? new Rectangle(-1000, -1000, 10, h) : new Rectangle(rc.X + 2, rc.Y + Math.Max(1, (rc.Height - h) / 2), Math.Max(4, rc.Width - 4), Math.Min(h, rc.Height - 1));
			}
			if (myShownCustom != null)
			{
				Rectangle rc = CellRect(myCurRow, myCurCol);
				if (rc.IsEmpty) HideCustom();
				else myShownCustom.Bounds = new Rectangle(rc.X, rc.Y, rc.Width, myShownCustom.Height);
			}
		}

		/// <summary>Scrolls so that a cell is on screen (frozen cells always are).</summary>
		private void ScrollIntoView(int row, int col)
		{
			EnsureLayout();
			int v = FitPos(myScrollRows, row, myVPos, myDataSize.Height - FixedSize(myRows, myFrozenRows, RowHeight), RowHeight);
			int h = FitPos(myScrollCols, col, myHPos, myDataSize.Width - FixedSize(myCols, myFrozenCols, ColWidth), ColWidth);
			if (v != myVPos) ScrollTo(v, myHPos, new ScrollEventArgs(ScrollEventType.ThumbPosition, myVPos, v, ScrollOrientation.VerticalScroll), true);
			if (h != myHPos) ScrollTo(myVPos, h, new ScrollEventArgs(ScrollEventType.ThumbPosition, myHPos, h, ScrollOrientation.HorizontalScroll), false);
		}

		private static int FixedSize(List<Line> lines, int frozen, Func<int, int> size)
		{
			int s = 0;
			for (int i = 0; i <= frozen && i < lines.Count; i++) s += size(i);
			return s;
		}

		private static int FitPos(List<int> scroll, int line, int pos, int room, Func<int, int> size)
		{
			int k = scroll.IndexOf(line);
			if (k < 0) return pos;
			if (k < pos) return k;
			int first = k, sum = size(line);
			while (first > 0 && sum + size(scroll[first - 1]) <= room) sum += size(scroll[--first]);
			return Math.Max(pos, first);
		}

		private void ScrollTo(int vpos, int hpos, ScrollEventArgs e, bool vertical)
		{
			CommitEdit();
			HideCustom();
			myVPos = Math.Max(0, vpos); myHPos = Math.Max(0, hpos);
			myLayoutDirty = true;
			EnsureLayout();
			Invalidate();
			if (vertical) VerticalScroll?.Invoke(this, e);
			else HorizontalScroll?.Invoke(this, e);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			EnsureLayout();
			if (myVBar.Visible)
			{
				int v = Math.Max(0, Math.Min(myVPos - e.Delta / 40, myVBar.Maximum - myVBar.LargeChange + 1));
				if (v != myVPos) ScrollTo(v, myHPos, new ScrollEventArgs(e.Delta > 0 ? ScrollEventType.SmallDecrement : ScrollEventType.SmallIncrement, myVPos, v, ScrollOrientation.VerticalScroll), true);
			}
			base.OnMouseWheel(e);
		}
		#endregion

		#region Painting
		protected override void OnPaint(PaintEventArgs e)
		{
			// Mono paints at once when a scroll bar is hidden during layout, before the shown lines are placed.
			if (myPlacing) { BeginInvoke(new MethodInvoker(Inv)); return; }
			EnsureLayout();
			Graphics g = e.Graphics;
			using (Pen line = new Pen(Color.LightGray), headerLine = new Pen(SystemColors.ControlDark))
			using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
			{
				format.LineAlignment = StringAlignment.Center;
				format.Trimming = StringTrimming.EllipsisCharacter;
				g.SetClip(new Rectangle(Point.Empty, myDataSize));
				for (int i = 0; i < myShownRows.Count; i++)
					for (int j = 0; j < myShownCols.Count; j++)
					{
						int r = myShownRows[i], c = myShownCols[j];
						Rectangle rc = new Rectangle(myColLefts[j], myRowTops[i], ColWidth(c), RowHeight(r));
						if (rc.Width > 0 && rc.Height > 0 && rc.IntersectsWith(e.ClipRectangle))
							PaintCell(g, r, c, rc, r == 0 || c == 0 ? headerLine : line, format);
					}
				Rectangle cur = myCurRow >= 0 ? CellRect(myCurRow, myCurCol) : Rectangle.Empty;
				if (!cur.IsEmpty)
					using (Pen frame = new Pen(SystemColors.WindowFrame, 2))
						g.DrawRectangle(frame, cur.X + 1, cur.Y + 1, cur.Width - 2, cur.Height - 2);
				g.ResetClip();
			}
			base.OnPaint(e);
		}

		private void PaintCell(Graphics g, int r, int c, Rectangle rc, Pen line, StringFormat format)
		{
			StyleData s = Effective(r, c);
			using (SolidBrush back = new SolidBrush(s.Interior.ForeColor)) g.FillRectangle(back, rc);
			if (mySel && r > 0 && c > 0 && InSelection(r, c) && !(r == myCurRow && c == myCurCol))
				using (SolidBrush tint = new SolidBrush(Color.FromArgb(70, SystemColors.Highlight))) g.FillRectangle(tint, rc);
			if (s.IsCheckBox)
			{
				int size = Math.Min(13, Math.Min(rc.Width, rc.Height) - 2);
				if (size > 4)
				{
					ButtonState state = s.Value == "1" ? ButtonState.Checked : s.Value == "2" ? ButtonState.Checked | ButtonState.Inactive : ButtonState.Normal;
					if (s.Enabled != true) state |= ButtonState.Inactive;
					if (s.Control != ControlType.CheckBox3D) state |= ButtonState.Flat;
					int x = s.HorzAlign == HorizontalAlignment.Center ? rc.X + (rc.Width - size) / 2 : rc.X + 3;
					ControlPaint.DrawCheckBox(g, x, rc.Y + (rc.Height - size) / 2, size, size, state);
				}
			}
			else
			{
				string text = s.Value;
				if (text.Length == 0 && r == 0 && c > 0 && Param.NumberedColHeaders) text = c.ToString();
				if (text.Length == 0 && c == 0 && r > 0 && Param.NumberedRowHeaders) text = r.ToString();
				if (text.Length > 0)
				{
					format.Alignment = s.HorzAlign == HorizontalAlignment.Center ? StringAlignment.Center : StringAlignment.Near;
					using (SolidBrush fore = new SolidBrush(s.TextColor.Value))
						g.DrawString(text, Font, fore, new RectangleF(rc.X + 2, rc.Y, rc.Width - 4, rc.Height), format);
				}
			}
			g.DrawLine(line, rc.Right - 1, rc.Top, rc.Right - 1, rc.Bottom - 1);
			g.DrawLine(line, rc.Left, rc.Bottom - 1, rc.Right - 1, rc.Bottom - 1);
			CellBorders b = s.Borders;
			DrawBorder(g, b.Left, rc.Left, rc.Top, rc.Left, rc.Bottom - 1);
			DrawBorder(g, b.Top, rc.Left, rc.Top, rc.Right - 1, rc.Top);
			DrawBorder(g, b.Right, rc.Right - 1, rc.Top, rc.Right - 1, rc.Bottom - 1);
			DrawBorder(g, b.Bottom, rc.Left, rc.Bottom - 1, rc.Right - 1, rc.Bottom - 1);
		}

		private static void DrawBorder(Graphics g, OGPen pen, int x1, int y1, int x2, int y2)
		{
			if (pen == null || pen.Width <= 0) return;
			using (Pen p = new Pen(pen.Color, pen.Width)) g.DrawLine(p, x1, y1, x2, y2);
		}
		#endregion

		#region Current cell, selection and custom controls
		private bool InSelection(int r, int c)
		{
			return r >= Math.Min(mySelR1, mySelR2) && r <= Math.Max(mySelR1, mySelR2) && c >= Math.Min(mySelC1, mySelC2) && c <= Math.Max(mySelC1, mySelC2);
		}

		internal void SelectCell(GridCell cell)
		{
			mySel = cell != null;
			if (cell != null) { mySelR1 = mySelR2 = cell.Row; mySelC1 = mySelC2 = cell.Col; }
			Inv();
		}

		private bool CanBeCurrent(int r, int c)
		{
			return r > 0 && c > 0 && r <= RowCount && c <= ColCount && !myRows[r].Hidden && !myCols[c].Hidden && Effective(r, c).Enabled == true;
		}

		/// <summary>Whether the user may type into a cell.</summary>
		private bool IsEditable(int r, int c)
		{
			if (myReadOnly || !CanBeCurrent(r, c)) return false;
			StyleData s = Effective(r, c);
			return s.ReadOnly != true && s.Control != ControlType.Static && !s.IsCheckBox && s.CustomControl == null;
		}

		private void SetCurrent(int r, int c)
		{
			if (r != myCurRow || c != myCurCol)
			{
				CommitEdit();
				HideCustom();
				myCurRow = r; myCurCol = c;
				Inv();
			}
			ShowCustom();
		}

		/// <summary>Shows the registered control of the current cell over it, set to the cell value.</summary>
		private void ShowCustom()
		{
			if (myCurRow < 0 || myReadOnly) return;
			StyleData s = Effective(myCurRow, myCurCol);
			if (s.CustomControl == null || s.Enabled != true || s.ReadOnly == true) return;
			Control ctl = s.CustomControl.Control;
			Rectangle rc = CellRect(myCurRow, myCurCol);
			if (rc.IsEmpty) return;
			if (myShownCustom != null && myShownCustom != ctl) HideCustom();
			myShownCustom = ctl;
			myCustomValue = s.Value;
			ctl.Bounds = new Rectangle(rc.X, rc.Y, rc.Width, ctl.Height);
			ComboBox combo = ctl as ComboBox;
			if (combo != null)
			{
				for (int i = 0; i < combo.Items.Count; i++)
					if (Convert.ToString(combo.Items[i]) == s.Value)
					{
						if (combo.SelectedIndex != i) combo.SelectedIndex = i;
						break;
					}
			}
			else ctl.Text = s.Value;
			myCustomValue = CustomValue(ctl);
			ctl.Visible = true;
			ctl.BringToFront();
		}

		private static string CustomValue(Control ctl)
		{
			ComboBox combo = ctl as ComboBox;
			return combo != null ? Convert.ToString(combo.SelectedItem) : ctl.Text;
		}

		/// <summary>
		/// Stores the choice made in the shown control into its cell, as the editor stores typed
		/// text, and raises EndEditing: before the control is hidden and before rows, columns or
		/// the cell's style change.
		/// </summary>
		private void StoreCustom()
		{
			if (myShownCustom == null || myCurRow > RowCount || myCurCol > ColCount) return;
			string value = CustomValue(myShownCustom);
			if (value == myCustomValue) return;
			myCustomValue = value;
			if (value == GetValue(myCurRow, myCurCol)) return;
			List<Change> batch = new List<Change>();
			StoreValue(myCurRow, myCurCol, value, batch);
			PushUndo(batch);
			EndEditing?.Invoke(this, new EndEditingEventArgs(myCurRow, myCurCol));
		}

		private void HideCustom()
		{
			if (myShownCustom == null) return;
			StoreCustom();
			Control ctl = myShownCustom;
			myShownCustom = null;
			bool focused = ctl.ContainsFocus;
			ctl.Visible = false;
			if (focused) Focus();
		}

		private void MoveCurrent(int dr, int dc)
		{
			if (myCurRow < 0) return;
			int r = myCurRow + dr, c = myCurCol + dc;
			while (r >= 1 && c >= 1 && r <= RowCount && c <= ColCount)
			{
				if (CanBeCurrent(r, c))
				{
					SetCurrent(r, c);
					mySel = false;
					ScrollIntoView(r, c);
					return;
				}
				r += dr; c += dc;
			}
		}
		#endregion

		#region Editing
		private void BeginEdit(string typed)
		{
			if (myEditing || myCurRow < 0 || !IsEditable(myCurRow, myCurCol)) return;
			ScrollIntoView(myCurRow, myCurCol);
			if (CellRect(myCurRow, myCurCol).IsEmpty) return;
			StyleData s = Effective(myCurRow, myCurCol);
			myEditRow = myCurRow; myEditCol = myCurCol;
			StartEditing?.Invoke(this, new StartEditingEventArgs(myEditRow, myEditCol));
			if (myEditor.Parent == null) Controls.Add(myEditor);
			myEditor.Font = Font;
			myEditor.MaxLength = s.MaxLength > 0 ? s.MaxLength.Value : 32767;
			myEditor.TextAlign = s.HorzAlign == HorizontalAlignment.Center ? System.Windows.Forms.HorizontalAlignment.Center : System.Windows.Forms.HorizontalAlignment.Left;
			myEditor.ForeColor = s.TextColor.Value;
			myEditor.BackColor = s.Interior.ForeColor;
			myEditor.Text = typed ?? s.Value;
			myEditing = true;
			PlaceOverlays();
			myEditor.Visible = true;
			myEditor.BringToFront();
			myEditor.Focus();
			if (typed != null) myEditor.Select(myEditor.Text.Length, 0);
			else myEditor.SelectAll();
		}

		/// <summary>Ends an edit: a changed text is stored first, then EndEditing is raised.</summary>
		private void CommitEdit()
		{
			if (!myEditing) return;
			myEditing = false;
			string text = myEditor.Text;
			HideEditor();
			if (myEditRow > RowCount || myEditCol > ColCount || text == GetValue(myEditRow, myEditCol)) return;
			List<Change> batch = new List<Change>();
			StoreValue(myEditRow, myEditCol, text, batch);
			PushUndo(batch);
			EndEditing?.Invoke(this, new EndEditingEventArgs(myEditRow, myEditCol));
		}

		private void CancelEdit()
		{
			if (!myEditing) return;
			myEditing = false;
			HideEditor();
		}

		private void HideEditor()
		{
			bool focused = myEditor.Focused;
			myEditor.Visible = false;
			if (focused) Focus();
			Inv();
		}

		private void OnEditorKeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Enter: CommitEdit(); break;
				case Keys.Escape: CancelEdit(); break;
				case Keys.Tab: CommitEdit(); MoveCurrent(0, e.Shift ? -1 : 1); break;
				case Keys.Up: CommitEdit(); MoveCurrent(-1, 0); break;
				case Keys.Down: CommitEdit(); MoveCurrent(1, 0); break;
				default: return;
			}
			e.Handled = true;
			e.SuppressKeyPress = true;
		}
		#endregion

		#region Mouse and keyboard
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (!Focused) Focus();
			CommitEdit();
			int r, c;
			myDownRow = myDownCol = -1;
			if (HitTest(e.Location, out r, out c))
			{
				myDownRow = r; myDownCol = c;
				myDownWasCurrent = r == myCurRow && c == myCurCol;
				if (CanBeCurrent(r, c)) SetCurrent(r, c);
				if (e.Button == MouseButtons.Left)
				{
					SelectAt(r, c, (ModifierKeys & Keys.Shift) != 0);
					myDragging = true;
					LButtonHitRowCol?.Invoke(this, new LButtonHitRowColEventArgs(r, c, e.Location));
				}
			}
			base.OnMouseDown(e);
		}

		/// <summary>Selection on a click: a header selects its column, its row or the whole table.</summary>
		private void SelectAt(int r, int c, bool extend)
		{
			Selections s = Param.Selections;
			if (r == 0 && c == 0) { if (s.EnableSelectTable) SetSel(1, 1, RowCount, ColCount); }
			else if (r == 0) { if (s.EnableSelectCol) SetSel(1, extend && mySel ? mySelC1 : c, RowCount, c); }
			else if (c == 0) { if (s.EnableSelectRow) SetSel(extend && mySel ? mySelR1 : r, 1, r, ColCount); }
			else if (extend && mySel && s.EnableSelectShift) { mySelR2 = r; mySelC2 = c; Inv(); }
			else if (s.EnableSelectCell) SetSel(r, c, r, c);
			else mySel = false;
		}

		private void SetSel(int r1, int c1, int r2, int c2)
		{
			mySel = true; mySelR1 = r1; mySelC1 = c1; mySelR2 = r2; mySelC2 = c2;
			Inv();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			int r, c;
			if (myDragging && e.Button == MouseButtons.Left && mySel && Param.Selections.EnableSelectMultiple && myDownRow > 0 && myDownCol > 0
				&& HitTest(e.Location, out r, out c) && r > 0 && c > 0 && (r != mySelR2 || c != mySelC2))
			{
				mySelR2 = r; mySelC2 = c;
				Inv();
			}
			base.OnMouseMove(e);
		}

		/// <summary>
		/// A click (down and up on one cell): LButtonClickedRowCol with the old value, then the
		/// check-box toggle and ClickedButtonRowCol with the new value, then the MouseUp event.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			myDragging = false;
			int r, c;
			if (myDownRow >= 0 && HitTest(e.Location, out r, out c) && r == myDownRow && c == myDownCol)
			{
				if (e.Button == MouseButtons.Left)
				{
					LButtonClickedRowCol?.Invoke(this, new LButtonClickedRowColEventArgs(r, c, e.Location));
					if (ToggleCheckBox(r, c)) ClickedButtonRowCol?.Invoke(this, new ClickedButtonRowColEventArgs(r, c));
					else if (myDownWasCurrent && r == myCurRow && c == myCurCol) BeginEdit(null);
				}
				else if (e.Button == MouseButtons.Right)
					RButtonClickedRowCol?.Invoke(this, new RButtonClickedRowColEventArgs(r, c, e.Location));
			}
			myDownRow = myDownCol = -1;
			base.OnMouseUp(e);
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			int r, c;
			if (e.Button == MouseButtons.Left && HitTest(e.Location, out r, out c))
			{
				LButtonDblClkRowCol?.Invoke(this, new LButtonDblClkRowColEventArgs(r, c, e.Location));
				if (r == myCurRow && c == myCurCol) BeginEdit(null);
			}
			base.OnMouseDoubleClick(e);
		}

		/// <summary>Toggles an enabled check box the user clicked: "1" becomes "0", anything else "1".</summary>
		private bool ToggleCheckBox(int r, int c)
		{
			if (myReadOnly || r > RowCount || c > ColCount) return false;
			StyleData s = Effective(r, c);
			if (!s.IsCheckBox || s.Enabled != true || s.ReadOnly == true) return false;
			List<Change> batch = new List<Change>();
			StoreValue(r, c, s.Value == "1" ? "0" : "1", batch);
			PushUndo(batch);
			return true;
		}

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right: return true;
			}
			return base.IsInputKey(keyData);
		}

		/// <summary>The grid's own key commands run only when no KeyDown handler marked the key handled.</summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Handled) return;
			bool done = true;
			if (e.Control)
				switch (e.KeyCode)
				{
					case Keys.C: OnCopy(); break;
					case Keys.V: if (!myReadOnly) OnPaste(); break;
					case Keys.X: if (!myReadOnly) DoCut(); break;
					case Keys.Z: if (!myReadOnly) OnUndo(); break;
					case Keys.Y: if (!myReadOnly) DoRedo(); break;
					default: done = false; break;
				}
			else
				switch (e.KeyCode)
				{
					case Keys.Up: MoveCurrent(-1, 0); break;
					case Keys.Down: MoveCurrent(1, 0); break;
					case Keys.Left: MoveCurrent(0, -1); break;
					case Keys.Right: MoveCurrent(0, 1); break;
					case Keys.F2: case Keys.Enter: BeginEdit(null); break;
					case Keys.Delete: if (!myReadOnly) DoDelete(); break;
					default: done = false; break;
				}
			if (done) e.Handled = true;
		}

		/// <summary>Typed characters start editing the current cell (even when KeyDown was handled).</summary>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (e.Handled || char.IsControl(e.KeyChar) || myCurRow < 0 || !IsEditable(myCurRow, myCurCol)) return;
			BeginEdit(e.KeyChar.ToString());
			e.Handled = true;
		}
		#endregion

		#region Clipboard, undo and delete
		/// <summary>The selection, or the current cell when nothing is selected; false when neither.</summary>
		private bool Block(out int r1, out int c1, out int r2, out int c2)
		{
			if (mySel)
			{
				r1 = Math.Max(0, Math.Min(mySelR1, mySelR2)); r2 = Math.Min(RowCount, Math.Max(mySelR1, mySelR2));
				c1 = Math.Max(0, Math.Min(mySelC1, mySelC2)); c2 = Math.Min(ColCount, Math.Max(mySelC1, mySelC2));
			}
			else { r1 = r2 = myCurRow; c1 = c2 = myCurCol; }
			return r1 >= 0 && c1 >= 0 && r1 <= r2 && c1 <= c2;
		}

		private void CopyBlock()
		{
			int r1, c1, r2, c2;
			if (!Block(out r1, out c1, out r2, out c2)) return;
			StringBuilder sb = new StringBuilder();
			for (int r = r1; r <= r2; r++)
			{
				if (myRows[r].Hidden) continue;
				bool first = true;
				for (int c = c1; c <= c2; c++)
				{
					if (myCols[c].Hidden) continue;
					if (!first) sb.Append('\t');
					sb.Append(GetValue(r, c));
					first = false;
				}
				sb.Append("\r\n");
			}
			try
			{
				if (sb.ToString().Trim().Length > 0) Clipboard.SetText(sb.ToString());
			}
			catch (System.Runtime.InteropServices.ExternalException) { }
		}

		/// <summary>Copies the selection (or the current cell) to the clipboard as tab-separated text and raises Copy.</summary>
		public void OnCopy()
		{
			CommitEdit();
			CopyBlock();
			Copy?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Raises Paste, then writes the clipboard's tab-separated text from the current cell on,
		/// growing RowCount/ColCount as needed, then raises one EndEditing for the current cell.
		/// </summary>
		public void OnPaste()
		{
			CommitEdit();
			Paste?.Invoke(this, EventArgs.Empty);
			int r0 = myCurRow > 0 ? myCurRow : 1, c0 = myCurCol > 0 ? myCurCol : 1;
			string text = "";
			try { if (Clipboard.ContainsText()) text = Clipboard.GetText(); }
			catch (System.Runtime.InteropServices.ExternalException) { }
			List<Change> batch = new List<Change>();
			if (text.Length > 0)
			{
				string[] lines = text.Replace("\r\n", "\n").Split('\n');
				int n = lines.Length > 1 && lines[lines.Length - 1].Length == 0 ? lines.Length - 1 : lines.Length;
				for (int i = 0; i < n; i++)
				{
					string[] values = lines[i].Split('\t');
					if (r0 + i > RowCount) SetLineCount(myRows, r0 + i, true);
					if (c0 + values.Length - 1 > ColCount) SetLineCount(myCols, c0 + values.Length - 1, false);
					for (int j = 0; j < values.Length; j++) StoreValue(r0 + i, c0 + j, values[j], batch);
				}
			}
			PushUndo(batch);
			EndEditing?.Invoke(this, new EndEditingEventArgs(r0, c0));
		}

		private void DoCut()
		{
			CommitEdit();
			CopyBlock();
			Cut?.Invoke(this, EventArgs.Empty);
			int r1, c1, r2, c2;
			if (!Block(out r1, out c1, out r2, out c2)) return;
			List<Change> batch = new List<Change>();
			for (int r = r1; r <= r2; r++)
				for (int c = c1; c <= c2; c++)
					if (IsEditable(r, c)) StoreValue(r, c, "", batch);
			PushUndo(batch);
			EndEditing?.Invoke(this, new EndEditingEventArgs(myCurRow > 0 ? myCurRow : r1, myCurCol > 0 ? myCurCol : c1));
		}

		/// <summary>Raises Undo, then takes back the last user change, then raises one EndEditing for the current cell.</summary>
		public void OnUndo()
		{
			if (myInUndo) return;
			myInUndo = true;
			try
			{
				CommitEdit();
				Undo?.Invoke(this, EventArgs.Empty);
				Replay(myUndo, myRedo, true);
			}
			finally { myInUndo = false; }
		}

		private void DoRedo()
		{
			if (myInUndo) return;
			myInUndo = true;
			try
			{
				Redo?.Invoke(this, EventArgs.Empty);
				Replay(myRedo, myUndo, false);
			}
			finally { myInUndo = false; }
		}

		private void Replay(List<List<Change>> from, List<List<Change>> to, bool back)
		{
			if (from.Count > 0)
			{
				List<Change> batch = from[from.Count - 1];
				from.RemoveAt(from.Count - 1);
				for (int i = 0; i < batch.Count; i++)
				{
					Change ch = batch[back ? batch.Count - 1 - i : i];
					if (ch.Row <= RowCount && ch.Col <= ColCount) StoreValue(ch.Row, ch.Col, back ? ch.Old : ch.New, null);
				}
				to.Add(batch);
			}
			EndEditing?.Invoke(this, new EndEditingEventArgs(myCurRow > 0 ? myCurRow : 1, myCurCol > 0 ? myCurCol : 1));
		}

		/// <summary>The Delete key: DeleteCell per editable cell (CanDelete = false keeps it), then Clear.</summary>
		private void DoDelete()
		{
			int r1, c1, r2, c2;
			if (!Block(out r1, out c1, out r2, out c2)) return;
			List<Change> batch = new List<Change>();
			for (int r = r1; r <= r2; r++)
				for (int c = c1; c <= c2; c++)
				{
					if (!IsEditable(r, c)) continue;
					DeleteCellEventArgs a = new DeleteCellEventArgs(r, c);
					DeleteCell?.Invoke(this, a);
					if (a.CanDelete && GetValue(r, c).Length > 0) StoreValue(r, c, "", batch);
				}
			PushUndo(batch);
			Clear?.Invoke(this, EventArgs.Empty);
		}
		#endregion
	}
}
