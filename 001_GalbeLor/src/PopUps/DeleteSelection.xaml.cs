using GalbeLor.CustomControls;
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace GalbeLor.PopUps
{
    /// <summary>
    /// Interaction logic for DeleteSelection.xaml
    /// </summary>
    public partial class DeleteSelection : UserControl
    {
        private object sender;
        private EventArgs e;

        /// <summary>
        /// Confirms deleting a zone (sender is its ZoneControl) or taking a circuit out of its
        /// zone (sender is the circuit's row in the zone).
        /// </summary>
        public DeleteSelection(object sender, EventArgs e)
        {
            InitializeComponent();

            this.sender = sender;
            this.e = e;
            if (sender is ZoneControl)
                txtMessage.Text = "Do you want to delete this zone?\n" + (sender as ZoneControl).ControlContent.Name;
            else
                txtMessage.Text = "Do you want to remove " + (sender as CircuitControl).ControlContent.Name + " from its zone?";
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
        /// A circuit leaves the zone through its row, and the scale is drawn again without it.
        /// </summary>
        private void lblYes_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            PopUpHelper.Close();
            if (this.sender is ZoneControl)
            {
                PopUpHelper.Main.DeleteZone(this.sender, this.e);
            }
            else
            {
                (this.sender as CircuitControl).RemoveFromZone();
                PopUpHelper.Main.DayView_DirtyBit = true;
                PopUpHelper.Main.RefreshScales();
            }
        }

        private void lblNo_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            PopUpHelper.Close();
        }
    }
}
