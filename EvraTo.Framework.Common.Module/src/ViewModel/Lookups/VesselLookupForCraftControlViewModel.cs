/*
 * Quick-search vessel lookup for daughter craft, bound to one assignment type id. GetItems sends
 * the typed text and that id as a quick-search request to the daughter craft service. It wraps
 * each row in a VesselLookupForCraftResponseViewModel inside a BaseScrollItem for the scroll list.
 * Lookup opens the full craft dialog with the same assignment type id and with SelectedItemChanged
 * as the callback that turns the dialog's choice into SelectedItem. The id is read each time a
 * request or parameter is built, so a change to AssignmentTypeId affects only later searches.
 */
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class VesselLookupForCraftControlViewModel :
        BaseLookupViewModel<BaseScrollItem<VesselLookupForCraftResponseViewModel>>
    {
        #region Properties

        private string _assignmentTypeId;

        #endregion
        #region Constructors

        public VesselLookupForCraftControlViewModel(INavigationContext context,
            Action<BaseScrollItem<VesselLookupForCraftResponseViewModel>> selectedVesselChanged,
            string assignmentTypeId)
            : base(context, selectedVesselChanged, false)
        {
            AllowLookup = true;
            _assignmentTypeId = assignmentTypeId;
        }

        #endregion
        #region Methods
        
        protected override async Task<ScrollResult<List<BaseScrollItem<VesselLookupForCraftResponseViewModel>>>>
            GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            // Blank or whitespace text returns an empty result with no service call.
            if (string.IsNullOrWhiteSpace(searchText))
            {
                return ScrollResult<List<BaseScrollItem<VesselLookupForCraftResponseViewModel>>>.EmptyResult();
            }

            // The literal "%%" becomes an empty VesselName, so it passes the blank check above but
            // sends an empty name instead of the two characters.
            if (searchText == "%%")
            {
                searchText = string.Empty;
            }

            // The busy count goes up only after the early exits, and the finally block lowers it
            // on success, cancellation or error, so each raise is paired with a lower.
            AddIsBusy();

            var lookupRequest = GetVesselLookupRequest(searchText);
            PagedResponse<List<VesselLookupForCraftResponse>> result = null;
            try
            {
                result = await VMService.DataService.SSMarineDaughterCraftAPI.GetVesselLookupForCraft(lookupRequest, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled call leaves result null and ends in the empty result.
            if (result != null && result.Result != null)
            {
                // This PagedResponse only carries the mapped rows and the paging numbers into the
                // ScrollResult constructor.
                var data = new PagedResponse<List<BaseScrollItem<VesselLookupForCraftResponseViewModel>>>
                {
                    Result = result.Result.Select(x => new BaseScrollItem<VesselLookupForCraftResponseViewModel>(new VesselLookupForCraftResponseViewModel(x, NavigationContext))).ToList(),
                    TotalPages = result.TotalPages,
                    TotalRecords = result.TotalRecords,
                    PageSize = result.PageSize,
                    PageNumber = result.PageNumber
                };
                return new ScrollResult<List<BaseScrollItem<VesselLookupForCraftResponseViewModel>>>(data.Result, data.TotalPages,
                    data.TotalRecords, data.PageSize, data.PageNumber);
            }
            return ScrollResult<List<BaseScrollItem<VesselLookupForCraftResponseViewModel>>>.EmptyResult();
        }

        protected override void Lookup()
        {
            if (CanLookup())
            {
                // The dialog opens without the typed text; only the callback and the assignment
                // type id go with it, and base.Lookup is not called here.
                VMService.ModuleNavigationService.Common.NavigateToVesselLookupForCraftDialog(NavigationContext, GetVesselLookupParameter());
            }
        }

        private VesselLookupForCraftRequest GetVesselLookupRequest(string searchText)
        {
            // Built again for each search, so it always carries the current _assignmentTypeId.
            return new VesselLookupForCraftRequest()
            {
                VesselName = searchText,
                AssignmentTypeId = _assignmentTypeId,
                IsQuickSearch = true
            };
        }

        private VesselLookupForCraftParameter GetVesselLookupParameter()
        {
            return new VesselLookupForCraftParameter()
            {
                SelectedVesselChange = SelectedItemChanged,
                AssignmentTypeId = _assignmentTypeId
            };
        }

        private void SelectedItemChanged(object selectedVessel)
        {
            // Null and objects of any other type fail the as cast, so SelectedItem keeps its
            // value.
            var parameter = selectedVessel as BaseScrollItem<VesselLookupForCraftResponseViewModel>;
            if (parameter != null)
            {
                SelectedItem = parameter;
            }
        }
        
        #endregion

        public string AssignmentTypeId
        {
            get { return _assignmentTypeId; }
            set
            {
                // The setter raises PropertyChanged on every assignment, even when the value has
                // not changed.
                _assignmentTypeId = value;
                RaisePropertyChanged(() => AssignmentTypeId);
            }
        }
    }
}
