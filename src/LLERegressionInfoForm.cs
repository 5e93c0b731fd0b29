namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Shows the LLE regression information stored with a binary parameter value: the
	/// RegressionInputForm in its fixed LLE layout.
	/// </summary>
	public class LLERegressionInfoForm : RegressionInputForm
	{
		public LLERegressionInfoForm()
			: base("LLE", true)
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
			// LLERegressionInfoForm
			// 
			this.Name = "LLERegressionInfoForm";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>Databank, parameter, compounds i and j, and the stored information.</summary>
		public void SetData(IDatabank databank, string parameterName, string compoundI, string compoundJ, IApedLleIpRegressHelpInfo info)
		{
			SetLLEData(databank, parameterName, compoundI, compoundJ, info);
		}
	}
}
