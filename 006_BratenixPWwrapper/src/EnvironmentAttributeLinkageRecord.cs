/*
 * Groups a table ID with a PWConstants._AAEALINKAGE linkage value so the two travel together as
 * one record. Both are read-write properties that store and return their field with no checks, and
 * the class sets nothing at construction.
 */
namespace Bratenix.PWwrapper
{
    public class EnvironmentAttributeLinkageRecord
    {
        #region Private Members

        private int _lTableId;
        private PWConstants._AAEALINKAGE _lpLinkage;

        #endregion

        #region Public Properties

        public int lTableId
        {
            get
            {
                return this._lTableId;
            }

            set
            {
                this._lTableId = value;
            }
        }

        public PWConstants._AAEALINKAGE lpLinkage
        {
            get
            {
                return this._lpLinkage;
            }

            set
            {
                this._lpLinkage = value;
            }
        }
        #endregion
    }
}
