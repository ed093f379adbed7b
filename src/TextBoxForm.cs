/*
 * Modal prompt that shows the label and starting text from a TextBoxFormInfoClass and, on OK,
 * writes the entered text back into that same object and returns DialogResult.OK; cancel closes
 * without changing it.
 */
using System;
using System.Windows.Forms;

namespace VelreVel
{
    public partial class TextBoxForm : Form
    {
        private TextBoxFormInfoClass info;

        public TextBoxForm(TextBoxFormInfoClass info)
        {
            InitializeComponent();

            Label.Text = info.Label;
            TextBox.Text = info.TextBoxValue;
            this.info = info;

            this.Shown += new EventHandler(TextBoxForm_Shown);
        }

        /// <summary>
        /// Focus is set here, once the form is visible, so typing goes straight into the box.
        /// </summary>
        void TextBoxForm_Shown(object sender, EventArgs e)
        {
            TextBox.Focus();
        }

        private void oKButton_Click(object sender, EventArgs e)
        {
            if (info.TextBoxMustBeFilled)
            {
                // Only null or empty text is refused; whitespace passes.
                if (this.TextBox.Text == null || this.TextBox.Text == "")
                {
                    MessageBox.Show("You must enter some text!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    this.TextBox.Focus();

                    return;
                }
            }

            info.TextBoxValue = TextBox.Text;
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
