namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Shows the regression information that a NIST data regression stored with a binary
	/// parameter value. It is held as VLE information (units, limits, sigma and deviations), so
	/// this is RegressionInputForm in its fixed VLE layout under a NIST title.
	/// </summary>
	public class NISTRegressionInfoForm : RegressionInputForm
	{
		public NISTRegressionInfoForm()
			: base("VLE", true)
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
			// NISTRegressionInfoForm
			// 
			this.Name = "NISTRegressionInfoForm";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>Databank, parameter, compounds i and j, and the stored information.</summary>
		public void SetData(IDatabank databank, string parameterName, string compoundI, string compoundJ, object info)
		{
			SetVLEData(databank, parameterName, compoundI, compoundJ, info as IApedVleIpRegressHelpInfo);
			this.Text = "NIST Regression information: " + parameterName + " - " + compoundI + ", " + compoundJ;
		}
	}
}
