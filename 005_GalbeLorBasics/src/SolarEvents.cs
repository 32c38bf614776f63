using System;
using System.Diagnostics;

//Ref Lib: [C]005-PROG-01005-10 Programming Spec for CT2400 & CT2500 Time Switch.doc
// SsmSolarEvents are used to Calculate the exact times that Dawn or Dusk Occurs on a given Solar Day
// given it's location and DST start and end times

namespace GalbeLor.Basics
{

    public class SolarEventsCalculationEngine
    {

        private static readonly NLog.Logger _log = NLog.LogManager.GetCurrentClassLogger();

        private readonly DateTime DSTStart;
        private readonly DateTime DSTEnd;
        private readonly int TimeZone;
        private readonly bool DSTEnabled;
        private enum enmSunDirection { Sunrise=0, Sunset=1 }
        private enum enmInflectionPolarity { Earliest=0, Latest=1 }
        /// <summary>
        /// Offsets on the 256-per-hour scale, added after the table value is multiplied by 16.
        /// </summary>
        private const int SUNRISE_BASE = 260;
        private const int SUNSET_BASE = 3520;
        /// <summary>
        /// The number of days per stored table row.
        /// </summary>
        private const int DAY_STEP_SIZE = 4;
        /// <summary>
        /// The number of latitude columns in each table and entries in LatArray.
        /// </summary>
        private const int MAX_LATITUDE_INDEX = 10;

        private int LIndex1;
        private int LIndex2;
        private int AstroLatitude;
        private int AstroLongitude;
        private int[,] SunriseArray = new int[,]{    
				{86,93,100,107,114,121,128,134,140,146} ,   // June 21
				{86,93,100,107,114,121,127,133,139,144} ,   // June 22
				{87,93,100,107,113,120,126,132,137,142} ,   // June 23
				{87,93,99,106,113,119,125,130,135,139} ,   // June 24
				{87,93,99,106,112,118,123,128,133,137} ,   // June 25
				{87,93,99,105,111,116,121,126,130,134} ,   // June 26
				{87,92,98,104,109,114,119,124,127,131} ,   // June 27
				{87,92,97,103,108,113,117,121,125,127} ,   // June 28
				{87,91,97,102,106,111,115,118,121,124} ,   // June 29
				{87,91,96,100,105,109,112,115,118,120} ,   // June 30
				{86,90,95,99,103,106,109,112,115,117} ,   // July 01
				{86,90,93,97,101,104,107,109,111,113} ,   // July 02
				{86,89,92,95,98,101,104,106,108,109} ,   // July 03
				{85,88,91,94,96,99,101,103,104,106} ,   // July 04
				{85,87,89,92,94,96,98,99,101,102} ,   // July 05
				{84,86,88,90,92,93,95,96,97,98} ,   // July 06
				{83,85,86,88,89,91,92,93,93,94} ,   // July 07
				{83,84,85,86,87,88,89,89,90,90} ,   // July 08
				{82,83,83,84,85,85,85,86,86,86} ,   // July 09
				{81,82,82,82,82,82,82,82,82,82} ,   // July 10
				{81,80,80,80,79,79,79,79,79,78} ,   // July 11
				{80,79,78,78,77,76,76,75,75,74} ,   // July 12
				{79,78,77,76,75,74,73,72,71,70} ,   // July 13
				{78,77,75,74,72,71,69,68,67,67} ,   // July 14
				{78,76,74,72,70,68,66,65,63,63} ,   // July 15
				{77,75,72,70,67,65,63,61,60,59} ,   // July 16
				{76,74,71,68,65,62,60,58,56,55} ,   // July 17
				{76,73,69,66,63,59,57,54,53,51} ,   // July 18
				{75,72,68,64,60,57,54,51,49,47} ,   // July 19
				{74,71,66,62,58,54,51,48,45,43} ,   // July 20
				{74,70,65,61,56,52,48,45,41,39} ,   // July 21
				{74,69,64,59,54,49,45,41,38,35} ,   // July 22
				{73,68,63,57,52,47,42,38,34,31} ,   // July 23
				{73,68,62,56,50,45,40,35,31,27} ,   // July 24
				{73,67,61,55,49,43,37,32,27,24} ,   // July 25
				{72,67,60,54,47,41,35,29,24,20} ,   // July 26
				{72,66,59,53,46,39,33,27,21,16} ,   // July 27
				{72,66,59,52,45,38,31,25,18,13} ,   // July 28
				{72,66,58,51,44,37,29,22,16,10} ,   // July 29
				{72,66,58,51,43,35,28,21,13,6} ,   // July 30
				{72,66,58,50,42,35,27,19,11,4} ,   // July 31
				{72,66,58,50,42,34,26,18,10,2} ,   // August 01
				{72,66,58,50,42,34,26,18,9,0} ,   // August 02
				{73,66,58,50,42,34,26,18,9,0} ,   // August 03
				{73,66,58,51,43,35,27,18,10,1} ,   // August 04
				{73,67,59,51,43,35,27,19,11,3} ,   // August 05
				{73,67,59,52,44,36,29,21,13,5} ,   // August 06
				{74,67,60,53,45,37,30,23,15,9} ,   // August 07
				{74,68,61,53,46,39,32,25,18,12} ,   // August 08
				{74,68,61,54,47,40,34,27,21,16} ,   // August 09
				{75,69,62,55,49,42,36,30,24,19} ,   // August 10
				{75,69,63,57,50,44,38,33,27,23} ,   // August 11
				{75,70,64,58,52,46,41,35,31,27} ,   // August 12
				{75,70,65,59,53,48,43,38,34,31} ,   // August 13
				{76,71,66,60,55,50,45,41,37,34} ,   // August 14
				{76,71,66,61,57,52,48,44,41,38} ,   // August 15
				{76,72,67,63,58,54,50,47,44,42} ,   // August 16
				{76,73,68,64,60,56,53,50,47,45} ,   // August 17
				{76,73,69,65,62,58,55,53,50,49} ,   // August 18
				{77,74,70,67,63,61,58,55,54,52} ,   // August 19
				{77,74,71,68,65,63,61,58,57,55} ,   // August 20
				{77,74,72,69,67,65,63,61,60,59} ,   // August 21
				{77,75,73,71,69,67,65,64,63,62} ,   // August 22
				{77,75,74,72,71,69,68,67,66,65} ,   // August 23
				{77,76,75,73,72,71,70,70,69,68} ,   // August 24
				{77,76,75,75,74,73,73,72,72,71} ,   // August 25
				{77,77,76,76,76,75,75,75,75,75} ,   // August 26
				{77,77,77,77,78,78,78,78,78,78} ,   // August 27
				{77,78,78,79,79,80,80,81,81,81} ,   // August 28
				{77,78,79,80,81,82,83,83,84,84} ,   // August 29
				{77,78,80,82,83,84,85,86,87,88} ,   // August 30
				{77,79,81,83,85,86,88,89,90,91} ,   // August 31
				{77,79,82,85,87,89,90,92,93,94} ,   // September 01
				{78,80,83,86,89,91,93,95,97,98} ,   // September 02
				{78,81,84,87,90,93,96,98,100,101} ,   // September 03
				{78,81,85,89,92,95,98,101,103,105} ,   // September 04
				{78,82,86,90,94,98,101,104,106,108} ,   // September 05
				{79,83,87,92,96,100,104,107,110,112} ,   // September 06
				{79,83,89,93,98,102,106,110,113,115} ,   // September 07
				{79,84,90,95,100,105,109,113,117,119} ,   // September 08
				{80,85,91,97,102,107,112,116,120,123} ,   // September 09
				{81,86,92,98,104,109,114,119,123,127} ,   // September 10
				{81,87,93,99,105,111,117,122,126,130} ,   // September 11
				{82,87,94,101,107,113,119,125,130,134} ,   // September 12
				{82,88,95,102,109,115,121,127,133,137} ,   // September 13
				{83,89,96,103,110,117,123,129,135,140} ,   // September 14
				{83,90,97,104,111,118,125,131,137,143} ,   // September 15
				{84,90,98,105,112,119,126,133,139,145} ,   // September 16
				{85,91,98,106,113,120,127,134,140,146} ,   // September 17
				{85,91,99,106,114,121,128,135,141,147} ,   // September 18
				{86,92,99,107,114,121,128,135,141,147} ,   // September 19
				{86,92,100,107,114,121,128,134,141,146} ,   // September 20
				{86,93,100,107,114,121,127,134,139,145}};   // September 21


