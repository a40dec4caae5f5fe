/*
 * Drives a dialog that links insurance claims to a record of another module. RefreshAsync must run
 * first: it reads the navigation parameter (link target, already linked claim ids, final-save
 * flag, callbacks), loads the insurance type lookup, then builds the claim list with
 * OnSelectionChange as its callback and starts the first load. LinkCommand is enabled only while
 * some row is selected, and each selection re-raises its CanExecute. When final save is set,
 * running the command saves one association per selected claim, alerts the user, notifies the
 * owner on success and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;

namespace EvraTo.Framework.Common.Module.ViewModel.LinkDialogs.InsuranceClaim
{
    public class LinkInsuranceClaimViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set from the parameter and called with true after a successful save; may be null.
        /// </summary>
        private Action<bool> OnInsuranceClaimMappingSaved;
        private Action<object> OnInsuranceClaimsSelected;

        private string _vesselId;
        private List<string> _claimIds;
        private List<InsuranceType> _claimTypesList;
        /// <summary>
        /// Set from the parameter; LinkInsuranceClaims starts the save only when this is true.
        /// </summary>
        private bool _isFinalSave;

        private string _relatedId;
        private string _relatedIdName;
        private string _vlkAssociationTypeId;
        /// <summary>
        /// Link target from the parameter; supplies the vessel id and the association type, related
        /// name and related id written into every saved association.
        /// </summary>
        private LinkedModuleDetailRequest _linkedModuleRequest;

        private InsuranceClaimScrollCollectionViewModel _insuranceClaimsList;
        public InsuranceClaimScrollCollectionViewModel InsuranceClaimsList
        {
            get { return _insuranceClaimsList; }
            set
            {
                // Set raises a property change, so the view rebinds when RefreshAsync replaces the
                // list.
                Set(() => InsuranceClaimsList, ref _insuranceClaimsList, value);
            }
        }

        private RelayCommand _linkCommand;
        public RelayCommand LinkCommand
        {
            get
            {
                // CanExecute is re-evaluated only when OnSelectionChange calls
                // RaiseCanExecuteChanged.
                return _linkCommand ?? (_linkCommand = new RelayCommand(LinkInsuranceClaims, CanLinkInsuranceClaims));
            }
        }

        public LinkInsuranceClaimViewModel() : base("Link Insurance Claim", "Link Insurance Claim", null)
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// Order matters: ExtractParameters fills _vesselId and _claimIds read by the list
        /// constructor, and the lookup must finish before ClaimTypesList is assigned. Each call
        /// builds a new list.
        /// </summary>
        public override async Task RefreshAsync(Object parameter)
        {
            ExtractParameters(parameter);

            await GetClaimTypeAsync();

            InsuranceClaimsList = new InsuranceClaimScrollCollectionViewModel(NavigationContext, _vesselId, _claimIds, OnSelectionChange);
            InsuranceClaimsList.ClaimTypesList = _claimTypesList;
            InsuranceClaimsList.Refresh();
        }

        /// <summary>
        /// Any other parameter type leaves every field unchanged; a null LinkedModuleRequest leaves
        /// _vesselId at its previous value.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is LinkInsuranceClaimParameter)
            {
                LinkInsuranceClaimParameter linkInsuranceClaimParameter = parameter as LinkInsuranceClaimParameter;
                if (linkInsuranceClaimParameter != null)
                {
                    _linkedModuleRequest = linkInsuranceClaimParameter.LinkedModuleRequest;
                    _isFinalSave = linkInsuranceClaimParameter.IsFinalSave;
                    _claimIds = linkInsuranceClaimParameter.ClaimIds;

                    OnInsuranceClaimMappingSaved = linkInsuranceClaimParameter.OnInsuranceClaimMappingSaved;
                    OnInsuranceClaimsSelected = linkInsuranceClaimParameter.OnInsuranceClaimsSelected;
                }
                if (_linkedModuleRequest != null)
                {
                    _vesselId = _linkedModuleRequest.VesselId;
                }
            }
        }

        private async Task GetClaimTypeAsync()
        {
            // Releases the current token and takes a new one from the base class for this lookup
            // call.
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            List<InsuranceType> claimTypes = null;
            AddIsBusy();
            try
            {
                claimTypes = await VMService.DataService.VesselServiceCoreAPI.GetInsuranceTypeLookup(token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // A null result from cancellation and an empty lookup both end as an empty list, so
            // the claim list is never given null here.
            if (claimTypes != null && claimTypes.Any())
            {
                _claimTypesList = claimTypes;
            }
            else
            {
                _claimTypesList = new List<InsuranceType>();
            }
        }

        private void OnSelectionChange()
        {
            // The check covers a selection made before LinkCommand was first read, when no command
            // exists yet.
            if (_linkCommand != null)
            {
                _linkCommand.RaiseCanExecuteChanged();
            }
        }

        private bool CanLinkInsuranceClaims()
        {
            // False before RefreshAsync has created the list, which keeps the command disabled.
            return InsuranceClaimsList != null && InsuranceClaimsList.Any(x => x.IsSelected);
        }

        private void LinkInsuranceClaims()
        {
            if (_isFinalSave == true)
            {
                // The save is started without awaiting, so the command returns at once while the
                // save continues.
                Task functionTask = LinkInsuranceClaimsAsync();
            }
            else
            { }
        }

        private async Task LinkInsuranceClaimsAsync()
        {
            UpdateResponse<Boolean> response = null;
            // Repeats the CanExecute check; with no selected rows nothing is sent and the dialog
            // stays open.
            if (InsuranceClaimsList != null && InsuranceClaimsList.Any(x => x.IsSelected))
            {
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();

                // Example: selected claims C1 and C2 give two details sharing the same target
                // fields and vessel id, with SourceId C1 and C2 and SourceName taken from the
                // InsuranceClaim key.
                VesselModuleAssociationRequest request = new VesselModuleAssociationRequest
                {
                    ModuleAssociations = InsuranceClaimsList
                            .Where(x => x.IsSelected == true)
                            .Select(detail => new VesModuleAssociationDetail
                            {
                                AssociationTypeId = _linkedModuleRequest.AssociationTypeId,
                                RelatedTo = _linkedModuleRequest.RelatedToName,
                                RelatedId = _linkedModuleRequest.RelatedId,
                                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.InsuranceClaim),
                                VesId = _vesselId,
                                SourceId = detail.ClaimId,
                            }).ToList()
                };

                AddIsBusy();
                try
                {
                    response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // A cancelled call leaves response null and is reported as a failure.
                if (response != null && response.Result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Insurance claim(s) linked successfully.");

                    if (OnInsuranceClaimMappingSaved != null)
                    {
                        OnInsuranceClaimMappingSaved(true);
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to link Insurance claim(s).");
                }
                // Runs after both success and failure alerts, so the dialog closes either way.
                CloseAfterSave();
            }
        }

        public override void Cleanup()
        {
            if (_claimTypesList != null)
            {
                _claimTypesList.Clear();
                _claimTypesList = null;
            }

            // The child list is cleaned up as well, since this view model created it.
            if (_insuranceClaimsList != null)
            {
                _insuranceClaimsList.Cleanup();
                _insuranceClaimsList = null;
            }

            _linkCommand = null;

            base.Cleanup();
        }

        /// <summary>
        /// Raises a property change on every set, even when the value is unchanged.
        /// </summary>
        public string RelatedId
        {
            get { return _relatedId; }
            set
            {
                _relatedId = value;
                RaisePropertyChanged(() => RelatedId);
            }
        }
    }
}
