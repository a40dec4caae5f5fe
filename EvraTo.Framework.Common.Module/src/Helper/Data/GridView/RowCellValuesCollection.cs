/*
 * Stores one grid row's cell entities keyed by column id and notifies WPF bindings through the
 * "Item[]" property name whenever the indexer changes. Assigning through the indexer stamps the
 * key onto the entity's ParentColumnId. Assigning null detaches the entity, cleans it up and
 * removes it. BeginBulkInsert and EndBulkInsert bracket many assignments so bindings refresh once
 * at the end rather than on every set.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module.Helper.Data.Interface.GridView;

namespace EvraTo.Framework.Common.Module.Helper.Data.GridView
{
    public partial class RowCellValuesCollection<TEntity> : ObservableObject, IRowCellValuesCollection<TEntity> where TEntity : IColumnCell
    {
        #region Variables and properties
        private static IReadOnlyList<TEntity> _empty;
        public TEntity this[string key]
        {
            get
            {
                // A missing key yields default(TEntity) instead of throwing, which is null when
                // TEntity is a reference type.
                return (_values.ContainsKey(key)) ? _values[key] : default(TEntity);
            }

            set
            {
                if (value == null)
                {
                    if (_values.ContainsKey(key))
                    {
                        // Before removal, the old entity is detached from its column and, if it
                        // implements ICleanup, cleaned up, so nothing still points back to this
                        // row.
                        var oldValue = _values[key];
                        oldValue.ParentColumnId = null;

                        if (oldValue is GalaSoft.MvvmLight.ICleanup)
                        {
                            (oldValue as GalaSoft.MvvmLight.ICleanup).Cleanup();
                        }
                        _values.Remove(key);
                    }
                }
                else
                {
                    // Assigning a non-null value replaces any entry under the same key. Only the
                    // new entity's ParentColumnId is set here.
                    value.ParentColumnId = key;
                    _values[key] = value;
                }

                // Assigning null to a key that is not present still raises the notification,
                // unless a bulk insert is running.
                if (!_isBulkInserting)
                {
                    // "Item[]" is the property name WPF listens to for indexer bindings, so every
                    // binding on this collection's indexer re-reads its value.
                    RaisePropertyChanged("Item[]");
                }
            }
        }
        #endregion

        public bool ContainsKey(string key)
        {
            return _values != null ? _values.ContainsKey(key) : false;
        }

        /// <summary>
        /// Bulk inserts cannot nest: a second Begin throws and leaves the running insert in place.
        /// Each Begin must be matched by one End, or notifications stay suppressed.
        /// </summary>
        public void BeginBulkInsert()
        {
            if (_isBulkInserting)
            {
                throw new Exception("Bulk insert already in progress");
            }
            this._isBulkInserting = true;
        }

        /// <summary>
        /// End raises a single "Item[]" notification covering every assignment made since Begin.
        /// Calling End without a Begin throws.
        /// </summary>
        public void EndBulkInsert()
        {
            if (!_isBulkInserting)
            {
                throw new Exception("Calll BeginBulkInsert before EndBulkInsert");
            }
            _isBulkInserting = false;
            this.RaisePropertyChanged("Item[]");
        }

        public IEnumerator<TEntity> GetEnumerator()
        {
            // When _values is null, enumeration falls back to EMPTY's enumerator, so callers can
            // loop over a collection that holds no dictionary yet.
            return _values != null ? _values.Values.GetEnumerator() : RowCellValuesCollection<TEntity>.EMPTY.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _values != null ? _values.Values.GetEnumerator() : RowCellValuesCollection<TEntity>.EMPTY.GetEnumerator();
        }

        /// <summary>
        /// Cleans up every entity that implements ICleanup and then drops all entries. No change
        /// notification is raised, and ParentColumnId is not reset on the dropped entities.
        /// </summary>
        public void Cleanup()
        {
            if (_values != null)
            {
                foreach (var entity in _values.Values.OfType<GalaSoft.MvvmLight.ICleanup>())
                {
                    entity.Cleanup();
                }
                _values.Clear();
            }
        }

    }
}
