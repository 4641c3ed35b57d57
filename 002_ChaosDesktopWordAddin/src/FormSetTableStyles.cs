/*
 * Lets the user pick Word styles for five table-related custom document properties. The
 * constructor builds and labels the controls, then loadStyles fills every dropdown from the styles
 * part of the active document's file. After that, setCurrent preselects the entries whose style id
 * already sits in the matching custom property. Clicking OK runs setStyle, which writes each
 * selected style id back through changeSingleStyle, and that saves the document.
 */
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Office.Core;
using System;
using System.IO;
using System.Windows.Forms;
using Style = DocumentFormat.OpenXml.Wordprocessing.Style;

namespace ChaosDesktopWordAddin
{
    public class FormSetTableStyles : Form
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The five dropdowns map to the property keys as follows: text table to
        /// CDTableJobDocumentRowStyle, text table heading to CDTableColumnheaderStyle, numbered
        /// table to CDTableJobDocumentExpiredRowStyle, numbered table heading to
        /// CDTableJobHeaderStyle, and the paragraph dropdown to CDTableHistoryRowStyle.
        /// </summary>
        private ComboBox set_table_styles_combobox_text_table_style;
        private ComboBox set_table_styles_combobox_text_table_heading_style;
        private ComboBox set_table_styles_combobox_text_numbered_table_style;
        private ComboBox set_table_styles_combobox_text_numbered_table_heading_style;
        private Label set_table_styles_label_text_table_style;
        private Label set_table_styles_label_text_table_heading_style;
        private Label set_table_styles_label_text_numbered_table_style;
        private Label set_table_styles_label_text_numbered_table_heading_style;
        private Button set_table_styles_button_ok;
        private Button set_table_styles_button_cancel;
        private Label set_table_styles_label_paragraph_table_paragraph;
        private ComboBox set_table_styles_combobox_paragraph_table_paragraph;

        public FormSetTableStyles()
        {
            this.InitializeComponent();
            // These assignments replace the placeholder texts set in InitializeComponent, so they
            // must come after it.
            this.set_table_styles_button_cancel.Text = LanguageStrings.Cancel;
            this.set_table_styles_label_text_table_style.Text = LanguageStrings.PluginTextTableStyle;
            this.set_table_styles_label_text_table_heading_style.Text = LanguageStrings.PluginTextTableHeadingStyle;
            this.set_table_styles_label_text_numbered_table_style.Text = LanguageStrings.PluginTextNumberedTableStyle;
            this.set_table_styles_label_text_numbered_table_heading_style.Text = LanguageStrings.PluginTextNumberedTableHeadingStyle;
            this.set_table_styles_label_paragraph_table_paragraph.Text = LanguageStrings.TableParagraphTableStyle;
            // This runs inside the constructor, so creating the form already reads the active
            // document's file from disk.
            this.setStyles();
        }

        private void setStyles()
        {
            // loadStyles must come first, because setSelected can only select entries that are
            // already in the dropdown lists.
            this.loadStyles();
            this.setCurrent();
        }

        private void setCurrent()
        {
            // Property names are matched without regard to case, and properties with any other
            // name are ignored. If two properties differ only in case, the later one decides the
            // selection.
            foreach (var customProperty in Globals.ThisAddIn.Application.ActiveDocument.CustomDocumentProperties)
            {
                DocumentProperty docProp = (DocumentProperty)customProperty;
                string name = docProp.Name;
                if (name.Equals(WordObject.CDTableJobDocumentRowStyle, StringComparison.InvariantCultureIgnoreCase))
                {
                    setSelected(docProp, this.set_table_styles_combobox_text_table_style);
                }
                else if (name.Equals(WordObject.CDTableColumnheaderStyle, StringComparison.InvariantCultureIgnoreCase))
                {
                    setSelected(docProp, this.set_table_styles_combobox_text_table_heading_style);
                }
                else if (name.Equals(WordObject.CDTableJobDocumentExpiredRowStyle, StringComparison.InvariantCultureIgnoreCase))
                {
                    setSelected(docProp, this.set_table_styles_combobox_text_numbered_table_style);
                }
                else if (name.Equals(WordObject.CDTableJobHeaderStyle, StringComparison.InvariantCultureIgnoreCase))
                {
                    setSelected(docProp, this.set_table_styles_combobox_text_numbered_table_heading_style);
                }
                else if (name.Equals(WordObject.CDTableHistoryRowStyle, StringComparison.InvariantCultureIgnoreCase))
                {
                    setSelected(docProp, this.set_table_styles_combobox_paragraph_table_paragraph);
                }
            }
        }

