/*
 * Restore applies this memento to a target and returns an IMemento<T>, so one restore can produce
 * another memento to keep.
 */
using System.Windows;
using GalbeLor.Models.Constants;
using GalbeLor.Models.Enums;
using GalbeLor.Models.Structures;
using GalbeLor.Models.UndoRedo;

namespace GalbeLor.Models.UndoRedo
{
    public interface IMemento<T>
    {
        IMemento<T> Restore(T target);
    }
}
