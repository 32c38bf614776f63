/*
 * Region time zones numbered 1 through 8, each with display text in its Description attribute.
 */
using System.ComponentModel;

namespace GalbeLor.Models.Enums
{
    public enum enumTimeZone
    {
        /// <summary>
        /// Numbering starts at 1, so default(enumTimeZone) is 0, which matches no named member and
        /// has no Description.
        /// </summary>
        [Description(@"Newfoundland/Labrador")]
        NewfoundlandLabrador = 1,

        [Description(@"Atlantic")]
        Atlantic,

        [Description(@"Eastern")]
        Eastern,

        [Description(@"Central")]
        Central,

        [Description(@"Mountain")]
        Mountain,

        [Description(@"Pacific")]
        Pacific,

        [Description(@"Alaska")]
        Alaska,

        [Description(@"Hawaii")]
        Hawaii
    }
}
