namespace GalbeLor.Models.Enums
{
    /// <summary>
    /// Values are implicit from 0, so inserting a member renumbers every later command and breaks
    /// any stored or compared value.
    /// </summary>
    public enum enmCommands
    {
        RemoteControl = 0,
        Read,
        Write,
        FirmwareInstall, //Same as 'Program' command used to both Read and write
        FirmwareWrite,
        Abort,
        ChechFirmware, //Used to check whether we have a proper port
        NVDRestore,
        TimeCheck, //  this is an ethernet function that verifies a datetime on the transmitted file is current..
        TimeSet            // Check the system and ip time against the values transmitted.
    }
}
