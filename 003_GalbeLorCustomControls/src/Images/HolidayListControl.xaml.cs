using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;


namespace GalbeLor.CustomControls.Images
{
    /// <summary>
    /// Interaction logic for HolidayListControl.xaml
    /// </summary>
    public partial class HolidayListControl : UserControl
    {
        /// <summary>
        /// The list passed in is kept as given, but the panel shows new copies of its boxes, so
        /// ticking on screen never changes the caller's boxes. Panel order is fixed: child 0 is
        /// NON-HOLIDAY, child 1 is ALL HOLIDAYS, and holidays start at index 2.
        /// </summary>
        private List<CheckBox> holidayList;

        /// <summary>
        /// Setting IsChecked in code raises Checked or Unchecked straight away. Without this flag,
        /// each handler would re-enter the others and undo the change it is making.
        /// </summary>
        private bool propagate_disable = false; // we are going to set IsChecked values so need to disable event propagation.
        private bool nonHolidayChecked = false;
        private bool allHolidaysChecked = false;

        public HolidayListControl()
        {
            this.InitializeComponent();
        }

        public List<CheckBox> HolidayList
        {
            get { return holidayList; }
            set 
            {
                // Later calls to UpdateHolidayList add their displayed boxes to this same list.
                holidayList = value;
                spContainer.Children.Clear(); // remove the prior holiday list

                // The two labels must be added first so that they sit at indexes 0 and 1, which
                // every index below relies on.
                AddNonHolidaysLabel();
                AddAllHolidaysLabel();

                foreach (CheckBox holiday in value)  // recreate from scratch and initialize properly
                {
                    CheckBox newholiday = new CheckBox();
                    newholiday.Content = holiday.Content;
                    // Handlers are attached only after IsChecked is set, so copying the state
                    // raises no events; the label state is worked out once at the end.
                    newholiday.IsChecked = holiday.IsChecked;
                    newholiday.FontFamily = new FontFamily("Arial");
                    newholiday.FontSize = 13;
                    newholiday.TabIndex = 33;
                    newholiday.Checked+=new RoutedEventHandler(holiday_Checked);
                    newholiday.Unchecked+=new RoutedEventHandler(holiday_Unchecked);
                    spContainer.Children.Add(newholiday);
                }

                set_supplementalHolidayCkBs();  // set NONHOLIDAY and ALLHOLIDAYS checkbox's state based on holidayList values.
            }
        }

        /// <summary>
        /// This function adds the new holiday to the whole list and updates the list display.  
        /// Since we are using the property set function to update the list, we need to make a new checkbox item here for 
        /// the HolidayList
        /// </summary>
        public void UpdateHolidayList(CheckBox holiday)
        {
            CheckBox newholiday = new CheckBox();
            newholiday.Content = holiday.Content;

            if (spContainer.Children.Count < 2)  // if the list hasn't been initialized, start an empty one with both labels
                HolidayList = new List<CheckBox>();

            // IsChecked is set before the handlers are attached, so adding a box raises no event
            // and the two label boxes are not recalculated.
            if ((spContainer.Children[1] as CheckBox).IsChecked == true) // demand of a newly added holiday causes allholidays
                newholiday.IsChecked = true;                             // to be checked.

            newholiday.FontFamily = new FontFamily("Arial"); // initialize holiday's appearance and controls
            newholiday.FontSize = 13;
            newholiday.TabIndex = 33;
            newholiday.Checked += new RoutedEventHandler(holiday_Checked);
            newholiday.Unchecked += new RoutedEventHandler(holiday_Unchecked);

            holidayList.Add(newholiday);  // add this to the complete list

            spContainer.Children.Add(newholiday); // update display
        }

