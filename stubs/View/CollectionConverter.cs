// Stand-in for the general framework (LORVIVIO.Editor.View): live view-model projection of a collection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace LORVIVIO.Editor.View
{
    /// <summary>
    /// A read-only list of one converted item per source item, kept in step with a change-notifying source.
    /// </summary>
    public abstract class CollectionConverter<TSource, TTarget> : IReadOnlyViewModelCollection<TTarget>
    {
        #region Private Fields
        /// <summary>
        /// The converted items, in source order.
        /// </summary>
        private readonly List<TTarget> _items = new List<TTarget>();

        /// <summary>
        /// The converter given to the constructor, or null to use <see cref="ConvertItem"/>'s override.
        /// </summary>
        private readonly Func<TSource, TTarget> _converter;

        /// <summary>
        /// The source collection.
        /// </summary>
        private IEnumerable _source;
        #endregion // Private Fields

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="CollectionConverter{TSource, TTarget}"/> class.
        /// </summary>
        protected CollectionConverter(IEnumerable source, Func<TSource, TTarget> converter)
        {
            _converter = converter;
            ResetSourceItems(source);
        }
        #endregion // Constructors

        #region Events
        /// <summary>
        /// Occurs when the items change.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;
        #endregion // Events

        #region Properties
        /// <summary>
        /// Gets the number of items.
        /// </summary>
        public int Count
        {
            get { return _items.Count; }
        }

        /// <summary>
        /// Gets the item at the index.
        /// </summary>
        public TTarget this[int index]
        {
            get { return _items[index]; }
        }
        #endregion // Properties

        #region Methods
        /// <summary>
        /// Replaces the source collection and converts all its items again.
        /// </summary>
        protected void ResetSourceItems(IEnumerable source)
        {
            INotifyCollectionChanged oldSource = _source as INotifyCollectionChanged;
            if (oldSource != null)
            {
                oldSource.CollectionChanged -= OnSourceCollectionChanged;
            }

            _source = source;
            INotifyCollectionChanged newSource = _source as INotifyCollectionChanged;
            if (newSource != null)
            {
                newSource.CollectionChanged += OnSourceCollectionChanged;
            }

            Rebuild();
        }

        /// <summary>
        /// Converts one source item.
        /// </summary>
        protected virtual TTarget ConvertItem(TSource item)
        {
            return _converter != null ? _converter(item) : default(TTarget);
        }

        /// <summary>
        /// Returns an enumerator over the items.
        /// </summary>
        public IEnumerator<TTarget> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator over the items.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        /// <summary>
        /// Converts every source item again and raises a reset.
        /// </summary>
        private void Rebuild()
        {
            _items.Clear();
            if (_source != null)
            {
                foreach (Object item in _source)
                {
                    _items.Add(ConvertItem((TSource)item));
                }
            }

            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Mirrors a change of the source, one item at a time.
        /// </summary>
        private void OnSourceCollectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    if (e.NewStartingIndex < 0)
                    {
                        break;
                    }

                    for (int i = 0; i < e.NewItems.Count; i++)
                    {
                        int index = e.NewStartingIndex + i;
                        TTarget item = ConvertItem((TSource)e.NewItems[i]);
                        _items.Insert(index, item);
                        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
                    }

                    return;
                case NotifyCollectionChangedAction.Remove:
                    if (e.OldStartingIndex < 0)
                    {
                        break;
                    }

                    for (int i = 0; i < e.OldItems.Count; i++)
                    {
                        TTarget item = _items[e.OldStartingIndex];
                        _items.RemoveAt(e.OldStartingIndex);
                        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, e.OldStartingIndex));
                    }

                    return;
                case NotifyCollectionChangedAction.Replace:
                    if (e.NewStartingIndex < 0 || e.NewItems.Count != 1)
                    {
                        break;
                    }

                    TTarget oldItem = _items[e.NewStartingIndex];
                    TTarget newItem = ConvertItem((TSource)e.NewItems[0]);
                    _items[e.NewStartingIndex] = newItem;
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, newItem, oldItem, e.NewStartingIndex));
                    return;
                case NotifyCollectionChangedAction.Move:
                    if (e.OldStartingIndex < 0 || e.NewStartingIndex < 0 || e.OldItems.Count != 1)
                    {
                        break;
                    }

                    TTarget moved = _items[e.OldStartingIndex];
                    _items.RemoveAt(e.OldStartingIndex);
                    _items.Insert(e.NewStartingIndex, moved);
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Move, moved, e.NewStartingIndex, e.OldStartingIndex));
                    return;
            }

            // A reset, or a change without positions, is mirrored by converting everything again.
            Rebuild();
        }

        /// <summary>
        /// Raises the <see cref="CollectionChanged"/> event.
        /// </summary>
        private void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            NotifyCollectionChangedEventHandler handler = CollectionChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion // Methods
    } // CollectionConverter<TSource, TTarget>
} // LORVIVIO.Editor.View
