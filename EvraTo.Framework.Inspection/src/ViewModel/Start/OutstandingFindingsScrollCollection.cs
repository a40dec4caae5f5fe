/*
 * Supplies pages of outstanding findings to a scrolling list. GetItems copies the requested page
 * number into the stored search request, calls the inspection manager API, and wraps each returned
 * finding in a view model together with the server's paging totals. LinksCountCommand turns a
 * selected finding into dialog parameters and opens the corrective action links dialog. The search
 * request is kept for the collection's lifetime and mutated on every fetch, so all pages share its
 * filters.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.InspectionManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Inspection.ViewModel.Data;
using EvraTo.Framework.Inspection.ViewModel.Start.Findings;

namespace EvraTo.Framework.Inspection.ViewModel.Start
{
    public class OutstandingFindingsScrollCollection : BaseScrollCollection<InspectionFindingResponseViewModel>
    {
        /// <summary>
        /// Filter criteria passed to the runtime constructor. It stays null for the design-time
        /// instance, and a null value makes GetItems return an empty result.
        /// </summary>
        private OutstandingFindingRequest _searchRequest;
        private RelayCommand<InspectionFindingResponseViewModel> _linksCountCommand;

        public RelayCommand<InspectionFindingResponseViewModel> LinksCountCommand
        {
            get
            {
                // The command is created on first access and reused afterwards; Cleanup nulls the
                // field.
                return _linksCountCommand ??
                    (_linksCountCommand = new RelayCommand<InspectionFindingResponseViewModel>(LinksCountView));
            }
        }

        public OutstandingFindingsScrollCollection(INavigationContext navigationContext, OutstandingFindingRequest searchRequest)
            : base(navigationContext, false)
        {
            this._searchRequest = searchRequest;
            AutoPage = true;
        }

        /// <summary>
        /// Design-time constructor: it uses a design navigation context and leaves the search
        /// request null, so no data is ever loaded.
        /// </summary>
        public OutstandingFindingsScrollCollection()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            if (IsInDesignMode)
            {
                return;
            }
        }

        protected override async Task<ScrollResult<List<InspectionFindingResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {          
            if (_searchRequest != null)
            {
                // The busy count is raised before the call and lowered in finally, so it stays
                // balanced on success, on cancellation and on any other exception.
                AddIsBusy();
                PagedResponse<List<InspectionFindingResponse>> findings = null;
                // The page size is forced to 1000 whatever the incoming request asks for; only the
                // page number is taken from it.
                _searchRequest.PageSize = 1000;
                _searchRequest.PageNumber = request.PageNumber;
                try
                {
                    // Cancellation is swallowed and leaves findings null, so the method falls
                    // through to an empty result instead of throwing. Other exceptions propagate
                    // once the finally block has run.
                    findings = await VMService.DataService.SSVesselInspectionManagerAPI.GetOutstandingFindings(_searchRequest, token);
                }
                catch (System.OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }


                // A null response, a null result list or zero findings all lead to the empty
                // result below.
                if (findings != null && findings.Result != null && findings.Result.Any())
                {
                    var data = findings.Result.Select(x => new InspectionFindingResponseViewModel(x, NavigationContext)).ToList();
                    // The paging metadata comes from the response rather than the request, so the
                    // totals are the ones the server reports.
                    return new ScrollResult<List<InspectionFindingResponseViewModel>>(data, findings.TotalPages, findings.TotalRecords, findings.PageSize, findings.PageNumber);
                }
            }
            return ScrollResult<List<InspectionFindingResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Builds a corrective action detail from the finding, sets its status to Open, and sets
        /// the responsibility flag whose key matches VlkIdResponsibility. A null detail does
        /// nothing.
        /// </summary>
        private void LinksCountView(InspectionFindingResponseViewModel detail)
        {
            if(detail!=null)
            {
                FindingsDialogParameters data = new FindingsDialogParameters()
                {
                    MarineCorrectiveAction = new InspectionFindingActionDetailViewModel(new MarineCorrectiveActionDetail()
                    {
                        MacId = detail.MacId,
                        VesId = detail.VesselId,
                        SourceId = detail.FindingId,
                        ActionTitle = detail.ActionTitle,
                        Description = detail.FindingDescription,
                        DueDate = detail.FindingDueDate,
                        CreatedDate = detail.CreatedDate,
                        VlkIdResponsibility = detail.VlkIdResponsibility,
                        Status = CorrectiveActionStatus.Open.GetDescription(),
                        LinksCount = detail.LinksCount
                    },NavigationContext, false)
                    {
                        // Example: when VlkIdResponsibility equals the Rank key, IsRankSelected is
                        // true and RankId and RankName are copied, while the role and third-party
                        // position fields stay null. A value that matches none of the three keys
                        // leaves every flag false and all of those fields null.
                        IsRankSelected = ResponsibilitySource.Rank.GetKeyValue() == detail.VlkIdResponsibility,
                        IsRoleSelected = ResponsibilitySource.Role.GetKeyValue() == detail.VlkIdResponsibility,
                        IsPositionSelected = ResponsibilitySource.ThirdPartyPosition.GetKeyValue() == detail.VlkIdResponsibility,
                        RankId = ResponsibilitySource.Rank.GetKeyValue() == detail.VlkIdResponsibility ? detail.RankId : null,
                        RankName = ResponsibilitySource.Rank.GetKeyValue() == detail.VlkIdResponsibility ? detail.RankName : null,
                        RoleId = ResponsibilitySource.Role.GetKeyValue() == detail.VlkIdResponsibility ? detail.RoleId : null,
                        RoleName = ResponsibilitySource.Role.GetKeyValue() == detail.VlkIdResponsibility ? detail.RoleName : null,
                        ThirdPartyPosition = ResponsibilitySource.ThirdPartyPosition.GetKeyValue() == detail.VlkIdResponsibility ? detail.ThirdPartyPosition : null,
                        Responsibility = detail.Responsibility
                        
                    },
                    InspectionType = detail.InspectionType,
                    InspectionId = detail.InspectionId
                    
                };

                // Navigation uses this collection's context, the same one each item view model was
                // built with in GetItems.
                VMService.ModuleNavigationService.Inspection.NavigateToFindingsCorrectiveActionViewLinksDialogView(NavigationContext, data);
            }
           
        }
        public override void Cleanup()
        {
            // Dropping the command releases its delegate to LinksCountView; the property getter
            // would create a new command if it were accessed again.
            _linksCountCommand = null;
            base.Cleanup();
        }
    }
}
