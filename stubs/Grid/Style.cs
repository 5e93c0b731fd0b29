// Stands in for the third-party grid control library (namespaces Stingray.*) that src/ draws with:
// cell styles and cell handles.
using System.Drawing;

namespace Stingray.Grid
{
	/// <summary>The settings of a cell, row, column or template; null means "not set here".</summary>
	internal class StyleData
	{
		internal string Value;
		internal Color? TextColor;
		internal bool? Enabled, ReadOnly;
		internal OGBrush Interior;
		internal ControlType? Control;
		internal HorizontalAlignment? HorzAlign;
		internal CellBorders Borders;
		internal CellControl CustomControl;
		internal int? MaxLength;
		internal string Formula;

		/// <summary>Copies the fields set in <paramref name="s"/> over this one.</summary>
		internal void Merge(StyleData s)
		{
			if (s == null) return;
			if (s.Value != null) Value = s.Value;
			if (s.TextColor != null) TextColor = s.TextColor;
			if (s.Enabled != null) Enabled = s.Enabled;
			if (s.ReadOnly != null) ReadOnly = s.ReadOnly;
			if (s.Interior != null) Interior = s.Interior;
			if (s.Control != null) Control = s.Control;
			if (s.HorzAlign != null) HorzAlign = s.HorzAlign;
			if (s.Borders != null) Borders = s.Borders;
			if (s.CustomControl != null) CustomControl = s.CustomControl;
			if (s.MaxLength != null) MaxLength = s.MaxLength;
			if (s.Formula != null) Formula = s.Formula;
		}

		/// <summary>Fills the fields not set here from <paramref name="s"/>.</summary>
		internal void Under(StyleData s)
		{
			if (s == null) return;
			Value = Value ?? s.Value; TextColor = TextColor ?? s.TextColor; Enabled = Enabled ?? s.Enabled;
			ReadOnly = ReadOnly ?? s.ReadOnly; Interior = Interior ?? s.Interior; Control = Control ?? s.Control;
			HorzAlign = HorzAlign ?? s.HorzAlign; Borders = Borders ?? s.Borders;
			CustomControl = CustomControl ?? s.CustomControl; MaxLength = MaxLength ?? s.MaxLength; Formula = Formula ?? s.Formula;
		}

		/// <summary>Unsets here every field that <paramref name="s"/> sets (a row/column style then shows through).</summary>
		internal void Strip(StyleData s)
		{
			if (s.Value != null) Value = null;
			if (s.TextColor != null) TextColor = null;
			if (s.Enabled != null) Enabled = null;
			if (s.ReadOnly != null) ReadOnly = null;
			if (s.Interior != null) Interior = null;
			if (s.Control != null) Control = null;
			if (s.HorzAlign != null) HorzAlign = null;
			if (s.Borders != null) Borders = null;
			if (s.CustomControl != null) CustomControl = null;
			if (s.MaxLength != null) MaxLength = null;
			if (s.Formula != null) Formula = null;
		}

		internal bool IsCheckBox
		{
			get { return Control == ControlType.CheckBox || Control == ControlType.CheckBox3D || Control == ControlType.CheckBoxAutoSize || Control == ControlType.CheckBoxWithText; }
		}
	}

	/// <summary>
	/// A cell style. Made with <c>new Style()</c> it is a template that carries only what was set
	/// (for SetStyleRange); got from a cell it is a live view: getters give the effective setting
	/// (cell, row, column, default) and setters write the cell at once.
	/// </summary>
	public class Style
	{
		private readonly GridControl myGrid;
		private readonly int myRow, myCol;
		private readonly StyleData myData;

		public Style() { myData = new StyleData(); }
		internal Style(GridControl grid, int row, int col) { myGrid = grid; myRow = row; myCol = col; }

		/// <summary>What this style carries: a template's own settings, or a cell's effective ones.</summary>
		internal StyleData Settings { get { return myData ?? myGrid.Effective(myRow, myCol); } }
		private StyleData Eff
		{
			get
			{
				if (myGrid != null) return myGrid.Effective(myRow, myCol);
				StyleData d = new StyleData();
				d.Merge(myData);
				d.Under(GridControl.ourCellDefaults);
				return d;
			}
		}

		private void Set(StyleData change)
		{
			if (myGrid == null) myData.Merge(change);
			else myGrid.WriteCell(myRow, myCol, change);
		}

		/// <summary>The cell text; "" when unset. The stored string instance comes back unchanged.</summary>
		public string Value
		{
			get { return myGrid == null ? myData.Value ?? "" : myGrid.GetValue(myRow, myCol); }
			set { Set(new StyleData { Value = value ?? "" }); }
		}
		public Color TextColor { get { return Eff.TextColor.Value; } set { Set(new StyleData { TextColor = value }); } }
		public bool Enabled { get { return Eff.Enabled.Value; } set { Set(new StyleData { Enabled = value }); } }
		public bool ReadOnly { get { return Eff.ReadOnly.Value; } set { Set(new StyleData { ReadOnly = value }); } }
		public OGBrush Interior { get { return Eff.Interior; } set { Set(new StyleData { Interior = value }); } }
		public ControlType Control { get { return Eff.Control.Value; } set { Set(new StyleData { Control = value }); } }
		public HorizontalAlignment HorzAlign { get { return Eff.HorzAlign.Value; } set { Set(new StyleData { HorzAlign = value }); } }
		public CellBorders Borders { get { return Eff.Borders; } set { Set(new StyleData { Borders = value }); } }
		public CellControl CustomControl { get { return Eff.CustomControl; } set { Set(new StyleData { CustomControl = value }); } }
		public int MaxLength { get { return Eff.MaxLength.Value; } set { Set(new StyleData { MaxLength = value }); } }
	}

	/// <summary>A handle on one cell of a grid.</summary>
	public class Cell
	{
		private readonly GridControl myGrid;
		internal Cell(GridControl grid, int row, int col) { myGrid = grid; Row = row; Col = col; }
		public int Row { get; }
		public int Col { get; }

		/// <summary>The live style of the cell; assigning a template merges the settings it carries.</summary>
		public Style Style
		{
			get { return new Style(myGrid, Row, Col); }
			set { if (value != null) myGrid.WriteCell(Row, Col, value.Settings); }
		}

		/// <summary>The designer's formula text of the cell (kept, not evaluated).</summary>
		public string Formula
		{
			get { return myGrid.Effective(Row, Col).Formula ?? ""; }
			set { myGrid.WriteCell(Row, Col, new StyleData { Formula = value ?? "" }); }
		}

		/// <summary>Selects just this cell, or clears the grid's selection.</summary>
		public void Select(bool select) { myGrid.SelectCell(select ? this : null); }
	}

	/// <summary>The indexed cell access <c>grid.Cell[row, col]</c>.</summary>
	public class CellIndexer
	{
		private readonly GridControl myGrid;
		internal CellIndexer(GridControl grid) { myGrid = grid; }
		public Cell this[int row, int col] { get { return myGrid.get_Cell(row, col); } }
	}

	/// <summary>The grid's core parameters, reached as <c>grid.ParamCore.Cell[row, col]</c>.</summary>
	public class ParamCore
	{
		internal ParamCore(GridControl grid) { Cell = new CellIndexer(grid); }
		public CellIndexer Cell { get; }
	}
}

namespace Stingray { internal static class NamespaceMarker { } }
namespace Stingray.Utilities { internal static class NamespaceMarker { } }
namespace Stingray.Grid.Print { internal static class NamespaceMarker { } }
namespace Stingray.Grid.Designtime { internal static class NamespaceMarker { } }
