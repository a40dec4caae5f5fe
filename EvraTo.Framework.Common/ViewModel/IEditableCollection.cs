using System.Collections.Generic;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// A collection edited in place by a grid: the grid creates new rows, asks to begin, validate, commit and end
    /// the edit of a row, and to delete rows.
    /// </summary>
    public interface IEditableCollection
    {
        /// <summary>
        /// Creates the item of a new row.
        /// </summary>
        object Create();

        /// <summary>
        /// Starts editing an item; setting <paramref name="cancel"/> refuses the edit.
        /// </summary>
        void BeginEdit(object item, ref bool cancel);

        /// <summary>
        /// Ends editing an item.
        /// </summary>
        void EndEdit(object item);

        /// <summary>
        /// Validates an edited item; <paramref name="oldValues"/> holds the values before the edit.
        /// </summary>
        bool Validate(object item, IDictionary<string, object> oldValues);

        /// <summary>
        /// Commits the edit of an item.
        /// </summary>
        void Update(object item);

        /// <summary>
        /// Deletes an item.
        /// </summary>
        void Delete(object item);
    }
}
