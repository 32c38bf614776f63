/*
 * Event data carrying a single drag width, as a double, for subscribers.
 */
using System;

namespace GalbeLor.CustomControls
{
    public class EventConfigParam : EventArgs
    {
        public double DragWidth { get; set; }
   }
}
