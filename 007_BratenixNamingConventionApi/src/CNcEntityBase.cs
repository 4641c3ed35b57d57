namespace Bratenix.NamingConvention.Api
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    #region CNcEntityBase
    /// <summary>
    /// Implements the INcEntityBase interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class CNcEntityBase : INcEntityBase
    {
        private NcChangeType FChangeType;
        private INcEntityBase FParent;
        #region Constructor / Destructor

        /// <summary>
        /// Constructor of CNcEntityBase class.
        /// </summary>
        /// <param name="AParent">Paraent node.</param>
        protected CNcEntityBase(INcEntityBase AParent)
        {
            // AParent may be null for a root node. The tree walks treat a null parent as the end
            // of the chain.
            FParent = AParent;
        }

        #endregion

        #region Properties

        /// <summary>
        /// ChangeType of this node.
        /// </summary>
        public NcChangeType ChangeType
        {
            get { return FChangeType; }
            set { FChangeType = value; }
        }

        /// <summary>
        /// Parent node.
        /// </summary>
        public INcEntityBase Parent
        {
            get { return FParent; }
        }
        #endregion

        #region Functions

        /// <summary>
        /// Function used to delete this node including all subnodes.
        /// </summary>
        /// <param name="AMessage">Message of Error that happens trough Deletion.</param>
        /// <returns>If deletion was succesful.</returns>
        public virtual bool Delete(ref string AMessage)
        {
            // The cast assumes the root found by GetConfig is a CNcConfig. If no root is reached,
            // FConfig is null, and only the in-use checks below would dereference it.
            CNcConfig FConfig = (CNcConfig)GetConfig();
            // The order of the type checks matters if one of these classes derives from another:
            // the first match decides which section rule applies.
            if (this is CNcList) { // List only can be deleted from Lists folder and when not used in anywhere else.
                if (GetConfigType() != NcConfigType.confLists)
                {
                    AMessage = Properties.Resources.ListCanOnlyBeDeletedInListsSection;
                    return false;
                }
                if (FConfig.ListInUse((CNcList)this))
                {
                    AMessage = Properties.Resources.ListInUse;
                    return false;
                }
            }
            else if (this is CNcNamePart) // Namepart only can be deleted from Name Parts and when not used in anywhere else.
            {
                if (GetConfigType() != NcConfigType.confNameParts)
                {
                    AMessage = Properties.Resources.NamePartCanOnlyBeDeletedInNamePartsSection;
                    return false;
                }
                if (FConfig.NamePartInUse((CNcNamePart)(this)))
                {
                    AMessage = Properties.Resources.NamePartInUse;
                    return false;
                }
            }
            else if (this is CNcNamingConvention) // Naming Convention only can be deleted from Naming Conventions.
            {
                if (GetConfigType() != NcConfigType.confNamingConventions)
                {
                    AMessage = Properties.Resources.NamingConventionCanOnlyBeDeletedInNamingConventionsSection;
                    return false;
                }
            }
            else if (this is CNcListItem) // List Items can only be deleted in Lists. But only when not used anywhere else.
            {
                if (GetConfigType() != NcConfigType.confLists)
                {
                    AMessage = Properties.Resources.ListItemCanOnlyBeDeletedInListsSection;
                    return false;
                }
                if (FConfig.ListItemInUse((CNcListItem)(this)))
                {
                    AMessage = Properties.Resources.ListItemInUse;
                    return false;
                }
            }
            else if (this is CNcNamePartList) // Namepart lists can only be deleted in Name Parts.
            {
                if (GetConfigType() != NcConfigType.confNameParts)
                {
                    AMessage = Properties.Resources.NamePartListCanOnlyBeDeletedInNamePartsSection;
                    return false;
                }
            }
            else if (this is CNcNamingConventionNamePart) // Naming Convention Nameparts (used only inside Naming Convention) only can be deleted within Naming Conventions.
            {
                if (GetConfigType() != NcConfigType.confNamingConventions)
                {
                    AMessage = Properties.Resources.NamingConventionNamePartCanOnlyBeDeletedInNamingConventionsSection;
                    return false;
                }
            }

            // Everything went well. Now Delete the Node.
            FChangeType = NcChangeType.ctDeleted;
            return true;
        }

        /// <summary>
        /// Function used to check whether a Node belongs to Lists, Name Parts or Naming Conventions part of the configuration.
        /// </summary>
        /// <returns>Whether a Node belongs to Lists, Name Parts or Naming Conventions part of the configuration.</returns>
        public NcConfigType GetConfigType()
        {
            CNcEntityBase FBase = this;
            int FLoopCount = 0;
            // The walk goes up at most ten levels, so a cycle in the Parent links cannot loop
            // forever. A deeper tree ends in an OverflowException instead of a result.
            while (FBase != null && FLoopCount < 10)
            {
                // The nearest section node above this one wins, so an entry takes the section of
                // its closest section ancestor.
                if ((FBase is CNcConfigLists) || (FBase is CNcConfigNameParts) || (FBase is CNcConfigNamingConventions))
                {
                    if (FBase is CNcConfigLists)
                    {
                        return NcConfigType.confLists;
                    }
                    else if (FBase is CNcConfigNameParts)
                    {
                        return NcConfigType.confNameParts;
                    }
                    else if (FBase is CNcConfigNamingConventions)
                    {
                        return NcConfigType.confNamingConventions;
                    }
                }
                else
                {
                    // This cast throws InvalidCastException if a parent implements INcEntityBase
                    // without deriving from CNcEntityBase.
                    FBase = (CNcEntityBase)FBase.Parent;
                }
                FLoopCount++;
                // For example, a chain of ten non-section nodes raises the exception on the tenth
                // step, even when the section node would have been the eleventh.
                if (FLoopCount >= 10)
                {
                    throw new OverflowException(Properties.Resources.FailedFindConfigurationType);
                }
            }
            // Reached only when a null parent ends the walk before any section node is found, for
            // example for the root configuration itself.
            return NcConfigType.confUnknown;
        }

        /// <summary>
        /// Function used to get a generic parent object. It loops through the tree up to the root node of the configuration.
        /// </summary>
        /// <returns>Parent object found.</returns>
        public INcConfig GetConfig()
        {
            CNcEntityBase FBase = this;
            int FLoopCount = 0;
            // This uses the same ten-level limit as GetConfigType, so both methods fail on trees
            // of the same depth.
            while (FBase != null && FLoopCount < 10)
            {
                if (FBase is CNcConfig)
                {
                    return (CNcConfig)(FBase);
                }
                else
                {
                    FBase = (CNcEntityBase)FBase.Parent;
                }
                FLoopCount++;
                if (FLoopCount >= 10)
                {
                    throw new OverflowException(Properties.Resources.FailedFindConfigurationRoot);
                }
            }
            // Reached when the chain of parents ends without a CNcConfig. Callers such as Delete
            // must cope with a null result.
            return null;
        }
        #endregion
    }

    #endregion
}
