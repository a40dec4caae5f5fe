/*
 * Drives a dialog that adds or edits one oil-major screening of a vessel inspection. RefreshAsync
 * reads the navigation parameter and loads the screening types and the screening reasons at the
 * same time. It then either loads an existing screening by id (edit mode) or builds a blank one,
 * and preselects the status, company and saved reasons. Save and SaveAndContinue both validate,
 * copy the reason ticks into the entity's reason records through SetSave, and persist the entity.
 * The shared _continue flag then decides whether the dialog closes or resets itself for another
 * entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.Enumerations;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Inspection.ViewModel.Data.Enumerations;
using EvraTo.Framework.Inspection.ViewModel.Data;
using ScreeningReasonType = EvraTo.Framework.Common.Model.Marine.Enumerations.ScreeningReasons;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Screenings
{
    public class AddEditOilMajorScreeningsDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Callback taken from the navigation parameter. It is invoked by Close and after a
        /// successful save that is not in continue mode.
        /// </summary>
        private Action _closeAction;
        /// <summary>
        /// Set to true by SaveAndContinue and to false by Save before the save task starts.
        /// SaveScreeningSaveAsync resets it on failure, and SaveScreeningDetail reads it to decide
        /// whether to reset the form.
        /// </summary>
        private bool _continue = false;
        private string _vesselId;
        private string _inspectionId;
        /// <summary>
        /// A non-empty id puts the dialog in edit mode. It is also stamped as IndSourceId on every
        /// reason record that SetSave creates.
        /// </summary>
        private string _screeningId;
        /// <summary>
        /// Company passed in by the caller. It preselects the lookup and is compared against the
        /// screening's company in Validate. SetSave overwrites it with the company just saved.
        /// </summary>
        private string _companyId;
        /// <summary>
        /// Filled only from the first company picked in the lookup. It is used only in the
        /// company-mismatch message.
        /// </summary>
        private string _companyName;
        private bool _isSaveAndContinueVisible = true;
        private bool _isEnableReasons = true;
        private DateTime? _date;
        private string _saveAndCloseButtonText = "Save and Close";
        private string _otherReason;
        private List<InspectionOmvScreeningTypeLite> _statuses;
        private InspectionOmvScreeningTypeLite _status;
        private CompanyLookupControlViewModel _companyList;
        private InspectionOmvScreeningLiteViewModel _screeningDetails;
        private List<InspectionMaintainerAttributeDetailViewModel> _screeningReasons;
        private bool _isEnableOtherReason;
        private bool _isEditMode;
        /// <summary>
        /// Copies the date into ScreeningDetails.ScreeningDate only when Set returns true and the
        /// new value is non-null. Clearing Date to null leaves ScreeningDate untouched.
        /// </summary>
        public DateTime? Date
        {
            get { return _date; }
            set
            {
                if (Set(() => Date, ref _date, value))
                {
                    if (ScreeningDetails != null && value.HasValue)
                    {
                        ScreeningDetails.ScreeningDate = value.GetValueOrDefault();
                    }
                }
            }
        }
        /// <summary>
        /// Typing in the free-text reason marks the dialog dirty and re-evaluates the save
        /// commands, so Save becomes enabled.
        /// </summary>
        public string OtherReason
        {
            get
            {
                return _otherReason;
            }
            set
            {
                if (Set(() => OtherReason, ref _otherReason, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }
        public bool IsSaveAndContinueVisible
        {
            get
            {
                return _isSaveAndContinueVisible;
            }
            set
            {
                Set(() => IsSaveAndContinueVisible, ref _isSaveAndContinueVisible, value);
            }
        }
        public List<InspectionOmvScreeningTypeLite> Statuses
        {
            get
            {
                return _statuses;
            }
            set
            {
                Set(() => Statuses, ref _statuses, value);
            }
        }
        /// <summary>
        /// Pushes the chosen type id into ScreeningDetails. The Accepted and AcceptedBasedOnSire
        /// types disable reasons, and every other type enables them. Setting Status to null changes
        /// neither ScreeningDetails nor IsEnableReasons.
        /// </summary>
        public InspectionOmvScreeningTypeLite Status
        {
            get
            {
                return _status;
            }
            set
            {
                if (Set(() => Status, ref _status, value))
                {
                    if (ScreeningDetails != null && Status != null)
                    {
                        ScreeningDetails.ScreeningTypeId = Status.ScreeningTypeId;

                        // Example: choosing Accepted sets IsEnableReasons to false, and
                        // OnIsEnableReasonsSet then unticks every reason. Switching afterwards to
                        // Rejected re-enables the reasons, but the earlier ticks stay cleared.
                        if (!string.IsNullOrWhiteSpace(ScreeningDetails.ScreeningTypeId)
                           && (ScreeningDetails.ScreeningTypeId == EnumsHelper.GetKeyValue(InspectionScreeningStatus.Accepted)
                            || ScreeningDetails.ScreeningTypeId == EnumsHelper.GetKeyValue(InspectionScreeningStatus.AcceptedBasedOnSire)))
                        {
                            IsEnableReasons = false;
                        }
                        else
                        {
                            IsEnableReasons = true;
                        }
                    }
                }
            }
        }
        public bool IsEnableReasons
        {
            get
            {
                return _isEnableReasons;
            }
            set
            {
                // The reason list is adjusted only when the enabled state actually flips.
                if (Set(() => IsEnableReasons, ref _isEnableReasons, value))
                {
                    OnIsEnableReasonsSet();
                }
            }
        }
        public CompanyLookupControlViewModel CompanyList
        {
            get
            {
                return _companyList;
            }
            set
            {
                Set(() => CompanyList, ref _companyList, value);
            }
        }
        public string SaveAndCloseButtonText
        {
            get
            {
                return _saveAndCloseButtonText;
            }
            set
            {
                Set(() => SaveAndCloseButtonText, ref _saveAndCloseButtonText, value);
            }
        }
        public InspectionOmvScreeningLiteViewModel ScreeningDetails
        {
            get { return _screeningDetails; }
            set { Set(() => ScreeningDetails, ref _screeningDetails, value); }
        }
        public List<InspectionMaintainerAttributeDetailViewModel> ScreeningReasons
        {
            get { return _screeningReasons; }
            set
            {
                Set(() => ScreeningReasons, ref _screeningReasons, value);
            }
        }
        public bool IsEnableOtherReason
        {
            get { return _isEnableOtherReason; }
            set { Set(() => IsEnableOtherReason, ref _isEnableOtherReason, value); }
        }
        public bool IsEditMode
        {
            get { return _isEditMode; }
            set
            {
                Set(() => IsEditMode, ref _isEditMode, value);
            }
        }
        /// <summary>
        /// Starts in add mode. RefreshAsync switches the title, the button text and the visibility
        /// of the continue button when it receives a screening id.
        /// </summary>
        public AddEditOilMajorScreeningsDialogViewModel() : base("Add Screening", "Add Screening", new ResourceIcon("InspectionsGeometry"))
        {
        }

        /// <summary>
        /// Does nothing without a parameter. The lookups must finish before the screening is
        /// loaded, because status and reason preselection read Statuses and ScreeningReasons.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                // Paramenter -> Inspection Navigation Parameter
                InspectionNavigationParameter param = parameter as InspectionNavigationParameter;
                _vesselId = param.VesselId;
                _inspectionId = param.InspectionId;
                _screeningId = param.ScreeningId;
                _closeAction = param.OnSaveAction;
                _companyId = param.CompanyId;

                // One busy marker and one fresh cancellation token cover both lookups, which run
                // concurrently. If the types call is cancelled, Statuses stays null. If the
                // reasons call is cancelled, ScreeningReasons becomes an empty list.
                AddIsBusy();

                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                await Task.WhenAll(GetScreeningReasons(token), CallGetStatuses(token));

                RemoveIsBusy();

                if (!string.IsNullOrWhiteSpace(_screeningId))
                {
                    Title = "Edit Screening";
                    Description = "Edit Screening";
                    // The backing fields are written directly here, so property-changed is raised
                    // by hand for each.
                    _saveAndCloseButtonText = "Save";
                    RaisePropertyChanged(() => SaveAndCloseButtonText);
                    _isSaveAndContinueVisible = false;
                    RaisePropertyChanged(() => IsSaveAndContinueVisible);
                    IsEditMode = true;
                }
                else
                {
                    Title = "Add Screening";
                    Description = "Add Screening";
                }
                if (!string.IsNullOrWhiteSpace(_screeningId))
                {
                    // GetScreeningDetailsWithReason replaces the cancellation token created above
                    // with its own.
                    await GetScreeningDetailsWithReason();
                }
                else
                {
                    ScreeningDetails = new InspectionOmvScreeningLiteViewModel(NavigationContext, false)
                    {
                        VesselId = _vesselId,
                        InspectionId = _inspectionId
                    };
                }
                // Any change on the screening re-evaluates the save commands. Cleanup removes this
                // handler.
                ScreeningDetails.PropertyChanged += ScreeningDetailsPropertyChanged;
                ScreeningDetails.SetStartMarkDirty();

                // A screening that has an OmvScreeningId gets its status matched by type id and
                // its own company selected. Otherwise only the caller's company, if one was given,
                // is preselected.
                if (CompanyList != null && Statuses != null && ScreeningDetails != null && !string.IsNullOrWhiteSpace(ScreeningDetails.OmvScreeningId))
                {

                    this.Status = Statuses.Where(x => x.ScreeningTypeId == ScreeningDetails.ScreeningTypeId).FirstOrDefault();
                    await CompanyList.UpdateSelectionFromId(ScreeningDetails.CompanyId);
                }
                else if(!string.IsNullOrWhiteSpace(_companyId) && CompanyList != null)
                {
                    await CompanyList.UpdateSelectionFromId(_companyId);
                }
                // Runs after both the reasons and the screening are loaded, so saved reasons can
                // be matched against the loaded list.
                SetScreeningReasonsDeatils();
                // If preselecting the caller's company left the screening dirty, that change is
                // cleared, so the dialog opens with nothing pending to save.
                if (!string.IsNullOrWhiteSpace(_companyId) && ScreeningDetails != null && ScreeningDetails.IsDirty)
                {
                    ScreeningDetails.ClearIsDirty();
                }
            }
        }
        /// <summary>
        /// Builds the company lookup restricted to oil-major companies, with SelectedCompanyChanged
        /// as its selection callback, and registers the status and date validations. It runs again
        /// after each save-and-continue, which replaces the lookup.
        /// </summary>
        protected override void Initialise()
        {
            List<CompanyTypeEnum> companyType = new List<CompanyTypeEnum> { CompanyTypeEnum.OilMajor };
            CompanyList = new CompanyLookupControlViewModel(this.NavigationContext,
               new CompanyLookupParameters()
               {
                   CompanyTypes = companyType
               }, SelectedCompanyChanged
               , false);
            CreateValidations();
            base.Initialise();
        }
        /// <summary>
        /// The non-short-circuit &amp; makes sure both ScreeningDetails.Validate and base.Validate
        /// run, so both can show their messages. Two further checks follow, and each one shows its
        /// own alert.
        /// </summary>
        public override bool Validate()
        {
            bool valid = true;
            valid &= ScreeningDetails.Validate() & valid;
            valid &= base.Validate() & valid;
            // The Requested, Rejected, Deferred, Other and Pending types need at least one ticked
            // reason. The accepted types have reasons disabled, so they skip this check.
            if (ScreeningReasons != null && !string.IsNullOrWhiteSpace(ScreeningDetails.ScreeningTypeId) && (ScreeningDetails.ScreeningTypeId.Equals(EnumsHelper.GetKeyValue(InspectionScreeningStatus.Requested))
                || ScreeningDetails.ScreeningTypeId.Equals(EnumsHelper.GetKeyValue(InspectionScreeningStatus.Rejected))
                || ScreeningDetails.ScreeningTypeId.Equals(EnumsHelper.GetKeyValue(InspectionScreeningStatus.Deferred))
                || ScreeningDetails.ScreeningTypeId.Equals(EnumsHelper.GetKeyValue(InspectionScreeningStatus.Other))
                || ScreeningDetails.ScreeningTypeId.Equals(EnumsHelper.GetKeyValue(InspectionScreeningStatus.Pending)))
                && !ScreeningReasons.Any(x => x.IsReasonSelected))
            {
                valid = false;
                VMService.DialogService.AlertOnUI(MessageType.Invalid, "At least one reason should be selected.");
            }
            // When the dialog was opened for a specific company, the screening must keep that
            // company. Example: with parameter company A and entity company B, validation fails
            // and names the company remembered in _companyName.
            if (ScreeningDetails != null && ScreeningDetails.Entity != null && !string.IsNullOrWhiteSpace(_companyId) && !string.IsNullOrWhiteSpace(ScreeningDetails.Entity.CompanyId) && ScreeningDetails.Entity.CompanyId != _companyId)
            {
                valid = false;
                VMService.DialogService.AlertOnUI(MessageType.Invalid, string.Format("Oil major company should be {0}", _companyName));
            }
            return valid;
        }

        /// <summary>
        /// Each command is null until its property getter is first read, hence the checks.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            if (SaveAndContinueCommand != null)
            {
                SaveAndContinueCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Dirty state is cleared before the caller's callback runs and before the base close.
        /// </summary>
        public override void Close()
        {
            ClearIsDirty();
            if (_closeAction != null)
            {
                _closeAction();
            }
            base.Close();
        }

        /// <summary>
        /// A cancelled call is swallowed and leaves Statuses null. RefreshAsync then skips status
        /// preselection.
        /// </summary>
        private async Task CallGetStatuses(CancellationToken token)
        {
            try
            {
                Statuses = await this.VMService.DataService.VesselServiceCoreAPI.GetInspectionOmvScreeningTypes(token);
            }
            catch (OperationCanceledException)
            {

            }
        }
        /// <summary>
        /// Requests only the ScreeningReasons maintainer attribute list. Each entry is wrapped with
        /// OnScreeningReasonSelected as its OnSelected callback.
        /// </summary>
        private async Task GetScreeningReasons(CancellationToken token)
        {
            List<EvraTo.Contracts.Custom.Maintainer.InspectionMaintainerAttributeDetail> screeningReasons = null;
            List<InspectionMaintainerAttribute> lookupCodes = new List<InspectionMaintainerAttribute>();

            lookupCodes.Add(InspectionMaintainerAttribute.ScreeningReasons);

            try
            {

                screeningReasons = await this.VMService.DataService.MaintainerService.GetInspectionMaintainerAttribute(lookupCodes, token);
            }
            catch (OperationCanceledException)
            {

            }
            if (screeningReasons != null)
            {
                ScreeningReasons = new List<InspectionMaintainerAttributeDetailViewModel>(
                    screeningReasons.Select(x => new InspectionMaintainerAttributeDetailViewModel(x, NavigationContext)
                    {
                        OnSelected = OnScreeningReasonSelected
                    })
                    );
            }
            else
            {
                // An empty list rather than null after a cancelled call, so later Any and ForEach
                // calls have something to work on.
                ScreeningReasons = new List<InspectionMaintainerAttributeDetailViewModel>();
            }
        }
        /// <summary>
        /// Ticks each loaded reason whose IalId matches a saved reason record. Empty ids never
        /// match.
        /// </summary>
        private void SetScreeningReasonsDeatils()
        {
            if (ScreeningReasons != null && ScreeningReasons.Any() && ScreeningDetails != null && ScreeningDetails.Entity != null && ScreeningDetails.Entity.ScreeningReasons != null && ScreeningDetails.Entity.ScreeningReasons.Any())
            {
                foreach (var reason in ScreeningDetails.Entity.ScreeningReasons)
                {
                    InspectionMaintainerAttributeDetailViewModel selectedReasons = ScreeningReasons.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.IalId) && !string.IsNullOrWhiteSpace(reason.IalId)
                    && x.IalId == reason.IalId);
                    // The last saved record with non-empty IndText wins. Example: records with
                    // texts "x" then "y" leave OtherReason as "y".
                    OtherReason = !string.IsNullOrWhiteSpace(reason.IndText) ? reason.IndText : OtherReason;
                    if (selectedReasons != null)
                    {
                        selectedReasons.IsReasonSelected = true;
                    }
                }
                // Setting OtherReason calls AddIsDirty, so the reasons and the dialog are cleared
                // afterwards. Loading saved data then does not count as an edit; the dialog itself
                // is cleared even when nothing matched.
                ScreeningReasons.ForEach(x => x.ClearIsDirty());
            }
            ClearIsDirty();
        }
        /// <summary>
        /// Status must have a non-blank type id, and Date must have a value.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => Status, () =>
            {
                if (Status == null || string.IsNullOrWhiteSpace(Status.ScreeningTypeId))
                {
                    return "Status cannot be blank.";
                }
                return null;
            });
            AddPropertyValidation(() => Date, () =>
            {
                if (!Date.HasValue || (Date.HasValue && !Date.HasValue))
                {
                    return Messages.DateBlankMessage;
                }
                return null;
            });
        }

        /// <summary>
        /// Loads the screening by id under its own busy marker and token. A cancelled or empty
        /// result falls back to a blank screening for the same vessel and inspection.
        /// </summary>
        private async Task GetScreeningDetailsWithReason()
        {

            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();
            InspectionOmvScreeningLite screeningDetail = null;
            try
            {

                if (!string.IsNullOrWhiteSpace(_screeningId))
                {
                    screeningDetail = await VMService.DataService.VesselServiceCoreAPI.GetInspectionOmvScreeningById(_screeningId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
            if (screeningDetail != null)
            {
                ScreeningDetails = new InspectionOmvScreeningLiteViewModel(screeningDetail, NavigationContext, false);
            }
            else
            {
                ScreeningDetails = new InspectionOmvScreeningLiteViewModel(NavigationContext, false)
                {
                    VesselId = _vesselId,
                    InspectionId = _inspectionId
                };
            }

            // Going through the Date setter also writes the action date back into ScreeningDate.
            if (ScreeningDetails != null && ScreeningDetails.ActionDate.HasValue)
            {
                Date = ScreeningDetails.ActionDate;
            }
        }
        private void ScreeningDetailsPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }
        /// <summary>
        /// Only the Other reason affects the free-text field. Ticking it enables the field, and
        /// unticking it disables the field and clears the text. Every toggle re-evaluates the
        /// commands.
        /// </summary>
        private void OnScreeningReasonSelected(InspectionMaintainerAttributeDetailViewModel item)
        {
            if (item != null)
            {
                if (!string.IsNullOrWhiteSpace(item.IalId) && item.IalId == EnumsHelper.GetKeyValue(ScreeningReasonType.Other) && item.IsReasonSelected == true)
                {
                    IsEnableOtherReason = true;
                }
                else if (!string.IsNullOrWhiteSpace(item.IalId) && item.IalId == EnumsHelper.GetKeyValue(ScreeningReasonType.Other) && item.IsReasonSelected == false)
                {
                    IsEnableOtherReason = false;
                    OtherReason = null;
                }
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Copies the picked company id into the screening. A cleared selection clears the
        /// screening's company and does not re-evaluate the commands.
        /// </summary>
        private void SelectedCompanyChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null && ScreeningDetails != null)
            {
                ScreeningDetails.CompanyId = selectedItem.Entity.CompanyId;
                if (string.IsNullOrWhiteSpace(_companyName))
                {
                    _companyName = selectedItem.Entity.CompanyName;
                }
                RaiseCommandChanges();
            }
            else if (selectedItem == null && this.ScreeningDetails != null)
            {
                this._screeningDetails.CompanyId = null;
            }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _saveCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new GalaSoft.MvvmLight.Command.RelayCommand(Save, CanSave));
            }
        }
        /// <summary>
        /// Saving is allowed when either the navigation context or the screening reports unsaved
        /// changes.
        /// </summary>
        private bool CanSave()
        {
            return (NavigationContext != null && NavigationContext.IsDirty) ||
                ScreeningDetails != null && ScreeningDetails.IsDirty;
        }
        /// <summary>
        /// The save task is started and not awaited. SaveScreeningSaveAsync handles success and
        /// failure on its own.
        /// </summary>
        private void Save()
        {
            if (this.Validate())
            {
                SetSave();
                _continue = false;
                var saveTask = SaveScreeningDetail();
            }
        }
        /// <summary>
        /// Merges the reason ticks into the entity's reason records before saving. When reasons are
        /// enabled and none is ticked, neither branch runs and the records stay as loaded.
        /// </summary>
        private void SetSave()
        {
            if (ScreeningReasons != null && ScreeningReasons.Any(x => x.IsReasonSelected))
            {
                if (ScreeningDetails != null && ScreeningDetails.Entity != null)
                {
                    if (ScreeningDetails.Entity.ScreeningReasons == null)
                    {
                        ScreeningDetails.Entity.ScreeningReasons = new List<InspectionAttributeDetails>();
                    }
                    foreach (InspectionMaintainerAttributeDetailViewModel item in ScreeningReasons)
                    {
                        // Only records that already carry an IndId are updated in place. A ticked
                        // reason without such a record gets a new one.
                        if (ScreeningDetails.Entity.ScreeningReasons != null && ScreeningDetails.Entity.ScreeningReasons.Any(y => y.IalId == item.IalId && !string.IsNullOrWhiteSpace(y.IndId)))
                        {
                            InspectionAttributeDetails reasonToUpdate = ScreeningDetails.Entity.ScreeningReasons.FirstOrDefault(y => y.IalId == item.IalId && !string.IsNullOrWhiteSpace(y.IndId));
                            if (reasonToUpdate != null)
                            {
                                // Both flags take the inverse of the tick. Example: a saved reason
                                // that was unticked ends up with BitValue and IndDeleted set to
                                // true, and a retained one ends up with false.
                                reasonToUpdate.BitValue = reasonToUpdate.IndDeleted = !item.IsReasonSelected;
                                if (reasonToUpdate.IalId==EnumsHelper.GetKeyValue(ScreeningReasonType.Other))
                                {
                                    reasonToUpdate.IndText = OtherReason;
                                }
                            }
                        }
                        else if (item.IsReasonSelected)
                        {
                            // New records are tied to the vessel, the inspection and the current
                            // screening id, under the OMV screening reason source type.
                            InspectionAttributeDetails reasonToAdd = new InspectionAttributeDetails()
                            {
                                VesId = _vesselId,
                                VstId = _inspectionId,
                                IalIdSourceType =EnumsHelper.GetKeyValue(InspectionSource.OmvScreeningReasons),
                                IndSourceId=_screeningId,
                                IalId = item.IalId
                            };
                            reasonToAdd.BitValue = reasonToAdd.IndDeleted = false;
                            if (!string.IsNullOrWhiteSpace(item.IalId) && item.IalId == EnumsHelper.GetKeyValue(ScreeningReasonType.Other))
                            {
                                reasonToAdd.IndText = OtherReason;
                            }
                            ScreeningDetails.Entity.ScreeningReasons.Add(reasonToAdd);
                        }
                    }
                }
            }
            else if (!_isEnableReasons && ScreeningDetails != null && ScreeningDetails.Entity != null && ScreeningDetails.Entity.ScreeningReasons != null && ScreeningDetails.Entity.ScreeningReasons.Any(y => !string.IsNullOrWhiteSpace(y.IndId)))
            {
                // The reasons are disabled here because an accepted type was chosen, so every
                // saved record is flagged deleted and loses its text.
                foreach (InspectionAttributeDetails reasonToDelete in ScreeningDetails.Entity.ScreeningReasons)
                {
                    if (!string.IsNullOrWhiteSpace(reasonToDelete.IndId))
                    {
                        reasonToDelete.BitValue = reasonToDelete.IndDeleted = true;
                        reasonToDelete.IndText = null;
                    }
                }
            }
            // Remembers the saved company, so the next entry after save-and-continue is validated
            // against it.
            if(_screeningDetails!=null && !string.IsNullOrWhiteSpace(_screeningDetails.CompanyId))
            {
                _companyId = _screeningDetails.CompanyId;
            }
        }
        /// <summary>
        /// After a successful save in continue mode, resets the dialog for a new screening. A
        /// failed save has already set _continue to false, so the form is kept.
        /// </summary>
        private async Task SaveScreeningDetail()
        {
            await SaveScreeningSaveAsync();
            if (_continue)
            {

                _continue = false;

                if (NavigationContext != null)
                {
                    NavigationContext.ClearIsDirty();
                }

                // The parent navigation context is cleared too.
                if (NavigationContext != null && NavigationContext.ParentNavigationContext != null)
                {
                    NavigationContext.ParentNavigationContext.ClearIsDirty();
                }

                this.ClearIsDirty();

                ScreeningDetails = new InspectionOmvScreeningLiteViewModel(NavigationContext)
                {
                    VesselId = _vesselId,
                    InspectionId = _inspectionId
                };
                // Untick first, then clear the dirty flags that the unticking set.
                if (ScreeningReasons != null)
                {
                    ScreeningReasons.ForEach(x => x.IsReasonSelected = false);
                    ScreeningReasons.ForEach(x => x.ClearIsDirty());
                }
                // Setting Status to null and Date to null does not write back into the new
                // screening, so it keeps its blank values.
                Status = null;
                Date = null;
                Initialise();
            }
        }
        private GalaSoft.MvvmLight.Command.RelayCommand _saveAndContinueCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand SaveAndContinueCommand
        {
            get
            {
                return _saveAndContinueCommand ?? (_saveAndContinueCommand = new GalaSoft.MvvmLight.Command.RelayCommand(SaveAndContinue, CanSaveAndContinue));
            }
        }
        /// <summary>
        /// Uses the same enabling rule as Save.
        /// </summary>
        private bool CanSaveAndContinue()
        {
            return CanSave();
        }
        /// <summary>
        /// _continue is set before SetSave and the save run, so SaveScreeningSaveAsync skips
        /// closing the dialog.
        /// </summary>
        private void SaveAndContinue()
        {
            if (this.Validate())
            {
                _continue = true;
                SetSave();
                var saveTask = SaveScreeningDetail();
            }
        }
        private async Task SaveScreeningSaveAsync()
        {
            // Takes a fresh token and busy marker for the save call. Nothing is sent when there is
            // no screening entity.
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();
            UpdateResponse<InspectionOmvScreeningLite> response = null;
            try
            {
                if (ScreeningDetails != null && ScreeningDetails.Entity != null)
                {
                    response = await this.VMService.DataService.VesselServiceCoreAPI.SaveInspectionOmvScreening(ScreeningDetails.Entity, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
            // No response, a cancelled call or zero affected records are all reported as a failed
            // save. The dirty state is cleared only after a successful save.
            if (response == null || response.RecordsAffected == 0)
            {
                VMService.DialogService.AlertOnUI(MessageType.Invalid, "Save screening details failed.");
                _continue = false;
                return;
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Message, "Screening Saved Successfully");
            }
            this.ClearIsDirty();

            // Only a plain Save closes the dialog, after first notifying the caller through the
            // callback.
            if (!_continue)
            {
                if (_closeAction != null)
                {
                    _closeAction();
                }

                this.CloseAfterSave();
            }
        }
        /// <summary>
        /// Disabling reasons unticks every reason. Enabling them again does not restore the earlier
        /// ticks.
        /// </summary>
        private void OnIsEnableReasonsSet()
        {
            if (!IsEnableReasons && ScreeningReasons != null && ScreeningReasons.Any(x => x.IsReasonSelected))
            {
                ScreeningReasons.ForEach(y =>
                {
                    y.IsReasonSelected = false;
                });
            }
        }
        /// <summary>
        /// Releases the company lookup and the screening, and drops all cached state. Both commands
        /// are nulled, so their getters would build new ones if read again.
        /// </summary>
        public override void Cleanup()
        {
            if (_companyList != null)
            {
                _companyList.Cleanup();
                _companyList = null;
            }
            if (Statuses != null)
            {

                _statuses = null;
            }
            if (_status != null)
            {
                _status = null;
            }
            if (_screeningDetails != null)
            {
                // Detaches the handler attached in RefreshAsync before the screening is cleaned
                // up.
                _screeningDetails.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.ScreeningDetailsPropertyChanged);
                _screeningDetails.Cleanup();
                _screeningDetails = null;
            }
            if (_screeningReasons != null)
            {
                // Dirty flags on the reasons are cleared before the list is dropped.
                _screeningReasons.ForEach(x => x.ClearIsDirty());
                _screeningReasons = null;
            }

            _closeAction = null;
            _saveAndContinueCommand = null;
            _saveCommand = null;
            base.Cleanup();
        }
    }
}
