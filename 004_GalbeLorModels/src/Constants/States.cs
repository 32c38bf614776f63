/*
 * Supplies fixed lists of region names for the United States, its territories, Canada and Mexico
 * through static properties. Each property builds its list the first time it is read, while the
 * backing field is still null, and returns that same List instance on every later read. Callers
 * get the shared instance rather than a copy, so an Add, Remove or Sort by one caller changes what
 * every later caller sees.
 */
using System.Collections.Generic;

namespace GalbeLor.Models.Constants
{
    public static class States
    {
        /// <summary>
        /// Stays null until USAStates is first read; nothing else in this class assigns it.
        /// </summary>
        private static List<string> _USAStates;
        public static List<string> USAStates
        {
            get
            {
                // The null check limits the fill to the first read; later reads return the
                // existing list with its current contents, including any changes callers have made
                // to it.
                if (_USAStates == null)
                {
                    // The list ends with 51 entries, so index 0 is "Alabama" and index 50 is
                    // "Wyoming". The order is not strictly alphabetical by the written text; for
                    // example, "N. Carolina" comes after "New York".
                    _USAStates = new List<string>();
                    _USAStates.Add("Alabama");
                    _USAStates.Add("Alaska");
                    _USAStates.Add("Arizona");
                    _USAStates.Add("Arkansas");
                    _USAStates.Add("California");
                    _USAStates.Add("Colorado");
                    _USAStates.Add("Connecticut");
                    _USAStates.Add("DC");
                    _USAStates.Add("Delaware");
                    _USAStates.Add("Florida");
                    _USAStates.Add("Georgia");
                    _USAStates.Add("Hawaii");
                    _USAStates.Add("Idaho");
                    _USAStates.Add("Illinois");
                    _USAStates.Add("Indiana");
                    _USAStates.Add("Iowa");
                    _USAStates.Add("Kansas");
                    _USAStates.Add("Kentucky");
                    _USAStates.Add("Louisiana");
                    _USAStates.Add("Maine");
                    _USAStates.Add("Maryland");
                    _USAStates.Add("Massachusetts");
                    _USAStates.Add("Michigan");
                    _USAStates.Add("Minnesota");
                    _USAStates.Add("Mississippi");
                    _USAStates.Add("Missouri");
                    _USAStates.Add("Montana");
                    _USAStates.Add("Nebraska");
                    _USAStates.Add("Nevada");
                    _USAStates.Add("New Hampshire");
                    _USAStates.Add("New Jersey");
                    _USAStates.Add("New Mexico");
                    _USAStates.Add("New York");
                    _USAStates.Add("N. Carolina");
                    _USAStates.Add("N. Dakota");
                    _USAStates.Add("Ohio");
                    _USAStates.Add("Oklahoma");
                    _USAStates.Add("Oregon");
                    _USAStates.Add("Pennsylvania");
                    _USAStates.Add("Rhode Island");
                    _USAStates.Add("S. Carolina");
                    _USAStates.Add("S. Dakota");
                    _USAStates.Add("Tennessee");
                    _USAStates.Add("Texas");
                    _USAStates.Add("Utah");
                    _USAStates.Add("Vermont");
                    _USAStates.Add("Virginia");
                    _USAStates.Add("Washington");
                    _USAStates.Add("Wisconsin");
                    _USAStates.Add("W. Virginia");
                    _USAStates.Add("Wyoming");
                }
                return _USAStates;
            }
        }

        private static List<string> _USATerritoriesStates;
        public static List<string> USATerritoriesStates
        {
            get
            {
                if (_USATerritoriesStates == null)
                {
                    // Two entries, built in the same lazy way as USAStates.
                    _USATerritoriesStates = new List<string>();
                    _USATerritoriesStates.Add("Puerto Rico");
                    _USATerritoriesStates.Add("Virgin Islands");
                }
                return _USATerritoriesStates;
            }
        }
        
        private static List<string> _CanadaStates;
        public static List<string> CanadaStates
        {
            get
            {
                if (_CanadaStates == null)
                {
                    // Thirteen entries; index 0 is "Alberta" and index 12 is "Yukon Territory".
                    _CanadaStates = new List<string>();
                    _CanadaStates.Add("Alberta");
                    _CanadaStates.Add("British Columbia");
                    _CanadaStates.Add("Manitoba");
                    _CanadaStates.Add("New Brunswick");
                    _CanadaStates.Add("NFLND Labrador");
                    _CanadaStates.Add("Nova Scotia");
                    _CanadaStates.Add("NW Territories");
                    _CanadaStates.Add("Nunavut");
                    _CanadaStates.Add("Ontario");
                    _CanadaStates.Add("Prince Edward IS");
                    _CanadaStates.Add("Quebec");
                    _CanadaStates.Add("Saskatchewan");
                    _CanadaStates.Add("Yukon Territory");
                }
                return _CanadaStates;
            }
        }

        private static List<string> _MexicoStates;
        public static List<string> MexicoStates
        {
            get
            {
                if (_MexicoStates == null)
                {
                    // Holds the single entry "All States" rather than individual names, so
                    // MexicoStates.Count is 1 and a selection from it can only be index 0.
                    _MexicoStates = new List<string>();
                    _MexicoStates.Add("All States");
                }
                return _MexicoStates;
            }
        }
    }
}
