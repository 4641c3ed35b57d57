// Stand-in for DevExpress (tab control): XtraTabControl on a TabControl, its pages as TabPages.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class XtraTabPage : TabPage { }

    /// <summary>
    /// Only Add, Clear and enumeration exist here; the DevExpress collection also offers an
    /// indexer, Count, Insert and Remove.
    /// </summary>
    public class XtraTabPageCollection : IEnumerable<XtraTabPage>
    {
        private readonly TabControl _owner;
        internal XtraTabPageCollection(TabControl owner) { _owner = owner; }
        public void Add(XtraTabPage page) => _owner.TabPages.Add(page);
        public void Clear() => _owner.TabPages.Clear();
        public IEnumerator<XtraTabPage> GetEnumerator() => _owner.TabPages.OfType<XtraTabPage>().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class XtraTabControl : TabControl
    {
        public XtraTabControl() { TabPages = new XtraTabPageCollection(this); }
        public new XtraTabPageCollection TabPages { get; }
        public XtraTabPage SelectedTabPage { get => SelectedTab as XtraTabPage; set => SelectedTab = value; }
    }
}
