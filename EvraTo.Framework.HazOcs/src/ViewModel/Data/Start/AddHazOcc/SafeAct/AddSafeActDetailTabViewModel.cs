/*
 * Holds the details tab for adding a hazardous occurrence report: the vessel, the classification
 * and the checked rules. Refresh takes the report, sets its entity report type, and starts
 * GetTabData without awaiting it. GetTabData creates the vessel lookup if needed, loads the rules
 * list, then loads the classifications and the vessel header together, picks a default
 * classification and registers validations. Picking a vessel or a classification copies the choice
 * into the report. Validate needs at least one checked rule, and SetSave copies the checked rule
 * ids into the report entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model.Marine.HazOcc;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Module.ViewModel.HazOcc;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.DataServices.Shared.Contracts.HazardousOccurrences;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Contracts.Vessel;

namespace EvraTo.Framework.HazOcs.ViewModel.Data.Start.AddHazOcc.SafeAct
{
    /// <summary>
    /// The base constructor gets the tab title "DETAILS" and two flags; the design-time constructor
    /// passes only the first flag.
    /// </summary>
    public class AddSafeActDetailTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Called after a changed vessel has been copied into the report, so listeners see the new
        /// vessel id; a null value means nobody is told.
        /// </summary>
        public Action RaiseSelectedVesselChanged;
        private string _reportTypeId;
        private string _vesselId;
        private string _parentId;
        private bool _vesselInManagement;
        #region Properties

        private CommonVesselLookupControlViewModel _vesselLookup;
        public CommonVesselLookupControlViewModel VesselLookup
        {
            get { return _vesselLookup; }
            set { Set(() => VesselLookup, ref _vesselLookup, value); }
        }

        private BaseScrollItem<VesselLookupWrapper> _selectedVessel;
        public BaseScrollItem<VesselLookupWrapper> SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                    OnSelectedVesselChanged();
                }
            }
        }

        private bool _isVesselLookupVisible;
        public bool IsVesselLookupVisible
        {
            get { return _isVesselLookupVisible; }
            set { Set(() => IsVesselLookupVisible, ref _isVesselLookupVisible, value); }
        }

        private List<IncidentClassifications>? _classificationTypes;
        public List<IncidentClassifications>? ClassificationTypes
        {
            get { return _classificationTypes; }
            set { Set(() => ClassificationTypes, ref _classificationTypes, value); }
        }

        private IncidentClassifications? _selectedClassification;
        public IncidentClassifications? SelectedClassification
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

        private string? _classificationDescription;
        public string? ClassificationDescription
        {
            get { return _classificationDescription; }
            set { Set(() => ClassificationDescription, ref _classificationDescription, value); }
        }

        private IncidentLightViewModel? _report;
        public IncidentLightViewModel? Report
        {
            get { return _report; }
            set { Set(() => Report, ref _report, value); }
        }

        private SpecialisedObservableCollection<IncManVRulesResponseViewModel>? _vRulesList;
        /// <summary>
        ///  VRulesList
        /// </summary>
        public SpecialisedObservableCollection<IncManVRulesResponseViewModel>? VRulesList
        {
            get
            {
                return _vRulesList;
            }
            set
            {
                Set(() => VRulesList, ref _vRulesList, value);
            }
        }

        private string _vRuleHeader;
        public string VRuleHeader
        {
            get
            {
                return _vRuleHeader;
            }
            set
            {
                Set(() => VRuleHeader, ref _vRuleHeader, value);
            }
        }
        #endregion

        /// <summary>
        /// A non-blank vesselId hides the lookup and fixes the vessel; a blank one shows the
        /// lookup, and the user must then pick a vessel.
        /// </summary>
        public AddSafeActDetailTabViewModel(INavigationContext navigationContext, string vesselId) : base(navigationContext, "DETAILS", true, true)
        {
            _vesselId = vesselId;
            // This flag decides three things later: whether InitialiseVesselLookup builds the
            // lookup, whether the vessel validation can fail, and nothing else in this class.
            IsVesselLookupVisible = string.IsNullOrWhiteSpace(_vesselId);
            // Read once here and used as the rule name in the warning from Validate.
            _vRuleHeader = this.VMService.ModuleService.GlobalSettings.VRuleHeader;
        }

        #region Design mode constructor
        /// <summary>
        /// Uses the design navigation context, leaves the vessel id null and loads no data.
        /// </summary>
        public AddSafeActDetailTabViewModel() : base(NavigationContext.DesignContext(), "DETAILS", true)
        {
            if (this.IsInDesignMode)
            {
            }
        }
        #endregion

        #region TabData operations
        public override void Refresh(object parameter)
        {
            // A parameter of any other type makes Report null; the later loads then skip the
            // report-dependent steps.
            Report = parameter as IncidentLightViewModel;

            if (Report != null)
            {
                 //Default report type hazoc
                 Report.Entity.ReportTypeId = "INCMAN000024";
            }
            // The discard means Refresh returns before the lookup, rules, classifications and
            // validations are ready.
            _ =  GetTabData();
        }

        public override bool Validate()
        {
            var valid = true;

            // The report's own validation result is kept, but the rule check below still runs, so
            // its warning can appear as well.
            if (_report != null)
            {
                valid = _report.Validate();
            }
            if (VRulesList != null)
            {
                // For example, three rules with none checked make the tab invalid and show the
                // warning; a null VRulesList skips this check entirely.
                if (!VRulesList.Any(x => x.IsChecked))
                {
                    valid = false;
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, string.Format("Atleast one {0} should be selected", VRuleHeader));
                }
            }

            // base.Validate is on the left of && and so always runs, which keeps property
            // validation messages current even when valid is already false.
            return base.Validate() && valid;
        }

        async Task GetTabData()
        {
            InitialiseVesselLookup();

            // A fresh token is made for the rules load; GetDropdownData makes its own token again
            // before its requests.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // The rules load finishes before the dropdown loads start, so these two steps run one
            // after the other, not together.
            await GetVRulesList(token);
            await GetDropdownData();
            // Validations are registered only after the data has loaded, so a blank default
            // classification is flagged at that point.
            CreateValidations();
        }

        private void CreateValidations()
        {
            AddPropertyValidation(() => SelectedClassification, () => SelectedClassification == null ? "Classification cannot be blank." : string.Empty);

            // Example: when a vessel id came in, the lookup is hidden and this rule returns an
            // empty message even if SelectedVessel is null.
            AddPropertyValidation(() => SelectedVessel, () => _isVesselLookupVisible && SelectedVessel == null ? "Vessel cannot be blank." : string.Empty);
        }
        #endregion

        private void InitialiseVesselLookup()
        {
            // The lookup is built once and reused on later refreshes; SelectedVesselChanged is its
            // selection callback.
            if (_isVesselLookupVisible && _vesselLookup == null)
            {
                VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, SelectedVesselChanged, true);
            }
        }

        /// <summary>
        /// A vessel counts as out of management if its end date is already past or its start date
        /// is still ahead. For example, an end date of yesterday shows the alert, and two null
        /// dates count as in management.
        /// </summary>
        private void SelectedVesselChanged(BaseScrollItem<VesselLookupWrapper> vessel)
        {
            //Vessel should be in management to add hazoc reports
            if (vessel != null && vessel.Entity != null &&
                 ((vessel.Entity.ManagementEndDate != null && vessel.Entity.ManagementEndDate.Value < DateTime.Now) ||
                  (vessel.Entity.ManagementStartDate != null && vessel.Entity.ManagementStartDate.Value > DateTime.Now)))
            {
                _vesselInManagement = false;
                VMService.DialogService.Alert("To add Hazocc report, vessel management should be full management or technical management, and in active state.");
            }
            else
            {
                _vesselInManagement = true;
            }

            // The vessel is assigned in both branches; the setter runs OnSelectedVesselChanged
            // only when Set reports a change.
            SelectedVessel = vessel;
        }

        private void SetVesselId()
        {
            // A null vessel or entity leaves the previous _vesselId and the report untouched.
            if (_selectedVessel != null && _selectedVessel.Entity != null)
            {
                // Keeping the id here lets a later GetVesselHeaderDetail request use the vessel
                // picked in the lookup.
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

        #region Private methods

        async Task GetDropdownData()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // Both requests share one token and run at the same time; the default classification
            // waits until both have ended, including cancelled ones.
            await Task.WhenAll(
                new Task[]
                {
                    GetClassificationTypes(token),
                    GetVesselHeaderDetail(token),
                });

            SetDefaultClassification();
        }

        async Task GetClassificationTypes(CancellationToken token)
        {
            this.AddIsBusy();
            try
            {
                // With no report or a blank report type, nothing is requested and
                // ClassificationTypes keeps its earlier value, which may be null.
                if(_report != null && !string.IsNullOrWhiteSpace(_report.ReportTypeId))
                {
                    var request = new HazoccClassificationsRequest() 
                    { 
                        ReportTypeId = _report.ReportTypeId
                    };

                    ClassificationTypes = await VMService.DataService.VesselHazoccService.GetHazoccClassifications(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        async Task GetVesselHeaderDetail(CancellationToken token)
        {
            this.AddIsBusy();
            // Stays null when the id is blank or the request is cancelled, so the management flag
            // below is then left as it was.
            VesselPreview? vesselDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselDetail =  await VMService.DataService.SSMarineAPI.GetVesselHeaderDetail(_vesselId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            //Vessel should be in management to add hazoc reports
            if (vesselDetail != null)
            {
                // Uses the same past-end or future-start rule as SelectedVesselChanged, but shows
                // no alert.
                if ((vesselDetail.MangagementEnd != null && vesselDetail.MangagementEnd < DateTime.Now) ||
                    (vesselDetail.MangagementStart != null && vesselDetail.MangagementStart > DateTime.Now))
                {
                    _vesselInManagement = false;
                }
                else
                {
                    _vesselInManagement = true;
                }
            }
        }

        private void SetDefaultClassification()
        {
            if (ClassificationTypes != null && ClassificationTypes.Any())
            {
                // The field is written directly and the notify and handler calls are made by hand,
                // so they run even when the value is unchanged, where the setter's Set would skip
                // them. If no item matches, the result is null and the handler does nothing.
                _selectedClassification = ClassificationTypes.FirstOrDefault(type => type.Identifier == HazOccClassCodes.UNDETERMINED.GetKeyValue());
                RaisePropertyChanged(() => SelectedClassification);
                OnSelectedClassificationChanged();
            }
        }

        private void OnSelectedClassificationChanged()
        {
            // A null classification leaves the description and the report's ClassificationId as
            // they were.
            if (_selectedClassification != null)
            {
                ClassificationDescription = _selectedClassification.LongDescription;

                if (_report != null)
                {
                    // Report and _report refer to the same field, so the null check above covers
                    // this write.
                    Report.Entity.ClassificationId = _selectedClassification.Identifier;
                }
            }
        }
        #endregion
        /// <summary>
        ///Get VRules List
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public async Task GetVRulesList(CancellationToken token)
        {
            // Starts as an empty list, so a cancelled request leaves it empty and VRulesList is
            // not replaced.
            var result = new List<IncManVRulesResponse>();
            AddIsBusy();
            try
            {
                result = await VMService.DataService.SSMarineAPI.GetVRulesList(token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A null or empty response keeps the earlier VRulesList, which may be null; in that
            // case Validate does not check rules.
            if (result != null && result.Any())
            {
                // Each response is wrapped in a view model that carries the IsChecked state bound
                // to the UI.
                this.VRulesList = new SpecialisedObservableCollection<IncManVRulesResponseViewModel>(result.Select(x => new IncManVRulesResponseViewModel(x, NavigationContext)));
            }
        }
        /// <summary>
        /// Call before saving. It replaces VrzIds with the ids of the checked rules only; for
        /// example, rules A, B and C with only B checked give a list holding B. With no rules
        /// loaded, VrzIds is left unchanged.
        /// </summary>
        public void SetSave()
        {
            if (_report != null)
            {
                if (VRulesList != null && VRulesList.Any())
                {
                    _report.Entity.VrzIds = new List<string>();
                    _report.Entity.VrzIds = VRulesList.Where(x => x.IsChecked).Select(x => x.VrzId).ToList();
                }
            }
        }
        #region Cleanup

        public override void Cleanup()
        {
            // Fields are cleared directly rather than through the properties, so no change
            // notifications fire and OnSelectedVesselChanged is not run during teardown.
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
                // The list is emptied before the reference is dropped, so any other holder of the
                // same list also sees it empty.
                _classificationTypes.Clear();
                _classificationTypes = null;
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

            _selectedClassification = null;

            // The base cleanup runs last, after this class has released the children it owns.
            base.Cleanup();
        }

        #endregion
    }
}
