/*
 * Lets the user edit manual-adjustment rows of lube oil grades for one vessel and one month, and
 * saves them as an onboard draft. RefreshAsync reads the vessel id, LOS id, month summary and save
 * callback from the navigation parameter. It then loads the reason lookups, and after that loads
 * the vessel header and the grade collection at the same time. A change to any loaded grade
 * re-evaluates SaveCommand, which is enabled only while some grade is dirty. A successful save
 * shows a message, invokes the callback with true, clears dirty flags on the contexts and grades,
 * and closes the view.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using MaintenanceAttributeLookup = EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption
{
    public class LubeOilUpdateAdjustmentViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Supplied by the navigation parameter and invoked with true only after a successful save;
        /// it stays null if no callback was passed.
        /// </summary>
        private Action<bool> OnSave;

        private string _vesselId;
        private string _losId;
        private LubeOilSummaryDetailViewModel _selectedMonthSummary;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private DateTime? _readingDate;
        private LubeOilGradeAdjustmentEditableCollection _lubeOilGrades;
        private List<MaintenanceAttributeLookup> _reasons;
        private bool _showOpeningStockColumn;

        #region Public Properties

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public DateTime? ReadingDate
        {
            get { return _readingDate; }
            set { Set(() => ReadingDate, ref _readingDate, value); }
        }

        public LubeOilGradeAdjustmentEditableCollection LubeOilGrades
        {
            get { return _lubeOilGrades; }
            set { Set(() => LubeOilGrades, ref _lubeOilGrades, value); }
        }

        public List<MaintenanceAttributeLookup> Reasons
        {
            get { return _reasons; }
            set { Set(() => Reasons, ref _reasons, value); }
        }

        /// <summary>
        /// Read-only for the view, so ExtractNavigationParameters sets the backing field and raises
        /// the change notification itself.
        /// </summary>
        public bool ShowOpeningStockColumn => _showOpeningStockColumn;


        #endregion

        #region Commands

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Created lazily. Its can-execute state is refreshed through RaiseCommandChanges
                // whenever a grade property changes.
                return _saveCommand ?? (_saveCommand = new RelayCommand(
                    SaveLubeOilAdjustmentData, CanSaveLubeOilConsumptionAndROB));
            }
        }

        #endregion
        public LubeOilUpdateAdjustmentViewModel()
            : base("Update Adjustment", "Update Adjustment", new ResourceIcon("LubeOilConsumptionGeometry"))
        {

            #region InDesignMode

            if (IsInDesignMode)
            {

                // Code runs in Blend --> create design time data.

            }

            #endregion
        }

        public override async Task RefreshAsync(object parameter)
        {
            ExtractNavigationParameters(parameter);
            // ExtractNavigationParameters must run first because all three loads read _vesselId,
            // and the grade load also reads _losId. Reasons is awaited on its own, and the header
            // and grades are then awaited together.
            await GetReasons();
            await Task.WhenAll(GetVesselHeaderDetail(), GetLubeOilGrades());
        }

        public override void RaiseCommandChanges()
        {
            // Checks the backing field rather than the property, so raising changes does not
            // create the command before the view asks for it.
            if (_saveCommand != null)
                SaveCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        private void ExtractNavigationParameters(object parameter)
        {
            if (parameter is LubeOilNavigationParameter navParam)
            {
                _vesselId = navParam.VesselId;
                _losId = navParam.LosId;
                // The as-cast gives null for any other summary type. In that case ReadingDate and
                // the opening stock flag keep their previous values.
                _selectedMonthSummary = navParam.MonthlySummaryData as LubeOilSummaryDetailViewModel;
                if (_selectedMonthSummary != null)
                {
                    // Moves the reading date to the last day of its month: first of the month,
                    // plus one month, minus one day. For example, any day in a 30-day month
                    // becomes day 30 of that month.
                    ReadingDate = new DateTime(_selectedMonthSummary.ReadingDate.Year, _selectedMonthSummary.ReadingDate.Month, 1).AddMonths(1).AddDays(-1);
                    _showOpeningStockColumn = _selectedMonthSummary.HasOpeningStockEntry;
                    RaisePropertyChanged(() => ShowOpeningStockColumn);
                }
                OnSave = navParam.OnSave;
            }
        }

        private async Task GetReasons()
        {
            // If the request is cancelled, result stays null and Reasons keeps its earlier value.
            // The busy counter is released in every case by the finally block.
            var cancelToken = CreateCurrentCancelationToken();

            AddIsBusy();
            var request = new MaintenanceAttributeDetailRequest
            {
                LookupCodes = new List<string>() { EnumsHelper.GetKeyValue(MaintenanceAttributeLookupCode.ReasonForRobUpdate) }
            };

            List<MaintenanceAttributeLookup> result = null;

            try
            {
                result = await VMService.DataService.SSMarineAPI.GetMaintenanceAttributeDetail(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
                // request cancelled
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                // Keeps only the entries whose lookup code matches the one requested, dropping any
                // other codes the service returns.
                Reasons = result.Where(y => y.LookupCode == EnumsHelper.GetKeyValue(MaintenanceAttributeLookupCode.ReasonForRobUpdate)).ToList();
            }
        }

        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                // The header view model is built once and reused on later refreshes; only its
                // VesselId is updated before each reload.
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

        private async Task GetLubeOilGrades()
        {
            var cancelToken = CreateCurrentCancelationToken();
            var request = new LubeOilGradeConsumptionRequest
            {
                VesselId = _vesselId,
                LosId = _losId,
            };
            // A new collection replaces the previous one on every refresh, built from the same
            // vessel and LOS ids.
            LubeOilGrades = new LubeOilGradeAdjustmentEditableCollection(NavigationContext, request);
            await LubeOilGrades.RefreshItems(cancelToken);
            if (LubeOilGrades != null && LubeOilGrades.Any())
            {
                // Subscribes each loaded grade so that any of its property changes re-evaluates
                // whether SaveCommand can run.
                LubeOilGrades.ToList().ForEach(x =>
                {
                    x.PropertyChanged += LubeOilGrade_PropertyChanged;
                });
            }
        }

        private void LubeOilGrade_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        private bool CanSaveLubeOilConsumptionAndROB()
        {
            // False until the grades are loaded. After that it is true as soon as at least one
            // grade reports unsaved edits.
            return LubeOilGrades!=null && LubeOilGrades.Any(x => x.IsDirty);
        }

        private void SaveLubeOilAdjustmentData()
        {
            // RelayCommand takes a synchronous action, so the async save is started and its task
            // is not awaited.
            var task = SaveLubeOilAdjustmentDataAsync();
        }

        private async Task SaveLubeOilAdjustmentDataAsync()
        {
            AddIsBusy();
            // The previous token is released before a fresh one is created, so the save runs under
            // its own cancellation token.
            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();
            UpdateResponse<SaveLubeOilRobAndConsumptionRequest> response = null;

            // GradeRobData sends only rows that belong to dirty grades, are new or dirty, and
            // carry the manual adjustment attribute. For example, a dirty grade with a new
            // manual-adjustment row and an edited row of another attribute sends only the first
            // row's entity.
            var request = new SaveLubeOilRobAndConsumptionRequest
            {
                VesselId = _vesselId,
                LosId = _losId,
                ReadingDate = ReadingDate,
                MlaIdStatus = EnumsHelper.GetKeyValue(LubeOilConsumptionStatus.Draft),
                MlaIdSourceType = EnumsHelper.GetKeyValue(LubeOilConsumptionSourceType.Onboard),
                GradeRobData = LubeOilGrades?
                               .Where(x => x.IsDirty && x.GradeConsumptionAndRobData != null && x.GradeConsumptionAndRobData.Any())
                               .SelectMany(y => y.GradeConsumptionAndRobData)
                               .Where(z => (z.IsDirty || z.IsNew) && z.MlaIdAttribute == EnumsHelper.GetKeyValue(LubeOilConsumptionAttribute.ManualAdjustment))
                               .Select(e => e.Entity).ToList()
            };

            try
            {
                response = await VMService.DataService.VesselPMSService.SaveLubeOilRobAndConsumption(request, cancellationToken);
            }
            catch (OperationCanceledException)
            {
                // request cancelled
            }
            finally
            {
                RemoveIsBusy();
            }

            // On a cancelled or failed save nothing further happens, and the view stays open with
            // its dirty state intact.
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Lube oil adjustment data saved successfully.");
                OnSave?.Invoke(true);
                ClearAllIsDirty();
                CloseAfterSave();
            }
        }

        private void ClearAllIsDirty()
        {
            // Clears dirty state on this context, its parent, the collection and every grade, so
            // nothing is left marked as unsaved when CloseAfterSave runs.
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
                if (NavigationContext.ParentNavigationContext != null)
                    NavigationContext.ParentNavigationContext.ClearIsDirty();
            }

            if (LubeOilGrades != null && LubeOilGrades.Any())
            {
                LubeOilGrades.ClearIsDirty();
                LubeOilGrades.ToList().ForEach(x =>
                {
                    x.ClearIsDirty();
                });
            }
        }

        /// <summary>
        /// Releases the lookup list, the child view models, the command and the callback before the
        /// base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_reasons != null)
            {
                _reasons.Clear();
                _reasons = null;
            }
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

            _saveCommand = null;
            OnSave = null;
            base.Cleanup();
        }
    }
}
