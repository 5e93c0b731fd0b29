/*
 * Builds a Windows Forms page where the user picks a SQL Server or LocalDB server, chooses an
 * authentication mode, enters credentials and selects a properties database to back up into a file
 * under the shared file path. Edits to the server box, credential boxes and database combo are
 * copied into private string fields, and validation, listing and the final database description
 * read those fields rather than the controls. Entering the database combo lists databases through
 * an SMO or a DMO path, chosen by GlobalControl.bSMO, and fills databaseList and the combo in the
 * same order, so one index addresses both. Selecting a database runs folder, file and permission
 * checks, fills the destination path and raises SecurityChecked. Leaving the control while
 * ApedGlobal.bCheck is true validates again and builds the IApedDatabase that the ApedDatabase
 * property returns.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;


namespace BelneLia.APED.Controls
{
	#region Definitions
	#endregion

	/// <summary>
	///	<para>Represents a user control for selecting a properties database to back up.</para>
	/// </summary>
	public class ApedBackupDatabaseCtl : System.Windows.Forms.UserControl
	{
		#region Private Constant Definitions
		/// <summary>
		/// Switch labels in comboBoxServerName_Enter compare databaseType against these two values,
		/// so a changed text here also changes which branch runs.
		/// </summary>
		private const string DBTYPE_ORACLE = "Oracle";
		/// <summary>
		/// Upper-cased, this is "SQL SERVER", the exact text that ValidateUser(string, string,
		/// string, string) compares against.
		/// </summary>
		private const string DBTYPE_SQLSERVER = "SQL Server";
		#endregion

		#region Private Definitions

		/// <summary>
		/// Display name shown in the server combo, either the LocalDB share name or
		/// GlobalControl.serverName; the connection name is kept separately in serverName.
		/// </summary>
		private string LOCAL_SERVER = "";
		/// <summary>
		/// Holds the listed database objects in the same order as comboBoxDatabase.Items; the code
		/// casts its entries to SqlServerDatabase and indexes it by comboBoxDatabase.SelectedIndex.
		/// </summary>
		private System.Collections.ArrayList databaseList;
		private System.Windows.Forms.GroupBox groupBoxTitle;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.TextBox textBoxUserName;
		private System.Windows.Forms.TextBox textBoxPassword;
		private System.Windows.Forms.Label labelLoginName;
		private System.Windows.Forms.Label labelPassword;
		private System.Windows.Forms.GroupBox groupBoxConnection;
		private System.Windows.Forms.ComboBox comboBoxServerName;
		private System.ComponentModel.Container components;
		private System.Windows.Forms.Label labelDatabase;
		private System.Windows.Forms.ComboBox comboBoxDatabase;
		private System.Windows.Forms.TextBox textBoxDestination;
		private System.Windows.Forms.Label labelDestination;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;

		/// <summary>
		/// Set from the upper-cased combo selection or the trimmed combo text; an empty string
		/// means no database is chosen, and every validator tests for that.
		/// </summary>
		private string databaseName = "";
		private string databaseAlias = "";
		private string databaseType = "";
		private string userName = "";
		private string userPassword = "";
		/// <summary>
		/// Name used to connect. For LocalDB it is the instance pipe name, not the share name shown
		/// in the combo, so it may differ from comboBoxServerName.Text.
		/// </summary>
		private string serverName = "";
		/// <summary>
		/// Full path of the backup target, built as sharedFilePath plus a backslash plus
		/// databaseName, or taken from the save dialog.
		/// </summary>
		private string backupFileName = "";
		/// <summary>
		/// Text of the selected database's DatabaseIdentity, captured when a database is selected
		/// and returned by OriginalDatabaseId.
		/// </summary>
		private string originalDatabaseIdentity = "";
		private IApedDatabase myApedDatabase;
		/// <summary>
		/// Guards comboBoxServerName_Enter so RefreshSQLServerList runs at most once for each
		/// instance of the control.
		/// </summary>
		private bool mybServers = false;
		private bool bUserLocalDB = true;
		private System.Windows.Forms.CheckBox securityCheckBox;
		private System.Windows.Forms.TextBox pwdTextBox;
		private System.Windows.Forms.Label pwdLabel;
		private bool mybType = false;
		/// <summary>
		/// Static, so it is shared by all instances. The constructor increments it at its end, and
		/// the checkbox and radio handlers act only once it is above zero, so Checked changes made
		/// while the first instance is being built are ignored.
		/// </summary>
		private static int init1 = 0;
		/// <summary>
		/// Holds an APED_AUTHENTICATION_MODE value as an int; -1 until the constructor copies
		/// GlobalControl.authenticationMode into it.
		/// </summary>
		private int localMode = -1;			
		private System.Drawing.Rectangle m_initBounds;
		private System.Windows.Forms.Label authLabel;
		private System.Windows.Forms.RadioButton authRadio1;
		private System.Windows.Forms.RadioButton authRadio2;
		private System.Windows.Forms.CheckBox checkBoxLocalDBServer;
		private System.Windows.Forms.Label labelSQLInstance;

		/// <summary>
		/// Maps each control's Name to its recorded layout; SortedList.Add throws on a duplicate
		/// key, so every control placed in it needs a distinct Name.
		/// </summary>
		private System.Collections.SortedList m_Controls = new System.Collections.SortedList(); 
		#endregion

		#region ApedDatabaseCtl Constructor
		/// <summary>
		///	<para>Initializes a new instance of the <see cref="ApedBackupDatabaseCtl"/> class.</para>
		/// </summary>
		public ApedBackupDatabaseCtl()
		{
			// Must run first: every later step reads or writes controls that this call creates.
			InitializeComponent();

			bUserLocalDB = GlobalControl.localDBServer;
			// The preference is stored globally before being copied into localMode, so unchecking
			// LocalDB later can restore it from GlobalControl.authenticationMode.
			GlobalControl.authenticationMode = ApedApplication.GetSQLAuthPreference();  
			localMode = GlobalControl.authenticationMode;

			labelSQLInstance.Visible = false;

			databaseType = ApedBackupDatabaseCtl.DBTYPE_SQLSERVER;
			// Records layout only after the designer has created the controls and before any of
			// them is moved or hidden.
			ResizeControls();

			saveFileDialog1.InitialDirectory = GlobalControl.sharedFilePath;

			// LocalDB forces Windows authentication and a fixed server name; otherwise the server
			// list is rebuilt and the auth radios follow GlobalControl.isSysAdminH.
			if (bUserLocalDB)
			{
				checkBoxLocalDBServer.Checked = true;
				SetControlWithLocalDB();
			}
			else
			{
				checkBoxLocalDBServer.Checked = false;
				SetControlWithSQL();
			}

			// For the first instance init1 goes from 0 to 1 only here, after the Checked
			// assignments above; their CheckedChanged handlers therefore skipped their work.
			init1++;
			ApedGlobal.bCheck = true;

			// When LocalDB was not started, the user cannot switch to it, although the stored
			// preference above may still have selected it.
			if (GlobalControl.localDBServerStart == false)
			{
				checkBoxLocalDBServer.Enabled = false;
			}		
		}
		#endregion

		#region Public Events Definitions
		/// <summary>
		///	<para>Defines the delegate for the <see cref="ApedBackupDatabaseCtl.SecurityChecked"/> event.</para>
		/// </summary>
		public event ApedClickEventHandler SecurityChecked;
		#endregion

		#region Protected Method Definitions
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		///	<para>Fire the <see cref="ApedBackupDatabaseCtl.SecurityChecked"/> event.</para>
		/// </summary>
		/// <param name="shouldShowNextButton">
		///		<para>Indicates if the "Next" button should be shown at the bottom of the page.</para>
		/// </param>
		public void OnSecurityChecked(bool shouldShowNextButton)
		{
			// Copies nothing and tests the delegate for null, so raising the event with no
			// subscriber has no effect.
			if (SecurityChecked != null)
			{
				SecurityChecked(this, shouldShowNextButton);
			}
		}

		/// <summary>
		///		<para>Resizes all the <see cref="System.Windows.Forms.Control"/> components contained within the control.</para>
		/// </summary>
		/// <param name="width">
		///		<para>An integer value that indicates the width.</para>
		/// </param>
		/// <param name="height">
		///		<para>An integer value that indicates the height.</para>
		/// </param>
		public void ResizeAllControls(int width, int height)
		{
			// Each recorded X, Y, W and H is multiplied by the new size and truncated; for example
			// X = 0.25 with width 536 gives x = 134.
			if ((this.m_Controls != null) && (this.m_Controls.Count > 0)) 
			{
				foreach (IChildControl control in this.m_Controls.Values) 
				{
					Control ctrl = control.Child;
					int x = (int) (control.X * width);
					int y = (int) (control.Y * height);
					int w = (int) (control.W * width);
					int h = (int) (control.H * height);
					ctrl.SetBounds(x, y, w, h);
				}
			}
			this.Refresh();
		}
		#endregion

		#region Private Method Definitions
		/// <summary>
		///		<para>Records the initial bounds of the contained controls.</para>
		/// </summary>
		private void ResizeControls()
		{
			// m_initBounds and m_prevBounds both start from the control's size at construction.
			m_initBounds = this.Bounds;
			m_prevBounds = m_initBounds;
			if ((this.Controls != null) && (this.Controls.Count > 0))
			{
				// Walks only two levels, the top-level controls and their direct children; a
				// control nested deeper is not recorded and is not moved by ResizeAllControls.
				foreach (Control control in this.Controls)
				{
					IChildControl childControl = new ChildControl(this, control);
					this.m_Controls.Add(control.Name, childControl);

					if ((control != null) && (control.Controls.Count > 0))
					{
						foreach (Control childCtrl in control.Controls)
						{
							IChildControl grandChildControl = new ChildControl(this, childCtrl);
							this.m_Controls.Add(childCtrl.Name, grandChildControl);
						}
					}
				}
			}
		}

		private void SetControlWithLocalDB()
		{
			// LocalDB always uses Windows authentication, so the credential boxes are emptied and
			// disabled through SetAuthentication below.
			localMode = (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_WIN;		// Windows authentication
			LOCAL_SERVER = GlobalControl.localSQLShareName;  //Connect to LocalDB
			comboBoxServerName.Text = LOCAL_SERVER;
			comboBoxServerName.Enabled = false;
			// Connects through the pipe name while the combo shows the share name set two lines
			// above.
			serverName = GlobalControl.InstancePipeNname; 

			authRadio1.Enabled = false;
			authRadio2.Enabled = false;

			SetAuthentication();
		}
	
		private void SetControlWithSQL()
		{	
			{
				comboBoxServerName.Enabled = true;

				LOCAL_SERVER = GlobalControl.serverName;
				// Clears old entries so that switching back from LocalDB more than once does not
				// duplicate servers.
				if (comboBoxServerName.Items != null && comboBoxServerName.Items.Count > 0)
				{
					comboBoxServerName.Items.Clear();
				}

				if (GlobalControl.listOfSQLInstances != null && GlobalControl.listOfSQLInstances.Count > 0)
				{
					foreach (string iname in GlobalControl.listOfSQLInstances.Keys)
					{
						string instanceName = string.Empty;
						string[] arr = GlobalControl.listOfSQLInstances[iname].ToString().Split(';');

						// Each key of listOfSQLInstances is turned into a display name by
						// APEDSMOGlobal.GetServerName before it is added.
						instanceName = APEDSMOGlobal.GetServerName(iname);
						comboBoxServerName.Items.Add(instanceName);
					}
					comboBoxServerName.SelectedItem = GlobalControl.serverName;
				}
			}
			
			// Captured after the selection above, so serverName matches whatever the combo now
			// shows, or an empty string if nothing was selected.
			serverName = comboBoxServerName.Text;

			// When isSysAdminH is 2, both modes are offered and the radio follows localMode; any
			// other value forces SQL authentication and hides the Windows radio.
			if (GlobalControl.isSysAdminH == 2)
			{
				authRadio1.Enabled = true;
				authRadio2.Enabled = true;
				authRadio2.Visible = true;

				// according to the authentication mode, set the radio button.
				if (localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)  // sql authentication.
				{
					authRadio1.Checked = true;
					textBoxUserName.Focus();
				}
				else
				{
					// Choosing Windows mode clears and locks both credential boxes and empties the
					// cached userName and userPassword, so no old login is sent.
					authRadio2.Checked = true;
					textBoxUserName.Text = string.Empty;
					textBoxPassword.Text = string.Empty;
					textBoxUserName.Enabled = false;
					textBoxPassword.Enabled = false;
					userName = "";
					userPassword = "";
					labelDatabase.Focus();
				}
			} //end if (isSysAdminH == 2) 
			else
			{
				// localMode is overwritten here, so later checks ask for a login name and
				// password.
				localMode = (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL;			// SQL authentication
				authRadio1.Checked = true;
				authRadio1.Enabled = false;
				authRadio2.Visible = false;
				textBoxUserName.Focus();
			}


		}

		public void SetAuthentication()
		{
			// Applies localMode to the radios and credential boxes; SetControlWithLocalDB and
			// SetWindowsMode call it after they change which radios are enabled.
			if (localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)  // sql authentication.
			{
				authRadio1.Checked = true;
				textBoxUserName.Focus();
			}
			else
			{
				authRadio2.Checked = true;
				textBoxUserName.Text = string.Empty;
				textBoxPassword.Text = string.Empty;
				textBoxUserName.Enabled = false;
				textBoxPassword.Enabled = false;
				userName = "";
				userPassword = "";
				labelDatabase.Focus();
			}
		}
		#endregion

		#region Initialization Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBoxTitle = new System.Windows.Forms.GroupBox();
			this.labelTitle = new System.Windows.Forms.Label();
			this.groupBoxConnection = new System.Windows.Forms.GroupBox();
			labelSQLInstance = new Label();			
			this.checkBoxLocalDBServer = new CheckBox();
			this.authRadio1 = new System.Windows.Forms.RadioButton();
			this.authRadio2 = new System.Windows.Forms.RadioButton();
			this.authLabel = new System.Windows.Forms.Label();
			this.pwdLabel = new System.Windows.Forms.Label();
			this.pwdTextBox = new System.Windows.Forms.TextBox();
			this.securityCheckBox = new System.Windows.Forms.CheckBox();
			this.labelDestination = new System.Windows.Forms.Label();
			this.textBoxDestination = new System.Windows.Forms.TextBox();
			this.comboBoxDatabase = new System.Windows.Forms.ComboBox();
			this.labelDatabase = new System.Windows.Forms.Label();
			this.comboBoxServerName = new System.Windows.Forms.ComboBox();
			this.labelPassword = new System.Windows.Forms.Label();
			this.labelLoginName = new System.Windows.Forms.Label();
			this.textBoxPassword = new System.Windows.Forms.TextBox();
			this.textBoxUserName = new System.Windows.Forms.TextBox();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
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
			this.labelTitle.Location = new System.Drawing.Point(16, 17);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(505, 16);
			this.labelTitle.TabIndex = 0;
			this.labelTitle.Text = "Select a database from a server:";
			this.labelTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// groupBoxConnection
			// 
			this.groupBoxConnection.Controls.Add(this.labelSQLInstance);
			this.groupBoxConnection.Controls.Add(this.checkBoxLocalDBServer);
			this.groupBoxConnection.Controls.Add(this.authRadio1);
			this.groupBoxConnection.Controls.Add(this.authRadio2);
			this.groupBoxConnection.Controls.Add(this.authLabel);
			this.groupBoxConnection.Controls.Add(this.pwdLabel);
			this.groupBoxConnection.Controls.Add(this.pwdTextBox);
			this.groupBoxConnection.Controls.Add(this.securityCheckBox);
			this.groupBoxConnection.Controls.Add(this.labelDestination);
			this.groupBoxConnection.Controls.Add(this.textBoxDestination);
			this.groupBoxConnection.Controls.Add(this.comboBoxDatabase);
			this.groupBoxConnection.Controls.Add(this.labelDatabase);
			this.groupBoxConnection.Controls.Add(this.comboBoxServerName);
			this.groupBoxConnection.Controls.Add(this.labelPassword);
			this.groupBoxConnection.Controls.Add(this.labelLoginName);
			this.groupBoxConnection.Controls.Add(this.textBoxPassword);
			this.groupBoxConnection.Controls.Add(this.textBoxUserName);
			this.groupBoxConnection.Location = new System.Drawing.Point(16, 48);
			this.groupBoxConnection.Name = "groupBoxConnection";
			this.groupBoxConnection.Size = new System.Drawing.Size(505, 240);
			this.groupBoxConnection.TabIndex = 1;
			this.groupBoxConnection.TabStop = false;
			this.groupBoxConnection.Text = "Identification and Connection for the database from the server";
			// 
			// labelSQLInstance
			// 
			this.labelSQLInstance.AutoSize = true;
			this.labelSQLInstance.Location = new System.Drawing.Point(6, 45);
			this.labelSQLInstance.Name = "labelSQLInstance";
			this.labelSQLInstance.Size = new System.Drawing.Size(109, 13);
			this.labelSQLInstance.TabIndex = 20;
			this.labelSQLInstance.Text = "SQL Server Instance:";
			//
			// checkBoxLocalDBServer
			//
			this.checkBoxLocalDBServer.AutoSize = true;
			this.checkBoxLocalDBServer.Location = new System.Drawing.Point(6, 20);
			this.checkBoxLocalDBServer.Name = "checkBoxLocalDBServer";
			this.checkBoxLocalDBServer.Size = new System.Drawing.Size(89, 17);
			this.checkBoxLocalDBServer.TabIndex = 19;
			this.checkBoxLocalDBServer.Text = "Use LocalDB";
			this.checkBoxLocalDBServer.UseVisualStyleBackColor = true;
			this.checkBoxLocalDBServer.CheckedChanged += new EventHandler(this.checkBoxLocalDBServer_CheckedChanged);
			this.checkBoxLocalDBServer.MouseEnter += new EventHandler(checkBoxLocalDBServer_MouseEnter);
			this.checkBoxLocalDBServer.MouseLeave += new EventHandler(checkBoxLocalDBServer_MouseLeave);
			this.checkBoxLocalDBServer.MouseHover += new EventHandler(checkBoxLocalDBServer_MouseHover);
			// 
			// authRadio1
			// 
			this.authRadio1.AutoSize = true;
			this.authRadio1.Location = new System.Drawing.Point(252, 66);
			this.authRadio1.Name = "authRadio1";
			this.authRadio1.Size = new System.Drawing.Size(46, 17);
			this.authRadio1.TabIndex = 18;
			this.authRadio1.TabStop = true;
			this.authRadio1.Text = "SQL";
			this.authRadio1.UseVisualStyleBackColor = true;
			this.authRadio1.MouseEnter += new EventHandler(authRadio1_MouseEnter);
			// 
			// authRadio2
			// 
			this.authRadio2.AutoSize = true;
			this.authRadio2.Location = new System.Drawing.Point(335, 66);
			this.authRadio2.Name = "authRadio2";
			this.authRadio2.Size = new System.Drawing.Size(69, 17);
			this.authRadio2.TabIndex = 17;
			this.authRadio2.TabStop = true;
			this.authRadio2.Text = "Windows";
			this.authRadio2.UseVisualStyleBackColor = true;
			this.authRadio2.CheckedChanged += new System.EventHandler(this.authRadio2_CheckedChanged);
			this.authRadio2.MouseEnter += new EventHandler(authRadio2_MouseEnter);
			// 
			// authLabel
			// 
			this.authLabel.AutoSize = true;
			this.authLabel.Location = new System.Drawing.Point(252, 40);
			this.authLabel.Name = "authLabel";
			this.authLabel.Size = new System.Drawing.Size(108, 13);
			this.authLabel.TabIndex = 16;
			this.authLabel.Text = "Authentication Mode:";
			// 
			// pwdLabel
			// 
			this.pwdLabel.AutoSize = true;
			this.pwdLabel.Location = new System.Drawing.Point(252, 154);
			this.pwdLabel.Name = "pwdLabel";
			this.pwdLabel.Size = new System.Drawing.Size(167, 13);
			this.pwdLabel.TabIndex = 15;
			this.pwdLabel.Text = "Enter Database Creator Password";
			this.pwdLabel.Visible = false;
			// 
			// pwdTextBox
			// 
			this.pwdTextBox.Location = new System.Drawing.Point(252, 173);
			this.pwdTextBox.Name = "pwdTextBox";
			this.pwdTextBox.PasswordChar = '*';
			this.pwdTextBox.Size = new System.Drawing.Size(240, 20);
			this.pwdTextBox.TabIndex = 14;
			this.pwdTextBox.Visible = false;
			this.pwdTextBox.Leave += new System.EventHandler(this.pwdTextBox_Leave);
			// 
			// securityCheckBox
			// 
			this.securityCheckBox.AutoSize = true;
			this.securityCheckBox.Location = new System.Drawing.Point(252, 135);
			this.securityCheckBox.Name = "securityCheckBox";
			this.securityCheckBox.Size = new System.Drawing.Size(145, 17);
			this.securityCheckBox.TabIndex = 13;
			this.securityCheckBox.Text = "Change Security Settings";
			this.securityCheckBox.UseVisualStyleBackColor = true;
			this.securityCheckBox.Visible = false;
			this.securityCheckBox.CheckedChanged += new System.EventHandler(this.securityCheckBox_CheckedChanged);
			// 
			// labelDestination
			// 
			this.labelDestination.AutoSize = true;
			this.labelDestination.Location = new System.Drawing.Point(6, 194);
			this.labelDestination.Name = "labelDestination";
			this.labelDestination.Size = new System.Drawing.Size(111, 13);
			this.labelDestination.TabIndex = 12;
			this.labelDestination.Text = "Backup File Directory:";
			// 
			// textBoxDestination
			// 
			this.textBoxDestination.Location = new System.Drawing.Point(6, 211);
			this.textBoxDestination.Name = "textBoxDestination";
			this.textBoxDestination.ReadOnly = true;
			this.textBoxDestination.Size = new System.Drawing.Size(484, 20);
			this.textBoxDestination.TabIndex = 3;
			this.textBoxDestination.TextChanged += new System.EventHandler(this.textBoxDestination_TextChanged);
			this.textBoxDestination.Enter += new System.EventHandler(this.textBoxDestination_Enter);
			this.textBoxDestination.Leave += new System.EventHandler(this.textBoxDestination_Leave);
			this.textBoxDestination.MouseEnter += new System.EventHandler(this.textBoxDestination_MouseEnter);
			// 
			// comboBoxDatabase
			// 
			this.comboBoxDatabase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxDatabase.Location = new System.Drawing.Point(6, 170);
			this.comboBoxDatabase.Name = "comboBoxDatabase";
			this.comboBoxDatabase.Size = new System.Drawing.Size(217, 21);
			this.comboBoxDatabase.TabIndex = 2;
			this.comboBoxDatabase.SelectedIndexChanged += new System.EventHandler(this.comboBoxDatabase_SelectedIndexChanged);
			this.comboBoxDatabase.TextChanged += new System.EventHandler(this.comboBoxDatabase_TextChanged);
			this.comboBoxDatabase.Enter += new System.EventHandler(this.comboBoxDatabase_Enter);
			this.comboBoxDatabase.Leave += new System.EventHandler(this.comboBoxDatabase_Leave);
			this.comboBoxDatabase.MouseEnter += new System.EventHandler(this.comboBoxDatabase_MouseEnter);
			// 
			// labelDatabase
			// 
			this.labelDatabase.Location = new System.Drawing.Point(6, 149);
			this.labelDatabase.Name = "labelDatabase";
			this.labelDatabase.Size = new System.Drawing.Size(96, 16);
			this.labelDatabase.TabIndex = 7;
			this.labelDatabase.Text = "Database:";
			// 
			// comboBoxServerName
			// 
			this.comboBoxServerName.Enabled = false;
			this.comboBoxServerName.Location = new System.Drawing.Point(6, 62);
			this.comboBoxServerName.Name = "comboBoxServerName";
			this.comboBoxServerName.Size = new System.Drawing.Size(217, 21);
			this.comboBoxServerName.TabIndex = 6;
			this.comboBoxServerName.SelectedIndexChanged += new System.EventHandler(this.comboBoxServerName_SelectedIndexChanged);
			this.comboBoxServerName.SelectedValueChanged += new System.EventHandler(this.comboBoxServerName_SelectedValueChanged);
			this.comboBoxServerName.TextChanged += new System.EventHandler(this.comboBoxServerName_TextChanged);
			this.comboBoxServerName.Enter += new System.EventHandler(this.comboBoxServerName_Enter);
			this.comboBoxServerName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxServerName_KeyDown);
			this.comboBoxServerName.Leave += new System.EventHandler(this.comboBoxServerName_Leave);
			this.comboBoxServerName.MouseEnter += new System.EventHandler(this.comboBoxServerName_MouseEnter);
			// 
			// labelPassword
			// 
			this.labelPassword.Location = new System.Drawing.Point(252, 92);
			this.labelPassword.Name = "labelPassword";
			this.labelPassword.Size = new System.Drawing.Size(240, 16);
			this.labelPassword.TabIndex = 10;
			this.labelPassword.Text = "Password:";
			// 
			// labelLoginName
			// 
			this.labelLoginName.Location = new System.Drawing.Point(6, 92);
			this.labelLoginName.Name = "labelLoginName";
			this.labelLoginName.Size = new System.Drawing.Size(100, 16);
			this.labelLoginName.TabIndex = 11;
			this.labelLoginName.Text = "Login Name:";
			// 
			// textBoxPassword
			// 
			this.textBoxPassword.Location = new System.Drawing.Point(252, 110);
			this.textBoxPassword.Name = "textBoxPassword";
			this.textBoxPassword.PasswordChar = '*';
			this.textBoxPassword.Size = new System.Drawing.Size(240, 20);
			this.textBoxPassword.TabIndex = 1;
			this.textBoxPassword.TextChanged += new System.EventHandler(this.textBoxPassword_TextChanged);
			this.textBoxPassword.Enter += new System.EventHandler(this.textBoxPassword_Enter);
			this.textBoxPassword.Leave += new System.EventHandler(this.textBoxPassword_Leave);
			this.textBoxPassword.MouseEnter += new System.EventHandler(this.textBoxPassword_MouseEnter);
			// 
			// textBoxUserName
			// 
			this.textBoxUserName.Location = new System.Drawing.Point(6, 110);
			this.textBoxUserName.Name = "textBoxUserName";
			this.textBoxUserName.Size = new System.Drawing.Size(217, 20);
			this.textBoxUserName.TabIndex = 0;
			this.textBoxUserName.TextChanged += new System.EventHandler(this.textBoxUserName_TextChanged);
			this.textBoxUserName.Enter += new System.EventHandler(this.textBoxUserName_Enter);
			this.textBoxUserName.Leave += new System.EventHandler(this.textBoxUserName_Leave);
			this.textBoxUserName.MouseEnter += new System.EventHandler(this.textBoxUserName_MouseEnter);
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.Filter = "All Files|*.*";
			// 
			// ApedBackupDatabaseCtl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.groupBoxConnection);
			this.Controls.Add(this.groupBoxTitle);
			this.Name = "ApedBackupDatabaseCtl";
			this.Size = new System.Drawing.Size(536, 300);
			this.Load += new System.EventHandler(this.ApedBackupDatabaseCtl_Load);
			this.VisibleChanged += new System.EventHandler(this.ApedBackupDatabaseCtl_VisibleChanged);
			this.Leave += new System.EventHandler(this.ApedBackupDatabaseCtl_Leave);
			this.groupBoxTitle.ResumeLayout(false);
			this.groupBoxConnection.ResumeLayout(false);
			this.groupBoxConnection.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		#region Miscellaneous Event Handlers Method
		private void pwdTextBox_Leave(object sender, System.EventArgs e)
		{		
		}

		private void ApedBackupDatabaseCtl_Load(object sender, System.EventArgs e)
		{
			// Runs both on Load and every time the control becomes visible, but only fills the
			// server box when no server has been chosen yet, so a user's earlier choice survives.
			if (string.IsNullOrEmpty(serverName))  // We only need to do this if serverName is an empty string.
			{
				if (bUserLocalDB)
				{
					comboBoxServerName.Text = GlobalControl.localSQLShareName;
					serverName = GlobalControl.InstancePipeNname;
				}
				else
				{
					comboBoxServerName.Text = GlobalControl.serverName;
					serverName = comboBoxServerName.Text;
				}

				// Focus goes to the login box when a login is needed; in Windows mode it is moved
				// to the database label instead.
				if (localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
				{
					textBoxUserName.Focus();
				}
				else
				{
				  labelDatabase.Focus();
				}
			}
		}

		private void ApedBackupDatabaseCtl_Leave(object sender, System.EventArgs e)
		{
			// The validators are skipped while ApedGlobal.bCheck is false. The MouseEnter handlers
			// of the input controls set it to false, and the destination box, checkbox MouseLeave
			// and browse handlers set it back to true.
			if (ApedGlobal.bCheck)
			{
				// The empty branches rely on each validator to show its own message and move
				// focus; only when all three pass is a new database description built.
				if (ValidateUser() == false)
				{
				}
				else if (ValidateLinkAndServer() == false)
				{
				}
				else if (!ValidateDatabaseName())
				{
				}
				else
				{
					// Replaced on every successful leave, so the ApedDatabase property holds the
					// values current at the last validated leave and stays null until one
					// succeeds.
					myApedDatabase = new ApedDatabase();
					myApedDatabase.Name = databaseName;
					myApedDatabase.UserName = userName;
					myApedDatabase.Password = userPassword;
					myApedDatabase.ServerName = serverName;
					myApedDatabase.ServerType = databaseType;
				}
			}
		}

		private void ApedBackupDatabaseCtl_VisibleChanged(object sender, System.EventArgs e)
		{
			if (this.Visible)
			{
				// Reuses the Load logic, so its empty-serverName guard also applies each time the
				// page is shown again.
				ApedBackupDatabaseCtl_Load(sender, e);
			}
		}
		private void comboBoxDatabaseType_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = false;
		}
		private void comboBoxDatabaseType_Enter(object sender, System.EventArgs e)
		{
		}

		private void comboBoxDatabaseType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void comboBoxDatabaseType_Leave(object sender, System.EventArgs e)
		{
		}

		private void comboBoxServerName_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = false;
		}
		
		private void comboBoxServerName_Enter(object sender, System.EventArgs e)
		{
			// Entering the server box discards the login, password, database and listed databases,
			// so any server change starts from empty credentials.
			EmptyAll();
			
			comboBoxDatabase.Enabled = true;

			string dbType = databaseType.ToString();

			// databaseType is set to SQL Server in the constructor, so the SQL Server branch is
			// the one taken unless that field is changed.
			switch (dbType)
			{
				case DBTYPE_ORACLE:
					break;
				case DBTYPE_SQLSERVER:
					if (mybServers == false)
					{
						this.Cursor = Cursors.WaitCursor;
						RefreshSQLServerList();
						this.Cursor = Cursors.Default;
						mybServers = true;
					}
					break;
				default:
					string msg = "Please select a database type before continuing.";
					MessageBox.Show(msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Information);
					break;
			}
		}

		private void comboBoxServerName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// With LocalDB the server is fixed, so selection changes in the server combo are
			// ignored.
			if (bUserLocalDB == true)
				return;

			if (comboBoxServerName.SelectedItem != null)
			{
				if (serverName != "")
				{
					// The database name and list are reset only when the selection differs from
					// the current serverName, so choosing the same server again keeps the listed
					// databases.
					if (serverName != comboBoxServerName.SelectedItem.ToString())
					{
						//User has changed the server name. Need to reset the database name.
						databaseName = "";
						comboBoxDatabase.Text = "";                        
						comboBoxDatabase.Items.Clear();
						serverName = comboBoxServerName.SelectedItem.ToString();
					}
				}
				else
				{
					//User has changed the server name. Need to reset the database name.
					databaseName = "";
					comboBoxDatabase.Text = "";
					comboBoxDatabase.Items.Clear();
					serverName = comboBoxServerName.SelectedItem.ToString();
				}

				// Fixed at 2, so SetWindowsMode always takes its mixed-mode branch here and both
				// radios are enabled.
				int isSysAdmin = 2;
				string instanceName = ApedApplication.GetSQLInstanceNameFromServer(serverName);
				labelSQLInstance.Visible = true;
				labelSQLInstance.Text = instanceName;
				SetWindowsMode(isSysAdmin);
			}
		}

		private void SetWindowsMode(string strIsSysAdmin)
		{
			// Convert.ToInt32 returns 0 for a null string, which falls into the mixed-mode branch;
			// non-numeric text throws FormatException.
			int iSysAdmin = Convert.ToInt32(strIsSysAdmin);
			SetWindowsMode(iSysAdmin);
		}

		private void SetWindowsMode(int isSysAdmin)
		{
			// A value of 1 allows only SQL authentication, so the Windows radio is hidden and the
			// SQL radio is checked and locked; any other value enables both radios.
			if (isSysAdmin == 1)
			{
				authRadio2.Visible = false;
				authRadio2.Enabled = false;
				authRadio1.Enabled = false;
				if (authRadio1.Checked == false)
					authRadio1.Checked = true;
			}
			else  // mixed mode
			{
				authRadio2.Visible = true;
				authRadio2.Enabled = true;
				authRadio1.Enabled = true;
			}

			// Called last so the credential boxes match localMode after the radios have been
			// enabled or disabled.
			SetAuthentication();
		}

		private void comboBoxServerName_SelectedValueChanged(object sender, System.EventArgs e)
		{
		}
		
		private void comboBoxServerName_TextChanged(object sender, System.EventArgs e)
		{
			// Each non-blank edit of the server text clears the database selection and list,
			// because databases listed for one server do not belong to another; blank text clears
			// serverName instead.
			if (comboBoxServerName.Text.Trim() != "")
			{
				databaseName = "";
				comboBoxDatabase.Text = "";
				comboBoxDatabase.Items.Clear();

				serverName = comboBoxServerName.Text.Trim();
			}
			else
			{
				serverName = "";
			}
		}

		private void comboBoxServerName_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				// Marks Return as handled. The reset below happens only when the trimmed text
				// differs from the current serverName.
				e.Handled = true;
				if (comboBoxServerName.Text.Trim() != "")
				{
					if (serverName != "")
					{
						if (serverName != comboBoxServerName.Text.Trim())
						{
							//User has changed the server name. Need to reset the database name.
							databaseName = "";
							comboBoxDatabase.Text = "";
							comboBoxDatabase.Items.Clear();
							serverName = comboBoxServerName.Text.Trim();
						}
					}
					else
					{
						//User has changed the server name. Need to reset the database name.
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

		private void comboBoxServerName_Leave(object sender, System.EventArgs e)
		{
		}

		private void textBoxUserName_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = false;
		}
		
		private void textBoxUserName_Enter(object sender, System.EventArgs e)
		{
		}
		
		/// <summary>
		/// Stores the trimmed text, so a login typed with surrounding spaces is sent without them;
		/// whitespace-only input becomes an empty name.
		/// </summary>
		private void textBoxUserName_TextChanged(object sender, System.EventArgs e)
		{
			if (textBoxUserName.Text.Trim() != "")
			{
				userName = textBoxUserName.Text.Trim();
			}
			else
			{
				userName = "";
			}
		}

		private void textBoxUserName_Leave(object sender, System.EventArgs e)
		{
		}

		private void textBoxPassword_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = false;
		}
		
		private void textBoxPassword_Enter(object sender, System.EventArgs e)
		{
		}
		
		private void textBoxPassword_TextChanged(object sender, System.EventArgs e)
		{
			if (textBoxPassword.Text.Trim() != "")
			{
				// The password is trimmed as well, so spaces at either end are never part of the
				// password that is sent.
				userPassword = textBoxPassword.Text.Trim();
			}
			else
			{
				userPassword = "";
			}
		}

		private void textBoxPassword_Leave(object sender, System.EventArgs e)
		{
		}

		private void comboBoxDatabase_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = false;
		}
		
		private void comboBoxDatabase_Enter(object sender, System.EventArgs e)
		{
			// Skips listing once while init1 is at most 1 in Windows mode. For example, with the
			// first instance built and no toggles, init1 is 1, so the first entry moves focus away
			// and raises it to 2, and the next entry lists databases.
			if (init1 <= 1 && localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_WIN)  // this only happens at the beginning.
			{
				init1++;
				labelDatabase.Focus();
				return;
			}

			// In SQL mode a missing login or password stops listing here, with a message from
			// ValidateUser3.
			bool ifOK = ValidateUser3(userName, userPassword);

			if (!ifOK)
			{
				return;
			}

			// GlobalControl.bSMO chooses the listing path; the SMO path also makes the DMO-based
			// checks in the validators return true immediately.
			if (GlobalControl.bSMO)
			{
				DBListWithSMO();
				return;
			}			
			else
			{
				DBListWithDMO();
			}
		}

		private void comboBoxDatabase_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (comboBoxDatabase.SelectedItem == null)
				return;

			// The name is upper-cased so the folder and file checks use the same form as the text
			// shown.
			string newDatabaseName = comboBoxDatabase.SelectedItem.ToString().ToUpperInvariant();
			string projectPath;
			int selectedIndex = comboBoxDatabase.SelectedIndex;

			// The existence checks use sharedFilePath plus a backslash plus the name; for example,
			// with sharedFilePath C:\Share and PARTS selected, C:\Share\PARTS is tested first as a
			// folder, then as a file.
			if (newDatabaseName != "")
			{
				databaseName = newDatabaseName;

				projectPath = GlobalControl.sharedFilePath + "\\" + databaseName;
				if (Directory.Exists(projectPath))
				{
					String msg = databaseName + " already exists as a local file folder and cannot be used as a backup name. Please rename the local file folder before backup.";
					MessageBox.Show(msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					comboBoxDatabase.Text = "";
					// The conflicting entry is dropped from both the combo and databaseList, so it
					// cannot be chosen again until the list is rebuilt.
					RemoveDatabaseAt(selectedIndex);
					databaseName = "";
					return;
				}
				else if (File.Exists(projectPath))
				{
					String msg = databaseName + " already exists as a backup file. Please delete the existing file before backup.";
					MessageBox.Show(msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					comboBoxDatabase.Text = "";
					RemoveDatabaseAt(selectedIndex);
					databaseName = "";
					return;
				}

				// Server names containing pipe, tsql or query skip the permission checks.
				if ((!serverName.Contains("pipe") && !serverName.Contains("tsql") && !serverName.Contains("query")))
				{
					int rc = 3;
					int result = 3;
					int rolesbitmap = 0;
					string errMsg = string.Empty;
					// In Windows mode the current Windows login is checked; an rc above 1 clears
					// the whole combo and switches to SQL authentication, which through
					// authRadio2_CheckedChanged sets localMode to SQL once init1 is above zero.
					if (localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_WIN)
					{
						errMsg = APEDSMOGlobal.CheckLogin(serverName, GlobalControl.currentLogin, ref rc);
						if (rc > 1)		// user does not have permission
						{
							errMsg = "You do not have permission to backup " + databaseName + " from the server '" + serverName + "'.";
							MessageBox.Show(errMsg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							comboBoxDatabase.Text = "";
							comboBoxDatabase.Items.Clear();
							databaseName = "";
							authRadio1.Checked = true;		// switch to SQL authentication mode
							return;
						}
					}
					else
					{
						// rc and result are reset to 3 before the call; access is refused only
						// when rc stays above 1 and result is not 1.
						rc = result = 3;
						rolesbitmap = 0;
						errMsg = APEDSMOGlobal.GetDatabaseRole(serverName, databaseName, userName, userPassword, ref rc, ref result, ref rolesbitmap);

						if (rc > 1 && result != 1)		// user does not have permission
						{
							errMsg = "The login '" + userName + "' does not have permission to backup " + databaseName + " from the server '" + serverName + "'.";
							MessageBox.Show(errMsg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							comboBoxDatabase.Text = "";
							RemoveDatabaseAt(selectedIndex);
							databaseName = "";
							// Focus returns to the combo if other databases remain, otherwise to
							// the login box so different credentials can be entered.
							if (comboBoxDatabase.Items.Count > 0)
								comboBoxDatabase.Focus();
							else
								textBoxUserName.Focus();
							return;
						}
					}

				}

				textBoxDestination.Text = GlobalControl.sharedFilePath + "\\" + databaseName;
				backupFileName = textBoxDestination.Text;
				textBoxDestination.ReadOnly = true;
				// Reading databaseList at the combo's SelectedIndex relies on both lists having
				// the same order and on every entry being a SqlServerDatabase.
				IDatabase database = (IDatabase)databaseList[comboBoxDatabase.SelectedIndex];
				originalDatabaseIdentity = ((SqlServerDatabase)database).DatabaseIdentity.ToString();
				// Public databases hide the security options. Both branches raise SecurityChecked
				// with false, because the security checkbox starts unchecked.
				if (database.isPublic == true)
				{					
					securityCheckBox.Visible = false;
					pwdLabel.Visible = false;
					pwdTextBox.Visible = false;

					OnSecurityChecked(false);
				}
				else
				{					
					securityCheckBox.Checked = false;
					securityCheckBox.Visible = true;

					OnSecurityChecked(false);
				}
			}
			else
			{
				databaseName = "";
				securityCheckBox.Visible = false;
				pwdLabel.Visible = false;
				pwdTextBox.Visible = false;
			}
		}
		
		/// <summary>
		/// Removes the database at index from the combo and from databaseList, which stay in the
		/// same order, and closes it.
		/// </summary>
		private void RemoveDatabaseAt(int index)
		{
			// Keeps a reference before the RemoveAt calls; after removal, every later entry's
			// index drops by one in both lists.
			SqlServerDatabase removed = (SqlServerDatabase)databaseList[index];
			comboBoxDatabase.Items.RemoveAt(index);
			databaseList.RemoveAt(index);
			// The connection is closed before Dispose is called on the removed database object.
			removed.CloseConnection();
			removed.Dispose();
		}
		
		private void comboBoxDatabase_TextChanged(object sender, System.EventArgs e)
		{
			if (comboBoxDatabase.Text.Trim() != "")
			{
				// Typing also updates databaseName, and clearing the combo text anywhere in the
				// class resets databaseName through this handler.
				databaseName = comboBoxDatabase.Text.Trim();
			}
			else
			{
				databaseName = "";
			}
		}
		
		private void comboBoxDatabase_Leave(object sender, System.EventArgs e)
		{
		}

		private void textBoxDestination_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = true;
		}

		private void textBoxDestination_TextChanged(object sender, System.EventArgs e)
		{
		}
		
		private void textBoxDestination_Enter(object sender, System.EventArgs e)
		{
			// Runs the same validation chain as leaving the control; each validator shows its own
			// message and moves focus on failure.
			if (ValidateUser() == false)
			{
			}
			else if (ValidateLinkAndServer() == false)
			{
			}
			else if (!ValidateDatabaseName())
			{
				return;
			}
		}
		
		private void textBoxDestination_Leave(object sender, System.EventArgs e)
		{
		}

		private void buttonBrowse_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = false;
		}
		
		private void buttonBrowse_MouseLeave(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = true;
		}
		
		private void buttonBrowse_Click(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = true;
			
			// The dialog starts with the selected database name; on any result other than Cancel
			// the chosen path replaces backupFileName.
			saveFileDialog1.FileName = databaseName;

			if (saveFileDialog1.ShowDialog() != DialogResult.Cancel)
			{
				textBoxDestination.Text = saveFileDialog1.FileName;
				backupFileName = textBoxDestination.Text;
				mybType = false;
			}
		}
		
		private void buttonBrowse_Enter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = true;
			
			// Entering the browse step without a chosen database shows a message and sends focus
			// back to the database label.
			if (databaseName == "")
			{
				string msg = "A database must be selected.";
				MessageBox.Show(msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				labelDatabase.Focus();
			}
		}
		
		private void buttonBrowse_Leave(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = true;
		}

		#endregion

		#region Basic Utilities Method Definitions
		
		private void SetupBackupFileName()
		{
		}

		private bool ValidateDatabaseName()
		{
			string msg;
			// Under SMO this check always passes, so the server is not asked whether the database
			// exists.
			if(GlobalControl.bSMO)
				return true;

			if (databaseName != "")
			{
				if (!IsValidateDatabaseName(databaseName))
				{
					// Both names are upper-cased only in the message; the lookup itself is
					// case-insensitive in IsValidateDatabaseName.
					msg = "Database " + databaseName.ToUpperInvariant() + " does not exist in Server " + serverName.ToUpperInvariant();
					MessageBox.Show(msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					comboBoxDatabase.SelectedText = "";
					comboBoxDatabase.Text = "";
					comboBoxDatabase.Focus();
					return false;
				}

				// Returns true only when the database is found on the server.
				return true;
			}
			else 
			{
				msg = "A database must be selected.";
				MessageBox.Show(msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				labelDatabase.Focus();
				return false;
			}
		}
		
		private bool ValidateFileName()
		{
			if (backupFileName != "")
			{
				if (backupFileName.Length > 2)
				{
					// Accepts only drive-letter paths, with ':' at index 1 and '\' at index 2. For
					// example, C:\Backups\PARTS passes, while a UNC path such as
					// \\host\share\PARTS is rejected.
					if (backupFileName.Substring(1,1) == ":" && backupFileName.Substring(2,1) == "\\")
					{
						FileInfo fileInfo = new FileInfo(backupFileName);
						string directoryName = fileInfo.DirectoryName;
						string fileName = fileInfo.Name;

						// FileInfo.Name is empty when the path ends in a separator, such as
						// C:\Backups\, so a file name must follow the last backslash.
						if (fileName == "")
						{
							string msg = "A file name must be specified.";
							MessageBox.Show(msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							textBoxDestination.Focus();
							return false;
						}

						if (!Directory.Exists(directoryName))
						{
							string msg = "The file directory, " + directoryName + ", does not exist. Would you like to create the file directory?";
							DialogResult response = MessageBox.Show(this, msg, "APED Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
							
							// A missing directory is created only with the user's consent;
							// declining returns focus to the destination box and fails validation.
							if (response == DialogResult.Yes)
							{
								Directory.CreateDirectory(directoryName);
							}
							else
							{
								textBoxDestination.Focus();
								return false;
							}
						}
					}
					else
					{
						string msg = "The file directory is not specified correctly.";
						MessageBox.Show(msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						textBoxDestination.Focus();
						return false;
					}
				}
				else
				{
					string msg = "The file directory is not specified correctly.";
					MessageBox.Show(msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					textBoxDestination.Focus();
					return false;
				}
			}
			else
			{
				string msg = "A file directory must be specified";
				MessageBox.Show(msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				textBoxDestination.Focus();
				return false;
			}
			return true;
		}
		
		private void EmptyAll()
		{
			// Each field and its control are both cleared; the TextChanged handlers on those
			// controls also reset the fields as the text changes.
			userName = "";
			textBoxUserName.Text = "";
			userPassword = "";
			textBoxPassword.Text = "";
			databaseName = "";
			comboBoxDatabase.Text = "";
			comboBoxDatabase.Items.Clear();
		}

		private void RefreshSQLServerList()
		{
		}

		private bool ValidateLinkAndServer()
		{
			// In Windows mode the login name is cleared before linking, so the connection attempt
			// below carries no SQL login.
			if (localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_WIN )
			{
				if (userName != string.Empty)
					userName = string.Empty;
			}
			if (ValidateUser(databaseType, serverName, userName, userPassword) == false)
			{

				// The message depends on the mode: SQL mode names the login, password and server
				// as likely causes and focuses the login box, while Windows mode names either the
				// LocalDB share or the server.
				if (localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL )
				{
					string msg = "Linking to the server " + serverName + " failed. Check your input for Login Name, Password, and Server. The failure might be also caused by not running in SQL Server Authentication Mode.";
					MessageBox.Show(msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					textBoxUserName.Focus();
				}
				else 
				{
					if (bUserLocalDB)		// CQ-9872
					{
						string msg = "Linking to " + GlobalControl.localSQLShareName + " failed.";
						MessageBox.Show(msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					else
					{
						string msg = "Linking to the server " + serverName + " failed.";
						MessageBox.Show(msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
				}

				return false;
			}
			
			return true;
		}

		private bool ValidateUser()
		{
			// A login and password are required only in SQL mode; a database name is required in
			// every mode.
			if (localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL )
			{
				if (userName == "")
				{
					string msg = "The login name is required";
					MessageBox.Show(msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					textBoxUserName.Focus();
					return false;
				}

				if (userPassword == "")
				{
					string msg = "The password is required";
					MessageBox.Show(msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					textBoxPassword.Focus();
					return false;
				}
			}

			if (databaseName == "")
			{
				string msg = "The database name is required";
				MessageBox.Show(msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				labelDatabase.Focus();
				return false;
			}
			
			return true;
		}

		public bool ValidateUser(string databaseType, string serverName, string userName, string userPassword)
		{
			// Under SMO the link test is skipped and the method returns true.
			if(GlobalControl.bSMO)
				return true;
			// Any database type other than SQL Server, compared case-insensitively, makes the
			// method return false.
			if (databaseType.ToUpperInvariant().CompareTo("SQL SERVER") == 0)
			{
				return ApedApplication.LinkingToSQLServer(serverName, userName, userPassword);
			}

			return false;
		}

		public bool ValidateUser3(string userName, string userPassword)
		{
			// Windows mode never requires credentials here; in SQL mode an empty login is reported
			// before an empty password.
			if (userName == "" && localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
			{
				string msg = "The login name is required";
				MessageBox.Show(msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				textBoxUserName.Focus();
				return false;
			}

			if (userPassword == "" && localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL )
			{
				string msg = "The password is required";
				MessageBox.Show(msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				textBoxPassword.Focus();
				return false;
			}

			return true;
		}

		private void GetDatabaseList(out System.Collections.ArrayList databaseList)
		{
			// The out parameter has the same name as the field; DBListWithDMO passes the field
			// itself, so this new list replaces the field's earlier list.
			databaseList = new System.Collections.ArrayList();
			
			SQLDMO.SQLServer server = null;
			// When the link fails, the method returns the empty list created above instead of
			// throwing.
			bool bConnected = ApedApplication.LinkingToSQLServer(serverName, userName, userPassword, ref server);

			if (!bConnected)
				return;

			IEnumerator objEnum = server.Databases.GetEnumerator();
			while (objEnum.MoveNext())
			{
				SQLDMO.Database aDatabase = (SQLDMO.Database)objEnum.Current;
				
				// System databases are skipped; each other name is upper-cased and also passed as
				// the last Connect argument.
				if (aDatabase.SystemObject == false)
				{
					string tryDatabaseName = aDatabase.Name.ToUpperInvariant();
					
					SqlServerDatabase sqlDatabase = new SqlServerDatabase();
					
					try
					{
						if (sqlDatabase.Connect(tryDatabaseName, serverName, userName, userPassword, tryDatabaseName) == true)
						{
							int ver = sqlDatabase.Version;
							if (ver != 0)
							{
								// A database is listed when its version is 0 or not above
								// APED_DB_SCHEMA_MAX_RELEASE_NUMBER; int.CompareTo gives -1, 0 or
								// 1, so a newer schema (1) is left out.
								int res = ver.CompareTo(ApedGlobal.APED_DB_SCHEMA_MAX_RELEASE_NUMBER);
								if (res == -1 || res == 0)
								{						
									databaseList.Add(sqlDatabase);
								}
							}
							else
							{
								databaseList.Add(sqlDatabase);
							}
						}							
					}
					catch (Exception)
					{

					}
				}
			}
		}

		private bool IsValidateDatabaseName(string newDatabaseName)
		{
			if(GlobalControl.bSMO)
				return true;
			SQLDMO.SQLServer server = null;
			bool bConnected = ApedApplication.LinkingToSQLServer(serverName, userName, userPassword, ref server);

			if (!bConnected)
				return false;

			IEnumerator objEnum = server.Databases.GetEnumerator();
			while (objEnum.MoveNext())
			{
				SQLDMO.Database aDatabase = (SQLDMO.Database)objEnum.Current;

				if (aDatabase.SystemObject == false)
				{
					string tryDatabaseName = aDatabase.Name;

					// The comparison ignores case, so "parts" matches a server database named
					// "PARTS".
					if (newDatabaseName.ToUpperInvariant() == tryDatabaseName.ToUpperInvariant())
					{
						return true;
					}
				}
			}

			return false;
		}
		#endregion

		#region Public Method Definitions
		public string BackupFileName
		{
			get { return backupFileName; }
		}

		public IApedDatabase ApedDatabase
		{
			get { return myApedDatabase; }
		}

		public IDatabase Database
		{
			get
			{
				// Returns null when nothing is selected or the list is empty; otherwise it returns
				// the databaseList entry at the combo's SelectedIndex.
				if ((comboBoxDatabase.SelectedIndex >= 0) && (databaseList.Count > 0))
				{
					return (IDatabase)databaseList[comboBoxDatabase.SelectedIndex];
				}
				else
				{
					return null;
				}
			}
		}

		public string CreatorPwd
		{
			// Unlike the login fields, the creator password is returned exactly as typed, without
			// trimming.
			get { return pwdTextBox.Text; }
		}
		public string OriginalDatabaseId
		{
			get { return originalDatabaseIdentity; }
		}

		public System.Collections.ArrayList DatabaseList
		{
			get { return databaseList; }
		}

		#endregion

		private void securityCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			// The creator password is cleared on every toggle, so unchecking and checking again
			// asks for it anew.
			pwdTextBox.Clear();
			if (securityCheckBox.Checked == true)
			{
				pwdLabel.Visible = true;
				pwdTextBox.Visible = true;
				pwdTextBox.Focus();
				// Passes true only while the password box is shown; the parameter tells the host
				// whether to show the Next button.
				OnSecurityChecked(true);
			}
			else
			{
				pwdLabel.Visible = false;
				pwdTextBox.Visible = false;
				OnSecurityChecked(false);
			}
		}

		private Rectangle m_prevBounds;

		private void authRadio2_CheckedChanged(object sender, System.EventArgs e)
		{
			// Radio buttons in one group both raise CheckedChanged, so this handler also runs when
			// authRadio1 becomes checked and authRadio2 unchecked; the else branch covers that
			// switch to SQL authentication.
			if (init1 > 0) 
			{
				init1++;
				if (authRadio2.Checked == true)
				{
					// Besides localMode, the choice is stored in GlobalControl.bLocalDBSQL, which
					// is false for Windows and true for SQL.
					GlobalControl.bLocalDBSQL = false;
					localMode = (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_WIN;			// Windows authentication
					
					textBoxUserName.Text = string.Empty;
					textBoxPassword.Text = string.Empty;
					textBoxUserName.Enabled = false;
					textBoxPassword.Enabled = false;
					userName = "";
					userPassword = "";
					labelDatabase.Focus();
				}
				else	// SQL authentication
				{
					GlobalControl.bLocalDBSQL = true;
					localMode = (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL;			// SQL authentication
					textBoxUserName.Enabled = true;
					textBoxPassword.Enabled = true;
					textBoxUserName.Focus();
				}			
			}
		}

		private void checkBoxLocalDBServer_CheckedChanged(object sender, System.EventArgs e)
		{
			if (init1 > 0)
			{
				init1++;
				if (checkBoxLocalDBServer.Checked == true)
				{
					bUserLocalDB = true;
					localMode = (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_WIN;
					labelSQLInstance.Visible = false;
					SetControlWithLocalDB();
				}
				else
				{
					bUserLocalDB = false;
					// Turning LocalDB off restores the authentication mode read at construction,
					// rather than keeping the forced Windows mode.
					localMode = GlobalControl.authenticationMode;
					SetControlWithSQL();
				}
			}
		}

		private void checkBoxLocalDBServer_MouseEnter(object sender, EventArgs e)
		{
			ApedGlobal.bCheck = false;
		}

		private void checkBoxLocalDBServer_MouseHover(object sender, EventArgs e)
		{
			ApedGlobal.bCheck = false;
		}

		private void checkBoxLocalDBServer_MouseLeave(object sender, EventArgs e)
		{
			ApedGlobal.bCheck = true;
		}

		private void authRadio1_MouseEnter(object sender, EventArgs e)
		{
			ApedGlobal.bCheck = false;
		}

		private void authRadio2_MouseEnter(object sender, EventArgs e)
		{
			ApedGlobal.bCheck = false;
		}

		private void DBListWithSMO()
		{
			string errMsg = string.Empty;
			// rc starts at -100 and is passed by reference to GetAPEDDatabaseList; errMsg, not rc,
			// decides failure below.
			int rc = -100;

			this.Cursor = Cursors.WaitCursor;

			// CQ-9872: bypass server name validation if linking to local SQL Server Express instance.
			if (serverName.Contains("pipe") && serverName.Contains("tsql") && serverName.Contains("query"))
			{	// LocalDB - bypass server name validation
				databaseList = APEDSMOClass.GetAPEDDatabaseList(serverName, "", "", out errMsg, ref rc);
			}
			else
			{
				databaseList = APEDSMOClass.GetAPEDDatabaseList(serverName, userName, userPassword, out errMsg, ref rc);
			}
			this.Cursor = Cursors.Default;

			// A non-empty errMsg clears the combo and stops, since the previous database
			// entries no longer match the list.
			if (!string.IsNullOrEmpty(errMsg))
			{
				comboBoxDatabase.Items.Clear();
				APEDSMOGlobal.LinkingToServerFailed(errMsg, bUserLocalDB, serverName, true);
				if (localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
					textBoxUserName.Focus();
				return;
			}

			comboBoxDatabase.Items.Clear();

			// Each listed database adds its Alias to the combo in list order, which keeps the
			// combo and databaseList aligned by index.
			if (databaseList.Count > 0)
			{
				// A server that listed databases successfully is added upper-cased to the server
				// combo if it is not already there.
				if (!bUserLocalDB)
				{
					string upperServerName = serverName.ToUpperInvariant();
					if (!comboBoxServerName.Items.Contains(upperServerName))
					{
						comboBoxServerName.Items.Add(upperServerName);
					}
				}

				foreach (SqlServerDatabase db in databaseList)
				{
					IDatabase iDatabase = (IDatabase)db;
					comboBoxDatabase.Items.Add(iDatabase.Alias);
				}               
			}
			else
			{
				// Empty results differ by mode: LocalDB also clears serverName and focuses the
				// database label, while the server cases keep serverName and send focus back to
				// the server box.
				if (bUserLocalDB)
				{
					string msgErr = "No properties database is available in " + GlobalControl.localSQLShareName;
					MessageBox.Show(msgErr, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					databaseName = "";
					comboBoxDatabase.Text = "";
					comboBoxDatabase.Items.Clear();                    
					serverName = "";
					labelDatabase.Focus();
				}
				else if (localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_WIN)
				{
					string msgErr = "No properties database is available in Server " + serverName.ToUpperInvariant() + ". You may not have permission to access databases using Windows authentication.";
					MessageBox.Show(msgErr, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					databaseName = "";
					comboBoxDatabase.Text = "";
					comboBoxDatabase.Items.Clear();                    
					comboBoxServerName.Focus();
				}
				else
				{
					string msgErr = "No properties database is available in Server " + serverName.ToUpperInvariant() + ". Select a different server.";
					MessageBox.Show(msgErr, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					databaseName = "";
					comboBoxDatabase.Text = "";
					comboBoxDatabase.Items.Clear();                    
					comboBoxServerName.Focus();
				}
			}

		}

		private void DBListWithDMO()
		{
			// When the link fails, ValidateLinkAndServer has already shown its message, so nothing
			// is listed.
			if (ValidateLinkAndServer() == false)
			{
			}
			else
			{
				try
				{
					GetDatabaseList(out databaseList);
				}
				catch (GatewayException err)
				{
					MessageBox.Show(err.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					databaseList = null;

					comboBoxDatabase.Enabled = false;
				}
				finally
				{
					if (databaseList != null)
					{
						if (databaseList.Count > 0)
						{
							if (!bUserLocalDB)
							{
								string upperServerName = serverName.ToUpperInvariant();
								if (!comboBoxServerName.Items.Contains(upperServerName))
								{
									comboBoxServerName.Items.Add(upperServerName);
								}
							}

							comboBoxDatabase.Items.Clear();
							foreach (SqlServerDatabase db in databaseList)
							{
								IDatabase iDatabase = (IDatabase)db;
								comboBoxDatabase.Items.Add(iDatabase.Alias);
							}
						}
						else						
						{
							if (bUserLocalDB)
							{
								string msgErr = "No properties database is available in " + GlobalControl.localSQLShareName;
								MessageBox.Show(msgErr, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
								databaseName = "";
								comboBoxDatabase.Text = "";
								comboBoxDatabase.Items.Clear();                    
								serverName = "";
								labelDatabase.Focus();
							}
							else
							{
								string msgErr = "No properties database is available in Server " + serverName.ToUpperInvariant() + ". Select a different server.";
								MessageBox.Show(msgErr, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
								// In Windows mode an empty list also clears serverName and focuses
								// the database label; in SQL mode the server is kept and focus
								// goes to the server box so another can be chosen.
								if (localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_WIN)
								{
									databaseName = "";
									comboBoxDatabase.Text = "";
									comboBoxDatabase.Items.Clear();                    
									serverName = "";
									labelDatabase.Focus();
								}
								else
								{
									databaseName = "";
									comboBoxDatabase.Text = "";
									comboBoxDatabase.Items.Clear();                    
									comboBoxServerName.Focus();
								}
							}
						}
					}
				}
			}
		}
			
		#region Private Field
		#endregion
	}
}
