using System.ComponentModel;
using System.Windows.Forms;

namespace BelneLia.APED.Controls.DatabaseWizard 
{
	/// <summary>
	/// Summary description for ApedCloneDatabasesCtl.
	/// </summary>
	public class ApedCloneDatabasesCtl : UserControl
	{

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent must run here, since it is the only place the component container is
		/// created.
		/// </summary>
		public ApedCloneDatabasesCtl()
		{
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only explicit disposal frees the container; from a finalizer, disposing is false and
			// contained objects are left alone.
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}

			// Called on every path so UserControl still releases its handle and child controls.
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion  
	}

	/// <summary>
	/// Summary description for ApedSynchronizeDatabanksCtl.
	/// </summary>
	public class ApedSynchronizeDatabanksCtl : UserControl
	{

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Same construction and disposal pattern as ApedCloneDatabasesCtl.
		/// </summary>
		public ApedSynchronizeDatabanksCtl()
		{
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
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
			components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
