/*
 * Runs a dialog that adds further control measures to one job safety analysis hazard. Refresh
 * reads the hazard and its context from a parameter dictionary and maps the hazard into a
 * HazardsDetail. It wraps that in a HazardsDetailViewModel shared by two tabs and hooks its events
 * to RaiseCommandChanges. Saving checks edit mode, validation and risk rules, then takes one of
 * two paths depending on where the dialog was opened from. The CreateJobView path sends a copied
 * hazard through the messenger, and the BrowseMapRiskAssessmentView path writes the measures back
 * onto the received hazard and calls the data service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.FCM
{
    public class AddFCMDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Filled from the MaxHazardNumber entry in Refresh; the as-cast leaves it null when that
        /// entry is not a boxed int.
        /// </summary>
        private int? _maxHazardNumber = 0;
        /// <summary>
        /// Holds the whole Refresh parameter; it is read only inside Refresh, where it must be a
        /// Dictionary&lt;string, object&gt; or the as-cast yields null.
        /// </summary>
        private Dictionary<string, object> _refreshParameter = null;
        /// <summary>
        /// Wrapper around the hazard received in Refresh. The BrowseMapRiskAssessmentView save path
        /// writes results back into this object and sends it out, so it must outlive the dialog's
        /// edits.
        /// </summary>
        private JSAHazardDetailViewModel _hazardEntity = null;
        /// <summary>
        /// Taken from the Refresh parameter and stamped onto the edited entity in Save together
        /// with _vesselId.
        /// </summary>
        private string _riskAssessmentVesselId = null;
        private string _vesselId = null;
        /// <summary>
        /// Picks the save path and button label; only "CreateJobView" and
        /// "BrowseMapRiskAssessmentView" change behaviour.
        /// </summary>
        private string _popUpOrigin = null;

        public AddFCMDialogViewModel()
            : base("Add Further Control Measure", "Add Further Control Measure", new ResourceIcon("JobSafetyAnalysisGeometry"))
        {
        }

        protected override void Refresh(object parameter)
        {
            // A parameter of any other type gives null here, which skips the whole block below.
            _refreshParameter = parameter as Dictionary<string, object>;

            if (_refreshParameter != null)
            {
                // Each entry is read with the dictionary indexer, so all five keys must be present
                // as spelled here (a missing key throws KeyNotFoundException); a value of the
                // wrong type becomes null through the as-cast.
                var recv_SelectedHazard = _refreshParameter["SelectedHazard"] as JSAHazardDetail;
                _hazardEntity = new JSAHazardDetailViewModel(recv_SelectedHazard, NavigationContext, false);
                _popUpOrigin = _refreshParameter["PopUpOrigin"] as string;
                _riskAssessmentVesselId = _refreshParameter["RiskAssesssmentVesselId"] as string;
                _vesselId = _refreshParameter["VesselId"] as string;
                _maxHazardNumber = _refreshParameter["MaxHazardNumber"] as int?;
                // Equals is called on the instance, so PopUpOrigin must not be null; for any other
                // origin the button keeps its earlier label.
                if (_popUpOrigin.Equals("CreateJobView"))
                {
                    SaveButtonLabel = "Add";
                }
                else if (_popUpOrigin.Equals("BrowseMapRiskAssessmentView"))
                {
                    SaveButtonLabel = "Save";
                }
            }
            // GetHazardData must run before InitialiseData, because the tabs are built around the
            // SelectedHazard that it creates.
            GetHazardData(_hazardEntity);
            InitialiseData();
        }

        private TabCollectionViewModel _items;

        /// <summary>
        /// Tab collection for the dialog, rebuilt on each Refresh and set to null in Cleanup.
        /// </summary>
        public TabCollectionViewModel Items
        {
            get
            {
                return _items;
            }
            set
            {
                Set(() => Items, ref _items, value);
            }
        }

        private string _saveButtonLabel;

        public string SaveButtonLabel
        {
            get
            {
                return _saveButtonLabel;
            }
            set
            {
                Set(() => SaveButtonLabel, ref _saveButtonLabel, value);
            }
        }

        /// <summary>
        /// Editable copy of the received hazard; both tabs, CanSave and the save steps all read
        /// this one instance.
        /// </summary>
        private HazardsDetailViewModel _selectedHazard;

        public HazardsDetailViewModel SelectedHazard
        {
            get
            {
                return _selectedHazard;
            }
            set
            {
                Set(() => SelectedHazard, ref _selectedHazard, value);
            }
        }

        /// <summary>
        /// Risk count of the hazard as it was when the dialog opened, kept so a save cannot raise
        /// the risk above it.
        /// </summary>
        private int _initialRisk;

        public int InitialRisk
        {
            get
            {
                return _initialRisk;
            }
            set
            {
                Set(() => InitialRisk, ref _initialRisk, value);
            }
        }

        /// <summary>
        /// Called on every property change of SelectedHazard and on its ExternalRaiseCommand. It
        /// re-queries the save button, then makes control measures optional when at least one
        /// operational manual or safety card is ticked, and mandatory again when none is.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            // The explicit grouping makes this read as SelectedHazard != null && (a manual is
            // checked || a card is checked); a null list counts as having nothing checked.
            if (SelectedHazard != null && (SelectedHazard.OperationalManualsList != null && SelectedHazard.OperationalManualsList.Any(x => x.IsOperationalManualChecked) || SelectedHazard.SafetyCardsList != null && SelectedHazard.SafetyCardsList.Any(x => x.IsSafetyCardsChecked)))
            {
                SelectedHazard.IsControlMeasureMandatory = false;
                // The rule is removed only when a "HazardControls" rule exists, so repeated calls
                // do not call RemoveValidation again.
                if (SelectedHazard.ValidationRules != null && SelectedHazard.ValidationRules.Any(x => x.Key.Equals("HazardControls")))
                {
                    SelectedHazard.RemoveValidation();
                }
            }
            else
            {
                // The rule is added only when it is missing, so the rule list never gets
                // duplicates. When ValidationRules is null, nothing is added and the mandatory
                // flag is left as it is.
                if (SelectedHazard != null && SelectedHazard.ValidationRules != null && !SelectedHazard.ValidationRules.Any(x => x.Key.Equals("HazardControls")))
                {
                    SelectedHazard.IsControlMeasureMandatory = true;
                    SelectedHazard.AddValidation();
                }
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Builds the shared SelectedHazard from the received hazard's entity and records its
        /// current RiskCount as InitialRisk. Both event subscriptions are removed again in Cleanup.
        /// </summary>
        private void GetHazardData(JSAHazardDetailViewModel selectedHazard)
        {
            var hazard = MapHazardDetailEntity(selectedHazard.Entity);
            // Captured before any edits, so the later "cannot be increased" check compares against
            // the value at open time.
            InitialRisk = hazard.RiskCount;
            SelectedHazard = new HazardsDetailViewModel(hazard, NavigationContext);
            SelectedHazard.PropertyChanged += SelectedHazard_PropertyChanged;
            SelectedHazard.ExternalRaiseCommand += RaiseCommandChanges;
        }

        private void SelectedHazard_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventOccurred)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Copies the JSA hazard into a new HazardsDetail field by field. The JSA record ids go to
        /// the risk assessment id properties and each further control measure becomes an
        /// AdditionalControlMeasure.
        /// </summary>
        private HazardsDetail MapHazardDetailEntity(JSAHazardDetail selectedHazard)
        {
            var richHazard = new HazardsDetail();

            richHazard.HazardActiveStatus = selectedHazard.HazardActive;
            richHazard.HazardConsequences = selectedHazard.Consequences;
            richHazard.HazardControls = selectedHazard.ControlMeasures;
            richHazard.HazardDescription = selectedHazard.Description;
            richHazard.HazardLikelihoodDescription = selectedHazard.LikelihoodDescription;
            richHazard.HazardLikelihoodId = selectedHazard.LikelihoodId;
            richHazard.HazardInitialLikelihoodId = selectedHazard.InitialLikelihoodId;
            richHazard.HazardInitialSeverityId = selectedHazard.InitialSeverityId;
            richHazard.InitialRiskCount = selectedHazard.InitialRiskCount;
            richHazard.InitialHazardRiskFactor = selectedHazard.InitialRiskFactorDescription;
            richHazard.HazardNo = selectedHazard.HazardNumber;
            richHazard.HazardRiskFactor = selectedHazard.RiskFactorDescription;
            richHazard.HazardseverityDescription = selectedHazard.SeverityDescription;
            richHazard.HazardSeverityId = selectedHazard.SeverityId;
            // Without a value, ReportedDate keeps whatever default a new HazardsDetail has.
            if (selectedHazard.ReportedDate.HasValue)
            {
                richHazard.ReportedDate = selectedHazard.ReportedDate.Value;
            }

            richHazard.RiskAssessmentHazardId = selectedHazard.RghId;
            richHazard.RiskAssessmentVesselId = selectedHazard.RagId;
            richHazard.RiskCount = selectedHazard.RiskCount;

            // For a null or empty list, AdditionalControlMeasureDetails is not assigned and keeps
            // the default of a new HazardsDetail.
            if (selectedHazard.FurtherControlMeasure != null && selectedHazard.FurtherControlMeasure.Any())
            {
                richHazard.AdditionalControlMeasureDetails = new List<AdditionalControlMeasure>();
                foreach (var additionalRecord in selectedHazard.FurtherControlMeasure)
                {
                    var additonalControlMeasure = new AdditionalControlMeasure();
                    // JfmId is carried as AdditionalControlMeasureId; Save later matches records
                    // by RAR number and copies JfmId back, so that existing measures keep their
                    // ids.
                    additonalControlMeasure.AdditionalControlMeasureId = additionalRecord.JfmId;
                    additonalControlMeasure.ActionDate = additionalRecord.ActionDate;
                    additonalControlMeasure.AdditionalControlRARNumber = additionalRecord.AdditionalControlRARNumber;
                    additonalControlMeasure.FurtherRisk = additionalRecord.FurtherRisk;
                    additonalControlMeasure.ReviewDate = additionalRecord.ReviewDate;
                    additonalControlMeasure.UpdatedBy = additionalRecord.UpdatedBy;
                    additonalControlMeasure.UpdatedSite = additionalRecord.UpdatedSite;
                    richHazard.AdditionalControlMeasureDetails.Add(additonalControlMeasure);
                }
            }

            return richHazard;
        }

        /// <summary>
        /// Both tabs get the same SelectedHazard instance, so edits made in either tab show up in
        /// CanSave and in the save steps.
        /// </summary>
        private void InitialiseData()
        {
            Items = new TabCollectionViewModel(
            NavigationContext,
            new TabItemViewModel[]
            {
                new FCMGeneralTabViewModel(NavigationContext, SelectedHazard),//set selected HazardsDetailViewModel
                new FurtherControlMeasureTabViewModel(NavigationContext, SelectedHazard)
            });
        }

        private RelayCommand _saveCommand;

        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first read; CanSave is re-evaluated whenever RaiseCommandChanges
                // calls RaiseCanExecuteChanged.
                return _saveCommand ?? (_saveCommand = new RelayCommand(SaveCommandExecution, CanSave));
            }
        }

        // Cannot save if nothing has changed
        private bool CanSave()
        {
            // True when the hazard itself or any further control measure, operational manual or
            // safety card is dirty. A null list counts as unchanged, and a null SelectedHazard
            // disables saving.
            return SelectedHazard != null &&
                 (SelectedHazard.IsDirty
                   || (SelectedHazard.FurtherControlMeasuresList != null && SelectedHazard.FurtherControlMeasuresList.Any(x => x.IsDirty))
                   || (SelectedHazard.OperationalManualsList != null && SelectedHazard.OperationalManualsList.Any(x => x.IsDirty)
                   || (SelectedHazard.SafetyCardsList != null && SelectedHazard.SafetyCardsList.Any(x => x.IsDirty))));

        }

        /// <summary>
        /// Blocks the save while the further control measure list is in edit mode, then runs
        /// validation and starts the save without awaiting it.
        /// </summary>
        private void SaveCommandExecution()
        {
            // Starts true and is set to false when an edit is in progress, so true here means
            // saving may go ahead.
            bool isFCMInEditMode = true;

            foreach (TabItemViewModel tab in Items)
            {
                if (tab != null)
                {
                    // Exact type comparison, so a subclass of FurtherControlMeasureTabViewModel
                    // would not be matched.
                    if (tab.GetType() == typeof(FurtherControlMeasureTabViewModel))
                    {
                        if ((((FurtherControlMeasureTabViewModel)tab).SharedObject != null) && ((FurtherControlMeasureTabViewModel)tab).SharedObject.FurtherControlMeasuresList != null && ((FurtherControlMeasureTabViewModel)tab).SharedObject.FurtherControlMeasuresList.IsInEditMode)
                        {
                            isFCMInEditMode = false;
                        }
                    }
                }
            }

            // Validate runs first and is called even when an edit is in progress. The returned
            // task is kept but not awaited, so the command returns before saving finishes.
            if (Validate() && isFCMInEditMode)
            {
                var becauseWeAreAsync = SaveHazardDetails();
            }
        }

        /// <summary>
        /// Lets the measures tab prepare its save data, then applies the rating rules in order:
        /// fields filled, risk at most 2, risk not increased. If all pass, it stamps the date and
        /// user and calls Save.
        /// </summary>
        private async System.Threading.Tasks.Task SaveHazardDetails()
        {
            if (Items != null && Items.Any())
            {
                foreach (TabItemViewModel tab in Items)
                {
                    if (tab != null)
                    {
                        if (tab.GetType() == typeof(FurtherControlMeasureTabViewModel))
                        {
                            ((FurtherControlMeasureTabViewModel)tab).SetSaveData();
                            // Only the first matching tab is asked for its save data.
                            break;
                        }
                    }
                }
            }

            if (SelectedHazard != null)
            {
                // Likelihood and severity ids and descriptions must all be non-blank before any
                // risk rule is checked.
                if (!string.IsNullOrWhiteSpace(SelectedHazard.HazardLikelihoodId) && !string.IsNullOrWhiteSpace(SelectedHazard.HazardLikelihoodDescription) && !string.IsNullOrWhiteSpace(SelectedHazard.HazardSeverityId) && !string.IsNullOrWhiteSpace(SelectedHazard.HazardseverityDescription))
                {
                    // ensure that some further control measures have been setup on a newly added hazard
                    if ((SelectedHazard.FurtherControlMeasuresList != null && !SelectedHazard.FurtherControlMeasuresList.Any()) || SelectedHazard.RiskCount > 2)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Add further control measures to lower the risk factor below 3.");
                    }
                    else if (SelectedHazard.InitialRiskCount > 0 && (SelectedHazard.RiskCount > SelectedHazard.InitialRiskCount || SelectedHazard.RiskCount > InitialRisk))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Risk factor cannot be increased.");
                    }
                    else
                    {
                        // Every successful save stamps today's local date, replacing the date
                        // copied from the received hazard.
                        SelectedHazard.ReportedDate = DateTime.Today;

                        // Newly created hazards only from Create Job should have this Active set to true
                        if (_hazardEntity == null)
                        {
                            SelectedHazard.HazardActiveStatus = true;
                            SelectedHazard.IsHazardVisible = true;
                        }

                        // Drops the previous cancellation token before the user lookup.
                        ReleaseCurrentCancelationToken();
                        System.Threading.CancellationToken token = GetCurrentCancellationToken();

                        User _reportedBy = null;

                        // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy
                        // state is cleared whether the lookup succeeds, is cancelled or throws.
                        AddIsBusy();

                        try
                        {
                            // A cancelled lookup is swallowed and leaves _reportedBy null. Any
                            // other exception leaves this method before Save is called.
                            _reportedBy = await VMService.UserSessionData.GetCurrentUser();
                        }
                        catch (OperationCanceledException)
                        {
                        }
                        finally
                        {
                            RemoveIsBusy();
                        }

                        // ReportedBy keeps its earlier value when no user or no display name came
                        // back.
                        if (_reportedBy != null && !string.IsNullOrWhiteSpace(_reportedBy.UserDisplayName))
                        {
                            SelectedHazard.ReportedBy = _reportedBy.UserDisplayName;
                        }

                        // Save is started but not awaited, so SaveHazardDetails completes before
                        // the save does.
                        var becauseWeAreAsync = Save();
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Likelihood, severity, risk factor cannot be blank.");
                }
            }
            else
            {
                if (!(!string.IsNullOrWhiteSpace(SelectedHazard.HazardLikelihoodId) && !string.IsNullOrWhiteSpace(SelectedHazard.HazardLikelihoodDescription) && !string.IsNullOrWhiteSpace(SelectedHazard.HazardSeverityId) && !string.IsNullOrWhiteSpace(SelectedHazard.HazardseverityDescription)))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Likelihood, severity, risk factor cannot be blank.");
                }
            }

        }

        /// <summary>
        /// Stamps the vessel ids onto the edited entity, then finishes according to _popUpOrigin.
        /// CreateJobView hands a copy of the hazard to listeners without a service call.
        /// BrowseMapRiskAssessmentView writes the measures back onto _hazardEntity and saves it
        /// through VesselJSAService.
        /// </summary>
        private async System.Threading.Tasks.Task Save()
        {
            if (SelectedHazard != null && SelectedHazard.Entity != null)
            {
                SelectedHazard.Entity.VesselId = _vesselId;
                SelectedHazard.Entity.RiskAssessmentVesselId = _riskAssessmentVesselId;
            }

            // Like Refresh, this calls Equals on the instance, so _popUpOrigin must not be null.
            if (_popUpOrigin.Equals("CreateJobView"))
            {
                // Dirty flags are cleared before the copy and the close, so nothing counts as
                // unsaved when the dialog closes.
                ClearAllIsDirty();
                var newHazard = new HazardsDetail();
                // The collections are assigned by reference, so the sent hazard shares these lists
                // with the edited entity.
                newHazard.AdditionalControlMeasureDetails = SelectedHazard.Entity.AdditionalControlMeasureDetails;
                newHazard.GenHazardBookmarkDetail = SelectedHazard.Entity.GenHazardBookmarkDetail;
                newHazard.HazardActiveStatus = SelectedHazard.Entity.HazardActiveStatus;
                newHazard.HazardConsequences = SelectedHazard.Entity.HazardConsequences;
                newHazard.HazardControls = SelectedHazard.Entity.HazardControls;
                newHazard.HazardDescription = SelectedHazard.Entity.HazardDescription;
                newHazard.HazardInitialLikelihoodId = SelectedHazard.Entity.HazardInitialLikelihoodId;
                newHazard.HazardInitialSeverityId = SelectedHazard.Entity.HazardInitialSeverityId;
                newHazard.HazardLikelihoodDescription = SelectedHazard.Entity.HazardLikelihoodDescription;
                newHazard.HazardLikelihoodId = SelectedHazard.Entity.HazardLikelihoodId;
                newHazard.HazardNo = SelectedHazard.Entity.HazardNo;
                newHazard.HazardRiskFactor = SelectedHazard.Entity.HazardRiskFactor;
                newHazard.HazardseverityDescription = SelectedHazard.Entity.HazardseverityDescription;
                newHazard.HazardSeverityId = SelectedHazard.Entity.HazardSeverityId;
                newHazard.InitialHazardRiskFactor = SelectedHazard.Entity.InitialHazardRiskFactor;
                newHazard.InitialRiskCount = SelectedHazard.Entity.InitialRiskCount;
                newHazard.ReportedBy = SelectedHazard.Entity.ReportedBy;
                newHazard.ReportedDate = SelectedHazard.Entity.ReportedDate;
                newHazard.RiskAssessmentHazardId = SelectedHazard.Entity.RiskAssessmentHazardId;
                newHazard.RiskAssessmentVesselId = SelectedHazard.Entity.RiskAssessmentVesselId;
                newHazard.RiskCount = SelectedHazard.Entity.RiskCount;
                newHazard.UpdatedSite = SelectedHazard.Entity.UpdatedSite;
                newHazard.VesselHazardBookmarkDetails = SelectedHazard.Entity.VesselHazardBookmarkDetails;
                newHazard.VesselId = SelectedHazard.Entity.VesselId;
                VMService.DialogService.AlertOnUI(MessageType.Information, "Further control measures added to hazard successfully.");
                // Delivered to listeners registered for HazardsDetail under the "AddFCM" token;
                // the dialog then closes straight away.
                Messenger.Default.Send<HazardsDetail>(newHazard, "AddFCM");
                CloseAfterSave();
            }
            else
            {
                if (_popUpOrigin.Equals("BrowseMapRiskAssessmentView"))
                {
                    // The write-back below runs only when the edited entity has at least one
                    // additional control measure; the service call further down runs in every
                    // case.
                    if (SelectedHazard != null && SelectedHazard.Entity != null && SelectedHazard.Entity.AdditionalControlMeasureDetails != null && SelectedHazard.Entity.AdditionalControlMeasureDetails.Any())
                    {
                        // Each review date is set one year after its action date;
                        // DateTime.AddYears turns an action date of 29 February into 28 February
                        // of the next year.
                        SelectedHazard.Entity.AdditionalControlMeasureDetails.ToList().ForEach(x => { x.VesselId = _vesselId; x.ReviewDate = x.ActionDate.AddYears(1); });
                        if (_hazardEntity != null && _hazardEntity.Entity.FurtherControlMeasure == null)
                        {
                            _hazardEntity.Entity.FurtherControlMeasure = new List<JSAFurtherControlMeasure>();
                        }
                        // Existing JSA measures are matched to edited ones by RAR number, and
                        // their JfmId is copied onto the edited record. The old list is then
                        // cleared so it can be rebuilt from the edited records.
                        if (_hazardEntity != null && _hazardEntity.Entity.FurtherControlMeasure != null && _hazardEntity.Entity.FurtherControlMeasure.Any())
                        {
                            foreach (var record in _hazardEntity.Entity.FurtherControlMeasure)
                            {
                                foreach (var editedRecord in SelectedHazard.Entity.AdditionalControlMeasureDetails)
                                {
                                    // With duplicate RAR numbers, every matching edited record
                                    // takes the id of the last matching old record.
                                    if (record != null && editedRecord != null && record.AdditionalControlRARNumber.Equals(editedRecord.AdditionalControlRARNumber))
                                    {
                                        editedRecord.AdditionalControlMeasureId = record.JfmId;
                                    }
                                }
                            }
                            _hazardEntity.Entity.FurtherControlMeasure.Clear();
                        }
                        // The current and initial ratings are copied back so that the hazard sent
                        // out below shows the new risk values.
                        _hazardEntity.LikelihoodDescription = SelectedHazard.Entity.HazardLikelihoodDescription;
                        _hazardEntity.InitialLikelihoodId = SelectedHazard.Entity.HazardInitialLikelihoodId;
                        _hazardEntity.SeverityDescription = SelectedHazard.Entity.HazardseverityDescription;
                        _hazardEntity.LikelihoodId = SelectedHazard.Entity.HazardLikelihoodId;
                        _hazardEntity.SeverityId = SelectedHazard.Entity.HazardSeverityId;
                        _hazardEntity.InitialSeverityId = SelectedHazard.Entity.HazardInitialSeverityId;
                        _hazardEntity.RiskFactorDescription = SelectedHazard.Entity.HazardRiskFactor;
                        _hazardEntity.InitialRiskCount = SelectedHazard.Entity.InitialRiskCount;
                        _hazardEntity.InitialRiskFactorDescription = SelectedHazard.Entity.InitialHazardRiskFactor;
                        _hazardEntity.RiskCount = SelectedHazard.Entity.RiskCount;
                        if (SelectedHazard != null && SelectedHazard.Entity != null && SelectedHazard.Entity.AdditionalControlMeasureDetails != null)
                        {
                            if (SelectedHazard.Entity.AdditionalControlMeasureDetails != null && SelectedHazard.Entity.AdditionalControlMeasureDetails.Any())
                            {
                                // Rebuilds the JSA measure list with the hazard's JahId, so that
                                // each measure is attached to this hazard.
                                foreach (var fcm in SelectedHazard.Entity.AdditionalControlMeasureDetails)
                                {
                                    var jsaFcm = new JSAFurtherControlMeasure();
                                    jsaFcm.JfmId = fcm.AdditionalControlMeasureId;
                                    jsaFcm.ActionDate = fcm.ActionDate;
                                    jsaFcm.AdditionalControlRARNumber = fcm.AdditionalControlRARNumber;
                                    jsaFcm.FurtherRisk = fcm.FurtherRisk;
                                    jsaFcm.JahId = _hazardEntity.JahId;
                                    jsaFcm.ReviewDate = fcm.ReviewDate;
                                    jsaFcm.UpdatedBy = fcm.UpdatedBy;
                                    jsaFcm.UpdatedSite = fcm.UpdatedSite;
                                    _hazardEntity.Entity.FurtherControlMeasure.Add(jsaFcm);
                                }
                            }
                        }
                    }
                    // A fresh token is created and passed to the service, so only this request is
                    // cancelled if the token is released again.
                    ReleaseCurrentCancelationToken();
                    System.Threading.CancellationToken token = CreateCurrentCancelationToken();
                    UpdateResponse<JSAHazardDetail> result = null;
                    AddIsBusy();
                    try
                    {
                        // A cancelled call leaves result null, and the failure alert below is then
                        // shown.
                        result = await VMService.DataService.VesselJSAService.AddEditFurtherControlMeasure(_hazardEntity.Entity, true, token);
                    }
                    catch (OperationCanceledException) { }
                    finally { RemoveIsBusy(); }

                    // Only a non-null response counts as success; listeners for
                    // JSAHazardDetailViewModel on the "FCMAdded" token receive the updated hazard.
                    if (result != null)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Further control measures added to hazard successfully.");
                        Messenger.Default.Send<JSAHazardDetailViewModel>(_hazardEntity, "FCMAdded");
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Further control measures adding to hazard failure.");
                    }
                }
                // Runs for every origin other than CreateJobView, whether the save worked or not,
                // so the dialog always closes after Save. For an origin it does not recognise, it
                // closes without saving anything.
                ClearAllIsDirty();
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Resets dirty state on the tab collection, each tab, the hazard and each of its five
        /// lists, then on the view model itself. When Items is null, nothing is cleared, not even
        /// the base state.
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (Items != null)
            {
                Items.ClearIsDirty();
                if (Items.Any())
                {
                    // ToList takes a snapshot before calling ClearIsDirty on each item.
                    Items.ToList().ForEach(x => x.ClearIsDirty());
                }
                if (SelectedHazard != null)
                {
                    SelectedHazard.ClearIsDirty();
                    if (SelectedHazard.SelectedOperationalManuals != null)
                    {
                        SelectedHazard.SelectedOperationalManuals.ClearIsDirty();
                        if (SelectedHazard.SelectedOperationalManuals.Any())
                        {
                            SelectedHazard.SelectedOperationalManuals.ToList().ForEach(x => x.ClearIsDirty());
                        }
                    }
                    if (SelectedHazard.SelectedSafetyCards != null)
                    {
                        SelectedHazard.SelectedSafetyCards.ClearIsDirty();
                        if (SelectedHazard.SelectedSafetyCards.Any())
                        {
                            SelectedHazard.SelectedSafetyCards.ToList().ForEach(x => x.ClearIsDirty());
                        }
                    }
                    if (SelectedHazard.FurtherControlMeasuresList != null)
                    {
                        SelectedHazard.FurtherControlMeasuresList.ClearIsDirty();
                        if (SelectedHazard.FurtherControlMeasuresList.Any())
                        {
                            SelectedHazard.FurtherControlMeasuresList.ToList().ForEach(x => x.ClearIsDirty());
                        }
                    }
                    if (SelectedHazard.OperationalManualsList != null)
                    {
                        SelectedHazard.OperationalManualsList.ClearIsDirty();
                        if (SelectedHazard.OperationalManualsList.Any())
                        {
                            SelectedHazard.OperationalManualsList.ToList().ForEach(x => x.ClearIsDirty());
                        }
                    }
                    if (SelectedHazard.SafetyCardsList != null)
                    {
                        SelectedHazard.SafetyCardsList.ClearIsDirty();
                        if (SelectedHazard.SafetyCardsList.Any())
                        {
                            SelectedHazard.SafetyCardsList.ToList().ForEach(x => x.ClearIsDirty());
                        }
                    }
                }
                base.ClearIsDirty();
            }
        }

        /// <summary>
        /// Clears dirty state while Items is still set, because ClearAllIsDirty does nothing once
        /// Items is null. It then tears down the tabs and detaches from SelectedHazard.
        /// </summary>
        public override void Cleanup()
        {
            ClearAllIsDirty();
            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }
            if (SelectedHazard != null)
            {
                // Both handlers attached in GetHazardData are removed, so the hazard no longer
                // calls back into this view model.
                SelectedHazard.PropertyChanged -= SelectedHazard_PropertyChanged;
                SelectedHazard.ExternalRaiseCommand -= RaiseCommandChanges;
                SelectedHazard.ClearIsDirty();
            }
            if (_saveCommand != null)
            {
                // The property is raised after the field is cleared, so bindings read SaveCommand
                // again; if the getter is read afterwards, it creates a new command.
                _saveCommand = null;
                RaisePropertyChanged(() => SaveCommand);
            }
            base.Cleanup();
        }
    }
}
