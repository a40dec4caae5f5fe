/*
 * Backs a lookup control that lists vessel contract templates matching the typed text, filtered by
 * employment type, vessel and contract. GetItems fetches the whole matching list in one service
 * call and wraps it as a single page of scroll items, each holding a details view model. A
 * cancelled fetch yields an empty result. When the selection changes, the stored callback, if set,
 * runs before the base handling, and Cleanup drops that callback before the base cleanup.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Lookups.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class CrewContractTemplateLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<VesselContractTemplateDetailsViewModel>>
    {
        public CrewContractTemplateLookupControlViewModel(INavigationContext navigationContext, Action<BaseScrollItem<VesselContractTemplateDetailsViewModel>> selectionAction = null)
            : base(navigationContext, selectionAction)
        {
        }

        /// <summary>
        /// Callback given the newly selected item; Cleanup sets it to null, after which
        /// OnSelectedItemChanged skips it.
        /// </summary>
        private Action<BaseScrollItem<VesselContractTemplateDetailsViewModel>> _selectionAction;
        private string _employmentType;
        private string _vesselId;
        private string _contractId;

        public string EmploymentType
        {
           get { return this._employmentType; }
        }

        public string VesselId
        {
            get { return this._vesselId; }
        }

        public string ContractId
        {
            get { return this._contractId; }
        }

        protected override async Task<ScrollResult<List<BaseScrollItem<VesselContractTemplateDetailsViewModel>>>> GetItems(PagedRequest request, string searchText, System.Threading.CancellationToken token)
        {
            List<EvraTo.Contracts.Custom.Crew.VesselContractTemplateDetails> response = null;
            try
            {
                // EmploymentType is sent as the contract type id, and IsFromCrewList is fixed to
                // false for this lookup.
                response = await this.VMService.DataService.CrewingDataserviceAPI.GetVesselMappedContractTemplates(
                    new GetVesselMappedContractTemplatesRequest()
                    {
                        SearchText = searchText, ContractTypeId = this.EmploymentType, VesselId = this.VesselId, ContractId = this.ContractId, IsFromCrewList = false
                    }, token);
            }
            catch (OperationCanceledException)
            {
            }

            // A cancelled request leaves response null, so control falls through to the empty
            // result at the end.
            if (response != null)
            {
                // The service returns every match at once, so it is presented as one page: 3
                // templates give TotalPages 1, TotalRecords 3 and three scroll items.
                PagedResponse<List<EvraTo.Contracts.Custom.Crew.VesselContractTemplateDetails>> data = new PagedResponse<List<EvraTo.Contracts.Custom.Crew.VesselContractTemplateDetails>>()
                {
                    Result = response, TotalPages = 1, TotalRecords = response.Count(), PageSize = 1
                };
                List<BaseScrollItem<VesselContractTemplateDetailsViewModel>> items = data.Result.Select(x => new BaseScrollItem<VesselContractTemplateDetailsViewModel>(new VesselContractTemplateDetailsViewModel(x, base.NavigationContext))).ToList();

                return new ScrollResult<List<BaseScrollItem<VesselContractTemplateDetailsViewModel>>>(items, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }
            
            return ScrollResult<List<BaseScrollItem<VesselContractTemplateDetailsViewModel>>>.EmptyResult();
        }
        
        protected override void OnSelectedItemChanged()
        {
            if (_selectionAction != null)
            {
                // The callback sees the new selection before the base class handles the change.
                this._selectionAction(this.SelectedItem);
            }

            base.OnSelectedItemChanged();
        }

        public override void Cleanup()
        {
            if (_selectionAction != null)
            {
                _selectionAction = null;
            }

            base.Cleanup();
        }
    }
}
