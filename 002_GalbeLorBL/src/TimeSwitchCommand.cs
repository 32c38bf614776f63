/*
 * Runs one command session against a time switch device and turns its progress into display text.
 * The constructor stores the device, command, index and callback, and then init hooks the worker
 * events, starts the session and sets the first status. While the session runs, ProgressChecker
 * builds a long and a four-character progress text, and setstatus maps session states to status
 * text. When the work runs, InitializeProgressStatus picks a completed or canceled message from
 * FinalState and marks the command inactive. Each step reports through processitemdelegate with
 * the current index and this instance, so the listener reads Status, Progress and Progress2 from
 * the object it receives.
 */
using System;
using System.ComponentModel;
using GalbeLor.Models;
using GalbeLor.Models.Enums;
using System.Windows.Controls;
using System.Windows.Media;

using System.Windows;
using System.Windows.Threading;


namespace GalbeLor.BL
{
    public class TimeSwitchCommand : TimeSwitchSession
    {
        #region Public Members
        /// <summary>
        /// Listener called on every status or progress change. It must be set before init runs,
        /// because init invokes it right away.
        /// </summary>
        public ProcessItemDelegate processitemdelegate;
        /// <summary>
        /// The listener gets a text, the device index and the command itself, so one handler can
        /// serve several commands and tell them apart by index.
        /// </summary>
        public delegate void ProcessItemDelegate(string item, int i, TimeSwitchCommand c);
        public string Error {
            get { return _error_string; } 
            set { _error_string = value; }
        }

        public string Password_Status
        {
            get { return _password_status; }
            set { _password_status = value; }
        }
        /// <summary>
        /// Short progress text, at most four characters, built by ProgressChecker.
        /// </summary>
        public string Progress2 {
            get { return _progress_string2; }
            set { _progress_string2 = value; }
        }
        /// <summary>
        /// Long progress text, for example "50.00 %" or an animation pattern.
        /// </summary>
        public string Progress {
            get { return _progress_string; }
            set { _progress_string = value; }
        }
        public string Status {
            get { return _status_string; }
            set { _status_string = value; }
        }
        /// <summary>
        /// Starts true. It turns false when the session fails to start in init, or when
        /// InitializeProgressStatus finishes the command.
        /// </summary>
        public bool Active {
            get { return _active; }
            set { _active = value; }
        }
        public TelnoniaTimeSwitch TimeSwitch {
            get { return _timeswitch; }
            set { _timeswitch = value; }
        }
        public bool CircuitDirty {
            get { return _circuit_dirty; }
            set { _circuit_dirty = value; }
        }
        public string Filename {
            get { return _filename; }
            set { _filename = value; }
        }
        /// <summary>
        /// Holds a session state value as a byte. InitializeProgressStatus compares it with
        /// sessionstates values to choose the completed or canceled message, then resets it.
        /// </summary>
        public byte FinalState
        {
            get { return _final_state; }
            set { _final_state = value; }
        }
        /// <summary>
        /// Passed with every callback, so the listener knows which device row the text belongs to.
        /// </summary>
        public int CurrentTimeswitchIndex {
            get 
            { 
                return _currenttimeswitchindex;
            }
            set
            {
                    _currenttimeswitchindex = value;
            }
        }
        
        public string Version {
            get { return _version; }
            set { _version = value; }
        }
        
        public string VersionInfo
        {
            get { return _version_info; }
            set { _version_info = value; }
        }
        #endregion

        #region Private Members
        private string _progress_string = string.Empty;
        private string _progress_string2 = string.Empty;
        private string _status_string = string.Empty;
        private bool _active = true;
        #endregion

        #region helpers
        /// <summary>
        /// Animation step, which cycles 0, 1, 2, 3, 4 and back to 0 on each ProgressChecker call
        /// that doesn't take the early return.
        /// </summary>
        private uint _animate = 0;
        #endregion

        protected TimeSwitchCommand(){
            DataLog.Trace("timeswitchcommand init:");
        }

        /// <summary>
        /// handler is cast with "as", so it must be a ProcessItemDelegate. Otherwise
        /// processitemdelegate is null and the first Invoke in init throws.
        /// </summary>
        public TimeSwitchCommand(TelnoniaTimeSwitch timeswitch, enmCommands command, TelnoniaTimeSwitches alltimeswitches,int currenttimeswitchindex, object handler,bool passwordQuery)
            : base(command) {
            processitemdelegate = handler as ProcessItemDelegate;
            // All fields are assigned before init is called, because init reads _timeswitch,
            // _command and _currenttimeswitchindex.
            _alltimeswitches = alltimeswitches;
            _currenttimeswitchindex = currenttimeswitchindex;
            
            _timeswitch = timeswitch;
            _command = command;
            pswQuery = passwordQuery;
            init();
        }

