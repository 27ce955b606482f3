using System;
using System.Windows.Forms;

namespace Station.Common.Example
{
    static class Program
    {
        /// <summary>
        /// Shows the example dialog, then writes what it ended with to the console.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Frm_SelectSite form = new Frm_SelectSite();
            if (form.ShowDialog() != DialogResult.OK)
                Console.WriteLine("Cancelled.");
            else if (form.SelectedSite == null)
                Console.WriteLine("No stop chosen.");
            else
                Console.WriteLine("Chosen stop: " + form.SelectedSite.SiteCode + " " + form.SelectedSite.SiteName);
        }
    }
}
