namespace GalbeLor.Models.Enums
{
    /// <summary>
    /// Values are implicit from 0, so inserting a member renumbers every later command and breaks
    /// any stored or compared value.
    /// </summary>
    public enum enmCommands
    {
        Connect = 0,
        Read,
        Write,
        Upgrade, //Same as 'Program' command used to both Read and write
        UpgradeWrite,
        Disconnect,
        Check, //Used to check whether we have a proper port
        Install,
        Time, //  this is an ethernet function that verifies a datetime on the transmitted file is current..
        TimeSet            // Check the system and ip time against the values transmitted.
    }
}