        /// <summary>
        /// Append "Non-Holiday" to the stack panel and initialize its appearance
        /// </summary>
        private void AddNonHolidaysLabel()
        {
            CheckBox holiday = new CheckBox();
            holiday.Content = "NON-HOLIDAY";
            holiday.IsChecked = nonHolidayChecked;
            holiday.Name = "ckbNonHolidays";
            holiday.FontFamily = new FontFamily("Arial");
            holiday.FontSize = 13;
            holiday.TabIndex = 33;
            holiday.Checked += new RoutedEventHandler(ckbNH_Checked);
            holiday.Unchecked += new RoutedEventHandler(ckbNH_Unchecked);

            spContainer.Children.Add(holiday);
        }

        private void AddAllHolidaysLabel()
        {
            CheckBox holiday = new CheckBox();
            holiday.Content = "ALL HOLIDAYS";
            holiday.IsChecked = allHolidaysChecked;
            holiday.Name = "ckbAllHolidays";
            holiday.FontFamily = new FontFamily("Arial");
            holiday.FontSize = 13;
            holiday.TabIndex = 33;
            holiday.Checked += new RoutedEventHandler(ckbAllH_Checked);
            holiday.Unchecked += new RoutedEventHandler(ckbAllH_Unchecked);

            spContainer.Children.Add(holiday);
        }

        public bool AllHolidays
        {
            get { return allHolidaysChecked; }
            set 
            { 
                // When the labels are not built yet, only the field is stored, and
                // AddAllHolidaysLabel picks it up later. Otherwise setting the box raises
                // ckbAllH_Checked, which ticks every holiday, or ckbAllH_Unchecked.
                allHolidaysChecked = value;

                if(spContainer.Children.Count>=2) 
                    (spContainer.Children[1] as CheckBox).IsChecked = allHolidaysChecked;
            }
        }

        /// <summary>
        /// The names of the holidays ticked on screen, in list order.
        /// </summary>
        public List<string> CheckedHolidays
        {
            get
            {
                List<string> names = new List<string>();
                for (int i = 2; i < spContainer.Children.Count; i++)
                {
                    if ((spContainer.Children[i] as CheckBox).IsChecked == true)
                        names.Add(Convert.ToString((spContainer.Children[i] as CheckBox).Content));
                }
                return names;
            }
        }

        /// <summary>
        /// Update the AllHolidays and NonHolidays checkBox states based on the current state of the entire list's states 
        /// excluding the two labels.
        /// </summary>
        private void set_supplementalHolidayCkBs()
        {
            if (propagate_disable) return; // don't set these 2 checkboxes when we are already in the process of setting them

            if (spContainer.Children.Count < 2)
            { // spContainer should have been initialized.
                System.Diagnostics.Debug.Assert(true, "In HolidayListControl, less than 2 childern");
            }
            else // container is properly loaded.
            { // determine the holiday state based on the rest of the children.
                // Example: with holidays A on and B off, both flags are true, so both labels are
                // cleared. With no holidays, both flags stay false and the last branch ticks
                // NON-HOLIDAY.
                bool hasFalse = false;
                bool hasTrue = false;

                for (int i = 2; i < spContainer.Children.Count; i++) // calculate each child's state
                {
                    if ((spContainer.Children[i] as CheckBox).IsChecked == true) // scan for holiday's state
                        hasTrue = true;
                    else
                        hasFalse = true;
                }

                if (hasTrue & hasFalse) // determine nonholiday state based on each holiday's state
                {
                    this.nonHolidayChecked = false;
                    this.allHolidaysChecked = false;
                }
                else if (hasTrue && !hasFalse)
                {
                    this.nonHolidayChecked = false;
                }
                else if (!hasTrue && hasFalse)
                {
                    this.nonHolidayChecked = true;
                    this.allHolidaysChecked = false;
                }
                else
                {
                    this.nonHolidayChecked = true;
                }

                // Now using above state information, set the 2 supplemental state checkboxes properly.
                propagate_disable = true; // Disable event propagation since these labels will fire events.

                (spContainer.Children[0] as CheckBox).IsChecked = nonHolidayChecked;
                (spContainer.Children[1] as CheckBox).IsChecked = allHolidaysChecked;

                propagate_disable = false;  // reenable event propagation
            }
        }

