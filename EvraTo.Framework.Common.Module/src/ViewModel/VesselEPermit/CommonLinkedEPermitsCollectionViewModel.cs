/*
 * Manages the list of permits linked to one source record on a vessel. RefreshAsync copies the
 * navigation parameter into fields, clears the items and reloads the links from SSMarineAPI. New
 * links arrive in two ways: from the link view through a Messenger message sent with the token ID
 * + "LinkEPermit", and from the add dialog through the AddEPermitItem callback. Removing an
 * unsaved item drops it, while removing a saved one only flags it. SaveAsync sends the whole list
 * once something has changed, and Cleanup unregisters the message handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.VesselEPermit;
using EvraTo.Framework.Common.Module.Helper;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselEPermit
{
    /// <summary>
    /// this is a common E-Permit collection viewmodel use by module around the application 
    /// </summary>
    public class CommonLinkedEPermitsCollectionViewModel : BaseEntityCollection<LinkedEPermitDetailResponseViewModel>
    {
        /// <summary>
        /// These four keys must all be non-blank for a load request to be built, and they are also
        /// written into every saved association.
        /// </summary>
        private string _vesselId;
        private string _sourceId;
        private string _associationType;
        private string _associationTable;
        /// <summary>
        /// Last refresh parameter, read by LinkPermits for its multi-select, association-check,
        /// default-status and origin-module options.
        /// </summary>
        private LinkEPermitNavigationParameter _parameter;

        private bool _checkCanLinkEpermit;
        private DateTime? _proposedStartDate;
        private DateTime? _estimatedEndDate;
        private bool _isViewMode;

        private int _permitsCount;
        private VesselEPermitHierarchyResponse _ePermitHierarchyResponse;

        /// <summary>
        /// Invoked after every add or delete through SetPermitsCount, so an owner can react to list
        /// changes.
        /// </summary>
        public Action OnChanged;

        #region PROPERTIES

        public bool CheckCanLinkEpermit
        {
            get => _checkCanLinkEpermit;
            set
            {
                _checkCanLinkEpermit = value;
                RaisePropertyChanged(() => CheckCanLinkEpermit);
            }
        }

        public DateTime? ProposedStartDate
        {
            get => _proposedStartDate;
            set
            {
                _proposedStartDate = value;
                RaisePropertyChanged(() => ProposedStartDate);
            }
        }

        public DateTime? EstimatedEndDate
        {
            get => _estimatedEndDate;
            set
            {
                _estimatedEndDate = value;
                RaisePropertyChanged(() => EstimatedEndDate);
            }
        }

        public bool IsViewMode
        {
            get => _isViewMode;
            set
            {
                _isViewMode = value;
                RaisePropertyChanged(() => IsViewMode);
            }
        }

        public int PermitsCount
        {
            get
            {
                // Counts only items not flagged deleted: three items with one flagged gives 2, and
                // null Items gives 0.
                int count = 0;
                if (Items != null)
                {
                    count += Items.Count(x => !x.IsDeleted);
                }
                return _permitsCount = count;
            }
        }

        public VesselEPermitHierarchyResponse EPermitHierarchyResponse { get => _ePermitHierarchyResponse; set => _ePermitHierarchyResponse = value; }

        #endregion PROPERTIES

        #region CONSTRUCTOR

        public CommonLinkedEPermitsCollectionViewModel(INavigationContext context) : base(context)
        {
            // ID is passed as ParentId to the link and add views, so a message with this token
            // reaches only this instance.
            Messenger.Default.Register<VesselEPermitResponseViewModel>(this, ID + "LinkEPermit", LinkEPermitItems);
        }
        #endregion CONSTRUCTOR

        #region COMMAND

        private RelayCommand _linkPermitsCommand;
        public RelayCommand LinkPermitsCommand => _linkPermitsCommand ?? (_linkPermitsCommand = new RelayCommand(LinkPermits));

        #endregion COMMAND        

        #region COMMAND MEHTOD
        /// <summary>
        /// The parameter is extracted first so the load request uses the new keys. A fresh token is
        /// created for this load after the previous one is released.
        /// </summary>
        public async Task RefreshAsync(LinkEPermitNavigationParameter parameter)
        {
            ExtractParameter(parameter);
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            if (Items != null)
            {
                // Items is copied with ToList so that removing items does not change the
                // collection being enumerated.
                foreach (var item in Items.ToList())
                {
                    Remove(item);
                }
            }
            // Loaded permits replace the items already in the collection.
            await GetLinkedEPermit(token);
        }

        /// <summary>
        /// Sets only the four request keys; dates, flags and _parameter are left as they were, and
        /// a null parameter changes nothing.
        /// </summary>
        public void SetEssentialDetails(LinkEPermitNavigationParameter parameter)
        {
            if (parameter != null)
            {
                _vesselId = parameter.VesselId;
                _sourceId = parameter.SourceId;
                _associationType = parameter.VlkIdAssociationType;
                _associationTable = parameter.SourceName;
            }
        }
        public async Task SaveAsync()
        {
            // The busy count added here is always removed in finally, including when the call is
            // cancelled. A cancellation is swallowed, so the method then returns normally.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            var request = GetSaveRequest();
            EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool> response = null;
            try
            {
                response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(request, cancelToken);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        public bool IsUpdated()
        {
            // An item counts as a change if it was saved before (has VmaId) and is now flagged
            // deleted, or if it was never saved and is not deleted. A newly linked item makes this
            // true; a saved item left untouched does not. && binds tighter than ||.
            return Items.Any(s =>
                            !string.IsNullOrWhiteSpace(s.VmaId) && s.IsDeleted ||
                            string.IsNullOrWhiteSpace(s.VmaId) && !s.IsDeleted);
        }

        public bool ValidateEPermits()
        {
            var validation = true;
            // An empty list, or one where every item is flagged deleted, fails with an error. Null
            // Items passes.
            if (Items != null && !Items.Any(x => !x.IsDeleted))
            {
                validation = false;
                VMService.DialogService.AlertOnUI(MessageType.Error, "Permit is mandatory for RWD.");
            }
            return validation;
        }

        public void AddEPermit()
        {
            // Without link permission the dialog is never opened.
            if (!_checkCanLinkEpermit)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Kindly get an access to Epermit module to add permit details");
                return;
            }
            // AddEPermitItem is handed to the dialog as the callback that puts its result into
            // this collection.
            PMSNavigationParameter permitParams = new PMSNavigationParameter
                                                  {
                                                      ePermitHierarchyResponse = _ePermitHierarchyResponse,
                                                      VesselId = _vesselId,
                                                      ParentId = ID,
                                                      AddLinkedEPermitItemAction = AddEPermitItem
                                                  };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddVesselEPermitDialog(NavigationContext, permitParams);
        }

        public void LinkPermits()
        {
            // Both dates are checked before the permission flag, so missing dates show an
            // information alert even for users without access.
            if (!ProposedStartDate.HasValue || !EstimatedEndDate.HasValue)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Kindly enter JSA Proposed date and End date to link permit");
                return;
            }
            if (!_checkCanLinkEpermit)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Kindly get an access to Epermit module to add permit details");
                return;
            }

            List<string> permitIds = null;
            if (Items != null && Items.Any())
            {
                // Ids of items flagged deleted are included too. With no items the list stays
                // null.
                permitIds = Items.Select(x => x.EphId).ToList();
            }
            // If no refresh has run, _parameter is null, so the boolean options default to false
            // and the others to null.
            var linkParameter = new LinkEPermitNavigationParameter
                      {
                          VesselId = _vesselId,
                          EPermitParentId = _ePermitHierarchyResponse?.EpmParentId,
                          LinkedPermitIds = permitIds,
                          IsMultiSelectPermits = _parameter?.IsMultiSelectPermits ?? false,
                          ParentId = ID,
                          IsCheckModuleAssociationAlreadyExists = _parameter?.IsCheckModuleAssociationAlreadyExists ?? false,
                          DefaultStatusIdsToBeSelected = _parameter?.DefaultStatusIdsToBeSelected,
                          FromDate= ProposedStartDate.Value,
                          ToDate= EstimatedEndDate.Value,
                          PopupOriginModule=_parameter?.PopupOriginModule,
                      };
            VMService.ModuleNavigationService.Common.NavigateToLinkVesselEPermitView(NavigationContext, linkParameter);
        }
        #endregion METHOD

        #region PRIVATE METHOD 
        private void ExtractParameter(LinkEPermitNavigationParameter parameter)
        {
            // A null parameter clears _parameter but keeps the earlier dates, flags and keys.
            _parameter = parameter;
            if (_parameter != null)
            {
                EstimatedEndDate = _parameter.ToDate;
                ProposedStartDate = _parameter.FromDate;
                CheckCanLinkEpermit = _parameter.CheckCanLinkEpermit;
                IsViewMode = _parameter.IsViewMode;
                _vesselId = _parameter.VesselId;
                _sourceId = _parameter.SourceId;
                _associationType = _parameter.VlkIdAssociationType;
                _associationTable = _parameter.SourceName;
            }
        }

        private async Task GetLinkedEPermit(System.Threading.CancellationToken token)
        {
            var request = GetLinkedEpermitDetailRequest();

            List<LinkedEPermitDetailResponse> response = null;
            AddIsBusy();
            try
            {
                // A null request, meaning a key is blank, skips the service call, so no items are
                // added.
                if (request != null)
                {
                    response = await VMService.DataService.SSMarineAPI.GetLinkedEPermit(request, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // After a cancelled or skipped call, response is null and the list stays empty.
            // PermitsCount is still raised.
            if (response != null)
            {
                if (response.Any())
                {
                    AddRange(response.Select(x => new LinkedEPermitDetailResponseViewModel(x, NavigationContext, false)
                                                  {
                                                      VesselId = _vesselId,
                                                      OnDeleted = OnPermitDeleted,
                                                  }).ToList());
                }
            }
            RaisePropertyChanged(() => PermitsCount);
        }

        private LinkedEpermitDetailRequest GetLinkedEpermitDetailRequest()
        {
            // All four keys are required; if any is null or whitespace, no request is built.
            if (
                !string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_associationType) &&
                !string.IsNullOrWhiteSpace(_sourceId) && !string.IsNullOrWhiteSpace(_associationTable))
            {
                return new LinkedEpermitDetailRequest
                       {
                           VesselId = _vesselId,
                           VlkIdAssociationType = _associationType,
                           LinkedPkId = _sourceId,
                           LinkedTable = _associationTable
                       };
            }
            return null;
        }

        private void LinkEPermitItems(VesselEPermitResponseViewModel selectedPermit)
        {
            if (selectedPermit != null)
            {
                // The new item has no VmaId, so IsUpdated treats it as an unsaved addition.
                LinkedEPermitDetailResponseViewModel viewModel = new LinkedEPermitDetailResponseViewModel(new LinkedEPermitDetailResponse
                                                                               {
                                                                                   EphId = selectedPermit.EphId,
                                                                                   EpmId = selectedPermit.EpmId,
                                                                                   VesselId = selectedPermit.VesselId,
                                                                                   FormName = selectedPermit.FormName,
                                                                                   PermitNo = selectedPermit.PermitNo,
                                                                                   PermitFromDate = selectedPermit.PermitFromDate,
                                                                                   PermitToDate = selectedPermit.PermitToDate,
                                                                                   Version = selectedPermit.Version,
                                                                                   MlaIdStatus = selectedPermit.MlaIdStatus,
                                                                                   StatusName = selectedPermit.StatusName,
                                                                                   StatusColor = selectedPermit.StatusColor,
                                                                                   VlkIdAttribute = selectedPermit.VlkIdAttribute,
                                                                                   ReportDate = selectedPermit.ReportDate,
                                                                                   ReportedBy = selectedPermit.ReportedBy,
                                                                                   WorkLocationName = selectedPermit.WorkLocationName
                                                                               }, NavigationContext);
                viewModel.OnDeleted = OnPermitDeleted;
                Add(viewModel);
                SetPermitsCount();
            }
        }

        private void OnPermitDeleted(LinkedEPermitDetailResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                // An unsaved item is removed outright. A saved one is only flagged, so the save
                // request can send IsDeleted for it.
                if (string.IsNullOrWhiteSpace(selectedItem.VmaId))
                {
                    Remove(selectedItem);
                }
                else
                {
                    selectedItem.IsDeleted = true;
                }
            }
            // Runs even for a null item, which still marks the collection dirty and raises
            // OnChanged.
            SetPermitsCount();
        }

        private void AddEPermitItem(LinkedEPermitDetails details)
        {
            // Nothing is added if details or Items is null.
            if (details != null && Items != null)
            {
                var linkedEPermitHBasedOnUiRequirementResponse = new LinkedEPermitDetailResponseViewModel(new LinkedEPermitDetailResponse
                                                                                                          {
                                                                                                              EphId = details.EphId,
                                                                                                              EpmId = details.EpmId,
                                                                                                              VesselId = details.VesselId,
                                                                                                              FormName = details.FormName,
                                                                                                              PermitNo = details.PermitNo,
                                                                                                              PermitFromDate = details.PermitFromDate,
                                                                                                              PermitToDate = details.PermitToDate,
                                                                                                              MlaIdStatus = details.MlaIdStatus,
                                                                                                              StatusName = details.StatusName,
                                                                                                              StatusColor = details.StatusColor,
                                                                                                              ReportDate = details.ReportDate,
                                                                                                              ReportedBy = details.ReportedBy,
                                                                                                              WorkLocationName = details.WorkLocationName,
                                                                                                              VlkIdAttribute = details.VlkIdAttribute
                                                                                                          },
                    NavigationContext)
                {
                    OnDeleted = OnPermitDeleted,
                };
                Add(linkedEPermitHBasedOnUiRequirementResponse);
                
                SetPermitsCount();
            }
        }

        private void SetPermitsCount()
        {
            // Refreshes the bound count, marks the collection dirty once, then notifies OnChanged.
            RaisePropertyChanged(() => PermitsCount);
            if (!IsDirty)
            {
                AddIsDirty();
            }
            OnChanged?.Invoke();
        }

        private VesselModuleAssociationRequest GetSaveRequest()
        {
            // Null is returned when there is no source id or nothing has changed. Otherwise every
            // item is sent, unchanged saved ones included, each with its IsDeleted flag.
            if (!string.IsNullOrWhiteSpace(_sourceId) && IsUpdated())
            {
                var request = new VesselModuleAssociationRequest
                {
                    SourcePkId = _sourceId,
                    ModuleAssociations = new List<VesModuleAssociationDetail> (Items.Select(x => new VesModuleAssociationDetail
                    {
                        VmaId = x.VmaId,
                        VesId = _vesselId,
                        AssociationTypeId = _associationType,
                        SourceName = _associationTable,
                        RelatedId = x.EphId,
                        RelatedTo =EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VESEPermitDetails),
                        IsDeleted = x.IsDeleted
                    }))
                };
                return request;
            }
            return null;
        }
        #endregion PRIVATE METHOD

        public override void Cleanup()
        {
            // The token must match the one used when registering for the handler to be removed.
            Messenger.Default.Unregister<VesselEPermitResponseViewModel>(this, ID + "LinkEPermit", LinkEPermitItems);
            if (OnChanged != null)
            {
                OnChanged = null;
            }
            if (_ePermitHierarchyResponse != null)
            {
                _ePermitHierarchyResponse = null;
            }
            _linkPermitsCommand = null;
            base.Cleanup();
        }

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                // Later load, add and link requests use this value.
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
    }
}
