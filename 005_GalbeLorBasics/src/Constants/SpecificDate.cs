namespace GalbeLor.Basics.Constants
{
    public static class SpecificDate
    {
        /// <summary>
        /// The English month names in calendar order, as the switch's dates store them.
        /// </summary>
        public static readonly string[] Month = { "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December" };
    }
}
