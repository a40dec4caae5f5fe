/*
 * Backs a marine-project picker for one vessel. Non-blank search text queries the procurement
 * service's project lookup by description, and all matches come back as one single page. Lookup
 * opens a dialog, passing this view model's ID as ParentId. Selections arrive as SelectionMessage
 * objects on the MvvmLight default messenger and are accepted only when their ContextId equals
 * that ID. Each constructor registers for those messages, and Cleanup unregisters.
 */
using GalaSoft.MvvmLight.Messaging; 
using System.Collections.Generic; 
using System.Linq; 
using System.Threading; 
using System.Threading.Tasks; 
using EvraTo.DataServices.Shared.Contracts; 
using EvraTo.Framework.Common.ViewModel; 
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Messaging;
using System;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Model.BaseContracts;
namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{ 
    public class RequisitionMarineProjectLookupControlViewModel : BaseLookupViewModel<ProjectLookupSearchResponseViewModel> 
    { 
        private string _vesselId; 
        /// <summary>
        /// With this constructor, no selection action is passed to the base, only the vessel id.
        /// </summary>
        public RequisitionMarineProjectLookupControlViewModel(INavigationContext context,string vesselId) : base(context, null, false) 
        { 
            _vesselId = vesselId; 
            this.AllowLookup = true;
            // Registration pairs this instance with SelectedItemChanged. Cleanup removes this same
            // pairing.
            Messenger.Default.Register<SelectionMessage<ProjectLookupSearchResponseViewModel>>(this, this.SelectedItemChanged);
        }
        public RequisitionMarineProjectLookupControlViewModel(INavigationContext context, Action<ProjectLookupSearchResponseViewModel> selectionAction, string vesselId) : base(context, selectionAction, false) 
        { 
            _vesselId = vesselId; 
            this.AllowLookup = true;
            Messenger.Default.Register<SelectionMessage<ProjectLookupSearchResponseViewModel>>(this, this.SelectedItemChanged);
        }
        protected override async Task<ScrollResult<List<ProjectLookupSearchResponseViewModel>>> GetItems(PagedRequest request, string searchText, global::System.Threading.CancellationToken token) 
        {
            if (!string.IsNullOrWhiteSpace(searchText)) 
            {
                List<ProjectLookupSearchResponse> data = null;
                try 
                {
                    ProjectLookupSearchRequest searchRequest = new ProjectLookupSearchRequest()
                    {
                        VesselId = this._vesselId,
                        ProjectDescription = searchText
                    };
                    // A cancelled request is swallowed, so data stays null and the method returns
                    // the empty result.
                    data = await VMService.DataService.ProcurementServiceAPI.GetProjectLookupSearch(searchRequest, token); 
                } catch (OperationCanceledException){} 
                if (data != null && data.Any()) 
                { 
                    var vms = data.Select(x => new ProjectLookupSearchResponseViewModel(x, this.NavigationContext)).ToList(); 
                    // The whole list is reported as one page: 1 page, with total and page size
                    // both equal to the match count, on page number 1. For example, 7 matches give
                    // (7 items, 1, 7, 7, 1). The incoming PagedRequest is not consulted.
                    return new ScrollResult<List<ProjectLookupSearchResponseViewModel>>(vms, 1, data.Count, data.Count, 1); 
                } 
            } 
            return ScrollResult<List<ProjectLookupSearchResponseViewModel>>.EmptyResult(); 
        } 
        protected override void Lookup() 
        { 
            if (CanLookup())
            {
                var param = new CommonViewNavigationParameter();
                param.ParentId = ID;
                param.VesselId = _vesselId;
                // The dialog is opened with whatever text is currently typed in the picker.
                param.ProjectName = CurrentTextSearch;
                VMService.ModuleNavigationService.Common.NavigateMarineProjectLookupDialogView(NavigationContext, param);
            }
        } 
        private void SelectedItemChanged(SelectionMessage<ProjectLookupSearchResponseViewModel> message)
        {
            // The ID check filters out selections meant for other pickers listening to the same
            // message type.
            if(message != null && message.ContextId == ID)
            {
                this.SelectedItem = message.SelectedItem;
            }
        }
        public override void Cleanup()
        {
            Messenger.Default.Unregister<SelectionMessage<ProjectLookupSearchResponseViewModel>>(this, this.SelectedItemChanged);
            base.Cleanup();
        }

        /// <summary>
        /// GetItems and Lookup read the field, so a new vessel id applies to the next search or
        /// dialog. The change notification lets the view react.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
    } 
}
