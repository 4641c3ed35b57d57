/*
 * Holds an inclusive size range and tests folder items against it when a search runs. Matches is
 * the only place the range is used: items that are not IDocument are never filtered by size, while
 * documents must have a Size within MinSize..MaxSize inclusive. The constructor sets the range to
 * 0..long.MaxValue, so a new instance accepts every document with a non-negative size until a
 * caller narrows it. The setters do not check that MinSize is at most MaxSize.
 */
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    [Guid("5E965BDB-63E7-4053-959B-49694E702B44")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Bratenix.ChaosKernel.Api.CSizeSearchCriteria")]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(ISizeSearchCriteria))]
    public class CSizeSearchCriteria : CSearchCriteria, ISizeSearchCriteria
    {
        /// <summary>
        /// Lower bound, inclusive; compared directly with IDocument.Size.
        /// </summary>
        private long m_MinSize;

        /// <summary>
        /// Upper bound, inclusive; long.MaxValue leaves it open.
        /// </summary>
        private long m_MaxSize;

        public CSizeSearchCriteria()
        {
            m_MinSize = 0L;
            m_MaxSize = long.MaxValue;
        }

        public long MinSize
        {
            get
            {
                return m_MinSize;
            }
            set
            {
                m_MinSize = value;
            }
        }

        public long MaxSize
        {
            get
            {
                return m_MaxSize;
            }
            set
            {
                m_MaxSize = value;
            }
        }

        /// <summary>
        /// Returns false only for a document whose Size falls outside the range. With MinSize 100
        /// and MaxSize 200, sizes 100 and 200 match but 201 does not. If MinSize is set above
        /// MaxSize, no document can match.
        /// </summary>
        public override bool Matches(IFolderItem Item)
        {
            if (Item is IDocument)
            {
                IDocument document = Item as IDocument;
                if (document != null)
                {
                    if (document.Size < m_MinSize)
                    {
                        return false;
                    }
                    if (document.Size > m_MaxSize)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
