/*
 * Holds one row that sets a document-side property, label and value against a PW-side attribute,
 * label and value, along with a sync direction and status flags. The System.ComponentModel
 * attributes decide how a property grid shows the row. Only DocValue, PWValue and SyncDirection
 * lack ReadOnly(true), so those three are the ones a grid lets the user edit. IsEqual is computed
 * from the two values and is never stored.
 */
using System;
using System.ComponentModel;

namespace ChaosDesktopCommonCode.Classes
{
    public class MetadataExchange
    {
        private string docProperty;

        private string docLabel;

        private string docValue;

        private string pwAttribute;

        private string pwLabel;

        private string pwValue;

        private SyncDirection _SyncDirection;
        /// <summary>
        /// A new row starts visible and editable. IsMissing starts false.
        /// </summary>
        private bool _Visible = true;
        private bool _Editable = true;
        private bool _IsMissing;

        /// <remarks/>
        [ReadOnly(true)]
        [DisplayName("Custom Property")]
        public string DocProperty
        {
            get
            {
                return this.docProperty;
            }
            set
            {
                this.docProperty = value;
            }
        }

        /// <remarks/>
        [ReadOnly(true)]
        [DisplayName("Label")]
        public string DocLabel
        {
            get
            {
                return this.docLabel;
            }
            set
            {
                this.docLabel = value;
            }
        }

        /// <remarks/>
        [DisplayName("Value")]
        public string DocValue
        {
            get
            {
                // The grid shows this under "Value", the same caption PWValue uses, so the two can
                // only be told apart by their position.
                return this.docValue;
            }
            set
            {
                this.docValue = value;
            }
        }

        /// <remarks/>
        [ReadOnly(true)]
        [DisplayName("Attribute")]
        public string PWAttribute
        {
            get
            {
                return this.pwAttribute;
            }
            set
            {
                this.pwAttribute = value;
            }
        }

        /// <remarks/>
        [ReadOnly(true)]
        [DisplayName("Label")]
        public string PWLabel
        {
            get
            {
                return this.pwLabel;
            }
            set
            {
                this.pwLabel = value;
            }
        }

        /// <remarks/>
        [DisplayName("Value")]
        public string PWValue
        {
            get
            {
                return this.pwValue;
            }
            set
            {
                this.pwValue = value;
            }
        }


        /// <summary>
        /// This is the one flag here without ReadOnly, so a grid lets the user change the direction
        /// for each row.
        /// </summary>
        public SyncDirection SyncDirection
        {
            get { return _SyncDirection; }
            set { _SyncDirection = value; }
        }

        [ReadOnly(true)]
        public bool Visible
        {
            get { return _Visible; }
            set { _Visible = value; }
        }

        [ReadOnly(true)]
        public bool Editable
        {
            get { return _Editable; }
            set { _Editable = value; }
        }

        [ReadOnly(true)]
        public bool IsMissing
        {
            get { return _IsMissing; }
            set { _IsMissing = value; }
        }

        [ReadOnly(true)]
        public bool IsEqual
        {
            get
            {
                // Uses ordinal string equality, so "A" and "a" count as different, two nulls count
                // as equal, and null against "" counts as different.
                return DocValue == PWValue;
            }
        }
    }
}
