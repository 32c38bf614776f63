using GalbeLor.BL;
using GalbeLor.Models;
using GalbeLor.Models.Enums;
using GalbeLor.Models.Settings.State;
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Xml;

namespace GalbeLor.Views.MainWindow
{
    public partial class MainWindow
    {
        /// <summary>
        /// The product whose firmware the version-control file names.
        /// </summary>
        private static readonly string Product = enmProducts.Titan.ToString();

        /// <summary>
        /// The .FWR file the next firmware write sends.
        /// </summary>
        private string firmwareFilename;

        #region Command display

        /// <summary>
        /// Progress of a command. It comes from the UI thread and from the command's worker, so it
        /// is shown through the dispatcher; a command that has ended has its results taken over.
        /// </summary>
        public void ProcessItem(string item, int i, TimeSwitchCommand c)
        {
            bool finished = !c.Active;
            Dispatcher.BeginInvoke(new Action(() =>
            {
                LogStatus(c.Status);
                quadaDorListBox1.Refresh();
                if (currentToolBoxTimeSwitch != null && currentToolBoxTimeSwitch.Command == c)
                {
                    lblTsStatus.Content = c.Status;
                    lblProgress.Content = c.Progress;
                    if (!string.IsNullOrEmpty(c.Error))
                        SetErrorDisplay(c.Error);
                }
                if (finished)
                {
                    ApplyCommandResult(c);
                    SetTimeSwitchCommandDisplay();
                }
            }));
        }

        /// <summary>
        /// Takes over what an ended command brought from the device: the firmware version (with
        /// the latest one when a check found another), and after a read the read switch, which
        /// the session has put in place of the old one. The list is then rebuilt and the selection
        /// shown again, so the toolbox, the scales and the event log show the read program.
        /// </summary>
        private void ApplyCommandResult(TimeSwitchCommand c)
        {
            TelnoniaTimeSwitch timeSwitch = AllTimeSwitches.FirstOrDefault(ts => ts.Command == c || ts == c.TimeSwitch);
            if (timeSwitch == null)
                return;

            if (!string.IsNullOrEmpty(c.Error))
            {
                if (c._command == enmCommands.ChechFirmware && timeSwitch == currentToolBoxTimeSwitch)
                    lblFirmwareVersion.Content = string.IsNullOrEmpty(timeSwitch.FWRVersion) ? "unknown" : timeSwitch.FWRVersion;
                return;
            }

            if (!string.IsNullOrEmpty(c.Version))
            {
                timeSwitch.FWRVersion = c.Version;
                if (timeSwitch == currentToolBoxTimeSwitch)
                {
                    string latest = c.VersionInfo;
                    lblFirmwareVersion.Content = (string.IsNullOrEmpty(latest) || latest == "unknown" || latest == c.Version) ? c.Version : c.Version + " (latest " + latest + ")";
                }
            }

            if (c._command == enmCommands.Read && timeSwitch.Command != c)
            {
                timeSwitch.Command = c;
                int index = AllTimeSwitches.IndexOf(timeSwitch);
                if (index < ExistingDayViews.Count)
                    ExistingDayViews[index].UserControl_is_PreLoaded = false;
                if (!IsValidTSName(AllTimeSwitches, timeSwitch, timeSwitch))
                    editATimeSwitch(timeSwitch);
                quadaDorListBox1.UpdateContent();
            }
        }

        /// <summary>
        /// Brings the status line and the connection buttons in line with the command of the switch
        /// in the toolbox: while it runs, no other command can be started on it.
        /// </summary>
        public void SetTimeSwitchCommandDisplay()
        {
            TimeSwitchCommand command = currentToolBoxTimeSwitch == null ? null : currentToolBoxTimeSwitch.Command as TimeSwitchCommand;
            bool active = command != null && command.Active;
            imgActionReadFromTS.IsEnabled = !active;
            imgActionWriteToTS.IsEnabled = !active;
            imgActionRemoteControl.IsEnabled = !active;
            imgActionWriteFirmwareToTS.IsEnabled = !active;
            sendDateTimeImage.IsEnabled = !active;

            if (command == null)
                return;

            Brush brush = active ? Brushes.Black : Brushes.Gray;
            lblSwitchName.Foreground = brush;
            lblIpAddress.Foreground = brush;
            lblTsStatus.Foreground = brush;
            lblProgress.Foreground = brush;
            lblSwitchName.Content = currentToolBoxTimeSwitch.Name;
            lblIpAddress.Content = currentToolBoxTimeSwitch.IPAddress;
            lblTsStatus.Content = command.Status;
            lblProgress.Content = command.Progress;
            SetErrorDisplay(command.Error);
        }

        /// <summary>
        /// The status line before a command starts on the current switch. It is drawn at once,
        /// because the connection is made before the handler returns.
        /// </summary>
        private void DisplayConnectionStarter()
        {
            lblSwitchName.Foreground = Brushes.Black;
            lblIpAddress.Foreground = Brushes.Black;
            lblTsStatus.Foreground = Brushes.Black;
            lblProgress.Foreground = Brushes.Black;
            lblSwitchName.Content = CurrentTimeSwitch.Name;
            lblIpAddress.Content = CurrentTimeSwitch.IPAddress;
            lblProgress.Content = "";
            lblTsStatus.Content = "CONNECTING...";
            UpdateDispatcher(lblTsStatus);
        }

