using System;
using System.Collections;
using System.IO;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Settings and state shared by every control of the library. The host may change any of them
	/// before it opens a wizard; the defaults suit a local server run by a user who is sysadmin.
	/// </summary>
	public static class GlobalControl
	{
		/// <summary>Clipboard text taken by Ctrl+V in a grid, so that it can be put back.</summary>
		public static object ClipboardData = null;

		// ---- SQL Server connection ----
		/// <summary>Name of the local SQL server, preselected in the server lists.</summary>
		public static string serverName = Environment.MachineName;
		/// <summary>Instances offered in the server lists: key = instance, value = fields separated by ';'
		/// whose field 5 divided by 1,000,000 is the major version.</summary>
		public static SortedList listOfSQLInstances = new SortedList();
		/// <summary>1 = Windows authentication, 2 = SQL authentication.</summary>
		public static int authenticationMode = (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_WIN;
		/// <summary>2 offers both authentication modes; any other value only SQL authentication.</summary>
		public static int isSysAdminH = 2;
		/// <summary>The Windows login of the user running the program.</summary>
		public static string currentLogin = Environment.UserName;
		public static string userName = "";
		public static string password = "";
		/// <summary>Name shown for the LocalDB server.</summary>
		public static string localSQLShareName = @"(localdb)\APED";
		/// <summary>Named-pipe name used to connect to the LocalDB server.</summary>
		public static string InstancePipeNname = @"np:\\.\pipe\LOCALDB#APED\tsql\query";
		public static bool localDBServer = false;
		public static bool localDBServerStart = false;
		public static bool bLocalDBSQL = false;
		public static bool isWinPC = true;
		public static bool iCloud = false;
		/// <summary>True selects the SMO code paths instead of SQL-DMO.</summary>
		public static bool bSMO = true;
		public static bool bFIPS = false;
		public static bool runAdmin = true;

		// ---- Files ----
		/// <summary>Default folder of dialogs, backups, logs and reports: $APED_SHARED or ~/.aped/shared.</summary>
		public static string sharedFilePath = GetSharedFilePath();
		public static string HelpFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "APED.chm");
		/// <summary>Units file imported before any data into a database without property definitions;
		/// shipped beside the program (src/Dat).</summary>
		public static string rcunitsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "rcunits.dat");
		/// <summary>Property and parameter definitions file imported after rcunitsFile; shipped beside the program.</summary>
		public static string pplcdefsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pplcdefs_engine.dat");

		// ---- Versions and reserved names ----
		/// <summary>Version prefix (seven characters) of a new user database; the build number follows it.</summary>
		public static string UserVersion = "38.0.0.";
		/// <summary>Highest schema release that the update wizard accepts as a source.</summary>
		public static int MINDBVERSION = ApedGlobal.phase1SchemaVersion;
		/// <summary>Schema release number to the version text shown for a database.</summary>
		public static SortedList APVersions = GetAPVersions();
		/// <summary>Names of the system databases; reserved for custom databases.</summary>
		public static ArrayList APNames = new ArrayList(new string[] {
			"AP06", "NIST06", "AP065", "NIST065", "FACT065", "APV70", "NISTV70", "FACTV70",
			"APV71", "NISTV71", "FACTV71", "APV72", "NISTV72", "FACTV72", "APV73", "NISTV73", "FACTV73",
			"APV732", "NISTV732", "FACTV732", "APV80", "NISTV80", "FACTV80", "APV82", "NISTV82", "FACTV82",
			"APV84", "NISTV84", "FACTV84", "APV86", "NISTV86", "FACTV86",
			"APV88", "NISTV88", "FACTV88", "APEOSV88", "APV90", "NISTV90", "FACTV90", "APEOSV90",
			"APV100", "NISTV100", "FACTV100", "APESV100", "APV110", "NISTV110", "FACTV110", "APESV110",
			"APV120", "NISTV120", "FACTV120", "APESV120" });
		/// <summary>License-manager string of the company running the program. Only the owner of the
		/// system databases may use their names.</summary>
		public static string CompanyLicMgrStr = "";
		/// <summary>SQL Server reserved keywords that cannot name a database (compared without case).</summary>
		public static SortedList DBKeyWords = GetDBKeyWords();

		// ---- Properties ----
		/// <summary>System global properties and identifiers, in the order the compound panels show them.</summary>
		public static ArrayList GlobalProperties = new ArrayList(new string[] {
			"NAME", "ALIAS", "CASRN", "COMPCLASS", "DATABANKLIST", "HYSIDX", "EDLIDX", "STRUCTURE" });
		/// <summary>Upper-case names of properties that are never listed.</summary>
		public static ArrayList UnUsedProperties = new ArrayList();
		/// <summary>Built-in compound class values (System status).</summary>
		public static ArrayList CClassList = new ArrayList();

		// ---- Data conversion ----
		public static ArrayList CitationInfo_Databanks = new ArrayList();
		public static ArrayList SingleDipprDataInfo_Databanks = new ArrayList();
		/// <summary>1 offers the NIST file types in the import dialogs.</summary>
		public static int iNIST = 0;
		public static bool bSystemDB = false;
		public static bool bAddData = false;
		public static bool bErrorRP = false;
		public static bool bRestore = false;
		public static bool bElecWizardData = false;
		/// <summary>Gateway and other error texts of the last conversion.</summary>
		public static string geError = "";
		public static string eError = "";
		/// <summary>Counts of "already exists", "object reference" and other warnings of the last conversion.</summary>
		public static int iAlready = 0;
		public static int iObject = 0;
		public static int iAll = 0;

		static GlobalControl()
		{
			listOfSQLInstances.Add("MSSQLSERVER", serverName + ";MSSQLSERVER;;;;10500000");
		}

		/// <summary>
		/// $APED_SHARED, else ~/.aped/shared; the folder is created when missing.
		/// </summary>
		private static string GetSharedFilePath()
		{
			string path = Environment.GetEnvironmentVariable("APED_SHARED");
			if (string.IsNullOrEmpty(path))
				path = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".aped"), "shared");
			try
			{
				Directory.CreateDirectory(path);
			}
			catch (Exception)
			{
				// An unwritable folder is reported by the dialog that uses it.
			}
			return path;
		}

		private static SortedList GetAPVersions()
		{
			SortedList versions = new SortedList();
			for (int v = 20; v <= ApedGlobal.APED_DB_SCHEMA_MAX_RELEASE_NUMBER; v++)
			{
				versions.Add(v, v.ToString() + (v == 20 ? ".0.4" : v == 21 ? ".0.5" : v == 23 ? ".0.2" : ".0.0"));
			}
			return versions;
		}

		private static SortedList GetDBKeyWords()
		{
			string[] words = ("ADD ALL ALTER AND ANY AS ASC BACKUP BEGIN BETWEEN BREAK BROWSE BULK BY CASCADE CASE CHECK "
				+ "CHECKPOINT CLOSE CLUSTERED COALESCE COLLATE COLUMN COMMIT COMPUTE CONTAINS CONTINUE CONVERT CREATE CROSS "
				+ "CURRENT CURSOR DATABASE DBCC DEALLOCATE DECLARE DEFAULT DELETE DENY DESC DISK DISTINCT DOUBLE DROP DUMP "
				+ "ELSE END ERRLVL ESCAPE EXCEPT EXEC EXECUTE EXISTS EXIT EXTERNAL FETCH FILE FOR FOREIGN FREETEXT FROM FULL "
				+ "FUNCTION GOTO GRANT GROUP HAVING HOLDLOCK IDENTITY IF IN INDEX INNER INSERT INTERSECT INTO IS JOIN KEY KILL "
				+ "LEFT LIKE LINENO LOAD MERGE NATIONAL NOCHECK NOT NULL NULLIF OF OFF OFFSETS ON OPEN OPENQUERY OPENXML OPTION "
				+ "OR ORDER OUTER OVER PERCENT PIVOT PLAN PRECISION PRIMARY PRINT PROC PROCEDURE PUBLIC RAISERROR READ READTEXT "
				+ "RECONFIGURE REFERENCES REPLICATION RESTORE RESTRICT RETURN REVERT REVOKE RIGHT ROLLBACK ROWCOUNT ROWGUIDCOL "
				+ "RULE SAVE SCHEMA SELECT SET SETUSER SHUTDOWN SOME TABLE TEXTSIZE THEN TO TOP TRAN TRIGGER TRUNCATE TSEQUAL "
				+ "UNION UNIQUE UNPIVOT UPDATE UPDATETEXT USE USER VALUES VARYING VIEW WAITFOR WHEN WHERE WHILE WITH WRITETEXT "
				+ "MASTER MODEL MSDB TEMPDB").Split(' ');
			SortedList keyWords = new SortedList(StringComparer.OrdinalIgnoreCase);
			foreach (string word in words)
			{
				keyWords[word] = word;
			}
			return keyWords;
		}
	}
}
