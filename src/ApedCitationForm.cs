/*
 * A dialog that lets the user work with a property entry's citations through an embedded citation
 * control, with OK and Cancel buttons. Each constructor wraps every top-level control, and each of
 * its direct children, in a ChildControl entry keyed by control name. On Load, and whenever the
 * form's width or height changes, those entries set each control's bounds in proportion to the
 * client size. Resizing is clamped so the form never shrinks below its designer size. Cancel
 * removes the citations flagged as Add from the caller's list before closing, while OK closes with
 * no changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using BelneLia.APED.Controls;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Dialog that shows the citations of a property entry.
	/// </summary>
	public class ApedCitationForm : System.Windows.Forms.Form
	{
		private ApedCitationCtl apedCitationCtl1;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.ComponentModel.Container components;
		/// <summary>
		/// Holds the caller's list by reference, so removals made on Cancel act on that same list.
		/// </summary>
		private System.Collections.SortedList myApedCitations;
		private IApedDatabase myApedDatabase;


		//Store control indexes, bounds and protional size change.
		private Control.ControlCollection controls;
		/// <summary>
		/// These are filled only by SaveOrigBounds and are keyed by each control's TabIndex.
		/// </summary>
		private SortedList controlIndexs;
		private SortedList controlBounds;
		double[] controlLefts, controlWidths, controlRights;
		double[] controlTops, controlHeights, controlBottoms;

		//Store initial and previous bounds.
		private Rectangle m_initBounds;
		/// <summary>
		/// Records the last size that was handled, so Resize events that leave width and height
		/// unchanged are ignored.
		/// </summary>
		private Rectangle m_prevBounds;

		/// <summary>
		/// The X, Y, W and H of each entry are multiplied by the given size and truncated to int.
		/// For example, X = 0.5 with width 360 gives a left edge of 180.
		/// </summary>
		public void ResizeAllControls(int width, int height)
		{

			if ((m_Controls != null) && (m_Controls.Count > 0))
			{
				foreach (IChildControl v in m_Controls.Values)
				{
					Control jj = v.Child;
					int ii = (int)(v.X * width);
					int jjj = (int)(v.Y * height);
					int kkk = (int)(v.W * width);
					int kk = (int)(v.H * height);

					jj.SetBounds(ii, jjj, kkk, kk);
				}
			}
			Refresh();

		}

		/// <summary>
		/// Save ControlBounds
		/// </summary>
		private void SaveOrigBounds()
		{
			controlIndexs = new SortedList();
			controlBounds = new SortedList();
			controls = Controls;
			controlLefts = new double[controls.Count];
			controlWidths = new double[controls.Count];
			controlRights = new double[controls.Count];
			controlTops = new double[controls.Count];
			controlHeights = new double[controls.Count];
			controlBottoms = new double[controls.Count];
			// These fractions are taken against the form's outer Bounds, not against its
			// ClientSize.
			int iParentWidth = Bounds.Width;
			int iParentHeight = Bounds.Height;
			int index = 0;
			foreach (Control c in controls)
			{
				int tid = c.TabIndex;
				// SortedList.Add throws ArgumentException if two controls share a TabIndex.
				controlIndexs.Add(tid, index);
				controlBounds.Add(tid, c.Bounds);
				controlLefts[index] = (double)c.Left / iParentWidth;
				controlWidths[index] = (double)c.Width / iParentWidth;
				controlRights[index] = (double)(iParentWidth - c.Left - c.Width) / iParentWidth;

				controlTops[index] = (double)c.Top / iParentHeight;
				controlHeights[index] = (double)c.Height / iParentHeight;
				controlBottoms[index] = (double)(iParentHeight - c.Top - c.Height) / iParentHeight;
				index++;
			}
		}

		/// <summary>
		/// The event handler to resize all child controls.
		/// </summary>
		private void OnResize(object sender, System.EventArgs e)
		{
			Rectangle r = Bounds;


			//Test if the width or height changes.
			if (r.Height != m_prevBounds.Height ||
				r.Width != m_prevBounds.Width)
			{
				//test if the size is too small.
				if (r.Height < m_initBounds.Height)
				{
					// The form's initial bounds act as a minimum. A height below it is set back to
					// the initial height, and the same is done for width below.
					SetBounds(Bounds.Left, Bounds.Top,
						Bounds.Width, m_initBounds.Height,
						BoundsSpecified.Height);
				}
				if (r.Width < m_initBounds.Width)
				{
					SetBounds(Bounds.Left, Bounds.Top, m_initBounds.Width,
						Bounds.Height, BoundsSpecified.Width);
				}
				// Stored after any clamping, so the next event compares against the size that was
				// actually applied.
				m_prevBounds = Bounds;
				ResizeAllControls(ClientSize.Width, ClientSize.Height);
			}

		}//end of _OnResize ----------------

		/// <summary>
		/// Keyed by control Name, so a duplicate name makes Add throw in the constructor.
		/// </summary>
		SortedList m_Controls = new SortedList();
		public ApedCitationForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// This is captured after InitializeComponent, so the minimum size is the designer
			// size.
			m_initBounds = Bounds;
			m_prevBounds = m_initBounds;
			if ((Controls != null) && (Controls.Count > 0))
			{
				foreach (Control c in Controls)
				{
					IChildControl vc = new ChildControl(this, c);
					m_Controls.Add(c.Name, vc);
					// Only one level of nesting is registered. Controls nested deeper keep their
					// own layout.
					if (c != null && c.Controls.Count > 0)
						foreach (Control cc in c.Controls)
						{
							IChildControl vvc = new ChildControl(this, cc);
							m_Controls.Add(cc.Name, vvc);
						}

				}
			}
		}

		public ApedCitationForm(System.Collections.SortedList apedCitations, IApedDatabase apedDatabase)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			myApedCitations = apedCitations;
			myApedDatabase = apedDatabase;
			// The citations are handed to the control before the layout entries are built.
			apedCitationCtl1.SetCitations(myApedCitations, myApedDatabase);

			m_initBounds = Bounds;
			m_prevBounds = m_initBounds;
			if ((Controls != null) && (Controls.Count > 0))
			{
				foreach (Control c in Controls)
				{
					IChildControl vc = new ChildControl(this, c);
					m_Controls.Add(c.Name, vc);
					if (c != null && c.Controls.Count > 0)
						foreach (Control cc in c.Controls)
						{
							IChildControl vvc = new ChildControl(this, cc);
							m_Controls.Add(cc.Name, vvc);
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
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedCitationForm));
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.apedCitationCtl1 = new BelneLia.APED.Controls.ApedCitationCtl();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(251, 414);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(90, 25);
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Paint += new System.Windows.Forms.PaintEventHandler(this.buttonCancel_Paint);
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(146, 414);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(90, 25);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// apedCitationCtl1
			// 
			this.apedCitationCtl1.Location = new System.Drawing.Point(0, 3);
			this.apedCitationCtl1.Name = "apedCitationCtl1";
			this.apedCitationCtl1.Size = new System.Drawing.Size(358, 402);
			this.apedCitationCtl1.TabIndex = 3;
			// 
			// ApedCitationForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(360, 448);
			this.Controls.Add(this.apedCitationCtl1);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ApedCitationForm";
			this.Text = "Property Citation Form";
			this.Load += new System.EventHandler(this.ApedCitationForm_Load);
			this.Click += new System.EventHandler(this.ApedCitationForm_Click);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ApedCitationForm_Closing);
			this.Resize += new System.EventHandler(this.OnResize);
			this.ResumeLayout(false);

		}
		#endregion

		private void ApedCitationForm_Load(object sender, System.EventArgs e)
		{
			// Lays out the children once against the client size before the form is first shown.
			ResizeAllControls(ClientSize.Width, ClientSize.Height);
		}

		private void ApedCitationForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Refresh();
		}

		private void ApedCitationForm_Click(object sender, System.EventArgs e)
		{
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Only citations added in the dialog (bCitation Add) are removed. The list is the same
		/// SortedList the caller passed in, so the caller sees the removals after the dialog
		/// closes.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			if (myApedCitations != null)
			{
				if (myApedCitations.Count > 0)
				{
					ArrayList removeKeys = new ArrayList();
					// Keys are collected first because removing entries inside this index loop
					// would shift the later entries to lower indexes and skip some of them.
					for (int i = 0; i < myApedCitations.Count; i++)
					{
						IApedCitation myApedCitation = (IApedCitation)myApedCitations.GetByIndex(i);
						if (myApedCitation.bCitation == ApedChangeType.Add)
						{
							string  aKey = myApedCitations.GetKey(i).ToString();
							removeKeys.Add(aKey);
						}
					}

					foreach (string removeKey in removeKeys)
					{
						// Each key collected above is removed from the list.
						myApedCitations.Remove(removeKey);
					}

				}
			}

			// The dialog closes whether or not any citations were removed.
			Close();
		}

		private void buttonCancel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{

		}


	}
}
