/*
 * Provides a type-ahead picker for a Site. Typing in the top text box fills a list view below it
 * with each site from DataPersistence.AllSites whose local code, site code or name starts with the
 * typed text, and the control grows to show that list. Choosing a row with Return or a
 * double-click stores its Site, writes "LocalCode,SiteCode,SiteName" back into the box, collapses
 * the control to the text box and raises SiteSelected. Clearing the text raises SiteReset. Every
 * write to the text box re-enters the TextChanged handler, so oldText stops repeated filtering,
 * and each path that writes the text calls HideList afterwards to collapse the list that handler
 * reopened.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Station.ORM;
using Station.ORM.Attemper;

namespace Station.Common
{
    public class UC_SiteSelector : UserControl
    {
        /// <summary>
        /// The last site chosen, or null; the getter returns it without reading the text box again.
        /// </summary>
        Site selectedSite;
        /// <summary>
        /// Widths applied when the list is hidden or shown; zero or less leaves the current width
        /// unchanged.
        /// </summary>
        private int hideLength = 0;
        private int showLength = 0;
        /// <summary>
        /// Site IDs that bypass the local-code and station-only filters and are drawn in red; null
        /// means none.
        /// </summary>
        List<string> otherStationIDs;

        public UC_SiteSelector()
        {
            InitializeComponent();
        }
        public int ShowLength
        {
            get { return showLength; }
            set { showLength = value; }
        }
        public int HideLength
        {
            get { return hideLength; }
            set { hideLength = value; }
        }
        /// <summary>
        /// Copies the control's font onto both children, replacing the font set in
        /// InitializeComponent.
        /// </summary>
        private void UC_SiteSelector_Load(object sender, EventArgs e)
        {
            textBox_site.Font = this.Font;
            listView_site.Font = this.Font;
        }

        /// <summary>
        /// Read from DataPersistence on each access rather than kept in a field here.
        /// </summary>
        Site[] AllSites
        {
            get { return DataPersistence.AllSites; }
        }
        /// <summary>
        /// Setting the text raises TextChanged, which refills and reopens the list, and HideList
        /// then collapses it. Setting null empties the box, which raises SiteReset if the box held
        /// text. SiteSelected is not raised here.
        /// </summary>
        public Site SelectedSite
        {
            get { return selectedSite; }
            set
            {
                selectedSite = value;
                if (selectedSite != null)
                {
                    textBox_site.Text = string.Format("{0},{1},{2}", selectedSite.LocalCode, selectedSite.SiteCode, selectedSite.SiteName);
                }
                else
                {
                    textBox_site.Text = "";
                }
                HideList();
            }
        }

        /// <summary>
        /// Shrinks the control to the text box height, so the hidden list takes no room in the
        /// parent layout.
        /// </summary>
        private void HideList()
        {
            listView_site.Visible = false;
            this.Height = textBox_site.Height;
            if(hideLength>0)
            {
                this.Width = hideLength;
            }
        }

        /// <summary>
        /// 212 is the designer height: 21 for the text box plus 191 for the list.
        /// </summary>
        private void ShowList()
        {
            this.Height = 212;
            if (showLength > 0)
            {
                this.Width = showLength;
            }
            listView_site.Visible = true;
        }

        #region Event
        /// <summary>
        /// SiteSelected fires after a pick from the list. SiteReset fires when the text is emptied,
        /// before selectedSite is cleared, so handlers can still read the previous site.
        /// </summary>
        public event EventHandler SiteSelected;
        public event EventHandler SiteReset;

        /// <summary>
        /// Entering the control by tab or click passes focus on to the text box.
        /// </summary>
        private void UC_SiteSelector_Enter(object sender, EventArgs e)
        {
            textBox_site.Focus();
        }

        /// <summary>
        /// Selects all the text so typing replaces the previous pick, and tints the box green while
        /// it has focus; UC_SiteSelector_Leave removes the tint.
        /// </summary>
        private void textBox_site_Enter(object sender, EventArgs e)
        {
            textBox_site.Focus();
            textBox_site.SelectAll();
            textBox_site.BackColor = Color.FromArgb(192, 255, 192);
        }

        private void UC_SiteSelector_Leave(object sender, EventArgs e)
        {
            textBox_site.BackColor = System.Drawing.SystemColors.Window;
            HideList();
        }

        /// <summary>
        /// Needs selectedSite set. Rewriting the text reopens the list through TextChanged, so
        /// HideList must run after it and before subscribers are told.
        /// </summary>
        private void OnSiteSelected()
        {
            textBox_site.Text = string.Format("{0},{1},{2}", selectedSite.LocalCode, selectedSite.SiteCode, selectedSite.SiteName);
            HideList();
            if (SiteSelected != null)
                SiteSelected(this, new EventArgs());
        }

        /// <summary>
        /// Return takes the highlighted row, which TextChanged preselects as the first match; with
        /// no match it shows a message and keeps focus. Escape empties the box, which raises
        /// SiteReset through TextChanged. Down moves focus into the list for arrow-key selection.
        /// </summary>
        private void textBox_site_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (textBox_site.Text != "")
                {
                    if (listView_site.SelectedItems.Count > 0)
                    {
                        selectedSite = (Site)listView_site.SelectedItems[0].Tag;
                        OnSiteSelected();
                    }
                    else
                    {
                        MessageBox.Show("到达站输入无效");
                        textBox_site.Focus();
                    }
                }
                else
                {
                    textBox_site.Focus();
                }
            }
            if (e.KeyCode == Keys.Escape)
            {
                textBox_site.Text = "";
                HideList();
            }
            if (e.KeyCode == Keys.Down)
            {
                listView_site.Focus();
            }
            // Passes every key to the control's own KeyDown subscribers, including the keys
            // handled above.
            OnKeyDown(e);
        }

        /// <summary>
        /// Last text filtered on; lets TextChanged ignore writes that leave the text unchanged,
        /// including its own writes.
        /// </summary>
        string oldText = "";
        /// <summary>
        /// By default sites with no local code are shown, and all sites are listed rather than only
        /// coach stations.
        /// </summary>
        bool showSiteWithNullLocalCode = true;
        bool showStationSiteOnly = false;

        public List<string> OtherStationSiteIDs
        {
            get { return otherStationIDs; }
            set { otherStationIDs = value; }
        }

        public bool ShowStationSiteOnly
        {
            get { return showStationSiteOnly; }
            set { showStationSiteOnly = value; }
        }

        public bool ShowSiteWithNullLocalCode
        {
            get { return showSiteWithNullLocalCode; }
            set { showSiteWithNullLocalCode = value; }
        }

        private void textBox_site_TextChanged(object sender, EventArgs e)
        {
            // A lone space is undone by restoring oldText; that write re-enters this handler,
            // which then returns at the equality check.
            if (textBox_site.Text == " ")
            {
                textBox_site.Text = oldText;
                return;
            }
            if (textBox_site.Text == oldText)
                return;
            oldText = textBox_site.Text;
            if (!listView_site.Visible)
            {
                ShowList();
            }
            // Emptying the box raises SiteReset, drops the selection and collapses the list that
            // ShowList just opened.
            if (textBox_site.Text == "")
            {
                if (SiteReset != null)
                    SiteReset(this, new EventArgs());
                selectedSite = null;
                HideList();
            }
            else
            {
                // Rebuilds the list from scratch on each change; matching ignores case because
                // both sides are upper-cased.
                listView_site.Items.Clear();
                listView_site.Visible = true;
                string sText = textBox_site.Text.ToUpper().TrimStart(',');

                // Leading commas are dropped, then only the text before the next comma is used. The
                // text shown after a pick, "ABC,XYZ,Name", filters by "ABC", the local code, and
                // ",XYZ,Name", for a stop without one, by "XYZ".
                if (sText.IndexOf(",") > -1)
                    sText = sText.Substring(0,sText.IndexOf(","));

                // Example: typing "bj" gives sText "BJ". A site with an empty LocalCode and
                // SiteCode "BJ01" matches through the second test, but with
                // ShowSiteWithNullLocalCode false it is skipped before that test.
                for (int i = 0; i < AllSites.Length; i++)
                {
                    // Sites in OtherStationSiteIDs skip both filter flags, so they are listed
                    // whenever their text matches.
                    if (!SiteIsOtherStation(AllSites[i].SiteID))
                    {
                        if (!showSiteWithNullLocalCode && string.IsNullOrEmpty(AllSites[i].LocalCode))
                            continue;

                        if (showStationSiteOnly && !SiteIsStation(AllSites[i].SiteID))
                            continue;
                    }

                    if ((!string.IsNullOrEmpty(AllSites[i].LocalCode) && AllSites[i].LocalCode.ToUpper().StartsWith(sText)) || AllSites[i].SiteCode.ToUpper().StartsWith(sText) || AllSites[i].SiteName.ToUpper().StartsWith(sText))
                    {

                        ListViewItem lvi = new ListViewItem(new string[]{
                            AllSites[i].LocalCode,
                            AllSites[i].SiteCode,
                            AllSites[i].SiteName,
                            AllSites[i].MyZone.FullName
                        });
                        // Tag carries the Site, so the pick handlers read it back from the row.
                        lvi.Tag = AllSites[i];

                        if (SiteIsOtherStation(AllSites[i].SiteID))
                        {
                            lvi.ForeColor = Color.Red;
                            lvi.UseItemStyleForSubItems = true;
                        }

                        listView_site.Items.Add(lvi);
                    }
                }
                // Preselecting the first row lets Return in the text box pick the top match
                // without moving into the list.
                if (listView_site.Items.Count > 0)
                {
                    listView_site.SelectedIndices.Add(0);
                }
            }
        }

        /// <summary>
        /// A double-click picks only when exactly one row is selected.
        /// </summary>
        private void listView_site_DoubleClick(object sender, EventArgs e)
        {
            if (listView_site.SelectedItems.Count == 1)
            {
                selectedSite = (Site)listView_site.SelectedItems[0].Tag;
                OnSiteSelected();
            }
            else
            {
                MessageBox.Show("未选择到达站");
            }
        }

        /// <summary>
        /// Escape returns focus to the text box with its text selected but leaves the list open.
        /// </summary>
        private void listView_site_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (listView_site.SelectedItems.Count == 1)
                {
                    selectedSite = (Site)listView_site.SelectedItems[0].Tag;
                    OnSiteSelected();
                }
            }
            if (e.KeyCode == Keys.Escape)
            {
                textBox_site.Focus();
                textBox_site.SelectAll();
            }
        }
        #endregion

        #region IsStation

        /// <summary>
        /// Linear scan of DataPersistence.CoachStations matching on SiteID; called once per
        /// candidate site when showStationSiteOnly is set.
        /// </summary>
        private bool SiteIsStation(string siteID)
        {
            foreach (Station.ORM.BasicData.CoachStation station in DataPersistence.CoachStations)
            {
                if (station.SiteID == siteID)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// A null list means no site is counted as another station's.
        /// </summary>
        private bool SiteIsOtherStation(string siteID)
        {
            if (otherStationIDs == null)
                return false;

            return (otherStationIDs.IndexOf(siteID) > -1);
        }
        #endregion

        #region Designer

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The text box is added last, so it docks first along the top and the list fills the space
        /// below it. The column order matches the sub-items built in TextChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox_site = new System.Windows.Forms.TextBox();
            this.listView_site = new SortListView();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // textBox_site
            // 
            this.textBox_site.BackColor = System.Drawing.SystemColors.Window;
            this.textBox_site.Dock = System.Windows.Forms.DockStyle.Top;
            this.textBox_site.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox_site.Location = new System.Drawing.Point(0, 0);
            this.textBox_site.Name = "textBox_site";
            this.textBox_site.Size = new System.Drawing.Size(265, 21);
            this.textBox_site.TabIndex = 447;
            this.textBox_site.Enter += new System.EventHandler(this.textBox_site_Enter);
            this.textBox_site.TextChanged += new System.EventHandler(this.textBox_site_TextChanged);
            this.textBox_site.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_site_KeyDown);
            // 
            // listView_site
            // 
            this.listView_site.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader14,
            this.columnHeader1});
            this.listView_site.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView_site.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.listView_site.FullRowSelect = true;
            this.listView_site.HideSelection = false;
            this.listView_site.Location = new System.Drawing.Point(0, 21);
            this.listView_site.Name = "listView_site";
            this.listView_site.Size = new System.Drawing.Size(265, 191);
            this.listView_site.TabIndex = 448;
            this.listView_site.UseCompatibleStateImageBehavior = false;
            this.listView_site.View = System.Windows.Forms.View.Details;
            this.listView_site.Visible = false;
            this.listView_site.DoubleClick += new System.EventHandler(this.listView_site_DoubleClick);
            this.listView_site.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView_site_KeyDown);
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "助记码";
            this.columnHeader8.Width = 59;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "拼音码";
            this.columnHeader9.Width = 53;
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "名称";
            this.columnHeader14.Width = 94;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "地区";
            this.columnHeader1.Width = 300;
            // 
            // UC_SiteSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listView_site);
            this.Controls.Add(this.textBox_site);
            this.Name = "UC_SiteSelector";
            this.Size = new System.Drawing.Size(265, 212);
            this.Enter += new System.EventHandler(this.UC_SiteSelector_Enter);
            this.Load += new System.EventHandler(this.UC_SiteSelector_Load);
            this.Leave += new System.EventHandler(this.UC_SiteSelector_Leave);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        private SortListView listView_site;
        private System.Windows.Forms.TextBox textBox_site;
        private System.Windows.Forms.ColumnHeader columnHeader1;

        #endregion

    }
}
