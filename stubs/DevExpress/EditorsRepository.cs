// Stand-in for the DevExpress UI library: DevExpress.XtraEditors.Repository and .Controls (editor settings, editor buttons, event args), written from how this project calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Ellipsis, Glyph, Combo, Delete, Plus, Minus, OK, Close, Search, Clear, DropDown }
    public enum SearchMode { AutoFilter, AutoComplete, OnlyInPopup, AutoSuggest }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

    public class EditorButtonImageOptions : ImageOptions
    {
        public ImageLocation Location { get; set; }
    }

    public class EditorButton
    {
        private string caption, toolTip;
        private bool visible = true, enabled = true;
        internal Action Changed;

        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        /// <summary>
        /// This stub keeps only the kind, caption, width, enabled and visible flags, image options,
        /// appearance, tooltip, tag and super tip. It drops isLeft, shortcut, the hovered, pressed
        /// and disabled appearances and toolTipAnchor, whereas DevExpress keeps these on the
        /// button.
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, EditorButtonImageOptions imageOptions,
            KeyShortcut shortcut, SerializableAppearanceObject appearance, SerializableAppearanceObject appearanceHovered, SerializableAppearanceObject appearancePressed,
            SerializableAppearanceObject appearanceDisabled, string toolTip, object tag, SuperToolTip superTip, ToolTipAnchor toolTipAnchor)
        {
            Kind = kind; this.caption = caption; Width = width; this.enabled = enabled; this.visible = visible;
            ImageOptions = imageOptions ?? new EditorButtonImageOptions(); Appearance = appearance ?? new SerializableAppearanceObject();
            this.toolTip = toolTip; Tag = tag; SuperTip = superTip ?? new SuperToolTip();
        }
        public ButtonPredefines Kind { get; set; }
        public int Width { get; set; } = -1;
        public object Tag { get; set; }
        public EditorButtonImageOptions ImageOptions { get; } = new EditorButtonImageOptions();
        public SerializableAppearanceObject Appearance { get; } = new SerializableAppearanceObject();
        public SuperToolTip SuperTip { get; set; } = new SuperToolTip();
        public int Index { get; internal set; }
        public string Caption { get { return caption; } set { caption = value; Changed?.Invoke(); } }
        public string ToolTip { get { return toolTip; } set { toolTip = value; Changed?.Invoke(); } }
        public bool Visible { get { return visible; } set { visible = value; Changed?.Invoke(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; Changed?.Invoke(); } }

        internal string DisplayText
        {
            get
            {
                if (!string.IsNullOrEmpty(caption)) return caption;
                switch (Kind)
                {
                    case ButtonPredefines.Combo: case ButtonPredefines.DropDown: return "v";
                    case ButtonPredefines.Delete: case ButtonPredefines.Close: return "X";
                    case ButtonPredefines.Plus: return "+";
                    case ButtonPredefines.Minus: return "-";
                    case ButtonPredefines.OK: return "OK";
                    case ButtonPredefines.Search: return "?";
                    case ButtonPredefines.Glyph: return ImageOptions.Image != null ? "" : "...";
                    default: return "...";
                }
            }
        }
    }

    public class EditorButtonCollection : IEnumerable<EditorButton>
    {
        private readonly List<EditorButton> list = new List<EditorButton>();
        internal event EventHandler CollectionChanged;
        public int Count { get { return list.Count; } }
        public EditorButton this[int index] { get { return list[index]; } }
        public int Add(EditorButton button) { button.Index = list.Count; list.Add(button); CollectionChanged?.Invoke(this, EventArgs.Empty); return button.Index; }
        public void AddRange(EditorButton[] buttons) { foreach (var b in buttons) { b.Index = list.Count; list.Add(b); } CollectionChanged?.Invoke(this, EventArgs.Empty); }
        public void Clear() { list.Clear(); CollectionChanged?.Invoke(this, EventArgs.Empty); }
        public IEnumerator<EditorButton> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; }
    }
    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
        public object OldValue { get; }
        public object NewValue { get; set; }
    }
    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

    public class LookUpColumnInfo
    {
        public LookUpColumnInfo() { }
        public LookUpColumnInfo(string fieldName, string caption) { FieldName = fieldName; Caption = caption; }
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class LookUpColumnInfoCollection : List<LookUpColumnInfo>
    {
        public new int Add(LookUpColumnInfo column) { base.Add(column); return Count - 1; }
        public LookUpColumnInfo this[string fieldName] { get { return this.FirstOrDefault(c => c.FieldName == fieldName); } }
    }

    public class RadioGroupItem
    {
        public RadioGroupItem() { }
        public RadioGroupItem(object value, string description) { Value = value; Description = description; }
        public RadioGroupItem(object value, string description, bool enabled) : this(value, description) { Enabled = enabled; }
        public RadioGroupItem(object value, string description, bool enabled, object tag, string toolTip) : this(value, description, enabled) { Tag = tag; }
        public object Value { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; } = true;
        public object Tag { get; set; }
    }

    // A list that tells its editor when it changes.
    public class EditorItemCollection<T> : List<T>
    {
        internal event Action Changed;
        public new void Add(T item) { base.Add(item); Changed?.Invoke(); }
        public new void AddRange(IEnumerable<T> items) { base.AddRange(items); Changed?.Invoke(); }
        public new void Clear() { base.Clear(); Changed?.Invoke(); }
        public new bool Remove(T item) { bool r = base.Remove(item); Changed?.Invoke(); return r; }
        public new void Insert(int index, T item) { base.Insert(index, item); Changed?.Invoke(); }
        /// <summary>
        /// BeginUpdate is empty here, so every Add, Clear, Remove or Insert made before EndUpdate
        /// still raises Changed at once; in DevExpress, BeginUpdate holds change notifications back
        /// until the matching EndUpdate.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { Changed?.Invoke(); }
    }
    public class ComboBoxItemCollection : EditorItemCollection<object>
    {
        public void AddRange(object[] items) { base.AddRange(items); }
    }
    public class RadioGroupItemCollection : EditorItemCollection<RadioGroupItem>
    {
        public void AddRange(RadioGroupItem[] items) { base.AddRange(items); }
    }

}

