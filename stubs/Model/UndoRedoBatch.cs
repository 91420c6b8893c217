// Stand-in for the general framework (LORVIVIO.Editor.Model): groups changes into one undo step.
using System;

namespace LORVIVIO.Editor.Model
{
    /// <summary>
    /// Groups the changes recorded until disposal into one undo step (nothing for a null engine).
    /// </summary>
    public class UndoRedoBatch : DisposableObject
    {
        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="UndoRedoBatch"/> class, opening a batch.
        /// </summary>
        public UndoRedoBatch(UndoEngine engine)
            : base(Open(engine))
        {
        }
        #endregion // Constructors

        #region Methods
        /// <summary>
        /// Opens a batch on the engine and returns what closes it.
        /// </summary>
        private static Action Open(UndoEngine engine)
        {
            if (engine == null)
            {
                return null;
            }

            engine.BeginBatch();
            return engine.EndBatch;
        }
        #endregion // Methods
    } // UndoRedoBatch
} // LORVIVIO.Editor.Model
