/*
 * Collection of groups for one CConnection. Parent and Connection both return that connection and
 * DocManager comes from it, while Add and Find throw NotImplementedException and Refresh does
 * nothing.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    [ComVisible(false)]
    public partial class CGroups : Collection<IGroup>, IGroups
    {
        private CConnection mParent;
        public CGroups(in CConnection parent)
        {
            mParent = parent;
        }

        /// <summary>
        /// Throws a COMException when the collection was built with a null connection, so every
        /// property needs a parent.
        /// </summary>
        private void assertParent()
        {
            if (mParent == null)
            {
                throw new COMException(mXL[11]);
            }
        }

        public IConnection Parent
        {
            get
            {
                assertParent();
                return mParent;
            }
        }

        public IDocManager DocManager
        {
            get
            {
                assertParent();
                return mParent.DocManager;
            }
        }

        public IConnection Connection
        {
            get
            {
                assertParent();
                // Returns the parent itself, because the owning connection is the connection.
                return mParent;
            }
        }

        public IGroup Add(string GroupName)
        {
            throw new NotImplementedException(mXL[599]);
        }

        public IGroup Find(string NameToFind)
        {
            throw new NotImplementedException(mXL[295]);
        }

        public void Refresh()
        {

        }
    }
}
