/*
 * Runs a dialog that adds further control measures to an existing risk-assessment hazard. Refresh
 * reads the navigation parameter and copies the hazard into a new HazardsDetail-based view model,
 * SelectedHazard. Two tabs (general and FCM) are then built around that same SelectedHazard
 * object. SaveCommand is enabled only while the hazard or one of its further control measures is
 * dirty. Saving stops if the FCM list is still being edited or validation fails; otherwise it
 * checks the likelihood, severity and risk values, stamps the report date and user, and sends the
 * entity through the Messenger under the parent id captured in Refresh.
 */
#region Using Directives

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.View.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Risklibrary;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Constant;

#endregion Using Directives

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{
    public partial class AddFurtherControlMeasureViewModel : BaseNavigationViewModel
    {
        #region Field Members

        /// <summary>
        /// Last parameter seen by Refresh; it stays as it was when a later parameter is not a
        /// RiskAssessmentParameters.
        /// </summary>
        private RiskAssessmentParameters _refreshParameter;
        /// <summary>
        /// Hazard passed in through SharedObject; when it is null at save time the hazard is marked
        /// active and visible.
        /// </summary>
        private HazardDetailViewModel _hazardEntity;
        /// <summary>
        /// Vessel and group ids captured in Refresh and written onto the entity in Save before it
        /// is sent.
        /// </summary>
        private string _ragId;
        private string _vesselId;
        /// <summary>
        /// Messenger token, so only recipients registered with this id receive the saved hazard.
        /// </summary>
        private string _parentId;
        private TabCollectionViewModel _items;
        private HazardsDetailViewModel _selectedHazard;
        private int _initialRisk;
        private int? _maxHazardNumber = 0;

        private RelayCommand _saveCommand;

        #endregion Field Members

        #region Properties

        public TabCollectionViewModel Items
        {
            get { return _items; }
            set
            {
                Set(() => Items, ref _items, value);
            }
        }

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
        /// Created lazily on first access; CanSave is re-evaluated whenever RaiseCanExecuteChanged
        /// is called from RaiseCommandChanges.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand
                    ?? (_saveCommand = new RelayCommand(SaveCommandExecution, CanSave));
            }
        }

        #endregion Properties

        #region Constructor

        public AddFurtherControlMeasureViewModel() : base("Add Further Control Measure", "Add Further Control Measure", new ResourceIcon("CommonGeometry"))
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion Constructor
        #region Refresh
        /// <summary>
        /// Ids and hazard are read from the parameter only when it is a RiskAssessmentParameters;
        /// GetHazardData and InitialiseData still run either way, using whatever _hazardEntity
        /// already holds.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            _refreshParameter = parameter as RiskAssessmentParameters;
            if (_refreshParameter != null)
            {
                _hazardEntity = _refreshParameter.SharedObject as HazardDetailViewModel;
                _parentId = _refreshParameter.ParentId;
                _vesselId = _refreshParameter.VesselId;
                _maxHazardNumber = _refreshParameter.MaxHazardNumber;
                if (_hazardEntity != null)
                {
                    _ragId = _hazardEntity.RagId;
                }
            }
            // SelectedHazard must be built before InitialiseData, because each tab receives
            // SelectedHazard when it is constructed.
            GetHazardData(_hazardEntity);

            InitialiseData();
        }
        #endregion Refresh
        #region Command Changes

        /// <summary>
        /// Refreshes SaveCommand and makes control measures mandatory on the hazard.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            // The key check means the HazardControls rule is added only when no rule with that key
            // exists yet, not on every command refresh.
            if (SelectedHazard != null && SelectedHazard.ValidationRules != null
                && !SelectedHazard.ValidationRules.Any(x => x.Key.Equals(nameof(HazardsDetailViewModel.HazardControls))))
            {
                SelectedHazard.IsControlMeasureMandatory = true;
                SelectedHazard.AddValidation();
            }

            base.RaiseCommandChanges();
        }
        #endregion Command Changes

        #region Methods
        /// <summary>
        /// Shows the hazard in the further-control-measure shape; without a hazard there is none.
        /// </summary>
        private void GetHazardData(HazardDetailViewModel hazard)
        {
            // A hazard without an Entity is treated like a missing one, and SelectedHazard becomes
            // null.
            SelectedHazard = hazard != null && hazard.Entity != null
                ? new HazardsDetailViewModel(MapHazardDetailEntity(hazard.Entity), NavigationContext, false)
                : null;
        }

        /// <summary>
        /// Copies the hazard's fields one to one into the HazardsDetail shape, including both the
        /// initial and the current likelihood, severity and risk values.
        /// </summary>
        private HazardsDetail MapHazardDetailEntity(HazardDetail selectedHazard)
        {
            HazardsDetail _hazardsDetail = new HazardsDetail
            {
                HazardActiveStatus = selectedHazard.IsActive,
                HazardConsequences = selectedHazard.Consequences,
                HazardControls = selectedHazard.Controls,
                HazardDescription = selectedHazard.Description,
                HazardLikelihoodDescription = selectedHazard.LikelihoodDescription,
                HazardLikelihoodId = selectedHazard.LikelihoodId,
                HazardInitialLikelihoodId = selectedHazard.InitialLikelihoodId,
                HazardInitialSeverityId = selectedHazard.InitialSeverityId,
                InitialRiskCount = selectedHazard.InitialRiskCount,
                InitialHazardRiskFactor = selectedHazard.InitialRiskFactorDescription,
                HazardNo = selectedHazard.HazardNumber,

                HazardRiskFactor = selectedHazard.RiskFactorDescription,
                HazardseverityDescription = selectedHazard.SeverityDescription,
                HazardSeverityId = selectedHazard.SeverityId,
            };
            // The reported date is copied only when the source has one; otherwise the new object
            // keeps its own default.
            if (selectedHazard.ReportedDate != null)
            {
                _hazardsDetail.ReportedDate = Convert.ToDateTime(selectedHazard.ReportedDate.Value);
            }
            _hazardsDetail.RiskAssessmentHazardId = selectedHazard.RghId;
            _hazardsDetail.RiskAssessmentVesselId = selectedHazard.RagId;

            _hazardsDetail.RiskCount = selectedHazard.RiskCount;
            // The further-control-measure list is created only when the source has at least one
            // entry, and each RfcNumber is stored as a string.
            if (selectedHazard.FurtherControlMeasure != null && selectedHazard.FurtherControlMeasure.Any())
            {
                _hazardsDetail.AdditionalControlMeasureDetails = new List<AdditionalControlMeasure>();
                foreach (var farControlMeasure in selectedHazard.FurtherControlMeasure)
                {
                    AdditionalControlMeasure _additionalControlMeasure = new AdditionalControlMeasure()
                    {
                        AdditionalControlMeasureId = farControlMeasure.RfcId,
                        ActionDate = Convert.ToDateTime(farControlMeasure.ActionDate),
                        AdditionalControlRARNumber = farControlMeasure.RfcNumber.ToString(),
                        FurtherRisk = farControlMeasure.FurtherRisk,
                        ReviewDate = Convert.ToDateTime(farControlMeasure.ReviewDate),
                        UpdatedBy = farControlMeasure.UpdatedBy,
                        UpdatedSite = farControlMeasure.UpdatedSite

                    };
                    _hazardsDetail.AdditionalControlMeasureDetails.Add(_additionalControlMeasure);



                }
            }
            return _hazardsDetail;
        }
        /// <summary>
        /// Both tabs get the same SelectedHazard instance, so edits in either tab land on the
        /// object that CanSave and SaveHazardDetails read.
        /// </summary>
        private void InitialiseData()
        {
            Items = new TabCollectionViewModel(NavigationContext,
                  new TabItemViewModel[]{new FurtherControlMeasureGeneralTabViewModel(NavigationContext, SelectedHazard),
                      new FCMTabViewModel(NavigationContext, SelectedHazard)

                  });
        }

        /// <summary>
        /// For example, an unchanged hazard with one edited further control measure still enables
        /// Save, while a null hazard always disables it.
        /// </summary>
        private bool CanSave()
        {
            return SelectedHazard != null && (SelectedHazard.IsDirty || (SelectedHazard.FurtherControlMeasuresList != null && SelectedHazard.FurtherControlMeasuresList.Any(x => x.IsDirty)));
        }

        /// <summary>
        /// Blocks the save while any FCM tab still has its further-control-measure list in edit
        /// mode.
        /// </summary>
        private void SaveCommandExecution()
        {

            bool save = true; ;

            foreach (TabItemViewModel _tab in Items)
            {
                // Matches the exact FCMTabViewModel type only, so a subclass of it would not be
                // checked.
                if (_tab != null && _tab.GetType() == typeof(FCMTabViewModel))
                {
                    if (((FCMTabViewModel)_tab).SharedObject != null && ((FCMTabViewModel)_tab).SharedObject.FurtherControlMeasuresList != null &&
                        ((FCMTabViewModel)_tab).SharedObject.FurtherControlMeasuresList.IsInEditMode)
                    {
                        save = false;

                    }
                }
            }

            // Validate() is the left operand, so it runs and reports errors even when the
            // edit-mode check has already blocked the save.
            if (Validate() && save)
            {
                // Started without awaiting, so the command returns before the user lookup and the
                // save finish.
                _ = SaveHazardDetails();
            }
        }
        /// <summary>
        /// Pushes the FCM tab's data, checks the values, fills in the report date and user, and
        /// then calls Save.
        /// </summary>
        private async Task SaveHazardDetails()
        {
            // Only the first FCM tab gets SetSaveData, and this happens before the checks below
            // read SelectedHazard.
            if (Items != null && Items.Any())
            {
                foreach (TabItemViewModel _tab in Items)
                {
                    if (_tab != null && _tab.GetType() == typeof(FCMTabViewModel))
                    {
                        ((FCMTabViewModel)_tab).SetSaveData();
                        break;
                       
                     
                    }
                }
            }

            if (SelectedHazard != null)
            {
                // All four likelihood and severity fields must be non-blank before any of the risk
                // checks run.
                if (string.IsNullOrWhiteSpace(SelectedHazard.HazardLikelihoodId) ||
                    string.IsNullOrWhiteSpace(SelectedHazard.HazardLikelihoodDescription) ||
                    string.IsNullOrWhiteSpace(SelectedHazard.HazardSeverityId) ||
                    string.IsNullOrWhiteSpace(SelectedHazard.HazardseverityDescription))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Likelihood, severity, risk factor cannot be blank.");
                    return;
                }
                // Rejects an empty but non-null measure list, or a current risk above 2; for
                // example, RiskCount 3 is refused while 2 passes this check.
                if ((SelectedHazard.FurtherControlMeasuresList != null && !SelectedHazard.FurtherControlMeasuresList.Any()) || SelectedHazard.RiskCount > 2)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Add further control measures to lower the risk factor below 3.");
                    return;
                }
                // The current risk may not exceed either InitialRiskCount from the hazard or the
                // InitialRisk property.
                if (SelectedHazard.RiskCount > SelectedHazard.InitialRiskCount || SelectedHazard.RiskCount > InitialRisk)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Risk factor cannot be increased.");
                    return;
                }
                // Only the date part is kept, since DateTime.Today has no time of day.
                SelectedHazard.ReportedDate = DateTime.Today;
                if (_hazardEntity == null)
                {
                    SelectedHazard.HazardActiveStatus = true;

                    SelectedHazard.IsHazardVisible = true;
                }

                // The old cancellation token is released before a new one is taken for this save.
                ReleaseCurrentCancelationToken();

                var token = GetCurrentCancellationToken();
                User _reportedBy = null;
                // The busy indicator is removed in finally, so it clears even if the user lookup
                // throws.
                AddIsBusy();
                try
                {
                    _reportedBy = await VMService.UserSessionData.GetCurrentUser();

                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (_reportedBy != null && !string.IsNullOrWhiteSpace(_reportedBy.UserDisplayName))
                {
                    SelectedHazard.ReportedBy = _reportedBy.UserDisplayName;
                }

                // Reached only after every check above has passed.
                Save();
            }
            else if (string.IsNullOrWhiteSpace(SelectedHazard.HazardLikelihoodId) ||
            string.IsNullOrWhiteSpace(SelectedHazard.HazardLikelihoodDescription) ||
            string.IsNullOrWhiteSpace(SelectedHazard.HazardSeverityId) ||
            string.IsNullOrWhiteSpace(SelectedHazard.HazardseverityDescription))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Likelihood, severity, risk factor cannot be blank.");
                return;
            }

        }

        /// <summary>
        /// Completes the entity, clears dirty state, closes the dialog and notifies the parent.
        /// </summary>
        private void Save()
        {
            // The vessel and group ids from Refresh go onto the entity before it is broadcast.
            if (SelectedHazard != null && SelectedHazard.Entity != null)
            {
                SelectedHazard.Entity.VesselId = _vesselId;
                SelectedHazard.Entity.RiskAssessmentVesselId = _ragId;
            }
            ClearAllIsDirty();

            CloseAfterSave();
            VMService.DialogService.AlertOnUI(MessageType.Info, "Further control measures added to hazard successfully.");
            // Sent with _parentId as the token, so only a listener registered for HazardsDetail
            // with that same token receives it.
            Messenger.Default.Send<HazardsDetail>(SelectedHazard.Entity, _parentId);
            ClearAllIsDirty();
            CloseAfterSave();
        }
        /// <summary>
        /// Clears dirty flags on the tab collection, each tab, the hazard, its measure list and
        /// each measure, and finally this view model, which leaves CanSave false.
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (Items != null)
            {
                Items.ClearIsDirty();

                if (Items.Any())
                {
                    Items.ToList().ForEach(x => x.ClearIsDirty());
                }
                {
                    if (SelectedHazard != null)
                    {
                        SelectedHazard.ClearIsDirty();

                        if (SelectedHazard.FurtherControlMeasuresList != null)
                        {
                            SelectedHazard.FurtherControlMeasuresList.ClearIsDirty();

                            if (SelectedHazard.FurtherControlMeasuresList.Any())
                            {
                                SelectedHazard.FurtherControlMeasuresList.ToList().ForEach(x => x.ClearIsDirty());
                            }

                        }
                    }
                    ClearIsDirty();
                }
            }
        }
        #endregion Methods
    }
}
