/*
 * Holds a metadata configuration's project variables as CProjectVariable items and remembers the
 * first child element named "variables" from the node list it is given. Name lookups are ordinal
 * and case-insensitive. The string indexer creates and appends a variable when no name matches,
 * while Add rejects duplicates and requires canModifyConfig. Modification is tracked by a
 * collection flag plus each variable's flag, and ResetIsModified clears both levels. Public
 * members that reach the CMetadataConfig parent call VerifyDestroyed first.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using System.Xml;
using Bratenix.ChaosKernel.Api;

namespace Bratenix.ChaosKernel.Api
{
    [ComVisible(false)]
    public partial class CProjectVariables : Collection<IProjectVariable>, IProjectVariables
    {
        /// <summary>
        /// Compared with the child node names by exact, case-sensitive string equality.
        /// </summary>
        public const string XmlNodeName = "variables";
        private CMetadataConfig mParent;
        private bool mIsModified;
        /// <summary>
        /// Set once by the constructor; it stays null when the list is null or no child has that
        /// name.
        /// </summary>
        private XmlNode mVariablesNode;

        public CProjectVariables(in CMetadataConfig parent, in XmlNodeList childNodes)
        {
            this.mParent = parent;
            this.mIsModified = false;

            if (childNodes != null)
            {
                foreach (XmlNode childNode in childNodes)
                {
                    // Only the first matching element is kept; the break skips any later ones.
                    if ((childNode != null) && (childNode.Name.Equals(XmlNodeName)))
                    {
                        mVariablesNode = childNode;
                        break;
                    }
                }
            }
        }

        private void VerifyDestroyed()
        {
            if (this.mParent == null)
            {
                throw new COMException(Sr.eObjDestoyed());
            }
        }

        public IProjectVariable this[object NameOrIndex]
        {
            get
            {
                VerifyDestroyed();
                // A name that is not found is created and appended on the spot, so reading grows
                // the collection; e.g. with items A and B, this["c"] returns a new third item.
                // This path makes no duplicate or permission check of its own.
                if (NameOrIndex is string nameString)
                {
                    IProjectVariable variable = Find(nameString);
                    if (variable == null)
                    {
                        string name = (string)NameOrIndex;
                        variable = CreateVariable(in name);
                        this.Items.Add(variable);
                    }
                    return variable;
                }
                // Only a boxed int selects by position; a long, a short or any other object type
                // falls through to null.
                if (NameOrIndex is int)
                {
                    // An out-of-range index makes ItemAt throw; the exception is swallowed, so
                    // e.g. index 2 on a two-item collection returns null.
                    try
                    {
                        int index = (int)NameOrIndex;
                        return ItemAt(index);
                    }
                    catch
                    {
                    }
                }
                return null;
            }
        }

        private IProjectVariable ItemAt(int index)
        {
            VerifyDestroyed();
            // Valid positions are 0 to Count-1; with 3 items, index 3 throws everIndexOutOfRange.
            if (index < 0 || index >= Items.Count)
            {
                throw new COMException(Sr.everIndexOutOfRange());
            }
            return Items[index];
        }

        public bool ConfigFileHasChanged()
        {
            VerifyDestroyed();
            return mParent.ConfigFileHasChanged();
        }
        /// <summary>
        /// Appends with no checks of its own; Add does the duplicate and permission checks before
        /// calling it.
        /// </summary>
        private void Open(in CProjectVariable var, bool bRefresh)
        {
            Items.Add(var);
        }
        public void Open()
        {
            Open(false);
        }

        public IMetadataConfig Parent
        {
            get
            {
                VerifyDestroyed();
                return this.mParent;
            }
        }

        public IDocManager DocManager
        {
            get
            {
                VerifyDestroyed();
                return this.mParent.DocManager;
            }
        }

        public IConnection Connection
        {
            get
            {
                VerifyDestroyed();
                return this.mParent.Connection;
            }
        }

        /// <summary>
        /// Same object as Parent; the permission check reaches effective rights through
        /// Config.Parent.
        /// </summary>
        public IMetadataConfig Config
        {
            get
            {
                VerifyDestroyed();
                return mParent;
            }
        }

        public bool IsModified
        {
            get
            {
                if (mIsModified)
                {
                    return true;
                }
                // The foreach cast requires every item to be a CProjectVariable; any other
                // IProjectVariable implementation throws InvalidCastException here.
                foreach (CProjectVariable variable in Items)
                {
                    if (variable.IsModified)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public void ResetIsModified()
        {
            mIsModified = false;
            // Clears the collection flag and each variable's flag, so IsModified then returns
            // false until the next edit.
            foreach (CProjectVariable variable in this.Items)
            {
                variable.ResetIsModified();
            }
        }

        public IProjectVariable ValueAt
        {
            get { throw new NotImplementedException(Sr.notImplemented()); }
        }

        public IProjectVariable Add(string VariableName)
        {
            VerifyDestroyed();
            VerifyModifyConfigPermission();
            // The duplicate test is case-insensitive: with "Path" present, Add("PATH") throws
            // everValueAlreadyExists.
            if (Find(VariableName) != null)
            {
                throw new COMException(Sr.everValueAlreadyExists());
            }
            CProjectVariable variable = CreateNewVariable(in VariableName);
            Open(in variable, true);
            return variable;
        }

        public void CopyTo(IProjectVariables Destination, IProgressMeter Progress)
        {
            IProjectVariable destVariable = null;

            foreach (CProjectVariable sourceVariable in this.Items)
            {
                // Uses the destination's indexer; when the destination is a CProjectVariables,
                // missing names are created there, so the copy adds entries as well as overwriting
                // values. A null from the indexer skips that variable.
                destVariable = Destination[sourceVariable.Name];
                if (destVariable != null)
                {
                    destVariable.Value = sourceVariable.Value;
                }
            }
        }

        public IProjectVariable Find(string NameToFind)
        {
            VerifyDestroyed();
            return FindWithName(NameToFind);
        }

        private CProjectVariable FindWithName(in string nameToFind)
        {
            foreach (IProjectVariable pv in this.Items)
            {
                // Returns the first case-insensitive match. A null name throws
                // NullReferenceException once the collection has any item, and a matching item
                // that is not a CProjectVariable yields null.
                if (nameToFind.Equals(pv.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return pv as CProjectVariable;
                }
            }
            return null;
        }

        public void Refresh()
        {
            this.VerifyDestroyed();
            Open(true);
            // Only the collection flag is cleared; each variable's own flag survives Refresh.
            mIsModified = false;
        }

        private void VerifyModifyConfigPermission()
        {
            Config.Parent.EffectiveRights.RequestPermission(PermissionType.canModifyConfig);
        }

        public void Save()
        {
            // Destruction and the canModifyConfig right are both checked before DoSave runs.
            VerifyDestroyed();
            VerifyModifyConfigPermission();
            DoSave();
        }

        protected void DoSave()
        {
        }
    }
}
