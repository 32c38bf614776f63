/*
 * Builds a fixed table of 67 regions the first time it is read: 53 labelled "USA States", 13
 * labelled "Canada" and one labelled "Mexico". Each region carries a State name, the N, S, E, W,
 * QuadrantList and TimeZone numbers, and its own list of reference points, each point tagged with
 * an enmStateSection and a latitude and longitude. The static Location getter checks the private
 * _Location field. When the field is null, the getter fills a new list one region at a time and
 * keeps it there. Later reads return that same list object, so any change a caller makes through
 * it is seen by every later reader.
 */
using System.Collections.Generic;
using GalbeLor.Models.Structures;
using GalbeLor.Models.Enums;

namespace GalbeLor.Models.Constants
{
    /// <summary>
    /// Holds no instance state. Its only members are the static Location property and its static
    /// backing field, so callers reach the table as GeographyLocation.Location without creating an
    /// object.
    /// </summary>
    public class GeographyLocation
    {

        /// <summary>
        /// Returns the shared region table. The first read builds it, and later reads skip the
        /// whole block below and cost only a null check. Entries come back in the order they are
        /// added here, so index 0 is Alabama and the last index, 66, is the Mexico entry. A lookup
        /// by State name must use the exact strings given here, such as "N. Carolina" or "NFLND
        /// Labrador".
        /// </summary>
        public static List<TelnoniaLocation> Location
        {
            get
            {
                // Nothing in this class sets _Location back to null. The build therefore runs on
                // the first read, and every read after that takes the short path straight to the
                // return.
                if (_Location == null)
                {
                    // Regions are appended in the order the blocks below appear. Each block first
                    // fills a section list and then adds exactly one TelnoniaLocation.
                    _Location = new List<TelnoniaLocation>();
                    // stateLongLat is a working variable reused for every region. Each later block
                    // assigns it a brand-new list before adding points, so a list handed to one
                    // region is never written to again once that region is added. If a block
                    // skipped the new list, its points would pile onto the previous region's list.
                    List<structStateLatLong> stateLongLat = new List<structStateLatLong>();
                    // In every region the C point is added first. C's latitude is shared by the W
                    // and E points, and its longitude is shared by the N and S points. For
                    // Alabama, C is 32.4, 86.5. W at (32.4, 88) and E at (32.4, 85.5) keep that
                    // latitude, and N at (34.2, 86.5) and S at (31, 86.5) keep that longitude.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 32.4, Longitude = 86.5 });
                    // Longitudes are stored as positive numbers that grow toward the west. In
                    // every region the NW, W and SW points have a larger longitude than the NE, E
                    // and SE points. Alabama's west column sits at 88 and its east column at 85.5,
                    // a span of 2.5 degrees. Points in one row share a latitude; here NW, N and NE
                    // all use 34.2.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 34.2, Longitude = 88 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 34.2, Longitude = 86.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 34.2, Longitude = 85.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 32.4, Longitude = 88 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 32.4, Longitude = 85.5 });
                    // The south row of the grid shares one latitude as well. Alabama's SW, S and
                    // SE points all sit at 31, which is 1.4 degrees below C, while the north row
                    // is 1.8 above it. Rows need not be evenly spaced around C.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 31, Longitude = 88 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 31, Longitude = 86.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 31, Longitude = 85.5 });
                    // Alabama lists all nine sections. Across the table, regions with the same set
                    // of sections carry the same QuadrantList value: every region listing all nine
                    // has 255, as here, and every region listing only C has 0. In every entry N is
                    // at least S and W is at least E; Alabama's pairs are 101 over 85 and 76 over
                    // 71.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Alabama", N = 101, S = 85, E = 71, W = 76, QuadrantList = 255, TimeZone = 3, stateLongLat = stateLongLat });

                    // Alaska lists seven sections, leaving out NE and S. A section that does not
                    // apply is simply not added, so a search of this list for a missing section
                    // finds nothing, and the caller has to handle that absence.
                    stateLongLat = new List<structStateLatLong>();
                    // Alaska's rows sit 4.8 degrees above and 4.4 below C (62.6 and 53.4 around
                    // 57.8). Alabama's are 1.8 and 1.4, so the spacing is chosen for each region
                    // and is not a fixed step.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 57.8, Longitude = 154 });
                    // The value 170.5, used by Alaska's NW, W and SW points, is the largest
                    // longitude in the table. The east column at 138 gives a west-to-east span of
                    // 32.5 degrees.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 62.6, Longitude = 170.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 62.6, Longitude = 154 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 57.8, Longitude = 170.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 57.8, Longitude = 138 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 53.4, Longitude = 170.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 53.4, Longitude = 138 });
                    // Alaska's W value of 241 is the largest W among all entries. Its QuadrantList
                    // of 221 appears nowhere else, just as no other region lists exactly this set
                    // of seven sections. Its TimeZone of 6 is also used by no other entry.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Alaska", N = 243, S = 197, E = 176, W = 241, QuadrantList = 221, TimeZone = 6, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Arizona's grid is close to even. The rows are 2 degrees above C and 1.8
                    // below it (36 and 32.2 around 34), and the columns are 2 degrees on either
                    // side of 112.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 34, Longitude = 112 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 36, Longitude = 114 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 36, Longitude = 112 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 36, Longitude = 110 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 34, Longitude = 114 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 34, Longitude = 110 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 32.2, Longitude = 114 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 32.2, Longitude = 112 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 32.2, Longitude = 110 });
                    // Arizona has all nine sections and so carries 255, like Alabama. Its N and S
                    // pair, 110 and 91, is the same pair that New Mexico uses further down.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Arizona", N = 110, S = 91, E = 120, W = 128, QuadrantList = 255, TimeZone = 4, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Arkansas adds every section except SE. Its columns are uneven: 2 degrees
                    // west of C at 94 and 1.5 degrees east at 90.5. Its rows are 1.2 degrees each
                    // side of 34.8.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 34.8, Longitude = 92 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 36, Longitude = 94 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 36, Longitude = 92 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 36, Longitude = 90.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 34.8, Longitude = 94 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 34.8, Longitude = 90.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 33.6, Longitude = 94 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 33.6, Longitude = 92 });
                    // Arkansas, Indiana and Ohio each list every section but SE, and all three
                    // carry QuadrantList 254. This keeps the match between a section set and its
                    // QuadrantList value that holds throughout the table.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Arkansas", N = 110, S = 98, E = 81, W = 88, QuadrantList = 254, TimeZone = 3, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // California lists only C, NW, N, W, S and SE. With no NE, E or SW point, the
                    // east column appears only at the SE corner (34.2, 115.5), 3 degrees east of
                    // C.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 37.2, Longitude = 118.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 40.4, Longitude = 122.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 40.4, Longitude = 118.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 37.2, Longitude = 122.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 34.2, Longitude = 118.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 34.2, Longitude = 115.5 });
                    // California's QuadrantList of 211 is shared by Maryland and British Columbia.
                    // Both of those regions list the same six sections: C, NW, N, W, S and SE.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "California", N = 132, S = 101, E = 131, W = 145, QuadrantList = 211, TimeZone = 5, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Colorado's nine points form an even grid: 1.4 degrees north and south of 39,
                    // and 2.5 degrees on either side of 105.5.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 39, Longitude = 105.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 40.4, Longitude = 108 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 40.4, Longitude = 105.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 40.4, Longitude = 103 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 39, Longitude = 108 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 39, Longitude = 103 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 37.6, Longitude = 108 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 37.6, Longitude = 105.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 37.6, Longitude = 103 });
                    // Colorado has the full nine-section set and so carries 255. Its N and S
                    // values, 132 and 118, keep N above S as every entry does.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Colorado", N = 132, S = 118, E = 106, W = 116, QuadrantList = 255, TimeZone = 4, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Connecticut has the tightest grid of any nine-point region. Its rows are
                    // only 0.4 degrees above C and 0.2 below, and its columns are 1 degree west
                    // and 0.5 east of 72.5.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 41.4, Longitude = 72.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 41.8, Longitude = 73.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 41.8, Longitude = 72.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 41.8, Longitude = 72 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 41.4, Longitude = 73.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 41.4, Longitude = 72 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 41.2, Longitude = 73.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 41.2, Longitude = 72.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 41.2, Longitude = 72 });
                    // Connecticut carries 255 for its nine sections. Its N and S values, 139 and
                    // 136, differ by 3, and its W and E values, 47 and 44, also differ by 3.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Connecticut", N = 139, S = 136, E = 44, W = 47, QuadrantList = 255, TimeZone = 2, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // DC gets a one-point list that holds only C. Searching it for any other
                    // section finds nothing.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 38.8, Longitude = 77 });
                    // DC is the only entry whose N equals S (125) and whose E equals W (54). The
                    // rule "N at least S, W at least E" therefore allows equality. Like Delaware,
                    // Rhode Island and the Virgin Islands, which also hold only C, it carries
                    // QuadrantList 0.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "DC", N = 125, S = 125, E = 54, W = 54, QuadrantList = 0, TimeZone = 2, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Delaware is also given only its C point. The block still creates a new list
                    // rather than reuse DC's, so the two regions never share one list object.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 39, Longitude = 75.5 });
                    // Delaware's E and W values differ by one (50 and 51), and its N and S values
                    // by five. Its C-only list again pairs with QuadrantList 0.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Delaware", N = 128, S = 123, E = 50, W = 51, QuadrantList = 0, TimeZone = 2, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Florida lists C, NW, N and S. Its NW point lies 6 degrees west of C (86.5
                    // against 80.5), while its rows are only 1.2 degrees from C on each side, so
                    // this grid is far from square.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 26.8, Longitude = 80.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 28, Longitude = 86.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 28, Longitude = 80.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 25.6, Longitude = 80.5 });
                    // Florida's QuadrantList of 194 appears nowhere else in the table, and no
                    // other region lists exactly C, NW, N and S.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Florida", N = 70, S = 58, E = 50, W = 73, QuadrantList = 194, TimeZone = 2, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Georgia lists every section except NE. Its columns are 1.5 degrees on each
                    // side of 83.5, and its rows are 1.6 degrees above and 1.4 below 31.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 31, Longitude = 83.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 32.6, Longitude = 85 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 32.6, Longitude = 83.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 31, Longitude = 85 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 31, Longitude = 82 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 29.6, Longitude = 85 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 29.6, Longitude = 83.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 29.6, Longitude = 82 });
                    // Georgia, Missouri and Quebec each leave out only NE, and each carries
                    // QuadrantList 223.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Georgia", N = 93, S = 78, E = 64, W = 70, QuadrantList = 223, TimeZone = 2, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Hawaii holds C plus two opposite corners, NW and SE. It has no N, S, E or W
                    // point, so the corners are its only points away from C.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 20.4, Longitude = 157 });
                    // NW at (21.6, 159.5) and SE at (19.4, 155.5) bracket C at 20.4, 157. One
                    // corner is 1.2 degrees north and 2.5 degrees west of C; the other is 1 degree
                    // south and 1.5 degrees east.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 21.6, Longitude = 159.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 19.4, Longitude = 155.5 });
                    // Hawaii's TimeZone of 7 is the highest in the table, and its QuadrantList of
                    // 129 is used by no other entry.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Hawaii", N = 38, S = 27, E = 211, W = 219, QuadrantList = 129, TimeZone = 7, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Idaho has no N, NE or E point. Its east column appears only at SE (43.2,
                    // 112), and its north row only at NW (47.8, 116).
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 45.4, Longitude = 114 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 47.8, Longitude = 116 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 45.4, Longitude = 116 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 43.2, Longitude = 116 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 43.2, Longitude = 114 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 43.2, Longitude = 112 });
                    // Idaho's QuadrantList of 151 is shared with the Yukon Territory entry, which
                    // lists the same six sections: C, NW, W, SW, S and SE.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Idaho", N = 169, S = 146, E = 124, W = 132, QuadrantList = 151, TimeZone = 5, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Illinois lists C, N, NE, W, E and S, leaving out NW, SW and SE. Its rows are
                    // 1.8 degrees on each side of 39.8, and its columns are 1.5 degrees on each
                    // side of 89.5.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 39.8, Longitude = 89.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 41.6, Longitude = 89.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 41.6, Longitude = 88 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 39.8, Longitude = 91 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 39.8, Longitude = 88 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 38, Longitude = 89.5 });
                    // Illinois's QuadrantList of 122 appears only here, and so does its set of six
                    // sections.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Illinois", N = 138, S = 120, E = 76, W = 82, QuadrantList = 122, TimeZone = 3, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Indiana's columns sit 1.5 degrees west and only 0.5 degrees east of C (87.5
                    // and 85.5 around 86), and it has no SE corner.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 39.8, Longitude = 86 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 41.2, Longitude = 87.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 41.2, Longitude = 86 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 41.2, Longitude = 85.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 39.8, Longitude = 87.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 39.8, Longitude = 85.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 38.6, Longitude = 87.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 38.6, Longitude = 86 });
                    // Indiana has the same eight sections as Arkansas and Ohio, with SE absent,
                    // and the same QuadrantList of 254.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Indiana", N = 136, S = 123, E = 71, W = 75, QuadrantList = 254, TimeZone = 2, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Iowa's nine points use rows 1.2 degrees above and 0.8 below 41.8, and
                    // columns 2.5 degrees west and 2 degrees east of 93.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 41.8, Longitude = 93 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 43, Longitude = 95.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 43, Longitude = 93 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 43, Longitude = 91 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 41.8, Longitude = 95.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 41.8, Longitude = 91 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 41, Longitude = 95.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 41, Longitude = 93 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 41, Longitude = 91 });
                    // Iowa has the full set and so carries 255. Its W and E values are 91 and 82.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Iowa", N = 145, S = 135, E = 82, W = 91, QuadrantList = 255, TimeZone = 3, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Kansas sits 1.2 degrees north of C and 1 degree south, and 2.5 degrees
                    // either way in longitude, around 38.4, 98.5.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 38.4, Longitude = 98.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 39.6, Longitude = 101 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 39.6, Longitude = 98.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 39.6, Longitude = 96 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 38.4, Longitude = 101 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 38.4, Longitude = 96 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 37.4, Longitude = 101 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 37.4, Longitude = 98.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 37.4, Longitude = 96 });
                    // Kansas is another full nine-section region with 255. Its E value of 92 is
                    // the same as Oklahoma's and Texas's.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Kansas", N = 128, S = 117, E = 92, W = 102, QuadrantList = 255, TimeZone = 3, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Kentucky lists C, N, NE, W, E, SW and S. Its south row is only 0.6 degrees
                    // below C (37 against 37.6), while its columns spread 2.5 degrees each way.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 37.6, Longitude = 85.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 38.6, Longitude = 85.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 38.6, Longitude = 83 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 37.6, Longitude = 88 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 37.6, Longitude = 83 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 37, Longitude = 88 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 37, Longitude = 85.5 });
                    // Kentucky and Maine list the same seven sections, and both carry QuadrantList
                    // 126.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Kentucky", N = 123, S = 115, E = 66, W = 76, QuadrantList = 126, TimeZone = 2, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Louisiana leaves out NE and E, so its only point in the east column is SE
                    // (29.8, 90). Its rows are 1.4 degrees above and 1.2 below 31.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 31, Longitude = 91.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 32.4, Longitude = 93 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 32.4, Longitude = 91.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 31, Longitude = 93 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 29.8, Longitude = 93 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 29.8, Longitude = 91.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 29.8, Longitude = 90 });
                    // Louisiana's QuadrantList of 215 is used by no other entry, and neither is
                    // its seven-section set.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Louisiana", N = 92, S = 79, E = 80, W = 86, QuadrantList = 215, TimeZone = 3, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Maine's points run from N at 46.8 to S at 43.8, which is 1.6 and 1.4 degrees
                    // around C at 45.2. Its west column is 2 degrees out from C and its east
                    // column 1 degree.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 45.2, Longitude = 68.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 46.8, Longitude = 68.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 46.8, Longitude = 67.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 45.2, Longitude = 70.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 45.2, Longitude = 67.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 43.8, Longitude = 70.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 43.8, Longitude = 68.5 });
                    // Maine's E value of 35 is lower than every other US entry's except Puerto
                    // Rico (31) and the Virgin Islands (29).
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Maine", N = 164, S = 149, E = 35, W = 41, QuadrantList = 126, TimeZone = 2, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Maryland's rows are lopsided: 0.8 degrees north of 38.6 but only 0.4 south.
                    // Its SE corner sits just 0.5 degrees east of C.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 38.6, Longitude = 76 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 39.4, Longitude = 77.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 39.4, Longitude = 76 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 38.6, Longitude = 77.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 38.2, Longitude = 76 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 38.2, Longitude = 75.5 });
                    // Maryland shares its section set and its QuadrantList of 211 with California
                    // and British Columbia.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Maryland", N = 127, S = 121, E = 51, W = 55, QuadrantList = 211, TimeZone = 2, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Massachusetts has C, W, E and SE only. The SE corner shares E's longitude of
                    // 70.5 and lies 0.4 degrees south of it.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 41.8, Longitude = 71.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 41.8, Longitude = 73 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 41.8, Longitude = 70.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 41.4, Longitude = 70.5 });
                    // Massachusetts's QuadrantList of 25 appears only here, and no other region
                    // lists exactly these four sections.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Massachusetts", N = 143, S = 137, E = 41, W = 46, QuadrantList = 25, TimeZone = 2, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Michigan lists C, NW, N, NE, E, S and SE, with no W or SW. Its north row at
                    // 46.6 is 2.2 degrees above C, and its south row is 1.8 below.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 44.4, Longitude = 86 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 46.6, Longitude = 89 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 46.6, Longitude = 86 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 46.6, Longitude = 83.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 44.4, Longitude = 83.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 42.6, Longitude = 86 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 42.6, Longitude = 83.5 });
                    // Michigan and Oklahoma list the same seven sections and share QuadrantList
                    // 235.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Michigan", N = 163, S = 143, E = 67, W = 78, QuadrantList = 235, TimeZone = 2, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Minnesota leaves out only E. Its rows are 2 degrees on each side of 46.4,
                    // and its columns 2.5 degrees on each side of 93.5.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 46.4, Longitude = 93.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 48.4, Longitude = 96 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 48.4, Longitude = 93.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 48.4, Longitude = 91 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 46.4, Longitude = 96 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 44.4, Longitude = 96 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 44.4, Longitude = 93.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 44.4, Longitude = 91 });
                    // Minnesota's QuadrantList of 247 is its own, as is its eight-section set with
                    // E absent.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Minnesota", N = 172, S = 152, E = 82, W = 92, QuadrantList = 247, TimeZone = 3, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Mississippi's rows are exactly Alabama's (34.2, 32.4 and 31). Its columns
                    // are 1.5 degrees west and 1 degree east of 89.5.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 32.4, Longitude = 89.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 34.2, Longitude = 91 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 34.2, Longitude = 89.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 34.2, Longitude = 88.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 32.4, Longitude = 91 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 32.4, Longitude = 88.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 31, Longitude = 91 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 31, Longitude = 89.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 31, Longitude = 88.5 });
                    // Mississippi also has Alabama's N and S values, 101 and 85, and carries 255
                    // for all nine sections.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Mississippi", N = 101, S = 85, E = 77, W = 82, QuadrantList = 255, TimeZone = 3, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Missouri leaves out NE only. Its rows are 1.6 degrees above and 1.4 below
                    // 38.2, and its columns 2.5 degrees west and 1.5 east of 92.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 38.2, Longitude = 92 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 39.8, Longitude = 94.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 39.8, Longitude = 92 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 38.2, Longitude = 94.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 38.2, Longitude = 90.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 36.8, Longitude = 94.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 36.8, Longitude = 92 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 36.8, Longitude = 90.5 });
                    // Missouri joins Georgia and Quebec on QuadrantList 223.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Missouri", N = 129, S = 114, E = 81, W = 89, QuadrantList = 223, TimeZone = 3, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Montana's columns are 4 degrees on each side of 110, the widest spacing
                    // among the US entries that list all nine sections. Its rows are 1.6 degrees
                    // above and 1.4 below C.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 46.6, Longitude = 110 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 48.2, Longitude = 114 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 48.2, Longitude = 110 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 48.2, Longitude = 106 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 46.6, Longitude = 114 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 46.6, Longitude = 106 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 45.2, Longitude = 114 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 45.2, Longitude = 110 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 45.2, Longitude = 106 });
                    // Montana has all nine sections and so carries 255. Its W value of 128 equals
                    // Arizona's.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Montana", N = 171, S = 156, E = 112, W = 128, QuadrantList = 255, TimeZone = 4, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Nebraska leaves out SW. Its south row sits only 1 degree below C, while the
                    // north row is 1.2 above.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 41.4, Longitude = 99 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 42.6, Longitude = 102.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 42.6, Longitude = 99 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 42.6, Longitude = 96.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 41.4, Longitude = 102.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 41.4, Longitude = 96.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 40.4, Longitude = 99 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 40.4, Longitude = 96.5 });
                    // Nebraska, Wisconsin, Alberta and the NW Territories each list every section
                    // but SW, and all four carry QuadrantList 251.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Nebraska", N = 143, S = 132, E = 93, W = 105, QuadrantList = 251, TimeZone = 3, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Nevada has no SW or S point, so its south row holds only SE (36.2, 115), 2.2
                    // degrees below C.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 38.4, Longitude = 117 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 40.8, Longitude = 119 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 40.8, Longitude = 117 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 40.8, Longitude = 115 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 38.4, Longitude = 119 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 38.4, Longitude = 115 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 36.2, Longitude = 115 });
                    // Nevada's QuadrantList of 249 appears only here, as does its set of seven
                    // sections without SW and S.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Nevada", N = 134, S = 111, E = 130, W = 138, QuadrantList = 249, TimeZone = 5, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // New Hampshire lacks NW and N, so its north row is just NE at 44.8. Its
                    // columns lie 1 degree west and 0.5 degrees east of 71.5.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 44, Longitude = 71.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 44.8, Longitude = 71 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 44, Longitude = 72.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 44, Longitude = 71 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 43.2, Longitude = 72.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 43.2, Longitude = 71.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 43.2, Longitude = 71 });
                    // New Hampshire's QuadrantList of 63 is used by no other entry.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "New Hampshire", N = 154, S = 146, E = 42, W = 45, QuadrantList = 63, TimeZone = 2, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // New Jersey has no NW or W point. Its west column appears only at SW (39.2,
                    // 75.5), 1 degree west of C.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 40, Longitude = 74.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 41, Longitude = 74.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 41, Longitude = 74 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 40, Longitude = 74 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 39.2, Longitude = 75.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 39.2, Longitude = 74.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 39.2, Longitude = 74 });
                    // New Jersey's QuadrantList of 111 occurs only here, and so does its
                    // seven-section set.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "New Jersey", N = 135, S = 126, E = 48, W = 51, QuadrantList = 111, TimeZone = 2, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // New Mexico's grid is Arizona's moved east. It has the same rows (36, 34 and
                    // 32.2), with columns 2 degrees on either side of 106 instead of 112.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 34, Longitude = 106 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 36, Longitude = 108 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 36, Longitude = 106 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 36, Longitude = 104 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 34, Longitude = 108 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 34, Longitude = 104 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 32.2, Longitude = 108 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 32.2, Longitude = 106 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 32.2, Longitude = 104 });
                    // New Mexico also repeats Arizona's N and S values, 110 and 91, and carries
                    // 255 for the full set.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "New Mexico", N = 110, S = 91, E = 108, W = 116, QuadrantList = 255, TimeZone = 4, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // New York lists C, N, NE, W, E and SE. Its west column holds only W, 3
                    // degrees out at 78.5, while the east column is 2.5 degrees out in the other
                    // direction.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 42.6, Longitude = 75.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 44.2, Longitude = 75.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 44.2, Longitude = 73 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 42.6, Longitude = 78.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 42.6, Longitude = 73 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 41.2, Longitude = 73 });
                    // New York and Ontario share both this six-section set and QuadrantList 121.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "New York", N = 151, S = 136, E = 46, W = 57, QuadrantList = 121, TimeZone = 2, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // N. Carolina's list is a single row: C, W and E at latitude 35, spaced 3
                    // degrees apart in longitude each way.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 35, Longitude = 80 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 35, Longitude = 83 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 35, Longitude = 77 });
                    // Puerto Rico, Tennessee and the Mexico entry also hold just C, W and E, and
                    // all four carry QuadrantList 24.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "N. Carolina", N = 111, S = 101, E = 54, W = 66, QuadrantList = 24, TimeZone = 2, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // N. Dakota's nine points sit 1 degree north and south of 47.4, and 2.5
                    // degrees east and west of 100.5.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 47.4, Longitude = 100.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 48.4, Longitude = 103 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 48.4, Longitude = 100.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 48.4, Longitude = 98 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 47.4, Longitude = 103 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 47.4, Longitude = 98 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 46.4, Longitude = 103 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 46.4, Longitude = 100.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 46.4, Longitude = 98 });
                    // N. Dakota has the full set and so carries 255. Its N value of 172 equals
                    // Minnesota's and Washington's.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "N. Dakota", N = 172, S = 162, E = 96, W = 106, QuadrantList = 255, TimeZone = 3, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Ohio's rows are 1.4 degrees above and 1 degree below 40, and its columns are
                    // 1.5 degrees on each side of 82.5. It has no SE point.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 40, Longitude = 82.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 41.4, Longitude = 84 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 41.4, Longitude = 82.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 41.4, Longitude = 81 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 40, Longitude = 84 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 40, Longitude = 81 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 39, Longitude = 84 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 39, Longitude = 82.5 });
                    // Ohio completes the group with Arkansas and Indiana: SE is absent and
                    // QuadrantList is 254.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Ohio", N = 137, S = 125, E = 62, W = 68, QuadrantList = 254, TimeZone = 2, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Oklahoma has no W or SW point. Its NW corner at 101.5 is its only point 3
                    // degrees west of C, while its east column is 2.5 degrees out.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 35.2, Longitude = 98.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 36.4, Longitude = 101.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 36.4, Longitude = 98.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 36.4, Longitude = 96 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 35.2, Longitude = 96 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 34.2, Longitude = 98.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 34.2, Longitude = 96 });
                    // Oklahoma shares its seven sections and its QuadrantList of 235 with
                    // Michigan.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Oklahoma", N = 112, S = 101, E = 92, W = 103, QuadrantList = 235, TimeZone = 3, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Oregon's rows are 1.6 degrees above and 1.4 below 44, and its columns 3
                    // degrees west and 2.5 east of 120.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 44, Longitude = 120 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 45.6, Longitude = 123 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 45.6, Longitude = 120 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 45.6, Longitude = 117.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 44, Longitude = 123 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 44, Longitude = 117.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 42.6, Longitude = 123 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 42.6, Longitude = 120 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 42.6, Longitude = 117.5 });
                    // Oregon has the full nine-section set, with 255, and TimeZone 5, the same as
                    // California, Idaho, Nevada and Washington.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Oregon", N = 158, S = 143, E = 135, W = 146, QuadrantList = 255, TimeZone = 5, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Pennsylvania's rows are 1 degree north of 40.8 and 0.6 south, and its
                    // columns 2.5 degrees west and 1.5 east of 77.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 40.8, Longitude = 77 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 41.8, Longitude = 79.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 41.8, Longitude = 77 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 41.8, Longitude = 75.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 40.8, Longitude = 79.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 40.8, Longitude = 75.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 40.2, Longitude = 79.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 40.2, Longitude = 77 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 40.2, Longitude = 75.5 });
                    // Pennsylvania has the full set and so carries 255. Its N and S values are 139
                    // and 131.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Pennsylvania", N = 139, S = 131, E = 51, W = 59, QuadrantList = 255, TimeZone = 2, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Puerto Rico is a C, W and E row at 18.2. W is 1 degree from C, and E only
                    // 0.5 degrees.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 18.2, Longitude = 66 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 18.2, Longitude = 67 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 18.2, Longitude = 65.5 });
                    // Among the entries labelled "USA States", only Puerto Rico and the Virgin
                    // Islands have TimeZone 1.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Puerto Rico", N = 22, S = 20, E = 31, W = 34, QuadrantList = 24, TimeZone = 1, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Rhode Island gets only its C point, in a list of its own.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 41.6, Longitude = 71.5 });
                    // Rhode Island is C-only, so it carries QuadrantList 0. Its E and W values, 43
                    // and 44, differ by one, as Delaware's and the Virgin Islands' do.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Rhode Island", N = 140, S = 137, E = 43, W = 44, QuadrantList = 0, TimeZone = 2, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // S. Carolina lacks SW and SE, so its south row is only S, 0.8 degrees below
                    // C.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 33.4, Longitude = 80.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 34.6, Longitude = 82.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 34.6, Longitude = 80.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 34.6, Longitude = 79.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 33.4, Longitude = 82.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 33.4, Longitude = 79.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 32.6, Longitude = 80.5 });
                    // S. Carolina's QuadrantList of 250 belongs to it alone, as does its
                    // seven-section set.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "S. Carolina", N = 103, S = 93, E = 59, W = 65, QuadrantList = 250, TimeZone = 2, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // S. Dakota's rows are 1.4 degrees above and 1 degree below 44, and its
                    // columns 3 degrees west and 2.5 east of 100.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 44, Longitude = 100 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 45.4, Longitude = 103 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 45.4, Longitude = 100 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 45.4, Longitude = 97.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 44, Longitude = 103 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 44, Longitude = 97.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 43, Longitude = 103 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 43, Longitude = 100 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 43, Longitude = 97.5 });
                    // S. Dakota has the full set and so carries 255. Its W value of 106 equals N.
                    // Dakota's.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "S. Dakota", N = 157, S = 145, E = 95, W = 106, QuadrantList = 255, TimeZone = 3, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Tennessee is another single-row region: W and E lie 3 degrees on each side
                    // of C at 35.8.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 35.8, Longitude = 86 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 35.8, Longitude = 89 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 35.8, Longitude = 83 });
                    // Tennessee carries QuadrantList 24, shared with the other regions that hold
                    // only C, W and E.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Tennessee", N = 112, S = 106, E = 66, W = 78, QuadrantList = 24, TimeZone = 2, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Texas lists C and the four edge points N, W, E and S, but no corners. N is
                    // 3.6 degrees above C and S is 3.4 below; W is 4.5 degrees out and E is 4.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 31.2, Longitude = 100 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 34.8, Longitude = 100 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 31.2, Longitude = 104.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 31.2, Longitude = 96 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 27.8, Longitude = 100 });
                    // Texas's QuadrantList of 90 is used by no other entry, and no other region
                    // lists exactly these five sections.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Texas", N = 104, S = 69, E = 92, W = 109, QuadrantList = 90, TimeZone = 3, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Utah's nine points sit on rows 1.8 degrees north and 1.6 south of 39.4, with
                    // columns 1.5 degrees on each side of 111.5.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 39.4, Longitude = 111.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 41.2, Longitude = 113 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 41.2, Longitude = 111.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 41.2, Longitude = 110 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 39.4, Longitude = 113 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 39.4, Longitude = 110 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 37.8, Longitude = 113 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 37.8, Longitude = 111.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 37.8, Longitude = 110 });
                    // Utah has the full set and so carries 255. Its E value of 120 equals
                    // Arizona's.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Utah", N = 136, S = 119, E = 120, W = 126, QuadrantList = 255, TimeZone = 4, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Vermont is a single column: N and S sit 0.8 degrees above and below C, all
                    // three at longitude 72.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 44, Longitude = 72 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 44.8, Longitude = 72 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 43.2, Longitude = 72 });
                    // Vermont's QuadrantList of 66 is used nowhere else in the table.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Vermont", N = 154, S = 146, E = 43, W = 46, QuadrantList = 66, TimeZone = 2, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // The Virgin Islands get only a C point. Its latitude of 17.8 is the lowest in
                    // the table.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 17.8, Longitude = 64.5 });
                    // The Virgin Islands entry is C-only, so it carries QuadrantList 0. Its N
                    // value of 21 is the smallest N of any entry.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Virgin Islands", N = 21, S = 19, E = 29, W = 30, QuadrantList = 0, TimeZone = 1, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Virginia has no NW, NE or W point. Its west column holds only SW (37, 82.5),
                    // 3.5 degrees west of C.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 38, Longitude = 79 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 39.2, Longitude = 79 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 38, Longitude = 76.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 37, Longitude = 82.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 37, Longitude = 79 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 37, Longitude = 76.5 });
                    // Virginia's QuadrantList of 79 is unique in the table, as is its six-section
                    // set.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Virginia", N = 126, S = 115, E = 53, W = 65, QuadrantList = 79, TimeZone = 2, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Washington's rows are 1.2 degrees above and 1 degree below 47.2, and its
                    // columns 3 degrees west and 2.5 east of 120.5.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 47.2, Longitude = 120.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 48.4, Longitude = 123.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 48.4, Longitude = 120.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 48.4, Longitude = 118 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 47.2, Longitude = 123.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 47.2, Longitude = 118 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 46.2, Longitude = 123.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 46.2, Longitude = 120.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 46.2, Longitude = 118 });
                    // Washington has the full set and so carries 255. Its W value of 147 is the
                    // largest W among the nine-section US entries.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Washington", N = 172, S = 161, E = 136, W = 147, QuadrantList = 255, TimeZone = 5, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Wisconsin leaves out SW only. Its north and south rows both sit 1.6 degrees
                    // from C.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 44.8, Longitude = 90 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 46.4, Longitude = 92 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 46.4, Longitude = 90 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 46.4, Longitude = 88 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 44.8, Longitude = 92 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 44.8, Longitude = 88 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 43.2, Longitude = 90 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 43.2, Longitude = 88 });
                    // Wisconsin belongs to the no-SW group, with QuadrantList 251.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Wisconsin", N = 162, S = 146, E = 76, W = 84, QuadrantList = 251, TimeZone = 3, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // W. Virginia lists C, N, W, E, SW and S, with no NW, NE or SE point.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 38.8, Longitude = 80 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 40, Longitude = 80 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 38.8, Longitude = 82 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 38.8, Longitude = 78.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 37.8, Longitude = 82 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 37.8, Longitude = 80 });
                    // W. Virginia's QuadrantList of 94 appears only here.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "W. Virginia", N = 130, S = 119, E = 57, W = 64, QuadrantList = 94, TimeZone = 2, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Wyoming's rows are 1.4 degrees on each side of 43, and its columns 2.5
                    // degrees on each side of 107.5.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 43, Longitude = 107.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 44.4, Longitude = 110 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 44.4, Longitude = 107.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 44.4, Longitude = 105 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 43, Longitude = 110 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 43, Longitude = 105 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 41.6, Longitude = 110 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 41.6, Longitude = 107.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 41.6, Longitude = 105 });
                    // Wyoming is the last entry labelled "USA States" and has the full set with
                    // 255. From here on, the Country string is "Canada" until the final entry.
                    _Location.Add(new TelnoniaLocation() { Country = "USA States", State = "Wyoming", N = 152, S = 138, E = 110, W = 120, QuadrantList = 255, TimeZone = 4, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Alberta begins the 13 Canadian entries. Its rows lie 3.8 degrees north and
                    // 3.6 south of 54.4, a much coarser grid than most US entries use.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 54.4, Longitude = 114.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 58.2, Longitude = 118.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 58.2, Longitude = 114.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 58.2, Longitude = 111.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 54.4, Longitude = 118.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 54.4, Longitude = 111.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 50.8, Longitude = 114.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 50.8, Longitude = 111.5 });
                    // Alberta, British Columbia, Manitoba and Saskatchewan all use N 221 and S
                    // 184. With SW absent, Alberta joins the 251 group.
                    _Location.Add(new TelnoniaLocation() { Country = "Canada", State = "Alberta", N = 221, S = 184, E = 123, W = 137, QuadrantList = 251, TimeZone = 4, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // British Columbia's columns are 7 degrees on each side of 125, and its rows
                    // use Alberta's latitudes: 58.2, 54.4 and 50.8.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 54.4, Longitude = 125 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 58.2, Longitude = 132 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 58.2, Longitude = 125 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 54.4, Longitude = 132 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 50.8, Longitude = 125 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 50.8, Longitude = 118 });
                    // British Columbia has the same six sections and the same QuadrantList of 211
                    // as California and Maryland.
                    _Location.Add(new TelnoniaLocation() { Country = "Canada", State = "British Columbia", N = 221, S = 184, E = 136, W = 164, QuadrantList = 211, TimeZone = 4, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Manitoba lists C, NW, N, W, E and SW, again on the latitudes 58.2, 54.4 and
                    // 50.8.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 54.4, Longitude = 95.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 58.2, Longitude = 100 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 58.2, Longitude = 95.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 54.4, Longitude = 100 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 54.4, Longitude = 91 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 50.8, Longitude = 100 });
                    // Manitoba's QuadrantList of 220 belongs to it alone.
                    _Location.Add(new TelnoniaLocation() { Country = "Canada", State = "Manitoba", N = 221, S = 184, E = 82, W = 100, QuadrantList = 220, TimeZone = 3, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // New Brunswick's nine points lie 1 degree either way in latitude from 46.6,
                    // and 2 degrees west and 1 east in longitude.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 46.6, Longitude = 65.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 47.6, Longitude = 67.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 47.6, Longitude = 65.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 47.6, Longitude = 64.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 46.6, Longitude = 67.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 46.6, Longitude = 64.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 45.6, Longitude = 67.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 45.6, Longitude = 65.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 45.6, Longitude = 64.5 });
                    // New Brunswick has the full set and so carries 255. It also has TimeZone 1.
                    _Location.Add(new TelnoniaLocation() { Country = "Canada", State = "New Brunswick", N = 168, S = 158, E = 29, W = 35, QuadrantList = 255, TimeZone = 1, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // NFLND Labrador lists C, NW, W, E and SE. Its rows are 5.8 degrees from C
                    // each way, and its east column at 55.5 is the smallest longitude in the
                    // table.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 55.4, Longitude = 60 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 61.2, Longitude = 65.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 55.4, Longitude = 65.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 55.4, Longitude = 55.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 49.6, Longitude = 55.5 });
                    // NFLND Labrador's TimeZone of 0 is the lowest in the table and appears only
                    // here. Its QuadrantList of 153 is also unique.
                    _Location.Add(new TelnoniaLocation() { Country = "Canada", State = "NFLND Labrador", N = 236, S = 178, E = 11, W = 31, QuadrantList = 153, TimeZone = 0, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Nova Scotia has C and the two corners NE and SW, forming one diagonal. NE is
                    // 1.2 degrees north and 2 east of C; SW is 1.2 south and 2.5 west.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 45.2, Longitude = 62.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 46.4, Longitude = 60.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 44, Longitude = 65 });
                    // Nova Scotia's QuadrantList of 36 occurs only here.
                    _Location.Add(new TelnoniaLocation() { Country = "Canada", State = "Nova Scotia", N = 162, S = 150, E = 21, W = 30, QuadrantList = 36, TimeZone = 1, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // NW Territories' rows are 1.8 degrees above and 1.6 below 62.4, and its
                    // columns are 11.5 degrees on each side of 119.5.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 62.4, Longitude = 119.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 64.2, Longitude = 131 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 64.2, Longitude = 119.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 64.2, Longitude = 108 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 62.4, Longitude = 131 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 62.4, Longitude = 108 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 60.8, Longitude = 119.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 60.8, Longitude = 108 });
                    // NW Territories shares N 251 and S 234 with Nunavut and Yukon Territory. With
                    // SW absent, it falls in the 251 group with Nebraska.
                    _Location.Add(new TelnoniaLocation() { Country = "Canada", State = "NW Territories", N = 251, S = 234, E = 116, W = 162, QuadrantList = 251, TimeZone = 4, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Nunavut has C plus SW and SE only. SW is 20 degrees west of C and SE is 19.5
                    // degrees east, both at 60.8.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 62.4, Longitude = 91 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 60.8, Longitude = 111 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 60.8, Longitude = 71.5 });
                    // Nunavut's QuadrantList of 5 is unique to it, as is its three-point set.
                    _Location.Add(new TelnoniaLocation() { Country = "Canada", State = "Nunavut", N = 251, S = 234, E = 43, W = 122, QuadrantList = 5, TimeZone = 2, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Ontario's rows are 5 degrees above and below 49.4. Its west column has only
                    // W, 7 degrees out, while its east column at 78 carries NE, E and SE.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 49.4, Longitude = 84.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 54.4, Longitude = 84.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 54.4, Longitude = 78 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 49.4, Longitude = 91.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 49.4, Longitude = 78 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 44.4, Longitude = 78 });
                    // Ontario has the same six sections and the same QuadrantList of 121 as New
                    // York.
                    _Location.Add(new TelnoniaLocation() { Country = "Canada", State = "Ontario", N = 202, S = 152, E = 56, W = 83, QuadrantList = 121, TimeZone = 2, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Prince Edward IS has C, NW and E. NW is 0.4 degrees north and 1 degree west
                    // of C; E is 0.5 degrees east.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 46.4, Longitude = 63 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 46.8, Longitude = 64 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 46.4, Longitude = 62.5 });
                    // Prince Edward IS's QuadrantList of 136 is unique in the table.
                    _Location.Add(new TelnoniaLocation() { Country = "Canada", State = "Prince Edward IS", N = 164, S = 161, E = 25, W = 28, QuadrantList = 136, TimeZone = 1, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Quebec has every section except NE. Its rows are 6.6 degrees above and below
                    // C at 55, and its columns 5.5 degrees each way from 71.5.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 55, Longitude = 71.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 61.6, Longitude = 77 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 61.6, Longitude = 71.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 55, Longitude = 77 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 55, Longitude = 66 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 48.4, Longitude = 77 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 48.4, Longitude = 71.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 48.4, Longitude = 66 });
                    // With NE absent, Quebec carries 223, like Georgia and Missouri.
                    _Location.Add(new TelnoniaLocation() { Country = "Canada", State = "Quebec", N = 238, S = 172, E = 32, W = 54, QuadrantList = 223, TimeZone = 1, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Saskatchewan's nine points reuse the 58.2, 54.4 and 50.8 rows of Alberta,
                    // British Columbia and Manitoba. Its columns are 3 degrees west and 2.5 east
                    // of 105.5.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 54.4, Longitude = 105.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 58.2, Longitude = 108.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.N, Latitude = 58.2, Longitude = 105.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NE, Latitude = 58.2, Longitude = 103 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 54.4, Longitude = 108.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 54.4, Longitude = 103 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 50.8, Longitude = 108.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 50.8, Longitude = 105.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 50.8, Longitude = 103 });
                    // Saskatchewan has the full set and so carries 255.
                    _Location.Add(new TelnoniaLocation() { Country = "Canada", State = "Saskatchewan", N = 221, S = 184, E = 106, W = 117, QuadrantList = 255, TimeZone = 3, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // Yukon Territory lacks N, NE and E. Its west column at 138.5 holds three
                    // points: NW, W and SW.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 62.4, Longitude = 132.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.NW, Latitude = 64.2, Longitude = 138.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 62.4, Longitude = 138.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SW, Latitude = 60.8, Longitude = 138.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.S, Latitude = 60.8, Longitude = 132.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.SE, Latitude = 60.8, Longitude = 127.5 });
                    // Yukon Territory has the same sections and the same QuadrantList of 151 as
                    // Idaho. It is the last entry labelled "Canada".
                    _Location.Add(new TelnoniaLocation() { Country = "Canada", State = "Yukon Territory", N = 251, S = 234, E = 155, W = 177, QuadrantList = 151, TimeZone = 5, stateLongLat = stateLongLat });

                    stateLongLat = new List<structStateLatLong>();
                    // The single Mexico entry, labelled "All States", is a C, W and E row at 21.6.
                    // Its list adds E before W, the only list with that order. A point's position
                    // in a section list therefore does not tell which section it is; the
                    // stateSection field does.
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.C, Latitude = 21.6, Longitude = 101 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.E, Latitude = 21.6, Longitude = 93.5 });
                    stateLongLat.Add(new structStateLatLong() { stateSection = enmStateSection.W, Latitude = 21.6, Longitude = 109 });
                    // Mexico is the fourth region holding only C, W and E, and it carries
                    // QuadrantList 24. Its S value of 19 ties the Virgin Islands' as the smallest
                    // S.
                    _Location.Add(new TelnoniaLocation() { Country = "Mexico", State = "All States", N = 58, S = 19, E = 87, W = 118, QuadrantList = 24, TimeZone = 3, stateLongLat = stateLongLat });
                }
                // Returns the stored list itself rather than a copy, so every call gets the same
                // object.
                return _Location;
            }
        }
        /// <summary>
        /// Backing store for Location. It stays null until the first read of Location fills it, and
        /// since it is private, the getter is the only code here that writes to it.
        /// </summary>
        private static List<TelnoniaLocation> _Location;
    }
}
