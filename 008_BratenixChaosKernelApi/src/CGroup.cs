/*
 * A named user group that belongs to a CGroups collection. Only Name, Parent, DocManager and
 * Connection work, each after checking that a parent was given; the other members throw
 * NotImplementedException and Refresh does nothing.
 */
using System;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    [ComVisible(false)]
    public partial class CGroup : IGroup
    {
        #region Private Fields
        private CGroups mParent = null;
        private string mName = String.Empty;
        #endregion

        public CGroup(in CGroups parent, string name)
        {
            mParent = parent;
            mName = name;
        }

        /// <summary>
        /// Guards every working getter: a group built with a null parent throws a COMException from
        /// any of them.
        /// </summary>
        private void assertParent()
        {
            if (mParent == null)
                throw new COMException(mXL[11]);
        }

        public string Name
        {
            get
            {
                assertParent();
                return mName;
            }
            // Renaming is unsupported, so the name stays as given to the constructor.
            set
            {
                throw new NotImplementedException(lt(197));
            }
        }

        public IGroups Parent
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
                // DocManager and Connection both come from the owning collection.
                assertParent();
                return mParent.DocManager;
            }
        }

        public IConnection Connection
        {
            get
            {
                assertParent();
                return mParent.Connection;
            }
        }

        public string Description
        {
            get
            {
                throw new NotImplementedException(lt(195));
            }
            set
            {
                throw new NotImplementedException(lt(190));
            }
        }

        public IMembers Members
        {
            get
            {
                throw new NotImplementedException(lt(192));
            }
        }

        public void Delete()
        {
            throw new NotImplementedException(lt(188));
        }

        public Boolean HasMember(IUser User)
        {
            throw new NotImplementedException(lt(172));
        }

        public Boolean IsAdministrator()
        {
            throw new NotImplementedException(lt(175));
        }

        public Boolean IsBuiltIn()
        {
            throw new NotImplementedException(lt(186));
        }

        public void Refresh()
        {

        }
    }
}
