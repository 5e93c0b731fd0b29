/*
 * Builds a wizard page for a new SQL Server database. The page collects the target (the local
 * instance or a chosen server), the authentication mode, the login and the database name and
 * version, and checks them against the server. Private fields mirror the input controls through
 * TextChanged handlers, and the validators read those fields rather than the controls. The static
 * flags ApedGlobal.bCheck and GlobalControl carry state shared with the rest of the application.
 * The constructor hands out an IApedDatabase object, and the Leave handler fills that same object
 * only after every validation passes. Mouse-enter handlers clear ApedGlobal.bCheck, so leaving an
 * input by pointing at another control skips the Leave-time checks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SQLDMO;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Implements IApedDatabases, so the page can act as its own validator. ValidateDatabaseName1,
	/// ValidateServerName, ValidateUser and CreateNewDatabase do real work here. The remaining
	/// interface members return fixed results without contacting a server.
	/// </summary>
	public class ApedCreateNewDatabaseCtl : System.Windows.Forms.UserControl, IApedDatabases
	{
		/// <summary>
		/// databaseType holds one of these texts. ValidateDatabaseName1 and ValidateServerName
		/// compare its upper-cased form with "SQL SERVER", which the upper-cased second constant
		/// matches. Only the second constant is ever added to comboBoxDatabaseType.
		/// </summary>
		private const String DBTYPE_ORACLE="Oracle";
		private const String DBTYPE_SQLSERVER="SQL Server";

		/// <summary>
		/// Raised by OnLastClicked when Return is pressed in a non-empty database-name box. The
		/// event arguments are null.
		/// </summary>
		public event ApedClickEventHandler				LastClicked;

		/// <summary>
		/// The text shown as the single server entry in local mode
		/// (GlobalControl.localSQLShareName), or GlobalControl.serverName in server mode. The
		/// connection itself uses serverName, not this value.
		/// </summary>
		private string							LOCAL_SERVER="";
		
		private System.Windows.Forms.GroupBox			groupBoxTitle;
		private System.Windows.Forms.Label				labelTitle;
		private System.Windows.Forms.TextBox			textBoxUserName;
		private System.Windows.Forms.TextBox			textBoxPassword;
		private System.Windows.Forms.Label				labelLoginName;
		private System.Windows.Forms.Label				labelPassword;
		private System.Windows.Forms.GroupBox			groupBoxConnection;
		private System.Windows.Forms.ComboBox			comboBoxServerName;
		private System.Windows.Forms.Label				labelName;
		private System.Windows.Forms.TextBox			textBoxName;
		private System.Windows.Forms.ComboBox       	comboBoxDatabaseType;
		private System.ComponentModel.IContainer		components;
		/// <summary>
		/// Keys are names of databases already registered elsewhere. IsInSnapIn upper-cases each
		/// key before comparing it. The list stays null when the parameterless constructor is used
		/// or null is passed in.
		/// </summary>
		private System.Collections.SortedList			myApedDatabases;
		/// <summary>
		/// These fields mirror the inputs and are kept in step by the TextChanged handlers.
		/// databaseName is stored in upper case. The validators and the Leave handler read these
		/// fields, not the control text.
		/// </summary>
		private string databaseName="";
		private string databaseAlias="";
		private string databaseType="";
		private string userName="";
		private string userPassword="";
		private string serverName="";
		private string dataVersion="";
		private string buildNumber="";
		private string dllVersion="";
		/// <summary>
		/// The same object is returned through each constructor's out parameter. The caller
		/// therefore sees the values that ApedCreateNewDatabaseCtl_Leave writes into it later.
		/// </summary>
		private IApedDatabase			myApedDatabase=new ApedDatabase();

		/// <summary>
		/// True while the local instance is targeted. It decides which of SetControlWithLocalDB or
		/// SetControlWithSQL configures the server list, and which failure messages are shown.
		/// </summary>
		private bool bUserLocalDB=true;
		/// <summary>
		/// Set once comboBoxServerName_Enter has called RefreshSQLServerList, so that call happens
		/// at most once per instance.
		/// </summary>
		private bool mybServers=false;
		private int localMode=-1;	// 1: Windows; 2: SQL
		/// <summary>
		/// Static, so every instance shares it. The constructors set it to 1 before any code that
		/// changes radio or checkbox state. The CheckedChanged handlers then take their
		/// "initialised" branch and increment it on each event.
		/// </summary>
		private static int init1 = 0;
		/// <summary>
		/// While true, ValidateDatabaseName1 queries the server. A successful check clears it, so
		/// later calls return "" at once. Becoming visible again sets it back to true.
		/// </summary>
		private bool mybCheck=true;
		private System.Drawing.Rectangle m_initBounds;
		/// <summary>
		/// Maps each control Name to its ChildControl record, which ResizeAllControls uses to place
		/// the control.
		/// </summary>
		private System.Collections.SortedList m_Controls = new System.Collections.SortedList();
		private System.Windows.Forms.TextBox textBoxChange;
		private System.Windows.Forms.TextBox textBoxVersion;
		private System.Windows.Forms.Label labelVersion;
		private System.Windows.Forms.Label labelBuild;
		private System.Windows.Forms.CheckBox checkBoxChange;
		/// <summary>
		/// Cleared by the four-argument ValidateWithSMO after it has already shown a permission
		/// message. ValidateLinkAndServer and CheckDatabaseName then skip their own message, and
		/// ValidateLinkAndServer sets the flag back to true.
		/// </summary>
		private bool myMessageRepeat=true;
		private System.Drawing.Rectangle m_prevBounds;
		private System.Windows.Forms.ToolTip toolTipChangeBuild;
		private System.Windows.Forms.RadioButton authRadio2;
		private System.Windows.Forms.RadioButton authRadio1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox checkBoxLocalDBServer;
		private System.Windows.Forms.Label labelServerName;
		private System.Windows.Forms.Label labelSQLInstance;

		#region Constructor
		/// <summary>
		/// Runs the same set-up as the other constructors, and also stores apedDatabases for the
		/// duplicate-name check in IsInSnapIn. The wizard-type argument is not read.
		/// </summary>
		public ApedCreateNewDatabaseCtl(ApedNewDatabaseWizardType databaseWizardType, System.Collections.SortedList apedDatabases, out IApedDatabase apedDatabase)
		{
			InitializeComponent();

			// GlobalControl.localDBServer sets the starting mode. Everything below depends on it.
			bUserLocalDB = GlobalControl.localDBServer;

			// Reloads the saved authentication preference into the shared global, then copies it
			// into localMode. SetControlWithLocalDB may overwrite localMode just below.
			GlobalControl.authenticationMode = ApedApplication.GetSQLAuthPreference();	
			localMode = GlobalControl.authenticationMode;

			labelSQLInstance.Visible = false;

			// Must come before the Checked assignments below. With init1 above zero, the
			// CheckedChanged handlers they raise take the "initialised" branch instead of
			// reconfiguring through SetControlWithSQL.
			init1 = 1;

			if(apedDatabases!=null)
			{
				myApedDatabases = apedDatabases;
			}
			
			// The caller keeps this reference. ApedCreateNewDatabaseCtl_Leave later writes the
			// validated values into it.
			apedDatabase = myApedDatabase;

			// SQL Server is the only type offered. Selecting index 0 raises
			// comboBoxDatabaseType_SelectedIndexChanged, which sets databaseType from the item
			// text as well.
			comboBoxDatabaseType.Items.Add(DBTYPE_SQLSERVER);

			comboBoxDatabaseType.SelectedIndex = 0;
			databaseType = DBTYPE_SQLSERVER;

			if (bUserLocalDB)
			{				
				// SetControlWithLocalDB ends in SetAuthentication. That sets authRadio2.Checked,
				// which raises authRadio2_CheckedChanged if the value changes, and that handler
				// tries a server validation.
				SetControlWithLocalDB();
				// Checking the box raises checkBoxLocalDBServer_CheckedChanged. Because init1 is
				// positive, that handler runs SetControlWithLocalDB a second time.
				checkBoxLocalDBServer.Checked = true;


				// Switching between local and server mode requires GlobalControl.runAdmin and at
				// least one known SQL instance. Otherwise the checkbox is disabled.
				if (!GlobalControl.runAdmin)
				{
					checkBoxLocalDBServer.Enabled = false;
				}
				else
				{ 
					if (GlobalControl.listOfSQLInstances != null && GlobalControl.listOfSQLInstances.Count > 0)
					{
						checkBoxLocalDBServer.Enabled = true;
					}
					else
					{
						checkBoxLocalDBServer.Enabled = false;	
					}

				}

			}
			else
			{				
				SetControlWithSQL();

				// The checkbox starts unchecked, so this assignment normally raises no
				// CheckedChanged event.
				checkBoxLocalDBServer.Checked = false;
			}

			// Must run after all child controls exist, because it records their names and bounds
			// for ResizeAllControls.
			ResizeControls();

			// Re-enables the Leave-time validation, which the mouse-enter handlers may have
			// switched off.
			ApedGlobal.bCheck = true;
			// This check runs last, so it overrides any Enabled value set above. Without a started
			// local server the checkbox can never be toggled.
			if (!GlobalControl.localDBServerStart)
				checkBoxLocalDBServer.Enabled = false;
		}

		/// <summary>
		/// Same set-up as the three-argument constructor, without the wizard type.
		/// </summary>
		public ApedCreateNewDatabaseCtl(System.Collections.SortedList apedDatabases, out IApedDatabase apedDatabase)
		{
			InitializeComponent();

			bUserLocalDB = GlobalControl.localDBServer;

			GlobalControl.authenticationMode = ApedApplication.GetSQLAuthPreference();	
			localMode = GlobalControl.authenticationMode;

			labelSQLInstance.Visible = false;

			init1 = 1;

			if(apedDatabases!=null)
			{
				myApedDatabases = apedDatabases;
			}
			
			apedDatabase = myApedDatabase;

			comboBoxDatabaseType.Items.Add(DBTYPE_SQLSERVER);    

			comboBoxDatabaseType.SelectedIndex = 0;
			databaseType = DBTYPE_SQLSERVER;

			if (bUserLocalDB)
			{				
				SetControlWithLocalDB();
				checkBoxLocalDBServer.Checked = true;


				if (!GlobalControl.runAdmin)
				{
					checkBoxLocalDBServer.Enabled = false;
				}
				else
				{ 
					if (GlobalControl.listOfSQLInstances != null && GlobalControl.listOfSQLInstances.Count > 0)
					{
						checkBoxLocalDBServer.Enabled = true;
					}
					else
					{
						checkBoxLocalDBServer.Enabled = false;	
					}

				}
			}
			else
			{				
				SetControlWithSQL();

				checkBoxLocalDBServer.Checked = false;
			}

			ResizeControls();

			ApedGlobal.bCheck = true;
			if (!GlobalControl.localDBServerStart)
				checkBoxLocalDBServer.Enabled = false;
		}

        /// <summary>
        /// Same set-up with no registered-database list. myApedDatabases stays null, IsInSnapIn
        /// always returns false, and no IApedDatabase is handed out.
        /// </summary>
        public ApedCreateNewDatabaseCtl()
		{
			InitializeComponent();

			bUserLocalDB = GlobalControl.localDBServer;

			GlobalControl.authenticationMode = ApedApplication.GetSQLAuthPreference();	
			localMode = GlobalControl.authenticationMode;

			labelSQLInstance.Visible = false;

			init1 = 1;

            
			comboBoxDatabaseType.Items.Add(DBTYPE_SQLSERVER);         

			comboBoxDatabaseType.SelectedIndex = 0;
			databaseType = DBTYPE_SQLSERVER;

			if (bUserLocalDB)
			{				
				SetControlWithLocalDB();
				checkBoxLocalDBServer.Checked = true;


				if (!GlobalControl.runAdmin)
				{
					checkBoxLocalDBServer.Enabled = false;
				}
				else
				{ 
					if (GlobalControl.listOfSQLInstances != null && GlobalControl.listOfSQLInstances.Count > 0)
					{
						checkBoxLocalDBServer.Enabled = true;
					}
					else
					{
						checkBoxLocalDBServer.Enabled = false;	
					}

				}
			}
			else
			{				
				SetControlWithSQL();

				checkBoxLocalDBServer.Checked = false;
			}

			ResizeControls();

			ApedGlobal.bCheck = true;
			if (!GlobalControl.localDBServerStart)
				checkBoxLocalDBServer.Enabled = false;
		}
		#endregion

		/// <summary>
		/// Places every recorded control by multiplying its stored X, Y, W and H by the new size.
		/// For example, X = 0.5 with width 600 gives x = 300. Only controls recorded by
		/// ResizeControls move.
		/// </summary>
		public void ResizeAllControls(int width, int height)
		{
			if (m_Controls != null && m_Controls.Count > 0)
			{
				foreach ( IChildControl ch in m_Controls.Values )
				{
					Control ctrl = ch.Child;

					int xx = (int) (ch.X * width);
					int yy = (int) (ch.Y * height);
					int ww = (int) (ch.W * width);
					int hh = (int) (ch.H * height);

					ctrl.SetBounds(xx, yy, ww, hh);
				}
			}
			Refresh();
		}

		/// <summary>
		/// Records each top-level control and its direct children, keyed by Name. Deeper nesting is
		/// not recorded. SortedList.Add throws on a duplicate name, so this must run only once per
		/// instance.
		/// </summary>
		private void ResizeControls()
		{
			m_initBounds = this.Bounds;
			m_prevBounds = m_initBounds;

			if (this.Controls != null && this.Controls.Count > 0)
			{
				foreach ( Control c in this.Controls )
				{
					IChildControl childControl = new ChildControl(this, c);
					m_Controls.Add(c.Name, childControl);

					if (c != null && c.Controls.Count > 0)
					{
						foreach ( Control cInner in c.Controls )
						{
							IChildControl childControlInner = new ChildControl(this, cInner);
							m_Controls.Add(cInner.Name, childControlInner);
						}
					}
				}
			}
		}

		/// <summary>
		/// Switches to the local instance. The combo shows only the share name and is locked,
		/// serverName becomes the instance pipe name, and both radios are disabled.
		/// SetAuthentication then selects Windows mode and clears the credentials and the database
		/// name.
		/// </summary>
		private void SetControlWithLocalDB()
		{
			localMode = (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_WIN;
			LOCAL_SERVER = GlobalControl.localSQLShareName;
			if (comboBoxServerName.Items != null && comboBoxServerName.Items.Count > 0)
			{
				comboBoxServerName.Items.Clear();
			}
			comboBoxServerName.Items.Add(LOCAL_SERVER);

			comboBoxServerName.SelectedItem = LOCAL_SERVER;
			comboBoxServerName.Enabled = false;

			serverName = GlobalControl.InstancePipeNname;

			authRadio1.Enabled = false;
			authRadio2.Enabled = false;

			SetAuthentication();

			// Disables the local-database checkbox only when the instance list exists and is
			// empty. A null list leaves it unchanged.
			if (GlobalControl.listOfSQLInstances != null && GlobalControl.listOfSQLInstances.Count == 0)
			{
				checkBoxLocalDBServer.Enabled = false;						
			}
			
		}

		/// <summary>
		/// Switches to server mode. The combo is refilled with one display name per known SQL
		/// instance key, and the global server name is preselected. Radio availability is then set
		/// from GlobalControl.isSysAdminH.
		/// </summary>
		private void SetControlWithSQL()
		{
			comboBoxServerName.Enabled = true;
			LOCAL_SERVER = GlobalControl.serverName;

			if (comboBoxServerName.Items != null && comboBoxServerName.Items.Count > 0)
			{
				comboBoxServerName.Items.Clear();
			}

			if (GlobalControl.listOfSQLInstances != null && GlobalControl.listOfSQLInstances.Count > 0)
			{
				foreach (string instance in GlobalControl.listOfSQLInstances.Keys)
				{			
					string adgsServerName = string.Empty ;
					string serverFilePath = GlobalControl.listOfSQLInstances[instance].ToString();
					string[] val = serverFilePath.Split(';');
					// The display name comes from APEDSMOGlobal.GetServerName for the instance
					// key, not from the stored value split above.
					adgsServerName = APEDSMOGlobal.GetServerName(instance);					
					comboBoxServerName.Items.Add(adgsServerName);
				}

				comboBoxServerName.SelectedItem = GlobalControl.serverName;
			}

			SetWindowsMode(GlobalControl.isSysAdminH);

		}
		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Standard designer disposal. components owns the tooltip.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		    this.components = new System.ComponentModel.Container();
		    this.groupBoxTitle = new System.Windows.Forms.GroupBox();
		    this.labelTitle = new System.Windows.Forms.Label();
		    this.groupBoxConnection = new System.Windows.Forms.GroupBox();
		    this.labelSQLInstance = new System.Windows.Forms.Label();
		    this.labelServerName = new System.Windows.Forms.Label();
		    this.checkBoxLocalDBServer = new System.Windows.Forms.CheckBox();
		    this.authRadio2 = new System.Windows.Forms.RadioButton();
		    this.authRadio1 = new System.Windows.Forms.RadioButton();
		    this.label1 = new System.Windows.Forms.Label();
		    this.checkBoxChange = new System.Windows.Forms.CheckBox();
		    this.labelBuild = new System.Windows.Forms.Label();
		    this.textBoxChange = new System.Windows.Forms.TextBox();
		    this.textBoxVersion = new System.Windows.Forms.TextBox();
		    this.labelVersion = new System.Windows.Forms.Label();
		    this.comboBoxDatabaseType = new System.Windows.Forms.ComboBox();
		    this.textBoxName = new System.Windows.Forms.TextBox();
		    this.labelName = new System.Windows.Forms.Label();
		    this.comboBoxServerName = new System.Windows.Forms.ComboBox();
		    this.labelPassword = new System.Windows.Forms.Label();
		    this.labelLoginName = new System.Windows.Forms.Label();
		    this.textBoxPassword = new System.Windows.Forms.TextBox();
		    this.textBoxUserName = new System.Windows.Forms.TextBox();
		    this.toolTipChangeBuild = new System.Windows.Forms.ToolTip( this.components );
		    this.groupBoxTitle.SuspendLayout();
		    this.groupBoxConnection.SuspendLayout();
		    this.SuspendLayout();
		    this.groupBoxTitle.BackColor = System.Drawing.SystemColors.HighlightText;
		    this.groupBoxTitle.Controls.Add( this.labelTitle );
		    this.groupBoxTitle.Location = new System.Drawing.Point( 0, -6 );
		    this.groupBoxTitle.Name = "groupBoxTitle";
		    this.groupBoxTitle.Size = new System.Drawing.Size( 536, 46 );
		    this.groupBoxTitle.TabIndex = 0;
		    this.groupBoxTitle.TabStop = false;
		    this.labelTitle.Location = new System.Drawing.Point( 10, 16 );
		    this.labelTitle.Name = "labelTitle";
		    this.labelTitle.Size = new System.Drawing.Size( 517, 16 );
		    this.labelTitle.TabIndex = 0;
		    this.labelTitle.Text = "Create the identification and connection for the new database:";
		    this.labelTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		    this.groupBoxConnection.Controls.Add( this.labelSQLInstance );
		    this.groupBoxConnection.Controls.Add( this.labelServerName );
		    this.groupBoxConnection.Controls.Add( this.checkBoxLocalDBServer );
		    this.groupBoxConnection.Controls.Add( this.authRadio2 );
		    this.groupBoxConnection.Controls.Add( this.authRadio1 );
		    this.groupBoxConnection.Controls.Add( this.label1 );
		    this.groupBoxConnection.Controls.Add( this.checkBoxChange );
		    this.groupBoxConnection.Controls.Add( this.labelBuild );
		    this.groupBoxConnection.Controls.Add( this.textBoxChange );
		    this.groupBoxConnection.Controls.Add( this.textBoxVersion );
		    this.groupBoxConnection.Controls.Add( this.labelVersion );
		    this.groupBoxConnection.Controls.Add( this.comboBoxDatabaseType );
		    this.groupBoxConnection.Controls.Add( this.textBoxName );
		    this.groupBoxConnection.Controls.Add( this.labelName );
		    this.groupBoxConnection.Controls.Add( this.comboBoxServerName );
		    this.groupBoxConnection.Controls.Add( this.labelPassword );
		    this.groupBoxConnection.Controls.Add( this.labelLoginName );
		    this.groupBoxConnection.Controls.Add( this.textBoxPassword );
		    this.groupBoxConnection.Controls.Add( this.textBoxUserName );
		    this.groupBoxConnection.Location = new System.Drawing.Point( 11, 48 );
		    this.groupBoxConnection.Name = "groupBoxConnection";
		    this.groupBoxConnection.Size = new System.Drawing.Size( 514, 284 );
		    this.groupBoxConnection.TabIndex = 1;
		    this.groupBoxConnection.TabStop = false;
		    this.groupBoxConnection.Text = "Identification and Connection for the new database";
		    this.labelSQLInstance.AutoSize = true;
		    this.labelSQLInstance.Location = new System.Drawing.Point( 147, 41 );
		    this.labelSQLInstance.Name = "labelSQLInstance";
		    this.labelSQLInstance.Size = new System.Drawing.Size( 109, 13 );
		    this.labelSQLInstance.TabIndex = 20;
		    this.labelSQLInstance.Text = "SQL Server Instance:";
		    this.labelServerName.AutoSize = true;
		    this.labelServerName.Location = new System.Drawing.Point( 27, 65 );
		    this.labelServerName.Name = "labelServerName";
		    this.labelServerName.Size = new System.Drawing.Size( 72, 13 );
		    this.labelServerName.TabIndex = 19;
		    this.labelServerName.Text = "Server Name:";
		    this.checkBoxLocalDBServer.AutoSize = true;
		    this.checkBoxLocalDBServer.Location = new System.Drawing.Point( 27, 30 );
		    this.checkBoxLocalDBServer.Name = "checkBoxLocalDBServer";
		    this.checkBoxLocalDBServer.Size = new System.Drawing.Size( 89, 17 );
		    this.checkBoxLocalDBServer.TabIndex = 18;
		    this.checkBoxLocalDBServer.Text = "Use LocalDB";
		    this.checkBoxLocalDBServer.UseVisualStyleBackColor = true;
		    this.checkBoxLocalDBServer.CheckedChanged += new System.EventHandler( this.checkBoxLocalDBServer_CheckedChanged );
		    this.checkBoxLocalDBServer.Click += new System.EventHandler( this.checkBoxLocalDBServer_Click );
		    this.checkBoxLocalDBServer.MouseEnter += new System.EventHandler( this.checkBoxLocalDBServer_MouseEnter );
		    this.checkBoxLocalDBServer.MouseLeave += new System.EventHandler( this.checkBoxLocalDBServer_MouseLeave );
		    this.checkBoxLocalDBServer.MouseHover += new System.EventHandler( this.checkBoxLocalDBServer_MouseHover );
		    this.authRadio2.AutoSize = true;
		    this.authRadio2.Location = new System.Drawing.Point( 291, 96 );
		    this.authRadio2.Name = "authRadio2";
		    this.authRadio2.Size = new System.Drawing.Size( 69, 17 );
		    this.authRadio2.TabIndex = 17;
		    this.authRadio2.TabStop = true;
		    this.authRadio2.Text = "Windows";
		    this.authRadio2.UseVisualStyleBackColor = true;
		    this.authRadio2.CheckedChanged += new System.EventHandler( this.authRadio2_CheckedChanged );
		    this.authRadio2.MouseEnter += new System.EventHandler( this.authRadio2_MouseEnter );
		    this.authRadio1.AutoSize = true;
		    this.authRadio1.Location = new System.Drawing.Point( 167, 96 );
		    this.authRadio1.Name = "authRadio1";
		    this.authRadio1.Size = new System.Drawing.Size( 46, 17 );
		    this.authRadio1.TabIndex = 16;
		    this.authRadio1.TabStop = true;
		    this.authRadio1.Text = "SQL";
		    this.authRadio1.UseVisualStyleBackColor = true;
		    this.authRadio1.MouseEnter += new System.EventHandler( this.authRadio1_MouseEnter );
		    this.label1.AutoSize = true;
		    this.label1.Location = new System.Drawing.Point( 27, 96 );
		    this.label1.Name = "label1";
		    this.label1.Size = new System.Drawing.Size( 108, 13 );
		    this.label1.TabIndex = 15;
		    this.label1.Text = "Authentication Mode:";
		    this.checkBoxChange.AutoSize = true;
		    this.checkBoxChange.Location = new System.Drawing.Point( 413, 244 );
		    this.checkBoxChange.Name = "checkBoxChange";
		    this.checkBoxChange.Size = new System.Drawing.Size( 15, 14 );
		    this.checkBoxChange.TabIndex = 14;
		    this.checkBoxChange.UseVisualStyleBackColor = true;
		    this.checkBoxChange.CheckedChanged += new System.EventHandler( this.checkBoxChange_CheckedChanged );
		    this.labelBuild.AutoSize = true;
		    this.labelBuild.Location = new System.Drawing.Point( 313, 247 );
		    this.labelBuild.Name = "labelBuild";
		    this.labelBuild.Size = new System.Drawing.Size( 70, 13 );
		    this.labelBuild.TabIndex = 13;
		    this.labelBuild.Text = "Build Number";
		    this.textBoxChange.Location = new System.Drawing.Point( 434, 238 );
		    this.textBoxChange.Name = "textBoxChange";
		    this.textBoxChange.Size = new System.Drawing.Size( 59, 20 );
		    this.textBoxChange.TabIndex = 12;
		    this.textBoxChange.TextChanged += new System.EventHandler( this.textBoxChange_TextChanged );
		    this.textBoxChange.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.textBoxChange_KeyPress );
		    this.textBoxVersion.Location = new System.Drawing.Point( 147, 244 );
		    this.textBoxVersion.Name = "textBoxVersion";
		    this.textBoxVersion.Size = new System.Drawing.Size( 117, 20 );
		    this.textBoxVersion.TabIndex = 11;
		    this.labelVersion.Location = new System.Drawing.Point( 27, 248 );
		    this.labelVersion.Name = "labelVersion";
		    this.labelVersion.Size = new System.Drawing.Size( 110, 16 );
		    this.labelVersion.TabIndex = 10;
		    this.labelVersion.Text = "Database Version";
		    this.comboBoxDatabaseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		    this.comboBoxDatabaseType.Location = new System.Drawing.Point( 413, 29 );
		    this.comboBoxDatabaseType.Name = "comboBoxDatabaseType";
		    this.comboBoxDatabaseType.Size = new System.Drawing.Size( 80, 21 );
		    this.comboBoxDatabaseType.TabIndex = 0;
		    this.comboBoxDatabaseType.Visible = false;
		    this.comboBoxDatabaseType.SelectedIndexChanged += new System.EventHandler( this.comboBoxDatabaseType_SelectedIndexChanged );
		    this.comboBoxDatabaseType.MouseEnter += new System.EventHandler( this.comboBoxDatabaseType_MouseEnter );
		    this.textBoxName.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
		    this.textBoxName.Location = new System.Drawing.Point( 147, 208 );
		    this.textBoxName.Name = "textBoxName";
		    this.textBoxName.Size = new System.Drawing.Size( 343, 20 );
		    this.textBoxName.TabIndex = 4;
		    this.textBoxName.TextChanged += new System.EventHandler( this.textBoxName_TextChanged );
		    this.textBoxName.Enter += new System.EventHandler( this.textBoxName_Enter );
		    this.textBoxName.KeyDown += new System.Windows.Forms.KeyEventHandler( this.textBoxName_KeyDown );
		    this.textBoxName.Leave += new System.EventHandler( this.textBoxName_Leave );
		    this.labelName.Location = new System.Drawing.Point( 27, 208 );
		    this.labelName.Name = "labelName";
		    this.labelName.Size = new System.Drawing.Size( 110, 16 );
		    this.labelName.TabIndex = 6;
		    this.labelName.Text = "Database Name:";
		    this.comboBoxServerName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		    this.comboBoxServerName.Location = new System.Drawing.Point( 147, 63 );
		    this.comboBoxServerName.Name = "comboBoxServerName";
		    this.comboBoxServerName.Size = new System.Drawing.Size( 343, 21 );
		    this.comboBoxServerName.TabIndex = 1;
		    this.comboBoxServerName.SelectedIndexChanged += new System.EventHandler( this.comboBoxServerName_SelectedIndexChanged );
		    this.comboBoxServerName.TextChanged += new System.EventHandler( this.comboBoxServerName_TextChanged );
		    this.comboBoxServerName.Enter += new System.EventHandler( this.comboBoxServerName_Enter );
		    this.comboBoxServerName.KeyDown += new System.Windows.Forms.KeyEventHandler( this.comboBoxServerName_KeyDown );
		    this.comboBoxServerName.Leave += new System.EventHandler( this.comboBoxServerName_Leave );
		    this.comboBoxServerName.MouseEnter += new System.EventHandler( this.comboBoxServerName_MouseEnter );
		    this.labelPassword.Location = new System.Drawing.Point( 27, 170 );
		    this.labelPassword.Name = "labelPassword";
		    this.labelPassword.Size = new System.Drawing.Size( 110, 16 );
		    this.labelPassword.TabIndex = 8;
		    this.labelPassword.Text = "Password:";
		    this.labelLoginName.Location = new System.Drawing.Point( 27, 132 );
		    this.labelLoginName.Name = "labelLoginName";
		    this.labelLoginName.Size = new System.Drawing.Size( 110, 16 );
		    this.labelLoginName.TabIndex = 9;
		    this.labelLoginName.Text = "Login Name:";
		    this.textBoxPassword.Location = new System.Drawing.Point( 147, 166 );
		    this.textBoxPassword.Name = "textBoxPassword";
		    this.textBoxPassword.PasswordChar = '*';
		    this.textBoxPassword.Size = new System.Drawing.Size( 343, 20 );
		    this.textBoxPassword.TabIndex = 3;
		    this.textBoxPassword.TextChanged += new System.EventHandler( this.textBoxPassword_TextChanged );
		    this.textBoxPassword.Enter += new System.EventHandler( this.textBoxPassword_Enter );
		    this.textBoxPassword.KeyDown += new System.Windows.Forms.KeyEventHandler( this.textBoxPassword_KeyDown );
		    this.textBoxPassword.Leave += new System.EventHandler( this.textBoxPassword_Leave );
		    this.textBoxPassword.MouseEnter += new System.EventHandler( this.textBoxPassword_MouseEnter );
		    this.textBoxUserName.Location = new System.Drawing.Point( 147, 128 );
		    this.textBoxUserName.Name = "textBoxUserName";
		    this.textBoxUserName.Size = new System.Drawing.Size( 343, 20 );
		    this.textBoxUserName.TabIndex = 2;
		    this.textBoxUserName.TextChanged += new System.EventHandler( this.textBoxUserName_TextChanged );
		    this.textBoxUserName.Enter += new System.EventHandler( this.textBoxUserName_Enter );
		    this.textBoxUserName.KeyDown += new System.Windows.Forms.KeyEventHandler( this.textBoxUserName_KeyDown );
		    this.textBoxUserName.Leave += new System.EventHandler( this.textBoxUserName_Leave );
		    this.textBoxUserName.MouseEnter += new System.EventHandler( this.textBoxUserName_MouseEnter );
		    this.BackColor = System.Drawing.SystemColors.Control;
		    this.Controls.Add( this.groupBoxConnection );
		    this.Controls.Add( this.groupBoxTitle );
		    this.Name = "ApedCreateNewDatabaseCtl";
		    this.Size = new System.Drawing.Size( 536, 344 );
		    this.Load += new System.EventHandler( this.ApedCreateNewDatabaseCtl_Load );
		    this.VisibleChanged += new System.EventHandler( this.ApedCreateNewDatabaseCtl_VisibleChanged );
		    this.Leave += new System.EventHandler( this.ApedCreateNewDatabaseCtl_Leave );
		    this.groupBoxTitle.ResumeLayout( false );
		    this.groupBoxConnection.ResumeLayout( false );
		    this.groupBoxConnection.PerformLayout();
		    this.ResumeLayout( false );
		}
		#endregion

		/// <summary>
		/// Also called from ApedCreateNewDatabaseCtl_VisibleChanged each time the page is shown. It
		/// locks the version and build boxes and moves focus to the first input still needed.
		/// </summary>
		private void ApedCreateNewDatabaseCtl_Load(object sender, System.EventArgs e)
		{
			textBoxVersion.Enabled=false;
			textBoxChange.Enabled=false;	
			checkBoxChange.Checked=false;

			// The build number may be unlocked only for a name that has no existing version.
			// GetVersionNumber returning "" marks a new name.
			if(textBoxName.Text.Trim()=="")
			{
				checkBoxChange.Enabled=false;
			}
			else
			{
				string aName=textBoxName.Text.Trim();
				string aVersion="";

				ApedUtils.GetVersionNumber(aName, out aVersion);
				if(aVersion=="")
				{
					dllVersion=GlobalControl.UserVersion;
					checkBoxChange.Enabled=true;
				}
			}

			// In Windows mode the credential boxes are disabled, so focus goes straight to the
			// name. In SQL mode focus goes to the first of login, password or name that is still
			// empty.
			if(localMode==(int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_WIN)//Windows
			{
				textBoxName.Focus();
			}
			else
			{
				if(string.IsNullOrEmpty(userName))
				{
					textBoxUserName.Focus();
				}
				else if(string.IsNullOrEmpty(userPassword))
				{
					textBoxPassword.Focus();
				}
				else
				{
					textBoxName.Focus();
				}
			}
		}
		public bool bCheckUserLocalDB()
		{
			return bUserLocalDB;
		}
		/// <summary>
		/// Returns "" when validation is switched off by ApedGlobal.bCheck or when all checks pass.
		/// Otherwise it returns a fixed non-empty message. Both validators show their own message
		/// boxes.
		/// </summary>
		public string CheckSQLInput()
		{
			string temp=string.Empty;
			if(ApedGlobal.bCheck)
			{
				if(ValidateInput1() && ValidateLinkAndServer())				
				{
					return temp;
				}
				temp="Something is wrong.";
			}
			return temp;
		}

		/// <summary>
		/// Runs the full input and connection checks before writing to myApedDatabase. Any failure
		/// returns early, so the shared object keeps its previous values.
		/// </summary>
		private void ApedCreateNewDatabaseCtl_Leave(object sender, System.EventArgs e)
		{
			if(ApedGlobal.bCheck)
			{
				if(!ValidateInput1())				
				{
					return;
				}
				if(!ValidateLinkAndServer())				
				{
					return;
				}
				// An empty version box yields a default. Names in GlobalControl.APNames get a
				// fixed version string. Other names get GlobalControl.UserVersion plus build "1",
				// the same value the name handler shows.
				if(textBoxVersion.Text.Trim()=="")
				{
					if (GlobalControl.APNames.Contains(databaseName))
					{
						dataVersion="38.0.0.20";
					}
					else
					{
						dataVersion=GlobalControl.UserVersion+"1";
					}
				}
				else
				{
					dataVersion=textBoxVersion.Text.Trim();
				}
			
				// The alias always equals the validated name.
				databaseAlias=databaseName;

				myApedDatabase.Name=databaseName;

				myApedDatabase.UserName=userName;
				
				myApedDatabase.Password=userPassword;				

				myApedDatabase.ServerName=serverName;

				myApedDatabase.ServerType=databaseType;

				myApedDatabase.DataVersion=dataVersion;
			}
		}

		/// <summary>
		/// Re-running the Load logic on each show refreshes focus and version fields. Resetting
		/// mybCheck makes the next name check query the server again.
		/// </summary>
		private void ApedCreateNewDatabaseCtl_VisibleChanged(object sender, System.EventArgs e)
		{
			if(this.Visible==true)
			{
				mybCheck=true;				
				ApedCreateNewDatabaseCtl_Load(sender, e);
			}
		}

		/// <summary>
		/// Suppresses Leave-time validation while the pointer is over this input, so moving to it
		/// does not trigger checks on the control being left.
		/// </summary>
		private void comboBoxDatabaseType_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck=false;
		}

		private void comboBoxDatabaseType_Enter(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// Copies the selected type into databaseType. The Oracle branch shows a warning and
		/// returns focus to the type box.
		/// </summary>
		private void comboBoxDatabaseType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (comboBoxDatabaseType.SelectedItem!=null)
			{
				databaseType=comboBoxDatabaseType.SelectedItem.ToString().Trim();
					
				if (databaseType==DBTYPE_ORACLE)
				{
					System.Windows.Forms.MessageBox.Show("It is not supported for Oracle databases", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					comboBoxDatabaseType.Text="";
					comboBoxDatabaseType.Focus();
				}
			}
		}

		private void comboBoxDatabaseType_Leave(object sender, System.EventArgs e)
		{
		}

		private void comboBoxServerName_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck=false;
		}

		/// <summary>
		/// Only SQL Server enters RefreshSQLServerList, once per instance through mybServers. An
		/// unrecognised type asks the user to choose one first.
		/// </summary>
		private void comboBoxServerName_Enter(object sender, System.EventArgs e)
		{
			string temp=databaseType.ToString();
			switch (temp)
			{
				case DBTYPE_ORACLE:
					break;
				case DBTYPE_SQLSERVER:
					if(!mybServers)
					{
						Cursor=System.Windows.Forms.Cursors.WaitCursor;
						RefreshSQLServerList();
						Cursor=System.Windows.Forms.Cursors.Default;
						mybServers=true;
					}
                    break;
                default:
					System.Windows.Forms.MessageBox.Show("Please select a database type before continuing.", "APED", MessageBoxButtons.OK, MessageBoxIcon.Information);
					comboBoxDatabaseType.Focus();
					break;
			}
		}

		/// <summary>
		/// Applies only in server mode; in local mode the combo is locked. serverName takes the
		/// selection and the instance label shows the instance name derived from it.
		/// </summary>
		private void comboBoxServerName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!bUserLocalDB)
			{
				if(comboBoxServerName.SelectedItem!=null)
				{
					if (serverName!="")
					{
						if (serverName != (comboBoxServerName.SelectedItem.ToString()))
						{
							serverName=comboBoxServerName.SelectedItem.ToString(); 
						}
					}
					else 
					{
						serverName = comboBoxServerName.SelectedItem.ToString();
					}
				
					// Always passes 2, so SetWindowsMode takes its else branch and enables both
					// radios. It then calls SetAuthentication, which clears the login, password
					// and database name.
					string isSysAdmin =  Convert.ToString(2);
					string sqlInstanceName = ApedApplication.GetSQLInstanceNameFromServer(serverName);					
					labelSQLInstance.Visible=true;
					labelSQLInstance.Text = sqlInstanceName;
					SetWindowsMode(isSysAdmin);
				}			
			}			
		}

		/// <summary>
		/// Converts the text with Convert.ToInt32, which throws on non-numeric text, then applies
		/// the integer overload.
		/// </summary>
		private void SetWindowsMode(string strIsSysAdmin)
		{
			int isSysAdmin = Convert.ToInt32(strIsSysAdmin);
			SetWindowsMode(isSysAdmin);			
		}

		/// <summary>
		/// A value of 1 hides the Windows radio and forces SQL authentication. Any other value
		/// shows and enables both radios. SetAuthentication then chooses the checked radio from
		/// localMode and bUserLocalDB, and clears the credentials.
		/// </summary>
		private void SetWindowsMode(int isSysAdmin)
		{
			if(isSysAdmin == 1)
			{
				authRadio2.Visible=false;
				authRadio2.Enabled=false;
				authRadio1.Enabled=false;
				if (!authRadio1.Checked)
				{
					authRadio1.Checked = true;
				}
			}
			else
			{
				authRadio2.Visible=true;
				authRadio2.Enabled=true;
				authRadio1.Enabled=true;
			}

			SetAuthentication();
        }

		private void comboBoxServerName_SelectedValueChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Keeps serverName equal to the trimmed combo text, or "" when the text is blank.
		/// </summary>
		private void comboBoxServerName_TextChanged(object sender, System.EventArgs e)
		{
			if (comboBoxServerName.Text.Trim()!="")
			{
				serverName=comboBoxServerName.Text.Trim();
			}
			else
			{
				serverName="";
			}
		}

		/// <summary>
		/// Return is marked handled so the key does not reach the form. serverName is then
		/// refreshed from the trimmed text, giving the same result as the TextChanged handler.
		/// </summary>
		private void comboBoxServerName_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode==Keys.Return)
			{
				e.Handled=true;
				if (comboBoxServerName.Text.Trim()!="")
				{
					if (serverName!="")
					{
						if (serverName != (comboBoxServerName.Text.Trim()))
						{
							serverName=comboBoxServerName.Text.Trim();
						}
					}
					else
					{
						serverName=comboBoxServerName.Text.Trim();
					}
				}
				else
				{
					serverName="";
				}
			}
		}

		private void comboBoxServerName_Leave(object sender, System.EventArgs e)
		{
			
		}

		private void textBoxUserName_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck=false;	
		}

		private void textBoxUserName_Enter(object sender, System.EventArgs e)
		{		
		}

		/// <summary>
		/// Stores the trimmed login. If a name is already entered, it recomputes the version
		/// display as textBoxName_TextChanged does. A blank box clears userName.
		/// </summary>
		private void textBoxUserName_TextChanged(object sender, System.EventArgs e)
		{
			if (textBoxUserName.Text.Trim()!="")
			{
				userName=textBoxUserName.Text.Trim();
				if(databaseName!="")
				{
					string dbVersion="";
					ApedUtils.GetVersionNumber(databaseName, out dbVersion);
					if(dbVersion=="")
					{
						dllVersion=GlobalControl.UserVersion;
						buildNumber=1.ToString();
						textBoxChange.Text=buildNumber;
						checkBoxChange.Visible=true;
						checkBoxChange.Enabled=true;
						textBoxVersion.Text=dllVersion+buildNumber;
					}
					else
					{
						dllVersion=dbVersion.Substring(0, 7);
						buildNumber=dbVersion.Substring(7, dbVersion.Length-7);
						textBoxChange.Text=buildNumber;
						checkBoxChange.Visible=false;
						textBoxVersion.Text=dllVersion+buildNumber;
					}
				}
					
			}
			else
			{
				userName="";
			}
		}
		private void textBoxUserName_Leave(object sender, System.EventArgs e)
		{
		}
	
		private void textBoxPassword_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck=false;	
		}

		private void textBoxPassword_Enter(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Mirrors textBoxUserName_TextChanged for the password, including the version
		/// recomputation.
		/// </summary>
		private void textBoxPassword_TextChanged(object sender, System.EventArgs e)
		{
			if (textBoxPassword.Text.Trim()!="")
			{
				userPassword=textBoxPassword.Text.Trim();
				if(databaseName!="")
				{
					string dbVersion="";
					ApedUtils.GetVersionNumber(databaseName, out dbVersion);
					if(dbVersion=="")
					{
						dllVersion=GlobalControl.UserVersion;
						buildNumber=1.ToString();
						textBoxChange.Text=buildNumber;
						checkBoxChange.Visible=true;
						checkBoxChange.Enabled=true;
						textBoxVersion.Text=dllVersion+buildNumber;
					}
					else
					{
						dllVersion=dbVersion.Substring(0, 7);
						buildNumber=dbVersion.Substring(7, dbVersion.Length-7);
						textBoxChange.Text=buildNumber;
						checkBoxChange.Visible=false;
						textBoxVersion.Text=dllVersion+buildNumber;
					}
				}
			}
			else
			{
				userPassword="";
			}
		}

		private void textBoxPassword_Leave(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Entering the name box runs the connection check. The order is: credential presence, then
		/// control contents, then a live login through ValidateUser. Each failure shows a message
		/// and moves focus to the field to correct.
		/// </summary>
		private void textBoxName_Enter(object sender, System.EventArgs e)
		{
			if(!ValidateUser3(userName,userPassword))
			{
				return;
			}

			// Entering this box switches Leave-time validation back on.
			ApedGlobal.bCheck=true;
			if (ValidateInput2())
			{
				if (localMode==(int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_WIN)
				{
					// Windows authentication never sends a login name, so any stale one is dropped
					// before connecting.
					if(userName!=string.Empty)
					{
						userName=string.Empty;
					}
				}

				if(!ValidateUser(databaseType, serverName, userName, userPassword))
				{
					if(bUserLocalDB)
					{
						string strTemp="Linking to " + GlobalControl.localSQLShareName + " failed.";
						MessageBox.Show(strTemp, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						textBoxName.Focus();
					}
					else
					{
						if(localMode==(int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
						{
							string strTemp="Linking to the server " + serverName + " failed. Check your input for Login Name, Password, and Server. The failure might be also caused by not running in SQL Server Authentication Mode.";
							MessageBox.Show(strTemp, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							textBoxUserName.Focus();
						}
						else
						{
							string strTemp="Linking to the server " + serverName + " failed.";
							MessageBox.Show(strTemp, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							textBoxName.Focus();
						}
					}

					return;
				}

				// A server name that connects successfully is added to the combo in upper case if
				// it is not already present. This keeps typed servers selectable.
				if (!bUserLocalDB)
				{
					string sTemp = serverName.ToUpperInvariant();
					if (!comboBoxServerName.Items.Contains(sTemp))
					{
						comboBoxServerName.Items.Add(sTemp);
					}
				}

			}	
		}

		/// <summary>
		/// Keeps databaseName in step with the box. Names of up to nine characters are checked
		/// against reserved names and get a version display. Longer text is cut to nine characters.
		/// Writing textBoxName.Text re-raises this handler. For example, "ABCDEFGHIJ" becomes
		/// "ABCDEFGHI", and the second pass takes the normal branch.
		/// </summary>
		private void textBoxName_TextChanged(object sender, System.EventArgs e)
		{
			string temp="";
			if (textBoxName.Text.Trim()!="")
			{
				if(textBoxName.Text.Trim().Length<=9)
				{
					temp=textBoxName.Text.Trim();
					// A name listed in GlobalControl.APNames is rejected unless the
					// licence-manager string equals the fixed value. Clearing the box then
					// re-enters this handler and empties databaseName.
					if (GlobalControl.APNames.Contains(temp) && GlobalControl.CompanyLicMgrStr.CompareTo("BELNELIA")!=0)
					{
						string tempStr=temp + " is a reserved Aspen system database and cannot be used as a custom database name.";
						MessageBox.Show(tempStr, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						textBoxName.Text="";
						textBoxName.Focus();
						return;
					}
					else
					{
						string aVersion="";
						ApedUtils.GetVersionNumber(temp, out aVersion);

						if(aVersion=="")
						{	
							dllVersion=GlobalControl.UserVersion;
							buildNumber=1.ToString();
							textBoxChange.Text=buildNumber;
							checkBoxChange.Visible=true;
							checkBoxChange.Enabled=true;
							textBoxVersion.Text=dllVersion+buildNumber;
						}
						else
						{
							dllVersion=aVersion.Substring(0, 7);
							buildNumber=aVersion.Substring(7, aVersion.Length-7);
							textBoxChange.Text=buildNumber;
							checkBoxChange.Visible=false;
							textBoxVersion.Text=dllVersion+buildNumber;
						}

					}				
					// Set only after the version display is updated. The box already forces upper
					// case, and ToUpperInvariant makes the stored value culture-independent.
					databaseName=textBoxName.Text.Trim().ToUpperInvariant();					
				}
				else
				{
					temp=textBoxName.Text.Trim().Substring(0, 9);

					string tempStr="Database name cannot exceed nine characters.";
					MessageBox.Show(tempStr, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					textBoxName.Text=temp;
					textBoxName.Focus();
				}
			}
			else
			{
				// An empty name also clears the version and build boxes and locks the build-number
				// checkbox.
				databaseName="";
				textBoxVersion.Text="";
				textBoxChange.Text="";
				checkBoxChange.Enabled=false;
				checkBoxChange.Checked=false;
			}
		}

		/// <summary>
		/// Repeats the full validation when focus leaves the name box, provided bCheck is set. The
		/// nine-character limit is applied again as a final guard.
		/// </summary>
		private void textBoxName_Leave(object sender, System.EventArgs e)
		{
			string temp="";
			if(ApedGlobal.bCheck)
			{
				if(!ValidateInput1())				
				{
					return;
				}
				if(!ValidateLinkAndServer())				
				{
					return;
				}
				if(textBoxName.Text.Trim().Length>9)
				{
					temp=textBoxName.Text.Trim().Substring(0, 9);
					string tempStr="Database name cannot exceed nine characters.";
					MessageBox.Show(tempStr, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					textBoxName.Text=temp;
					textBoxName.Focus();
				}
			}
		}

		/// <summary>
		/// Applies the name rules in order: first character, special characters, registered names,
		/// reserved keywords, then names already on the server. The first failure shows a message,
		/// clears the name and returns false. Setting textBoxName.Text to "" also re-runs
		/// textBoxName_TextChanged, which empties databaseName.
		/// </summary>
		private bool CheckDatabaseName(string dbName)
		{
			bool bFalse=true;
			char badChar;
			if (!ApedSharedMethods.IsFirstALetter(dbName))
			{
				char goodChar=new char();
				// The character reported comes from the box text, not from dbName.
				ApedSharedMethods.GetFirstLetter(textBoxName.Text.Trim(), out goodChar);
				System.Windows.Forms.MessageBox.Show("A database name cannot begin with \"" + goodChar.ToString() + "\"",
					"APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				databaseName="";
				textBoxName.Text="";
				textBoxName.Focus();
				return false;
			}

			if (ApedSharedMethods.IsAnySpecialCharacter(dbName, out badChar))
			{
				// A space gets its own wording. Any other offending character is quoted in the
				// message.
				if (badChar==' ')
				{
					System.Windows.Forms.MessageBox.Show("A database name cannot contain a white space","APED",
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
				{
					string strTemp="A database name cannot contain \"" + badChar.ToString() +"\"";
					System.Windows.Forms.MessageBox.Show(strTemp,"APED",
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				databaseName="";
				textBoxName.Text="";
				textBoxName.Focus();
				return false;
			}
			if (IsInSnapIn(dbName))
			{
				string strTemp="A database with this name already registers in MMC Snap-in. Enter a different database name.";
				System.Windows.Forms.MessageBox.Show(strTemp, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				databaseName="";
				textBoxName.Text="";
				textBoxName.Focus();
				textBoxVersion.Enabled=false;
				textBoxChange.Enabled=false;
				checkBoxChange.Visible=true;
				checkBoxChange.Checked=false;
				checkBoxChange.Enabled=false;
				bFalse=false;
			}
			else if (GlobalControl.DBKeyWords.Contains(dbName))
			{
				string strTemp=dbName + " is a reserved keyword and cannot be used as database name.";
				System.Windows.Forms.MessageBox.Show(strTemp, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				textBoxName.Text="";
				textBoxName.Focus();
				bFalse=false;
			}
			else
			{
				// A non-empty result is an error message. Only the "already exists" case clears
				// the name. Any other result, such as a connection failure, sends focus to the
				// login box.
				string r=ValidateDatabaseName1(databaseType, serverName, userName, userPassword, dbName);
				if(r.CompareTo("")!=0)
				{
					if(r.Contains("A database with this name already exists in the server"))
					{
						databaseName="";
						textBoxName.Text="";
						textBoxName.Focus();
					}
					else
					{
						textBoxUserName.Focus();
					}
					// Skipped when ValidateWithSMO has already shown a permission message.
					if(myMessageRepeat)
						System.Windows.Forms.MessageBox.Show(r, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					textBoxVersion.Enabled=false;
					textBoxChange.Enabled=false;
					checkBoxChange.Visible=true;
					checkBoxChange.Checked=false;
					checkBoxChange.Enabled=false;					
					bFalse=false;
				}
				else
				{
					databaseName = dbName;
				}
			}

			return bFalse;
		}

		/// <summary>
		/// Validates the cached fields, not the control text. Login and password are required only
		/// when the SQL radio is checked. It finishes with CheckDatabaseName, which may contact the
		/// server.
		/// </summary>
		private bool ValidateInput1()
		{
			if (databaseType=="")
			{
				System.Windows.Forms.MessageBox.Show("A database type must be specified", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				comboBoxDatabaseType.Focus();
				return false;
			}
			if (serverName=="")
			{
				MessageBox.Show("A server must be selected", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				comboBoxServerName.Focus();
				return false;
			}
			if (authRadio1.Checked && userName=="")
			{
				MessageBox.Show("The login name is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				textBoxUserName.Focus();
				return false;
			}
			if (authRadio1.Checked && userPassword=="" )
			{
				MessageBox.Show("The password is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				textBoxPassword.Focus();
				return false;
			}			
			if (databaseName=="")
			{
				MessageBox.Show("A database name is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				textBoxName.Focus();
				return false;
			}

			return CheckDatabaseName(databaseName);
		}

		/// <summary>
		/// Validates the control text. The server is required only in server mode, and credentials
		/// only when localMode is SQL authentication. The database name is not checked here.
		/// </summary>
		private bool ValidateInput2()
		{
			if (comboBoxDatabaseType.Text.Trim()=="")
			{
				System.Windows.Forms.MessageBox.Show("A database type must be specified", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				comboBoxDatabaseType.Focus();
				return false;
			}
			if (comboBoxServerName.Text.Trim()=="" && !bUserLocalDB)
			{
				MessageBox.Show("A server must be selected", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				comboBoxServerName.Focus();
				return false;
			}

			if (textBoxUserName.Text.Trim()=="" && localMode==(int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)	
			{
				MessageBox.Show("The login name is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				textBoxUserName.Focus();
				return false;
			}
			if (textBoxPassword.Text.Trim()=="" && localMode==(int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
			{
				MessageBox.Show("The password is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				textBoxPassword.Focus();
				return false;
			}
			return true;
		}

		/// <summary>
		/// The parameters hide the fields of the same names. Callers pass the cached userName and
		/// userPassword.
		/// </summary>
		public bool ValidateUser3(string userName, string userPassword)
		{
			if (userName=="" && localMode==(int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)	
			{
				MessageBox.Show("The login name is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				textBoxUserName.Focus();
				return false;
			}
			if (userPassword=="" && localMode==(int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
			{
				MessageBox.Show("The password is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				textBoxPassword.Focus();
				return false;
			}
			return true;
		}

		private void RefreshSQLServerList()
		{

		}

		/// <summary>
		/// Tries a live login through ValidateUser. The generic failure message is shown unless a
		/// more specific one was just displayed, in which case only the flag is reset.
		/// </summary>
		private bool ValidateLinkAndServer()
		{
			if (!ValidateUser(databaseType, serverName, userName, userPassword))
			{		
				if(myMessageRepeat)
				{
					string strTemp="Linking to the server failed. Check your input for Login Name, Password, and Server. The failure might be also caused by not running in SQL Server Authentication Mode.";
					MessageBox.Show(strTemp, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
				{
					myMessageRepeat=true;
				}
				textBoxUserName.Focus();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Upper-cases each registered key but compares it with the argument unchanged. A match
		/// therefore needs an upper-case argument. For example, key "db1" matches "DB1" but not
		/// "db1". databaseName is already upper case.
		/// </summary>
		private bool IsInSnapIn(string databaseName)
		{
			if (myApedDatabases == null)
			{
				return false;
			}
			for (int i=0; i<myApedDatabases.Count; i++)
			{
				string dbName=myApedDatabases.GetKey(i).ToString();

				if (dbName.ToUpperInvariant()==(databaseName))
				{
					return true;
				}
			}
			return false;
		}

		public string DatabaseName
		{
			get {return databaseName;}
			set {databaseName=value;}
		}
		public string DatabaseAlias
		{
			get {return databaseAlias;}
			set {databaseAlias=value;}
		}
		public string DatabaseType
		{
			get {return databaseType;}
			set {databaseType=value;}
		}
		public string UserName
		{
			get {return userName;}
			set {userName=value;}
		}
		public string UserPassword
		{
			get {return userPassword;}
			set {userPassword=value;}
		}
		public string ServerName
		{
			get {return serverName;}
			set {serverName=value;}
		}
		public string DataVersion
		{
			get {return dataVersion;}
			set {dataVersion=value;}
		}

		#region IApedDatabases Members

		public void GetLocalServerNames(string databaseType, out System.Collections.ICollection localServerNames)
		{
			localServerNames=null;
		}

		public void GetUserPassword(IDatabase database, out string userPassword)
		{
			userPassword=null;
		}

		public bool ValidateDatabaseName(string databaseType, string serverName, string userName, string userPassword, string databaseName)
		{
			return true;
		}

		/// <summary>
		/// This routine checks DB names against existing DBs
		/// </summary>
		public string ValidateDatabaseName1(string databaseType, string serverName, string userName, string userPassword, string databaseName)
		{
			if(!mybCheck)
			{
				return "";
			}

			string result=string.Empty;

			if(localMode==(int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_WIN)
			{
				// Clears only this method's copy of the login, so the field keeps its value.
				if(userName!=string.Empty)
				{
					userName=string.Empty;
				}
			}

			if(databaseType.ToUpperInvariant().CompareTo("SQL SERVER")==0)
			{
				// Upper-cased because both back ends compare server database names exactly.
				databaseName = databaseName.ToUpperInvariant();
				if(GlobalControl.bSMO)
					result=ValidateWithSMO(serverName, userName, userPassword, databaseName);
				else
					result=ValidateWithDMO(serverName, userName, userPassword, databaseName);
			}
			if(!string.IsNullOrEmpty(result))
			{				
				return result;
			}
			mybCheck=false;
			return "";
		}

		public bool ValidateUserName(string databaseType, string serverName, string userName)
		{
			return false;
		}

		/// <summary>
		/// This method validates a server name
		/// </summary>
		public bool ValidateServerName(string databaseType, string serverName)
		{
			if(databaseType.ToUpperInvariant().CompareTo("SQL SERVER")==0)
			{
				SQLDMO.NameList serverList=null;
				try
				{
					SQLDMO.ApplicationClass sqlApp = new SQLDMO.ApplicationClass();				
					serverList = sqlApp.ListAvailableSQLServers();

					// The NameList is traversed from 1 to Count inclusive.
					for(int i = 1; i <= serverList.Count; i++)
					{					
						String str = serverList.Item(i);
						if(str!=null && (str.ToUpperInvariant().CompareTo(serverName.ToUpperInvariant())==0))
						{
							return true;
						}
					}
				}
				catch(Exception ex)
				{
					ex.ToString();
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
		/// The parameters are not passed on. ValidateWithSMO and ValidateWithDMO without arguments
		/// read serverName, userName and userPassword from the fields.
		/// </summary>
		public bool ValidateUser(string databaseType, string serverName, string userName, string userPassword)
		{
			if (localMode==(int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_WIN)		
			{
				if(userName!=string.Empty)
				{
					userName=string.Empty;
				}
			}
			if (GlobalControl.bSMO)
				return ValidateWithSMO();
			else
				return ValidateWithDMO();
		}

		public bool SetDatabaseSecurityOptions(IDatabase database, object afwSecurityOptions)
		{
			return false;
		}

		/// <summary>
		/// Only SQL Server is created. The database name is passed as both the name and the later
		/// name argument, with empty source values. Any failure is shown in a message box and
		/// database stays null, so callers must test it.
		/// </summary>
		public void CreateNewDatabase(string databaseType, string serverName, string databaseName, string userName, string userPassword, string creator_Pwd, out IDatabase database)
		{
			database=null;

			try
			{
				if (databaseType.CompareTo(DBTYPE_SQLSERVER)==0)
				{
					SqlServerDatabase sqlServerDatabase= new SqlServerDatabase();
					string Source = "";
					string SubSource = "";
					string db_Pwd =creator_Pwd;

					sqlServerDatabase.CreateNew(databaseName, serverName, userName, userPassword, databaseName, Source, SubSource, db_Pwd);

					database=sqlServerDatabase;
				}
				else
				{
					System.Windows.Forms.MessageBox.Show("This function is not supported for Oracle databases", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			catch(GatewayException ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show("An error occurred creating the database: " + ex.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		public void RegisterDatabase(string databaseType, string databaseAlias, string serverName, string databaseName, string userName, string userPassword, out IDatabase database)
		{
			database=null;			
		}


		public void DeleteDatabase(IDatabase database)
		{
		}

		public bool BackupDatabase(DatabaseProviderType databaseType, string serverName, string databaseName, string userName, string userPassword, string backupToFileName)
		{
			return false;
		}

		public bool RestoreDatabase(DatabaseProviderType databaseType, string serverName, string databaseName, string userName, string userPassword, string restoreFromFileName)
		{
			return false;
		}

		public bool CopyCompleteDatabase(DatabaseProviderType databaseType, string sourceServerName, string sourceDatabaseName, string sourceUserName, string sourceUserPassword, string destServerName, string destDatabaseName, string destUserName, string destUserPassword)
		{
			return false;
		}
		#endregion

		/// <summary>
		/// Return in a non-empty login box moves focus to the password. An empty box leaves Return
		/// unhandled.
		/// </summary>
		private void textBoxUserName_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(!string.IsNullOrEmpty(textBoxUserName.Text.Trim()))
			{
				if (e.KeyCode==Keys.Return)
				{
					e.Handled=true;
					textBoxPassword.Focus();
				}
			}
		}

		private void textBoxPassword_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(!string.IsNullOrEmpty(textBoxPassword.Text.Trim()))
			{
				if (e.KeyCode==Keys.Return)
				{
					e.Handled=true;
					textBoxName.Focus();
				}
			}
		}

		/// <summary>
		/// Return in a non-empty name box raises LastClicked instead of moving focus.
		/// </summary>
		private void textBoxName_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(!string.IsNullOrEmpty(textBoxName.Text.Trim()))
			{
				if (e.KeyCode==Keys.Return)
				{
					e.Handled=true;
					OnLastClicked();
				}
			}
		}

		private void OnLastClicked()
		{
			if (LastClicked != null)
			{
				LastClicked(this, null);
			}
		}

		/// <summary>
		/// Keeps buildNumber positive-looking and refreshes the version text. One leading zero is
		/// removed per pass. Writing textBoxChange.Text re-raises this handler, so "007" becomes
		/// "07" and then "7". A lone "0" or an empty box gives build "1".
		/// </summary>
		private void textBoxChange_TextChanged(object sender, System.EventArgs e)
		{
			if(textBoxChange.Text.Trim()!="")
			{				
				string tempster=textBoxChange.Text.Trim();
				if(tempster.StartsWith("0"))
				{
					if(tempster.Length>1)
					{
						textBoxChange.Text=tempster.Substring(1, tempster.Length-1);
						buildNumber=textBoxChange.Text.Trim();
					}
					else
					{
						textBoxChange.Text="";
						buildNumber="1";
					}
				}
				else
				{
					buildNumber=textBoxChange.Text.Trim();
				}
			}
			else
			{
				buildNumber="1";
			}

			textBoxVersion.Text=dllVersion+buildNumber;
		}

		/// <summary>
		/// Only digits and backspace (character 8) are accepted as typed keys.
		/// </summary>
		private void textBoxChange_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(!IsRealNumFormat(e.KeyChar))
			{
				e.Handled = true;
			}
		}

		bool IsRealNumFormat(char keyChar)
		{
			if( keyChar==(char)8 || (keyChar >= '0' && keyChar <= '9'))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// The checkbox unlocks the build-number box. The tooltip text follows the state.
		/// </summary>
		private void checkBoxChange_CheckedChanged(object sender, System.EventArgs e)
		{
			if(checkBoxChange.Checked)
			{
				textBoxChange.Enabled=true;
				toolTipChangeBuild.SetToolTip(checkBoxChange, "Change Build Number");
			}
			else
			{
				textBoxChange.Enabled=false;
				toolTipChangeBuild.SetToolTip(checkBoxChange, "Lock Build Number");
			}
		}

		# region SMO and DMO methods
		
		/// <summary>
		/// Connects through SQL-DMO, with a trusted connection when the Windows radio is checked,
		/// and scans every database name in upper case. Returns an "already exists" message on a
		/// match. Returns a connection-failure message worded by mode on any exception. Returns ""
		/// otherwise. With an empty databaseName only the connection is tested.
		/// </summary>
		public string ValidateWithDMO(string serverName, string userName, string userPassword, string databaseName)
		{
			try
			{
				SQLDMO.SQLServer conn = new SQLDMO.SQLServerClass();
				if (this.authRadio2.Checked == true)
				{
					conn.LoginSecure = true;
				}
				else
				{
					conn.LoginSecure = false;
				}
				conn.Connect(serverName, userName, userPassword);
				System.Collections.IEnumerator DBEnumerator = conn.Databases.GetEnumerator();
				while (DBEnumerator.MoveNext())
				{
					SQLDMO.Database db = (SQLDMO.Database)DBEnumerator.Current;
					string dbName = db.Name.ToUpperInvariant();
					if (dbName.CompareTo(databaseName) == 0)
					{
						String strTemp = "A database with this name already exists in the server. Enter a different database name.";
						return strTemp;
					}

				}
			}
			catch (Exception)
			{
				string strTemp = string.Empty;
				if (bUserLocalDB)
				{
					strTemp = "Linking to " + GlobalControl.localSQLShareName + " failed.";
				}
				else
				{
					if (localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
					{
						strTemp = "Linking to the server " + serverName + " failed. Check your input for Login Name, Password, and Server. The failure might be also caused by not running in SQL Server Authentication Mode.";
					}
					else
					{
						strTemp = "Linking to the server " + serverName + " failed.";
					}
				}
				return strTemp;
			}			
			return "";
		}

		/// <summary>
		/// Checks the login and its privilege only when a login name is given, then lists the
		/// server's databases and looks for an exact match. A returned message means failure. An
		/// empty result means the name is free.
		/// </summary>
		public string ValidateWithSMO(string serverName, string userName, string userPassword, string databaseName)
		{
			string strTemp = string.Empty;
			int isSysAdmin = -1;
			System.Collections.ArrayList databases = null;
			if (!string.IsNullOrEmpty(userName))
			{
				int privilegeLevel = -1;

				// A server name containing "pipe", "tsql" and "query" is contacted with empty
				// credentials. A successful check then sets privilege 0.
				if(serverName.Contains("pipe") && serverName.Contains("tsql") && serverName.Contains("query"))
				{
                    strTemp = APEDSMOGlobal.CheckLogin(serverName, "", "", ref privilegeLevel);
					if(string.IsNullOrEmpty(strTemp))
						privilegeLevel = 0; //windows limit
				}
				else
                    strTemp = APEDSMOGlobal.CheckLogin(serverName, userName, userPassword, ref privilegeLevel);

				if (!string.IsNullOrEmpty(strTemp))
				{
                    APEDSMOGlobal.LinkingToServerFailed(strTemp, bUserLocalDB, serverName, false);
				
					if (localMode==(int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
					{
						textBoxUserName.Focus();
					}
					return strTemp;
				}

				// Privilege levels above 1 cannot create databases. The message is shown here, and
				// myMessageRepeat stops callers from showing another.
				if (privilegeLevel > 1)	// not a sa or an admin
				{
					strTemp = "The login '" + userName + "' does not have permission to create a database with the server '" + serverName + "'.";
					MessageBox.Show(strTemp, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					myMessageRepeat=false;

					if (localMode==(int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
					{
						textBoxUserName.Focus();
					}
					return strTemp;
				}

				if(serverName.Contains("pipe") && serverName.Contains("tsql") && serverName.Contains("query"))
				{
					databases = APEDSMOGlobal.GetSQLDatabaseList(serverName, "", "", ref strTemp, ref isSysAdmin);					
				}
				else
				{
					databases = APEDSMOGlobal.GetSQLDatabaseList(serverName, userName, userPassword, ref strTemp, ref isSysAdmin);					
				}
			}
			else
			{
				if(serverName.Contains("pipe") && serverName.Contains("tsql") && serverName.Contains("query"))
				{
					databases = APEDSMOGlobal.GetSQLDatabaseList(serverName, "", "", ref strTemp, ref isSysAdmin);					
				}
				else
				{
                    databases = APEDSMOGlobal.GetSQLDatabaseList(serverName, userName, userPassword, ref strTemp, ref isSysAdmin);					
				}
			}

			if (!string.IsNullOrEmpty(strTemp))
			{
                // Returns the text produced by APEDSMOGlobal.LinkingToServerFailed rather than the
                // raw error.
                strTemp = APEDSMOGlobal.LinkingToServerFailed(strTemp, bUserLocalDB, serverName, false);

				return strTemp;
			}
            foreach (string aname in databases)		
			{
				// Exact, case-sensitive match. The caller has already upper-cased databaseName.
				if (aname.CompareTo(databaseName) == 0)
				{
					String strTemp1 = "A database with this name already exists in the server. Enter a different database name.";
					return strTemp1;
				}
			}

			return "";
		}

		/// <summary>
		/// Connection-only check used by ValidateUser and the authentication radio. It uses the
		/// stored server and credentials and returns false on an empty server name, on a login
		/// error or on insufficient privilege.
		/// </summary>
		private bool ValidateWithSMO()
		{
			if(string.IsNullOrEmpty(serverName))
				return false;
			string strTemp = string.Empty;
			if (!string.IsNullOrEmpty(userName))
			{
				int privilegeLevel = -1;

				if(serverName.Contains("pipe") && serverName.Contains("tsql") && serverName.Contains("query"))
				{
                    strTemp = APEDSMOGlobal.CheckLogin(serverName, "", "", ref privilegeLevel);
					if(string.IsNullOrEmpty(strTemp))
						privilegeLevel = 0; //windows limit
				}
				else
                    strTemp = APEDSMOGlobal.CheckLogin(serverName, userName, userPassword, ref privilegeLevel);

				if (!string.IsNullOrEmpty(strTemp))
				{
					APEDSMOGlobal.LinkingToServerFailed(strTemp, bUserLocalDB, serverName, true);
				
					if (localMode==(int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
					{
						textBoxUserName.Focus();
					}
					return false;
				}

				if (privilegeLevel > 1)	// not a sa or an admin
				{
					strTemp = "The login '" + userName + "' does not have permission to create a database to the server '" + serverName + "'.";
					MessageBox.Show(strTemp, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					myMessageRepeat=false;

					if (localMode==(int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
					{
						textBoxUserName.Focus();
					}
					return false;
				}
			}
			else
			{
				int privilegeLevel = -1;

				// Without a login, a Windows-authenticated connection is tried.
				strTemp = APEDSMOGlobal.LinkingToSQLServer(serverName, "", "", ref privilegeLevel);

				if (!string.IsNullOrEmpty(strTemp))
				{
					strTemp += " You do not have permission with Windows authentication.";

					APEDSMOGlobal.LinkingToServerFailed(strTemp, bUserLocalDB, serverName, true);
					// Checking the SQL radio unchecks the Windows radio in the same group. That
					// raises authRadio2_CheckedChanged, which switches localMode to SQL and
					// enables the credential boxes.
					authRadio1.Checked = true;

					if (localMode==(int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
					{
						textBoxUserName.Focus();
					}
					return false;
				}
			}
			
			return true;
		}

		/// <summary>
		/// Reuses the four-argument DMO check with an empty name, so only connection failures
		/// return false. It shows its own message worded by mode.
		/// </summary>
		private bool ValidateWithDMO()
		{
			if (!string.IsNullOrEmpty(ValidateWithDMO(serverName, userName, userPassword, string.Empty)))
			{
				if (localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
				{
					string strTemp = "Linking to the server " + serverName + " failed. Check your input for Login Name, Password, and Server. The failure might be also caused by not running in SQL Server Authentication Mode.";
					MessageBox.Show(strTemp, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					textBoxUserName.Focus();
				}
				else
				{
					if (bUserLocalDB)
					{
						string strTemp = "Linking to " + GlobalControl.localSQLShareName + " failed.";
						MessageBox.Show(strTemp, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					else
					{
						string strTemp = "Linking to the server " + serverName + " failed.";
						MessageBox.Show(strTemp, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}

				}
				return false;
			}
			return true;
		}

		#endregion

		/// <summary>
		/// The only authentication handler wired up. Toggling either radio changes authRadio2, so
		/// every switch comes here. Windows mode clears the login and verifies the connection, and
		/// only then disables and empties the credential boxes. SQL mode enables them.
		/// </summary>
		private void authRadio2_CheckedChanged(object sender, System.EventArgs e)
		{
			if(init1 > 0)
			{
				init1++;

				if (authRadio2.Checked)
				{
					GlobalControl.bLocalDBSQL = false;
					localMode = (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_WIN;

					bool bServerPinged = false;
                 	if (localMode==(int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_WIN)
					{
						if(userName!=string.Empty)
						{
							userName=string.Empty;
						}
					}					
										
					if (GlobalControl.bSMO)
					{
						bServerPinged = ValidateWithSMO();
					}
					else
					{
						bServerPinged = ValidateWithDMO();
					}					

					if(bServerPinged)
					{
						textBoxUserName.Enabled = false;
						textBoxPassword.Enabled = false;

						textBoxUserName.Text = string.Empty;
						textBoxPassword.Text = string.Empty;
						userName = "";
						userPassword = "";
						textBoxName.Focus();
					}		
				}
				else
				{
					GlobalControl.bLocalDBSQL = true;
					localMode = (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL;
					textBoxUserName.Enabled = true;
					textBoxPassword.Enabled = true;
					textBoxUserName.Focus();
				}
			}
			else
			{
				// Before any constructor has set init1, a change simply reconfigures the server
				// list for the current mode.
				init1++;
				if (authRadio2.Checked && bUserLocalDB)
				{			
					SetControlWithLocalDB();
				}
				else
				{
					SetControlWithSQL();
				}
			}
		}

		/// <summary>
		/// Switches between the local instance and server mode. Leaving local mode restores the
		/// saved authentication preference before SetControlWithSQL reloads the server list.
		/// </summary>
		private void checkBoxLocalDBServer_CheckedChanged(object sender, System.EventArgs e)
		{
			if(init1 > 0)
			{
				init1++;									
			
				if(checkBoxLocalDBServer.Checked)
				{
					bUserLocalDB = true;
					localMode = (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_WIN;
					labelSQLInstance.Visible = false;
					SetControlWithLocalDB();
				}
				else
				{
					localMode = GlobalControl.authenticationMode;
					bUserLocalDB = false;
					SetControlWithSQL();
					
				}
			}
		}

		private void checkBoxLocalDBServer_Click(object sender, System.EventArgs e)
		{
		}

		private void authRadio2_Click(object sender, System.EventArgs e)
		{
			
		}

		private void checkBoxLocalDBServer_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = false;
        }

		private void authRadio1_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = false;
		}

		private void authRadio2_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = false;		
		}

		private void checkBoxLocalDBServer_MouseHover(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = false;						
		}

		/// <summary>
		/// Re-enables Leave-time validation when the pointer leaves this checkbox. The radio and
		/// text-box mouse-enter handlers have no matching reset.
		/// </summary>
		private void checkBoxLocalDBServer_MouseLeave(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = true;
		}

		/// <summary>
		/// SQL authentication is chosen only in server mode with localMode set to SQL. Every other
		/// case selects Windows. Both branches clear the login, password and database name, so any
		/// mode or server change forces them to be entered again.
		/// </summary>
		public void SetAuthentication()
		{			
			if(localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL && !bUserLocalDB)
			{
				authRadio1.Checked = true;
				textBoxUserName.Text = string.Empty;
				textBoxPassword.Text = string.Empty;
				textBoxUserName.Enabled = true;
				textBoxPassword.Enabled = true;
				userName = "";
				userPassword = "";
				textBoxName.Text = string.Empty;
				databaseName = "";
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
                textBoxName.Text = string.Empty;
				databaseName = "";
				textBoxName.Focus();
			}
		}
	}
}
