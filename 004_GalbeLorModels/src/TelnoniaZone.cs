/*
 * Serializable zone record holding a name, a circuit list, an enable/disable mode, a collapsed
 * flag and a zone number.
 */
using System;
using System.Xml.Serialization;
using GalbeLor.Models.Enums;

namespace GalbeLor.Models
{
    [Serializable]
    public class TelnoniaZone
    {

		/// <summary>
		/// Starts SRecord_NumId_ at -1 rather than 0; Circuits stays null until it is assigned.
		/// </summary>
		public TelnoniaZone()
		{
			//default constructor
            SRecord_NumId_ = -1;
		}

        public int SRecord_NumId_
        {
            get;
            set;
        }
        public string Name
        {
            get;
            set;
        }
        public CCircuitList Circuits
        {
            get;
            set;
        }
        public enmEnableDisable Mode
        {
            get;
            set;
        }
        public bool IsColapsed
        {
            get;
            set;
        }
        public int ZoneNumber;
    }
}
