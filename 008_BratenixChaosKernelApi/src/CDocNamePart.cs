/*
 * Wraps a docNamePart XML element and its docNamePartItem children as an editable collection. Each
 * setting is stored as the text of a named child element. The constructor wraps the item elements
 * that already exist. Add creates a new item element and wraps it, and Delete and RemoveItem
 * remove both the element and the wrapper, so the XML and the collection stay in step. Items read
 * and write their fields through the part's GetText and SetText, so any item edit marks the part
 * as modified. IsValidPart checks a candidate string against either the item values or a sequence
 * number range.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using System.Xml;

namespace Bratenix.ChaosKernel.Api
{
    /// <summary>
    /// A part of document names (a docNamePart element): its length and its allowed values, or a sequence number.
    /// </summary>
    [ComVisible(false)]
    public class CDocNamePart : Collection<IDocNamePartItem>, IDocNamePart
    {
        public const string XmlNodeName = "docNamePart";
        public const string XmlItemNodeName = "docNamePartItem";
        private readonly CDocNameParts mParent;
        private readonly XmlNode mNode;
        private bool mIsModified;

        public CDocNamePart(in CDocNameParts parent, in XmlNode node)
        {
            mParent = parent;
            mNode = node;
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.Name == XmlItemNodeName)
                    Items.Add(new CDocNamePartItem(this, child));
            }
        }

        /// <summary>
        /// A missing child element reads as an empty string, so callers never get null back.
        /// </summary>
        internal string GetText(XmlNode node, string name) => node[name]?.InnerText ?? string.Empty;
        /// <summary>
        /// The first write of a setting creates its child element, and every write sets the
        /// modified flag, even when the value is unchanged.
        /// </summary>
        internal void SetText(XmlNode node, string name, string value)
        {
            (node[name] ?? CXmlHelpers.CreateChildXmlNode(in node, name)).InnerText = value;
            mIsModified = true;
        }

        public IDocNameParts Parent => mParent;
        public IDocManager DocManager => mParent.DocManager;
        public IConnection Connection => mParent.Connection;
        public IMetadataConfig Config => mParent.Config;
        public bool IsModified => mIsModified;
        public void ResetIsModified() { mIsModified = false; }
        public void Save() { Config.Save(); }

        public string Name { get => GetText(mNode, "name"); set => SetText(mNode, "name", value); }
        public int Length
        {
            // TryParse leaves 0 when the text is missing or not a number, so such a part has
            // length 0 and only an empty string passes the length check in IsValidPart.
            get { int.TryParse(GetText(mNode, "length"), out int length); return length; }
            set => SetText(mNode, "length", value.ToString());
        }
        /// <summary>
        /// Only the exact text "1" reads as true; a missing element or any other text reads as
        /// false.
        /// </summary>
        public bool IsSequenceNumber { get => GetText(mNode, "sequence") == "1"; set => SetText(mNode, "sequence", value ? "1" : "0"); }
        public string StartNumber { get => GetText(mNode, "startNumber"); set => SetText(mNode, "startNumber", value); }
        public string EndNumber { get => GetText(mNode, "endNumber"); set => SetText(mNode, "endNumber", value); }

        /// <summary>
        /// Appends a new element without checking for an existing item of the same value; CopyTo
        /// calls Find first to avoid duplicates.
        /// </summary>
        public IDocNamePartItem Add(string ItemName, string Description)
        {
            CDocNamePartItem item = new CDocNamePartItem(this, CXmlHelpers.CreateChildXmlNode(in mNode, XmlItemNodeName));
            item.Value = ItemName;
            item.Description = Description;
            Items.Add(item);
            return item;
        }

        /// <summary>
        /// Returns the first item whose value matches ignoring case, or null when none does.
        /// </summary>
        public IDocNamePartItem Find(string NameToFind)
        {
            foreach (IDocNamePartItem item in Items)
            {
                if (string.Equals(item.Value, NameToFind, StringComparison.OrdinalIgnoreCase))
                    return item;
            }
            return null;
        }

        /// <summary>
        /// A sequence number part takes digits (within start and end when given); any other part takes one of its values.
        /// </summary>
        public bool IsValidPart(string Part)
        {
            // Example: with Length 3, sequence on, start "1" and end "500", the part "007" parses
            // to 7, which lies within 1..500, so it is valid; "12" fails here on length. A bound
            // whose text does not parse, such as an empty one, is not checked.
            if (Part == null || Part.Length != Length)
                return false;
            if (!IsSequenceNumber)
                return Find(Part) != null;
            if (!long.TryParse(Part, out long number))
                return false;
            return (!long.TryParse(StartNumber, out long start) || number >= start) && (!long.TryParse(EndNumber, out long end) || number <= end);
        }

        /// <summary>
        /// Only clears the modified flag; the XML is not read again.
        /// </summary>
        public void Refresh() { mIsModified = false; }
        public void Delete()
        {
            // The element is removed from the document before the wrapper leaves the parent's
            // collection.
            CXmlHelpers.DeleteXmlNode(mNode.ParentNode, mNode);
            mParent.Remove(this);
        }
        internal void RemoveItem(CDocNamePartItem item, XmlNode node)
        {
            CXmlHelpers.DeleteXmlNode(mNode, node);
            Items.Remove(item);
            mIsModified = true;
        }
        public void Expand(int NewLength, string PaddingChar, bool PadToLeft)
        {
            // Only the first character of PaddingChar is used. Example: "7" expanded to 3 with "0"
            // on the left becomes "007". Values already at or over NewLength keep their text.
            foreach (IDocNamePartItem item in Items)
                item.Value = PadToLeft ? item.Value.PadLeft(NewLength, PaddingChar[0]) : item.Value.PadRight(NewLength, PaddingChar[0]);
            Length = NewLength;
        }
        public void Truncate(int NewLength, bool TruncFromLeft)
        {
            foreach (IDocNamePartItem item in Items)
            {
                // Example: "12345" truncated to 3 from the left keeps "345"; otherwise it keeps
                // "123". Shorter values stay unchanged.
                if (item.Value.Length > NewLength)
                    item.Value = TruncFromLeft ? item.Value.Substring(item.Value.Length - NewLength) : item.Value.Substring(0, NewLength);
            }
            Length = NewLength;
        }
        /// <summary>
        /// Copies the length, the sequence settings and any items whose values the destination
        /// lacks, matched ignoring case. The name is not copied.
        /// </summary>
        public void CopyTo(IDocNamePart Destination, IProgressMeter Progress)
        {
            Destination.Length = Length;
            Destination.IsSequenceNumber = IsSequenceNumber;
            Destination.StartNumber = StartNumber;
            Destination.EndNumber = EndNumber;
            foreach (IDocNamePartItem item in Items)
            {
                if (Destination.Find(item.Value) == null)
                    Destination.Add(item.Value, item.Description);
            }
        }
    }

    /// <summary>
    /// Wraps one docNamePartItem element and keeps no values of its own: all reads and writes go
    /// through the parent part.
    /// </summary>
    [ComVisible(false)]
    public class CDocNamePartItem : IDocNamePartItem
    {
        private readonly CDocNamePart mParent;
        private readonly XmlNode mNode;
        public CDocNamePartItem(in CDocNamePart parent, in XmlNode node) { mParent = parent; mNode = node; }
        public IDocNamePart Parent => mParent;
        public IDocManager DocManager => mParent.DocManager;
        public IConnection Connection => mParent.Connection;
        public IMetadataConfig Config => mParent.Config;
        public string Value { get => mParent.GetText(mNode, "value"); set => mParent.SetText(mNode, "value", value); }
        public string Description { get => mParent.GetText(mNode, "description"); set => mParent.SetText(mNode, "description", value); }
        /// <summary>
        /// Delegates to the parent so that the element and the collection entry are removed
        /// together.
        /// </summary>
        public void Delete() { mParent.RemoveItem(this, mNode); }
        public void Refresh() { }
    }

    public partial class CDocNameParts
    {
        /// <summary>
        /// Creates the container element under the configuration node when it is absent, then
        /// appends a new docNamePart element and names it.
        /// </summary>
        private CDocNamePart ConstructDocNamePart(in string name)
        {
            if (_mNode == null)
                _mNode = CXmlHelpers.CreateChildXmlNode(_mConfig.Node, XmlNodeName);
            CDocNamePart part = new CDocNamePart(this, CXmlHelpers.CreateChildXmlNode(in _mNode, CDocNamePart.XmlNodeName));
            part.Name = name;
            return part;
        }

        /// <summary>
        /// Reads the docNamePart elements of the configuration.
        /// </summary>
        private void Open(bool refresh)
        {
            // The list is emptied first, so a configuration without the container element leaves
            // no parts.
            Items.Clear();
            if (_mNode == null)
                return;
            foreach (XmlNode child in _mNode.ChildNodes)
            {
                if (child.Name == CDocNamePart.XmlNodeName)
                    AddChildDocNamePartNode(new CDocNamePart(this, child), false);
            }
        }
    }

    public partial class CDocNameRule
    {
        /// <summary>
        /// A rule with no parts is incomplete, and so is any rule with a part whose Part is null.
        /// </summary>
        public bool IsComplete()
        {
            if (Parts.Count == 0)
                return false;
            foreach (IDocNameRulePart part in Parts)
            {
                if (part.Part == null)
                    return false;
            }
            return true;
        }

        private CDocNameRuleParts InitializeParts() => new CDocNameRuleParts(this, _mNode);
    }
}
