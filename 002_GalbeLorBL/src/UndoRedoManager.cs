using System;
using System.Collections.Generic;
using GalbeLor.Models;
using GalbeLor.Models.UndoRedo;

namespace GalbeLor.BL
{
    /// <summary>
    /// Process-wide single history shared by all callers; every member tolerates the uninitialized
    /// state and becomes a no-op instead of throwing.
    /// </summary>
    public static class UndoRedoManager
    {        
        /// <summary>
        /// Null means not initialized or deinitialized, and every member checks for that before
        /// touching it.
        /// </summary>
        private static UndoRedoHistory<EventHolidayPool> _history = null; 

        /// <summary>
        /// is this operation applicable
        /// </summary>
        public static Boolean CanRedo
        {
            get
            {
                // False rather than an exception while no history exists.
                return (_history != null && _history.CanRedo);
            }
        }

        /// <summary>
        /// is this operation applicable
        /// </summary>
        public static Boolean CanUndo
        {
            get
            {
                return (_history != null && _history.CanUndo);
            }            
        }

        /// <summary>
        /// initialize the manager. if already initialized it will reset it.
        /// </summary>
        public static void InitializeManager( List<TelnoniaEventHoliday> eventHolidays)
        {
            // Replaces any earlier history outright, so previous undo and redo steps are discarded
            // and the given list becomes the new baseline.
            _history = new UndoRedoHistory<EventHolidayPool>(new EventHolidayPool(ref eventHolidays));
        }

        /// <summary>
        /// deinitialize the manager.
        /// </summary>
        public static void DeinitializeManager()
        {
            // After this every operation is ignored until the manager is initialized again.
            _history = null;
        }

        /// <summary>
        /// do the undo
        /// </summary>
        public static void Undo()
        {
            // can we undo
            if (CanUndo)
            {
                // do the undo - Models level 
                _history.Undo();
            }
        }

        /// <summary>
        /// do the redo
        /// </summary>
        public static void Redo()
        {
            // Guarding here lets callers invoke Redo unconditionally, even when nothing is
            // redoable.
            if (CanRedo)
            {
                // do the redo  - models level
                _history.Redo();
            }            
        }

        /// <summary>
        /// do the operation
        /// </summary>
        public static void Do(EventHolidayMemento m)
        {
            if (_history != null)
            {
                // Edits made while the manager is off are silently not recorded and cannot be
                // undone later.
                _history.Do(m);
            }
        }

        /// <summary>
        /// perform the compound do - models level
        /// </summary>
        public static void BeginCompoundDo()
        {
            // are we on
            if (_history != null)
            {
                // do it
                _history.BeginCompoundDo();
            }
        }

        /// <summary>
        /// perform the compound do - models level
        /// </summary>
        public static void EndCompoundDo()
        {
            // are we on
            if (_history != null)
            {
                // do it
                _history.EndCompoundDo();
            }
        }
    }
}
