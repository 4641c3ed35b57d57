using System.Collections.Generic;

namespace Bratenix.PWwrapper
{
    /// <summary>
    /// Format, default and value-list sources of one environment attribute definition.
    /// </summary>
    public class ValueList
    {
        public int FieldLength { get; set; }
        public string FieldFormat { get; set; }
        public string DefaultValueSource { get; set; }
        public string ValueListSource { get; set; }
        public SortedList<string, string> PrerequisiteValueList { get; set; }
    }
}
