/*
 * Groups ChaosProject entries under a tab name; the list starts empty rather than null.
 */
using System.Collections.Generic;

namespace ChaosDesktopCommonCode.Classes
{
    public class ChaosProjectsTabData
    {
        public string TabName { get; set; }

        public List<ChaosProject> Projects { get; set; } = new List<ChaosProject>();
    }
}
