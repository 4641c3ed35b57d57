// Stand-in for the VSTO runtime (Microsoft.Office.Tools, .Ribbon, .Excel, .Word): the add-in base class whose Startup and
// Shutdown the host raises, the factories, and the ribbon with the controls and events the add-ins' ribbons use.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Microsoft.Office.Tools.Ribbon;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("OfficeHost")]

namespace Microsoft.Office.Tools
{
    public class Factory
    {
        private readonly RibbonFactory ribbonFactory = new RibbonFactory();
        public RibbonFactory GetRibbonFactory() => ribbonFactory;
    }

    /// <summary>Base of an add-in's ThisAddIn. The host creates it with its ApplicationFactory, asks it for its ribbons,
    /// then raises Startup; on closing it raises Shutdown.</summary>
    public abstract class AddInBase
    {
        protected AddInBase(Factory factory, IServiceProvider serviceProvider) { }
        public event EventHandler Startup;
        public event EventHandler Shutdown;
        protected virtual IRibbonExtension[] CreateRibbonObjects() => new IRibbonExtension[0];
        public IRibbonExtension[] CreateRibbons() => CreateRibbonObjects();
        public virtual void OnStartup() => Startup?.Invoke(this, EventArgs.Empty);
        public virtual void OnShutdown() => Shutdown?.Invoke(this, EventArgs.Empty);
    }
}

namespace Microsoft.Office.Tools.Excel
{
    public class ApplicationFactory : Factory
    {
        public ApplicationFactory(Microsoft.Office.Interop.Excel.Application application) { Application = application; }
        public Microsoft.Office.Interop.Excel.Application Application { get; }
    }
}

namespace Microsoft.Office.Tools.Word
{
    public class ApplicationFactory : Factory
    {
        public ApplicationFactory(Microsoft.Office.Interop.Word.Application application) { Application = application; }
        public Microsoft.Office.Interop.Word.Application Application { get; }
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    public interface IRibbonExtension { }

    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);
    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);

    public class RibbonUIEventArgs : EventArgs { }

    public class RibbonControlEventArgs : EventArgs
    {
        public RibbonControlEventArgs(RibbonControl control) { Control = control; }
        public RibbonControl Control { get; }
    }

    public class RibbonFactory
    {
        public RibbonTab CreateRibbonTab() => new RibbonTab();
        public RibbonGroup CreateRibbonGroup() => new RibbonGroup();
        public RibbonButton CreateRibbonButton() => new RibbonButton();
        public RibbonCheckBox CreateRibbonCheckBox() => new RibbonCheckBox();
        public RibbonDropDown CreateRibbonDropDown() => new RibbonDropDown();
        public RibbonDropDownItem CreateRibbonDropDownItem() => new RibbonDropDownItem();
        public RibbonLabel CreateRibbonLabel() => new RibbonLabel();
        public RibbonSeparator CreateRibbonSeparator() => new RibbonSeparator();
    }

    public class RibbonBase : Component, IRibbonExtension
    {
        public RibbonBase(RibbonFactory factory) { Factory = factory; }
        public RibbonFactory Factory { get; }
        public IList<RibbonTab> Tabs { get; } = new List<RibbonTab>();
        public string Name { get; set; }
        public string RibbonType { get; set; }
        public event RibbonUIEventHandler Load;
        /// <summary>
        /// Load is raised only when something calls OnLoad; in a VSTO add-in the Office runtime
        /// raises it when the ribbon is loaded.
        /// </summary>
        public void OnLoad() => Load?.Invoke(this, new RibbonUIEventArgs());
    }

    public abstract class RibbonComponent : Component
    {
        public string Name { get; set; }
        public object Tag { get; set; }
    }

    public class RibbonTab : RibbonComponent
    {
        public string Label { get; set; }
        public IList<RibbonGroup> Groups { get; } = new List<RibbonGroup>();
    }

    /// <summary>
    /// These properties are only stored and nothing is drawn, whereas in a VSTO add-in a change to
    /// Label, Enabled or Visible at run time updates the Office ribbon.
    /// </summary>
    public abstract class RibbonControl : RibbonComponent
    {
        public string Label { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public string ScreenTip { get; set; }
        public string SuperTip { get; set; }
        public Image Image { get; set; }
        public bool ShowImage { get; set; }
        public bool ShowLabel { get; set; } = true;
        public Microsoft.Office.Core.RibbonControlSize ControlSize { get; set; }
    }

    public class RibbonGroup : RibbonControl
    {
        public IList<RibbonControl> Items { get; } = new List<RibbonControl>();
    }

    public class RibbonButton : RibbonControl
    {
        public event RibbonControlEventHandler Click;
        public void PerformClick() => Click?.Invoke(this, new RibbonControlEventArgs(this));
    }

    public class RibbonCheckBox : RibbonControl
    {
        public bool Checked { get; set; }
        public event RibbonControlEventHandler Click;
        public void PerformClick() { Checked = !Checked; Click?.Invoke(this, new RibbonControlEventArgs(this)); }
    }

    public class RibbonDropDownItem : RibbonComponent
    {
        public string Label { get; set; }
        public Image Image { get; set; }
    }

    public class RibbonDropDown : RibbonControl
    {
        public IList<RibbonDropDownItem> Items { get; } = new List<RibbonDropDownItem>();
        private RibbonDropDownItem selected;
        public RibbonDropDownItem SelectedItem { get => selected != null && Items.Contains(selected) ? selected : Items.FirstOrDefault(); set => selected = value; }
        public int SelectedItemIndex { get => Items.IndexOf(SelectedItem); set => SelectedItem = value >= 0 && value < Items.Count ? Items[value] : null; }
        public event RibbonControlEventHandler SelectionChanged;
        public void PerformSelectionChanged() => SelectionChanged?.Invoke(this, new RibbonControlEventArgs(this));
    }

    public class RibbonLabel : RibbonControl { }

    public class RibbonSeparator : RibbonControl { }
}

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    // The Word ribbon names this runtime namespace in a using line and calls nothing in it.
    internal static class Namespace { }
}
