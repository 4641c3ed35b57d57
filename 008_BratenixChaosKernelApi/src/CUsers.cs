/*
 * Provides an IUsers type for .NET callers only, since ComVisible(false) keeps it out of COM. It
 * stores IUser items through Collection<IUser>, which supplies the indexer, Count, and the
 * inherited Add and Remove. The members declared here, apart from Refresh, throw
 * NotImplementedException.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    [ComVisible(false)]
    public class CUsers : Collection<IUser>, IUsers
    {
        public IConnection Parent
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public IDocManager DocManager
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public IConnection Connection
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Has a different signature from the inherited Add(IUser), so both methods remain
        /// callable.
        /// </summary>
        public IUser Add(string Sign, string Password)
        {
            throw new NotImplementedException();
        }

        public IUser Find(string SignToFind)
        {
            throw new NotImplementedException();
        }

        public void Refresh()
        {
        }
    }
}
