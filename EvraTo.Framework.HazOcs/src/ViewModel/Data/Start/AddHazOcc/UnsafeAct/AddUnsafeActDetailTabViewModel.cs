/*
 * Drives the details tab for adding an unsafe-act hazardous-occurrence report. The user picks a
 * vessel (only when none was supplied), a classification, a potential severity, whether work
 * stopped, and at least one rule from a loaded list. Refresh receives the report view model and
 * starts an unawaited load. That load creates the vessel lookup, fetches the rule list, then
 * fetches classifications, severities and vessel header details in parallel, and finally registers
 * the validation rules. Selection handlers copy each chosen identifier onto the shared report,
 * while SetSave copies the work-stopped answer and the checked rule ids onto it.
 */
using System;
using System.Linq;
using EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.Model.Marine.HazOcc;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.HazOcc;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.HazardousOccurrences;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.ViewModel;
using System.Threading;
using DesignNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;
using VesselPreview = EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview;

namespace EvraTo.Framework.HazOcs.ViewModel.Data.Start.AddHazOcc.UnsafeAct
{
    /// <summary>
    /// Tab view model whose selections are mirrored onto the IncidentLightViewModel passed to
    /// Refresh; most writes to that report are skipped while it is null.
    /// </summary>
    public class AddUnsafeActDetailTabViewModel : TabItemViewModel
    {
        #region Fields

        /// <summary>
        /// Vessel id given to the constructor; when it is blank the vessel lookup is shown, and
        /// SetVesselId later replaces it with the id of the vessel picked there.
        /// </summary>
        private string _vesselId;
        private string _parentId;
        /// <summary>
        /// Set from the vessel's management start and end dates: false when management has ended or
        /// not yet begun, true otherwise.
        /// </summary>
        private bool _vesselInManagement;
        private CommonVesselLookupControlViewModel _vesselLookup;
        private BaseScrollItem<VesselLookupWrapper> _selectedVessel;
        private bool _isVesselLookupVisible;
        private List<IncidentClassifications> _classificationTypes;
        private IncidentClassifications _selectedClassification;
        private string _classificationDescription;
        private List<Lookup> _severityTypes;
        private Lookup _selectedSeverity;
        private IncidentLightViewModel _report;
        /// <summary>
        /// Null until GetVRulesList gets a non-empty result; Validate and SetSave skip their rule
        /// handling while it is null.
        /// </summary>
        private SpecialisedObservableCollection<IncManVRulesResponseViewModel> _vRulesList;
        private string _vRuleHeader;
        /// <summary>
        /// Null means unanswered, which the HasWorkStopped validation rejects; the WorkStoppedYes
        /// and WorkStoppedNo setters assign it.
        /// </summary>
        private bool? _hasWorkStopped;
        private bool _workStoppedYes;
        private bool _workStoppedNo;
        #endregion

        #region Public Properties

        /// <summary>
        /// Optional callback invoked after SelectedVessel changes and the report has been updated
        /// with the new vessel.
        /// </summary>
        public Action RaiseSelectedVesselChanged;
        public CommonVesselLookupControlViewModel VesselLookup
        {
            get { return _vesselLookup; }
            set { Set(() => VesselLookup, ref _vesselLookup, value); }
        }

