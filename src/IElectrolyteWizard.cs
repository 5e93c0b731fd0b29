using System;
using System.Runtime.InteropServices;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// COM-visible entry point for native callers; the raw pointers need unsafe code and stay owned
	/// by the caller.
	/// </summary>
	[ComVisible(true)]
	public interface IElectrolyteWizard
	{
		/// <summary>
		/// Initializes the Electrolyte Wizard management class. To be called following creation of the Electrolyte Wizard 
		/// management class.
		/// </summary>
		/// <param name="appPwd">Passphrase of the APED application.</param>
		unsafe void Initialize(char* appPwd);

		/// <summary>
		/// Launches the Electrolyte Wizard, using the provided lists as input.
		/// </summary>
		/// <param name="rxnDatabankList">List of reaction databanks loaded in the calling component.</param>
		/// <param name="rxnDbankCount">Number of databanks in the list.</param>
		/// <param name="compoundList">List of compounds as strings in the calling component.</param>
		/// <param name="compCount">Number of compounds in the list.</param>
		/// <param name="identifierType">Type of identifier for the components provided: "AspenPlus", "Mixed", "ApparentSpecies", or "TrueSpecies".</param>
		/// <param name="callBackFnPtr">Function pointer to the calling component's update reaction/electrolyte flag function.</param>
		/// <param name="rxnDetailsFnPtr">Function pointer to the calling component's update reaction details function.</param>
		/// <returns>Number that reflects the outcome of the Electrolyte Wizard session.</returns>
		unsafe int LaunchElectrolyteWizard(char** rxnDatabankList, int rxnDbankCount, char** compoundList, int compCount, 
			char* identifierType, int* callBackFnPtr, int* rxnDetailsFnPtr, int* henryCompFnPtr);
	}
}
