using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using SqlServerStandIn;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Administration of a database: dropping it, its identity, its creator and application
	/// passwords, and the access tokens a secured backup carries (DatabaseInfo rows).
	/// </summary>
	public partial class SqlServerDatabase
	{
		/// <summary>DatabaseInfo keys of the access tokens written by SetTokens and put back by ResetTokens.</summary>
		private static readonly string[] TokenKeys = { "LicMgrString", "VendorLicString", "AccessDataManager", "AccessAPlus", "ThirdParty", "OriginalDbId" };

		/// <summary>The token values SetTokens replaced (null: the key was absent); null when no tokens are set.</summary>
		private Dictionary<string, string> mySavedTokens;
		private string myOriginalDbId;

		/// <summary>The database's identity, made when it was created.</summary>
		public Guid DatabaseIdentity
		{
			get
			{
				Guid identity;
				if (Guid.TryParse(GetInfo("DatabaseIdentity"), out identity)) return identity;
				identity = Guid.NewGuid();
				SetInfo("DatabaseIdentity", identity.ToString());
				return identity;
			}
		}

		/// <summary>
		/// The identity of the database this one was backed up from; a new value is stored by the
		/// next SetTokens.
		/// </summary>
		public string OriginalDbId
		{
			get { return myOriginalDbId ?? GetInfo("OriginalDbId") ?? ""; }
			set { myOriginalDbId = value ?? ""; }
		}

		/// <summary>True when the database has no creator (reader) password, so anyone may read it.</summary>
		public bool isPublic
		{
			get
			{
				string hash = GetInfo("CreatorPwdHash");
				return string.IsNullOrEmpty(hash) || ApedServerHost.VerifyPassword("", hash);
			}
		}

		/// <summary>True when password is the creator password given to CreateNew.</summary>
		public bool ConfirmCreatorsPwd(string password)
		{
			string hash = GetInfo("CreatorPwdHash");
			return !string.IsNullOrEmpty(hash) && ApedServerHost.VerifyPassword(password ?? "", hash);
		}

		/// <summary>
		/// Confirms the application password against the hash stored in DatabaseInfo
		/// (ApplicationPwdHash); false when it differs or none is stored.
		/// </summary>
		public bool ConfirmApplicationPwd(string password)
		{
			string hash = GetInfo("ApplicationPwdHash");
			return !string.IsNullOrEmpty(hash) && ApedServerHost.VerifyPassword(password ?? "", hash);
		}

		/// <summary>The licence-manager string the database carries ("" when none).</summary>
		public string GetLicMgrString()
		{
			return GetInfo("LicMgrString") ?? "";
		}

		/// <summary>
		/// Writes (and commits) the access tokens and OriginalDbId, keeping the values they replace
		/// for ResetTokens.
		/// </summary>
		public void SetTokens(string licMgrString, string vendorLicString, bool accessDataManager, bool accessAPlus, string thirdParty)
		{
			string[] values = { licMgrString ?? "", vendorLicString ?? "", accessDataManager ? "1" : "0", accessAPlus ? "1" : "0",
				thirdParty ?? "", myOriginalDbId ?? "" };
			Run(() =>
			{
				Dictionary<string, string> saved = new Dictionary<string, string>();
				using (SqliteTransaction transaction = Connection.BeginTransaction())
				{
					for (int i = 0; i < TokenKeys.Length; i++)
					{
						saved[TokenKeys[i]] = GetInfo(TokenKeys[i]);
						SetInfo(TokenKeys[i], values[i]);
					}
					transaction.Commit();
				}
				if (mySavedTokens == null) mySavedTokens = saved;
				return true;
			});
		}

		/// <summary>Puts back the token values SetTokens replaced (removes the tokens when there were none).</summary>
		public void ResetTokens()
		{
			Run(() =>
			{
				using (SqliteTransaction transaction = Connection.BeginTransaction())
				{
					foreach (string key in TokenKeys)
					{
						string value = null;
						if (mySavedTokens != null) mySavedTokens.TryGetValue(key, out value);
						if (value == null)
							GatewaySql.Exec(Connection, "DELETE FROM DatabaseInfo WHERE Key = @p0", key);
						else
							SetInfo(key, value);
					}
					transaction.Commit();
				}
				mySavedTokens = null;
				return true;
			});
		}

		/// <summary>Drops the database from its server (its own connection is closed first).</summary>
		public void Delete()
		{
			string server = DataSource, database = DatabaseName;
			try
			{
				ApedServerHost.CheckDatabaseAccess(server, UserName, database, true);
				CloseConnection();
				ApedServerHost.Drop(server, database);
			}
			catch (Exception ex)
			{
				throw new GatewayException(ex.Message, ex);
			}
		}

		/// <summary>Drops the database unless a connection other than this object's own uses it.</summary>
		public void DeleteDatabaseIfNotInUse()
		{
			if (ApedServerHost.InUse(DataSource, DatabaseName, myConnection))
				throw new GatewayException("Cannot drop database \"" + DatabaseName + "\" because it is currently in use.");
			Delete();
		}
	}
}