        private int[,] SunsetArray = new int[,]{
				{63,57,50,43,35,29,22,15,9,4} ,   // December 21
				{64,58,51,44,37,30,24,17,12,7} ,   // December 22
				{65,59,52,45,38,32,26,19,14,10} ,   // December 23
				{65,59,53,46,40,34,28,22,17,13} ,   // December 24
				{66,60,54,47,41,35,30,25,20,17} ,   // December 25
				{66,61,55,49,43,38,33,28,23,20} ,   // December 26
				{67,62,56,51,45,40,35,31,27,24} ,   // December 27
				{67,63,57,52,47,42,38,34,30,28} ,   // December 28
				{68,64,59,54,49,45,41,37,34,31} ,   // December 29
				{69,64,60,55,51,47,43,40,37,35} ,   // December 30
				{69,65,61,57,53,49,46,43,41,39} ,   // December 31
				{69,66,62,58,55,52,49,46,44,43} ,   // January 01
				{70,67,63,60,57,54,52,50,48,46} ,   // January 02
				{70,67,64,62,59,57,54,53,51,50} ,   // January 03
				{70,68,65,63,61,59,57,55,54,53} ,   // January 04
				{70,69,66,65,63,61,60,59,58,57} ,   // January 05
				{70,69,67,66,65,63,62,62,61,60} ,   // January 06
				{71,70,69,67,67,66,65,65,64,63} ,   // January 07
				{71,70,70,69,69,68,68,67,67,67} ,   // January 08
				{71,71,71,70,70,70,70,70,70,70} ,   // January 09
				{71,71,71,72,72,73,73,73,73,74} ,   // January 10
				{71,72,73,73,74,75,75,76,77,77} ,   // January 11
				{71,72,74,75,76,77,78,79,80,80} ,   // January 12
				{71,73,74,76,78,79,81,82,83,83} ,   // January 13
				{71,73,75,78,79,81,83,85,86,87} ,   // January 14
				{71,74,76,79,81,84,86,87,89,90} ,   // January 15
				{71,74,77,80,83,86,88,90,92,94} ,   // January 16
				{72,75,78,82,85,88,91,93,95,97} ,   // January 17
				{72,75,79,83,87,90,94,96,99,101} ,   // January 18
				{72,76,80,85,89,93,96,99,102,104} ,   // January 19
				{72,77,81,86,90,95,99,102,105,108} ,   // January 20
				{73,77,82,87,92,97,101,105,109,111} ,   // January 21
				{73,78,83,89,94,99,104,108,112,115} ,   // January 22
				{73,78,84,90,96,101,106,111,115,119} ,   // January 23
				{73,79,85,91,97,103,109,114,119,123} ,   // January 24
				{74,79,86,93,99,105,111,117,122,127} ,   // January 25
				{74,80,87,94,101,107,114,120,125,130} ,   // January 26
				{74,81,87,95,102,109,116,122,129,134} ,   // January 27
				{75,81,88,96,103,110,118,125,131,138} ,   // January 28
				{75,81,89,97,104,112,119,127,134,141} ,   // January 29
				{75,82,90,97,105,113,121,129,136,144} ,   // January 30
				{76,82,90,98,106,114,122,130,138,147} ,   // January 31
				{76,82,90,98,106,114,122,131,139,148} ,   // February 01
				{76,83,91,99,106,114,122,131,139,149} ,   // February 02
				{76,83,91,99,107,114,122,131,139,148} ,   // February 03
				{77,83,91,99,106,114,122,130,138,146} ,   // February 04
				{77,83,91,98,106,114,121,129,137,144} ,   // February 05
				{77,83,90,98,105,113,120,127,134,141} ,   // February 06
				{77,83,90,97,105,112,119,126,132,138} ,   // February 07
				{77,82,90,97,103,110,117,123,129,134} ,   // February 08
				{77,82,89,96,102,109,115,121,126,131} ,   // February 09
				{76,82,88,95,101,107,113,118,123,127} ,   // February 10
				{76,81,87,93,99,105,110,115,120,123} ,   // February 11
				{75,81,86,92,98,103,108,113,117,120} ,   // February 12
				{75,80,85,91,96,101,105,109,113,116} ,   // February 13
				{75,79,84,89,94,98,102,106,109,112} ,   // February 14
				{74,78,83,87,92,96,99,103,106,108} ,   // February 15
				{74,77,82,86,90,93,97,100,102,104} ,   // February 16
				{73,76,80,84,87,91,94,96,98,100} ,   // February 17
				{72,75,79,82,85,88,91,93,95,96} ,   // February 18
				{72,74,77,80,83,85,87,89,91,93} ,   // February 19
				{71,73,75,78,80,82,84,86,87,89} ,   // February 20
				{70,72,74,76,78,79,81,82,84,85} ,   // February 21
				{69,71,72,74,75,77,78,79,80,81} ,   // February 22
				{69,70,71,72,73,74,75,75,76,77} ,   // February 23
				{68,68,69,70,70,71,71,72,72,73} ,   // February 24
				{67,67,67,68,68,68,68,69,69,69} ,   // February 25
				{66,66,66,66,65,65,65,65,65,65} ,   // February 26
				{66,65,64,63,63,62,62,62,61,61} ,   // February 27
				{65,64,62,61,61,59,59,58,57,57} ,   // February 28
				{64,63,61,59,58,57,55,55,54,53} ,   // March 01
				{63,62,59,57,55,54,53,51,50,49} ,   // March 02
				{63,61,58,55,53,51,49,48,46,45} ,   // March 03
				{62,59,57,54,51,49,46,45,43,42} ,   // March 04
				{62,58,55,52,49,46,43,41,39,38} ,   // March 05
				{61,58,54,50,47,43,41,38,36,34} ,   // March 06
				{61,57,53,49,45,41,38,35,32,30} ,   // March 07
				{60,56,51,47,43,39,35,32,29,27} ,   // March 08
				{60,55,50,46,41,37,33,29,26,23} ,   // March 09
				{60,55,50,44,39,34,30,26,23,20} ,   // March 10
				{60,55,49,43,38,33,28,23,19,17} ,   // March 11
				{60,54,48,42,36,31,26,21,17,13} ,   // March 12
				{60,54,48,41,35,29,24,19,14,10} ,   // March 13
				{60,54,47,41,34,28,22,17,12,7} ,   // March 14
				{60,54,47,40,34,27,21,15,10,5} ,   // March 15
				{60,54,47,40,33,26,20,14,8,3} ,   // March 16
				{61,54,47,40,33,26,19,13,7,1} ,   // March 17
				{61,55,47,40,33,26,19,12,6,0} ,   // March 18
				{62,55,48,40,33,26,19,12,6,0} ,   // March 19
				{62,56,48,41,34,26,19,13,6,1} ,   // March 20
				{63,56,49,42,34,27,20,14,7,2} ,   // March 21
				{63,57,50,42,35,28,22,15,9,3} ,   // March 22
				{64,58,51,43,37,30,23,17,11,6}};  // March 23




