// Stands in for the third-party grid control library (namespaces Stingray.*) that src/ draws with:
// the small supporting types (enums, brushes, pens, ranges, parameters, event arguments, delegates).
using System;
using System.Drawing;

namespace Stingray.Grid
{
	/// <summary>How a cell is shown and edited. CheckBox is 52516, the value src/ casts from.</summary>
	public enum ControlType
	{
		TextBox = 52512, Static = 52513, CheckBox = 52516, CheckBox3D = 52523, CheckBoxAutoSize = 52530, CheckBoxWithText = 52531
	}

	/// <summary>Horizontal text alignment in a cell (1 is centred).</summary>
	public enum HorizontalAlignment { OGAlignLeft = 0, Center = 1 }

	/// <summary>Repaint hint of SetRowCount.</summary>
	public enum RedrawFlags { Smart, ChangeGrid }

	/// <summary>Dash style of a border pen.</summary>
	public enum BorderDashStyle { OGDashStyleSolid }

	/// <summary>A solid fill colour of a cell.</summary>
	public class OGBrush
	{
		private readonly Color myColor;
		private OGBrush(Color color) { myColor = color; }
		/// <summary>A solid brush; ForeColor gives back the very Color passed in.</summary>
		public static OGBrush OGSolidBrush(Color color) { return new OGBrush(color); }
		public Color ForeColor { get { return myColor; } }
	}

	/// <summary>A border line of a cell.</summary>
	public class OGPen
	{
		public OGPen(BorderDashStyle style, Color color, int width) { Style = style; Color = color; Width = width; }
		internal BorderDashStyle Style { get; }
		internal Color Color { get; }
		internal int Width { get; }
	}

	/// <summary>The four border pens of a cell; a null pen draws nothing.</summary>
	public class CellBorders
	{
		public CellBorders(OGPen left, OGPen top, OGPen right, OGPen bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
		public OGPen Left { get; }
		public OGPen Top { get; }
		public OGPen Right { get; }
		internal OGPen Bottom { get; }
	}

	/// <summary>A control registered with a grid to edit cells whose style names it.</summary>
	public class CellControl
	{
		internal CellControl(System.Windows.Forms.Control control) { Control = control; }
		internal System.Windows.Forms.Control Control { get; }
	}

	/// <summary>A block of cells, whole rows or whole columns (rows/columns added later included).</summary>
	public class Range
	{
		internal enum Kinds { Cells, Rows, Cols }
		internal Kinds Kind;
		internal int Top, Left, Bottom, Right;
		private Range(Kinds kind, int top, int left, int bottom, int right) { Kind = kind; Top = top; Left = left; Bottom = bottom; Right = right; }
		public static Range Cells(int top, int left, int bottom, int right) { return new Range(Kinds.Cells, Math.Min(top, bottom), Math.Min(left, right), Math.Max(top, bottom), Math.Max(left, right)); }
		public static Range Cell(int row, int col) { return Cells(row, col, row, col); }
		public static Range Rows(int from, int to) { return new Range(Kinds.Rows, Math.Min(from, to), 0, Math.Max(from, to), 0); }
		public static Range Row(int row) { return Rows(row, row); }
		public static Range Cols(int from, int to) { return new Range(Kinds.Cols, 0, Math.Min(from, to), 0, Math.Max(from, to)); }
		public static Range Col(int col) { return Cols(col, col); }
	}

	/// <summary>Which selections the mouse and keyboard may make.</summary>
	public class Selections
	{
		public bool EnableSelectCell { get; set; } = true;
		public bool EnableSelectCol { get; set; } = true;
		public bool EnableSelectKeyboard { get; set; } = true;
		public bool EnableSelectMultiple { get; set; } = true;
		public bool EnableSelectRow { get; set; } = true;
		public bool EnableSelectShift { get; set; } = true;
		public bool EnableSelectTable { get; set; } = true;
	}

	/// <summary>Grid parameters: header numbering, sorting flag and selection modes.</summary>
	public class Param
	{
		public bool NumberedColHeaders { get; set; } = true;
		public bool NumberedRowHeaders { get; set; } = true;
		public bool EnableHorizontalSorting { get; set; }
		public Selections Selections { get; } = new Selections();
	}

	/// <summary>Arguments naming one cell.</summary>
	public class CellEventArgs : EventArgs
	{
		public CellEventArgs(int row, int col) { Row = row; Col = col; }
		public int Row { get; }
		public int Col { get; }
	}

	/// <summary>Raised after the new text of an edited cell is stored.</summary>
	public class EndEditingEventArgs : CellEventArgs
	{
		public EndEditingEventArgs(int row, int col) : base(row, col) { }
		public bool IsValid { get; } = true;
	}

	public class StartEditingEventArgs : CellEventArgs { public StartEditingEventArgs(int row, int col) : base(row, col) { } }
	public class ClickedButtonRowColEventArgs : CellEventArgs { public ClickedButtonRowColEventArgs(int row, int col) : base(row, col) { } }

	/// <summary>A mouse action on a cell; Point is in grid client coordinates.</summary>
	public class ButtonClickedRowColEventArgs : CellEventArgs
	{
		public ButtonClickedRowColEventArgs(int row, int col, Point point) : base(row, col) { Point = point; }
		public Point Point { get; }
	}
	public class LButtonClickedRowColEventArgs : ButtonClickedRowColEventArgs { public LButtonClickedRowColEventArgs(int r, int c, Point p) : base(r, c, p) { } }
	public class RButtonClickedRowColEventArgs : ButtonClickedRowColEventArgs { public RButtonClickedRowColEventArgs(int r, int c, Point p) : base(r, c, p) { } }
	public class LButtonDblClkRowColEventArgs : ButtonClickedRowColEventArgs { public LButtonDblClkRowColEventArgs(int r, int c, Point p) : base(r, c, p) { } }
	public class LButtonHitRowColEventArgs : ButtonClickedRowColEventArgs { public LButtonHitRowColEventArgs(int r, int c, Point p) : base(r, c, p) { } }

	/// <summary>Raised before a cell is cleared by the Delete key; CanDelete = false keeps it.</summary>
	public class DeleteCellEventArgs : CellEventArgs
	{
		public DeleteCellEventArgs(int row, int col) : base(row, col) { }
		public bool CanDelete { get; set; } = true;
	}

	public delegate void EndEditingEventHandler(object sender, EndEditingEventArgs e);
	public delegate void StartEditingEventHandler(object sender, StartEditingEventArgs e);
	public delegate void LButtonClickedRowColEventHandler(object sender, LButtonClickedRowColEventArgs e);
	public delegate void RButtonClickedRowColEventHandler(object sender, RButtonClickedRowColEventArgs e);
	public delegate void LButtonDblClkRowColEventHandler(object sender, LButtonDblClkRowColEventArgs e);
	public delegate void LButtonHitRowColEventHandler(object sender, LButtonHitRowColEventArgs e);
	public delegate void ClickedButtonRowColEventHandler(object sender, ClickedButtonRowColEventArgs e);
	public delegate void DeleteCellEventHandler(object sender, DeleteCellEventArgs e);
	public delegate void UndoEventHandler(object sender, EventArgs e);
	public delegate void RedoEventHandler(object sender, EventArgs e);
	public delegate void CutEventHandler(object sender, EventArgs e);
	public delegate void CopyEventHandler(object sender, EventArgs e);
	public delegate void PasteEventHandler(object sender, EventArgs e);
	public delegate void ClearEventHandler(object sender, EventArgs e);
}
