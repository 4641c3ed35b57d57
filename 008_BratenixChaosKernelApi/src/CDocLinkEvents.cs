/*
 * COM-visible event source for link changes. Each instance registers itself in a static list when
 * constructed. The static Fire methods walk that list and raise the matching event on each
 * non-null instance that is not silenced. Before raising, they store the affected link, and for
 * deletions its collection, in the instance, since the delegates take no arguments. DisableAll and
 * EnableAll switch all raising off and on, Quiet silences one instance, and errors while raising
 * are logged rather than passed to the caller.
 */
using System;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    [Guid("FF91930E-770F-4C9A-B601-90A93DF9E561"),
     ClassInterface(ClassInterfaceType.AutoDual),
     ComSourceInterfaces(typeof(_IDocLinkEvents)),
     ComVisible(true),
     ProgId("Bratenix.ChaosKernel.Api.CDocLinkEvents")]
    public class CDocLinkEvents : MarshalByRefObject
    {
        /// <summary>
        /// Numbers the instance with a 1-based counter and registers it for all later Fire calls.
        /// An error is only logged, which can leave the object unregistered.
        /// </summary>
        public CDocLinkEvents()
        {
            try
            {
                nInstanceCount++;
                mMyInstanceNumber = nInstanceCount;

                AllDocEvents.Add(this);
            }
            catch (Exception ex)
            {
                eLogType err = eLogType.Exception;
                String msg = EncodedStrings.Get(1804505453) + ex.Message;
                CLogToFile.Write(err, msg);
            }
        }

        private static Int32 nInstanceCount = 0;
        private Int32 mMyInstanceNumber;

        /// <summary>
        /// Shared registry of constructed instances that every Fire method iterates.
        /// </summary>
        private static System.Collections.ObjectModel.Collection<CDocLinkEvents> AllDocEvents = new System.Collections.ObjectModel.Collection<CDocLinkEvents>();

        public delegate void LinkAdded_Delegate();
        public delegate void LinkChanged_Delegate();
        public delegate void LinkDeleted_Delegate();
        public delegate void LinkDeleting_Delegate();

        /// <summary>
        /// The events carry no parameters; handlers read the affected link and collection through
        /// GetDocLink and GetDocLinkParent.
        /// </summary>
        private event LinkChanged_Delegate OnLinkChanged;
        private event LinkAdded_Delegate OnLinkAdded;
        private event LinkDeleting_Delegate OnLinkDeleting;
        private event LinkDeleted_Delegate OnLinkDeleted;

        /// <summary>
        /// Overwritten by every Fire call before the event runs, so these fields describe only the
        /// most recent event.
        /// </summary>
        private IDocLink mDocLink;
        private IDocLinks mDocLinkParent;

        public IDocLink GetDocLink()
        {
            return mDocLink;
        }

        private Boolean mQuiet;

        public Boolean Quiet
        {
            get { return mQuiet; }
            set { mQuiet = value; }
        }

        /// <summary>
        /// Process-wide switch, checked before the per-instance Quiet flag; while it is set, no
        /// Fire method touches any instance.
        /// </summary>
        private static Boolean mAllQuiet = false;

        public static void DisableAll()
        {
            mAllQuiet = true;
        }

        public static void EnableAll()
        {
            mAllQuiet = false;
        }

        public IDocLinks GetDocLinkParent()
        {
            return mDocLinkParent;
        }

        /// <summary>
        /// A handler that throws stops the loop: the exception is logged, and the remaining
        /// instances do not receive this event.
        /// </summary>
        public static void FireLinkChanged(IDocLink Link)
        {
            try
            {
                if (mAllQuiet)
                {
                    return;
                }

                foreach (CDocLinkEvents DocEvent in AllDocEvents)
                {
                    if (DocEvent != null)
                    {
                        if (DocEvent.mQuiet == false)
                        {
                            DocEvent.mDocLink = Link;
                            // Cleared because, of the four events, only LinkDeleted passes a
                            // collection.
                            DocEvent.mDocLinkParent = null;

                            if (DocEvent.OnLinkChanged != null) //If EventHandler registered with the Delegate
                            {
                                DocEvent.OnLinkChanged();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                eLogType err = eLogType.Exception;
                String msg = EncodedStrings.Get(1804505395) + ex.Message;
                CLogToFile.Write(err, msg);
            }
        }

        public static void FireLinkAdded(IDocLink Link)
        {
            try
            {
                if (mAllQuiet)
                {
                    return;
                }

                foreach (CDocLinkEvents DocEvent in AllDocEvents)
                {
                    if (DocEvent != null)
                    {
                        if (DocEvent.mQuiet == false)
                        {
                            DocEvent.mDocLink = Link;
                            DocEvent.mDocLinkParent = null;
                            if (DocEvent.OnLinkAdded != null) //If EventHandler registered with the Delegate
                            {
                                DocEvent.OnLinkAdded();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                eLogType err = eLogType.Exception;
                String msg = EncodedStrings.Get(1804505370) + ex.Message;
                CLogToFile.Write(err, msg);
            }
        }

        /// <summary>
        /// CDocLinks.RemoveLink raises this before the link leaves the collection, so handlers
        /// still find it in place.
        /// </summary>
        public static void FireLinkDeleting(IDocLink Link)
        {
            try
            {
                if (mAllQuiet)
                {
                    return;
                }

                foreach (CDocLinkEvents DocEvent in AllDocEvents)
                {
                    if (DocEvent != null)
                    {
                        if (DocEvent.mQuiet == false)
                        {
                            DocEvent.mDocLink = Link;
                            DocEvent.mDocLinkParent = null;
                            if (DocEvent.OnLinkDeleting != null) //If EventHandler registered with the Delegate
                            {
                                DocEvent.OnLinkDeleting();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                eLogType err = eLogType.Exception;
                String msg = EncodedStrings.Get(1804505599) + ex.Message;
                CLogToFile.Write(err, msg);
            }
        }

        /// <summary>
        /// Raised after removal. The collection is passed separately because the removed link is no
        /// longer in it.
        /// </summary>
        public static void FireLinkDeleted(IDocLinks Parent, IDocLink Link)
        {
            try
            {
                if (mAllQuiet)
                {
                    return;
                }

                foreach (CDocLinkEvents DocEvent in AllDocEvents)
                {
                    if (DocEvent != null)
                    {
                        if (DocEvent.mQuiet == false)
                        {
                            DocEvent.mDocLink = Link;
                            DocEvent.mDocLinkParent = Parent;

                            if (DocEvent.OnLinkDeleted != null) //If EventHandler registered with the Delegate
                            {
                                DocEvent.OnLinkDeleted();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                eLogType err = eLogType.Exception;
                String msg = EncodedStrings.Get(1804505543) + ex.Message;
                CLogToFile.Write(err, msg);
            }
        }
    }
}