        #region Session start
        /// <summary>
        /// Called from the constructor. Calling it again would subscribe the handlers a second
        /// time, so each event would run them twice.
        /// </summary>
        public void init() {
            DoWork += new DoWorkEventHandler(Work);
            ProgressChanged += new ProgressChangedEventHandler(ProgressChecker);
            RunWorkerCompleted += new RunWorkerCompletedEventHandler(WorkCompleted);

            // The connecting text is set before the first callback so the listener can show it
            // while StartSession is still running.
            _status_string = "CONNECTING TO DEVICE...";
            processitemdelegate.Invoke("", _currenttimeswitchindex, this);

            StartSession(_timeswitch, _command);
            processitemdelegate.Invoke(_progress_string, _currenttimeswitchindex, this);
            // Any non-empty Error, and also a null one, takes the failure branch. That branch
            // marks the command inactive and shows the cancel text instead of the start text.
            if(Error == string.Empty) {
                _status_string = startmessage(_command);
            } else {
                _active = false;
                _status_string = cancelmessage(_command);
            }
        }
        #endregion
        
        
        /// <summary>
        /// Abort and unknown commands throw rather than return a text, so this is only called for
        /// the session commands listed here.
        /// </summary>
        public string startmessage(enmCommands command) {
            switch(command) {
            case enmCommands.ChechFirmware:
                return "CHECKING FIRMWARE ON...";
            case enmCommands.RemoteControl:
                return "REMOTE CONTROL ON...";
            case enmCommands.Write:
                return "WRITING TO TS...";
            case enmCommands.Read:
                return "READING FROM TS...";
            case enmCommands.FirmwareWrite:
                return "WRITING FIRMWARE TO TS...";
            case enmCommands.NVDRestore:
                return "RESTORING NVD TO TS...";
            case enmCommands.Abort:
                throw new ApplicationException("unwanted command");
            case enmCommands.FirmwareInstall:
                return "INSTALLING NEW FIRMWARE...";
            case enmCommands.TimeCheck:
                return "TIME CHECK...";
            case enmCommands.TimeSet:
                return "TIME SET...";
            default:
                throw new ApplicationException("unknown command");
            }
        } 

        /// <summary>
        /// FirmwareInstall and NVDRestore share the same completion text. As in startmessage, Abort
        /// throws.
        /// </summary>
        public string stopmessage(enmCommands command) {
            switch(command) {
            case enmCommands.ChechFirmware:
                return "CHECKING FIRMWARE COMPLETED";
            case enmCommands.RemoteControl:
                return "REMOTE CONTROL ABORT";
            case enmCommands.Write:
                return "WRITE TO TS COMPLETED";
            case enmCommands.Read:
                return "READING FROM TS COMPLETED";
            case enmCommands.FirmwareWrite:
                return "WRITE FIRMWARE TO TS COMPLETED";
            case enmCommands.Abort:
                throw new ApplicationException("unwanted command");
            case enmCommands.FirmwareInstall:
            case enmCommands.NVDRestore:
                return "INSTALLATION COMPLETED";
            case enmCommands.TimeCheck:
                return "TIME CHECK COMPLETED";
            case enmCommands.TimeSet:
                return "TIME SET COMPLETED";
            default:
                throw new ApplicationException("unknown command");
            }
        }

