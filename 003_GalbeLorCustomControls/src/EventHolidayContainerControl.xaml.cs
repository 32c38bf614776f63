/*
 * Displays holiday events as child controls in a container panel, ordered by start date or by
 * name. Setting EventList or SortBy sorts the list, clears the panel and rebuilds it with one
 * EventHolidayControl per item, whose edit events are forwarded through EditItem. The two sort
 * toggles uncheck each other and set SortBy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using GalbeLor.Models.Settings.State;
using GalbeLor.Models.Enums;
using GalbeLor.BL;
using GalbeLor.Models;

namespace GalbeLor.CustomControls
{
    /// <summary>
    /// Interaction logic for EventHolidayContainerControl.xaml
    /// </summary>
    public partial class EventHolidayContainerControl : UserControl
    {
        public enum SortOption
        {
            SortByDate,
            SortByName
        }

        private SortOption _sortBy;
        private List<TelnoniaEventHoliday> eventList;

        public EventHolidayContainerControl()
        {
            InitializeComponent();

            _sortBy = SortOption.SortByDate;
        }

        #region Events

        public event EventHandler EditItem;

        #endregion

        #region Properties

        public SortOption SortBy
        {
            get { return _sortBy; }
            set
            {
                _sortBy = value;
                // Until a list has been assigned, changing SortBy only records the option; the
                // sort is applied when EventList is set.
                if (eventList != null)
                {
                    eventList = getSortedList(eventList);
                    // RefreshItems only appends, so without this clear every item would appear
                    // twice.
                    this.ClearEvents();
                    this.RefreshItems();
                }
            }
        }

        public List<TelnoniaEventHoliday> EventList
        {
            get
            {
                return eventList;
            }
            set
            {
                // added redundant sorts as old data wasn't being sorted after file upgrade
                eventList = getSortedList(value);
                this.ClearEvents();
                this.RefreshItems();
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Requires EventList to have been set, since a null list makes the loop throw; call
        /// ClearEvents first, as SortBy and EventList do.
        /// </summary>
        public void RefreshItems()
        {
            foreach (TelnoniaEventHoliday ievt in eventList)
            {
                // add event box control
                EventHolidayControl evtBox = new EventHolidayControl(ievt);
                // The child's sender is passed on unchanged by EventHolidayControl_EditEvent to
                // EditItem subscribers.
                evtBox.EditEvent += EventHolidayControl_EditEvent;
                spContainer.Children.Add(evtBox);
            }
        }

        public void ClearEvents()
        {
            spContainer.Children.Clear();
        }

        #endregion

        #region Private Methods

        void EventHolidayControl_EditEvent(object sender, EventArgs e)
        {
            EditItem.Invoke(sender, null);
        }

        /// <summary>
        /// Returns a new list ordered by the current SortBy, leaving the input list's order
        /// unchanged. OrderBy is stable, so two holidays with the same start date or the same name
        /// keep their existing order.
        /// </summary>
        private List<TelnoniaEventHoliday> getSortedList(List<TelnoniaEventHoliday> eventHolidayList)
        {
            List<TelnoniaEventHoliday> ret = null;
            switch (this.SortBy)
            {
                case SortOption.SortByDate:

                    ret = eventHolidayList.OrderBy(evt => evt.StartDate).ToList<TelnoniaEventHoliday>();
                    break;

                case SortOption.SortByName:

                    ret = eventHolidayList.OrderBy(evt => evt.Name).ToList<TelnoniaEventHoliday>();
                    break;

            }
            return ret;
        }

        #endregion

        #region Event Handlers
        private void sortDate_Checked(object sender, RoutedEventArgs e)
        {
            // Unchecking the other toggle keeps the two sort choices exclusive; while sortName is
            // still null nothing changes.
            if (sortName != null)
            {
                sortName.IsChecked = false;
                SortBy = SortOption.SortByDate;

            }
        }

        private void sortName_Checked(object sender, RoutedEventArgs e)
        {
            if (sortDate != null)
            {
                sortDate.IsChecked = false;

                SortBy = SortOption.SortByName;
            }
        }
        #endregion
    }
}
