/*
 * Takes a one-time layout snapshot of a container's child controls so they can later be placed
 * relative to the container's size. The constructor walks parent.Controls once. For each child it
 * records the enumeration position j under its TabIndex in ControlIndexs, its Bounds in
 * ControlBounds, and six fractions of the parent's Bounds in parallel arrays indexed by j. The
 * properties only expose or replace these fields; nothing recalculates them after construction.
 */
using System.Collections;
using System.Windows.Forms;

/*
 * These interfaces (plus some supporting classes) are generally used by 
 * the Compound Collections Manager and the DISPPR Data Extension tools 
 * to gather information for things like adding compounds, matching compounds, 
 * adding properties, and adding DISPPR data.
 */


namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Description of ParentControl.
	/// </summary>
	public class ParentControl : IParentControl
	{
		private Control myParent;
		private int myLevel;
		private string myName;
		/// <summary>
		/// Holds the live collection, while myCount and the arrays are sized from it only once;
		/// controls added or removed later change Controls but not Count or the arrays.
		/// </summary>
		private Control.ControlCollection myControls;
		private int myCount;
		/// <summary>
		/// Both SortedLists are keyed by TabIndex: ControlIndexs gives the array slot j for a tab
		/// index, and ControlBounds gives that child's Bounds at snapshot time.
		/// </summary>
		private SortedList myControlIndexs;
		private SortedList myControlBounds;
		private double[] myControlLefts;
		private double[] myControlWidths;
		private double[] myControlRights;
		private double[] myControlTops;
		private double[] myControlHeights;
		private double[] myControlBottoms;
		
		public ParentControl()
		{
		}
		public ParentControl(Control parent, int level, string key)
		{
			this.myParent = parent;
			this.myLevel = level;
			this.myName = key;
			this.myControls = parent.Controls;
			this.myCount = myControls.Count;
			this.myControlIndexs = new SortedList();
			this.myControlBounds = new SortedList();
			this.myControlLefts = new double[this.myCount];
			this.myControlWidths = new double[this.myCount];
			this.myControlRights = new double[this.myCount];
			this.myControlTops = new double[this.myCount];
			this.myControlHeights = new double[this.myCount];
			this.myControlBottoms = new double[this.myCount];
			// Fractions use the parent's Bounds, not its ClientSize. With a width or height of 0
			// the double division gives Infinity or NaN instead of throwing.
			int panelW = this.myParent.Bounds.Width;
			int panelH = this.myParent.Bounds.Height;
			int j = 0;
			foreach (Control cCurrent in  this.myControls)
			{
                int tabIndex = cCurrent.TabIndex;
                // SortedList.Add throws ArgumentException on a duplicate key, so two children with
                // the same TabIndex make the constructor fail part way through.
                myControlIndexs.Add(tabIndex, j);
				myControlBounds.Add(tabIndex, cCurrent.Bounds);
				this.myControlLefts[j] = (double) cCurrent.Left/panelW;
				this.myControlWidths[j] = (double) cCurrent.Width/panelW;
				// Right margin as a fraction: for a 400-wide parent and a child at Left 40 with
				// Width 100, left is 0.1, width 0.25 and right (400-40-100)/400 = 0.65, so the
				// three add up to 1.
				this.myControlRights[j] = (double) (panelW - cCurrent.Left - cCurrent.Width)/panelW;
				this.myControlTops[j] = (double) cCurrent.Top/panelH;
				this.myControlHeights[j] = (double) cCurrent.Height/panelH;
				this.myControlBottoms[j] = (double) (panelH - cCurrent.Top - cCurrent.Height)/panelH;
				j = j + 1;
			}
		}
		
		#region Interface Implementation: IParentControl
		public Control Parent
		{
			get {return this.myParent;}
			set {this.myParent = value;}
		}
        
		public int Level
        {
            get { return this.myLevel; }
            set { this.myLevel = value; }
        }
        
		public string Name
        {
            get { return this.myName; }
            set { this.myName = value; }
        }
        
		public Control.ControlCollection Controls
        {
            get { return this.myControls; }
            set { this.myControls = value; }
        }
        
		public int Count
        {
            get { return this.myCount; }
            set { this.myCount = value; }
        }
        
		public SortedList ControlIndexs
        {
            get { return this.myControlIndexs; }
            set { this.myControlIndexs = value; }
        }
        
		public SortedList ControlBounds
        {
            get { return this.myControlBounds; }
            set { this.myControlBounds = value; }
        }
        
		public double[] ControlLefts
        {
            get { return this.myControlLefts; }
            set { this.myControlLefts = value; }
        }
        
		public double[] ControlWidths
        {
            get { return this.myControlWidths; }
            set { this.myControlWidths = value; }
        }
        
		public double[] ControlRights
        {
            get { return this.myControlRights; }
            set { this.myControlRights = value; }
        }
        
		public double[] ControlTops
        {
            get { return this.myControlTops; }
            set { this.myControlTops = value; }
        }
        
		public double[] ControlHeights
        {
            get { return this.myControlHeights; }
            set { this.myControlHeights = value; }
        }
        
		public double[] ControlBottoms
        {
            get { return this.myControlBottoms; }
            set { this.myControlBottoms = value; }
        }
		#endregion
	}
}
