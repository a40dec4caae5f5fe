using System;
using System.ComponentModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// A sort the user can pick: either a property path sorted in the view, or a server field (an entity field
    /// index, or a field and entity name) sent with the paged request as a <see cref="SortInfo"/>.
    /// </summary>
    public class SortDefinition
    {
        /// <summary>
        /// Creates a sort on a property path of the items.
        /// </summary>
        public SortDefinition(string propertyPath, string displayName, ListSortDirection? listSortDirection = null)
        {
            PropertyPath = propertyPath;
            DisplayName = displayName;
            ListSortDirection = listSortDirection;
        }

        /// <summary>
        /// Creates a sort on a server field given by its field index.
        /// </summary>
        public SortDefinition(string displayName, Enum fieldIndex, ListSortDirection? listSortDirection = null)
        {
            DisplayName = displayName;
            FieldIndex = fieldIndex;
            ListSortDirection = listSortDirection;
        }

        /// <summary>
        /// Creates a sort on a server field given by its name and entity.
        /// </summary>
        public SortDefinition(string displayName, string fieldName, string entityName, ListSortDirection? listSortDirection = null)
        {
            DisplayName = displayName;
            PropertyPath = fieldName;
            EntityName = entityName;
            ListSortDirection = listSortDirection;
        }

        /// <summary>
        /// Gets the text shown.
        /// </summary>
        public string DisplayName { get; }

        /// <summary>
        /// Gets the property path (or the server field name).
        /// </summary>
        public string PropertyPath { get; }

        /// <summary>
        /// Gets the server field index.
        /// </summary>
        public Enum FieldIndex { get; }

        /// <summary>
        /// Gets the server entity of the field.
        /// </summary>
        public string EntityName { get; }

        /// <summary>
        /// Gets or sets the direction; null means not sorted.
        /// </summary>
        public ListSortDirection? ListSortDirection { get; set; }

        /// <summary>
        /// Gets the sort as sent to the server.
        /// </summary>
        public SortInfo GetSortInfo()
        {
            var direction = ListSortDirection == System.ComponentModel.ListSortDirection.Descending ? SortDirection.Descending : SortDirection.Ascending;
            if (FieldIndex != null)
            {
                return new SortInfo(FieldIndex, direction);
            }

            return new SortInfo
            {
                EntityName = string.IsNullOrEmpty(EntityName) ? PropertyPath : EntityName + "." + PropertyPath,
                SortDirection = direction
            };
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return DisplayName ?? string.Empty;
        }
    }
}
