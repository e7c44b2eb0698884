/*
 * A window that fills most of its client area with a chart control anchored to all four edges, so
 * the chart resizes with the form, and hands a Device to that chart at construction.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Zalvalor
{
    class Measures : System.Windows.Forms.Form
    {
        private ChartUserControl chartUserControl;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent must run first, because it creates the chart control that Enable is
        /// then called on.
        /// </summary>
        public Measures(Device device)
        {
            InitializeComponent();
            chartUserControl.Enable(device);
        }

        /// <summary>
        /// Disposes the designer container only when disposing is true, then lets the base Form
        /// release its controls.
        /// </summary>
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
            this.chartUserControl = new ChartUserControl();
            this.SuspendLayout();
            // 
            // chartUserControl
            // 
            this.chartUserControl.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.chartUserControl.Location = new System.Drawing.Point(12, 12);
            this.chartUserControl.Name = "chartUserControl";
            this.chartUserControl.Size = new System.Drawing.Size(872, 547);
            this.chartUserControl.TabIndex = 0;
            // 
            // Measures
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.Controls.Add(this.chartUserControl);
            this.Name = "Measures";
            this.Text = "Measures";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
