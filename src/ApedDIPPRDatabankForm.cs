/*
 * Lets the user choose DIPPR databank names and returns them through SelectedDatabanks. The
 * constructor picks the input. With a collection, it fills the multi-select list in enumeration
 * order. Without one, it shows only the comma-separated text box. Clicking Close appends the
 * chosen names to one kept list and closes the form, so callers read SelectedDatabanks after the
 * dialog returns.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
  public class ApedDIPPRDatabankForm : System.Windows.Forms.Form
  {
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.ComboBox comboBox1;
    private System.Windows.Forms.ListBox listBoxDatabank;
    private System.ComponentModel.Container components = null;
    private IDatabankCollection myDatabanks=null;
    private System.Windows.Forms.Button buttonClose;
    private IDatabank myDatabank=null;

    /// <summary>
    /// Grows across every Close click and is never cleared, so a name already present is skipped
    /// rather than added twice.
    /// </summary>
    private System.Collections.ArrayList selectedDatabanks = new ArrayList();
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.TextBox textBox1;
    private System.Windows.Forms.Label label1;

    public ApedDIPPRDatabankForm(IDatabankCollection databanks)
    {
      InitializeComponent();

      myDatabanks = databanks;

      if (databanks != null)
      {
        groupBox1.Visible = true;
        listBoxDatabank.Visible = true;

        groupBox2.Visible = false;
        label1.Visible = false;
        textBox1.Visible = false;

        foreach (IDatabank item in myDatabanks)
        {
          listBoxDatabank.Items.Add(item.Name);
        }
      }
      else
      {
        groupBox1.Visible = false;
        listBoxDatabank.Visible = false;

        groupBox2.Visible = true;
        label1.Visible = true;
        textBox1.Visible = true;
        // Moves the text group up by 182 pixels into the space of the hidden list group, e.g. from
        // Y 190 to Y 8, level with groupBox1's top.
        groupBox2.Location = new System.Drawing.Point(groupBox2.Location.X, groupBox2.Location.Y - 182);
      }

    }

    /// <summary>
    /// Leaves myDatabanks null, so Close reads the text box, while both groups keep their designer
    /// visibility.
    /// </summary>
    public ApedDIPPRDatabankForm()
    {
      InitializeComponent();

    }

    /// <summary> Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code
    /// <summary> Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedDIPPRDatabankForm));
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.listBoxDatabank = new System.Windows.Forms.ListBox();
      this.comboBox1 = new System.Windows.Forms.ComboBox();
      this.buttonClose = new System.Windows.Forms.Button();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.label1 = new System.Windows.Forms.Label();
      this.textBox1 = new System.Windows.Forms.TextBox();
      this.groupBox1.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.listBoxDatabank);
      this.groupBox1.Location = new System.Drawing.Point(8, 8);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(256, 176);
      this.groupBox1.TabIndex = 0;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Select a databank for DIPPR Access database";
      // 
      // listBoxDatabank
      // 
      this.listBoxDatabank.Location = new System.Drawing.Point(16, 24);
      this.listBoxDatabank.Name = "listBoxDatabank";
      this.listBoxDatabank.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
      this.listBoxDatabank.Size = new System.Drawing.Size(224, 134);
      this.listBoxDatabank.TabIndex = 0;
      this.listBoxDatabank.SelectedIndexChanged += new System.EventHandler(this.listBoxDatabank_SelectedIndexChanged);
      // 
      // comboBox1
      // 
      this.comboBox1.Location = new System.Drawing.Point(0, 0);
      this.comboBox1.Name = "comboBox1";
      this.comboBox1.Size = new System.Drawing.Size(121, 21);
      this.comboBox1.TabIndex = 0;
      // 
      // buttonClose
      // 
      this.buttonClose.Location = new System.Drawing.Point(189, 293);
      this.buttonClose.Name = "buttonClose";
      this.buttonClose.Size = new System.Drawing.Size(75, 23);
      this.buttonClose.TabIndex = 1;
      this.buttonClose.Text = "Close";
      this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.label1);
      this.groupBox2.Controls.Add(this.textBox1);
      this.groupBox2.Location = new System.Drawing.Point(10, 190);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(254, 86);
      this.groupBox2.TabIndex = 2;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "Enter databank names to add DIPPR data";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(11, 27);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(212, 13);
      this.label1.TabIndex = 1;
      this.label1.Text = "Separate databank names using comma (,) ";
      // 
      // textBox1
      // 
      this.textBox1.Location = new System.Drawing.Point(14, 43);
      this.textBox1.Name = "textBox1";
      this.textBox1.Size = new System.Drawing.Size(224, 20);
      this.textBox1.TabIndex = 0;
      // 
      // ApedDIPPRDatabankForm
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(272, 328);
      this.Controls.Add(this.groupBox2);
      this.Controls.Add(this.buttonClose);
      this.Controls.Add(this.groupBox1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ApedDIPPRDatabankForm";
      this.Text = "Databank Form";
      this.groupBox1.ResumeLayout(false);
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion

    private void listBoxDatabank_SelectedIndexChanged(object sender, System.EventArgs e)
    {
    }

    private void buttonClose_Click(object sender, System.EventArgs e)
    {
      if (myDatabanks != null)
      {
        // Each selected index is used directly on myDatabanks, which relies on the list having
        // been filled in the collection's own enumeration order.
        foreach (int i in listBoxDatabank.SelectedIndices)
        {
          IDatabank databank = myDatabanks[i];
          if (!selectedDatabanks.Contains(databank.Name))
          {
            selectedDatabanks.Add(databank.Name);
          }
        }
      }
      else
      {
          string value = textBox1.Text;

          if (!string.IsNullOrEmpty(value))
          {
            // Pieces are not trimmed, so "A, B" yields "A" and " B", and a trailing comma adds an
            // empty name once.
            string[] valueArray = value.Split(new char[] { ',' });

            foreach (string val in valueArray)
            {
              if (!selectedDatabanks.Contains(val))
              {
                selectedDatabanks.Add(val);
              }
            }
          }
      }

      this.Close();

    }
    /// <summary>
    /// Returns the internal list itself, so a caller's changes are seen by later Close clicks.
    /// </summary>
    public System.Collections.ArrayList SelectedDatabanks
    {
      get
      {
        return selectedDatabanks;
      }
    }
  }
}
