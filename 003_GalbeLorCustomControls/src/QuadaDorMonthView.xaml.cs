using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using GalbeLor.Models;

namespace GalbeLor.CustomControls
{
    /// <summary>
    /// Interaction logic for QuadaDorMonthView.xaml
    /// </summary>
    public partial class QuadaDorMonthView : UserControl
    {
        #region Variables
        private TelnoniaEvent rightClickedEvent;
        SolidColorBrush whitefont = new SolidColorBrush(Colors.White);
        SolidColorBrush blackfont = new SolidColorBrush(Colors.Black);
        SolidColorBrush bluefont = new SolidColorBrush(Colors.Blue);
        Label lbl1 = new Label();
        /// <summary>
        /// Both lists are replaced by reference in GetEvent and GetHolidays, so the click and copy
        /// lookups see whatever the caller's lists hold at click time.
        /// </summary>
        private List<TelnoniaEvent> eventslist = new List<TelnoniaEvent>();
        private List<TelnoniaHoliday> holidaylist = new List<TelnoniaHoliday>();
        /// <summary>
        /// Holds the names added by the last addholidays call, in the same order as the holiday
        /// labels.
        /// </summary>
        private List<string> addedHolidaysIntoStcPanel = new List<string>();
        public event EventHandler DoubleClick;
        public event EventHandler ClickOnEventName;
        public event EventHandler ClickOnHolidayName;
        /// <summary>
        /// Set only when Copy is chosen; it holds the event last found by a right-click, or null if
        /// none matched.
        /// </summary>
        internal object copyBuffer;

        public event EventHandler OnCopy;
        public event MouseButtonEventHandler OnPaste;
        #endregion
        public QuadaDorMonthView()
        {
            InitializeComponent();
        }

        public void HideEvents()
        {
            // Leaves the five blank slots, as before any names were added.
            ClearStackPanel();
        }

        public List<string> AddedHolidaysIntoStcPanel
        {
            get { return addedHolidaysIntoStcPanel; }
        }

        public void monthdata(string day)
        {
            lblDay.Content = day;
            lblDay.FontSize = 12;
        }
        
        public void background(SolidColorBrush brush)
        {
            lblDay.Background = brush;
            stckPnlevent.Background = brush;
            stckPnlHolidays.Background = brush;
            gridMonthView.Background = brush;
            this.Background = brush;
        }

        public void colormonthday(Brush brush)
        {
            stckPnlevent.Background = brush;
        }
        public void clearmonthdate(Brush brush)
        {
            lblDay.Content = "";
            lblDay.Background = brush;
            stckPnlevent.Background = brush;
            stckPnlHolidays.Background = brush;
            gridMonthView.Background = brush;
            stckPnlHolidays.Children.Clear();
            stckPnlevent.Children.Clear();
            brdFrame.BorderBrush = new SolidColorBrush(Colors.Transparent);
        }

        /// <summary>
        /// Gets all the events added while creating corresponds to current month cell.
        /// </summary>
        /// <param name="events">Event List </param>
        public void GetEvent(List<TelnoniaEvent> events)
        {
            this.eventslist = events;
        }

        /// <summary>
        /// Gets all the holidays added while creating corresponds to current month cell.
        /// </summary>
        /// <param name="holidays">Holidays List</param>
        public void GetHolidays(List<TelnoniaHoliday> holidays)
        {
            this.holidaylist = holidays;
        }

