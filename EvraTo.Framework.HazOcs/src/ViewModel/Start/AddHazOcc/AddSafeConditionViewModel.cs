/*
 * Drives the form for adding a safe-condition report. RefreshAsync reads the vessel id and parent
 * id from a dictionary parameter. It shows a vessel lookup only when no vessel id was supplied,
 * and creates an IncidentLightViewModel report preset with that vessel and the safe-conditions
 * report type. Classification types and vessel header detail then load in parallel, followed by
 * the default classification and its description. Both the lookup callback and the header-detail
 * load set the shared _vesselInManagement flag, which gates SaveCommand together with the report's
 * dirty state. When the report raises SaveExecuted, a refresh message keyed by the parent id is
 * sent and the view closes.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.HazardousOccurrences;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using VesselPreview = EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.AddHazOcc
{
    public class AddSafeConditionViewModel : BaseNavigationViewModel
    {
        #region Members
        private string _vesselId;
        private string _parentId;
        /// <summary>
        /// Starts false, so saving stays disabled until the header detail or a lookup selection
        /// finds the vessel inside its management period; a missing or cancelled header load leaves
        /// it false.
        /// </summary>
        private bool _vesselInManagement;
        private VesselLookupControlViewModel _vesselLookup;
        private BaseScrollItem<VesselLookupWrapper> _selectedVessel;
        private bool _isVesselLookupVisible;
        private List<Lookup> _classificationTypes;
        private Lookup _selectedClassification;
        private string _classificationDescription;
        private IncidentLightViewModel _report;
        #endregion

        #region Properties

        public VesselLookupControlViewModel VesselLookup
        {
            get
            {
                return _vesselLookup;
            }

            set
            {
                Set(() => VesselLookup, ref _vesselLookup, value);
            }
        }

        public BaseScrollItem<VesselLookupWrapper> SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                // Set returns true only for a different value, so choosing the same vessel again
                // neither updates the vessel id nor re-queries the command.
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                    OnSelectedVesselChanged();
            }
        }

        public bool IsVesselLookupVisible
        {
            get
            {
                return _isVesselLookupVisible;
            }
            set
            {
                Set(() => IsVesselLookupVisible, ref _isVesselLookupVisible, value);
            }
        }

        public List<Lookup> ClassificationTypes
        {
            get { return _classificationTypes; }
            set { Set(() => ClassificationTypes, ref _classificationTypes, value); }
        }

        public Lookup SelectedClassification
        {
            get { return _selectedClassification; }
            set
            {
                if (Set(() => SelectedClassification, ref _selectedClassification, value))
                    OnSelectedClassificationChanged();
            }
        }

        public string ClassificationDescription
        {
            get
            {
                return _classificationDescription;
            }
            set
            {
                Set(() => ClassificationDescription, ref _classificationDescription, value);
            }
        }

        public IncidentLightViewModel Report
        {
            get
            {
                return _report;
            }
            set
            {
                Set(() => Report, ref _report, value);
            }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Created lazily; RaiseCommandChanges checks the backing field so that raising
                // changes never builds the command just to notify it.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion

        #region Constructor

        public AddSafeConditionViewModel() : base("Add Safe Condition", "Add Safe Condition", null)
        {
            // Registered here so the rules exist before the first Validate call from Save.
            CreateValidations();
        }

        #endregion

        #region Refresh and Init Overrides

        public override async Task RefreshAsync(object parameter)
        {
            // Must run first: it sets _vesselId and IsVesselLookupVisible, which decide whether
            // the lookup is built and which vessel the new report gets.
            ExtractParameters(parameter);

            InitialiseVesselLookup();
            // The report must exist before the dropdown data loads, because
            // SetDefaultClassification writes the default classification id into it.
            InitialiseReport();


            await GetDropdownData();
        }

        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
                SaveCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }
        #endregion

        #region Command Implementations


        public override bool Validate()
        {
            bool isValid = true;

            if (_report != null)
                isValid = _report.Validate();

            // The non-short-circuit & makes base.Validate run even when the report has already
            // failed its own validation.
            return base.Validate() & isValid;
        }

        #endregion

        #region Create Validations
        private void CreateValidations()
        {
            this.AddPropertyValidation(() => SelectedClassification, () => { return SelectedClassification == null ? "Classification cannot be blank." : string.Empty; });
            // A vessel is required only in lookup mode, that is, when no vessel id came in with
            // the parameters.
            this.AddPropertyValidation(() => SelectedVessel, () => { return _isVesselLookupVisible && SelectedVessel == null ? "Vessel cannot be blank." : string.Empty; });
        }
        #endregion

        #region Functions

        private void InitialiseReport()
        {
            if (_report == null)
            {

                // ExternalChanges lets the report call back into RaiseCommandChanges, which
                // re-queries CanSave, including the report's IsDirty state.
                Report = new IncidentLightViewModel(NavigationContext)
                {
                    ExternalChanges = this.RaiseCommandChanges
                };
                // In lookup mode _vesselId is empty here; SetVesselId fills the report's vessel
                // later, when a vessel is picked.
                if (Report.Entity != null)
                {
                    Report.Entity.VesselId = _vesselId;
                    Report.Entity.ReportTypeId = ReportTypeId.SafeConditions.GetKeyValue();
                }
                // Unsubscribed in Cleanup before the report is cleaned up.
                Report.SaveExecuted += SaveExecuted;
            }
        }
        private void SaveExecuted(object sender, EventArgs<bool> e)
        {
            if (sender is IncidentLightViewModel viewModel)
            {
                // The token is the parent id plus a fixed suffix, e.g. parent "P1" gives
                // "P1RefreshAfterClose", and the payload is the saved report's ImrId.
                Messenger.Default.Send(viewModel.ImrId, _parentId + "RefreshAfterClose");
                CloseAfterSave();
            }
        }
        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                var data = parameter as Dictionary<string, object>;

                if (data != null)
                {
                    // The indexer throws if either key is missing; a null value becomes an empty
                    // string, which switches on lookup mode.
                    _vesselId = Convert.ToString(data["VesselId"]);
                    _parentId = Convert.ToString(data["ParentId"]);
                    IsVesselLookupVisible = string.IsNullOrWhiteSpace(_vesselId);
                }
            }
        }

        private void InitialiseVesselLookup()
        {
            // The lookup is built at most once, and never when the vessel was fixed by the caller.
            if (_isVesselLookupVisible && _vesselLookup == null)
                VesselLookup = new VesselLookupControlViewModel(NavigationContext, SelectedVesselChanged, true);
        }

        private void SelectedVesselChanged(BaseScrollItem<VesselLookupWrapper> vessel)
        {
            // A vessel is out of management when its end date has passed or its start date is
            // still ahead, e.g. a start date of tomorrow raises the alert; a null selection counts
            // as in management.
            if (vessel?.Entity != null && ((vessel.Entity.ManagementEndDate != null && vessel.Entity.ManagementEndDate < DateTime.Now) ||
                vessel.Entity.ManagementStartDate > DateTime.Now))
            {
                _vesselInManagement = false;
                VMService.DialogService.Alert("To add Hazocc report, vessel management should be full management or technical management, and in active state.");
            }
            else
            {
                _vesselInManagement = true;
            }

            // Assigned after the flag so that OnSelectedVesselChanged's RaiseCommandChanges sees
            // the updated management state.
            SelectedVessel = vessel;
        }

        private void SetVesselId()
        {
            // Clearing the selection keeps the previous _vesselId and report vessel.
            if (_selectedVessel != null && _selectedVessel.Entity != null)
            {
                _vesselId = _selectedVessel.Entity.VesselId;

                if (_report != null)
                {
                    _report.VesselId = _vesselId;
                }
            }
        }

        private void OnSelectedVesselChanged()
        {
            SetVesselId();

            RaiseCommandChanges();
        }

        #region Dropdown data

        private async Task GetDropdownData()
        {
            ReleaseCurrentCancelationToken();
            // One token is shared by both parallel loads below.
            var token = CreateCurrentCancelationToken();

            // The loads run concurrently; the description must wait for the default classification
            // because it reads _selectedClassification.
            await Task.WhenAll(GetClassificationTypes(token), GetVesselHeaderDetail(token));
            SetDefaultClassification();
            await GetClassificationDescription();
        }

        private async Task GetClassificationTypes(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                // On cancellation ClassificationTypes keeps its previous value; other exceptions
                // propagate out of GetDropdownData.
                ClassificationTypes = await VMService.DataService.VesselHazoccService.GetIncidentClassificationFiltered(EnumsHelper.GetKeyValue(HazOccTypeCodes.SafeConditions), token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetVesselHeaderDetail(CancellationToken token)
        {
            AddIsBusy();

            VesselPreview vesselDetail = null;

            try
            {
                // In lookup mode there is no id yet, so nothing is requested and the management
                // flag is left as it is.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselDetail = await VMService.DataService.SSMarineAPI.GetVesselHeaderDetail(_vesselId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (vesselDetail != null)
            {
                // Same management-period rule as SelectedVesselChanged, but without an alert.
                if ((vesselDetail.MangagementEnd != null && vesselDetail.MangagementEnd < DateTime.Now) ||
                    vesselDetail.MangagementStart > DateTime.Now)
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
                // Writes the field and raises PropertyChanged by hand, bypassing the setter so
                // OnSelectedClassificationChanged does not start a second description fetch; if no
                // type matches, the field becomes null and the classification rule fails.
                _selectedClassification = ClassificationTypes.FirstOrDefault(type => type.Identifier == HazOccClassCodes.SafeConditions.GetKeyValue());
                RaisePropertyChanged(() => SelectedClassification);
                if (_report != null && _selectedClassification != null)
                {
                    Report.Entity.ClassificationId = _selectedClassification.Identifier;
                }
            }
        }

        private void OnSelectedClassificationChanged()
        {
            if (_report != null && _selectedClassification != null)
            {
                Report.ClassificationId = _selectedClassification.Identifier;
            }
            RaiseCommandChanges();
            // Started without awaiting; the discarded task's exceptions are not observed here.
            _ = GetClassificationDescription();
        }

        private async Task GetClassificationDescription()
        {
            AddIsBusy();

            IncidentClassifications classificationDescription = null;

            ReleaseCurrentCancelationToken();
            // Each call releases the current token and creates its own, replacing the one
            // GetDropdownData created.
            var token = CreateCurrentCancelationToken();

            try
            {
                if (_selectedClassification != null && !string.IsNullOrWhiteSpace(_selectedClassification.Identifier))
                {
                    classificationDescription = await VMService.DataService.VesselHazoccService.GetIncidentClassificationDescription(_selectedClassification.Identifier, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A null result (no selection, cancellation or nothing found) leaves the previous
            // description on screen.
            if (classificationDescription != null)
            {
                ClassificationDescription = classificationDescription.Description;
            }
        }

        #endregion
        #endregion Dropdown data

        #region Save

        private bool CanSave()
        {
            return _vesselInManagement && _report != null && _report.IsDirty;
        }
        private void Save()
        {
            // An invalid form starts nothing; the async save runs only after the property rules
            // and the report's own validation pass.
            if (Validate())
            {
                _ = SaveAsync();
            }
        }
        private async Task SaveAsync()
        {
            AddIsBusy();

            try
            {
                // Closing happens through the SaveExecuted handler rather than here.
                await _report.Save();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion
        #region Cleanup

        public override void Cleanup()
        {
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

            if (_report != null)
            {
                // Unsubscribing first means any later SaveExecuted from the report no longer
                // reaches this view model; base.Cleanup runs last, after all fields are released.
                _report.SaveExecuted -= SaveExecuted;
                _report.Cleanup();
                _report = null;
            }

            _selectedClassification = null;
            _saveCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
