using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using GalbeLor.BL;
using GalbeLor.Models;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace GalbeLor.CustomControls
{
    /// <summary>
    /// This is my own created View/Controller (so yes an 
    /// UserControl) instead of the standard simple controls from .NET
    /// to have a better, more dynamic view of the User Time Switches. 
    /// We like it because it is very dynamically, very pretty, and
    /// has no restrictions for additional stuff.
    /// </summary>
    public partial class QuadaDorListBox : UserControl
    {
        /// <summary>
        /// Changes to SelectedTimeSwitch go through OnSelectedTimeSwitchChanged. A dependency
        /// property only raises that callback when the new value differs from the old one, so
        /// assigning the same switch again does not re-select its row or refresh the icons.
        /// </summary>
        private static FrameworkPropertyMetadata _selectedTimeSwitchMd = new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnSelectedTimeSwitchChanged));
        public static DependencyProperty SelectedTimeSwitchProperty = DependencyProperty.Register(
            "SelectedTimeSwitch", typeof(TelnoniaTimeSwitch), typeof(QuadaDorListBox), _selectedTimeSwitchMd);

        public QuadaDorListBox()
        {
            InitializeComponent();
        }

        public event EventHandler SelectionChanged;
        public event EventHandler OnItemDelete;
        public event EventHandler ConnectionUpdate;

        /// <summary>
        /// Holds the row selected before the current change. lstTimeSwitch_SelectionChanged uses it
        /// to hide that row's delete icon, and txtbox_KeyDown uses it to reach the name box.
        /// </summary>
        public int selectedTimeSwitchIndex = -1; // always get the last selected Timeswich index for "favorite".

        public TelnoniaTimeSwitch SelectedTimeSwitch
        {
            get 
            {
                // The getter reads the list's selected row, not the dependency property value. It
                // relies on row i showing timeSwitches[i]. When nothing is selected (-1) it
                // returns null.
                return (lstTimeSwitch.SelectedIndex >= 0 ? timeSwitches[lstTimeSwitch.SelectedIndex] : null);
            }
            set 
            {
                // Storing the value runs OnSelectedTimeSwitchChanged, which moves the list
                // selection to the matching row and redraws the status icons.
                SetValue(SelectedTimeSwitchProperty, value);
            }
        }

        /// <summary>
        /// Whenever the value of Selected Time Switch is updated, this method:
        ///     - Selects the matching item in the list
        ///     - Refreshes the status icons
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="args"></param>
        private static void OnSelectedTimeSwitchChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // This callback is registered only for QuadaDorListBox, so obj is always this
            // control type.
            QuadaDorListBox listBox = obj as QuadaDorListBox;
            
            for (int i = 0; i < listBox.TimeSwitches.Count; i++)
            {
                // Matching is by reference, not by Equals, so a copy of a switch with the same
                // data selects nothing. If no row matches, the selection stays where it was, but
                // _set_status still runs.
                if (listBox.timeSwitches[i] == args.NewValue)
                {
                    listBox.lstTimeSwitch.SelectedIndex = i;

                    break;
                }
            }
            
            listBox._set_status();
        }

        public TelnoniaTimeSwitches TimeSwitches
        {
            get 
            {
                if (timeSwitches == null)
                    timeSwitches = new TelnoniaTimeSwitches();
                return timeSwitches;
                
            }
            set 
            {
                // A null collection is replaced by an empty one, so the rest of the class never
                // sees timeSwitches as null after this setter runs.
                timeSwitches = value;
                if (timeSwitches == null)
                    timeSwitches = new TelnoniaTimeSwitches();

                lstTimeSwitch.Items.Clear();

                /// Dynamically generate the UI to match each Time Switch so that they can be manipulated dynamically.
                int number = 1;
                // A null entry gets an empty row, so row i always shows timeSwitches[i].
                foreach (TelnoniaTimeSwitch timeSwitch in timeSwitches)
                {                                                         
                    itemstyle(number, null != timeSwitch ? timeSwitch.Name : "");
                    number++;
                }

                _set_status();
            }
        }

        public void SetPrivateListIndex(int toSet)
        {
            lstTimeSwitch.SelectedIndex = toSet;
            
        }

        public int GetPrivateListIndex()
        {
            return lstTimeSwitch.SelectedIndex;
        }

        /// <summary>
        /// Forces a UI Update (this is like calling the Refresh just before after it calls it
        /// for real when in the Event Queue.
        /// </summary>
        public void UpdateContent()
        {
            // The rebuild is queued on the dispatcher, so it runs after the current handler
            // returns rather than immediately. Callers must not expect the rows to be rebuilt when
            // this method returns.
            Dispatcher.BeginInvoke(DispatcherPriority.Normal,
            new DispatcherOperationCallback(delegate
            {

                int index;
                // The selection is saved before Items.Clear resets it to -1, and restored after
                // the rows exist again. Restoring it raises SelectionChanged to the host.
                index = lstTimeSwitch.SelectedIndex;
                lstTimeSwitch.BeginInit();

                lstTimeSwitch.Items.Clear();

                int number = 1;
                foreach (var timeSwitch in timeSwitches)
                {
                    itemstyle(number, null != timeSwitch ? timeSwitch.Name : "");
                    number++;
                }

                _set_status();                   
                lstTimeSwitch.EndInit(); //Finish updating
                lstTimeSwitch.SelectedIndex = index;
                return null;
            }),
            null);
        }

        /// <summary>
        /// Forces a ui update
        /// (called when a TimeSwitch is set or a time switch battery is replaced)
        /// </summary>
        public void Refresh()
        {
            // Only the icons and progress labels are redrawn; the rows are not rebuilt. Use
            // UpdateContent when names or the number of switches change.
            Dispatcher.BeginInvoke(DispatcherPriority.Normal,
            new DispatcherOperationCallback(delegate
            {
                _set_status();
                return null;
            }),
            null);
        }

        /// <summary>
        /// This is to visually display the progress of a TimeSwitch Communication and refresh the UI for it
        /// </summary>
        private void _set_status()
        {
            // Any exception thrown while updating a row ends the whole pass with no trace, so rows
            // after the failing one keep their previous icons.
            try
            {
                // An empty collection leaves the rows untouched.
                if (timeSwitches.Count < 1) return;
                // Row i on screen is assumed to belong to timeSwitches[i]. The Items.Count check
                // below keeps this from reading a row that has not been built yet.
                for (int i = 0; i < timeSwitches.Count; i++)  //This is the list of time switches loaded from file
                {
                    if (i < lstTimeSwitch.Items.Count && timeSwitches[i] != null)
                    {
                        if (i < timeSwitches.Count)
                        {
                            // The progress label is visible only while the switch's command is
                            // active. Otherwise it is emptied and collapsed, so it takes no space
                            // in the row.
                            if (timeSwitches[i].Command == null 
                                || (!((TimeSwitchCommand)timeSwitches[i].Command).Active))
                            {
                                ((((lstTimeSwitch.Items[i] as System.Windows.Controls.Grid).Children[3]) as System.Windows.Controls.Label).Content) = "";
                                (((lstTimeSwitch.Items[i] as System.Windows.Controls.Grid).Children[3]) as System.Windows.Controls.Label).IsEnabled = false;
                                (((lstTimeSwitch.Items[i] as System.Windows.Controls.Grid).Children[3]) as System.Windows.Controls.Label).Visibility = System.Windows.Visibility.Collapsed; 
                            }
                            else
                            {
                                (((lstTimeSwitch.Items[i] as System.Windows.Controls.Grid).Children[3]) as System.Windows.Controls.Label).IsEnabled = true;
                                (((lstTimeSwitch.Items[i] as System.Windows.Controls.Grid).Children[3]) as System.Windows.Controls.Label).Visibility = System.Windows.Visibility.Visible;
                                (((lstTimeSwitch.Items[i] as System.Windows.Controls.Grid).Children[3]) as System.Windows.Controls.Label).Content = ((TimeSwitchCommand)timeSwitches[i].Command).Progress2; 
                            }
                        }
                        
                        // With no active command, only the selected row shows the "current" icon
                        // and the others hide theirs. With an active command, every row shows a
                        // connected icon, and the selected one uses the combined variant.
                        if(timeSwitches[i].Command == null || !((TimeSwitchCommand)timeSwitches[i].Command).Active)
                        {
                            
                            if (i == lstTimeSwitch.SelectedIndex)
                            {
                                (((lstTimeSwitch.Items[i] as System.Windows.Controls.Grid).Children[0]) as System.Windows.Controls.Image).Source = new BitmapImage(new Uri("/GalbeLor.CustomControls;component/Images/IcnTSCurrent.png", UriKind.Relative));
                                (((lstTimeSwitch.Items[i] as System.Windows.Controls.Grid).Children[0]) as System.Windows.Controls.Image).Visibility = System.Windows.Visibility.Visible;
                            }
                            else
                            {
                                (((lstTimeSwitch.Items[i] as System.Windows.Controls.Grid).Children[0]) as System.Windows.Controls.Image).Visibility = System.Windows.Visibility.Collapsed;
                            }
                        }
                        else
                        {
                            if (i == lstTimeSwitch.SelectedIndex)
                            {
                                (((lstTimeSwitch.Items[i] as System.Windows.Controls.Grid).Children[0]) as System.Windows.Controls.Image).Source = new BitmapImage(new Uri("/GalbeLor.CustomControls;component/Images/IcnTSCurrentAndConnected.png", UriKind.Relative));
                                (((lstTimeSwitch.Items[i] as System.Windows.Controls.Grid).Children[0]) as System.Windows.Controls.Image).Visibility = System.Windows.Visibility.Visible;
                            }
                            else
                            {
                                (((lstTimeSwitch.Items[i] as System.Windows.Controls.Grid).Children[0]) as System.Windows.Controls.Image).Source = new BitmapImage(new Uri("/GalbeLor.CustomControls;component/Images/IcnTSConnected.png", UriKind.Relative));
                                (((lstTimeSwitch.Items[i] as System.Windows.Controls.Grid).Children[0]) as System.Windows.Controls.Image).Visibility = System.Windows.Visibility.Visible;
                            }
                        }
                    }
                }
            }
            catch 
            {
            }
        }

        

        /// <summary>
        /// Dynamically creates the UI for a timeswith and adds it to the view.
        /// </summary>
        /// <param name="i"></param>
        /// <param name="timeswitch"></param>
        private void itemstyle(int i, string timeswitch)
        {
            //Global image connect
            Image conn = new Image();
            conn.Source = new BitmapImage(new Uri("/GalbeLor;component/Images/IcnTSConnected.png", UriKind.Relative));
            conn.Name = "imgConn" + Convert.ToString(i);
            conn.Width = 12;
            conn.Height = 11;
            // The grid has a single cell, so all four children overlap and are placed only by
            // their left margins. For example, the name box spans 26 to 170, the delete icon
            // starts at 160 and the status label at 175.
            conn.Margin = new Thickness(8, 7, 0, 0);
            conn.HorizontalAlignment = HorizontalAlignment.Left;
            conn.ToolTip = "Selected Time Switch";
            conn.VerticalAlignment = VerticalAlignment.Top;
            conn.Visibility = Visibility.Visible;

            //Global time left!
            Label status = new Label();
            status.Name = "status" + Convert.ToString(i);
            status.BorderThickness = new Thickness(10);
            status.Height = 30;
            status.Width = 32;
            status.HorizontalAlignment = HorizontalAlignment.Left;
            status.VerticalAlignment = VerticalAlignment.Center;
            status.Margin = new Thickness(175, 0, 0, 0);
            status.FontSize = 10;
            status.FontWeight = FontWeight.FromOpenTypeWeight(1);
            status.Content = "";
            status.Foreground = new SolidColorBrush(Colors.DarkRed);
            status.Focusable = false;
            status.Cursor = Cursors.Arrow;
            status.BorderThickness = new System.Windows.Thickness(0);


            // Title of item
            TextBox txt = new TextBox();
            txt.Name = "text" + Convert.ToString(i);
            txt.Height = 30;
            txt.Width = 144;
            txt.HorizontalAlignment = HorizontalAlignment.Left;
            txt.VerticalAlignment = VerticalAlignment.Top;
            txt.Margin = new Thickness(26, 1, 0, 0);
            // MaxLength only limits what the user types, so a longer name assigned to Text is
            // still shown in full.
            txt.MaxLength = 10;
            txt.MaxLines = 1;
            txt.FontSize = 14;
            txt.FontWeight = FontWeights.Bold;
            txt.Text = timeswitch;
            txt.IsReadOnly = true;
            txt.Focusable = false;
            txt.Cursor = Cursors.Arrow;
            txt.KeyDown += new KeyEventHandler(txtbox_KeyDown);
            txt.BorderThickness = new System.Windows.Thickness(0);


            // delete image
            Image del = new Image();
            del.Source = new BitmapImage(new Uri("/GalbeLor.CustomControls;component/Images/IcnSmallDelete.png", UriKind.Relative));
            del.Name = "imgdelete" + Convert.ToString(i);
            del.Width = 15;
            del.Height = 17;
            del.Margin = new Thickness(160, 5, 0, 0);
            del.HorizontalAlignment = HorizontalAlignment.Left;
            del.VerticalAlignment = VerticalAlignment.Top;
            del.ToolTip = "Delete";
            del.Cursor = Cursors.Hand;
            del.HorizontalAlignment = HorizontalAlignment.Left;
            del.MouseLeftButtonDown += new MouseButtonEventHandler(imgDelete_MouseLeftButtonDown);
            // The delete icon starts disabled and Hidden. Hidden, unlike Collapsed, keeps its
            // space, so the row layout does not shift when the icon is shown for the selected row.
            del.IsEnabled = false;
            del.Visibility = Visibility.Hidden;

            // Dynamically adding the container
            Grid gridLayout = new Grid();

            gridLayout.Name = "docpanel" + Convert.ToString(i);
            gridLayout.ShowGridLines = true;
            gridLayout.Margin = new Thickness(-2, 0, 0, 0);
            gridLayout.HorizontalAlignment = HorizontalAlignment.Stretch;

            // The order of these Add calls fixes the child positions that the rest of the class
            // reads by number: 0 is the connection image, 1 the name, 2 the delete image and 3 the
            // status label. Adding, removing or reordering a child breaks every Children[n] cast.
            gridLayout.Children.Add(conn);
            gridLayout.Children.Add(txt);
            gridLayout.Children.Add(del);
            gridLayout.Children.Add(status);

            gridLayout.Background = whitebrush;

            lstTimeSwitch.Items.Add(gridLayout);

        } //end func itemstyle

            /// <summary>
            /// The onl way to cancel bubbling via named actions, this takes the actual image clicked, and rises the
            /// OnItemDelete event.
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
        public void imgDelete_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // OnItemDelete must have a subscriber. The handler does not say which row was clicked;
            // the host relies on the delete icon being enabled only on the selected row, so the
            // current SelectedTimeSwitch is the one to delete.
            if (sender != null)
                OnItemDelete.Invoke(null, new System.EventArgs());
        }

        /// <summary>
        /// When Enter is pressed in the textbox, makes it read-only again
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtbox_KeyDown(object sender, KeyEventArgs e)
        {
            // Return puts the name box of the row at selectedTimeSwitchIndex back into read-only,
            // non-focusable display.
            if (e.Key == Key.Return)
            {
                ((((lstTimeSwitch.Items[selectedTimeSwitchIndex] as System.Windows.Controls.Grid).Children[1]) as System.Windows.Controls.TextBox).BorderThickness) = new Thickness(0);
                ((((lstTimeSwitch.Items[selectedTimeSwitchIndex] as System.Windows.Controls.Grid).Children[1]) as System.Windows.Controls.TextBox).Cursor) = Cursors.Arrow;
                ((((lstTimeSwitch.Items[selectedTimeSwitchIndex] as System.Windows.Controls.Grid).Children[1]) as System.Windows.Controls.TextBox).IsReadOnly) = true;
                ((((lstTimeSwitch.Items[selectedTimeSwitchIndex] as System.Windows.Controls.Grid).Children[1]) as System.Windows.Controls.TextBox).Focusable) = false;
            
            }
        }

        /// <summary>
        /// Event throwed by the Listbox when an item is selected.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void lstTimeSwitch_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            e.Handled = true; //Stops bubbling, yes we dont need this event taken by anyone else!
            // A selection cleared to -1, for example by Items.Clear during a rebuild, is swallowed
            // here and never reaches the host.
            if (lstTimeSwitch.SelectedIndex == -1)
                return;

            // selectedTimeSwitchIndex still holds the previous selection here. That row's delete
            // icon is hidden before the index is overwritten, so only one row ever shows it. The
            // Count check covers a list that was rebuilt shorter.
            if (-1 != this.selectedTimeSwitchIndex
                && lstTimeSwitch.Items.Count > selectedTimeSwitchIndex)
                (((lstTimeSwitch.Items[selectedTimeSwitchIndex] as System.Windows.Controls.Grid).Children[2]) as System.Windows.Controls.Image).Visibility = Visibility.Hidden;

            this.selectedTimeSwitchIndex = lstTimeSwitch.SelectedIndex;
            // SelectionChanged must have a subscriber, because Invoke on a null event throws. The
            // sender passed is null, so the host has to read SelectedTimeSwitch itself.
            this.SelectionChanged.Invoke(null, new System.EventArgs());
            this.lstTimeSwitch_SelectionChanged();
        }

        /// <summary>
        /// First, disable the old grid, then enable the new grid col, assign value to the property for databinding.
        /// </summary>
        public void lstTimeSwitch_SelectionChanged()
        {
            DataLog.Trace("lstTimeSwitch changed ------> "); 
            if (lstTimeSwitch.SelectedIndex != -1)
            {
                (((lstTimeSwitch.Items[lstTimeSwitch.SelectedIndex] as System.Windows.Controls.Grid).Children[1]) as System.Windows.Controls.TextBox).BorderThickness = new Thickness(0);
                (((lstTimeSwitch.Items[lstTimeSwitch.SelectedIndex] as System.Windows.Controls.Grid).Children[1]) as System.Windows.Controls.TextBox).Cursor = Cursors.Arrow;
                (((lstTimeSwitch.Items[lstTimeSwitch.SelectedIndex] as System.Windows.Controls.Grid).Children[1]) as System.Windows.Controls.TextBox).IsReadOnly = true;
                (((lstTimeSwitch.Items[lstTimeSwitch.SelectedIndex] as System.Windows.Controls.Grid).Children[1]) as System.Windows.Controls.TextBox).Focusable = false;

                (((lstTimeSwitch.Items[lstTimeSwitch.SelectedIndex] as System.Windows.Controls.Grid).Children[0]) as System.Windows.Controls.Image).Visibility = Visibility.Collapsed;
                (((lstTimeSwitch.Items[lstTimeSwitch.SelectedIndex] as System.Windows.Controls.Grid).Children[2]) as System.Windows.Controls.Image).IsEnabled = false;
                (((lstTimeSwitch.Items[lstTimeSwitch.SelectedIndex] as System.Windows.Controls.Grid).Children[2]) as System.Windows.Controls.Image).Visibility = Visibility.Hidden;
            }

            if (lstTimeSwitch.SelectedIndex != -1)
            {
                (((lstTimeSwitch.Items[lstTimeSwitch.SelectedIndex] as System.Windows.Controls.Grid).Children[0]) as System.Windows.Controls.Image).Visibility = Visibility.Visible;
                _set_status();

                (((lstTimeSwitch.Items[lstTimeSwitch.SelectedIndex] as System.Windows.Controls.Grid).Children[2]) as System.Windows.Controls.Image).IsEnabled = true;
                (((lstTimeSwitch.Items[lstTimeSwitch.SelectedIndex] as System.Windows.Controls.Grid).Children[2]) as System.Windows.Controls.Image).Visibility = Visibility.Visible;
            }

            if (lstTimeSwitch.SelectedIndex != -1)
            {
                // Assigning SelectedTimeSwitch runs the property callback, which sets
                // SelectedIndex to the same value. That does not raise a second selection change,
                // but it does run _set_status.
                this.SelectedTimeSwitch = timeSwitches[lstTimeSwitch.SelectedIndex];
            }
        }

        /// <summary>
        /// Stores all the time switches (must be Time Switch to be shown, so it not validating types)
        /// </summary>
        private TelnoniaTimeSwitches timeSwitches;

        private uint _animate = 0;

        private Label lbl = new Label();

        SolidColorBrush whitebrush = new SolidColorBrush(Colors.White);
    } // END CLASS

} // End NAMESPACE
