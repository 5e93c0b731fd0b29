// Stands in for DTS (namespace DTS, the COM interop of Data Transformation Services packages): a package whose
// steps run Transfer Objects tasks, copying a whole database through SqlServerStandIn.ApedServerHost and calling
// the PackageEvents sinks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using SqlServerStandIn;

namespace DTS
{
	/// <summary>
	/// Imitates a DTS package whose steps can only run Transfer Objects tasks, copying a whole
	/// database through ApedServerHost and reporting to PackageEvents sinks; each enum holds just
	/// the members the calling code uses, unlike the library's fuller enumerations.
	/// </summary>
	public enum DTSPackagePriorityClass { DTSPriorityClass_Normal = 2 }
	public enum DTSLineageOptions { DTSLineage_None = 0 }
	public enum DTSIsolationLevel { DTSIsoLevel_ReadCommitted = 0x1000 }
	public enum DTSRepositoryMetadataOptions { DTSReposMetadata_Default = 0 }
	public enum DTSSQLServerStorageFlags { DTSSQLStgFlag_Default = 0 }
	public enum DTSPackageType { DTSPkgType_Default = 0 }
	public enum DTSStepExecStatus { DTSStepExecStat_Waiting = 1, DTSStepExecStat_InProgress = 2, DTSStepExecStat_Completed = 4 }
	public enum DTSStepRelativePriority { DTSStepRelativePriority_Normal = 3 }
	public enum DTSStepExecResult { DTSStepExecResult_Success = 0, DTSStepExecResult_Failure = 1 }
	public enum DTSTransfer_CopyDataOption { DTSTransfer_ReplaceData = 1 }
	public enum DTSTransfer_ScriptOption { }
	public enum DTSTransfer_ScriptOptionEx { }

	/// <summary>Event sink of a package (IID 10020605-EB1C-11CF-AE6E-00AA004A34D5).</summary>
	public interface PackageEvents
	{
		void OnStart(string EventSource);
		void OnProgress(string EventSource, string ProgressDescription, int PercentComplete, int ProgressCountLow, int ProgressCountHigh);
		void OnError(string EventSource, int ErrorCode, string Source, string Description, string HelpFile, int HelpContext, string IDofInterfaceWithError, ref bool pbCancel);
		void OnFinish(string EventSource);
		void OnQueryCancel(string EventSource, ref bool pbCancel);
	}

	/// <summary>Marker of DTS objects.</summary>
	public interface IDTSStdObject { }

	public interface Package
	{
		Steps Steps { get; }
		Tasks Tasks { get; }
		void Execute();
	}

	public interface Package2 : Package { }

	/// <summary>A package: its steps run the task named by their TaskName; sinks get OnStart, OnProgress, OnError, OnFinish.</summary>
	public class Package2Class : EventSourceObject, Package2
	{
		const int E_FAIL = unchecked((int)0x80004005);

		public Package2Class() : base(new Guid("10020605-EB1C-11CF-AE6E-00AA004A34D5"), typeof(PackageEvents))
		{
			Steps = new Steps();
			Tasks = new Tasks();
			PackagePriorityClass = DTSPackagePriorityClass.DTSPriorityClass_Normal;
			MaxConcurrentSteps = 4;
		}

		public string Name { get; set; }
		/// <summary>
		/// This option and the other package options down to PackageType are only stored: no
		/// event-log entry, SQL Server log, transaction or isolation level follows from them, as it
		/// would in DTS.
		/// </summary>
		public bool WriteCompletionStatusToNTEventLog { get; set; }
		/// <summary>True: Execute throws when a step failed.</summary>
		public bool FailOnError { get; set; }
		public DTSPackagePriorityClass PackagePriorityClass { get; set; }
		public int MaxConcurrentSteps { get; set; }
		public DTSLineageOptions LineageOptions { get; set; }
		public bool UseTransaction { get; set; }
		public DTSIsolationLevel TransactionIsolationLevel { get; set; }
		public bool AutoCommitTransaction { get; set; }
		public DTSRepositoryMetadataOptions RepositoryMetadataOptions { get; set; }
		public bool UseOLEDBServiceComponents { get; set; }
		public bool LogToSQLServer { get; set; }
		public DTSSQLServerStorageFlags LogServerFlags { get; set; }
		public bool FailPackageOnLogFailure { get; set; }
		public bool ExplicitGlobalVariables { get; set; }
		public DTSPackageType PackageType { get; set; }
		public Steps Steps { get; private set; }
		public Tasks Tasks { get; private set; }

