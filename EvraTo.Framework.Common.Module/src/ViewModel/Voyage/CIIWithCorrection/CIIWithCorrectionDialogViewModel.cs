/*
 * Shows, for one port call or sea passage, a dialog listing its CII fuel-correction events with
 * per-fuel-type columns, a distance total and fuel footer totals. Refresh cancels any earlier
 * load, resolves the voyage activity, and then loads the vessel header, port details, header dates
 * and correction summary in parallel. The summary load builds the fuel columns first, then the
 * rows that take those columns, then the footer totals, and finally drops the zero-total columns.
 * Selecting a row enables ViewCorrectionCommand, which sends the user to the correction view or
 * the noon report view depending on where the dialog was opened from and the correction type.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common.Model.VesselDetails;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage.CIIWithCorrection
{
    public class CIIWithCorrectionDialogViewModel : BaseNavigationViewModel
    {
        #region Data Members

        /// <summary>
        /// Navigation parameter taken from Refresh; ViewCorrection later reads it and changes it in
        /// place before passing it on.
        /// </summary>
        private VoyageListParameter _parameter;
        private VoyageActivityReportViewModel _portCallActivity;
        private PortCallHeaderDetail _headerDates;
        private PortActivityDetailsViewModel _portDetails;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private SpecialisedObservableCollection<PosEventFuelCorrectionDetailViewModel> _activityList;
        private PosEventFuelCorrectionDetailViewModel _selectedItem;
        private bool _equipmentVisibility;
        private decimal? _totalDistance;
        private SpecialisedObservableCollection<VoyageAdjustmentParameterGenricColumn> _additionalColumns;
        private RelayCommand _viewCorrectionCommand;

        #endregion

        #region Properties

        public VoyageActivityReportViewModel PortCallActivity
        {
            get
            {
                return _portCallActivity;
            }
            set
            {
                Set(() => PortCallActivity, ref _portCallActivity, value);
            }
        }

        public PortCallHeaderDetail HeaderDates
        {
            get
            {
                return _headerDates;
            }
            set
            {
                Set(() => HeaderDates, ref _headerDates, value);
            }
        }

        public PortActivityDetailsViewModel PortDetails
        {
            get
            {
                return _portDetails;
            }
            set
            {
                Set(() => PortDetails, ref _portDetails, value);
            }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        public SpecialisedObservableCollection<PosEventFuelCorrectionDetailViewModel> ActivityList
        {
            get
            {
                return _activityList;
            }
            set
            {
                Set(() => ActivityList, ref _activityList, value);
            }
        }

        /// <summary>
        /// Each change re-evaluates ViewCorrectionCommand, whose CanExecute depends on a selection
        /// being present.
        /// </summary>
        public PosEventFuelCorrectionDetailViewModel SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                if (Set(() => SelectedItem, ref _selectedItem, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public bool EquipmentVisibility
        {
            get
            {
                return _equipmentVisibility;
            }
            set
            {
                Set(() => EquipmentVisibility, ref _equipmentVisibility, value);
            }
        }

        /// <summary>
        /// Raises TotalDistanceVisibility as well, since that property is computed from this value
        /// and has no field of its own.
        /// </summary>
        public decimal? TotalDistance
        {
            get
            {
                return _totalDistance;
            }
            set
            {
                if (Set(() => TotalDistance, ref _totalDistance, value))
                {
                    RaisePropertyChanged(() => TotalDistanceVisibility);
                }
            }
        }

        /// <summary>
        /// A null total counts as zero, so the distance is shown only for a strictly positive sum.
        /// </summary>
        public bool TotalDistanceVisibility
        {
            get
            {
                return (TotalDistance ?? 0) > 0;
            }
        }

        public SpecialisedObservableCollection<VoyageAdjustmentParameterGenricColumn> AdditionalColumns
        {
            get
            {
                return _additionalColumns;
            }
            set
            {
                Set(() => AdditionalColumns, ref _additionalColumns, value);
            }
        }

        /// <summary>
        /// Created on first access and kept; Cleanup clears the field, so the next access builds a
        /// fresh command.
        /// </summary>
        public RelayCommand ViewCorrectionCommand
        {
            get
            {
                return _viewCorrectionCommand ?? (_viewCorrectionCommand = new RelayCommand(ViewCorrection, CanViewCorrection));
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Async void override: the awaited loads run after Refresh has returned to its caller. A
        /// parameter that is not a VoyageListParameter leaves the dialog unchanged.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            _parameter = parameter as VoyageListParameter;
            if (_parameter != null)
            {
                // Cancels the token of any load still running from an earlier Refresh before a new
                // token is issued for this one.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                // An activity already carried by the parameter is used directly; otherwise it is
                // fetched by PosId before the other loads start.
                if (_parameter.VoyageActivity != null && !string.IsNullOrWhiteSpace(_parameter.VoyageActivity.ActivityId))
                {
                    PortCallActivity = new VoyageActivityReportViewModel(_parameter.VoyageActivity, NavigationContext);
                }
                else
                {
                    await SetVoyageActivityDetailsAsync(_parameter.PosId, token);
                }
                // These four loads run concurrently. The vessel header load gets no cancellation
                // token.
                await Task.WhenAll(GetVesselHeaderDetail(_parameter.VesselId),
                                   SetPortDetailsAsync(_parameter.PosId, token),
                                   SetHeaderDetailsAsync(_parameter.PosId, token),
                                   GetCIICorrectionSummary(_parameter.VesselId, _parameter.PosId, token));
            }
        }

        /// <summary>
        /// Re-evaluates CanExecute on this dialog's own command before handing off to the base
        /// implementation.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (ViewCorrectionCommand != null)
            {
                ViewCorrectionCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// A cancelled request is swallowed and leaves the response null, so neither the parameter
        /// nor PortCallActivity changes.
        /// </summary>
        private async Task SetVoyageActivityDetailsAsync(string posId, System.Threading.CancellationToken token)
        {
            VoyageActivityReport response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetVoyageActivityDetails(posId, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // Runs in finally so the busy marker is removed even when the request is
                // cancelled.
                RemoveIsBusy();
            }
            if (response != null && _parameter != null)
            {
                // Stored back on the parameter so the noon report navigation in ViewCorrection can
                // forward the fetched activity.
                _parameter.VoyageActivity = response;
                PortCallActivity = new VoyageActivityReportViewModel(response, NavigationContext);
            }
        }

        /// <summary>
        /// Reuses the existing header view model across refreshes and only points it at the new
        /// vessel before reloading it.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Same pattern as the activity load: busy bracket, swallowed cancellation, and an
        /// assignment only when data came back.
        /// </summary>
        private async Task SetPortDetailsAsync(string posId, System.Threading.CancellationToken token)
        {
            PortActivityDetails response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetSelectedPortCallDetail(posId, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null)
            {
                PortDetails = new PortActivityDetailsViewModel(response, NavigationContext);
            }
        }

        private async Task SetHeaderDetailsAsync(string posId, System.Threading.CancellationToken token)
        {
            // A blank posId skips the request, so HeaderDates keeps whatever it held before.
            if (!string.IsNullOrWhiteSpace(posId))
            {
                PortCallHeaderDetail response = null;
                AddIsBusy();
                try
                {
                    // The request is made by PosId alone; PsfId is sent as null.
                    response = await VMService.DataService.VesselServiceCoreAPI.GetPortCallHeaderDetail(new GetPortCallHeaderDetailRequest() { PosId = posId, PsfId = null }, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
                if (response != null)
                {
                    HeaderDates = response;
                }
            }
        }

        /// <summary>
        /// The summary is requested by PosId and VesId. The steps below must run in order: columns,
        /// then rows, then footers, then column pruning.
        /// </summary>
        private async Task GetCIICorrectionSummary(string _vesselId, string _posId, System.Threading.CancellationToken token)
        {
            if (ActivityList != null)
            {
                ActivityList = null;
            }
            List<PosEventFuelCorrectionDetail> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetCIICorrectionSummaryByPosId(new GetCIICorrectionSummaryByPosIdRequest() { PosId = _posId, VesId = _vesselId }, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // Reset to zero even when the request failed or returned nothing, so
            // TotalDistanceVisibility turns false in those cases.
            TotalDistance = default(decimal);
            if (response != null && response.Any())
            {
                response.ToList().ForEach(obj =>
                {
                   // Null distances add zero. For example, rows with 12.5, null and 7.5 give a
                   // TotalDistance of 20.
                   TotalDistance = TotalDistance + (obj.FcdDistance ?? default);
                });
                }
            // Must come before the rows are built, because each row view model receives
            // AdditionalColumns.
            SetColumnList(response);

            if (response != null && response.Any())
            {
                // Rows are built only when the response has items. Otherwise ActivityList stays
                // null and the selection and columns are cleared.
                ActivityList = new SpecialisedObservableCollection<PosEventFuelCorrectionDetailViewModel>(
               NavigationContext, response.Select(x => new PosEventFuelCorrectionDetailViewModel(x, NavigationContext, false, AdditionalColumns)));
                // The equipment column is shown only when at least one row has a non-empty
                // equipment name.
                EquipmentVisibility = ActivityList != null && ActivityList.Any(x => !string.IsNullOrEmpty(x.EquipmentName));
                // Selects the first row, which also enables ViewCorrectionCommand through the
                // SelectedItem setter.
                SelectedItem = ActivityList.FirstOrDefault();
            }
            else
            {
                SelectedItem = null;
                AdditionalColumns = null;
            }
            // Footers are computed only after the rows exist, because the totals are read from
            // each row's Columns.
            SetColumnFooter();
            // Must follow SetColumnFooter, since pruning is decided by the footer text computed
            // there.
            RemoveEmptyColumns();
        }

        /// <summary>
        /// The command is enabled only while a row is selected.
        /// </summary>
        private bool CanViewCorrection()
        {
            return SelectedItem != null;
        }

        private void ViewCorrection()
        {
            if (_parameter != null && SelectedItem != null)
            {
                // There are three routes. From a sea passage, an ice operation correction opens
                // the correction view and any other type opens the noon report. From elsewhere,
                // the correction view is always opened.
                if (_parameter.IsFromSeaPassage)
                {
                    if (!string.IsNullOrWhiteSpace(SelectedItem.PlkIdFuelCorrectionType) && SelectedItem.PlkIdFuelCorrectionType == EnumsHelper.GetKeyValue<FuelCorrectionCategoryType>(FuelCorrectionCategoryType.IceOperation))
                    {
                        // The same _parameter object is changed in place, so these values stay on
                        // it for any later navigation from this dialog.
                        _parameter.FcdId = ActivityList != null && SelectedItem != null ? SelectedItem.FcdId : null;
                        _parameter.IsViewMode = true;
                        _parameter.IsEditMode = false;
                        _parameter.EospDate = HeaderDates?.EOSP;
                        _parameter.EventDateForValidation = HeaderDates?.EventDateForValidation;
                        _parameter.FaopDate = HeaderDates?.FaopDate;
                        _parameter.PosId = SelectedItem.PosId;
                        _parameter.SpaId = _parameter.IsFromSeaPassage ? SelectedItem.SpaId : null;
                        // On this path IsFromSeaPassage is true, so the SpaId and FaopDate
                        // assigned above are kept.
                        _parameter.FaopDate = _parameter.IsFromSeaPassage ? _parameter.FaopDate : null;
                        VMService.ModuleNavigationService.VoyageReporting.NavigateToAddEditCorrectionView(NavigationContext, _parameter);
                    }
                    else
                    {
                        // Uses a new parameter object rather than _parameter, opened read-only and
                        // flagged as coming from the CII correction tab.
                        VMService.ModuleNavigationService.VoyageReporting.NavigateToAddEditSeaPassageNoonReport(NavigationContext, new VoyageListParameter
                        {
                            VesselId = _parameter.VesselId,
                            PosId = _parameter.PosId,
                            SpaId = SelectedItem.SpaId,
                            VoyageActivity = _parameter.VoyageActivity,
                            PlaId = SelectedItem.PlaId,
                            EventDateForValidation = _parameter.EventDateForValidation,
                            IsViewMode = true,
                            IsFromCIICorrectionTab = true
                        });
                    }
                }
                else
                {
                    _parameter.FcdId = ActivityList != null && SelectedItem != null ? SelectedItem.FcdId : null;
                    _parameter.IsViewMode = true;
                    _parameter.IsEditMode = false;
                    _parameter.EospDate = HeaderDates?.EOSP;
                    _parameter.EventDateForValidation = HeaderDates?.EventDateForValidation;
                    _parameter.FaopDate = HeaderDates?.FaopDate;
                    _parameter.PosId = SelectedItem.PosId;
                    // In this branch IsFromSeaPassage is false, so SpaId and FaopDate are both
                    // sent as null.
                    _parameter.SpaId = _parameter.IsFromSeaPassage ? SelectedItem.SpaId : null;
                    _parameter.FaopDate = _parameter.IsFromSeaPassage ? _parameter.FaopDate : null;
                    VMService.ModuleNavigationService.VoyageReporting.NavigateToAddEditCorrectionView(NavigationContext, _parameter);
                }
            }
        }

        /// <summary>
        /// Collects the distinct fuel types across all rows; a type already collected from an
        /// earlier row is skipped. If no fuel types are found, AdditionalColumns is not reassigned.
        /// </summary>
        private void SetColumnList(List<PosEventFuelCorrectionDetail> result)
        {
            List<PosEventFuelCorrectionAttributeDetail> fuels = new List<PosEventFuelCorrectionAttributeDetail>();
            result?.ToList().ForEach(x =>
            {
                if (x.FuelConsumptions != null)
                {
                    fuels.AddRange(x.FuelConsumptions.Where(a => !fuels.Select(fuel => fuel.PlkIdFuelType).Contains(a.PlkIdFuelType)));
                }
            });

            if (fuels != null && fuels.Any())
            {
                // One column per fuel type, keyed by the fuel type id. Its footer starts at "0",
                // so a column that never gets a computed total is removed by RemoveEmptyColumns.
                AdditionalColumns = new SpecialisedObservableCollection<VoyageAdjustmentParameterGenricColumn>(NavigationContext, fuels.Select(x => new VoyageAdjustmentParameterGenricColumn(NavigationContext)
                {
                    Identifier = x.PlkIdFuelType,
                    Header = !string.IsNullOrWhiteSpace(GetDescriptionFromValue(x.PlkIdFuelType)) ? GetDescriptionFromValue(x.PlkIdFuelType).ToUpper() : null,
                    HeaderToolTip = GetDescriptionFromValue(x.PlkIdFuelType),
                    HeaderStyle = "VoyageAdjusmentParameterCellTemplateHeaderStyle",
                    ContentTemplate = "VoyageAdjusmentParameterCellTemplate",
                    IsMandatory = false,
                    FooterStyle = "GridViewCustomDataColumnFooterDataStyle",
                    FooterValue = "0"
                }));
            }
        }

        private void SetColumnFooter()
        {

            // Skipped when there are no columns or no rows, leaving each footer at its initial
            // "0".
            if (AdditionalColumns != null && AdditionalColumns.Any() && ActivityList != null && ActivityList.Any())
            {
                foreach (var column in AdditionalColumns)
                {
                    var footerTotal = default(decimal);
                    // Sums the non-null values of this fuel type across all rows. For example,
                    // values 1.5 and 2 give a footer of "3.50".
                    ActivityList.ToList().ForEach(x => footerTotal += x.Columns.Where(y => y.Identifier == column.Identifier && y.ParameterValue != null).Sum(y => (decimal)y.ParameterValue));
                    column.FooterValue = string.Format("{0:0.00}", footerTotal);
                }
            }
        }

        /// <summary>
        /// Drops columns whose footer is blank or not above zero, for example "0" or "0.00", so a
        /// fuel type with no positive consumption is not shown.
        /// </summary>
        private void RemoveEmptyColumns()
        {
            if (AdditionalColumns != null && AdditionalColumns.Any())
            {
                // The list is materialised with ToList before RemoveRange, so the collection is
                // not read while items are being removed from it.
                AdditionalColumns.RemoveRange(AdditionalColumns.Where(x => string.IsNullOrWhiteSpace(x.FooterValue) || Convert.ToDecimal(x.FooterValue) <= 0).ToList());
            }
        }

        /// <summary>
        /// Maps a fuel type key to its FuelType member and returns that member's description; an
        /// unrecognised key yields an empty string.
        /// </summary>
        private string GetDescriptionFromValue(string id)
        {
            string description = "";
            if (Enum.TryParse(EnumsHelper.GetEnumItemFromKeyValue(typeof(FuelType), id), out FuelType enumValue))
            {
                description = EnumsHelper.GetDescription(enumValue);
            }
            return description;
        }

        /// <summary>
        /// Releases the child view models and collections this dialog created and drops their
        /// references. HeaderDates is only dropped because it is a plain data object with no
        /// Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            _viewCorrectionCommand = null;
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_headerDates != null)
            {
                _headerDates = null;
            }
            if (_portDetails != null)
            {
                _portDetails.Cleanup();
                _portDetails = null;
            }
            if (_activityList != null)
            {
                _activityList.Cleanup();
                _activityList = null;
            }
            if (_additionalColumns != null)
            {
                _additionalColumns.Cleanup();
                _additionalColumns = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
