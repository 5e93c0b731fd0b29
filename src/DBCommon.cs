/*
 * Two value holders for database access. DBVersion pairs a databank alias with a version number.
 * APEDLogin gathers a login's name, server, role, password, previous password, a change flag and a
 * list of database names. Both only store what their constructors or setters are given; neither
 * opens a connection or checks any value.
 */
using System;
using System.IO.Compression;
using System.Windows.Forms;
using System.Collections;
using System.Security.Cryptography;

namespace BelneLia.APED.Controls
{
	#region Interface IDBVersion
/// <summary>
/// Summary description for DBVersion.
/// </summary>
	public class DBVersion: IDBVersion
	{
		#region Member Variables
		private string myAlias = string.Empty;
		/// <summary>
		/// After the parameterless constructor the version is -1 and the alias is empty rather than
		/// null; the two-argument constructor replaces both with whatever it receives, null
		/// included.
		/// </summary>
		private Int32 myVersion = -1;
		#endregion

		#region Constructors/Destructor
		/// <summary>
		/// Constructor.
		/// </summary>
		public DBVersion()
		{
		}

		/// <summary>
		/// Overload Constructor.
		/// </summary>
		/// <param name="alias">Databank's alias.</param>
		/// <param name="version">Box (DataBank) version number.</param>
		public DBVersion(string alias, Int32 version)
		{
			this.myAlias = alias;
			this.myVersion = version;
		}
		#endregion

		#region IDBVersion Members
		public string Alias
		{
			set { this.myAlias = value; }
			get { return this.myAlias; }
		}
		public Int32 Version
		{
			set { this.myVersion = value; }
			get { return this.myVersion; }
		}
		#endregion
	}
	#endregion
	#region Interface IAPEDLogin
/// <summary>
/// Description of APEDLogin.
/// </summary>
	public class APEDLogin: IAPEDLogin
	{
		#region Member Variables
		private string myLoginName = string.Empty;
		private string myServerName = string.Empty;
		/// <summary>
		/// The parameterless constructor leaves the role at 3. The three-argument constructor
		/// overwrites it, while both leave the passwords empty and Change false.
		/// </summary>
		private Int32 myServerRole = 3;
		private string myPassword = string.Empty;
		private string myOldPassword = string.Empty;
		private bool myChange = false;
		/// <summary>
		/// DBNames stays null until its setter runs, so readers must check it before enumerating.
		/// </summary>
		private ArrayList myDBNames = null;
		#endregion

		#region Constructors/Destructor
		public APEDLogin()
		{
		}
		public APEDLogin(string loginName, string serverName, Int32 serverRole)
		{
			myLoginName = loginName;
			myServerName = serverName;
			myServerRole = serverRole;
		}
		#endregion
		#region IAPEDLogin Members
		public string LoginName
		{
			set { myLoginName = value; }
			get { return myLoginName; }
		}
		public string ServerName
		{
			set { myServerName = value; }
			get { return myServerName; }
		}
		public Int32 ServerRole
		{
			set { myServerRole = value; }
			get { return myServerRole; }
		}
		public string Password
		{
			set { myPassword = value; }
			get { return myPassword; }
		}
		public string OldPassword
		{
			set { myOldPassword = value; }
			get { return myOldPassword; }
		}
		public bool Change
		{
			set { myChange = value; }
			get { return myChange; }
		}
		public System.Collections.ArrayList DBNames
		{
			set { myDBNames = value; }
			get { return myDBNames; }
		}
		#endregion
	}
	#endregion

}
