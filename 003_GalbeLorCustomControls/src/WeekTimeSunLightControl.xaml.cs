using System;
using System.Globalization;
using System.Windows.Controls;

namespace GalbeLor.CustomControls
{
    /// <summary>
    /// Interaction logic for WeekTimeSunLightControl.xaml. The week view's header: the seven days
    /// of the shown week, Sunday first, above the week grids of the circuit rows.
    /// </summary>
    public partial class WeekTimeSunLightControl : UserControl
    {
        private DateTime weekStart;

        public WeekTimeSunLightControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The Sunday the shown week starts on; each day's label gets its date, e.g. "Sun 3/9".
        /// </summary>
        public DateTime WeekStart
        {
            get { return weekStart; }
            set
            {
                weekStart = value;
                for (int i = 0; i < grdDays.Children.Count; i++)
                    (grdDays.Children[i] as Label).Content = weekStart.AddDays(i).ToString("ddd M/d", CultureInfo.InvariantCulture);
            }
        }
    }
}
