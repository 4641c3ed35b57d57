namespace Bratenix.NamingConvention.Api
{
    /// <summary>
    /// Represents a reference to a NcNamePart object inside a NcConfiguration object.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class CNcNamingConventionNamePart : CNcEntityBase, INcNamingConventionNamePart
    {
        private INcNamePart FNamePart;
        private readonly string FNamePartId;
        private int FPosition;
        private string FId = "";

        /// <summary>
        /// Creates an empty CNcNamingConventionNamePart object.
        /// </summary>
        /// <param name="AParent">A reference to the object owning this object.</param>
        /// <param name="AId">Id of the NamingConventionNamePart.</param>
        /// <param name="ANamePartId">Id of the related NamePart.</param>
        /// <param name="APosition">Position in a NamingConvention.</param>
        public CNcNamingConventionNamePart(INcEntityBase AParent, string AId, string ANamePartId, int APosition) : base(AParent)
        {
            FId = AId;
            FNamePart = null;
            FNamePartId = ANamePartId;
            FPosition = APosition;
        }

        /// <summary>
        /// Frees memory.
        /// </summary>
        ~CNcNamingConventionNamePart()
        {
        }

        /// <summary>
        /// Id of a NamePart in a NamingConvention.
        /// </summary>
        public string Id
        {
            get
            {
                return FId;
            }
        }

        /// <summary>
        /// The NamePart object in the configuration related to this object.
        /// </summary>
        public INcNamePart NamePart
        {
            get
            {
                // The name part is looked up lazily by id on first access and cached; while the
                // lookup fails it stays null and is retried on every read.
                if (FNamePart == null)
                {
                    // GetConfig must return a CNcConfig here, or the cast throws.
                    CNcConfigNameParts LConfigNameParts = (CNcConfigNameParts) ((CNcConfig)GetConfig()).ConfigNameParts;
                    CNcNamePart LNamePart = (CNcNamePart) LConfigNameParts.FindById(FNamePartId);
                    if (LNamePart != null)
                    {
                        FNamePart = LNamePart;
                    }
                }
                
                return FNamePart;
            }
        }

        /// <summary>
        /// Id of the related NamePart.
        /// </summary>
        public string NamePartId
        {
            get
            {
                return FNamePartId;
            }
        }

        /// <summary>
        /// Position of a NamingConventionNamePart in a NamingConvention.
        /// </summary>
        public int Position
        {
            get
            {
                return FPosition;
            }

            set
            {
                // Setting the same position does not mark the entry modified.
                if (value != FPosition)
                {
                    // An added entry stays ctAdded after edits so it is still inserted rather than
                    // updated on commit.
                    if (ChangeType != NcChangeType.ctAdded)
                    {
                        ChangeType = NcChangeType.ctModified;
                    }
                    FPosition = value;
                }
            }
        }
    }
}
