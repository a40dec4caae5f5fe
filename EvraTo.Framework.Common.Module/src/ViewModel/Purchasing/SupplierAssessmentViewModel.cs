/*
 * Wraps one supplier assessment record in a view model and exposes its average rating as a plain
 * integer for display.
 */
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Purchasing
{
    public class SupplierAssessmentViewModel : BaseWrapper<SupplierAssessmentDetails>
    {
        public SupplierAssessmentViewModel(SupplierAssessmentDetails entity, INavigationContext navigationContext)
            : base(entity, navigationContext)
        {
        }

        /// <summary>
        /// Read-only and recomputed from the wrapped entity on every read, so nothing is cached
        /// here.
        /// </summary>
        public int Rating
        {
            // Shows 0 when there is no entity or no average rating.
            get { return Entity == null || !Entity.AvRating.HasValue ? 0 : Entity.AvRating.Value; }
        }
    }
}
