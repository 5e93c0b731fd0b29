/*
 * Shows a databank's name, description and counts of compounds, reactions and parameter sets in
 * one group box of read-only text boxes. The constructor builds the layout, records each direct
 * child's bounds as fractions of this control's size, and disables every value box. OnResize hands
 * those fractions to ApedGlobal.ResizeControls. ShowProperties(IApedDatabank) fills the boxes and
 * stores the databank. ToggleDescription opens the description for editing, and the Submit handler
 * writes it back through that stored databank, so ShowProperties has to run first.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedDatabankGeneralCtl.
	/// </summary>
	public class ApedDatabankGeneralCtl : System.Windows.Forms.UserControl
	{
		#region Members
				
		/// <summary>
		/// This is the only control added directly to this control, so SaveOrigBounds records just
		/// this group box and not the labels and boxes inside it.
		/// </summary>
		private System.Windows.Forms.GroupBox groupBoxApedDatabase;
		private System.Windows.Forms.Label labelDatabase;
		private System.Windows.Forms.Label labelDescription;
		private System.Windows.Forms.Label labelBinary;
		private System.Windows.Forms.Label labelTernary;
		private System.Windows.Forms.Label labelPair;
		private System.Windows.Forms.Label labelPure;
		private System.Windows.Forms.Label labelCompounds;
		private System.Windows.Forms.Label labelReactions;
		private System.Windows.Forms.TextBox textBoxDescription;
		private System.Windows.Forms.TextBox textBoxDatabank;
		private System.Windows.Forms.TextBox textBoxPure;
		private System.Windows.Forms.TextBox textBoxCompounds;
		private System.Windows.Forms.TextBox textBoxBinary;
		private System.Windows.Forms.TextBox textBoxTernary;
		private System.Windows.Forms.TextBox textBoxPair;
		private System.Windows.Forms.TextBox textBoxReactions;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		/// <summary>
		/// Set by ShowProperties(IApedDatabank) and read by submitButton_Click.
		/// </summary>
		private IApedDatabank myApedDatabank = null;
		private IApedDatabase myApedDatabase = null;
		/// <summary>
		/// Snapshot of this.Controls taken by SaveOrigBounds. It stays null until then, and
		/// OnResize treats null as not ready.
		/// </summary>
		private Control.ControlCollection controls = null;
		/// <summary>
		/// Maps each child's TabIndex to its position in the arrays below. controlBounds maps the
		/// same TabIndex to the child's original Rectangle.
		/// </summary>
		private SortedList controlIndexs = null;
		private SortedList controlBounds = null;
		/// <summary>
		/// Parallel arrays with one entry per direct child, in collection order, each holding an
		/// edge or size as a fraction of this control's width or height.
		/// </summary>
		private double[] controlLefts;
		private double[] controlWidths;
		private double[] controlRights;
		private double[] controlTops;
		private double[] controlHeights;
		/// <summary>
		/// Hidden by the designer and shown only through ToggleDescription(true).
		/// </summary>
		private Button submitButton;
		private double[] controlBottoms;		
		#endregion
		/// <summary>
		/// Records each direct child's original bounds and its position as fractions of this
		/// control's size, for OnResize to scale from. It must run after InitializeComponent so the
		/// designer sizes are in place.
		/// </summary>
		private void SaveOrigBounds()
		{
			controlIndexs = new SortedList();
			controlBounds = new SortedList();
			controls = this.Controls;			
			// The arrays are sized from the current child count, so children added later get no
			// entry.
			controlLefts = new double[controls.Count];
			controlWidths = new double[controls.Count];
			controlRights = new double[controls.Count];			
			controlTops = new double[controls.Count];
			controlHeights = new double[controls.Count];
			controlBottoms = new double[controls.Count];			
			int formWidth = this.Bounds.Width;
			int formHeight = this.Bounds.Height;			
			int i = 0;			
			foreach(Control c in controls)
			{
				// TabIndex is the key, so two direct children with the same TabIndex would make
				// SortedList.Add throw ArgumentException.
				int tb = c.TabIndex;
				controlIndexs.Add(tb, i);
				controlBounds.Add(tb, c.Bounds);
				// With the designer values, the group box at (8, 8) sized 488x414 inside 504x430
				// gives left 8/504 ≈ 0.016, width 488/504 ≈ 0.968 and right (504-8-488)/504 ≈
				// 0.016. Top and bottom are each 8/430 ≈ 0.019, and height is 414/430 ≈ 0.963.
				controlLefts[i] = (double)c.Left / formWidth;
				controlWidths[i] = (double)c.Width / formWidth;
				// The right and bottom values are the gaps between the child's far edge and this
				// control's edge.
				controlRights[i] = (double)(formWidth - c.Left - c.Width) / formWidth;
				controlTops[i] = (double)c.Top / formHeight;
				controlHeights[i] = (double)c.Height / formHeight;
				controlBottoms[i] = (double)(formHeight - c.Top - c.Height) / formHeight;
				i++;
			}			
		}
		private void OnResize(object sender, EventArgs e)
		{			
			// A resize that arrives before SaveOrigBounds has run is ignored.
			if(controls != null)
			{
				ApedGlobal.ResizeControls(this, controls, controlIndexs, controlBounds,
					controlLefts, controlWidths, controlRights, controlTops,
					controlHeights, controlBottoms);
				Refresh();			
			}
		}	
		#region Constructor and Destructor
		/// <summary>
		/// Constructor: Initilaizes ApedDatabankGeneralCtrl.
		/// </summary>
		public ApedDatabankGeneralCtl()
		{
			// This call is required by the Windows.Forms Designer.		
			InitializeComponent();
			// Must follow InitializeComponent, because the group box and the 504x430 size have to
			// exist before their proportions are recorded.
			SaveOrigBounds();			

			// Global Text for Disable/Enable - A non edited window/UI
			this.textBoxDescription.Enabled = false;		
			// Every value box starts disabled, which makes the control display-only. Only the
			// description is enabled again later, by ToggleDescription.
			this.textBoxDatabank.Enabled = false;
			this.textBoxPure.Enabled = false; 
			this.textBoxCompounds.Enabled = false; 
			this.textBoxBinary.Enabled = false; 
			this.textBoxTernary.Enabled = false; 
			this.textBoxPair.Enabled = false; 
			this.textBoxReactions.Enabled = false;
		}

		/// <summary>
		/// Clean up any resources being used.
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

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBoxApedDatabase = new System.Windows.Forms.GroupBox();
			this.labelPair = new System.Windows.Forms.Label();
			this.labelTernary = new System.Windows.Forms.Label();
			this.textBoxPair = new System.Windows.Forms.TextBox();
			this.textBoxTernary = new System.Windows.Forms.TextBox();
			this.textBoxBinary = new System.Windows.Forms.TextBox();
			this.labelBinary = new System.Windows.Forms.Label();
			this.textBoxDatabank = new System.Windows.Forms.TextBox();
			this.textBoxPure = new System.Windows.Forms.TextBox();
			this.textBoxCompounds = new System.Windows.Forms.TextBox();
			this.textBoxReactions = new System.Windows.Forms.TextBox();
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.labelPure = new System.Windows.Forms.Label();
			this.labelCompounds = new System.Windows.Forms.Label();
			this.labelReactions = new System.Windows.Forms.Label();
			this.labelDescription = new System.Windows.Forms.Label();
			this.labelDatabase = new System.Windows.Forms.Label();
			this.submitButton = new System.Windows.Forms.Button();
			this.groupBoxApedDatabase.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxApedDatabase
			// 
			this.groupBoxApedDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxApedDatabase.Controls.Add(this.submitButton);
			this.groupBoxApedDatabase.Controls.Add(this.labelPair);
			this.groupBoxApedDatabase.Controls.Add(this.labelTernary);
			this.groupBoxApedDatabase.Controls.Add(this.textBoxPair);
			this.groupBoxApedDatabase.Controls.Add(this.textBoxTernary);
			this.groupBoxApedDatabase.Controls.Add(this.textBoxBinary);
			this.groupBoxApedDatabase.Controls.Add(this.labelBinary);
			this.groupBoxApedDatabase.Controls.Add(this.textBoxDatabank);
			this.groupBoxApedDatabase.Controls.Add(this.textBoxPure);
			this.groupBoxApedDatabase.Controls.Add(this.textBoxCompounds);
			this.groupBoxApedDatabase.Controls.Add(this.textBoxReactions);
			this.groupBoxApedDatabase.Controls.Add(this.textBoxDescription);
			this.groupBoxApedDatabase.Controls.Add(this.labelPure);
			this.groupBoxApedDatabase.Controls.Add(this.labelCompounds);
			this.groupBoxApedDatabase.Controls.Add(this.labelReactions);
			this.groupBoxApedDatabase.Controls.Add(this.labelDescription);
			this.groupBoxApedDatabase.Controls.Add(this.labelDatabase);
			this.groupBoxApedDatabase.Location = new System.Drawing.Point(8, 8);
			this.groupBoxApedDatabase.Name = "groupBoxApedDatabase";
			this.groupBoxApedDatabase.Size = new System.Drawing.Size(488, 414);
			this.groupBoxApedDatabase.TabIndex = 0;
			this.groupBoxApedDatabase.TabStop = false;
			this.groupBoxApedDatabase.Text = "Databank General Information";
			// 
			// labelPair
			// 
			this.labelPair.Location = new System.Drawing.Point(16, 382);
			this.labelPair.Name = "labelPair";
			this.labelPair.Size = new System.Drawing.Size(120, 16);
			this.labelPair.TabIndex = 15;
			this.labelPair.Text = "Pair Parameters:";
			this.labelPair.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelTernary
			// 
			this.labelTernary.Location = new System.Drawing.Point(16, 342);
			this.labelTernary.Name = "labelTernary";
			this.labelTernary.Size = new System.Drawing.Size(120, 16);
			this.labelTernary.TabIndex = 14;
			this.labelTernary.Text = "Ternary Parameters:";
			this.labelTernary.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// textBoxPair
			// 
			this.textBoxPair.Location = new System.Drawing.Point(168, 382);
			this.textBoxPair.Name = "textBoxPair";
			this.textBoxPair.Size = new System.Drawing.Size(232, 20);
			this.textBoxPair.TabIndex = 13;
			// 
			// textBoxTernary
			// 
			this.textBoxTernary.Location = new System.Drawing.Point(168, 342);
			this.textBoxTernary.Name = "textBoxTernary";
			this.textBoxTernary.Size = new System.Drawing.Size(232, 20);
			this.textBoxTernary.TabIndex = 12;
			// 
			// textBoxBinary
			// 
			this.textBoxBinary.Location = new System.Drawing.Point(168, 302);
			this.textBoxBinary.Name = "textBoxBinary";
			this.textBoxBinary.Size = new System.Drawing.Size(232, 20);
			this.textBoxBinary.TabIndex = 11;
			// 
			// labelBinary
			// 
			this.labelBinary.Location = new System.Drawing.Point(16, 302);
			this.labelBinary.Name = "labelBinary";
			this.labelBinary.Size = new System.Drawing.Size(120, 16);
			this.labelBinary.TabIndex = 10;
			this.labelBinary.Text = "Binary Parameters:";
			this.labelBinary.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// textBoxDatabank
			// 
			this.textBoxDatabank.Location = new System.Drawing.Point(168, 32);
			this.textBoxDatabank.Name = "textBoxDatabank";
			this.textBoxDatabank.Size = new System.Drawing.Size(232, 20);
			this.textBoxDatabank.TabIndex = 8;
			// 
			// textBoxPure
			// 
			this.textBoxPure.Location = new System.Drawing.Point(168, 262);
			this.textBoxPure.Name = "textBoxPure";
			this.textBoxPure.Size = new System.Drawing.Size(232, 20);
			this.textBoxPure.TabIndex = 7;
			// 
			// textBoxCompounds
			// 
			this.textBoxCompounds.Location = new System.Drawing.Point(168, 182);
			this.textBoxCompounds.Name = "textBoxCompounds";
			this.textBoxCompounds.Size = new System.Drawing.Size(232, 20);
			this.textBoxCompounds.TabIndex = 6;
			// 
			// textBoxReactions
			// 
			this.textBoxReactions.Location = new System.Drawing.Point(168, 222);
			this.textBoxReactions.Name = "textBoxReactions";
			this.textBoxReactions.Size = new System.Drawing.Size(232, 20);
			this.textBoxReactions.TabIndex = 17;
			// 
			// textBoxDescription
			// 
			this.textBoxDescription.Location = new System.Drawing.Point(168, 72);
			this.textBoxDescription.MaxLength = 256;
			this.textBoxDescription.Multiline = true;
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.Size = new System.Drawing.Size(232, 90);
			this.textBoxDescription.TabIndex = 5;
			// 
			// labelPure
			// 
			this.labelPure.Location = new System.Drawing.Point(16, 262);
			this.labelPure.Name = "labelPure";
			this.labelPure.Size = new System.Drawing.Size(120, 16);
			this.labelPure.TabIndex = 4;
			this.labelPure.Text = "Pure Properties:";
			this.labelPure.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelCompounds
			// 
			this.labelCompounds.Location = new System.Drawing.Point(36, 182);
			this.labelCompounds.Name = "labelCompounds";
			this.labelCompounds.Size = new System.Drawing.Size(100, 16);
			this.labelCompounds.TabIndex = 3;
			this.labelCompounds.Text = "Compounds:";
			this.labelCompounds.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelReactions
			// 
			this.labelReactions.Location = new System.Drawing.Point(36, 222);
			this.labelReactions.Name = "labelReactions";
			this.labelReactions.Size = new System.Drawing.Size(100, 16);
			this.labelReactions.TabIndex = 16;
			this.labelReactions.Text = "Reactions:";
			this.labelReactions.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelDescription
			// 
			this.labelDescription.Location = new System.Drawing.Point(36, 72);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(100, 16);
			this.labelDescription.TabIndex = 2;
			this.labelDescription.Text = "Description:";
			this.labelDescription.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelDatabase
			// 
			this.labelDatabase.Location = new System.Drawing.Point(36, 32);
			this.labelDatabase.Name = "labelDatabase";
			this.labelDatabase.Size = new System.Drawing.Size(100, 16);
			this.labelDatabase.TabIndex = 0;
			this.labelDatabase.Text = "Databank:";
			this.labelDatabase.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// submitButton
			// 
			this.submitButton.Location = new System.Drawing.Point(407, 72);
			this.submitButton.Name = "submitButton";
			this.submitButton.Size = new System.Drawing.Size(61, 23);
			this.submitButton.TabIndex = 18;
			this.submitButton.Text = "Submit";
			this.submitButton.UseVisualStyleBackColor = true;
			this.submitButton.Visible = false;
			this.submitButton.Click += new System.EventHandler(this.submitButton_Click);
			// 
			// ApedDatabankGeneralCtl
			// 
			this.Controls.Add(this.groupBoxApedDatabase);
			this.Name = "ApedDatabankGeneralCtl";
			this.Size = new System.Drawing.Size(504, 430);
			this.Resize += new System.EventHandler(this.OnResize);
			this.groupBoxApedDatabase.ResumeLayout(false);
			this.groupBoxApedDatabase.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		#region Functions
		/// <summary>
		/// Update General Information
		/// </summary>
		public void ShowProperties(IApedDatabank apedDatabank)		
		{
			// Kept for submitButton_Click, which writes the edited description back through this
			// databank.
			myApedDatabank = apedDatabank;			
			IDatabank databank = myApedDatabank.Databank;
			
			// Set the Databank name
			textBoxDatabank.Text = databank.Name;
			
			// Update Description
			textBoxDescription.Text = databank.Description;
			
			// Update Compounds	
			SortedList compounds = (SortedList)myApedDatabank.Compounds;
			
			// A null or empty compound list shows a blank box rather than 0.
			if(compounds != null && compounds.Count > 0)
				textBoxCompounds.Text =  compounds.Count.ToString();
			else
				textBoxCompounds.Text = "";
				
			
			// Update Reactions
			ISupportsReactions isa = myApedDatabank.Databank.Database as ISupportsReactions;			
			// count stays 0 unless the database implements ISupportsReactions, has a reaction
			// manager and its DatabaseVersion is not 2006. In every other case the Reactions box
			// is left blank.
			IReactionManager reactionManager = null;			
			int count = 0;			
			System.Collections.ArrayList reactions = new System.Collections.ArrayList();
			
			if (isa != null)
			{				
				reactionManager = isa.ReactionManager;

				if (reactionManager != null && myApedDatabank.Databank.Database.DatabaseVersion != 2006)
				{
					reactionManager.GetAllReactionsCount(myApedDatabank.Databank, ref count);															
				}					
			}

			if (count > 0)
				textBoxReactions.Text = count.ToString();
			else
				textBoxReactions.Text = "";
			
			// Four rows sit top to bottom: Pure, Binary, Ternary and Pair. Each non-null category
			// takes the next free row in the order unary, binary, ternary, pair, and that row is
			// relabelled to match. Rows left over at the bottom are hidden, and each count is the
			// SortedList Count. For example, with unary and binary null but ternary and pair
			// present, the Pure row shows the ternary count, the Binary row shows the pair count,
			// and the Ternary and Pair rows are hidden.
			if (myApedDatabank.UnaryProperties != null)
			{
				// Update Unary Parameters
				textBoxPure.Text = ((SortedList)myApedDatabank.UnaryProperties).Count.ToString();
				
				// Update Binary Parameters
				if (myApedDatabank.BinaryParameters != null)
				{
					textBoxBinary.Text = ((SortedList)myApedDatabank.BinaryParameters).Count.ToString();
					
					// Update Ternary Parameters
					if (myApedDatabank.TernaryParameters != null)
					{
						textBoxTernary.Text = ((SortedList)myApedDatabank.TernaryParameters).Count.ToString();
						// Update Pair Parameters
						if (myApedDatabank.PairParameters != null)
							textBoxPair.Text = ((SortedList)myApedDatabank.PairParameters).Count.ToString();
						else
						{
							// Rows are only relabelled or hidden here. They are never shown again
							// or given back their designer labels, so what one call changes
							// carries into the next call on the same control.
							labelPair.Visible = false;
							textBoxPair.Visible = false;
						}
					}
					else
					{
						// With ternary missing, the pair count moves up into the Ternary row.
						if (myApedDatabank.PairParameters != null)
						{
							labelTernary.Text = "Pair Parameters:";
							textBoxTernary.Text = ((SortedList)myApedDatabank.PairParameters).Count.ToString();
						}
						else
						{
							labelTernary.Visible = false;
							textBoxTernary.Visible = false;
						}

						labelPair.Visible = false;
						textBoxPair.Visible = false;
					}
				}
				else
				{
					// With binary missing, the later categories shift up one row, starting in the
					// Binary row.
					if (myApedDatabank.TernaryParameters != null)
					{
						labelBinary.Text = "Ternary Parameters:";
						textBoxBinary.Text = ((SortedList)myApedDatabank.TernaryParameters).Count.ToString();

						// Update Pair Parameters
						if (myApedDatabank.PairParameters != null)
						{
							labelTernary.Text = "Pair Parameters:";
							textBoxTernary.Text = ((SortedList)myApedDatabank.PairParameters).Count.ToString();
						}
						else
						{
							labelTernary.Visible = false;
							textBoxTernary.Visible = false;
						}

					}
					else
					{					
						if (myApedDatabank.PairParameters != null)
						{
							labelBinary.Text = "Pair Parameters:";
							textBoxBinary.Text = ((SortedList)myApedDatabank.PairParameters).Count.ToString();
						}
						else
						{
							labelBinary.Visible = false;
							textBoxBinary.Visible = false;
						}

						labelTernary.Visible = false;
						textBoxTernary.Visible = false;
					}
					
					// With binary missing, at most three rows are filled, so the Pair row is
					// always hidden.
					labelPair.Visible = false;
					textBoxPair.Visible = false;
				}
			}
			else
			{				
				// With unary missing, everything shifts up, starting in the Pure row.
				if (myApedDatabank.BinaryParameters != null)
				{
					labelPure.Text = "Binary Parameters:";
					textBoxPure.Text = ((SortedList)myApedDatabank.BinaryParameters).Count.ToString();
					
					if (myApedDatabank.TernaryParameters != null)
					{
						labelBinary.Text = "Ternary Parameters:";
						textBoxBinary.Text = ((SortedList)myApedDatabank.TernaryParameters).Count.ToString();
						
						// Update Pair Parameters
						if (myApedDatabank.PairParameters != null)
						{
							labelTernary.Text = "Pair Parameters:";
							textBoxTernary.Text = ((SortedList)myApedDatabank.PairParameters).Count.ToString();
						}
						else
						{
							labelTernary.Visible = false;
							textBoxTernary.Visible = false;
						}
					}
					else
					{						
						if (myApedDatabank.PairParameters != null)
						{
							labelBinary.Text = "Pair Parameters:";
							textBoxBinary.Text = ((SortedList)myApedDatabank.PairParameters).Count.ToString();
						}
						else
						{
							labelBinary.Visible = false;
							textBoxBinary.Visible = false;
						}

						labelTernary.Visible = false;
						textBoxTernary.Visible = false;
					}
				}
				else
				{					
					if (myApedDatabank.TernaryParameters != null)
					{
						labelPure.Text = "Ternary Parameters:";
						textBoxPure.Text = ((SortedList)myApedDatabank.TernaryParameters).Count.ToString();
						
						// Update Pair Parameters
						if (myApedDatabank.PairParameters != null)
						{
							labelBinary.Text = "Pair Parameters:";
							textBoxBinary.Text = ((SortedList)myApedDatabank.PairParameters).Count.ToString();
						}
						else
						{
							labelBinary.Visible = false;
							textBoxBinary.Visible = false;
						}
					}
					else
					{
						// Update Pair Parameters					
						if (myApedDatabank.PairParameters != null)
						{
							labelPure.Text = "Pair Parameters:";
							textBoxPure.Text = ((SortedList)myApedDatabank.PairParameters).Count.ToString();
						}
						else
						{
							labelPure.Visible = false;
							textBoxPure.Visible = false;
						}

						labelBinary.Visible = false;
						textBoxBinary.Visible = false;
					}

					labelTernary.Visible = false;
					textBoxTernary.Visible = false;					
				}
				
				// Without unary properties at most three categories remain, so the Pair row is
				// never used.
				labelPair.Visible = false;
				textBoxPair.Visible = false;
			}
		}

		/// <summary>
		/// Only stores the database; no text box changes in this overload.
		/// </summary>
		public void ShowProperties(IApedDatabase apedDatabase)		
		{
			myApedDatabase = apedDatabase;
		}

		/// <summary>
		/// true makes the description editable and shows an enabled Submit button. false locks it
		/// and hides the button.
		/// </summary>
		public void ToggleDescription(bool flag)
		{
			// Allow editing of Description
			if(flag)
			{
				textBoxDescription.Enabled = true;
				submitButton.Visible = true;
				submitButton.Enabled = true;
			}
		
			else
			{
				textBoxDescription.Enabled = false;
				submitButton.Visible = false;
				submitButton.Enabled = false;
			}			
		}

		/// <summary>
		/// Dereferences myApedDatabank, which is null unless ShowProperties(IApedDatabank) has been
		/// called.
		/// </summary>
		private void submitButton_Click(object sender, EventArgs e)
		{
			bool updated = false;

			myApedDatabank.Databank.UpdateDatabankDescription(textBoxDescription.Text, out updated);

			// Only a successful update locks the description and hides Submit. When updated comes
			// back false, both stay editable so the user can submit again.
			if(updated)
			{
				submitButton.Visible = false;
				textBoxDescription.Enabled = false;
			}
		}
		#endregion
	}
}
