/*
 * Describes a dialog that exposes the databank, find-compound, two NIST data and tab controls, and
 * the same four events the tab control declares. It is initialized from a database or a config
 * file and shown with LaunchDialog or the NIST launch calls. The Push methods hand it values such
 * as citations, TDE reevaluation points, fitted values and consistency-test results.
 */
using System.Collections;
using BelneLia.APED.Controls;

namespace BelneLia.APED.Controls
{
	public interface IDbankCompoundDialogBox
	{
		event DbankFindTabDialogCloseEventHandler ClosedTabDialog;
		event FindCompoundChangeEventHandler CompoundsAdded;
		event NISTDataButtonClickedEventHandler ButtonClicked;

		IDatabankSpecCtl DatabankSpecificationsControl { get; }
		IFindCompoundCtl FindCompoundControl { get; }
		IApedNISTDataCtl ApedNISTDataControl { get; }
		IApedNISTMixDataCtl ApedNISTMixDataControl { get; }
		IDbankFindTabDialogCtl TabDialogControl { get; }
        event DatabankSpecChangeEventHandler DatabanksChanged;

        /// <summary>
        /// The owner is a raw window handle passed as IntPtr, not a Control.
        /// </summary>
        void SetOwnerHandle(System.IntPtr iOwnerHandle);

		void InitializeFromIDatabase(BelneLia.APED.Controls.IDatabase dbase);
		void InitializeFromDefaultConfigFile();
		void InitializeFromNamedConfigFile(string fileName);
		void LaunchDialog(Control_Type controlType, bool bModal);

		void PushParaCitation(string desPara, string citationIndex, string citation);
		void PushParaReeval(int TDERevalTpoint, ArrayList reevalx, ArrayList reevaly);
		/// <summary>
		/// The four ArrayLists are untyped, and numExpMix is passed separately from their Count.
		/// </summary>
		void PushParaFitting(int Fitting, string desProp, int numExpMix, System.Collections.ArrayList CalValue, System.Collections.ArrayList CalX1, System.Collections.ArrayList CalTemp, System.Collections.ArrayList CalPres);
		/// <summary>
		/// t0VLEQuality arrives as a single double, and the four t-lists as ArrayLists, matching
		/// the same-named members of IApedNISTMixPropValue.
		/// </summary>
		void PushPropConsistencyTestBack(string desProp, double t0VLEQuality, System.Collections.ArrayList t1Herington, System.Collections.ArrayList t2VanNess, System.Collections.ArrayList t3Point, ArrayList t4Infinite);
		void PushPropDRSDefaultPropertyBack(string DRSDefaultProperty);
		void ApedTEDResultFormResize(double x, double y);

		void LaunchNISTDialog();
		void LaunchNISTMixDialog();
		void OnCloseTDEDialog();
	}
}
