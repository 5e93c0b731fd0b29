/*
 * Lists the user databases on a SQL Server whose schema version this build supports, and collects
 * the server logins whose names contain "apeduser" along with a role-based type code.
 * GetAPEDDatabaseList builds an SMO connection from the credentials and calls GetSQLVersion, which
 * both reads the major version and turns any connection exception into one message string. It then
 * opens each candidate database through SqlServerDatabase and keeps those whose version is zero or
 * within the supported maximum. Exception text is staged in static fields shared by both methods,
 * and a login failure on a remote server is handed to APEDSMOGlobal.LinkingToRemoteSQLServer.
 */
using System;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Collections;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for APEDSMOClass.
	/// </summary>
	public class APEDSMOClass
	{
        /// <summary>
        /// These hold the last exception's own message, its base exception message and its inner
        /// exception message; being static, they are written by both methods below and keep their
        /// values between calls.
        /// </summary>
        private static String error1 = String.Empty;
        private static String error2 = String.Empty;
        private static String error3 = String.Empty;

        /// <summary>
        /// Known message fragments that are matched against the inner exception text to choose the
        /// reported error.
        /// </summary>
        private static string sCase1a = "Failed to connect to server";    //error1
        private static string sCase1b = "Login failed for user";        //error3

        private static string sCase2a = "The network path was not found";   //error1
        private static string sCase2b = "The server was not found or was not accessible. Verify that the instance name is correct and that SQL Server is configured to allow remote connections.";   //error3

        private static string sCase3b = "Login failed. The login is from an untrusted domain and cannot be used with Windows authentication.";   //error3

        /// <summary>
        /// Returns database aliases, or, when version is passed in as -100, the still-connected
        /// SqlServerDatabase objects themselves; version is overwritten with the server's major
        /// version, and error is empty on success.
        /// </summary>
        public static ArrayList GetAPEDDatabaseList(string serverName, string userName, string userPassword, out string error, ref int version)
        {
            error = String.Empty;
            ArrayList dbList = new ArrayList();

            // The -100 request must be read here, because GetSQLVersion overwrites version before
            // the loop runs.
            bool bLoadAll = false;
            if (version == -100)
                bLoadAll = true;
            
            ServerConnection serverConnection = null;
            Server server = null;

            try
            {
                // Both a user name and a password select SQL authentication; if either is empty,
                // Windows integrated login is used instead.
                if ((!string.IsNullOrEmpty(userName)) && (!string.IsNullOrEmpty(userPassword)))
                {
                    serverConnection = new ServerConnection(serverName, userName, userPassword);
                    serverConnection.LoginSecure = false;
                }
                else
                {
                    serverConnection = new ServerConnection(serverName);
                    serverConnection.LoginSecure = true;
                }

                server = new Server(serverConnection);

                // Reading VersionMajor makes SMO reach the server, so a bad server name or login
                // comes back here as an error string and the database loop is skipped.
                error = GetSQLVersion(server, userName, out version);
                if (string.IsNullOrEmpty(error))
                {
                    foreach (Microsoft.SqlServer.Management.Smo.Database db in server.Databases)
                    {
                        // A failure on one database is only recorded in error1, and the loop moves
                        // on to the next database.
                        try
                        {
                            // System databases, inaccessible ones, names longer than nine
                            // characters and pending objects are skipped; for example, a
                            // ten-character name such as "APEDDATA01" is never listed.
                            if (db.IsSystemObject || !db.IsAccessible || db.Name.Length > 9 || db.State == SqlSmoState.Pending)
                                continue;

                            string dbName = db.Name;

                            SqlServerDatabase apedDB = new SqlServerDatabase();
                            // A database that fails to open has its wrapper closed and disposed
                            // before it is skipped.
                            if (!apedDB.Connect(dbName, serverName, userName, userPassword, dbName))
                            {
                                apedDB.CloseConnection();
                                apedDB.Dispose();
                                continue;
                            }

                            int version1 = apedDB.Version;
                            
                            // Version 0 databases are listed without the schema range check.
                            if (version1 == 0)
                            {
                                if (bLoadAll)
                                    dbList.Add(apedDB);
                                else
                                {
                                    dbList.Add(apedDB.Alias);
                                    apedDB.CloseConnection();
                                    apedDB.Dispose();
                                }
                            }
                            else
                            {
                                if (version1 <= ApedGlobal.APED_DB_SCHEMA_MAX_RELEASE_NUMBER)
                                {
                                    // With bLoadAll the open connection is handed to the caller,
                                    // who then owns closing and disposing it; otherwise only the
                                    // alias is kept and the connection is released at once.
                                    if (bLoadAll)
                                    {
                                        dbList.Add(apedDB);
                                    }
                                    else
                                    {
                                        dbList.Add(apedDB.Alias);

                                        apedDB.CloseConnection();
                                        apedDB.Dispose();

                                    }
                                }
                                else
                                {
                                    // Databases whose version is above
                                    // ApedGlobal.APED_DB_SCHEMA_MAX_RELEASE_NUMBER are closed and
                                    // left out of the list.
                                    apedDB.CloseConnection();
                                    apedDB.Dispose();
                                }
                            }
                        }
                        catch (Exception ee)
                        {
                            error1 = ee.Message;
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // The reported message prefers the inner exception text, then the base exception
                // text, then the exception's own message.
                error1 = err.Message;
                if (err.GetBaseException() != null && !string.IsNullOrEmpty(err.GetBaseException().Message))
                    error2 = err.GetBaseException().Message;
                if (err.InnerException != null && !string.IsNullOrEmpty(err.InnerException.Message))
                    error3 = err.InnerException.Message;

                if (!string.IsNullOrEmpty(error3))
                {
                    if (error3.Contains(sCase3b))
                        error = sCase3b;
                    if (error3.Contains(sCase2b))
                        error = sCase2b;
                    if (error3.Contains(sCase1b) && !string.IsNullOrEmpty(userName))
                        error = sCase1b + " '" + userName + "'.";
                    else
                        error = error3; 
                }                
                else if (!string.IsNullOrEmpty(error2))
                    error = error2;
                else if (!string.IsNullOrEmpty(error1))
                    error = error1;     
            }
            finally
            {
                //--This following addition of code to close the database connection in the Linking 
                //--Function
                if (serverConnection != null)
                {
                    // The SMO connection is disconnected on success and on failure alike, since
                    // the list does not need it after enumeration.
                    serverConnection.Disconnect();
                    serverConnection = null;
                }

                if (server!=null)
                { 
                    server = null;
                }
            }

            // A login failure against a server that is neither a local instance nor LocalDB is
            // passed to LinkingToRemoteSQLServer, which may rewrite error; the returned list is
            // unchanged.
            if (error.Contains("Login failed")&&!ApedApplication.IsLocalServerInstance(serverName)&&!ApedApplication.IsLocalDB(serverName))
            {               
                APEDSMOGlobal.LinkingToRemoteSQLServer(serverName, userName, userPassword, ref error);             
            }

            return dbList;
        }

        /// <summary>
        /// On success it returns an empty string and sets version to the server's major version; on
        /// failure version stays -1 and the return value holds the chosen message, with userName
        /// used only in the login-failure text.
        /// </summary>
        public static string GetSQLVersion(Server svr, string userName, out int version)
        {
            string error = String.Empty;
            version = -1;

            try
            {
                version = svr.VersionMajor;
            }
            catch (Exception e)
            {
                error1 = e.Message;
                if (e.GetBaseException() != null && !string.IsNullOrEmpty(e.GetBaseException().Message))
                    error2 = e.GetBaseException().Message;
                if (e.InnerException != null && !string.IsNullOrEmpty(e.InnerException.Message))
                    error3 = e.InnerException.Message;

                if (!string.IsNullOrEmpty(error3))
                {
                    if (error3.Contains(sCase3b))
                        error = sCase3b;
                    if (error3.Contains(sCase2b))
                        error = sCase2b;
                    if (error3.Contains(sCase1b) && !string.IsNullOrEmpty(userName))
                        error = sCase1b + " '" + userName + "'.";
                    else
                        error = error3;                  
                }
                else if (!string.IsNullOrEmpty(error2))
                    error = error2;
                else if (!string.IsNullOrEmpty(error1))
                    error = error1; 
            }

            return error;
        }

        /// <summary>
        /// Returns an empty string with APEDlogins filled with APEDLogin items, or returns the
        /// connection error and leaves APEDlogins null.
        /// </summary>
        public static string GetLoginsFromSQLServer(string serverName, out ArrayList APEDlogins)
        {
            APEDlogins = null;

            Server server = null;
            // The server is connected with an empty user name and password, and any non-empty
            // result is returned before server is used.
            string error = APEDSMOGlobal.LinkingToSQLServer(serverName, "", "", ref server);
            if (!string.IsNullOrEmpty(error))
                return error;


            APEDlogins = new ArrayList();
            foreach (Login login in server.Logins)
            {
                // The name match is case-insensitive, so "APEDUser1" and "myapeduser" both
                // qualify.
                if (login.Name.ToLowerInvariant().Contains("apeduser"))
                {
                    // The type code is 0 for sysadmin members, 1 for dbcreator members and 3
                    // otherwise; sysadmin wins when a login belongs to both roles.
                    int type = 3; //Public
                    if (login.IsMember("sysadmin"))
                        type = 0; //DBA
                    else if (login.IsMember("dbcreator"))
                        type = 1; //APC

                    IAPEDLogin loginMember = new APEDLogin(login.Name, serverName, type);
                    APEDlogins.Add(loginMember);
                }
            }

            if (server != null)
                server = null;

            return error;
        }
    }
}
