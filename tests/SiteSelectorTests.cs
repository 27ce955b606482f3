/*
 * Tests the stop selector against the nine stops in the shipped data. The fixture shows a host
 * form and reaches the selector's private text box and list by reflection. It then invokes the
 * private handlers with a null sender. Each test gets a fresh host and selector, and the host is
 * disposed afterwards. The expected codes, names and row orders come from the shipped data files,
 * so changing those files changes these lists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Station.ORM;
using Station.ORM.Attemper;
using Xunit;

namespace Station.Common.Tests
{
    /// <summary>
    /// Drives a UC_SiteSelector hosted on a shown form, on the shipped data, through its own
    /// private controls and handlers as the user's keys and clicks reach them.
    /// </summary>
    public class SiteSelectorTests : IDisposable
    {
        private Form host = new Form();
        private UC_SiteSelector selector = new UC_SiteSelector();
        private TextBox textBox;
        private ListView listView;

        public SiteSelectorTests()
        {
            host.Controls.Add(selector);
            // The host is shown so that Visible reports the list's real state; children of a
            // hidden form always report not visible.
            host.Show();
            textBox = (TextBox)Field("textBox_site");
            listView = (ListView)Field("listView_site");
        }

        public void Dispose()
        {
            host.Dispose();
        }

        private object Field(string name)
        {
            // A renamed field makes GetField return null, so the constructor throws before any
            // test runs.
            return typeof(UC_SiteSelector).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(selector);
        }

        private void Call(string handler, EventArgs e)
        {
            typeof(UC_SiteSelector).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(selector, new object[] { null, e });
        }

        private List<string> Column(int index)
        {
            List<string> texts = new List<string>();
            foreach (ListViewItem item in listView.Items)
                texts.Add(item.SubItems[index].Text);
            return texts;
        }

        [Fact]
        public void TypingListsMatchesAndReturnOrDoubleClickPicks()
        {
            int selected = 0;
            selector.SiteSelected += delegate { selected++; };

            // Setting Text raises TextChanged, which opens and fills the list before the next
            // line; "g" lists GZ, GL, GY and GM.
            textBox.Text = "g";
            Assert.True(listView.Visible);
            Assert.Equal(new string[] { "GZ", "GL", "GY", "GM" }, Column(1).ToArray());
            Assert.Equal("广东省广州市", listView.Items[0].SubItems[3].Text);
            // The first row is highlighted on opening, and that row is what Return picks.
            Assert.Equal(0, listView.SelectedIndices[0]);
            Call("textBox_site_KeyDown", new KeyEventArgs(Keys.Return));
            // A pick writes local code, site code and name, joined by commas, into the box and
            // closes the list.
            Assert.Equal("101,GZ,广州", textBox.Text);
            Assert.False(listView.Visible);
            Assert.Equal("GZ", selector.SelectedSite.SiteCode);

            // Local code or name, and the text from the first comma on is ignored.
            textBox.Text = "深圳,x";
            // Only 104 is listed: just the name before the comma was matched.
            Assert.Equal(new string[] { "104" }, Column(0).ToArray());
            textBox.Text = "10";
            // "10" lists eight of the nine stops.
            Assert.Equal(8, listView.Items.Count);
            listView.Items[0].Selected = false;
            // Moves the highlight to the third row, so Return in the list picks GY rather than the
            // first row.
            listView.Items[2].Selected = true;
            Call("listView_site_KeyDown", new KeyEventArgs(Keys.Return));
            Assert.Equal("GY", selector.SelectedSite.SiteCode);

            textBox.Text = "st";
            // Double-click picks the highlighted row, the first match for "st".
            Call("listView_site_DoubleClick", EventArgs.Empty);
            Assert.Equal("105,ST,汕头", textBox.Text);
            Assert.False(listView.Visible);
            // One SiteSelected per pick: Return in the box, Return in the list and the
            // double-click.
            Assert.Equal(3, selected);

            // A stop without a local code stays picked on a second Return.
            textBox.Text = "gm";
            Call("textBox_site_KeyDown", new KeyEventArgs(Keys.Return));
            // The second Return acts on the text the first pick wrote into the box.
            Call("textBox_site_KeyDown", new KeyEventArgs(Keys.Return));
            Assert.Equal("GM", selector.SelectedSite.SiteCode);

            // Return with matches listed but none highlighted picks nothing and says so.
            textBox.Text = "g";
            listView.Items[0].Selected = false;
            int boxes = 0;
            // The message box blocks inside the handler. A Forms timer ticks from the box's own
            // message loop, closes the topmost form other than the host, and counts it.
            Timer closer = new Timer();
            closer.Tick += delegate
            {
                Form box = Application.OpenForms[Application.OpenForms.Count - 1];
                if (box != host)
                {
                    boxes++;
                    box.Close();
                }
            };
            closer.Start();
            Call("textBox_site_KeyDown", new KeyEventArgs(Keys.Return));
            closer.Dispose();
            Assert.Equal("GM", selector.SelectedSite.SiteCode);
            // Exactly one box appeared, and the earlier pick of GM was kept.
            Assert.Equal(1, boxes);
        }

        [Fact]
        public void EscOrClearingResetsAfterTellingTheOldStop()
        {
            List<string> seen = new List<string>();
            // Reading SelectedSite inside SiteReset records the stop that was chosen before the
            // reset clears it.
            selector.SiteReset += delegate { seen.Add(selector.SelectedSite.SiteCode); };

            textBox.Text = "gz";
            Call("textBox_site_KeyDown", new KeyEventArgs(Keys.Return));
            Call("textBox_site_KeyDown", new KeyEventArgs(Keys.Escape));
            Assert.Null(selector.SelectedSite);
            Assert.Equal("", textBox.Text);
            Assert.False(listView.Visible);

            textBox.Text = "sz";
            Call("textBox_site_KeyDown", new KeyEventArgs(Keys.Return));
            // Clearing the text resets the same way Esc does, so SZ is reported too.
            textBox.Text = "";
            Assert.Null(selector.SelectedSite);
            Assert.Equal(new string[] { "GZ", "SZ" }, seen.ToArray());
        }

        [Fact]
        public void FiltersLeaveOutStopsButOtherStationsStayInRed()
        {
            selector.ShowSiteWithNullLocalCode = false;
            textBox.Text = "g";
            // GM is the stop without a local code, so it drops out.
            Assert.Equal(new string[] { "GZ", "GL", "GY" }, Column(1).ToArray());

            selector.ShowSiteWithNullLocalCode = true;
            selector.ShowStationSiteOnly = true;
            textBox.Text = "";
            // Clearing and then retyping makes the list refilter under the new settings; only GZ
            // among the "g" stops has a coach station.
            textBox.Text = "g";
            Assert.Equal(new string[] { "GZ" }, Column(1).ToArray());

            selector.ShowSiteWithNullLocalCode = false;
            selector.OtherStationSiteIDs = new List<string>(new string[] { "0007" });
            textBox.Text = "";
            textBox.Text = "g";
            // GM is in OtherStationSiteIDs, so it stays listed despite both filters, and it is
            // drawn in red.
            Assert.Equal(new string[] { "GZ", "GM" }, Column(1).ToArray());
            Assert.NotEqual(Color.Red, listView.Items[0].ForeColor);
            Assert.Equal(Color.Red, listView.Items[1].ForeColor);
        }

        [Fact]
        public void SettingSelectedSiteShowsItsTextWithTheListClosed()
        {
            selector.SelectedSite = DataPersistence.AllSites[7];
            // AllSites[7] is stop 108, FS.
            Assert.Equal("108,FS,佛山", textBox.Text);
            Assert.False(listView.Visible);
            // With the list closed, the control shrinks to the height of the text box.
            Assert.Equal(textBox.Height, selector.Height);

            selector.SelectedSite = null;
            Assert.Equal("", textBox.Text);
            Assert.False(listView.Visible);
        }

        [Fact]
        public void OpeningAndClosingSetTheSizes()
        {
            selector.ShowLength = 400;
            selector.HideLength = 150;
            textBox.Text = "g";
            // Open, the control is ShowLength wide and 212 high.
            Assert.Equal(new Size(400, 212), selector.Size);
            Call("textBox_site_KeyDown", new KeyEventArgs(Keys.Return));
            // Closed, it is HideLength wide and one text box high.
            Assert.Equal(new Size(150, textBox.Height), selector.Size);
        }

        [Fact]
        public void HeaderClicksSortAndReverse()
        {
            textBox.Text = "g";
            MethodInfo click = typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance);
            click.Invoke(listView, new object[] { new ColumnClickEventArgs(1) });
            // The first click on column 1 sorts the site codes ascending with string.Compare.
            Assert.Equal(new string[] { "GL", "GM", "GY", "GZ" }, Column(1).ToArray());
            click.Invoke(listView, new object[] { new ColumnClickEventArgs(1) });
            // A second click on the same column reverses the order.
            Assert.Equal(new string[] { "GZ", "GY", "GM", "GL" }, Column(1).ToArray());
            click.Invoke(listView, new object[] { new ColumnClickEventArgs(0) });
            // A click on a new column starts ascending again, and GM's empty local code sorts
            // first.
            Assert.Equal(new string[] { "", "101", "102", "103" }, Column(0).ToArray());
        }

        [Fact]
        public void ShippedDataHoldsStopsWithZonesAndCoachStations()
        {
            Site[] sites = DataPersistence.AllSites;
            Assert.Equal(9, sites.Length);
            Assert.Equal("桂林", sites[1].SiteName);
            Assert.Equal("广西壮族自治区桂林市", sites[1].MyZone.FullName);
            // sites[6] is the stop without a local code.
            Assert.Null(sites[6].LocalCode);
            List<string> stations = new List<string>();
            foreach (Station.ORM.BasicData.CoachStation station in DataPersistence.CoachStations)
                stations.Add(station.SiteID);
            // Only three stops carry a coach station.
            Assert.Equal(new string[] { "0001", "0004", "0008" }, stations.ToArray());
        }
    }
}
