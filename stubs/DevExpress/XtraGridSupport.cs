// Stand-in for DevExpress (grid support): banded views, cell view info, grid mouse arguments and the grid's popup menu items.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    /// <summary>
    /// A band here has no Columns collection, unlike DevExpress, where GridBand lists its columns;
    /// in this stub a column joins a band only through its OwnerBand.
    /// </summary>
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

    // Band captions are drawn over the upper half of the column headers of their columns.
    public class BandedGridView : DevExpress.XtraGrid.Views.Grid.GridView
    {
        public BandedGridView()
        {
            Grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            Grid.ColumnHeadersHeight = 2 * Grid.ColumnHeadersHeight;
            Grid.CellPainting += (s, e) =>
            {
                if (e.RowIndex != -1 || e.ColumnIndex < 0) return;
                e.PaintBackground(e.CellBounds, false);
                var lower = new Rectangle(e.CellBounds.X + 2, e.CellBounds.Y + e.CellBounds.Height / 2, e.CellBounds.Width - 4, e.CellBounds.Height / 2);
                TextRenderer.DrawText(e.Graphics, Convert.ToString(e.Value), e.CellStyle.Font, lower, e.CellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                e.Handled = true;
            };
            Grid.Paint += (s, e) =>
            {
                foreach (var band in Bands)
                {
                    var cells = Columns.Where(c => c.OwnerBand == band && c.Shown?.Visible == true).Select(c => Grid.GetCellDisplayRectangle(c.Shown.Index, -1, false)).Where(r => r.Width > 0).ToList();
                    if (cells.Count == 0) continue;
                    var bounds = new Rectangle(cells.Min(r => r.Left), cells[0].Top, cells.Max(r => r.Right) - cells.Min(r => r.Left) - 1, Grid.ColumnHeadersHeight / 2);
                    e.Graphics.FillRectangle(SystemBrushes.Control, bounds);
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds);
                    TextRenderer.DrawText(e.Graphics, band.Caption, band.AppearanceHeader.Font, bounds, SystemColors.ControlText);
                }
            };
        }

        public GridBandCollection Bands { get; } = new GridBandCollection();
        internal override int BandIndex(GridColumn column) => column.OwnerBand == null ? Bands.Count : Bands.IndexOf(column.OwnerBand);
    }
}

namespace DevExpress.Utils.Menu
{
    public class DXMenuItem
    {
        /// <summary>
        /// The click handler is fixed at construction and there is no Click event, unlike
        /// DevExpress, where DXMenuItem raises a Click event that handlers can join later.
        /// </summary>
        private readonly EventHandler _click;
        public DXMenuItem(string caption, EventHandler click, Image image) { Caption = caption; _click = click; Image = image; }
        public string Caption { get; }
        public Image Image { get; }
        public bool Enabled { get; set; } = true;
        internal void PerformClick() => _click?.Invoke(this, EventArgs.Empty);
    }

    public class DXPopupMenu
    {
        public List<DXMenuItem> Items { get; } = new List<DXMenuItem>();
    }
}
