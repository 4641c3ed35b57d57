/*
 * Shows a dialog that compares metadata values held in a document with values held by the DMS
 * client and lets the user choose a sync direction per property. The dialog receives a list of
 * exchange entries and an optional property set. On load it binds the entries whose Visible flag
 * is set to a banded grid, which hideRow rebuilds into a Word band, a direction band and a client
 * band. The property set drives the lock and lookup icons, the blocking of editors and the
 * mandatory-value check that the OK button runs before FormClosing may let the dialog close.
 * Window position and size are restored from settings and written back on close.
 */
using Bratenix.Common.Classes;
using ChaosDesktopCommonCode.Classes;
using ChaosDesktopExcelAddin.Properties;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ChaosDesktopCommonCode.Forms
{
    public partial class FormMetadataExchange : XtraForm
    {
        /// <summary>
        /// Entries as passed in by the caller, including the hidden ones. The grid shows either
        /// this list itself or a filtered copy of it. The copy holds the same entry objects, so
        /// edits made in the grid reach this list either way.
        /// </summary>
        private BindingList<ChaosDesktopCommonCode.Classes.MetadataExchange> _metadataExchanges;
        /// <summary>
        /// May be null. Every feature that needs properties or lookups checks for null first and is
        /// skipped without it.
        /// </summary>
        private PropertySet _propertySet;
        /// <summary>
        /// Context menu items built once by lostMenu and added to the grid's popup menu each time
        /// it opens.
        /// </summary>
        private DXMenuItem[] _menuItems;
        /// <summary>
        /// Names of mandatory properties without a value. The OK click fills it and FormClosing
        /// reads it and then resets it.
        /// </summary>
        private List<string> _missingMandatoryProperties = new List<string>();

        public FormMetadataExchange(BindingList<ChaosDesktopCommonCode.Classes.MetadataExchange> metadataExchanges, PropertySet propertySet)
        {
            // The designer controls must exist before the fields are stored and the layout groups
            // below are touched.
            InitializeComponent();
            _metadataExchanges = metadataExchanges;
            _propertySet = propertySet;
            // Builds the popup menu items once, so gridView1_PopupMenuShowing can reuse them.
            lostMenu();
            // Both option and legend groups start collapsed. layoutControl1_GroupExpandChanged
            // keeps them in step after that.
            layoutControlGroup3.Expanded = false;
            layoutControlGroup2.Expanded = false;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Any failure here, such as a stored value that is not a number, lands in the empty
            // catch and leaves the designer position and size in place.
            try
            {
                string left;
                string top;
                string width;
                string height;
                // An empty stored setting means nothing was saved yet, so the form's current value
                // is used instead. Each of the four values falls back on its own.
                if (Settings.Default.FormMetadataExchangeLeft != string.Empty)
                    left = Settings.Default.FormMetadataExchangeLeft;
                else
                    left = Left.ToString();
                if (Settings.Default.FormMetadataExchangeTop != string.Empty)
                    top = Settings.Default.FormMetadataExchangeTop;
                else
                    top = Top.ToString();
                if (Settings.Default.FormMetadataExchangeWidth != string.Empty)
                    width = Settings.Default.FormMetadataExchangeWidth;
                else
                    width = Width.ToString();
                if (Settings.Default.FormMetadataExchangeHeight != string.Empty)
                    height = Settings.Default.FormMetadataExchangeHeight;
                else
                    height = Height.ToString();

                Location = new Point(int.Parse(left), int.Parse(top));
                Size = new Size(int.Parse(width), int.Parse(height));

                // The restored rectangle may lie on a monitor that no longer exists. In that case
                // the form is centered on the screen it belongs to.
                if (!isOnScreen(this))
                {
                    CenterFormToScreen();
                };
            }
            catch
            {

            }
        }
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Bounds are saved only in the normal state, so a maximized or minimized size never
            // becomes the stored size.
            if (WindowState == FormWindowState.Normal)
            {
                // Failures while saving the settings are swallowed, so closing always finishes.
                try
                {
                    Settings.Default.FormMetadataExchangeLeft = Left.ToString();
                    Settings.Default.FormMetadataExchangeTop = Top.ToString();
                    Settings.Default.FormMetadataExchangeWidth = Width.ToString();
                    Settings.Default.FormMetadataExchangeHeight = Height.ToString();
                    Settings.Default.Save();
                }
                catch
                {

                }
            }
        }
        /// <summary>
        /// Returns true only if the whole form rectangle fits inside the working area of a single
        /// screen. A form that straddles two monitors, or sticks out past the taskbar, counts as
        /// off screen.
        /// </summary>
        public bool isOnScreen(Form form)
        {
            foreach (Screen screen in Screen.AllScreens)
            {
                Rectangle formRectangle = new Rectangle(form.Left, form.Top,
                                                        form.Width, form.Height);

                if (screen.WorkingArea.Contains(formRectangle))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Centers the form in the working area of the screen that holds it. Math.Max keeps the
        /// top-left corner inside that area when the form is larger than the area.
        /// </summary>
        protected void CenterFormToScreen()
        {
            Rectangle workArea = Screen.FromControl(this).WorkingArea;
            // Example: work area X 0, width 1920, form width 1012 gives X = (1920 - 1012) / 2 =
            // 454. A form 2000 wide gives -40, which Math.Max raises to 0.
            Location = new Point()
            {
                X = Math.Max(workArea.X, workArea.X + (workArea.Width - Width) / 2),
                Y = Math.Max(workArea.Y, workArea.Y + (workArea.Height - Height) / 2),
            };
        }

        private void FormMetadataExchange_Load(object sender, EventArgs e)
        {
            // At first only entries with Visible set are shown, wrapped in a new list. checkEdit1
            // can later swap in the full list.
            gridControl1.DataSource = new BindingList<ChaosDesktopCommonCode.Classes.MetadataExchange>(_metadataExchanges.Where(metadataExchange => metadataExchange.Visible).ToList());

            // Forces the grid to create its view and bind the data now, so that PopulateColumns
            // and the column lookups by field name in hideRow find columns.
            gridControl1.ForceInitialize();

            gridView1.PopulateColumns();
            gridView1.BestFitColumns();

            // hideRow calls PopulateColumns, which recreates the columns and drops their filters.
            // The two check-box handlers are called afterwards to apply the filters again. Passing
            // null is fine because they ignore both arguments.
            hideRow();
            checkEdit5_CheckedChanged(null, null);
            checkEdit2_CheckedChanged(null, null);

            // Starts with an empty list, so a dialog that is opened again begins clean.
            _missingMandatoryProperties = new List<string>();
            layoutControlItem13a.Text = ChaosDesktopCommonCode.Forms.MyResourceNames.LookupsOnMetaItem;
            layoutControlItem23a.Text = ChaosDesktopCommonCode.Forms.MyResourceNames.LookupsOnMetaItem;
            // Light pink is the same colour that gridView1_RowCellStyle uses for missing
            // properties, so this legend entry matches the grid.
            layoutControlItem23a.AppearanceItemCaption.BackColor = Color.LightPink;
            setLanguage();
        }
        /// <summary>
        /// Replaces the designer's placeholder captions with localized texts. Legend items whose
        /// text Load sets are not touched here.
        /// </summary>
        private void setLanguage()
        {
            Text = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_PW_METADATA_EXCHANGE;

            layoutControlItem13.Text = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_METADATA_COMPARISION;
            layoutControlGroup3.Text = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_OPTIONS;
            layoutControlGroup2.Text = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_LEGEND_METADATA_EXCHANGE;
            layoutControlItem7.Text = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_OPTIONS_CHANGE_SELECTED;
            simpleButton1.Text = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_OPTIONS_UPDATE;
            checkEdit6.Text = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_OPTIONS_VIEW_PW_ATTRIBUTES;
            checkEdit4.Text = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_OPTIONS_SHOW_FIELDS;
            checkEdit5.Text = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_OPTIONS_HIDE_ROW;
            checkEdit2.Text = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_OPTIONS_HIDE_NON_EDIT;
            checkEdit1.Text = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_OPTIONS_SHOW_ALL;
            simpleButton4.Text = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_OPTIONS_WRITE_DEFAULTS;

            layoutControlItem17.Text = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_LEGEND_EMPTY_VALUE;
            layoutControlItem1.Text = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_LEGEND_NO_EXCHANGE;
            layoutControlItem2.Text = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_LEGEND_TO_WORD_FROM_PW;
            layoutControlItem3.Text = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_LEGEND_TO_PW_FROM_WORD;
            layoutControlItem12.Text = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_LEGEND_ONLY_WORD;
            layoutControlItem16.Text = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_LEGEND_GREEN_COLOR;
            layoutControlItem24a.Text = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_LEGEND_RED_COLOR;
            layoutControlItem22a.Text = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_LEGEND_LOCKED_VALUE;
            layoutControlItem25a.Text = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_LEGEND_LOOKUP_SETTING;

            simpleButton2.Text = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_CANCEL;
        }

        /// <summary>
        /// Makes the name, label, mapped-property and client-value columns read-only, so only the
        /// document value and the direction can be edited. If one column lookup throws, the
        /// assignments after it are skipped and the exception is swallowed.
        /// </summary>
        private void directionsOrderingWrong()
        {
            try
            {
                gridView1.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.DOCPROPERTYNAME].OptionsColumn.AllowEdit = false;
                gridView1.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.LABELTEXT].OptionsColumn.AllowEdit = false;
                gridView1.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.DMSPROPERTYNAME].OptionsColumn.AllowEdit = false;
                gridView1.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.MAPPEDPROP].OptionsColumn.AllowEdit = false;
                gridView1.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.PWVALUE].OptionsColumn.AllowEdit = false;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds the single popup item. Despite the item's caption, its click handler selects all
        /// grid rows.
        /// </summary>
        private void lostMenu()
        {
            DXMenuItem miDirectionsOrderingWrong = new DXMenuItem(Resources.BRATENIX_RES_DirectionsOrderingWrong, new EventHandler(selectAll_Click), MyResources.spell);
            _menuItems = new DXMenuItem[] { miDirectionsOrderingWrong };
        }

        private void selectAll_Click(object sender, EventArgs e)
        {
            gridView1.SelectAll();
        }

        /// <summary>
        /// Rebuilds the grid's columns and bands from scratch. PopulateColumns discards the earlier
        /// column settings, so visibility, band ownership, widths and read-only flags are all
        /// applied again after it. Callers must then apply the column filters again.
        /// </summary>
        private void hideRow()
        {
            gridView1.PopulateColumns();

            // checkEdit4 shows or hides both property-name columns together. checkEdit6 controls
            // the mapped-property column.
            gridView1.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.DOCPROPERTYNAME].Visible = checkEdit4.Checked;
            gridView1.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.DMSPROPERTYNAME].Visible = checkEdit4.Checked;

            gridView1.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.MAPPEDPROP].Visible = checkEdit6.Checked;
            // The visibility and format-error columns are always hidden. The visibility column is
            // still needed for the filter set by checkEdit5.
            gridView1.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.CLVISIBLE].Visible = false;
            gridView1.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.CLFORMERROR].Visible = false;

            BandedGridView bandedGridView = gridControl1.MainView as BandedGridView;
            // The designer band is removed, and three bands are created in the order Word,
            // direction, client, which is their order from left to right.
            bandedGridView.Bands.Clear();

            GridBand wordBand = bandedGridView.Bands.Add();
            wordBand.Caption = ChaosDesktopCommonCode.Forms.MyResourceNames.Word;
            wordBand.AppearanceHeader.Font = new Font(wordBand.AppearanceHeader.GetFont(), FontStyle.Bold);

            GridBand dirBand = bandedGridView.Bands.Add();
            dirBand.Caption = string.Empty;

            GridBand pwBand = bandedGridView.Bands.Add();
            pwBand.Caption = ChaosDesktopCommonCode.Forms.MyResourceNames.ZalsavelClient;
            pwBand.AppearanceHeader.Font = new Font(pwBand.AppearanceHeader.GetFont(), FontStyle.Bold);

            bandedGridView.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.SYNCDIRECTIONORDERING].OwnerBand = dirBand;
            bandedGridView.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.CLVISIBLE].OwnerBand = dirBand;

            bandedGridView.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.DOCPROPERTYNAME].OwnerBand = wordBand;
            bandedGridView.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.LABELTEXT].OwnerBand = wordBand;
            bandedGridView.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.DOCVALUE].OwnerBand = wordBand;

            bandedGridView.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.DMSPROPERTYNAME].OwnerBand = pwBand;
            bandedGridView.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.MAPPEDPROP].OwnerBand = pwBand;
            bandedGridView.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.PWVALUE].OwnerBand = pwBand;

            bandedGridView.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.SYNCDIRECTIONORDERING].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

            bandedGridView.BestFitColumns();

            // BestFitColumns sets every width, so the fixed widths are set after it: 50 pixels for
            // the direction column and best fit plus 100 pixels for each value column, leaving
            // room for the icons drawn in CustomDrawCell.
            bandedGridView.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.SYNCDIRECTIONORDERING].Width = 50;
            bandedGridView.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.DOCVALUE].Width = bandedGridView.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.DOCVALUE].GetBestWidth() + 100;
            bandedGridView.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.PWVALUE].Width = bandedGridView.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.PWVALUE].GetBestWidth() + 100;

            directionsOrderingWrong();
        }

        /// <summary>
        /// Paints per cell. The direction column shows a localized text instead of the raw enum
        /// value. The document value gets a lock icon when its property is not editable, and the
        /// client value gets a lookup icon when a lookup exists for its attribute.
        /// </summary>
        private void gridView1_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            ChaosDesktopCommonCode.Classes.MetadataExchange metadataExchange = (sender as GridView).GetRow(e.RowHandle) as ChaosDesktopCommonCode.Classes.MetadataExchange;
            if (metadataExchange == null)
                return;

            // The view info is taken before any branch, because the icon branches below change it
            // in place.
            BaseEditViewInfo viewInfo = ((GridCellInfo)e.Cell).ViewInfo;
            if (e.Column.FieldName == ChaosDesktopCommonCode.Forms.MyResourceNames.SYNCDIRECTIONORDERING)
            {
                e.Appearance.Font = new Font(e.Appearance.Font.FontFamily, e.Appearance.Font.Size, FontStyle.Bold);
                switch (metadataExchange.SyncDirection)
                {
                    case ChaosDesktopCommonCode.Classes.SyncDirection.UpdateDoc:
                        e.DisplayText = ChaosDesktopCommonCode.Forms.MyResourceNames.ToDocument;
                        break;

                    case ChaosDesktopCommonCode.Classes.SyncDirection.UpdateDMS:
                        e.DisplayText = ChaosDesktopCommonCode.Forms.MyResourceNames.ToSystem;
                        break;

                    case ChaosDesktopCommonCode.Classes.SyncDirection.OnlyDoc:
                        e.DisplayText = ChaosDesktopCommonCode.Forms.MyResourceNames.OnlyDocument;
                        break;

                    // None, and any other direction, shows an empty cell.
                    default:
                        e.DisplayText = string.Empty;
                        break;
                }
            }

            if (_propertySet != null)
            {
                if (e.Column.FieldName == ChaosDesktopCommonCode.Forms.MyResourceNames.DOCVALUE)
                {
                    // Properties are matched to an entry by comparing DmsProperty with
                    // PWAttribute, and the first match is used. An entry without a matching
                    // property gets no lock.
                    ChaosDesktopCommonCode.Classes.Property property = _propertySet.Properties.Where(prop => prop.DmsProperty == metadataExchange.PWAttribute).FirstOrDefault();
                    if (property != null)
                    {
                        if (!property.Editable)
                        {
                            viewInfo.ErrorIcon = ChaosDesktopCommonCode.Forms.MyResources.lock16;
                            viewInfo.ShowErrorIcon = true;
                            viewInfo.ErrorIconText = $"{ChaosDesktopCommonCode.Forms.MyResourceNames.LOCKEDVALUE}";
                            // The layout is recalculated after the icon is set, so the icon is
                            // given its own space in the cell before it is drawn.
                            viewInfo.CalcViewInfo(e.Graphics);
                            e.Appearance.Font = new Font(e.Appearance.GetFont(), FontStyle.Italic);
                        }
                    }
                }
                if (e.Column.FieldName == ChaosDesktopCommonCode.Forms.MyResourceNames.PWVALUE)
                {
                    ChaosDesktopCommonCode.Classes.Lookup lookup = _propertySet.Lookups.Where(item => item.LookupProperty == metadataExchange.PWAttribute).FirstOrDefault();
                    if (lookup != null)
                    {
                        viewInfo.ErrorIcon = ChaosDesktopCommonCode.Forms.MyResources.eigenschaft2_15;
                        viewInfo.ShowErrorIcon = true;
                        // The tooltip names the lookup value and the value that replaces it, for
                        // example "... 'A' ... 'B'" when LookupValue is A and ReplacementValue is
                        // B.
                        viewInfo.ErrorIconText = $"{ChaosDesktopCommonCode.Forms.MyResourceNames.LookuyForProperty} '{lookup.LookupValue}' {ChaosDesktopCommonCode.Forms.MyResourceNames.WillBeReplacedWith} '{lookup.ReplacementValue}'";
                        viewInfo.CalcViewInfo(e.Graphics);
                    }
                }
            }
        }

        /// <summary>
        /// Colours cells in a fixed order, and later assignments replace earlier ones for the same
        /// cell. Selected rows skip the grey on the name columns and the green on matching values,
        /// so the selection colour still shows.
        /// </summary>
        private void gridView1_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            GridView view = sender as GridView;
            if (view == null) return;

            int[] selection = view.GetSelectedRows();

            if (e.Column.FieldName == ChaosDesktopCommonCode.Forms.MyResourceNames.DOCPROPERTYNAME || e.Column.FieldName == ChaosDesktopCommonCode.Forms.MyResourceNames.DMSPROPERTYNAME || e.Column.FieldName == ChaosDesktopCommonCode.Forms.MyResourceNames.LABELTEXT || e.Column.FieldName == ChaosDesktopCommonCode.Forms.MyResourceNames.MAPPEDPROP)
                if (!selection.Contains(e.RowHandle))
                {
                    // The name and label columns are greyed for rows that are not selected.
                    e.Appearance.ForeColor = GUIColors.SetDisabledForeColor();
                    e.Appearance.BackColor = GUIColors.SetDisabledBackColor();
                }

            if (e.Column.FieldName == ChaosDesktopCommonCode.Forms.MyResourceNames.SYNCDIRECTIONORDERING)
            {
                // Yellow on gray matches the legend items for the direction texts.
                e.Appearance.ForeColor = Color.Yellow;
                e.Appearance.BackColor = Color.Gray;
            }

            ChaosDesktopCommonCode.Classes.MetadataExchange metadataExchange = (sender as GridView).GetRow(e.RowHandle) as ChaosDesktopCommonCode.Classes.MetadataExchange;
            if (metadataExchange == null)
                return;

            // Equal document and client values mark the value cells green. Because the
            // client-value branch below runs later, it sets its own colours on the client-value
            // column.
            if (metadataExchange.DocValue == metadataExchange.PWValue && metadataExchange.Visible && !selection.Contains(e.RowHandle))
            {
                if (e.Column.FieldName == ChaosDesktopCommonCode.Forms.MyResourceNames.DOCVALUE || e.Column.FieldName == ChaosDesktopCommonCode.Forms.MyResourceNames.PWVALUE)
                {
                    e.Appearance.BackColor = Color.LightGreen;
                }
            }

            // For OnlyDoc the client value is not part of the exchange, so it is drawn disabled.
            // Every other direction draws it black on WhiteSmoke.
            if (metadataExchange.SyncDirection == ChaosDesktopCommonCode.Classes.SyncDirection.OnlyDoc)
            {
                if (e.Column.FieldName == ChaosDesktopCommonCode.Forms.MyResourceNames.PWVALUE)
                {
                    e.Appearance.ForeColor = GUIColors.SetDisabledForeColor();
                    e.Appearance.BackColor = GUIColors.SetDisabledBackColor();
                }
            }
            else if (e.Column.FieldName == ChaosDesktopCommonCode.Forms.MyResourceNames.PWVALUE)
            {
                e.Appearance.ForeColor = Color.Black;
                e.Appearance.BackColor = Color.WhiteSmoke;
            }

            // Missing properties get light pink on the document name and label, the colour used
            // for the legend item set in Load.
            if (metadataExchange.IsMissing)
            {
                if (e.Column.FieldName == ChaosDesktopCommonCode.Forms.MyResourceNames.DOCPROPERTYNAME || e.Column.FieldName == ChaosDesktopCommonCode.Forms.MyResourceNames.LABELTEXT)
                {
                    e.Appearance.ForeColor = Color.Black;
                    e.Appearance.BackColor = Color.LightPink;
                }
            }
        }

        /// <summary>
        /// Changing the name-column toggle rebuilds the columns. The filters are then applied
        /// again, because the rebuild drops them.
        /// </summary>
        private void checkEdit4_CheckedChanged(object sender, EventArgs e)
        {
            hideRow();
            checkEdit5_CheckedChanged(null, null);
            checkEdit2_CheckedChanged(null, null);
        }

        /// <summary>
        /// Clears and, when checked, sets the filter on the visibility column. Concatenating the
        /// field name F with true gives the criteria text "F = True".
        /// </summary>
        private void checkEdit5_CheckedChanged(object sender, EventArgs e)
        {
            gridView1.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.CLVISIBLE].ClearFilter();
            if (checkEdit5.Checked)
                gridView1.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.CLVISIBLE].FilterInfo = new ColumnFilterInfo(ChaosDesktopCommonCode.Forms.MyResourceNames.CLVISIBLE + " = " + true);

            // Filtering changes which rows are measured, so best fit runs again and the fixed
            // widths from hideRow are set after it.
            gridView1.BestFitColumns();

            gridView1.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.SYNCDIRECTIONORDERING].Width = 50;
            gridView1.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.DOCVALUE].Width = gridView1.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.DOCVALUE].GetBestWidth() + 100;
            gridView1.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.PWVALUE].Width = gridView1.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.PWVALUE].GetBestWidth() + 100;
        }

        private void textEdit2_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
        }

        /// <summary>
        /// Maps the combo box captions from the designer to directions. The match is exact and
        /// case-sensitive. "Bitte Auswählen" and any other text give None.
        /// </summary>
        public static ChaosDesktopCommonCode.Classes.SyncDirection GetDefaultSyncDirection(string syncdirection)
        {
            switch (syncdirection)
            {
                case "In Dokument":
                    return ChaosDesktopCommonCode.Classes.SyncDirection.UpdateDoc;

                case "In ZalsaVel":
                    return ChaosDesktopCommonCode.Classes.SyncDirection.UpdateDMS;

                case "Nur Dokument":
                    return ChaosDesktopCommonCode.Classes.SyncDirection.OnlyDoc;
            }

            return ChaosDesktopCommonCode.Classes.SyncDirection.None;
        }

        public static ChaosDesktopCommonCode.Classes.SyncDirection GetDefaultSyncDirectionXML(string syncdirection)
        {
            switch (syncdirection)
            {
                case ChaosDesktopCommonCode.Forms.MyResourceNames.ToDocument:
                    return ChaosDesktopCommonCode.Classes.SyncDirection.UpdateDoc;

                case ChaosDesktopCommonCode.Forms.MyResourceNames.ToZalsaVel:
                    return ChaosDesktopCommonCode.Classes.SyncDirection.UpdateDMS;

                case ChaosDesktopCommonCode.Forms.MyResourceNames.OnlyDocument:
                    return ChaosDesktopCommonCode.Classes.SyncDirection.OnlyDoc;
            }

            return ChaosDesktopCommonCode.Classes.SyncDirection.None;
        }

        private void checkEdit1_CheckedChanged(object sender, EventArgs e)
        {
            // When checked, the grid binds the caller's list itself, hidden entries included.
            // Otherwise it binds a new filtered copy as in Load.
            if (checkEdit1.Checked)
            {
                gridControl1.DataSource = _metadataExchanges;
            }
            else
            {
                gridControl1.DataSource = new BindingList<ChaosDesktopCommonCode.Classes.MetadataExchange>(_metadataExchanges.Where(metadataExchange => metadataExchange.Visible).ToList());
            }

            // A new data source needs the same sequence as Load: initialize, populate, rebuild the
            // bands, then apply the filters again.
            gridControl1.ForceInitialize();

            gridView1.PopulateColumns();
            gridView1.BestFitColumns();

            hideRow();
            checkEdit5_CheckedChanged(null, null);
            checkEdit2_CheckedChanged(null, null);
        }

        /// <summary>
        /// Blocks editing of the document value, lookup and direction columns for rows whose
        /// matched property is not editable. Rows without a matching property, and every row when
        /// there is no property set, stay editable.
        /// </summary>
        private void gridView1_ShowingEditor(object sender, CancelEventArgs e)
        {
            GridView view = sender as GridView;
            if (view == null) return;

            if (_propertySet != null)
            {
                ChaosDesktopCommonCode.Classes.MetadataExchange metadataExchange = view.GetRow(view.FocusedRowHandle) as ChaosDesktopCommonCode.Classes.MetadataExchange;
                if (metadataExchange == null)
                    return;

                if (view.FocusedColumn.FieldName == ChaosDesktopCommonCode.Forms.MyResourceNames.DOCVALUE || view.FocusedColumn.FieldName == ChaosDesktopCommonCode.Forms.MyResourceNames.LOOKUPROP || view.FocusedColumn.FieldName == ChaosDesktopCommonCode.Forms.MyResourceNames.SYNCDIRECTIONORDERING)
                {
                    ChaosDesktopCommonCode.Classes.Property property = _propertySet.Properties.Where(prop => prop.DmsProperty == metadataExchange.PWAttribute).FirstOrDefault();
                    if (property != null && !property.Editable)
                    {
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Runs when OK is clicked and collects mandatory properties that would end up without a
        /// value. Because the button's DialogResult closes the modal form after the click,
        /// FormClosing then sees this list and can stop the close. All entries are checked, hidden
        /// ones included.
        /// </summary>
        private void simpleButton3_Click(object sender, EventArgs e)
        {
            if (_propertySet == null)
                return;

            foreach (ChaosDesktopCommonCode.Classes.MetadataExchange metadataExchange in _metadataExchanges)
            {
                ChaosDesktopCommonCode.Classes.Property property = _propertySet.Properties.Where(prop => prop.DmsProperty == metadataExchange.PWAttribute).FirstOrDefault();
                if (property == null)
                    continue;

                // Case one is UpdateDoc with both values empty, so there is nothing to copy into
                // the document. Case two is OnlyDoc with an empty document value, where the client
                // value is not used. Two entries with the same attribute add the name twice.
                if (property.Mandatory && string.IsNullOrEmpty(metadataExchange.DocValue) && metadataExchange.SyncDirection == ChaosDesktopCommonCode.Classes.SyncDirection.UpdateDoc && string.IsNullOrEmpty(metadataExchange.PWValue))
                {
                    _missingMandatoryProperties.Add(property.DmsProperty);
                }
                else if (property.Mandatory && string.IsNullOrEmpty(metadataExchange.DocValue) && metadataExchange.SyncDirection == ChaosDesktopCommonCode.Classes.SyncDirection.OnlyDoc)
                {
                    _missingMandatoryProperties.Add(property.DmsProperty);
                }
            }
        }

        /// <summary>
        /// Writes each matched property's non-empty default into the document value and marks the
        /// entry OnlyDoc. This covers every entry in the caller's list, hidden ones included. The
        /// grid is refreshed after each change.
        /// </summary>
        private void simpleButton4_Click(object sender, EventArgs e)
        {
            if (_propertySet == null)
                return;

            foreach (ChaosDesktopCommonCode.Classes.MetadataExchange metadataExchange in _metadataExchanges)
            {
                ChaosDesktopCommonCode.Classes.Property property = _propertySet.Properties.Where(prop => prop.DmsProperty == metadataExchange.PWAttribute).FirstOrDefault();
                if (property == null)
                    continue;

                if (property.Default != string.Empty)
                {
                    metadataExchange.DocValue = property.Default;
                    metadataExchange.SyncDirection = ChaosDesktopCommonCode.Classes.SyncDirection.OnlyDoc;
                    gridControl1.RefreshDataSource();
                }
            }
        }

        /// <summary>
        /// A non-empty list stops the close. It also resets DialogResult, so ShowDialog does not
        /// return OK.
        /// </summary>
        private void FormMetadataExchange_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_missingMandatoryProperties.Count > 0)
            {
                DialogResult = DialogResult.None;
                e.Cancel = true;

                string properties = string.Empty;

                foreach (var item in _missingMandatoryProperties)
                {
                    properties = properties + item + Environment.NewLine;
                }

                XtraMessageBox.Show(MyResourceNames.PropertiesAreMandatory + ChaosDesktopCommonCode.Forms.MyResources.cr + properties + ChaosDesktopCommonCode.Forms.MyResources.cr + MyResourceNames.PleaseMaintainProperties, MyResourceNames.hint, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                // The list is reset after the warning. The next OK click checks everything again,
                // and Cancel can close the dialog because its path never fills the list.
                _missingMandatoryProperties = new List<string>();
            }
        }

        /// <summary>
        /// Right-click first moves focus to the row under the cursor. The shared menu items are
        /// added only when the click hit a valid grid element.
        /// </summary>
        private void gridView1_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            (sender as GridView).FocusedRowHandle = e.HitInfo.RowHandle;

            if (e.HitInfo.IsValid)
            {
                foreach (DXMenuItem item in _menuItems)
                {
                    item.Enabled = true;
                    e.Menu.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Applies the combo choice to the selected rows, inside BeginUpdate and EndUpdate so the
        /// grid repaints once.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            gridView1.BeginUpdate();

            ChaosDesktopCommonCode.Classes.SyncDirection syncDirection = GetDefaultSyncDirection(comboBoxEdit1.EditValue.ToString());

            foreach (int rowHandle in gridView1.GetSelectedRows())
            {
                ChaosDesktopCommonCode.Classes.MetadataExchange metadataExchange = gridView1.GetRow(rowHandle) as ChaosDesktopCommonCode.Classes.MetadataExchange;
                // Only UpdateDMS is limited to visible, editable entries, since the unconditional
                // step below assigns every other direction. Example: "In Dokument" sets UpdateDoc
                // on all selected rows, while "In ZalsaVel" skips locked or hidden ones. "Bitte
                // Auswählen" sets None on all of them.
                if (metadataExchange.Visible && metadataExchange.Editable)
                {
                    metadataExchange.SyncDirection = syncDirection;
                }
                if (syncDirection != ChaosDesktopCommonCode.Classes.SyncDirection.UpdateDMS)
                {
                    metadataExchange.SyncDirection = syncDirection;
                };
            }
            gridView1.EndUpdate();
        }

        /// <summary>
        /// Same as checkEdit5, but the filter is on the missing-property column, so only rows with
        /// that flag set remain.
        /// </summary>
        private void checkEdit2_CheckedChanged(object sender, EventArgs e)
        {
            gridView1.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.CLMISSING].ClearFilter();
            if (checkEdit2.Checked)
                gridView1.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.CLMISSING].FilterInfo = new ColumnFilterInfo(ChaosDesktopCommonCode.Forms.MyResourceNames.CLMISSING + " = " + true);

            gridView1.BestFitColumns();

            gridView1.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.SYNCDIRECTIONORDERING].Width = 50;
            gridView1.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.DOCVALUE].Width = gridView1.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.DOCVALUE].GetBestWidth() + 100;
            gridView1.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.PWVALUE].Width = gridView1.Columns[ChaosDesktopCommonCode.Forms.MyResourceNames.PWVALUE].GetBestWidth() + 100;
        }

        /// <summary>
        /// Toggling the mapped-property column needs the same rebuild and filter sequence as
        /// checkEdit4.
        /// </summary>
        private void checkEdit6_CheckedChanged(object sender, EventArgs e)
        {
            hideRow();
            checkEdit5_CheckedChanged(null, null);
            checkEdit2_CheckedChanged(null, null);
        }

        /// <summary>
        /// Expanding or collapsing either group sets both groups to the same state, so the options
        /// panel and the legend panel, which sit side by side, stay the same height.
        /// </summary>
        private void layoutControl1_GroupExpandChanged(object sender, LayoutGroupEventArgs e)
        {
            layoutControlGroup3.Expanded = e.Group.Expanded;
            layoutControlGroup2.Expanded = e.Group.Expanded;
        }

        /// <summary>
        /// Shown runs after the form is visible, so the notice appears over the dialog. Without a
        /// property set the dialog stays usable, but it has no locks, lookups, defaults or
        /// mandatory checks.
        /// </summary>
        private void FormMetadataExchange_Shown(object sender, EventArgs e)
        {
            if (_propertySet == null)
            {
                XtraMessageBox.Show(Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_MISSING_CONFIG_FOR_SYNC + ChaosDesktopCommonCode.Forms.MyResources.cr + Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_MAPP_BUTTON_SETUP, Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
