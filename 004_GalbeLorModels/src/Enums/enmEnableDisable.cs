/*
 * Enable is 0, so a default enmEnableDisable value means Enable.
 */
using System.ComponentModel;

namespace GalbeLor.Models.Enums
{
    public enum enmEnableDisable
    {
        [Description("Enable")]
        Enable = 0,
        
        [Description("Disable")]
        Disable
    }
}
