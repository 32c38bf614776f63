using System;

namespace GalbeLor.Basics
{
    /// <summary>
    /// The switch's global sunrise and sunset correction: the day's sun times, the direction
    /// ("---", "After (+)" or "Before (-)") and the minutes.
    /// </summary>
    [Serializable]
    public class TelnoniaAstroAdjustment
    {
        public TelnoniaTime SunRise { get; set; }
        public TelnoniaTime SunSet { get; set; }
        public string CorrectionSunRise { get; set; }
        public string CorrectionSunSet { get; set; }
        public string AdjustSunRise { get; set; }
        public string AdjustSunSet { get; set; }

        public TelnoniaAstroAdjustment()
        {
            SunRise = new TelnoniaTime();
            SunSet = new TelnoniaTime();
            CorrectionSunRise = "---";
            CorrectionSunSet = "---";
            AdjustSunRise = "0";
            AdjustSunSet = "0";
        }
    }
}
