/*
 * Groups main files under a name and a document type, through a class nested inside the otherwise
 * empty DocumentSet.
 */
using Bratenix.ChaosProjectKernal;
using System.Collections.Generic;

namespace PWwrapper.FunctionCalls.Classes
{
    // Document set class
    public class DocumentSet
    {
        public class CollectionOfDocumentType
        {
            public string                   CjName       { get; set; } = "";
            public string                   DocumentType { get; set; } = "";
            /// <summary>
            /// Starts as an empty list rather than null, so files can be added without creating it
            /// first.
            /// </summary>
            public List<MainFile>           Files        { get; set; } = new List<MainFile>() { };
        }
    }
}
