using System.ComponentModel;

namespace GalbeLor.Models.Enums
{
    /// <summary>
    /// Doc and Titan descriptions must match the product database strings exactly for lookup;
    /// TitanConnectTool has no description.
    /// </summary>
    public enum enmProducts
    {
        //These are the exact names of the strings in the product database
        //so we can match it.  
        //All other strings used elsewhere are coded as descriptions.

        [Description(@"Add-Or-Delete Timer")]
        Doc = 0,

        [Description("Titan")]
        Titan,

        TitanConnectTool
    }
}
