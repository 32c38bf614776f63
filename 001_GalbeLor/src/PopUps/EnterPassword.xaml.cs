using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GalbeLor.PopUps
{
    /// <summary>
    /// Interaction logic for EnterPassword.xaml
    /// </summary>
    public partial class EnterPassword : UserControl
    {
        private UIElement button;
        private RoutedEvent clickEvent;
        private string ethernetPassword;

        /// <summary>
        /// Asks for the switch's password before the connection button that was clicked does its
        /// work. MainWindow only sets this popup as the content, so the popup layer is shown here.
        /// </summary>
        public EnterPassword(object sender, RoutedEventArgs e, string ethernetPassword)
        {
            InitializeComponent();

            button = sender as UIElement;
            clickEvent = e.RoutedEvent;
            // A switch without a password accepts an empty entry.
            this.ethernetPassword = ethernetPassword ?? "";
            PopUpHelper.Main.grdPopUp.Visibility = Visibility.Visible;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            pbPassword.Focus();
        }

        private void Label_MouseEnter(object sender, MouseEventArgs e)
        {
            PopUpHelper.Hover(sender, true);
        }

        private void Label_MouseLeave(object sender, MouseEventArgs e)
        {
            PopUpHelper.Hover(sender, false);
        }

        private void pbPassword_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
                Accept();
        }

        private void lblOK_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Accept();
        }

        private void lblCancel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            PopUpHelper.Close();
        }

        /// <summary>
        /// The right password lets the button's handler through once: the handler runs again and
        /// re-arms the prompt itself.
        /// </summary>
        private void Accept()
        {
            if (pbPassword.Password != ethernetPassword)
            {
                icnPasswordError.Visibility = Visibility.Visible;
                lblPasswordError.Visibility = Visibility.Visible;
                pbPassword.Password = "";
                return;
            }

            PopUpHelper.Close();
            PopUpHelper.Main.ask4Password = false;
            button.RaiseEvent(new RoutedEventArgs(clickEvent));
        }
    }
}
