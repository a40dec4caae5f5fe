/*
 * Wraps a ManageSiteDetails as a scroll-list item, adding only constructors that forward the
 * entity and an optional navigation context to BaseScrollItem.
 */
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DatabaseReplication.Data
{
    public class ManageSiteDetailsViewModel : BaseScrollItem<ManageSiteDetails>
    {
        public ManageSiteDetailsViewModel(ManageSiteDetails entity) : base(entity) { }
        /// <summary>
        /// Creates the item without passing an entity to the base.
        /// </summary>
        public ManageSiteDetailsViewModel() : base()
        {
        }

        public ManageSiteDetailsViewModel(ManageSiteDetails entity, INavigationContext context) : base(entity, context) { }
    }
}
