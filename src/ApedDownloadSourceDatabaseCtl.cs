/*
 * A WinForms panel that collects a remote SQL Server name, an authentication mode, login details
 * and a properties database, then connects to that database and hands it to the caller. Text and
 * selection handlers copy the control values into private fields. Entering the database list
 * checks those fields, probes the server and fills the list with the databases it can open.
 * Leaving the panel checks them again and stores the connected database in the IApedDatabase
 * handed out by the first constructor. ApedGlobal.bCheck is shared with other code: pointing the
 * mouse at an input clears it, entering the database list sets it, and leaving the panel does
 * nothing while it is false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Besides being the panel, the class implements IApedDatabases, so callers can also use its
	/// server, user and database-name checks and its database creation.
	/// </summary>
	public class ApedDownloadSourceDatabaseCtl: UserControl,
	                                            IApedDatabases
	{
		#region Private Data Members

		private System.Windows.Forms.GroupBox groupBoxTitle;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.TextBox textBoxUserName;
		private System.Windows.Forms.TextBox textBoxPassword;
		private System.Windows.Forms.Label labelLoginName;
		private System.Windows.Forms.Label labelPassword;
		private System.Windows.Forms.Label labelServerName;
		private System.Windows.Forms.GroupBox groupBoxConnection;
		private System.Windows.Forms.ComboBox comboBoxServerName;
		private System.ComponentModel.Container components = null;
		
		private System.Windows.Forms.Label labelDatabaseType;
		private System.Windows.Forms.ComboBox comboBoxDatabaseType;
		private System.Windows.Forms.Label labelDatabase;
		private System.Windows.Forms.ComboBox comboBoxDatabase;
		private const string DBTYPE_ORACLE = "Oracle";
		private const string DBTYPE_SQLSERVER = "SQL Server";
		private string LOCAL_SERVER = "";
		
		/// <summary>
		/// These six fields mirror the controls through the TextChanged and SelectedIndexChanged
		/// handlers and back the public properties of the same names. Validation and the Leave
		/// handler read the fields, not the controls.
		/// </summary>
		private string databaseName = "";
		private string databaseAlias = "";
		private string databaseType = "";
		private string userName = "";
		private string userPassword = "";
		private string serverName = "";
		
		private IDatabase myDatabase;
		/// <summary>
		/// Created once and given to the caller as the constructor's out argument. The Leave
		/// handler later fills in its ApedSourceDatabase and Name, and the caller sees the result
		/// through that same reference.
		/// </summary>
		private IApedDatabase myApedDatabase = new ApedDatabase();
		
		/// <summary>
		/// Databases already registered, keyed by name. IsInSnapIn compares the keys without regard
		/// to case. When this is null, no duplicate check is made.
		/// </summary>
		private SortedList myApedDatabases;
		private ArrayList myServerNames;
		private string myServerName = "";
		/// <summary>
		/// Set after the first time focus enters the server box, so the server-list refresh runs
		/// only once per control.
		/// </summary>
		private bool mybServers = false;
		/// <summary>
		/// Set to false when listing databases throws a GatewayException. While it is false,
		/// leaving the panel shows a warning instead of connecting. It becomes true again on the
		/// next listing attempt.
		/// </summary>
		private bool mybLinking = true;
		private ArrayList myLocalServerNames;
		/// <summary>
		/// True while the server combo holds non-blank text.
		/// </summary>
		private bool bRemote = false;
		private System.Drawing.Rectangle m_initBounds;
		private System.Windows.Forms.RadioButton authRadio2;
		private System.Windows.Forms.RadioButton authRadio1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labelSQLInstance;
		private System.Drawing.Rectangle m_prevBounds;
		/// <summary>
		/// Layout record for each top-level control and each direct child, keyed by control Name.
		/// SortedList.Add throws on a duplicate key, so two controls with the same Name would make
		/// the constructor throw.
		/// </summary>
		private SortedList m_Controls = new SortedList();
		
		/// <summary>
		/// Scales each recorded control by multiplying its X, Y, W and H by the new size and
		/// truncating to int. For example, an X of 0.25 at width 536 gives x = 134.
		/// </summary>
		public void ResizeAllControls(int width,
		                              int height)
		{
			if (m_Controls != null &&
			    m_Controls.Count > 0)
			{
				foreach(IChildControl child in m_Controls.Values)
				{
					Control control = child.Child;
					
					int x = (int)(child.X * width);
					int y = (int)(child.Y * height);
					int cx = (int)(child.W * width);
					int cy = (int)(child.H * height);
					
					control.SetBounds(x,
					                  y,
					                  cx,
					                  cy);
				}
			}
			this.Refresh();
		}
		
		#endregion Private Data Members
		
		#region Public Methods
		
		/// <summary>
		/// Runs the same setup as the parameterless constructor. It also takes the local server
		/// list and the registered databases, and returns the IApedDatabase that is filled when the
		/// panel is left.
		/// </summary>
		public ApedDownloadSourceDatabaseCtl(ICollection localServerNames,
		                                     SortedList apedDatabases,
		                                     out IApedDatabase apedDatabase)
		{
			InitializeComponent();
			LOCAL_SERVER = GlobalControl.serverName;
			// Only SQL Server is added. Setting SelectedIndex already fires
			// comboBoxDatabaseType_SelectedIndexChanged, which also sets databaseType.
			comboBoxDatabaseType.Items.Add(DBTYPE_SQLSERVER);
			comboBoxDatabaseType.SelectedIndex = 0;
			databaseType = DBTYPE_SQLSERVER;
			if (comboBoxServerName.Text != "")
			{
				serverName = comboBoxServerName.Text;
			}
			if (localServerNames != null)
			{
				// The cast requires an ArrayList; any other ICollection throws
				// InvalidCastException. myServerNames refers to the same list, not a copy.
				myLocalServerNames = (ArrayList)localServerNames;
				myServerNames = myLocalServerNames;
				if (myServerNames.Count > 0)
				{
					myServerName = (string)myServerNames[0];
				}
			}
			if (apedDatabases != null)
			{
				myApedDatabases = apedDatabases;
			}
			apedDatabase = myApedDatabase;
			// Starts with the check enabled, so leaving the panel validates until the mouse enters
			// an input.
			ApedGlobal.bCheck = true;
			// The Load and VisibleChanged handlers repeat this focus once the control can actually
			// receive it.
			textBoxUserName.Focus();
			m_initBounds = this.Bounds;
			m_prevBounds = m_initBounds;
			// Records only two levels: the two group boxes and the controls directly inside them.
			if (this.Controls != null &&
			    this.Controls.Count > 0)
			{
				foreach(Control control in this.Controls)
				{
					IChildControl child = new ChildControl(this,
					                                       control);
					m_Controls.Add(control.Name,
					               child);
					
					if (control != null &&
					    control.Controls.Count > 0)
					{
						foreach(Control c in control.Controls)
						{
							IChildControl child2 = new ChildControl(this,
							                                        c);
							m_Controls.Add(c.Name,
							               child2);
						}
					}

				}
			}
			// Checking authRadio1 unchecks authRadio2. That fires authRadio2's handler only if
			// authRadio2 had been checked, so the explicit call makes sure the login fields are
			// enabled and the SQL mode is stored.
			if(ApedApplication.GetSQLAuthPreference() == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
			{
				authRadio1.Checked = true;
				authRadio2_CheckedChanged(authRadio2, EventArgs.Empty);
			}else{
				
				// Checking authRadio2 fires its handler, which disables the login fields and
				// stores Windows mode in GlobalControl.
				authRadio2.Checked = true;
			}
			
			// Without a local database server, the user cannot change the mode picked above: the
			// SQL option is disabled and the Windows option is hidden.
			if(! GlobalControl.localDBServer)
			{
				authRadio1.Enabled = false;
				authRadio2.Visible = false;
			}
			
		}//end of Constructor 1

		/// <summary>
		/// Same setup as the first constructor, but with no server list and no registered
		/// databases. IsInSnapIn therefore accepts any name, and no IApedDatabase is handed out.
		/// </summary>
		public  ApedDownloadSourceDatabaseCtl()
		{
			InitializeComponent();
			LOCAL_SERVER = GlobalControl.serverName;
			comboBoxDatabaseType.Items.Add(DBTYPE_SQLSERVER);
			comboBoxDatabaseType.SelectedIndex=0;
			databaseType = DBTYPE_SQLSERVER;
			if (comboBoxServerName.Text != "")
			{
				serverName = comboBoxServerName.Text;
			}			
			ApedGlobal.bCheck = true;
			textBoxUserName.Focus();
			m_initBounds = this.Bounds;
			m_prevBounds = m_initBounds;
			if (this.Controls != null &&
			    this.Controls.Count > 0)
			{
				foreach(Control control in this.Controls)
				{
					IChildControl child = new ChildControl(this,
					                                       control);
					m_Controls.Add(control.Name,
					               child);
					
					if (control != null &&
					    control.Controls.Count > 0)
					{
						foreach(Control c in control.Controls)
						{
							IChildControl child2 = new ChildControl(this,
							                                        c);
							m_Controls.Add(c.Name,
							               child2);
						}
					}

				}
			}//end of if
			
			if(ApedApplication.GetSQLAuthPreference() == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
			{
				authRadio1.Checked = true;
				authRadio2_CheckedChanged(authRadio2, EventArgs.Empty);
			}else{
				
				authRadio2.Checked = true;
			}
			
			if(! GlobalControl.localDBServer)
			{
				authRadio1.Enabled = false;
				authRadio2.Visible = false;
			}
			
		}//end of Constructor 2		
		#endregion Public Methods
		
		#region Protected Methods
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Event wiring here decides which handlers run. Removing a += line silently disables that
		/// handler's field syncing.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBoxTitle = new System.Windows.Forms.GroupBox();
			this.labelTitle = new System.Windows.Forms.Label();
			this.groupBoxConnection = new System.Windows.Forms.GroupBox();
			this.authRadio2 = new System.Windows.Forms.RadioButton();
			this.authRadio1 = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBoxDatabase = new System.Windows.Forms.ComboBox();
			this.labelDatabase = new System.Windows.Forms.Label();
			this.comboBoxDatabaseType = new System.Windows.Forms.ComboBox();
			this.labelDatabaseType = new System.Windows.Forms.Label();
			this.comboBoxServerName = new System.Windows.Forms.ComboBox();
			this.labelServerName = new System.Windows.Forms.Label();
			this.labelPassword = new System.Windows.Forms.Label();
			this.labelLoginName = new System.Windows.Forms.Label();
			this.textBoxPassword = new System.Windows.Forms.TextBox();
			this.textBoxUserName = new System.Windows.Forms.TextBox();
			this.labelSQLInstance = new System.Windows.Forms.Label();
			this.groupBoxTitle.SuspendLayout();
			this.groupBoxConnection.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxTitle
			// 
			this.groupBoxTitle.BackColor = System.Drawing.SystemColors.HighlightText;
			this.groupBoxTitle.Controls.Add(this.labelTitle);
			this.groupBoxTitle.Location = new System.Drawing.Point(0, -6);
			this.groupBoxTitle.Name = "groupBoxTitle";
			this.groupBoxTitle.Size = new System.Drawing.Size(536, 46);
			this.groupBoxTitle.TabIndex = 0;
			this.groupBoxTitle.TabStop = false;
			// 
			// labelTitle
			// 
			this.labelTitle.Location = new System.Drawing.Point(16, 16);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(502, 16);
			this.labelTitle.TabIndex = 0;
			this.labelTitle.Text = "Select a properties database from a remote server:";
			this.labelTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// groupBoxConnection
			// 
			this.groupBoxConnection.Controls.Add(this.labelSQLInstance);
			this.groupBoxConnection.Controls.Add(this.authRadio2);
			this.groupBoxConnection.Controls.Add(this.authRadio1);
			this.groupBoxConnection.Controls.Add(this.label1);
			this.groupBoxConnection.Controls.Add(this.comboBoxDatabase);
			this.groupBoxConnection.Controls.Add(this.labelDatabase);
			this.groupBoxConnection.Controls.Add(this.comboBoxDatabaseType);
			this.groupBoxConnection.Controls.Add(this.labelDatabaseType);
			this.groupBoxConnection.Controls.Add(this.comboBoxServerName);
			this.groupBoxConnection.Controls.Add(this.labelServerName);
			this.groupBoxConnection.Controls.Add(this.labelPassword);
			this.groupBoxConnection.Controls.Add(this.labelLoginName);
			this.groupBoxConnection.Controls.Add(this.textBoxPassword);
			this.groupBoxConnection.Controls.Add(this.textBoxUserName);
			this.groupBoxConnection.Location = new System.Drawing.Point(16, 48);
			this.groupBoxConnection.Name = "groupBoxConnection";
			this.groupBoxConnection.Size = new System.Drawing.Size(502, 264);
			this.groupBoxConnection.TabIndex = 1;
			this.groupBoxConnection.TabStop = false;
			this.groupBoxConnection.Text = "Identification and Connection for the database from the remote server";
			// 
			// authRadio2
			// 
			this.authRadio2.AutoSize = true;
			this.authRadio2.Location = new System.Drawing.Point(225, 96);
			this.authRadio2.Name = "authRadio2";
			this.authRadio2.Size = new System.Drawing.Size(69, 17);
			this.authRadio2.TabIndex = 12;
			this.authRadio2.TabStop = true;
			this.authRadio2.Text = "Windows";
			this.authRadio2.UseVisualStyleBackColor = true;
			this.authRadio2.CheckedChanged += new System.EventHandler(this.authRadio2_CheckedChanged);
			// 
			// authRadio1
			// 
			this.authRadio1.AutoSize = true;
			this.authRadio1.Location = new System.Drawing.Point(155, 96);
			this.authRadio1.Name = "authRadio1";
			this.authRadio1.Size = new System.Drawing.Size(46, 17);
			this.authRadio1.TabIndex = 11;
			this.authRadio1.TabStop = true;
			this.authRadio1.Text = "SQL";
			this.authRadio1.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(24, 96);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(108, 13);
			this.label1.TabIndex = 10;
			this.label1.Text = "Authentication Mode:";
			// 
			// comboBoxDatabase
			// 
			this.comboBoxDatabase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxDatabase.Location = new System.Drawing.Point(155, 225);
			this.comboBoxDatabase.Name = "comboBoxDatabase";
			this.comboBoxDatabase.Size = new System.Drawing.Size(323, 21);
			this.comboBoxDatabase.TabIndex = 4;
			this.comboBoxDatabase.SelectedIndexChanged += new System.EventHandler(this.comboBoxDatabase_SelectedIndexChanged);
			this.comboBoxDatabase.TextChanged += new System.EventHandler(this.comboBoxDatabase_TextChanged);
			this.comboBoxDatabase.Enter += new System.EventHandler(this.comboBoxDatabase_Enter);
			this.comboBoxDatabase.Leave += new System.EventHandler(this.comboBoxDatabase_Leave);
			// 
			// labelDatabase
			// 
			this.labelDatabase.Location = new System.Drawing.Point(24, 228);
			this.labelDatabase.Name = "labelDatabase";
			this.labelDatabase.Size = new System.Drawing.Size(107, 16);
			this.labelDatabase.TabIndex = 9;
			this.labelDatabase.Text = "Database:";
			// 
			// comboBoxDatabaseType
			// 
			this.comboBoxDatabaseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxDatabaseType.Location = new System.Drawing.Point(424, 19);
			this.comboBoxDatabaseType.Name = "comboBoxDatabaseType";
			this.comboBoxDatabaseType.Size = new System.Drawing.Size(55, 21);
			this.comboBoxDatabaseType.TabIndex = 0;
			this.comboBoxDatabaseType.Visible = false;
			this.comboBoxDatabaseType.SelectedIndexChanged += new System.EventHandler(this.comboBoxDatabaseType_SelectedIndexChanged);
			this.comboBoxDatabaseType.MouseEnter += new System.EventHandler(this.comboBoxDatabaseType_MouseEnter);
			// 
			// labelDatabaseType
			// 
			this.labelDatabaseType.Location = new System.Drawing.Point(24, 19);
			this.labelDatabaseType.Name = "labelDatabaseType";
			this.labelDatabaseType.Size = new System.Drawing.Size(107, 16);
			this.labelDatabaseType.TabIndex = 5;
			this.labelDatabaseType.Text = "Database Type:";
			this.labelDatabaseType.Visible = false;
			// 
			// comboBoxServerName
			// 
			this.comboBoxServerName.Location = new System.Drawing.Point(155, 51);
			this.comboBoxServerName.Name = "comboBoxServerName";
			this.comboBoxServerName.Size = new System.Drawing.Size(323, 21);
			this.comboBoxServerName.TabIndex = 1;
			this.comboBoxServerName.SelectedIndexChanged += new System.EventHandler(this.comboBoxServerName_SelectedIndexChanged);
			this.comboBoxServerName.SelectedValueChanged += new System.EventHandler(this.comboBoxServerName_SelectedValueChanged);
			this.comboBoxServerName.TextChanged += new System.EventHandler(this.comboBoxServerName_TextChanged);
			this.comboBoxServerName.Enter += new System.EventHandler(this.comboBoxServerName_Enter);
			this.comboBoxServerName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxServerName_KeyDown);
			this.comboBoxServerName.Leave += new System.EventHandler(this.comboBoxServerName_Leave);
			this.comboBoxServerName.MouseEnter += new System.EventHandler(this.comboBoxServerName_MouseEnter);
			// 
			// labelServerName
			// 
			this.labelServerName.Location = new System.Drawing.Point(24, 51);
			this.labelServerName.Name = "labelServerName";
			this.labelServerName.Size = new System.Drawing.Size(107, 16);
			this.labelServerName.TabIndex = 6;
			this.labelServerName.Text = "Server Name:";
			// 
			// labelPassword
			// 
			this.labelPassword.Location = new System.Drawing.Point(24, 183);
			this.labelPassword.Name = "labelPassword";
			this.labelPassword.Size = new System.Drawing.Size(107, 16);
			this.labelPassword.TabIndex = 8;
			this.labelPassword.Text = "Password:";
			// 
			// labelLoginName
			// 
			this.labelLoginName.Location = new System.Drawing.Point(24, 138);
			this.labelLoginName.Name = "labelLoginName";
			this.labelLoginName.Size = new System.Drawing.Size(107, 16);
			this.labelLoginName.TabIndex = 7;
			this.labelLoginName.Text = "Login Name:";
			// 
			// textBoxPassword
			// 
			this.textBoxPassword.Location = new System.Drawing.Point(155, 181);
			this.textBoxPassword.Name = "textBoxPassword";
			this.textBoxPassword.PasswordChar = '*';
			this.textBoxPassword.Size = new System.Drawing.Size(323, 20);
			this.textBoxPassword.TabIndex = 3;
			this.textBoxPassword.TextChanged += new System.EventHandler(this.textBoxPassword_TextChanged);
			this.textBoxPassword.Enter += new System.EventHandler(this.textBoxPassword_Enter);
			this.textBoxPassword.Leave += new System.EventHandler(this.textBoxPassword_Leave);
			this.textBoxPassword.MouseEnter += new System.EventHandler(this.textBoxPassword_MouseEnter);
			// 
			// textBoxUserName
			// 
			this.textBoxUserName.Location = new System.Drawing.Point(155, 137);
			this.textBoxUserName.Name = "textBoxUserName";
			this.textBoxUserName.Size = new System.Drawing.Size(323, 20);
			this.textBoxUserName.TabIndex = 2;
			this.textBoxUserName.TextChanged += new System.EventHandler(this.textBoxUserName_TextChanged);
			this.textBoxUserName.Enter += new System.EventHandler(this.textBoxUserName_Enter);
			this.textBoxUserName.Leave += new System.EventHandler(this.textBoxUserName_Leave);
			this.textBoxUserName.MouseEnter += new System.EventHandler(this.textBoxUserName_MouseEnter);
			// 
			// labelSQLInstance
			// 
			this.labelSQLInstance.AutoSize = true;
			this.labelSQLInstance.Location = new System.Drawing.Point(155, 31);
			this.labelSQLInstance.Name = "labelSQLInstance";
			this.labelSQLInstance.Size = new System.Drawing.Size(0, 13);
			this.labelSQLInstance.TabIndex = 13;
			// 
			// ApedDownloadSourceDatabaseCtl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.groupBoxConnection);
			this.Controls.Add(this.groupBoxTitle);
			this.Name = "ApedDownloadSourceDatabaseCtl";
			this.Size = new System.Drawing.Size(536, 330);
			this.Load += new System.EventHandler(this.ApedDownloadSourceDatabaseCtl_Load);
			this.VisibleChanged += new System.EventHandler(this.ApedDownloadSourceDatabaseCtl_VisibleChanged);
			this.Leave += new System.EventHandler(this.ApedDownloadSourceDatabaseCtl_Leave);
			this.groupBoxTitle.ResumeLayout(false);
			this.groupBoxConnection.ResumeLayout(false);
			this.groupBoxConnection.PerformLayout();
			this.ResumeLayout(false);

		}
		
		/// <summary>
		/// Puts the cursor in the login name box whenever the panel loads or is shown again.
		/// </summary>
		private void ApedDownloadSourceDatabaseCtl_Load(object sender,
		                                                EventArgs e)
		{
			textBoxUserName.Focus();
		}
		
		/// <summary>
		/// Commits the choice. It runs only while ApedGlobal.bCheck is true, and only after both
		/// validation steps pass. The &amp;&amp; means the server is contacted only when every
		/// field is filled in.
		/// </summary>
		private void ApedDownloadSourceDatabaseCtl_Leave(object sender,
		                                                 EventArgs e)
		{
			if (ApedGlobal.bCheck)
			{
				// Once listing the databases has failed, leaving the panel only warns and returns
				// until the database list is filled again.
				if(!mybLinking)
				{
					string message = "The linking to the databases from the server, " + serverName +
						", fails." ;
					MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					textBoxUserName.Focus();
					return;
				
				}
				if (ValidateInput1() && ValidateLinkAndServer())
				{
					IDatabase database;
					// database stays null if the connection fails. In that case myApedDatabase
					// keeps its previous values and no message is shown.
					GetSourceDatabase(databaseName, userName, userPassword, databaseType,
					                  serverName, out database);
					if (database != null)
					{
						// A fresh source record is built on each successful leave, replacing any
						// earlier one on myApedDatabase.
						IApedDatabase myApedSourceDataBase = new ApedDatabase();
						myApedSourceDataBase.Name = databaseName;
						myApedSourceDataBase.UserName = userName;
						myApedSourceDataBase.Password = userPassword;
						myApedSourceDataBase.ServerName = serverName;
						myApedSourceDataBase.ServerType = databaseType;
						myApedSourceDataBase.Database = database;
						myApedDatabase.ApedSourceDatabase = myApedSourceDataBase;
						myApedDatabase.Name = databaseName;
					}
				}
			}
		}
		
		private void ApedDownloadSourceDatabaseCtl_VisibleChanged(object sender,
		                                                          EventArgs e)
		{
			// Acts only when the panel becomes visible, not when it is hidden.
			if (this.Visible)
			{
				ApedDownloadSourceDatabaseCtl_Load(sender, e);
			}
		}
		
		private void comboBoxDatabaseType_SelectedIndexChanged(object sender,
		                                                       EventArgs e)
		{
			if (comboBoxDatabaseType.SelectedItem != null)
			{
				// The constructors add only SQL Server, so the Oracle branch runs only if another
				// item is put in the list.
				databaseType = comboBoxDatabaseType.SelectedItem.ToString().Trim();
				if (databaseType == DBTYPE_ORACLE)
				{
					MessageBox.Show("It is not supported for Oracle databases", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					comboBoxDatabaseType.Text = "";
					comboBoxDatabaseType.Focus();
				}

			}
		}

		
		private void comboBoxDatabaseType_MouseEnter(object sender,
		                                             System.EventArgs e)
		{
			// Clearing bCheck makes the next Leave of the panel skip validation, until focus
			// enters the database list and sets it again.
			ApedGlobal.bCheck = false;
		}
		
		private void comboBoxDatabaseType_Enter(object sender,
		                                        EventArgs e)
		{
		}
		
		private void comboBoxDatabaseType_Leave(object sender,
		                                        EventArgs e)
		{
			
		}
		
		private void comboBoxServerName_MouseEnter(object sender,
		                                           System.EventArgs e)
		{
			ApedGlobal.bCheck = false;
		}
		
		/// <summary>
		/// Each time focus enters the server box, the database choice is cleared and the list is
		/// re-enabled, which undoes the disabling done after a failed listing.
		/// </summary>
		private void comboBoxServerName_Enter(object sender,
		                                      EventArgs e)
		{
			databaseName = "";
			comboBoxDatabase.Enabled = true;
			comboBoxDatabase.Text = "";
			comboBoxDatabase.Items.Clear();
			string databaseType2 = databaseType.ToString();
			switch (databaseType2)
			{
				case DBTYPE_ORACLE:
					break;
					
				case DBTYPE_SQLSERVER:
					// mybServers limits the refresh, with its wait cursor, to the first entry.
					if (! mybServers )
					{
						this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
						RefreshSQLServerList();
						this.Cursor = System.Windows.Forms.Cursors.Default;
						mybServers = true;
					}
					break;
					
				// Reached when databaseType holds anything other than the two known names, such as
				// an empty string.
				default:
					MessageBox.Show("Please select a database type before continuing.", "APED", MessageBoxButtons.OK, MessageBoxIcon.Information);
					comboBoxDatabaseType.Focus();
					break;
			}
		}
		
		private void comboBoxServerName_SelectedIndexChanged(object sender,
		                                                     EventArgs e)
		{
			// Clears the database choice only when the server really changes. Picking the server
			// already stored keeps the current database.
			if (comboBoxServerName.SelectedItem != null)
			{
				if (serverName != "")
				{
					if (serverName != comboBoxServerName.SelectedItem.ToString())
					{
						databaseName = "";
						comboBoxDatabase.Text = "";
						comboBoxDatabase.Items.Clear();
						serverName = comboBoxServerName.SelectedItem.ToString();
					}
				}
				else
				{
					databaseName = "";
					comboBoxDatabase.Text = "";
					comboBoxDatabase.Items.Clear();
					serverName = comboBoxServerName.SelectedItem.ToString();
				}
			}
		}

		
		private void comboBoxServerName_SelectedValueChanged(object sender,
		                                                     EventArgs e)
		{
			
		}
		
		/// <summary>
		/// Every edit of the server text clears the version label and the login fields. Clearing
		/// the text boxes fires their TextChanged handlers, which reset userName and userPassword
		/// to "".
		/// </summary>
		private void comboBoxServerName_TextChanged(object sender,
		                                            EventArgs e)
		{
			this.labelSQLInstance.Text = "";
			this.textBoxUserName.Text = "";
			this.textBoxPassword.Text = "";
			
			// Unlike a list selection, any non-blank edit clears the database choice, even if the
			// trimmed name ends up the same.
			if (comboBoxServerName.Text.Trim() != "")
			{
				databaseName = "";
				comboBoxDatabase.Text = "";	
				comboBoxDatabase.Items.Clear();
				serverName = comboBoxServerName.Text.Trim();
				bRemote = true;
			}
			else
			{
				serverName = "";
				bRemote = false;
			}		
		}
		
		private void comboBoxServerName_KeyDown(object sender,
		                                        System.Windows.Forms.KeyEventArgs e)
		{
			// Return is marked handled so the key does nothing else. The server is then compared
			// by trimmed text, the same way as for a list selection.
			if (e.KeyCode == Keys.Return)
			{
				e.Handled = true;
				if (comboBoxServerName.Text.Trim() != "")
				{
					if (serverName != "")
					{
						if (serverName != comboBoxServerName.Text.Trim())
						{
							databaseName = "";
							comboBoxDatabase.Text = "";
							comboBoxDatabase.Items.Clear();
							serverName = comboBoxServerName.Text.Trim();
						}
					}
					else
					{
						databaseName = "";
						comboBoxDatabase.Text = "";
						comboBoxDatabase.Items.Clear();
						serverName = comboBoxServerName.Text.Trim();
					}
				}
				else
				{
					serverName = "";
				}	
			}		
		}
		
		private void comboBoxServerName_Leave(object sender,
		                                      EventArgs e)
		{

		}
		
		private void textBoxUserName_MouseEnter(object sender,
		                                        System.EventArgs e)
		{
			ApedGlobal.bCheck = false;
		}
		
		private void textBoxUserName_Enter(object sender,
		                                   EventArgs e)
		{
		}
		
		private void textBoxUserName_TextChanged(object sender,
		                                         EventArgs e)
		{
			// Stores the trimmed text, so " sa " becomes "sa"; blank text gives "".
			if (textBoxUserName.Text.Trim() != "")
			{
				userName = textBoxUserName.Text.Trim();
			}
			else
			{
				userName = "";
			}
		}
		
		/// <summary>
		/// Probes the server with the global credentials. It returns false if linking fails;
		/// otherwise it shows the version name for the server's major version.
		/// </summary>
		private bool SetSQLInstance(string serverName)
		{
			SQLDMO.SQLServer mySQLServer = null;
			
			bool bResult = ApedApplication.LinkingToSQLServer(serverName,
			                                                  GlobalControl.userName,
			                                                  GlobalControl.password,
			                                                  ref mySQLServer);
			
			if(!bResult)
			{
				return false;
			}
			
			int majorVersion = mySQLServer.VersionMajor;
			this.labelSQLInstance.Text = ApedApplication.GetSQLVersionName(majorVersion);

			return true;
			
		}//end of SetSQLInstance
		
		/// <summary>
		/// Same probe with the given credentials. On failure the label keeps whatever it held,
		/// which is "" after any server text change.
		/// </summary>
		private void SetSQLInstance(string serverName,
		                            string userName,
		                            string password)
		{
			SQLDMO.SQLServer mySQLServer = null;
			
			bool bResult = ApedApplication.LinkingToSQLServer(serverName,
			                                                  userName,
			                                                  password,
			                                                  ref mySQLServer);
			
			if(!bResult)
			{
				return;
			}
			
			int majorVersion = mySQLServer.VersionMajor;
			this.labelSQLInstance.Text = ApedApplication.GetSQLVersionName(majorVersion);
			
		}//end of SetSQLInstance		
		
		private void textBoxUserName_Leave(object sender,
		                                   EventArgs e)
		{
			
		}
		
		private void textBoxPassword_MouseEnter(object sender,
		                                        System.EventArgs e)
		{
			ApedGlobal.bCheck = false;
		}
		private void textBoxPassword_Enter(object sender,
		                                   EventArgs e)
		{
		}
				
		private void textBoxPassword_TextChanged(object sender,
		                                         EventArgs e)
		{
			// The password is stored trimmed, so spaces typed at either end are not part of
			// userPassword.
			if (textBoxPassword.Text.Trim() != "")
			{
				userPassword = textBoxPassword.Text.Trim();
			}
			else
			{
				userPassword = "";
			}
		}
		
		private void textBoxPassword_Leave(object sender,
		                                   EventArgs e)
		{
			
		}		
		
		/// <summary>
		/// Entering the database list turns the Leave check back on. It then validates the control
		/// text and the server, shows the server version, and rebuilds the list.
		/// </summary>
		private void comboBoxDatabase_Enter(object sender,
		                                    EventArgs e)
		{
			ApedGlobal.bCheck = true;
			if (ValidateInput2() && ValidateLinkAndServer())
			{
				SetSQLInstance(serverName,
				               userName,
				               userPassword);
				ArrayList databaseList = null;
				// Reset before each attempt, so a later successful listing lets Leave connect
				// again.
				mybLinking = true;
				try
				{
					GetDatabaseList(out databaseList);
				}
				catch(GatewayException exp)
				{
					MessageBox.Show(exp.Message,
					                "APED",
					                MessageBoxButtons.OK,
					                MessageBoxIcon.Warning);
					databaseList = null;
					mybLinking = false;
					
					databaseName = "";
					// Stays disabled until focus enters the server box again.
					comboBoxDatabase.Enabled = false;
					
				}//end of catch
				finally
				{
					// After a GatewayException the list is null and nothing is shown. When linking
					// fails, GetDatabaseList returns an empty list, which leads to the "no
					// properties database" message.
					if (databaseList != null)
					{
						if (databaseList.Count > 0)
						{
							comboBoxDatabase.Items.Clear();
							// This loop variable hides the databaseName field only inside the
							// loop. Filling the list does not change the selected name.
							foreach(string databaseName in databaseList)
							{
								comboBoxDatabase.Items.Add(databaseName);
							}
						}
						else
						{
							string msg = "Server " + serverName.ToUpperInvariant() + " does not have any properties database. Select a different server.";
							MessageBox.Show(msg,
							                "APED",
							                MessageBoxButtons.OK,
							                MessageBoxIcon.Warning);
							databaseName = "";
							comboBoxDatabase.Text = "";	
							comboBoxDatabase.Items.Clear();
							comboBoxServerName.Focus();
						}
					}//end of if
					
					
				}//end of finally
			}//end of if	
		}//end of comboBoxDatabase_Enter
		
		private void comboBoxDatabase_SelectedIndexChanged(object sender,
		                                                   EventArgs e)
		{
			// Clearing the selection brings a null SelectedItem here; that case is ignored.
			if (comboBoxDatabase.SelectedItem == null)
			{
				return;
			}
			// Upper-cased, because IsInSnapIn compares against upper-cased keys. Only a name that
			// is not yet registered becomes databaseName.
			string newDatabaseName =
				comboBoxDatabase.SelectedItem.ToString().ToUpperInvariant();
			
			if (newDatabaseName != "")
			{
				if (IsInSnapIn(newDatabaseName))
				{
					string msg = "A database with this name already registers in MMC Snap-in. Use \"Update Database from Server\" from Database Node or select a different database.";
					MessageBox.Show(msg,
					                "APED",
					                MessageBoxButtons.OK,
					                MessageBoxIcon.Warning);
					// Clearing the text also fires comboBoxDatabase_TextChanged, which sets
					// databaseName to "".
					comboBoxDatabase.SelectedText = "";
					comboBoxDatabase.Text = "";
					comboBoxDatabase.Focus();
				}
				else
				{
					databaseName = newDatabaseName;
				}
				
			}//end of if
			
		}//end of comboBoxDatabase_SelectedIndexChanged
		
		private void comboBoxDatabase_TextChanged(object sender,
		                                          EventArgs e)
		{
			if (comboBoxDatabase.Text.Trim() != "")
			{
				// Keeps the trimmed text as shown, without upper-casing.
				databaseName = comboBoxDatabase.Text.Trim();
			}
			else
			{
				databaseName = "";
			}
		}//end of comboBoxDatabase_TextChanged
		
		private void comboBoxDatabase_Leave(object sender,
		                                    EventArgs e)
		{
			
		}//end of comboBoxDatabase_Leave
		
		/// <summary>
		/// Checks the fields in a fixed order. The first failure shows a message, focuses the
		/// matching control and returns false. Login and password are required only when SQL
		/// authentication (authRadio1) is checked.
		/// </summary>
		private bool ValidateInput1()
		{
			if (databaseType == "")
			{
				MessageBox.Show("A database type must be specified", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				comboBoxDatabaseType.Focus();
				return false;
			}

			if (serverName == "")
			{
				MessageBox.Show("A server must be selected", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				comboBoxServerName.Focus();
				return false;
			}
			
			if (authRadio1.Checked && userName == "")
			{
				MessageBox.Show("The login name is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				textBoxUserName.Focus();
				return false;
			}

			if (authRadio1.Checked && userPassword == "")
			{
				MessageBox.Show("The password is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				textBoxPassword.Focus();
				return false;
			}

			if (databaseName == "")
			{
				MessageBox.Show("A database must be selected", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				comboBoxDatabase.Focus();
				return false;
			}
			return true;	
		}//end of ValidateInput1
		
		/// <summary>
		/// sourceDatabase stays null unless the type is exactly SQL Server and Connect returns
		/// true. databaseName is passed as both the first and the last argument of Connect.
		/// </summary>
		private void GetSourceDatabase(string databaseName,
		                               string userName,
		                               string userPassword,
		                               string databaseType,
		                               string serverName,
		                               out IDatabase sourceDatabase)
		{
			sourceDatabase = null;
			
			if (databaseType == DBTYPE_SQLSERVER)
			{
				SqlServerDatabase database = new SqlServerDatabase();
				bool result = database.Connect(databaseName,
				                               serverName,
				                               userName,
				                               userPassword,
				                               databaseName);
				if (result)
				{
					sourceDatabase = database;
				}
			}
		}
		
		private void RefreshSQLServerList()
		{
		}
		
		
		/// <summary>
		/// Used before listing, so no database is required yet. Unlike ValidateInput1, it reads the
		/// trimmed control text directly instead of the fields.
		/// </summary>
		private bool ValidateInput2()
		{
			if (comboBoxDatabaseType.Text.Trim() == "")
			{
				MessageBox.Show("A database type must be specified", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				comboBoxDatabaseType.Focus();
				return false;
			}
			if (comboBoxServerName.Text.Trim() == "")
			{
				MessageBox.Show("A server must be selected", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				comboBoxServerName.Focus();
				return false;
			}
			if (authRadio1.Checked && textBoxUserName.Text.Trim() == "")
			{
				MessageBox.Show("The login name is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				textBoxUserName.Focus();
				return false;
			}
			if (authRadio1.Checked && textBoxPassword.Text.Trim() == "")
			{
				MessageBox.Show("The password is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				textBoxPassword.Focus();
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Rejects a local server first, then tries to link with the stored credentials.
		/// ValidateUser returns false for any type other than SQL Server, so such a type always
		/// fails here.
		/// </summary>
		private bool ValidateLinkAndServer()
		{
			if (IsALocalServer(serverName))
			{
				string message = serverName.ToUpperInvariant() +
					" is a local server. A network server must be selected.";
				MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				comboBoxServerName.Focus();
				return false;
			}
			if (! ValidateUser(databaseType, serverName, userName, userPassword))
			{
				string errorMessage = "Linking to the server failed. Check your input for Login Name, Password, and Server. The failure might be also caused by not running in SQL Server Authentication Mode.";
				MessageBox.Show(errorMessage, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				textBoxUserName.Focus();
				return false;
			}
			return true;		
		}
		
		/// <summary>
		/// Looks only at the host part before any backslash. ".\SQLEXPRESS" gives ".", which counts
		/// as local. "(LOCAL)" and "LocalHost" match without regard to case. "db01\inst" counts as
		/// local only on a machine named db01. Null is treated as not local.
		/// </summary>
		private bool IsALocalServer(string selectedServerName)
		{
			if (selectedServerName != null)
			{
				string[] serverParts = selectedServerName.Split('\\');
				if (serverParts != null)
				{
					if (serverParts[0] == "." ||
					    serverParts[0].ToLowerInvariant().CompareTo("(local)") == 0 ||
					    serverParts[0].ToLowerInvariant().CompareTo("localhost") == 0 ||
					    serverParts[0].ToLowerInvariant().CompareTo(System.Environment.MachineName.ToLowerInvariant()) == 0)
					{
						return true;
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// The list starts empty, so a failed link returns an empty list rather than null.
		/// </summary>
		private void GetDatabaseList(out ArrayList databaseList)
		{
			databaseList = new ArrayList();
			SQLDMO.SQLServer mySQLServer = null;
			
			bool bResult = ApedApplication.LinkingToSQLServer(serverName,
			                                                  userName,
			                                                  userPassword,
			                                                  ref mySQLServer);
			
			if(!bResult)
			{
				return;
			}
			
			// Skips system databases and tries to open each of the others with the same
			// credentials, through the properties that return the same fields.
			IEnumerator myEnum = mySQLServer.Databases.GetEnumerator();
			while (myEnum.MoveNext())
			{
				SQLDMO.Database myDatabase_ = (SQLDMO.Database)myEnum.Current;
				if (!myDatabase_.SystemObject)
				{
					string databaseName = myDatabase_.Name.ToUpperInvariant();
					SqlServerDatabase database_ = new SqlServerDatabase();
					try
					{
						if (database_.Connect(databaseName, ServerName,
						                      UserName, UserPassword, databaseName))
						{
							int databaseVersion = database_.Version;
							// Version 0 is accepted as is. Otherwise the version must not exceed
							// the maximum schema release: with a maximum of 5, version 4 or 5 is
							// listed and version 6 is not.
							if (databaseVersion != 0)
							{
								int result = databaseVersion.CompareTo(ApedGlobal.APED_DB_SCHEMA_MAX_RELEASE_NUMBER);
								if (result == -1 || result == 0)
								{
									databaseList.Add(databaseName);
								}   
							}
							else
							{
								databaseList.Add(databaseName);
							}   
						}
					}
					catch
					{
					}
				}
			}
			
		}//end of GetDatabaseList
		
		/// <summary>
		/// A linear scan over the keys. Each key is upper-cased and the caller passes an
		/// upper-cased name, so "Props" matches a registered "PROPS".
		/// </summary>
		private bool IsInSnapIn(string databaseName)
		{
			if (myApedDatabases == null)
			{
				return false;
			}
			for(int i = 0; i < myApedDatabases.Count; i++)
			{
				string databaseName_ = myApedDatabases.GetKey(i).ToString();
				if (databaseName_.ToUpperInvariant() == databaseName)
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Returns true when a non-system database with this name exists on the server, ignoring
		/// case. Returns false if linking fails.
		/// </summary>
		private bool IsValidateDatabaseName(string newDatabaseName)
		{
			SQLDMO.SQLServer mySQLServer = null;
			
			bool bResult = ApedApplication.LinkingToSQLServer(serverName,
			                                                  userName,
			                                                  userPassword,
			                                                  ref mySQLServer);
			
			if(!bResult)
			{
				return false;
			}
			
			IEnumerator myEnum = mySQLServer.Databases.GetEnumerator();
			while (myEnum.MoveNext())
			{
				SQLDMO.Database myDatabase_ = (SQLDMO.Database)myEnum.Current;
				if (!myDatabase_.SystemObject)
				{
					string databaseName_ = myDatabase_.Name;
					if (newDatabaseName.ToUpperInvariant() == databaseName_.ToUpperInvariant())
					{
						return true;
					}
				}
			}
			return false;
		}

		
		#endregion Protected Methods
		
		#region Public Properties
		
		/// <summary>
		/// Setting these properties changes only the fields; the controls are not updated.
		/// </summary>
		public string DatabaseName
		{
			get
			{
				return databaseName;
			}
			set
			{
				databaseName = value;
			}
		}
		
		public string DatabaseAlias
		{
			get
			{
				return databaseAlias;
			}
			set
			{
				databaseAlias = value;
			}
		}
		
		public string DatabaseType
		{
			get
			{
				return databaseType;
			}
			set
			{
				databaseType = value;
			}
		}
		
		public string UserName
		{
			get
			{
				return userName;
			}
			set
			{
				userName = value;
			}
		}
		
		public string UserPassword
		{
			get
			{
				return userPassword;
			}
			set
			{
				userPassword = value;
			}
		}
		
		public string ServerName
		{
			get
			{
				return serverName;
			}
			set
			{
				serverName = value;
			}
		}
		
		public void GetLocalServerNames(string databaseType,
		                                out ICollection localServerNames)
		{
			localServerNames = null;
			
		}
		
		public void GetUserPassword(IDatabase database,
		                            out string userPassword)
		{
			userPassword = null;
		}
		
		/// <summary>
		/// Returns true only when no database on the server, system ones included, has this name,
		/// so a new database could take it. "master", for example, gives false. It also returns
		/// false when linking fails or the type is not SQL Server.
		/// </summary>
		public bool ValidateDatabaseName(string databaseType,
		                                 string serverName,
		                                 string userName,
		                                 string userPassword,
		                                 string databaseName)
		{
			// The type is upper-cased before the comparison, so DBTYPE_SQLSERVER ("SQL Server")
			// matches "SQL SERVER".
			if (databaseType.ToUpperInvariant().CompareTo("SQL SERVER") == 0)
			{
				databaseName = databaseName.ToUpperInvariant();
				SQLDMO.SQLServer mySQLServer = null;
				
				bool bResult = ApedApplication.LinkingToSQLServer(serverName,
				                                                  userName,
				                                                  userPassword,
				                                                  ref mySQLServer);
				
				if(!bResult)
				{
					return false;
				}
	
				IEnumerator myEnum = mySQLServer.Databases.GetEnumerator();
				while (myEnum.MoveNext())
				{
					SQLDMO.Database myDatabase = (SQLDMO.Database)myEnum.Current;
					string currentDatabaseName = myDatabase.Name.ToUpperInvariant();
					if (currentDatabaseName.CompareTo(databaseName) == 0)
					{
						return false;
					}
				}
				return true;
			}
			return false;
		}


		public bool ValidateUserName(string databaseType,
		                             string serverName,
		                             string userName)
		{
			return false;
		}
		/// <summary>
		/// Returns true only if the name appears among the servers that SQL-DMO finds available,
		/// ignoring case. Any exception returns false.
		/// </summary>
		public bool ValidateServerName(string databaseType, string serverName)
		{
			if (databaseType.ToUpperInvariant().CompareTo("SQL SERVER") == 0)
			{
				SQLDMO.NameList myServerList = null;
				
				try
				{
					SQLDMO.ApplicationClass app = new SQLDMO.ApplicationClass();
					myServerList = app.ListAvailableSQLServers();
					
					// SQL-DMO NameList items are numbered from 1, so the loop runs from 1 up to
					// and including Count.
					for (int i = 1; i <= myServerList.Count; i++)
					{
						string serverName1 = myServerList.Item(i);
						if (serverName1 != null)
						{
							if (serverName1.ToUpperInvariant().CompareTo(serverName.ToUpperInvariant()) == 0)
							{
								return true;
							}
						}
					}
				}
				catch (Exception )
				{
					return false;
				}
				return false;
			}
			return false;
		}
		
		/// <summary>
		/// Links with the three-argument LinkingToSQLServer; any type other than SQL Server
		/// (ignoring case) gives false.
		/// </summary>
		public bool ValidateUser(string databaseType,
		                         string serverName,
		                         string userName,
		                         string userPassword)
		{
			bool bResut = false;
			if (databaseType.ToUpperInvariant().CompareTo("SQL SERVER") == 0)
			{
				bResut = ApedApplication.LinkingToSQLServer(serverName,
				                                            userName,
				                                            userPassword);
			}
			return bResut;
		}
		
		public bool SetDatabaseSecurityOptions(IDatabase database,
		                                       Object afwSecurityOptions)
		{
			return false;
		}
		
		public void CreateNewDatabase(string databaseType,
		                              string serverName,
		                              string databaseName,
		                              string userName,
		                              string userPassword,
		                              string creator_Pwd,
		                              out IDatabase database)
		{
			database = null;
			
			try
			{
				// This comparison is exact and case-sensitive, unlike the other type checks, so
				// "sql server" takes the unsupported branch.
				if (databaseType.CompareTo(DBTYPE_SQLSERVER) == 0)
				{
					SqlServerDatabase newDatabase = new SqlServerDatabase();
					string apedVersion = "";
					string publishDirPath = "";
					string appDataPath = creator_Pwd;  // use this to pass the data directory to CreateNew
					newDatabase.CreateNew(databaseName, serverName, userName, userPassword, databaseName, apedVersion, publishDirPath, appDataPath);
					database = newDatabase;
				}
				else
				{
					MessageBox.Show("This function is not supported for Oracle databases", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			catch (GatewayException exp)
			{
				MessageBox.Show(exp.Message,
				                "APED",
				                MessageBoxButtons.OK,
				                MessageBoxIcon.Exclamation);
			}
			catch (System.Exception exp)
			{
				string message = "An error occurred creating the database: " +
					exp.Message;
				MessageBox.Show(message,
				                "APED",
				                MessageBoxButtons.OK,
				                MessageBoxIcon.Exclamation);
			}
			
		}

		
		public void RegisterDatabase(string databaseType,
		                             string databaseAlias,
		                             string serverName,
		                             string databaseName,
		                             string userName,
		                             string userPassword,
		                             out IDatabase database)
		{
			database = null;
			
		}
		
		
		
		public void DeleteDatabase(IDatabase database)
		{
		}
		
		public bool BackupDatabase(DatabaseProviderType databaseType,
		                           string serverName,
		                           string databaseName,
		                           string userName,
		                           string userPassword,
		                           string backupToFileName)
		{
			return false;
		}
		
		public bool RestoreDatabase(DatabaseProviderType databaseType,
		                            string serverName,
		                            string databaseName,
		                            string userName,
		                            string userPassword,
		                            string restoreFromFileName)
		{
			return false;
		}
		
		public bool CopyCompleteDatabase(DatabaseProviderType databaseType,
		                                 string sourceServerName,
		                                 string sourceDatabaseName,
		                                 string sourceUserName,
		                                 string sourceUserPassword,
		                                 string destServerName,
		                                 string destDatabaseName,
		                                 string destUserName,
		                                 string destUserPassword)
		{
			return false;
		}
		
		
		#endregion Public Properties

        /// <summary>
        /// Only authRadio2 has a handler. Switching to SQL unchecks authRadio2 and runs this too,
        /// so both directions come here. The database choice is cleared because the list depends on
        /// the credentials. The chosen mode is also written to GlobalControl.authenticationMode for
        /// other code to read.
        /// </summary>
        private void authRadio2_CheckedChanged(object sender, EventArgs e)
        {
			comboBoxDatabase.SelectedText = "";
			comboBoxDatabase.Text = "";	
			databaseName = "";
			comboBoxDatabase.Items.Clear();	
			if (authRadio2.Checked)
			{
				labelLoginName.Enabled = false;
				labelPassword.Enabled = false;
				textBoxUserName.Enabled = false;
				textBoxPassword.Enabled = false;		
				GlobalControl.authenticationMode = (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_WIN;
			}
			else
			{
				labelLoginName.Enabled = true;
				labelPassword.Enabled = true;
				textBoxUserName.Enabled = true;
				textBoxPassword.Enabled = true;						
				GlobalControl.authenticationMode = (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL;
			}
        }
	}//end of class
}//end of namespace
