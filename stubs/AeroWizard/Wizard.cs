// Stand-in for AeroWizard: a wizard control showing one page at a time with Back, Next/Finish and Cancel buttons.
// Next commits the page and moves to its NextPage (or the following page); Finish commits and closes the form with OK.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace AeroWizard
{
    public class WizardPageConfirmEventArgs : EventArgs
    {
        public WizardPageConfirmEventArgs(WizardPage page) { Page = page; }
        public WizardPage Page { get; }
        public bool Cancel { get; set; }
    }

    public class WizardPage : Panel
    {
        private bool allowNext = true;
        internal WizardControl Owner;
        public WizardPage NextPage { get; set; }
        public bool IsFinishPage { get; set; }
        public bool AllowNext { get => allowNext; set { allowNext = value; Owner?.UpdateButtons(); } }
        public event EventHandler<WizardPageConfirmEventArgs> Commit;
        public new event EventHandler Enter;
        internal void OnEntered() => Enter?.Invoke(this, EventArgs.Empty);
        internal bool OnCommit() { var e = new WizardPageConfirmEventArgs(this); Commit?.Invoke(this, e); return !e.Cancel; }
    }

    public class WizardControl : UserControl, ISupportInitialize
    {
        private readonly Label title = new Label { Dock = DockStyle.Top, Height = 36, Font = new System.Drawing.Font("Segoe UI", 12F) };
        private readonly Label heading = new Label { Dock = DockStyle.Top, Height = 28, Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold) };
        private readonly Panel content = new Panel { Dock = DockStyle.Fill };
        private readonly Button back = new Button { Text = "< Back", Width = 80 }, next = new Button { Width = 80 }, cancel = new Button { Text = "Cancel", Width = 80 };
        private readonly Stack<WizardPage> history = new Stack<WizardPage>();
        private WizardPage current;

        public WizardControl()
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { cancel, next, back });
            Controls.Add(content);
            Controls.Add(buttons);
            Controls.Add(heading);
            Controls.Add(title);
            // Going back only shows the popped page; AeroWizard raises the current page's Rollback
            // event first, which this stub never does.
            back.Click += (s, e) => Show(history.Pop(), false);
            next.Click += (s, e) => Next();
            // Cancel closes the form at once; AeroWizard first raises the wizard's cancelable
            // Cancelling event.
            cancel.Click += (s, e) => Close(DialogResult.Cancel);
            Pages.ListChanged += (s, e) => { foreach (var p in Pages) p.Owner = this; };
        }

        public BindingList<WizardPage> Pages { get; } = new BindingList<WizardPage>();
        public string Title { get => title.Text; set => title.Text = value; }
        public string NextButtonText { get; set; } = "Next";
        public string FinishButtonText { get; set; } = "Finish";
        public string CancelButtonText { get => cancel.Text; set => cancel.Text = value; }

        public void BeginInit() { }
        public void EndInit() { }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Pages.Count > 0) Show(Pages[0], false);
        }

        private void Show(WizardPage page, bool forward)
        {
            if (forward) history.Push(current);
            content.Controls.Clear();
            page.Dock = DockStyle.Fill;
            content.Controls.Add(page);
            current = page;
            heading.Text = page.Text;
            UpdateButtons();
            page.OnEntered();
        }

        internal void UpdateButtons()
        {
            if (current == null) return;
            back.Enabled = history.Count > 0;
            next.Text = current.IsFinishPage ? FinishButtonText : NextButtonText;
            next.Enabled = current.AllowNext;
        }

        private void Next()
        {
            if (!current.OnCommit()) return;
            var i = Pages.IndexOf(current);
            // Finishing only closes the form with OK; AeroWizard also raises the wizard's Finished
            // event.
            if (current.IsFinishPage || (current.NextPage == null && i == Pages.Count - 1)) Close(DialogResult.OK);
            else Show(current.NextPage ?? Pages[i + 1], true);
        }

        private void Close(DialogResult result)
        {
            var form = FindForm();
            if (form == null) return;
            form.DialogResult = result;
            form.Close();
        }
    }
}
