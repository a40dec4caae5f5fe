using System;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// A grouping the user can pick: either a property path grouped in the view, or a server field (an entity
    /// field index, or a field and entity name) sent with the paged request as a <see cref="GroupInfo"/>.
    /// </summary>
    public class GroupDefinition
    {
        /// <summary>
        /// Creates a grouping on a property path of the items.
        /// </summary>
        public GroupDefinition(string propertyPath, string displayName)
        {
            PropertyPath = propertyPath;
            DisplayName = displayName;
        }

        /// <summary>
        /// Creates a grouping on a server field given by its field index.
        /// </summary>
        public GroupDefinition(string displayName, Enum fieldIndex)
        {
            DisplayName = displayName;
            FieldIndex = fieldIndex;
        }

        /// <summary>
        /// Creates a grouping on a server field given by its name and entity.
        /// </summary>
        public GroupDefinition(string displayName, string fieldName, string entityName)
        {
            DisplayName = displayName;
            PropertyPath = fieldName;
            EntityName = entityName;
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
        /// Gets the grouping as sent to the server.
        /// </summary>
        public GroupInfo GetSortInfo()
        {
            if (FieldIndex != null)
            {
                return new GroupInfo(FieldIndex);
            }

            return new GroupInfo
            {
                EntityName = EntityName,
                QueryAlias = PropertyPath
            };
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return DisplayName ?? string.Empty;
        }
    }
}
