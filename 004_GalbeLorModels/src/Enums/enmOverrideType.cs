using System.ComponentModel;

namespace GalbeLor.Models.Enums
{
    //These will be applied to momentary and maintained
    //Momentary could have actual times but those 
    //characteristics will be handled in this class.
    public enum enmOverrideType
    {
        /// <summary>
        /// Momentary is the first member and has value 0, so it is the default override type.
        /// </summary>
        [Description(@"Momentary")]
        Momentary,

        [Description("Maintained")]
        Maintained
    }
}
