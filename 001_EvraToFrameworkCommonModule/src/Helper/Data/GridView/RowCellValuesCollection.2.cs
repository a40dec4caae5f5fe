using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.Helper.Data.Interface.GridView;
using System;

namespace EvraTo.Framework.Common.Module.Helper.Data.GridView
{
    /// <summary>
    /// Holds one row's cells keyed by column ID. Changes are announced as "Item[]", the name WPF
    /// uses to refresh bindings to an indexer.
    /// </summary>
    public class RowCellValuesCollection<TEntity>
        : ObservableObject, IRowCellValuesCollection<TEntity>
        where TEntity : IColumnCell
    {
        private bool _isBulkInserting = false;
        private Dictionary<string, TEntity> _values = null;
        private static IReadOnlyList<TEntity> _empty = null;
        private static IReadOnlyList<TEntity> EMPTY
        {
            get { return RowCellValuesCollection<TEntity>._empty; }
        }

        public RowCellValuesCollection()
        {
            _values = new Dictionary<string, TEntity>();
        }
        static RowCellValuesCollection()
        {
            RowCellValuesCollection<TEntity>._empty = null;
            RowCellValuesCollection<TEntity>._empty = new List<TEntity>();
        }

        public bool ContainsKey(string key)
        {
            return _values != null && _values.ContainsKey(key);
        }

        /// <summary>
        /// Batches do not nest, so a second call throws. If code throws before EndBulkInsert, the
        /// flag stays set and later sets raise no notification.
        /// </summary>
        public void BeginBulkInsert()
        {
            if (_isBulkInserting)
            {
                throw new Exception("Bulk insert already in progress");
            }
            _isBulkInserting = true;
        }

        public void EndBulkInsert()
        {
            if (!_isBulkInserting)
            {
                throw new Exception("Calll BeginBulkInsert before EndBulkInsert");
            }
            _isBulkInserting = false;
            // One notification covers every set made during the batch.
            this.RaisePropertyChanged("Item[]");
        }

        public TEntity this[string key]
        {
            get
            {
                // A missing key returns default(TEntity). A null key still throws from Dictionary.
                return (!_values.ContainsKey(key) ? default(TEntity) : _values[key]);
            }
            set
            {
                // Setting null removes the cell after clearing its ParentColumnId and cleaning it
                // up. Setting null for an absent key changes nothing but still notifies outside a
                // batch.
                if (value == null && _values.ContainsKey(key))
                {
                    var valueToRemove = _values[key];
                    valueToRemove.ParentColumnId = default(string);
                    if (valueToRemove is ICleanup) { (valueToRemove as ICleanup).Cleanup(); }
                    _values.Remove(key);
                }
                else if (value != null)
                {
                    value.ParentColumnId = key;
                    _values[key] = value;
                }

                if (!_isBulkInserting)
                {
                    this.RaisePropertyChanged("Item[]");
                }
            }
        }

        /// <summary>
        /// Setting a cell while this enumeration runs makes the enumerator throw.
        /// </summary>
        public IEnumerator<TEntity> GetEnumerator()
        {
            if (_values != null)
            {
                return (_values.Values.GetEnumerator()) as IEnumerator<TEntity>;
            }
            else
            {
                return RowCellValuesCollection<TEntity>.EMPTY.GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            if (_values != null)
            {
                return (_values.Values.GetEnumerator()) as IEnumerator;
            }
            else
            {
                return RowCellValuesCollection<TEntity>.EMPTY.GetEnumerator();
            }
        }

        /// <summary>
        /// Raises no notification and leaves ParentColumnId as it was. The collection can be filled
        /// again afterwards.
        /// </summary>
        public void Cleanup()
        {
            if (_values != null)
            {
                foreach (var value in (_values.Values).OfType<ICleanup>())
                {
                    value.Cleanup();
                }
                _values.Clear();
            }
        }
    }
}
