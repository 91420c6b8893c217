using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;
using LORVIVIO.Editor.Model;
using LORVIVIO.Metadata.Model.Definitions.Members;

namespace LORVIVIO.Metadata.Model.Tunables
{
    /// <summary>
    /// Base of the tunables that hold child tunables.
    /// </summary>
    public abstract class ContainerTunableBase<TMember> : TunableBase<TMember>, ITunableParent
        where TMember : class, IMember
    {
        #region Private Fields
        private readonly ObservableCollection<ITunable> _items = new ObservableCollection<ITunable>();

        private readonly ReadOnlyObservableCollection<ITunable> _tunables;
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises a new tunable with no children.
        /// </summary>
        protected ContainerTunableBase(TMember member, ITunableParent parent)
            : base(member, parent)
        {
            _tunables = new ReadOnlyObservableCollection<ITunable>(_items);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets a value indicating whether every child holds its default value.
        /// </summary>
        public override Boolean HasDefaultValue
        {
            get { return _items.All(t => t.HasDefaultValue); }
        }

        /// <summary>
        /// Gets the child tunables in order.
        /// </summary>
        public ReadOnlyObservableCollection<ITunable> Tunables
        {
            get { return _tunables; }
        }

        /// <summary>
        /// Gets the children for changes that are not recorded.
        /// </summary>
        protected ObservableCollection<ITunable> Items
        {
            get { return _items; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Resets every child, as one undo step.
        /// </summary>
        public override void ResetValueToDefault()
        {
            this.RunAsOneStep(() =>
            {
                foreach (ITunable tunable in _items)
                {
                    tunable.ResetValueToDefault();
                }
            });
        }

        /// <summary>
        /// Writes one element for each child.
        /// </summary>
        public override void Serialise(XmlWriter writer, Boolean serialiseDefaultTunables)
        {
            TunableXml.WriteTunables(writer, _items, serialiseDefaultTunables);
        }

        /// <summary>
        /// Applies a change and records it, with the change that reverts it, in the undo engine.
        /// </summary>
        protected void Change(Action apply, Action revert)
        {
            apply();
            UndoEngine engine = this.UndoEngine;
            if (engine != null)
            {
                engine.Push(revert, apply);
            }
        }

        /// <summary>
        /// Replaces the children with the specified tunables, recorded as one change.
        /// </summary>
        protected void ReplaceTunables(IList<ITunable> tunables)
        {
            List<ITunable> old = _items.ToList();
            this.Change(() => this.Fill(tunables), () => this.Fill(old));
        }

        /// <summary>
        /// Replaces the children without recording the change.
        /// </summary>
        protected void Fill(IEnumerable<ITunable> tunables)
        {
            _items.Clear();
            foreach (ITunable tunable in tunables)
            {
                _items.Add(tunable);
            }
        }
        #endregion
    } // ContainerTunableBase{TMember}
} // LORVIVIO.Metadata.Model.Tunables