        public BaseScrollItem<VesselLookupWrapper> SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                // Set returns false when the value is unchanged, so the handler only runs on a
                // real change; classification and severity follow the same pattern.
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                    OnSelectedVesselChanged();
                }
            }
        }

        public bool IsVesselLookupVisible
        {
            get { return _isVesselLookupVisible; }
            set { Set(() => IsVesselLookupVisible, ref _isVesselLookupVisible, value); }
        }

        public List<IncidentClassifications> ClassificationTypes
        {
            get { return _classificationTypes; }
            set { Set(() => ClassificationTypes, ref _classificationTypes, value); }
        }

        public IncidentClassifications SelectedClassification
        {
            get { return _selectedClassification; }
            set
            {
                if (Set(() => SelectedClassification, ref _selectedClassification, value))
                {
                    OnSelectedClassificationChanged();
                }
            }
        }

        public string ClassificationDescription
        {
            get { return _classificationDescription; }
            set { Set(() => ClassificationDescription, ref _classificationDescription, value); }
        }

        public List<Lookup> SeverityTypes
        {
            get { return _severityTypes; }
            set { Set(() => SeverityTypes, ref _severityTypes, value); }
        }

        public Lookup SelectedSeverity
        {
            get { return _selectedSeverity; }
            set
            {
                if (Set(() => SelectedSeverity, ref _selectedSeverity, value))
                {
                    OnSelectedSeverityChanged();
                }
            }
        }

        public IncidentLightViewModel Report
        {
            get { return _report; }
            set { Set(() => Report, ref _report, value); }
        }

        public SpecialisedObservableCollection<IncManVRulesResponseViewModel> VRulesList
        {
            get { return _vRulesList; }
            set { Set(() => VRulesList, ref _vRulesList, value);}
        }

        public string VRuleHeader
        {
            get { return _vRuleHeader; }
            set { Set(() => VRuleHeader, ref _vRuleHeader, value); }
        }
        public bool? HasWorkStopped
        {
            get { return _hasWorkStopped; }
            set { Set(() => HasWorkStopped, ref _hasWorkStopped, value); }
        }
        public bool WorkStoppedYes
        {
            get => _workStoppedYes;
            set
            {
                // Checking Yes sets HasWorkStopped to true and clearing Yes sets it to false, so
                // the value follows whichever flag last changed.
                if (Set(() => WorkStoppedYes, ref _workStoppedYes, value))
                {
                    HasWorkStopped = value;
                }
            }
        }

        public bool WorkStoppedNo
        {
            get => _workStoppedNo;
            set
            {
                // Inverted mapping: checking No gives HasWorkStopped false, clearing No gives
                // true.
                if (Set(() => WorkStoppedNo, ref _workStoppedNo, value))
                {
                    HasWorkStopped = !value;
                }
            }
        }
        #endregion

        public AddUnsafeActDetailTabViewModel(INavigationContext navigationContext, string vesselId)
            : base(navigationContext, "DETAILS", true, true)
        {
            _vesselId = vesselId;
            // No vessel id means the user must choose one through the lookup, which also activates
            // the vessel validation rule.
            IsVesselLookupVisible = string.IsNullOrWhiteSpace(_vesselId);

            _vRuleHeader = VMService.ModuleService.GlobalSettings.VRuleHeader;
        }


        public AddUnsafeActDetailTabViewModel()
            : base(DesignNavigationContext.DesignContext(), "DETAILS", true)
        {
            if (IsInDesignMode) { }
        }

        public override void Refresh(object parameter)
        {
            // A parameter of another type leaves Report null, and the tab then loads without
            // mirroring any selection onto a report.
            Report = parameter as IncidentLightViewModel;
            if (Report != null)
            {
                Report.Entity.ReportTypeId = "INCMAN000020";
            }

            // GetTabData is not awaited, so Refresh returns while the lists are still loading and
            // before CreateValidations has run.
            var result = GetTabData();
        }

        public override bool Validate()
        {
            var result = true;
            if (_report != null)
            {
                // Report validation runs first; the rule check below still runs when the report
                // fails, so its warning can appear as well.
                result = _report.Validate();
            }
            // When the rule list never loaded (null) this check is skipped; when loaded, for
            // example with three rules and none ticked, a warning is shown and validation fails.
            if(VRulesList != null && !VRulesList.Any(x => x.IsChecked))
            {
                result = false;
                VMService.DialogService.AlertOnUI(MessageType.Warning, string.Format("Atleast one {0} should be selected", VRuleHeader));
            }

            // base.Validate is evaluated on every call, even when result is already false.
            return base.Validate() && result;
        }

        private async Task GetTabData()
        {
            InitialiseVesselLookup();

            // Replaces the current cancellation token with a new one for this load.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Rules are awaited before the dropdown data; GetDropdownData then swaps the current
            // token for its own.
            await GetVRulesList(token);
            await GetDropdownData();

            // Validations are registered only after all data has loaded, so selections made during
            // loading are not validated until then.
            CreateValidations();
        }


        /// <summary>
        /// Each rule returns an empty string to mean valid; the vessel rule applies only while the
        /// lookup is visible, that is, when no vessel id was supplied.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => SelectedClassification,
                () => SelectedClassification == null ? "Classification cannot be blank." : string.Empty);

            AddPropertyValidation(() => SelectedSeverity,
                () => SelectedSeverity == null ? "Potential severity cannot be blank." : string.Empty);

            AddPropertyValidation(() => SelectedVessel,
                () => _isVesselLookupVisible && SelectedVessel == null ? "Vessel cannot be blank." : string.Empty);

            AddPropertyValidation(() => HasWorkStopped,
            () =>
            {
                if (HasWorkStopped == null)
                    return "Please select whether work stopped or not.";
                return string.Empty;
            });
        }


        private void InitialiseVesselLookup()
        {
            // Created once per instance; later refreshes reuse the existing lookup.
            if (_isVesselLookupVisible && VesselLookup == null)
            {
                VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, SelectedVesselChanged, true);
            }
        }

        private void SelectedVesselChanged(BaseScrollItem<VesselLookupWrapper> vessel)
        {
            // Example: a vessel whose ManagementEndDate was yesterday, or whose
            // ManagementStartDate is tomorrow, matches this expression; a null vessel or entity
            // does not.
            _vesselInManagement = vessel != null && vessel.Entity != null &&
                                    ((vessel.Entity.ManagementEndDate != null && vessel.Entity.ManagementEndDate < DateTime.Now) ||
                                    vessel.Entity.ManagementStartDate > DateTime.Now);
                                                            
            // A match means the vessel is outside its management period: the flag is cleared and
            // the user is alerted, but the vessel is still assigned below.
            if (_vesselInManagement)
            {
                _vesselInManagement = false;
                VMService.DialogService.Alert("To add Hazocc report, vessel management should be full management or technical management, and in active state.");
            }
            else
            {
                _vesselInManagement = true;
            }

            SelectedVessel = vessel;
        }        

        private void SetVesselId()
        {

            // A null selection or entity leaves the previous _vesselId and the report's vessel
            // untouched.
            if (_selectedVessel != null && _selectedVessel.Entity != null)
            {
                _vesselId = _selectedVessel.Entity.VesselId;

                if (_report != null)
                {
                    _report.VesselId = _vesselId;
                    _report.SelectedVessel = _selectedVessel.Entity;
                }
            }
        }

        private void OnSelectedVesselChanged()
        {
            SetVesselId();

            if (RaiseSelectedVesselChanged != null)
            {
                RaiseSelectedVesselChanged();
            }
        }

        private async Task GetDropdownData()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // The three requests run in parallel on one token; each catches only its own
            // OperationCanceledException, so WhenAll completes normally on cancellation but other
            // exceptions propagate.
            await Task.WhenAll(
                GetClassificationTypes(token),
                GetSeverityTypes(token),                                                
                GetVesselHeaderDetail(token));

            // Runs only after the classifications request has finished, because it reads the
            // loaded list.
            SetDefaultClassification();
        }

        private async Task GetClassificationTypes(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                // Without a report or a report type id no request is made and ClassificationTypes
                // keeps its earlier value.
                if (_report != null && !string.IsNullOrWhiteSpace(_report.ReportTypeId))
                {
                    var request = new HazoccClassificationsRequest { ReportTypeId = _report.ReportTypeId };
                    ClassificationTypes = await VMService.DataService.VesselHazoccService.GetHazoccClassifications(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        private void SetDefaultClassification()
        {            
            if (ClassificationTypes != null && ClassificationTypes.Any())
            {
                //Set accidental by default.
                _selectedClassification = ClassificationTypes.FirstOrDefault(type => type.Identifier == EnumsHelper.GetKeyValue(HazOccClassCodes.Accidental));
                RaisePropertyChanged(() => SelectedClassification);
                OnSelectedClassificationChanged();
            }
        }

        private async Task GetSeverityTypes(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                SeverityTypes = await VMService.DataService.VesselHazoccService.GetIncidentSeverityLookups(true, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // The default is applied only when a LowRisk entry exists; otherwise any earlier
            // selection stays.
            if (_severityTypes != null && _severityTypes.Any(severity => severity.Identifier == EnumsHelper.GetKeyValue(HazOccReportSeverity.LowRisk)))
            {
                // Bypasses the setter, so OnSelectedSeverityChanged does not run; the report
                // entity's SeverityId is set directly below instead.
                _selectedSeverity = _severityTypes.FirstOrDefault(severity => severity.Identifier == EnumsHelper.GetKeyValue(HazOccReportSeverity.LowRisk));
                RaisePropertyChanged(() => SelectedSeverity);

                if (_report != null && _selectedSeverity != null)
                {
                    Report.Entity.SeverityId = _selectedSeverity.Identifier;
                }
            }
        }
        
        private async Task GetVesselHeaderDetail(CancellationToken token)
        {
            AddIsBusy();

            VesselPreview vesselDetail = null;

            try
            {
                // Without a vessel id, for example before a vessel is picked, no request is made
                // and the management flag keeps its previous value.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselDetail = await VMService.DataService.SSMarineAPI.GetVesselHeaderDetail(_vesselId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (vesselDetail != null)
            {
                // Same date test as SelectedVesselChanged, applied to the header's start and end
                // dates, but without an alert.
                _vesselInManagement = (vesselDetail.MangagementEnd != null && vesselDetail.MangagementEnd < DateTime.Now) ||
                                vesselDetail.MangagementStart > DateTime.Now;

                if (_vesselInManagement)
                {
                    _vesselInManagement = false;
                }
                else
                {
                    _vesselInManagement = true;
                }
            }
        }

        private void OnSelectedClassificationChanged()
        {
            if (_selectedClassification != null)
            {
                // A null classification leaves the previous description and the report's
                // classification in place.
                ClassificationDescription = _selectedClassification.LongDescription;

                if (_report != null)
                {
                    Report.Entity.ClassificationId = _selectedClassification.Identifier;
                }
            }
        }

        private void OnSelectedSeverityChanged()
        {
            if (_report != null && _selectedSeverity != null)
            {
                // Writes the report's SeverityId rather than the entity's, unlike the default set
                // in GetSeverityTypes.
                Report.SeverityId = _selectedSeverity.Identifier;
            }
        }

        public async Task GetVRulesList(CancellationToken token)
        {
            // Starts as an empty list, so a cancelled request leaves result non-null but empty,
            // which skips the assignment below.
            List<IncManVRulesResponse> result = new List<IncManVRulesResponse>();

            AddIsBusy();

            try
            {
                result = await VMService.DataService.SSMarineAPI.GetVRulesList(token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (result != null && result.Any())
            {
                // Each response is wrapped in a view model whose IsChecked flag Validate and
                // SetSave read; a null or empty result keeps the previous list.
                VRulesList = new SpecialisedObservableCollection<IncManVRulesResponseViewModel>(result.Select(x => new IncManVRulesResponseViewModel(x, NavigationContext)));
            }
        }

        /// <summary>
        /// The report only receives the work-stopped answer and the ticked rule ids when this
        /// method is called.
        /// </summary>
        public void SetSave()
        {
            if (_report != null)
            {
                _report.HasWorkStopped = HasWorkStopped;

                if (VRulesList != null && VRulesList.Any())
                {
                    _report.Entity.VrzIds = new List<string>();
                    // Only checked rules are kept: for example, three rules with the second ticked
                    // give a list of one id, and with none ticked the list is empty.
                    _report.Entity.VrzIds = VRulesList.Where(x => x.IsChecked).Select(x => x.VrzId).ToList();
                }
            }
        }

        public override void Cleanup()
        {
            // Fields are nulled directly, so no property-change notifications are raised during
            // cleanup.
            if (_vesselLookup != null)
            {
                _vesselLookup.Cleanup();
                _vesselLookup = null;
            }

            if (_selectedVessel != null)
            {
                _selectedVessel.Cleanup();
                _selectedVessel = null;
            }

            if (_classificationTypes != null)
            {
                _classificationTypes.Clear();
                _classificationTypes = null;
            }

            if (_severityTypes != null)
            {
                _severityTypes.Clear();
                _severityTypes = null;
            }

            if (_report != null)
            {
                _report.Cleanup();
                _report = null;
            }

            if (_vRulesList != null)
            {
                _vRulesList.Cleanup();
                _vRulesList = null;
            }
            
            _selectedSeverity = null;
            _selectedClassification = null;

            // Base cleanup runs last, after this tab's own objects are released.
            base.Cleanup();
        }
    }
}
