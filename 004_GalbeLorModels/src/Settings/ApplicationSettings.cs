/*
 * Holds user-adjustable application settings: folder paths, a help file name, last-environment
 * options, confirmation flags, custom colors and a set of brushes used to color zones, circuits,
 * events, holidays and days. Each brush field starts null, and its property getter builds a
 * default on first read and caches it, so RestoreDefaults only has to null the fields for the
 * defaults to come back. Colors arrive either as a finished Brush through a property setter or as
 * a Color through a Set method, which wraps it with SetGradient (shaded vertical gradient) or
 * SetColor (flat brush). The constructor runs RestoreDefaults, so a new instance already has
 * default paths and an empty CustomColors list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Windows.Media;

namespace GalbeLor.Models.Settings
{
    /// <summary>
    /// The brush properties are declared as Brush, so XmlSerializer must be told about the derived
    /// LinearGradientBrush type it will meet, and about MatrixTransform for transform values a
    /// brush can carry.
    /// </summary>
    [System.Xml.Serialization.XmlInclude(typeof(System.Windows.Media.LinearGradientBrush))]
    [System.Xml.Serialization.XmlInclude(typeof(System.Windows.Media.MatrixTransform))]
    public class ApplicationSettings
    {
        private string appVersion;
        private bool appLoadLastEnvironment;
        private string appLastEnvironment;
        private string appUsbDirectory;
        private string appHelpFile;
        private string appDataDirectory;
        private string appDocDirectory;
        /// <summary>
        /// Every brush field below is null until its getter first runs or a value is assigned, and
        /// the getters treat null as "use the built-in default".
        /// </summary>
        private System.Windows.Media.Brush zoneBackColor;
        /// <summary>
        /// Null or empty means the getter falls back to its built-in address; RestoreDefaults does
        /// not clear this field.
        /// </summary>
        private string pathToVersionControlFile;
        private System.Windows.Media.Brush zoneDisabledBackColor;
        private System.Windows.Media.Brush circuitDisabledBackColor;
        private System.Windows.Media.Brush circuitBackColor;
        private System.Windows.Media.Brush circuitInZoneBackColor;
        private System.Windows.Media.Brush circuitInZoneDisabledBackColor;
        private System.Windows.Media.Brush eventBackColor;
        private System.Windows.Media.Brush disabledEventBackColor;
        private System.Windows.Media.Brush eventDuringHolidayBackColor;
        private System.Windows.Media.Brush eventDuringHolidayDisabledBackColor;
        private System.Windows.Media.Brush eventDuringHolidayDisabledForeColor;
        private System.Windows.Media.Brush holidayBackColor;
        private System.Windows.Media.Brush holidayDisabledBackColor;
        private System.Windows.Media.Brush currentDayBackColor;
        private System.Windows.Media.Brush astroLockoutBackColor;
        private System.Windows.Media.Brush eventInPastForeColor;
        private System.Windows.Media.Brush eventInFutureForeColor;
        private System.Windows.Media.Brush nextMonthEventForeColor;
        private System.Windows.Media.Brush eventAstroLockoutForeColor;
        private System.Windows.Media.Brush eventDisabledForeColor;
        private System.Windows.Media.Brush eventActiveDuringHolidayForeColor;

        /// <summary>
        /// Running RestoreDefaults here gives a fresh instance default folders and a non-null
        /// CustomColors list; when XmlSerializer deserializes, it calls this constructor first and
        /// then overwrites the stored properties.
        /// </summary>
        public ApplicationSettings()
        {
            RestoreDefaults();
        }

        /// <summary>
        /// Plain flags that are false on construction and are left untouched by RestoreDefaults.
        /// </summary>
        public bool TimeShiftConfirmNeeded { get; set; }

        public bool CopyPasteConfirmNeeded { get; set; }

        /// <summary>
        /// Stored exactly as given; nothing in this class fills it in, and RestoreDefaults leaves
        /// it unchanged.
        /// </summary>
        public String AppVersion
        {
            get { return this.appVersion; }
            set { this.appVersion = value; }
        }

        /// <summary>
        /// Read together with AppLastEnvironment; RestoreDefaults resets the pair to false and an
        /// empty string.
        /// </summary>
        public bool AppLoadLastEnvironment
        {
            get { return this.appLoadLastEnvironment; }
            set { this.appLoadLastEnvironment = value; }
        }

        public string AppLastEnvironment
        {
            get { return this.appLastEnvironment; }
            set { this.appLastEnvironment = value; }
        }
        /// <summary>
        /// Defaults to a fixed drive root set in RestoreDefaults.
        /// </summary>
        public string AppUsbDirectory
        {
            get { return this.appUsbDirectory; }
            set { this.appUsbDirectory = value; }
        }
        public string AppHelpFile
        {
            get { return this.appHelpFile; }
            set { this.appHelpFile = value; }
        }
        /// <summary>
        /// Defaults to the local application-data folder itself, with no program subfolder, unlike
        /// AppDocDirectory.
        /// </summary>
        public string AppDataDirectory
        {
            get { return this.appDataDirectory; }
            set { this.appDataDirectory = value; }
        }
        public string AppDocDirectory
        {
            get { return this.appDocDirectory; }
            set { this.appDocDirectory = value; }
        }
        /// <summary>
        /// A null field, whether left by RestoreDefaults or assigned through the setter, is
        /// replaced on the next read by the default gradient and cached, so this getter never
        /// returns null.
        /// </summary>
        public System.Windows.Media.Brush ZoneBackColor
        {
            get
            {
                if (zoneBackColor == null)
                {
                    zoneBackColor = ApplicationSettings.SetGradient(
                        System.Windows.Media.Colors.CornflowerBlue);
                }
                return zoneBackColor;
            }
            // Stores the brush unchanged; no shading is applied, unlike SetZoneBackColor.
            set { zoneBackColor = value; }
        }
        public string PathToVersionControlFile
        {
            get
            {
                // An empty string is treated like null, and the getter writes the fallback back
                // into the field, so after one read the field is no longer empty.
                if (string.IsNullOrEmpty(pathToVersionControlFile))
                    pathToVersionControlFile = @"https://downloads.example/CurrentProducts.ashx";
                return pathToVersionControlFile;
            }
            set { pathToVersionControlFile = value; }
        }
        /// <summary>
        /// Takes a plain Color and stores the shaded gradient that SetGradient derives from it; the
        /// Brush setter is for a ready-made brush.
        /// </summary>
        public void SetZoneBackColor(System.Windows.Media.Color colorToSet)
        {
            zoneBackColor = SetGradient(colorToSet);
        }

        /// <summary>
        /// Same lazy-default pattern as ZoneBackColor, with its own default color.
        /// </summary>
        public System.Windows.Media.Brush ZoneDisabledBackColor
        {
            get
            {
                if (zoneDisabledBackColor == null)
                {
                    zoneDisabledBackColor = ApplicationSettings.SetGradient(
                        System.Windows.Media.Colors.Purple);
                }
                return zoneDisabledBackColor;
            }
            set { zoneDisabledBackColor = value; }
        }
        public void SetZoneDisabledBackColor(System.Windows.Media.Color colorToSet)
        {
            zoneDisabledBackColor = SetGradient(colorToSet);
        }
        public System.Windows.Media.Brush CircuitDisabledBackColor
        {
            get
            {
                if (circuitDisabledBackColor == null)
                {
                    circuitDisabledBackColor = ApplicationSettings.SetGradient(
                        System.Windows.Media.Colors.Yellow);
                }
                return circuitDisabledBackColor;
            }
            set { circuitDisabledBackColor = value; }
        }
        public void SetCircuitDisabledBackColor(System.Windows.Media.Color colorToSet)
        {
            circuitDisabledBackColor = SetGradient(colorToSet);
        }
        /// <summary>
        /// Calls SetGradient unqualified; it is the same static helper the other getters call
        /// through the class name.
        /// </summary>
        public System.Windows.Media.Brush CircuitBackColor
        {
            get
            {
                if (circuitBackColor == null)
                {
                    circuitBackColor = SetGradient(System.Windows.Media.Colors.Silver);
                }
                return circuitBackColor;
            }
            set { circuitBackColor = value; }
        }
        public void SetCircuitBackColor(System.Windows.Media.Color colorToSet)
        {
            circuitBackColor = SetGradient(colorToSet);
        }
        /// <summary>
        /// Builds a vertical brush from top center to bottom center with three stops: a lighter
        /// variant at offset 0.0, the given color at 0.65 and a darker variant at 0.90, whose color
        /// also fills the rest down to the bottom. A new brush is created on every call, so callers
        /// never share an instance.
        /// </summary>
        private static System.Windows.Media.Brush SetGradient(System.Windows.Media.Color colorToSet)
        {
            System.Windows.Media.LinearGradientBrush br = new System.Windows.Media.LinearGradientBrush();

            br.StartPoint = new System.Windows.Point(0.5, 0);
            br.EndPoint = new System.Windows.Point(0.5, 1);

            System.Windows.Media.GradientStop gs = new System.Windows.Media.GradientStop();
            System.Windows.Media.GradientStop gs2 = new System.Windows.Media.GradientStop();
            System.Windows.Media.GradientStop gs3 = new System.Windows.Media.GradientStop();


            gs.Offset = 0.65;
            gs2.Offset = 0.90;
            gs3.Offset = 0.0;

            // The middle stop keeps the input's alpha channel.
            gs.Color = System.Windows.Media.Color.FromArgb(colorToSet.A,
                colorToSet.R, colorToSet.G, colorToSet.B);

            // The three-argument System.Drawing.Color.FromArgb sets alpha to 255, so the lighter
            // and darker stops come out fully opaque whatever alpha the input had.
            System.Drawing.Color baseColor = System.Drawing.Color.FromArgb(
                colorToSet.R, colorToSet.G, colorToSet.B);

            // HSLColor's explicit conversions are used in both directions: from
            // System.Drawing.Color here, and back at the casts below.
            HSLColor hslColor = (HSLColor)baseColor;

            HSLColor whiter = hslColor;

            // Luminosity is raised by 60 but capped at 240; for example 200 becomes 240 because
            // 260 would exceed the cap, while 150 becomes 210.
            if (whiter.Luminosity + 60 > 240) whiter.Luminosity = 240; else whiter.Luminosity += 60;
            System.Drawing.Color whiterColor = (System.Drawing.Color)whiter;

            HSLColor darker = hslColor;

            // Luminosity is lowered by 60 but never below 0; for example 200 becomes 140, while 40
            // becomes 0.
            if (darker.Luminosity - 60 < 0) darker.Luminosity = 0; else darker.Luminosity -= 60;
            System.Drawing.Color darkerColor = (System.Drawing.Color)darker;

            // The System.Drawing results are copied channel by channel into WPF colors for the
            // gradient stops.
            gs2.Color = System.Windows.Media.Color.FromArgb(
                darkerColor.A, darkerColor.R, darkerColor.G, darkerColor.B);
            gs3.Color = System.Windows.Media.Color.FromArgb(
                whiterColor.A, whiterColor.R, whiterColor.G, whiterColor.B);

            br.GradientStops.Add(gs);
            br.GradientStops.Add(gs2);
            br.GradientStops.Add(gs3);

            return br;
        }

        /// <summary>
        /// Both ends share one color and the angle is 0, so the brush paints a single flat color;
        /// it stays a LinearGradientBrush, the type registered by the XmlInclude above.
        /// </summary>
        private static System.Windows.Media.Brush SetColor(System.Windows.Media.Color colorToSet)
        {
            return new System.Windows.Media.LinearGradientBrush(
                colorToSet, colorToSet, 0.0);
        }
        public System.Windows.Media.Brush CircuitInZoneBackColor
        {
            get
            {
                if (circuitInZoneBackColor == null)
                {
                    circuitInZoneBackColor = ApplicationSettings.SetGradient(
                        System.Windows.Media.Colors.White);
                }
                return circuitInZoneBackColor;
            }
            set { circuitInZoneBackColor = value; }
        }
        public void SetCircuitInZoneBackColor(System.Windows.Media.Color colorToSet)
        {
            circuitInZoneBackColor = SetGradient(colorToSet);
        }
        public System.Windows.Media.Brush CircuitInZoneDisabledBackColor
        {
            get
            {
                if (circuitInZoneDisabledBackColor == null)
                {
                    circuitInZoneDisabledBackColor = ApplicationSettings.SetGradient(
                        System.Windows.Media.Colors.Yellow);
                }
                return circuitInZoneDisabledBackColor;
            }
            set { circuitInZoneDisabledBackColor = value; }
        }
        public void SetCircuitInZoneDisabledBackColor(System.Windows.Media.Color colorToSet)
        {
            circuitInZoneDisabledBackColor = SetGradient(colorToSet);
        }
        public System.Windows.Media.Brush EventBackColor
        {
            get
            {
                if (eventBackColor == null)
                {
                    eventBackColor = ApplicationSettings.SetGradient(
                        System.Windows.Media.Colors.DarkSeaGreen);
                }
                return eventBackColor;
            }
            set { eventBackColor = value; }
        }
        public void SetEventBackColor(System.Windows.Media.Color colorToSet)
        {
            eventBackColor = SetGradient(colorToSet);
        }
        public System.Windows.Media.Brush DisabledEventBackColor
        {
            get
            {
                if (disabledEventBackColor == null)
                {
                    disabledEventBackColor = ApplicationSettings.SetGradient(
                        System.Windows.Media.Colors.Gray);
                }
                return disabledEventBackColor;
            }
            set { disabledEventBackColor = value; }
        }
        public void SetDisabledEventBackColor(System.Windows.Media.Color colorToSet)
        {
            disabledEventBackColor = SetGradient(colorToSet);
        }
        public System.Windows.Media.Brush EventDuringHolidayBackColor
        {
            get
            {
                if (eventDuringHolidayBackColor == null)
                {
                    // The default is given as explicit ARGB components instead of a named color;
                    // alpha 255 keeps the middle stop opaque.
                    eventDuringHolidayBackColor = SetGradient(
                        System.Windows.Media.Color.FromArgb(255, 0, 128, 192));
                }
                return eventDuringHolidayBackColor;
            }
            set { eventDuringHolidayBackColor = value; }
        }
        public void SetEventDuringHolidayBackColor(System.Windows.Media.Color colorToSet)
        {
            eventDuringHolidayBackColor = SetGradient(colorToSet);
        }
        public System.Windows.Media.Brush EventDuringHolidayDisabledBackColor
        {
            get
            {
                if (eventDuringHolidayDisabledBackColor == null)
                {
                    eventDuringHolidayDisabledBackColor = ApplicationSettings.SetGradient(
                        System.Windows.Media.Colors.DarkTurquoise);
                }
                return eventDuringHolidayDisabledBackColor;
            }
            set { eventDuringHolidayDisabledBackColor = value; }
        }
        public void SetEventDuringHolidayDisabledBackColor(System.Windows.Media.Color colorToSet)
        {
            eventDuringHolidayDisabledBackColor = SetGradient(colorToSet);
        }
        /// <summary>
        /// Foreground brushes like this one default to, and are set through, the flat SetColor
        /// brush instead of the shaded gradient.
        /// </summary>
        public System.Windows.Media.Brush EventDuringHolidayDisabledForeColor
        {
            get
            {
                if (eventDuringHolidayDisabledForeColor == null)
                {
                    eventDuringHolidayDisabledForeColor =
                        SetColor(System.Windows.Media.Colors.DarkTurquoise);
                }
                return eventDuringHolidayDisabledForeColor;
            }
            set { eventDuringHolidayDisabledForeColor = value; }
        }
        public void SetEventDuringHolidayDisabledForeColor(System.Windows.Media.Color colorToSet)
        {
            // Uses SetColor, so the stored brush is flat even though the matching background
            // properties are gradients.
            eventDuringHolidayDisabledForeColor = SetColor(colorToSet);
        }
        public System.Windows.Media.Brush HolidayBackColor
        {
            get
            {
                if (holidayBackColor == null)
                {
                    holidayBackColor = ApplicationSettings.SetGradient(
                        System.Windows.Media.Colors.DarkOrange);
                }
                return holidayBackColor;
            }
            set { holidayBackColor = value; }
        }
        public void SetHolidayBackColor(System.Windows.Media.Color colorToSet)
        {
            holidayBackColor = SetGradient(colorToSet);
        }
        public System.Windows.Media.Brush HolidayDisabledBackColor
        {
            get
            {
                if (holidayDisabledBackColor == null)
                {
                    holidayDisabledBackColor = ApplicationSettings.SetGradient(
                        System.Windows.Media.Colors.Goldenrod);
                }
                return holidayDisabledBackColor;
            }
            set { holidayDisabledBackColor = value; }
        }
        /// <summary>
        /// Writes the same field as the HolidayDisabledBackColor property, despite the different
        /// word order in its name.
        /// </summary>
        public void SetDisabledHolidayBackColor(System.Windows.Media.Color colorToSet)
        {
            holidayDisabledBackColor = SetGradient(colorToSet);
        }
        public System.Windows.Media.Brush CurrentDayBackColor
        {
            get
            {
                if (currentDayBackColor == null)
                {
                    currentDayBackColor = ApplicationSettings.SetGradient(
                        System.Windows.Media.Colors.Green);
                }
                return currentDayBackColor;
            }
            set { currentDayBackColor = value; }
        }
        public void SetCurrentDayBackColor(System.Windows.Media.Color colorToSet)
        {
            currentDayBackColor = SetGradient(colorToSet);
        }
        public System.Windows.Media.Brush AstroLockoutBackColor
        {
            get
            {
                if (astroLockoutBackColor == null)
                {
                    astroLockoutBackColor = ApplicationSettings.SetGradient(
                        System.Windows.Media.Colors.Red);
                }
                return astroLockoutBackColor;
            }
            set { astroLockoutBackColor = value; }
        }
        public void SetAstroLockoutBackColor(System.Windows.Media.Color colorToSet)
        {
            astroLockoutBackColor = SetGradient(colorToSet);
        }
        /// <summary>
        /// Another flat foreground default built through SetColor; assigning null brings it back on
        /// the next read.
        /// </summary>
        public System.Windows.Media.Brush EventInPastForeColor
        {
            get
            {
                if (eventInPastForeColor == null)
                {
                    eventInPastForeColor =
                        SetColor(System.Windows.Media.Colors.Gray);
                }
                return eventInPastForeColor;
            }
            set { eventInPastForeColor = value; }
        }
        public void SetEventInPastForeColor(System.Windows.Media.Color colorToSet)
        {
            eventInPastForeColor = SetColor(colorToSet);
        }
        public System.Windows.Media.Brush EventInFutureForeColor
        {
            get
            {
                if (eventInFutureForeColor == null)
                {
                    eventInFutureForeColor =
                        SetColor(System.Windows.Media.Colors.Green);
                }
                return eventInFutureForeColor;
            }
            set { eventInFutureForeColor = value; }
        }
        public void SetEventInFutureForeColor(System.Windows.Media.Color colorToSet)
        {
            eventInFutureForeColor = SetColor(colorToSet);
        }
        /// <summary>
        /// Unlike the other defaults, this one is a hand-built two-stop vertical gradient running
        /// from the color at offset 0.0 at the top to the one at 0.89, which holds to the bottom;
        /// it is not derived through SetGradient.
        /// </summary>
        public System.Windows.Media.Brush NextMonthEventForeColor
        {
            get
            {
                if (nextMonthEventForeColor == null)
                {
                    System.Windows.Media.LinearGradientBrush br = new System.Windows.Media.LinearGradientBrush();

                    br.StartPoint = new System.Windows.Point(0.5, 0);
                    br.EndPoint = new System.Windows.Point(0.5, 1);

                    System.Windows.Media.GradientStop gs = new System.Windows.Media.GradientStop();
                    System.Windows.Media.GradientStop gs4 = new System.Windows.Media.GradientStop();

                    gs.Offset = 0.89;
                    gs4.Offset = 0.0;

                    gs.Color = System.Windows.Media.Color.FromArgb(
                        255, 35, 097, 170);

                    gs4.Color = System.Windows.Media.Color.FromArgb(
                        255, 189, 220, 245);
                    
                    br.GradientStops.Add(gs);
                    br.GradientStops.Add(gs4);

                    nextMonthEventForeColor = br;
                }
                return nextMonthEventForeColor;
            }
            set { nextMonthEventForeColor = value; }
        }
        /// <summary>
        /// Replaces the two-stop default with SetGradient's three-stop shading of the given color,
        /// so a custom value and the default differ in structure.
        /// </summary>
        public void SetNextMonthEventForeColor(System.Windows.Media.Color colorToSet)
        {
            nextMonthEventForeColor = SetGradient(colorToSet);
        }
        /// <summary>
        /// Set through the Brush setter; its default is a flat SetColor brush that is rebuilt
        /// whenever the field is null.
        /// </summary>
        public System.Windows.Media.Brush EventAstroLockoutForeColor
        {
            get
            {
                if (eventAstroLockoutForeColor == null)
                {
                    eventAstroLockoutForeColor =
                        SetColor(System.Windows.Media.Colors.Red);
                }
                return eventAstroLockoutForeColor;
            }
            set { eventAstroLockoutForeColor = value; }
        }
        public System.Windows.Media.Brush EventDisabledForeColor
        {
            get
            {
                if (eventDisabledForeColor == null)
                {
                    eventDisabledForeColor =
                        SetColor(System.Windows.Media.Colors.DimGray);
                }
                return eventDisabledForeColor;
            }
            set { eventDisabledForeColor = value; }
        }
        /// <summary>
        /// Wraps the given color with SetColor, matching the flat default of this foreground brush.
        /// </summary>
        public void SetEventDisabledForeColor(System.Windows.Media.Color colorToSet)
        {
            eventDisabledForeColor = SetColor(colorToSet);
        }
        public System.Windows.Media.Brush EventActiveDuringHolidayForeColor
        {
            get
            {
                if (eventActiveDuringHolidayForeColor == null)
                {
                    eventActiveDuringHolidayForeColor =
                        SetColor(System.Windows.Media.Colors.Navy);
                }
                return eventActiveDuringHolidayForeColor;
            }
            set { eventActiveDuringHolidayForeColor = value; }
        }
        public void SetEventActiveDuringHolidayForeColor(System.Windows.Media.Color colorToSet)
        {
            eventActiveDuringHolidayForeColor = SetColor(colorToSet);
        }
        /// <summary>
        /// RestoreDefaults replaces this with a new empty list, so a list reference a caller held
        /// before the reset no longer belongs to these settings.
        /// </summary>
        public List<int> CustomColors { get; set; }
        /// <summary>
        /// Nulling the brush fields is enough to restore the colors, because each getter rebuilds
        /// its default on the next read; brushes already handed out keep their old values. The
        /// folder paths, help file, last-environment options and CustomColors are reset as well,
        /// while AppVersion, the confirmation flags and PathToVersionControlFile keep their current
        /// values.
        /// </summary>
        public void RestoreDefaults()
        {
            zoneBackColor = null;
            zoneDisabledBackColor = null;
            circuitBackColor = null;
            circuitDisabledBackColor = null;
            circuitInZoneBackColor = null;
            circuitInZoneDisabledBackColor = null;
            eventBackColor = null;
            disabledEventBackColor = null;
            eventDuringHolidayBackColor = null;
            eventDuringHolidayDisabledBackColor = null;
            eventDuringHolidayDisabledForeColor = null;
            holidayBackColor = null;
            holidayDisabledBackColor = null;
            currentDayBackColor = null;
            astroLockoutBackColor = null;
            eventInPastForeColor = null;
            eventInFutureForeColor = null;
            nextMonthEventForeColor = null;
            eventAstroLockoutForeColor = null;
            eventDisabledForeColor = null;
            eventActiveDuringHolidayForeColor = null;
            // Resolved from the environment on every reset, so the path follows the profile of the
            // user running the program.
            appDataDirectory = Environment.GetFolderPath(
                Environment.SpecialFolder.LocalApplicationData);
            // Personal is the user's Documents folder. The trailing separator makes the result a
            // directory path, for example "...\Documents\GalbeLor\".
            appDocDirectory = Path.Combine(Environment.GetFolderPath(
                Environment.SpecialFolder.Personal), @"GalbeLor\");
            // The doubled backslash is the C# escape for one backslash, which gives a drive-root
            // path.
            appUsbDirectory = "D:\\";
            // A bare file name with no folder, so where it is found depends on how the caller
            // resolves it.
            appHelpFile = "TelnoniaHelp.chm";
            // These go through the property setters, which simply store the value, so the effect
            // is the same as writing the fields.
            AppLoadLastEnvironment = false;
            AppLastEnvironment = string.Empty;
            CustomColors = new List<int>();
        }
    }
}