        /// <summary>
        /// Abort throws here too, so a failed start in init or a canceled finish for an Abort
        /// command raises an ApplicationException.
        /// </summary>
        public string cancelmessage(enmCommands command) {
            switch (command) {
            case enmCommands.ChechFirmware:
                return "CHECKING FIRMWARE CANCELED";
            case enmCommands.RemoteControl:
                return "REMOTE CONTROL OFF";
            case enmCommands.Write:
                return "WRITE TO TS CANCELED";
            case enmCommands.Read:
                return "READING FROM TS CANCELED";
            case enmCommands.FirmwareWrite:
                return "WRITE FIRMWARE TO TS CANCELED";
            case enmCommands.NVDRestore:
                return "RESTORING NVD TO TS CANCELED";
            case enmCommands.FirmwareInstall:
                return "INSTALLATION CANCELED";
            case enmCommands.TimeCheck:
                return "TIME CHECK CANCELED";
            case enmCommands.TimeSet:
                return "TIME SET CANCELED";
            case enmCommands.Abort:
                throw new ApplicationException("unwanted command");
            default:
                throw new ApplicationException("unknown command");
            }
        }
        #region Label invokers
        /// <summary>
        /// state must be a Label, or the cast throws. BeginInvoke queues the assignment on the
        /// label's dispatcher and returns without waiting, so a non-UI thread can call this.
        /// </summary>
        public static void LabelInvoker(Object state, string text) {
            Label L = (Label)state;
            L.Dispatcher.BeginInvoke(new System.Action<Label, string>((p, v) => { p.Content = v; }), L, text);
        }

        /// <summary>
        /// Same pattern as LabelInvoker, setting the label's foreground brush instead of its
        /// content.
        /// </summary>
        public static void LabelColor(Object state, SolidColorBrush color) {
            Label L = (Label)state;
            L.Dispatcher.BeginInvoke(new System.Action<Label, SolidColorBrush>((p, v) => { p.Foreground = v; }), L, color);
        }
        #endregion
        #region Worker events


        private void ProgressChecker(object sender, ProgressChangedEventArgs e) {
            

            // This value is forwarded as the text "555555" unchanged. It returns early, so neither
            // the progress texts nor _animate change.
            if (e.ProgressPercentage == 555555) {
                processitemdelegate.Invoke("555555", _currenttimeswitchindex, this);
                return;
            }                             
            string shortProgressText = string.Empty;
            string progressText = string.Empty;

            // thisSocket is only read in the Read/Write branch when the reported progress is not
            // zero. There sender must be an AsyncSocket or the access throws.
            AsyncSocket thisSocket = sender as AsyncSocket;
            switch(_command) {
            case enmCommands.RemoteControl:
            case enmCommands.ChechFirmware:
            case enmCommands.TimeCheck:
                // These commands have no byte count, so the long text cycles through bit patterns
                // as a busy animation. _animate never goes past 4, so it stays within cases 0 to
                // 4.
                switch(_animate) {
                case 0:
                    progressText = "01010";
                    break;
                case 1:
                    progressText = "10101";
                    break;
                case 2:
                    progressText = "11111";
                    break;
                case 3:
                    progressText = "00000";
                    break;
                case 4:
                    progressText = "11001";
                    break;
                default:
                    progressText = "00110";
                    break;
                }
                // Keeps the first four characters for the short text. For example "01010" becomes
                // "0101".
                if (progressText.Length < 4) {
                    shortProgressText = progressText;
                } else {
                    shortProgressText = progressText.Substring(0, 4);
                }
                break;
            case enmCommands.Read:
            case enmCommands.Write:
            case enmCommands.FirmwareWrite:
            case enmCommands.NVDRestore:

                // A zero count means no data has moved yet. The long text cycles INIT, START,
                // QUEUED, then WAIT, while the short text ends up as four spaces.
                if (e.ProgressPercentage == 0) {
                    switch(_animate) {
                    case 0:
                        progressText = "INIT";
                        break;
                    case 1:
                        progressText = "START";
                        break;
                    case 2:
                        progressText = "QUEUED";
                        break;
                    case 3:
                        progressText = "WAIT";
                        break;
                    case 4:
                        progressText = "WAIT";
                        break;
                    default:
                        progressText = "WAIT";
                        break;
                    }
                    if (progressText.Length < 4) {
                        shortProgressText = progressText;
                    } else {
                        shortProgressText = progressText.Substring(0, 4);
                    }
                    shortProgressText = "    ";
                } else {

                    // The count is treated as progress out of a fixed total: 8065 during firmware
                    // restore writing or after a reflash, and 8192 otherwise.
                    double val = thisSocket.state.sessionstate == (int)sessionstates.ACTION_FirmwareRestore_Writing ||
                                 thisSocket.state.sessionstate == (int)sessionstates.ACTION_FirmwareReflashed ?
                       8065d : 8192d;
                    // The int count divided by a double gives a double percentage. For example,
                    // 4096 of 8192 gives 50.0.
                    double percentcomplete = (e.ProgressPercentage / val) * 100.0;
                    // Exactly 100.0 only when the count equals the total, because n/n is exactly
                    // 1.0. Then both texts are "100%".
                    if(percentcomplete == 100.0d) {
                        progressText = "100%";
                        shortProgressText = "100%";
                    } else {
                        progressText = String.Format("{0:00.00} %", percentcomplete);
                        // Below 1 percent the short text shows hundredths after a dot. For
                        // example, 40 of 8192 is about 0.488 percent, which formats as ".49%".
                        if (percentcomplete < 1.0) {
                            shortProgressText = String.Format(".{0:00}%", percentcomplete * 100);
                        } else {
                            // Otherwise the whole percent comes with a trailing space. For
                            // example, 50.0 gives "50% ", and Substring(0, 4) keeps it unchanged.
                            shortProgressText = String.Format("{0:00}% ", percentcomplete);
                        }
                        shortProgressText = shortProgressText.Substring(0, 4);
                    }
                }
                break;
            // Abort produces no progress text, so both texts become empty. The same happens to
            // commands with no case here, such as TimeSet.
            case enmCommands.Abort:
                break;
            case enmCommands.FirmwareInstall:
                // Firmware install always counts against 8192 and uses the same formatting as the
                // read and write branch above.
                double uploadvalue = (e.ProgressPercentage / 8192d) * 100;
                if (uploadvalue == 100) {
                    progressText = "100%";
                    shortProgressText = "100%";
                } else {
                    progressText = String.Format("{0:00.00} %", uploadvalue);
                    if (uploadvalue < 1.0) {
                        shortProgressText = String.Format(".{0:00}%", uploadvalue * 100);
                    } else {
                        shortProgressText = String.Format("{0:00}% ", uploadvalue);
                    }

                    shortProgressText = shortProgressText.Substring(0, 4);
                }
                break;
            }
            // Wraps the animation step after 4, so the patterns repeat every five calls.
            if (_animate == 4) {
                _animate = 0;
            } else { 
                _animate++;
            }
            // Both texts are stored before the callback so the listener can read Progress and
            // Progress2 from this instance when it is called.
            _progress_string = progressText;
            _progress_string2 = shortProgressText;
            processitemdelegate.Invoke(_progress_string, _currenttimeswitchindex, this);
        }