        // These 2 tables give us the low and high Days of the year that each Latitude might vary
        // These are set to provide a 1 day buffer around the latest missmatch from the Actual Formula
        // '-month,+day
        private TitanDateSansYear[,] SunriseEarliest_Dates = new TitanDateSansYear[,]{ 
            { new TitanDateSansYear(5,  21), new TitanDateSansYear(6,  18) },// -11.00 Deg
            { new TitanDateSansYear(5,  25), new TitanDateSansYear(6,  26) },// -6.20 Deg
			{ new TitanDateSansYear(6,  2), new TitanDateSansYear(6,  26) },// -3.80 Deg
			{ new TitanDateSansYear(6,  10), new TitanDateSansYear(6,  22) },// -1.40 Deg
			{ new TitanDateSansYear(6,  10), new TitanDateSansYear(6,  22) },// 0 Deg
            { new TitanDateSansYear(6,  14), new TitanDateSansYear(6,  22) },// +1.40
            { new TitanDateSansYear(6,  14), new TitanDateSansYear(6,  22) },// + 3.80
			{ new TitanDateSansYear(6,  14), new TitanDateSansYear(6,  26) },// +6.20
			{ new TitanDateSansYear(6,  18), new TitanDateSansYear(6,  22) },// +11.00
            { new TitanDateSansYear(6,  18), new TitanDateSansYear(6,  22) } }; // + 20.00


