/*
 * Names a child Control and gives it double X, Y, W and H values.
 */
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	public interface IChildControl
	{
		string Name{get;set;}
		Control Child{get;set;}
		double X{get;set;}
		double Y{get;set;}
		double W{get;set;}
		double H{get;set;}
	}
}
