// Stand-in for DevExpress (grid support): banded views, cell view info, grid mouse arguments and the grid's popup menu items.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class GridBand
    {
        public string Caption { get; set; }
        public string Name { get; set; }
        public int VisibleIndex { get; set; }
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
    }

    public class GridBandCollection : Collection<GridBand>
    {
        public GridBand Add() { var band = new GridBand { VisibleIndex = Count }; Add(band); return band; }
        public void AddRange(GridBand[] bands) { foreach (var b in bands) Add(b); }
    }

    public class BandedGridView : DevExpress.XtraGrid.Views.Grid.GridView
    {
        public GridBandCollection Bands { get; } = new GridBandCollection();
        internal override int BandIndex(GridColumn column) => column.OwnerBand == null ? Bands.Count : Bands.IndexOf(column.OwnerBand);
    }
}

namespace DevExpress.Utils.Menu
{
    public class DXMenuItem
    {
        private readonly EventHandler _click;
        public DXMenuItem(string caption, EventHandler click, Image image) { Caption = caption; _click = click; Image = image; }
        public string Caption { get; set; }
        public Image Image { get; set; }
        public bool Enabled { get; set; } = true;
        internal void PerformClick() => _click?.Invoke(this, EventArgs.Empty);
    }

    public class DXPopupMenu
    {
        public List<DXMenuItem> Items { get; } = new List<DXMenuItem>();
    }
}
