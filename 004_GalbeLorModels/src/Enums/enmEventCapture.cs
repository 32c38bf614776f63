/*
 * Says which part of a line or selection to capture: none (0, the default), the whole of it, the
 * first half or the second half.
 */
using System;
using System.ComponentModel;

namespace GalbeLor.Models.Enums
{
    public enum enmEventCapture
    {
        [Description(@"Not Selected")]
        None = 0,

        [Description(@"Capture Full Line/Selection")]
        Full,

        [Description(@"Capture 1st Half Line/Selection")]
        Left,

        [Description(@"Capture 2nd Half Line/Selection")]
        Right
    }
}