		/// <summary>Runs the enabled steps one after another, on the caller's thread.</summary>
		public void Execute()
		{
			string failed = null;
			// MaxConcurrentSteps is ignored and there are no precedence constraints, so the steps
			// run one at a time in the order they were added, whereas DTS runs ready steps in
			// parallel up to that limit.
			foreach (StepObject step in Steps.All.Where(s => !s.DisableStep))
			{
				string source = step.Name;
				step.ExecutionStatus = DTSStepExecStatus.DTSStepExecStat_InProgress;
				Raise<PackageEvents>(e => e.OnStart(source));
				try
				{
					TaskObject task = Tasks.All.FirstOrDefault(t => t.CustomTask.Name == step.TaskName);
					if (task == null) throw new Exception("Task '" + step.TaskName + "' was not found.");
					task.Run(this, source);
					step.ExecutionResult = DTSStepExecResult.DTSStepExecResult_Success;
				}
				catch (System.Threading.ThreadAbortException) { throw; }
				catch (Exception ex)
				{
					step.ExecutionResult = DTSStepExecResult.DTSStepExecResult_Failure;
					step.Error = new object[] { E_FAIL, "Microsoft Data Transformation Services (DTS) Package", ex.Message };
					bool cancel = false;
					// A pbCancel set by a sink in OnError is discarded here and the next step
					// still runs, unlike DTS, where cancelling from OnError stops the package.
					Raise<PackageEvents>(e => e.OnError(source, E_FAIL, "Microsoft Data Transformation Services (DTS) Package", ex.Message, "", 0, "", ref cancel));
					failed = failed ?? source;
				}
				step.ExecutionStatus = DTSStepExecStatus.DTSStepExecStat_Completed;
				Raise<PackageEvents>(e => e.OnFinish(source));
			}
			if (FailOnError && failed != null) throw new COMException("Package failed because Step '" + failed + "' failed.", E_FAIL);
		}

		/// <summary>Reports progress to the sinks and asks them whether to cancel.</summary>
		internal void Progress(string source, string text, long rows, int percent)
		{
			Raise<PackageEvents>(e => e.OnProgress(source, text, Math.Max(0, Math.Min(100, percent)), (int)rows, (int)(rows >> 32)));
			bool cancel = false;
			Raise<PackageEvents>(e => { bool c = false; e.OnQueryCancel(source, ref c); cancel |= c; });
			if (cancel) throw new Exception("The execution of step '" + source + "' was cancelled.");
		}
	}

	/// <summary>The steps of a package, 1-based.</summary>
	public class Steps
	{
		internal readonly List<StepObject> All = new List<StepObject>();

		internal Steps() { }

		public Step New() { return new StepObject(); }

		public void Add(Step oStep) { All.Add((StepObject)oStep); }

		public int Count { get { return All.Count; } }

		public Step Item(object Index)
		{
			if (Index is string) return All.First(s => s.Name == (string)Index);
			return All[Convert.ToInt32(Index) - 1];
		}
	}

	public interface Step
	{
		DTSStepExecResult ExecutionResult { get; }
		void GetExecutionErrorInfo(ref int pErrorCode, ref string pbstrSource, ref string pbstrDescription, ref string pbstrHelpFile, ref int pHelpContext, ref string pbstrIDofInterfaceWithError);
	}

	public interface Step2 : Step
	{
		string Name { get; set; }
		string Description { get; set; }
		DTSStepExecStatus ExecutionStatus { get; set; }
		string TaskName { get; set; }
		bool CommitSuccess { get; set; }
		bool RollbackFailure { get; set; }
		string ScriptLanguage { get; set; }
		bool AddGlobalVariables { get; set; }
		DTSStepRelativePriority RelativePriority { get; set; }
		bool CloseConnection { get; set; }
		bool ExecuteInMainThread { get; set; }
		bool IsPackageDSORowset { get; set; }
		bool JoinTransactionIfPresent { get; set; }
		bool DisableStep { get; set; }
	}

	sealed class StepObject : Step2
	{
		internal object[] Error;
		public string Name { get; set; }
		public string Description { get; set; }
		public DTSStepExecStatus ExecutionStatus { get; set; }
		public string TaskName { get; set; }
		public bool CommitSuccess { get; set; }
		public bool RollbackFailure { get; set; }
		public string ScriptLanguage { get; set; }
		public bool AddGlobalVariables { get; set; }
		public DTSStepRelativePriority RelativePriority { get; set; }
		public bool CloseConnection { get; set; }
		public bool ExecuteInMainThread { get; set; }
		public bool IsPackageDSORowset { get; set; }
		public bool JoinTransactionIfPresent { get; set; }
		public bool DisableStep { get; set; }
		public DTSStepExecResult ExecutionResult { get; set; }

		/// <summary>The error of a failed run (code, source, description); the rest stays empty.</summary>
		public void GetExecutionErrorInfo(ref int pErrorCode, ref string pbstrSource, ref string pbstrDescription, ref string pbstrHelpFile, ref int pHelpContext, ref string pbstrIDofInterfaceWithError)
		{
			if (Error == null) return;
			pErrorCode = (int)Error[0];
			pbstrSource = (string)Error[1];
			pbstrDescription = (string)Error[2];
			pbstrHelpFile = "";
			pHelpContext = 0;
			pbstrIDofInterfaceWithError = "";
		}
	}

