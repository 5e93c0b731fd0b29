namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Shows the VLE regression information stored with a binary parameter value: the
	/// RegressionInputForm in its fixed VLE layout.
	/// </summary>
	public class VLERegressionInfoForm : RegressionInputForm
	{
		public VLERegressionInfoForm()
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
			// VLERegressionInfoForm
			// 
			this.Name = "VLERegressionInfoForm";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>Databank, parameter, compounds i and j, and the stored information.</summary>
		public void SetData(IDatabank databank, string parameterName, string compoundI, string compoundJ, IApedVleIpRegressHelpInfo info)
		{
			SetVLEData(databank, parameterName, compoundI, compoundJ, info);
		}
	}
}
