/*
 * These interfaces (plus some supporting classes) are generally used by 
 * the Compound Collections Manager and the DISPPR Data Extension tools 
 * to gather information for things like adding compounds, matching compounds, 
 * adding properties, and adding DISPPR data.
 */


namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Description of DbankCompound.
	/// </summary>
	public class DbankCompound: IDbankCompound
	{
		private string m_strName;
		private string m_strAlias;
		private string m_strDatabank;
		private IDatabank m_iDatabank;
		private double m_dMw;
		private double m_dBp;
		private string m_strCasno;
		private string m_strCompclass;
		private object m_listSynonyms;
		private string m_strMatchedSynonym;
		/// <summary>
		/// Every field is left at its default by the parameterless constructor: strings and
		/// references null, weight and boiling point 0.
		/// </summary>
		private ICompoundObject m_CompoundObjectOfId;
		private ICompound m_Compound;
		
		public DbankCompound()
		{
		}
		
		public string AspenName 
		{
			get {return m_strName;}
			set {m_strName = value;}
		}
		public string AspenAlias 
		{
			get {return m_strAlias;}
			set {m_strAlias = value;}
		}
		public string DatabankName 
		{
			get {return m_strDatabank;}
			set {m_strDatabank = value;}
		}
		public IDatabank DatabankInterface 
		{
			get {return m_iDatabank;}
			set {m_iDatabank = value;}
		}
		/// <summary>
		/// Zero is indistinguishable from an unset weight because the field has no sentinel.
		/// </summary>
		public double MolecularWeight 
		{
			get {return m_dMw;}
			set {m_dMw = value;}
		}
		public double BoilingPoint 
		{
			get {return m_dBp;}
			set {m_dBp = value;}
		}
		public string CASnumber
		{
			get {return m_strCasno;}
			set {m_strCasno = value;}
		}
		public string CompoundClass
		{
			get {return m_strCompclass;}
			set {m_strCompclass = value;}
		}
		/// <summary>
		/// Stored as object with no type check, so a reader must know what list type was assigned.
		/// </summary>
		public object Synonyms
		{
			get {return m_listSynonyms;}
			set {m_listSynonyms = value;}
		}
		public string MatchedSynonym
		{
			get {return m_strMatchedSynonym;}
			set {m_strMatchedSynonym = value;}
		}
		public ICompoundObject CompoundObjectOfId
		{
			get {return m_CompoundObjectOfId;}
			set {m_CompoundObjectOfId = value;}
		}
		public ICompound Compound
		{
			get {return m_Compound;}
			set {m_Compound = value;}
		}
		/// <summary>
		/// Always sets resultObject to null and returns false, whatever propertyName is given.
		/// </summary>
		public bool GetCompoundProperty(string propertyName, out IDatabaseObject resultObject)
		{
			resultObject = null;
			return false;
		}
	}
}
