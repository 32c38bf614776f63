using GalbeLor.CustomControls;
using System.Windows.Controls;
using System.Windows.Input;

namespace GalbeLor.PopUps
{
    /// <summary>
    /// Interaction logic for ConfirmTimeShift.xaml
    /// </summary>
    public partial class ConfirmTimeShift : UserControl
    {
        private EventControl eventControl;

        /// <summary>
        /// Asks whether the event dragged along the day scale keeps its new time.
        /// </summary>
        public ConfirmTimeShift(EventControl eventControl)
        {
            InitializeComponent();

            this.eventControl = eventControl;
            txtMessage.Text = "Do you want to move " + eventControl.ControlContent.Name + " to the new time?";
        }

        private void Label_MouseEnter(object sender, MouseEventArgs e)
        {
            PopUpHelper.Hover(sender, true);
        }

        private void Label_MouseLeave(object sender, MouseEventArgs e)
        {
            PopUpHelper.Hover(sender, false);
        }

        /// <summary>
        /// The popup is closed first, so the shift's end can open the next one.
        /// </summary>
        private void lblYes_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            PopUpHelper.Close();
            eventControl.TimeShiftEnd();
        }

        private void lblNo_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            PopUpHelper.Close();
            eventControl.CancelChanges();
        }
    }
}
