/*
 * A WinForms user control for picking import files. The user chooses them through a multi-select
 * open dialog and can reorder them in a list box. Each added path is also recorded in one category
 * list, chosen from the dialog's filter index or filter string at the moment it was added. When
 * the control loses focus, ApedGlobal.bCheck is true, the log file path validates and the list is
 * not empty, PackingListImportDataFiles splits the list box contents by category in display order
 * into myPackedDataFiles, and OnDFMSDataSent raises DFMSDataSent with that SortedList. The
 * constructor also records every direct child control so ResizeAllControls can rescale them.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.IO.Compression;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedImportDFMSFilesCtl.
	/// </summary>
	public class ApedImportDFMSFilesCtl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Raised by OnDFMSDataSent with myPackedDataFiles as its argument, and only when that list
        /// holds at least one category.
        /// </summary>
        public event ApedSelectEventHandler DFMSDataSent;
        /// <summary>
        /// Raised by OnCheckedBoxClicked with a one-element ArrayList holding mybLogFile.
        /// </summary>
        public event ApedCheckEventHandler CheckedBoxClicked;

        private System.Windows.Forms.GroupBox groupBoxTitle;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.ListBox listBoxDFMSFiles;
		private System.Windows.Forms.Button buttonBrowse;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.Label labelNote;
		private System.Windows.Forms.Button buttonMoveUp;
		private System.Windows.Forms.Button buttonMoveDown;
		private System.Windows.Forms.ImageList imageListUpButton;
		private System.Windows.Forms.ImageList imageListDownButton;
		private System.Windows.Forms.Button buttonMove;
		private System.Windows.Forms.Button buttonMoveAll;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxDestination;
		private System.Windows.Forms.Button buttonFolder;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Set true by the move up/down handlers and false when the user changes the selection.
		/// </summary>
		private bool mybMove;
        /// <summary>
        /// Starts false; OnCheckedBoxClicked passes it as the only element of its event list.
        /// </summary>
        private bool mybLogFile = false;		
		/// <summary>
		/// Set by textBoxDestination_TextChanged on non-empty text and cleared at the end of a
		/// successful textBoxDestination_Leave, so the leave-time checks run once per change of the
		/// text.
		/// </summary>
		private bool mybType;
		/// <summary>
		/// Scratch copy of the list box items, as strings; MoveSelectedItemsDown reorders it and
		/// RefreshListBox rebuilds the list box from it.
		/// </summary>
		private System.Collections.ArrayList myCurrentOrderFiles = new ArrayList();
		/// <summary>
		/// Snapshot of the selected list box items, taken by SetSelectedImportDataFiles; used to
		/// restore the selection after a reorder and by RemoveSelectedImportDataFiles.
		/// </summary>
		private System.Collections.ArrayList mySelectedImportDataFiles = new ArrayList();
        /// <summary>
        /// The import* lists record the category a path was given when buttonBrowse_Click added it.
        /// They are membership tables: display order comes only from the list box.
        /// </summary>
        private System.Collections.ArrayList importInp_DatFiles = new ArrayList();
		private System.Collections.ArrayList importDatFiles = new ArrayList();
		private System.Collections.ArrayList importLstFiles = new ArrayList();
		private System.Collections.ArrayList importDIPPRFiles = new ArrayList();
		private System.Collections.ArrayList importMolStructFiles = new ArrayList();
		private System.Collections.ArrayList importNistFiles = new ArrayList();
		private System.Collections.ArrayList importDtsFiles = new ArrayList();
		/// <summary>
		/// The mySelected* lists are filled by the packing methods with paths in list box order,
		/// one list per category. myPackedDataFiles stores these same ArrayList instances as its
		/// values, so each repack clears and refills what myPackedDataFiles and PackedDataFiles
		/// expose.
		/// </summary>
		private System.Collections.ArrayList mySelectedInp_DatFiles = new ArrayList();
		private System.Collections.ArrayList mySelectedDatFiles = new ArrayList();
		private System.Collections.ArrayList mySelectedLstFiles = new ArrayList();
		private System.Collections.ArrayList mySelectedDIPPRFiles = new ArrayList();
		private System.Collections.ArrayList mySelectedMolStructFiles = new ArrayList();
		private System.Collections.ArrayList mySelectedNistFiles = new ArrayList();
		private System.Collections.ArrayList mySelectedDtsFiles = new ArrayList();
		/// <summary>
		/// Maps a fixed key per category to its mySelected* list. A key is added only when that
		/// category has at least one file.
		/// </summary>
		private System.Collections.SortedList myPackedDataFiles = new SortedList();
        /// <summary>
        /// Bare file names, without directory, of every non-xml-list import. Used to warn when the
        /// same name comes from another folder; the name is added again when the user accepts.
        /// </summary>
        private ArrayList myFileCollection = new ArrayList();
		/// <summary>
		/// Cleared while RefreshListBox reselects items in code, so
		/// listBoxDFMSFiles_SelectedIndexChanged does not overwrite the stored selection halfway
		/// through the restore.
		/// </summary>
		private bool mybCheck = true;
		/// <summary>
		/// Shared path plus a trailing backslash; the constructor appends myLogFile to it to form
		/// the default log path.
		/// </summary>
		private string myDefaultFolder = GlobalControl.sharedFilePath + @"\";
		/// <summary>
		/// The only log file name kept: both validation paths swap any other file name in the typed
		/// path for this one.
		/// </summary>
		private string myLogFile = "DataConversion.log";
		/// <summary>
		/// Follows the trimmed text of textBoxDestination through TextChanged and is empty when the
		/// text is blank; ValidateLogFileName may rewrite it without touching the text box.
		/// </summary>
		private string myLogFileName = "";
		/// <summary>
		/// Keyed by control Name; SortedList.Add throws on a repeated key, so child names must be
		/// unique.
		/// </summary>
		private SortedList m_Controls = new SortedList();
        /// <summary>
        /// Bounds captured in the constructor after InitializeComponent has set the designed size.
        /// </summary>
        private System.Drawing.Rectangle m_initBounds;
        private System.Drawing.Rectangle m_prevBounds;
		/// <summary>
		/// Empty at construction, so the open dialog has no filter until SetFileDialogFilter
		/// supplies one.
		/// </summary>
		private string fileDialogFilter = "";

		public ApedImportDFMSFilesCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Replaces any designer filter with the empty field value; SetFileDialogFilter sets
			// the real one later.
			openFileDialog1.Filter = fileDialogFilter;
			// Starts with the shared leave-time check switched on.
			ApedGlobal.bCheck = true;
			// Move buttons start disabled with image 0, the same pairing SetButtonStates uses for
			// the disabled state.
			buttonMoveUp.Enabled = false;
			buttonMoveUp.ImageIndex = 0;
			buttonMoveDown.Enabled = false;
			buttonMoveDown.ImageIndex = 0;
            openFileDialog1.InitialDirectory = GlobalControl.sharedFilePath;
            saveFileDialog1.InitialDirectory = GlobalControl.sharedFilePath;
			// Setting Text fires textBoxDestination_TextChanged, which was hooked in
			// InitializeComponent, so myLogFileName and mybType are already set once the
			// constructor returns.
			textBoxDestination.Text = myDefaultFolder + myLogFile;
            // initialize the layout bounds
            m_initBounds = this.Bounds;
            m_prevBounds = m_initBounds;
            // Only direct children are registered; labelTitle lives inside groupBoxTitle and is
            // not in this.Controls.
            if (this.Controls != null && this.Controls.Count > 0)
            {
                foreach (System.Windows.Forms.Control control in this.Controls)
                {
                    IChildControl childControl = new ChildControl(this, control);
                    m_Controls.Add(control.Name, childControl);
                }
            }
		}

        /// <summary>
        /// Rescales every registered child from the four values held by its ChildControl entry.
        /// Each value is multiplied by the new width or height and cast to int, which truncates
        /// toward zero: a product of 267.9 gives 267.
        /// </summary>
        public void ResizeAllControls(int width, int height)
        {
            if (m_Controls != null && m_Controls.Count > 0)
            {
                foreach (IChildControl ctl in m_Controls.Values)
                {
                    System.Windows.Forms.Control ctlChild = ctl.Child;
                    int left = (int)(ctl.X * width);
                    int top = (int)(ctl.Y * height);
                    int iwidth = (int)(ctl.W * width);
                    int iheight = (int)(ctl.H * height);
                    ctlChild.SetBounds(left, top, iwidth, iheight);
                }
            }
            // Forces a repaint after all children have their new bounds.
            this.Refresh();
        }
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components owns the two image lists, which were created with it as their
				// container, so disposing it releases them.
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedImportDFMSFilesCtl));
            this.groupBoxTitle = new System.Windows.Forms.GroupBox();
            this.labelTitle = new System.Windows.Forms.Label();
            this.listBoxDFMSFiles = new System.Windows.Forms.ListBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.labelNote = new System.Windows.Forms.Label();
            this.buttonMoveUp = new System.Windows.Forms.Button();
            this.imageListUpButton = new System.Windows.Forms.ImageList(this.components);
            this.buttonMoveDown = new System.Windows.Forms.Button();
            this.imageListDownButton = new System.Windows.Forms.ImageList(this.components);
            this.buttonMove = new System.Windows.Forms.Button();
            this.buttonMoveAll = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxDestination = new System.Windows.Forms.TextBox();
            this.buttonFolder = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.groupBoxTitle.SuspendLayout();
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
            this.labelTitle.Location = new System.Drawing.Point(88, 12);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(340, 31);
            this.labelTitle.TabIndex = 0;
            // 
            // listBoxDFMSFiles
            // 
            this.listBoxDFMSFiles.HorizontalScrollbar = true;
            this.listBoxDFMSFiles.ItemHeight = 12;
            this.listBoxDFMSFiles.Location = new System.Drawing.Point(16, 52);
            this.listBoxDFMSFiles.Name = "listBoxDFMSFiles";
            this.listBoxDFMSFiles.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBoxDFMSFiles.Size = new System.Drawing.Size(343, 160);
            this.listBoxDFMSFiles.TabIndex = 1;
            this.listBoxDFMSFiles.SelectedIndexChanged += new System.EventHandler(this.listBoxDFMSFiles_SelectedIndexChanged);
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(378, 52);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(144, 23);
            this.buttonBrowse.TabIndex = 2;
            this.buttonBrowse.Text = "Import Files...";
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Multiselect = true;
            this.openFileDialog1.Title = "Import DFMS/MMTBSFiles";
            // 
            // labelNote
            // 
            this.labelNote.ForeColor = System.Drawing.Color.Red;
            this.labelNote.Location = new System.Drawing.Point(16, 264);
            this.labelNote.Name = "labelNote";
            this.labelNote.Size = new System.Drawing.Size(506, 32);
            this.labelNote.TabIndex = 3;
            this.labelNote.Text = "Note: If you have the Aspen Compound Molecular Structure database or the DIPPR Ac" +
    "cess database, you can add them to the end of the list.";
            // 
            // buttonMoveUp
            // 
            this.buttonMoveUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonMoveUp.ImageIndex = 1;
            this.buttonMoveUp.ImageList = this.imageListUpButton;
            this.buttonMoveUp.Location = new System.Drawing.Point(378, 154);
            this.buttonMoveUp.Name = "buttonMoveUp";
            this.buttonMoveUp.Size = new System.Drawing.Size(24, 23);
            this.buttonMoveUp.TabIndex = 4;
            this.buttonMoveUp.Click += new System.EventHandler(this.buttonMoveUp_Click);
            // 
            // imageListUpButton
            // 
            this.imageListUpButton.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListUpButton.ImageStream")));
            this.imageListUpButton.TransparentColor = System.Drawing.Color.Empty;
            this.imageListUpButton.Images.SetKeyName(0, "");
            this.imageListUpButton.Images.SetKeyName(1, "");
            // 
            // buttonMoveDown
            // 
            this.buttonMoveDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonMoveDown.ImageIndex = 1;
            this.buttonMoveDown.ImageList = this.imageListDownButton;
            this.buttonMoveDown.Location = new System.Drawing.Point(378, 188);
            this.buttonMoveDown.Name = "buttonMoveDown";
            this.buttonMoveDown.Size = new System.Drawing.Size(24, 23);
            this.buttonMoveDown.TabIndex = 5;
            this.buttonMoveDown.Click += new System.EventHandler(this.buttonMoveDown_Click);
            // 
            // imageListDownButton
            // 
            this.imageListDownButton.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListDownButton.ImageStream")));
            this.imageListDownButton.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListDownButton.Images.SetKeyName(0, "");
            this.imageListDownButton.Images.SetKeyName(1, "");
            // 
            // buttonMove
            // 
            this.buttonMove.Location = new System.Drawing.Point(378, 86);
            this.buttonMove.Name = "buttonMove";
            this.buttonMove.Size = new System.Drawing.Size(144, 23);
            this.buttonMove.TabIndex = 6;
            this.buttonMove.Text = ">";
            this.buttonMove.Click += new System.EventHandler(this.buttonMove_Click);
            // 
            // buttonMoveAll
            // 
            this.buttonMoveAll.Location = new System.Drawing.Point(378, 120);
            this.buttonMoveAll.Name = "buttonMoveAll";
            this.buttonMoveAll.Size = new System.Drawing.Size(144, 23);
            this.buttonMoveAll.TabIndex = 7;
            this.buttonMoveAll.Text = ">>";
            this.buttonMoveAll.Click += new System.EventHandler(this.buttonMoveAll_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 219);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 8;
            this.label1.Text = "Log File:";
            // 
            // textBoxDestination
            // 
            this.textBoxDestination.Location = new System.Drawing.Point(16, 239);
            this.textBoxDestination.Name = "textBoxDestination";
            this.textBoxDestination.ReadOnly = true;
            this.textBoxDestination.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.textBoxDestination.Size = new System.Drawing.Size(506, 21);
            this.textBoxDestination.TabIndex = 9;
            this.textBoxDestination.TextChanged += new System.EventHandler(this.textBoxDestination_TextChanged);
            this.textBoxDestination.Leave += new System.EventHandler(this.textBoxDestination_Leave);
            this.textBoxDestination.Enter += new System.EventHandler(this.textBoxDestination_Enter);
            this.textBoxDestination.MouseEnter += new System.EventHandler(this.textBoxDestination_MouseEnter);
            // 
            // buttonFolder
            // 
            this.buttonFolder.Location = new System.Drawing.Point(428, 173);
            this.buttonFolder.Name = "buttonFolder";
            this.buttonFolder.Size = new System.Drawing.Size(94, 23);
            this.buttonFolder.TabIndex = 10;
            this.buttonFolder.Text = "Change Folder...";
            this.buttonFolder.UseVisualStyleBackColor = true;
            this.buttonFolder.Visible = false;
            this.buttonFolder.MouseLeave += new System.EventHandler(this.buttonFolder_MouseLeave);
            this.buttonFolder.Click += new System.EventHandler(this.buttonFolder_Click);
            this.buttonFolder.Leave += new System.EventHandler(this.buttonFolder_Leave);
            this.buttonFolder.Enter += new System.EventHandler(this.buttonFolder_Enter);
            this.buttonFolder.MouseEnter += new System.EventHandler(this.buttonFolder_MouseEnter);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "Log Files|*.log";
            this.saveFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog1_FileOk);
            // 
            // ApedImportDFMSFilesCtl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.buttonFolder);
            this.Controls.Add(this.textBoxDestination);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonMoveAll);
            this.Controls.Add(this.buttonMove);
            this.Controls.Add(this.buttonMoveDown);
            this.Controls.Add(this.buttonMoveUp);
            this.Controls.Add(this.labelNote);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.listBoxDFMSFiles);
            this.Controls.Add(this.groupBoxTitle);
            this.Name = "ApedImportDFMSFilesCtl";
            this.Size = new System.Drawing.Size(536, 300);
            this.Load += new System.EventHandler(this.ApedImportDFMSFilesCtl_Load);
            this.VisibleChanged += new System.EventHandler(this.ApedImportDFMSFilesCtl_VisibleChanged);
            this.Leave += new System.EventHandler(this.ApedImportDFMSFilesCtl_Leave);
            this.groupBoxTitle.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		private void ApedImportDFMSFilesCtl_Load(object sender, System.EventArgs e)
		{
			// Only refreshes the button states; ApedImportDFMSFilesCtl_VisibleChanged calls this
			// again each time the control is shown.
			SetButtonStates();
		}

		private void ApedImportDFMSFilesCtl_Leave(object sender, System.EventArgs e)
		{
			// Packing and the event run only when the shared flag is set (it is cleared while the
			// mouse is over buttonFolder), the log path validates, and the list is not empty.
			if (ApedGlobal.bCheck) {
				if (ValidateLogFileName()) {
					if (listBoxDFMSFiles.Items.Count > 0) {
						if (textBoxDestination.Text.Trim() == "") {
							MessageBox.Show("A file directory must be specified",
								"APED",
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning);	
							textBoxDestination.Focus();
						}	
						else {
							// Creates or truncates the log file, but only when its folder is the
							// shared path; see SetupLogFileName.
							SetupLogFileName();	
						}

                        // Repacks from the list box's current order each time, so moves and
                        // removals since the last leave are reflected in the event data.
                        PackingListImportDataFiles();
                        OnDFMSDataSent();
					}
				}
			}
		}

		private void ApedImportDFMSFilesCtl_VisibleChanged(object sender, System.EventArgs e)
		{
			// Load fires once per control, so the button states are refreshed here each time the
			// control becomes visible again.
			if (this.Visible == true) {
				ApedImportDFMSFilesCtl_Load(sender, e);
			}
		}

		private void listBoxDFMSFiles_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Skipped while RefreshListBox restores a selection in code; a user selection clears
			// mybMove and takes a fresh snapshot.
			if (mybCheck == true) {
				mybMove = false;
				SetSelectedImportDataFiles();
				SetButtonStates();
			}
		}

        /// <summary>
        /// Returns a new list of paths. For a name ending in "zip" (a case-sensitive test with no
        /// dot), it builds a path for each entry ending in ".xml" in any case by joining the
        /// archive's folder with the entry name; nothing is extracted. Otherwise every line of the
        /// text file becomes one entry, with trailing whitespace trimmed, blank lines included.
        /// Example: entry "sub/a.XML" in an archive in C:\d gives C:\d\sub\a.XML.
        /// </summary>
        private System.Collections.ArrayList GetNISTxmlFiles(string lstFile)
        {
            ArrayList importNISTxmlFiles = new ArrayList();

            // Nov. 17, 2020 - Check if lstFile or path is a zip file.
            if (lstFile.EndsWith("zip"))
            {
                string zipPath = Path.GetDirectoryName(lstFile);
                using (ZipArchive archive = ZipFile.OpenRead(lstFile))
                {
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        if (entry.FullName.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
                        {
                            // GetFullPath normalizes the joined path, turning the entry's forward
                            // slashes into the platform separator.
                            string newPath = Path.GetFullPath(Path.Combine(zipPath, entry.FullName.TrimEnd(null)));
                            importNISTxmlFiles.Add(newPath);
                        }
                    }
                }
            } // End of File is a ZIP file
            else // This is not a zip file, so process it as a text file
            {
                // Text mode keeps every line as it stands; unlike GetNISTxmlFiles2 there is no
                // comment or extension filter.
                StreamReader streamReader = File.OpenText(lstFile);
                string strLine = null;

                while ((strLine = streamReader.ReadLine()) != null)
                {
                    importNISTxmlFiles.Add(strLine.TrimEnd(null));
                }

                streamReader.Close();
            }
            

            return importNISTxmlFiles;
        } // End of function GetNISTxmlFiles

        private void GetNISTxmlFiles2(string lstFile, ref ArrayList importNISTxmlFiles)
        {
            // Nov. 16, 2020 Check if file is a zip file and extract xml files accordingly
            if (lstFile.EndsWith("zip"))
            {
                GetNISTxmlFilesFromZipFile(lstFile, ref importNISTxmlFiles);
                return;
            }

            // Process as if the file was a text file
            StreamReader streamReader = File.OpenText(lstFile);
            string strLine = null;
            while ((strLine = streamReader.ReadLine()) != null)
            {
                if (!strLine.StartsWith("/*"))
                {
                    if (strLine.TrimEnd(null).EndsWith("xml"))
                    {
                        importNISTxmlFiles.Add(strLine.TrimEnd(null));
                    }
                    else if (strLine.TrimEnd(null).EndsWith("zip"))
                    {
                        GetNISTxmlFilesFromZipFile(strLine.TrimEnd(null), ref importNISTxmlFiles);
                    }
                }
            }
            streamReader.Close();
        }

        /// <summary>
        /// Same entry filter and path building as the archive branch of GetNISTxmlFiles, but
        /// results are appended to the caller's list.
        /// </summary>
        private void GetNISTxmlFilesFromZipFile(string path, ref ArrayList importNISTxmlFiles)
        {
            string dir = Path.GetDirectoryName(path);
            using (ZipArchive archive = ZipFile.OpenRead(path))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    if (entry.FullName.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
                    {
                        string newPath = Path.GetFullPath(Path.Combine(dir, entry.FullName.TrimEnd(null)));
                        importNISTxmlFiles.Add(newPath);
                    }
                }
            }
        }

        private void buttonBrowse_Click(object sender, System.EventArgs e)
        {
            // Clears the last choice so the dialog does not open with the earlier file names
            // filled in.
            if (openFileDialog1.FileName != null && openFileDialog1.FileName != "")
            {
                openFileDialog1.FileName = "";
            }
            string[] openFileNames = null;
            ArrayList importedFileNames = new ArrayList();
            bool bNist = false;

            // Cancelling the dialog leaves every list and the list box untouched.
            if (openFileDialog1.ShowDialog() != DialogResult.Cancel)
            {
                openFileNames = openFileDialog1.FileNames;      // New File name selected by Open File Dialog
                if (openFileNames.Length != 0)
                {
                    // Get filenames of none inp.dat, lst, and other file types.
                    for (int d = 0; d < openFileNames.Length; d++)
                    {
                        // openFileNames is array of full DFMS actual file paths
                        if (!listBoxDFMSFiles.Items.Contains(openFileNames[d])) // Check if file already in list
                        {
                            // aug 7 2020: in case one of the selected files is a database.
                            if (openFileNames[d].Contains("apvxx") || openFileNames[d].Contains("factvxx") || openFileNames[d].Contains("apldb"))
                            {
                                // A file name carrying one of the database markers replaces
                                // everything collected so far and ends the loop, so it is imported
                                // on its own. This applies only if it is not already in the list
                                // box.
                                importedFileNames.Clear();
                                importedFileNames.Add(openFileNames[d]);
                                break; // break from for loop
                            }
                            else if (openFileNames[d].Contains("nistvxx") || openFileDialog1.FilterIndex == 7)
                            {
                                // Expands a list or archive into xml paths. The count test covers
                                // everything collected so far, not only this file's additions.
                                GetNISTxmlFiles2(openFileNames[d], ref importedFileNames);
                                if (importedFileNames.Count > 0)
                                {
                                    bNist = true;
                                }
                            }
                            else
                            {
                                // Any other file not already in the list box is taken as a single
                                // path.
                                importedFileNames.Add(openFileNames[d]);
                            }
                        }
                    }
                }

                // Also reached when every picked file was already listed, or when expansion found
                // no xml paths.
                if (importedFileNames.Count == 0)
                {
                    MessageBox.Show("The file is already imported",
                            "APED",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                }
                else if (importedFileNames.Count > 0)
                {
                    // Has to be above the bNist == False code, since the file is .lst and will otherwise trigger the file type check for LST
                    if (openFileDialog1.FilterIndex == 6 || openFileDialog1.FilterIndex == 7)
                    {
                        bNist = true;
                        // Continue to Nist import
                    }

                    // Alert user that they are importing an LST file and that they should make sure the LST file does not contain any imported files
                    if (bNist == false)
                    {
                        // Sort files into respective arrays
                        importedFileNames.Sort();

                        // Filter index 3 is the list-file category; the warning appears only if
                        // some category already holds files, and Cancel returns before anything is
                        // added.
                        if (openFileDialog1.FilterIndex == 3)
                        {
                            if (importInp_DatFiles.Count > 0 || importLstFiles.Count > 0 || importDIPPRFiles.Count > 0 || importMolStructFiles.Count > 0 || importNistFiles.Count > 0 || importDtsFiles.Count > 0)
                            {
                                string s = "Please make sure the LST file does not contain any file already imported.\nSelect OK to continue.\nSelect Cancel to stop.";
                                DialogResult answer = MessageBox.Show(this, s, "Import LST File", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                                if (answer == DialogResult.Cancel)
                                {
                                    return;
                                }
                            }
                        }
                    }

                    // Each file is checked, added and classified in turn, and the buttons and
                    // display are refreshed after each one, so the list grows while duplicate
                    // prompts are still open.
                    for (int i = 0; i < importedFileNames.Count; i++)
                    {
                        // Ignore the file path and directory when you deal with the duplicate files.
                        string newFileName = System.IO.Path.GetFileName(importedFileNames[i].ToString());
                        // Paths in the importNistFiles category keep bAdded true and skip the
                        // bare-name duplicate check entirely.
                        bool bAdded = true;
                        if (bNist == false)
                        {
                            // Make sure there are no duplicate files
                            if (myFileCollection.Contains(newFileName))
                            {
                                // Example: C:\a\x.dat is already imported and D:\b\x.dat is
                                // picked; both have the bare name x.dat, so this prompt appears.
                                // OK adds the name to myFileCollection a second time.
                                string s = "The file, " + newFileName + ", is already imported from another directory.\nSelect OK to add the file anyway.\nSelect Cancel to drop the file.";
                                DialogResult answer = MessageBox.Show(this, s, "Duplicate File", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                                if (answer == DialogResult.OK)
                                {
                                    myFileCollection.Add(newFileName);
                                }
                                else
                                {
                                    bAdded = false;
                                }
                            }
                            else
                            {
                                myFileCollection.Add(newFileName);
                            }
                        }
                        if (bAdded)
                        {
                            // The list box check compares full paths, while the category step
                            // below still runs for a path that is already shown.
                            if (!listBoxDFMSFiles.Items.Contains(importedFileNames[i]))
                            {
                                listBoxDFMSFiles.Items.Add(importedFileNames[i]);	// LISTBOX
                            }

                            //=====================================
                            if (bNist)
                            {
                                // Categories are tried in this order: importNistFiles, then the
                                // filter-string test, then filter indexes 1 or 2, 3, 4 and 5. A
                                // path that matches none is shown in the list box but is in no
                                // category, so PackingListImportDataFiles leaves it out.
                                if (!importNistFiles.Contains(importedFileNames[i]))
                                {
                                    importNistFiles.Add(importedFileNames[i]);
                                }
                            }
                            else if (openFileDialog1.Filter.EndsWith("aprdts"))
                            {
                                // The test looks at the end of the whole filter string, not at the
                                // chosen index, so with such a filter every non-xml-list file
                                // lands in importDtsFiles.
                                if (!importDtsFiles.Contains(importedFileNames[i]))
                                {
                                    importDtsFiles.Add(importedFileNames[i]);
                                }
                            }
                            else if (openFileDialog1.FilterIndex == 1 || openFileDialog1.FilterIndex == 2)
                            {
                                if (!importInp_DatFiles.Contains(importedFileNames[i]))
                                {
                                    importInp_DatFiles.Add(importedFileNames[i]);
                                }
                            }
                            else if (openFileDialog1.FilterIndex == 3)
                            {
                                if (!importLstFiles.Contains(importedFileNames[i]))
                                {
                                    importLstFiles.Add(importedFileNames[i]);
                                }
                            }
                            else if (openFileDialog1.FilterIndex == 4)
                            {
                                if (!importDIPPRFiles.Contains(importedFileNames[i]))
                                {
                                    importDIPPRFiles.Add(importedFileNames[i]);
                                }
                            }
                            else if (openFileDialog1.FilterIndex == 5)
                            {
                                if (!importMolStructFiles.Contains(importedFileNames[i]))
                                {
                                    importMolStructFiles.Add(importedFileNames[i]);
                                }
                            }
                        }
                        SetButtonStates();
                        this.Refresh();
                    } // End of For Loop
                } // End of if importedFileNames.Count > 0
                // With that filter, one import disables browsing; SetButtonStates turns browsing
                // back on only once the list box is empty.
                if (openFileDialog1.Filter.EndsWith("aprdts"))
                {
                    if (listBoxDFMSFiles.Items.Count != 0)
                    {
                        buttonBrowse.Enabled = false;
                    }
                }
            } // End of If openFileDialog1.ShowDialog() that checks if cancel button on dialog box was pressed
        } // End of buttonBrowse_Click


        private void buttonMoveUp_Click(object sender, System.EventArgs e)
		{
			mybMove = true;
			// A shift of -1 moves each selected item one slot up; SetButtonStates keeps this
			// button disabled when the first item is selected, so the target index stays in range.
			MoveSelectedItemsDown(-1);
			SetButtonStates();
		}
		
		private void buttonMoveDown_Click(object sender, System.EventArgs e)
		{
			mybMove = true;
			// A shift of +1 moves each item one slot down; the button is disabled when the last
			// item is selected.
			MoveSelectedItemsDown(1);
			SetButtonStates();
		}

		private void buttonMove_Click(object sender, System.EventArgs e)
		{
			// Removes only from the list box and the selection snapshot. The category lists and
			// myFileCollection keep the entries, so re-importing the same bare name brings up the
			// duplicate prompt, while packing ignores the removed path because it walks the list
			// box.
			RemoveSelectedImportDataFiles();
			SetButtonStates();
		}

		private void buttonMoveAll_Click(object sender, System.EventArgs e)
		{
			// Unlike the single-item removal, this also resets every category list, the packed
			// data and myFileCollection through CleanAll.
			listBoxDFMSFiles.Items.Clear();
			CleanAll();
			SetButtonStates();
		}

		private void textBoxDestination_MouseEnter(object sender, System.EventArgs e)
		{
			// Turns the shared check back on once the pointer is over the path box, undoing
			// buttonFolder_MouseEnter.
			ApedGlobal.bCheck = true;
		}

		private void textBoxDestination_TextChanged(object sender, System.EventArgs e)
		{
			// mybType becomes true on the first non-empty change and stays true until a successful
			// leave clears it.
			if (textBoxDestination.Text.Trim() != "") {
				myLogFileName = textBoxDestination.Text.Trim();
				if (mybType) {
					return;
				}
				else {
					mybType = true;
				}
			}
			else {
				myLogFileName = "";
			}
		}

		private void textBoxDestination_Enter(object sender, System.EventArgs e)
		{
		}

		private void textBoxDestination_Leave(object sender, System.EventArgs e)
		{
			// Runs its checks only when the shared flag is set and the text changed since the last
			// successful pass.
			if (ApedGlobal.bCheck) {
				if (mybType) {
					if (myLogFileName != "") {
						// Only a rooted path (C:\... or /...) passes. Relative paths are rejected.
						if (myLogFileName.Length <= 2) {
							// Paths of two characters or fewer, such as "C:", are rejected; this
							// also keeps the Substring(2,1) call below within range.
							string s = "The file directory is not specified correctly.";

							MessageBox.Show(s,
								"APED",
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning);
							textBoxDestination.Focus();
							return;
						}
						// A path such as C:\x is rooted, so these two character tests decide only
						// for text that Path.IsPathRooted does not treat as rooted.
						if (!Path.IsPathRooted(myLogFileName) && myLogFileName.Substring(1,1) != ":") {
							string s = "The file directory is not specified correctly.";

							MessageBox.Show(s,
								"APED",
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning);
							textBoxDestination.Focus();
							return;
						}
						if (!Path.IsPathRooted(myLogFileName) && myLogFileName.Substring(2,1) != @"\") {
							string s = "The file directory is not specified correctly.";

							MessageBox.Show(s,
								"APED",
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning);
							textBoxDestination.Focus();
							return;
						}
						//
						FileInfo fi = new FileInfo(myLogFileName);
						string fullPath = fi.FullName;
						string directory = fi.DirectoryName;
						string fileName = fi.Name;
						myLogFileName = fullPath;
						if (fileName != myLogFile) {
							// With no directory part, myLogFile is appended straight to the full
							// path and the directory is read again from the result.
							if (directory == null || directory == "") {
								myLogFileName += myLogFile;
								FileInfo fi2 = new FileInfo(myLogFileName);
								directory = fi2.DirectoryName;
							}
							else {
								myLogFileName = Path.Combine(directory, myLogFile);
							}
						}
						// Writing the text back fires TextChanged, which copies it into
						// myLogFileName; mybType is still true there, so that handler returns
						// early.
						textBoxDestination.Text = myLogFileName;
						//
						if (!Directory.Exists(directory)) {
                            if (GlobalControl.localDBServer)
                            {
								Directory.CreateDirectory(directory);
							}
							else {
								string s = "The file directory, " + directory + ", does not exist. Would you like create the file directory?";

								DialogResult answer = MessageBox.Show(this, s, 
									"APED Warning", 
									MessageBoxButtons.YesNo,
									MessageBoxIcon.Warning, 
									MessageBoxDefaultButton.Button1);
								if (answer == DialogResult.Yes) {
									Directory.CreateDirectory(directory);	
								}
								else {
									textBoxDestination.Focus();
									return;
								}
							}
						}
						// Later leaves skip the checks until the text changes again.
						mybType = false;
					}
				}
			}
		}

		private void buttonFolder_MouseEnter(object sender, System.EventArgs e)
		{
			// Hovering over buttonFolder turns off the shared check, so focus moving to it does
			// not trigger the leave-time validation or packing. The button is hidden in the
			// designer.
			ApedGlobal.bCheck = false;
		}

		private void buttonFolder_MouseLeave(object sender, System.EventArgs e)
		{
			// Leaving, entering or exiting buttonFolder turns the shared check back on.
			ApedGlobal.bCheck = true;
		}

		private void buttonFolder_Click(object sender, System.EventArgs e)
		{
		}

		private void buttonFolder_Enter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = true;
		}

		private void buttonFolder_Leave(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = true;
		}

		private void saveFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{			
		}

		private void OnCheckedBoxClicked()
		{
            // Does nothing when no handler is attached; otherwise it wraps mybLogFile in a new
            // one-element list.
            if (CheckedBoxClicked != null)
            {
                ArrayList al = new ArrayList();
                al.Add(mybLogFile);

                CheckedBoxClicked(this, al);
            }
		}

		private void SetupLogFileName()
		{
			// Reads the text box again, so any file-name swap ValidateLogFileName made only in
			// myLogFileName is replaced by the text box value.
			myLogFileName = textBoxDestination.Text.Trim();
			// The file is created only when the path's folder equals GlobalControl.sharedFilePath
			// by a culture-sensitive, case-sensitive string comparison. Example: the default text,
			// shared path plus "\" plus myLogFile, has exactly the shared path as its folder.
			if (Path.GetDirectoryName(myLogFileName).CompareTo(GlobalControl.sharedFilePath) == 0)
			{
			    FileInfo fi = new FileInfo(myLogFileName);
			    string fullPath = fi.FullName;

                FileStream fsIO = null;
                try
                {
                    // FileMode.Create truncates an existing log to zero length, and any failure is
                    // swallowed, so the caller continues either way.
                    fsIO = new FileStream(myLogFileName, FileMode.Create);
                }
                catch
                {
                    // do nothing
                }
                finally
                {
                    if (fsIO != null)
                    {
                        fsIO.Flush();
                        fsIO.Close();
                    }

                }
            }
        }

		private bool ValidateLogFileName()
		{
			// Applies the same length and root checks as textBoxDestination_Leave but returns
			// false instead of only returning, and leaves the text box text unchanged. An empty
			// name shows its own message and fails.
			if (myLogFileName != "") {
				if (myLogFileName.Length <= 2) {
					string s = "The file directory is not specified correctly.";

					MessageBox.Show(s,
						"APED",
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
					textBoxDestination.Focus();
					return false;
				}
				if (!Path.IsPathRooted(myLogFileName) && myLogFileName.Substring(1,1) != ":") {
					string s = "The file directory is not specified correctly.";

					MessageBox.Show(s,
						"APED",
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
					textBoxDestination.Focus();
					return false;
				}
				if (!Path.IsPathRooted(myLogFileName) && myLogFileName.Substring(2,1) != @"\") {
					string s = "The file directory is not specified correctly.";

					MessageBox.Show(s,
						"APED",
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
					textBoxDestination.Focus();
					return false;
				}
				//
				FileInfo fi = new FileInfo(myLogFileName);
				string directory = fi.DirectoryName;
				string fileName = fi.Name;
				if (fileName != myLogFile) {
					// Only myLogFileName takes the required file name; the folder test below still
					// uses the directory of the original text.
					myLogFileName = Path.Combine(directory, myLogFile);
				}				
				//
				if (!Directory.Exists(directory)) {
                    // A missing folder is created silently when the local database flag is set;
                    // otherwise a No answer fails the validation.
                    if (GlobalControl.localDBServer)
                    {                   
						Directory.CreateDirectory(directory);
					}
					else {
						string s = "The file directory, " + directory + ", does not exist. Would you like create the file directory?";

						DialogResult answer = MessageBox.Show(this, s, 
							"APED Warning", 
							MessageBoxButtons.YesNo,
							MessageBoxIcon.Warning, 
							MessageBoxDefaultButton.Button1);
						if (answer == DialogResult.Yes) {
							Directory.CreateDirectory(directory);	
						}
						else {
							textBoxDestination.Focus();
							return false;
						}
					}
				}
			}
			else {
				MessageBox.Show("A file directory must be specified",
					"APED",
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);	
				textBoxDestination.Focus();
				return false;							
			}
			return true;
		}

		private void CleanAll()
		{
			// Resets every list, including myFileCollection, so duplicate-name checks start fresh
			// after the whole list is cleared.
			myCurrentOrderFiles.Clear();
			mySelectedImportDataFiles.Clear();
            importInp_DatFiles.Clear();
			importDatFiles.Clear();
			importLstFiles.Clear();
			importDIPPRFiles.Clear();
			importMolStructFiles.Clear();
            importNistFiles.Clear();
            importDtsFiles.Clear();
            mySelectedInp_DatFiles.Clear();
			mySelectedDatFiles.Clear();
			mySelectedLstFiles.Clear();
			mySelectedDIPPRFiles.Clear();
			mySelectedMolStructFiles.Clear();
            mySelectedNistFiles.Clear();
            mySelectedDtsFiles.Clear();
			myPackedDataFiles.Clear();
			myFileCollection.Clear();
		}

		private void SetButtonStates()
		{
			// Up is enabled when something is selected and item 0 is not; Down when something is
			// selected and the last item is not. Example: with five items and indexes 1 and 4
			// selected, Up is enabled and Down is not. Image index 1 is the enabled look and 0 the
			// disabled one.
			int i = listBoxDFMSFiles.SelectedIndices.Count;			
			if (i > 0 && listBoxDFMSFiles.SelectedIndices.IndexOf(0) == -1) {
				buttonMoveUp.Enabled = true;
				buttonMoveUp.ImageIndex = 1;
			}
			else {
				buttonMoveUp.Enabled = false;
				buttonMoveUp.ImageIndex = 0;
			}			
			if (i > 0 && listBoxDFMSFiles.SelectedIndices.IndexOf(listBoxDFMSFiles.Items.Count - 1) == -1) {
				buttonMoveDown.Enabled = true;
				buttonMoveDown.ImageIndex = 1;
			}
			else {
				buttonMoveDown.Enabled = false;
				buttonMoveDown.ImageIndex = 0;
			}
			buttonMove.Enabled = false;
			if (i > 0) {
				buttonMove.Enabled = true;
			}
			buttonMoveAll.Enabled = false;
			int j = listBoxDFMSFiles.Items.Count;
			if (j > 0) {
				buttonMoveAll.Enabled = true;
			}
			// Browse is only ever re-enabled here, never disabled, so the flag-based disable in
			// buttonBrowse_Click lasts until the list empties.
			if (listBoxDFMSFiles.Items.Count == 0)
			{
				buttonBrowse.Enabled = true;
			}
		}

		private void MoveSelectedItemsDown(int nSlotsToMoveDown)
		{
			// A shift of zero leaves the list and selection untouched.
			if (nSlotsToMoveDown == 0) {
				return;
			}
			//
			int nListItemCount = listBoxDFMSFiles.Items.Count;
			int nSelectedItemCount = listBoxDFMSFiles.SelectedIndices.Count;
			//
			if (nSelectedItemCount > 0) {			
				// The reorder works on a copy while reading SelectedIndices from the unchanged
				// list box, so the indexes stay the original ones until RefreshListBox.
				SetCurrentOrderFiles();
				//
				if (nSlotsToMoveDown < 0) {
					// reverse movement when moving items up
					for (int i = 0; i < nSelectedItemCount; i++) {
						// Moving up walks the selected indexes from low to high, so each item
						// lands in a slot the earlier moves have already settled. Example: A B C D
						// with B and C selected gives B A C D, then B C A D.
						int nCurrentItemIndex = listBoxDFMSFiles.SelectedIndices[i];
						object oCurrentItemString = myCurrentOrderFiles[nCurrentItemIndex];
						myCurrentOrderFiles.Remove(oCurrentItemString);
						myCurrentOrderFiles.Insert(nCurrentItemIndex + nSlotsToMoveDown, oCurrentItemString);
					}
				}
				else {
					// reverse movement when moving items down
					for (int i = nSelectedItemCount - 1; i >= 0; i--) {
						// Moving down walks the selected indexes from high to low for the same
						// reason. Remove takes out the first equal string, which depends on the
						// list box holding no repeated paths.
						int nCurrentItemIndex = listBoxDFMSFiles.SelectedIndices[i];
						object oCurrentItemString = myCurrentOrderFiles[nCurrentItemIndex];
						myCurrentOrderFiles.Remove(oCurrentItemString);
						myCurrentOrderFiles.Insert(nCurrentItemIndex + nSlotsToMoveDown, oCurrentItemString);
					}
				}				
				RefreshListBox();
			}
		}

		private void SetCurrentOrderFiles()
		{
			// extract the existing order of the fileds in the list box
			myCurrentOrderFiles.Clear();
			IEnumerator enumerator = listBoxDFMSFiles.Items.GetEnumerator();
			while (enumerator.MoveNext()) {
				myCurrentOrderFiles.Add(enumerator.Current.ToString());
			}
		}

		private void RefreshListBox()
		{
			// Rebuilds the list box from myCurrentOrderFiles, then reselects each stored item that
			// is still present.
			listBoxDFMSFiles.Items.Clear();
			//
			for (int i = 0; i < myCurrentOrderFiles.Count; i++) {
				listBoxDFMSFiles.Items.Add(myCurrentOrderFiles[i]);
			}
			//
			// retain the selected files
			mybCheck = false;
			if (mySelectedImportDataFiles.Count > 0) {
				for (int i = 0; i < mySelectedImportDataFiles.Count; i++) {
					if (listBoxDFMSFiles.Items.Contains(mySelectedImportDataFiles[i])) {
						listBoxDFMSFiles.SelectedItem = mySelectedImportDataFiles[i];
					}
				}
				SetSelectedImportDataFiles();
			}
			mybCheck = true;			
		}

		private void SetSelectedImportDataFiles()
		{
			// Stores the selected items as strings, in the order the list box returns them.
			mySelectedImportDataFiles.Clear();
			IEnumerator enumerator = listBoxDFMSFiles.SelectedItems.GetEnumerator();
			while (enumerator.MoveNext()) {
				mySelectedImportDataFiles.Add(enumerator.Current.ToString());
			}
		}

        private void RemoveSelectedImportDataFiles()
        {
            // Only the items in the last snapshot are removed; the snapshot is then emptied so a
            // second click removes nothing.
            for (int i = 0; i < mySelectedImportDataFiles.Count; i++)
            {
                object item = mySelectedImportDataFiles[i];
                if (listBoxDFMSFiles.Items.Contains(item))
                {
                    listBoxDFMSFiles.Items.Remove(item);
                }
            }
            mySelectedImportDataFiles.Clear();
            listBoxDFMSFiles.Refresh();
        }

        private void UpdateImportDataFiles(string[] importDataFiles)
		{
			// Adds paths missing from the list box without recording a category, so packing will
			// not include them.
			for (int i = 0; i < importDataFiles.Length; i++) {
				if (!listBoxDFMSFiles.Items.Contains(importDataFiles[i])) {				
					listBoxDFMSFiles.Items.Add(importDataFiles[i]);
				}
			}

			SetButtonStates();
		}

		private void PackingListImportDataFiles()
		{
			// Clearing first is required: the SortedList.Add calls below would throw on keys left
			// from an earlier pass.
			mySelectedInp_DatFiles.Clear();
			mySelectedDatFiles.Clear();
			mySelectedLstFiles.Clear();
			mySelectedDIPPRFiles.Clear();
			mySelectedMolStructFiles.Clear();
			mySelectedNistFiles.Clear();
			mySelectedDtsFiles.Clear();
			myPackedDataFiles.Clear();
			for (int i = 0; i < listBoxDFMSFiles.Items.Count; i++)
            {
				// Each list box item goes to the first category it belongs to, checked in this
				// fixed order, and items in no category are skipped. Order inside each list
				// follows the list box; the SortedList orders only the keys.
				if (importInp_DatFiles.Contains(listBoxDFMSFiles.Items[i])) {
					mySelectedInp_DatFiles.Add(listBoxDFMSFiles.Items[i]);
				}
				else  if (importLstFiles.Contains(listBoxDFMSFiles.Items[i])) {
					mySelectedLstFiles.Add(listBoxDFMSFiles.Items[i]);
				}
				else if (importDIPPRFiles.Contains(listBoxDFMSFiles.Items[i])) {
					mySelectedDIPPRFiles.Add(listBoxDFMSFiles.Items[i]);
				}
				else if (importMolStructFiles.Contains(listBoxDFMSFiles.Items[i])) {
					mySelectedMolStructFiles.Add(listBoxDFMSFiles.Items[i]);
				}
				else if (importNistFiles.Contains(listBoxDFMSFiles.Items[i])) {
					mySelectedNistFiles.Add(listBoxDFMSFiles.Items[i]);
				}
				else if (importDtsFiles.Contains(listBoxDFMSFiles.Items[i])) {
					mySelectedDtsFiles.Add(listBoxDFMSFiles.Items[i]);
				}
			}

            if (mySelectedInp_DatFiles.Count > 0) {
				// SortedList.Add throws ArgumentException on a key already present, so this relies
				// on myPackedDataFiles and the mySelected lists being empty here. They are emptied
				// at the top of this method.
				myPackedDataFiles.Add("inp_datFiles", mySelectedInp_DatFiles);
			}
			if (mySelectedLstFiles.Count > 0) {
				myPackedDataFiles.Add("lstFiles", mySelectedLstFiles);
			}
			if (mySelectedDIPPRFiles.Count > 0) {
				myPackedDataFiles.Add("DIPPRFiles", mySelectedDIPPRFiles);
			}
			if (mySelectedMolStructFiles.Count > 0) {
				myPackedDataFiles.Add("MolStructFiles", mySelectedMolStructFiles);
			}
			if (mySelectedNistFiles.Count > 0) {
				myPackedDataFiles.Add("NistFiles", mySelectedNistFiles);
			}
            if (mySelectedDtsFiles.Count > 0)
            {
                myPackedDataFiles.Add("DataTransferScriptFiles", mySelectedDtsFiles);
            }
        }

		/// <summary>
		/// Packs only the selected items. It appends without clearing, so it expects the mySelected
		/// lists and myPackedDataFiles to be empty on entry; a key already present makes
		/// SortedList.Add throw.
		/// </summary>
		private void PackingSelectedImportDataFiles()
		{
			for (int i = 0; i < mySelectedImportDataFiles.Count; i++) {
				if (importInp_DatFiles.Contains(mySelectedImportDataFiles[i])) {
					mySelectedInp_DatFiles.Add(mySelectedImportDataFiles[i]);
				}
				else  if (importLstFiles.Contains(mySelectedImportDataFiles[i])) {
					mySelectedLstFiles.Add(mySelectedImportDataFiles[i]);
				}
				else if (importDIPPRFiles.Contains(mySelectedImportDataFiles[i])) {
					mySelectedDIPPRFiles.Add(mySelectedImportDataFiles[i]);
				}
				else if (importMolStructFiles.Contains(mySelectedImportDataFiles[i])) {
					mySelectedMolStructFiles.Add(mySelectedImportDataFiles[i]);
				}
				else if (importNistFiles.Contains(mySelectedImportDataFiles[i])) {
					mySelectedNistFiles.Add(mySelectedImportDataFiles[i]);
                }
                else if (importDtsFiles.Contains(mySelectedImportDataFiles[i]))
                {
                    mySelectedDtsFiles.Add(mySelectedImportDataFiles[i]);
                }
            }
			//
			if (mySelectedInp_DatFiles.Count > 0) {
				myPackedDataFiles.Add("inp_datFiles", mySelectedInp_DatFiles);
			}
			if (mySelectedLstFiles.Count > 0) {
				myPackedDataFiles.Add("lstFiles", mySelectedLstFiles);
			}
			if (mySelectedDIPPRFiles.Count > 0) {
				myPackedDataFiles.Add("DIPPRFiles", mySelectedDIPPRFiles);
			}
			if (mySelectedMolStructFiles.Count > 0) {
				myPackedDataFiles.Add("MolStructFiles", mySelectedMolStructFiles);
			}
			if (mySelectedNistFiles.Count > 0) {
				myPackedDataFiles.Add("NistFiles", mySelectedNistFiles);
			}
            if (mySelectedDtsFiles.Count > 0)
            {
                myPackedDataFiles.Add("DataTransferScriptFiles", mySelectedDtsFiles);
            }
        }

		private void OnDFMSDataSent()
		{
			// Does nothing when no handler is attached or nothing was packed.
			if (DFMSDataSent != null) {
                if (myPackedDataFiles.Count > 0)
                {
                    DFMSDataSent(this, myPackedDataFiles);
                }
			}
		}

		public System.Collections.SortedList PackedDataFiles
		{
			get 
			{
				// Returns the live SortedList; its lists change on the next packing pass.
				return myPackedDataFiles;
			}
		}

		public string LogFileName
		{
			get 
			{
				// Can differ from the text box after ValidateLogFileName has swapped in the
				// required file name.
				return myLogFileName;
			}
		}

		public void SetFileDialogFilter(string fileDialogFilter, string dfmsImportTitle)
		{
			// Replaces the dialog filter and title; a filter that includes the label tested below
			// also sets two global flags and selects filter index 6, which buttonBrowse_Click
			// routes to the importNistFiles category, with a fixed initial folder.
			openFileDialog1.Filter = fileDialogFilter;
			labelTitle.Text = dfmsImportTitle;
			if (openFileDialog1.Filter.Contains("NIST Database Files"))
			{
				GlobalControl.bSystemDB = false;
				GlobalControl.bErrorRP = true;
				openFileDialog1.FilterIndex = 6;
				openFileDialog1.InitialDirectory = @"C:\dev\data\NISTData";			
			}
		}
	}
}
