namespace DockingWindows {
    partial class TabbedContainer {
        /// <summary>
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            if (disposing) {
                DockingWindows.Settings.LanguageChanged -=
                    new System.EventHandler(Settings_LanguageChanged);
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.tabStrip = new DockingWindows.TabStrip();
            this.pagesPanel = new System.Windows.Forms.Panel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.самостоятельноеToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.закрепляемоеToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.вкладкаToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.сворачивающеесяToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.скрытьToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabStrip
            // 
            this.tabStrip.BackColor = System.Drawing.SystemColors.Control;
            this.tabStrip.Location = new System.Drawing.Point(2, 2);
            this.tabStrip.Name = "tabStrip";
            this.tabStrip.Size = new System.Drawing.Size(146, 17);
            this.tabStrip.TabbedContainer = null;
            this.tabStrip.TabIndex = 0;
            // 
            // pagesPanel
            // 
            this.pagesPanel.BackColor = System.Drawing.SystemColors.Control;
            this.pagesPanel.Location = new System.Drawing.Point(2, 19);
            this.pagesPanel.Name = "pagesPanel";
            this.pagesPanel.Size = new System.Drawing.Size(146, 129);
            this.pagesPanel.TabIndex = 1;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.самостоятельноеToolStripMenuItem,
            this.закрепляемоеToolStripMenuItem,
            this.вкладкаToolStripMenuItem,
            this.сворачивающеесяToolStripMenuItem,
            this.скрытьToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(182, 136);
            // 
            // самостоятельноеToolStripMenuItem
            // 
            this.самостоятельноеToolStripMenuItem.Name = "самостоятельноеToolStripMenuItem";
            this.самостоятельноеToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.самостоятельноеToolStripMenuItem.Text = "Самостоятельное";
            this.самостоятельноеToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // закрепляемоеToolStripMenuItem
            // 
            this.закрепляемоеToolStripMenuItem.Name = "закрепляемоеToolStripMenuItem";
            this.закрепляемоеToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.закрепляемоеToolStripMenuItem.Text = "Закрепляемое";
            this.закрепляемоеToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // вкладкаToolStripMenuItem
            // 
            this.вкладкаToolStripMenuItem.Checked = true;
            this.вкладкаToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.вкладкаToolStripMenuItem.Name = "вкладкаToolStripMenuItem";
            this.вкладкаToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.вкладкаToolStripMenuItem.Text = "Вкладка";
            this.вкладкаToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // сворачивающеесяToolStripMenuItem
            // 
            this.сворачивающеесяToolStripMenuItem.Name = "сворачивающеесяToolStripMenuItem";
            this.сворачивающеесяToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.сворачивающеесяToolStripMenuItem.Text = "Сворачивающееся";
            this.сворачивающеесяToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // скрытьToolStripMenuItem
            // 
            this.скрытьToolStripMenuItem.Name = "скрытьToolStripMenuItem";
            this.скрытьToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.скрытьToolStripMenuItem.Text = "Скрыть";
            this.скрытьToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // TabbedContainer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.Controls.Add(this.pagesPanel);
            this.Controls.Add(this.tabStrip);
            this.Name = "TabbedContainer";
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private DockingWindows.TabStrip tabStrip;
        private System.Windows.Forms.Panel pagesPanel;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem самостоятельноеToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem закрепляемоеToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem вкладкаToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem сворачивающеесяToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem скрытьToolStripMenuItem;
    }
}
