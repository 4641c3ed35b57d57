/*
 * Broadcasts metadata notifications to every live CMetadataEvents instance. Each static Fire
 * method walks the weakly held registry through Listeners and skips collected and quiet instances.
 * For each remaining listener it stores the affected item and raises that listener's matching
 * event, whose handler reads the item back through GetMetadataItem. DisableAll and EnableAll flip
 * one static flag that silences every Fire call, while Quiet silences a single instance.
 * Exceptions from registration or from any handler are logged through CLogToFile instead of
 * reaching the caller.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace Bratenix.ChaosKernel.Api
{
    [ComVisible(true), Guid("83bc3de2-8032-4a36-9947-287fbadbbb3d")]
    [ProgId("Bratenix.ChaosKernel.Api.CMetadataEvents"), ClassInterface(ClassInterfaceType.AutoDual)]
    [ComSourceInterfaces(typeof(_IMetadataEvents))]

    public class CMetadataEvents : MarshalByRefObject
    {
        /// <summary>
        /// The four delegates take no arguments, so the affected item is passed through
        /// mMetadataItem rather than as a parameter.
        /// </summary>
        public delegate void MetadataAdded_Delegate();
        public delegate void MetadataDeleting_Delegate();
        public delegate void MetadataChanged_Delegate();
        public delegate void MetadataTypeChanged_Delegate();

        /// <summary>
        /// Raised only from the static Fire methods below, and each event only when it has at least
        /// one handler.
        /// </summary>
        private event MetadataAdded_Delegate OnMetadataAdded = null;
        private event MetadataDeleting_Delegate OnMetadataDeleting = null;
        private event MetadataChanged_Delegate OnMetadataChanged = null;
        private event MetadataTypeChanged_Delegate OnMetadataTypeChanged = null;

        /// <summary>
        /// Static counter of constructions; the first instance gets number 1, and it is never
        /// decremented when an instance is collected.
        /// </summary>
        private static int nInstanceCount = 0;
        private int mMyInstanceNumber;

        /// <summary>
        /// Overwritten just before each event is raised on this instance, so it holds the item of
        /// the most recent notification this instance was not quiet for.
        /// </summary>
        private IMetadataItem mMetadataItem = null;
        private bool mQuiet = false;

        /// <summary>
        /// Instances are added here on construction and held weakly, so one that nobody references
        /// any more is collected and its entry dropped.
        /// </summary>
        private static List<WeakReference<CMetadataEvents>> AllDocEvents = new List<WeakReference<CMetadataEvents>>();

        /// <summary>
        /// The listeners of AllDocEvents in registration order, after the entries of collected
        /// instances are dropped; one collected during the loop comes back as null.
        /// </summary>
        private static IEnumerable<CMetadataEvents> Listeners()
        {
            // Runs when enumeration starts, not when Listeners is called, because this is an
            // iterator method.
            AllDocEvents.RemoveAll(entry => !entry.TryGetTarget(out CMetadataEvents alive));
            foreach (WeakReference<CMetadataEvents> entry in AllDocEvents)
            {
                // The target may have been collected since RemoveAll, so ev can be null here;
                // every caller checks for that.
                entry.TryGetTarget(out CMetadataEvents ev);
                yield return ev;
            }
        }
        /// <summary>
        /// A single flag, not a counter: two DisableAll calls are undone by one EnableAll.
        /// </summary>
        private static bool mAllQuiet = false;

        public CMetadataEvents() : base()
        {
            try
            {
                nInstanceCount++;
                mMyInstanceNumber = nInstanceCount;

                // A handler that constructs a new instance during a Fire call adds to this list
                // mid-loop; the List enumerator then throws, and the Fire method logs it and skips
                // the remaining listeners.
                AllDocEvents.Add(new WeakReference<CMetadataEvents>(this));
            }
            catch (Exception ex)
            {
                CLogToFile.Write(eLogType.Exception, "CMetadataEvents: " + ex.Message);
            }
        }

        /// <summary>
        /// A quiet instance is skipped entirely, so its stored item also stays unchanged.
        /// </summary>
        public bool Quiet
        {
            get
            {
                return mQuiet;
            }
            set
            {
                mQuiet = value;
            }
        }

        public static void DisableAll()
        {
            mAllQuiet = true;
        }

        public static void EnableAll()
        {
            mAllQuiet = false;
        }

        public IMetadataItem GetMetadataItem()
        {
            return mMetadataItem;
        }

        /// <summary>
        /// Delivery is in registration order; an exception from one handler ends the loop, so later
        /// listeners receive nothing for that call.
        /// </summary>
        public static void FireMetadataAdded(IMetadataItem Item)
        {
            try
            {
                if (mAllQuiet)
                    return;

                foreach (CMetadataEvents ev in Listeners())
                {
                    if (ev != null &&
                        !ev.mQuiet)
                    {
                        // Set even when no handler is attached, so GetMetadataItem reflects the
                        // last broadcast regardless.
                        ev.mMetadataItem = Item;

                        if (ev.OnMetadataAdded != null)
                            ev.OnMetadataAdded();
                    }
                }
            }
            catch (Exception ex)
            {
                CLogToFile.Write(eLogType.Exception, "FireMetadataAdded: " + ex.Message);
            }
        }

        /// <summary>
        /// Same flow as FireMetadataAdded, raising the deleting event instead.
        /// </summary>
        public static void FireMetadataDeleting(IMetadataItem Item)
        {
            try
            {
                if (mAllQuiet)
                    return;

                foreach (CMetadataEvents ev in Listeners())
                {
                    if (ev != null &&
                        !ev.mQuiet)
                    {
                        ev.mMetadataItem = Item;

                        if (ev.OnMetadataDeleting != null)
                            ev.OnMetadataDeleting();
                    }
                }
            }
            catch (Exception ex)
            {
                CLogToFile.Write(eLogType.Exception, "FireMetadataDeleting: " + ex.Message);
            }
        }

        /// <summary>
        /// CMetadataItem calls this whenever a stored value changes and events are requested.
        /// </summary>
        public static void FireMetadataChanged(IMetadataItem Item)
        {
            try
            {
                if (mAllQuiet)
                    return;

                foreach (CMetadataEvents ev in Listeners())
                {
                    if (ev != null &&
                        !ev.mQuiet)
                    {
                        ev.mMetadataItem = Item;

                        if (ev.OnMetadataChanged != null)
                            ev.OnMetadataChanged();
                    }
                }
            }
            catch (Exception ex)
            {
                CLogToFile.Write(eLogType.Exception, "FireMetadataChanged: " + ex.Message);
            }
        }

        /// <summary>
        /// Same flow as FireMetadataAdded, raising the type-changed event instead.
        /// </summary>
        public static void FireMetadataTypeChanged(IMetadataItem Item)
        {
            try
            {
                if (mAllQuiet)
                    return;

                foreach (CMetadataEvents ev in Listeners())
                {
                    if (ev != null &&
                        !ev.mQuiet)
                    {
                        ev.mMetadataItem = Item;

                        if (ev.OnMetadataTypeChanged != null)
                            ev.OnMetadataTypeChanged();
                    }
                }
            }
            catch (Exception ex)
            {
                CLogToFile.Write(eLogType.Exception, "FireMetadataTypeChanged: " + ex.Message);
            }
        }
    }
}
