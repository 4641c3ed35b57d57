/*
 * Describes one segment of a file name: where it sits, the value taken from it, and its related
 * document code, attribute part, possible values and naming-convention metadata.
 */
using System.Collections.Generic;

namespace PWwrapper.FunctionCalls
{
    public class CodeCheckPart
    {
        public CodeCheckPart() { }

        /// <summary>
        /// Id, Pos and Length start at -1, which marks them as not yet assigned.
        /// </summary>
        public int Id { get; set; } = -1;
        public int Pos { get; set; } = -1;
        public int Length { get; set; } = -1;
        public string FileNamePartValue { get; set; } = "";
        /// <summary>
        /// This member has no initializer, so it stays null until it is assigned.
        /// </summary>
        public Bratenix.PWwrapper.BratenixDocCode PWDocumentCode { get; set; }
        public string PWAttributePart { get; set; } = "";
        public List<string> PWCodePossibleValues { get; set; } = new List<string>() { };
        public string ChaosNamingConventionMetadataName { get; set; } = "";
        public string ChaosGuidExtDocNamePart { get; set; } = "";

        public override string ToString()
        {
            return "Metatyp: " + ChaosNamingConventionMetadataName + " | Värde: " + FileNamePartValue + " | PW: " + PWAttributePart;
        }
    }
}
