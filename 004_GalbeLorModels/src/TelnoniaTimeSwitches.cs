/*
 * Serializable observable collection of TelnoniaTimeSwitch items, adding no behaviour beyond its
 * base.
 */
using System;
using System.Collections.ObjectModel;

namespace GalbeLor.Models
{
    [Serializable]
    public class TelnoniaTimeSwitches : ObservableCollection<TelnoniaTimeSwitch>
    {
        public TelnoniaTimeSwitches()
        {
        }
    }
}
