/*
 * Has no Description attributes; None is 0, so default(enmSelection) is None.
 */
namespace GalbeLor.Models.Enums
{
    public enum enmSelection
    {
        None = 0,
        Selected,
        Unselected,
        Both
    }
}
