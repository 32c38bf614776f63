/*
 * Expands a holiday definition into the concrete dates it covers in one chosen year, and reports
 * whether a given day is an enabled or a disabled holiday. A holiday is either a specific range
 * from StartDate to EndDate, or a relative rule held in StartDate's Day, Week and Month strings
 * plus a Length such as "3 days". InitializeResetDateTime stores the year and calls SetStart,
 * which fills the start list and then HolidayDates. Relative rules go through
 * GetRelativeDateStarts, which hands off to GetDates for single months or to
 * GetStartDatesForAllYear for the whole year. A holiday whose record id is not -1 also pulls in
 * the dates that spill into the year from its occurrence in the year before, and IsDayAHoliday and
 * HolidayPriorityStatusOnDayOfInterest look days up in HolidayDates, where an enabled match beats
 * a disabled one.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using GalbeLor.Basics;
using GalbeLor.Models.Enums;

namespace GalbeLor.Models
{
	/// <summary>
	/// The computed lists are XmlIgnore or private, so XML serialization carries only the
	/// definition, and the dates have to be rebuilt with InitializeResetDateTime after loading.
	/// </summary>
	[Serializable]
	public class TelnoniaHoliday : TelnoniaEventHoliday
	{
		/// <summary>
		/// Caps DaysInHoliday for relative holidays, so a Length of "45 days" yields at most 30
		/// days per start.
		/// </summary>
		private const int MAX_HOLIDAY_LENGTH = 30;
		/// <summary>
		/// The Length setter compares values against these two strings with an ordinal,
		/// case-sensitive Equals, so only these exact spellings are mapped.
		/// </summary>
		private const string NO_DAYS = "0 day";
		private const string ONE_DAY = "1 day";

		/// <summary>
		/// Held by reference: SetStart and FixRange write Year into these objects, and
		/// GetRelativeDateStarts rewrites Month for a while, so a TelnoniaDate passed to a
		/// constructor is changed by later calculations.
		/// </summary>
		private TelnoniaDate startDate;
		private TelnoniaDate endDate;
		private string _length;
		/// <summary>
		/// Set to true whenever a date is assigned, and set to false only when SetStart runs to its
		/// end; the early returns on a null StartDate leave it unchanged.
		/// </summary>
		private bool InitializeForExpandedHolidayList;
		/// <summary>
		/// For a specific range, start and end each hold one entry; for a relative rule, start
		/// holds one entry per matched start day and end is not filled.
		/// </summary>
		private List<DateTime> start;
		private List<DateTime> end;

		/// <summary>
		/// One DateTime per covered day, cleared and refilled in place by each SetStart.
		/// </summary>
		private List<DateTime> _holidayDates = new List<DateTime>();
		/// <summary>
		/// Backing list for EndTime; it is cleared and refilled on every read of EndTime.
		/// </summary>
		private List<DateTime> endTime;

		/// <summary>
		/// Initializes a new instance of the <see cref="TelnoniaHoliday"/> class.
		/// </summary>
		public TelnoniaHoliday()
		{
			// -1 marks a holiday without a record id, and it also turns off the previous-year
			// carry-over in both Define methods.
			SRecord_NumId_ = -1;
			InitializeForExpandedHolidayList = true;
			Name = string.Empty;
			Length = string.Empty;
			// A year of 0 means no year has been chosen yet; InitializeResetDateTime stores the
			// real one.
			YearOfInterest = 0;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TelnoniaHoliday"/> class.
		/// </summary>
		/// <param name="name">The name of the holiday.</param>
		/// <param name="startDate">The date when the holiday starts.</param>
		/// <param name="endDate">The date when the holiday ends.</param>
		public TelnoniaHoliday(string name, TelnoniaDate startDate, TelnoniaDate endDate) : this()
		{
			SRecord_NumId_ = -1;
			Name = name;
			// DateType is set before the dates, so SetStart later takes the specific-range branch.
			DateType = enmDateType.SpecificDate;
			StartDate = startDate;
			EndDate = endDate;
			EndDate.CompareTo(startDate);
			InitializeForExpandedHolidayList = true;
			DaysInHoliday = 0;
			YearOfInterest = 0;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TelnoniaHoliday"/> class.
		/// </summary>
		/// <param name="name">The name of the holiday.</param>
		/// <param name="startDate">The date when the holiday starts.</param>
		/// <param name="relativeDateRange">Thelength of the holiday.</param>
		public TelnoniaHoliday(string name, TelnoniaDate startDate, string relativeDateRange) : this()
		{
			SRecord_NumId_ = -1;
			Name = name;
			// DateType and StartDate must be assigned before Length, because the Length setter
			// reads both to decide whether an empty length becomes "1 day".
			DateType = enmDateType.RelativeDate;
			StartDate = startDate;
			Length = relativeDateRange;
			InitializeForExpandedHolidayList = true;
			YearOfInterest = 0;
		}

		#region Properties

		/// <summary>
		/// Gets or sets the record id of the holiday; -1 when not set.
		/// </summary>
		public int SRecord_NumId_ { get; set; }

		/// <summary>
		/// Gets or sets the name of the holiday.
		/// </summary>
		public override string Name { get; set; }

		/// <summary>
		/// Gets or sets the kind of date the holiday is defined by (specific or relative).
		/// </summary>
		public enmDateType DateType { get; set; }

		/// <summary>
		/// Gets or sets the date when the holiday starts.
		/// </summary>
		/// <value>The Specific or the relative date when the holiday starts.</value>
		public TelnoniaDate StartDate
		{
			get
			{
				return this.startDate;
			}
			set
			{
				this.startDate = value;
				InitializeForExpandedHolidayList = true;
			}
		}

		/// <summary>
		/// Gets or sets the date when the holiday ends.
		/// </summary>
		/// <value>The specific or the relative date when the holiday ends.</value>
		public TelnoniaDate EndDate
		{
			get
			{
				return this.endDate;
			}
			set
			{
				this.endDate = value;
				InitializeForExpandedHolidayList = true;
			}
		}

		/// <summary>
		/// Gets or sets the length of the holiday.
		/// </summary>
		/// <value>the length of holiday.</value>
		public string Length
		{
			get
			{
				return this._length;
			}
			set
			{
				// Examples: "0 day" is stored as "". On a relative holiday whose Day is "2nd", an
				// empty value is stored as "1 day". With Day "Last" or "Each" an empty value stays
				// "". Specific holidays store every value other than "0 day" unchanged.
				if (NO_DAYS.Equals(value))
					this._length = string.Empty;
				else if (string.IsNullOrEmpty(value) && 
					DateType == enmDateType.RelativeDate && 
					(StartDate.Day != "Last" && StartDate.Day !="Each"))
					this._length = ONE_DAY;
				else
					this._length = value;
			}
		}

		/// <summary>
		/// Number of days in the holiday
		/// </summary>
		/// <value><c>int</c> representing days in holiday.</value>
		public int DaysInHoliday { get; set; }

		/// <summary>
		/// Gets or sets the state of the holiday i.e. Enable/Disable.
		/// </summary>
		/// <value>The state of the holiday.</value>
		public enmEnableDisable HolidayState { get; set; }

		/// <summary>
		/// Gets the holiday dates.
		/// </summary>
		/// <value>The holiday dates.</value>
		[XmlIgnore]
		public List<DateTime> HolidayDates
		{
			get
			{
				return this._holidayDates;
			}
		}

		/// <summary>
		/// Gets or sets the year of interest where all the holidays are expected to occur.
		/// </summary>
		/// <value>
		/// The year of interest.
		/// </value>
		[XmlIgnore]
		private int YearOfInterest { get; set; }

		/// <summary>
		/// Gets the start time.
		/// </summary>
		/// <value>
		/// The start time.
		/// </value>
		[XmlIgnore]
		public override List<DateTime> StartTime
		{
			get
			{
				// Built lazily only once; after that, the same list is returned until SetStart
				// runs again through InitializeResetDateTime.
				if (start == null)
					SetStart();
				return start;
			}
		}

		/// <summary>
		/// Sets the start time.
		/// </summary>
		public void SetStart()
		{
			// The specific branch reuses the start and end lists and clears them first, so
			// repeated calls do not pile up entries.
			if (DateType == enmDateType.SpecificDate)
			{
				if( start == null)
					start = new List<DateTime>();
				start.Clear();
				
				if (end == null)
					end = new List<DateTime>();
				end.Clear();

				// A null StartDate leaves both lists empty and leaves HolidayDates as it was.
				if (StartDate == null)
					return;

				// Both dates are moved into the year of interest first. FixRange may then push
				// EndDate one or more years forward when the range wraps past December.
				if(!(StartDate.GetDate().Year == YearOfInterest))
				{
					StartDate.Year = YearOfInterest.ToString();
				}
				if (!(EndDate.GetDate().Year == YearOfInterest))
				{
					EndDate.Year = YearOfInterest.ToString();
				}

				// When FixRange rejects the range, HolidayDates is emptied and start stays empty.
				if (FixRange())
				{
					start.Add(StartDate.GetSpecificDate(true, true));
					end.Add(EndDate.GetSpecificDate(true, false));
					// SpecificDateType_DefineHolidayDates reads StartTime[0], so the start entry
					// has to be added before this call.
					SpecificDateType_DefineHolidayDates();
					SortInChronologicalOrder();
				}
				else
				{
					HolidayDates.Clear();
				}

			}
			else // Relative Date
			{
				// The relative branch replaces start with a fresh list rather than clearing the
				// old one.
				if (StartDate == null)
					return;
				start = GetRelativeDateStarts();
				// The starts must exist before this step, because it walks StartTime and compares
				// its count with DaysInHoliday.
				RelativeDateType_DefineHolidayDates();
				SortInChronologicalOrder();
			}			
			InitializeForExpandedHolidayList = false;
		}

		/// <summary>
		/// Gets the end time.
		/// </summary>
		/// <value>
		/// The end time.
		/// </value>
		[XmlIgnore]
		public override List<DateTime> EndTime
		{
			get
			{
				// Recomputed on every read, so the list always reflects EndDate at that moment.
				SetEndTime();
				return endTime;
			}
		}

		/// <summary>
		/// Sets the end time.
		/// </summary>
		private void SetEndTime()
		{
			if (endTime == null)
				endTime = new List<DateTime>();
			endTime.Clear();
			
			// A specific range yields EndDate.GetDate() when EndDate is set. A relative rule
			// leaves the list empty.
			if (DateType == enmDateType.SpecificDate)
			{
				if (EndDate != null)
					endTime.Add(EndDate.GetDate());
			}
			else	// Relative Date
			{
				// Endtime is not applicable when HolidayType is RelativeDate. the holiday ends at midnight (23:59:59)
			}				
		}

		#endregion

		/// <summary>
		/// Specifics the date type_ define holiday dates.
		/// </summary>
		private void SpecificDateType_DefineHolidayDates()
		{
			// Copies the first start and walks one day at a time up to EndDate's date, then adds
			// the final day after the loop so the end day is included. Example: 24 December to 2
			// January gives 10 dates. An end that is not after the start gives the start day only.
			DateTime dt = new DateTime(StartTime[0].Ticks);
			DateTime end = EndDate.GetDate();
			HolidayDates.Clear();
			while (dt.Date < end.Date)
			{
				HolidayDates.Add(dt);
				dt = dt.AddDays(1);
			}
			HolidayDates.Add(dt);
			// For a holiday with a record id, the same range is expanded for the year before.
			// Those of its dates that fall in this year are inserted at the front, in order.
			// Example: a 30 December to 2 January holiday adds 1 and 2 January of this year.
			if (SRecord_NumId_ != -1)
			{
				// New TelnoniaDate objects keep the helper's year rewrites away from this
				// holiday's dates. The helper gets id -1 from its constructor, so the carry-over
				// goes only one level deep.
				TelnoniaDate sdOld = new TelnoniaDate(StartDate.Day, StartDate.Week, StartDate.Month, (YearOfInterest - 1).ToString());
				TelnoniaDate edOld = new TelnoniaDate(EndDate.Day, EndDate.Week, EndDate.Month, (YearOfInterest - 1).ToString());

				TelnoniaHoliday hd = new TelnoniaHoliday(Name, sdOld, edOld);
				hd.InitializeResetDateTime(YearOfInterest - 1);
				int insertAt = 0;
				hd.HolidayDates.ForEach(d =>
				{
					if (d.Year == YearOfInterest)
					{
						HolidayDates.Insert(insertAt, d);
						insertAt++;
					}
				});
			}
		}

		/// <summary>
		/// Relatives the type_ define holiday dates.
		/// </summary>
		private void RelativeDateType_DefineHolidayDates()
		{
			HolidayDates.Clear();
			if (endTime == null)
				endTime = new List<DateTime>();
			endTime.Clear();

			// An empty Length means one day. Otherwise the leading number of Length is used,
			// capped at MAX_HOLIDAY_LENGTH. A Length without leading digits gives 0, and then no
			// dates are added.
			if (string.IsNullOrEmpty(Length))
				DaysInHoliday = 1;
			else
			{
				DaysInHoliday = DV_Days(Length);
				DaysInHoliday = DaysInHoliday < MAX_HOLIDAY_LENGTH ? DaysInHoliday : MAX_HOLIDAY_LENGTH;
			}

			// Each start contributes DaysInHoliday consecutive days, and dates already present are
			// skipped, so overlapping runs merge. Example: starts on the 1st and 3rd with "3 days"
			// give the 1st through the 5th, once each.
			foreach (DateTime st in StartTime)
			{
				DateTime holDate = new DateTime(st.Ticks);
				for (int i = 0; i < DaysInHoliday; i++)
				{
					if (!HolidayDates.Exists(x => x == holDate))
					{
						HolidayDates.Add(holDate);
					}
					// When the number of starts equals DaysInHoliday, each start adds only itself.
					// Example: the seven starts of a Week rule with "7 days" yield those seven
					// dates, not the thirteen the overlapping runs would give.
					if (StartTime.Count == DaysInHoliday)
						break;

					holDate = holDate.AddDays(1);
				}
			}

			// The same previous-year carry-over as the specific case. The helper shares StartDate
			// and has id -1, so it does not carry over again.
			if (SRecord_NumId_ != -1)
			{
				TelnoniaHoliday h = new TelnoniaHoliday(Name, StartDate, Length);
				h.InitializeResetDateTime(YearOfInterest - 1);
				int insertAt = 0;
				h.HolidayDates.ForEach(d =>
				{
					if (d.Year == YearOfInterest)
					{
						HolidayDates.Insert(insertAt, d);
						insertAt++;
					}
				});
			}

		}

		/// <summary>
		/// Gets the relative date starts.
		/// </summary>
		/// <returns></returns>
		private List<DateTime> GetRelativeDateStarts()
		{
			List<int> days = new List<int>();
			List<DateTime> result = new List<DateTime>();
			// "Month" means the rule repeats every month. StartDate.Month is set to each name in
			// Constants.SpecificDate.Month in turn, and GetDates appends that month's starts to
			// result. The value is put back afterwards because the object is shared. "Year" reads
			// the rule against the whole year, and any other value names a single month.
			if (StartDate.Month == "Month")
			{
				foreach (string month in GalbeLor.Basics.Constants.SpecificDate.Month)
				{
					StartDate.Month = month;
					GetDates(ref days, ref result);
				}
				StartDate.Month = "Month";
			}
			else if (StartDate.Month == "Year")
			{
				GetStartDatesForAllYear(ref days, ref result);
			}
			else
			{
				GetDates(ref days, ref result);
			}
			return result;
		}

		/// <summary>
		/// Day holds "Last", "Each" or an ordinal whose last two characters are a suffix, so "3rd"
		/// parses to 3. Ordinal and Last rules collect day numbers in days and month numbers in
		/// mons, and these are paired at the end. Each rules, and Week ordinals, write complete
		/// dates straight into result.
		/// </summary>
		private void GetStartDatesForAllYear(ref List<int> days, ref List<DateTime> result)
		{
			int day = 1;
			int month = 1;
			int hour = 0;
			int minute = 0;
			int second = 0;
			List<int> mons = new List<int>();
			days.Clear();
			if (StartDate.Week == "Day")
			{
				if (StartDate.Day != "Last" && StartDate.Day!="Each")
				{
					// For the Day week type, the ordinal counts days of the year: "45th" is 1
					// January plus 44 days, which is 14 February.
					day = int.Parse(StartDate.Day.Remove(StartDate.Day.Length - 2, 2));
					DateTime temp = new DateTime(YearOfInterest, 1, 1);
					temp = temp.AddDays(day - 1);
					days.Add(temp.Day);
					mons.Add(temp.Month);
				}
				else
				{
					if (StartDate.Day == "Last")
					{
						DateTime temp = new DateTime(YearOfInterest, 12, DateTime.DaysInMonth(YearOfInterest, 12));
						days.Add(temp.Day);
						mons.Add(temp.Month);
					}
					else
					{
						// Each day: every date of the year, at midnight.
						for (int monthNumber = 1; monthNumber <= 12; monthNumber++)
						{
							DateTime st = new DateTime(YearOfInterest, monthNumber, 1);
							int end = DateTime.DaysInMonth(st.Year, st.Month);
							for (int d = 1; d <= end; d++)
							{
								result.Add(new DateTime(YearOfInterest, monthNumber, d, hour, minute, second));
							}
						}
					}
				}
			}
			else if (StartDate.Week == "Weekend")
			{
				if (StartDate.Day != "Last" && StartDate.Day != "Each")
				{
					DateTime startDate = new DateTime(YearOfInterest, month, 1);
					day = int.Parse(StartDate.Day.Remove(StartDate.Day.Length - 2, 2));
					// Finds the first Saturday and the first Sunday of the year and moves each
					// forward by (n-1) weeks. The loop stops at the first Sunday, and a Sunday
					// that moves past year end is dropped. When 1 January is a Sunday, the first
					// weekend's Saturday lies in the year before, so only later weekends get one.
					while (startDate.Year == YearOfInterest)
					{
						if (startDate.DayOfWeek == DayOfWeek.Saturday)
						{
							// Example: in a year that starts on a Saturday, "2nd" gives Saturday 8
							// January here and Sunday 9 January on the following day.
							days.Add(startDate.AddDays((day - 1) * 7).Day);
							mons.Add(startDate.AddDays((day - 1) * 7).Month);
						}
						else if (startDate.DayOfWeek == DayOfWeek.Sunday)
						{
							// Example: when 1 January is a Sunday, "2nd" gives Saturday 7 and
							// Sunday 8 January, and "1st" gives only 1 January.
							if (startDate.Day == 1 && day > 1)
							{
								days.Add(startDate.AddDays((day - 1) * 7 - 1).Day);
								mons.Add(startDate.AddDays((day - 1) * 7 - 1).Month);
							}
							if (startDate.AddDays((day - 1) * 7).Year == YearOfInterest)
							{	
								days.Add(startDate.AddDays((day - 1) * 7).Day);
								mons.Add(startDate.AddDays((day - 1) * 7).Month);
							}
							break;
						}
						startDate = startDate.AddDays(1);
					}
				}
				else
				{
					if (StartDate.Day == "Last")
					{
						// Walks back from 31 December, keeping a Sunday met on the way and
						// stopping at the first Saturday. Example: 31 December on a Wednesday
						// gives 28 then 27. If 31 December is a Saturday, only 31 is kept.
						int last = DateTime.DaysInMonth(YearOfInterest, 12);
						DateTime temp = new DateTime(YearOfInterest, 12, last);
						while (true)
						{							
							if (temp.DayOfWeek == DayOfWeek.Sunday)
							{
								days.Add(temp.Day);
								mons.Add(12);
							}
							else if (temp.DayOfWeek == DayOfWeek.Saturday)
							{
								days.Add(temp.Day);
								mons.Add(12);
								break;
							}
							temp = temp.AddDays(-1);
						}
					}
					else
					{
						// Each weekend: every Saturday and Sunday of the year.
						DateTime startDate = new DateTime(YearOfInterest, 1, 1);
						while (startDate.Year == YearOfInterest)
						{
							if (startDate.DayOfWeek == DayOfWeek.Saturday || startDate.DayOfWeek == DayOfWeek.Sunday)
							{
								
								result.Add(new DateTime(YearOfInterest, startDate.Month, startDate.Day, hour, minute, second));
							}
							startDate = startDate.AddDays(1);
						}
					}					
				}
			}
			else if (StartDate.Week == "Weekday")
			{
				if (StartDate.Day != "Last" && StartDate.Day != "Each")
				{
					// Counts Monday-to-Friday days from 1 January. i is raised before the date
					// advances, so the loop halts on the nth weekday. Example: 1 January on a
					// Saturday with "1st" moves to Monday 3 January.
					day = int.Parse(StartDate.Day.Remove(StartDate.Day.Length - 2, 2));
					DateTime startDate = new DateTime(YearOfInterest, 1, 1);
					int i = 1;
					while (i <= day)
					{
						if (startDate.DayOfWeek != DayOfWeek.Saturday && startDate.DayOfWeek != DayOfWeek.Sunday)
						{
							i++;
						}
						if (i <= day) startDate = startDate.AddDays(1);
					}
					days.Add(startDate.Day);
					mons.Add(startDate.Month);
				}
				else
				{
					if (StartDate.Day == "Last")
					{
						// Steps back from 31 December over Saturdays and Sundays to the last
						// weekday of the year.
						int last = DateTime.DaysInMonth(YearOfInterest, month);
						DateTime temp = new DateTime(YearOfInterest, 12, last);
						while (true)
						{
							if (temp.DayOfWeek == DayOfWeek.Sunday || temp.DayOfWeek == DayOfWeek.Saturday)
								temp = temp.AddDays(-1);
							else
							{
								break;
							}
						}
						day = temp.Day;
						days.Add(day);
						mons.Add(temp.Month);
					}
					else
					{
						DateTime startDate = new DateTime(YearOfInterest, 1, 1);
						while (startDate.Year == YearOfInterest)
						{
							if (startDate.DayOfWeek != DayOfWeek.Saturday && startDate.DayOfWeek != DayOfWeek.Sunday)
							{
								result.Add(new DateTime(YearOfInterest, startDate.Month, startDate.Day, hour, minute, second));
							}
							startDate = startDate.AddDays(1);
						}
					}
				}
			}
			else if (StartDate.Week == "Week")
			{
				if (StartDate.Day != "Last" && StartDate.Day != "Each")
				{
					DateTime startDate = new DateTime(YearOfInterest, 1, 1);
					day = int.Parse(StartDate.Day.Remove(StartDate.Day.Length - 2, 2));
					while (startDate.Year == YearOfInterest)
					{
						// For week 1, the start list gets every day from 1 January to the first
						// Saturday. For a later week n, it gets the 7 days that start (n-2) weeks
						// after the first Sunday after 1 January, which begins week 2.
						if (day == 1)
						{
							if (startDate.DayOfWeek == DayOfWeek.Saturday)
							{
								result.Add(new DateTime(YearOfInterest, startDate.AddDays((day - 1) * 7).Month, startDate.AddDays((day - 1) * 7).Day, hour, minute, second));
								break;
							}
							else result.Add(new DateTime(YearOfInterest, startDate.AddDays((day - 1) * 7).Month, startDate.AddDays((day - 1) * 7).Day, hour, minute, second));
						}
						else
						{
							// Example: when 1 January is a Sunday, week 1 runs from 1 to 7
							// January. The DayOfYear test skips that first Sunday, so "2nd" starts
							// at Sunday 8 January.
							if (startDate.DayOfWeek == DayOfWeek.Sunday && startDate.DayOfYear > 1)
							{
								for (int d = 0; d < 7; d++)
								{
									result.Add(new DateTime(YearOfInterest, startDate.AddDays((day - 2) * 7).Month, startDate.AddDays((day - 2) * 7).Day, hour, minute, second));
									startDate = startDate.AddDays(1);
								}
								break;
							}
						}						
						startDate = startDate.AddDays(1);
					}
				}
				else
				{
					if (StartDate.Day == "Last")
					{
						// Walks back from 31 December to the Saturday before the year's last
						// Sunday-to-Saturday week. isSaturday lets 31 December count when it is
						// itself a Saturday. Example: 31 December on a Wednesday gives 31, 30, 29
						// and 28. A single 12 is then added to mons for all of them.
						int last = DateTime.DaysInMonth(YearOfInterest, 12);
						DateTime temp = new DateTime(YearOfInterest, 12, last);
						bool isSaturday = false;
						if (temp.DayOfWeek == DayOfWeek.Saturday)
						{
							isSaturday = true;
						}
						while (true)
						{
							if (temp.DayOfWeek == DayOfWeek.Saturday)
							{
								if (!isSaturday)
								{
									break;
								}
								else
									days.Add(temp.Day);
							}
							else
							{
								days.Add(temp.Day);
							}
							temp = temp.AddDays(-1);
							isSaturday = false;
						}
						mons.Add(12);
					}
					else
					{
						// Each week: every date of the year.
						DateTime startDate = new DateTime(YearOfInterest, 1, 1);
						while (startDate.Year == YearOfInterest)
						{
							result.Add(new DateTime(YearOfInterest, startDate.Month, startDate.Day, hour, minute, second));
							startDate = startDate.AddDays(1);
						}
					}
				}
			}
			else if (StartDate.Week == "Sunday")
			{
				if (StartDate.Day != "Last" && StartDate.Day != "Each")
				{
					// nth Sunday: the first Sunday of January moved forward (n-1) weeks.
					DateTime startDate = new DateTime(YearOfInterest, 1, 1);
					while (startDate.DayOfWeek != DayOfWeek.Sunday)
						startDate = startDate.AddDays(1);
					day = int.Parse(StartDate.Day.Remove(StartDate.Day.Length - 2, 2));
					startDate = startDate.AddDays((day - 1) * 7);
					day = startDate.Day;
					// An nth weekday that falls past the end of the year adds no date.
					if (startDate.Year == YearOfInterest)
					{
						days.Add(day);
						mons.Add(startDate.Month);
					}
				}
				else
				{
					if (StartDate.Day == "Last")
					{
						int last = DateTime.DaysInMonth(YearOfInterest, 12);
						DateTime temp = new DateTime(YearOfInterest, 12, last);
						// Last Sunday of the year, found by stepping back from 31 December.
						while (temp.DayOfWeek != DayOfWeek.Sunday)
							temp = temp.AddDays(-1);
						day = temp.Day;
						days.Add(day);
						mons.Add(temp.Month);
					}
					else
					{
						// Every Sunday of the year, in steps of seven days from the first one.
						DateTime st = new DateTime(YearOfInterest, 1, 1);
						while (st.DayOfWeek != DayOfWeek.Sunday)
						{
							st = st.AddDays(1);
						}
						while(st.Year == YearOfInterest)
						{
							result.Add(new DateTime(YearOfInterest, st.Month, st.Day, hour, minute, second));
							st = st.AddDays(7);
						}
					}
				}
			}
			else if (StartDate.Week == "Monday")
			{
				if (StartDate.Day != "Last" && StartDate.Day != "Each")
				{
					// Same ordinal, last and every-occurrence logic as the Sunday branch, here for
					// Monday; the branches that follow repeat it for each remaining weekday.
					DateTime startDate = new DateTime(YearOfInterest, 1, 1);
					while (startDate.DayOfWeek != DayOfWeek.Monday)
						startDate = startDate.AddDays(1);
					day = int.Parse(StartDate.Day.Remove(StartDate.Day.Length - 2, 2));
					startDate = startDate.AddDays((day - 1) * 7);
					day = startDate.Day;
					if (startDate.Year == YearOfInterest)
					{
						days.Add(day);
						mons.Add(startDate.Month);
					}
				}
				else
				{
					if (StartDate.Day == "Last")
					{
						int last = DateTime.DaysInMonth(YearOfInterest, 12);
						DateTime temp = new DateTime(YearOfInterest, 12, last);
						while (temp.DayOfWeek != DayOfWeek.Monday)
							temp = temp.AddDays(-1);
						day = temp.Day;
						days.Add(day);
						mons.Add(temp.Month);
					}
					else
					{
						DateTime st = new DateTime(YearOfInterest, 1, 1);
						while (st.DayOfWeek != DayOfWeek.Monday)
						{
							st = st.AddDays(1);
						}
						while (st.Year == YearOfInterest)
						{
							result.Add(new DateTime(YearOfInterest, st.Month, st.Day, hour, minute, second));
							st = st.AddDays(7);
						}
					}
				}
			}
			else if (StartDate.Week == "Tuesday")
			{
				if (StartDate.Day != "Last" && StartDate.Day != "Each")
				{
					DateTime startDate = new DateTime(YearOfInterest, 1, 1);
					while (startDate.DayOfWeek != DayOfWeek.Tuesday)
						startDate = startDate.AddDays(1);
					day = int.Parse(StartDate.Day.Remove(StartDate.Day.Length - 2, 2));
					startDate = startDate.AddDays((day - 1) * 7);
					day = startDate.Day;
					if (startDate.Year == YearOfInterest)
					{
						days.Add(day);
						mons.Add(startDate.Month);
					}
				}
				else
				{
					if (StartDate.Day == "Last")
					{
						int last = DateTime.DaysInMonth(YearOfInterest, 12);
						DateTime temp = new DateTime(YearOfInterest, 12, last);
						while (temp.DayOfWeek != DayOfWeek.Tuesday)
							temp = temp.AddDays(-1);
						day = temp.Day;
						days.Add(day);
						mons.Add(temp.Month);
					}
					else
					{
						DateTime startDate = new DateTime(YearOfInterest, 1, 1);
						while (startDate.DayOfWeek != DayOfWeek.Tuesday)
						{
							startDate = startDate.AddDays(1);
						}
						while (startDate.Year == YearOfInterest)
						{
							result.Add(new DateTime(YearOfInterest, startDate.Month, startDate.Day, hour, minute, second));
							startDate = startDate.AddDays(7);
						}
					}
				}
			}
			else if (StartDate.Week == "Wednesday")
			{
				if (StartDate.Day != "Last" && StartDate.Day != "Each")
				{
					DateTime startDate = new DateTime(YearOfInterest, 1, 1);
					while (startDate.DayOfWeek != DayOfWeek.Wednesday)
						startDate = startDate.AddDays(1);
					day = int.Parse(StartDate.Day.Remove(StartDate.Day.Length - 2, 2));
					startDate = startDate.AddDays((day - 1) * 7);
					day = startDate.Day;
					if (startDate.Year == YearOfInterest)
					{
						days.Add(day);
						mons.Add(startDate.Month);
					}
				}
				else
				{
					if (StartDate.Day == "Last")
					{
						int last = DateTime.DaysInMonth(YearOfInterest, 12);
						DateTime temp = new DateTime(YearOfInterest, 12, last);
						while (temp.DayOfWeek != DayOfWeek.Wednesday)
							temp = temp.AddDays(-1);
						day = temp.Day;
						days.Add(day);
						mons.Add(temp.Month);
					}
					else
					{
						DateTime startDate = new DateTime(YearOfInterest, 1, 1);
						while (startDate.DayOfWeek != DayOfWeek.Wednesday)
						{
							startDate = startDate.AddDays(1);
						}
						while (startDate.Year == YearOfInterest)
						{
							result.Add(new DateTime(YearOfInterest, startDate.Month, startDate.Day, hour, minute, second));
							startDate = startDate.AddDays(7);
						}
					}
				}
			}
			else if (StartDate.Week == "Thursday")
			{
				if (StartDate.Day != "Last" && StartDate.Day != "Each")
				{
					DateTime startDate = new DateTime(YearOfInterest, 1, 1);
					while (startDate.DayOfWeek != DayOfWeek.Thursday)
						startDate = startDate.AddDays(1);
					day = int.Parse(StartDate.Day.Remove(StartDate.Day.Length - 2, 2));
					startDate = startDate.AddDays((day - 1) * 7);
					day = startDate.Day;
					if (startDate.Year == YearOfInterest)
					{
						days.Add(day);
						mons.Add(startDate.Month);
					}
				}
				else
				{
					if (StartDate.Day == "Last")
					{
						int last = DateTime.DaysInMonth(YearOfInterest, 12);
						DateTime temp = new DateTime(YearOfInterest, 12, last);
						while (temp.DayOfWeek != DayOfWeek.Thursday)
							temp = temp.AddDays(-1);
						day = temp.Day;
						days.Add(day);
						mons.Add(temp.Month);
					}
					else
					{
						DateTime startDate = new DateTime(YearOfInterest, 1, 1);
						while (startDate.DayOfWeek != DayOfWeek.Thursday)
						{
							startDate = startDate.AddDays(1);
						}
						while (startDate.Year == YearOfInterest)
						{
							result.Add(new DateTime(YearOfInterest, startDate.Month, startDate.Day, hour, minute, second));
							startDate = startDate.AddDays(7);
						}
					}
				}
			}
			else if (StartDate.Week == "Friday")
			{
				if (StartDate.Day != "Last" && StartDate.Day != "Each")
				{
					DateTime startDate = new DateTime(YearOfInterest, 1, 1);
					while (startDate.DayOfWeek != DayOfWeek.Friday)
						startDate = startDate.AddDays(1);
					day = int.Parse(StartDate.Day.Remove(StartDate.Day.Length - 2, 2));
					startDate = startDate.AddDays((day - 1) * 7);
					day = startDate.Day;
					if (startDate.Year == YearOfInterest)
					{
						days.Add(day);
						mons.Add(startDate.Month);
					}
				}
				else
				{
					if (StartDate.Day == "Last")
					{
						int last = DateTime.DaysInMonth(YearOfInterest, 12);
						DateTime temp = new DateTime(YearOfInterest, 12, last);
						while (temp.DayOfWeek != DayOfWeek.Friday)
							temp = temp.AddDays(-1);
						day = temp.Day;
						days.Add(day);
						mons.Add(temp.Month);
					}
					else
					{
						DateTime startDate = new DateTime(YearOfInterest, 1, 1);
						while (startDate.DayOfWeek != DayOfWeek.Friday)
						{
							startDate = startDate.AddDays(1);
						}
						while (startDate.Year == YearOfInterest)
						{
							result.Add(new DateTime(YearOfInterest, startDate.Month, startDate.Day, hour, minute, second));
							startDate = startDate.AddDays(7);
						}
					}
				}
			}
			else if (StartDate.Week == "Saturday")
			{
				if (StartDate.Day != "Last" && StartDate.Day != "Each")
				{
					DateTime startDate = new DateTime(YearOfInterest, 1, 1);
					while (startDate.DayOfWeek != DayOfWeek.Saturday)
						startDate = startDate.AddDays(1);
					day = int.Parse(StartDate.Day.Remove(StartDate.Day.Length - 2, 2));
					startDate = startDate.AddDays((day - 1) * 7);
					day = startDate.Day;
					if (startDate.Year == YearOfInterest)
					{
						days.Add(day);
						mons.Add(startDate.Month);
					}
				}
				else
				{
					if (StartDate.Day == "Last")
					{
						int last = DateTime.DaysInMonth(YearOfInterest, 12);
						DateTime temp = new DateTime(YearOfInterest, 12, last);
						while (temp.DayOfWeek != DayOfWeek.Saturday)
							temp = temp.AddDays(-1);
						day = temp.Day;
						days.Add(day);
						mons.Add(temp.Month);
					}
					else
					{
						DateTime startDate = new DateTime(YearOfInterest, 1, 1);
						while (startDate.DayOfWeek != DayOfWeek.Saturday)
						{
							startDate = startDate.AddDays(1);
						}
						while (startDate.Year == YearOfInterest)
						{
							result.Add(new DateTime(YearOfInterest, startDate.Month, startDate.Day, hour, minute, second));
							startDate = startDate.AddDays(7);
						}
					}
				}
			}
			// These branches have already added full dates to result. Every other rule pairs each
			// collected day with the month collected for it; the last week's days all take December.
			if (StartDate.Day == "Each" || (StartDate.Week == "Week" &&StartDate.Day!="Last"))
			{ /* nothing*/ }
			else
			{
				// Days and months are paired by index. Math.Min reuses the final month entry when
				// there are more days than months.
				for (int i = 0; i < days.Count; i++)
					result.Add(new DateTime(YearOfInterest, mons[Math.Min(i, mons.Count - 1)], days[i], hour, minute, second));
			}			
		}

		/// <summary>
		/// Collects the matching day numbers of the single month named in StartDate.Month, then
		/// appends midnight dates for those that fit the month to result. Repeated calls from
		/// GetRelativeDateStarts therefore build up starts across months. In the weekend and
		/// weekday-name branches, a Day shorter than four characters is read as an ordinal. Any
		/// other value there is "Last" or falls to the every-occurrence branch.
		/// </summary>
		private void GetDates(ref List<int> days, ref List<DateTime> result)
		{
			int day = 1;
			int month = 1;
			days.Clear();
			if (StartDate.Week == "Day")
			{
				month = ToMonthNumber(StartDate.Month);
				if (StartDate.Day != "Last" && StartDate.Day != "Each")
				{
					// The ordinal is not range-checked here. A day past the end of the month, such
					// as "31st" of April, is dropped by the final loop.
					days.Add(int.Parse(StartDate.Day.Remove(StartDate.Day.Length - 2, 2)));
				}
				else
				{
					if (StartDate.Day == "Last")
					{
						days.Add(DateTime.DaysInMonth(YearOfInterest, month));
					}
					else
					{
						int end = DateTime.DaysInMonth(YearOfInterest, month);
						for (int i = 1; i <= end; i++)
						{
							days.Add(i);
						}
					}
				}
			}
			else if (StartDate.Week == "Weekend")
			{
				month = ToMonthNumber(StartDate.Month);
				if (StartDate.Day.Length < 4)
				{
					DateTime startDate = new DateTime(YearOfInterest,month,1);
					day = int.Parse(StartDate.Day.Remove(StartDate.Day.Length - 2, 2));
					bool check = false;
					while (startDate.Month == month)
					{
						// When the month starts on a Sunday, the date steps back once to the
						// Saturday before it, so that weekend counts as the first. check stops
						// this from repeating when the loop returns to the 1st.
						if (startDate.DayOfWeek == DayOfWeek.Sunday && startDate.Day == 1 && !check)
						{
							startDate = startDate.AddDays(-1);
							check = true;
						}
						if (startDate.DayOfWeek == DayOfWeek.Saturday)
						{
							// That Saturday lies in the previous month, so the first weekend keeps
							// only its Sunday. Example: a month starting on a Sunday gives [1] for
							// "1st" and [7, 8] for "2nd".
							if ((startDate.AddDays(1).Day == 1) && (day == 1))
							{
								//do nothing
							}
							else if (startDate.AddDays((day - 1) * 7).Month == month)
								days.Add(startDate.AddDays((day - 1) * 7).Day);
						}
						else if (startDate.DayOfWeek == DayOfWeek.Sunday)
						{
							// Drops the nth weekend Sunday when it passes month end, as the
							// Saturday above is dropped.
							if (startDate.AddDays((day - 1) * 7).Month == month)	// this condition is added for sixth saturday
								days.Add(startDate.AddDays((day - 1) * 7).Day);
							break;
						}
						startDate = startDate.AddDays(1);
					}
				}
				else
				{
					if (StartDate.Day == "Last")
					{
						// Same backward walk as the whole-year version, within the chosen month:
						// any Sunday met first, then the last Saturday.
						int last = DateTime.DaysInMonth(YearOfInterest, month);
						DateTime temp = new DateTime(YearOfInterest, month, last);
						while (true)
						{
							if (temp.DayOfWeek == DayOfWeek.Sunday)
							{
								days.Add(temp.Day);
							}
							else if (temp.DayOfWeek == DayOfWeek.Saturday)
							{
								days.Add(temp.Day);
								break;
							}
							temp = temp.AddDays(-1);
						}
					}
					else
					{
						// Each weekend in the month: every Saturday and Sunday.
						DateTime startDate = new DateTime(YearOfInterest, month, 1);
						while (startDate.Month == month)
						{
							if (startDate.DayOfWeek == DayOfWeek.Saturday || startDate.DayOfWeek == DayOfWeek.Sunday)
							{
								days.Add(startDate.Day);
							}
							startDate = startDate.AddDays(1);
						}
					}					
				}
			}
			else if (StartDate.Week == "Weekday")
			{
				month = ToMonthNumber(StartDate.Month);
				if (StartDate.Day != "Last" && StartDate.Day != "Each")
				{
					// Same weekday counting as the whole-year version, starting from the 1st of
					// the chosen month.
					day = int.Parse(StartDate.Day.Remove(StartDate.Day.Length - 2, 2));
					DateTime startDate = new DateTime(YearOfInterest, month, 1);
					int i = 1;
					while (i <= day)
					{
						if (startDate.DayOfWeek != DayOfWeek.Saturday && startDate.DayOfWeek != DayOfWeek.Sunday)
						{
							i++;
						}
						if (i <= day) startDate = startDate.AddDays(1);
					}
					days.Add(startDate.Day);
				}
				else
				{
					if (StartDate.Day == "Last")
					{
						// Steps back from the month's last day over Saturdays and Sundays to the
						// last weekday.
						day = DateTime.DaysInMonth(YearOfInterest, month);
						DateTime temp = new DateTime(YearOfInterest, month, day);
						while (true)
						{
							if (temp.DayOfWeek == DayOfWeek.Sunday || temp.DayOfWeek == DayOfWeek.Saturday)
								temp = temp.AddDays(-1);
							else
							{
								break;
							}
						}
						day = temp.Day;
						days.Add(day);
					}
					else
					{
						DateTime startDate = new DateTime(YearOfInterest, month, 1);
						while (startDate.Month == month)
						{
							if (startDate.DayOfWeek != DayOfWeek.Saturday && startDate.DayOfWeek != DayOfWeek.Sunday)
							{
								days.Add(startDate.Day);
							}
							startDate = startDate.AddDays(1);
						}
					}
				}
			}
			else if (StartDate.Week == "Week")
			{
				month = ToMonthNumber(StartDate.Month);
				// The week ordinal is read by DV_Days from its leading digits. Week 1 runs from
				// the 1st to the first Saturday. For n above 1 in a month that does not start on a
				// Sunday, the date moves to the first Sunday and n drops by one, so later weeks
				// start on Sundays. Example: a month starting on a Wednesday gives 1–4 for "1st"
				// and 5–11 for "2nd".
				if (char.IsDigit(StartDate.Day[0]))
				{
					DateTime startDate = new DateTime(YearOfInterest, month, 1);

					day = DV_Days(StartDate.Day);

					if (day > 1 && startDate.DayOfWeek != DayOfWeek.Sunday)
					{
						while (startDate.Month == month && startDate.DayOfWeek != DayOfWeek.Sunday)
						{
							startDate = startDate.AddDays(1);
						}
						day--;
					}
					startDate = startDate.AddDays((day - 1) * 7);
					while (startDate.Month == month)
					{
						days.Add(startDate.Day);
						if (startDate.DayOfWeek == DayOfWeek.Saturday)
						{
							break;
						}
						startDate = startDate.AddDays(1);
					}
				}
                else
				{
					if (StartDate.Day == "Last")
					{
						// Same last-week walk as the whole-year version, ending at the month's
						// last day.
						int last = DateTime.DaysInMonth(YearOfInterest, month);
						DateTime temp = new DateTime(YearOfInterest, month, last);
						bool isSaturday = false;
						if (temp.DayOfWeek == DayOfWeek.Saturday)
						{
							isSaturday = true;
						}
						while (true)
						{
							if (temp.DayOfWeek == DayOfWeek.Saturday)
							{
								if (!isSaturday)
								{
									break;
								}
								else
									days.Add(temp.Day);
							}
							else
							{
								days.Add(temp.Day);
							}
							temp = temp.AddDays(-1);
							isSaturday = false;
						}
					}
					else
					{
						// Each week in the month: every day of the month.
						DateTime startDate = new DateTime(YearOfInterest, month, 1);
						while (startDate.Month == month)
						{
							days.Add(startDate.Day);
							startDate = startDate.AddDays(1);
						}
					}
				}
			}
			else if (StartDate.Week == "Sunday")
			{
				month = ToMonthNumber(StartDate.Month);
				// nth Sunday of the month: the first Sunday plus (n-1) weeks. It is dropped when
				// it falls past the month's end, as with a "5th" in a month that has four Sundays.
				if (StartDate.Day.Length < 4)
				{
					DateTime startDate = new DateTime(YearOfInterest, month, 1);
					while (startDate.DayOfWeek != DayOfWeek.Sunday)
						startDate = startDate.AddDays(1);
					day = int.Parse(StartDate.Day.Remove(StartDate.Day.Length - 2, 2));
					startDate = startDate.AddDays((day - 1) * 7);
					day = startDate.Day;
					if (startDate.Month == month)
						days.Add(day);
				}
				else
				{
					if (StartDate.Day == "Last")
					{
						day = DateTime.DaysInMonth(YearOfInterest, month);
						DateTime temp = new DateTime(YearOfInterest,month,day);
						while (temp.DayOfWeek != DayOfWeek.Sunday)
							temp = temp.AddDays(-1);
						day = temp.Day;
						days.Add(day);
					}
					else
					{
						// Every Sunday: the day numbers from the month's first Sunday to its last
						// Sunday, in steps of 7.
						DateTime st = new DateTime(YearOfInterest,month,1);
						while (st.DayOfWeek != DayOfWeek.Sunday)
						{
							st = st.AddDays(1);
						}
						int stday = st.Day;
						int end = DateTime.DaysInMonth(YearOfInterest, month);
						st = new DateTime(YearOfInterest, month, end);
						while (st.DayOfWeek != DayOfWeek.Sunday)
						{
							st = st.AddDays(-1);
						}
						int endday = st.Day;
						for (int i = stday; i <= endday; i += 7)
						{
							days.Add(i);
						}
					}
				}
			}
			else if (StartDate.Week == "Monday")
			{
				// Same logic as the Sunday branch, here for Monday; the following branches repeat
				// it for each remaining weekday.
				month = ToMonthNumber(StartDate.Month);
				if (StartDate.Day.Length < 4)
				{
					DateTime startDate = new DateTime(YearOfInterest, month, 1);
					while (startDate.DayOfWeek != DayOfWeek.Monday)
						startDate = startDate.AddDays(1);
					day = int.Parse(StartDate.Day.Remove(StartDate.Day.Length - 2, 2));
					startDate = startDate.AddDays((day - 1) * 7);
					day = startDate.Day;
					if (startDate.Month == month)
						days.Add(day);
				}
				else
				{
					if (StartDate.Day == "Last")
					{
						day = DateTime.DaysInMonth(YearOfInterest, month);
						DateTime temp = new DateTime(YearOfInterest, month, day);
						while (temp.DayOfWeek != DayOfWeek.Monday)
							temp = temp.AddDays(-1);
						day = temp.Day;
						days.Add(day);
					}
					else
					{
						DateTime st = new DateTime(YearOfInterest, month, 1);
						while (st.DayOfWeek != DayOfWeek.Monday)
						{
							st = st.AddDays(1);
						}
						int stday = st.Day;
						int end = DateTime.DaysInMonth(YearOfInterest, month);
						st = new DateTime(YearOfInterest, month, end);
						while (st.DayOfWeek != DayOfWeek.Monday)
						{
							st = st.AddDays(-1);
						}
						int endday = st.Day;
						for (int i = stday; i <= endday; i += 7)
						{
							days.Add(i);
						}
					}
				}
			}
			else if (StartDate.Week == "Tuesday")
			{
				month = ToMonthNumber(StartDate.Month);
				if (StartDate.Day.Length < 4)
				{
					DateTime startDate = new DateTime(YearOfInterest, month, 1);
					while (startDate.DayOfWeek != DayOfWeek.Tuesday)
						startDate = startDate.AddDays(1);
					day = int.Parse(StartDate.Day.Remove(StartDate.Day.Length - 2, 2));
					startDate = startDate.AddDays((day - 1) * 7);
					day = startDate.Day;
					if (startDate.Month == month)
						days.Add(day);
				}
				else
				{
					if (StartDate.Day == "Last")
					{
						day = DateTime.DaysInMonth(YearOfInterest, month);
						DateTime temp = new DateTime(YearOfInterest, month, day);
						while (temp.DayOfWeek != DayOfWeek.Tuesday)
							temp = temp.AddDays(-1);
						day = temp.Day;
						days.Add(day);
					}
					else
					{
						DateTime st = new DateTime(YearOfInterest, month, 1);
						while (st.DayOfWeek != DayOfWeek.Tuesday)
						{
							st = st.AddDays(1);
						}
						int stday = st.Day;
						int end = DateTime.DaysInMonth(YearOfInterest, month);
						st = new DateTime(YearOfInterest, month, end);
						while (st.DayOfWeek != DayOfWeek.Tuesday)
						{
							st = st.AddDays(-1);
						}
						int endday = st.Day;
						for (int i = stday; i <= endday; i += 7)
						{
							days.Add(i);
						}
					}
				}
			}
			else if (StartDate.Week == "Wednesday")
			{
				month = ToMonthNumber(StartDate.Month);
				if (StartDate.Day.Length < 4)
				{
					DateTime startDate = new DateTime(YearOfInterest, month, 1);
					while (startDate.DayOfWeek != DayOfWeek.Wednesday)
						startDate = startDate.AddDays(1);
					day = int.Parse(StartDate.Day.Remove(StartDate.Day.Length - 2, 2));
					startDate = startDate.AddDays((day - 1) * 7);
					day = startDate.Day;
					if (startDate.Month == month)
						days.Add(day);
				}
				else
				{
					if (StartDate.Day == "Last")
					{
						day = DateTime.DaysInMonth(YearOfInterest, month);
						DateTime temp = new DateTime(YearOfInterest, month, day);
						while (temp.DayOfWeek != DayOfWeek.Wednesday)
							temp = temp.AddDays(-1);
						day = temp.Day;
						days.Add(day);
					}
					else
					{
						DateTime st = new DateTime(YearOfInterest, month, 1);
						while (st.DayOfWeek != DayOfWeek.Wednesday)
						{
							st = st.AddDays(1);
						}
						int stday = st.Day;
						int end = DateTime.DaysInMonth(YearOfInterest, month);
						st = new DateTime(YearOfInterest, month, end);
						while (st.DayOfWeek != DayOfWeek.Wednesday)
						{
							st = st.AddDays(-1);
						}
						int endday = st.Day;
						for (int i = stday; i <= endday; i += 7)
						{
							days.Add(i);
						}
					}
				}
			}
			else if (StartDate.Week == "Thursday")
			{
				month = ToMonthNumber(StartDate.Month);
				if (StartDate.Day.Length < 4)
				{
					DateTime startDate = new DateTime(YearOfInterest, month, 1);
					while (startDate.DayOfWeek != DayOfWeek.Thursday)
						startDate = startDate.AddDays(1);
					day = int.Parse(StartDate.Day.Remove(StartDate.Day.Length - 2, 2));
					startDate = startDate.AddDays((day - 1) * 7);
					day = startDate.Day;
					if (startDate.Month == month)
						days.Add(day);
				}
				else
				{
					if (StartDate.Day == "Last")
					{
						day = DateTime.DaysInMonth(YearOfInterest, month);
						DateTime temp = new DateTime(YearOfInterest, month, day);
						while (temp.DayOfWeek != DayOfWeek.Thursday)
							temp = temp.AddDays(-1);
						day = temp.Day;
						days.Add(day);
					}
					else
					{
						DateTime st = new DateTime(YearOfInterest, month, 1);
						while (st.DayOfWeek != DayOfWeek.Thursday)
						{
							st = st.AddDays(1);
						}
						int stday = st.Day;
						int end = DateTime.DaysInMonth(YearOfInterest, month);
						st = new DateTime(YearOfInterest, month, end);
						while (st.DayOfWeek != DayOfWeek.Thursday)
						{
							st = st.AddDays(-1);
						}
						int endday = st.Day;
						for (int i = stday; i <= endday; i += 7)
						{
							days.Add(i);
						}
					}
				}
			}
			else if (StartDate.Week == "Friday")
			{
				month = ToMonthNumber(StartDate.Month);
				if (StartDate.Day.Length < 4)
				{
					DateTime startDate = new DateTime(YearOfInterest, month, 1);
					while (startDate.DayOfWeek != DayOfWeek.Friday)
						startDate = startDate.AddDays(1);
					day = int.Parse(StartDate.Day.Remove(StartDate.Day.Length - 2, 2));
					startDate = startDate.AddDays((day - 1) * 7);
					day = startDate.Day;
					if (startDate.Month == month)
						days.Add(day);
				}
				else
				{
					if (StartDate.Day == "Last")
					{
						day = DateTime.DaysInMonth(YearOfInterest, month);
						DateTime temp = new DateTime(YearOfInterest, month, day);
						while (temp.DayOfWeek != DayOfWeek.Friday)
							temp = temp.AddDays(-1);
						day = temp.Day;
						days.Add(day);
					}
					else
					{
						DateTime st = new DateTime(YearOfInterest, month, 1);
						while (st.DayOfWeek != DayOfWeek.Friday)
						{
							st = st.AddDays(1);
						}
						int stday = st.Day;
						int end = DateTime.DaysInMonth(YearOfInterest, month);
						st = new DateTime(YearOfInterest, month, end);
						while (st.DayOfWeek != DayOfWeek.Friday)
						{
							st = st.AddDays(-1);
						}
						int endday = st.Day;
						for (int i = stday; i <= endday; i += 7)
						{
							days.Add(i);
						}
					}
				}
			}
			else if (StartDate.Week == "Saturday")
			{
				month = ToMonthNumber(StartDate.Month);
				if (StartDate.Day.Length < 4)
				{
					DateTime startDate = new DateTime(YearOfInterest, month, 1);
					while (startDate.DayOfWeek != DayOfWeek.Saturday)
						startDate = startDate.AddDays(1);
					day = int.Parse(StartDate.Day.Remove(StartDate.Day.Length - 2, 2));
					startDate = startDate.AddDays((day - 1) * 7);
					day = startDate.Day;
					if (startDate.Month == month)
						days.Add(day);
				}
				else
				{
					if (StartDate.Day == "Last")
					{
						day = DateTime.DaysInMonth(YearOfInterest, month);
						DateTime temp = new DateTime(YearOfInterest, month, day);
						while (temp.DayOfWeek != DayOfWeek.Saturday)
							temp = temp.AddDays(-1);
						day = temp.Day;
						days.Add(day);
					}
					else
					{
						DateTime st = new DateTime(YearOfInterest, month, 1);
						while (st.DayOfWeek != DayOfWeek.Saturday)
						{
							st = st.AddDays(1);
						}
						int stday = st.Day;
                        int end = DateTime.DaysInMonth(YearOfInterest, month);
						st = new DateTime(YearOfInterest, month, end);
						while (st.DayOfWeek != DayOfWeek.Saturday)
						{
							st = st.AddDays(-1);
						}
						int endday = st.Day;
						for (int i = stday; i <= endday; i += 7)
						{
							days.Add(i);
						}
					}
				}
			}
			// Each day number becomes a date by parsing a year/month/day text at 00:00:00. Numbers
			// beyond the month's length are skipped.
			foreach (int d in days)
			{
				DateTime dt;
				dt = new DateTime();
				int end = DateTime.DaysInMonth(YearOfInterest, month);
				if (d <= end)
				{
					string temp = YearOfInterest.ToString() + '/' + month.ToString() + '/' + d.ToString() + ' ' + 0.ToString() + ':' + 0.ToString() + ':' + 0.ToString();
					dt = DateTime.Parse(temp);
					result.Add(dt);
				}
			}
		}

		/// <summary>
		/// To the month number.
		/// </summary>
		/// <param name="month">The month.</param>
		/// <returns></returns>
		private int ToMonthNumber(string month)
		{
			// Exact English month names map to 1–12 and anything else returns 0. A month of 0
			// makes the DateTime calls in GetDates throw ArgumentOutOfRangeException.
			int result = 0;
			switch (month)
			{
				case "January":
					result = 1;
					break;
				case "February":
					result = 2;
					break;
				case "March":
					result = 3;
					break;
				case "April":
					result = 4;
					break;
				case "May":
					result = 5;
					break;
				case "June":
					result = 6;
					break;
				case "July":
					result = 7;
					break;
				case "August":
					result = 8;
					break;
				case "September":
					result = 9;
					break;
				case "October":
					result = 10;
					break;
				case "November":
					result = 11;
					break;
				case "December":
					result = 12;
					break;
				default:
					result = 0;
					break;
			}
			return result;
		}

		/// <summary>
		/// Determines whether the specified day of interest is holiday, irrespective of its state.
		/// </summary>
		/// <param name="dt">The specified day of interest.</param>
		/// <returns>
		/// <c>true</c> if holiday occurs on the specified date; otherwise, <c>false</c>.
		/// </returns>
		public bool IsDayHoliday(DateTime dt)
		{
			// Compares calendar dates only, so the time of day and HolidayState are ignored.
			return this.HolidayDates.Exists((d) => d.Date == dt.Date);
		}

		/// <summary>
		/// Gets the clone of sprcified TelnoniaHoliday object to initialization of the date list.
		/// </summary>
		public TelnoniaHoliday GetClone()
		{
			TelnoniaHoliday clone = null;
			// Returns null for a holiday whose record id is -1. The clone is built through the
			// public constructors, so its own id is -1 and its expansion skips the previous-year
			// carry-over. It also shares the StartDate and EndDate objects with this holiday.
			if (SRecord_NumId_ != -1)
			{
				if (DateType == enmDateType.SpecificDate)
				{
					clone = new TelnoniaHoliday(Name, StartDate, EndDate);
				}
				else
				{
					clone = new TelnoniaHoliday(Name, StartDate, Length);
				}
				clone.HolidayState = HolidayState;
				clone.InitializeResetDateTime(YearOfInterest);
			}
			return clone;
		}

		/// <summary>
		/// finds whether the specified DateTime object is a holiday.
		/// if yes, the state of the specified holiday occurance is returned.
		/// </summary>
		/// <param name="dt">The DateTime the object whose status is required.</param>
		/// <returns>
		/// the state of the specified day.
		/// </returns>
		protected internal enmDayHolidayStatus IsDayAHoliday(DateTime dt)
		{
			// A match returns HolidayEnabled at once unless HolidayState is Disable; in that case
			// the disabled state is recorded and the search goes on. No match gives NonHoliday.
			// Any state other than Disable counts as enabled.
			enmEnableDisable state = enmEnableDisable.Enable;

			// A holiday that has not been expanded, or that covers no dates, never matches.
			if (HolidayDates.Count == 0)
				return enmDayHolidayStatus.NonHoliday;
			foreach (DateTime datetim in this.HolidayDates)
			{
				if (datetim.Date.Equals(dt.Date))
				{
					if (HolidayState == enmEnableDisable.Disable)
						state = HolidayState;
					else
						return enmDayHolidayStatus.HolidayEnabled; // Return immediately because HolidayEnabled is highest priority
				}
			}
			if (state == enmEnableDisable.Disable)
				return enmDayHolidayStatus.HolidayDisabled;
			return enmDayHolidayStatus.NonHoliday;

		}

		/// <summary>
		/// Checks the day of interest is a holiday.
		/// </summary>
		/// <param name="dt">The day of interest.</param>
		/// <param name="holidays">The list of holidays.</param>
		/// <returns>the state of the specified day.</returns>
		public static enmDayHolidayStatus HolidayPriorityStatusOnDayOfInterest(DateTime dt, List<TelnoniaHoliday> holidays)
		{
			// Enabled in any holiday wins outright. Otherwise the day is Disabled if some holiday
			// disables it, and NonHoliday if none does, including for an empty list. Each holiday
			// should already be expanded for the year that contains dt.
			enmDayHolidayStatus stateOfDay = enmDayHolidayStatus.NonHoliday;
			foreach (TelnoniaHoliday hd in holidays)
			{
				enmDayHolidayStatus temp = hd.IsDayAHoliday(dt);
				if (temp == enmDayHolidayStatus.HolidayEnabled)
                    return enmDayHolidayStatus.HolidayEnabled;   // Enable will be highest priority
				else if(temp == enmDayHolidayStatus.HolidayDisabled)
                    stateOfDay = enmDayHolidayStatus.HolidayDisabled;
			
			}
			return stateOfDay;
		}

		private void SortInChronologicalOrder()
		{
		}

		public override void InitializeResetDateTime(int yearOfInterest)
		{
			// The year has to be stored before SetStart, which reads it throughout. Calling this
			// again with another year rebuilds every list. StartTime's lazy build, by contrast,
			// runs with whatever year is stored, which starts at 0.
			this.YearOfInterest = yearOfInterest;
			SetStart();
		}

		/// <summary>
		/// fixes the range where the holiday begin (same year).
		/// calculated the range where the holiday ends (maybe next year)
		/// </summary>
		private bool FixRange()
		{
			// Accepts the range only when one of the dates read with GetSpecificDate(false, false)
			// is already in the year of interest. A date outside that year is re-read with the
			// other flags.
			bool result = false;
			if (DateType == enmDateType.SpecificDate)
			{
				DateTime dtStart = StartDate.GetSpecificDate(false, false);	// do not check for leap date.
				DateTime dtEnd = EndDate.GetSpecificDate(false, false);		// do not check for leap date.
				if (dtStart.Year == YearOfInterest || dtEnd.Year == YearOfInterest)
				{
					if (dtStart.Year != YearOfInterest)
						dtStart = StartDate.GetSpecificDate(true, true);
					if (dtEnd.Year != YearOfInterest)
						dtEnd = EndDate.GetSpecificDate(true, false);
					// Pushes the end forward a year at a time, writing each new year into EndDate,
					// until it is not before the start. Example: 24 December to 2 January ends in
					// the following year.
					while (dtEnd.Date < dtStart.Date)
					{
						EndDate.Year = (dtEnd.Year + 1).ToString();
						dtEnd = EndDate.GetSpecificDate(true, false);
					}
					result = true;
				}
			}
			return result;			
		}

		private int DV_Days(string s)
		{
			// The regex replacement keeps the leading run of digits, which is then parsed: "3
			// days" gives 3 and "12th" gives 12. Null, empty, or text without leading digits gives
			// 0.
			int result = 0;

			if (!string.IsNullOrEmpty(s))
			{
				string num = Regex.Replace(s, @"(\d+)*(.*)", "$1");
				int.TryParse(num, out result);
			}

			return result;
		}
	}
}
