namespace GalbeLor.Models.Enums
{
    /// <summary>
    /// Order sets the quadrant value, centre first at 0, then by rows from northwest to southeast.
    /// </summary>
    public enum enmStateSection
    {
        //Based on its order it can get
        //the proper quadrant..
        C = 0,
        NW,
        N,
        NE,
        W,
        E,
        SW,
        S,
        SE
    }
}
