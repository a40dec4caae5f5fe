/*
 * Keeps the list of e-permits linked to one JSA job on one vessel. It loads existing links from
 * the marine API on refresh and appends rows from a permit picker, an add-permit dialog, a copy of
 * another job's links, library mappings and ad hoc job permits. The picker replies through a
 * Messenger message; the other sources pass their data in directly. Each added row is wired to
 * OnPermitDeleted, and every change goes through SetPermitsCount, which marks the collection dirty
 * and raises OnChanged. The job and vessel ids are captured at construction, and Cleanup must run
 * to unregister the message handler.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Enumerations;
using EvraTo.Framework.Common.Model.Marine.EPermitMaintainer;
using EvraTo.Framework.Common.Model.Marine.VesselEPermit;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel.VesselEPermit;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data
{
    /// <summary>
    /// Grid collection of linked permit row view models; the owning job view model reads OnChanged
    /// and sets the access flag and date window before the commands are used.
    /// </summary>
    public class LinkedEPermitsCollectionViewModel : BaseEntityCollection<LinkedEPermitDetailResponseViewModel>
    {
        #region data members

        /// <summary>
        /// Owner callback raised on every range change and from SetPermitsCount; Cleanup clears it,
        /// so no notifications reach the owner afterwards.
        /// </summary>
        public Action OnChanged;

        string _vesselId;
        string _jobId;

        /// <summary>
        /// Gate for both commands; it stays false until the owner sets CheckCanLinkEperit, and
        /// until then each command only shows the access warning.
        /// </summary>
        bool _checkCanLinkEpermit;

        /// <summary>
        /// Both dates must be set before LinkPermits navigates; they become the FromDate/ToDate
        /// window of the permit picker.
        /// </summary>
        DateTime? _proposedStartDate;
        DateTime? _estimatedEndDate;

        #endregion

        #region Properties

        /// <summary>
        /// Gets and sets whether permits can be linked
        /// </summary>
        public bool CheckCanLinkEperit
        {
            get => _checkCanLinkEpermit;
            set => Set(() => CheckCanLinkEperit, ref _checkCanLinkEpermit, value);
        }

        /// <summary>
        /// Gets and sets Proposed Start Date 
        /// </summary>
        public DateTime? ProposedStartDate
        {
            get => _proposedStartDate;
            set => Set(() => ProposedStartDate, ref _proposedStartDate, value);
        }

        /// <summary>
        /// Gets and sets Estimated Expected Date
        /// </summary>
        public DateTime? EstimatedEndDate
        {
            get => _estimatedEndDate;
            set => Set(() => EstimatedEndDate, ref _estimatedEndDate, value);
        }

        #endregion

        #region relay command

        RelayCommand _addPermitsCommand;
        /// <summary>
        /// Created on first access; Cleanup nulls the field, so a later access would build a fresh
        /// command.
        /// </summary>
        public RelayCommand AddPermitsCommand => _addPermitsCommand ?? (_addPermitsCommand = new RelayCommand(AddPermits));

        RelayCommand _linkPermitsCommand;
        public RelayCommand LinkPermitsCommand => _linkPermitsCommand ?? (_linkPermitsCommand = new RelayCommand(LinkPermits));

        #endregion

        #region constructor


        /// <summary>
        /// Initialize linked e-permits collection view model
        /// </summary>
        public LinkedEPermitsCollectionViewModel(INavigationContext context, JSAJobDetailViewModel sharedData) : base(context)
        {
            // The token joins this instance's ID with a fixed suffix, so only messages sent for
            // this collection reach LinkEPermitItems; LinkPermits sends the same ID as ParentId,
            // and Cleanup must unregister with the identical token.
            Messenger.Default.Register<List<VesselEPermitResponse>>(this, ID + "LinkEPermit", LinkEPermitItems);
            // With null shared data both ids stay null, so GetLinkedEpermitDetailRequest returns
            // null and nothing is ever loaded or copied.
            if (sharedData != null)
            {
                _vesselId = sharedData.VesselId;
                _jobId = sharedData.JobId;
            }
        }

        #endregion

        #region base methods 

        /// <summary>
        /// Appends the server rows through AddRange; a null or empty result adds nothing. These
        /// rows get VesselId and the delete callback but no update callback.
        /// </summary>
        protected override async Task Refresh(CancellationToken token)
        {
            var response = await GetLinkedEPermit(token);
            if (response != null && response.Any())
                AddRange(response.Select(x => new LinkedEPermitDetailResponseViewModel(x, NavigationContext, false) { VesselId = _vesselId, OnDeleted = OnPermitDeleted }).ToList());
        }

        /// <summary>
        /// Wraps the API call in the busy counter. It returns null when the ids are missing or the
        /// call is cancelled, and the finally block keeps the counter balanced even when the call
        /// throws. Exceptions other than cancellation still propagate to the caller.
        /// </summary>
        private async Task<List<LinkedEPermitDetailResponse>> GetLinkedEPermit(CancellationToken token)
        {
            AddIsBusy();

            List<LinkedEPermitDetailResponse> response = null;
            var request = GetLinkedEpermitDetailRequest();
            try
            {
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

            return response;
        }

        private LinkedEpermitDetailRequest GetLinkedEpermitDetailRequest()
        {
            // Both ids must be non-blank. The request ties the job id to the JSA association type
            // and the JSA job table, so only links made from this JSA job come back.
            if (!string.IsNullOrWhiteSpace(_jobId) && !string.IsNullOrWhiteSpace(_vesselId))
                return new LinkedEpermitDetailRequest() { VesselId = _vesselId, VlkIdAssociationType = EnumsHelper.GetKeyValue(VesselModuleAssociationType.JobSafetyAnalyst), LinkedPkId = _jobId, LinkedTable = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.JSAJob) };
            return null;
        }

        /// <summary>
        /// OnChanged runs before the base handling, so the owner is notified of every AddRange, Add
        /// or Remove on this collection.
        /// </summary>
        protected override void OnCollectionRangeChanged(System.Collections.Specialized.NotifyCollectionChangedAction action, List<LinkedEPermitDetailResponseViewModel> items)
        {
            if (OnChanged != null)
            {
                OnChanged();
            }
            base.OnCollectionRangeChanged(action, items);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The checks run in order, dates first and then access. A user with no dates and no access
        /// sees only the date error.
        /// </summary>
        private void LinkPermits()
        {
            if (!_proposedStartDate.HasValue || !_estimatedEndDate.HasValue)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Kindly enter JSA Proposed date and End date to link permit");
                return;
            }

            if (!_checkCanLinkEpermit)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Kindly get an access to Epermit module to add permit details");
                return;
            }

            // Ids of the permits already in the grid, including rows flagged IsDeleted, are sent
            // to the picker; when the grid is empty the list stays null rather than empty.
            List<string> permitIds = null;
            if (Items != null && Items.Any())
            {
                permitIds = Items.Select(x => x.EphId).ToList();
            }

            // The picker opens in multi-select mode, with five statuses preselected and limited to
            // the job's date window; ParentId = ID pairs the picker with the message registration
            // in the constructor.
            LinkEPermitNavigationParameter navigationParameter = new LinkEPermitNavigationParameter() { VesselId = _vesselId, LinkedPermitIds = permitIds, IsMultiSelectPermits = true, ParentId = ID, IsCheckModuleAssociationAlreadyExists = false, DefaultStatusIdsToBeSelected = new List<string>() { EnumsHelper.GetKeyValue(VesEPermitStatus.OPEN), EnumsHelper.GetKeyValue(VesEPermitStatus.SAVED), EnumsHelper.GetKeyValue(VesEPermitStatus.APPROVED), EnumsHelper.GetKeyValue(VesEPermitStatus.REVISED), EnumsHelper.GetKeyValue(VesEPermitStatus.DONE) }, FromDate = _proposedStartDate.Value, ToDate = _estimatedEndDate.Value };
            VMService.ModuleNavigationService.Common.NavigateToLinkVesselEPermitView(NavigationContext, navigationParameter);
        }

        /// <summary>
        /// Link selected permit
        /// </summary>
        private void LinkEPermitItems(List<VesselEPermitResponse> selectedPermits)
        {
            // A null or empty selection changes nothing and leaves the dirty state alone. A
            // non-empty selection with Items null adds no rows but still marks the collection
            // dirty.
            if (selectedPermits != null && selectedPermits.Any())
            {
                if (Items != null)
                {
                    foreach (var permit in selectedPermits)
                    {
                        var newResult = new LinkedEPermitDetailResponseViewModel(new LinkedEPermitDetailResponse()
                        {
                            EphId = permit.EphId,
                            EpmId = permit.EpmId,
                            VesselId = permit.VesselId,
                            FormName = permit.FormName,
                            PermitNo = permit.PermitNo,
                            PermitFromDate = permit.PermitFromDate,
                            PermitToDate = permit.PermitToDate,
                            Version = permit.Version,
                            MlaIdStatus = permit.MlaIdStatus,
                            StatusName = permit.StatusName,
                            StatusColor = permit.StatusColor,
                            VlkIdAttribute = permit.VlkIdAttribute,
                            ReportDate = permit.ReportDate,
                            ReportedBy = permit.ReportedBy,
                            WorkLocationName = permit.WorkLocationName
                        }
                        , NavigationContext);
                        // Without this callback the row's delete action would not reach
                        // OnPermitDeleted, and the row could not be removed or flagged.
                        newResult.OnDeleted = OnPermitDeleted;
                        Add(newResult);
                    }
                }
                SetPermitsCount();
            }
        }

        /// <summary>
        /// A row without a VmaId is removed from the list outright. A row with one stays in Items
        /// with IsDeleted set. Either way, and even for a null item, the collection is marked
        /// dirty.
        /// </summary>
        private void OnPermitDeleted(LinkedEPermitDetailResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                if (string.IsNullOrWhiteSpace(selectedItem.VmaId))
                {
                    Remove(selectedItem);
                }
                else
                    selectedItem.IsDeleted = true;
            }
            SetPermitsCount();

        }

        /// <summary>
        /// Navigate to add permit in planned maintenance page
        /// </summary>
        private void AddPermits()
        {
            // Unlike LinkPermits, this path checks only access and not the JSA dates.
            if (!_checkCanLinkEpermit)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Kindly get an access to Epermit module to add permit details");
                return;
            }

            // The dialog receives AddEPermitItem as a callback, so the new permit returns directly
            // rather than through the Messenger.
            var navigationParameter = new PMSNavigationParameter()
            {
                VesselId = _vesselId,
                ParentId = ID,
                AddLinkedEPermitItemAction = AddEPermitItem
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddVesselEPermitDialog(NavigationContext, navigationParameter);
        }

        /// <summary>
        /// add linked eperit item to grid
        /// </summary>
        private void AddEPermitItem(LinkedEPermitDetails details)
        {
            // Adds one row per callback. A null detail, or Items null, leaves the collection and
            // its dirty state untouched.
            if (details != null && Items != null)
            {
                var newPermit = new LinkedEPermitDetailResponseViewModel(new LinkedEPermitDetailResponse() { EphId = details.EphId, EpmId = details.EpmId, VesselId = details.VesselId, FormName = details.FormName, PermitNo = details.PermitNo, PermitFromDate = details.PermitFromDate, PermitToDate = details.PermitToDate, MlaIdStatus = details.MlaIdStatus, StatusName = details.StatusName, StatusColor = details.StatusColor, ReportDate = details.ReportDate, ReportedBy = details.ReportedBy, WorkLocationName = details.WorkLocationName, VlkIdAttribute = details.VlkIdAttribute }
                   , NavigationContext);
                newPermit.OnDeleted = OnPermitDeleted;
                Add(newPermit);
                SetPermitsCount();
            }
        }

        /// <summary>
        /// Update linked eperit item to grid
        /// </summary>
        private void UpdateEPermitDetails(LinkedEPermitDetails details)
        {
            // Finds the first row whose EpmId matches and overwrites its fields, EpmId included.
            // Only rows from the copy and library paths carry this callback. When nothing matches,
            // nothing happens and the collection is not marked dirty.
            if (details != null && Items != null && Items.Any(x => x.EpmId == details.EpmId))
            {
                var eperit = Items.Where(x => x.EpmId == details.EpmId).FirstOrDefault();
                eperit.EphId = details.EphId;
                eperit.EpmId = details.EpmId;
                eperit.VesselId = details.VesselId;
                eperit.FormName = details.FormName;
                eperit.PermitNo = details.PermitNo;
                eperit.PermitFromDate = details.PermitFromDate;
                eperit.PermitToDate = details.PermitToDate;
                eperit.MlaIdStatus = details.MlaIdStatus;
                eperit.StatusName = details.StatusName;
                eperit.StatusColor = details.StatusColor;
                eperit.ReportDate = details.ReportDate;
                eperit.ReportedBy = details.ReportedBy;
                eperit.WorkLocationName = details.WorkLocationName;
                eperit.VlkIdAttribute = details.VlkIdAttribute;
                SetPermitsCount();
            }

        }

        /// <summary>
        /// Despite the name, no count is computed here: AddIsDirty runs only on the first change,
        /// and OnChanged is raised on every call.
        /// </summary>
        private void SetPermitsCount()
        {
            if (!IsDirty)
                AddIsDirty();
            if (OnChanged != null) { OnChanged(); }
        }

        #endregion

        #region copy jsa methods 

        /// <summary>
        /// Releases any pending token first, so a newer copy or library load supersedes an older
        /// one still in flight. A null response, from missing ids or cancellation, adds nothing.
        /// </summary>
        public async Task CopyJSAMappedPermits()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            var response = await GetLinkedEPermit(token);
            if (response != null)
                CopyJSAMappedPermitsData(response);
        }

        /// <summary>
        /// Rows built here carry only EpmId, vessel, name, number and version; EphId, dates and
        /// status are not copied. An empty list adds no rows but still marks the collection dirty.
        /// </summary>
        private void CopyJSAMappedPermitsData(List<LinkedEPermitDetailResponse> EpermitsList)
        {
            foreach (var eperit in EpermitsList)
            {
                var linkedEpermit = new LinkedEPermitDetailResponse()
                {
                    EpmId = eperit.EpmId,
                    VesselId = _vesselId,
                    FormName = eperit.FormName != null && eperit.FormName.IndexOf('-') >= 0 ? eperit.FormName.Split('-')[1].ToString() : eperit.FormName,
                    PermitNo = eperit.FormName != null && eperit.FormName.IndexOf('-') >= 0 ? eperit.FormName.Split('-')[0].ToString() : null,
                    Version = eperit.Version,
                };
                var linkedEpermitDetailsVm = new LinkedEPermitDetailResponseViewModel(linkedEpermit, NavigationContext)
                {
                    OnDeleted = OnPermitDeleted,
                    UpdateLinkedEPermitDetails = UpdateEPermitDetails
                };
                Add(linkedEpermitDetailsVm);
            }
            SetPermitsCount();
        }

        /// <summary>
        /// Uses the jobId argument, not _jobId, and queries the maintainer API for JSA associations
        /// only. A blank id does nothing, and an empty or cancelled result adds no rows and leaves
        /// the dirty state unchanged.
        /// </summary>
        public async Task GetJsaLibraryMappedPermitsList(string jobId)
        {
            if (!string.IsNullOrWhiteSpace(jobId))
            {
                AddIsBusy();

                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                List<string> associationTypeList = new List<string>();
                associationTypeList.Add(EnumsHelper.GetKeyValue(MarineMaintainerAssociationType.JobSafetyAnalysis));
                List<LinkedEPermitMaintainerDetailResponse> response = null;
                var request = new LinkedEPermitMaintainerDetailRequest() { SourceId = jobId, VlkIdsAssociationTypeList = associationTypeList };
                try
                {
                    response = await VMService.DataService.SSMarineMaintainerAPI.GetLinkedEPermitMaintainerDetails(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (response != null && response.Any())
                {
                    SetEpermitsDataFromLibrary(response);
                }
            }
        }

        private void SetEpermitsDataFromLibrary(List<LinkedEPermitMaintainerDetailResponse> EpermitsList)
        {
            foreach (var eperit in EpermitsList)
            {
                var linkedEpermit = new LinkedEPermitDetailResponse()
                {
                    EpmId = eperit.EPermitId,
                    VesselId = _vesselId,
                    FormName = eperit.EPermitName,
                    Version = eperit.EpermitStatus,
                };
                var linkedEpermitDetailsVm = new LinkedEPermitDetailResponseViewModel(linkedEpermit, NavigationContext)
                {
                    OnDeleted = OnPermitDeleted,
                    UpdateLinkedEPermitDetails = UpdateEPermitDetails
                };
                Add(linkedEpermitDetailsVm);
            }
            SetPermitsCount();
        }

        #endregion

        /// <summary>
        /// Maps ad hoc job permits field for field, Version included, in the same way as the picker
        /// path. A null or empty list changes nothing.
        /// </summary>
        public void SetAdhocJobLinkedPermits(List<LinkedWorkPlanningEPermitResponse> linkedAdhocJobPermits)
        {
            if (linkedAdhocJobPermits != null && linkedAdhocJobPermits.Any())
            {
                if (Items != null)
                {
                    foreach (var permit in linkedAdhocJobPermits)
                    {
                        var newResult = new LinkedEPermitDetailResponseViewModel(new LinkedEPermitDetailResponse()
                        {
                            EphId = permit.EphId,
                            EpmId = permit.EpmId,
                            VesselId = permit.VesselId,
                            FormName = permit.FormName,
                            PermitNo = permit.PermitNo,
                            PermitFromDate = permit.PermitFromDate,
                            PermitToDate = permit.PermitToDate,
                            Version = permit.Version,
                            MlaIdStatus = permit.MlaIdStatus,
                            StatusName = permit.StatusName,
                            StatusColor = permit.StatusColor,
                            VlkIdAttribute = permit.VlkIdAttribute,
                            ReportDate = permit.ReportDate,
                            ReportedBy = permit.ReportedBy,
                            WorkLocationName = permit.WorkLocationName
                        }
                        , NavigationContext);
                        newResult.OnDeleted = OnPermitDeleted;
                        Add(newResult);
                    }
                }
                SetPermitsCount();
            }
        }

        /// <summary>
        /// Unregisters with the same token as the constructor, so a later picker reply cannot reach
        /// this disposed collection.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<List<VesselEPermitResponse>>(this, ID + "LinkEPermit", LinkEPermitItems);
            if (OnChanged != null)
                OnChanged = null;
            _addPermitsCommand = null;
            _linkPermitsCommand = null;
            base.Cleanup();
        }
    }
}
