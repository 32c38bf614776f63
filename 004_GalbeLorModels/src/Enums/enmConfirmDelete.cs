/*
 * Gives each deletable item kind its confirmation prompt in the Description attribute; Event is 0.
 */
using System.ComponentModel;

namespace GalbeLor.Models.Enums
{
    public enum enmConfirmDelete
    {
        [Description(@"Do you want to delete this Event?")]
        Event = 0,

        [Description(@"Do you want to delete this Holiday ?")]
        Holiday,

        [Description(@"Do you want to delete this Timeswitch?")]
        Timeswitch
    }
}
