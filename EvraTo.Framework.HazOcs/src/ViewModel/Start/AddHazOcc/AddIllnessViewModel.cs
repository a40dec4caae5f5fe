/*
 * Collects an illness report for a vessel and saves it through an IllnessReportViewModel.
 * RefreshAsync reads the vessel and parent ids from a dictionary, creates the report once, and
 * then loads the report types, injury codes, severities and vessel header in parallel. The vessel
 * header dates set the report's in-management flag. Choosing a reported type copies its ImdId into
 * the report and loads the matching classifications. Save is enabled only when the report is dirty
 * and the vessel is under management. When the report raises SaveExecuted, its ImrId is sent to
 * the parent and the view closes.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;

using GalaSoft.MvvmLight.Command;

using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Custom.HazardousOccurrences;

using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Contracts.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts.Common;

using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences;
using VesselPreview = EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.AddHazOcc
{
    /// <summary>
    /// Lets the user record an illness report.
    /// </summary>
    public class AddIllnessViewModel : BaseNavigationViewModel
    {

        private string _reportTypeId;
        /// <summary>
        /// Taken from the "VesselId" entry; when it is blank the user must pick a vessel, so the
        /// vessel lookup is shown.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Prefix of the Messenger token sent after a successful save.
        /// </summary>
        private string _parentId;

        /// <summary>
        /// True when no vessel id was passed in, and InitialiseReport then leaves the report's
        /// vessel unset.
        /// </summary>
        private bool _isVesselLookupVisible;

        private List<IncidentType> _reportTypes;
        private List<IncidentClassifications> _classificationTypes;
        private List<Lookup> _injuryTypeLookup;

        private IllnessReportViewModel _report;

        private List<Lookup> _severityTypes;
        private IncidentType _selectedReportedType;

        /// <summary>
        /// Fixed at construction time and truncated to whole seconds, so the upper bound for a date
        /// of birth does not advance while the view is open.
        /// </summary>
        private DateTime _maxDateOfBirth = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);

        private RelayCommand _saveCommand;

        public bool IsVesselLookupVisible
        {
            get { return _isVesselLookupVisible; }
            set { Set(() => IsVesselLookupVisible, ref _isVesselLookupVisible, value); }
        }

        public List<IncidentType> ReportTypes
        {
            get { return _reportTypes; }
            set { Set(() => ReportTypes, ref _reportTypes, value); }
        }

        public List<IncidentClassifications> ClassificationTypes
        {
            get { return _classificationTypes; }
            set { Set(() => ClassificationTypes, ref _classificationTypes, value); }
        }

        public List<Lookup> InjuryTypeLookup
        {
            get { return _injuryTypeLookup; }
            set { Set(() => InjuryTypeLookup, ref _injuryTypeLookup, value); }
        }

        public IllnessReportViewModel Report
        {
            get { return _report; }
            set { Set(() => Report, ref _report, value); }
        }

        public List<Lookup> SeverityTypes
        {
            get { return _severityTypes; }
            set { Set(() => SeverityTypes, ref _severityTypes, value); }
        }

        public DateTime MaxDateOfBirth
        {
            get
            {
                return _maxDateOfBirth;
            }
        }
        public IncidentType SelectedReportedType
        {
            get { return _selectedReportedType; }
            set
            {
                // Set returns true only when the value actually changes, so selecting the same
                // type again does not reload classifications.
                if (Set(() => SelectedReportedType, ref _selectedReportedType, value))
                {
                    OnSelectedReportedTypeChanged();
                }
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                // CanSave is re-evaluated whenever any report property changes, through
                // ReportPropertyChanged.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        public AddIllnessViewModel() : base("Add Illness Report", "Add Illness Report",null)
        {
            if (IsInDesignMode)
            {
                // The design-time report is marked NotInCrewList and uses a design navigation
                // context.
                Report = new IllnessReportViewModel(new IllnessReport { NotInCrewList = true }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
            }
        }
       
        /// <summary>
        /// Manages the refresh of the data.
        /// </summary>
        /// <param name="parameter">The optional parameter used to navigate.</param>
        public override async Task RefreshAsync(object parameter)
        {
            // Must run first, because InitialiseReport reads the vessel id and the lookup
            // visibility set here.
            ExtractParameters(parameter);

            // Creates the report only when none exists, so a repeat refresh keeps what the user
            // has entered.
            InitialiseReport();

            await GetDropdownData();
        }

        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        public override bool Validate()
        {
            var reportValid = true;
            if (_report != null)
            {
                reportValid = _report.Validate();
            }
            
            // Uses & rather than && so both validations run even when the report is invalid.
            return base.Validate() & reportValid;
        }

        private void InitialiseReport()
        {
            if (_report == null)
            {
                //Initialise Report
                Report = new IllnessReportViewModel(NavigationContext);
                if(Report != null)
                {
                    if (Report.Entity != null)
                    {
                        // When a vessel id was supplied, it is stamped on both the entity and the
                        // crew lookup, so crew can be chosen only from that vessel.
                        if (!_isVesselLookupVisible)
                        {
                            Report.Entity.VesselId = _vesselId;
                            if(Report.CrewLookup != null)
                            {
                                Report.CrewLookup.VesselId = _vesselId;
                            }
                        }
                    }
                }
                // Both handlers are detached in Cleanup before the report is cleaned up.
                Report.SaveExecuted += SaveExecuted;
                Report.PropertyChanged += ReportPropertyChanged;
            }
        }

        private void ReportPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any report change, such as IsDirty turning true, re-evaluates whether Save can run.
            RaiseCommandChanges();
        }

        private void SaveExecuted(object sender, EventArgs<bool> e)
        {
            IllnessReportViewModel illnessReport = sender as IllnessReportViewModel;
            if (illnessReport != null)
            {
                // The token is the parent id with a fixed suffix; for a parent id "P1" the token
                // is "P1RefreshAfterClose".
                Messenger.Default.Send(illnessReport.ImrId, _parentId + "RefreshAfterClose");
                CloseAfterSave();
            }
        }

        private void ExtractParameters(object parameter)
        {
            if ((parameter is Dictionary<string, object>))
            {
                var illnessParam = parameter as Dictionary<string, object>;
                if (illnessParam != null)
                {
                    // The indexer throws if either key is missing. A null value becomes an empty
                    // string, which shows the vessel lookup.
                    _vesselId = Convert.ToString(illnessParam["VesselId"]);
                    _parentId = Convert.ToString(illnessParam["ParentId"]);
                    IsVesselLookupVisible = string.IsNullOrWhiteSpace(_vesselId);
                }
            }
        }

        private async Task GetDropdownData()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // Every lookup below shares this token, so a later refresh supersedes loads still
            // running.
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                // Each loader swallows its own cancellation, so WhenAll finishes normally after a
                // cancel; any other exception propagates after the busy count is released.
                await Task.WhenAll(GetReportedTypes(token), GetInjuryLookups(token), GetSeverityTypes(token), GetVesselHeaderDetail(token));
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetReportedTypes(CancellationToken token)
        {
            try
            {
                // Report types are requested with a fixed filter code.
                ReportTypes = await VMService.DataService.VesselHazoccService.GetIncidentTypesFiltered("INCMAN000037", token);
            }
            catch (OperationCanceledException)
            {
            }
        }

        private async Task GetClassificationTypes(CancellationToken token)
        {
            try
            {
                // Does nothing until a report type has been set on the report.
                if (_report != null && !string.IsNullOrWhiteSpace(_report.ReportTypeId))
                {
                    HazoccClassificationsRequest request = new HazoccClassificationsRequest
                    {
                        ReportTypeId = _report.ReportTypeId
                    };
                    ClassificationTypes = await VMService.DataService.VesselHazoccService.GetHazoccClassifications(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        private async Task GetInjuryLookups(CancellationToken token)
        {
            List<Lookup> stats = null;
            // Only the group-and-injury stat code is requested, and the result is filtered to the
            // same code below.
            List<HazOccStatCodes> hazOccCode = new List<HazOccStatCodes> { HazOccStatCodes.GroupAndInjuryCode };
            try
            {
                stats = await VMService.DataService.VesselHazoccService.GetHazOccStatLookup(hazOccCode, token);
            }
            catch (OperationCanceledException)
            {
            }

            // If the call is cancelled or returns nothing, InjuryTypeLookup keeps its previous
            // value.
            if (stats != null && stats.Any())
            {
                //Get GIC / Injury Code
                InjuryTypeLookup = stats.Where(stat => stat.LookupCode == HazOccStatCodes.GroupAndInjuryCode.GetKeyValue()).ToList(); ;
            }                  
        }

        private async Task GetSeverityTypes(CancellationToken token)
        {
            try
            {
                SeverityTypes = await VMService.DataService.VesselHazoccService.GetIncidentSeverityLookups(false, token);
            }
            catch (OperationCanceledException)
            {
            }
        }

        private async Task GetVesselHeaderDetail(CancellationToken token)
        {
            // Adds its own busy count on top of the one in GetDropdownData, and releases it in
            // finally.
            AddIsBusy();
            VesselPreview vesselDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // With no vessel id no call is made, so the report's in-management flag is
                    // left unchanged.
                    vesselDetail = await VMService.DataService.SSMarineAPI.GetVesselHeaderDetail(_vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (vesselDetail != null && _report != null)
            {
                //The vessel is being managed if Management period is open or the management end falls in the future.
                if ((vesselDetail.MangagementEnd.HasValue && vesselDetail.MangagementEnd < DateTime.Now) || (vesselDetail.MangagementStart > DateTime.Now))
                {
                    _report.SetVesselInManagementFlag(false);
                }
                else
                {
                    _report.SetVesselInManagementFlag(true);
                }
            }
        }

        private bool CanSave()
        {
            // Save stays disabled for a vessel outside management even when the report has unsaved
            // changes.
            return _report != null && _report.VesselInManagement && _report.IsDirty;
        }

        private void Save()
        {
            if (Validate())
            {
                // Runs without awaiting, so Save returns before saving finishes. Completion is
                // reported through the report's SaveExecuted event.
                var saveAsync = SaveAsync();
            }
        }

        private async Task SaveAsync ()
        {
            AddIsBusy();
            try
            {
                // A cancelled save is ignored, and the view stays open because SaveExecuted is not
                // handled here.
                await _report.Save();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void OnSelectedReportedTypeChanged()
        {
            // Lets the synchronous property setter start the async reload without waiting for it.
            var action = OnSelectedReportTypeChangedAsync();
        }

        private async Task OnSelectedReportTypeChangedAsync()
        {
            if (_selectedReportedType != null)
            {
                if (_report != null)
                {
                    // The classifications request reads ReportTypeId from the report, so it must
                    // be set before GetClassificationTypes runs.
                    Report.ReportTypeId = _selectedReportedType.ImdId;
                }
            }

            // A default CancellationToken can never be cancelled, so this load is not tied to the
            // refresh token.
            await GetClassificationTypes(new CancellationToken());
        }

        public override void Cleanup()
        {
            if (_selectedReportedType != null)
            {
                _selectedReportedType = null;
            }
            if (_reportTypes != null)
            {
                _reportTypes.Clear();
                _reportTypes = null;
            }
            if (_classificationTypes != null)
            {
                _classificationTypes.Clear();
                _classificationTypes = null;
            }
            if (_injuryTypeLookup != null)
            {
                _injuryTypeLookup.Clear();
                _injuryTypeLookup = null;
            }
            if (_severityTypes != null)
            {
                _severityTypes.Clear();
                _severityTypes = null;
            }

            if (_report != null)
            {
                // Handlers are detached first, so cleaning up the report cannot call back into
                // this view model.
                _report.SaveExecuted -= SaveExecuted;
                _report.PropertyChanged -= ReportPropertyChanged;
                _report.Cleanup();
                _report = null;
            }

            _saveCommand = null;

            base.Cleanup();
        }
    }
}
