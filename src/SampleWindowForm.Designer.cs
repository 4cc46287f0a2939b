namespace WiFiScanner
{
    partial class SampleWindowForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelNetwork = new System.Windows.Forms.Label();
            this.dgv_Samples = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Samples)).BeginInit();
            this.SuspendLayout();
            // 
            // labelNetwork
            // 
            this.labelNetwork.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelNetwork.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.labelNetwork.Location = new System.Drawing.Point(0, 0);
            this.labelNetwork.Name = "labelNetwork";
            this.labelNetwork.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.labelNetwork.Size = new System.Drawing.Size(484, 28);
            this.labelNetwork.TabIndex = 0;
            this.labelNetwork.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dgv_Samples
            // 
            this.dgv_Samples.AllowUserToAddRows = false;
            this.dgv_Samples.AllowUserToDeleteRows = false;
            this.dgv_Samples.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv_Samples.BackgroundColor = System.Drawing.Color.White;
            this.dgv_Samples.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_Samples.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_Samples.Location = new System.Drawing.Point(0, 28);
            this.dgv_Samples.Name = "dgv_Samples";
            this.dgv_Samples.ReadOnly = true;
            this.dgv_Samples.RowHeadersVisible = false;
            this.dgv_Samples.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_Samples.Size = new System.Drawing.Size(484, 333);
            this.dgv_Samples.TabIndex = 1;
            // 
            // SampleWindowForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 361);
            this.Controls.Add(this.dgv_Samples);
            this.Controls.Add(this.labelNetwork);
            this.Name = "SampleWindowForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Samples";
            this.Load += new System.EventHandler(this.SampleWindowForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Samples)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelNetwork;
        private System.Windows.Forms.DataGridView dgv_Samples;
    }
}