        /// <summary>
        /// Column 0 and column 1 are separate candidate dates. Only the DST branch of
        /// CalculateLatestEarliest uses column 1.
        /// </summary>
        private TitanDateSansYear[,] SunriseLatest_Dates = new TitanDateSansYear[,]{ 
            { new TitanDateSansYear(12,  21), new TitanDateSansYear(2,  6) },// -11.00 Deg
            { new TitanDateSansYear(12,  25), new TitanDateSansYear(1,  21) },// -6.20 Deg
			{ new TitanDateSansYear(12,  2), new TitanDateSansYear(1,  9) },// -3.80 Deg
			{ new TitanDateSansYear(12,  10), new TitanDateSansYear(1,  9) },// -1.40 Deg
			{ new TitanDateSansYear(12,  10), new TitanDateSansYear(1,  5) },// 0 Deg
            { new TitanDateSansYear(12,  14), new TitanDateSansYear(1,  5) },// +1.40
            { new TitanDateSansYear(12,  14), new TitanDateSansYear(1,  1) },// + 3.80
			{ new TitanDateSansYear(12,  14), new TitanDateSansYear(1,  1) },// +6.20
			{ new TitanDateSansYear(12,  18), new TitanDateSansYear(1,  1) },// +11.00
            { new TitanDateSansYear(12,  18), new TitanDateSansYear(1,  1) } }; // + 20.00


        private TitanDateSansYear[,] SunsetEarliest_Dates = new TitanDateSansYear[,]{ 
            { new TitanDateSansYear(11,  5), new TitanDateSansYear(1,  1) },// -11.00 Deg
            { new TitanDateSansYear(11,  21), new TitanDateSansYear(1,  1) },// -6.20 Deg
			{ new TitanDateSansYear(11,  29), new TitanDateSansYear(1,  1) },// -3.80 Deg
			{ new TitanDateSansYear(12,  3), new TitanDateSansYear(1,  1) },// -1.40 Deg
			{ new TitanDateSansYear(12,  7), new TitanDateSansYear(1,  1) },// 0 Deg
            { new TitanDateSansYear(12,  7), new TitanDateSansYear(1,  1) },// +1.40
            { new TitanDateSansYear(12,  11), new TitanDateSansYear(1,  1) },// + 3.80
			{ new TitanDateSansYear(12,  15), new TitanDateSansYear(1,  1) },// +6.20
			{ new TitanDateSansYear(12,  15), new TitanDateSansYear(1,  1) },// +11.00
            { new TitanDateSansYear(12,  15), new TitanDateSansYear(1,  1) } }; // + 20.00

        private TitanDateSansYear[,] SunsetLatest_Dates = new TitanDateSansYear[,]{ 
            { new TitanDateSansYear(6,  30), new TitanDateSansYear(7,  20) },// -11.00 Deg
            { new TitanDateSansYear(6,  22), new TitanDateSansYear(7,  12) },// -6.20 Deg
			{ new TitanDateSansYear(6,  22), new TitanDateSansYear(7,  4) },// -3.80 Deg
			{ new TitanDateSansYear(6,  22), new TitanDateSansYear(6,  30) },// -1.40 Deg
			{ new TitanDateSansYear(6,  26), new TitanDateSansYear(6,  26) },// 0 Deg
            { new TitanDateSansYear(6,  14), new TitanDateSansYear(7,  4) },// +1.40
            { new TitanDateSansYear(6,  14), new TitanDateSansYear(6,  30) },// + 3.80
			{ new TitanDateSansYear(6,  18), new TitanDateSansYear(6,  26) },// +6.20
			{ new TitanDateSansYear(6,  18), new TitanDateSansYear(6,  26) },// +11.00
            { new TitanDateSansYear(6,  22), new TitanDateSansYear(6,  22) } }; // + 20.00
        // Day Index in our table
        // Corresponding Latitude in 0.2 degree increments * 5 (Be sure to Add 14 Degrees and divide by 5 to get the actual Latitude)
        private int[] LatArray = new int[] { 0, 61, 118, 160, 191, 213, 229, 241, 249, 255 };


        /// <summary>
        /// The weight numerator for blending between columns LIndex1 and LIndex2. It is zero when
        /// no blending is needed.
        /// </summary>
        private short LatOffset = 0;     // Desired Latitude - LatArray(LIndex1)
        /// <summary>
        /// Never zero. Every branch in ComputeLatIndexInfo sets it to at least 1, so the divisions
        /// that use it are guarded.
        /// </summary>
        private short LatStep = 1;       // LatArray(LIndex2) - LatArray(LIndex1)




