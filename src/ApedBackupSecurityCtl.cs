/*
 * Builds a panel of security choices for a database backup file, with read-only properties that
 * report the check boxes and the vendor text to the caller. The constructor runs
 * InitializeComponent. It then wraps each top-level control, and each control directly inside one,
 * in a ChildControl held in a name-keyed SortedList, which ResizeAllControls walks to set new
 * bounds. The two access check box handlers rewrite three description labels, and the vendor check
 * box handler shows or hides the vendor prompt and text box.
 */
namespace BelneLia.APED.Controls
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Collections;

    /// <summary>
    /// Summary description for ApedBackupSecurityCtl.
    /// </summary>
    public class ApedBackupSecurityCtl : System.Windows.Forms.UserControl
    {
        #region Windows Form Designer generated code

        private System.Windows.Forms.GroupBox groupBoxTitle;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox checkBoxAPlus;
        private System.Windows.Forms.CheckBox checkBoxDataMgr;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label labelVendor;
        private System.Windows.Forms.TextBox textBoxVendor;
        private System.Windows.Forms.CheckBox checkBoxVendor;
        private System.Windows.Forms.CheckBox checkBoxMyCompany;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion

        /// <summary>
        /// Set from Bounds just after InitializeComponent, so it holds the 536 by 300 size given by
        /// the designer.
        /// </summary>
        private System.Drawing.Rectangle m_initBounds;
        private System.Drawing.Rectangle m_prevBounds;
        private System.Windows.Forms.Label AccessDescriptionLabel1;
        private System.Windows.Forms.Label AccessDescriptionLabel2;
        private System.Windows.Forms.Label AccessDescriptionLabel0;

        /// <summary>
        /// Multiplies each recorded child's X and W by width and its Y and H by height; the int
        /// casts truncate, so a product of 120.9 gives 120. The list is walked in key order, sorted
        /// by control name rather than z-order or tab order. When nothing is recorded, only Refresh
        /// runs.
        /// </summary>
        public void ResizeAllControls(int width, int height)
        {
            if (m_Controls != null && m_Controls.Count > 0)
            {
                foreach (IChildControl info in m_Controls.Values)
                {
                    System.Windows.Forms.Control ctrl = info.Child;
                    int x = (int)(info.X * width);
                    int y = (int)(info.Y * height);
                    int newWidth = (int)(info.W * width);
                    int newHeight = (int)(info.H * height);
                    ctrl.SetBounds(x, y, newWidth, newHeight);
                }
            }
            Refresh();
        }

        /// <summary>
        /// Keyed by Control.Name; SortedList.Add throws ArgumentException on a repeated key, so
        /// every control the constructor reaches needs a distinct name.
        /// </summary>
        private System.Collections.SortedList m_Controls = new System.Collections.SortedList();

        /// <summary>
        /// InitializeComponent has to run first, since Controls is empty until it does and nothing
        /// would be recorded for resizing. Only two levels are walked, the group boxes and the
        /// controls directly inside them, so anything nested deeper keeps its designer bounds.
        /// </summary>
        public ApedBackupSecurityCtl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            m_initBounds = Bounds;
            m_prevBounds = m_initBounds;
            if (Controls != null && Controls.Count > 0)
            {
                foreach (System.Windows.Forms.Control ctrl in Controls)
                {
                    IChildControl child = new ChildControl(this, ctrl);
                    m_Controls.Add(ctrl.Name, child);
                    if (ctrl != null && ctrl.Controls.Count > 0)
                    {
                        foreach (System.Windows.Forms.Control childCtrl in ctrl.Controls)
                        {
                            IChildControl child1 = new ChildControl(this, childCtrl);
                            m_Controls.Add(childCtrl.Name, child1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Both vendor controls start hidden in the designer, which matches the unchecked state
        /// this handler restores.
        /// </summary>
        private void checkBoxVendor_CheckedChanged(object sender, System.EventArgs e)
        {
            if (checkBoxVendor.Checked)
            {
                this.labelVendor.Visible = true;
                this.textBoxVendor.Visible = true;
            }
            else
            {
                this.labelVendor.Visible = false;
                this.textBoxVendor.Visible = false;
            }
        }

        public bool AccessDataManager
        {
            get { return this.checkBoxDataMgr.Checked; }
        }

        public bool AccessAspenPlus
        {
            get { return this.checkBoxAPlus.Checked; }
        }

        public bool WithinMyCompany
        {
            get { return this.checkBoxMyCompany.Checked; }
        }

        public bool WithinVendorCompany
        {
            get { return this.checkBoxVendor.Checked; }
        }

        /// <summary>
        /// Returns the text even while the vendor check box is unchecked and the box is hidden, so
        /// callers should read WithinVendorCompany alongside it.
        /// </summary>
        public string VendorCompanyLicStr
        {
            get { return this.textBoxVendor.Text; }
        }

        /// <summary>
        /// The label text depends only on the pair of check box states. Label 0 follows the
        /// Database Manager box, label 2 follows the calculation engine box, and label 1 says
        /// Viewable only when both are checked. checkBoxAPlus_CheckedChanged writes the same text
        /// for all four combinations, so the two handlers must change together. For example,
        /// Database Manager checked and Aspen Plus unchecked gives Viewable, Not viewable, Not
        /// accessible.
        /// </summary>
        private void checkBoxDataMgr_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.checkBoxDataMgr.Checked)
            {
                if (this.checkBoxAPlus.Checked)
                {
                    AccessDescriptionLabel0.Text = "Viewable from Database Manager.";
                    AccessDescriptionLabel1.Text = "Viewable from Aspen Plus/Properties GUI.";
                    AccessDescriptionLabel2.Text = "Accessible from Calculation Engine.";
                }
                else
                {
                    AccessDescriptionLabel0.Text = "Viewable from Database Manager.";
                    AccessDescriptionLabel1.Text = "Not viewable from Aspen Plus/Properties GUI.";
                    AccessDescriptionLabel2.Text = "Not accessible from Calculation Engine.";
                }
            }
            else
            {
                if (this.checkBoxAPlus.Checked)
                {
                    AccessDescriptionLabel0.Text = "Not viewable from Database Manager.";
                    AccessDescriptionLabel1.Text = "Not viewable from Aspen Plus/Properties GUI.";
                    AccessDescriptionLabel2.Text = "Accessible from Calculation Engine.";
                }
                else
                {
                    AccessDescriptionLabel0.Text = "Not viewable from Database Manager.";
                    AccessDescriptionLabel1.Text = "Not viewable from Aspen Plus/Properties GUI.";
                    AccessDescriptionLabel2.Text = "Not accessible from Calculation Engine.";
                }
            }
        }

        /// <summary>
        /// Same table as checkBoxDataMgr_CheckedChanged with the nesting swapped, so the labels end
        /// up identical whichever box changed.
        /// </summary>
        private void checkBoxAPlus_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.checkBoxAPlus.Checked)
            {
                if (this.checkBoxDataMgr.Checked)
                {
                    AccessDescriptionLabel0.Text = "Viewable from Database Manager.";
                    AccessDescriptionLabel1.Text = "Viewable from Aspen Plus/Properties GUI.";
                    AccessDescriptionLabel2.Text = "Accessible from Calculation Engine.";
                }
                else
                {
                    AccessDescriptionLabel0.Text = "Not viewable from Database Manager.";
                    AccessDescriptionLabel1.Text = "Not viewable from Aspen Plus/Properties GUI.";
                    AccessDescriptionLabel2.Text = "Accessible from Calculation Engine.";
                }
            }
            else
            {
                if (this.checkBoxDataMgr.Checked)
                {
                    AccessDescriptionLabel0.Text = "Viewable from Database Manager.";
                    AccessDescriptionLabel1.Text = "Not viewable from Aspen Plus/Properties GUI.";
                    AccessDescriptionLabel2.Text = "Not accessible from Calculation Engine.";
                }
                else
                {
                    AccessDescriptionLabel0.Text = "Not viewable from Database Manager.";
                    AccessDescriptionLabel1.Text = "Not viewable from Aspen Plus/Properties GUI.";
                    AccessDescriptionLabel2.Text = "Not accessible from Calculation Engine.";
                }
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, not on the finalizer
            // path; base.Dispose runs in both cases and disposes the child controls.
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
            this.groupBoxTitle = new System.Windows.Forms.GroupBox();
            this.labelTitle = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.AccessDescriptionLabel0 = new System.Windows.Forms.Label();
            this.AccessDescriptionLabel2 = new System.Windows.Forms.Label();
            this.AccessDescriptionLabel1 = new System.Windows.Forms.Label();
            this.checkBoxAPlus = new System.Windows.Forms.CheckBox();
            this.checkBoxDataMgr = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.labelVendor = new System.Windows.Forms.Label();
            this.textBoxVendor = new System.Windows.Forms.TextBox();
            this.checkBoxVendor = new System.Windows.Forms.CheckBox();
            this.checkBoxMyCompany = new System.Windows.Forms.CheckBox();
            this.groupBoxTitle.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxTitle
            // 
            this.groupBoxTitle.BackColor = System.Drawing.SystemColors.HighlightText;
            this.groupBoxTitle.Controls.Add(this.labelTitle);
            this.groupBoxTitle.Location = new System.Drawing.Point(0, 0);
            this.groupBoxTitle.Name = "groupBoxTitle";
            this.groupBoxTitle.Size = new System.Drawing.Size(536, 42);
            this.groupBoxTitle.TabIndex = 1;
            this.groupBoxTitle.TabStop = false;
            // 
            // labelTitle
            // 
            this.labelTitle.Location = new System.Drawing.Point(14, 15);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(507, 15);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "Set up security options in this database back up file.";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.AccessDescriptionLabel0);
            this.groupBox1.Controls.Add(this.AccessDescriptionLabel2);
            this.groupBox1.Controls.Add(this.AccessDescriptionLabel1);
            this.groupBox1.Controls.Add(this.checkBoxAPlus);
            this.groupBox1.Controls.Add(this.checkBoxDataMgr);
            this.groupBox1.Location = new System.Drawing.Point(14, 48);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(507, 115);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Database Access Settings";
            // 
            // AccessDescriptionLabel0
            // 
            this.AccessDescriptionLabel0.AutoSize = true;
            this.AccessDescriptionLabel0.Location = new System.Drawing.Point(35, 56);
            this.AccessDescriptionLabel0.Name = "AccessDescriptionLabel0";
            this.AccessDescriptionLabel0.Size = new System.Drawing.Size(215, 12);
            this.AccessDescriptionLabel0.TabIndex = 4;
            this.AccessDescriptionLabel0.Text = "Not viewable from Database Manager.";
            // 
            // AccessDescriptionLabel2
            // 
            this.AccessDescriptionLabel2.AutoSize = true;
            this.AccessDescriptionLabel2.Location = new System.Drawing.Point(35, 93);
            this.AccessDescriptionLabel2.Name = "AccessDescriptionLabel2";
            this.AccessDescriptionLabel2.Size = new System.Drawing.Size(239, 12);
            this.AccessDescriptionLabel2.TabIndex = 3;
            this.AccessDescriptionLabel2.Text = "Not accessible from Calculation Engine.";
            // 
            // AccessDescriptionLabel1
            // 
            this.AccessDescriptionLabel1.AutoSize = true;
            this.AccessDescriptionLabel1.Location = new System.Drawing.Point(35, 75);
            this.AccessDescriptionLabel1.Name = "AccessDescriptionLabel1";
            this.AccessDescriptionLabel1.Size = new System.Drawing.Size(275, 12);
            this.AccessDescriptionLabel1.TabIndex = 2;
            this.AccessDescriptionLabel1.Text = "Not viewable from Aspen Plus/Properties GUI. ";
            // 
            // checkBoxAPlus
            // 
            this.checkBoxAPlus.AutoSize = true;
            this.checkBoxAPlus.Location = new System.Drawing.Point(18, 38);
            this.checkBoxAPlus.Name = "checkBoxAPlus";
            this.checkBoxAPlus.Size = new System.Drawing.Size(390, 16);
            this.checkBoxAPlus.TabIndex = 1;
            this.checkBoxAPlus.Text = "Give access to Aspen Plus/Aspen Properties Calculation Engine";
            this.checkBoxAPlus.UseVisualStyleBackColor = true;
            this.checkBoxAPlus.CheckedChanged += new System.EventHandler(this.checkBoxAPlus_CheckedChanged);
            // 
            // checkBoxDataMgr
            // 
            this.checkBoxDataMgr.AutoSize = true;
            this.checkBoxDataMgr.Location = new System.Drawing.Point(18, 19);
            this.checkBoxDataMgr.Name = "checkBoxDataMgr";
            this.checkBoxDataMgr.Size = new System.Drawing.Size(312, 16);
            this.checkBoxDataMgr.TabIndex = 0;
            this.checkBoxDataMgr.Text = "Give access to Aspen Properties Database Manager";
            this.checkBoxDataMgr.UseVisualStyleBackColor = true;
            this.checkBoxDataMgr.CheckedChanged += new System.EventHandler(this.checkBoxDataMgr_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.labelVendor);
            this.groupBox2.Controls.Add(this.textBoxVendor);
            this.groupBox2.Controls.Add(this.checkBoxVendor);
            this.groupBox2.Controls.Add(this.checkBoxMyCompany);
            this.groupBox2.Location = new System.Drawing.Point(14, 179);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(507, 93);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Database Security Settings";
            // 
            // labelVendor
            // 
            this.labelVendor.AutoSize = true;
            this.labelVendor.Location = new System.Drawing.Point(35, 56);
            this.labelVendor.Name = "labelVendor";
            this.labelVendor.Size = new System.Drawing.Size(185, 12);
            this.labelVendor.TabIndex = 3;
            this.labelVendor.Text = "Enter Vendor validation string";
            this.labelVendor.Visible = false;
            // 
            // textBoxVendor
            // 
            this.textBoxVendor.Location = new System.Drawing.Point(242, 53);
            this.textBoxVendor.Name = "textBoxVendor";
            this.textBoxVendor.Size = new System.Drawing.Size(249, 21);
            this.textBoxVendor.TabIndex = 2;
            this.textBoxVendor.Visible = false;
            // 
            // checkBoxVendor
            // 
            this.checkBoxVendor.AutoSize = true;
            this.checkBoxVendor.Location = new System.Drawing.Point(18, 36);
            this.checkBoxVendor.Name = "checkBoxVendor";
            this.checkBoxVendor.Size = new System.Drawing.Size(276, 16);
            this.checkBoxVendor.TabIndex = 1;
            this.checkBoxVendor.Text = "Accessible within specified vendor company";
            this.checkBoxVendor.UseVisualStyleBackColor = true;
            this.checkBoxVendor.CheckedChanged += new System.EventHandler(this.checkBoxVendor_CheckedChanged);
            // 
            // checkBoxMyCompany
            // 
            this.checkBoxMyCompany.AutoSize = true;
            this.checkBoxMyCompany.Location = new System.Drawing.Point(18, 18);
            this.checkBoxMyCompany.Name = "checkBoxMyCompany";
            this.checkBoxMyCompany.Size = new System.Drawing.Size(192, 16);
            this.checkBoxMyCompany.TabIndex = 0;
            this.checkBoxMyCompany.Text = "Accessible within my company";
            this.checkBoxMyCompany.UseVisualStyleBackColor = true;
            // 
            // ApedBackupSecurityCtl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBoxTitle);
            this.Name = "ApedBackupSecurityCtl";
            this.Size = new System.Drawing.Size(536, 300);
            this.groupBoxTitle.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
