/*
 * Shows a progress page that adds each queued new compound to the target database and keeps one
 * creation record for each. The constructor that takes the databases copies the pending compounds
 * from the second database object and puts that database's name in the caption. StartProgressBar
 * posts ApedThreadProc to the control's own thread, and ApedThreadProc runs StartProgressThread.
 * That loop calls the private AddCompound once per compound, which caches the compound manager and
 * the identifiers in fields across calls, and steps the bar each time. At the end it stores the
 * records on the database object and raises ProgressBarSent with true, while StopProgressThread
 * raises it with false after the user confirms.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using BelneLia.APED;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Adds new compounds to the database on the page's own thread, records one creation entry per
	/// compound and raises ProgressBarSent when it finishes or is aborted.
	/// </summary>
	public class ApedNewCompoundsProgressCtl : System.Windows.Forms.UserControl,IApedCompounds
	{
        /// <summary>
        /// Raised by OnProgressBarSent with mybProgress boxed as the second argument: true after a
        /// run over a non-empty list, false after a confirmed abort.
        /// </summary>
        public event ApedSelectEventHandler ProgressBarSent;
        /// <summary>
        /// Scales every recorded control by multiplying its stored X and W by width and its Y and H
        /// by height, truncating to int. For example, an X of 0.5 with a width of 600 places the
        /// control at 300.
        /// </summary>
        public void ResizeAllControls(int width, int height)
        {
            if (m_Controls != null && m_Controls.Count > 0)
            {
                foreach (IChildControl childcontrol in m_Controls.Values)
                {
                    Control control = childcontrol.Child;
                    int X = (int)(childcontrol.X * width);
                    int Y = (int)(childcontrol.Y * height);
                    int W = (int)(childcontrol.W * width);
                    int H = (int)(childcontrol.H * height);
                    control.SetBounds(X, Y, W, H);
                }
            }
            this.Refresh();
        }
		private System.Windows.Forms.GroupBox groupBoxTitle;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.GroupBox groupBoxDataConversion;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labelCurrentFile;
		private System.Windows.Forms.TextBox textBoxCurrentFile;
		private System.Windows.Forms.ProgressBar progressBar1;
		/// <summary>
		/// Taken from myDatabase the first time AddCompound runs, and only when myDatabase
		/// implements ISupportsCompounds.
		/// </summary>
		private ICompoundManager myCompoundManager;
		/// <summary>
		/// These three identifiers are looked up by name the first time each is needed and then
		/// reused for every later compound.
		/// </summary>
		private IIdentifier myNameIdentifier;
		private IIdentifier myAliasIdentifier;
		private IIdentifier myCASRNIdentifier;
		/// <summary>
		/// Holds one creation record per processed compound. OnProgressBarSent hands it to
		/// myApedDatabase.Creations, but only when it has at least one entry.
		/// </summary>
		private ArrayList myCreations = new ArrayList();

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        private IDatabase myDatabase;
        private IApedDatabase myApedDatabase;
        /// <summary>
        /// Its values are enumerated in the list's key order. When it is null or empty,
        /// StartProgressThread adds nothing and raises no event.
        /// </summary>
        private SortedList myNewCompounds;
        private bool mybProgress;
        private System.Threading.Thread threadProgress;
        private Rectangle m_initBounds;
        private Rectangle m_prevBounds;
        /// <summary>
        /// Keyed by control Name. SortedList.Add throws ArgumentException on a duplicate key, so
        /// each recorded control needs a distinct Name.
        /// </summary>
        private SortedList m_Controls = new SortedList();
		#region Constructors and Destructors

        /// <summary>
        /// Leaves both databases unset, so myNewCompounds stays null and a later run adds nothing.
        /// Only the layout table is built.
        /// </summary>
        public ApedNewCompoundsProgressCtl()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            m_initBounds = this.Bounds;
            m_prevBounds = m_initBounds;

            if (this.Controls != null && this.Controls.Count > 0)
            {
                foreach (Control srcControl in this.Controls)
                {
                    IChildControl myControl = new ChildControl(this, srcControl);
                    m_Controls.Add(srcControl.Name, myControl);
                    // Only one level of nesting is recorded: controls inside a group box are
                    // added, but controls nested any deeper are not.
                    if (srcControl != null && srcControl.Controls.Count > 0)
                    {
                        foreach (Control childControl in srcControl.Controls)
                        {
                            IChildControl myChildControl = new ChildControl(this, childControl);
                            m_Controls.Add(childControl.Name, myChildControl);
                        }
                    }
                }
            }            
        }


		/// <summary>
		/// A null argument is skipped and leaves its field null. With a null apedDatabase, the
		/// caption also keeps its designer text.
		/// </summary>
		public ApedNewCompoundsProgressCtl(IDatabase database, IApedDatabase apedDatabase)
		{
			//
			// Required for Windows Form Designer support
			//
            InitializeComponent();
            ApedGlobal.bCheck = true;
			if(database != null)
            {
                this.myDatabase = database;
            }
            if (apedDatabase != null)
            {
                this.myApedDatabase = apedDatabase;
                if (this.myApedDatabase.NewCompounds != null)
                {
                    // The cast requires NewCompounds to be a SortedList; any other collection type
                    // throws InvalidCastException here.
                    this.myNewCompounds = (SortedList)this.myApedDatabase.NewCompounds;
                }
                groupBoxDataConversion.Text = "Adding new compounds to Database " + this.myApedDatabase.Name + " in progress ";
            }
            // Bounds are read after InitializeComponent has sized the control to 536 by 300.
            m_initBounds = this.Bounds;
            m_prevBounds = m_initBounds;
            if (this.Controls != null && this.Controls.Count > 0)
            {
                foreach (Control srcControl in this.Controls)
                {
                    IChildControl myControl = new ChildControl(this, srcControl);
                    m_Controls.Add(srcControl.Name, myControl);
                    if (srcControl != null && srcControl.Controls.Count > 0)
                    {
                        foreach (Control childControl in srcControl.Controls)
                        {
                            IChildControl myChildControl = new ChildControl(this, childControl);
                            m_Controls.Add(childControl.Name, myChildControl);
                        }
                    }
                }
            }
		}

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

		#endregion
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBoxTitle = new System.Windows.Forms.GroupBox();
			this.labelTitle = new System.Windows.Forms.Label();
			this.groupBoxDataConversion = new System.Windows.Forms.GroupBox();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.textBoxCurrentFile = new System.Windows.Forms.TextBox();
			this.labelCurrentFile = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBoxTitle.SuspendLayout();
			this.groupBoxDataConversion.SuspendLayout();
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
			this.labelTitle.Location = new System.Drawing.Point(24, 16);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(491, 16);
			this.labelTitle.TabIndex = 0;
			this.labelTitle.Text = "Add new compounds to the database:";
			this.labelTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// groupBoxDataConversion
			// 
			this.groupBoxDataConversion.Controls.Add(this.progressBar1);
			this.groupBoxDataConversion.Controls.Add(this.textBoxCurrentFile);
			this.groupBoxDataConversion.Controls.Add(this.labelCurrentFile);
			this.groupBoxDataConversion.Controls.Add(this.label1);
			this.groupBoxDataConversion.Location = new System.Drawing.Point(24, 48);
			this.groupBoxDataConversion.Name = "groupBoxDataConversion";
			this.groupBoxDataConversion.Size = new System.Drawing.Size(491, 240);
			this.groupBoxDataConversion.TabIndex = 1;
			this.groupBoxDataConversion.TabStop = false;
			this.groupBoxDataConversion.Text = "Adding new databanks and compounds in progress";
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(27, 152);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(433, 23);
			this.progressBar1.TabIndex = 3;
			this.progressBar1.Click += new EventHandler(this.progressBar1_Click);
			// 
			// textBoxCurrentFile
			// 
			this.textBoxCurrentFile.Location = new System.Drawing.Point(27, 96);
			this.textBoxCurrentFile.Name = "textBoxCurrentFile";
			this.textBoxCurrentFile.Size = new System.Drawing.Size(433, 21);
			this.textBoxCurrentFile.TabIndex = 2;
			this.textBoxCurrentFile.TextChanged += new EventHandler(this.textBoxCurrentFile_TextChanged);
			// 
			// labelCurrentFile
			// 
			this.labelCurrentFile.Location = new System.Drawing.Point(27, 80);
			this.labelCurrentFile.Name = "labelCurrentFile";
			this.labelCurrentFile.Size = new System.Drawing.Size(173, 16);
			this.labelCurrentFile.TabIndex = 1;
			this.labelCurrentFile.Text = "Currently adding:";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(27, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(433, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Please wait while a specified compound being added";
			// 
			// ApedNewCompoundsProgressCtl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.groupBoxDataConversion);
			this.Controls.Add(this.groupBoxTitle);
			this.Name = "ApedNewCompoundsProgressCtl";
			this.Size = new System.Drawing.Size(536, 300);
			this.Load += new System.EventHandler(this.ApedNewCompoundsProgressCtl_Load);
			this.VisibleChanged += new System.EventHandler(this.ApedNewCompoundsProgressCtl_VisibleChanged);
			this.Leave += new System.EventHandler(this.ApedNewCompoundsProgressCtl_Leave);
			this.groupBoxTitle.ResumeLayout(false);
			this.groupBoxDataConversion.ResumeLayout(false);
			this.groupBoxDataConversion.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		#region Events
        private void ApedNewCompoundsProgressCtl_Load(object sender, EventArgs e)
		{
        }

        private void ApedNewCompoundsProgressCtl_Leave(object sender, EventArgs e)
        {
            bool bLeave = ApedGlobal.bCheck;
        }
        /// <summary>
        /// Re-runs the Load handler every time the control is shown, not only on the first load.
        /// </summary>
        private void ApedNewCompoundsProgressCtl_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible == true)
            {
                ApedNewCompoundsProgressCtl_Load(sender, e);
            }
        }
        private void textBoxCurrentFile_TextChanged(object sender, EventArgs e)
        {
        }
        private void progressBar1_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// When there are no records, myApedDatabase.Creations is left as it was. The event is
        /// raised only when there is at least one subscriber.
        /// </summary>
        private void OnProgressBarSent()
        {
            if (myCreations != null && myCreations.Count > 0)
            {
                myApedDatabase.Creations = myCreations;
            }
            if (ProgressBarSent != null)
            {
                Object objProgress = mybProgress;
                ProgressBarSent(this, objProgress);
            }
        }
        /// <summary>
        /// BeginInvoke returns at once, and the loop runs later when the control's message loop
        /// handles the call. So the catches here only see failures of the posting itself, such as a
        /// disposed control.
        /// </summary>
        public void StartProgressBar()
        {
            threadProgress = new System.Threading.Thread(new System.Threading.ThreadStart(this.ApedThreadProc));
            try
            {
                // The work is posted to the page's own thread, because it sets the page's and the
                // wizard's controls throughout (from another thread that races with their
                // painting). The thread is never started, so StopProgressThread's Abort of it does
                // nothing.
                BeginInvoke(new System.Threading.ThreadStart(this.ApedThreadProc));
            }
            catch (GatewayException gtwExc)
            {
                // An empty exception message means the text is fetched from
                // ApedGlobal.GatewayError; if that is also empty, no box is shown.
                if (gtwExc.Message == "")
                {
                    string myError;
                    myError = ApedGlobal.GatewayError();
                    if (myError != "")
                    {
                        System.Windows.Forms.MessageBox.Show(myError, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(gtwExc.Message, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                }
            }
            catch (Exception err)
            {
                // Errors whose message says the object is disposed are dropped silently; any other
                // message is shown as a warning.
                if (!err.Message.Contains("Cannot access a disposed object"))
                {
                    System.Windows.Forms.MessageBox.Show(err.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }
        /// <summary>
        /// Runs on the control's thread after being posted. If StartProgressThread throws outside
        /// its per-compound catches, it stops at that point, a warning is shown and ProgressBarSent
        /// is not raised.
        /// </summary>
        private void ApedThreadProc()
        {
            try
            {
                StartProgressThread();
            }
            catch (Exception err)
            {
                if (!err.Message.Contains("Cannot access a disposed object"))
                {
                    System.Windows.Forms.MessageBox.Show(err.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }
        private void StartProgressThread()
        {
            if (myNewCompounds != null && myNewCompounds.Count > 0)
            {
                this.progressBar1.Visible = true;
                // The range is 1 to Count and the bar starts at 1. With 3 compounds the bar
                // reaches 3 after two steps, and the third PerformStep stays at the maximum
                // because PerformStep does not pass Maximum.
                this.progressBar1.Minimum = 1;
                this.progressBar1.Maximum = myNewCompounds.Count;
                this.progressBar1.Value = 1;
                this.progressBar1.Step = 1;
                // With one compound, Minimum and Maximum would both be 1. Maximum becomes 2 and
                // one step is taken at once, so the bar reads 2 of 2 before the compound is added.
                // ApedSharedMethods.ProgressStep is called only in this case.
                if (myNewCompounds.Count == 1)
                {
                    progressBar1.Maximum += 1;
                    ApedSharedMethods.ProgressStep();
                    progressBar1.PerformStep();
                }
                foreach (IApedNewCompound newCompound in myNewCompounds.Values)
                {
                    this.textBoxCurrentFile.Text = "Compound " + newCompound.Name;
                    // The loop runs on the control's own thread, so the form would not repaint
                    // until it returns. Refresh forces the new status text to paint now.
                    this.ParentForm.Refresh();
                    // A record is made for every compound, whether or not it is added. Status is
                    // written only on failure (false); on success it keeps the value ApedCreation
                    // starts with.
                    IApedCreation creation = new ApedCreation();
                    creation.Name = newCompound.Name;
                    creation.Type = ApedCreationType.Compound;
                    creation.Database = this.myDatabase.Alias;
                    ICompound compound = null;
                    try
                    {
                        // Errors are caught per compound, so a failure is reported in a message
                        // box and the loop goes on to the next compound.
                        AddCompound(newCompound.Name, newCompound.Alias, newCompound.CASNum, out compound);
                    }
                    catch (GatewayException gtwExc)
                    {
                        creation.Status = false;
                        if (gtwExc.Message == "")
                        {
                            string myError;
                            myError = ApedGlobal.GatewayError();
                            if (myError != "")
                            {
                                System.Windows.Forms.MessageBox.Show(myError, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                            }
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show(gtwExc.Message, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        }
                    }
                    catch (Exception err)
                    {
                        creation.Status = false;
                        if (!err.Message.Contains("Cannot access a disposed object"))
                        {
                            System.Windows.Forms.MessageBox.Show(err.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    // compound stays null when AddCompound threw before a compound came back or
                    // when the name was empty. In that case the pending entry's Compound is not
                    // replaced.
                    if (compound != null)
                    {
                        newCompound.Compound = compound;
                    }
                    if (! myCreations.Contains(creation))
                    {
                        myCreations.Add(creation);
                    }
                    progressBar1.PerformStep();

                }
                // Set even if every compound failed. With a null or empty list the flag keeps its
                // current value, false on a fresh control, so ProgressBarSent is not raised.
                mybProgress = true;
            }
            if (mybProgress)
            {
                String strProgress1 = "Adding new compounds is completed.";
                this.textBoxCurrentFile.Text = strProgress1;
                this.ParentForm.Refresh();
                OnProgressBarSent();
            }
       }       
        /// <summary>
        /// On No nothing changes. On Yes the run is marked incomplete and ProgressBarSent is raised
        /// with false, and any records made so far are still handed to the database object.
        /// </summary>
        public void StopProgressThread()
        {
            string strQuestion = "Adding new compounds is in progress. Are you sure you want to abort the progress ?";
            DialogResult dlgResult = MessageBox.Show(strQuestion, "APED Warning",
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            if (dlgResult == DialogResult.Yes)
            {
                this.threadProgress.Abort();
                mybProgress = false;
                String strProgress2 = "Adding new compounds is not completed.";
                this.textBoxCurrentFile.Text = strProgress2;
                this.ParentForm.Refresh();
                OnProgressBarSent();
            }
        }
        #endregion

        /// <summary>
        /// Returns, in the order of databankNames, the first databank whose Name equals each name;
        /// the comparison is ordinal and case-sensitive. Names with no match are skipped and
        /// repeated names give repeated entries. For example, names [b, x, b] over databanks a and
        /// b give [b, b].
        /// </summary>
        private void GetDatabanks(IDatabankCollection databanks, ArrayList databankNames, out ArrayList databankList)
        {
            databankList = new ArrayList();

            foreach (String databankname in databankNames)
            {
                foreach (IDatabank databank in databanks)
                {
                    if (databankname == databank.Name)
                    {
                        databankList.Add(databank);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Creates the compound under the NAME identifier. ALIAS and CASRN values are then attached
        /// only if a compound came back and that string is non-empty. An empty name skips creation,
        /// so compound stays null and no identifiers are added.
        /// </summary>
        private void AddCompound(String name, String alias, String CASNumber, out ICompound compound)
        {

            compound = null;

            // When myDatabase does not implement ISupportsCompounds the manager stays null, and
            // the lookup is tried again on the next call.
            if (this.myCompoundManager == null)
            {
                ISupportsCompounds database = this.myDatabase as ISupportsCompounds;
                if (database != null)
                    this.myCompoundManager = database.CompoundManager;
            }

            if (this.myNameIdentifier == null)
                this.myCompoundManager.GetIdentifier("NAME", ref this.myNameIdentifier);

            if (!string.IsNullOrEmpty(name))
                this.myCompoundManager.AddCompound(name, this.myNameIdentifier, ref compound);
            if (compound != null)
            {
                if (!string.IsNullOrEmpty(alias))
                {
                    if (this.myAliasIdentifier == null)
                        this.myCompoundManager.GetIdentifier("ALIAS", ref this.myAliasIdentifier);

                    // The compound manager takes identifier values as an array, so the single
                    // alias is wrapped in a one-element array; the CAS number is handled the same
                    // way below.
                    String[] aliases = { alias };
                    IIdentifierValue aliasIdentifierValue = null;
                    this.myCompoundManager.AddIdentifierValue(compound, this.myAliasIdentifier, aliases, ref aliasIdentifierValue);
                }

                if (!string.IsNullOrEmpty(CASNumber))
                {
                    if (this.myCASRNIdentifier == null)
                        this.myCompoundManager.GetIdentifier("CASRN", ref this.myCASRNIdentifier);

                    String[] CASNumbers = { CASNumber };
                    IIdentifierValue CASNumberIdentifierValue = null;
                    this.myCompoundManager.AddIdentifierValue(compound, this.myCASRNIdentifier, CASNumbers, ref CASNumberIdentifierValue);
                }
            }
        }
        // IApedCompounds members

        public void AddCompound(ref IDatabase database, string name, string alias, string CASNumber, System.Collections.ICollection databanks, out IFoundCompounds compound)
        {
            compound = null;
        }


        public void CloneCompound(ICompound sourceCompound, IDatabank sourceDatabank, System.Collections.ICollection sourceProperties, IDatabank targetDatabank, ref IDatabase targetDatabase, string targetCompoundName, string targetCompoundAlias, out IFoundCompounds targetCompound)
        {
            targetCompound = null;

        }

    }
}
