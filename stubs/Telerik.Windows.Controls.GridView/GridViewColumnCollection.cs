// Stand-in for Telerik UI for WPF's GridViewColumnCollection: the columns of a grid; also found by unique name.
using System;
using System.Collections.ObjectModel;

namespace Telerik.Windows.Controls
{
    public class GridViewColumnCollection : ObservableCollection<GridViewColumn>
    {
        /// <summary>
        /// The column whose UniqueName (or, failing that, bound member) is the given name; null when none is.
        /// </summary>
        public GridViewColumn this[string uniqueName]
        {
            get
            {
                foreach (GridViewColumn column in this)
                {
                    if (string.Equals(column.UniqueName, uniqueName, StringComparison.Ordinal))
                    {
                        return column;
                    }
                }

                foreach (GridViewColumn column in this)
                {
                    if (string.IsNullOrEmpty(column.UniqueName) && string.Equals(column.GetMemberPath(), uniqueName, StringComparison.Ordinal))
                    {
                        return column;
                    }
                }

                return null;
            }
        }
    }
}
