using System.Runtime.InteropServices;

namespace Bratenix.PWwrapper
{
    public static class PWDocumentSet
    {
        /// <summary>
        /// Creates a flat set document in lProjectId holding the given first member; the set's
        /// document id and set id come back through the ref arguments.
        /// </summary>
        [DllImport("dmscli.dll", CharSet = CharSet.Unicode)]
        public static extern bool aaApi_CreateFlatSet(int lProjectId, ref int lplDocumentId, ref int lplSetId, int lFlags, string lpctstrName, string lpctstrDesc, int lMemberProjectId, int lMemberDocumentId, bool bLeaveOut);

        /// <summary>
        /// Selects the set document and its members; returns the number of members.
        /// </summary>
        [DllImport("dmscli.dll", CharSet = CharSet.Unicode)]
        public static extern int aaApi_SelectSet(int lSetId);

        [DllImport("dmscli.dll", CharSet = CharSet.Unicode)]
        public static extern int aaApi_GetSetNumericProperty(int lPropertyId, int lIndex);

        [DllImport("dmscli.dll", CharSet = CharSet.Unicode)]
        public static extern bool aaApi_AddFlatSetMember(int lSetId, int lProjectId, int lDocumentId, bool bLeaveOut);
    }
}