        /// <summary>
        /// Rebuilds exactly five blank labels, so AddEventNameLabels can index Children[0..4]
        /// without adding any. A name beyond the fifth is never shown.
        /// </summary>
        private void ClearStackPanel()
        {
            stckPnlevent.Children.Clear();
            for (int i = 0; i < 5; i++)
            {
                Label lbl = new Label();
                lbl.Name = ("lbl" + (i).ToString());
                lbl.Content = "   ";
                lbl.FontSize = 8;
                // The negative top margin packs the five small labels closer together inside the
                // event area.
                lbl.Margin = new Thickness(0, -10, 0, 0);

                stckPnlevent.Children.Add(lbl);
            }
        }
        /// <summary>
        /// Prepres a Event Text area so it fills appropriate Events added. 
        /// (!!!!! Setter
        /// </summary>
        /// <param name="eventNamesList">Collection of Event Name Strings</param>
        /// <param name="eventColorsList">Collection Of Event Colors</param>
        /// <param name="eventFontsList">List Of Event Font Styles</param>
        public void AddEventNameLabels(List<String> eventNamesList, List<Brush> eventColorsList, List<FontStyle> eventFontsList = null)
        {
            ClearStackPanel();
            // The loop also reads eventColorsList[i] and, when it is given, eventFontsList[i], so
            // both lists need at least as many items as shown names (up to five) or the indexer
            // throws.
            for (int i = 0; i < eventNamesList.Count && i < 5 /* Max Accuracy Shows*/; i++)
            {
                Label lbl = this.stckPnlevent.Children[i] as Label;
                lbl.Foreground = eventColorsList[i];
                lbl.Content = eventNamesList[i];
                if(eventFontsList != null)
                {
                    lbl.FontStyle = eventFontsList[i];
                }
                else
                {
                    lbl.FontStyle = FontStyles.Normal;
                }
                // Added for every shown label, blank ones included, so a right-click on any of
                // them refreshes rightClickedEvent before the menu opens.
                lbl.PreviewMouseRightButtonDown += lbl_PreviewMouseRightButtonDown;
                
                // A single space counts as an empty slot, so it gets no menu, no hand cursor and
                // no double-click handler.
                if (eventNamesList[i] != " ")
                {
                    ContextMenu context = new ContextMenu();
                    MenuItem mnuItm = new MenuItem();
                    mnuItm.Header = "Copy";
                    mnuItm.PreviewMouseLeftButtonDown += mnui_Copy;
                    context.Items.Add(mnuItm);
                    mnuItm = new MenuItem();
                    mnuItm.Header = "Paste";
                    // Paste starts disabled, and nothing shown here ever enables it.
                    mnuItm.IsEnabled = false;
                    mnuItm.PreviewMouseLeftButtonDown += mnui_Paste;
                    context.Items.Add(mnuItm);
                    lbl.ContextMenu = context;
                    lbl.Cursor = Cursors.Hand; // enable cursor over event name
                }

                brdEvents.BorderBrush = new SolidColorBrush(Colors.Black);
                if (eventNamesList[i] != " ")
                {
                    stckPnlevent.Children[i].MouseLeftButtonDown += new MouseButtonEventHandler(QuadaDorMonthView_MouseLeftButtonDown);
                }
            }
        }

        /// <summary>
        /// Matches the label text against event names by object reference, since Content is typed
        /// as object. If several events match, the last one wins. If none match, rightClickedEvent keeps
        /// the event from the previous right-click.
        /// </summary>
        void lbl_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            for (int i = 0; i < eventslist.Count; i++)
            {
                if (eventslist[i].Name == (sender as Label).Content)
                {
                    this.rightClickedEvent = eventslist[i];
                }
            }
        }


        private void mnui_Copy(object sender, MouseButtonEventArgs e)
        {
            this.copyBuffer = this.rightClickedEvent;
            // The copied event is passed as the sender; the host (MonthView) keeps it.
            if (this.OnCopy != null)
                this.OnCopy(this.copyBuffer, null);
        }

        private void mnui_Paste(object sender, MouseButtonEventArgs e)
        {
            OnPaste(this, null);
        }

