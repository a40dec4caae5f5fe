/*
 * Copies selection between a grid and a list in both directions. A flag marks each copy so the
 * change events it raises on the other side are ignored.
 */
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.Resource.Controls.Behavior
{
    /// <summary>
    /// Keeps a grid's selected items and a bound list the same, in both directions.
    /// </summary>
    internal sealed class SelectionSynchronizer
    {
        private readonly GridViewDataControl _grid;
        private IList _target;
        /// <summary>
        /// Set while one side is being written, so the echo from that side's change event is
        /// ignored.
        /// </summary>
        private bool _isUpdating;

        public SelectionSynchronizer(GridViewDataControl grid)
        {
            _grid = grid;
            _grid.SelectedItems.CollectionChanged += OnGridSelectionChanged;
        }

        public void SetTarget(IList target)
        {
            // Unhooks the previous list so it no longer drives the grid.
            if (_target is INotifyCollectionChanged oldTarget)
            {
                oldTarget.CollectionChanged -= OnTargetChanged;
            }

            _target = target;
            if (_target is INotifyCollectionChanged newTarget)
            {
                newTarget.CollectionChanged += OnTargetChanged;
            }

            // The new list wins: the grid's selection is replaced by its contents. A null list
            // leaves the grid as it is.
            CopyToGrid();
        }

        public void Detach()
        {
            _grid.SelectedItems.CollectionChanged -= OnGridSelectionChanged;
            // Also unhooks the target; with a null target the grid's current selection is kept.
            SetTarget(null);
        }

        private void OnGridSelectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Read-only lists are never written.
            if (_isUpdating || _target == null || _target.IsReadOnly)
            {
                return;
            }

            _isUpdating = true;
            try
            {
                _target.Clear();
                // Copies a snapshot, so the loop is not affected if the grid's selection changes
                // while it runs.
                foreach (object item in _grid.SelectedItems.ToList())
                {
                    _target.Add(item);
                }
            }
            finally
            {
                _isUpdating = false;
            }
        }

        private void OnTargetChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!_isUpdating)
            {
                // Any change to the list copies the whole list again, not only the changed items.
                CopyToGrid();
            }
        }

        private void CopyToGrid()
        {
            if (_target == null)
            {
                return;
            }

            _isUpdating = true;
            try
            {
                _grid.SelectedItems.Clear();
                foreach (object item in _target.Cast<object>().ToList())
                {
                    _grid.SelectedItems.Add(item);
                }
            }
            finally
            {
                _isUpdating = false;
            }
        }
    }
}
