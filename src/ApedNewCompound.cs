using System.Windows.Forms;
using System.IO.Compression;

/*
 * These interfaces (plus some supporting classes) are generally used by 
 * the Compound Collections Manager and the DISPPR Data Extension tools 
 * to gather information for things like adding compounds, matching compounds, 
 * adding properties, and adding DISPPR data.
 */


namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Description of ApedNewCompound.
	/// </summary>
	public class ApedNewCompound : IApedNewCompound
	{
		private object myDatabankNames;
		private object myCompound;
		private IDatabank myDatabank;
		private IDatabase myDatabase;
		// - mySourceCompound and mySourceDatabank are set in two different
		//   locations so just pay attention to the variable names and set
		//   them accordingly.
		private object mySourceCompound;
		private object mySourceDatabank;
		// -
		private bool mybSuccess;
		private object myProperties;
		private bool mybIdentifierValues;
		private IFoundCompounds myTargetCompound;
		/// <summary>
		/// Set by the caller once the target compound has been written; nothing in this class sets
		/// it.
		/// </summary>
		private bool mybOverwritten;
        /// <summary>
        /// Name, alias, CAS number and molecular weight start as empty strings, not null, so a new
        /// instance can be read without null checks.
        /// </summary>
        private string myName = "";
		private string myAlias = "";
		private string myCASNum = "";
		/// <summary>
		/// Molecular weight is held as text, not a number, so no parsing or range check happens
		/// here.
		/// </summary>
		private string myMW = "";
		
		public ApedNewCompound()
		{
		}
		
		/// <summary>
		/// Stores the four identifiers as given; null arguments replace the empty-string defaults.
		/// </summary>
		public ApedNewCompound(string name, string MW, string alias, string CASNum)
		{
			this.myName = name;
			this.myMW = MW;
			this.myAlias = alias;
			this.myCASNum = CASNum;
		}
		#region Interface Implementation: IApedNewCompound
        public string Name
		{
			get {return this.myName;}
			set {this.myName = value;}
		}
		public string Alias
		{
			get {return this.myAlias;}
			set {this.myAlias = value;}
		}
		public string CASNum
		{
			get {return this.myCASNum;}
			set {this.myCASNum = value;}
		}
		public string MW
		{
			get {return this.myMW;}
			set {this.myMW = value;}
		}
		/// <summary>
		/// Typed as object, so callers must know and cast the actual collection type they stored.
		/// </summary>
		public object DatabankNames
		{
			get {return this.myDatabankNames;}
			set {this.myDatabankNames = value;}
		}
		public object Compound
		{
			get {return this.myCompound;}
			set {this.myCompound = value;}
		}
		public IDatabank Databank
		{
			get {return this.myDatabank;}
			set {this.myDatabank = value;}
		}			
		public IDatabase Database 
		{
			get {return myDatabase;}
			set {myDatabase = value;}
		}
		/// <summary>
		/// Source and target fields are easy to mix up: assign the source compound here and the
		/// source databank to SourceDatabank.
		/// </summary>
		public object SourceCompound
		{
			get {return this.mySourceCompound;}
			set {this.mySourceCompound = value;}
		}
		public object SourceDatabank
		{
			get {return this.mySourceDatabank;}
			set {this.mySourceDatabank = value;}
		}
		public bool bSuccess
		{
			get {return this.mybSuccess;}
			set {this.mybSuccess = value;}
		}
		public object Properties
		{
			get {return this.myProperties;}
			set {this.myProperties = value;}
		}
		public bool bIdentifierValues
		{
			get {return this.mybIdentifierValues;}
			set {this.mybIdentifierValues = value;}
		}
		public IFoundCompounds TargetCompound
		{
			get {return this.myTargetCompound;}
			set {this.myTargetCompound = value;}
		}
		public bool bOverwritten
		{
			get {return this.mybOverwritten;}
			set {this.mybOverwritten = value;}
		}		
		#endregion
	}
}
