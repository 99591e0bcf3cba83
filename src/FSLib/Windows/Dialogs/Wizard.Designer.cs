using System.Drawing;
using System.Windows.Forms;

namespace FSLib.Windows.Dialogs
{
    partial class Wizard
    {
        private System.ComponentModel.IContainer components = null;
        #region Windows Form Designer generated code
        private System.Windows.Forms.Panel pBottom;
        private FSLib.Windows.Controls.ButtonExtend btnCancel;
        private FSLib.Windows.Controls.ButtonExtend btnPrev;
        private FSLib.Windows.Controls.ButtonExtend btnNext;
        private Label lblFoot;
        private GroupBox groupBox2;
        private FSLib.Windows.Controls.LeftNav leftNav;
        protected SplitContainer mainSpliter;
        protected SplitContainer bodySpliter;

        /// <summary>
        /// 初始化组件
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Wizard));
            this.pBottom = new System.Windows.Forms.Panel();
            this.btnCancel = new FSLib.Windows.Controls.ButtonExtend();
            this.btnPrev = new FSLib.Windows.Controls.ButtonExtend();
            this.btnNext = new FSLib.Windows.Controls.ButtonExtend();
            this.lblFoot = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.mainSpliter = new System.Windows.Forms.SplitContainer();
            this.bodySpliter = new System.Windows.Forms.SplitContainer();
            this.leftNav = new FSLib.Windows.Controls.LeftNav();
            this.pBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainSpliter)).BeginInit();
            this.mainSpliter.Panel2.SuspendLayout();
            this.mainSpliter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bodySpliter)).BeginInit();
            this.bodySpliter.Panel1.SuspendLayout();
            this.bodySpliter.SuspendLayout();
            this.SuspendLayout();
            // 
            // pBottom
            // 
            this.pBottom.Controls.Add(this.btnCancel);
            this.pBottom.Controls.Add(this.btnPrev);
            this.pBottom.Controls.Add(this.btnNext);
            this.pBottom.Controls.Add(this.lblFoot);
            this.pBottom.Controls.Add(this.groupBox2);
            this.pBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pBottom.Location = new System.Drawing.Point(0, 355);
            this.pBottom.Name = "pBottom";
            this.pBottom.Size = new System.Drawing.Size(571, 41);
            this.pBottom.TabIndex = 3;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Image = global::FSLib.Windows.Properties.Resources.delete_16;
            this.btnCancel.Location = new System.Drawing.Point(493, 11);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.ShowShield = false;
            this.btnCancel.Size = new System.Drawing.Size(69, 24);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = " 取消";
            this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnPrev
            // 
            this.btnPrev.Enabled = false;
            this.btnPrev.Image = global::FSLib.Windows.Properties.Resources.left;
            this.btnPrev.Location = new System.Drawing.Point(343, 11);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.ShowShield = false;
            this.btnPrev.Size = new System.Drawing.Size(69, 24);
            this.btnPrev.TabIndex = 5;
            this.btnPrev.Text = " 后退";
            this.btnPrev.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnPrev.UseVisualStyleBackColor = true;
            // 
            // btnNext
            // 
            this.btnNext.Image = global::FSLib.Windows.Properties.Resources.right;
            this.btnNext.Location = new System.Drawing.Point(418, 11);
            this.btnNext.Name = "btnNext";
            this.btnNext.ShowShield = false;
            this.btnNext.Size = new System.Drawing.Size(69, 24);
            this.btnNext.TabIndex = 5;
            this.btnNext.Text = "继续";
            this.btnNext.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.btnNext.UseVisualStyleBackColor = true;
            // 
            // lblFoot
            // 
            this.lblFoot.AutoSize = true;
            this.lblFoot.Location = new System.Drawing.Point(12, 17);
            this.lblFoot.Name = "lblFoot";
            this.lblFoot.Size = new System.Drawing.Size(0, 12);
            this.lblFoot.TabIndex = 4;
            // 
            // groupBox2
            // 
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(571, 3);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            // 
            // mainSpliter
            // 
            this.mainSpliter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainSpliter.IsSplitterFixed = true;
            this.mainSpliter.Location = new System.Drawing.Point(0, 0);
            this.mainSpliter.Name = "mainSpliter";
            this.mainSpliter.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // mainSpliter.Panel2
            // 
            this.mainSpliter.Panel2.Controls.Add(this.bodySpliter);
            this.mainSpliter.Size = new System.Drawing.Size(571, 355);
            this.mainSpliter.SplitterDistance = 55;
            this.mainSpliter.SplitterWidth = 1;
            this.mainSpliter.TabIndex = 7;
            // 
            // bodySpliter
            // 
            this.bodySpliter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bodySpliter.Location = new System.Drawing.Point(0, 0);
            this.bodySpliter.Name = "bodySpliter";
            // 
            // bodySpliter.Panel1
            // 
            this.bodySpliter.Panel1.Controls.Add(this.leftNav);
            this.bodySpliter.Size = new System.Drawing.Size(571, 299);
            this.bodySpliter.SplitterDistance = 140;
            this.bodySpliter.SplitterWidth = 1;
            this.bodySpliter.TabIndex = 0;
            // 
            // leftNav
            // 
            this.leftNav.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("leftNav.BackgroundImage")));
            this.leftNav.Dock = System.Windows.Forms.DockStyle.Fill;
            this.leftNav.Location = new System.Drawing.Point(0, 0);
            this.leftNav.Name = "leftNav";
            this.leftNav.NavigationLocation = new System.Drawing.Point(25, 30);
            this.leftNav.Size = new System.Drawing.Size(140, 299);
            this.leftNav.TabIndex = 7;
            // 
            // Wizard
            // 
            this.AcceptButton = this.btnNext;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(571, 396);
            this.Controls.Add(this.mainSpliter);
            this.Controls.Add(this.pBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Wizard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Wizard";
            this.pBottom.ResumeLayout(false);
            this.pBottom.PerformLayout();
            this.mainSpliter.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mainSpliter)).EndInit();
            this.mainSpliter.ResumeLayout(false);
            this.bodySpliter.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bodySpliter)).EndInit();
            this.bodySpliter.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
