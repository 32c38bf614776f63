/*
 * ChronoTime is 0 and is therefore the default; AstronomicTime is 1.
 */
using System.ComponentModel;

namespace GalbeLor.Models.Enums
{
    public enum enmTimeType
    {
        [Description(@"Chrono Time")]
        ChronoTime = 0,

        [Description(@"Astronomic Time")]
        AstronomicTime
    }
}
