using System;
using System.Collections;
using System.Windows.Forms;
namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for WizardLauncher.
	/// This is the methid which will invoke the Electrolytes Wizard
	/// Refer  <see cref="BelneLia.APED.Controls.ElecWizForm"/>
	/// </summary> 
	[System.Runtime.InteropServices.ComVisible(true)] // needed for the COM object
	public  class ElecWizardLauncher : IElectrolyteWizard
	{		
		private DatabaseCollection myDatabaseCollection;
		private System.Collections.Hashtable db_dbank_HT;
			
		/// <summary>
		/// Constructor
		/// </summary>
		public ElecWizardLauncher()
		{
			
		}

				/// <summary>
		/// Initialize the Database Connections
		/// This is called from the DLL before the call to the LaunchElectrolyteWizard
		/// Find the databanks for each of the connections 
		/// </summary>
		/// <param name="appPwd"> char* </param>
		public unsafe void Initialize(char*appPwd)
		{
			// The password arrives as an ANSI C string from native code and must stay valid during
			// this call.
			string sAppPwd = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)appPwd);
			
			//To show only Databases that are already registered in APEnv
			myDatabaseCollection = new DatabaseCollection();
			myDatabaseCollection.InitializeFromConfigurationFile((System.IO.Stream)null, sAppPwd);

			// Get the databank for each of the connections and store them in a hashtable
			db_dbank_HT = new Hashtable();
			for(int i =0; i<myDatabaseCollection.Count; i ++)
			{				
				IDatabase db = myDatabaseCollection[i];
				IDatabankCollection dbankCollection = null;
				db.EnumerateDatabanks(out dbankCollection);
				// A database with no databank collection is left out of the table, so later
				// lookups for it return null.
				if(dbankCollection !=null)
					db_dbank_HT.Add(db,dbankCollection);
				
			}
		}


		/// <summary>
		/// Matches without regard to case and returns the first hit, or null when none matches.
		/// </summary>
		private IDatabank FindDatabank(string dbankName, IDatabankCollection dbankCollection)
		{
			IDatabank myDatabank = null;
			for(int j =0; j <dbankCollection.Count; j++)
			{
				IDatabank db = dbankCollection[j];
				if (db.Name.ToLowerInvariant().CompareTo(dbankName.ToLowerInvariant()) == 0)
				{
					myDatabank = db;
					break;
				}
			}
			return myDatabank;
		}

		/// <summary>
		/// Method which  will invoke the wizard
		/// </summary>
		/// <param name="sourceRxnDatabanks">char ** </param>
		/// <param name="dbankCount">int</param>
		/// <param name="compoundIdentifierList"> char** </param>
		/// <param name="compCount">int </param>
		/// <param name="identifierType"> char* </param>
		/// <param name="callbackFnPtr"> int* </param>
		/// <returns>int</returns>
		public unsafe int LaunchElectrolyteWizard(char** sourceRxnDatabanks, 
			int dbankCount, char** compoundIdentifierList, int compCount,
			char* identifierType, int* callbackFnPtr, int* rxnDetailsFnPtr, int* henryCompFnPtr)
		{				
			// A null pointer returns 0 at once and the wizard is not shown.
			if(sourceRxnDatabanks == null) return 0;
			if(compoundIdentifierList == null) return 0;
			if(identifierType == null) return 0;
			if(callbackFnPtr == null) return 0;
			if(rxnDetailsFnPtr == null) return 0;
			if(henryCompFnPtr == null) return 0;
			//Some initial parameters
			int returnVal = 0;
			Hashtable DB_DBank_HT = new Hashtable();
			try
			{				
			//identifier type 
				string sIdentifierType = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)identifierType);

			#region convert to array
			// Source Reaction Databanks
				IntPtr[] arrSrcRxns = new IntPtr[dbankCount];		
				// dbankCount and compCount must not exceed the native arrays, since Copy reads
				// exactly that many pointers.
				System.Runtime.InteropServices.Marshal.Copy((IntPtr)sourceRxnDatabanks, arrSrcRxns, 0, dbankCount);

			//Compound Identifier List
				IntPtr[] arrCompIdList =  new IntPtr[compCount];
				System.Runtime.InteropServices.Marshal.Copy((IntPtr)compoundIdentifierList, arrCompIdList, 0, compCount);
			#endregion
			
			#region Validation
				for(int i=0;i<dbankCount;i++)
				{
					string sSrcRxnBank = 
						System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)arrSrcRxns[i].ToPointer());
				
					// Entries are "database.databank"; an entry without a dot is skipped and parts
					// after the second are ignored.
					string[] namesArr = sSrcRxnBank.Split('.');
					//The naming convention should be dbname.dbankname
				
					if (namesArr.Length < 2) {sourceRxnDatabanks++;continue;}
					IDatabase db = myDatabaseCollection[namesArr[0]];
					if(db==null) {sourceRxnDatabanks++;continue;}
					IDatabankCollection dbankCollection = (IDatabankCollection)db_dbank_HT[db];
					if(dbankCollection == null) continue;
					IDatabank dbank = FindDatabank(namesArr[1],dbankCollection);
					// An unknown databank is skipped without a message.
					if(dbank == null) continue;

					// Groups the chosen databanks by database; the same databank named twice is
					// added twice.
					if (!DB_DBank_HT.ContainsKey(db))
					{
						ArrayList list = new ArrayList();
						list.Add(dbank);
						DB_DBank_HT.Add(db, list);
					}
					else
					{
						// add the selected dbanks of the database to an arraylist
						ArrayList values = (ArrayList)DB_DBank_HT[db];
						values.Add(dbank);
					}
				}
			#endregion
			#region Prefetch Logic
			/* This portion of the code prefetches the existing 
			 * compounds in the databases for the given compound list
			 * 
			 * */
			
				System.Collections.Hashtable aliasListHash = new Hashtable();
				System.Collections.Hashtable listindexHash = new Hashtable();
				System.Collections.Hashtable indexListHash = new Hashtable();
				System.Collections.Hashtable dbAliasMapperHash = new Hashtable();
				System.Collections.Hashtable compFoundHash = new Hashtable();
				
				int i2 = 0;
			
				//Collecting the unique ids selected by user along with its index
				for(int j = 0; j < compCount; j++)
				{
					string compId = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)arrCompIdList[j].ToPointer());
					//do nothing in case alias is already added 
					if(!listindexHash.ContainsKey(compId)) 
					{						
						aliasListHash.Add(i2,compId);
						listindexHash.Add(compId,i2);
						i2 = i2+1;
					}
				}//for

				//Fetching the optimized compound list per database					
				foreach(IDatabase db in DB_DBank_HT.Keys)
				{					
					ISupportsCompounds supportsCompoundDB = (ISupportsCompounds)db;
					ICompoundManager myCompoundMgr = supportsCompoundDB.CompoundManager;
					
					// Zero level and tolerance are passed to every OptimizedFind call.
					int optimizationLevel = 0;
					int optimizationTolerance = 0;

					//Get Optimized Compound List

					myCompoundMgr.OptimizedFind(listindexHash, db.Alias, ref indexListHash,
						ref dbAliasMapperHash, optimizationLevel, optimizationTolerance);
					
					// Each database gets an entry only once, even if it appears more than once in
					// the loop.
					if(!compFoundHash.ContainsKey(db))
					{
						compFoundHash.Add(db,indexListHash);
					}
				}//foreach

			#endregion
			#region Caller section

				ElecWizForm wiz = new ElecWizForm(DB_DBank_HT,
					compFoundHash,sIdentifierType,(IntPtr)callbackFnPtr,
					(IntPtr)rxnDetailsFnPtr,(IntPtr)henryCompFnPtr);
					// Modal, so the call does not return until the user closes the wizard.
					wiz.ShowDialog();
				#endregion
			}
			catch(Exception e)
			{
				throw e;
			}
			// Returns 0 on every path that does not throw, including when the wizard completes.
			return returnVal;				
		}//LaunchElectrolyteWizard

	}//ElecWizardLauncher
}
