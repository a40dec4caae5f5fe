/*
 * Shows the insurance claims linked to a record and lets the user link or unmap them. A load
 * releases the previous token, fetches the claims and replaces the rows, unless the load was
 * cancelled. It always ends by raising OnRefreshComplete, including after a cancellation. Linking
 * hands the claim ids and a reload callback to a dialog. Unmapping deletes rows that have a VmaId
 * through the row itself and simply removes the others from the list. Both commands re-query
 * CanExecute through RaiseCommandChanges.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Global;

namespace EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.InsuranceClaims
{
    public partial class LinkedInsuranceClaimCollectionViewModel : BaseEntityCollection<LinkedInsuranceClaimsResponseViewModel>
    {
        /// <summary>
        /// Set by the expander to update its header count; raised at the end of every load that
        /// does not throw.
        /// </summary>
        public Action OnRefreshComplete;

        private string _vesselId;
        private LinkInsuranceClaimParameter _request;
        private Contracts.Custom.Common.LinkedModuleDetailRequest _linkedModuleRequest;

        #region Commands

        private RelayCommand _linkInsuranceClaimCommand;
        public RelayCommand LinkInsuranceClaimCommand
        {
            // Can run only while a request is set; LinkInsuranceClaim writes into that request.
            get { return _linkInsuranceClaimCommand ?? (_linkInsuranceClaimCommand = new RelayCommand(LinkInsuranceClaim, () => _request != null)); }
        }

        private RelayCommand<LinkedInsuranceClaimsResponseViewModel> _unmapInsuranceClaimCommand;
        public RelayCommand<LinkedInsuranceClaimsResponseViewModel> UnmapInsuranceClaimCommand
        {
            // CanUnmapInsuranceClaim rejects a null row, so UnmapInsuranceClaim can read
            // item.VmaId without a check.
            get { return _unmapInsuranceClaimCommand ?? (_unmapInsuranceClaimCommand = new RelayCommand<LinkedInsuranceClaimsResponseViewModel>(UnmapInsuranceClaim, CanUnmapInsuranceClaim)); }
        }

        #endregion

        #region Constructors

        public LinkedInsuranceClaimCollectionViewModel(INavigationContext context, string vesselId, LinkInsuranceClaimParameter request)
            : base(context)
        {
            _vesselId = vesselId;
            _request = request;
            if (_request != null)
            {
                _linkedModuleRequest = _request.LinkedModuleRequest;
            }
        }

        public LinkedInsuranceClaimCollectionViewModel()
        : base(Services.Default.NavigationContext.DesignContext())
        {
        }

        #endregion

        protected override async Task Refresh(CancellationToken token)
        {  
            await GetLinkedInsuranceClaims();
        }

        protected override void RaiseCommandChanges()
        {
            // Only commands that already exist are re-queried, so this does not create them early.
            if(_linkInsuranceClaimCommand != null)
            { 
                LinkInsuranceClaimCommand.RaiseCanExecuteChanged();
            }
            
            if(_unmapInsuranceClaimCommand != null)
            {
                UnmapInsuranceClaimCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }


        public async Task GetLinkedInsuranceClaims()
        {
            // The previous token is released before the new one is created, so a running load is
            // dropped in favour of this one.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            var linkedClaims = new System.Collections.Generic.List<EvraTo.Framework.Common.Model.Marine.Shared.LinkedInsuranceClaimsResponse>();
            var cancelled = false;

            AddIsBusy();
            try
            {
                // Only a null request is checked here; a blank vessel id still goes to the server.
                if(_linkedModuleRequest != null)
                {
                    linkedClaims = await VMService.DataService.VesselServiceCoreAPI.GetLinkedInsuranceClaims(_linkedModuleRequest, token);
                }  
            }
            catch (OperationCanceledException) { cancelled = true; }
            finally
            {
                RemoveIsBusy();
            }

            // The existing items are replaced by the results of a load that was not cancelled.
            if (!cancelled && Items != null)
            {
                // Removes one by one over a ToList snapshot, so the collection is not changed
                // while it is enumerated.
                foreach (var existing in Items.ToList())
                {
                    Remove(existing);
                }
            }
            if (linkedClaims != null && linkedClaims.Any() && Items != null)
            {
                // Each row gets the reload callback for unmapping; no OnDeleted is set, so a row's
                // own deletion does not raise OnRefreshComplete.
                AddRange(linkedClaims.Select(x => new LinkedInsuranceClaimsResponseViewModel(x, NavigationContext)
                    {
                        VesselId = _vesselId,
                        AssociationTypeId = _linkedModuleRequest.AssociationTypeId,
                        IsFinalDelete = _request.IsFinalDelete,
                        OnInsuranceClaimUnmapped = RefreshInsuranceClaimsList,
                        ShowUnlinkButton = _request.ShowUnlinkButton,
                        ShowLinkTypeTag = _request.ShowLinkTypeTag,
                        TagText = _request.TagText,
                        ActionTitle = _request.ActionTitle,
                        ShowActionTitle = _request.ShowActionTitle
                    }).ToList());
            }

            // Raised after cancelled loads too, so the header count is refreshed from the
            // unchanged rows.
            if(OnRefreshComplete != null)
            {
                OnRefreshComplete();
            }
        }

        #region Methods

        private void LinkInsuranceClaim()
        {
            // Sends the ids of all rows, deleted ones included, as the current links.
            _request.ClaimIds = Items != null ? Items.Select(x => x.ClaimId).ToList() : new System.Collections.Generic.List<string>();
            _request.OnInsuranceClaimMappingSaved = RefreshInsuranceClaimsList;
            VMService.ModuleNavigationService.Common.NavigateToLinkInsuranceClaimDialogView(NavigationContext, _request);
        }

        private bool CanUnmapInsuranceClaim(LinkedInsuranceClaimsResponseViewModel item)
        {
            return item != null;
        }

        private void UnmapInsuranceClaim(LinkedInsuranceClaimsResponseViewModel item)
        {
            // A row with a VmaId is deleted through its own Delete method; a row without one is
            // only taken out of the list.
            if (!string.IsNullOrWhiteSpace(item.VmaId))
            {
                var deleteItem = item.Delete();
            }
            else
            {
                Remove(item);
            }
        }

        /// <summary>
        /// Used as the dialog's save callback and the rows' unmap callback; false does nothing, and
        /// the refresh is not awaited.
        /// </summary>
        private void RefreshInsuranceClaimsList(bool refresh)
        {
            if(refresh)
            {
                Refresh();
            }
        }

        /// <summary>
        /// Drops only the callback and the commands; the requests and _vesselId stay set, and a
        /// later command access builds new commands.
        /// </summary>
        public override void Cleanup()
        {
            if (OnRefreshComplete != null)
            {
                OnRefreshComplete = null;
            }
            _linkInsuranceClaimCommand = null;
            _unmapInsuranceClaimCommand = null;
            base.Cleanup();
        }
        #endregion

        public string VesselId
        {
            get { return _vesselId; }
            // Only rows created after the change take the new vessel id.
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
    }
}
