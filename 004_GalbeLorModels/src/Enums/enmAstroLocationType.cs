/*
 * Chooses whether an astronomic location comes from an astro zone (0, the default) or from a
 * custom latitude and longitude.
 */
using System.ComponentModel;

namespace GalbeLor.Models.Enums
{
    public enum enmAstroLocationType
    {
        [Description(@"Use Astro Zone")]
        AstroZone = 0,

        [Description(@"Use Custom Lat/Long")]
        CustomLL
    }
}
