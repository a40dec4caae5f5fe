/*
 * Lists the insurance claims linked to one defect work order and lets the user link, unlink or
 * open a claim. Refresh replaces the cancellation token, loads the linked claims from the vessel
 * core API, recounts them and raises OnRefreshComplete. Linking and unlinking do not add rows
 * themselves. A claim picked in the lookup, or a deleted copy of an unlinked claim, is passed to
 * OnClaimChange for the subscriber to handle. IsLinkButtonVisible is only ever set to true here:
 * when there is no work order id or no linked claims come back.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Marine.Shared;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Module.ViewModelBase;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;
using EvraTo.Framework.Common.Model.Icons;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.Common;

namespace EvraTo.Framework.DefectManager.ViewModel.Data
{
    /// <summary>
    /// This is DefectInsuranceClaimCollectionViewModel class
    /// </summary>
    public class DefectInsuranceClaimsCollectionViewModel : BaseEntityCollection<LinkedInsuranceClaimsResponseViewModel>
    {
        #region Member Variables
        /// <summary>
        /// Raised after every Refresh and on every LinkedInsuranceCount assignment.
        /// </summary>
        public Action OnRefreshComplete;
        public Action InsuranceClaimChanged;
        /// <summary>
        /// Receives a claim picked in the lookup to link, or a copy with IsDeleted true to unlink.
        /// </summary>
        public Action<LinkedInsuranceClaimResponseViewModel> OnClaimChange;
        private string _vesselId;
        private string _defectWorkOrderId;
        private int _linkedInsuranceCount;
        private bool _isLinkButtonVisible;
        private RelayCommand _linkInsuranceClaimCommand;
        private RelayCommand<LinkedInsuranceClaimsResponseViewModel> _unlinkCommand;
        private RelayCommand<LinkedInsuranceClaimsResponseViewModel> _viewInsuranceClaimCommand;
        #endregion

        #region Constructor
        /// <summary>
        /// The vessel id comes before the work order id here, the reverse of the hazard link
        /// collection's constructor.
        /// </summary>
        public DefectInsuranceClaimsCollectionViewModel(INavigationContext context, string vesselId, string defectWorkOrderId) : base(context)
        {
            _vesselId = vesselId;
            _defectWorkOrderId = defectWorkOrderId;
        }
        #endregion

        #region Public Poperties

        public int LinkedInsuranceCount
        {
            get { return _linkedInsuranceCount; }
            set
            {
                Set(() => LinkedInsuranceCount, ref _linkedInsuranceCount, value);
                OnRefreshComplete?.Invoke();
            }
        }

        public bool IsLinkButtonVisible
        {
            get
            {
                return _isLinkButtonVisible;
            }
            set
            {
                Set(() => IsLinkButtonVisible, ref _isLinkButtonVisible, value);
            }
        }
        public RelayCommand LinkInsuranceClaimCommand => _linkInsuranceClaimCommand ?? (_linkInsuranceClaimCommand = new RelayCommand(LinkInsuranceClaim));

        public RelayCommand<LinkedInsuranceClaimsResponseViewModel> UnlinkCommand => _unlinkCommand ?? (_unlinkCommand = new RelayCommand<LinkedInsuranceClaimsResponseViewModel>(Unlink));

        public RelayCommand<LinkedInsuranceClaimsResponseViewModel> ViewInsuranceClaimCommand => _viewInsuranceClaimCommand ?? (_viewInsuranceClaimCommand = new RelayCommand<LinkedInsuranceClaimsResponseViewModel>(ShowInsuranceClaimDetails));
        #endregion

        #region Overridden Methods
        /// <summary>
        /// The single "Unlink" entry is bound to the base DeleteCommand, not to UnlinkCommand, so
        /// it skips the confirmation dialog.
        /// </summary>
        protected override List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>
            {
                new MenuItem()
                {
                    Label = "Unlink",
                    Command = DeleteCommand,
                    Icon = new ResourceIcon("UnMapGeometry")
                }
            };
        }

        /// <summary>
        /// GetLinkedInsuranceClaim must finish before the count is taken, so the count reflects the
        /// rows just added.
        /// </summary>
        protected override async Task Refresh(CancellationToken token)
        {
            await GetLinkedInsuranceClaim();
            SetLinkedClaimsCount();
            OnRefreshComplete?.Invoke();
        }

        protected override void OnCollectionRangeChanged(NotifyCollectionChangedAction action, List<LinkedInsuranceClaimsResponseViewModel> items)
        {
            base.OnCollectionRangeChanged(action, items);
        }
        #endregion

        #region Private Methods
        private void LinkInsuranceClaim()
        {
            // SelectedItemChanged is passed as the lookup's callback and receives the chosen
            // claim.
            VMService.ModuleNavigationService.Common.NavigateToInsuranceClaimLookup(NavigationContext, _vesselId, SelectedItemChanged);
        }

        private void SelectedItemChanged(object selectedInsuranceClaim)
        {
            if (selectedInsuranceClaim != null)
            {
                // A plain cast: a selected object of any other type throws InvalidCastException.
                LinkedInsuranceClaimResponseViewModel res = (LinkedInsuranceClaimResponseViewModel)selectedInsuranceClaim;
                // Maps the lookup fields onto the list-row shape (Name to ClaimName, ClaimDate to
                // ReportDate). The row is only checked for an Entity and is never added to Items.
                var item = new LinkedInsuranceClaimsResponseViewModel(new LinkedInsuranceClaimsResponse()
                {
                    ClaimId = res.ClaimId,
                    ClaimNumber = res.ClaimNumber,
                    ClaimName = res.Name,
                    ClaimType = res.ClaimType,
                    OpenDate = res.OpenDate,
                    SystemArea = res.SystemArea,
                    ReportDate = res.ClaimDate,
                    Cost = res.Cost
                }, NavigationContext);
                // The original lookup object, not the mapped row, is what OnClaimChange receives.
                if (item != null && item.Entity != null)
                {
                    OnClaimChange?.Invoke(res);
                }
            }
        }
        /// <summary>
        /// Counts rows not flagged deleted; for example, three rows with one unlinked give 2.
        /// </summary>
        public void SetLinkedClaimsCount()
        {
            if (Items != null && Items.Any(x => !x.IsDeleted))
            {
                LinkedInsuranceCount = Items != null && Items.Any() ? Items.Count(x => !x.IsDeleted) : 0;
            }
            else
            {
                LinkedInsuranceCount = 0;
            }
        }

        private async Task GetLinkedInsuranceClaim()
        {
            if (!string.IsNullOrWhiteSpace(_defectWorkOrderId))
            {
                // Uses a freshly created token instead of the token that Refresh receives.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                // IsSource is false, with the work order as source and the incidents manager as
                // related table, so the query looks up claims related to this work order.
                var request = new LinkedModuleDetailRequest()
                {
                    VesselId = _vesselId,
                    RelatedId = _defectWorkOrderId,
                    AssociationTypeId = EnumsHelper.GetKeyValue<VesselModuleAssociationType>(VesselModuleAssociationType.DefectWorkOrderInsuranceClaim),
                    SourceName = EnumsHelper.GetKeyValue<VesselModuleAssociationTable>(VesselModuleAssociationTable.DefectWorkOrder),
                    RelatedToName = EnumsHelper.GetKeyValue<VesselModuleAssociationTable>(VesselModuleAssociationTable.IncidentsManager),
                    IsSource = false
                };

                List<LinkedInsuranceClaimsResponse> linkedClaims = null;

                try
                {
                    AddIsBusy();
                    linkedClaims = await VMService.DataService.VesselServiceCoreAPI.GetLinkedInsuranceClaims(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // If claims come back but Items is null, they are not added and the link button is
                // shown as if none existed.
                if (linkedClaims != null && linkedClaims.Any() && Items != null)
                    AddRange((from x in linkedClaims
                              select new LinkedInsuranceClaimsResponseViewModel(x, NavigationContext)).ToList());
                else
                    IsLinkButtonVisible = true;
            }
            else
            {
                IsLinkButtonVisible = true;
            }
        }

        private void UnlinkRequisition(LinkedInsuranceClaimsResponseViewModel requisition)
        {
            // Copies the row back into the lookup response shape, reversing the field mapping and
            // adding VmaId. The copy carries IsDeleted so the OnClaimChange subscriber can tell an
            // unlink from a link.
            var unlinkClaim = new LinkedInsuranceClaimResponseViewModel(
                new EvraTo.Contracts.Custom.Insurance.LinkedInsuranceClaimResponse()
                {
                    ClaimId = requisition.ClaimId,
                    ClaimNumber = requisition.ClaimNumber,
                    Name = requisition.ClaimName,
                    ClaimType = requisition.ClaimType,
                    OpenDate = requisition.OpenDate,
                    SystemArea = requisition.SystemArea,
                    ClaimDate = requisition.ReportDate,
                    Cost = requisition.Cost,
                    VmaId = requisition.VmaId
                }, NavigationContext) { IsDeleted = true };
            // Flags the row itself too, so SetLinkedClaimsCount leaves it out on its next run.
            if (requisition != null)
                requisition.IsDeleted = true;
            OnClaimChange?.Invoke(unlinkClaim);
        }
        private void Unlink(LinkedInsuranceClaimsResponseViewModel unlinkClaim)
        {
            VMService.DialogService.Confirm(@"Are you sure to remove the selected Claim?", (confirmed) =>
            {
                // Only an explicit yes unlinks; a null (dismissed) or false answer leaves the
                // claim linked.
                if (confirmed.HasValue && confirmed.Value)
                {
                    UnlinkRequisition(unlinkClaim);
                }
            });
        }

        private void ShowInsuranceClaimDetails(LinkedInsuranceClaimsResponseViewModel selectedClaim)
        {
            // The claims view receives the vessel, the claim and the claim's report date as
            // "FromDate".
            var param = new Dictionary<string, object>();
            param.Add("VesselId", _vesselId);
            param.Add("ClaimId", selectedClaim.ClaimId);
            param.Add("FromDate", selectedClaim.ReportDate);
            VMService.ModuleNavigationService.Insurance.NavigateInsuranceClaimsView(param);
        }
        #endregion
        /// <summary>
        /// Drops every subscriber delegate and cached command, so the commands are rebuilt lazily
        /// if used after cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (OnRefreshComplete != null)
                OnRefreshComplete = null;

            if (OnClaimChange != null)
                OnClaimChange = null;

            if (InsuranceClaimChanged != null)
                InsuranceClaimChanged = null;

            _linkInsuranceClaimCommand = null;
            _viewInsuranceClaimCommand = null;
            _unlinkCommand = null;
            base.Cleanup();
        }
    }
}
