/*
 * Borderless form centered on the screen that holds a single progress bar. Its value and its
 * marquee style can be changed from any thread.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ChaosDesktopWordAddin
{
    public class ProgressDialog : Form
    {
        private IContainer components;

        private ProgressBar progressBar;

        public ProgressDialog()
        {
            InitializeComponent();
        }

        public void UpdateProgress(int progress)
        {
            // From another thread, BeginInvoke queues the change on the UI thread without waiting
            // for it. The value must stay within the bar's Minimum to Maximum range.
            if (progressBar.InvokeRequired)
                progressBar.BeginInvoke((MethodInvoker)(delegate { progressBar.Value = progress; }));
            else
                progressBar.Value = progress;
        }

        /// <summary>
        /// Marquee style animates continuously and ignores Value; Blocks style shows the value set
        /// by UpdateProgress.
        /// </summary>
        public void SetIndeterminate(bool isIndeterminate)
        {
            if (progressBar.InvokeRequired)
                progressBar.BeginInvoke(
                    (MethodInvoker)(delegate
                        { progressBar.Style = isIndeterminate ? ProgressBarStyle.Marquee : ProgressBarStyle.Blocks; }));
            else
                progressBar.Style = isIndeterminate ? ProgressBarStyle.Marquee : ProgressBarStyle.Blocks;
        }

        /// <summary>
        /// Closes the dialog, which ends its ShowDialog; call it on the dialog's thread.
        /// </summary>
        public void HideDialog()
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            // The components field is never assigned in this class, so it stays null unless set
            // elsewhere.
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            progressBar = new ProgressBar();
            SuspendLayout();
            progressBar.Location = new Point(12, 12);
            progressBar.Name = @"progressBar";
            progressBar.Size = new Size(209, 16);
            progressBar.TabIndex = 0;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(233, 40);
            Controls.Add(progressBar);
            FormBorderStyle = FormBorderStyle.None;
            Name = @"ProgressDialog";
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
        }
    }
}
