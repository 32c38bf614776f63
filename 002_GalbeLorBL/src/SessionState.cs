namespace GalbeLor.BL
{
    /// <summary>
    /// Contains various session states that may used throughout out application.
    /// </summary>
    public static class SessionState
    {        /// <summary>
        /// The com port is not opened and the serial port library is ready for general commands.
        /// </summary>
        public const byte Idle = 0;
        /// <summary>
        /// The com port has been opened and the timer has have started polling the Telnonia device.
        /// </summary>
        public const byte Connected = 1;
        /// <summary>
        /// The com port has been opened and the timer has have started polling the Telnonia device.
        /// </summary>
        public const byte Watching = 2;
        /// <summary>
        /// A Force command is in progress.
        /// </summary>
        public const byte ForceInProgress = 3;
        /// <summary>
        /// A readevents command is in progress.
        /// </summary>
        public const byte Reading = 4;
        /// <summary>
        /// A writeevents command is in progress.
        /// </summary>
        public const byte Writing = 5;
        /// <summary>
        /// A readevents command has completed successfully.
        /// </summary>
        public const byte ReadingSuccess = 6;
        /// <summary>
        /// A writeevents command has completed successfully
        /// </summary>
        public const byte WritingSuccess = 7;
        /// <summary>
        /// Values from here on carry no summary; their meaning rests on their names and on the code
        /// that assigns them.
        /// </summary>
        public const byte AbortReading = 8;
        public const byte AbortWriting = 9;
        public const byte AbortFwrWriting = 10;
        /// <summary>
        /// These firmware upgrade steps each pair an in-progress value with the success value right
        /// after it, e.g. 11 and 12, 13 and 14.
        /// </summary>
        public const byte upgradefwrreadnvd = 11;
        public const byte upgradefwrreadnvdsuccess = 12;
        public const byte upgradefwrwritenvd = 13;
        public const byte upgradefwrwritenvdsuccess = 14;
        public const byte upgradefwrwrite = 15;
        public const byte upgradefwrwriteSuccess = 16;
        /// <summary>
        /// The numbers are not ordered by lifecycle, since Terminated is 17 and Terminating is 18,
        /// so never compare states by magnitude.
        /// </summary>
        public const byte Terminated = 17;
        public const byte Terminating = 18;
        public const byte RestoreNVD = 19;
        public const byte CheckingFWR = 20;
        public const byte TimeSet = 21;
        /// <summary>
        /// The highest value, 22, still fits easily in a byte.
        /// </summary>
        public const byte NeedPassword = 22;
    }
}
