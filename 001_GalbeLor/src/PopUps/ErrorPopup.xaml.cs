/*
 * Shows a message with a caption, the error caption unless another is given, and closes the popup
 * when OK is clicked; the labels report mouse enter and leave to PopUpHelper.Hover.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace GalbeLor.PopUps
{
    /// <summary>
    /// Interaction logic for ErrorPopup.xaml
    /// </summary>
    public partial class ErrorPopup : UserControl
    {
        /// <summary>
        /// Shows the message under the error caption until OK is clicked.
        /// </summary>
        public ErrorPopup(string message)
            : this(message, Properties.Resources.ErrorCaption)
        {
        }

        public ErrorPopup(string message, string caption)
        {
            InitializeComponent();

            // The named elements exist only after InitializeComponent has run, so the header and
            // text are set after it.
            lblHeader.Content = caption;
            txtMessage.Text = message;
        }

        private void Label_MouseEnter(object sender, MouseEventArgs e)
        {
            PopUpHelper.Hover(sender, true);
        }

        private void Label_MouseLeave(object sender, MouseEventArgs e)
        {
            PopUpHelper.Hover(sender, false);
        }

        private void lblOK_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            PopUpHelper.Close();
        }
    }
}
