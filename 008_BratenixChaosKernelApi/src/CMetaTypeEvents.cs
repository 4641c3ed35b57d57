/*
 * Relays metatype change notifications to every live instance of CMetaTypeEvents. Each instance
 * adds a weak reference to itself to a static list when it is constructed. A static Fire method
 * walks that list through Listeners, stores the affected metatype in each listener that is not
 * quiet, and then raises that listener's matching parameterless event if anything has subscribed.
 * Handlers learn which metatype changed by calling GetMetatype on the instance that raised the
 * event. DisableAll silences every Fire method until EnableAll is called, Quiet silences a single
 * instance, and exceptions inside a Fire method are logged rather than passed to the caller.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
	/// <summary>
	/// The class is exposed to COM with an automatically generated dual class interface and with
	/// _IMetaTypeEvents as its event source interface. Deriving from MarshalByRefObject lets other
	/// application domains hold a proxy to an instance rather than a copy.
	/// </summary>
	[ComSourceInterfaces(typeof(_IMetaTypeEvents))]
	[Guid("AB3E8BFA-D431-4E73-A18A-E154D466601C")]
	[ProgId("Bratenix.ChaosKernel.Api.CMetaTypeEvents")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	public class CMetaTypeEvents : MarshalByRefObject
	{
		/// <summary>
		/// Sequence number taken from nInstanceCount right after the constructor increments it, so
		/// the first instance gets 1, the second gets 2, and so on.
		/// </summary>
		private int mMyInstanceNumber;

		/// <summary>
		/// Holds the metatype from the most recent Fire call that reached this instance. It stays
		/// null until the first such call.
		/// </summary>
		private IMetaType mMetatype;

		/// <summary>
		/// When true, every Fire method skips this instance entirely, so its handler does not run
		/// and mMetatype keeps its previous value. It starts false.
		/// </summary>
		private bool mQuiet;

		/// <summary>
		/// Each new instance registers itself in AllDocEvents, which makes it a listener for every
		/// Fire method. The list holds it weakly, so an instance that nobody references any more
		/// is collected and its entry dropped.
		/// </summary>
		public CMetaTypeEvents()
		{
			try
			{
				CMetaTypeEvents.nInstanceCount++;
				this.mMyInstanceNumber = CMetaTypeEvents.nInstanceCount;
				// Only a weak reference is stored, so registering does not keep the instance
				// alive; it is notified only while something else still references it.
				CMetaTypeEvents.AllDocEvents.Add(new WeakReference<CMetaTypeEvents>(this));
			}
			catch (Exception ex)
			{
				// A failure here is only logged, so the constructor still returns an instance,
				// which may then be missing from AllDocEvents and receive no events.
				eLogType logType = eLogType.Exception;
				string message = EncodedStrings.Get(1804516387) + ex.Message;
				CLogToFile.Write(in logType, in message);
			}
		}

		/// <summary>
		/// Counts constructor calls for as long as the class is loaded. It is never decremented in
		/// this class, so it is not a count of live instances.
		/// </summary>
		private static int nInstanceCount = 0;

		/// <summary>
		/// Shared registry of listeners in registration order. Entries for collected instances stay
		/// in the list until the next enumeration of Listeners prunes them.
		/// </summary>
		private static List<WeakReference<CMetaTypeEvents>> AllDocEvents = new List<WeakReference<CMetaTypeEvents>>();

		/// <summary>
		/// The listeners of AllDocEvents in registration order, after the entries of collected
		/// instances are dropped; one collected during the loop comes back as null.
		/// </summary>
		private static IEnumerable<CMetaTypeEvents> Listeners()
		{
			// Because Listeners is an iterator, this pruning runs only when a Fire method's
			// foreach starts enumerating, not at the moment Listeners is called.
			CMetaTypeEvents.AllDocEvents.RemoveAll(entry => !entry.TryGetTarget(out CMetaTypeEvents alive));
			foreach (WeakReference<CMetaTypeEvents> entry in CMetaTypeEvents.AllDocEvents)
			{
				entry.TryGetTarget(out CMetaTypeEvents listener);
				yield return listener;
			}
		}

		/// <summary>
		/// Global switch that every Fire method checks first. While it is true, no instance is
		/// updated or notified, whatever its own Quiet value.
		/// </summary>
		private static bool mAllQuiet = false;

		/// <summary>
		/// Each private event pairs with the static Fire method of the same name stem. The events
		/// carry no arguments, so the metatype travels through mMetatype instead.
		/// </summary>
		private event MetaTypeAdded_Delegate OnMetaTypeAdded;

		private event MetaTypeDeleting_Delegate OnMetaTypeDeleting;

		private event MetaTypeChanged_Delegate OnMetaTypeChanged;

		private event TagChanged_Delegate OnTagChanged;

		private event DescriptionChanged_Delegate OnDescriptionChanged;

		private event DefaultValueChanged_Delegate OnDefaultValueChanged;

		private event EditMaskChanged_Delegate OnEditMaskChanged;

		private event DataTypeChanged_Delegate OnDataTypeChanged;

		private event EditTypeChanged_Delegate OnEditTypeChanged;

		private event MetaGroupChanged_Delegate OnMetaGroupChanged;

		private event LengthChanged_Delegate OnLengthChanged;

		private event XmlTagChanged_Delegate OnXmlTagChanged;

		private event RequiredChanged_Delegate OnRequiredChanged;

		private event VisibleChanged_Delegate OnVisibleChanged;

		private event ExportChanged_Delegate OnExportChanged;

		private event ViewMaskChanged_Delegate OnViewMaskChanged;

		private event DummyChange_Delegate OnDummyChanged;

		private event IsHistoryChanged_Delegate OnIsHistoryChanged;

		private event ExpiredChanged_Delegate OnExpiredChanged;

		private event ExtDocNamePartChanged_Delegate OnExtDocNamePartChanged;

		/// <summary>
		/// Per-instance counterpart of DisableAll and EnableAll. It is checked each time a Fire
		/// loop reaches this instance, so a handler that changes it on a later listener affects the
		/// same call.
		/// </summary>
		public bool Quiet
		{
			get
			{
				return this.mQuiet;
			}
			set
			{
				this.mQuiet = value;
			}
		}

		/// <summary>
		/// Nested calls are not counted: after two DisableAll calls, a single EnableAll turns
		/// notifications back on.
		/// </summary>
		public static void DisableAll()
		{
			CMetaTypeEvents.mAllQuiet = true;
		}

		public static void EnableAll()
		{
			CMetaTypeEvents.mAllQuiet = false;
		}

		/// <summary>
		/// Returns the metatype of the latest Fire call that reached this instance, whether or not
		/// a handler was subscribed. Call it from inside a handler to see which metatype the event
		/// refers to. Another Fire call made during the handler overwrites the value.
		/// </summary>
		public IMetaType GetMetatype()
		{
			return this.mMetatype;
		}

		/// <summary>
		/// Shared catch handler for the Fire methods. It writes the same EncodedStrings prefix as
		/// the constructor, followed only by the exception message, so the stack trace is not
		/// logged.
		/// </summary>
		private static void LogException(Exception ex)
		{
			eLogType logType = eLogType.Exception;
			string message = EncodedStrings.Get(1804516387) + ex.Message;
			CLogToFile.Write(in logType, in message);
		}

		/// <summary>
		/// Pattern for all twenty Fire methods, which differ only in the event they raise. A null
		/// MetaType is stored like any other value. An exception from any handler leaves the loop
		/// at once, so listeners later in the list miss that notification, and the exception is
		/// logged, not rethrown.
		/// </summary>
		public static void FireMetaTypeAdded(IMetaType MetaType)
		{
			try
			{
				if (CMetaTypeEvents.mAllQuiet)
				{
					return;
				}
				// Listeners are visited in registration order, so an earlier-constructed instance
				// always sees the event before a later one.
				foreach (CMetaTypeEvents listener in CMetaTypeEvents.Listeners())
				{
					// A null listener means the instance was collected between pruning and this
					// step.
					if (listener == null || listener.mQuiet)
					{
						continue;
					}
					// This assignment happens before the subscriber check, so a listener with no
					// handler still records the metatype, and GetMetatype returns it once the
					// handler runs.
					listener.mMetatype = MetaType;
					// The event is null when no handler is subscribed, and invoking it then would
					// throw NullReferenceException.
					if (listener.OnMetaTypeAdded != null)
					{
						listener.OnMetaTypeAdded();
					}
				}
			}
			catch (Exception ex)
			{
				CMetaTypeEvents.LogException(ex);
			}
		}

		/// <summary>
		/// Follows the same steps as FireMetaTypeAdded. Each listener's mMetatype is set to the
		/// metatype being deleted before OnMetaTypeDeleting runs.
		/// </summary>
		public static void FireMetaTypeDeleting(IMetaType MetaType)
		{
			try
			{
				if (CMetaTypeEvents.mAllQuiet)
				{
					return;
				}
				foreach (CMetaTypeEvents listener in CMetaTypeEvents.Listeners())
				{
					if (listener == null || listener.mQuiet)
					{
						continue;
					}
					listener.mMetatype = MetaType;
					if (listener.OnMetaTypeDeleting != null)
					{
						listener.OnMetaTypeDeleting();
					}
				}
			}
			catch (Exception ex)
			{
				CMetaTypeEvents.LogException(ex);
			}
		}

		public static void FireMetaTypeChanged(IMetaType MetaType)
		{
			try
			{
				if (CMetaTypeEvents.mAllQuiet)
				{
					return;
				}
				foreach (CMetaTypeEvents listener in CMetaTypeEvents.Listeners())
				{
					if (listener == null || listener.mQuiet)
					{
						continue;
					}
					listener.mMetatype = MetaType;
					if (listener.OnMetaTypeChanged != null)
					{
						listener.OnMetaTypeChanged();
					}
				}
			}
			catch (Exception ex)
			{
				CMetaTypeEvents.LogException(ex);
			}
		}

		public static void FireTagChanged(IMetaType MetaType)
		{
			try
			{
				if (CMetaTypeEvents.mAllQuiet)
				{
					return;
				}
				foreach (CMetaTypeEvents listener in CMetaTypeEvents.Listeners())
				{
					if (listener == null || listener.mQuiet)
					{
						continue;
					}
					listener.mMetatype = MetaType;
					if (listener.OnTagChanged != null)
					{
						listener.OnTagChanged();
					}
				}
			}
			catch (Exception ex)
			{
				CMetaTypeEvents.LogException(ex);
			}
		}

		public static void FireDescriptionChanged(IMetaType MetaType)
		{
			try
			{
				if (CMetaTypeEvents.mAllQuiet)
				{
					return;
				}
				foreach (CMetaTypeEvents listener in CMetaTypeEvents.Listeners())
				{
					if (listener == null || listener.mQuiet)
					{
						continue;
					}
					listener.mMetatype = MetaType;
					if (listener.OnDescriptionChanged != null)
					{
						listener.OnDescriptionChanged();
					}
				}
			}
			catch (Exception ex)
			{
				CMetaTypeEvents.LogException(ex);
			}
		}

		public static void FireDefaultValueChanged(IMetaType MetaType)
		{
			try
			{
				if (CMetaTypeEvents.mAllQuiet)
				{
					return;
				}
				foreach (CMetaTypeEvents listener in CMetaTypeEvents.Listeners())
				{
					if (listener == null || listener.mQuiet)
					{
						continue;
					}
					listener.mMetatype = MetaType;
					if (listener.OnDefaultValueChanged != null)
					{
						listener.OnDefaultValueChanged();
					}
				}
			}
			catch (Exception ex)
			{
				CMetaTypeEvents.LogException(ex);
			}
		}

		public static void FireEditMaskChanged(IMetaType MetaType)
		{
			try
			{
				if (CMetaTypeEvents.mAllQuiet)
				{
					return;
				}
				foreach (CMetaTypeEvents listener in CMetaTypeEvents.Listeners())
				{
					if (listener == null || listener.mQuiet)
					{
						continue;
					}
					listener.mMetatype = MetaType;
					if (listener.OnEditMaskChanged != null)
					{
						listener.OnEditMaskChanged();
					}
				}
			}
			catch (Exception ex)
			{
				CMetaTypeEvents.LogException(ex);
			}
		}

		public static void FireDataTypeChanged(IMetaType MetaType)
		{
			try
			{
				if (CMetaTypeEvents.mAllQuiet)
				{
					return;
				}
				foreach (CMetaTypeEvents listener in CMetaTypeEvents.Listeners())
				{
					if (listener == null || listener.mQuiet)
					{
						continue;
					}
					listener.mMetatype = MetaType;
					if (listener.OnDataTypeChanged != null)
					{
						listener.OnDataTypeChanged();
					}
				}
			}
			catch (Exception ex)
			{
				CMetaTypeEvents.LogException(ex);
			}
		}

		public static void FireEditTypeChanged(IMetaType MetaType)
		{
			try
			{
				if (CMetaTypeEvents.mAllQuiet)
				{
					return;
				}
				foreach (CMetaTypeEvents listener in CMetaTypeEvents.Listeners())
				{
					if (listener == null || listener.mQuiet)
					{
						continue;
					}
					listener.mMetatype = MetaType;
					if (listener.OnEditTypeChanged != null)
					{
						listener.OnEditTypeChanged();
					}
				}
			}
			catch (Exception ex)
			{
				CMetaTypeEvents.LogException(ex);
			}
		}

		public static void FireMetaGroupChanged(IMetaType MetaType)
		{
			try
			{
				if (CMetaTypeEvents.mAllQuiet)
				{
					return;
				}
				foreach (CMetaTypeEvents listener in CMetaTypeEvents.Listeners())
				{
					if (listener == null || listener.mQuiet)
					{
						continue;
					}
					listener.mMetatype = MetaType;
					if (listener.OnMetaGroupChanged != null)
					{
						listener.OnMetaGroupChanged();
					}
				}
			}
			catch (Exception ex)
			{
				CMetaTypeEvents.LogException(ex);
			}
		}

		public static void FireLengthChanged(IMetaType MetaType)
		{
			try
			{
				if (CMetaTypeEvents.mAllQuiet)
				{
					return;
				}
				foreach (CMetaTypeEvents listener in CMetaTypeEvents.Listeners())
				{
					if (listener == null || listener.mQuiet)
					{
						continue;
					}
					listener.mMetatype = MetaType;
					if (listener.OnLengthChanged != null)
					{
						listener.OnLengthChanged();
					}
				}
			}
			catch (Exception ex)
			{
				CMetaTypeEvents.LogException(ex);
			}
		}

		public static void FireXmlTagChanged(IMetaType MetaType)
		{
			try
			{
				if (CMetaTypeEvents.mAllQuiet)
				{
					return;
				}
				foreach (CMetaTypeEvents listener in CMetaTypeEvents.Listeners())
				{
					if (listener == null || listener.mQuiet)
					{
						continue;
					}
					listener.mMetatype = MetaType;
					if (listener.OnXmlTagChanged != null)
					{
						listener.OnXmlTagChanged();
					}
				}
			}
			catch (Exception ex)
			{
				CMetaTypeEvents.LogException(ex);
			}
		}

		public static void FireRequiredChanged(IMetaType MetaType)
		{
			try
			{
				if (CMetaTypeEvents.mAllQuiet)
				{
					return;
				}
				foreach (CMetaTypeEvents listener in CMetaTypeEvents.Listeners())
				{
					if (listener == null || listener.mQuiet)
					{
						continue;
					}
					listener.mMetatype = MetaType;
					if (listener.OnRequiredChanged != null)
					{
						listener.OnRequiredChanged();
					}
				}
			}
			catch (Exception ex)
			{
				CMetaTypeEvents.LogException(ex);
			}
		}

		public static void FireVisibleChanged(IMetaType MetaType)
		{
			try
			{
				if (CMetaTypeEvents.mAllQuiet)
				{
					return;
				}
				foreach (CMetaTypeEvents listener in CMetaTypeEvents.Listeners())
				{
					if (listener == null || listener.mQuiet)
					{
						continue;
					}
					listener.mMetatype = MetaType;
					if (listener.OnVisibleChanged != null)
					{
						listener.OnVisibleChanged();
					}
				}
			}
			catch (Exception ex)
			{
				CMetaTypeEvents.LogException(ex);
			}
		}

		public static void FireExportChanged(IMetaType MetaType)
		{
			try
			{
				if (CMetaTypeEvents.mAllQuiet)
				{
					return;
				}
				foreach (CMetaTypeEvents listener in CMetaTypeEvents.Listeners())
				{
					if (listener == null || listener.mQuiet)
					{
						continue;
					}
					listener.mMetatype = MetaType;
					if (listener.OnExportChanged != null)
					{
						listener.OnExportChanged();
					}
				}
			}
			catch (Exception ex)
			{
				CMetaTypeEvents.LogException(ex);
			}
		}

		public static void FireViewMaskChanged(IMetaType MetaType)
		{
			try
			{
				if (CMetaTypeEvents.mAllQuiet)
				{
					return;
				}
				foreach (CMetaTypeEvents listener in CMetaTypeEvents.Listeners())
				{
					if (listener == null || listener.mQuiet)
					{
						continue;
					}
					listener.mMetatype = MetaType;
					if (listener.OnViewMaskChanged != null)
					{
						listener.OnViewMaskChanged();
					}
				}
			}
			catch (Exception ex)
			{
				CMetaTypeEvents.LogException(ex);
			}
		}

		/// <summary>
		/// Raises OnDummyChanged, whose delegate type is DummyChange_Delegate; unlike the other
		/// pairs, the delegate name does not match the event stem.
		/// </summary>
		public static void FireDummyChanged(IMetaType MetaType)
		{
			try
			{
				if (CMetaTypeEvents.mAllQuiet)
				{
					return;
				}
				foreach (CMetaTypeEvents listener in CMetaTypeEvents.Listeners())
				{
					if (listener == null || listener.mQuiet)
					{
						continue;
					}
					listener.mMetatype = MetaType;
					if (listener.OnDummyChanged != null)
					{
						listener.OnDummyChanged();
					}
				}
			}
			catch (Exception ex)
			{
				CMetaTypeEvents.LogException(ex);
			}
		}

		public static void FireIsHistoryChanged(IMetaType MetaType)
		{
			try
			{
				if (CMetaTypeEvents.mAllQuiet)
				{
					return;
				}
				foreach (CMetaTypeEvents listener in CMetaTypeEvents.Listeners())
				{
					if (listener == null || listener.mQuiet)
					{
						continue;
					}
					listener.mMetatype = MetaType;
					if (listener.OnIsHistoryChanged != null)
					{
						listener.OnIsHistoryChanged();
					}
				}
			}
			catch (Exception ex)
			{
				CMetaTypeEvents.LogException(ex);
			}
		}

		public static void FireExpiredChanged(IMetaType MetaType)
		{
			try
			{
				if (CMetaTypeEvents.mAllQuiet)
				{
					return;
				}
				foreach (CMetaTypeEvents listener in CMetaTypeEvents.Listeners())
				{
					if (listener == null || listener.mQuiet)
					{
						continue;
					}
					listener.mMetatype = MetaType;
					if (listener.OnExpiredChanged != null)
					{
						listener.OnExpiredChanged();
					}
				}
			}
			catch (Exception ex)
			{
				CMetaTypeEvents.LogException(ex);
			}
		}

		/// <summary>
		/// Follows the same steps as FireMetaTypeAdded. Like every Fire method, it returns before
		/// touching any listener while DisableAll is in effect.
		/// </summary>
		public static void FireExtDocNamePartChanged(IMetaType MetaType)
		{
			try
			{
				if (CMetaTypeEvents.mAllQuiet)
				{
					return;
				}
				foreach (CMetaTypeEvents listener in CMetaTypeEvents.Listeners())
				{
					if (listener == null || listener.mQuiet)
					{
						continue;
					}
					listener.mMetatype = MetaType;
					if (listener.OnExtDocNamePartChanged != null)
					{
						listener.OnExtDocNamePartChanged();
					}
				}
			}
			catch (Exception ex)
			{
				CMetaTypeEvents.LogException(ex);
			}
		}

		/// <summary>
		/// Every delegate here is parameterless and returns void, so subscribers receive no data
		/// with the call and read the metatype through GetMetatype on the raising instance.
		/// </summary>
		public delegate void DataTypeChanged_Delegate();

		public delegate void DefaultValueChanged_Delegate();

		public delegate void DescriptionChanged_Delegate();

		public delegate void DummyChange_Delegate();

		public delegate void EditMaskChanged_Delegate();

		public delegate void EditTypeChanged_Delegate();

		public delegate void ExpiredChanged_Delegate();

		public delegate void ExportChanged_Delegate();

		public delegate void ExtDocNamePartChanged_Delegate();

		public delegate void IsHistoryChanged_Delegate();

		public delegate void LengthChanged_Delegate();

		public delegate void MetaGroupChanged_Delegate();

		public delegate void MetaTypeAdded_Delegate();

		public delegate void MetaTypeChanged_Delegate();

		public delegate void MetaTypeDeleting_Delegate();

		public delegate void RequiredChanged_Delegate();

		public delegate void TagChanged_Delegate();

		public delegate void ViewMaskChanged_Delegate();

		public delegate void VisibleChanged_Delegate();

		public delegate void XmlTagChanged_Delegate();
	}
}
