/*
 * Holds layout state for a parent control: its level, child collection and count, two SortedLists,
 * and six double arrays for left, width, right, top, height and bottom.
 */
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	public interface IParentControl
	{
		Control Parent{get;set;}
		int Level{get;set;}
		string Name{get;set;}
		Control.ControlCollection Controls{get;set;}
		int Count{get;set;}
		System.Collections.SortedList ControlIndexs{get;set;}
		System.Collections.SortedList ControlBounds{get;set;}
		/// <summary>
		/// Nothing here keeps these arrays the same length as each other or as Count.
		/// </summary>
		double[] ControlLefts{get;set;}
		double[] ControlWidths{get;set;}
		double[] ControlRights{get;set;}
		double[] ControlTops{get;set;}
		double[] ControlHeights{get;set;}
		double[] ControlBottoms{get;set;}
	}
}
