/*
 * Administers SQL Server databases through the SQL-DMO COM objects and the program's
 * ApedApplication and SqlServerDatabase helpers. It lists local instances, checks server, user and
 * database names, and creates, registers, deletes, backs up, restores and copies databases. Work
 * happens only for the "SQL Server" type string or DatabaseProviderType.SqlServer; other types get
 * false or a null out value. Most failures are caught and shown in a warning message box rather
 * than thrown. The caller therefore learns of failure only through the bool result or a null out
 * parameter.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using BelneLia.APED;


namespace BelneLia.APED.Controls
{
	public class ApedDatabases : IApedDatabases
	{
		public ApedDatabases()
		{
		}

		/// <summary>
		/// The databaseType argument is not consulted. Any exception from creating the COM server
		/// or listing instances is swallowed and leaves localServerNames null, whereas success
		/// yields an ArrayList that may be empty.
		/// </summary>
		public void GetLocalServerNames(string databaseType, out ICollection localServerNames)
		{
			localServerNames = null;
            try
            {
                SQLDMO.SQLServer2Class server = new SQLDMO.SQLServer2Class();

                // SQL-DMO collections are 1-based, which is why the loop below starts at 1 and
                // runs through Count inclusive.
                SQLDMO.NameList nameList = server.ListInstalledInstances("(local)");

                ArrayList h = new ArrayList();

                if ((nameList != null) && (nameList.Count > 0))
                {
                    // This NameList is read from 1 to Count, as ValidateServerName reads its list
                    // from 1 to Count.
                    for (int i = 1; i <= nameList.Count; i++)
                    {
                        h.Add(nameList.Item(i).ToString());
                    }
                }

                // The list is published only after the loop completes, so a failure part-way
                // through never hands back a partial list.
                localServerNames = h;

            }
            catch (Exception)
            {
            }
		}

		/// <summary>
		/// Always hands back a null password, whatever database is given.
		/// </summary>
		public void GetUserPassword(IDatabase database, out string userPassword)
		{
			userPassword = null;
		}

		/// <summary>
		/// Returns true only when the type is SQL Server, the login succeeds, and no database on
		/// the server has the same name ignoring case. For example, "pure" against an existing
		/// "PURE" gives false. databaseType and databaseName must be non-null because
		/// ToUpperInvariant is called on them directly.
		/// </summary>
		public bool ValidateDatabaseName(string databaseType, string serverName, string userName, string userPassword, string databaseName)
		{
			// Must be unique for all server logins for a given server.
			if (databaseType.ToUpperInvariant().CompareTo("SQL SERVER") == 0)
			{
				databaseName = databaseName.ToUpperInvariant();

				SQLDMO.SQLServer	server = null;
				bool				bLinked;

				// The ref overload fills server with the connected SQL-DMO object. A failed login
				// returns false, the same answer as a taken name, so callers cannot tell the two
				// apart.
				bLinked = ApedApplication.LinkingToSQLServer(serverName, userName, userPassword, ref server);
				if (bLinked == false)
				{
					return false;
				}
	
				IEnumerator enumDatabases = server.Databases.GetEnumerator();
				while (enumDatabases.MoveNext())
				{
					SQLDMO.Database database = (SQLDMO.Database) enumDatabases.Current;
					string databaseName1 = database.Name.ToUpperInvariant();
					// Both sides are upper-cased invariantly before CompareTo, making the match
					// case-insensitive independent of the current culture.
					if (databaseName1.CompareTo(databaseName) == 0)
					{
						return false;
					}
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// Returns false for every input.
		/// </summary>
		public bool ValidateUserName(string databaseType, string serverName, string userName)
		{
			return false;
		}

		/// <summary>
		/// Looks for serverName among the servers SQL-DMO can see on the network, matching the
		/// whole name ignoring case. Any exception, including one from a null serverName, becomes
		/// false.
		/// </summary>
		public bool ValidateServerName(string databaseType, string serverName)
		{
			if (databaseType.ToUpperInvariant().CompareTo("SQL SERVER") == 0)
			{
				SQLDMO.NameList nameList = null;

				try
				{
                    SQLDMO.ApplicationClass sqlDmo = new SQLDMO.ApplicationClass();


					nameList = sqlDmo.ListAvailableSQLServers();

					// This listing is read from 1 to Count inclusive, like the loop in
					// GetLocalServerNames.
					for (int i = 1 ; i <= nameList.Count ; i++)
					{
						string serverName1 = nameList.Item(i);
						// Null entries in the listing are skipped rather than compared.
						if (serverName1 != null)
						{
							if (serverName1.ToUpperInvariant().CompareTo(serverName.ToUpperInvariant()) == 0)
							{
								return true;
							}
						}
					}
				}
				catch (Exception)
				{
					// Error occurred. Return "false".
					return false;
				}

				return false;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Answers whether a login with these credentials succeeds. It uses the LinkingToSQLServer
		/// overload that does not hand back the server object.
		/// </summary>
		public bool ValidateUser(string databaseType, string serverName, string userName, string userPassword)
		{
			if (databaseType.ToUpperInvariant().CompareTo("SQL SERVER") == 0)
			{
				bool			bLinked;

				bLinked = ApedApplication.LinkingToSQLServer(serverName, userName, userPassword);

				return bLinked;
			}

			return false;
		}

        /// <summary>
        /// Always returns false, without using the database or the options object.
        /// </summary>
        public bool SetDatabaseSecurityOptions(IDatabase database, object afwSecurityOptions)
		{
			return false;
		}

		/// <summary>
		/// The type test here is an exact, case-sensitive match on "SQL Server", unlike the
		/// invariant upper-case tests in the validate methods. Any other string, not only an Oracle
		/// type, gets the Oracle warning and a null database.
		/// </summary>
		public void CreateNewDatabase(	string		databaseType, 
										string		serverName, 
										string		databaseName, 
										string		userName, 
										string		userPassword, 
										string		creator_Pwd, 
										out IDatabase	database)
		{
			database = null;
			

			try
			{
				if (databaseType.CompareTo("SQL Server") == 0)
				{
					SqlServerDatabase	sqlServerDatabase = new SqlServerDatabase();
					// The owner and writer password go to CreateNew as empty strings. The reader
					// password is creator_Pwd, and databaseName is passed both as the first and
					// the fifth argument.
					string				owner = "";
					string				writer_Pwd = "";
					string				reader_Pwd = creator_Pwd;
	                
					sqlServerDatabase.CreateNew(databaseName, serverName, userName, userPassword, databaseName, owner, writer_Pwd, reader_Pwd);

					// database is assigned only after CreateNew returns, so any exception leaves
					// the out value null.
					database = sqlServerDatabase;
				}
				else
				{
					MessageBox.Show("This function is not supported for Oracle databases", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
			catch (GatewayException exc)
			{
				// A GatewayException shows its own message unprefixed; any other exception gets
				// the "error occurred creating" prefix.
				MessageBox.Show(exc.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch (Exception exc)
			{
				MessageBox.Show("An error occurred creating the database: " + exc.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Compares the type with == (exact, case-sensitive). It returns a null database when the
		/// type differs or Connect returns false. There is no try block, so an exception thrown by
		/// Connect reaches the caller.
		/// </summary>
		public void RegisterDatabase(	string			databaseType, 
										string			databaseAlias, 
										string			serverName, 
										string			databaseName, 
										string			userName, 
										string			userPassword,
										out IDatabase	database)
		{
			database = null;

            if (databaseType == "SQL Server")
            {
                SqlServerDatabase sqlServerDatabase = new SqlServerDatabase();

                if (sqlServerDatabase.Connect(databaseAlias, serverName,
                                              userName, userPassword,
                                              databaseName))
                {
                    database = sqlServerDatabase;
                    return;
                }
            }
        }
		
		/// <summary>
		/// Any failure shows the same permission warning and is not rethrown. This includes a
		/// database that is not a SqlServerDatabase (the cast fails) or a null one.
		/// </summary>
		public void DeleteDatabase(IDatabase database)
		{
			try
			{
                ((SqlServerDatabase)database).Delete();
			}
			catch (Exception)
			{
				string message = "Error occurred while trying to delete the database permanently from this server. Make sure you have permission to drop databases from this server.";
				MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		public bool BackupDatabase(	DatabaseProviderType	databaseType,
									string					serverName, 
									string					databaseName, 
									string					userName, 
									string					userPassword,
									string					backupToFileName)
		{
			// CompareTo on the enum returns 0 only for SqlServer, so every other provider falls to
			// the plain false at the end.
			if (databaseType.CompareTo(DatabaseProviderType.SqlServer) == 0)
			{
				try
				{
                    SQLDMO.SQLServer server = null;
					bool bLinked = ApedApplication.LinkingToSQLServer(serverName, userName, userPassword, ref server);
					if (bLinked == false)
					{
						// The login failure is reported here, so the outer catch never shows its
						// generic backup message for it.
						string message = "Linking to the server " + serverName + " failed. Check your input for Login Name, Password, and Server. The failure might be also caused by not running in SQL Server Authentication Mode.";
						MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return (false);
					}
					//	Create the Backup instance.
                    SQLDMO.Backup log = new SQLDMO.BackupClass();

					//	Associate a disk file to the backup file.
					log.Devices = log.Files;

					//	Specify the destination log file.
					log.Files = backupToFileName;
	                
					//	Specify the database to be backed up.
					log.Database = databaseName;

					//	Backup the database to the log.
					log.SQLBackup(server);

					//	Return result.
					return (true);
				}
				catch (System.Threading.ThreadAbortException)
				{
					// A thread abort is caught ahead of the general handler so no message box
					// appears. The runtime raises the abort again when this block ends.
					return false;
				}
				catch (Exception)
				{
					string message = "Error occurred while trying to backup the database from this server.";
					MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
			}
			else
			{
				return (false);
			}
		}

		public bool RestoreDatabase(	DatabaseProviderType	databaseType,
										string					serverName, 
										string					databaseName, 
										string					userName, 
										string					userPassword,
										string					restoreFromFileName)
		{
			// Follows the same login, file and database setup as BackupDatabase, in the reverse
			// direction.
			if (databaseType.CompareTo(DatabaseProviderType.SqlServer) == 0)
			{
				try
				{
                    SQLDMO.SQLServer server = null;
					bool bLinked = ApedApplication.LinkingToSQLServer(serverName, userName, userPassword, ref server);
					if (bLinked == false)
					{
						string message = "Linking to the server " + serverName + " failed. Check your input for Login Name, Password, and Server. The failure might be also caused by not running in SQL Server Authentication Mode.";
						MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return (false);
					}

					//	Create the Restore instance.
                    SQLDMO.Restore log = new SQLDMO.RestoreClass();

					//	Associate a disk file to the restore file.
					log.Devices = log.Files;

					//	Specify the restore source log file.
					log.Files = restoreFromFileName;
	                
					//	Specify the database to be restored.
					log.Database = databaseName;

					// ReplaceDatabase makes the restore overwrite an existing database of the same
					// name instead of failing on it.
					log.ReplaceDatabase = true;

					//	Restore the database from the log.
					log.SQLRestore(server);

					//	Return result.
					return (true);
				}
				catch (System.Threading.ThreadAbortException)
				{
					// As in BackupDatabase, an abort skips the message box and is raised again
					// when the block ends.
					return false;
				}
				catch (Exception)
				{
					string message = "Error occurred while trying to restore the database from this file.";
					MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
			}
			else
			{
				return (false);
			}
		}

		/// <summary>
		/// Returns true only when the provider is SqlServer and CopyEntireDatabase reports success.
		/// An exception from the constructor or the copy is shown with its own message and turned
		/// into false.
		/// </summary>
		public bool CopyCompleteDatabase(	DatabaseProviderType	databaseType,
											string					sourceServerName, 
											string					sourceDatabaseName, 
											string					sourceUserName, 
											string					sourceUserPassword,
											string					destServerName, 
											string					destDatabaseName, 
											string					destUserName, 
											string					destUserPassword)
		{
			CopyDatabaseClass copyDB = null;
			
			try
			{
				if (databaseType.CompareTo(DatabaseProviderType.SqlServer) == 0)
				{
					copyDB = new CopyDatabaseClass(	DatabaseProviderType.SqlServer,
													sourceServerName, sourceDatabaseName, sourceUserName, sourceUserPassword,
													destServerName, destDatabaseName, destUserName, destUserPassword);

					if ((copyDB != null) && (copyDB.CopyEntireDatabase() == true))
					{
						return (true);
					}
					else
					{
						return (false);
					}
				}
				else
				{
					return (false);
				}
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message, "Error Copying APED Database.", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return (false);
			}
		}
	}
}
