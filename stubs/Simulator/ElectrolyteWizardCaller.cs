// Stands in for the native process simulator (host) that calls the electrolyte wizard through its
// COM interface with raw pointers: it passes ANSI strings, string arrays and the native function
// pointers of its three callbacks (stubs/Native/simcallbacks.c, libsimcallbacks.so), and prints
// what each callback receives.
using System;
using System.IO;
using System.Runtime.InteropServices;
using BelneLia.APED.Controls;

namespace SimulatorStandIn
{
	/// <summary>
	/// Calls IElectrolyteWizard.Initialize and LaunchElectrolyteWizard as the native host does. The
	/// wizard is modal; the callbacks run when it is closed with OK, and each writes one line:
	/// "compound: ALIAS", "henry: ALIAS", "reaction: TYPE basis=... A + 2 B -> ... lnK: A B C D".
	/// </summary>
	public static class ElectrolyteWizardCaller
	{
		private delegate int AliasCallback(IntPtr alias);
		private delegate int ReactionCallback(IntPtr type, IntPtr basis, IntPtr compListSize, IntPtr compAliases, IntPtr stoicCoeffs, IntPtr eqConsts);

		private delegate void SetHandlers(AliasCallback compound, AliasCallback henry, ReactionCallback reaction, out IntPtr compoundFn, out IntPtr reactionFn, out IntPtr henryFn);

		[DllImport("libdl.so.2")]
		private static extern IntPtr dlopen(string file, int mode);

		[DllImport("libdl.so.2")]
		private static extern IntPtr dlsym(IntPtr handle, string name);

		/// <summary>
		/// sim_set_handlers of libsimcallbacks.so, whose native callbacks forward to the handlers. The
		/// wizard needs native pointers: Mono turns a pointer made from a managed delegate back into
		/// that delegate, which fails the wizard's cast. The library is loaded from beside this
		/// assembly's original file, since a test runner may run a shadow copy of it.
		/// </summary>
		private static SetHandlers LoadCallbacks()
		{
			string path = Path.Combine(Path.GetDirectoryName(new Uri(typeof(ElectrolyteWizardCaller).Assembly.CodeBase).LocalPath), "libsimcallbacks.so");
			IntPtr library = dlopen(path, 2);
			if (library == IntPtr.Zero)
				throw new DllNotFoundException(path);
			return (SetHandlers)Marshal.GetDelegateForFunctionPointer(dlsym(library, "sim_set_handlers"), typeof(SetHandlers));
		}

		/// <summary>
		/// rxnDatabanks are "database.databank" names of databases in the default configuration;
		/// identifierType is one of the types IElectrolyteWizard names. Returns the wizard's result.
		/// </summary>
		public static unsafe int Run(string appPwd, string[] rxnDatabanks, string[] compounds, string identifierType, TextWriter output)
		{
			AliasCallback compound = delegate(IntPtr alias) { output.WriteLine("compound: " + Marshal.PtrToStringAnsi(alias)); return 0; };
			AliasCallback henry = delegate(IntPtr alias) { output.WriteLine("henry: " + Marshal.PtrToStringAnsi(alias)); return 0; };
			ReactionCallback reaction = delegate(IntPtr type, IntPtr basis, IntPtr size, IntPtr aliases, IntPtr coeffs, IntPtr eqConsts)
			{
				int n = Marshal.ReadInt32(size);
				double[] stoic = new double[n];
				Marshal.Copy(coeffs, stoic, 0, n);
				string left = "", right = "";
				for (int i = 0; i < n; i++)
				{
					string term = (Math.Abs(stoic[i]) == 1 ? "" : Math.Abs(stoic[i]) + " ") + Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(aliases, i * IntPtr.Size));
					if (stoic[i] < 0)
						left += (left == "" ? "" : " + ") + term;
					else
						right += (right == "" ? "" : " + ") + term;
				}
				// The host knows the constants as ln K = A + B/T + C lnT + D T; none are sent for some reactions.
				string k = "";
				if (eqConsts != IntPtr.Zero)
				{
					double[] abcd = new double[4];
					Marshal.Copy(eqConsts, abcd, 0, 4);
					k = " lnK: " + string.Join(" ", Array.ConvertAll(abcd, d => d.ToString(System.Globalization.CultureInfo.InvariantCulture)));
				}
				output.WriteLine("reaction: " + Marshal.PtrToStringAnsi(type) + " basis=" + Marshal.PtrToStringAnsi(basis) + " " + left + " <-> " + right + k);
				return 0;
			};

			IntPtr compoundFn, reactionFn, henryFn;
			SetHandlers sim_set_handlers = LoadCallbacks();
			sim_set_handlers(compound, henry, reaction, out compoundFn, out reactionFn, out henryFn);
			IntPtr pwd = Marshal.StringToHGlobalAnsi(appPwd);
			IntPtr idType = Marshal.StringToHGlobalAnsi(identifierType);
			IntPtr banks = AnsiArray(rxnDatabanks), comps = AnsiArray(compounds);
			try
			{
				IElectrolyteWizard wizard = new ElecWizardLauncher();
				wizard.Initialize((char*)pwd);
				int result = wizard.LaunchElectrolyteWizard((char**)banks, rxnDatabanks.Length, (char**)comps, compounds.Length, (char*)idType,
					(int*)compoundFn, (int*)reactionFn, (int*)henryFn);
				output.WriteLine("LaunchElectrolyteWizard returned " + result);
				return result;
			}
			finally
			{
				// The handlers must stay alive until the wizard has returned.
				IntPtr unused;
				sim_set_handlers(null, null, null, out unused, out unused, out unused);
				GC.KeepAlive(compound);
				GC.KeepAlive(henry);
				GC.KeepAlive(reaction);
				FreeAnsiArray(banks, rxnDatabanks.Length);
				FreeAnsiArray(comps, compounds.Length);
				Marshal.FreeHGlobal(pwd);
				Marshal.FreeHGlobal(idType);
			}
		}

		private static IntPtr AnsiArray(string[] items)
		{
			IntPtr array = Marshal.AllocHGlobal(Math.Max(1, items.Length) * IntPtr.Size);
			for (int i = 0; i < items.Length; i++)
				Marshal.WriteIntPtr(array, i * IntPtr.Size, Marshal.StringToHGlobalAnsi(items[i]));
			return array;
		}

		private static void FreeAnsiArray(IntPtr array, int count)
		{
			for (int i = 0; i < count; i++)
				Marshal.FreeHGlobal(Marshal.ReadIntPtr(array, i * IntPtr.Size));
			Marshal.FreeHGlobal(array);
		}
	}
}
