/*
 * Drives a dialog for adding or editing an insurance claim damage report. RefreshAsync takes a
 * damage-details view model as its parameter and keeps its date, place and vessel id. It then
 * loads the vessel header, the claim and the damage report in that order, and builds four tabs
 * from the loaded damage details. Save is enabled by dirty flags on the navigation context and on
 * the damage details and their child objects; changes there report back through
 * RaiseCommandChanges. Saving validates, copies user details into the entity and saves; a
 * successful SaveExecuted uploads attachments from three tabs, clears dirty state and closes the
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model.Marine.InsuranceClaim;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.InsuranceClaim;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.DtoClasses;
namespace EvraTo.Framework.Insurance.ViewModel.Start.DamageReport
{
    public class AddEditDamageReportDialogViewModel : BaseNavigationViewModel
    {
        #region Variables

        /// <summary>
        /// Copied from the RefreshAsync parameter; _date and _where are pushed onto each newly
        /// built DamageDetails, and _vesselId goes to three tabs and to every attachment upload.
        /// </summary>
        private string _vesselId;
        private DateTime _date;
        private string _where;

        #endregion

        #region Properties

        /// <summary>
        /// Replaced whenever GetInsuranceClaimDetails loads a claim, and the previous instance is
        /// cleaned up first.
        /// </summary>
        private InsuranceClaimViewModel _claim;
        public InsuranceClaimViewModel Claim
        {
            get => _claim;
            set
            {
                Set(() => Claim, ref _claim, value);
               
            }
        }

        /// <summary>
        /// Built by GetDamageDetailsAsync; its dirty state and that of its children drive CanSave,
        /// and its SaveExecuted event starts the attachment upload.
        /// </summary>
        private InsuranceClaimDamageDetailsResponseViewModel _damageDetails;
        public InsuranceClaimDamageDetailsResponseViewModel DamageDetails
        {
            get => _damageDetails;
            set
            {
                Set(() => DamageDetails, ref _damageDetails, value);
            }
        }

        /// <summary>
        /// Rebuilt by InitialiseTabs only after DamageDetails exists, because the tabs are
        /// refreshed from it.
        /// </summary>
        private TabCollectionViewModel _DamageReportTabs;
        public TabCollectionViewModel DamageReportTabs
        {
            get => _DamageReportTabs;
            set
            {
                Set(() => DamageReportTabs, ref _DamageReportTabs, value);
            }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetails;
        public VesselHeaderDetailViewModel VesselHeaderDetails
        {
            get => _vesselHeaderDetails;
            set
            {
                Set(() => VesselHeaderDetails, ref _vesselHeaderDetails, value);
            }
        }

        #endregion

        #region Commands

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            // Created lazily, so RaiseCommandChanges can only notify once something has read this
            // property.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The dialog starts titled for adding; RefreshAsync switches the title to editing when the
        /// parameter carries an ID.
        /// </summary>
        public AddEditDamageReportDialogViewModel() : base("Add Damage Report", "Add Damage Report", null) { }

        #endregion

        #region Methods

        public override async Task RefreshAsync(object parameter)
        {
            // The exact type is compared, so a subclass instance, null or any other object leaves
            // the dialog unloaded.
            if (parameter != null && parameter.GetType() == typeof(InsuranceClaimDamageDetailsResponseViewModel))
            {
                InsuranceClaimDamageDetailsResponseViewModel param = parameter as InsuranceClaimDamageDetailsResponseViewModel;
                var request = new InsuranceClaimDamageReportRequest
                {
                    ClaimId = param.ClaimId,
                    VesselId = param.VesselId,
                    IDRId = param.DamageReportId
                };
                // These fields are set before any await because GetDamageDetailsAsync and
                // InitialiseTabs read them later in this same refresh.
                _date = param.Date;
                _where = param.Where;
                _vesselId = param.VesselId;
                if (!string.IsNullOrWhiteSpace(param.VesselId))
                {
                    await GetVesselHeaderDetail(param.VesselId);
                }
                // A non-blank ID means an existing report, so the dialog is retitled for editing;
                // a blank ID keeps the add titles.
                if (!string.IsNullOrWhiteSpace(param.ID))
                {
                    Title = "Edit Claim";
                    Description = "Edit Claim";
                }
                // The order matters: InitialiseTabs refreshes the tabs with DamageDetails, which
                // is only assigned once GetDamageDetailsAsync has finished.
                await GetInsuranceClaimDetails(param.ClaimId);
                await GetDamageDetailsAsync(request);
                InitialiseTabs();
            }
        }

        public override void RaiseCommandChanges()
        {
            // The command may not exist yet because it is created lazily.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            
            base.RaiseCommandChanges();
        }


        /// <summary>
        /// Before closing, each dirty flag that CanSave reads is cleared: the entity, every dirty
        /// checklist item, user details and both received-by objects. Each is null-checked on its
        /// own, so a missing part is skipped.
        /// </summary>
        public override void Close()
        {
            if(this.DamageDetails != null && this.DamageDetails.Entity != null && this.DamageDetails.IsDirty)
            {
                this.DamageDetails.ClearIsDirty();
            }
            if (this.DamageDetails != null && this.DamageDetails.Checklist != null && this.DamageDetails.Checklist.Where(x => x.IsDirty).Any())
            {
                this.DamageDetails.Checklist.Where(x => x.IsDirty).ForEach(x => x.ClearIsDirty());
            }
            if (this.DamageDetails != null && this.DamageDetails.UserDetails != null && this.DamageDetails.UserDetails.IsDirty)
            {
                this.DamageDetails.UserDetails.ClearIsDirty();
            }
            if (this.DamageDetails != null && this.DamageDetails.ReceivedOPDBy != null && this.DamageDetails.ReceivedOPDBy.IsDirty)
            {
                this.DamageDetails.ReceivedOPDBy.ClearIsDirty();
            }
            if (this.DamageDetails != null && this.DamageDetails.ReceivedFromInsDeptBy != null && this.DamageDetails.ReceivedFromInsDeptBy.IsDirty)
            {
                this.DamageDetails.ReceivedFromInsDeptBy.ClearIsDirty();
            }
            base.Close();
        }

        /// <summary>
        /// Loads the claim under the busy counter. A cancellation is swallowed and leaves the
        /// result null, so the current Claim is kept; other exceptions propagate after busy is
        /// released.
        /// </summary>
        private async Task GetInsuranceClaimDetails(string ID)
        {
            InsuranceClaim insuranceClaimDetail = null;
            AddIsBusy();
            var token = GetCurrentCancellationToken();
            try
            {
                insuranceClaimDetail = await VMService.DataService.VesselServiceCoreAPI.GetInsuranceClaimById(ID, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (insuranceClaimDetail != null)
            {
                // The old claim is cleaned up before it is replaced.
                if (Claim != null)
                {
                    Claim.Cleanup();
                    Claim = null;
                }

                Claim = new InsuranceClaimViewModel(insuranceClaimDetail, NavigationContext);
            }
        }

        private async Task GetDamageDetailsAsync(InsuranceClaimDamageReportRequest request)
        {
            InsuranceClaimDamageDetailsResponse insuranceClaimDamageDetail = null;
            AddIsBusy();
            var token = GetCurrentCancellationToken();
            try
            {
                insuranceClaimDamageDetail = await VMService.DataService.SSInsuranceClaimAPI.GetInsuranceClaimDamageReport(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // When no report comes back, whether it was not found or the call was cancelled, an
            // empty view model is built instead, still carrying the stored date and place, so
            // DamageDetails is never null after this method.
            if (insuranceClaimDamageDetail != null)
            {
                DamageDetails = new InsuranceClaimDamageDetailsResponseViewModel(insuranceClaimDamageDetail, NavigationContext,false) {Date = _date, Where = _where };
            }
            else
            {
                DamageDetails = new InsuranceClaimDamageDetailsResponseViewModel(NavigationContext, false) {Date = _date, Where = _where};
            }

            DamageDetails.SetStartMarkDirty();
            // Any property change on the details re-evaluates whether Save is enabled.
            DamageDetails.PropertyChangedAction = RaiseCommandChanges;
            // Subscribed on every load; the handler clears dirty state and, on success, uploads
            // attachments.
            DamageDetails.SaveExecuted += DamageDetail_SaveExecuted;
        }

        private void InitialiseTabs()
        {
            // Only the last three tabs get the vessel id and report changes through
            // RaiseCommandChanges; the damage details tab gets neither.
            List<TabItemViewModel> tabs = new List<TabItemViewModel>
            {
                new DamageDetailsTabViewModel(NavigationContext, false),
                new NatureOfIncidentTabViewModel(NavigationContext,false,_vesselId) {OnExternalChange = RaiseCommandChanges},
                new EffectsOnVesselTabViewModel(NavigationContext,false,_vesselId) {OnExternalChange = RaiseCommandChanges},
                new RepairsRequiredTabViewModel(NavigationContext,false,_vesselId) {OnExternalChange = RaiseCommandChanges}
            };

            DamageReportTabs = new TabCollectionViewModel(NavigationContext, true, tabs.ToArray());
            // All tabs share the single DamageDetails instance loaded above.
            DamageReportTabs.Refresh(DamageDetails);
        }

        /// <summary>
        /// The header view model is created once and reused; later calls only change its vessel id
        /// and reload it.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetails == null)
            {
                VesselHeaderDetails = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetails.VesselId = vesselId;
            AddIsBusy();
            // Busy is released even if RefreshDetail throws.
            try
            {
                await VesselHeaderDetails.RefreshDetail();
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion

        #region private functions

        /// <summary>
        /// True if the navigation context is dirty or any part of DamageDetails is: the entity
        /// (only when present), any checklist item, user details, or either received-by object. For
        /// example, a clean context with one dirty checklist item gives true; a clean context with
        /// null DamageDetails gives false.
        /// </summary>
        private bool CanSave()
        {
            return (NavigationContext != null && NavigationContext.IsDirty) || (this.DamageDetails != null && ((this.DamageDetails.Entity != null && this.DamageDetails.IsDirty) || (this.DamageDetails.Checklist != null && this.DamageDetails.Checklist.Where(x => x.IsDirty).Any()) || (this.DamageDetails.UserDetails != null && this.DamageDetails.UserDetails.IsDirty) || (this.DamageDetails.ReceivedFromInsDeptBy != null && this.DamageDetails.ReceivedFromInsDeptBy.IsDirty) || (this.DamageDetails.ReceivedOPDBy != null && this.DamageDetails.ReceivedOPDBy.IsDirty)));
        }

        /// <summary>
        /// If validation fails, nothing is saved. Otherwise user details are copied into the entity
        /// and the save is started without being awaited, so this method returns before the save
        /// completes.
        /// </summary>
        private void Save()
        {
            if (DamageDetails.Validate())
            {
                SetSurveyRecordsData();
                var task = SaveAsync();
            }
        }

        /// <summary>
        /// Replaces Entity.UserDetailist with fresh response objects, one per UserDetails item with
        /// all fields copied. If UserDetails or Entity is null, the existing list is left
        /// unchanged.
        /// </summary>
        private void SetSurveyRecordsData()
        {
            if (this.DamageDetails != null && this.DamageDetails.UserDetails != null)
            {
                if (this.DamageDetails.Entity != null)
                {
                    List<InsuranceClaimUserDetailslistResponse> _insuranceClaimUserDetailslistResponsesList = new List<InsuranceClaimUserDetailslistResponse>();
                    
                    foreach (var Userdetails in this.DamageDetails.UserDetails)
                    {

                        InsuranceClaimUserDetailslistResponse InsuranceClaimUserDetailslistResponseList = new InsuranceClaimUserDetailslistResponse
                        {
                            DamageReportUserId = Userdetails.DamageReportUserId,
                            DamageReportId = Userdetails.DamageReportId,
                            UserId = Userdetails.UserId,
                            VesselId = Userdetails.VesselId,
                            ClaimId = Userdetails.ClaimId,
                            AttributeType = Userdetails.AttributeType,
                            Attribute = Userdetails.Attribute,
                            UserRoleIdentifier = Userdetails.UserRoleIdentifier,
                            UserDisplayName = Userdetails.UserDisplayName,
                            UserName = Userdetails.UserName,
                            FirstName = Userdetails.FirstName,
                            LastName = Userdetails.LastName,
                            Date = Userdetails.Date,
                            CompanyId = Userdetails.CompanyId,
                            CompanyName = Userdetails.CompanyName,
                            ContactDetails = Userdetails.ContactDetails,
                            IsDeleted = Userdetails.IsDeleted
                        };
                        _insuranceClaimUserDetailslistResponsesList.Add(InsuranceClaimUserDetailslistResponseList);
                    }

                    if (_insuranceClaimUserDetailslistResponsesList != null)
                    {
                        this.DamageDetails.Entity.UserDetailist = _insuranceClaimUserDetailslistResponsesList;
                    }
                    else
                    {
                        this.DamageDetails.Entity.UserDetailist = null;
                    }
                }
            }
        }
        /// <summary>
        /// A cancelled save is swallowed; any other exception leaves the returned task faulted
        /// after busy is released.
        /// </summary>
        private async Task SaveAsync()
        {
            AddIsBusy();
            try
            {
                await DamageDetails.Save();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Dirty flags on the context and its parent are cleared for any outcome. Only Data set to
        /// true broadcasts the claim id on the "UpdateSideListItem" token and starts the attachment
        /// upload.
        /// </summary>
        private void DamageDetail_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            NavigationContext.ClearIsDirty();
            NavigationContext.ParentNavigationContext.ClearIsDirty();
            if (eventArgs != null && eventArgs.Data == true)
            {
                if (this.DamageDetails != null)
                {
                    Messenger.Default.Send<string>(DamageDetails.ClaimId, "UpdateSideListItem");
                }
                var task = SaveAttachments();
            }
        }

        /// <summary>
        /// The current cancellation token is released and a fresh one is taken before uploading.
        /// </summary>
        private async Task SaveAttachments()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancellationToken = GetCurrentCancellationToken();
            try
            {
            
                // Only three tab types are matched by exact type, and uploads run one after
                // another. Each upload is filed under the vessel id and the damage report id, or
                // null if no details exist.
                if (DamageReportTabs != null && DamageReportTabs.Any())
                {
                    foreach (TabItemViewModel _tabItemViewModel in DamageReportTabs)
                    {
                        if (_tabItemViewModel.GetType() == typeof(NatureOfIncidentTabViewModel))
                        {
                            NatureOfIncidentTabViewModel NatureOfIncidentTab = _tabItemViewModel as NatureOfIncidentTabViewModel;
                            if (NatureOfIncidentTab != null && NatureOfIncidentTab.NatureOfIncidentAttachments != null && NatureOfIncidentTab.NatureOfIncidentAttachments.Any())
                            {
                                await NatureOfIncidentTab.NatureOfIncidentAttachments.UploadAttachments(this._vesselId, this._damageDetails != null ? this._damageDetails.DamageReportId : null, DocumentCategory.GeneralAttachmentDocument, null);
                            }

                        }
                        else if (_tabItemViewModel.GetType() == typeof(EffectsOnVesselTabViewModel))
                        {
                            EffectsOnVesselTabViewModel EffectsOnVesselTab = _tabItemViewModel as EffectsOnVesselTabViewModel;
                            if (EffectsOnVesselTab != null && EffectsOnVesselTab.EffectsOnVesselAttachments != null && EffectsOnVesselTab.EffectsOnVesselAttachments.Any())
                            {
                                await EffectsOnVesselTab.EffectsOnVesselAttachments.UploadAttachments(this._vesselId, this._damageDetails != null ? this._damageDetails.DamageReportId : null, DocumentCategory.GeneralAttachmentDocument, null);
                            }
                        }
                        else if (_tabItemViewModel.GetType() == typeof(RepairsRequiredTabViewModel))
                        {
                            RepairsRequiredTabViewModel RepairsRequired = _tabItemViewModel as RepairsRequiredTabViewModel;
                            if (RepairsRequired != null && RepairsRequired.RepairsRequiredAttachments != null && RepairsRequired.RepairsRequiredAttachments.Any())
                            {
                                await RepairsRequired.RepairsRequiredAttachments.UploadAttachments(this._vesselId, this._damageDetails != null ? this._damageDetails.DamageReportId : null, DocumentCategory.GeneralAttachmentDocument, null);
                            }
                        }
                    }
                }
            }
            catch (Exception) { }
            finally
            {
                // Busy is released whether or not an upload throws; the dirty clearing and the
                // close still follow.
                RemoveIsBusy();
            }
            
            // Any exception from the uploads is swallowed above, so this clearing and the close
            // run even when an upload failed.
            this.ClearIsDirty();
            //this is to ensure that when navigating back the confirmatin box is not hit!!
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            CloseAfterSave();
        }

        /// <summary>
        /// Child view models are cleaned up and released, then the base cleanup runs last. The
        /// vessel header is cleared through its field, so no change notification is raised for it,
        /// while the others go through their setters.
        /// </summary>
        public override void Cleanup()
        {
            _saveCommand = null;

            if (DamageDetails != null)
            {
                DamageDetails.Cleanup();
                DamageDetails = null;
            }

            if (DamageReportTabs != null)
            {
                DamageReportTabs.Cleanup();
                DamageReportTabs = null;
            }

            if (_vesselHeaderDetails != null)
            {
                _vesselHeaderDetails.Cleanup();
                _vesselHeaderDetails = null;
            }
            
            if (Claim != null)
            {
                Claim.Cleanup();
                Claim = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
