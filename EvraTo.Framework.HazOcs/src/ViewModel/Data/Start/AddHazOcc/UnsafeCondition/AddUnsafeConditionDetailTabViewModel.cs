/*
 * Drives the details tab for adding an unsafe-condition hazardous occurrence report: it loads
 * rule, classification, severity and vessel data into dropdowns, defaults their selections and
 * copies the chosen values into the shared report view model. Refresh receives the report, stamps
 * its report type and starts GetTabData, which loads the rules list, then loads the dropdown data
 * concurrently, and only then registers the field validations. Selection setters push each change
 * straight into the report, so the report and this tab share state. SetSave must be called before
 * saving to copy the work-stopped answer and the checked rule ids, and Validate gates the tab on
 * both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.HazardousOccurrences;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.Model.Marine.HazOcc;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.HazOcc;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using VesselPreview = EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview;

namespace EvraTo.Framework.HazOcs.ViewModel.Data.Start.AddHazOcc.UnsafeCondition
{
	public class AddUnsafeConditionDetailTabViewModel : TabItemViewModel
	{

		/// <summary>
		/// Invoked after SelectedVessel actually changes and the report's vessel id has been
		/// updated, so subscribers see the new id.
		/// </summary>
		public Action RaiseSelectedVesselChanged;

		#region Properties
		string _vesselId;
		string _parentId;
		/// <summary>
		/// Set by both SelectedVesselChanged and GetVesselHeaderDetail using the same rule: false
		/// when management has ended before now or starts after now.
		/// </summary>
		bool _vesselInManagement;

		#region Vessel

		CommonVesselLookupControlViewModel _vesselLookup;
		public CommonVesselLookupControlViewModel VesselLookup { get { return _vesselLookup; } set { Set(() => VesselLookup, ref _vesselLookup, value); } }

		BaseScrollItem<VesselLookupWrapper> _selectedVessel;
		public BaseScrollItem<VesselLookupWrapper> SelectedVessel
		{
			get { return _selectedVessel; }
			set 
			{ 
				// Set returns false when the value is unchanged, so reselecting the same vessel
				// neither recopies the id nor raises RaiseSelectedVesselChanged.
				if (Set(() => SelectedVessel, ref _selectedVessel, value))
				{
                    OnSelectedVesselChanged();
                }
			}
		}

        bool _isVesselLookupVisible;
        public bool IsVesselLookupVisible { get { return _isVesselLookupVisible; } set { Set(() => IsVesselLookupVisible, ref _isVesselLookupVisible, value); } }
        #endregion

        List<IncidentClassifications> _classificationTypes;
        public List<IncidentClassifications> ClassificationTypes { get { return _classificationTypes; } set { Set(() => ClassificationTypes, ref _classificationTypes, value); } }

        IncidentClassifications _selectedClassification;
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

        string _classificationDescription;
        public string ClassificationDescription { get { return _classificationDescription; } set { Set(() => ClassificationDescription, ref _classificationDescription, value); } }

        List<Lookup> _severityTypes;
        public List<Lookup> SeverityTypes { get { return _severityTypes; } set { Set(() => SeverityTypes, ref _severityTypes, value); } }

        Lookup _selectedSeverity;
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

        IncidentLightViewModel _report;
        public IncidentLightViewModel Report { get { return _report; } set { Set(() => Report, ref _report, value); } }

		SpecialisedObservableCollection<IncManVRulesResponseViewModel> _vRulesList;
		public SpecialisedObservableCollection<IncManVRulesResponseViewModel> VRulesList { get { return _vRulesList; } set { Set(() => VRulesList, ref _vRulesList, value); } }

        string _vRuleHeader;
        public string VRuleHeader { get { return _vRuleHeader; } set { Set(() => VRuleHeader, ref _vRuleHeader, value); } }

        private bool? _hasWorkStopped;
        public bool? HasWorkStopped
        {
            get { return _hasWorkStopped; }
            set { Set(() => HasWorkStopped, ref _hasWorkStopped, value); }
        }

        bool _workStoppedYes;
        /// <summary>
        /// Yes and No act as a radio pair feeding one nullable answer: checking Yes sets
        /// HasWorkStopped to true, checking No sets it to false; it stays null until either is
        /// touched, which the validation rejects.
        /// </summary>
        public bool WorkStoppedYes { get { return _workStoppedYes; } set { if (Set(() => WorkStoppedYes, ref _workStoppedYes, value)) HasWorkStopped = value; } }

        bool _workStoppedNo;
        public bool WorkStoppedNo { get { return _workStoppedNo; } set { if (Set(() => WorkStoppedNo, ref _workStoppedNo, value)) HasWorkStopped = !value; } }
        #endregion

        #region Constructor
        /// <summary>
        /// The vessel lookup is only shown when no vessel id is passed in; otherwise the given id
        /// is used for the header lookup.
        /// </summary>
        public AddUnsafeConditionDetailTabViewModel(INavigationContext navigationContext, string vesselId) : base(navigationContext, "DETAILS",true, true)
		{
            _vesselId = vesselId;
            IsVesselLookupVisible = string.IsNullOrWhiteSpace(_vesselId);

            // Assigned to the backing field, so no change notification is raised during
            // construction; the header text is reused in the rules validation message.
            _vRuleHeader = VMService.ModuleService.GlobalSettings.VRuleHeader;
        }

        /// <summary>
        /// Parameterless constructor for the designer, using a design-time navigation context.
        /// </summary>
        public AddUnsafeConditionDetailTabViewModel() : base(Framework.Common.Services.Default.NavigationContext.DesignContext(), "DETAILS", true)
        {
            if (IsInDesignMode)
            {
            }
        }
		#endregion

		public override void Refresh(object parameter)
		{
            Report = parameter as IncidentLightViewModel;
            if (Report != null)
            {
                // Fixed before any loading starts because GetClassificationTypes only queries
                // classifications when the report has a non-blank ReportTypeId.
                Report.Entity.ReportTypeId = "INCMAN000020";
            }

            // Started without awaiting, so Refresh returns before the lists arrive; the busy
            // counter covers the loading time.
            _ = GetTabData();
        }

        public override bool Validate()
        {
            var valid = true;
            if (_report != null)
            {
                valid = _report.Validate();
            }

            // A null list means no rules were loaded, so the check is skipped; a loaded list with
            // nothing checked fails validation and shows an error alert.
            if (VRulesList != null && !VRulesList.Any(x=>x.IsChecked))
            {
                valid = false;
                VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Error, $"Atleast one {VRuleHeader} should be selected");
            }

            // base.Validate() is still evaluated when valid is already false, so its own property
            // validations run every time.
            return base.Validate() && valid;
        }

        #region Methods
        async Task GetTabData()
        {
            InitialiseVesselLookup();

            // Cancels any earlier load before starting a new one, so a second Refresh does not
            // race the first.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // The rules list is awaited before the dropdowns; GetDropdownData then replaces this
            // token with a fresh one of its own.
            await GetVRulesList(token);
            await GetDropdownData();

            // Validations are registered only after the data has loaded, so they are not added
            // while the lists are still empty.
            CreateValidations();
        }

        void CreateValidations()
        {
            AddPropertyValidation(() => SelectedClassification, () => SelectedClassification == null ? "Classification cannot be blank." : string.Empty);
            AddPropertyValidation(() => SelectedSeverity, () => SelectedSeverity == null ? "Potential severity cannot be blank." : string.Empty);
            // The vessel is required only when the lookup is shown; with a vessel id passed in, a
            // null SelectedVessel passes.
            AddPropertyValidation(() => SelectedVessel, () => _isVesselLookupVisible && SelectedVessel == null ? "Vessel cannot be blank." : string.Empty);

            AddPropertyValidation(() => HasWorkStopped, () =>
            {
                if (!HasWorkStopped.HasValue)
                {
                    return "Please select whether work stopped or not.";
                }
                else
                {
                    return "";
                }
            });
        }

        void InitialiseVesselLookup()
		{
            // Creates the lookup once; later refreshes reuse it, and none is created when a vessel
            // id was supplied.
            if (IsVesselLookupVisible && _vesselLookup == null)
            {
                VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, SelectedVesselChanged, true);
            }
        }

        void SelectedVesselChanged(BaseScrollItem<VesselLookupWrapper> vessel)
        {
            // A missing end date counts as open-ended. For example, an end date of yesterday, or a
            // start date of tomorrow, clears the flag and shows the alert, yet the vessel is still
            // assigned below.
            if (vessel != null && vessel.Entity != null &&
                ((vessel.Entity.ManagementEndDate.HasValue && vessel.Entity.ManagementEndDate < DateTime.Now) ||
                (vessel.Entity.ManagementStartDate > DateTime.Now)
                ))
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

        void SetVesselId()
        {
            // Only a selection with an entity updates the id; clearing the selection leaves the
            // previous _vesselId and report values in place.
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

        void OnSelectedVesselChanged()
        {
            SetVesselId();
            RaiseSelectedVesselChanged?.Invoke();
        }


        async Task GetDropdownData()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // The three loads run concurrently and share one token; the default classification is
            // picked only after all finish, because it needs ClassificationTypes.
            await Task.WhenAll(GetClassificationTypes(token), GetSeverityTypes(token), GetVesselHeaderDetail(token));

            SetDefaultClassification();
        }


        async Task GetClassificationTypes(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                if (_report != null && !string.IsNullOrWhiteSpace(_report.ReportTypeId))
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
                RemoveIsBusy();
            }
        }

        void SetDefaultClassification()
        {
            if (ClassificationTypes != null && ClassificationTypes.Any())
            {
                // Writes the backing field to pick the unsafe classification, then raises the
                // change and runs the handler by hand, so the description and report are updated
                // even if the same item was already selected. With no match the selection becomes
                // null and the handler does nothing.
                _selectedClassification = ClassificationTypes.FirstOrDefault(type => type.Identifier == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(HazOccClassCodes.Unsafe));
                RaisePropertyChanged(() => SelectedClassification);
                OnSelectedClassificationChanged();
            }
        }

        async Task GetSeverityTypes(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                SeverityTypes = await VMService.DataService.VesselHazoccService.GetIncidentSeverityLookups(true, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The unsafe severity is preselected only if the loaded list contains it; otherwise
            // the current selection is kept.
            if (_severityTypes != null && _severityTypes.Any(severity => severity.Identifier == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(HazOccReportSeverity.Unsafe)))
            {
                _selectedSeverity = _severityTypes.FirstOrDefault(severity => severity.Identifier == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(HazOccReportSeverity.Unsafe));
                RaisePropertyChanged(() => SelectedSeverity);

                if (_report != null && _selectedSeverity != null)
                {
                    // Sets the id on Report.Entity, whereas a user change through
                    // OnSelectedSeverityChanged sets Report.SeverityId.
                    Report.Entity.SeverityId = _selectedSeverity.Identifier;
                }
            }
        }

        async Task GetVesselHeaderDetail(CancellationToken token)
        {
            AddIsBusy();

            VesselPreview vesselDetail = null;

            try
            {
                // No request is made until a vessel id is known, either from the constructor or
                // from a vessel selection that ran before this load.
                if(!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselDetail = await VMService.DataService.SSMarineAPI.GetVesselHeaderDetail(_vesselId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Applies the same management window rule as SelectedVesselChanged, but without an
            // alert.
            if (vesselDetail != null)
            {
                if((vesselDetail.MangagementEnd.HasValue && vesselDetail.MangagementEnd < DateTime.Now) ||
                (vesselDetail.MangagementStart > DateTime.Now))
                {
                    _vesselInManagement = false;
                }
                else
                {
                    _vesselInManagement = true;
                }
            }
        }

        void OnSelectedClassificationChanged()
        {
            if (_selectedClassification != null)
            {
                // The description is only refreshed for a non-null classification, so clearing the
                // selection keeps the last description shown.
                ClassificationDescription = _selectedClassification.LongDescription;
                if (_report != null)
                {
                    Report.Entity.ClassificationId = _selectedClassification.Identifier;
                }
            }
        }

        void OnSelectedSeverityChanged()
        {
            if (_report != null && _selectedSeverity != null)
            {
                Report.SeverityId = _selectedSeverity.Identifier;
            }
        }

		public async Task GetVRulesList(CancellationToken token)
		{
			// Starts as an empty list so a cancelled request falls through to the check below
			// without replacing VRulesList.
			List<IncManVRulesResponse> result = new List<IncManVRulesResponse>();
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

			// An empty or null result keeps the previously loaded list, so earlier checked states
			// survive a reload that returns nothing.
			if (result != null && result.Any())
			{
				// Each response is wrapped in its own view model that carries the IsChecked state
				// used by Validate and SetSave.
				VRulesList = new SpecialisedObservableCollection<IncManVRulesResponseViewModel>(result.Select(x => new IncManVRulesResponseViewModel(x, NavigationContext)));

			}
		}

        public void SetSave()
        {
            if (_report != null)
            {
                _report.HasWorkStopped = HasWorkStopped;

                // When no rules were loaded the report's existing VrzIds are left untouched;
                // otherwise they become only the ids of the checked rules.
                if (VRulesList != null && VRulesList.Any())
                {
                    _report.Entity.VrzIds = new List<string>();
                    _report.Entity.VrzIds = VRulesList.Where(x => x.IsChecked).Select(x => x.VrzId).ToList();
                }
                    
            }
        }

        #endregion

        public override void Cleanup()
        {
            // Backing fields are cleared directly, so no property change notifications are raised
            // while tearing down; child view models are cleaned before their references are
            // dropped.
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

            base.Cleanup();
        }
    }
}
