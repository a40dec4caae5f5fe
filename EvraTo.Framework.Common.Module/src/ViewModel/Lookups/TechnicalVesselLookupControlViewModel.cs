/*
 * Backs a vessel lookup control whose items are technical vessel view models wrapped in
 * BaseScrollItem. GetItems fetches pages from the maintainer service and maps them, keeping the
 * server's paging figures, and Lookup opens the vessel lookup screen with SelectedItemChanged as
 * its callback. Both constructors also register SelectedItemChanged with the default messenger for
 * SelectionMessage of this item type, and Cleanup removes that registration, so the two must stay
 * paired. GetVesselId reads the chosen vessel's id for callers.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Marine.PrimaryCharterDetail;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class TechnicalVesselLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<TechnicalVesselListDetailViewModel>>
    {
        #region Ctor
        public TechnicalVesselLookupControlViewModel(INavigationContext context, Action<BaseScrollItem<TechnicalVesselListDetailViewModel>> SelectionAction) : base(context, SelectionAction,
                false)
        {
            AllowLookup = true;
            Messenger.Default.Register<SelectionMessage<BaseScrollItem<TechnicalVesselListDetailViewModel>>>(this, SelectedItemChanged);
        }


        /// <summary>
        /// Starts with a preselected vessel by assigning the backing field directly rather than
        /// going through SelectedItem.
        /// </summary>
        public TechnicalVesselLookupControlViewModel(INavigationContext context, BaseScrollItem<TechnicalVesselListDetailViewModel> selectedItem, Action<BaseScrollItem<TechnicalVesselListDetailViewModel>> SelectionAction) : base(context, SelectionAction,false)
        {
            _selectedItem = selectedItem;
            AllowLookup = true;
            Messenger.Default.Register<SelectionMessage<BaseScrollItem<TechnicalVesselListDetailViewModel>>>(this, SelectedItemChanged);
        }
        #endregion

        /// <summary>
        /// This queries the service even when searchText is empty. The busy count goes up before
        /// the call and comes down in finally on every path. Cancellation is swallowed and leaves
        /// response null, so an empty result is returned.
        /// </summary>
        protected override async Task<ScrollResult<List<BaseScrollItem<TechnicalVesselListDetailViewModel>>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            PagedResponse<List<TechnicalVesselListDetail>> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.MaintainerService.GetTechnicalVesselListPaged(searchText, searchText, true, request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Result != null)
            {
                var baseScrollItemList = response.Result.Select(x => new BaseScrollItem<TechnicalVesselListDetailViewModel>
                    (new TechnicalVesselListDetailViewModel(x, NavigationContext, false))).ToList();

                // Paging figures come straight from the response, so scrolling continues with the
                // server's TotalPages, TotalRecords, PageSize and PageNumber.
                return new ScrollResult<List<BaseScrollItem<TechnicalVesselListDetailViewModel>>>(baseScrollItemList, response.TotalPages, response.TotalRecords, response.PageSize,
                    response.PageNumber);
            }

            return ScrollResult<List<BaseScrollItem<TechnicalVesselListDetailViewModel>>>.EmptyResult();
        }

        protected override void Lookup()
        {
            if (CanLookup())
            {
                VesselLookupParameter vesselLookupParameter = new VesselLookupParameter();
                vesselLookupParameter.SelectedVesselChange = SelectedItemChanged;
                VMService.ModuleNavigationService.Common.NavigateTechnicalVesselLookup(NavigationContext, vesselLookupParameter);
            }
        }

        /// <summary>
        /// Whatever object arrives becomes the selection only when it is a BaseScrollItem of
        /// TechnicalVesselListDetailViewModel. Null or any other type is ignored without error.
        /// </summary>
        private void SelectedItemChanged(object selectedVessel)
        {
            if (selectedVessel is BaseScrollItem<TechnicalVesselListDetailViewModel> selectedVesselViewModel)
            {
                SelectedItem = selectedVesselViewModel;
            }
        }

        /// <summary>
        /// Returns null when nothing is selected or the selected item has no Entity.
        /// </summary>
        public string GetVesselId()
        {
            if (SelectedItem != null && SelectedItem.Entity != null)
            {
                return SelectedItem.Entity.VesselId;
            }
            return null;
        }
        /// <summary>
        /// Unregisters the messenger handler added in the constructors before base cleanup, so a
        /// cleaned-up instance no longer reacts to selection messages.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<SelectionMessage<BaseScrollItem<TechnicalVesselListDetailViewModel>>>(this, SelectedItemChanged);
            base.Cleanup();
        }
    }
}