        /// <summary>
        /// Handler of MouseLeftButtonClick. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void QuadaDorMonthView_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            MouseHandlerProcedure(sender, e);
        }


        /// <summary>
        /// Prepares the Holidays Field So it fills with proper Holidays(any) for corresponds to the current day.
        /// ( !!!! Setter) 
        /// </summary>
        /// <param name="holidayname">Any number of HolidayNames.</param>
        /// <param name="brush">Holidays Color Id</param>
        public void addholidays(List<string> holidayname, Brush brush)
        {
            stckPnlHolidays.Children.Clear();
            // Clears the same list that the AddedHolidaysIntoStcPanel property returns, so callers
            // holding that list see it emptied and refilled.
            AddedHolidaysIntoStcPanel.Clear();
            gridMonthView.Background = brush;
            this.Background = brush;
            lblDay.Background = new SolidColorBrush(Colors.Transparent);
            stckPnlevent.Background = new SolidColorBrush(Colors.Transparent);
            stckPnlHolidays.Background = new SolidColorBrush(Colors.Transparent);
            brdEvents.BorderBrush = new SolidColorBrush(Colors.Black);
            brdHolidays.BorderBrush = new SolidColorBrush(Colors.Black);
            for (int i = 0; i < holidayname.Count; i++)
            {
                Label label = new Label();
                label.Name = ("lbl" + (i).ToString());
                label.Foreground = whitefont;
                // The first label is pulled up less than the following ones.
                label.Margin = new Thickness(-3, i == 0 ? -8 : -13, 0, 0);
                label.Content =  holidayname[i];
                label.Cursor = Cursors.Hand;
                label.FontSize = 14;

                     stckPnlHolidays.Children.Add(label);
                AddedHolidaysIntoStcPanel.Add(holidayname[i]);
                // Here an empty string marks an empty slot, while event labels use a single space,
                // so the two callers have to follow different rules.
                if (holidayname[i] != "")
                {
                    stckPnlHolidays.Children[i].MouseLeftButtonDown += new MouseButtonEventHandler(QuadaDorMonthView_MouseLeftButtonDown);    
                }
            }

        }

        /// <summary>
        /// Mouse Handler.
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event Args</param>
        public void MouseHandlerProcedure(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left && e.ClickCount == 2)
            {
                // No event is raised unless DoubleClick has a handler, including the holiday and
                // event clicks; those two are raised only when they have a handler as well.
                if (DoubleClick != null)
                {
                    /** Is a event/holiday is clicked then get the corresspoind label, 
                     * if its event then raise ClickOnEventName event or 
                     * if its holiday then raise ClickOnHolidayName event **/
                    if (sender is Label)
                    {
                        bool isHoliday = false;
                        // The matched holiday or event object is passed as the sender, not the
                        // label.
                        for (int i = 0; i < holidaylist.Count; i++)
                        {
                            if (holidaylist[i].Name == ((Label)sender).Content)
                            {
                                if (ClickOnHolidayName != null)
                                    ClickOnHolidayName(holidaylist[i], new EventArgs());
                                isHoliday = true;
                                break;
                            }
                        }

                        if (!isHoliday)
                        {
                            for (int i = 0; i < eventslist.Count; i++)
                            {
                                if (eventslist[i].Name == ((Label)sender).Content)
                                {
                                    if (ClickOnEventName != null)
                                        ClickOnEventName(eventslist[i], new EventArgs());
                                    break;
                                }

                            }

                        }
                    }
                    else
                    {
                        // A double-click away from any label reaches here from the UserControl
                        // handler, so the sender is the cell itself.
                        DoubleClick(sender, new EventArgs());
                    }

                }
            }
        }

        /// <summary>
        /// Special Previewing Procedure(on previouis month/next month cells). 
        /// </summary>
        /// <param name="brush"></param>
        public void ChangeBackground(Brush brush)
        {
            lblDay.Background = new SolidColorBrush(Colors.Transparent);
            stckPnlevent.Background = new SolidColorBrush(Colors.Transparent);
            stckPnlHolidays.Background = new SolidColorBrush(Colors.Transparent);
            for (int i = 0; i < stckPnlevent.Children.Count; i++)
            {
                (stckPnlevent.Children[i] as Label).Foreground = whitefont;
            }
            gridMonthView.Background = brush;
            this.Background = brush;
        }

        /// <summary>
        /// Fires up whenever user Clicks on a cell.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            MouseHandlerProcedure(sender, e);
        }

        /// <summary>
        /// The selected look shows only the outer border. BorderColor undoes this by turning the
        /// inner separators back to black.
        /// </summary>
        public void SelectedBorderColor(Brush brush)
        {
            brdFrame.BorderBrush = brush;
            brdEvents.BorderBrush = new SolidColorBrush(Colors.Transparent);
            brdHolidays.BorderBrush = new SolidColorBrush(Colors.Transparent);

        }

        public void BorderColor()
        {
            brdFrame.BorderBrush = new SolidColorBrush(Colors.Transparent);
            brdEvents.BorderBrush = new SolidColorBrush(Colors.Black);
            brdHolidays.BorderBrush = new SolidColorBrush(Colors.Black);

        }
    }
}
