/*
 * Persists the application's time-switch collection and its settings as XML. The default files
 * live in a GalbeLor folder under the user's roaming application-data folder, while environment
 * files can be saved to and loaded from any path. Before each save, the mixed event/holiday list
 * on every switch is split into separate event and holiday lists. After each load those lists are
 * merged back and object references are relinked, so the split and merge helpers work as a pair.
 * Errors are written to DataLog and, in DEBUG builds only, shown in message boxes; most public
 * methods swallow them rather than throw.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Soap;

using GalbeLor.Models;
using GalbeLor.Models.Settings;
using GalbeLor.Models.Settings.State;
using EH = GalbeLor.Models.TelnoniaEventHoliday;

namespace GalbeLor.BL
{
    public static class DataManager
    {
        /// <summary>
        /// The collection that OnExceptionSave writes out; this class never assigns it.
        /// </summary>
        public static TelnoniaTimeSwitches allTimeSwitches;

        /// <summary>
        /// FileMode.Create creates the file or truncates an existing one, and FileShare.None keeps
        /// other handles off the file while it is written.
        /// </summary>
        private static void Save(string filePath, XmlSerializer serializer, object obj)
        {
            using (Stream s = new FileStream(filePath, FileMode.Create,
                                             FileAccess.Write, FileShare.None))
            {
                serializer.Serialize(s, obj);
            }
        }

        /// <summary>
        /// Returns the deserialized object uncast. Callers use 'as', so a file whose root is of
        /// another type comes back as null.
        /// </summary>
        private static object Load(String filePath, XmlSerializer deserializer)
        {
            object obj;
            using (XmlReader xmlReader = XmlReader.Create(filePath))
            {
                obj = deserializer.Deserialize(xmlReader);
                xmlReader.Close();
            }
            return obj;
        }

        #region TimeSwitch methods

        public static void SaveTimeSwitches(TelnoniaTimeSwitches toSave)
        {
            try
            {
                // Unlike the load path, this does not create the GalbeLor folder. If the folder
                // does not exist yet, the FileStream throws and the error is only logged.
                String timeSwitchesFilePath =
                         Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                         "GalbeLor\\TimeSwitches.xml");
                var timeSwitchesSerializer = new XmlSerializer(typeof(TelnoniaTimeSwitches));

                // Rebuilds EventList and EventHList on every switch from its current mixed list,
                // changing toSave itself, so the file holds the latest events and holidays.
                SplitEventHolidayLists(toSave);
                Save(timeSwitchesFilePath, timeSwitchesSerializer, toSave);
            }
            catch (Exception ex)
            {
                DataLog.Log(ex.Message);
                DataLog.Log(ex.StackTrace);
                ShowDebugAlert(ex);
            }
        }

        public static TelnoniaTimeSwitches LoadTimeSwitches()
        {
            // If reading the file throws, this empty collection is what gets returned, so a failed
            // read yields an empty set rather than null.
            var timeSwitches = new TelnoniaTimeSwitches();

            try
            {
                String timeSwitchesFilePath =
                     Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                     "GalbeLor\\TimeSwitches.xml");
                String appDataDirectoryPath =
                     Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GalbeLor");
                if (!Directory.Exists(appDataDirectoryPath))
                {
                    Directory.CreateDirectory(appDataDirectoryPath);
                }

                // On a first run this writes an empty collection and then reads it straight back,
                // so the load below runs the same way every time.
                if (!File.Exists(timeSwitchesFilePath))
                {
                    // No file, create an empty xml file
                    SaveTimeSwitches(new TelnoniaTimeSwitches());
                }

                var timeSwitchesDeserializer = new XmlSerializer(typeof(TelnoniaTimeSwitches));
                // The file's root must be TelnoniaTimeSwitches. Otherwise 'as' gives null, the
                // merge below throws, the exception is caught and null is returned.
                timeSwitches = Load(timeSwitchesFilePath, timeSwitchesDeserializer) as TelnoniaTimeSwitches;
                // Restores each switch's mixed list and relinks its references. This must follow
                // every load, because it reverses the split done on save.
                MergeEventHolidayLists(timeSwitches);
            }
            catch (Exception ex)
            {
                DataLog.Log(ex.Message);
                DataLog.Log(ex.StackTrace);
                ShowDebugAlert(ex);
            }


            return timeSwitches;
        }

        #endregion

        #region App Setting methods
        public static void SaveAppSettings()
        {
            try
            {
                String appSettingsFilePath =
                         Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                         "GalbeLor\\AppSettings.xml");
                var appSettingsSerializer = new XmlSerializer(typeof(ApplicationSettings));

                // Writes the shared static TelnoniaState.AppSettings, so whatever it holds at this
                // moment is what gets saved.
                Save(appSettingsFilePath, appSettingsSerializer, TelnoniaState.AppSettings);
            }
            catch (Exception ex)
            {
                DataLog.Log(ex.Message);
                DataLog.Log(ex.StackTrace);
                ShowDebugAlert(ex);
            }
        }

        public static void LoadAppSettings()
        {
            try
            {
                String appSettingsFilePath =
                     Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                     "GalbeLor\\AppSettings.xml");
                String appDataDirectoryPath =
                     Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GalbeLor");
                if (!Directory.Exists(appDataDirectoryPath))
                {
                    Directory.CreateDirectory(appDataDirectoryPath);
                }

                // On a first run this writes whatever TelnoniaState.AppSettings holds at that
                // moment.
                if (!File.Exists(appSettingsFilePath))
                {
                    // No file, create an empty xml file
                    SaveAppSettings();
                }

                var appSettingsDeserializer = new XmlSerializer(typeof(ApplicationSettings));
                // Replaces the shared settings object. A file whose root is not
                // ApplicationSettings sets it to null, while a read error leaves the previous
                // value in place.
                TelnoniaState.AppSettings = Load(appSettingsFilePath, appSettingsDeserializer) as ApplicationSettings;

            }
            catch (Exception ex)
            {
                DataLog.Log(ex.Message);
                DataLog.Log(ex.StackTrace);
                ShowDebugAlert(ex);
            }

        }
        #endregion

        /// <summary>
        /// Writes allTimeSwitches to the default TimeSwitches.xml. The split step inside the save
        /// changes those switches.
        /// </summary>
        public static void OnExceptionSave()
        {
            SaveTimeSwitches(allTimeSwitches);
        }


        /// <summary>
        /// Serializes to an in-memory string. The catch only rethrows, so errors reach the caller.
        /// </summary>
        private static String tsSerialize(TelnoniaTimeSwitches tsData)
        {
            try
            {
                var timeSwitchesSerializer = new XmlSerializer(typeof(TelnoniaTimeSwitches));
                TextWriter textWriter = new StringWriter();
                timeSwitchesSerializer.Serialize(textWriter, tsData);
                return textWriter.ToString();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Parses a string in the form tsSerialize produces. Unlike the file loads, it does not
        /// merge the lists or relink references.
        /// </summary>
        private static TelnoniaTimeSwitches tsDeserialize(String tsData)
        {
            XmlSerializer deserializer = new XmlSerializer(typeof(TelnoniaTimeSwitches));
            TextReader textReader = new StringReader(tsData);
            return (TelnoniaTimeSwitches)deserializer.Deserialize(textReader);
        }

        /// <summary>
        /// Writes toSave to path with the SOAP formatter, then reads the file straight back; the
        /// object read back is not used. No exception is caught here, so a failed write or read
        /// throws to the caller.
        /// </summary>
        public static void SaveEnvironmentx(TelnoniaTimeSwitches toSave, String path)
        {
            SoapFormatter formatter = new SoapFormatter();
            //Serialize object to a text file
            using (Stream writeStream = File.Open(path, FileMode.OpenOrCreate, FileAccess.ReadWrite))
            {
                formatter.Serialize(writeStream, toSave);
            }

            SoapFormatter readFormatter = new SoapFormatter();
            using (Stream readStream = File.Open(path, FileMode.Open, FileAccess.Read))
            {
                TelnoniaTimeSwitches readBack = (TelnoniaTimeSwitches)
                                               readFormatter.Deserialize(readStream);
            }
        }

        /// <summary>
        /// Rebuilds EventList and EventHList on each switch from its mixed EventHolidayList,
        /// changing toSave itself, then writes the result to path. Errors are logged, not rethrown,
        /// and false is returned when the file was not written.
        /// </summary>
        public static bool SaveEnvironment(TelnoniaTimeSwitches toSave, String path)
        {
            try
            {

                SplitEventHolidayLists(toSave);

                var serializer = new XmlSerializer(typeof(TelnoniaTimeSwitches));
                String toSaveString = String.Empty;
                // Serializing to a string and parsing it with XmlDocument both happen before the
                // file is opened, so an error in either step leaves any existing file at path
                // untouched.
                toSaveString = tsSerialize(toSave);

                XmlDocument contentsToSave = new XmlDocument();
                contentsToSave.LoadXml(toSaveString);
                contentsToSave.Save(path);
            }
            catch (Exception ex)
            {
                DataLog.Log(ex.Message);
                DataLog.Log(ex.StackTrace);
                ShowDebugAlert(ex);
                return false;
            }
            return true;
        }

        public static TelnoniaTimeSwitches LoadEnvironment(String path, bool flag)
        {
            var timeSwitches = new TelnoniaTimeSwitches();

            try
            {
                // A missing file returns null without any logging; flag only decides whether the
                // user is shown a message.
                if (!File.Exists(path))
                {
                    if (flag)
                        MessageBox.Show("Environment file, " + path + ", was not found", "Environment not found");
                    return null;
                }

                var deserializer = new XmlSerializer(typeof(TelnoniaTimeSwitches));
                // If the root is of another type, timeSwitches becomes null, the merge then throws
                // and the catch returns null. Callers must check for null.
                timeSwitches = Load(path, deserializer) as TelnoniaTimeSwitches;

                MergeEventHolidayLists(timeSwitches);
            }
            catch (Exception ex)
            {
                DataLog.Log(ex.Message);
                DataLog.Log(ex.StackTrace);
                ShowDebugAlert(ex);
                return null;
            }
            return timeSwitches;
        }

        /// <summary>
        /// Splits each switch's event/holiday list into the EventList and EventHList that are saved.
        /// </summary>
        private static void SplitEventHolidayLists(TelnoniaTimeSwitches toSave)
        {
            // splitting the eventholidays into updated collections of eventlist or holidaylist
            foreach (TelnoniaTimeSwitch ts in toSave)
            {
                List<EH> eList;
                List<EH> hList;
                try
                {
                    // Types are compared exactly, so a subclass of TelnoniaEvent or
                    // TelnoniaHoliday lands in neither list.
                    eList = ts.EventHolidayList.FindAll(x => x.GetType() == typeof(TelnoniaEvent));
                    hList = ts.EventHolidayList.FindAll(x => x.GetType() == typeof(TelnoniaHoliday));
                }
                catch (ArgumentNullException)
                {
                    // Rethrows unchanged, so the exception leaves this helper and is caught by the
                    // calling save method.
                    throw;
                }
                // Every save replaces both lists with new ones. The asserts run only in DEBUG
                // builds and check that building the lists dropped nothing.
                ts.EventList = new CEventList(eList);
                Debug.Assert(ts.EventList.Count == eList.Count, "CEList Count != EHList Filtered Count" + ts.EventList.Count + ", " + eList.Count);
                ts.EventHList = new CHolidayList(hList);
                Debug.Assert(ts.EventHList.Count == hList.Count, "CHList Count != EHList Filtered Count" + ts.EventHList.Count + ", " + hList.Count);
            }
        }

        /// <summary>
        /// Rebuilds each loaded switch's event/holiday list from the saved EventList and EventHList,
        /// and relinks it (the XML holds copies of the circuits, zones and holidays).
        /// </summary>
        private static void MergeEventHolidayLists(TelnoniaTimeSwitches loaded)
        {
            //Load eventholidays
            foreach (TelnoniaTimeSwitch ts in loaded)
            {
                // AddRange appends, so anything the list already held stays in front, followed by
                // all events and then all holidays.
                ts.EventHolidayList.AddRange(ts.EventList);
                ts.EventHolidayList.AddRange(ts.EventHList);
                RelinkReferences(ts);
            }
        }

        /// <summary>
        /// Points the circuits, zones and holidays that the switch's zones, events and overrides
        /// refer to at the switch's own objects with the same ids.
        /// </summary>
        internal static void RelinkReferences(TelnoniaTimeSwitch ts)
        {
            // Zones are relinked to circuits first. The zones handed to events and overrides on
            // the following lines then already point at this switch's circuits.
            ts.Zones.ReplaceByKey(ts.Circuits);
            ts.EventHolidayList.ReplaceByKey(ts.Circuits);
            ts.EventHolidayList.ReplaceByKey(ts.Zones);
            ts.EventHolidayList.ReplaceByKey(ts.GetAllHolidays());
            ts.ExternalOverrides.ReplaceByKey(ts.Circuits);
            ts.ExternalOverrides.ReplaceByKey(ts.Zones);
        }

        /// <summary>
        /// Calls to this method are dropped from builds that do not define DEBUG, argument
        /// evaluation included. In those builds only the DataLog entries remain.
        /// </summary>
        [Conditional("DEBUG")]
        private static void ShowDebugAlert(Exception ex)
        {
            MessageBox.Show(ex.Message);
            MessageBox.Show(ex.StackTrace);
        }
    }
}
