/*
 * The stored values are 0, 1 and 2, not minutes; the 15-minute offsets appear only in the
 * Description text.
 */
using System.ComponentModel;

namespace GalbeLor.Models.Enums
{
    public enum enmCorrection
    {
        [Description(@"0 Minutes")]
        None = 0, 

        [Description(@"- 15 Minutes")]
        Before, 

        [Description(@"+ 15 Minutes")]
        After
    }
}
