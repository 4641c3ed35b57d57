/*
 * Pairs a metadata tag with a description; AttributeName never yields null, and ToString shows
 * only the tag.
 */
using DevExpress.XtraEditors;
 

namespace PWwrapper.FunctionCalls.Classes
{
    public class ChaosMetadata
    {
        public string Tag { get; set; } = "";
        public string Description { get; set; } = "";
        public string AttributeName => Description ?? "";

        public override string ToString() => Tag;

    }
}
