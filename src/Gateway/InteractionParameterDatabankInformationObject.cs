using System;
using System.Collections;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Sundry-data entry kept for each databank holding interaction parameters, stored under the
	/// databank name: the parameters it holds with their vapour (EOS) and gamma models.
	/// </summary>
	public class InteractionParameterDatabankInformationObject : IDatabaseObject
	{
		private string myDatabankName;
		private ArrayList myParameterInfoList = new ArrayList();

		/// <summary>The second argument is not used.</summary>
		public InteractionParameterDatabankInformationObject(string databankName, object unused)
		{
			myDatabankName = databankName;
		}

		internal string DatabankName
		{
			get { return myDatabankName; }
		}

		/// <summary>GammaModelParameterInformation elements.</summary>
		public ArrayList ParameterInfoList
		{
			get { return myParameterInfoList; }
		}

		/// <summary>
		/// One parameter of the databank. Two entries are equal when their parameter names are,
		/// without case.
		/// </summary>
		public class GammaModelParameterInformation
		{
			public GammaModelParameterInformation()
			{
			}

			public string ParameterName { get; set; }
			public string VaporModelName { get; set; }
			public string GammaModelName { get; set; }

			public override bool Equals(object obj)
			{
				GammaModelParameterInformation other = obj as GammaModelParameterInformation;
				return other != null && string.Equals(ParameterName, other.ParameterName, StringComparison.OrdinalIgnoreCase);
			}

			public override int GetHashCode()
			{
				return ParameterName == null ? 0 : ParameterName.ToUpperInvariant().GetHashCode();
			}
		}
	}
}
