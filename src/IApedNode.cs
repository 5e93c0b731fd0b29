/*
 * Gives a node a name, two bool flags and an object-typed slot for a compound tab control.
 */
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	public interface IApedNode
	{
		string Name{get;set;}
		bool bShow{get;set;}
		bool bGlobalCompound{get;set;}
		object CompoundTabCtl{get;set;}
	}
}
