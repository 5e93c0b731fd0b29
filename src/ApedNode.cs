/*
 * These interfaces (plus some supporting classes) are generally used by 
 * the Compound Collections Manager and the DISPPR Data Extension tools 
 * to gather information for things like adding compounds, matching compounds, 
 * adding properties, and adding DISPPR data.
 */


namespace BelneLia.APED.Controls
{
    /// <summary>
    /// Tree node state holder; all flags start false and Name starts empty.
    /// </summary>
    public class ApedNode:IApedNode
    {
        private bool mybShow;
        private bool mybGlobalCompound;
        private string myName = "";
        private object myCompoundTabCtl;

        public ApedNode()
        {
        }
        public string Name
        {
            get { return this.myName; }
            set { this.myName = value; }
        }
        public bool bShow
        {
            get { return this.mybShow; }
            set { this.mybShow = value; }
        }
        public bool bGlobalCompound
        {
            get { return this.mybGlobalCompound; }
            set { this.mybGlobalCompound = value ; }
        }
        /// <summary>
        /// Held as object, so callers must cast it back to the control type they stored.
        /// </summary>
        public object CompoundTabCtl
        {
            get { return this.myCompoundTabCtl; }
            set { this.myCompoundTabCtl = value; }
        }
    }
}
