/*
 * Form holding one text box that the designer method creates and places. The box's KeyPress
 * handler has an empty body, so typing keeps the default text box behavior.
 */
using System.Windows.Forms;

namespace ITiPropertyBrowser2025
{
    public class TextEntryForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.TextBox ATextbox1;

        private System.ComponentModel.IContainer components;

        public TextEntryForm()
            :base()
        {
            this.InitializeComponent();
           
        }


        private void ATextbox1_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        #region Component Designer generated code 
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing)
        {
            // With disposing false, as from a finalizer, only the base class runs; the container
            // is disposed only on an explicit Dispose.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ATextbox1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // ATextbox1
            // 
            this.ATextbox1.Location = new System.Drawing.Point(22, 24);
            this.ATextbox1.Name = "ATextbox1";
            this.ATextbox1.Size = new System.Drawing.Size(250, 20);
            this.ATextbox1.TabIndex = 0;
            this.ATextbox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ATextbox1_KeyPress);
            // 
            // TextEntryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Controls.Add( this.ATextbox1);

            this.Name = "T_E_S_T";
            this.Text = "T_E_S_T";

            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
