/*
 * Carries one mixture property data set between forms and tools as a plain value holder. It holds
 * descriptive strings for the property, phase, author, citation, unit, year and ranges, several
 * ArrayLists of experimental points with their uncertainties and status, a second set of Cal
 * lists, and four t-lists with a t0 quality number. Data enters through the long constructor or
 * the setters and leaves through the IApedNISTMixPropValue properties; no member computes or
 * checks anything. The constructor makes the Cal lists share the very Exp list objects it
 * receives, so whether the two groups stay linked depends on how callers later replace or mutate
 * the lists.
 */
using System;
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
	/// Description of ApedNISTMixPropValue.
	/// </summary>
    public class ApedNISTMixPropValue : IApedNISTMixPropValue
	{
		/// <summary>
		/// Text fields are null after the parameterless constructor; only the long constructor
		/// fills them, and nothing here checks them for null or empty.
		/// </summary>
		private string myDesProp;
		private string myDesPropShort;
		private string myPropNameIdx;
		private string myPhaseVarIdx;
		private string myAuthorIdx;
		private string myTheCitation;
        private string myPropUnit;
        private string myDataYear;
		private string myDataTRange;
        private string myDataPRange;

		/// <summary>
		/// Stored as given; nothing ties ExpNumMix to the Count of the experimental lists, so
		/// callers must keep the number and the lists in step themselves.
		/// </summary>
		private Int32 myExpNumMix;
		/// <summary>
		/// These lists are held as references, not copies, so changes a caller makes to an
		/// ArrayList it passed in show up here too.
		/// </summary>
		private ArrayList myExpValues;
		private ArrayList myExpX1;
		private ArrayList myExpTemp;
		private ArrayList myExpPres;

        /// <summary>
        /// The Cal lists get no arguments of their own; the long constructor points them at the Exp
        /// lists, so until a setter replaces one, adding to CalValues also adds to ExpValues.
        /// </summary>
        private ArrayList myCalValues;
        private ArrayList myCalX1;
        private ArrayList myCalTemp;
        private ArrayList myCalPres;

		private ArrayList myExpUncertainty;
		private ArrayList myExptUncX1;
		private ArrayList myExptUncT;
        private ArrayList myExptUncP;
		private ArrayList myExpStatus;

		private int myNumVariable;

		private bool myIsFromDataSetForm;

		/// <summary>
		/// t0VLEQuality and the four t-lists below are not taken by the long constructor, which
		/// sets them to 0 and null; they hold data only after their setters run, so readers must
		/// handle null.
		/// </summary>
		private double myt0VLEQuality;

        private ArrayList myt1Herington;
        private ArrayList myt2VanNess;
        private ArrayList myt3Point;
        private ArrayList myt4Infinite;

		public ApedNISTMixPropValue()
		{}
		/// <summary>
		/// Parameter order differs from field order: desPropShort and IsFromDataSetForm come last,
		/// after the range strings, so positional callers must follow this list exactly.
		/// </summary>
		public ApedNISTMixPropValue(string desProp, string PropNameIdx, string PhaseVarIdx, string AuthorIdx, Int32 ExpNumMix,
                         ArrayList ExpValues, ArrayList ExpX1, ArrayList ExpTemp, ArrayList ExpPres, 
                         ArrayList ExpUncertainty, ArrayList ExpUncX1, ArrayList ExpUncT, ArrayList ExpUncP, ArrayList ExpStatus,
						 int nVar, string TheCitation, string PropUnit, string DataYear, string DataTRange, string DataPRange, string desPropShort, bool IsFromDataSetForm)
		{ 
			this.myDesProp				= desProp;
			this.myDesPropShort			= desPropShort;
			this.myPropNameIdx			= PropNameIdx;
			this.myPhaseVarIdx			= PhaseVarIdx;
			this.myAuthorIdx			= AuthorIdx;
			this.myTheCitation			= TheCitation;
			this.myPropUnit				= PropUnit;
			this.myDataYear				= DataYear;
			this.myDataTRange			= DataTRange;
			this.myDataPRange			= DataPRange;

			this.myExpNumMix			= ExpNumMix;
			this.myExpValues			= ExpValues;
			this.myExpX1				= ExpX1;
			this.myExpTemp				= ExpTemp;
			this.myExpPres				= ExpPres;

			// These are the same references as the Exp lists, not copies, so both property groups
			// see one list until either side is reassigned.
			this.myCalValues			= ExpValues;
			this.myCalX1				= ExpX1;
			this.myCalTemp				= ExpTemp;
			this.myCalPres				= ExpPres;

			this.myExpUncertainty		= ExpUncertainty;
			this.myExptUncX1			= ExpUncX1;
			this.myExptUncT				= ExpUncT;
			this.myExptUncP             = ExpUncP;
			this.myExpStatus			= ExpStatus;

			this.myNumVariable			= nVar;
	
			this.myIsFromDataSetForm	= IsFromDataSetForm;
			this.myt0VLEQuality			= 0;
			this.myt1Herington		    = null;
			this.myt2VanNess		    = null;
			this.myt3Point			    = null;
			this.myt4Infinite		    = null;
		}
		#region Interface Implementation: IApedNISTMixPropValue
		public string DesProp
		{
			get {return this.myDesProp;}
			set {this.myDesProp = value;}
		}
        
		public string DesPropShort
		{
            get { return this.myDesPropShort; }
            set { this.myDesPropShort = value; }
        }
        
		public string PropNameIdx
		{
            get { return this.myPropNameIdx; }
            set { this.myPropNameIdx = value; }
        }
        
		public string PhaseVarIdx
		{
            get { return this.myPhaseVarIdx; }
            set { this.myPhaseVarIdx = value; }
        }
        
		public string AuthorIdx
        {
            get { return this.myAuthorIdx; }
            set { this.myAuthorIdx = value; }
        }
        
		public string TheCitation
        {
            get { return this.myTheCitation; }
            set { this.myTheCitation = value; }
        }
        
		public string PropUnit
        {
            get { return this.myPropUnit; }
            set { this.myPropUnit = value; }
        }
        
		public string DataYear
        {
            get { return this.myDataYear; }
            set { this.myDataYear = value; }
        }
        
		public string DataTRange
        {
            get { return this.myDataTRange; }
            set { this.myDataTRange = value; }
        }
        
		public string DataPRange
        {
            get { return this.myDataPRange; }
            set { this.myDataPRange = value; }
        }
        
		public int ExpNumMix
        {
            get { return this.myExpNumMix; }
            set { this.myExpNumMix = value; }
        }
        
		public ArrayList ExpValues
        {
            get { return this.myExpValues; }
            set { this.myExpValues = value; }
        }
        
		public ArrayList ExpX1
        {
            get { return this.myExpX1; }
            set { this.myExpX1 = value; }
        }

		public ArrayList ExpTemp
		{
			get { return this.myExpTemp; }
			set { this.myExpTemp = value; }
		}
		
		public ArrayList ExpPres
		{
			get { return this.myExpPres; }
			set { this.myExpPres = value; }
		}
		
		public ArrayList CalValues
		{
			get { return this.myCalValues; }
			set { this.myCalValues = value; }
		}
		
		public ArrayList CalX1
		{
			get { return this.myCalX1; }
			set { this.myCalX1 = value; }
		}
		
		public ArrayList CalTemp
		{
			get { return this.myCalTemp; }
			set { this.myCalTemp = value; }
		}

		public ArrayList CalPres
		{
			get { return this.myCalPres; }
			set { this.myCalPres = value; }
		}
		
		public ArrayList ExpUncertainty
		{
			get { return this.myExpUncertainty; }
			set { this.myExpUncertainty = value; }
		}
		
		/// <summary>
		/// Backed by myExptUncX1, whose name carries an extra t; ExpUncT and ExpUncP map to
		/// myExptUncT and myExptUncP the same way.
		/// </summary>
		public ArrayList ExpUncX1
		{
			get { return this.myExptUncX1; }
			set { this.myExptUncX1 = value; }
		}

		public ArrayList ExpUncT
		{
			get { return this.myExptUncT; }
			set { this.myExptUncT = value; }
		}
		
		public ArrayList ExpUncP
		{
			get { return this.myExptUncP; }
			set { this.myExptUncP = value; }
		}
		
		public ArrayList ExpStatus
		{
			get { return this.myExpStatus; }
			set { this.myExpStatus = value; }
		}
		
		/// <summary>
		/// Exposes myNumVariable under the name nVar; like ExpNumMix it is a free-standing count
		/// that is not checked against any list.
		/// </summary>
		public int nVar
		{
			get { return this.myNumVariable; }
			set { this.myNumVariable = value; }
		}

		public bool IsFromDataSetForm
		{
			get { return this.myIsFromDataSetForm; }
			set { this.myIsFromDataSetForm = value; }
		}
		
		public double t0VLEQuality
		{
			get { return this.myt0VLEQuality; }
			set { this.myt0VLEQuality = value; }
		}
		
		public ArrayList t1Herington 
		{
			get { return this.myt1Herington; }
			set { this.myt1Herington = value; }
		}
		
		public ArrayList t2VanNess 
		{
			get { return this.myt2VanNess; }
			set { this.myt2VanNess = value; }
		}
		
		public ArrayList t3Point 
		{
			get { return this.myt3Point; }
			set { this.myt3Point = value; }
		}
		
		public ArrayList t4Infinite 
		{
			get { return this.myt4Infinite; }
			set { this.myt4Infinite = value; }
		}
		#endregion
	}
}
