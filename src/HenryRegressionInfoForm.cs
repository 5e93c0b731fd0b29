namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Shows the Henry regression information stored with a binary parameter value: the
	/// RegressionInputForm in its fixed HENRY layout.
	/// </summary>
	public class HenryRegressionInfoForm : RegressionInputForm
	{
		public HenryRegressionInfoForm()
			: base("HENRY", true)
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// HenryRegressionInfoForm
			// 
			this.Name = "HenryRegressionInfoForm";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>Databank, parameter, compounds i and j, and the stored information.</summary>
		public void SetData(IDatabank databank, string parameterName, string compoundI, string compoundJ, IApedHenryIpRegressHelpInfo info)
		{
			SetHENRYData(databank, parameterName, compoundI, compoundJ, info);
		}
	}
}
