// Stand-in for the general framework (LORVIVIO.Editor.Model): undo/redo stack with dirty tracking.
using System;
using System.Collections.Generic;

namespace LORVIVIO.Editor.Model
{
    /// <summary>
    /// Records changes as undo steps, undoes and redoes them, and tracks the dirty state.
    /// </summary>
    public class UndoEngine
    {
        #region Private Fields
        /// <summary>
        /// The steps that can be undone, last step on top.
        /// </summary>
        private readonly Stack<List<UndoRedoChange>> _undoSteps = new Stack<List<UndoRedoChange>>();

        /// <summary>
        /// The steps that can be redone, next step on top.
        /// </summary>
        private readonly Stack<List<UndoRedoChange>> _redoSteps = new Stack<List<UndoRedoChange>>();

        /// <summary>
        /// The step being collected by an open batch, or null.
        /// </summary>
        private List<UndoRedoChange> _batch;

        /// <summary>
        /// The number of open batches.
        /// </summary>
        private int _batchDepth;

        /// <summary>
        /// The step on top of the undo stack when the state was marked clean (null: the empty stack).
        /// </summary>
        private List<UndoRedoChange> _cleanStep;

        /// <summary>
        /// Whether the clean state is no longer reachable by undo or redo.
        /// </summary>
        private bool _cleanStepLost;
        #endregion // Private Fields

        #region Events
        /// <summary>
        /// Occurs whenever the undo or redo stacks or the dirty state change.
        /// </summary>
        public event EventHandler StateChanged;
        #endregion // Events

        #region Properties
        /// <summary>
        /// Gets a value indicating whether a step can be undone.
        /// </summary>
        public bool CanUndo
        {
            get { return _undoSteps.Count > 0 && _batchDepth == 0; }
        }

        /// <summary>
        /// Gets a value indicating whether a step can be redone.
        /// </summary>
        public bool CanRedo
        {
            get { return _redoSteps.Count > 0 && _batchDepth == 0; }
        }

        /// <summary>
        /// Gets a value indicating whether the state differs from the last clean state.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                if (_cleanStepLost)
                {
                    return true;
                }

                List<UndoRedoChange> top = _undoSteps.Count > 0 ? _undoSteps.Peek() : null;
                return top != _cleanStep || (_batch != null && _batch.Count > 0);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the engine is applying an undo or redo; changes reported meanwhile are not recorded.
        /// </summary>
        public bool IsUndoingOrRedoing { get; private set; }
        #endregion // Properties

        #region Methods
        /// <summary>
        /// Records a change given by the actions that undo and redo it.
        /// </summary>
        public void Push(Action undo, Action redo)
        {
            if (IsUndoingOrRedoing)
            {
                return;
            }

            UndoRedoChange change = new UndoRedoChange(undo, redo);
            if (_batch != null)
            {
                _batch.Add(change);
            }
            else
            {
                AddStep(new List<UndoRedoChange> { change });
            }
        }

        /// <summary>
        /// Undoes the last step.
        /// </summary>
        public void Undo()
        {
            if (CanUndo)
            {
                MoveStep(_undoSteps, _redoSteps, true);
            }
        }

        /// <summary>
        /// Redoes the last undone step.
        /// </summary>
        public void Redo()
        {
            if (CanRedo)
            {
                MoveStep(_redoSteps, _undoSteps, false);
            }
        }

        /// <summary>
        /// Marks the current state as clean (saved), so the engine is not dirty until the next change.
        /// </summary>
        public void PushCleanDirtyState()
        {
            _cleanStep = _undoSteps.Count > 0 ? _undoSteps.Peek() : null;
            _cleanStepLost = false;
            OnStateChanged();
        }

        /// <summary>
        /// Opens a batch: changes are collected into one step until the outermost batch ends.
        /// </summary>
        internal void BeginBatch()
        {
            if (_batchDepth++ == 0)
            {
                _batch = new List<UndoRedoChange>();
            }
        }

        /// <summary>
        /// Closes a batch; the outermost one records its changes as one step.
        /// </summary>
        internal void EndBatch()
        {
            if (_batchDepth == 0 || --_batchDepth > 0)
            {
                return;
            }

            List<UndoRedoChange> step = _batch;
            _batch = null;
            if (step.Count > 0)
            {
                AddStep(step);
            }
            else
            {
                OnStateChanged();
            }
        }

        /// <summary>
        /// Adds a step to the undo stack and drops the redo steps.
        /// </summary>
        private void AddStep(List<UndoRedoChange> step)
        {
            // A clean state among the dropped redo steps can no longer be reached.
            if (_cleanStep != null && _redoSteps.Contains(_cleanStep))
            {
                _cleanStepLost = true;
            }

            _redoSteps.Clear();
            _undoSteps.Push(step);
            OnStateChanged();
        }

        /// <summary>
        /// Takes the top step of one stack, applies it (backwards when undoing) and puts it on the other.
        /// </summary>
        private void MoveStep(Stack<List<UndoRedoChange>> from, Stack<List<UndoRedoChange>> to, bool undo)
        {
            List<UndoRedoChange> step = from.Pop();
            IsUndoingOrRedoing = true;
            try
            {
                if (undo)
                {
                    for (int i = step.Count - 1; i >= 0; i--)
                    {
                        step[i].Undo();
                    }
                }
                else
                {
                    foreach (UndoRedoChange change in step)
                    {
                        change.Redo();
                    }
                }
            }
            finally
            {
                IsUndoingOrRedoing = false;
            }

            to.Push(step);
            OnStateChanged();
        }

        /// <summary>
        /// Raises the <see cref="StateChanged"/> event.
        /// </summary>
        private void OnStateChanged()
        {
            EventHandler handler = StateChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        #endregion // Methods

        #region Classes
        /// <summary>
        /// One recorded change: the actions that undo and redo it.
        /// </summary>
        private sealed class UndoRedoChange
        {
            /// <summary>
            /// Initialises a new instance of the <see cref="UndoRedoChange"/> class.
            /// </summary>
            public UndoRedoChange(Action undo, Action redo)
            {
                Undo = undo;
                Redo = redo;
            }

            /// <summary>
            /// Gets the action that undoes the change.
            /// </summary>
            public Action Undo { get; private set; }

            /// <summary>
            /// Gets the action that redoes the change.
            /// </summary>
            public Action Redo { get; private set; }
        } // UndoRedoChange
        #endregion // Classes
    } // UndoEngine
} // LORVIVIO.Editor.Model
