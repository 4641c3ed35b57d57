// Stand-in for the DevExpress UI library: DevExpress.XtraEditors (forms, buttons, editors, dialogs, message boxes) on Windows Forms, written from how this project calls it.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, MiddleCenter, MiddleLeft, MiddleRight, TopCenter }
    public enum PopupWidthMode { Default, ContentWidth, UseEditorWidth }

    // Controls that lend their look to editors (a LayoutControl does).
    public interface IStyleController { }

    public class XtraForm : Form
    {
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public FormIconOptions IconOptions { get; }
        public XtraForm() { IconOptions = new FormIconOptions(this); }
    }

    public class FormIconOptions : ImageOptions
    {
        private readonly Form form;
        internal FormIconOptions(Form form) { this.form = form; }
        public Icon Icon { get { return form.Icon; } set { form.Icon = value; } }
    }

    public class XtraUserControl : UserControl
    {
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }

    public class SimpleButton : Button
    {
        private readonly System.Windows.Forms.ToolTip tip = new System.Windows.Forms.ToolTip();
        private string toolTip;
        public SimpleButton() { ImageOptions = new SimpleButtonImageOptions(this); }
        public SimpleButtonImageOptions ImageOptions { get; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public IStyleController StyleController { get; set; }
        public SuperToolTip SuperTip { get; set; } = new SuperToolTip();
        public string ToolTip { get { return toolTip; } set { toolTip = value; tip.SetToolTip(this, value); } }
        protected override void OnCreateControl() { base.OnCreateControl(); Appearance.ApplyTo(this); }
        protected override void OnMouseEnter(EventArgs e)
        {
            // This stub shows a SuperTip only as its ToString text in a plain Windows Forms
            // tooltip, and only while ToolTip is empty, whereas DevExpress draws a formatted super
            // tooltip.
            if (string.IsNullOrEmpty(toolTip) && SuperTip != null && SuperTip.Items.Count > 0) tip.SetToolTip(this, SuperTip.ToString());
            base.OnMouseEnter(e);
        }
    }

    public class SimpleButtonImageOptions : ImageOptions
    {
        private readonly SimpleButton owner;
        internal SimpleButtonImageOptions(SimpleButton owner) { this.owner = owner; }
        public new Image Image { get { return owner.Image; } set { owner.Image = value; owner.TextImageRelation = TextImageRelation.ImageBeforeText; } }
        /// <summary>
        /// Stored but never read in this stub: the image always goes before the text, as the Image
        /// setter fixes it, whereas DevExpress places the image by this value.
        /// </summary>
        public ImageLocation Location { get; set; }
    }

    public class PanelControl : Panel
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    // An editor: a plain control inside, Properties with its settings and events, EditValue.
    public class BaseEdit : Control, ISupportInitialize
    {
        private object editValue;
        private readonly System.Windows.Forms.ToolTip tip = new System.Windows.Forms.ToolTip();
        protected RepositoryItem properties;

        public BaseEdit() { properties = CreateRepositoryItem(); properties.OwnerEdit = this; }
        protected virtual RepositoryItem CreateRepositoryItem() { return new RepositoryItem(); }

        public RepositoryItem Properties { get { return properties; } }
        // A grid cell's editor: the cell's value it opens with is no change of the user's.
        internal bool InCell;
        public UserLookAndFeel LookAndFeel { get { return properties.LookAndFeel; } }
        public IStyleController StyleController { get; set; }
        public bool ReadOnly { get { return properties.ReadOnly; } set { properties.ReadOnly = value; } }
        public string ToolTip { get { return tip.GetToolTip(this); } set { tip.SetToolTip(this, value); foreach (Control c in Controls) tip.SetToolTip(c, value); } }

        public event EventHandler EditValueChanged { add { properties.EditValueChanged += value; } remove { properties.EditValueChanged -= value; } }
        public event ChangingEventHandler EditValueChanging { add { properties.EditValueChanging += value; } remove { properties.EditValueChanging -= value; } }

        public virtual object EditValue
        {
            get { return editValue; }
            set
            {
                if (Equals(editValue, value)) return;
                if (InCell && !IsHandleCreated) { editValue = value; ShowEditValue(); return; }
                var args = new ChangingEventArgs(editValue, value);
                properties.RaiseEditValueChanging(this, args);
                if (args.Cancel) { ShowEditValue(); return; }
                editValue = value;
                ShowEditValue();
                properties.RaiseEditValueChanged(this, EventArgs.Empty);
                OnEditValueChanged();
            }
        }

        // The user changed the inner control: its value becomes the EditValue.
        protected void UserChanged(object value)
        {
            if (!showing) EditValue = value;
        }
        private bool showing;
        protected bool Showing { get { return showing; } }
        protected virtual void ShowEditValue(bool inner) { }
        protected virtual void OnEditValueChanged() { }
        private void ShowEditValue() { Quietly(() => ShowEditValue(true)); }
        // Changes the inner control without taking its value as the user's.
        protected void Quietly(Action change) { bool was = showing; showing = true; try { change(); } finally { showing = was; } }

        public void RefreshEditValue() { ShowEditValue(); }
        protected override void OnCreateControl() { base.OnCreateControl(); properties.Appearance.ApplyTo(this); }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class CheckEdit : BaseEdit
    {
        private readonly CheckBox box = new CheckBox { Dock = DockStyle.Fill };
        public CheckEdit()
        {
            base.EditValue = false;
            Controls.Add(box);
            box.CheckedChanged += (s, e) => UserChanged(box.Checked);
            Properties.CaptionChanged += (s, e) => box.Text = Properties.Caption;
            Size = new Size(100, 20);
        }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemCheckEdit(); }
        public new RepositoryItemCheckEdit Properties { get { return (RepositoryItemCheckEdit)properties; } }
        public bool Checked { get { return EditValue is bool b && b; } set { EditValue = value; } }
        public CheckState CheckState { get { return Checked ? CheckState.Checked : CheckState.Unchecked; } set { Checked = value != CheckState.Unchecked; } }
        protected override void OnEditValueChanged() { CheckedChanged?.Invoke(this, EventArgs.Empty); }
        public override string Text { get { return Properties.Caption; } set { Properties.Caption = value; } }
        public event EventHandler CheckedChanged;
        protected override void ShowEditValue(bool inner) { box.Checked = EditValue is bool b && b; }
    }

    public class TextEdit : BaseEdit
    {
        protected Control inner;
        public TextEdit()
        {
            inner = CreateInner();
            inner.Dock = DockStyle.Fill;
            Controls.Add(inner);
            inner.TextChanged += (s, e) => { UserChanged(InnerValue()); OnTextChanged(e); };
            inner.KeyDown += (s, e) => OnKeyDown(e);
            inner.Click += (s, e) => OnClick(e);
            inner.GotFocus += (s, e) => OnGotFocus(e);
            inner.LostFocus += (s, e) => OnLostFocus(e);
            Size = new Size(100, 20);
            properties.ReadOnlyChanged += (s, e) => SetInnerReadOnly(properties.ReadOnly);
        }
        protected virtual Control CreateInner() { return new TextBox(); }
        protected virtual object InnerValue() { return inner.Text; }
        protected virtual void SetInnerReadOnly(bool value) { if (inner is TextBoxBase t) t.ReadOnly = value; }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemTextEdit(); }
        public new RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)properties; } }
        public override string Text { get { return inner.Text; } set { inner.Text = value; } }
        protected override void ShowEditValue(bool inner) { this.inner.Text = EditValue == null ? "" : properties.GetDisplayText(EditValue); }
        public void SelectAll() { (inner as TextBoxBase)?.SelectAll(); }
        public new bool Focus() { return inner.Focus(); }
    }

    // A text box with the buttons of Properties.Buttons beside it; a click raises ButtonClick.
    public class ButtonEdit : TextEdit
    {
        private readonly FlowLayoutPanel buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, WrapContents = false, Padding = Padding.Empty, Margin = Padding.Empty };
        public ButtonEdit()
        {
            Controls.Add(buttonPanel);
            inner.BringToFront();
            ButtonProperties.Buttons.CollectionChanged += (s, e) => BuildButtons();
            ButtonProperties.TextEditStyleChanged += (s, e) => SetInnerReadOnly(properties.ReadOnly);
            Size = new Size(150, 22);
        }
        private RepositoryItemButtonEdit ButtonProperties { get { return (RepositoryItemButtonEdit)properties; } }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemButtonEdit(); }
        public new RepositoryItemButtonEdit Properties { get { return ButtonProperties; } }
        public event ButtonPressedEventHandler ButtonClick { add { ButtonProperties.ButtonClick += value; } remove { ButtonProperties.ButtonClick -= value; } }
        protected override void SetInnerReadOnly(bool value)
        {
            base.SetInnerReadOnly(value || ButtonProperties.TextEditStyle != TextEditStyles.Standard);
        }
        protected virtual bool ShowsButton(EditorButton b) { return true; }

        internal void BuildButtons()
        {
            buttonPanel.Controls.Clear();
            foreach (EditorButton b in ButtonProperties.Buttons)
            {
                if (!ShowsButton(b)) continue;
                EditorButton button = b;
                var c = new Button { Margin = Padding.Empty, Height = 22, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, FlatStyle = FlatStyle.System };
                c.Text = button.DisplayText;
                if (button.Width > 0) { c.AutoSize = false; c.Width = button.Width; }
                button.Changed = () =>
                {
                    c.Text = button.DisplayText;
                    c.Visible = button.Visible;
                    c.Enabled = button.Enabled;
                    new System.Windows.Forms.ToolTip().SetToolTip(c, button.ToolTip);
                    button.Appearance.ApplyTo(c);
                };
                button.Changed();
                c.Click += (s, e) => ButtonProperties.RaiseButtonClick(this, new ButtonPressedEventArgs(button));
                buttonPanel.Controls.Add(c);
            }
        }
    }

    // A combo box whose Properties.Items are the choices; EditValue is the chosen item or the typed text.
    public class ComboBoxEdit : ButtonEdit
    {
        public ComboBoxEdit()
        {
            ((ComboBox)inner).SelectedIndexChanged += (s, e) => { UserChanged(InnerValue()); if (!Showing) Properties.RaiseSelectedChanged(this, e); };
            ((ComboBox)inner).DropDown += (s, e) => FillItems();
            Properties.Items.Changed += FillItems;
        }
        protected override Control CreateInner() { return new ComboBox { DropDownStyle = ComboBoxStyle.DropDown }; }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemComboBox(); }
        public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)properties; } }
        protected override bool ShowsButton(EditorButton b) { return b.Kind != ButtonPredefines.Combo; }
        protected override void SetInnerReadOnly(bool value)
        {
            ((ComboBox)inner).DropDownStyle = Properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            inner.Enabled = !value;
        }
        private void FillItems()
        {
            var box = (ComboBox)inner;
            Quietly(() => { box.Items.Clear(); box.Items.AddRange(Properties.Items.ToArray()); ShowEditValue(true); });
        }
        protected override object InnerValue() { var box = (ComboBox)inner; return box.SelectedItem ?? box.Text; }
        protected override void ShowEditValue(bool inner)
        {
            var box = (ComboBox)this.inner;
            int index = Properties.Items.IndexOf(EditValue);
            if (box.Items.Count != Properties.Items.Count) { box.Items.Clear(); box.Items.AddRange(Properties.Items.ToArray()); }
            box.SelectedIndex = index;
            if (index < 0 && box.DropDownStyle == ComboBoxStyle.DropDown) box.Text = EditValue == null ? "" : properties.GetDisplayText(EditValue);
        }
        public int SelectedIndex { get { return ((ComboBox)inner).SelectedIndex; } set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value] : null; } }
        public object SelectedItem { get { return EditValue; } set { EditValue = value; } }
        public event EventHandler SelectedIndexChanged { add { Properties.SelectedIndexChanged += value; } remove { Properties.SelectedIndexChanged -= value; } }
        public event EventHandler SelectedValueChanged { add { Properties.SelectedValueChanged += value; } remove { Properties.SelectedValueChanged -= value; } }
    }

    /// <summary>
    /// In this stub the items show as plain text, since the inherited ComboBox draws no images,
    /// unlike the DevExpress image combo box.
    /// </summary>
    public class ImageComboBoxEdit : ComboBoxEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemImageComboBox(); }
        public new RepositoryItemImageComboBox Properties { get { return (RepositoryItemImageComboBox)properties; } }
    }

    // A combo box over the rows of Properties.DataSource: it shows DisplayMember, EditValue is the ValueMember of the chosen row (the row itself without one).
    public class LookUpEdit : ButtonEdit, DevExpress.Utils.Win.IPopupControl
    {
        // The drop-down list is no control of its own: buttons added to the popup go into the editor.
        public Control PopupWindow { get { return this; } }
        public LookUpEdit()
        {
            var box = (ComboBox)inner;
            box.DropDownStyle = ComboBoxStyle.DropDownList;
            box.FormattingEnabled = true;
            box.Format += (s, e) => e.Value = Properties.GetDisplayText(Properties.GetKeyValue(e.ListItem));
            box.SelectedIndexChanged += (s, e) => UserChanged(Properties.GetKeyValue(box.SelectedItem));
            box.DropDown += (s, e) => { FillRows(); Properties.RaisePopup(this); };
            Properties.DataSourceChanged += (s, e) => FillRows();
        }
        protected override Control CreateInner() { return new ComboBox(); }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemLookUpEdit(); }
        public new RepositoryItemLookUpEdit Properties { get { return (RepositoryItemLookUpEdit)properties; } }
        protected override bool ShowsButton(EditorButton b) { return b.Kind != ButtonPredefines.Combo; }
        protected override void SetInnerReadOnly(bool value) { inner.Enabled = !value; }
        public override string Text { get { return EditValue == null ? "" : Properties.GetDisplayText(EditValue); } set { } }
        private void FillRows()
        {
            var box = (ComboBox)inner;
            Quietly(() => { box.Items.Clear(); box.Items.AddRange(Properties.Rows().ToArray()); ShowEditValue(true); });
        }
        protected override void ShowEditValue(bool inner)
        {
            var box = (ComboBox)this.inner;
            if (box.Items.Count != Properties.Rows().Count) { box.Items.Clear(); box.Items.AddRange(Properties.Rows().ToArray()); }
            box.SelectedItem = Properties.GetDataSourceRowByKeyValue(EditValue);
        }
    }

    // Radio buttons, one per Properties.Items entry; EditValue is the chosen item's Value.
    public class RadioGroup : BaseEdit
    {
        private readonly FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
        private int selectedIndex = -1;
        public RadioGroup()
        {
            Controls.Add(panel);
            Properties.Items.Changed += Build;
        }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemRadioGroup(); }
        public new RepositoryItemRadioGroup Properties { get { return (RepositoryItemRadioGroup)properties; } }
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set { selectedIndex = value; EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null; ShowEditValue(true); SelectedIndexChanged?.Invoke(this, EventArgs.Empty); }
        }
        public event EventHandler SelectedIndexChanged;
        protected override void OnCreateControl() { Build(); base.OnCreateControl(); }
        private void Build()
        {
            panel.Controls.Clear();
            for (int i = 0; i < Properties.Items.Count; i++)
            {
                int index = i;
                var rb = new RadioButton { Text = Properties.Items[i].Description, AutoSize = true, Enabled = Properties.Items[i].Enabled };
                rb.CheckedChanged += (s, e) => { if (rb.Checked && selectedIndex != index) SelectedIndex = index; };
                panel.Controls.Add(rb);
            }
            ShowEditValue(true);
        }
        protected override void ShowEditValue(bool inner)
        {
            if (selectedIndex < 0 || selectedIndex >= Properties.Items.Count || !Equals(Properties.Items[selectedIndex].Value, EditValue))
                selectedIndex = Properties.Items.FindIndex(i => Equals(i.Value, EditValue));
            for (int i = 0; i < panel.Controls.Count; i++) ((RadioButton)panel.Controls[i]).Checked = i == selectedIndex;
        }
    }

    public class ListBoxControl : ListBox, ISupportInitialize
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public IStyleController StyleController { get; set; }
        protected override void OnCreateControl() { base.OnCreateControl(); Appearance.ApplyTo(this); }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public static class XtraMessageBox
    {
        public static DialogResult Show(string text) { return MessageBox.Show(text); }
        public static DialogResult Show(string text, string caption) { return MessageBox.Show(text, caption); }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons) { return MessageBox.Show(text, caption, buttons); }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(text, caption, buttons, icon); }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) { return MessageBox.Show(text, caption, buttons, icon, defaultButton); }
        public static DialogResult Show(IWin32Window owner, string text) { return MessageBox.Show(owner, text); }
        public static DialogResult Show(IWin32Window owner, string text, string caption) { return MessageBox.Show(owner, text, caption); }
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons) { return MessageBox.Show(owner, text, caption, buttons); }
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(owner, text, caption, buttons, icon); }
        public static DialogResult Show(XtraMessageBoxArgs args)
        {
            if (args == null) return DialogResult.None;
            // Unlike DevExpress, which shows a button for each entry of Buttons, this stub can
            // only pick a standard MessageBox set: any Yes gives Yes/No, with Cancel if Cancel is
            // present; otherwise OK, with Cancel if present. For example, Yes, No and Cancel give
            // YesNoCancel, while Retry and Abort fall back to a lone OK.
            MessageBoxButtons buttons = args.Buttons.Contains(DialogResult.Yes) ? (args.Buttons.Contains(DialogResult.Cancel) ? MessageBoxButtons.YesNoCancel : MessageBoxButtons.YesNo)
                : args.Buttons.Contains(DialogResult.Cancel) ? MessageBoxButtons.OKCancel : MessageBoxButtons.OK;
            // The icon is compared with the SystemIcons Warning and Error objects; any other
            // non-null icon shows as Information, so a custom icon is never drawn, unlike
            // DevExpress, which shows the icon it is given.
            MessageBoxIcon icon = args.Icon == SystemIcons.Warning ? MessageBoxIcon.Warning : args.Icon == SystemIcons.Error ? MessageBoxIcon.Error : args.Icon == null ? MessageBoxIcon.None : MessageBoxIcon.Information;
            // MessageBoxDefaultButton values Button1, Button2 and Button3 are 0, 256 and 512, so
            // multiplying by 256 maps the index: 1 gives Button2.
            return MessageBox.Show(args.Owner, args.Text, args.Caption, buttons, icon, (MessageBoxDefaultButton)(args.DefaultButtonIndex * 256));
        }
    }

    public class XtraMessageBoxArgs
    {
        public XtraMessageBoxArgs(IWin32Window owner, string text, string caption, DialogResult[] buttons, Icon icon, int defaultButtonIndex)
        {
            Owner = owner; Text = text; Caption = caption; Buttons = buttons; Icon = icon; DefaultButtonIndex = defaultButtonIndex;
        }
        public IWin32Window Owner { get; set; }
        public string Text { get; set; }
        public string Caption { get; set; }
        public DialogResult[] Buttons { get; set; }
        public Icon Icon { get; set; }
        public int DefaultButtonIndex { get; set; }
    }

    // A small form with a prompt, a text box and OK/Cancel; gives the text, or null when cancelled.
    public static class XtraInputBox
    {
        public static string Show(string prompt, string title, string defaultResponse)
        {
            using (var form = new XtraForm { Text = title, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(360, 110), MinimizeBox = false, MaximizeBox = false })
            {
                var label = new Label { Text = prompt, Location = new Point(10, 10), AutoSize = true };
                var box = new TextBox { Text = defaultResponse, Location = new Point(10, 35), Width = 340 };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(190, 72) };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(275, 72) };
                form.Controls.AddRange(new Control[] { label, box, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                return form.ShowDialog() == DialogResult.OK ? box.Text : null;
            }
        }
    }

    public class XtraOpenFileDialog : Component
    {
        private readonly OpenFileDialog dialog = new OpenFileDialog();
        public string Filter { get { return dialog.Filter; } set { dialog.Filter = value; } }
        public int FilterIndex { get { return dialog.FilterIndex; } set { dialog.FilterIndex = value; } }
        public string FileName { get { return dialog.FileName; } set { dialog.FileName = value; } }
        public string Title { get { return dialog.Title; } set { dialog.Title = value; } }
        public string InitialDirectory { get { return dialog.InitialDirectory; } set { dialog.InitialDirectory = value; } }
        public bool Multiselect { get { return dialog.Multiselect; } set { dialog.Multiselect = value; } }
        public bool RestoreDirectory { get { return dialog.RestoreDirectory; } set { dialog.RestoreDirectory = value; } }
        public DialogResult ShowDialog() { return dialog.ShowDialog(); }
        public DialogResult ShowDialog(IWin32Window owner) { return dialog.ShowDialog(owner); }
        protected override void Dispose(bool disposing) { if (disposing) dialog.Dispose(); base.Dispose(disposing); }
    }

    public class XtraSaveFileDialog : Component
    {
        private readonly SaveFileDialog dialog = new SaveFileDialog();
        public string Filter { get { return dialog.Filter; } set { dialog.Filter = value; } }
        public int FilterIndex { get { return dialog.FilterIndex; } set { dialog.FilterIndex = value; } }
        public string FileName { get { return dialog.FileName; } set { dialog.FileName = value; } }
        public string Title { get { return dialog.Title; } set { dialog.Title = value; } }
        public string InitialDirectory { get { return dialog.InitialDirectory; } set { dialog.InitialDirectory = value; } }
        public bool RestoreDirectory { get { return dialog.RestoreDirectory; } set { dialog.RestoreDirectory = value; } }
        public DialogResult ShowDialog() { return dialog.ShowDialog(); }
        public DialogResult ShowDialog(IWin32Window owner) { return dialog.ShowDialog(owner); }
        protected override void Dispose(bool disposing) { if (disposing) dialog.Dispose(); base.Dispose(disposing); }
    }

    public class XtraFolderBrowserDialog : Component
    {
        private readonly FolderBrowserDialog dialog = new FolderBrowserDialog();
        public string SelectedPath { get { return dialog.SelectedPath; } set { dialog.SelectedPath = value; } }
        public string Description { get { return dialog.Description; } set { dialog.Description = value; } }
        /// <summary>
        /// Title and Description share the one Description text of the inner FolderBrowserDialog in
        /// this stub, so setting either one overwrites the other, whereas DevExpress keeps them as
        /// separate properties.
        /// </summary>
        public string Title { get { return dialog.Description; } set { dialog.Description = value; } }
        public DialogResult ShowDialog() { return dialog.ShowDialog(); }
        public DialogResult ShowDialog(IWin32Window owner) { return dialog.ShowDialog(owner); }
        protected override void Dispose(bool disposing) { if (disposing) dialog.Dispose(); base.Dispose(disposing); }
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    // What a grid cell's editor shows: the bounds and the text.
    public class BaseEditViewInfo
    {
        public BaseEditViewInfo(Repository.RepositoryItem item) { Item = item; }
        public Repository.RepositoryItem Item { get; }
        public object EditValue { get; set; }
        private string shownText;
        public string DisplayText { get { return shownText ?? Item.GetDisplayText(EditValue); } }
        public void SetDisplayText(string text) { shownText = text; }
        public bool ShowErrorIcon { get; set; }
        public Image ErrorIcon { get; set; }
        public string ErrorIconText { get; set; }
        /// <summary>
        /// Does nothing in this stub, so Bounds and the other values stay as the caller set them;
        /// DevExpress computes the element layout here.
        /// </summary>
        public void CalcViewInfo(Graphics g) { }
        public Rectangle Bounds { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public EditorButton[] Buttons() { return (Item as RepositoryItemButtonEdit)?.Buttons.ToArray() ?? new EditorButton[0]; }
    }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType { None, Default, Information, Warning, Critical, User1 }

    public class DXErrorProvider : Component
    {
        public static Image GetErrorIconInternal(ErrorType type)
        {
            Icon icon = type == ErrorType.Warning ? SystemIcons.Warning : type == ErrorType.Information ? SystemIcons.Information : SystemIcons.Error;
            return new Bitmap(icon.ToBitmap(), 16, 16);
        }
    }
}
