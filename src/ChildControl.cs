using System;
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
	/// Description of ChildControl.
	/// </summary>
	public class ChildControl : IChildControl
	{
		private string myName;
		private Control myControl;
		private double myX;
		private double myY;
		private double myW;
		private double myH;
		
		public ChildControl()
		{
		}
		/// <summary>
		/// Records the child's position and size as fractions of the parent's client area, for
		/// example X 30 in a 300 wide area gives 0.1.
		/// </summary>
		public ChildControl(Control parent, Control child)
		{
			this.myName = child.Name;
			this.myControl = child;
			// ClientSize excludes borders and title bar, so these fractions are relative to the
			// usable area.
			int PanelW = parent.ClientSize.Width;
			int PanelH = parent.ClientSize.Height;
			// Double division: a zero client width or height gives infinity or NaN here, not an
			// exception.
			this.myX = ((System.Double) child.Location.X) / PanelW;
			this.myY = ((System.Double) child.Location.Y) / PanelH;
			this.myW = ((System.Double) child.Size.Width) / PanelW;
			this.myH = ((System.Double) child.Size.Height) / PanelH;
		}
		#region Interface Implementation: IChildControl
		public string Name
		{
			get {return this.myName;}
			set {this.myName = value;}
		}
		
		public Control Child
		{
			get {return this.myControl;}
			set {this.myControl = value;}
		}

		public double X
        {
			get {return this.myX;}
			set {this.myX = value;}
		}
        
		public double Y
        {
			get {return this.myY;}
			set {this.myY = value;}
		}
        
		public double W
        {
			get {return this.myW;}
			set {this.myW = value;}
		}
		
		public double H
        {
			get {return this.myH;}
			set {this.myH = value;}
		}
		#endregion
	}
}
