using GalbeLor.Models.Enums;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;

namespace GalbeLor.PopUps
{
    /// <summary>
    /// Interaction logic for ConfirmTimeswitchDelete.xaml
    /// </summary>
    public partial class ConfirmTimeswitchDelete : UserControl
    {
        private enmConfirmDelete kind;

        /// <summary>
        /// Asks the question of the kind's description about the named time switch, event or
        /// holiday. MainWindow has already stored what is to be deleted.
        /// </summary>
        public ConfirmTimeswitchDelete(string name, enmConfirmDelete kind)
        {
            InitializeComponent();

            this.kind = kind;
            DescriptionAttribute[] question = (DescriptionAttribute[])typeof(enmConfirmDelete).GetField(kind.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            txtMessage.Text = question[0].Description + "\n" + name;
        }

        private void Label_MouseEnter(object sender, MouseEventArgs e)
        {
            PopUpHelper.Hover(sender, true);
        }

        private void Label_MouseLeave(object sender, MouseEventArgs e)
        {
            PopUpHelper.Hover(sender, false);
        }

        private void lblYes_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            PopUpHelper.Close();
            switch (kind)
            {
                case enmConfirmDelete.Timeswitch:
                    PopUpHelper.Main.DeleteTimeswitch();
                    break;
                case enmConfirmDelete.Event:
                    PopUpHelper.Main.DeleteEvent(PopUpHelper.Main.EventToDelete);
                    break;
                case enmConfirmDelete.Holiday:
                    PopUpHelper.Main.DeleteHoliday(PopUpHelper.Main.HolidayToDelete);
                    break;
            }
        }

        /// <summary>
        /// An event or holiday goes back to its editor. A time switch delete was not opened from
        /// another popup, so the popup layer just closes.
        /// </summary>
        private void lblNo_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (kind == enmConfirmDelete.Timeswitch)
                PopUpHelper.Close();
            else
                PopUpHelper.ShowPrevious();
        }
    }
}
