/*
 * Loads and hosts the side-details panel for one defect work order picked from a list. When the
 * base class calls Refresh with an entity that has both a work-order id and a vessel id, a new
 * DefectSideDetailsViewModel is built for those ids, given the list entity, and asked to fetch its
 * details. Reset passes straight through to that child. Cleanup cleans the child and drops it
 * before the base cleanup runs.
 */
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using System.Threading;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DefectManager.ViewModel
{
    public class DefectWorkOrderDetailViewModel : BaseDetailsViewModel<DefectWorkBasketResponseViewModel>
    {
        #region Properties

        private DefectSideDetailsViewModel _sideDetails;
        public DefectSideDetailsViewModel SideDetails
        {
            get { return _sideDetails; }
            set { Set(() => SideDetails, ref _sideDetails, value); }
        }

        #endregion

        public DefectWorkOrderDetailViewModel(INavigationContext context, bool isVisible) : base(context)
        {
            IsVisible = isVisible;
        }

        protected override async Task Refresh(DefectWorkBasketResponseViewModel entity, CancellationToken token)
        {
            // If either id is blank, or the entity is null, no new child is built and the previous
            // SideDetails stays on screen.
            if (entity != null && !string.IsNullOrWhiteSpace(entity.DwoId) && !string.IsNullOrWhiteSpace(entity.VesselId))
            {
                SideDetails = new DefectSideDetailsViewModel(NavigationContext, entity.DwoId, entity.VesselId, false);
                SideDetails.ListEntity = entity;
                await SideDetails.GetDetails(token);
            }

        }

        protected override void Reset()
        {
            if (SideDetails != null)
            {
                SideDetails.Reset();
            }
        }
        public override void Cleanup()
        {
            if (SideDetails != null)
            {
                SideDetails.Cleanup();
                SideDetails = null;
            }
            base.Cleanup();
        }
    }
}
