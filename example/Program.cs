using System;
using System.Windows;
using Telerik.Experimental.Controls.Navigation;

namespace OutlookBarExample
{
    /// <summary>
    /// Shows a RadOutlookBar with five sections in a small window: the sections that fit are stacked,
    /// the others become footer icons, and the header names the selected section.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var outlookBar = new RadOutlookBar();

            foreach (var name in new[] { "Mail", "Calendar", "People", "Tasks", "Notes" })
            {
                outlookBar.Items.Add(new RadOutlookBarItem { Header = name, Footer = name.Substring(0, 1), Content = "The " + name + " section" });
            }

            outlookBar.SelectedIndex = 0;
            new Application().Run(new Window { Title = "Outlook bar", Width = 260, Height = 220, Content = outlookBar });
        }
    }
}