        private void holiday_Unchecked(object sender, RoutedEventArgs e)
        {
            set_supplementalHolidayCkBs();
        }

        private void holiday_Checked(object sender, RoutedEventArgs e)
        {
            set_supplementalHolidayCkBs();
        }

        /// <summary>
        /// If this event was triggered by DISABLING the allholidays state, and the NonHoliday state isn't set, then enable the nonholiday state.
        /// </summary>
        private void ckbAllH_Unchecked(object sender, RoutedEventArgs e)
        {
            if (propagate_disable) return;

            allHolidaysChecked = false;
            // Unticking ALL HOLIDAYS leaves the holiday boxes as they are. Only an empty list
            // falls back to NON-HOLIDAY, so that one label always stays ticked.
            if (spContainer.Children.Count == 2) // no holidays in the list
            {
                this.propagate_disable = true;      // prevent event propagation
                (spContainer.Children[0] as CheckBox).IsChecked = true; // enable the nonholidays state.
                this.propagate_disable = false; 
            }
        }

        /// <summary>
        /// When the user or a program enable all Holidays, propagate this to all checkboxes on the board. Otherwize, if we
        /// clear a checkbox state, it should cause the non-holiday state to be true.
        /// </summary>
        private void ckbAllH_Checked(object sender, RoutedEventArgs e)
        {
            if (this.propagate_disable) return;

            allHolidaysChecked = true;

            this.propagate_disable = true;                        // prevent event propagation
            // The holidays are ticked while the flag is set, so their handlers return at once
            // instead of recalculating the labels for each box.
            for (int i = 2; i < spContainer.Children.Count; i++)  // check all the holidays
            {
                (spContainer.Children[i] as CheckBox).IsChecked = true;
            }

            // With no holidays, NON-HOLIDAY is left as it was, so both labels can be ticked
            // together.
            if (spContainer.Children.Count > 2)                   // in case we manually clicked
            {
                nonHolidayChecked = false;                        // on the allholiday button, reset its state. (Should actually be set to true before user clicked.)
                (spContainer.Children[0] as CheckBox).IsChecked = false;
            }

            this.propagate_disable = false;        // ressume event propagation.
        }

        private void ckbNH_Checked(object sender, RoutedEventArgs e)
        {
            if (this.propagate_disable) return; // this call was caused by the propagation of a program call updating the state to nonholiday.

            nonHolidayChecked = true;
            this.propagate_disable = true;                        // prevent event propagation
            // Ticking NON-HOLIDAY clears every holiday, and ALL HOLIDAYS too when holidays exist.
            for (int i = 2; i < spContainer.Children.Count; i++)  // clear the states of all the holidays
            {
                (spContainer.Children[i] as CheckBox).IsChecked = false;
            }

            if (spContainer.Children.Count > 2)                 // in case this button was checked manually
            { // allholiday state should match this state meaning unchecked
                allHolidaysChecked = false;                     // reset allholiday state to reflect user setting of nonholiday state
                (spContainer.Children[1] as CheckBox).IsChecked = false;
            }

            this.propagate_disable = false;     // ressume event propagation
        }

        private void ckbNH_Unchecked(object sender, RoutedEventArgs e)
        {
            if (propagate_disable) return;  // assume that we are updating the checkbox using a program or from set_supplemental and ignore this call

            // NON-HOLIDAY cannot be unticked directly while it is the current state. It clears
            // only when a holiday is ticked, through set_supplementalHolidayCkBs, or when ALL
            // HOLIDAYS is ticked.
            if (nonHolidayChecked) // keep the nonholiday state checked
            {
                this.propagate_disable = true;                // disable event propagation
                (spContainer.Children[0] as CheckBox).IsChecked = true;            
                this.propagate_disable = false;               // reenable event propagation
            }
        }

    }
}
