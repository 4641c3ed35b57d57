/*
 * Provides an IUser type for .NET callers only, since ComVisible(false) keeps it out of COM. Every
 * member except Refresh throws NotImplementedException when called, and Refresh returns without
 * doing anything.
 */
using System;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    [ComVisible(false)]
    public class CUser : IUser
    {
        public string Sign
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public IUsers Parent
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

        public string FirstName
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string LastName
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string Company
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string EMail
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public IMemberships Memberships
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public bool IsAdministrator
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public bool HasAdminRights
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public bool IsSecurityAdmin
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public bool IsBuiltIn
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public void Delete()
        {
            throw new NotImplementedException();
        }

        public bool IsMemberOf(IGroup Group)
        {
            throw new NotImplementedException();
        }

        public bool IsPwdValid(string Password)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns at once and changes no state, unlike the other members, which all throw.
        /// </summary>
        public void Refresh()
        {
        }

        public void ResetPassword(string NewPassword)
        {
            throw new NotImplementedException();
        }

        public void SetPassword(string OldPassword, string NewPassword)
        {
            throw new NotImplementedException();
        }
    }
}
