using System;
using System.Linq;
using System.Runtime.InteropServices;
using Bratenix.NamingConvention.Api.Properties;


namespace Bratenix.NamingConvention.Api
{
    /// <summary>
    /// Sub class to CNcConfiguration.
    /// 
    /// Object to handle a collection of naming conventions.
    /// </summary>
    [ComVisible(false)]
    public sealed class CNcConfigNamingConventions : CNcEntityBase, INcConfigNamingConventions
    {
        /// <summary>
        /// The collection itself.
        /// </summary>
        private readonly INcNamingConventions FNamingConventions;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="AParent">Config object owning this object.</param>
        public CNcConfigNamingConventions(INcEntityBase AParent) :
            base(AParent)
        {
            // The collection is created once here and never replaced, so callers holding Items
            // keep seeing every later Add.
            FNamingConventions = new CNcNamingConventions();
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~CNcConfigNamingConventions()
        {

        }

        /// <summary>
        /// Returns list items collection.
        /// </summary>
        public INcNamingConventions Items
        {
            get
            {
                return FNamingConventions;
            }
        }

        /// <summary>
        /// Find naming convention from its unique ID.
        /// </summary>
        /// <param name="AId">Naming convention ID.</param>
        /// <returns>The found convention, else NIL.</returns>
        public INcNamingConvention FindById(string AId)
        {
            // Every item is cast to CNcNamingConvention, so an item of another INcNamingConvention
            // type added through Items throws InvalidCastException here.
            foreach (CNcNamingConvention c in FNamingConventions)
            {
                // Ids compare case-insensitively under the current culture, so "ABC" and "abc"
                // find the same convention.
                if (String.Equals(c.Id, AId, StringComparison.CurrentCultureIgnoreCase))
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>
        /// Find naming convention from its unique name.
        /// </summary>
        /// <param name="AName">The name.</param>
        /// <returns>The found convention, else NIL.</returns>
        public INcNamingConvention FindByName(string AName)
        {
            // Returns the first match in insertion order, including a convention marked deleted.
            foreach (CNcNamingConvention c in FNamingConventions)
            {
                // Names compare case-insensitively under the current culture, so "Report" and
                // "REPORT" count as the same name.
                if (String.Equals(c.Name, AName, StringComparison.CurrentCultureIgnoreCase))
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>
        /// Find naming convention from its document type tag.
        /// </summary>
        /// <param name="ADocumentTypeTag">Document type tag.</param>
        /// <returns>The found convention, else NIL.</returns>
        public INcNamingConvention FindByDocumentType(string ADocumentTypeTag)
        {
            foreach (CNcNamingConvention c in FNamingConventions)
            {
                // Only the first convention with a matching tag is returned; any later convention
                // with the same tag is never found here.
                if (String.Equals(c.DocumentTypeTag, ADocumentTypeTag, StringComparison.CurrentCultureIgnoreCase))
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>
        /// Create a unique not already existing naming convention name.
        /// </summary>
        /// <returns>Unique name</returns>
        private string GetNewName()
        {
            // Numbering starts at 2 for the first clash, giving e.g. base, "base 2", "base 3"; the
            // loop ends at the first name FindByName does not find.
            string basename = Resources.NewNamingConvention;
            string newName = basename;
            int count = 1;

            while (FindByName(newName) != null)
            {
                count++;
                newName = basename + " " + count.ToString();
            }
            return newName;
        }

        /// <summary>
        /// Add a new naming convention
        /// </summary>
        /// <param name="AName">The naming convention name</param>
        /// <returns>The new naming convention object</returns>
        public INcNamingConvention Add(string AName)
        {
            // A name held only by a convention marked deleted may be reused, so the collection can
            // then hold two entries with that name.
            CNcNamingConvention existing = null;
            foreach (CNcNamingConvention c in FNamingConventions)
            {
                if (c.ChangeType != NcChangeType.ctDeleted &&
                    String.Equals(c.Name, AName, StringComparison.CurrentCultureIgnoreCase))
                {
                    existing = c;
                    break;
                }
            }

            if (existing != null && existing.ChangeType != NcChangeType.ctDeleted)
            {
                throw new ArgumentException(Resources.NamingConventionAlreadyExistsPrompt + AName);
            }

            // A fresh GUID string becomes the Id, so FindById stays unambiguous even when names
            // repeat.
            string Id = Guid.NewGuid().ToString();
            CNcNamingConvention newConvention = new CNcNamingConvention(this, Id, AName);
            // Marking the item as added makes HasChanges report true until the change type is
            // reset elsewhere.
            newConvention.ChangeType = NcChangeType.ctAdded;
            FNamingConventions.Add(newConvention);
            return newConvention;
        }

        /// <summary>
        /// Add a new naming convention
        /// </summary>
        /// <returns>The new naming convention object</returns>
        public INcNamingConvention Add()
        {
            string name = GetNewName();

            return this.Add(name);
        }

        /// <summary>
        /// Check whether there are any changes in the collection and its convention items.
        /// </summary>
        /// <returns>True if there are any changes at all.</returns>
        public bool HasChanges()
        {
            // A convention counts as changed if it or any of its name parts is added, deleted or
            // modified; the first hit ends the scan.
            foreach (CNcNamingConvention c in FNamingConventions)
            {
                if (c.ChangeType == NcChangeType.ctAdded ||
                    c.ChangeType == NcChangeType.ctDeleted ||
                    c.ChangeType == NcChangeType.ctModified)
                {
                    return true;
                }

                foreach(CNcNamingConventionNamePart np in c.Items)
                {
                    if (np.ChangeType == NcChangeType.ctAdded ||
                        np.ChangeType == NcChangeType.ctDeleted ||
                        np.ChangeType == NcChangeType.ctModified)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Check whether we can save the changes.
        /// </summary>
        /// <param name="AMessage">Return message according to the result.</param>
        /// <returns>True if we can, false otherwise.</returns>
        public bool CanSave(ref string AMessage)
        {
            // Stops at the first convention that cannot be saved, so AMessage carries only that
            // convention's message.
            foreach (INcNamingConvention c in FNamingConventions)
            {
                if (!((CNcNamingConvention)c).CanSave(ref AMessage))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Get name parts and values for an existing document.
        /// </summary>
        /// <param name="AFilename">Complete document filename.</param>
        /// <param name="ADocumentTypeName">Documenttype of the document, so that we get the corrents naming parts collection.</param>
        /// <returns>The names parts and their values, else NIL.</returns>
        public INcNamePartsWithValues GetDocumentNameParts(string AFilename, string ADocumentTypeName)
        {
            // The convention is looked up by its document type tag, compared case-insensitively.
            INcNamingConvention nc = FindByDocumentType(ADocumentTypeName);
            if (nc != null)
            {
                // The shared NamePartsWithValues object of the convention is cleared and refilled,
                // so earlier results returned from this method change too.
                nc.NamePartsWithValues.ClearNamePartsAndValues();
                // The bool result of parsing is dropped; a name that only partly matches still
                // returns the partly filled collection.
                nc.NamePartsWithValues.SetNamePartsWithValues(AFilename);
                return nc.NamePartsWithValues;
            }

            return null;
        }
    }
}