        /// <summary>
        /// Shows a communication error under the status line and logs it; "" clears it.
        /// </summary>
        public void SetErrorDisplay(string message)
        {
            lblError.Content = message;
            if (!string.IsNullOrEmpty(message))
                LogStatus(message);
        }

        /// <summary>
        /// Lets the element be drawn now, before the running handler goes on.
        /// </summary>
        private void UpdateDispatcher(UIElement element)
        {
            element.Dispatcher.Invoke(DispatcherPriority.Render, new Action(element.UpdateLayout));
        }

        /// <summary>
        /// Lets the status line blink a few times while the connection starts.
        /// </summary>
        private void StartAnimation()
        {
            DoubleAnimation blink = new DoubleAnimation(1.0, 0.2, TimeSpan.FromMilliseconds(400))
            {
                AutoReverse = true,
                RepeatBehavior = new RepeatBehavior(3)
            };
            lblTsStatus.BeginAnimation(OpacityProperty, blink);
        }

        public MessageBoxResult ShowApplicationMessage(string text, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxOptions options = MessageBoxOptions.None)
        {
            return MessageBox.Show(this, text, caption, button, icon, MessageBoxResult.None, options);
        }

        #endregion

        #region Firmware

        /// <summary>
        /// Asks the current switch for its firmware version with a ChechFirmware command. When it
        /// ends, lblFirmwareVersion shows the version, and the latest one when that differs.
        /// </summary>
        private void CheckFirmwareVersion()
        {
            if (CurrentTimeSwitch == null)
                return;

            if (IsCurrentLocked)
            {
                lblFirmwareVersion.Content = string.IsNullOrEmpty(CurrentTimeSwitch.FWRVersion) ? "unknown" : CurrentTimeSwitch.FWRVersion;
                SetErrorDisplay("TIME SWITCH IN USE");
                return;
            }

            if (CurrentTimeSwitch.Command != null)
            {
                ((TimeSwitchCommand)CurrentTimeSwitch.Command).Dispose();
                CurrentTimeSwitch.Command = null;
            }

            DisplayConnectionStarter();
            CurrentTimeSwitch.VersionChecked = true;
            TimeSwitchCommand tsc = new TimeSwitchCommand(CurrentTimeSwitch, enmCommands.ChechFirmware, AllTimeSwitches, quadaDorListBox1.selectedTimeSwitchIndex, new TimeSwitchCommand.ProcessItemDelegate(ProcessItem), true);
            InitializeCircuitCommand(tsc);
            CurrentTimeSwitch.Command = tsc;
            // A check that could not connect has ended already and sends no further progress.
            if (!tsc.Active)
                ApplyCommandResult(tsc);
            SetTimeSwitchCommandDisplay();
        }

        /// <summary>
        /// Hands the product's firmware file named in the version-control file to FirmwareSaveAs.
        /// </summary>
        private void DownloadFirmware()
        {
            if (CurrentTimeSwitch == null)
                return;

            string file = FirmwareFileOfProduct();
            if (file == null || !File.Exists(file))
            {
                ShowErrorPopup("The firmware file could not be found.");
                return;
            }
            FirmwareSaveAs(file);
        }

        /// <summary>
        /// The firmware file (location) of the product in the version-control file, taken relative
        /// to that file; null when the file or the product is missing.
        /// </summary>
        private static string FirmwareFileOfProduct()
        {
            try
            {
                string versionControlFile = TelnoniaState.AppSettings.PathToVersionControlFile;
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(versionControlFile);
                foreach (XmlNode node in doc.DocumentElement)
                {
                    if (node.Name.ToLower() == Product.ToLower() && node["location"] != null)
                        return Path.Combine(Path.GetDirectoryName(versionControlFile), node["location"].InnerText);
                }
            }
            catch (Exception ex)
            {
                DataLog.Log(ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Lets the user pick the .FWR file for the firmware write; false when cancelled.
        /// </summary>
        private bool LoadFirmwareFilename()
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.DefaultExt = ".FWR";
            dlg.Filter = "Time Switch Firmware|*.FWR;";
            if (dlg.ShowDialog() != true)
                return false;

            firmwareFilename = dlg.FileName;
            return true;
        }

        #endregion

        #region Window maximising

        private const int WM_GETMINMAXINFO = 0x0024;

        [DllImport("user32")]
        private static extern bool GetMonitorInfo(IntPtr hMonitor, MONITORINFO lpmi);

        [DllImport("user32")]
        private static extern IntPtr MonitorFromWindow(IntPtr handle, int flags);

        [StructLayout(LayoutKind.Sequential)]
        private struct POINT
        {
            public int x;
            public int y;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct MINMAXINFO
        {
            public POINT ptReserved;
            public POINT ptMaxSize;
            public POINT ptMaxPosition;
            public POINT ptMinTrackSize;
            public POINT ptMaxTrackSize;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;

            public int Width
            {
                get { return right - left; }
            }

            public int Height
            {
                get { return bottom - top; }
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private class MONITORINFO
        {
            public int cbSize = Marshal.SizeOf(typeof(MONITORINFO));
            public RECT rcMonitor = new RECT();
            public RECT rcWork = new RECT();
            public int dwFlags = 0;
        }

        #endregion
    }
}