        /// <summary>
        /// Selects the first entry whose StyleId exactly matches the property value, comparing
        /// case-sensitively. If the value is not a string, or no id matches, the selection stays as
        /// it was, which is empty when the form starts.
        /// </summary>
        private static void setSelected(DocumentProperty docProp, ComboBox comboBox)
        {
            var styleValue = docProp.Value as string;

            foreach (var item in comboBox.Items)
            {
                var style = item as HtmlStyleId;
                if (style != null)
                {
                    var styleId = style.Style.StyleId.Value;

                    if (styleValue != null && styleValue.Equals(styleId))
                    {
                        comboBox.SelectedItem = style;
                        break;
                    }
                }
            }
        }

        private void loadStyles()
        {
            // GetFileLocalFullName supplies the path that is opened. FileShare.ReadWrite lets the
            // file be opened while other handles on it allow writing, and Open(stream, false)
            // reads the package without changing it. Because the saved file is read, only styles
            // stored on disk are listed.
            using (var fileStream = new FileStream(AddInEngine.GetFileLocalFullName(Globals.ThisAddIn.Application.ActiveDocument.FullName), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (WordprocessingDocument wordDoc = WordprocessingDocument.Open(fileStream, false))
            {
                // Styles are added in the order they appear in the styles part, without sorting.
                // Each dropdown gets its own wrapper objects, and setSelected matches entries by
                // id rather than by object, so that is enough.
                foreach (var style in wordDoc.MainDocumentPart.StyleDefinitionsPart.Styles.Elements<Style>())
                {
                    this.set_table_styles_combobox_text_table_style.Items.Add(new HtmlStyleId(style));
                    this.set_table_styles_combobox_text_table_heading_style.Items.Add(new HtmlStyleId(style));
                    this.set_table_styles_combobox_text_numbered_table_style.Items.Add(new HtmlStyleId(style));
                    this.set_table_styles_combobox_text_numbered_table_heading_style.Items.Add(new HtmlStyleId(style));
                    this.set_table_styles_combobox_paragraph_table_paragraph.Items.Add(new HtmlStyleId(style));
                }
            }
        }

        /// <summary>
        /// Runs when OK is clicked, before the button's DialogResult closes the dialog. A dropdown
        /// with no selection leaves its property unchanged. Each selected one triggers a separate
        /// save, so one click can save the document up to five times.
        /// </summary>
        private void setStyle(object sender, EventArgs e)
        {
            if (this.set_table_styles_combobox_text_table_style.SelectedItem != null)
            {
                var tableStyle = this.set_table_styles_combobox_text_table_style.SelectedItem as HtmlStyleId;
                if (tableStyle != null)
                {
                    // The explicit cast turns the Open XML StringValue into a plain string.
                    var styleId = (String)(tableStyle.Style.StyleId);
                    this.changeSingleStyle(WordObject.CDTableJobDocumentRowStyle, styleId);
                }
            }
            if (this.set_table_styles_combobox_text_table_heading_style.SelectedItem != null)
            {
                var headingStyle = this.set_table_styles_combobox_text_table_heading_style.SelectedItem as HtmlStyleId;
                if (headingStyle != null)
                {
                    var styleId = (String)(headingStyle.Style.StyleId);
                    this.changeSingleStyle(WordObject.CDTableColumnheaderStyle, styleId);
                }
            }
            if (this.set_table_styles_combobox_text_numbered_table_style.SelectedItem != null)
            {
                var tableStyle = this.set_table_styles_combobox_text_numbered_table_style.SelectedItem as HtmlStyleId;
                if (tableStyle != null)
                {
                    var styleId = (String)(tableStyle.Style.StyleId);
                    this.changeSingleStyle(WordObject.CDTableJobDocumentExpiredRowStyle, styleId);
                }
            }
            if (this.set_table_styles_combobox_text_numbered_table_heading_style.SelectedItem != null)
            {
                var headingStyle = this.set_table_styles_combobox_text_numbered_table_heading_style.SelectedItem as HtmlStyleId;
                if (headingStyle != null)
                {
                    var styleId = (String)(headingStyle.Style.StyleId);
                    this.changeSingleStyle(WordObject.CDTableJobHeaderStyle, styleId);
                }
            }
            if (this.set_table_styles_combobox_paragraph_table_paragraph.SelectedItem != null)
            {
                var paragraphStyle = this.set_table_styles_combobox_paragraph_table_paragraph.SelectedItem as HtmlStyleId;
                if (paragraphStyle != null)
                {
                    var styleId = (String)(paragraphStyle.Style.StyleId);
                    this.changeSingleStyle(WordObject.CDTableHistoryRowStyle, styleId);
                }
            }
        }

        /// <summary>
        /// Updates the first custom property whose name matches metadatakey ignoring case, or adds
        /// the property if none matches, then saves the document.
        /// </summary>
        private void changeSingleStyle(string metadatakey, string styleId)
        {
            try
            {
                foreach (DocumentProperty customProperty in Globals.ThisAddIn.Application.ActiveDocument.CustomDocumentProperties)
                {
                    if (customProperty.Name.Equals(metadatakey, StringComparison.InvariantCultureIgnoreCase))
                    {
                        customProperty.Value = styleId;
                        // Clearing Saved marks the document as changed before Save writes it.
                        Globals.ThisAddIn.Application.ActiveDocument.Saved = false;
                        Globals.ThisAddIn.Application.ActiveDocument.Save();
                        return;
                    }
                }

                // The new property is a plain string value, not linked to document content.
                Globals.ThisAddIn.Application.ActiveDocument.CustomDocumentProperties.Add(Name: metadatakey, LinkToContent: false, Type: Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString, Value: styleId);
                Globals.ThisAddIn.Application.ActiveDocument.Saved = false;
                Globals.ThisAddIn.Application.ActiveDocument.Save();
            }
            catch (Exception error)
            {
                MessageBox.Show(LanguageStrings.ErrorGeneral + "\n" + error.Message);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// All dropdowns use DropDownList, so only loaded styles can be picked. OK carries both
        /// DialogResult.OK and the setStyle click handler. AcceptButton and CancelButton bind Enter
        /// and Esc to the two buttons.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSetTableStyles));
            this.set_table_styles_combobox_text_table_style = new ComboBox();
            this.set_table_styles_combobox_text_table_heading_style = new ComboBox();
            this.set_table_styles_combobox_text_numbered_table_style = new ComboBox();
            this.set_table_styles_combobox_text_numbered_table_heading_style = new ComboBox();
            this.set_table_styles_label_text_table_style = new Label();
            this.set_table_styles_label_text_table_heading_style = new Label();
            this.set_table_styles_label_text_numbered_table_style = new Label();
            this.set_table_styles_label_text_numbered_table_heading_style = new Label();
            this.set_table_styles_button_ok = new Button();
            this.set_table_styles_button_cancel = new Button();
            this.set_table_styles_label_paragraph_table_paragraph = new Label();
            this.set_table_styles_combobox_paragraph_table_paragraph = new ComboBox();
            this.SuspendLayout();
            // 
            // set_table_styles_combobox_text_table_style
            // 
            this.set_table_styles_combobox_text_table_style.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.set_table_styles_combobox_text_table_style.FormattingEnabled = true;
            this.set_table_styles_combobox_text_table_style.Location = new System.Drawing.Point(195, 12);
            this.set_table_styles_combobox_text_table_style.Name = "set_table_styles_combobox_text_table_style";
            this.set_table_styles_combobox_text_table_style.Size = new System.Drawing.Size(195, 21);
            this.set_table_styles_combobox_text_table_style.TabIndex = 0;
            // 
            // set_table_styles_combobox_text_table_heading_style
            // 
            this.set_table_styles_combobox_text_table_heading_style.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.set_table_styles_combobox_text_table_heading_style.FormattingEnabled = true;
            this.set_table_styles_combobox_text_table_heading_style.Location = new System.Drawing.Point(195, 39);
            this.set_table_styles_combobox_text_table_heading_style.Name = "set_table_styles_combobox_text_table_heading_style";
            this.set_table_styles_combobox_text_table_heading_style.Size = new System.Drawing.Size(195, 21);
            this.set_table_styles_combobox_text_table_heading_style.TabIndex = 1;
            // 
            // set_table_styles_combobox_text_numbered_table_style
            // 
            this.set_table_styles_combobox_text_numbered_table_style.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.set_table_styles_combobox_text_numbered_table_style.FormattingEnabled = true;
            this.set_table_styles_combobox_text_numbered_table_style.Location = new System.Drawing.Point(195, 66);
            this.set_table_styles_combobox_text_numbered_table_style.Name = "set_table_styles_combobox_text_numbered_table_style";
            this.set_table_styles_combobox_text_numbered_table_style.Size = new System.Drawing.Size(195, 21);
            this.set_table_styles_combobox_text_numbered_table_style.TabIndex = 2;
            // 
            // set_table_styles_combobox_text_numbered_table_heading_style
            // 
            this.set_table_styles_combobox_text_numbered_table_heading_style.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.set_table_styles_combobox_text_numbered_table_heading_style.FormattingEnabled = true;
            this.set_table_styles_combobox_text_numbered_table_heading_style.Location = new System.Drawing.Point(195, 93);
            this.set_table_styles_combobox_text_numbered_table_heading_style.Name = "set_table_styles_combobox_text_numbered_table_heading_style";
            this.set_table_styles_combobox_text_numbered_table_heading_style.Size = new System.Drawing.Size(195, 21);
            this.set_table_styles_combobox_text_numbered_table_heading_style.TabIndex = 3;
            // 
            // set_table_styles_label_text_table_style
            // 
            this.set_table_styles_label_text_table_style.AutoSize = true;
            this.set_table_styles_label_text_table_style.Location = new System.Drawing.Point(12, 15);
            this.set_table_styles_label_text_table_style.Name = "set_table_styles_label_text_table_style";
            this.set_table_styles_label_text_table_style.Size = new System.Drawing.Size(80, 13);
            this.set_table_styles_label_text_table_style.TabIndex = 4;
            this.set_table_styles_label_text_table_style.Text = "Tabellenformat";
            // 
            // set_table_styles_label_text_table_heading_style
            // 
            this.set_table_styles_label_text_table_heading_style.AutoSize = true;
            this.set_table_styles_label_text_table_heading_style.Location = new System.Drawing.Point(12, 42);
            this.set_table_styles_label_text_table_heading_style.Name = "set_table_styles_label_text_table_heading_style";
            this.set_table_styles_label_text_table_heading_style.Size = new System.Drawing.Size(74, 13);
            this.set_table_styles_label_text_table_heading_style.TabIndex = 5;
            this.set_table_styles_label_text_table_heading_style.Text = "Tabellenbezug";
            // 
            // set_table_styles_label_text_numbered_table_style
            // 
            this.set_table_styles_label_text_numbered_table_style.AutoSize = true;
            this.set_table_styles_label_text_numbered_table_style.Location = new System.Drawing.Point(12, 69);
            this.set_table_styles_label_text_numbered_table_style.Name = "set_table_styles_label_text_numbered_table_style";
            this.set_table_styles_label_text_numbered_table_style.Size = new System.Drawing.Size(56, 13);
            this.set_table_styles_label_text_numbered_table_style.TabIndex = 6;
            this.set_table_styles_label_text_numbered_table_style.Text = "Tabellenart";
            // 
            // set_table_styles_label_text_numbered_table_heading_style
            // 
            this.set_table_styles_label_text_numbered_table_heading_style.AutoSize = true;
            this.set_table_styles_label_text_numbered_table_heading_style.Location = new System.Drawing.Point(12, 96);
            this.set_table_styles_label_text_numbered_table_heading_style.Name = "set_table_styles_label_text_numbered_table_heading_style";
            this.set_table_styles_label_text_numbered_table_heading_style.Size = new System.Drawing.Size(92, 13);
            this.set_table_styles_label_text_numbered_table_heading_style.TabIndex = 7;
            this.set_table_styles_label_text_numbered_table_heading_style.Text = "Tabellenbrezugsart";
            // 
            // set_table_styles_button_ok
            // 
            this.set_table_styles_button_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.set_table_styles_button_ok.Location = new System.Drawing.Point(233, 182);
            this.set_table_styles_button_ok.Name = "set_table_styles_button_ok";
            this.set_table_styles_button_ok.Size = new System.Drawing.Size(75, 23);
            this.set_table_styles_button_ok.TabIndex = 8;
            this.set_table_styles_button_ok.Text = "OK";
            this.set_table_styles_button_ok.UseVisualStyleBackColor = true;
            this.set_table_styles_button_ok.Click += new System.EventHandler(this.setStyle);
            // 
            // set_table_styles_button_cancel
            // 
            this.set_table_styles_button_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.set_table_styles_button_cancel.Location = new System.Drawing.Point(314, 182);
            this.set_table_styles_button_cancel.Name = "set_table_styles_button_cancel";
            this.set_table_styles_button_cancel.Size = new System.Drawing.Size(75, 23);
            this.set_table_styles_button_cancel.TabIndex = 9;
            this.set_table_styles_button_cancel.Text = "name";
            this.set_table_styles_button_cancel.UseVisualStyleBackColor = true;
            // 
            // set_table_styles_label_paragraph_table_paragraph
            // 
            this.set_table_styles_label_paragraph_table_paragraph.AutoSize = true;
            this.set_table_styles_label_paragraph_table_paragraph.Location = new System.Drawing.Point(12, 123);
            this.set_table_styles_label_paragraph_table_paragraph.Name = "set_table_styles_label_paragraph_table_paragraph";
            this.set_table_styles_label_paragraph_table_paragraph.Size = new System.Drawing.Size(45, 13);
            this.set_table_styles_label_paragraph_table_paragraph.TabIndex = 11;
            this.set_table_styles_label_paragraph_table_paragraph.Text = "Absatz";
            // 
            // set_table_styles_combobox_paragraph_table_paragraph
            // 
            this.set_table_styles_combobox_paragraph_table_paragraph.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.set_table_styles_combobox_paragraph_table_paragraph.FormattingEnabled = true;
            this.set_table_styles_combobox_paragraph_table_paragraph.Location = new System.Drawing.Point(195, 120);
            this.set_table_styles_combobox_paragraph_table_paragraph.Name = "set_table_styles_combobox_paragraph_style";
            this.set_table_styles_combobox_paragraph_table_paragraph.Size = new System.Drawing.Size(195, 21);
            this.set_table_styles_combobox_paragraph_table_paragraph.TabIndex = 10;
            // 
            // FormSetTableStyles
            // 
            this.AcceptButton = this.set_table_styles_button_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.set_table_styles_button_cancel;
            this.ClientSize = new System.Drawing.Size(402, 217);
            this.Controls.Add(this.set_table_styles_label_paragraph_table_paragraph);
            this.Controls.Add(this.set_table_styles_combobox_paragraph_table_paragraph);
            this.Controls.Add(this.set_table_styles_button_cancel);
            this.Controls.Add(this.set_table_styles_button_ok);
            this.Controls.Add(this.set_table_styles_label_text_numbered_table_heading_style);
            this.Controls.Add(this.set_table_styles_label_text_numbered_table_style);
            this.Controls.Add(this.set_table_styles_label_text_table_heading_style);
            this.Controls.Add(this.set_table_styles_label_text_table_style);
            this.Controls.Add(this.set_table_styles_combobox_text_numbered_table_heading_style);
            this.Controls.Add(this.set_table_styles_combobox_text_numbered_table_style);
            this.Controls.Add(this.set_table_styles_combobox_text_table_heading_style);
            this.Controls.Add(this.set_table_styles_combobox_text_table_style);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSetTableStyles";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Styles";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Wraps an Open XML Style so that a dropdown shows the style's display name, while the id
        /// that is stored remains reachable through Style.
        /// </summary>
        private sealed class HtmlStyleId
        {
            readonly Style m_s;
            public HtmlStyleId(Style s)
            {
                m_s = s;
            }

            public Style Style
            {
                get { return m_s; }
            }

            public override string ToString()
            {
                // The visible text is the style name, whereas setSelected and setStyle work only
                // with StyleId. Two styles with the same name therefore look alike but write
                // different ids.
                return (string)this.Style.StyleName.Val;
            }
        }
    }
}
