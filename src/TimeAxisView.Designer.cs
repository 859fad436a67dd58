namespace TimeAxisControl
{
    partial class TimeAxisView
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panItems = new TimeAxisControl.DoubleBufferPanel();
            this.panDragTempBottom = new System.Windows.Forms.Panel();
            this.panDragTempTop = new System.Windows.Forms.Panel();
            this.panDragTempRight = new System.Windows.Forms.Panel();
            this.panDragTempLeft = new System.Windows.Forms.Panel();
            this.panLine = new TimeAxisControl.DoubleBufferPanel();
            this.panItems.SuspendLayout();
            this.SuspendLayout();
            // 
            // panItems
            // 
            this.panItems.AllowDrop = true;
            this.panItems.AutoScroll = true;
            this.panItems.Controls.Add(this.panDragTempBottom);
            this.panItems.Controls.Add(this.panDragTempTop);
            this.panItems.Controls.Add(this.panDragTempRight);
            this.panItems.Controls.Add(this.panDragTempLeft);
            this.panItems.Location = new System.Drawing.Point(122, 18);
            this.panItems.Name = "panItems";
            this.panItems.Size = new System.Drawing.Size(618, 201);
            this.panItems.TabIndex = 1;
            this.panItems.Scroll += new System.Windows.Forms.ScrollEventHandler(this.panItems_Scroll);
            this.panItems.SizeChanged += new System.EventHandler(this.panItems_SizeChanged);
            this.panItems.DragDrop += new System.Windows.Forms.DragEventHandler(this.panItems_DragDrop);
            this.panItems.DragEnter += new System.Windows.Forms.DragEventHandler(this.panItems_DragEnter);
            this.panItems.DragOver += new System.Windows.Forms.DragEventHandler(this.panItems_DragOver);
            this.panItems.DragLeave += new System.EventHandler(this.panItems_DragLeave);
            // 
            // panDragTempBottom
            // 
            this.panDragTempBottom.BackColor = System.Drawing.Color.Turquoise;
            this.panDragTempBottom.Location = new System.Drawing.Point(240, 138);
            this.panDragTempBottom.Name = "panDragTempBottom";
            this.panDragTempBottom.Size = new System.Drawing.Size(46, 26);
            this.panDragTempBottom.TabIndex = 1;
            this.panDragTempBottom.Visible = false;
            // 
            // panDragTempTop
            // 
            this.panDragTempTop.BackColor = System.Drawing.Color.Turquoise;
            this.panDragTempTop.Location = new System.Drawing.Point(165, 138);
            this.panDragTempTop.Name = "panDragTempTop";
            this.panDragTempTop.Size = new System.Drawing.Size(46, 26);
            this.panDragTempTop.TabIndex = 1;
            this.panDragTempTop.Visible = false;
            // 
            // panDragTempRight
            // 
            this.panDragTempRight.BackColor = System.Drawing.Color.Turquoise;
            this.panDragTempRight.Location = new System.Drawing.Point(97, 138);
            this.panDragTempRight.Name = "panDragTempRight";
            this.panDragTempRight.Size = new System.Drawing.Size(46, 26);
            this.panDragTempRight.TabIndex = 1;
            this.panDragTempRight.Visible = false;
            // 
            // panDragTempLeft
            // 
            this.panDragTempLeft.BackColor = System.Drawing.Color.Turquoise;
            this.panDragTempLeft.Location = new System.Drawing.Point(17, 138);
            this.panDragTempLeft.Name = "panDragTempLeft";
            this.panDragTempLeft.Size = new System.Drawing.Size(46, 26);
            this.panDragTempLeft.TabIndex = 1;
            this.panDragTempLeft.Visible = false;
            // 
            // panLine
            // 
            this.panLine.Location = new System.Drawing.Point(52, 42);
            this.panLine.Name = "panLine";
            this.panLine.Size = new System.Drawing.Size(10, 140);
            this.panLine.TabIndex = 2;
            // 
            // TimeAxisView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panLine);
            this.Controls.Add(this.panItems);
            this.Name = "TimeAxisView";
            this.Size = new System.Drawing.Size(743, 229);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.TimeAxisView_Paint);
            this.panItems.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DoubleBufferPanel panItems;
        private DoubleBufferPanel panLine;
        private System.Windows.Forms.Panel panDragTempLeft;
        private System.Windows.Forms.Panel panDragTempBottom;
        private System.Windows.Forms.Panel panDragTempTop;
        private System.Windows.Forms.Panel panDragTempRight;
    }
}
