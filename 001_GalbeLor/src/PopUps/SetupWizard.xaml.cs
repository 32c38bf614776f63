using GalbeLor.BL;
using GalbeLor.Models;
using GalbeLor.Views.MainWindow;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace GalbeLor.PopUps
{
    /// <summary>
    /// Interaction logic for SetupWizard.xaml
    /// </summary>
    public partial class SetupWizard : UserControl
    {
        public delegate void OnCloseEvent();
        /// <summary>
        /// Called when the wizard closes, saved or cancelled.
        /// </summary>
        public OnCloseEvent OnClose;

        private TelnoniaTimeSwitch timeSwitch;
        private bool editMode;
        private string shownCircuitCount;

        /// <summary>
        /// Sets up a time switch's name, network settings and circuits. With edit the switch is
        /// one of AllTimeSwitches (or is added by the caller, as an imported file is); without, it
        /// is added on save. Without isCancelEnabled the wizard closes only with a valid name.
        /// Without showSettings only the name is asked for, as for a name conflict.
        /// </summary>
        public SetupWizard(TelnoniaTimeSwitch ts, bool edit, bool isCancelEnabled, bool showSettings)
        {
            InitializeComponent();

            timeSwitch = ts;
            editMode = edit;
            SetDefaults(ts);
            if (edit)
                lblHeader.Content = "EDIT TIME SWITCH";
            grdCancel.Visibility = isCancelEnabled ? Visibility.Visible : Visibility.Hidden;
            grdSettings.Visibility = showSettings ? Visibility.Visible : Visibility.Collapsed;

            tbxName.Text = ts.Name;
            tbxIPAddress.Text = ts.IPAddress;
            tbxSubnetMask.Text = ts.SubnetMask;
            tbxDefaultGateway.Text = ts.DefaultGateway;
            tbxPort.Text = ts.Port;
            PopUpHelper.Fill(cmbCircuits, 1, MainWindow.MAX_CIRCUITS, "0");
            shownCircuitCount = Math.Max(1, ts.InUseCircuitCount).ToString();
            cmbCircuits.SelectedItem = shownCircuitCount;
        }

        /// <summary>
        /// Gives a switch read from an .nvd file what the wizard gives a new one: a name when the
        /// file has none, and one no other switch has, asked for when the file's name is taken.
        /// </summary>
        public static void NVDFileSetupTS(TelnoniaTimeSwitch ts)
        {
            MainWindow main = PopUpHelper.Main;
            SetDefaults(ts);
            if (!main.IsValidTSName(main.AllTimeSwitches, ts, ts))
                main.editATimeSwitch(ts);
        }

        /// <summary>
        /// A switch without a name is given one; the network settings already have the defaults
        /// of TelnoniaTimeSwitch.
        /// </summary>
        private static void SetDefaults(TelnoniaTimeSwitch ts)
        {
            if (string.IsNullOrEmpty(ts.Name)) ts.Name = "SWITCH " + (PopUpHelper.Main.AllTimeSwitches.Count + 1).ToString();
        }

        private void Label_MouseEnter(object sender, MouseEventArgs e)
        {
            PopUpHelper.Hover(sender, true);
        }

        private void Label_MouseLeave(object sender, MouseEventArgs e)
        {
            PopUpHelper.Hover(sender, false);
        }

        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            (sender as TextBox).Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));
        }

        private void tbxName_LostFocus(object sender, RoutedEventArgs e)
        {
            tbxName.Background = new SolidColorBrush(Color.FromRgb(230, 231, 232));
        }

        private void tbxName_TextChanged(object sender, TextChangedEventArgs e)
        {
            KeyboardInputManager.TextBoxTextChanged(sender, e);
        }

        private void tbxAddress_TextChanged(object sender, TextChangedEventArgs e)
        {
            KeyboardInputManager.MaskedTextBoxTextChanged(sender, e);
        }

        /// <summary>
        /// An address that is not four numbers is shown in red, as MainWindow's address boxes do.
        /// </summary>
        private void tbxAddress_LostFocus(object sender, RoutedEventArgs e)
        {
            string defaultValue = sender == tbxSubnetMask ? "255.255.255.0" : "127.0.0.1";
            if (KeyboardInputManager.MaskedTextBoxIsValid(sender, defaultValue))
                (sender as TextBox).Background = new SolidColorBrush(Color.FromRgb(230, 231, 232));
            else
                (sender as TextBox).Background = Brushes.Red;
        }

        private void tbxPort_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !Char.IsDigit(e.Text, 0);
        }

        /// <summary>
        /// As MainWindow's port box: empty or 0 becomes the default port 52300, more than 65535
        /// becomes 65535, and a corrected value is shown in red.
        /// </summary>
        private void tbxPort_LostFocus(object sender, RoutedEventArgs e)
        {
            int port;
            int.TryParse(tbxPort.Text, out port);
            if (port == 0 || port > 65535)
            {
                tbxPort.Text = port == 0 ? "52300" : "65535";
                tbxPort.Background = Brushes.Red;
            }
            else
            {
                tbxPort.Background = new SolidColorBrush(Color.FromRgb(230, 231, 232));
            }
        }

        private void lblCancel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            PopUpHelper.Close();
            OnClose?.Invoke();
        }

        /// <summary>
        /// The name must be one no other switch has. The circuits 1 to the chosen number are in
        /// use. MainWindow.CircuitInUse then does the rest of what a switch's own report does
        /// (the external overrides); it runs on the dispatcher, so the switch list is refreshed or
        /// the new switch selected after it.
        /// </summary>
        private void lblSave_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            MainWindow main = PopUpHelper.Main;
            string oldName = timeSwitch.Name;
            timeSwitch.Name = tbxName.Text;
            if (!main.IsValidTSName(main.AllTimeSwitches, timeSwitch, timeSwitch))
            {
                timeSwitch.Name = oldName;
                icnDuplicateError.Visibility = Visibility.Visible;
                lblDuplicateError.Visibility = Visibility.Visible;
                return;
            }

            PopUpHelper.Close();
            if (!editMode)
            {
                TelnoniaTimeSwitches list = main.AllTimeSwitches;
                list.Add(timeSwitch);
                main.AllTimeSwitches = list;
            }
            int index = main.AllTimeSwitches.IndexOf(timeSwitch);

            if (grdSettings.Visibility == Visibility.Visible)
            {
                timeSwitch.IPAddress = tbxIPAddress.Text;
                timeSwitch.SubnetMask = tbxSubnetMask.Text;
                timeSwitch.DefaultGateway = tbxDefaultGateway.Text;
                timeSwitch.Port = tbxPort.Text;
                // An edited switch keeps the circuits its own report set unless the number is changed.
                if (!editMode || (string)cmbCircuits.SelectedItem != shownCircuitCount)
                {
                    int count = Convert.ToInt32(cmbCircuits.SelectedItem);
                    foreach (TelnoniaCircuit circuit in timeSwitch.Circuits)
                        circuit.IsInUse = circuit.CircuitNumber <= count;
                    main.CircuitInUse((ushort)((1 << count) - 1), index);
                    // The edited switch is the current one: its day view builds its rows again.
                    if (editMode)
                        main.DayView_DirtyBit = true;
                }
            }

            if (editMode)
            {
                main.quadaDorListBox1.UpdateContent();
            }
            else
            {
                main.Dispatcher.BeginInvoke(new Action(() =>
                {
                    main.CurrentTimeSwitch = timeSwitch;
                    main.quadaDorListBox1.SetPrivateListIndex(index);
                }));
            }
            OnClose?.Invoke();
        }
    }
}
