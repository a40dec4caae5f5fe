/*
 * Drives a screen that records a vessel's lube oil opening stock, made of a reading date plus a
 * remaining-on-board (ROB) value per grade. RefreshAsync reads the vessel id, date and save
 * callback from a LubeOilNavigationParameter, registers the date rule, then loads the vessel
 * header and the vessel's lube oil grades at the same time. Each grade is wrapped in a detail view
 * model whose property changes re-evaluate both commands. Saving validates, sends missing numeric
 * values as zero in one request with the opening status, and on a true result alerts the user,
 * invokes the callback, clears dirty flags and closes. Cancel clears the same flags and closes
 * without saving.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Maintainer;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Error;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.Model.Port;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption
{
    public class LubeOilOpeningStockViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Supplied by the navigation parameter; invoked with true only after a successful save,
        /// and released in Cleanup.
        /// </summary>
        private Action<bool> OnSave;

        #region Private Properties

        private string _vesselId;
        private bool _navigatedFromDashboard;

        #endregion

        #region Public Properties

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private DateTime? _openingStockDate;
        public DateTime? OpeningStockDate
        {
            get { return _openingStockDate; }
            set
            {
                // Set returns true only when the value actually changes, so both commands, whose
                // enablement depends on the date, are re-queried only then.
                if (Set(() => OpeningStockDate, ref _openingStockDate, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private SpecialisedObservableCollection<LubeOilOpeningStockGradeDetailViewModel> _lubeOilGrades;
        public SpecialisedObservableCollection<LubeOilOpeningStockGradeDetailViewModel> LubeOilGrades
        {
            get { return _lubeOilGrades; }
            set { Set(() => LubeOilGrades, ref _lubeOilGrades, value); }
        }

        private List<UnitOfMeasureResponse> _units;
        public List<UnitOfMeasureResponse> Units
        {
            get { return _units; }
            set { Set(() => Units, ref _units, value); }
        }

        #endregion

        #region Commands

        private RelayCommand _saveOpeningStockCommand;
        public RelayCommand SaveOpeningStockCommand
        {
            // Created on first access; CanSaveOpeningStock is re-evaluated each time
            // RaiseCommandChanges runs.
            get { return _saveOpeningStockCommand ?? (_saveOpeningStockCommand = new RelayCommand(SaveOpeningStock, CanSaveOpeningStock)); }
        }

        private RelayCommand _cancelCommand;
        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel)); }
        }

        #endregion

        public LubeOilOpeningStockViewModel()
            : base("LO Opening Stock", "LO Opening Stock", new ResourceIcon("LubeOilConsumptionGeometry"))
        {
        }

        public override async Task RefreshAsync(object parameter)
        {
            // Must run first because both loaders depend on _vesselId; a parameter of any other
            // type leaves the earlier values in place.
            ExtractNavigationParameters(parameter);

            AddValidation();
            await GetViewDataAsync();
        }

        public override void RaiseCommandChanges()
        {
            SaveOpeningStockCommand?.RaiseCanExecuteChanged();
            CancelCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        public override bool Validate()
        {
            // Starts from the base property rules, including the date rule from AddValidation, and
            // then adds the grade checks.
            var isValid = base.Validate();

            if (LubeOilGrades != null && LubeOilGrades.Any())
            {
                // At least one grade needs a ROB; for example, with three grades all lacking a ROB
                // this shows a warning and returns false without validating each grade.
                if (!LubeOilGrades.Any(x => x.CurrentRob.HasValue))
                {
                    isValid = false;
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Enter ROB for atleast one grade.");
                }
                else
                {
                    // isValid sits after && so every grade's Validate still runs after an earlier
                    // failure, letting each grade report its own errors.
                    LubeOilGrades.ToList().ForEach(x => isValid = x.Validate() && isValid);
                }
            }

            return isValid;
        }

        #region Private Methods

        private void ExtractNavigationParameters(object parameter)
        {
            if (parameter is LubeOilNavigationParameter navigationParameter)
            {
                _vesselId = navigationParameter.VesselId;
                _navigatedFromDashboard = navigationParameter.NavigatedFromDashboard;
                // Writes the backing field, so the setter's RaiseCommandChanges is skipped; the
                // explicit notification still updates the binding.
                _openingStockDate = navigationParameter.ReadingDate;
                RaisePropertyChanged(() => OpeningStockDate);
                OnSave = navigationParameter.OnSave;
            }
        }

        private void AddValidation()
        {
            AddPropertyValidation(() => OpeningStockDate, () => {
                if (!OpeningStockDate.HasValue)
                {
                    return "Enter Opening Reading date.";
                }

                // An empty string means the date passes validation.
                return string.Empty;
            });
        }

        #region Get Data Methods

        private async Task GetViewDataAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                // Both loads run concurrently, and the busy indicator added above stays raised
                // until both have finished or one throws.
                await Task.WhenAll(
                    GetVesselHeaderDetail(),
                    GetVesselLubeOilGrades(cancelToken)
                );
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetVesselHeaderDetail()
        {
            // The header model is created once and reused on later refreshes; only its VesselId is
            // reassigned.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;

            AddIsBusy();
            try
            {
                await VesselHeaderDetail.RefreshDetail();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetVesselLubeOilGrades(CancellationToken cancelToken)
        {
            List<VesselLubeOilGradeDetail> lubeOilGrades = null;
            try
            {
                // With a blank vessel id nothing is fetched, and any grades already shown are
                // kept.
                if (!String.IsNullOrWhiteSpace(_vesselId))
                {
                    lubeOilGrades = await VMService.DataService.VesselPMSService
                                                           .GetVesselLubeOilGrades(_vesselId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                // Task cancelled - move on
            }

            // A null or empty result, including after cancellation, leaves LubeOilGrades as it was
            // instead of clearing it.
            if (lubeOilGrades != null && lubeOilGrades.Any())
            {
                LubeOilGrades = new SpecialisedObservableCollection<LubeOilOpeningStockGradeDetailViewModel>(NavigationContext, 
                                    lubeOilGrades.Select(x => new LubeOilOpeningStockGradeDetailViewModel(x, NavigationContext)));
                // Subscribing each grade lets edits to its ROB or dirty state enable or disable
                // Save and Cancel.
                LubeOilGrades.ToList().ForEach(x => x.PropertyChanged += LubeOilGrade_PropertyChanged);
            }
        }

        private void LubeOilGrade_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        private async Task GetUnitOfMeasure(CancellationToken token)
        {
            // Requests only the units that belong to the PMSVessel module; if the call is
            // cancelled, Units keeps its previous value.
            var request = new UnitOfMeasureRequest()
            {
                UseInModule = UnitOfMeasureModule.PMSVessel.GetKeyValue()
            };

            try
            {
                Units = await VMService.DataService.MaintainerService.GetUnitOfMeasure(request, token);
            }
            catch (OperationCanceledException)
            {
                // Task cancelled - move on
            }
        }

        #endregion

        #region Save Data Methods

        private bool CanSaveOpeningStock()
        {
            // Enabled once a date is set or any grade has a ROB or is dirty; the stricter checks
            // in Validate run only when the command executes.
            return OpeningStockDate.HasValue || (LubeOilGrades != null &&
                                                LubeOilGrades.Any(x => x.CurrentRob.HasValue || x.IsDirty));
        }

        private void SaveOpeningStock()
        {
            if (Validate())
            {
                // Runs the save without awaiting it, so the command returns at once while the
                // request is in progress.
                _ = SaveOpeningStockAsync();
            }
        }

        private async Task SaveOpeningStockAsync()
        {
            UpdateResponse<bool> response = null;

            // Flattens every grade's ConsumptionAndRobData into one sequence and skips grades
            // whose list is null; a null LubeOilGrades gives an empty sequence. The query is lazy,
            // so it is evaluated again by Any, by foreach and by ToList.
            var openingStockData = (LubeOilGrades ?? Enumerable.Empty<LubeOilOpeningStockGradeDetailViewModel>()).Where(g => g.ConsumptionAndRobData != null).SelectMany(x => x.ConsumptionAndRobData);
            if (openingStockData != null && openingStockData.Any())
            {
                foreach (var item in openingStockData)
                {
                    if (!item.AttributeNumericValue.HasValue)
                    {
                        // Blank values are sent as zero. For example, an item left empty next to
                        // one holding 120 is sent as 0 and 120.
                        item.AttributeNumericValue = 0;
                    }
                }
            }

            var request = new SaveLubeOilOpeningStockRequest()
            {
                VesselId = _vesselId,
                ReadingDate = OpeningStockDate,
                MlaIdStatus = LubeOilConsumptionStatus.Opening.GetKeyValue(),
                OpeningStockData = openingStockData.ToList()
            };

            // A default token, which cannot be cancelled.
            var cancelToken = new CancellationToken();

            AddIsBusy();
            try
            {
                // Without a vessel id no call is made, response stays null, and the screen stays
                // open with no message.
                if (!String.IsNullOrWhiteSpace(_vesselId))
                {
                    response = await VMService.DataService.VesselPMSService.SaveLubeOilOpeningStock(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                // Task cancelled - move on
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null or false response leaves the screen open and shows no error here.
            if (response != null && response.Result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Lube Oil Opening Stock saved successfully.");

                OnSave?.Invoke(true);

                // Dirty state is cleared before closing, in the same order Cancel uses.
                ClearDirty();
                CloseAfterSave();
            }
        }

        #endregion

        private bool CanCancel()
        {
            // Uses the same condition as CanSaveOpeningStock, so Cancel and Save are enabled and
            // disabled together.
            return OpeningStockDate.HasValue || (LubeOilGrades != null &&
                                                LubeOilGrades.Any(x => x.CurrentRob.HasValue || x.IsDirty));
        }

        private void Cancel()
        {
            // Discards edits without saving and never invokes OnSave.
            ClearDirty();
            CloseAfterSave();
        }

        private void ClearDirty()
        {
            ClearIsDirty();
            // Clears this view's navigation context and its direct parent only; contexts further
            // up are left as they are.
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
                if (NavigationContext.ParentNavigationContext != null)
                {
                    NavigationContext.ParentNavigationContext.ClearIsDirty();
                }
            }

            if (LubeOilGrades != null && LubeOilGrades.Any())
            {
                LubeOilGrades.ToList().ForEach(g => g.ClearIsDirty());
            }
        }

        public override void Cleanup()
        {
            // Works on the backing fields, so no property-change notifications are raised during
            // teardown.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_lubeOilGrades != null)
            {
                _lubeOilGrades.Cleanup();
                _lubeOilGrades = null;
            }

            // After these are nulled, the next read of a command property creates a new command.
            OnSave = null;
            _saveOpeningStockCommand = null;
            _cancelCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
