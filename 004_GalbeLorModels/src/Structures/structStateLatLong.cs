/*
 * Pairs a state section with a latitude and longitude stored as doubles.
 */
using GalbeLor.Models.Enums;

namespace GalbeLor.Models.Structures
{
    public struct structStateLatLong
    {
        public enmStateSection stateSection;
        public double Latitude;
        public double Longitude;
    }
}
