/*
 * Dialog that hosts one stop selector above the base dialog's OK and Cancel buttons. OK sets the
 * result, and SelectedSite then reads the selector's current stop, which may still be null.
 */
using System;
using System.Windows.Forms;
using Station.ORM.Attemper;

namespace Station.Common.Example
{
    /// <summary>
    /// Example dialog: picks one stop. Closes itself on OK, as the base class asks.
    /// </summary>
    public class Frm_SelectSite : Frm_DialogForm
    {
        public Frm_SelectSite()
        {
            InitializeComponent();
            this.Text = AppVersion.CurrentVersion;
        }

        public Site SelectedSite
        {
            get { return uC_SiteSelector1.SelectedSite; }
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form ends ShowDialog with OK. The base dialog's OK
            // button alone leaves the result at None.
            this.DialogResult = DialogResult.OK;
        }

        #region InitializeComponent
        private void InitializeComponent()
        {
            this.uC_SiteSelector1 = new Station.Common.UC_SiteSelector();
            this.SuspendLayout();
            // 
            // button_ok
            // 
            this.button_ok.Location = new System.Drawing.Point(25, 201);
            this.button_ok.Size = new System.Drawing.Size(75, 23);
            this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
            // 
            // button_cancle
            // 
            this.button_cancle.Location = new System.Drawing.Point(205, 201);
            this.button_cancle.Size = new System.Drawing.Size(75, 23);
            // 
            // uC_SiteSelector1
            // 
            this.uC_SiteSelector1.Location = new System.Drawing.Point(12, 12);
            this.uC_SiteSelector1.Name = "uC_SiteSelector1";
            this.uC_SiteSelector1.Size = new System.Drawing.Size(268, 21);
            this.uC_SiteSelector1.TabIndex = 0;
            // 
            // Frm_SelectSite
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 236);
            this.Controls.Add(this.uC_SiteSelector1);
            this.Controls.SetChildIndex(this.uC_SiteSelector1, 0);
            this.Name = "Frm_SelectSite";
            this.ResumeLayout(false);

        }

        #endregion

        private Station.Common.UC_SiteSelector uC_SiteSelector1;
    }
}