        /// <summary>
        /// Handler for DoWork. It reports the current progress text once and then finishes the
        /// command.
        /// </summary>
        private void Work(object sender, DoWorkEventArgs e) {
            processitemdelegate.Invoke(_progress_string, _currenttimeswitchindex, this);
            InitializeProgressStatus();
        }

        /// <summary>
        /// Requires TimeSwitch to be set, since VersionChecked is cleared first.
        /// </summary>
        private void InitializeProgressStatus() {
            TimeSwitch.VersionChecked = false;
            // Only these final states count as success and get the stopmessage text. Any other
            // value, including the reset value set below, gets the cancelmessage text.
            if (_final_state == (int)sessionstates.read_completed
                || _final_state == (int)sessionstates.forcecomplete
                || _final_state == (int)sessionstates.ACTION_FirmwareReflashed
                || _final_state == (int)sessionstates.ACTION_FirmwareRestored
                || _final_state == (int)sessionstates.ACTION_FirmwareBackedup) {
                _status_string = stopmessage(_command);
            } else {
                _status_string = cancelmessage(_command);
            }
            // Progress texts are cleared and FinalState is reset to the begin state, so a later
            // check of FinalState is no longer a success until the session sets it again.
            _progress_string = "";
            _progress_string2 = "";
            _final_state = (int)sessionstates.ACTION_BeginSessionIfNonePending;
            _active = false;
        }

        /// <summary>
        /// The outcome is only written to the log here. The status text itself is set in
        /// InitializeProgressStatus.
        /// </summary>
        private void WorkCompleted(object sender, RunWorkerCompletedEventArgs e) {
            // Result and Error are logged only when present. The canceled flag is always logged.
            if (e.Result != null) {
                DataLog.Trace("WorkCompletedstart end result" + e.Result.ToString());
            }
            if (e.Error != null) {
                DataLog.Trace("WorkCompletedstart end arg" + e.Error.ToString());
            }
            DataLog.Trace("WorkCompletedstart end cancel" + e.Cancelled.ToString());
            // After Work has run, _progress_string has been cleared, so the listener gets an empty
            // text along with the final Status set in InitializeProgressStatus.
            processitemdelegate.Invoke(_progress_string, _currenttimeswitchindex, this);
        }
        #endregion

