/*
 * Drives a dialog that adds, edits or views a vessel's agreed standard scale against an inspection
 * template. RefreshAsync reads the navigation dictionary, sets the title and which inputs are
 * enabled, and loads the vessel header, template list and general grading scales in parallel. It
 * then loads section details, by template for a new entry or by standard id for an existing one,
 * fetches the other periods already set up for the same template and vessel, and builds the
 * section hierarchy. Picking another template reloads the hierarchy and periods. Save checks the
 * dates against those periods and every section, copies dates and ids onto the section detail
 * model and saves through it, and a successful save notifies the parent and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Properties;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.InspectionComponent;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Inspection.ViewModel.Start.InspectionComponent
{
    /// <summary>
    /// Shared state runs through the section detail model, the hierarchy built from it and the list
    /// of other periods, all of which are replaced on reload and released in Cleanup.
    /// </summary>
    public class AddEditAgreedScaleDialogViewModel : BaseNavigationViewModel
    {
        #region Private Properties
        /// <summary>
        /// Validate returns true without checking anything until Save sets this flag, and nothing
        /// in this class resets it.
        /// </summary>
        bool _isSaveButtonHit;
        /// <summary>
        /// Template scales filtered to the General grading type and handed to every top-level
        /// section in SetSectionDetails; null when there is no template id or the request was
        /// cancelled.
        /// </summary>
        List<InspectionTemplateScaleDetail> _generalScales;     
        /// <summary>
        /// Outcome of ValidateDates, read later by the StartDate and EndDate property validations.
        /// </summary>
        string _datesMessage;
        bool _isStartDateValid;
        bool _isEndDateValid;
        /// <summary>
        /// Periods already set up for this template and vessel, minus the record being edited;
        /// ValidateDates tests the entered dates against each one.
        /// </summary>
        List<VesselInspectionTemplateDetail> _versionDates;
        /// <summary>
        /// Taken from the navigation parameters and overwritten with the new TplId whenever the
        /// selected template changes.
        /// </summary>
        string _templateId;
        /// <summary>
        /// Empty when adding; its presence selects the edit load path, the "Edit" title and a
        /// disabled template picker.
        /// </summary>
        string _standardId;
        string _vesselId;
        string _parentId;
        /// <summary>
        /// When set, the start date and the vessel tree are locked.
        /// </summary>
        bool _isActive;
        bool _isVesselTreeEnabled;
        bool _isInViewMode;
        bool _isTemplateNameEnabled;
        bool _isStartDateEnabled;
        int _totalSectionBelowAgreedStdScale;
        VesselInspectionTemplateDetailViewModel _sectionDetails;
        SpecialisedObservableCollection<VesselInspectionTemplateSectionDetailViewModel> _sectionHierarchy;
        VesselInspectionTemplateSectionDetailViewModel _selectedSection;
        DateTime? _startDate;
        DateTime? _endDate;
        List<InspectionTemplateResponse> _templateList;
        InspectionTemplateResponse _selectedTemplate;
        VesselHeaderDetailViewModel _vesselHeaderDetail;
        RelayCommand _applyToAllCommand;
        RelayCommand _saveCommand;
        RelayCommand _viewSectionDetailsCommand;
        #endregion
        #region Properties
        public bool IsVesselTreeEnabled
        {
            get { return _isVesselTreeEnabled; }
            set
            {
                Set(() => IsVesselTreeEnabled, ref _isVesselTreeEnabled, value);
            }
        }
        public bool IsInViewMode
        {
            get { return _isInViewMode; }
            set
            {
                Set(() => IsInViewMode, ref _isInViewMode, value);
            }
        }
        public bool IsTemplateNameEnabled
        {
            get { return _isTemplateNameEnabled; }
            set
            {
                Set(() => IsTemplateNameEnabled, ref _isTemplateNameEnabled, value);
            }
        }
        public bool IsStartDateEnabled
        {
            get { return _isStartDateEnabled; }
            set
            {
                Set(() => IsStartDateEnabled, ref _isStartDateEnabled, value);
            }
        }
        /// <summary>
        /// Read-only; the recursive count raises its change notification by hand.
        /// </summary>
        public int TotalSectionBelowAgreedStdScale
        {
            get { return _totalSectionBelowAgreedStdScale; }
        }
        public VesselInspectionTemplateDetailViewModel SectionDetails
        {
            get { return _sectionDetails; }
            set
            {
                Set(() => SectionDetails, ref _sectionDetails, value);
            }
        }
        public SpecialisedObservableCollection<VesselInspectionTemplateSectionDetailViewModel> SectionHierarchy
        {
            get { return _sectionHierarchy; }
            set
            {
                Set(() => SectionHierarchy, ref _sectionHierarchy, value);
            }
        }
        public VesselInspectionTemplateSectionDetailViewModel SelectedSection
        {
            get { return _selectedSection; }
            set
            {
                // Only a real change refreshes the commands, so ViewSectionDetails can enable once
                // a section with an id is picked.
                if (Set(() => SelectedSection, ref _selectedSection, value))
                {
                    OnSelectedSectionChanged();
                }
            }
        }
        public DateTime? StartDate
        {
            get { return _startDate; }
            set
            {
                // A user change marks the dialog dirty and revalidates; the edit load writes the
                // backing field directly, so loading skips this path and stays clean.
                if (Set(() => StartDate, ref _startDate, value))
                {
                    OnStartDateChanged();
                }
            }
        }
        public DateTime? EndDate
        {
            get { return _endDate; }
            set
            {
                if (Set(() => EndDate, ref _endDate, value))
                {
                    OnEndDateChanged();
                }
            }
        }
        public List<InspectionTemplateResponse> TemplateList
        {
            get { return _templateList; }
            set { Set(() => TemplateList, ref _templateList, value); }
        }
        /// <summary>
        /// A real change reloads the hierarchy and periods; GetAvailableInspectionTemplates sets
        /// the backing field directly so the initial selection does not trigger a reload or mark
        /// the dialog dirty.
        /// </summary>
        public InspectionTemplateResponse SelectedTemplate
        {
            get { return _selectedTemplate; }
            set
            {
                if (Set(() => SelectedTemplate, ref _selectedTemplate, value))
                {
                    OnSelectedTemplateChanged();
                }
            }
        }
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }
        public RelayCommand ApplyToAllCommand
        {
            get
            {
                // The command is created on first access; RaiseCommandChanges refreshes only
                // commands that already exist.
                return _applyToAllCommand ?? (_applyToAllCommand = new RelayCommand(ApplyToAll, CanApplyToAll));
            }
        }
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        public RelayCommand ViewSectionDetailsCommand
        {
            get
            {
                return _viewSectionDetailsCommand ?? (_viewSectionDetailsCommand = new RelayCommand(ViewSectionDetails, CanViewSectionDetails));
            }
        }
        #endregion
        #region Constructor
        public AddEditAgreedScaleDialogViewModel() : 
            base("Add", "Add dialog", null)
        {
            // Messages of type decimal? sent with this instance's ID as token reach OnApplyToAll;
            // ApplyToAll hands the same ID to its dialog as ParentId, and Cleanup removes this
            // registration.
            Messenger.Default.Register<decimal?>
                (this, ID, OnApplyToAll);
            CreateValidations();
        }
        #endregion
        #region Validate
        /// <summary>
        /// Calls section.Validate() before combining with isSectionValid, so every section is
        /// validated even after one fails. Example: three sections where the second fails leaves
        /// isSectionValid and isValid false, and the alert appears once. The result is false when
        /// either the property validations or any section fails.
        /// </summary>
        public override bool Validate()
        {
            if (!_isSaveButtonHit) return true;
            // The date flags and message must be current before base.Validate runs the StartDate
            // and EndDate validations that read them.
            ValidateDates();
            bool isValid = true;
            bool isSectionValid = true;
            if (_sectionHierarchy != null && _sectionHierarchy.Any())
            {
                _sectionHierarchy.ToList().ForEach((section) =>
                {
                    isSectionValid = section.Validate() && isSectionValid;
                    isValid = isSectionValid && isValid;
                });
            }
            if (!isSectionValid) VMService.DialogService.AlertOnUI(MessageType.Error, Messages.AverageStandardScaleErrorMessage);
            return base.Validate() && isValid;
        }
        #endregion
        #region Refresh
        /// <summary>
        /// Order matters: the section details and general scales must both be loaded before
        /// ExtractSectionHierarchy, because SetSectionDetails passes _generalScales and the
        /// selected template's limits to every section. The token made here covers only the first
        /// parallel batch; the section detail loaders replace it with their own.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            SetDialogTitle();
            SetEnabilities();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // The header, template list and grading scales do not depend on each other, so they
            // are awaited together.
            await Task.WhenAll(GetVesselHeaderDetail(), GetAvailableInspectionTemplates(token), GetGradingScales(token));
            // No standard id means a new entry loaded by template; otherwise the stored entry is
            // loaded by vessel and standard id.
            if (string.IsNullOrWhiteSpace(_standardId)) await GetSectionDetailForAddVesselTemplate();
            else await GetSectionDetailForEditVesselTemplate();
            // Fetched after the edit load so that the edited record, identified by _standardId,
            // can be removed from the overlap list.
            await ValidateInspectionTemplateAgreedScalePeriod();
            ExtractSectionHierarchy();
            GetTotalSectionWithBelowAgreedStandardScale();
        }
        #endregion
        #region Raise Commands
        public override void RaiseCommandChanges()
        {
            // Each check skips commands not yet created, so this does not create them.
            if (_saveCommand != null) SaveCommand.RaiseCanExecuteChanged();
            if (_viewSectionDetailsCommand != null) ViewSectionDetailsCommand.RaiseCanExecuteChanged();
            if (_applyToAllCommand != null) ApplyToAllCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }
        #endregion
        #region GetGradingScales
        /// <summary>
        /// Clears _generalScales before loading, so a missing template id, a cancellation or a null
        /// response leaves it null rather than stale.
        /// </summary>
        private async Task GetGradingScales(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            List<InspectionTemplateScaleDetail> result = null;
            _generalScales = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_templateId))
                {
                    result = await VMService.DataService.MaintainerService.GetInspectionTemplateScale(_templateId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally { RemoveIsBusy(); }
            if (result != null)
            {
                // Keeps only rows whose scale type equals the key value of the General enum
                // member.
                _generalScales = result.Where(x => x.IALGradingScaleType == EnumsHelper.GetKeyValue(InspectionGradeScaleType.General)).ToList();
            }
        }
        #endregion
        #region Event Handlers
        /// <summary>
        /// Applies the received value, including null, to each top-level section and leaves it to
        /// the section how it treats its children.
        /// </summary>
        private void OnApplyToAll(decimal? standardScale)
        {
            if (_sectionHierarchy != null && _sectionHierarchy.Any())
            {
                _sectionHierarchy.ToList().ForEach((section) => 
                section.SetAgreedStandardScale(standardScale));
            }
        }
        #endregion
        #region Setting Enabilities
        /// <summary>
        /// Example: editing an active entry outside view mode gives a disabled template picker
        /// because _standardId is set, and a disabled start date and vessel tree because _isActive
        /// is true.
        /// </summary>
        private void SetEnabilities()
        {
            IsTemplateNameEnabled = string.IsNullOrWhiteSpace(_standardId) && !IsInViewMode;
            IsStartDateEnabled = !IsInViewMode && !_isActive;
            IsVesselTreeEnabled = !_isInViewMode && !_isActive;
        }
        private bool CanViewSectionDetails()
        {
            return _selectedSection != null && !string.IsNullOrWhiteSpace(_selectedSection.SecId);
        }
        private void ViewSectionDetails()
        {
            InspectionNavigationParameter parameter = new InspectionNavigationParameter()
            { SectionId = SelectedSection.SecId,
              VesselId = _vesselId,
              ParentId = ID };
            VMService.ModuleNavigationService.Inspection.NavigateViewSectionDetails(NavigationContext, parameter);
        }
        void OnSelectedSectionChanged()
        {
            RaiseCommandChanges();
        }
        /// <summary>
        /// Resets and recounts only when the hierarchy has sections; with a null or empty hierarchy
        /// the counter keeps its previous value and no notification is raised.
        /// </summary>
        private void GetTotalSectionWithBelowAgreedStandardScale()
        {
            if (_sectionHierarchy != null && _sectionHierarchy.Any())
            {
                _totalSectionBelowAgreedStdScale = 0;
                GetTotalSectionWithBelowAgreedStandardScale(_sectionHierarchy.ToList());
            }
        }
        /// <summary>
        /// Walks the tree depth first, counting each leaf whose StandardScale is null or at most
        /// zero and recursing into sections that have child ratings. Example: a parent with leaves
        /// scaled 3 and null, plus a top-level leaf scaled 0, gives a count of 2. Sections receive
        /// the parameterless overload as UpdateTotalAgreedScale so they can ask for a recount.
        /// </summary>
        private void GetTotalSectionWithBelowAgreedStandardScale
            (List<VesselInspectionTemplateSectionDetailViewModel> sections)
        {
            if (sections != null && sections.Any())
            {
                foreach (var section in sections)
                {
                    if (!section.HasChildRatings && (!section.StandardScale.HasValue || section.StandardScale.Value <= 0))
                    {
                        _totalSectionBelowAgreedStdScale++;
                    }
                    else if (section.HasChildRatings) 
                    GetTotalSectionWithBelowAgreedStandardScale(section.ChildSectionDetail.ToList());
                }
                // Raised at every level of the recursion that has sections, not only once at the
                // top.
                RaisePropertyChanged(() => TotalSectionBelowAgreedStdScale);
            }
        }
        #endregion
        #region SetDialogTitle
        private void SetDialogTitle()
        {
            // View mode takes precedence over add or edit, which is decided by whether a standard
            // id is present.
            Title = IsInViewMode? "View" : 
                string.IsNullOrWhiteSpace(_standardId) ? "Add" : "Edit";
        }
        #endregion
        #region GetSectionDetailForEditVesselTemplate
        /// <summary>
        /// Replaces the shared token, which cancels any earlier load still holding it. Dates are
        /// written to the backing fields and raised by hand so that loading neither marks the
        /// dialog dirty nor revalidates.
        /// </summary>
        private async Task GetSectionDetailForEditVesselTemplate()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            VesselInspectionTemplateDetail result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_standardId))
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetSectionDetailForEditVesselTemplate(new GetSectionDetailForEditVesselTemplateRequest()
                    {
                        VesselId = _vesselId,
                        IssId = _standardId
                    }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally { RemoveIsBusy(); }
            if (result != null)
            {
                SectionDetails = new VesselInspectionTemplateDetailViewModel(result, NavigationContext);
                _startDate = result.StartDate;
                _endDate = result.EndDate;
                RaisePropertyChanged(() => StartDate);
                RaisePropertyChanged(() => EndDate);
            }
            else
            {
                // With no result an empty section detail model is still created, so later steps
                // and the SaveExecuted subscription always have an instance.
                SectionDetails = new VesselInspectionTemplateDetailViewModel(NavigationContext);
            }
            SectionDetails.SaveExecuted += SectionDetails_SaveExecuted;
        }
        #endregion
        #region GetSectionDetailForAddVesselTemplate
        /// <summary>
        /// Loads the template's sections for a new entry; also used when the template changes,
        /// including while editing.
        /// </summary>
        private async Task GetSectionDetailForAddVesselTemplate()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            VesselInspectionTemplateDetail result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_templateId))
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetSectionDetailForAddVesselTemplate(_templateId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally { RemoveIsBusy(); }
            if (result != null)
            {
                SectionDetails = new VesselInspectionTemplateDetailViewModel(result, NavigationContext);
            }
            else
            {
                SectionDetails = new VesselInspectionTemplateDetailViewModel(NavigationContext);
            }
            // The subscription is made on each newly created model, so a save through it closes
            // this dialog.
            SectionDetails.SaveExecuted += SectionDetails_SaveExecuted;
        }
        #endregion
        #region SectionDetails_SaveExecuted
        /// <summary>
        /// Only a successful save, where Data is true, notifies the parent by sending true with
        /// _parentId as token and then closes this dialog.
        /// </summary>
        void SectionDetails_SaveExecuted(object sender, EvraTo.Framework.Common.Events.EventArgs<bool> e)
        {
            if (e != null && e.Data)
            {
                Messenger.Default.Send(true, _parentId);
                CloseAfterSave();
            }
        }
        #endregion
        #region ExtractSectionHierarchy
        /// <summary>
        /// Wraps each top-level section in its own view model; ExternalChanges lets a section
        /// refresh this dialog's commands and UpdateTotalAgreedScale lets it trigger a recount.
        /// With no sections the hierarchy becomes null.
        /// </summary>
        private void ExtractSectionHierarchy()
        {
            if (_sectionDetails != null && _sectionDetails.Entity != null
                && _sectionDetails.Entity.SectionDetail != null && _sectionDetails.Entity.SectionDetail.Any())
            {
                SectionHierarchy = new SpecialisedObservableCollection<VesselInspectionTemplateSectionDetailViewModel>
                    (NavigationContext, _sectionDetails.Entity.SectionDetail.Select(section => new VesselInspectionTemplateSectionDetailViewModel(section, NavigationContext)
                    {
                        ExternalChanges = RaiseCommandChanges,
                        UpdateTotalAgreedScale = GetTotalSectionWithBelowAgreedStandardScale
                    }));
            }
            else
            {
                SectionHierarchy = null;
            }
            SetSectionDetails();
        }
        #endregion
        #region SetSectionDetails
        private void SetSectionDetails()
        {
            if (_sectionHierarchy != null && _sectionHierarchy.Any())
            {
                // Limits come from the selected template and stay null when no template is
                // selected or it has no value.
                var minimumValue = _selectedTemplate?.MinimumScaleValue == null ? null : (decimal?)_selectedTemplate.MinimumScaleValue;
                var maximumValue = _selectedTemplate?.MaximumScaleValue == null ? null : (decimal?)_selectedTemplate.MaximumScaleValue;
                _sectionHierarchy.ToList().ForEach((section) => 
                {
                    section.SetSectionDetails(minimumValue, maximumValue, _generalScales);
                    // Each section first receives limits and general scales, then computes its
                    // report grades, which may depend on them.
                    section.SetSectionsReportGrades();
                });
            }
        }
        #endregion
        #region GetAvailableInspectionTemplates
        private async Task GetAvailableInspectionTemplates(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // On cancellation TemplateList keeps whatever it held before.
                TemplateList = await VMService.DataService.VesselServiceCoreAPI.GetAvailableInspectionTemplates(true, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally { RemoveIsBusy(); }
            // Selects the template matching _templateId by writing the backing field and raising
            // the notification by hand, which skips OnSelectedTemplateChanged and so avoids a
            // second load and a dirty flag.
            if (!string.IsNullOrWhiteSpace(_templateId) && _templateList != null && _templateList.Any(template => template.TplId == _templateId))
            {
                _selectedTemplate = _templateList.FirstOrDefault(template => template.TplId == _templateId);
                RaisePropertyChanged(() => SelectedTemplate);
            }

        }
        #endregion
        #region ExtractParameters
        /// <summary>
        /// Extracts the parameters
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            // Expects a Dictionary<string, object>; anything else leaves the ids as they were.
            if (parameter is Dictionary<string, object>)
            {
                var parameters = parameter as Dictionary<string, object>;
                if (parameters != null)
                {
                    // VesselId, ParentId, StandardId and TemplateId must be present or the indexer
                    // throws KeyNotFoundException; a null value becomes an empty string, which the
                    // IsNullOrWhiteSpace checks treat as absent.
                    _vesselId = Convert.ToString(parameters["VesselId"]);
                    _parentId = Convert.ToString(parameters["ParentId"]);
                    _standardId = Convert.ToString(parameters["StandardId"]);
                    _templateId = Convert.ToString(parameters["TemplateId"]);
                    // IsInViewMode and IsActive are optional and default to false.
                    IsInViewMode = parameters.ContainsKey("IsInViewMode") ? Convert.ToBoolean(parameters["IsInViewMode"]) : false;
                    _isActive = parameters.ContainsKey("IsActive") ? Convert.ToBoolean(parameters["IsActive"]) : false;
                }
            }
        }
        #endregion
        #region CreateValidations
        private void CreateValidations()
        {
            // A template must be selected for the dialog to be valid.
            AddPropertyValidation(() => SelectedTemplate, () => SelectedTemplate == null ? "Template name cannot be blank." : string.Empty);
            AddPropertyValidation(() => StartDate, () => ValidateStartDate());
            AddPropertyValidation(() => EndDate, () => ValidateEndDate());
        }
        #endregion
        #region ValidateStartDate
        /// <summary>
        /// Checks run in priority order: a blank start date, then a start after the end compared by
        /// date only, then the overlap message set by ValidateDates.
        /// </summary>
        private string ValidateStartDate()
        {
            if (!_startDate.HasValue)
            {
                return "Start date cannot be blank";
            }
            else if ((EndDate.HasValue && StartDate.HasValue) &&
                    StartDate.Value.Date > EndDate.Value.Date)
            {
                return "Start date cannot be greater than end date.";
            }
            else if (!_isStartDateValid)
            {
                return _datesMessage;
            }
            return string.Empty;
        }
        #endregion
        #region ValidateEndDate
        /// <summary>
        /// An end date may be left blank; only an overlap found by ValidateDates fails it.
        /// </summary>
        private string ValidateEndDate()
        {
            if (!_isEndDateValid)
            {
                return _datesMessage;
            }
            return string.Empty;
        }
        #endregion
        #region CanSave
        private bool CanSave()
        {
            // Enabled when the dialog itself is dirty or any section reports a change somewhere in
            // its hierarchy.
            return IsDirty || (_sectionHierarchy != null && _sectionHierarchy.Any(
                section => section.IsHierarchyDirty()));
        }
        #endregion
        #region Save
        /// <summary>
        /// Sets the flag before Validate so the checks really run. The save is started without
        /// being awaited; the dialog closes only through SectionDetails_SaveExecuted.
        /// </summary>
        private void Save()
        {
            _isSaveButtonHit = true;
            if (Validate())
            {
                SetSave();
                var _ = SaveAsync();
            }
        }
        #endregion
        #region SaveAsync
        private async Task SaveAsync()
        {
            // Busy state covers the whole save, and a cancellation is swallowed without feedback.
            AddIsBusy();
            try
            {
                if (_sectionDetails != null)
                {
                    await _sectionDetails.Save();
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally { RemoveIsBusy(); }
        }
        #endregion
        #region SetSave
        private void SetSave()
        {
            if (_sectionDetails != null)
            {
                // Only the date part is sent, dropping any time of day.
                _sectionDetails.StartDate = _startDate.HasValue ? 
                    _startDate.Value.Date : null;
                _sectionDetails.EndDate = _endDate.HasValue ? 
                    _endDate.Value.Date : null;
                _sectionDetails.TplId = _templateId;
                _sectionDetails.VesselId = _vesselId;
                if (_sectionDetails != null && _sectionDetails.Entity != null)
                {
                    if (_sectionDetails.Entity.SectionDetail == null)
                        _sectionDetails.Entity.SectionDetail = new List<VesselInspectionTemplateSectionDetail>();
                    if (_sectionHierarchy != null && _sectionHierarchy.Any())
                    {
                        // Each section prepares its entity first, then the model's section list is
                        // replaced by the top-level section entities in hierarchy order.
                        _sectionHierarchy.ToList()
                            .ForEach((section) => section.SetSave());
                        _sectionDetails.Entity.SectionDetail = (from section in _sectionHierarchy
                                                                select section.Entity).ToList();
                    }
                }
            }
        }
        #endregion
        #region CanApplyToAll
        private bool CanApplyToAll()
        {
            // Needs a selected template because the dialog opened by ApplyToAll receives that
            // template's minimum and maximum.
            return !IsInViewMode && _selectedTemplate != null;
        }
        #endregion
        #region ApplyToAll
        private void ApplyToAll()
        {
            // ParentId is this dialog's ID, the token under which OnApplyToAll listens for the
            // chosen value.
            Dictionary<string, object> dictionary = new Dictionary<string, object>()
                { { "ParentId", ID },
                  { "Minimum", _selectedTemplate?.MinimumScaleValue },
                  { "Maximum", _selectedTemplate?.MaximumScaleValue } };
            VMService.ModuleNavigationService.Inspection.NavigateToApplyToAllDialog(NavigationContext, dictionary);
        }
        #endregion
        #region GetData
        /// <summary>
        /// The header view model is created once and reused; each refresh only updates its vessel
        /// id and reloads.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }
        #endregion
        #region OnSelectedTemplateChanged
        private void OnSelectedTemplateChanged()
        {
            // Clearing the template gives a null id, so the reload finds nothing to fetch and
            // builds an empty model.
            _templateId = _selectedTemplate?.TplId;
            // Started without being awaited, so the dirty flag and command refresh below happen
            // before the reload finishes.
            var _ = GetHierarchyAndValidationDates();
            AddIsDirty();
            RaiseCommandChanges();
        }
        #endregion
        #region ValidateInspectionTemplateAgreedScalePeriod
        /// <summary>
        /// Uses the current shared token, so a later load that replaces the token can cancel this
        /// request.
        /// </summary>
        private async Task ValidateInspectionTemplateAgreedScalePeriod()
        {
            AddIsBusy();
            var token = GetCurrentCancellationToken();
            _versionDates = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_templateId)
                    && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    _versionDates = await VMService.DataService.VesselServiceCoreAPI.ValidateInspectionTemplateAgreedScalePeriod(new ValidateInspectionTemplateAgreedScalePeriodRequest()
                    {
                        TplId = _templateId,
                        VesselId = _vesselId
                    }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally { RemoveIsBusy(); }
            // Removes the record being edited so its own stored period is not treated as an
            // overlap; only the first match is removed.
            if (!string.IsNullOrWhiteSpace(_standardId) && _versionDates != null && _versionDates.Any(date => date.IssId == _standardId))
            {
                var dateToBeRemoved = _versionDates.FirstOrDefault(date => date.IssId == _standardId);
                _versionDates.Remove(dateToBeRemoved);
            }
        }
        #endregion
        #region ValidateDates
        /// <summary>
        /// Resets both flags and the message, then tests the entered period against each existing
        /// one and stops at the first conflict, so the flags and message describe only that period.
        /// </summary>
        private void ValidateDates()
        {
            _isStartDateValid = true;
            _isEndDateValid = true;
            _datesMessage = null;
            if (_versionDates != null && _versionDates.Any())
            {
                foreach (VesselInspectionTemplateDetail date in _versionDates)
                {
                    // Four inclusive checks: each entered date inside the existing period, and
                    // each existing date inside the entered period. Example: existing 1 Jan to 31
                    // Mar and entered 15 Mar to 30 Apr; the start falls inside, and the existing
                    // end of 31 Mar falls inside the entered period, so both flags become false.
                    _isStartDateValid = !IsBetweenDates(_startDate, date.StartDate, date.EndDate);
                    _isEndDateValid = !IsBetweenDates(_endDate, date.StartDate, date.EndDate);
                    _isStartDateValid = !IsBetweenDates(date.StartDate, _startDate, _endDate) && _isStartDateValid;
                    _isEndDateValid = !IsBetweenDates(date.EndDate, _startDate, _endDate) && _isEndDateValid;
                    // An open-ended entry that starts on or before an existing closed period's
                    // start would cover it. Example: entered from 1 Jan with no end against an
                    // existing 1 Feb to 28 Feb marks the end invalid.
                    if ((!_endDate.HasValue && _startDate.HasValue) && 
                        (date.StartDate.HasValue && date.EndDate.HasValue) &&
                        (_startDate.Value.Date <= date.StartDate.Value.Date 
                        && _startDate <= date.EndDate.Value.Date))
                    {
                        _isEndDateValid = false;
                    }
                    // An existing open-ended period conflicts when the entered end is on or after
                    // its start, or when both periods are open-ended; both dates fail and a
                    // message naming that period's start is used.
                    if ((!date.EndDate.HasValue && _endDate.HasValue 
                        && _endDate.Value.Date >= date.StartDate.Value.Date) ||
                        (!date.EndDate.HasValue && !_endDate.HasValue))
                    {
                        // When End date is Active for other previous agreed standard scale template.
                        _isStartDateValid = false;
                        _isEndDateValid = false;
                        _datesMessage = 
                            "We already have vessel agreed standard scale setup that starts from " +
                            $"{date.StartDate.Value.ToString("dd MMM yyyy")} and is overlapping the current period.";
                        break;
                    }
                    // Any other conflict reports the existing period's start and end.
                    if (!_isStartDateValid || !_isEndDateValid)
                    {
                        _datesMessage = "We already have vessel agreed standard scale setup for period " +
                             $"{date.StartDate.Value.ToString("dd MMM yyyy")} to {date.EndDate.Value.ToString("dd MMM yyyy")}.";
                        break;
                    }
                }
            }
        }
        #endregion
        #region IsBetweenDates
        /// <summary>
        /// Inclusive and date-only; any null among the three dates gives false, so open-ended
        /// periods are handled by the explicit checks in ValidateDates.
        /// </summary>
        private bool IsBetweenDates(DateTime? sourceDate, DateTime? fromDate, DateTime? toDate)
        {
            return (sourceDate.HasValue && fromDate.HasValue && toDate.HasValue &&
               (sourceDate.Value.Date >= fromDate.Value.Date &&
                sourceDate.Value.Date <= toDate.Value.Date));
        }
        #endregion
        #region GetHierarchyAndValidationDates
        /// <summary>
        /// The periods are fetched after the hierarchy because the hierarchy load replaces the
        /// shared token the period request then uses; Validate only shows errors once Save has been
        /// pressed.
        /// </summary>
        private async Task GetHierarchyAndValidationDates()
        {
            await GetTemplateSectionHierarchy();
            await ValidateInspectionTemplateAgreedScalePeriod();
            Validate();
        }
        #endregion
        #region GetTemplateSectionHierarchy
        /// <summary>
        /// The hierarchy is built only after both the section details and general scales arrive;
        /// the count is then redone for the new sections.
        /// </summary>
        private async Task GetTemplateSectionHierarchy()
        {
            await Task.WhenAll(GetSectionDetailForAddVesselTemplate(), GetGradingScales(GetCurrentCancellationToken()));
            ExtractSectionHierarchy();
            GetTotalSectionWithBelowAgreedStandardScale();
        }
        #endregion
        #region Event handlers
        private void OnEndDateChanged()
        {
            // A user change marks the dialog dirty, refreshes Save and revalidates; loading writes
            // the field directly and skips this.
            AddIsDirty();
            RaiseCommandChanges();
            Validate();
        }
        void OnStartDateChanged()
        {
            AddIsDirty();
            RaiseCommandChanges();
            Validate();
        }
        #endregion
        /// <summary>
        /// Unregisters the messenger handler and detaches SaveExecuted so a released dialog no
        /// longer reacts to apply-to-all values or saves, then cleans up child view models and
        /// clears lists before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<decimal?>
                (this, ID, OnApplyToAll);
            _viewSectionDetailsCommand = null;
            _saveCommand = null;
            _selectedTemplate = null;
            if (_selectedSection != null)
            {
                _selectedSection.Cleanup();
                _selectedSection = null;
            }
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_templateList != null)
            {
                _templateList.Clear();
                _templateList = null;
            }
            if (_sectionHierarchy != null)
            {
                _sectionHierarchy.Cleanup();
                _sectionHierarchy = null;
            }
            if (_sectionDetails != null)
            {
                _sectionDetails.SaveExecuted -= SectionDetails_SaveExecuted;
                _sectionDetails.Cleanup();
                _sectionDetails = null;
            }
            if (_versionDates != null)
            {
                _versionDates.Clear();
                _versionDates = null;
            }
            base.Cleanup();
        }
    }
}