	/// <summary>The tasks of a package.</summary>
	public class Tasks
	{
		internal readonly List<TaskObject> All = new List<TaskObject>();

		internal Tasks() { }

		/// <summary>A new task of a class; only "DTSTransferObjectsTask" is installed here.</summary>
		public Task New(string ClassName)
		{
			if (ClassName != "DTSTransferObjectsTask") throw new COMException("Class '" + ClassName + "' is not registered.", unchecked((int)0x80040154));
			return new TaskObject();
		}

		public void Add(Task oTask) { All.Add((TaskObject)oTask); }
	}

	public interface Task
	{
		CustomTask CustomTask { get; }
	}

	sealed class TaskObject : Task
	{
		readonly TransferObjectsTask myTask = new TransferObjectsTask();

		public CustomTask CustomTask { get { return myTask; } }

		internal void Run(Package2Class package, string source) { myTask.Run(package, source); }
	}

	public interface CustomTask
	{
		string Name { get; set; }
		string Description { get; set; }
	}

	public interface TransferObjectsTask2 : CustomTask
	{
		string SourceServer { get; set; }
		string SourceDatabase { get; set; }
		bool SourceUseTrustedConnection { get; set; }
		string SourceLogin { get; set; }
		string SourcePassword { get; set; }
		string DestinationServer { get; set; }
		string DestinationDatabase { get; set; }
		bool DestinationUseTrustedConnection { get; set; }
		string DestinationLogin { get; set; }
		string DestinationPassword { get; set; }
		string ScriptFileDirectory { get; set; }
		bool CopyAllObjects { get; set; }
		bool IncludeDependencies { get; set; }
		bool IncludeLogins { get; set; }
		bool IncludeUsers { get; set; }
		bool DropDestinationObjectsFirst { get; set; }
		bool CopySchema { get; set; }
		DTSTransfer_CopyDataOption CopyData { get; set; }
		DTSTransfer_ScriptOption ScriptOption { get; set; }
		DTSTransfer_ScriptOptionEx ScriptOptionEx { get; set; }
		bool SourceTranslateChar { get; set; }
		bool DestTranslateChar { get; set; }
		bool DestUseTransaction { get; set; }
		bool UseCollation { get; set; }
	}

	/// <summary>Copies all objects and data of the source database into the destination (logins and users stay).</summary>
	sealed class TransferObjectsTask : TransferObjectsTask2
	{
		public string Name { get; set; }
		public string Description { get; set; }
		public string SourceServer { get; set; }
		public string SourceDatabase { get; set; }
		public bool SourceUseTrustedConnection { get; set; }
		public string SourceLogin { get; set; }
		public string SourcePassword { get; set; }
		public string DestinationServer { get; set; }
		public string DestinationDatabase { get; set; }
		public bool DestinationUseTrustedConnection { get; set; }
		public string DestinationLogin { get; set; }
		public string DestinationPassword { get; set; }
		public string ScriptFileDirectory { get; set; }
		public bool CopyAllObjects { get; set; }
		public bool IncludeDependencies { get; set; }
		public bool IncludeLogins { get; set; }
		public bool IncludeUsers { get; set; }
		public bool DropDestinationObjectsFirst { get; set; }
		public bool CopySchema { get; set; }
		public DTSTransfer_CopyDataOption CopyData { get; set; }
		public DTSTransfer_ScriptOption ScriptOption { get; set; }
		public DTSTransfer_ScriptOptionEx ScriptOptionEx { get; set; }
		public bool SourceTranslateChar { get; set; }
		public bool DestTranslateChar { get; set; }
		public bool DestUseTransaction { get; set; }
		public bool UseCollation { get; set; }

		internal void Run(Package2Class package, string source)
		{
			// Selective transfers, keeping the destination's objects or appending data are all
			// refused here, though the DTS task supports them; IncludeLogins, IncludeUsers, the
			// script options and the translate and collation flags are ignored.
			if (!CopyAllObjects || !CopySchema || !DropDestinationObjectsFirst || CopyData != DTSTransfer_CopyDataOption.DTSTransfer_ReplaceData)
				throw new Exception("Only the transfer of all objects, replacing the destination's objects and data, is supported.");
			ApedServerHost.CopyDatabase(SourceServer, SourceDatabase, SourceUseTrustedConnection ? "" : SourceLogin, SourceUseTrustedConnection ? "" : SourcePassword,
				DestinationServer, DestinationDatabase, DestinationUseTrustedConnection ? "" : DestinationLogin, DestinationUseTrustedConnection ? "" : DestinationPassword,
				(text, rows, pct) => package.Progress(source, text, rows, pct));
		}
	}
}
