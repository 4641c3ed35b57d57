/*
 * Represents the naming rule of one document type: an ordered set of rule parts, each placing a
 * document name part at a character position. The rule parts collection is built lazily from the
 * rule's XML node and is reopened each time Parts is read. IsValidName checks a file name slice by
 * slice against those parts, and TotalLength gives the furthest end position. Refresh, Save,
 * IsModified and ResetIsModified act only on parts already loaded, so a rule whose parts were
 * never read reports no change.
 */
using System;
using System.Xml;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    [ComVisible(false)]
    public partial class CDocNameRule : IDocNameRule
    {
        //----------------------------------------------
        #region *** Constants ***

        public const string XmlNodeName = "docNameRule";    //do not localize

        #endregion

        //----------------------------------------------
        #region *** Private members ***

        private CDocumentType _mParent;
        private XmlNode _mNode;
        /// <summary>
        /// Null until Parts, OpenParts or TotalLength loads it; several members test for null to
        /// skip work on an unloaded rule.
        /// </summary>
        private CDocNameRuleParts _mNameRuleParts;

        /// <summary>
        /// A null parent is accepted here, but every member that calls Required then throws
        /// NotInitializedCollection.
        /// </summary>
        public CDocNameRule(in CDocumentType parent, in XmlNode thisNode)
        {
            // Parent may be null
            _mParent = parent;

            _mNode = thisNode;
        }
        #endregion

        public XmlNode Node => _mNode;

        public IDocumentType Parent
        {
            get
            {
                this.Required();
                return _mParent;
            }
        }

        public IDocManager DocManager
        {
            get
            {
                this.Required();
                return _mParent.DocManager;
            }
        }

        public IConnection Connection
        {
            get
            {
                this.Required();
                return _mParent.Connection;
            }
        }

        public IMetadataConfig Config
        {
            get
            {
                this.Required();
                return _mParent.Config;
            }
        }

        public IDocNameRuleParts Parts
        {
            get
            {
                this.Required();
                if (_mNameRuleParts == null)
                    _mNameRuleParts = InitializeParts();

                if (_mNameRuleParts == null)
                    throw new COMException(Messages.ErrorLoadingClass);
                // Open runs on every read of Parts, and CDocNameRuleParts.Open clears that
                // collection's own modified flag, so reading Parts resets the collection-level
                // flag; item flags are kept.
                _mNameRuleParts.Open();

                return _mNameRuleParts;
            }
        }

        #region *** IDocNameRule methods ***

        /// <summary>
        /// Each part takes Part.Length characters starting at its Pos and must pass that name
        /// part's IsValidPart; characters no part covers are not checked. Example: parts at 0
        /// (length 2) and 2 (length 3) accept 'AB123' by testing 'AB' and '123', and also accept
        /// 'AB123XYZ', while 'AB12' fails because 2 + 3 exceeds 4. With no parts every name passes;
        /// FileName must not be null once a part exists.
        /// </summary>
        public bool IsValidName(string FileName)
        {
            this.Required();

            string test = FileName;

            var docNameRuleParts = this.Parts;
            var count = docNameRuleParts.Count;

            foreach (IDocNameRulePart part in docNameRuleParts)
            {
                IDocNamePart docPart = part.Part;
                int position = part.Pos;
                int length = docPart.Length;

                // make sure the position and length are not greater than the string
                if (position + length > test.Length)
                {
                    return false;
                }

                // check if this specific portion is a valid string
                if (!docPart.IsValidPart(test.Substring(position, length)))
                    return false;
            }

            return true;
        }

        public void Refresh()
        {
            this.Required();
            // Nothing to refresh when the parts were never loaded.
            if (_mNameRuleParts != null)
                Refresh(in _mNameRuleParts);
        }

        private void Refresh(in CDocNameRuleParts parts)
        {
            parts.Refresh();
        }

        public bool IsModified
        {
            get
            {
                this.Required();
                return _mNameRuleParts == null ? false : _mNameRuleParts.IsModified;
            }
        }

        private void Required()
        {
            if (_mParent == null)
                throw new COMException(Messages.NotInitializedCollection);
        }

        private IDocNameRuleParts OpenParts()
        {
            Required();
            if (_mNameRuleParts == null)
                _mNameRuleParts = InitializeParts();

            if (_mNameRuleParts == null)
                throw new COMException(Messages.ErrorLoadingClass);

            _mNameRuleParts.Open();

            return this._mNameRuleParts;
        }

        /// <summary>
        /// Returns the largest Pos + Length over all parts rather than their sum, so a gap before a
        /// part still counts toward the total. Example: parts at 0 with length 3 and at 5 with
        /// length 2 give 7; an empty collection gives 0. A collection that is already loaded is
        /// used without being reopened.
        /// </summary>
        public int TotalLength()
        {
            Required();
            if (_mNameRuleParts == null)
                _mNameRuleParts = OpenParts() as CDocNameRuleParts;

            int count = _mNameRuleParts.Count;
            int total = 0;
            IDocNameRulePart part;
            int length = 0;

            for (int i = 0; i < count; i++)
            {
                part = _mNameRuleParts[i];
                length = part.Pos + part.Part.Length;
                if (length > total)
                    total = length;
            }

            return total;
        }

        private void RequestModifyPermission()
        {
            this.Config.Parent.EffectiveRights.RequestPermission(PermissionType.canModifyConfig);
        }

        public void ResetIsModified()
        {
            if (_mNameRuleParts != null) _mNameRuleParts.ResetIsModified();
        }

        public void Save()
        {
            this.Required();
            // Permission is requested even when the parts were never loaded, so Save fails for a
            // caller without canModifyConfig in either case.
            this.RequestModifyPermission();

            if (_mNameRuleParts != null)
                _mNameRuleParts.Save();
        }

        /// <summary>
        /// Reading Parts on both sides loads and reopens both collections before the copy; the rule
        /// parts collection then matches name parts in the destination config by name.
        /// </summary>
        public void CopyTo(IDocNameRule Destination)
        {
            ((CDocNameRuleParts)Parts).CopyTo(Destination.Parts);
        }
        #endregion
    }
}
