/*
 * A 300 by 300 form builds its settings and component container in its constructor, disposing
 * itself if that setup throws; disposal releases the container before the base form.
 */
using System.Windows.Forms;

namespace SaveFileDialog
{
    public class teste : Form
    {
        private System.ComponentModel.Container components;
        public teste()
        {
            bool initializeComponentSucceeded = false;
            try
            {
                InitializeComponent();
                initializeComponentSucceeded = true;
            }
            finally 
            {
                // The flag stays false only when InitializeComponent threw, so the half-built form
                // is disposed before the exception propagates.
                if(!initializeComponentSucceeded)
                    base.Dispose(true);
            }
        }

        private void DisposeComponents()
        {
            if(components != null)
                components.Dispose();
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Size = new System.Drawing.Size(300,300);
            Text = "teste";
            Padding = new Padding(0);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Owned components are released only on explicit disposal, and the finally still
                // runs base disposal if releasing them throws.
                try
                {
                    DisposeComponents();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
                base.Dispose(disposing);
        }
    }
}
