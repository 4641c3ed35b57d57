// Stand-in for the external Chaos Desktop program: a window listing the command-line arguments it was started with.
using System;
using System.Windows.Forms;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        Application.Run(new Form
        {
            Text = "Chaos Desktop",
            Width = 600,
            Height = 200,
            Controls = { new Label { Dock = DockStyle.Fill, Padding = new Padding(8), Text = "Arguments:\r\n" + string.Join("\r\n", args) } }
        });
    }
}