namespace DevExpress.XtraEditors.Repository
{
    // An editor's settings and events; a grid column shares one among the editors of its cells.
    public class RepositoryItem : Component, ISupportInitialize
    {
        private bool readOnly;
        internal BaseEdit OwnerEdit;
        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;
        public object Tag { get; set; }
        public bool ReadOnly { get { return readOnly; } set { readOnly = value; ReadOnlyChanged?.Invoke(this, EventArgs.Empty); } }
        internal event EventHandler ReadOnlyChanged;
        public string NullText { get; set; } = "";
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public List<SimpleContextButton> ContextButtons { get; } = new List<SimpleContextButton>();

        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;
        public event EventHandler Click;
        internal void RaiseEditValueChanged(object sender, EventArgs e) { EditValueChanged?.Invoke(sender, e); }
        internal void RaiseEditValueChanging(object sender, ChangingEventArgs e) { EditValueChanging?.Invoke(sender, e); }

        public virtual string GetDisplayText(object editValue) { return editValue == null || editValue is DBNull ? NullText : Convert.ToString(editValue); }

        // An editor of this kind with these settings (the same events), for a grid cell.
        public virtual BaseEdit CreateEditor()
        {
            var edit = (BaseEdit)Activator.CreateInstance(EditorType);
            edit.Properties.Assign(this);
            edit.InCell = true;
            return edit;
        }
        protected virtual Type EditorType { get { return typeof(TextEdit); } }
        public virtual void Assign(RepositoryItem item)
        {
            ReadOnly = item.ReadOnly; NullText = item.NullText; Tag = item.Tag;
            EditValueChanged = item.EditValueChanged; EditValueChanging = item.EditValueChanging; Click = item.Click;
        }
        /// <summary>
        /// BeginInit, EndInit and BeginUpdate do nothing in this stub, and EndUpdate only refreshes
        /// the owning editor's value; in DevExpress, BeginUpdate defers the item's change
        /// notifications until EndUpdate.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
        public void BeginUpdate() { }
        public void EndUpdate() { OwnerEdit?.RefreshEditValue(); }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public string Mask { get; set; }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string caption;
        public string Caption { get { return caption; } set { caption = value; CaptionChanged?.Invoke(this, EventArgs.Empty); } }
        internal event EventHandler CaptionChanged;
        public HorzAlignment GlyphAlignment { get; set; }
        protected override Type EditorType { get { return typeof(CheckEdit); } }
        public override void Assign(RepositoryItem item) { base.Assign(item); if (item is RepositoryItemCheckEdit c) Caption = c.Caption; }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private TextEditStyles textEditStyle;
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public TextEditStyles TextEditStyle { get { return textEditStyle; } set { textEditStyle = value; TextEditStyleChanged?.Invoke(this, EventArgs.Empty); } }
        internal event EventHandler TextEditStyleChanged;
        public event ButtonPressedEventHandler ButtonClick;
        internal void RaiseButtonClick(object sender, ButtonPressedEventArgs e) { ButtonClick?.Invoke(sender, e); }
        protected override Type EditorType { get { return typeof(ButtonEdit); } }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (!(item is RepositoryItemButtonEdit b)) return;
            TextEditStyle = b.TextEditStyle; ButtonClick = b.ButtonClick;
            Buttons.Clear(); Buttons.AddRange(b.Buttons.ToArray());
        }
    }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public event EventHandler Popup;
        public event EventHandler BeforePopup;
        internal void RaisePopup(object sender)
        {
            BeforePopup?.Invoke(sender, EventArgs.Empty);
            Popup?.Invoke(sender, EventArgs.Empty);
        }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemPopupBase p) { Popup = p.Popup; BeforePopup = p.BeforePopup; }
        }
    }

    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
        public bool Sorted { get; set; }
        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;
        internal void RaiseSelectedChanged(object sender, EventArgs e) { SelectedIndexChanged?.Invoke(sender, e); SelectedValueChanged?.Invoke(sender, e); }
        protected override Type EditorType { get { return typeof(ComboBoxEdit); } }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemComboBox c) { Items.Clear(); Items.AddRange(c.Items.ToArray()); SelectedIndexChanged = c.SelectedIndexChanged; SelectedValueChanged = c.SelectedValueChanged; }
        }
    }

    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        protected override Type EditorType { get { return typeof(ImageComboBoxEdit); } }
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
        public HorzAlignment GlyphAlignment { get; set; }
        protected override Type EditorType { get { return typeof(RadioGroup); } }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemRadioGroup r) { Items.Clear(); Items.AddRange(r.Items.ToArray()); }
        }
    }

    // Rows from DataSource (a list, a DataTable or a BindingSource); ValueMember gives the key, DisplayMember the text.
    public class RepositoryItemLookUpEdit : RepositoryItemPopupBase
    {
        private object dataSource;
        public object DataSource { get { return dataSource; } set { dataSource = value; DataSourceChanged?.Invoke(this, EventArgs.Empty); } }
        internal event EventHandler DataSourceChanged;
        public string ValueMember { get; set; } = "";
        public string DisplayMember { get; set; } = "";
        public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();
        public AppearanceObject AppearanceDropDown { get; } = new AppearanceObject();
        public int AutoSearchColumnIndex { get; set; }
        public SearchMode SearchMode { get; set; }
        public int PopupWidth { get; set; }
        public PopupWidthMode PopupWidthMode { get; set; }
        public bool ShowFooter { get; set; } = true;
        protected override Type EditorType { get { return typeof(LookUpEdit); } }

        public void ForceInitialize() { }
        // Widens each column to its widest caption or value; returns the columns' total width.
        public int BestFit()
        {
            foreach (var c in Columns)
                c.Width = Rows().Select(r => Convert.ToString(Member(r, c.FieldName))).Append(c.Caption)
                    .Max(t => System.Windows.Forms.TextRenderer.MeasureText(t ?? "", SystemFonts.DefaultFont).Width) + 8;
            return Columns.Sum(c => c.Width);
        }
        public void PopulateColumns()
        {
            Columns.Clear();
            foreach (PropertyDescriptor p in ItemProperties()) Columns.Add(new LookUpColumnInfo(p.Name, p.DisplayName));
        }

        internal List<object> Rows()
        {
            object source = dataSource is IListSource ls ? ls.GetList() : dataSource;
            return source is IEnumerable e ? e.Cast<object>().ToList() : new List<object>();
        }
        private PropertyDescriptorCollection ItemProperties()
        {
            object source = dataSource is IListSource ls ? ls.GetList() : dataSource;
            if (source is ITypedList t) return t.GetItemProperties(null);
            object first = Rows().FirstOrDefault();
            return first != null ? TypeDescriptor.GetProperties(first) : new PropertyDescriptorCollection(null);
        }
        private static object Member(object row, string member)
        {
            if (row == null || string.IsNullOrEmpty(member)) return row;
            PropertyDescriptor p = TypeDescriptor.GetProperties(row).Find(member, true);
            return p != null ? p.GetValue(row) : null;
        }
        internal object GetKeyValue(object row) { return Member(row, ValueMember); }
        public object GetDataSourceRowByKeyValue(object keyValue)
        {
            if (keyValue == null) return null;
            return Rows().FirstOrDefault(r => Equals(GetKeyValue(r), keyValue));
        }
        public override string GetDisplayText(object editValue)
        {
            object row = GetDataSourceRowByKeyValue(editValue);
            if (row == null) return base.GetDisplayText(editValue);
            return Convert.ToString(Member(row, string.IsNullOrEmpty(DisplayMember) ? ValueMember : DisplayMember));
        }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemLookUpEdit l)
            {
                dataSource = l.DataSource; ValueMember = l.ValueMember; DisplayMember = l.DisplayMember;
                Columns.Clear(); Columns.AddRange(l.Columns);
            }
        }
    }
}
