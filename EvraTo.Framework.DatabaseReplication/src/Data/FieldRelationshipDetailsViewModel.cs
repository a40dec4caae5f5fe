/*
 * Wraps a FieldRelationshipDetails as a scroll-list item, adding only constructors that forward
 * the entity and an optional navigation context to BaseScrollItem.
 */
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DatabaseReplication.Data
{
    public class FieldRelationshipDetailsViewModel : BaseScrollItem<FieldRelationshipDetails>
    {
        public FieldRelationshipDetailsViewModel(FieldRelationshipDetails entity) : base(entity) { }
        /// <summary>
        /// Creates the item without passing an entity to the base.
        /// </summary>
        public FieldRelationshipDetailsViewModel() : base()
        {
        }

        public FieldRelationshipDetailsViewModel(FieldRelationshipDetails entity, INavigationContext context) : base(entity, context) { }
    }
}