        struct TitanDateSansYear
        {
            public int month;
            public int dayOfMonth;
            public TitanDateSansYear(int month, int dayOfMonth)
            {
                this.month = month;
                this.dayOfMonth = dayOfMonth;
            }
        }

	
// Constructor 
public SolarEventsCalculationEngine(double Latitude, double Longitude, DateTime DSTStart, DateTime DSTEnd, bool DSTEnabled, int TimeZone)
    {

        // Latitude is held as fifths of a degree above 14 degrees, rounded. For example, 40.0
        // becomes (40 - 14) * 5 = 130. LatArray is matched against this scale, so both must change
        // together.
        this.AstroLatitude = (int)Math.Round((Latitude - 14d) * 5d);
        // Longitude is held as half degrees above 50, rounded. For example, 90.0 becomes (90 - 50)
        // * 2 = 80. CalcSolarEvent turns this back into minutes as AstroLongitude * 2 + 200.
        this.AstroLongitude = (int)Math.Round((Longitude - 50d) * 2d);
        this.DSTStart = DSTStart;
        this.DSTEnd = DSTEnd;
        this.TimeZone = TimeZone;
        this.DSTEnabled = DSTEnabled;

        // This must run after AstroLatitude is set. Every later table lookup uses the LIndex1,
        // LIndex2, LatOffset and LatStep it leaves behind.
        ComputeLatIndexInfo();

    }

/// <summary>
/// Returns the event as seconds after local midnight, clamped to 0..86399. Table rows are taken as
/// (DayOfYear - 1) / 4, so each row covers four days. Days between rows are interpolated linearly
/// toward the next row.
/// </summary>
private UInt32 CalcSolarEvent(DateTime targetdate, enmSunDirection sd)
        {
            //USA Version only
            //Calculate the day index of the year (zero based)

            int dif;
            short hLwr, hUpr, nRes;
            byte mRes;
            Int16 dayInYearIndex = (short)(targetdate.DayOfYear - 1);
            //Remainder from Calculating Day in Year Index Divided by 4
            mRes = (byte)(dayInYearIndex % DAY_STEP_SIZE);
            UInt16 res;
            UInt16 dHi;

            //If the Remainder isn't 0 then get the 2 Consective Known Values
            if (mRes != 0) // mRes IsNot 0
            {
                hLwr = (short)(dayInYearIndex / DAY_STEP_SIZE);
                hUpr = (short)(hLwr + 1);
                // Load res by Performing an inverse search in the Table on the Dawn or Dusk Set
                res = Convert.ToUInt16(Latitude2SolarEventTime(sd, hLwr));
                // Load dHi by Performing an Inverse Search in the Table on the next set
                dHi = Convert.ToUInt16(Latitude2SolarEventTime(sd, hUpr));
                // Multiply the difference by the remainder then add back to dLo to get the value representing the sun time
                dHi = Convert.ToUInt16(mRes * (dHi - res) / DAY_STEP_SIZE + res);
            } // mRes IsNot 0
            else // Whole number result Just Calc Time
            {
                // Load hLwr by Performing an inverse search in the Table on the Dawn or Dusk Set
                hLwr = (short)(dayInYearIndex / DAY_STEP_SIZE);
                dHi = Convert.ToUInt16(Latitude2SolarEventTime(sd, hLwr));
            }

            //Now Calculate the solar event in SECONDS by Either ADDING to the Dawn Base or SUBTRACTING from the Dusk Base Time(Both arrive at 19:05:03) 
            dHi = Convert.ToUInt16(dHi * 16 + (sd == enmSunDirection.Sunrise ? SUNRISE_BASE : SUNSET_BASE));
            // CT2XXX Times are SDT so we want to move closer to 6 o'clock Sunset and further away from 6 o'clock Sunrise
            if (TimeZone == 1) dHi = (ushort)(dHi - 128);
            // Convert to Solar Seconds 
            dif = dHi * 3600 / 256;
            // Adjust for Local Time Zone
            dif -= ((TimeZone - 1 + 3) * 3600) - (AstroLongitude * 2 + 200) * 60;
            // Adjust for DST if Applicable
            if (DSTEnabled == true && InDST(targetdate) == true) dif = dif + 3600;
            // Finesse Zero Hour Bleed Over
            if (dif < 0) dif = 0;
            // Finesse 23 hour 59 min 59 sec Bleed Over
            if (dif > 86399) dif = 86399;

            return ((uint)dif);
    }
        /// <summary>
        /// Returns sunrise and sunset on the date of currentDate. If any step throws, the affected
        /// field keeps its default: 00:00:00 for sunrise or 23:59:59 for sunset. The exception is
        /// only written to Debug output.
        /// </summary>
        public CalculateDawnDuskResult CalculateDawnDusk(DateTime currentDate)
{

    CalculateDawnDuskResult results = new CalculateDawnDuskResult()
    {
        Sunrise = new DateTime(currentDate.Year, currentDate.Month, currentDate.Day, 0, 0, 0),
        Sunset = new DateTime(currentDate.Year, currentDate.Month, currentDate.Day, 23, 59, 59)
    };

    try
    {
        var sunRiseTotalSeconds = CalcSolarEvent(currentDate, enmSunDirection.Sunrise);
        // Splits the seconds value into h:m:s. For example, 26156 s gives 435 minutes, which is 7
        // h 15 m, plus 56 s.
        var totalMinutes = sunRiseTotalSeconds / 60;
        var hoursInt = (int)(totalMinutes / 60);
        var minutesInt = (int)(totalMinutes % 60);
        var seconds = (int)(sunRiseTotalSeconds % 60);
        results.Sunrise = new DateTime(currentDate.Year, currentDate.Month, currentDate.Day, hoursInt, minutesInt, seconds);

        var sunSetTotalSeconds = CalcSolarEvent(currentDate, enmSunDirection.Sunset);
        totalMinutes = sunSetTotalSeconds / 60;
        hoursInt = (int)(totalMinutes / 60);
        minutesInt = (int)(totalMinutes % 60);
        seconds = (int)(sunSetTotalSeconds % 60);
        results.Sunset = new DateTime(currentDate.Year, currentDate.Month, currentDate.Day, hoursInt, minutesInt, seconds);
    }
    catch (Exception ex)
    {
        Debug.WriteLine(ex.ToString());
    }

    return results;
}

/// <summary>
/// Finds the year's earliest and latest sunrise and sunset. Each result is the candidate date plus
/// its event seconds. On an exception the remaining fields keep the Jan 1 sentinels set by
/// CalculateLatestEarliestResult.
/// </summary>
public CalculateLatestEarliestResult CalculateLatestEarliest(int theYear)
{
    CalculateLatestEarliestResult results = new CalculateLatestEarliestResult(theYear);

    try
    {
        // With DST, clock time jumps by an hour at the start and end dates. The days on either
        // side of each switch become extra candidates alongside the table inflection dates. The
        // branch is used only when the start precedes the end.
        if (this.DSTEnabled && this.DSTStart < this.DSTEnd)
        {
            // Each DST switch is bracketed by the day before it and the switch day itself. The
            // later code picks the side that gives an earlier or later clock time.
            var preDSTDawnSec = CalcSolarEvent(this.DSTStart.AddDays(-1), enmSunDirection.Sunrise);   // DST_START 2:00am  -1 day
            var postDSTDawnSec = CalcSolarEvent(this.DSTStart, enmSunDirection.Sunrise);      // DST_START 2:00am on same day
            var preDSTEndDawnSec = CalcSolarEvent(this.DSTEnd.AddDays(-1), enmSunDirection.Sunrise);    // should be 2:00am, last day of DST
            var postDSTEndDawnSec = CalcSolarEvent(DSTEnd, enmSunDirection.Sunrise);   // should be 3:00am, last day of DST
            var preDSTDuskSec = CalcSolarEvent(this.DSTStart.AddDays(-1), enmSunDirection.Sunset);         // DST_START 2:00am  -1 day
            var postDSTDuskSec = CalcSolarEvent(this.DSTStart, enmSunDirection.Sunset);           // DST_START 2:00am on same day
            var preDSTEndDuskSec = CalcSolarEvent(this.DSTEnd.AddDays(-1), enmSunDirection.Sunset);    // should be 2:00am, last day of DST
            var postDSTEndDuskSec = CalcSolarEvent(this.DSTEnd, enmSunDirection.Sunset);   // should be 3:00am, last day of DST

            var dateTime = this.Latitude2InflectionDate(enmSunDirection.Sunrise, enmInflectionPolarity.Earliest, 0, theYear);        // format d/m/yyyy
            var azStSecs = CalcSolarEvent(dateTime, enmSunDirection.Sunrise);

            var arrSecs = new uint[4];
            arrSecs[0] = azStSecs;
            arrSecs[1] = preDSTDawnSec;
            arrSecs[2] = postDSTEndDawnSec;

            var arrDt = new DateTime[4];
            arrDt[0] = dateTime;
            arrDt[1] = this.DSTStart.AddDays(-1);
            arrDt[2] = this.DSTEnd;

            // minimum3_ssm reads only the first three slots. arrSecs[3] is not set yet at this
            // point.
            var lowIndex = minimum3_ssm(arrSecs);
            results.EarliestSunrise = arrDt[lowIndex].AddSeconds(arrSecs[lowIndex]);

            dateTime = this.Latitude2InflectionDate(enmSunDirection.Sunrise, enmInflectionPolarity.Latest, 0, theYear);        // format d/m/yyyy
            var dateTime2 = this.Latitude2InflectionDate(enmSunDirection.Sunrise, enmInflectionPolarity.Latest, 1, theYear);        // format d/m/yyyy

            var secs1 = CalcSolarEvent(dateTime, enmSunDirection.Sunrise);
            var secs2 = CalcSolarEvent(dateTime2, enmSunDirection.Sunrise);

            arrSecs[0] = secs1;
            arrSecs[1] = secs2;
            arrSecs[2] = postDSTDawnSec;
            arrSecs[3] = preDSTEndDawnSec;

            arrDt[0] = dateTime;
            arrDt[1] = dateTime2;
            arrDt[2] = this.DSTStart;
            arrDt[3] = this.DSTEnd.AddDays(-1);

            // All four slots are filled here, so the four-way maximum is used.
            var hiIndex = maximum4_ssm(arrSecs);
            var theValue = arrDt[hiIndex];
            results.LatestSunrise = theValue.AddSeconds(arrSecs[hiIndex]);

            //Earliest Sunset
            dateTime = this.Latitude2InflectionDate(enmSunDirection.Sunset, enmInflectionPolarity.Earliest, 0, theYear);        // format d/m/yyyy
            dateTime2 = this.Latitude2InflectionDate(enmSunDirection.Sunset, enmInflectionPolarity.Earliest, 1, theYear);        // format d/m/yyyy

            secs1 = CalcSolarEvent(dateTime, enmSunDirection.Sunset);
            secs2 = CalcSolarEvent(dateTime2, enmSunDirection.Sunset);

            arrSecs[0] = secs1;
            arrSecs[1] = secs2;
            arrSecs[2] = preDSTDuskSec;
            arrSecs[3] = postDSTEndDuskSec;

            arrDt[0] = dateTime;
            arrDt[1] = dateTime2;
            arrDt[2] = this.DSTStart.AddDays(-1);
            arrDt[3] = this.DSTEnd;

            // Slot 3 holds postDSTEndDuskSec and slot 1 holds the second inflection date, so all
            // four candidates count.
            lowIndex = minimum4_ssm(arrSecs);
            theValue = arrDt[lowIndex];
            results.EarliestSunset = theValue.AddSeconds(arrSecs[lowIndex]);

            //Latest Sunset 
            dateTime = this.Latitude2InflectionDate(enmSunDirection.Sunset, enmInflectionPolarity.Latest, 0, theYear);        // format d/m/yyyy
            var dtAzzSunset = CalcSolarEvent(dateTime, enmSunDirection.Sunset);
            arrSecs[0] = dtAzzSunset;
            arrSecs[1] = postDSTDuskSec;
            arrSecs[2] = preDSTEndDuskSec;

            arrDt[0] = dateTime;
            arrDt[1] = this.DSTStart;
            arrDt[2] = this.DSTEnd.AddDays(-1);

            // maximum3_ssm ignores arrSecs[3]. That slot still holds the earliest-sunset value
            // from the previous step.
            hiIndex = maximum3_ssm(arrSecs);
            theValue = arrDt[ hiIndex];
            results.LatestSunset = theValue.AddSeconds(arrSecs[ hiIndex]);
        }
        else
        {
            //Earliest Sunrise
            var dateTime = this.Latitude2InflectionDate(enmSunDirection.Sunrise, enmInflectionPolarity.Earliest, 0, theYear);        // format d/m/yyyy
            results.EarliestSunrise = dateTime.AddSeconds(CalcSolarEvent(dateTime, enmSunDirection.Sunrise));
            //Latest Sunrise
            dateTime = this.Latitude2InflectionDate(enmSunDirection.Sunrise, enmInflectionPolarity.Latest, 0, theYear);        // format d/m/yyyy
            results.LatestSunrise = dateTime.AddSeconds(CalcSolarEvent(dateTime, enmSunDirection.Sunrise));
            //Earliest Sunset
            dateTime = this.Latitude2InflectionDate(enmSunDirection.Sunset, enmInflectionPolarity.Earliest, 0, theYear);        // format d/m/yyyy
            results.EarliestSunset = dateTime.AddSeconds(CalcSolarEvent(dateTime, enmSunDirection.Sunset));
            //Latest Sunset 
            dateTime = this.Latitude2InflectionDate(enmSunDirection.Sunset, enmInflectionPolarity.Latest, 0, theYear);        // format d/m/yyyy
            results.LatestSunset = dateTime.AddSeconds(CalcSolarEvent(dateTime, enmSunDirection.Sunset));
        }
    } catch (Exception ex)
    {
                Debug.WriteLine(ex.ToString());
            }

        return results;
		
    }
    //############### Calc Routines ###############


