/*
 * Result codes of a validation check, and one group name with its list of error texts.
 */
using System.Collections.Generic;

namespace PWwrapper.FunctionCalls
{
    public enum ValidationCode
    {
        OK,
        DocumentTypeNotConfigured,
        MetadataNotMapped
    }

    public class ValidationCheckResponse
    {
        public string Group { get; set; }
        public List<string> Errors { get; set; }
    }
}
