/*
 * Drives a dialog that adds further control measures to an existing hazard and hands the updated
 * hazard back to the screen that opened it. Refresh reads the hazard and parent id from the
 * navigation parameter, maps the hazard's entity into one HazardsDetailViewModel held in
 * SelectedHazard, and builds two tabs that both work on that same instance. Save is enabled by
 * dirty flags on the hazard or its measure rows. Executing it first blocks while a measure row is
 * still being edited, then has the measures tab push its data, checks the likelihood, severity and
 * risk rules, stamps the date and user, and sends a field-by-field copy of the entity under a
 * parent-specific token before closing. Refresh must run before any save, because Items and
 * SelectedHazard are only assigned there.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.CommonMaintainerRA;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.MaintainerRA
{
    public partial class AddMaintainerFcmDetailsDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// The hazard received through navigation; null means add mode, in which SaveHazardDetails
        /// marks the hazard active and visible. A refresh whose parameter is not a
        /// MarineMaintenanceParameter keeps the previous value.
        /// </summary>
        private MaintainerHazardDetailViewModel _hazardEntity = null;
        /// <summary>
        /// Prefix of the messenger token in Save, so only a listener registered with the same
        /// parent id and suffix receives the saved hazard.
        /// </summary>
        private string _parentId;
        #region Properties
        /// <summary>
        /// Replaced on every refresh. SaveCommandExecution loops over it directly, so it depends on
        /// Refresh having run first.
        /// </summary>
        private TabCollectionViewModel _items;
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

        /// <summary>
        /// A mapped copy of the navigated hazard, not the navigated object itself. It is null when
        /// no hazard or no entity was supplied, and CanSave then stays false.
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
        /// Risk value compared on save; the new risk count may not exceed this any more than the
        /// hazard's own InitialRiskCount.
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

        private RelayCommand _saveCommand;
        /// <summary>
        /// Created lazily on first access so that RaiseCommandChanges re-queries CanSave on the
        /// same command instance.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand
                    ?? (_saveCommand = new RelayCommand(SaveCommandExecution, CanSave));
            }
        }
        #endregion

        #region Constructor
        public AddMaintainerFcmDetailsDialogViewModel()
            : base("Add Further Control Measure", "Add Further Control Measure", null)
        {
        }
        #endregion

        #region Command Execution
        /// <summary>
        /// Title and description are not changed here, so they keep the values given in the
        /// constructor.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            // When the parameter is of another type, or null, the cast yields null and the hazard
            // and parent id from the previous refresh are reused.
            MarineMaintenanceParameter navigationParam = parameter as MarineMaintenanceParameter;
            if (navigationParam != null)
            {
                _hazardEntity = navigationParam.SharedObject as MaintainerHazardDetailViewModel;
                _parentId = navigationParam.ParentId;
            }
            // Load the hazard before building the tabs, because both tabs are constructed with
            // SelectedHazard.
            GetHazardData(_hazardEntity);
            InitialiseData();
        }

        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Unlike the add dialog, the initial likelihood, severity, risk count and risk factor are
        /// copied from the stored hazard's own initial fields, so the original risk survives later
        /// edits. The active status is also taken from the entity rather than forced to true.
        /// </summary>
        private HazardsDetail MapHazardDetailEntity(MaintainerHazardDetail selectedHazard)
        {
            HazardsDetail hazardDetailEntity = new HazardsDetail();
            {
                //Hidden properties which are mapped are Consolidated below
                hazardDetailEntity.HazardActiveStatus = selectedHazard.IsActive;
                hazardDetailEntity.HazardConsequences = selectedHazard.Consequences;
                hazardDetailEntity.HazardControls = selectedHazard.Controls;
                hazardDetailEntity.HazardDescription = selectedHazard.Description;
                hazardDetailEntity.HazardLikelihoodDescription = selectedHazard.LikelihoodDescription;
                hazardDetailEntity.HazardLikelihoodId = selectedHazard.LikelihoodId;
                hazardDetailEntity.HazardInitialLikelihoodId = selectedHazard.InitialLikelihoodId;
                hazardDetailEntity.HazardInitialSeverityId = selectedHazard.InitialSeverityId;
                hazardDetailEntity.InitialRiskCount = selectedHazard.InitialRiskCount;
                hazardDetailEntity.InitialHazardRiskFactor = selectedHazard.InitialRiskFactorDescription;
                hazardDetailEntity.HazardNo = selectedHazard.HazardNumber;
                hazardDetailEntity.HazardRiskFactor = selectedHazard.RiskFactorDescription;
                hazardDetailEntity.HazardseverityDescription = selectedHazard.SeverityDescription;
                hazardDetailEntity.HazardSeverityId = selectedHazard.SeverityId;
                if (selectedHazard.ReportedDate.HasValue)
                {
                    hazardDetailEntity.ReportedDate = selectedHazard.ReportedDate.Value;
                }
                hazardDetailEntity.RiskAssessmentHazardId = selectedHazard.RghId;
                hazardDetailEntity.RiskAssessmentVesselId = selectedHazard.RagId;
                hazardDetailEntity.RiskCount = selectedHazard.RiskCount;
                // The measure list is created only when the source holds at least one measure.
                // With a null or empty source, AdditionalControlMeasureDetails keeps whatever
                // default HazardsDetail gives it.
                if (selectedHazard.FurtherControlMeasure != null && selectedHazard.FurtherControlMeasure.Any())
                {
                    hazardDetailEntity.AdditionalControlMeasureDetails = new List<AdditionalControlMeasure>();
                    foreach (MaintainerFurtherControlMeasureDetail fcm in selectedHazard.FurtherControlMeasure)
                    {
                        AdditionalControlMeasure fcmEntity = new AdditionalControlMeasure();
                        fcmEntity.AdditionalControlMeasureId = fcm.MfcId;
                        // The measure number is stored on the entity in text form.
                        fcmEntity.AdditionalControlRARNumber = Convert.ToString(fcm.MfcNumber);
                        fcmEntity.FurtherRisk = fcm.FurtherRisk;
                        // These casts throw if a measure has no action or review date.
                        fcmEntity.ActionDate = (DateTime)fcm.ActionDate;
                        fcmEntity.ReviewDate = (DateTime)fcm.ReviewDate;
                        fcmEntity.UpdatedBy = fcm.UpdatedBy;
                        hazardDetailEntity.AdditionalControlMeasureDetails.Add(fcmEntity);
                    }
                }
            }
            return hazardDetailEntity;
        }

        /// <summary>
        /// Shows the hazard in the further-control-measure shape; without a hazard there is none.
        /// </summary>
        private void GetHazardData(MaintainerHazardDetailViewModel hazard)
        {
            // A new instance is built on every refresh, so unsaved edits from an earlier opening
            // of the dialog are discarded.
            SelectedHazard = hazard != null && hazard.Entity != null
                ? new HazardsDetailViewModel(MapHazardDetailEntity(hazard.Entity), NavigationContext, false)
                : null;
        }

        private void InitialiseData()
        {
            // Both tabs share the one SelectedHazard instance, so edits in either tab are visible
            // to the save checks.
            Items = new TabCollectionViewModel(NavigationContext, new TabItemViewModel[]
                {
                    new MaintainerFcmDetailsGeneralTabViewModel(NavigationContext, SelectedHazard),
                    new MaintainerFurtherControlMeasuresTabViewModel(NavigationContext, SelectedHazard),
                });
        }

        /// <summary>
        /// Only evaluated when RaiseCanExecuteChanged is raised on SaveCommand, so the button state
        /// follows the dirty flags only as often as RaiseCommandChanges is called.
        /// </summary>
        private bool CanSave()
        {
            // Save is enabled when the hazard itself or any single control measure row has been
            // changed.
            return SelectedHazard != null &&
                (SelectedHazard.IsDirty || (SelectedHazard.FurtherControlMeasuresList != null
                                            && SelectedHazard.FurtherControlMeasuresList.Any(x => x.IsDirty)));
        }
        #endregion

        private void SaveCommandExecution()
        {
            // Starts true and can only be switched off below, never back on.
            bool enableSave = true;
            // Check for edit mode.
            foreach (TabItemViewModel tabItem in Items)
            {
                // An exact type match is used, so a tab derived from this type is not counted.
                if (tabItem != null && tabItem.GetType() == typeof(MaintainerFurtherControlMeasuresTabViewModel))
                {
                    if (((MaintainerFurtherControlMeasuresTabViewModel)tabItem).SharedObject != null
                        && ((MaintainerFurtherControlMeasuresTabViewModel)tabItem).SharedObject.FurtherControlMeasuresList != null
                        && ((MaintainerFurtherControlMeasuresTabViewModel)tabItem).SharedObject.FurtherControlMeasuresList.IsInEditMode)
                    {
                        // A measure row still being edited blocks the save, because its values
                        // would not be committed yet.
                        enableSave = false;
                    }
                }
            }
            // Both the dialog's own Validate and the edit-mode check must pass. When either fails,
            // nothing further happens and no alert is shown from this method.
            if (Validate() && enableSave)
            {
                // Started without being awaited; any failure after the first await is not seen
                // here.
                SaveHazardDetails();
            }
        }

        /// <summary>
        /// Checks run in a fixed order, and the first one that fails shows an alert and returns
        /// with the dialog still open and its dirty flags unchanged: blank likelihood or severity,
        /// then missing measures or a risk count above 2, then a risk count that would rise above
        /// the initial risk.
        /// </summary>
        private async Task SaveHazardDetails()
        {
            if (Items != null && Items.Any())
            {
                // Only the first tab of exactly this type is asked to push its data; SetSaveData
                // runs before the checks so they see the measure values from that tab.
                foreach (TabItemViewModel tab in Items)
                {
                    if (tab != null && tab.GetType() == typeof(MaintainerFurtherControlMeasuresTabViewModel))
                    {
                        ((MaintainerFurtherControlMeasuresTabViewModel)tab).SetSaveData();
                        break;
                    }
                }
            }
            if (SelectedHazard != null)
            {
                // The description fields are checked along with the ids, so a selected id without
                // its description text is still refused.
                if (string.IsNullOrWhiteSpace(SelectedHazard.HazardLikelihoodId)
                    || string.IsNullOrWhiteSpace(SelectedHazard.HazardLikelihoodDescription)
                    || string.IsNullOrWhiteSpace(SelectedHazard.HazardSeverityId)
                    || string.IsNullOrWhiteSpace(SelectedHazard.HazardseverityDescription))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Likelihood, severity, risk factor cannot be blank.");
                    return;
                }

                // Fails when the list exists but is empty, or when the risk count is still 3 or
                // more; a null list passes the first part.
                if (!(SelectedHazard.FurtherControlMeasuresList == null
                    || SelectedHazard.FurtherControlMeasuresList.Any())
                    || SelectedHazard.RiskCount > 2)
                {
                    // For example, a hazard with a risk count of 3 is refused until the measures
                    // lower it to 2 or less.
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Add further control measures to lower the risk factor below 3.");
                    return;
                }

                // Skipped when InitialRiskCount is 0 or less. For example, with an initial count
                // of 6, a new count of 8 is refused and 4 is allowed.
                if (SelectedHazard.InitialRiskCount > 0 && (SelectedHazard.RiskCount > SelectedHazard.InitialRiskCount
                    || SelectedHazard.RiskCount > InitialRisk))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Risk factor cannot be increased.");
                    return;
                }

                // Each save stamps today's date as the reported date.
                SelectedHazard.ReportedDate = DateTime.Today;

                //Do the Save
                if (_hazardEntity == null)
                {
                    // In edit mode the existing active and visible flags are left as they are.
                    SelectedHazard.HazardActiveStatus = true;
                    SelectedHazard.IsHazardVisible = true;
                }

                // The previous cancellation token is released before a new one is taken for this
                // save.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                User _reportedBy = null;
                // The busy indicator is added before the user lookup, and the finally block
                // removes it whether the lookup succeeds, is cancelled or throws.
                AddIsBusy();
                try
                {
                    // A cancelled lookup is swallowed, so the save still goes ahead with the
                    // ReportedBy value the hazard already holds.
                    _reportedBy = await VMService.UserSessionData.GetCurrentUser();
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // A user without a display name leaves ReportedBy unchanged, rather than
                // overwriting it with a blank value.
                if (_reportedBy != null && !string.IsNullOrWhiteSpace(_reportedBy.UserDisplayName))
                {
                    SelectedHazard.ReportedBy = _reportedBy.UserDisplayName;
                }

                // Reached only after every check has passed and the user lookup has finished.
                Save();
            }
            else
            {
                if (string.IsNullOrWhiteSpace(SelectedHazard.HazardLikelihoodId)
                    || string.IsNullOrWhiteSpace(SelectedHazard.HazardLikelihoodDescription)
                    || string.IsNullOrWhiteSpace(SelectedHazard.HazardSeverityId)
                    || string.IsNullOrWhiteSpace(SelectedHazard.HazardseverityDescription))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Likelihood, severity, risk factor cannot be blank.");
                    return;
                }
            }

        }

        private void Save()
        {
            // Dirty flags are cleared first, so that CanSave reports false and closing does not
            // treat the hazard as holding unsaved changes.
            ClearAllIsDirty();
            // The parent receives a fresh HazardsDetail copied field by field from
            // SelectedHazard.Entity; lists and bookmark details are passed on as the same
            // references.
            HazardsDetail hazardEntity = new HazardsDetail();
            hazardEntity.AdditionalControlMeasureDetails = SelectedHazard.Entity.AdditionalControlMeasureDetails;
            hazardEntity.GenHazardBookmarkDetail = SelectedHazard.Entity.GenHazardBookmarkDetail;
            hazardEntity.HazardActiveStatus = SelectedHazard.Entity.HazardActiveStatus;
            hazardEntity.HazardConsequences = SelectedHazard.Entity.HazardConsequences;
            hazardEntity.HazardControls = SelectedHazard.Entity.HazardControls;
            hazardEntity.HazardDescription = SelectedHazard.Entity.HazardDescription;
            hazardEntity.HazardInitialLikelihoodId = SelectedHazard.Entity.HazardInitialLikelihoodId;
            hazardEntity.HazardInitialSeverityId = SelectedHazard.Entity.HazardInitialSeverityId;
            hazardEntity.HazardLikelihoodDescription = SelectedHazard.Entity.HazardLikelihoodDescription;
            hazardEntity.HazardLikelihoodId = SelectedHazard.Entity.HazardLikelihoodId;
            hazardEntity.HazardNo = SelectedHazard.Entity.HazardNo;
            hazardEntity.HazardRiskFactor = SelectedHazard.Entity.HazardRiskFactor;
            hazardEntity.HazardseverityDescription = SelectedHazard.Entity.HazardseverityDescription;
            hazardEntity.HazardSeverityId = SelectedHazard.Entity.HazardSeverityId;
            hazardEntity.InitialHazardRiskFactor = SelectedHazard.Entity.InitialHazardRiskFactor;
            hazardEntity.InitialRiskCount = SelectedHazard.Entity.InitialRiskCount;
            hazardEntity.ReportedBy = SelectedHazard.Entity.ReportedBy;
            hazardEntity.ReportedDate = SelectedHazard.Entity.ReportedDate;
            hazardEntity.RiskAssessmentHazardId = SelectedHazard.Entity.RiskAssessmentHazardId;
            hazardEntity.RiskAssessmentVesselId = SelectedHazard.Entity.RiskAssessmentVesselId;
            hazardEntity.RiskCount = SelectedHazard.Entity.RiskCount;
            hazardEntity.UpdatedSite = SelectedHazard.Entity.UpdatedSite;
            hazardEntity.VesselHazardBookmarkDetails = SelectedHazard.Entity.VesselHazardBookmarkDetails;
            hazardEntity.VesselId = SelectedHazard.Entity.VesselId;

            // The success alert is shown before the parent receives the message and before the
            // dialog closes.
            VMService.DialogService.AlertOnUI(MessageType.Success, "Further control measures added to hazard successfully.");
            // The token is the parent id plus a fixed suffix, so only the screen that opened this
            // dialog, listening on that same token, receives the copied hazard.
            Messenger.Default.Send(hazardEntity, _parentId + "FurtherControlMeasureAdded");
            // The message is sent before the dialog closes, so the parent can handle the result
            // while this view model still holds its data.
            CloseAfterSave();
        }

        /// <summary>
        /// Clears every dirty flag that CanSave reads, working from the tab collection down to the
        /// individual measure rows.
        /// </summary>
        private void ClearAllIsDirty()
        {
            // When Items is null nothing is cleared, not even the dialog's own dirty flag.
            if (Items != null)
            {
                // The collection's own flag is cleared before the flags of the tabs it holds.
                Items.ClearIsDirty();
                if (Items.Any())
                {
                    // Each tab, the hazard and every measure row are cleared as well, otherwise
                    // CanSave would stay true after a save.
                    Items.ToList().ForEach(x => x.ClearIsDirty());
                }
                if (SelectedHazard != null)
                {
                    SelectedHazard.ClearIsDirty();
                    // The measure list is cleared as a whole and then row by row, because CanSave
                    // checks each row's IsDirty separately.
                    if (SelectedHazard.FurtherControlMeasuresList != null)
                    {
                        SelectedHazard.FurtherControlMeasuresList.ClearIsDirty();
                        if (SelectedHazard.FurtherControlMeasuresList.Any())
                        {
                            SelectedHazard.FurtherControlMeasuresList.ToList().ForEach(x => x.ClearIsDirty());
                        }
                    }
                }
                // The dialog's own flag is cleared last, after every nested flag has been reset.
                ClearIsDirty();
            }
        }
    }
}