    public class CalculateDawnDuskResult
{
public override string ToString()
{
    return "Sunrise: "+ Sunrise.ToString("MM.dd.yyyy. HH:mm") + ", Sunset: " + Sunset.ToString("MM.dd.yyyy. HH:mm");
}
public DateTime Sunrise;
        public DateTime Sunset;
    }
/// <summary>
/// Fields start at sentinels so that any real time replaces them. Earliest values begin at 23:59:59
/// on Jan 1, and latest values begin at 00:00:00 on Jan 1.
/// </summary>
public class CalculateLatestEarliestResult
{
/// <summary>
/// The private parameterless constructor forces callers to supply the year that the sentinels use.
/// </summary>
private CalculateLatestEarliestResult()
{
}
public CalculateLatestEarliestResult(int forYear)
{
    this.EarliestSunrise = new DateTime(forYear, 1, 1, 23, 59, 59);
    this.LatestSunrise = new DateTime(forYear, 1, 1, 0, 0, 0);
    this.EarliestSunset = new DateTime(forYear, 1, 1, 23, 59, 59);
    this.LatestSunset = new DateTime(forYear, 1, 1, 0, 0, 0);
}
public DateTime LatestSunrise;
        public DateTime EarliestSunset;
        public DateTime EarliestSunrise;
        public DateTime LatestSunset;
    }
    /// <summary>
    /// Finds the two LatArray entries that bracket AstroLatitude, together with the fraction
    /// between them. LatOffset / LatStep is the interpolation weight. For example, 130 falls
    /// between 118 (index 2) and 160 (index 3), which gives offset 12 and step 42.
    /// </summary>
    private void ComputeLatIndexInfo()
    {
        var index = 0;

        // Short circuit the search in case result is out of bounds
        if (AstroLatitude < LatArray[0])
        {
            // set indices to lowest point
            this.LIndex1 = LIndex2 = 0;

            this.LatOffset = 0;// set to zero to give us a match tn lower point
            this.LatStep = 1;   // unity will then still keep div by zero handled
        }
        else if (AstroLatitude > LatArray[9])
        {
            // set indices to highest point
            this.LIndex1 = LIndex2 = 9;

            this.LatOffset = 0;// set to zero to give us a match in the high band
            this.LatStep = 1;   // unity will then still keep div by zero handled
        }
        else
        {
            // Cycle through the array searching for your target location
            for (; index < MAX_LATITUDE_INDEX; index++)
            {
                if (AstroLatitude == LatArray[index])
                {
                    // you found the perfect Latitude
                    this.LIndex1 = index;
                    this.LIndex2 = index;

                    this.LatOffset = 0;// set to zero to give us an exact match
                    this.LatStep = 1;   // unity will then still keep div by zero handled
                    break;
                }
                else if (AstroLatitude < LatArray[index])
                {
                    // Found you in the first bin
                    this.LIndex1 = index - 1;
                    this.LIndex2 = index;

                    // LatOffset stays below LatStep, so interpolated values stay between the two
                    // bracketing columns.
                    this.LatOffset = (short)(AstroLatitude - this.LatArray[this.LIndex1]);
                    this.LatStep = (short)(this.LatArray[this.LIndex2] - this.LatArray[this.LIndex1]);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Returns the table value for one row, blended between columns LIndex1 and LIndex2. If the
    /// lookup throws, the error is logged and 0 is returned.
    /// </summary>
    private int Latitude2SolarEventTime(enmSunDirection sd, int dayIndex)
    {
        //Interpolate the differential between the 2 Stored Latitudes
        int[,] useArray = sd == enmSunDirection.Sunrise ? this.SunriseArray : this.SunsetArray;

        int returnValue = 0;
        try
        {
            var dLowBand = useArray[dayIndex, this.LIndex1];
            var dHighBand = useArray[dayIndex, this.LIndex2];

            // Integer arithmetic truncates toward zero. For example, low 100, high 107, offset 12
            // and step 42 give 100 + 12 * 7 / 42 = 102.
            returnValue = dLowBand + this.LatOffset * (dHighBand - dLowBand) / this.LatStep;
        }
        catch (Exception ex)
        {
            _log.Error(ex.ToString());
        }

        return returnValue;
    }
    /// <summary>
    /// Returns the date, without time, of a table inflection point for the given year. The date is
    /// interpolated between the two bracketing latitude rows. index selects column 0 or 1, and any
    /// nonzero value is treated as 1.
    /// </summary>
    private DateTime Latitude2InflectionDate(enmSunDirection sd, enmInflectionPolarity sai, int index, int theYear)
    {
        // Keeps the column index inside the two-column tables.
        index = index == 0 ? 0 : 1;
        TitanDateSansYear[,] useArray;
        if (sd == enmSunDirection.Sunrise && sai == enmInflectionPolarity.Earliest)
            useArray = this.SunriseEarliest_Dates;
        else if (sd == enmSunDirection.Sunrise && sai == enmInflectionPolarity.Latest)
            useArray = this.SunriseLatest_Dates;
        else if (sd == enmSunDirection.Sunset && sai == enmInflectionPolarity.Earliest)
            useArray = this.SunsetEarliest_Dates;
        else
            useArray = this.SunsetLatest_Dates;



        //Interpolate the differential between the 2 Stored Latitudes
        var d1Sansyear = useArray[this.LIndex1, index];
        var d2Sansyear = useArray[this.LIndex2, index];

        var d1 = new DateTime(theYear, d1Sansyear.month, d1Sansyear.dayOfMonth);
        var d2 = new DateTime(theYear, d2Sansyear.month, d2Sansyear.dayOfMonth);

        // Interpolates in ticks, so the result can land between the two table dates. For example,
        // Dec 2 and Dec 10 with weight 12/42 give about Dec 4.
        DateTime returnValue = new DateTime(d1.Ticks + (this.LatOffset * (d2.Ticks - d1.Ticks)) / this.LatStep);
        // Drops the time of day, so CalcSolarEvent and the AddSeconds callers work from midnight.
        return new DateTime(returnValue.Year, returnValue.Month, returnValue.Day);
    }
//' InDST
	//' Defines if the datetime argument is inside DST,
	//'  Parameters
	//'  theDate
	//'
	//'  Returns:
	//'  a Boolean type containing if datetime is on DST or not
	//
	private bool InDST(DateTime theDate)
	{
		// if datetime is before the start, is not dst
		if (theDate < DSTStart)
			return false;
		// if datetime is after the end, is not dst
		else if (theDate >= DSTEnd)
			return false;
		else
			return true;
	}
    /// <summary>
    /// Returns the index of the smallest of x[0..2]. Because the comparison is strict, a tie picks
    /// the later index.
    /// </summary>
    private UInt32 minimum3_ssm(UInt32[] x)
    {
        UInt32 r = 0;
        r = (UInt32)(x[0] < x[1] ? 0 : 1);
        r = (UInt32)(x[(int)r] < x[2] ? (int)r : 2);
        return r;
    }
    /// <summary>
    /// Same as minimum3_ssm, but also includes x[3].
    /// </summary>
    private UInt32 minimum4_ssm(UInt32[] x)
    {
        UInt32 r = 0;
        r = (UInt32)(x[0] < x[1] ? 0 : 1);
        r = (UInt32)(x[(int)r] < x[2] ? (int)r : 2);
        r = (UInt32)(x[(int)r] < x[3] ? (int)r : 3);
        return r;
    }
    /// <summary>
    /// Returns the index of the largest of x[0..2]. A tie picks the later index.
    /// </summary>
    private UInt32 maximum3_ssm(UInt32[] x)
    {
        UInt32 r = 0;
        r = (UInt32)(x[0] > x[1] ? 0 : 1);
        r = (UInt32)(x[(int)r] > x[2] ? (int)r : 2);
        return r;
    }
    /// <summary>
    /// Same as maximum3_ssm, but also includes x[3].
    /// </summary>
    private UInt32 maximum4_ssm(UInt32[] x)
    {
        UInt32 r = 0;
        r = (UInt32)(x[0] > x[1] ? 0 : 1);
        r = (UInt32)(x[(int)r] > x[2] ? (int)r : 2);
        r = (UInt32)(x[(int)r] > x[3] ? (int)r : 3);
        return r;
    }


}

}
