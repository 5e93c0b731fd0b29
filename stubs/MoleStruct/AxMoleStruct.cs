// Stands in for AxMOLESTRUCTLib.AxMoleStruct, the ActiveX molecular-structure viewer (Mono cannot
// host ActiveX): a plain control that holds an MDL molfile (V2000), draws its atoms and bonds and
// imports / saves .mol files, with the members and events the compound pages use.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace AxMOLESTRUCTLib
{
	/// <summary>Arguments of AfterImportStructure (no handler reads any).</summary>
	public class _DMoleStructEvents_AfterImportStructureEvent { }

	/// <summary>Arguments of AfterSaveStructure (no handler reads any).</summary>
	public class _DMoleStructEvents_AfterSaveStructureEvent { }

	public delegate void _DMoleStructEvents_AfterImportStructureEventHandler(object sender, _DMoleStructEvents_AfterImportStructureEvent e);
	public delegate void _DMoleStructEvents_AfterSaveStructureEventHandler(object sender, _DMoleStructEvents_AfterSaveStructureEvent e);

	/// <summary>
	/// Molecular-structure viewer. The Import button reads a .mol file and raises
	/// AfterImportStructure; the Save button writes the held molfile to a .mol file and raises
	/// AfterSaveStructure; a click on the drawing raises AfterClick.
	/// </summary>
	public class AxMoleStruct : UserControl
	{
		public event _DMoleStructEvents_AfterImportStructureEventHandler AfterImportStructure;
		public event _DMoleStructEvents_AfterSaveStructureEventHandler AfterSaveStructure;
		public event EventHandler AfterClick;

		private Button myImportButton;
		private Button mySaveButton;
		private bool mybImport = true;
		private bool mybSave = true;
		private string myMolfile = "";
		private PointF[] myAtoms = new PointF[0];
		private string[] mySymbols = new string[0];
		private int[][] myBonds = new int[0][];

		public AxMoleStruct()
		{
			myImportButton = new Button();
			myImportButton.Text = "Import...";
			myImportButton.Size = new Size(72, 23);
			myImportButton.Visible = false;
			myImportButton.Click += new EventHandler(myImportButton_Click);
			mySaveButton = new Button();
			mySaveButton.Text = "Save...";
			mySaveButton.Size = new Size(72, 23);
			mySaveButton.Visible = false;
			mySaveButton.Click += new EventHandler(mySaveButton_Click);
			Controls.Add(myImportButton);
			Controls.Add(mySaveButton);
			BackColor = Color.White;
			BorderStyle = BorderStyle.FixedSingle;
			SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		/// <summary>Shows the Import and Save buttons along the bottom edge.</summary>
		public void SetupForAped()
		{
			myImportButton.Visible = true;
			mySaveButton.Visible = true;
			LayoutButtons();
			UpdateButtons();
		}

		/// <summary>Enables importing a structure (first) and saving the shown one (second).</summary>
		public void SetApedButtons(bool bImport, bool bSave)
		{
			mybImport = bImport;
			mybSave = bSave;
			UpdateButtons();
		}

		/// <summary>Loads and shows a molfile; an unreadable text shows nothing but is still held.</summary>
		public void GetMoleStructFromString(string molfile)
		{
			myMolfile = molfile == null ? "" : molfile;
			try
			{
				Parse(myMolfile);
			}
			catch (FormatException)
			{
				myAtoms = new PointF[0];
				mySymbols = new string[0];
				myBonds = new int[0][];
			}
			UpdateButtons();
			Invalidate();
		}

		/// <summary>The molfile held, "" when none.</summary>
		public string GetMoleFileString()
		{
			return myMolfile;
		}

		/// <summary>Reads a .mol file (FormatException if it is no V2000 molfile), shows it and raises AfterImportStructure.</summary>
		public void ImportStructure(string path)
		{
			string text = File.ReadAllText(path);
			Parse(text);
			myMolfile = text;
			UpdateButtons();
			Invalidate();
			if (AfterImportStructure != null)
				AfterImportStructure(this, new _DMoleStructEvents_AfterImportStructureEvent());
		}

		/// <summary>Writes the held molfile to a .mol file and raises AfterSaveStructure.</summary>
		public void SaveStructure(string path)
		{
			File.WriteAllText(path, myMolfile);
			if (AfterSaveStructure != null)
				AfterSaveStructure(this, new _DMoleStructEvents_AfterSaveStructureEvent());
		}

		private void Parse(string text)
		{
			string[] lines = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
			if (lines.Length < 4 || lines[3].Contains("V3000"))
				throw new FormatException("The text is not an MDL V2000 molfile.");
			int nAtoms = Field(lines[3], 0, 3), nBonds = Field(lines[3], 3, 3);
			if (lines.Length < 4 + nAtoms + nBonds)
				throw new FormatException("The molfile ends before its atom and bond blocks.");
			PointF[] atoms = new PointF[nAtoms];
			string[] symbols = new string[nAtoms];
			for (int i = 0; i < nAtoms; i++)
			{
				string line = lines[4 + i];
				atoms[i] = new PointF(Coordinate(line, 0), Coordinate(line, 10));
				symbols[i] = line.Length > 31 ? line.Substring(31, Math.Min(3, line.Length - 31)).Trim() : "";
				if (symbols[i] == "")
					throw new FormatException("Atom " + (i + 1) + " of the molfile has no symbol.");
			}
			int[][] bonds = new int[nBonds][];
			for (int i = 0; i < nBonds; i++)
			{
				string line = lines[4 + nAtoms + i];
				bonds[i] = new int[] { Field(line, 0, 3) - 1, Field(line, 3, 3) - 1, Field(line, 6, 3) };
				if (bonds[i][0] < 0 || bonds[i][0] >= nAtoms || bonds[i][1] < 0 || bonds[i][1] >= nAtoms)
					throw new FormatException("Bond " + (i + 1) + " of the molfile names no atom.");
			}
			myAtoms = atoms;
			mySymbols = symbols;
			myBonds = bonds;
		}

		private static int Field(string line, int start, int length)
		{
			int value;
			if (line.Length < start + length || !int.TryParse(line.Substring(start, length).Trim(), out value))
				throw new FormatException("Bad molfile line: " + line);
			return value;
		}

		private static float Coordinate(string line, int start)
		{
			float value;
			if (line.Length < start + 10 || !float.TryParse(line.Substring(start, 10).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
				throw new FormatException("Bad molfile atom line: " + line);
			return value;
		}

		private void UpdateButtons()
		{
			myImportButton.Enabled = mybImport;
			mySaveButton.Enabled = mybSave && myMolfile != "";
		}

		private void LayoutButtons()
		{
			int top = ClientSize.Height - myImportButton.Height - 4;
			mySaveButton.Location = new Point(ClientSize.Width - mySaveButton.Width - 4, top);
			myImportButton.Location = new Point(mySaveButton.Left - myImportButton.Width - 4, top);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			LayoutButtons();
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			// A handler may dispose this control, so nothing follows the event.
			if (AfterClick != null)
				AfterClick(this, EventArgs.Empty);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (myAtoms.Length == 0)
				return;
			Rectangle area = ClientRectangle;
			if (myImportButton.Visible)
				area.Height = myImportButton.Top - 2;
			area.Inflate(-12, -12);
			float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
			foreach (PointF p in myAtoms)
			{
				minX = Math.Min(minX, p.X); maxX = Math.Max(maxX, p.X);
				minY = Math.Min(minY, p.Y); maxY = Math.Max(maxY, p.Y);
			}
			// Molfile y grows upwards; 30 pixels per coordinate unit at most.
			float scale = Math.Min(30f, Math.Min(area.Width / Math.Max(maxX - minX, 0.01f), area.Height / Math.Max(maxY - minY, 0.01f)));
			float offX = area.Left + (area.Width - (maxX - minX) * scale) / 2, offY = area.Top + (area.Height - (maxY - minY) * scale) / 2;
			PointF[] pts = new PointF[myAtoms.Length];
			for (int i = 0; i < pts.Length; i++)
				pts[i] = new PointF(offX + (myAtoms[i].X - minX) * scale, offY + (maxY - myAtoms[i].Y) * scale);

			Graphics g = e.Graphics;
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			List<int> bonded = new List<int>();
			using (Pen pen = new Pen(ForeColor, 1.5f))
			{
				foreach (int[] b in myBonds)
				{
					PointF a = pts[b[0]], c = pts[b[1]];
					bonded.Add(b[0]);
					bonded.Add(b[1]);
					float len = (float)Math.Sqrt((c.X - a.X) * (c.X - a.X) + (c.Y - a.Y) * (c.Y - a.Y));
					float nx = len > 0 ? (a.Y - c.Y) / len : 0, ny = len > 0 ? (c.X - a.X) / len : 0;
					// 1 single, 2 double, 3 triple, 4 aromatic (drawn as double).
					float[] offsets = b[2] == 2 || b[2] == 4 ? new float[] { -2f, 2f } : b[2] == 3 ? new float[] { -3.5f, 0f, 3.5f } : new float[] { 0f };
					foreach (float o in offsets)
						g.DrawLine(pen, a.X + nx * o, a.Y + ny * o, c.X + nx * o, c.Y + ny * o);
				}
			}
			using (Brush back = new SolidBrush(BackColor))
			using (Brush fore = new SolidBrush(ForeColor))
			{
				for (int i = 0; i < pts.Length; i++)
				{
					// Carbon atoms in a chain are the bond corners; other atoms show their symbol.
					if (mySymbols[i] == "C" && bonded.Contains(i))
						continue;
					SizeF size = g.MeasureString(mySymbols[i], Font);
					RectangleF r = new RectangleF(pts[i].X - size.Width / 2, pts[i].Y - size.Height / 2, size.Width, size.Height);
					g.FillRectangle(back, r);
					g.DrawString(mySymbols[i], Font, fore, r.Location);
				}
			}
		}

		private void myImportButton_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Title = "Import Molecular Structure";
				dialog.Filter = "MDL molfiles (*.mol)|*.mol|All files (*.*)|*.*";
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;
				try
				{
					ImportStructure(dialog.FileName);
				}
				catch (Exception ex)
				{
					if (!(ex is FormatException || ex is IOException || ex is UnauthorizedAccessException))
						throw;
					MessageBox.Show(ex.Message, "Molecular Structure", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
		}

		private void mySaveButton_Click(object sender, EventArgs e)
		{
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.Title = "Save Molecular Structure";
				dialog.Filter = "MDL molfiles (*.mol)|*.mol";
				dialog.DefaultExt = "mol";
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;
				try
				{
					SaveStructure(dialog.FileName);
				}
				catch (Exception ex)
				{
					if (!(ex is IOException || ex is UnauthorizedAccessException))
						throw;
					MessageBox.Show(ex.Message, "Molecular Structure", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
		}
	}
}
