/*
 * Wraps a voyage daily order detail record for an editable grid, exposing its dates, ordered
 * speed, ordered RPM and reason as properties that write through to the wrapped entity.
 * OnInitialised registers the validation rules and builds a list of fuel consumption wrappers from
 * the entity's details; those details also decide whether the consumption grid is shown. Fuel
 * columns are assigned to Columns from outside. SetValuesForColumns then fills their cells from
 * the same details, and ValidateVoyageOrder checks both the property rules and those cells.
 * Cleanup drops the callback and the columns before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Telerik.Windows.DragDrop;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VoyageDailyOrderDetailsResponseViewModel : BaseEntityWrapper<VoyageDailyOrderDetailsResponse>
    {
        #region Grid Properties

        public DateTime? StartDate
        {
            get => Entity?.StartDate;
            // Each setter in this class does nothing, not even notify, while Entity is null.
            // Otherwise it marks the wrapper dirty only when the value really changes, but raises
            // PropertyChanged on every write, so the grid refreshes even on an unchanged
            // assignment.
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        public DateTime? EndDate
        {
            get => Entity?.EndDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        public decimal? OrderedSpeed
        {
            get => Entity?.OrderedSpeed;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderedSpeed, value))
                    {
                        Entity.OrderedSpeed = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderedSpeed);
                }
            }
        }

        public decimal? OrderedRPM
        {
            get => Entity?.OrderedRPM;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderedRPM, value))
                    {
                        Entity.OrderedRPM = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderedRPM);
                }
            }
        }

        #endregion Grid Properties

        #region OnInitialised

        private bool _isSpeedChanged;
        private bool _isRPMChanged;
        List<VoyageDailyOrderFuelConsResponseViewModel> _fuelConsumptionList = null;
        private bool _isConsumptionGridVisible;

        private void OnInitialised()
        {
            AddValidations();

            // Visible by default, so an entity whose details are null keeps the grid shown; only a
            // non-null details list can hide it.
            IsConsumptionGridVisible = true;
            // Set properties
            if (Entity != null && Entity.FuelConsumptionDetails != null)
            {
                // Each detail record is wrapped in its own view model that shares this view
                // model's NavigationContext.
                FuelConsumptionList = new List<VoyageDailyOrderFuelConsResponseViewModel>(Entity.FuelConsumptionDetails.Select(x => new VoyageDailyOrderFuelConsResponseViewModel(x, NavigationContext, false)));
                FuelConsumptionList.FirstOrDefault(x => x.PreviousData = true);
                // Shown only if some fuel has a positive VocValue, with null counting as zero:
                // values null and 0 hide the grid, null and 1.5 show it, and an empty details list
                // hides it too.
                IsConsumptionGridVisible = FuelConsumptionList.Any(x => x.VocValue.GetValueOrDefault() > 0);
            }
        }

        #endregion OnInitialised

        /// <summary>
        /// Cleanup sets this callback to null along with the columns.
        /// </summary>
        public Action<BunkeringFuelAdditionalColumn> OnValuesChanged;

        #region Validation

        public event Func<VoyageDailyOrderDetailsResponseViewModel, bool> CheckHchOrderUpdatedDateForDuplicate;

        /// <summary>
        /// Each rule returns an empty string when the value is valid and a message otherwise. The
        /// end date rule checks for a blank value first and only then the order, so a start one day
        /// after the end reports the ordering message. Speed and RPM reject zero and negative
        /// values, so 0 fails and 0.1 passes, and the Reason rule treats whitespace as blank.
        /// </summary>
        private void AddValidations()
        {
            AddPropertyValidation(() => this.StartDate, () => this.StartDate == null ? string.Format("{0} cannot be blank", "Start Date") : string.Empty);
            AddPropertyValidation(() => this.EndDate, () => this.EndDate == null ? string.Format("{0} cannot be blank", "End Date") : (this.StartDate != null && this.EndDate != null && this.StartDate > this.EndDate) ? "End date cannot be less than start date." : string.Empty);
            AddPropertyValidation(() => this.OrderedSpeed, () => this.OrderedSpeed == null ? string.Format("{0} cannot be blank", "Ordered Speed") : this.OrderedSpeed.Value <= 0 ? "Ordered Speed must be greater than 0." : string.Empty);
            AddPropertyValidation(() => this.OrderedRPM, () => this.OrderedRPM == null ? string.Format("{0} cannot be blank", "Ordered RPM") : this.OrderedRPM.Value <= 0 ? "Ordered RPM must be greater than 0." : string.Empty);
            AddPropertyValidation(() => this.PlkIdReason, () => string.IsNullOrWhiteSpace(this.PlkIdReason) ? string.Format("{0} cannot be blank", "Reason") : string.Empty);
        }
        /// <summary>
        /// Resets validation and registers the date, speed and RPM rules again. It does not
        /// register the Reason rule that AddValidations adds, so this method leaves PlkIdReason
        /// without a rule.
        /// </summary>
        public void AdtalteFenValidations()
        {
            ResetValidation();

            AddPropertyValidation(() => this.StartDate, () => this.StartDate == null ? string.Format("{0} cannot be blank", "Start Date") : string.Empty);
            AddPropertyValidation(() => this.EndDate, () => this.EndDate == null ? string.Format("{0} cannot be blank", "End Date") : (this.StartDate != null && this.EndDate != null && this.StartDate > this.EndDate) ? "End date cannot be less than start date." : string.Empty);
            AddPropertyValidation(() => this.OrderedSpeed, () => this.OrderedSpeed == null ? string.Format("{0} cannot be blank", "Ordered Speed") : this.OrderedSpeed.Value <= 0 ? "Ordered Speed must be greater than 0." : string.Empty);
            AddPropertyValidation(() => this.OrderedRPM, () => this.OrderedRPM == null ? string.Format("{0} cannot be blank", "Ordered RPM") : this.OrderedRPM.Value <= 0 ? "RPM must be greater than 0." : string.Empty);
        }


        /// <summary>
        /// Runs the base validation first so the property errors are evaluated. Then, when there is
        /// at least one fuel column, it requires a cell whose value converts to a decimal above
        /// zero. Cells of null, 0 and 2.5 pass; cells that are all null or 0 raise an alert and
        /// return false even if the base validation succeeded. When Columns is null or empty, the
        /// base result is returned unchanged.
        /// </summary>
        public bool ValidateVoyageOrder()
        {
            bool isValid = base.Validate();
            bool isfuelQTyAvailable = false;

            if (this.Columns is not null && Columns.Any())
            {
                isfuelQTyAvailable = this.Columns.Any(x => x.CellValue != null && Convert.ToDecimal(x.CellValue) > 0);
                if (!isfuelQTyAvailable)
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "At least one fuel consumption is required");
                    return false;
                }
              
            }

            return isValid;
        }
        #endregion Validation

        #region AdditionalFuelConsumption

        private SpecialisedObservableCollection<BunkeringFuelAdditionalColumn> _columns;

        /// <summary>
        /// Copies each fuel's VocValue into the column whose PlkId equals the detail's
        /// PLK_ID_FuelType, taking the first match when several details share a fuel type. Columns
        /// with a blank PlkId or no matching detail keep their current cell value. Nothing happens
        /// until Columns has been assigned and the entity has at least one detail.
        /// </summary>
        public void SetValuesForColumns()
        {
            if (this.Entity != null && this.Entity.FuelConsumptionDetails != null && this.Entity.FuelConsumptionDetails.Any() && this.Columns is not null)
            {
                foreach (var column in this.Columns)
                {
                    if (!string.IsNullOrWhiteSpace(column.PlkId) && this.Entity.FuelConsumptionDetails.Any(x => x.PLK_ID_FuelType == column.PlkId))
                    {
                        var value = this.Entity.FuelConsumptionDetails.Where(x => x.PLK_ID_FuelType == column.PlkId).Select(x => x.VocValue).FirstOrDefault();
                        column.CellValue = value;
                    }
                }
            }
        }
        #endregion AdditionalFuelConsumption
        /// <summary>
        /// Detaches the callback, then cleans and drops the column collection before the base
        /// cleanup, so this wrapper no longer holds either.
        /// </summary>
        public override void Cleanup()
        {
            OnValuesChanged = null;
            if (Columns != null)
            {
                Columns.Cleanup();
                Columns = null;
            }
            base.Cleanup();
        }

        public bool IsConsumptionGridVisible
        {
            get { return _isConsumptionGridVisible; }
            set
            {
                _isConsumptionGridVisible = value;
                RaisePropertyChanged(() => IsConsumptionGridVisible);
            }
        }

        public SpecialisedObservableCollection<BunkeringFuelAdditionalColumn> Columns
        {
            get { return _columns; }
            set
            {
                _columns = value;
                RaisePropertyChanged(() => Columns);
            }
        }

        public List<VoyageDailyOrderFuelConsResponseViewModel> FuelConsumptionList
        {
            get { return _fuelConsumptionList; }
            set { Set(() => FuelConsumptionList, ref _fuelConsumptionList, value); }
        }

        public string PlkIdReason
        {
            // Returns null when no entity is wrapped; the setter follows the same dirty and notify
            // pattern as the grid properties.
            get { return Entity != null ? Entity.PlkIdReason : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlkIdReason, value))
                    {
                        Entity.PlkIdReason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlkIdReason);
                }
            }
        }
    }
}
