/*
 * Enumerations for solar event choice, adjustment direction, clock format and yes/no settings.
 */
using System.Xml.Serialization;


namespace GalbeLor.Basics.Enums
{
    public enum enmAstroTimeType
    {
        Sunrise = 0x00,
        Sunset,
    }

    public enum enmAstroAdjustment
    {
        None = 0x00,
        Before = 0x01,
        After = 0x02,
    }

    public enum enmTimeFormat
    {
        Hour24 = 0x00,
        Hour12,
    }

    public enum enmYesNo
    {
        /// <summary>
        /// Yes is zero, so a default enmYesNo value reads as Yes.
        /// </summary>
        Yes =0x00,
        No
    }
}
