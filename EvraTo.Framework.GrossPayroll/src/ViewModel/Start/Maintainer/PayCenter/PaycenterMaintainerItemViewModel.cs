/*
 * Detail view model for the selected pay centre. Refresh takes the selected
 * CostCenterDetailViewModel and starts GetHeaderDetails without awaiting it. GetHeaderDetails
 * loads the header from the payroll service, fills in display defaults, marks the detail as APS or
 * ship-management office, and then calls the base Refresh. The detail is shown in three tabs:
 * details, signing-company mapping and logs.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.Patterns;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.PayCenter
{
    public class PaycenterMaintainerItemViewModel : DetailViewModel<CostCenterDetailViewModel>
    {
        private CostCenterDetailViewModel _payCenterDetail;
        private CostCenterDetailViewModel _headerDetail;
        public CostCenterDetailViewModel PayCenterDetail
        {
            get { return _payCenterDetail; }
            set { Set(() => PayCenterDetail, ref _payCenterDetail, value); }
        }
        public CostCenterDetailViewModel HeaderDetail
        {
            get { return _headerDetail; }
            set { Set(() => HeaderDetail, ref _headerDetail, value); }
        }
        public PaycenterMaintainerItemViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
        }

        public PaycenterMaintainerItemViewModel() : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                // We are in VStudio designer
            }
        }
        /// <summary>
        /// Any other parameter type leaves PayCenterDetail null, and then neither the header load
        /// nor the base Refresh runs.
        /// </summary>
        public override void Refresh(object parameter)
        {
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            PayCenterDetail = parameter as CostCenterDetailViewModel;
            if (PayCenterDetail != null)
            {
                // The task is not awaited, so Refresh returns before the header arrives; the base
                // Refresh runs later, at the end of GetHeaderDetails.
                var t = GetHeaderDetails(PayCenterDetail.CenId);
            }
        }
        protected override INavigationChildCollection InitialiseItems()
        {
            return new TabCollectionViewModel(NavigationContext, new TabItemViewModel[]
            {
               new PayCenterDetailsTabViewModel(NavigationContext){IsSelected = true},
               new MapSigningCompanyTabViewModel(NavigationContext),
               new PayCenterLogsTabViewModel(NavigationContext),
            });
        }      
        /// <summary>
        /// A cancelled call leaves result null. In that case an earlier HeaderDetail stays, or an
        /// empty one is made if there was none.
        /// </summary>
        private async Task GetHeaderDetails(string cenId)
        {
            CostCenterDetail result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCostCenterHeaderDetails(cenId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) {  }
            finally { RemoveIsBusy(); }
            if (result != null)
            {
                HeaderDetail = new CostCenterDetailViewModel(result, NavigationContext);
                // Blank company or site values are shown as "-".
                HeaderDetail.CoyId = string.IsNullOrWhiteSpace(HeaderDetail.CoyId) ? "-" : HeaderDetail.CoyId;
                HeaderDetail.SiteDescription = string.IsNullOrWhiteSpace(HeaderDetail.SiteDescription) ? "-" : HeaderDetail.SiteDescription;
                if (PayCenterDetail != null)
                {
                    PayCenterDetail.IsAps = result.IsAps;
                    // True only when ShortCode is non-blank and equals the key of
                    // PayCentreCode.ShipManOffice; the comparison is case-sensitive.
                    PayCenterDetail.IsShipManOffice = !string.IsNullOrWhiteSpace(PayCenterDetail.ShortCode) && PayCenterDetail.ShortCode.Equals(EnumsHelper.GetKeyValue<PayCentreCode>(PayCentreCode.ShipManOffice));
                }
            }
            if (HeaderDetail == null)
            {
                HeaderDetail = new CostCenterDetailViewModel();
            }
            base.Refresh(PayCenterDetail);
        }

    }
}
