/*
 * Sets up the state of a string-keyed collection that holds one row's TEntity cells. Each instance
 * gets its own empty dictionary and a bulk-insert flag that starts out false.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.Helper.Data.Interface.GridView;
using System;

namespace EvraTo.Framework.Common.Module.Helper.Data.GridView
{
    public partial class RowCellValuesCollection<TEntity>
        : ObservableObject, IRowCellValuesCollection<TEntity>
        where TEntity : IColumnCell
    {
        private bool _isBulkInserting = false;
        private Dictionary<string, TEntity> _values = null;
        /// <summary>
        /// Returns one empty list for each TEntity, created in the static constructor. Static
        /// members of a generic class exist once per type argument, so all instances with the same
        /// TEntity share this list.
        /// </summary>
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
    }
}
