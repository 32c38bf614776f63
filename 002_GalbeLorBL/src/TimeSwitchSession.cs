using System.ComponentModel;
using GalbeLor.Models;
using GalbeLor.Models.Enums;

namespace GalbeLor.BL
{
    public enum sessionstates
    {
        ACTION_BeginSessionIfNonePending = 0,
        connecting,
        remotecontrol_on,
        read_started,
        read_completed,
        write_started,
        forcecomplete,
        nvd_restore_started,
        setTime_started,
        TSDevice_TimeReset,
        ACTION_Force,
        ACTION_WriteOnly,
        ACTION_FirmwareBackup,
        ACTION_FirmwareBackedup,
        ACTION_FirmwareRestore_Writing,
        ACTION_FirmwareReflashed,
        ACTION_FirmwareRestore_Restoring,
        ACTION_FirmwareRestored,
        ACTION_Rebooting,
        terminated
    }

    public class StateObject
    {
        public int sessionstate;
    }

    public class AsyncSocket : BackgroundWorker
    {
        public StateObject state = new StateObject();

        protected AsyncSocket()
        {
            WorkerReportsProgress = true;
            WorkerSupportsCancellation = true;
        }
    }

    public class TimeSwitchSession : AsyncSocket
    {
        public delegate void CircuitEnabledDelegate(ushort circuitEnabledValue, int timeswitchIndex);
        public delegate void CircuitInUseDelegate(ushort circuitInUseValue, int timeswitchIndex);
        public CircuitEnabledDelegate OnCircuitEnabled;
        public CircuitInUseDelegate OnCircuitInUse;

        public enmCommands _command;
        protected TelnoniaTimeSwitch _timeswitch;
        protected TelnoniaTimeSwitches _alltimeswitches;
        protected int _currenttimeswitchindex;
        protected bool pswQuery;
        protected bool _circuit_dirty;
        protected byte _final_state;
        protected string _error_string = "";
        protected string _password_status = "";
        protected string _filename;
        protected string _version = "";
        protected string _version_info = "";

        protected TimeSwitchSession()
        {
        }

        protected TimeSwitchSession(enmCommands command) : this()
        {
            _command = command;
        }

        public virtual void setstatus(StateObject state)
        {
        }

        public void StartSession(TelnoniaTimeSwitch timeSwitch, enmCommands command)
        {
            _error_string = "NOT CONNECTED";
        }
    }
}
