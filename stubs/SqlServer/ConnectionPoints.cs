// Stands in for the COM connection points through which the SQL-DMO and DTS objects call their event sinks.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace SqlServerStandIn
{
	/// <summary>
	/// Calls an event handler or sink on the thread that owns it (a control made on the UI thread), as the Windows
	/// message queue would; Mono's controls must not be drawn from two threads. Other owners are called directly.
	/// </summary>
	internal static class OwnerThread
	{
		internal static void Call(object owner, Action call)
		{
			System.ComponentModel.ISynchronizeInvoke control = owner as System.ComponentModel.ISynchronizeInvoke;
			if (control != null && control.InvokeRequired) control.Invoke(call, null);
			else call();
		}
	}

	/// <summary>An object with one connection point (one sink interface) whose advised sinks it calls synchronously.</summary>
	public abstract class EventSourceObject : IConnectionPointContainer
	{
		const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200);
		const int CONNECT_E_CANNOTCONNECT = unchecked((int)0x80040202);
		const int E_NOTIMPL = unchecked((int)0x80004001);
		readonly Point myPoint;

		/// <summary>Declares the sink interface and its IID.</summary>
		protected EventSourceObject(Guid iid, Type sinkType)
		{
			myPoint = new Point(this, iid, sinkType);
		}

		/// <summary>Finds the connection point of the sink interface IID.</summary>
		public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
		{
			if (riid != myPoint.Iid) throw new COMException("No connection point for " + riid, CONNECT_E_NOCONNECTION);
			ppCP = myPoint;
		}

		/// <summary>Not supported by these objects (E_NOTIMPL).</summary>
		public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
		{
			throw new COMException("EnumConnectionPoints", E_NOTIMPL);
		}

		/// <summary>Calls every advised sink; a sink's failure does not stop the source (as with COM).</summary>
		protected void Raise<T>(Action<T> call) where T : class
		{
			foreach (object sink in myPoint.Sinks())
			{
				T t = sink as T;
				if (t == null) continue;
				try { OwnerThread.Call(t, () => call(t)); }
				catch (System.Threading.ThreadAbortException) { throw; }
				catch (Exception) { }
			}
		}

		sealed class Point : IConnectionPoint
		{
			readonly EventSourceObject myOwner;
			readonly Type mySinkType;
			readonly Dictionary<int, object> mySinks = new Dictionary<int, object>();
			int myNextCookie = 1;
			public readonly Guid Iid;

			public Point(EventSourceObject owner, Guid iid, Type sinkType) { myOwner = owner; Iid = iid; mySinkType = sinkType; }

			public List<object> Sinks() { lock (mySinks) return new List<object>(mySinks.Values); }

			public void GetConnectionInterface(out Guid pIID) { pIID = Iid; }

			public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { ppCPC = myOwner; }

			/// <summary>Keeps the sink; a null sink is accepted and receives nothing.</summary>
			public void Advise(object pUnkSink, out int pdwCookie)
			{
				if (pUnkSink != null && !mySinkType.IsInstanceOfType(pUnkSink))
					throw new COMException("The sink does not implement " + mySinkType.Name, CONNECT_E_CANNOTCONNECT);
				lock (mySinks)
				{
					pdwCookie = myNextCookie++;
					if (pUnkSink != null) mySinks[pdwCookie] = pUnkSink;
				}
			}

			public void Unadvise(int dwCookie)
			{
				lock (mySinks)
					if (!mySinks.Remove(dwCookie) && dwCookie >= myNextCookie)
						throw new COMException("Unknown cookie", CONNECT_E_NOCONNECTION);
			}

			/// <summary>Not supported by these objects (E_NOTIMPL).</summary>
			public void EnumConnections(out IEnumConnections ppEnum)
			{
				throw new COMException("EnumConnections", E_NOTIMPL);
			}
		}
	}
}
