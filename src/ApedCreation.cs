using System;

/*
 * These interfaces (plus some supporting classes) are generally used by 
 * the Compound Collections Manager and the DISPPR Data Extension tools 
 * to gather information for things like adding compounds, matching compounds, 
 * adding properties, and adding DISPPR data.
 */


namespace BelneLia.APED.Controls
{
    /// <summary>
    /// Starts with Type Unknown and Status true, so a new instance reports success until told
    /// otherwise.
    /// </summary>
    public class ApedCreation:IApedCreation
    {
        private object myCompound;
        private object myDatabank;
        private object myDatabase;
        private string myName = "";
        /// <summary>
        /// Unknown is the default so an unset creation kind can be told apart from a real one.
        /// </summary>
        private ApedCreationType myType = ApedCreationType.Unknown;
        /// <summary>
        /// Defaults to true; callers must set false explicitly on failure.
        /// </summary>
        private bool myStatus = true;

        public ApedCreation()
        {
        }
        public string Name
        {
            get { return myName; }
            set { myName = value; }
        }
        public ApedCreationType Type  
        {
            get { return myType; }
            set { myType = value; }
        }
        public bool Status
        {
            get { return myStatus; }
            set { myStatus = value; }
        }
        public object Compound
        {
            get { return myCompound; }
            set { myCompound = value; }
        }
        public object Databank
        {
            get { return myDatabank; }
            set { myDatabank = value; }
        }
        public object Database
        {
            get { return myDatabase; }
            set { myDatabase = value; }
        }
    }
}
