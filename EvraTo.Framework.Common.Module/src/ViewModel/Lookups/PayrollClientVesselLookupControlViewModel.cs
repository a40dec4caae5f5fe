/*
 * Backs a vessel lookup control scoped to one client. Typed text is searched through the gross
 * payroll service, and the lookup button opens a separate vessel lookup view through module
 * navigation. The client id and the timesheet flag are fixed at construction and sent both to that
 * view and to every page query. The view reports its choice through the SelectedItemChanged
 * callback, which casts the choice and sets it as this control's SelectedItem.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class PayrollClientVesselLookupControlViewModel : BaseLookupViewModel<ClientVesselLookupDetailViewModel>
    {
        /// <summary>
        /// Sent as CheckTimesheetApplicable in searches and forwarded to the lookup view.
        /// </summary>
        private bool _checkTimesheetApplicableFlag;
        private string _clientId;
        /// <summary>
        /// Read-only; only the constructor sets it.
        /// </summary>
        public string ClientId
        {
            get
            {
                return _clientId;
            }
        }
        public PayrollClientVesselLookupControlViewModel(INavigationContext context, string clientId ,bool checkTimesheetApplicable,Action<ClientVesselLookupDetailViewModel> selectionAction) 
            : base(context, selectionAction)
        {
            AllowLookup = true;
            _clientId = clientId;
            _checkTimesheetApplicableFlag = checkTimesheetApplicable;
        }

        /// <summary>
        /// Handed to the navigation service as the view's callback. A null argument keeps the
        /// current selection, and an object that is not a ClientVesselLookupDetailViewModel throws
        /// on the cast.
        /// </summary>
        private void SelectedItemChanged(object selectedVessel)
        {
            if (selectedVessel != null)
            {
                SelectedItem = (ClientVesselLookupDetailViewModel)selectedVessel;
            }
        }

        /// <summary>
        /// The view opens only when CanLookup allows it, but the base Lookup runs either way.
        /// </summary>
        protected override void Lookup()
        {
            if(CanLookup())
            {
                VMService.ModuleNavigationService.Common.NavigatePayrollClientVesselLookupView(NavigationContext,ClientId,_checkTimesheetApplicableFlag,SelectedItemChanged);
            }
            base.Lookup();
        }

        protected override async Task<ScrollResult<List<ClientVesselLookupDetailViewModel>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            // Blank or whitespace-only text returns empty without calling the service, so the
            // control lists nothing until the user types.
            if (string.IsNullOrWhiteSpace(searchText))
            {
                return ScrollResult<List<ClientVesselLookupDetailViewModel>>.EmptyResult();
            }
            AddIsBusy();
            PagedResponse<List<ClientVesselLookupDetail>> items = null;
            var filter = new PayrollClientVesselSearchFilter();
            filter.SearchText = searchText;
            filter.ClientId = ClientId;
            filter.CheckTimesheetApplicable = _checkTimesheetApplicableFlag;
            try
            {
                items = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollClientVessels(filter, request, token);
            }
            catch (OperationCanceledException)
            {
                //Do not load as cancelled.

            }
            finally
            {
                RemoveIsBusy();
            }

            // A non-null but empty Result still builds a ScrollResult that carries the service's
            // paging totals; only a null response or a null Result gives EmptyResult.
            if (items != null)
            {
                if (items.Result != null)
                {
                    var itemList = items.Result.Select(x => new ClientVesselLookupDetailViewModel(x,NavigationContext)).ToList();

                    return new ScrollResult<List<ClientVesselLookupDetailViewModel>>(itemList, items.TotalPages, items.TotalRecords, items.PageSize, items.PageNumber);
                }
            }

            return ScrollResult<List<ClientVesselLookupDetailViewModel>>.EmptyResult();

        }
    }
}
