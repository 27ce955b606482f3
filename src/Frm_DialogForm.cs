/*
 * Provides a base dialog form with an OK button and a Cancel button, each showing an icon from an
 * image list loaded from the form's resources. Only the Cancel button has a DialogResult and is
 * set as the form's CancelButton, so Escape in a modal dialog closes it with Cancel. The buttons
 * are protected so derived forms can move them or handle their clicks.
 */
using System.Windows.Forms;

namespace Station.Common
{
    public class Frm_DialogForm : Form
    {
        protected System.Windows.Forms.Button button_ok;
        protected System.Windows.Forms.Button button_cancle;

        public Frm_DialogForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only stored here; this class never reads it.
        /// </summary>
        public DialogMode Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        private DialogMode mode;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region InitializeComponent
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm_DialogForm));
            this.button_ok = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.button_cancle = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button_ok
            // 
            this.button_ok.ImageIndex = 0;
            this.button_ok.ImageList = this.imageList1;
            this.button_ok.Location = new System.Drawing.Point(25, 138);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(75, 23);
            this.button_ok.TabIndex = 10;
            this.button_ok.Text = "确定";
            this.button_ok.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_ok.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_ok.UseVisualStyleBackColor = true;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "ok_16x16.gif");
            this.imageList1.Images.SetKeyName(1, "cross.png");
            // 
            // button_cancle
            // 
            this.button_cancle.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_cancle.ImageIndex = 1;
            this.button_cancle.ImageList = this.imageList1;
            this.button_cancle.Location = new System.Drawing.Point(205, 138);
            this.button_cancle.Name = "button_cancle";
            this.button_cancle.Size = new System.Drawing.Size(75, 23);
            this.button_cancle.TabIndex = 11;
            this.button_cancle.Text = "取消";
            this.button_cancle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_cancle.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_cancle.UseVisualStyleBackColor = true;
            // 
            // Frm_DialogForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_cancle;
            this.ClientSize = new System.Drawing.Size(292, 174);
            this.Controls.Add(this.button_cancle);
            this.Controls.Add(this.button_ok);
            this.Name = "Frm_DialogForm";
            this.Text = "对话框窗体基类";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ImageList imageList1;
        private System.ComponentModel.IContainer components;
    }
}
