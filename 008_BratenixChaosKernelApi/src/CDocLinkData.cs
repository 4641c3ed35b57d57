/*
 * Plain value holder for one link's placement: tile mode, file name, the E, N and Z insert and
 * scale values, rotation and layer. CDocLink keeps one privately and copies values in and out with
 * Copy, and CDocLink.Parse fills one from a saved line.
 */
using System;

namespace Bratenix.ChaosKernel.Api
{
    /// <summary>
    /// No validation is done: any value, including null strings, NaN or zero scales, is stored
    /// exactly as given.
    /// </summary>
    public class CDocLinkData
    {
        public CDocLinkData()
        {
        }

        /// <summary>
        /// Defaults for a fresh link are tile mode 1, scales of 1.0, zero insert values and
        /// rotation, and an encoded default layer name.
        /// </summary>
        private Int32 mTileMode = 1;
        private String mFileName = String.Empty;
        private Double mInsertE;
        private Double mInsertN;
        private Double mInsertZ;
        private Double mScaleE = 1.0;
        private Double mScaleN = 1.0;
        private Double mScaleZ = 1.0;
        private Double mRotation;
        private String mLayer = EncodedStrings.Get(1804506954);

        /// <summary>
        /// Copies every field from data. A null source leaves all current values unchanged rather
        /// than resetting them to the defaults above.
        /// </summary>
        public void Copy(in CDocLinkData data)
        {
            if (data != null)
            {
                mTileMode = data.TileMode;
                mFileName = data.FileName;
                mInsertE = data.InsertE;
                mInsertN = data.InsertN;
                mInsertZ = data.InsertZ;
                mScaleE = data.ScaleE;
                mScaleN = data.ScaleN;
                mScaleZ = data.ScaleZ;
                mRotation = data.Rotation;
                mLayer = data.Layer;
            }
        }

        public Int32 TileMode
        {
            get
            {
                return mTileMode;
            }
            set
            {
                mTileMode = value;
            }
        }

        public String FileName
        {
            get
            {
                return mFileName;
            }
            set
            {
                mFileName = value;
            }
        }

        public Double InsertE
        {
            get
            {
                return mInsertE;
            }
            set
            {
                mInsertE = value;
            }
        }

        public Double InsertN
        {
            get
            {
                return mInsertN;
            }
            set
            {
                mInsertN = value;
            }
        }

        public Double InsertZ
        {
            get
            {
                return mInsertZ;
            }
            set
            {
                mInsertZ = value;
            }
        }

        public Double ScaleE
        {
            get
            {
                return mScaleE;
            }
            set
            {
                mScaleE = value;
            }
        }

        public Double ScaleN
        {
            get
            {
                return mScaleN;
            }
            set
            {
                mScaleN = value;
            }
        }

        public Double ScaleZ
        {
            get
            {
                return mScaleZ;
            }
            set
            {
                mScaleZ = value;
            }
        }

        public Double Rotation
        {
            get
            {
                return mRotation;
            }
            set
            {
                mRotation = value;
            }
        }

        public String Layer
        {
            get
            {
                return mLayer;
            }
            set
            {
                mLayer = value;
            }
        }
    }
}
