/*
 * Copies a whole SQL Server database to another server and database by building and running a DTS
 * package. The constructors only store the provider type, the source and destination connection
 * details and, optionally, a package event sink. CopyEntireDatabase creates the package and adds
 * one step and one transfer-objects task, linked to each other by name. It advises the sink if
 * there is one, executes the package, then scans the steps for failures, returning true only when
 * no step failed. Other provider types return false without doing anything, and exceptions are
 * reported in a message box unless an abort has been flagged.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;

using DTS;

namespace BelneLia.APED.Controls
{
	public class CopyDatabaseClass
	{
		DatabaseProviderType DBType;
		string FromServer;
		string FromDBName;
		string FromLogin;
		string FromPassword;
		string ToServer;
		string ToDBName;
		string ToLogin;
		string ToPassword;

		DTS.Package2Class ContentPackage;
		DTS.Step2 DataMartStep;
		PackageEvents PES;

		public CopyDatabaseClass(DatabaseProviderType vDBType, string vFromServer, string vFromDBName, string vFromLogin, string vFromPassword,
														 string vToServer, string vToDBName, string vToLogin, string vToPassword)
		{
			DBType = vDBType;
			FromServer = vFromServer;
			FromDBName = vFromDBName;
			FromLogin = vFromLogin;
			FromPassword = vFromPassword;
			ToServer = vToServer;
			ToDBName = vToDBName;
			ToLogin = vToLogin;
			ToPassword = vToPassword;

			ContentPackage = null;
			DataMartStep = null;
		}
			
		/// <summary>
		/// Works like the first constructor but also keeps an event sink, which CopyEntireDatabase
		/// attaches to the package while it executes.
		/// </summary>
		public CopyDatabaseClass(DatabaseProviderType vDBType, string vFromServer, string vFromDBName, string vFromLogin, string vFromPassword,
													 string vToServer, string vToDBName, string vToLogin, string vToPassword, DTS.PackageEvents packageEventsSink)
		{
			DBType = vDBType;
			FromServer = vFromServer;
			FromDBName = vFromDBName;
			FromLogin = vFromLogin;
			FromPassword = vFromPassword;
			ToServer = vToServer;
			ToDBName = vToDBName;
			ToLogin = vToLogin;
			ToPassword = vToPassword;

			ContentPackage = null;
			DataMartStep = null;

			PES = packageEventsSink;
		}

		public bool CopyEntireDatabase()
		{
			if (DBType == DatabaseProviderType.Microsoft_SQLServer)
			{
				try
				{
					//Create the package

					ContentPackage = new DTS.Package2Class();

					//SetDataContentPackage
					SetDataContentPackage(ContentPackage);

					//Create data mart steps
					DataMartStep = SetDataMartStep();
					// SetDataMartStep and SetDataMartTask read ContentPackage, so the package must
					// be assigned before they run. Steps.New and Tasks.New only create the
					// objects, which are added to the package here.
					ContentPackage.Steps.Add(DataMartStep);

					//Create Transfer Object task to transfer all objects from source database to destination database
					DTS.Task myTransferObjectsTask = SetDataMartTask();
					// The task's name equals the step's TaskName, which is what makes this step
					// run this task.
					ContentPackage.Tasks.Add(myTransferObjectsTask);

					//set up to track if any error occurred in any steps in the package
					IConnectionPointContainer pConnectionPointContainer = (IConnectionPointContainer)ContentPackage;
					IConnectionPoint pConnectionPoint;
					// The sink is advised on the connection point found for this interface ID.
					// Without a sink nothing is attached, and the cookie stays 0.
					Guid guidPackageEventsInterface = new Guid("10020605-EB1C-11CF-AE6E-00AA004A34D5");
					pConnectionPointContainer.FindConnectionPoint(ref guidPackageEventsInterface, out pConnectionPoint);
					int iConnectionPointCookie = 0;
					if (PES != null)
					{
						pConnectionPoint.Advise(PES, out iConnectionPointCookie);
					}

					//execute the package
					ContentPackage.Execute();

					//unadvise
					if (PES != null)
					{
						// Detaches the sink with the cookie that Advise returned, once Execute has
						// returned.
						pConnectionPoint.Unadvise(iConnectionPointCookie);
					}

					// check if any error occurred during the process
					if (TraceError(ContentPackage))
					{
						// FailOnError is false, so a failing step does not stop the package; the
						// return value comes from the step results checked in TraceError.
						return false;
					}
					else
					{
						return true;
					}
				}

				catch(Exception exp)
				{
					// When ApedGlobal.bAbort is set, the exception is swallowed without a message,
					// but the result is still false.
					if (!ApedGlobal.bAbort)
					{
						MessageBox.Show(exp.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					return false;
				}
			}
			else
			{
				// Only Microsoft_SQLServer is handled; any other provider type does nothing and
				// reports failure.
				return false;
			}
		}

		/// <summary>
		/// Sets the package to run inside a read-committed transaction that commits automatically,
		/// with logging to the NT event log and to SQL Server turned off.
		/// </summary>
		void SetDataContentPackage(DTS.Package2Class dataContentPackage)
		{
			dataContentPackage.Name = "Copy Database Package";
			dataContentPackage.WriteCompletionStatusToNTEventLog = false;
			dataContentPackage.FailOnError = false;
			dataContentPackage.PackagePriorityClass = DTSPackagePriorityClass.DTSPriorityClass_Normal;
			// Allows up to four steps at once, though only one step is ever added.
			dataContentPackage.MaxConcurrentSteps = 4;
			dataContentPackage.LineageOptions = DTSLineageOptions.DTSLineage_None;
			dataContentPackage.UseTransaction = true;
			dataContentPackage.TransactionIsolationLevel = DTSIsolationLevel.DTSIsoLevel_ReadCommitted;
			dataContentPackage.AutoCommitTransaction = true;
			dataContentPackage.RepositoryMetadataOptions = DTSRepositoryMetadataOptions.DTSReposMetadata_Default;
			dataContentPackage.UseOLEDBServiceComponents = true;
			dataContentPackage.LogToSQLServer = false;
			dataContentPackage.LogServerFlags = DTSSQLServerStorageFlags.DTSSQLStgFlag_Default;
			dataContentPackage.FailPackageOnLogFailure = false;
			dataContentPackage.ExplicitGlobalVariables = false;
			dataContentPackage.PackageType = DTSPackageType.DTSPkgType_Default;
		}

		/// <summary>
		/// Creates the step from ContentPackage.Steps.New without adding it; the caller adds it.
		/// The step neither joins the package transaction nor commits or rolls back on its own.
		/// </summary>
		DTS.Step2 SetDataMartStep()
		{
			//Create steps
			DTS.Step2 dataMartStep = (DTS.Step2)ContentPackage.Steps.New();

			dataMartStep.Name = "DTSStep_DTSTransferObjectsTask_1";
			dataMartStep.Description = "Copy Database Step";
			dataMartStep.ExecutionStatus = DTSStepExecStatus.DTSStepExecStat_Waiting;
			// Must match the task name set in SetDataMartTask.
			dataMartStep.TaskName = "DTSTask_DTSTransferObjectsTask_1";
			dataMartStep.CommitSuccess = false;
			dataMartStep.RollbackFailure = false;
			dataMartStep.ScriptLanguage = "VBScript";
			dataMartStep.AddGlobalVariables = true;
			dataMartStep.RelativePriority = DTSStepRelativePriority.DTSStepRelativePriority_Normal;
			dataMartStep.CloseConnection = false;
			dataMartStep.ExecuteInMainThread = false;
			dataMartStep.IsPackageDSORowset = false;
			dataMartStep.JoinTransactionIfPresent = false;
			dataMartStep.DisableStep = false;
			
			return dataMartStep;
		}

		/// <summary>
		/// Builds the transfer-objects task that copies all objects, with their dependencies, from
		/// source to destination. It drops the destination objects first and replaces their data,
		/// and it does not copy logins or users.
		/// </summary>
		DTS.Task SetDataMartTask()
		{
			//Create the Transfer Objects Task
			DTS.Task myTransferObjectsTask = ContentPackage.Tasks.New("DTSTransferObjectsTask");
			DTS.TransferObjectsTask2 myTransferObjectsTaskProperties = (DTS.TransferObjectsTask2)myTransferObjectsTask.CustomTask;
		
			// Make the TransferObjectsTask
			myTransferObjectsTaskProperties.Name = "DTSTask_DTSTransferObjectsTask_1";
			myTransferObjectsTaskProperties.Description = "Copy Database Task";
			myTransferObjectsTaskProperties.SourceServer = FromServer;
			myTransferObjectsTaskProperties.SourceDatabase = FromDBName;
			// A null or empty login selects a trusted Windows connection and no password is
			// passed; otherwise the SQL login and password are used. The destination follows the
			// same rule below.
			if (String.IsNullOrEmpty(FromLogin))
			{
				myTransferObjectsTaskProperties.SourceUseTrustedConnection = true;
			}
			else
			{
				myTransferObjectsTaskProperties.SourceLogin = FromLogin;
				myTransferObjectsTaskProperties.SourcePassword = FromPassword;
				myTransferObjectsTaskProperties.SourceUseTrustedConnection = false;
			}
			myTransferObjectsTaskProperties.DestinationServer = ToServer;
			myTransferObjectsTaskProperties.DestinationDatabase = ToDBName;
			if (String.IsNullOrEmpty(ToLogin))
			{
				myTransferObjectsTaskProperties.DestinationUseTrustedConnection = true;
			}
			else
			{
				myTransferObjectsTaskProperties.DestinationLogin = ToLogin;
				myTransferObjectsTaskProperties.DestinationPassword = ToPassword;
				myTransferObjectsTaskProperties.DestinationUseTrustedConnection = false;
			}
			myTransferObjectsTaskProperties.ScriptFileDirectory = "";
			myTransferObjectsTaskProperties.CopyAllObjects = true;
			myTransferObjectsTaskProperties.IncludeDependencies = true;
			myTransferObjectsTaskProperties.IncludeLogins = false;
			myTransferObjectsTaskProperties.IncludeUsers = false;
			myTransferObjectsTaskProperties.DropDestinationObjectsFirst = true;
			myTransferObjectsTaskProperties.CopySchema = true;
			myTransferObjectsTaskProperties.CopyData = DTS.DTSTransfer_CopyDataOption.DTSTransfer_ReplaceData;
			myTransferObjectsTaskProperties.ScriptOption = unchecked((DTS.DTSTransfer_ScriptOption)(-2147061505));
			myTransferObjectsTaskProperties.ScriptOptionEx = (DTS.DTSTransfer_ScriptOptionEx)4112;
			myTransferObjectsTaskProperties.SourceTranslateChar = true;
			myTransferObjectsTaskProperties.DestTranslateChar = true;
			myTransferObjectsTaskProperties.DestUseTransaction = false;
			myTransferObjectsTaskProperties.UseCollation = false;
			return myTransferObjectsTask;
		}

		/// <summary>
		/// Walks the package's steps, which DTS numbers from 1 to Count, and for each failed step
		/// fetches its error details and shows them in a message box. Returns true if at least one
		/// step failed; with the single step built here, that means at most one box.
		/// </summary>
		bool TraceError(DTS.Package2 package)
		{
			// These starting values are passed by ref, and GetExecutionErrorInfo overwrites them
			// for each failed step.
			int lErrorCode = -1;
			string sErrorSource = "";
			string sErrorDescription = "";
			string sErrorHelpFile = "";
			int lErrorHelpContext = -1;
			string sIDOfInterfaceWithError = "";
			int StepCount;
			string UserMessage = "";

			bool bErrorOccurred = false;
			for(StepCount=1;StepCount <= package.Steps.Count;StepCount++)
			{
				if (package.Steps.Item(StepCount).ExecutionResult == DTS.DTSStepExecResult.DTSStepExecResult_Failure)
				{
					package.Steps.Item(StepCount).GetExecutionErrorInfo(ref lErrorCode,ref sErrorSource,ref sErrorDescription,ref sErrorHelpFile,ref lErrorHelpContext,ref sIDOfInterfaceWithError);
					UserMessage = UserMessage + "ErrorCode : " + lErrorCode + "\n";
					UserMessage = UserMessage + "ErrorSource : " + sErrorSource + "\n";
					UserMessage = UserMessage + "ErrorDescription : " + sErrorDescription + "\n";
					UserMessage = UserMessage + "ErrorHelpFile : " + sErrorHelpFile + "\n";
					UserMessage = UserMessage + "ErrorIDofInterfaceWithError : " + sIDOfInterfaceWithError + "\n";

					MessageBox.Show(UserMessage, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

					bErrorOccurred = true;
				}
			}

			return bErrorOccurred;
		}
	}

}
