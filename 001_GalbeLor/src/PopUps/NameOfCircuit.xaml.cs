using GalbeLor.BL;
using GalbeLor.Models;
using GalbeLor.Models.Enums;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace GalbeLor.PopUps
{
    /// <summary>
    /// Interaction logic for NameOfCircuit.xaml
    /// </summary>
    public partial class NameOfCircuit : UserControl
    {
        private TelnoniaCircuit circuit;

        /// <summary>
        /// Edits the name and the enabled state of a circuit of the current time switch.
        /// </summary>
        public NameOfCircuit(TelnoniaCircuit circuit)
        {
            InitializeComponent();

            this.circuit = circuit;
            lblHeader.Content = circuit.Name;
            tbxCircuitName.Text = circuit.Name;
            if (circuit.State == enmEnableDisable.Disable) rbDisable.IsChecked = true; else rbEnable.IsChecked = true;
        }

        private void Label_MouseEnter(object sender, MouseEventArgs e)
        {
            PopUpHelper.Hover(sender, true);
        }

        private void Label_MouseLeave(object sender, MouseEventArgs e)
        {
            PopUpHelper.Hover(sender, false);
        }

        private void tbxCircuitName_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            tbxCircuitName.Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));
        }

        /// <summary>
        /// An empty name falls back to the circuit's current one.
        /// </summary>
        private void tbxCircuitName_LostFocus(object sender, RoutedEventArgs e)
        {
            if (tbxCircuitName.Text == "")
            {
                tbxCircuitName.Text = circuit.Name;
            }
            tbxCircuitName.Background = new SolidColorBrush(Color.FromRgb(230, 231, 232));
        }

        private void tbxCircuitName_TextChanged(object sender, TextChangedEventArgs e)
        {
            KeyboardInputManager.TextBoxTextChanged(sender, e);
        }

        private void lblCancel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            PopUpHelper.Close();
        }

        /// <summary>
        /// Circuits are picked by name for the month view, so a name another circuit of the switch
        /// already has is refused, and the month view's selection follows a rename.
        /// </summary>
        private void lblSave_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            tbxCircuitName_LostFocus(null, null);
            TelnoniaTimeSwitch ts = PopUpHelper.Main.CurrentTimeSwitch;
            foreach (TelnoniaCircuit c in ts.Circuits)
            {
                if (c != circuit && c.Name == tbxCircuitName.Text)
                {
                    icnDuplicateError.Visibility = Visibility.Visible;
                    lblDuplicateError.Visibility = Visibility.Visible;
                    return;
                }
            }

            int selected = ts.SelectedCircuits.IndexOf(circuit.Name);
            if (selected != -1) ts.SelectedCircuits[selected] = tbxCircuitName.Text;

            circuit.Name = tbxCircuitName.Text;
            circuit.State = rbEnable.IsChecked == true ? enmEnableDisable.Enable : enmEnableDisable.Disable;

            PopUpHelper.Close();
            PopUpHelper.Main.DayView_DirtyBit = true;
            PopUpHelper.Main.RefreshScales();
            PopUpHelper.Main.updateExternalOverrideControl();
        }
    }
}