        /// <summary>
        /// Maps a session state to status text. It only sets _status_string and doesn't call
        /// processitemdelegate, so the new text reaches the listener on the next callback.
        /// </summary>
        public override void setstatus(StateObject state) {
            switch(state.sessionstate) {

            case (int)sessionstates.ACTION_BeginSessionIfNonePending:
            case (int)sessionstates.connecting:
                // For the begin and connecting states the text depends on the command instead of
                // the state. A command outside this list throws.
                switch(_command) {
                case enmCommands.ChechFirmware:
                    _status_string = "CHECKING FIRMWARE...";
                    break;
                case enmCommands.RemoteControl:
                    _status_string = "REMOTE CONTROL ON...";
                    break;
                case enmCommands.Write:
                    _status_string = "WRITING TO TS...";
                    break;
                case enmCommands.Read:
                    _status_string = "READING FROM TS...";
                    break;
                case enmCommands.FirmwareWrite:
                    _status_string = "WRITING FIRMWARE TO TS...";
                    break;
                case enmCommands.NVDRestore:
                    _status_string = "RESTORING NVD TO TS...";
                    break;
                case enmCommands.Abort:
                    _status_string = "DISCONNECTING FROM TS...";
                    break;
                case enmCommands.FirmwareInstall:
                    _status_string = "INSTALLING NEW FIRMWARE...";
                    break;
                case enmCommands.TimeCheck:
                    _status_string = "CHECKING DEVICE TIME...";
                    break;
                case enmCommands.TimeSet:
                    _status_string = "TIME SET...";
                    break;
                default:
                    throw new ApplicationException("unknown command");
                }
                break;
            case (int)sessionstates.remotecontrol_on:
                _status_string = "REMOTE CONTROL ON...";
                break;
            case (int)sessionstates.write_started:
                // The text here depends on the command: RemoteControl keeps the remote control
                // text, TimeSet gets the time-set canceled text, and every other command gets the
                // reading text.
                _status_string = _command == enmCommands.RemoteControl ? "REMOTE CONTROL ON..." : _command == enmCommands.TimeSet ? "TIME SET CANCELED" : "READING FROM TS...";
                break;
            case (int)sessionstates.read_started:
            case (int)sessionstates.nvd_restore_started:
            case (int)sessionstates.setTime_started:
                _status_string = "WRITING TO TS...";
                break;
            case (int)sessionstates.forcecomplete:
                _status_string = "WRITE TO TS COMPLETED";
                break;
            case (int)sessionstates.read_completed:
                // Only TimeSet gets its own completion text. Every other command shows the read
                // completion text.
                _status_string = _command == enmCommands.TimeSet ? "TIME SET COMPLETED" : "READING FROM TS COMPLETED";
                break;
            case (int)sessionstates.ACTION_Force: 
                _status_string = "ForceInProgress";
                break;
            case (int)sessionstates.terminated:
                _status_string = "Terminated";
                break;
            case (int)sessionstates.ACTION_WriteOnly:
                _status_string = "WRITING FIRMWARE TO TS...";
                break;
           case (int)sessionstates.ACTION_FirmwareRestore_Writing:
                _status_string = "FIRMWARE INSTALL: WRITING FIRMWARE";
                break;
            case (int)sessionstates.ACTION_FirmwareReflashed:
                _status_string = "FIRMWARE INSTALL: SUCCESS";
                break;
            case (int)sessionstates.ACTION_FirmwareBackup:
                _status_string = "FIRMWARE INSTALL: BACKUP";
                break;
            case (int)sessionstates.ACTION_FirmwareBackedup:
                _status_string = "FIRMWARE INSTALL: BACKUP SUCCESS";
                break;
            case (int)sessionstates.ACTION_FirmwareRestore_Restoring:
                _status_string = "FIRMWARE INSTALL: RESTORING";
                break;
            case (int)sessionstates.ACTION_FirmwareRestored:
                _status_string = "FIRMWARE INSTALL: RESTORED";
                break;
            case (int)sessionstates.ACTION_Rebooting:
                _status_string = "FIRMWARE INSTALL: REBOOTING...";
                break;
            case (int)sessionstates.TSDevice_TimeReset:
                _status_string = "TIME SET...";
                break;
            // A state not listed here doesn't throw. It shows "unknown state".
            default:
                _status_string = "unknown state";
                break;
            }
        }
    }
}
