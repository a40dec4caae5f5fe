/*
 * Backs a vessel lookup control that searches payroll clients by text, using a menu-hierarchy
 * parameter typed as vessel. It also listens on the default messenger: while registered, each
 * SelectionMessage of its item type sets SelectedItem, so the control follows selections sent from
 * elsewhere. GetItems builds the parameter on first use and then overwrites its search text and
 * direct-crew flag on every call. Cleanup unregisters from the messenger and drops the parameter,
 * so a later GetItems builds a fresh one.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class PayrollVesselLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<ClientSetUpResponseViewModel>>
    {
        public Action OnSelectedItemChange;
        /// <summary>
        /// Reused across requests. It is created with MenuItemType Vessel only when unset, so a
        /// parameter set by the caller keeps its own type.
        /// </summary>
        private PayrollMenuHierarchyItem _searchParameter;
        private bool _fetchDirectCrewClients;

        public PayrollMenuHierarchyItem SearchParameter
        {
            get { return _searchParameter; }
            set { Set(() => SearchParameter, ref _searchParameter, value); }
        }

        /// <summary>
        /// Copied into SearchParameter on each GetItems call, so changing it affects the next page
        /// request.
        /// </summary>
        public bool FetchDirectCrewClients
        {
            get { return _fetchDirectCrewClients; }
            set { Set(() => FetchDirectCrewClients, ref _fetchDirectCrewClients, value); }
        }

        public PayrollVesselLookupControlViewModel(INavigationContext context, Action<BaseScrollItem<ClientSetUpResponseViewModel>> selectionAction) 
            : base(context, selectionAction)
        {
            // Registered with no token, so messages of this generic type that are sent without a
            // token reach this instance until Cleanup unregisters it.
            Messenger.Default.Register<SelectionMessage<BaseScrollItem<ClientSetUpResponseViewModel>>>(this, SelectedItemChanged);
        }

        protected override async Task<ScrollResult<List<BaseScrollItem<ClientSetUpResponseViewModel>>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            if(SearchParameter == null)
            {
                SearchParameter = new PayrollMenuHierarchyItem();
                SearchParameter.MenuItemType = UserMenuItemType.Vessel;
            }
            SearchParameter.SearchText = searchText;
            // FetchDirectCrewClients is false unless the caller sets it.
            SearchParameter.FetchDirectCrewClients = FetchDirectCrewClients;
            // Null or empty text returns empty without calling the service. Whitespace-only text
            // is still sent, unlike the client vessel lookup.
            if (SearchParameter != null && !string.IsNullOrEmpty(SearchParameter.SearchText))
            {
                AddIsBusy();
                // Starts non-null, so after a cancellation the Result check below decides the
                // outcome.
                var data = new PagedResponse<List<ClientSetUpResponse>>();
                try
                {
                    data = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollClientPagedList(new CorePagedRequest<PayrollMenuHierarchyItem>(request, SearchParameter), token);
                }
                catch (OperationCanceledException)
                {
                    //Do not load as cancelled.
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (data != null)
                {
                    if (data.Result != null)
                    {
                        if (data.Result.Any())
                        {
                            // These scroll items also receive the navigation context, unlike those
                            // built by the client lookup control.
                            var vms = data.Result.Select(x => new BaseScrollItem<ClientSetUpResponseViewModel>(new ClientSetUpResponseViewModel(x, NavigationContext), NavigationContext)).ToList();

                            return new ScrollResult<List<BaseScrollItem<ClientSetUpResponseViewModel>>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                        }
                    }
                }
                return ScrollResult<List<BaseScrollItem<ClientSetUpResponseViewModel>>>.EmptyResult();
            }
            return ScrollResult<List<BaseScrollItem<ClientSetUpResponseViewModel>>>.EmptyResult();

        }

        private void SelectedItemChanged(SelectionMessage<BaseScrollItem<ClientSetUpResponseViewModel>> message)
        {
            if (message != null)
            {
                SelectedItem = message.SelectedItem;
            }
        }
        public override void Cleanup()
        {
            // Unregistered first so no selection message arrives while the rest of teardown runs.
            Messenger.Default.Unregister<SelectionMessage<BaseScrollItem<ClientSetUpResponseViewModel>>>(this, SelectedItemChanged);
            if(OnSelectedItemChange != null)
            {
                OnSelectedItemChange = null;
            }
            if(SearchParameter != null)
            {
                SearchParameter = null;
            }
            base.Cleanup();
        }
    }
}
