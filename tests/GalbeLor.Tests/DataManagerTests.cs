/*
 * Round-trips time switches through DataManager's storage and checks the static undo/redo manager.
 * SwitchWithSchedule builds a switch whose event, zone and override hold the switch's own circuit,
 * zone and holiday objects. This lets the load test check that those links come back as the same
 * instances, not as copies. The storage test points the settings variables at a temporary folder
 * and clears them in finally. The undo test follows the pattern of changing the list first and
 * then recording a memento.
 */
using System;
using System.IO;
using System.Linq;
using GalbeLor.Basics;
using GalbeLor.BL;
using GalbeLor.Models;
using GalbeLor.Models.Enums;
using GalbeLor.Models.UndoRedo;
using Xunit;

namespace GalbeLor.Tests
{
    public class DataManagerTests
    {
        private static TelnoniaTimeSwitch SwitchWithSchedule()
        {
            var ts = new TelnoniaTimeSwitch { Name = "Plant", IPAddress = "127.0.0.1", StaggerTime = "3 sec" };
            // The chained assignment marks circuits 0 and 1 in use; after loading,
            // InUseCircuitCount must be 2 of the 16 circuits.
            ts.Circuits[0].IsInUse = ts.Circuits[1].IsInUse = true;
            ts.Circuits[1].Name = "Pumps";
            // The zone gets its own list, which holds circuit 1 by reference.
            var zone = new TelnoniaZone { Name = "Yard", Circuits = new CCircuitList() };
            zone.Circuits.Add(ts.Circuits[1]);
            ts.Zones.Add(zone);
            // The holiday goes into both the event's Holidays and the switch's EventHolidayList,
            // so after loading, the event's entry must be that same list object.
            var holiday = new TelnoniaHoliday("Fair", new TelnoniaDate("10", "", "June", "2024"), new TelnoniaDate("11", "", "June", "2024"));
            var ev = new TelnoniaEvent { Name = "Open", DateType = enmDateType.SpecificDate, Date = new TelnoniaDate("9", "", "June", "") };
            ev.Circuits.Add(ts.Circuits[0]);
            ev.Zones.Add(zone);
            ev.Holidays.Add(holiday);
            ts.EventHolidayList.Add(ev);
            ts.EventHolidayList.Add(holiday);
            var over = new TelnoniaExternalOverride { ExternalOverrideNumber = 0, OverrideType = enmOverrideType.Maintained };
            over.Circuits.Add(ts.Circuits[1]);
            over.Zones.Add(zone);
            ts.ExternalOverrides.Add(over);
            return ts;
        }

        [Fact]
        public void SavedSwitchesComeBackWithTheirScheduleRelinked()
        {
            // Both variables point at a unique temporary folder, so the load and save below do not
            // touch the user's settings; the first load must come back empty.
            string appData = Path.Combine(Path.GetTempPath(), "galbelor-" + Guid.NewGuid());
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", appData);
            Environment.SetEnvironmentVariable("APPDATA", appData);
            try
            {
                Assert.Empty(DataManager.LoadTimeSwitches());
                DataManager.SaveTimeSwitches(new TelnoniaTimeSwitches { SwitchWithSchedule() });

                // Single fails unless exactly one switch was saved and reloaded.
                TelnoniaTimeSwitch ts = DataManager.LoadTimeSwitches().Single();
                Assert.Equal(new[] { "Plant", "3 sec", "127.0.0.1" }, new[] { ts.Name, ts.StaggerTime, ts.IPAddress });
                Assert.Equal(16, ts.Circuits.Count);
                Assert.Equal(2, ts.InUseCircuitCount);
                Assert.Equal("Pumps", ts.Circuits[1].Name);

                TelnoniaEvent ev = ts.GetAllEvents().Single();
                TelnoniaHoliday holiday = ts.GetAllHolidays().Single();
                Assert.Equal("Open", ev.Name);
                // Assert.Same checks reference identity: the loaded event's circuit, zone and
                // holiday must be the switch's own objects.
                Assert.Same(ts.Circuits[0], ev.Circuits.Single());
                Assert.Same(ts.Zones[0], ev.Zones.Single());
                Assert.Same(holiday, ev.Holidays.Single());
                Assert.Same(ts.Circuits[1], ts.Zones[0].Circuits.Single());
                TelnoniaExternalOverride over = ts.ExternalOverrides.Single();
                Assert.Equal(enmOverrideType.Maintained, over.OverrideType);
                Assert.Same(ts.Circuits[1], over.Circuits.Single());
                Assert.Same(ts.Zones[0], over.Zones.Single());
            }
            finally
            {
                // Setting the variables to null removes them so later tests do not inherit the
                // folder; the folder is deleted recursively only if it was created.
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
                Environment.SetEnvironmentVariable("APPDATA", null);
                if (Directory.Exists(appData)) Directory.Delete(appData, true);
            }
        }

        [Fact]
        public void SavingAnEnvironmentSplitsTheEventsFromTheHolidays()
        {
            string path = Path.GetTempFileName();
            try
            {
                var ts = SwitchWithSchedule();
                // Saving to an explicit path splits the mixed EventHolidayList: the event goes to
                // EventList, the holiday to EventHList, and the file holds an EventHList element.
                DataManager.SaveEnvironment(new TelnoniaTimeSwitches { ts }, path);
                Assert.Equal("Open", ts.EventList.Single().Name);
                Assert.Equal("Fair", ts.EventHList.Single().Name);
                Assert.Contains("<EventHList>", File.ReadAllText(path));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void UndoRedoManagerWorksOnTheListItWasGiven()
        {
            var ts = new TelnoniaTimeSwitch();
            // Before InitializeManager, Do records nothing, so CanUndo stays false.
            UndoRedoManager.Do(new AddEventHolidayMemento());
            Assert.False(UndoRedoManager.CanUndo);

            UndoRedoManager.InitializeManager(ts.EventHolidayList);
            // The two Do calls between BeginCompoundDo and EndCompoundDo form one step: a single
            // Undo removes both entries and a single Redo restores "A" and "B" in order.
            UndoRedoManager.BeginCompoundDo();
            ts.EventHolidayList.Add(new TelnoniaEvent { Name = "A" });
            UndoRedoManager.Do(new AddEventHolidayMemento());
            ts.EventHolidayList.Add(new TelnoniaEvent { Name = "B" });
            UndoRedoManager.Do(new AddEventHolidayMemento());
            UndoRedoManager.EndCompoundDo();

            UndoRedoManager.Undo();
            Assert.Empty(ts.EventHolidayList);
            UndoRedoManager.Redo();
            Assert.Equal(new[] { "A", "B" }, ts.EventHolidayList.Select(e => e.Name));

            // After DeinitializeManager no history remains: CanUndo is false, and Undo leaves both
            // entries in place.
            UndoRedoManager.DeinitializeManager();
            Assert.False(UndoRedoManager.CanUndo);
            UndoRedoManager.Undo();
            Assert.Equal(2, ts.EventHolidayList.Count);
        }
    }
}
