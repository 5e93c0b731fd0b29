/*
 * A WinForms user control that edits the citations attached to one record, held in a
 * caller-supplied SortedList keyed by citation name. SetCitations loads the full citation pool
 * from the database, caching it on IApedDatabase.AllCitations. It puts pool names not yet attached
 * in comboBoxCitation and attached names in comboBoxName. Text-box handlers copy trimmed input
 * into the my* fields, and the Add, Change and Remove buttons read those fields. The buttons mark
 * list entries with an ApedChangeType, and their captions serve as the mode their click handlers
 * branch on. SetCitations must run before any selection or click, since those handlers dereference
 * both lists, and resizing scales every child by fractions recorded at construction.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	public class ApedCitationCtl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label labelCitation;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Label labelAuthor;
		private System.Windows.Forms.Label labelJournal;
		private System.Windows.Forms.Label labelBook;
		private System.Windows.Forms.Label labelVolume;
		private System.Windows.Forms.Label labelDate;
		private System.Windows.Forms.Label labelPages;
		private System.Windows.Forms.Label labelPublisher;
		private System.Windows.Forms.Label labelNotes;
		private System.Windows.Forms.TextBox textBoxTitle;
		private System.Windows.Forms.TextBox textBoxAuthor;
		private System.Windows.Forms.TextBox textBoxJournal;
		private System.Windows.Forms.TextBox textBoxBook;
		private System.Windows.Forms.TextBox textBoxVolume;
		private System.Windows.Forms.TextBox textBoxDate;
		private System.Windows.Forms.TextBox textBoxPages;
		private System.Windows.Forms.TextBox textBoxPublisher;
		private System.Windows.Forms.TextBox textBoxNotes;
		private System.Windows.Forms.ComboBox comboBoxCitation;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.Button buttonChange;
		private System.Windows.Forms.Button buttonRemove;
		private System.Windows.Forms.ComboBox comboBoxName;
		private System.Windows.Forms.Label labelName;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		//
		// private variables
		//
		private bool mybPendingChanges = false;
		/// <summary>
		/// The caller's list is held by reference, so every Add, Remove and flag change made here
		/// is seen by the caller; keys are citation names.
		/// </summary>
		private System.Collections.SortedList myApedCitations = null;
		private IApedDatabase myApedDatabase = null;
		/// <summary>
		/// The whole citation pool keyed by name; it is the same object cached on
		/// myApedDatabase.AllCitations, and it stays null if the database offers no citation
		/// manager.
		/// </summary>
		private System.Collections.SortedList myAllCitations = null;
		/// <summary>
		/// Key of the entry on screen; an empty value means the form holds a new, unsaved citation,
		/// and the buttons branch on that.
		/// </summary>
		private string myKey = "";
		/// <summary>
		/// myName through myNotes mirror the form; AreAllFieldsEmpty and both change checks compare
		/// these fields, not the text boxes.
		/// </summary>
		private string myName = "";
		private string myTitle = "";
		private string myAuthors = "";
		private string myJournal = "";
		private string myVolume = "";
		private string myBook = "";
		private string myPublisher = "";
		private string myDate = "";
		private string myPages = "";
		private string myNotes = "";
		/// <summary>
		/// True only while the pointer is over comboBoxName; it gates the duplicate-name check in
		/// comboBoxName_TextChanged.
		/// </summary>
		private bool mybEnter = false;


		#region Resize UserControl
		/// <summary>
		/// Places each registered child by multiplying its X, Y, W and H by the given width or
		/// height; for example, X 0.25 with a width of 400 gives a left edge of 100, and the int
		/// cast truncates any fraction.
		/// </summary>
		public void ResizeAllControls(int width, int height)
		{
			if (m_Controls != null && m_Controls.Count > 0)
			{
				foreach (IChildControl child in m_Controls.Values)
				{
					Control c = child.Child;
					int x = (int)(child.X * width);
					int y = (int)(child.Y * height);
					int w = (int)(child.W * width);
					int h = (int)(child.H * height);

					c.SetBounds(x, y, w, h);
				}
			}

			Refresh();
		}

		/// <summary>
		/// These fields are filled by SaveOrigBounds; each array is indexed by a control's position
		/// in Controls.
		/// </summary>
		private Control.ControlCollection controls;
		/// <summary>
		/// Maps a control's TabIndex to its position in Controls.
		/// </summary>
		private SortedList controlIndexs;
		private SortedList controlBounds;
		private double[] controlLefts;
		private double[] controlWidths;
		private double[] controlRights;
		private double[] controlTops;
		private double[] controlHeights;
		private double[] controlBottoms;

		/// <summary>
		/// Records each control's bounds keyed by TabIndex, plus its edges and size as fractions of
		/// the control size. For comboBoxCitation at the designer size, Left is 95/358 ≈ 0.265 and
		/// Right is (358 − 95 − 248)/358 ≈ 0.042. SortedList.Add throws if two controls share a
		/// TabIndex, and a zero width or height yields infinite or NaN doubles rather than an
		/// exception.
		/// </summary>
		private void SaveOrigBounds()
		{
			controlIndexs = new SortedList();
			controlBounds = new SortedList();
			controls = this.Controls;
			controlLefts = new double[controls.Count];
			controlWidths = new double[controls.Count];
			controlRights = new double[controls.Count];
			controlTops = new double[controls.Count];
			controlHeights = new double[controls.Count];
			controlBottoms = new double[controls.Count];
			int width = this.Bounds.Width;
			int height = this.Bounds.Height;
			int index = 0;

			foreach (Control c in controls)
			{
				int tabindex = c.TabIndex;

				controlIndexs.Add(tabindex, index);
				controlBounds.Add(tabindex, c.Bounds);
				controlLefts[index] = ((double)c.Left) / ((double)width);
				controlWidths[index] = ((double)c.Width) / ((double)width);
				controlRights[index] = ((double)(width - c.Left - c.Width)) / ((double)width);
				controlTops[index] = ((double)c.Top) / ((double)height);
				controlHeights[index] = ((double)c.Height) / ((double)height);
				controlBottoms[index] = ((double)(height - c.Top - c.Height)) / ((double)height);
				index++;
			}
		}

		/// <summary>
		/// The size right after InitializeComponent (358 by 402), used by OnResize as the minimum
		/// size.
		/// </summary>
		private System.Drawing.Rectangle m_initBounds = new System.Drawing.Rectangle();
		/// <summary>
		/// Acts only when the width or height really changed, and clamps the control up to
		/// m_initBounds. Calling SetBounds here can raise Resize again before m_prevBounds is
		/// updated. Children are then scaled to ClientSize, not Bounds, so borders do not enter the
		/// fractions.
		/// </summary>
		private void OnResize(object sender, System.EventArgs e)
		{
			if (m_prevBounds.Height != this.Bounds.Height
				|| m_prevBounds.Width != this.Bounds.Width)
			{
				if (this.Bounds.Height < m_initBounds.Height)
					this.SetBounds(this.Bounds.Left, this.Bounds.Top,
											this.Bounds.Width, m_initBounds.Height, BoundsSpecified.Height);
				if (this.Bounds.Width < m_initBounds.Width)
					this.SetBounds(this.Bounds.Left, this.Bounds.Top,
											m_initBounds.Width, this.Bounds.Height, BoundsSpecified.Width);

				m_prevBounds = this.Bounds;

				ResizeAllControls(ClientSize.Width, ClientSize.Height);
			}
		}

		/// <summary>
		/// Layout records keyed by control Name, filled in the constructor and walked by
		/// ResizeAllControls.
		/// </summary>
		private System.Collections.SortedList m_Controls = new System.Collections.SortedList();
		private System.Drawing.Rectangle m_prevBounds;
		#endregion

		/// <summary>
		/// InitializeComponent must run first so that Bounds already holds the designer size
		/// recorded as the minimum. Direct children and their own children, one level deep, are
		/// then registered by Name. SortedList.Add throws if two registered controls share a name.
		/// </summary>
		public ApedCitationCtl()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();
			m_initBounds = Bounds;
			m_prevBounds = m_initBounds;

			if (Controls == null || Controls.Count == 0)
				return;

			foreach (Control c in Controls)
			{
				IChildControl childCtrl = new ChildControl(this, c);
				m_Controls.Add(c.Name, childCtrl);

				if (c == null || c.Controls.Count == 0)
					continue;

				foreach (Control cc in c.Controls)
				{
					IChildControl ccChildCtrl = new ChildControl(this, cc);
					m_Controls.Add(cc.Name, ccChildCtrl);
				}
			}
		}

		/// <summary>
		/// Loads the pool and fills the pool combo. The database lookup runs only while
		/// AllCitations is null; if the manager returns null, nothing is cached and the next call
		/// tries again. One fixed key is dropped before caching, and if the database does not
		/// support citations, myAllCitations keeps its earlier value. UpdateNameCombo then strips
		/// attached names from the pool combo and selects the first attached entry.
		/// </summary>
		public void SetCitations(SortedList apedCitations, IApedDatabase apedDatabase)
		{
			myApedCitations = apedCitations;
			myApedDatabase = apedDatabase;

			comboBoxCitation.Items.Clear();

			if (myApedDatabase.AllCitations == null)
			{
				IDatabase idb = myApedDatabase.Database;

				ISupportsCitations isCitation = idb as ISupportsCitations;

				if (isCitation != null)
				{
					ICitationManager cm = isCitation.CitationManager;

					cm.GetAllCitations(ref myAllCitations);

					if (myAllCitations != null)
					{
						if (myAllCitations.Contains("DipprCitation_-1"))
							myAllCitations.Remove("DipprCitation_-1");

						myApedDatabase.AllCitations = myAllCitations;
					}
				}
			}
			else
			{
				myAllCitations = (SortedList)myApedDatabase.AllCitations;
			}

			if (myAllCitations != null && myAllCitations.Count > 0)
			{
				for (int i = 0; i < myAllCitations.Count; i++)
				{
					string strKey = myAllCitations.GetKey(i).ToString();

					// Empty keys and repeats are skipped, so each name appears once.
					if (strKey != "" && !comboBoxCitation.Items.Contains(strKey))
					{
						comboBoxCitation.Items.Add(strKey);
					}
				}
			}

			UpdateNameCombo("");
		}

		/// <summary>
		/// Rebuilds the attached-name list. myKey takes the first key only when that key is
		/// non-empty. Every attached key is then removed from comboBoxCitation, so the two combos
		/// never list the same name, which requires myAllCitations to be non-null whenever the list
		/// has entries.
		/// </summary>
		public void UpdateNameCombo(string selectedKey)
		{
			comboBoxName.Items.Clear();

			if (myApedCitations != null && myApedCitations.Count > 0)
			{
				for (int i = 0; i < myApedCitations.Count; i++)
				{
					string strKey = myApedCitations.GetKey(i).ToString();

					if (strKey != "")
					{
						comboBoxName.Items.Add(strKey);

						if (i == 0)
						{
							myKey = strKey;
						}
					}
				}

				for (int i = 0; i < myApedCitations.Count; i++)
				{
					string strKey = myApedCitations.GetKey(i).ToString();

					if (myAllCitations.ContainsKey(strKey))
					{
						comboBoxCitation.Items.Remove(strKey);
					}
				}

				// Either assignment raises comboBoxName_SelectedIndexChanged, which loads the
				// chosen entry into the form; an empty key selects index 0.
				if (string.IsNullOrEmpty(selectedKey) == true)
				{
					comboBoxName.SelectedIndex = 0;
				}
				else
				{
					myKey = selectedKey;
					comboBoxName.SelectedItem = myKey;

				}

			}
		}

		/// <summary>
		/// Entries taken from the pool (bDatabase) are shown read-only with Change disabled, while
		/// the user's own entries stay editable. Nothing changes when every field is empty, so the
		/// my* fields must already hold the entry's values.
		/// </summary>
		public void SetupButtons(IApedCitation apedCitation)
		{
			if (apedCitation.bDatabase)
			{
				if (AreAllFieldsEmpty() == false)
				{
					DisableAll();

					buttonAdd.Text = "New";
					buttonAdd.Enabled = true;
					buttonChange.Text = "Change";
					buttonChange.Enabled = false;
					buttonRemove.Enabled = true;
				}
			}
			else
			{
				if (AreAllFieldsEmpty() == false)
				{
					EnableAll();

					buttonAdd.Text = "New";
					buttonAdd.Enabled = true;
					buttonChange.Text = "Change";
					buttonChange.Enabled = true;
					buttonRemove.Enabled = true;
				}
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelCitation = new System.Windows.Forms.Label();
			this.comboBoxCitation = new System.Windows.Forms.ComboBox();
			this.labelTitle = new System.Windows.Forms.Label();
			this.labelAuthor = new System.Windows.Forms.Label();
			this.labelJournal = new System.Windows.Forms.Label();
			this.labelBook = new System.Windows.Forms.Label();
			this.labelVolume = new System.Windows.Forms.Label();
			this.labelDate = new System.Windows.Forms.Label();
			this.labelPages = new System.Windows.Forms.Label();
			this.labelPublisher = new System.Windows.Forms.Label();
			this.labelNotes = new System.Windows.Forms.Label();
			this.textBoxTitle = new System.Windows.Forms.TextBox();
			this.textBoxAuthor = new System.Windows.Forms.TextBox();
			this.textBoxJournal = new System.Windows.Forms.TextBox();
			this.textBoxBook = new System.Windows.Forms.TextBox();
			this.textBoxVolume = new System.Windows.Forms.TextBox();
			this.textBoxDate = new System.Windows.Forms.TextBox();
			this.textBoxPages = new System.Windows.Forms.TextBox();
			this.textBoxPublisher = new System.Windows.Forms.TextBox();
			this.textBoxNotes = new System.Windows.Forms.TextBox();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.buttonChange = new System.Windows.Forms.Button();
			this.buttonRemove = new System.Windows.Forms.Button();
			this.labelName = new System.Windows.Forms.Label();
			this.comboBoxName = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// labelCitation
			// 
			this.labelCitation.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.labelCitation.Location = new System.Drawing.Point(7, 6);
			this.labelCitation.Name = "labelCitation";
			this.labelCitation.Size = new System.Drawing.Size(75, 16);
			this.labelCitation.TabIndex = 14;
			this.labelCitation.Text = "Citation:";
			this.labelCitation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// comboBoxCitation
			// 
			this.comboBoxCitation.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.comboBoxCitation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCitation.Location = new System.Drawing.Point(95, 6);
			this.comboBoxCitation.Name = "comboBoxCitation";
			this.comboBoxCitation.Size = new System.Drawing.Size(248, 24);
			this.comboBoxCitation.TabIndex = 13;
			this.comboBoxCitation.SelectedIndexChanged += new System.EventHandler(this.comboBoxCitation_SelectedIndexChanged);
			// 
			// labelTitle
			// 
			this.labelTitle.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.labelTitle.Location = new System.Drawing.Point(7, 162);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(75, 16);
			this.labelTitle.TabIndex = 15;
			this.labelTitle.Text = "Title:";
			this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelAuthor
			// 
			this.labelAuthor.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.labelAuthor.Location = new System.Drawing.Point(7, 132);
			this.labelAuthor.Name = "labelAuthor";
			this.labelAuthor.Size = new System.Drawing.Size(75, 16);
			this.labelAuthor.TabIndex = 16;
			this.labelAuthor.Text = "Authors:";
			this.labelAuthor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelJournal
			// 
			this.labelJournal.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.labelJournal.Location = new System.Drawing.Point(7, 69);
			this.labelJournal.Name = "labelJournal";
			this.labelJournal.Size = new System.Drawing.Size(75, 16);
			this.labelJournal.TabIndex = 17;
			this.labelJournal.Text = "Journal:";
			this.labelJournal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelBook
			// 
			this.labelBook.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.labelBook.Location = new System.Drawing.Point(7, 100);
			this.labelBook.Name = "labelBook";
			this.labelBook.Size = new System.Drawing.Size(75, 16);
			this.labelBook.TabIndex = 18;
			this.labelBook.Text = "Book:";
			this.labelBook.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelVolume
			// 
			this.labelVolume.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.labelVolume.Location = new System.Drawing.Point(7, 192);
			this.labelVolume.Name = "labelVolume";
			this.labelVolume.Size = new System.Drawing.Size(75, 16);
			this.labelVolume.TabIndex = 19;
			this.labelVolume.Text = "Volume:";
			this.labelVolume.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelDate
			// 
			this.labelDate.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.labelDate.Location = new System.Drawing.Point(7, 285);
			this.labelDate.Name = "labelDate";
			this.labelDate.Size = new System.Drawing.Size(75, 16);
			this.labelDate.TabIndex = 20;
			this.labelDate.Text = "Date:";
			this.labelDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelPages
			// 
			this.labelPages.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.labelPages.Location = new System.Drawing.Point(7, 254);
			this.labelPages.Name = "labelPages";
			this.labelPages.Size = new System.Drawing.Size(75, 16);
			this.labelPages.TabIndex = 21;
			this.labelPages.Text = "Pages:";
			this.labelPages.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelPublisher
			// 
			this.labelPublisher.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.labelPublisher.Location = new System.Drawing.Point(7, 223);
			this.labelPublisher.Name = "labelPublisher";
			this.labelPublisher.Size = new System.Drawing.Size(75, 16);
			this.labelPublisher.TabIndex = 22;
			this.labelPublisher.Text = "Publisher:";
			this.labelPublisher.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelNotes
			// 
			this.labelNotes.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.labelNotes.Location = new System.Drawing.Point(7, 332);
			this.labelNotes.Name = "labelNotes";
			this.labelNotes.Size = new System.Drawing.Size(75, 16);
			this.labelNotes.TabIndex = 23;
			this.labelNotes.Text = "Notes:";
			this.labelNotes.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxTitle
			// 
			this.textBoxTitle.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.textBoxTitle.Location = new System.Drawing.Point(95, 163);
			this.textBoxTitle.Name = "textBoxTitle";
			this.textBoxTitle.Size = new System.Drawing.Size(248, 22);
			this.textBoxTitle.TabIndex = 1;
			this.textBoxTitle.TextChanged += new System.EventHandler(this.textBoxTitle_TextChanged);
			// 
			// textBoxAuthor
			// 
			this.textBoxAuthor.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.textBoxAuthor.Location = new System.Drawing.Point(95, 133);
			this.textBoxAuthor.Name = "textBoxAuthor";
			this.textBoxAuthor.Size = new System.Drawing.Size(248, 22);
			this.textBoxAuthor.TabIndex = 2;
			this.textBoxAuthor.TextChanged += new System.EventHandler(this.textBoxAuthor_TextChanged);
			// 
			// textBoxJournal
			// 
			this.textBoxJournal.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.textBoxJournal.Location = new System.Drawing.Point(95, 70);
			this.textBoxJournal.Name = "textBoxJournal";
			this.textBoxJournal.Size = new System.Drawing.Size(248, 22);
			this.textBoxJournal.TabIndex = 3;
			this.textBoxJournal.Click += new System.EventHandler(this.textBoxJournal_Click);
			this.textBoxJournal.TextChanged += new System.EventHandler(this.textBoxJournal_TextChanged);
			// 
			// textBoxBook
			// 
			this.textBoxBook.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.textBoxBook.Location = new System.Drawing.Point(95, 101);
			this.textBoxBook.Name = "textBoxBook";
			this.textBoxBook.Size = new System.Drawing.Size(248, 22);
			this.textBoxBook.TabIndex = 5;
			this.textBoxBook.TextChanged += new System.EventHandler(this.textBoxBook_TextChanged);
			// 
			// textBoxVolume
			// 
			this.textBoxVolume.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.textBoxVolume.Location = new System.Drawing.Point(95, 193);
			this.textBoxVolume.Name = "textBoxVolume";
			this.textBoxVolume.Size = new System.Drawing.Size(248, 22);
			this.textBoxVolume.TabIndex = 4;
			this.textBoxVolume.TextChanged += new System.EventHandler(this.textBoxVolume_TextChanged);
			// 
			// textBoxDate
			// 
			this.textBoxDate.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.textBoxDate.Location = new System.Drawing.Point(95, 286);
			this.textBoxDate.Name = "textBoxDate";
			this.textBoxDate.Size = new System.Drawing.Size(248, 22);
			this.textBoxDate.TabIndex = 8;
			this.textBoxDate.TextChanged += new System.EventHandler(this.textBoxDate_TextChanged);
			// 
			// textBoxPages
			// 
			this.textBoxPages.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.textBoxPages.Location = new System.Drawing.Point(95, 255);
			this.textBoxPages.Name = "textBoxPages";
			this.textBoxPages.Size = new System.Drawing.Size(248, 22);
			this.textBoxPages.TabIndex = 7;
			this.textBoxPages.TextChanged += new System.EventHandler(this.textBoxPages_TextChanged);
			// 
			// textBoxPublisher
			// 
			this.textBoxPublisher.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.textBoxPublisher.Location = new System.Drawing.Point(95, 224);
			this.textBoxPublisher.Name = "textBoxPublisher";
			this.textBoxPublisher.Size = new System.Drawing.Size(248, 22);
			this.textBoxPublisher.TabIndex = 6;
			this.textBoxPublisher.TextChanged += new System.EventHandler(this.textBoxPublisher_TextChanged);
			// 
			// textBoxNotes
			// 
			this.textBoxNotes.AcceptsReturn = true;
			this.textBoxNotes.AcceptsTab = true;
			this.textBoxNotes.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.textBoxNotes.Location = new System.Drawing.Point(95, 318);
			this.textBoxNotes.Multiline = true;
			this.textBoxNotes.Name = "textBoxNotes";
			this.textBoxNotes.Size = new System.Drawing.Size(248, 40);
			this.textBoxNotes.TabIndex = 9;
			this.textBoxNotes.TextChanged += new System.EventHandler(this.textBoxNotes_TextChanged);
			// 
			// buttonAdd
			// 
			this.buttonAdd.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.buttonAdd.Location = new System.Drawing.Point(7, 369);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(75, 23);
			this.buttonAdd.TabIndex = 10;
			this.buttonAdd.Text = "Add";
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// buttonChange
			// 
			this.buttonChange.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.buttonChange.Location = new System.Drawing.Point(95, 369);
			this.buttonChange.Name = "buttonChange";
			this.buttonChange.Size = new System.Drawing.Size(75, 23);
			this.buttonChange.TabIndex = 11;
			this.buttonChange.Text = "Change";
			this.buttonChange.Click += new System.EventHandler(this.buttonChange_Click);
			// 
			// buttonRemove
			// 
			this.buttonRemove.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.buttonRemove.Location = new System.Drawing.Point(183, 369);
			this.buttonRemove.Name = "buttonRemove";
			this.buttonRemove.Size = new System.Drawing.Size(75, 23);
			this.buttonRemove.TabIndex = 12;
			this.buttonRemove.Text = "Remove";
			this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
			// 
			// labelName
			// 
			this.labelName.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.labelName.Location = new System.Drawing.Point(7, 37);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(75, 16);
			this.labelName.TabIndex = 24;
			this.labelName.Text = "Name:";
			this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// comboBoxName
			// 
			this.comboBoxName.FormattingEnabled = true;
			this.comboBoxName.Location = new System.Drawing.Point(95, 38);
			this.comboBoxName.Name = "comboBoxName";
			this.comboBoxName.Size = new System.Drawing.Size(248, 24);
			this.comboBoxName.TabIndex = 25;
			this.comboBoxName.SelectedIndexChanged += new System.EventHandler(this.comboBoxName_SelectedIndexChanged);
			this.comboBoxName.TextUpdate += new System.EventHandler(this.comboBoxName_TextUpdate);
			this.comboBoxName.TextChanged += new System.EventHandler(this.comboBoxName_TextChanged);
			this.comboBoxName.MouseEnter += new System.EventHandler(this.comboBoxName_MouseEnter);
			this.comboBoxName.MouseLeave += new System.EventHandler(this.comboBoxName_MouseLeave);
			// 
			// ApedCitationCtl
			// 
			this.Controls.Add(this.comboBoxName);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.buttonRemove);
			this.Controls.Add(this.buttonChange);
			this.Controls.Add(this.buttonAdd);
			this.Controls.Add(this.textBoxNotes);
			this.Controls.Add(this.textBoxPublisher);
			this.Controls.Add(this.textBoxPages);
			this.Controls.Add(this.textBoxDate);
			this.Controls.Add(this.textBoxVolume);
			this.Controls.Add(this.textBoxBook);
			this.Controls.Add(this.textBoxJournal);
			this.Controls.Add(this.textBoxAuthor);
			this.Controls.Add(this.textBoxTitle);
			this.Controls.Add(this.labelNotes);
			this.Controls.Add(this.labelPublisher);
			this.Controls.Add(this.labelPages);
			this.Controls.Add(this.labelDate);
			this.Controls.Add(this.labelVolume);
			this.Controls.Add(this.labelBook);
			this.Controls.Add(this.labelJournal);
			this.Controls.Add(this.labelAuthor);
			this.Controls.Add(this.labelTitle);
			this.Controls.Add(this.comboBoxCitation);
			this.Controls.Add(this.labelCitation);
			this.Name = "ApedCitationCtl";
			this.Size = new System.Drawing.Size(358, 402);
			this.Load += new System.EventHandler(this.ApedCitationCtl_Load);
			this.Click += new System.EventHandler(this.ApedCitationCtl_Click);
			this.Resize += new System.EventHandler(OnResize);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Load and Click are wired in InitializeComponent and do nothing.
		/// </summary>
		private void ApedCitationCtl_Load(object sender, System.EventArgs e)
		{
		}

		private void ApedCitationCtl_Click(object sender, System.EventArgs e)
		{

		}

		private void textBoxName_TextChanged(object sender, System.EventArgs e)
		{

		}

		private void textBoxName_Leave(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// These TextChanged handlers also fire when SetCitation, SetApedCitation or
		/// ClearApedCitation set Text, which keeps the my* fields in step. Whitespace-only input is
		/// stored as empty, which AreAllFieldsEmpty treats as no input.
		/// </summary>
		private void textBoxTitle_TextChanged(object sender, System.EventArgs e)
		{
			if (textBoxTitle.Text.Trim() != "")
			{
				myTitle = textBoxTitle.Text.Trim();
			}
			else
			{
				myTitle = "";
			}
		}

		private void textBoxAuthor_TextChanged(object sender, System.EventArgs e)
		{
			if (textBoxAuthor.Text.Trim() != "")
			{
				myAuthors = textBoxAuthor.Text.Trim();
			}
			else
			{
				myAuthors = "";
			}
		}

		/// <summary>
		/// Journal and book are exclusive: journal text disables Book and Publisher. Clearing it
		/// re-enables them, and that includes the clearing done by ClearApedCitation after
		/// DisableAll.
		/// </summary>
		private void textBoxJournal_TextChanged(object sender, System.EventArgs e)
		{
			if (textBoxJournal.Text.Trim() != "")
			{
				textBoxBook.Enabled = false;
				textBoxPublisher.Enabled = false;
				myJournal = textBoxJournal.Text.Trim();
			}
			else
			{
				textBoxBook.Enabled = true;
				textBoxPublisher.Enabled = true;
				myJournal = "";
			}
		}

		/// <summary>
		/// Book text disables Journal and Volume; clearing it re-enables those and Title as well.
		/// </summary>
		private void textBoxBook_TextChanged(object sender, System.EventArgs e)
		{
			if (textBoxBook.Text.Trim() != "")
			{
				textBoxJournal.Enabled = false;
				textBoxVolume.Enabled = false;
				myBook = textBoxBook.Text.Trim();
			}
			else
			{
				textBoxJournal.Enabled = true;
				textBoxVolume.Enabled = true;
				textBoxTitle.Enabled = true;
				myBook = "";
			}
		}

		private void textBoxVolume_TextChanged(object sender, System.EventArgs e)
		{
			if (textBoxVolume.Text.Trim() != "")
			{
				myVolume = textBoxVolume.Text.Trim();
			}
			else
			{
				myVolume = "";
			}
		}

		private void textBoxDate_TextChanged(object sender, System.EventArgs e)
		{
			if (textBoxDate.Text.Trim() != "")
			{
				myDate = textBoxDate.Text.Trim();
			}
			else
			{
				myDate = "";
			}
		}

		private void textBoxPages_TextChanged(object sender, System.EventArgs e)
		{
			if (textBoxPages.Text.Trim() != "")
			{
				myPages = textBoxPages.Text.Trim();
			}
			else
			{
				myPages = "";
			}
		}

		private void textBoxPublisher_TextChanged(object sender, System.EventArgs e)
		{
			if (textBoxPublisher.Text.Trim() != "")
			{
				myPublisher = textBoxPublisher.Text.Trim();
			}
			else
			{
				myPublisher = "";
			}
		}

		private void textBoxNotes_TextChanged(object sender, System.EventArgs e)
		{
			if (textBoxNotes.Text.Trim() != "")
			{
				myNotes = textBoxNotes.Text.Trim();
			}
			else
			{
				myNotes = "";
			}
		}

		/// <summary>
		/// Shows a pool citation read-only. A null selection returns at once, because
		/// comboBoxName_SelectedIndexChanged clears this selection and raises this event again.
		/// mybEnter is cleared so that filling the name box skips the duplicate-name check, and
		/// SetCitation then sets myName. Because myKey now holds a pool key that is not in the
		/// attached list, a following "Select" click in buttonChange_Click attaches it.
		/// </summary>
		private void comboBoxCitation_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (comboBoxCitation.SelectedItem == null)
				return;

			mybEnter = false;
			myKey = comboBoxCitation.SelectedItem.ToString();

			if (myKey != "")
			{
				if (myAllCitations.ContainsKey(myKey))
				{
					DisableAll();

					ICitation citation = (ICitation)myAllCitations[myKey];

					comboBoxName.Text = citation.Name;
					comboBoxName.Enabled = true;
					buttonChange.Text = "Select";
					buttonChange.Enabled = true;
					buttonRemove.Enabled = false;
					SetCitation(citation);
				}
				else
				{
					buttonRemove.Enabled = false;

					// With nothing attached, Add and Select are both offered; otherwise both are
					// blocked while a pool record is shown.
					if (myApedCitations.Count == 0)
					{
						buttonAdd.Enabled = true;
						buttonChange.Text = "Select";
						buttonChange.Enabled = true;
					}
					else
					{
						buttonAdd.Enabled = false;
						buttonChange.Enabled = false;
					}

					DisableAll();

					ICitation citation = (ICitation)myAllCitations[myKey];

					SetCitation(citation);
				}
			}
		}

		/// <summary>
		/// The caption holds the mode. "New" blanks the form, which also empties myKey, and
		/// switches the button to "Add". "Add" acts only while myKey is empty, so clicking it with
		/// an entry selected does nothing.
		/// </summary>
		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			if (buttonAdd.Text == "New")
			{
				ClearApedCitation();
				buttonAdd.Text = "Add";
				buttonChange.Text = "Change";
				comboBoxName.Text = "";
				comboBoxName.Focus();
			}
			else if (buttonAdd.Text == "Add")
			{
				if (myKey == "")
				{
					if (this.AreAllFieldsEmpty() == true)
					{
						string strMsg = "No field is entered";
						MessageBox.Show(strMsg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						comboBoxName.Focus();
						return;
					}

					// Checks run in this order: some field is filled, a name is given, and the
					// name is neither attached nor in the database. The typed name is read here,
					// since comboBoxName_TextChanged takes it only while the mouse is over the box.
					if (comboBoxName.Text.Trim() == "")
					{
						MessageBox.Show("A unique name is required",
							"APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						myName = "";
						comboBoxName.Focus();
						return;
					}

					myName = comboBoxName.Text.Trim();

					if (comboBoxName.Items.Contains(myName) || (myAllCitations != null && myAllCitations.ContainsKey(myName)))
					{
						MessageBox.Show("A citation with this name already exists",
							"APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						myName = "";
						comboBoxName.Text = "";
						comboBoxName.Focus();
						return;
					}

					// The duplicate check above guarantees Add below cannot throw on an existing
					// key.
					string key = myName;

					IApedCitation apedCitation = new ApedCitation();

					apedCitation.bCitation = ApedChangeType.Add;
					apedCitation.Key = myName;
					apedCitation.Title = myTitle;
					apedCitation.Authors = myAuthors;
					apedCitation.Pages = myPages;
					apedCitation.Date = myDate;
					apedCitation.Notes = myNotes;
					apedCitation.Journal = myJournal;
					apedCitation.Volume = myVolume;
					apedCitation.Book = myBook;
					apedCitation.Publisher = myPublisher;

					myApedCitations.Add(key, apedCitation);

					// Selecting the new key loads it through comboBoxName_SelectedIndexChanged;
					// ClearApedCitation then blanks the form and myKey, ready for the next entry.
					UpdateNameCombo(key);

					ClearApedCitation();

					Refresh();
				}
			}
		}

		/// <summary>
		/// The caption picks the action. "Restore" flips a removed entry back to NoChange and
		/// leaves the form as it is. "Select" attaches the pool citation in myKey or undoes its
		/// removal. Any other caption saves the form into the selected entry according to its
		/// ApedChangeType.
		/// </summary>
		private void buttonChange_Click(object sender, System.EventArgs e)
		{
			if (buttonChange.Text == "Restore")
			{
				if (myApedCitations.ContainsKey(myKey))
				{
					IApedCitation apedCitation = (IApedCitation)myApedCitations[myKey];

					if (apedCitation.bCitation == ApedChangeType.Remove)
					{
						apedCitation.bCitation = ApedChangeType.NoChange;
						myApedCitations[myKey] = apedCitation;
					}
				}
			}
			else if (buttonChange.Text == "Select")
			{
				EnableAll();

				if (myApedCitations.ContainsKey(myKey))
				{
					IApedCitation apedCitation = (IApedCitation)myApedCitations[myKey];

					if (apedCitation.bCitation == ApedChangeType.Remove)
					{
						apedCitation.bCitation = ApedChangeType.NoChange;
						myApedCitations[myKey] = apedCitation;
					}

				}
				else
				{
					// The new entry keeps a reference to the pool Citation so IsAnyFieldChange can
					// compare against it later; it is stored under the pool key, while its Key
					// property takes citation.Name.
					string key = myKey;

					IApedCitation apedCitation = new ApedCitation();
					ICitation citation = (ICitation)myAllCitations[key];

					apedCitation.bCitation = ApedChangeType.Add;
					apedCitation.Citation = citation;
					apedCitation.bDatabase = true;
					apedCitation.Key = citation.Name;
					apedCitation.Title = citation.Title;
					apedCitation.Authors = citation.Authors;
					apedCitation.Pages = citation.Pages;
					apedCitation.Date = citation.Date;
					apedCitation.Notes = citation.Notes;
					apedCitation.Journal = citation.Journal;
					apedCitation.Volume = citation.Volume;
					apedCitation.Book = citation.Book;
					apedCitation.Publisher = citation.Publisher;
					myName = citation.Name;
					myTitle = citation.Title;
					myAuthors = citation.Authors;
					myPages = citation.Pages;
					myDate = citation.Date;
					myNotes = citation.Notes;
					myJournal = citation.Journal;
					myVolume = citation.Volume;
					myBook = citation.Book;
					myPublisher = citation.Publisher;

					myApedCitations.Add(key, apedCitation);

					// UpdateNameCombo removes the name from the pool combo and selects it, which
					// calls EnableAll through comboBoxName_SelectedIndexChanged. SetupButtons then
					// locks the form again because bDatabase is true.
					UpdateNameCombo(key);

					SetupButtons(apedCitation);

				}
			}
			else
			{
				if (myKey == "")
				{
					if (this.AreAllFieldsEmpty() == false)
					{
						string strMsg = "This is a new citation. Please click \"Add\".";

						MessageBox.Show(strMsg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}

					return;

				}
				else
				{
					if (myApedCitations.ContainsKey(myKey))
					{
						IApedCitation apedCitation = (IApedCitation)myApedCitations[myKey];

						// An entry added in this session is not yet in the database, so emptying
						// every field drops it outright, and edits are compared against its own
						// stored values.
						if (apedCitation.bCitation == ApedChangeType.Add)
						{
							if (this.AreAllFieldsEmpty() == true)
							{
								myApedCitations.Remove(myKey);

								ClearApedCitation();
							}
							else
							{
								if (IsAnyFieldChange1() == true)
								{
									// Only the entry's properties change; the list key stays myKey
									// even if the name differs.
									apedCitation.Key = myName;
									apedCitation.Title = myTitle;
									apedCitation.Authors = myAuthors;
									apedCitation.Pages = myPages;
									apedCitation.Date = myDate;
									apedCitation.Notes = myNotes;
									apedCitation.Journal = myJournal;
									apedCitation.Volume = myVolume;
									apedCitation.Book = myBook;
									apedCitation.Publisher = myPublisher;

									myApedCitations[myKey] = apedCitation;

									ClearApedCitation();
									comboBoxCitation.Text = "";
								}
								else
								{
									string strMsg = "No field is changed.";
									MessageBox.Show(strMsg, "APED", MessageBoxButtons.OK,
										MessageBoxIcon.Warning);
								}
							}
						}
						else
						{
							// For an entry that already exists, emptying every field asks first
							// and then only flags it Remove, keeping it in the list so that
							// "Restore" can undo the removal.
							if (this.AreAllFieldsEmpty() == true)
							{

								string strMsg = "Do you want to remove this citation from " + apedCitation.PropertyName
									+ " for " + apedCitation.Compound.Compound1Name + " in "
									+ apedCitation.Databank.Name + "?";

								DialogResult response = MessageBox.Show(this, strMsg, "Remove Citation",
									MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

								if (response == DialogResult.Yes)
								{
									apedCitation.bCitation = ApedChangeType.Remove;
									myApedCitations[myKey] = apedCitation;
									ClearApedCitation();
									comboBoxCitation.Text = "";
								}
							}
							else
							{
								// NoChange entries are compared with the original pool Citation
								// and become Change. Change entries are compared with their stored
								// edits, since the original already differs. Entries flagged
								// Remove are left untouched.
								if (apedCitation.bCitation == ApedChangeType.NoChange)
								{
									if (IsAnyFieldChange() == true)
									{
										apedCitation.Key = myName;
										apedCitation.Title = myTitle;
										apedCitation.Authors = myAuthors;
										apedCitation.Pages = myPages;
										apedCitation.Date = myDate;
										apedCitation.Notes = myNotes;
										apedCitation.Journal = myJournal;
										apedCitation.Volume = myVolume;
										apedCitation.Book = myBook;
										apedCitation.Publisher = myPublisher;
										apedCitation.bCitation = ApedChangeType.Change;
										myApedCitations[myKey] = apedCitation;
										ClearApedCitation();
										comboBoxCitation.Text = "";
									}
									else
									{
										string strMsg = "No field is changed.";
										MessageBox.Show(strMsg, "APED", MessageBoxButtons.OK,
											MessageBoxIcon.Warning);
									}
								}
								else if (apedCitation.bCitation == ApedChangeType.Change)
								{
									if (IsAnyFieldChange1() == true)
									{
										apedCitation.Key = myName;
										apedCitation.Title = myTitle;
										apedCitation.Authors = myAuthors;
										apedCitation.Pages = myPages;
										apedCitation.Date = myDate;
										apedCitation.Notes = myNotes;
										apedCitation.Journal = myJournal;
										apedCitation.Volume = myVolume;
										apedCitation.Book = myBook;
										apedCitation.Publisher = myPublisher;
										myApedCitations[myKey] = apedCitation;
										ClearApedCitation();
										comboBoxCitation.Text = "";
									}
									else
									{
										string strMsg = "No field is changed.";
										MessageBox.Show(strMsg, "APED", MessageBoxButtons.OK,
											MessageBoxIcon.Warning);
									}
								}
							}
						}
					}
				}

				// Once the list is empty, the Add button is reset so that a first citation can be
				// created.
				bool bIsEmpty = true;

				if (myApedCitations.Count > 0)
					bIsEmpty = false;

				if (bIsEmpty == true)
				{
					buttonAdd.Text = "Add";
					buttonAdd.Enabled = true;
					comboBoxCitation.Text = "";
				}
			}
		}

		/// <summary>
		/// The action depends on the entry's flag. NoChange is confirmed and then flagged Remove,
		/// and Add is deleted from the list. Change is reverted: the original Citation is reloaded
		/// and the flag set back to NoChange. An entry flagged Remove is left alone, and with no
		/// key only the form is cleared.
		/// </summary>
		private void buttonRemove_Click(object sender, System.EventArgs e)
		{
			if (myKey == "")
			{
				ClearApedCitation();
			}
			else
			{
				if (myApedCitations.ContainsKey(myKey))
				{
					IApedCitation apedCitation = (IApedCitation)myApedCitations[myKey];
					ICitation citation = apedCitation.Citation;

					if (apedCitation.bCitation == ApedChangeType.NoChange)
					{
						string strMsg = "Do you want to remove this citation from " + apedCitation.PropertyName
							+ " for " + apedCitation.Compound.Compound1Name + " in "
							+ apedCitation.Databank.Name + "?";

						DialogResult response = MessageBox.Show(this, strMsg, "Remove Citation",
							MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

						if (response == DialogResult.Yes)
						{
							apedCitation.bCitation = ApedChangeType.Remove;
							myApedCitations[myKey] = apedCitation;
							ClearApedCitation();
							comboBoxCitation.Text = "";
						}

					}
					else if (apedCitation.bCitation == ApedChangeType.Add)
					{
						myApedCitations.Remove(myKey);

						// Only the user's own entries are removed from the name list; for
						// pool-taken entries comboBoxName is left as it is.
						if (apedCitation.bDatabase == false)
						{
							comboBoxName.Items.Remove(myKey);
						}

						ClearApedCitation();

					}
					else if (apedCitation.bCitation == ApedChangeType.Change)
					{
						// ClearApedCitation empties myKey, so the key is saved first and put back
						// before the entry is reloaded.
						string key = myKey;
						ClearApedCitation();

						myKey = key;

						this.SetCitation(citation);
						apedCitation.bCitation = ApedChangeType.NoChange;
						myApedCitations[myKey] = apedCitation;
					}

					bool bIsEmpty = true;

					if (myApedCitations.Count > 0)
						bIsEmpty = false;

					if (bIsEmpty == true)
					{
						buttonAdd.Text = "Add";
						buttonAdd.Enabled = true;
						comboBoxCitation.Text = "";
					}
				}
			}
		}

		/// <summary>
		/// Loads a pool citation into the form. Setting each Text raises its TextChanged handler,
		/// which stores a trimmed copy.
		/// </summary>
		private void SetCitation(ICitation citation)
		{
			comboBoxName.Text = citation.Name;
			textBoxTitle.Text = citation.Title;
			textBoxAuthor.Text = citation.Authors;
			textBoxPages.Text = citation.Pages;
			textBoxDate.Text = citation.Date;
			textBoxNotes.Text = citation.Notes;
			// Because they come after the boxes, these raw values replace the trimmed copies the
			// handlers just stored. An unedited record therefore compares equal in
			// IsAnyFieldChange.
			myName = citation.Name;
			myTitle = citation.Title;
			myAuthors = citation.Authors;
			myPages = citation.Pages;
			myDate = citation.Date;
			myNotes = citation.Notes;

			// Journal takes precedence. With Journal "J" and Book "B", only journal and volume are
			// loaded and the book group is disabled, while the book boxes and fields keep whatever
			// they held before.
			if (citation.Journal != "")
			{
				textBoxJournal.Text = citation.Journal;
				textBoxVolume.Text = citation.Volume;
				myJournal = citation.Journal;
				myVolume = citation.Volume;
				textBoxBook.Enabled = false;
				textBoxPublisher.Enabled = false;
			}
			else if (citation.Book != "")
			{
				textBoxBook.Text = citation.Book;
				textBoxPublisher.Text = citation.Publisher;
				myBook = citation.Book;
				myPublisher = citation.Publisher;
				textBoxJournal.Enabled = false;
				textBoxVolume.Enabled = false;
			}
			else
			{
				textBoxJournal.Text = citation.Journal;
				textBoxVolume.Text = citation.Volume;
				textBoxBook.Text = citation.Book;
				textBoxPublisher.Text = citation.Publisher;
				myJournal = citation.Journal;
				myVolume = citation.Volume;
				myBook = citation.Book;
				myPublisher = citation.Publisher;
			}
		}

		/// <summary>
		/// Same loading rules as SetCitation, but it reads an attached entry's stored edits and
		/// uses its Key as the name.
		/// </summary>
		private void SetApedCitation(IApedCitation apedCitation)
		{
			comboBoxName.Text = apedCitation.Key;
			textBoxTitle.Text = apedCitation.Title;
			textBoxAuthor.Text = apedCitation.Authors;
			textBoxPages.Text = apedCitation.Pages;
			textBoxDate.Text = apedCitation.Date;
			textBoxNotes.Text = apedCitation.Notes;
			myName = apedCitation.Key;
			myTitle = apedCitation.Title;
			myAuthors = apedCitation.Authors;
			myPages = apedCitation.Pages;
			myDate = apedCitation.Date;
			myNotes = apedCitation.Notes;

			if (apedCitation.Journal != "")
			{
				textBoxJournal.Text = apedCitation.Journal;
				textBoxVolume.Text = apedCitation.Volume;
				myJournal = apedCitation.Journal;
				myVolume = apedCitation.Volume;
				textBoxBook.Enabled = false;
				textBoxPublisher.Enabled = false;
			}
			else if (apedCitation.Book != "")
			{
				textBoxBook.Text = apedCitation.Book;
				textBoxPublisher.Text = apedCitation.Publisher;
				myBook = apedCitation.Book;
				myPublisher = apedCitation.Publisher;
				textBoxJournal.Enabled = false;
				textBoxVolume.Enabled = false;
			}
			else
			{
				textBoxJournal.Text = apedCitation.Journal;
				textBoxVolume.Text = apedCitation.Volume;
				textBoxBook.Text = apedCitation.Book;
				textBoxPublisher.Text = apedCitation.Publisher;
				myJournal = apedCitation.Journal;
				myVolume = apedCitation.Volume;
				myBook = apedCitation.Book;
				myPublisher = apedCitation.Publisher;
			}
		}

		/// <summary>
		/// Clearing the text boxes raises their TextChanged handlers, which re-enable the journal
		/// and book groups. Emptying myKey makes the next Add or Change treat the form as a new
		/// citation.
		/// </summary>
		private void ClearApedCitation()
		{
			comboBoxName.Text = "";
			textBoxTitle.Text = "";
			textBoxAuthor.Text = "";
			textBoxPages.Text = "";
			textBoxDate.Text = "";
			textBoxNotes.Text = "";
			textBoxJournal.Text = "";
			textBoxVolume.Text = "";
			textBoxBook.Text = "";
			textBoxPublisher.Text = "";
			myKey = "";
			myName = "";
			myTitle = "";
			myAuthors = "";
			myPages = "";
			myDate = "";
			myNotes = "";
			myJournal = "";
			myVolume = "";
			myBook = "";
			myPublisher = "";
		}

		private void DisableAll()
		{
			comboBoxName.Enabled = false;
			textBoxTitle.Enabled = false;
			textBoxAuthor.Enabled = false;
			textBoxPages.Enabled = false;
			textBoxDate.Enabled = false;
			textBoxNotes.Enabled = false;
			textBoxJournal.Enabled = false;
			textBoxVolume.Enabled = false;
			textBoxBook.Enabled = false;
			textBoxPublisher.Enabled = false;
		}

		/// <summary>
		/// Enables all ten inputs, including both the journal and book groups, whichever of them is
		/// filled.
		/// </summary>
		private void EnableAll()
		{
			comboBoxName.Enabled = true;
			textBoxTitle.Enabled = true;
			textBoxAuthor.Enabled = true;
			textBoxPages.Enabled = true;
			textBoxDate.Enabled = true;
			textBoxNotes.Enabled = true;
			textBoxJournal.Enabled = true;
			textBoxVolume.Enabled = true;
			textBoxBook.Enabled = true;
			textBoxPublisher.Enabled = true;
		}

		/// <summary>
		/// The name is not checked, so a form holding only a name counts as empty.
		/// </summary>
		private bool AreAllFieldsEmpty()
		{
			if (myTitle != "")
				return false;

			if (myAuthors != "")
				return false;

			if (myPages != "")
				return false;

			if (myDate != "")
				return false;

			if (myNotes != "")
				return false;

			if (myJournal != "")
				return false;

			if (myVolume != "")
				return false;

			if (myBook != "")
				return false;

			if (myPublisher != "")
				return false;

			return true;
		}

		/// <summary>
		/// Compares the form with the entry's stored values. The name is not compared, so a rename
		/// alone reports no change. myKey must be in the list, because the SortedList indexer
		/// returns null for a missing key.
		/// </summary>
		private bool IsAnyFieldChange1()
		{
			IApedCitation apedCitation = (IApedCitation)myApedCitations[myKey];

			if (myTitle != apedCitation.Title)
				return true;

			if (myAuthors != apedCitation.Authors)
				return true;

			if (myPages != apedCitation.Pages)
				return true;

			if (myDate != apedCitation.Date)
				return true;

			if (myNotes != apedCitation.Notes)
				return true;

			if (myJournal != apedCitation.Journal)
				return true;

			if (myVolume != apedCitation.Volume)
				return true;

			if (myBook != apedCitation.Book)
				return true;

			if (myPublisher != apedCitation.Publisher)
				return true;

			return false;
		}

		/// <summary>
		/// Compares the form with the original pool Citation behind the entry rather than with its
		/// stored values, so the entry needs a non-null Citation.
		/// </summary>
		private bool IsAnyFieldChange()
		{
			IApedCitation apedCitation = (IApedCitation)myApedCitations[myKey];
			ICitation citation = apedCitation.Citation;

			if (myTitle != citation.Title)
				return true;

			if (myAuthors != citation.Authors)
				return true;

			if (myPages != citation.Pages)
				return true;

			if (myDate != citation.Date)
				return true;

			if (myNotes != citation.Notes)
				return true;

			if (myJournal != citation.Journal)
				return true;

			if (myVolume != citation.Volume)
				return true;

			if (myBook != citation.Book)
				return true;

			if (myPublisher != citation.Publisher)
				return true;

			return false;
		}

		public bool IsAnyPendingChanges()
		{

			return false;
		}

		public bool bPendingChanges
		{
			get
			{
				return this.mybPendingChanges;
			}
		}

		public void OnCancelChangedApedProperties()
		{

		}

		private void textBoxJournal_Click(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Loads an attached entry. Add and Change entries show their stored edits, while NoChange
		/// and Remove entries show the original Citation, and Remove switches Change to "Restore".
		/// The pool selection is then cleared so the two combos do not point at different records.
		/// </summary>
		private void comboBoxName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (comboBoxName.SelectedItem == null)
				return;

			mybEnter = false;
			myKey = comboBoxName.SelectedItem.ToString();

			if (myKey != "")
			{
				if (myApedCitations.ContainsKey(myKey))
				{
					EnableAll();

					IApedCitation apedCitation = (IApedCitation)myApedCitations[myKey];
					ICitation citation = apedCitation.Citation;

					buttonChange.Text = "Change";
					switch (apedCitation.bCitation)
					{
						case ApedChangeType.Add:
							buttonChange.Enabled = true;
							buttonRemove.Enabled = true;
							SetApedCitation(apedCitation);
							break;
						case ApedChangeType.Change:
							buttonChange.Enabled = true;
							buttonRemove.Enabled = true;
							SetApedCitation(apedCitation);
							break;
						case ApedChangeType.NoChange:
							buttonChange.Enabled = true;
							buttonRemove.Enabled = true;
							this.SetCitation(citation);
							break;
						case ApedChangeType.Remove:
							buttonChange.Text = "Restore";
							buttonChange.Enabled = true;
							buttonRemove.Enabled = false;
							this.SetCitation(citation);
							break;
					}

					if (comboBoxCitation.SelectedItem != null)
						comboBoxCitation.SelectedItem = null;
				}
				else
				{
					// A key that is not attached is treated as a pool record, with the same button
					// rules as comboBoxCitation_SelectedIndexChanged.
					buttonRemove.Enabled = false;

					if (myApedCitations.Count == 0)
					{
						buttonAdd.Enabled = true;
						buttonChange.Text = "Select";
						buttonChange.Enabled = true;
					}
					else
					{
						buttonAdd.Enabled = false;
						buttonChange.Enabled = false;
					}

					DisableAll();

					ICitation citation = (ICitation)myAllCitations[myKey];
					SetCitation(citation);
				}
			}
		}

		private void comboBoxName_TextUpdate(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Checks the name only while the pointer is over the box and the text is not an attached
		/// key. A name already in the pool is rejected, and the first attached entry is reselected,
		/// which reloads it through SelectedIndexChanged. In every other case myName is set to
		/// empty. Setting Text to empty inside this handler raises it again and takes that empty
		/// branch.
		/// </summary>
		private void comboBoxName_TextChanged(object sender, System.EventArgs e)
		{
			if (comboBoxName.Text.Trim() != "" && !myApedCitations.ContainsKey(comboBoxName.Text.Trim()) && mybEnter == true)
			{
				if (myAllCitations != null && myAllCitations.Count > 0 && myAllCitations.ContainsKey(comboBoxName.Text.Trim()))
				{
					string strMsg = "This citation name already exists. Please enter a different name.";
					MessageBox.Show(strMsg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					myName = "";
					comboBoxName.Text = "";
					comboBoxName.Focus();
					if (myApedCitations != null && myApedCitations.Count > 0)
						comboBoxName.SelectedIndex = 0;
				}
				else
				{
					myName = comboBoxName.Text.Trim();
				}
			}
			else
			{
				myName = "";
			}
		}

		/// <summary>
		/// Only pointer movement sets and clears this flag, so text typed while the pointer is
		/// outside the box is not taken as myName here.
		/// </summary>
		private void comboBoxName_MouseEnter(object sender, System.EventArgs e)
		{
			mybEnter = true;
		}

		private void comboBoxName_MouseLeave(object sender, System.EventArgs e)
		{
			mybEnter = false;
		}
	}
}
