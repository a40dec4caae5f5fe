/*
 * Holds one component counter reading row for editing, together with the previous and most recent
 * readings that bound it, and validates the meter reading against them. Setting MeterReading can
 * copy a value into Reading. A changed Reading in the Present category re-runs validation and then
 * calls the OnReadingValueChanged callback with this row. Validation is registered only by the
 * constructor that takes a navigation context; the parameterless design-time constructor leaves it
 * out. Cleanup drops the callback before running the base cleanup.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class ComponentReadingViewModel : BaseViewModel
    {
        /// <summary>
        /// A single callback rather than an event. It is called with this row after a
        /// Present-category Reading change has been validated, and Cleanup sets it to null.
        /// </summary>
        public Action<ComponentReadingViewModel> OnReadingValueChanged;

        private string _category;
        /// <summary>
        /// Defaults to true, so the range and rate checks apply unless a caller turns this off.
        /// When it is off, only a meter reading equal to the previous one is accepted.
        /// </summary>
        private bool _isComponentActiveValidateReading=true;
        private DateTime? _readingDate;
        private int? _reading;
        private bool _isReadingEditable;
        private string _intervalTypeId;
        private int _sortOrder;
        private int? _mostRecentReading;
        private int? _previousReading;
        private DateTime? _previousDate;
        private int? _meterReading;
        private int? _mostRecentMeterReading;
        private int? _previousMeterReading;
        /// <summary>
        /// Neighbouring readings whose MeterReading values serve as the lower and upper bounds in
        /// ValidateCounterReading; either one may be null.
        /// </summary>
        private ComponentReadingViewModel _previousReadingDetail;
        private ComponentReadingViewModel _mostRecentReadingDetail;

        /// <summary>
        /// Gets or sets the Category.
        /// </summary>
        /// <value>The Category value.</value>
        public string Category
        {
            get
            {
                return _category;
            }
            set
            {
                Set(() => Category, ref _category, value);
            }
        }

        /// <summary>
        /// Gets or sets the ReadingDate.
        /// </summary>
        /// <value>The ReadingDate value.</value>
        public DateTime? ReadingDate
        {
            get
            {
                return _readingDate;
            }
            set
            {
                Set(() => ReadingDate, ref _readingDate, value);
            }
        }

        /// <summary>
        /// Gets or sets the Reading.
        /// </summary>
        /// <value>The Reading value.</value>
        public int? Reading
        {
            get
            {
                return _reading;
            }
            set
            {
                // Set returns true only when the value actually changed, so reassigning the same
                // reading neither revalidates nor calls the callback.
                if(Set(() => Reading, ref _reading, value))
                {
                    OnReadingChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsReadingEditable.
        /// </summary>
        /// <value>The IsReadingEditable value.</value>
        public bool IsReadingEditable
        {
            get
            {
                return _isReadingEditable;
            }
            set
            {
                Set(() => IsReadingEditable, ref _isReadingEditable, value);
            }
        }

        /// <summary>
        /// Gets or sets the IntervalTypeId.
        /// </summary>
        /// <value>The IntervalTypeId value.</value>
        public string IntervalTypeId
        {
            get
            {
                return _intervalTypeId;
            }
            set
            {
                Set(() => IntervalTypeId, ref _intervalTypeId, value);
            }
        }

        /// <summary>
        /// Gets or sets the SortOrder.
        /// </summary>
        /// <value>The SortOrder value.</value>
        public int SortOrder
        {
            get
            {
                return _sortOrder;
            }
            set
            {
                Set(() => SortOrder, ref _sortOrder, value);
            }
        }

        /// <summary>
        /// Gets or sets the MostRecentReading.
        /// </summary>
        /// <value>The MostRecentReading value.</value>
        public int? MostRecentReading
        {
            get
            {
                return _mostRecentReading;
            }
            set
            {
                Set(() => MostRecentReading, ref _mostRecentReading, value);
            }
        }

        /// <summary>
        /// Gets or sets the PreviousReading.
        /// </summary>
        /// <value>The PreviousReading value.</value>
        public int? PreviousReading
        {
            get
            {
                return _previousReading;
            }
            set
            {
                Set(() => PreviousReading, ref _previousReading, value);
            }
        }

        /// <summary>
        /// Gets or sets the PreviousDate.
        /// </summary>
        /// <value>The PreviousDate value.</value>
        public DateTime? PreviousDate
        {
            get
            {
                return _previousDate;
            }
            set
            {
                Set(() => PreviousDate, ref _previousDate, value);
            }
        }

        public int? MeterReading
        {
            get
            {
                return _meterReading;
            }
            set
            {
                // Uses the same change guard as Reading. A changed meter reading may in turn
                // update Reading and so trigger validation through OnReadingChanged.
                if (Set(() => MeterReading, ref _meterReading, value))
                {
                    OnMeterReadingChanged();
                }
            }
        }

        public int? MostRecentMeterReading
        {
            get
            {
                return _mostRecentMeterReading;
            }
            set
            {
                Set(() => MostRecentMeterReading, ref _mostRecentMeterReading, value);
            }
        }

        public int? PreviousMeterReading
        {
            get
            {
                return _previousMeterReading;
            }
            set
            {
                Set(() => PreviousMeterReading, ref _previousMeterReading, value);
            }
        }

        public bool IsComponentActiveValidateReading
        {
            get
            {
                return _isComponentActiveValidateReading;
            }
            set
            {
                Set(() => IsComponentActiveValidateReading, ref _isComponentActiveValidateReading, value);
            }
        }

        public ComponentReadingViewModel PreviousReadingDetail
        {
            get
            {
                return _previousReadingDetail;
            }
            set
            {
                Set(() => PreviousReadingDetail, ref _previousReadingDetail, value);
            }
        }

        public ComponentReadingViewModel MostRecentReadingDetail
        {
            get
            {
                return _mostRecentReadingDetail;
            }
            set
            {
                Set(() => MostRecentReadingDetail, ref _mostRecentReadingDetail, value);
            }
        }

        public ComponentReadingViewModel(EvraTo.Framework.Common.Services.INavigationContext context) : base(context)
        {
            // Only this constructor registers the MeterReading rule, so rows built through the
            // design-time constructor are never validated.
            this.CreateValidation();
        }

        public ComponentReadingViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if(this.IsInDesignMode)
            {
                
            }
        }

        /// <summary>
        /// Creates the validation.
        /// </summary>
        private void CreateValidation()
        {
            this.AddPropertyValidation(() => this.MeterReading, ValidateCounterReading);
        }

        /// <summary>
        /// Returns the message for the first rule that fails. It returns an empty string when
        /// Category is not Present or every applicable check passes. A lifted nullable comparison
        /// with a null operand is false, so a missing bound value skips its range check.
        /// </summary>
        private string ValidateCounterReading()
        {
            if(this.Category.Equals(DBEnum.SchedulingInterval_Category.Present.GetStringValue()))
            {
                // With the component flag off, the meter reading must equal the previous meter
                // reading whenever that one has a value. A cleared reading also counts as
                // different and fails.
                if(!IsComponentActiveValidateReading)
                {
                    if (PreviousReadingDetail != null && PreviousReadingDetail.MeterReading.HasValue && this.MeterReading != PreviousReadingDetail.MeterReading)
                    {
                        return MarineMessages.Required_Component_Reading;
                    }
                }
                else
                {
                    if(!this.MeterReading.HasValue)
                    {
                        return MarineMessages.Required_Reading;
                    }
                    // With both neighbours present, the reading must lie between the previous and
                    // most recent values inclusive. For example, bounds 100 and 200 reject 99 and
                    // 201 but accept 100 and 200.
                    if(MostRecentReadingDetail != null && PreviousReadingDetail != null && (this.MeterReading < PreviousReadingDetail.MeterReading || this.MeterReading > MostRecentReadingDetail.MeterReading))
                    {
                        return string.Format(MarineMessages.Required_Conditional_Component_Reading, PreviousReadingDetail.MeterReading, MostRecentReadingDetail.MeterReading);
                    }
                    else if(MostRecentReadingDetail == null && PreviousReadingDetail != null && PreviousReadingDetail.MeterReading != 0 && this.MeterReading < PreviousReadingDetail.MeterReading)
                    {
                        return string.Format(MarineMessages.Required_Conditional_Component_ReadingGreater, PreviousReadingDetail.MeterReading);
                    }
                    else if(MostRecentReadingDetail != null && MostRecentReadingDetail.MeterReading != 0 && PreviousReadingDetail == null && this.MeterReading > MostRecentReadingDetail.MeterReading)
                    {
                        return string.Format(MarineMessages.Required_Conditional_Component_ReadingLess, MostRecentReadingDetail.MeterReading);
                    }
                    else if(IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.RunningHours) && PreviousReadingDetail != null && PreviousReadingDetail.MeterReading != null && this.MeterReading != null && ReadingDate != null && PreviousReadingDetail.ReadingDate != null && (this.MeterReading - PreviousReadingDetail.MeterReading) > (25*((ReadingDate - PreviousReadingDetail.ReadingDate).Value.Days)))
                    {
                        return MarineMessages.Required_Invalid_Component_Reading;
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Method for editing component reading, needs to be validated again for new value
        /// </summary>
        private void OnReadingChanged()
        {
            // The IsNullOrWhiteSpace guard keeps a null Category from reaching Equals. Outside the
            // Present category, a reading change is neither validated nor reported.
            if (!string.IsNullOrWhiteSpace(Category) && this.Category.Equals(DBEnum.SchedulingInterval_Category.Present.GetStringValue()))
            {
                // Validate runs the MeterReading rule, so an edit to Reading re-checks the meter
                // value against its neighbours before the callback fires.
                this.Validate();
                this.RaiseOnReadingValueChanged();
            }
        }

        private void RaiseOnReadingValueChanged()
        {
            if (this.OnReadingValueChanged != null)
            {
                this.OnReadingValueChanged(this);
            }
        }

        /// <summary>
        /// Called when [meter reading changed].
        /// </summary>
        private void OnMeterReadingChanged()
        {
            // Acts only when both the new and the previous meter readings have values and the new
            // one is not below the previous one. Otherwise Reading keeps its old value.
            if (PreviousReadingDetail != null && PreviousReadingDetail.MeterReading.HasValue && MeterReading.HasValue && MeterReading >= PreviousReadingDetail.MeterReading)
            {
                // The difference is added back to the previous value, so the result equals
                // MeterReading. For example, 150 with previous 120 gives 30 + 120 = 150. Assigning
                // Reading then runs OnReadingChanged if the value changed.
                this.Reading = (MeterReading - PreviousReadingDetail.MeterReading) + PreviousReadingDetail.MeterReading;
            }
        }

        /// <summary>
        /// Cleanups the resources.
        /// </summary>
        public override void Cleanup()
        {
            // Clear all the event subscriptions
            if (this.OnReadingValueChanged != null)
            {
                // Stops any further notifications from reaching the subscriber after cleanup.
                this.OnReadingValueChanged = null;
            }
            base.Cleanup();
        }
    }
}
