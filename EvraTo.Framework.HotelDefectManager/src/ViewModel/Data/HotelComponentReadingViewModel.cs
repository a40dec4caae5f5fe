using System;
using EvraTo.DataServices.Shared.Constants;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
    /// <summary>
    /// One counter reading row; validation of Reading compares it with PreviousReading and
    /// MostRecentReading when Category is "Present".
    /// </summary>
    public class HotelComponentReadingViewModel : BaseViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HotelComponentReadingViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public HotelComponentReadingViewModel(INavigationContext context)
            : base(context)
        {
            CreateValidation();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HotelComponentReadingViewModel"/> class for design mode.
        /// </summary>
        public HotelComponentReadingViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }

        #region Properties

        /// <summary>
        /// The category of the reading (Previous/Present)
        /// </summary>
        private string _category;

        /// <summary>
        /// The date at which the reading is recorded
        /// </summary>
        private DateTime? _readingDate;

        /// <summary>
        /// The component Reading
        /// </summary>
        private int? _reading;

        /// <summary>
        /// Indicates whether the Previous Reading is editable
        /// </summary>
        private bool _isReadingEditable;

        /// <summary>
        /// Holds the Interval Type
        /// </summary>
        private string _intervalTypeId;

        /// <summary>
        /// Holds the Sort Order
        /// </summary>
        private int _sortOrder;

        /// <summary>
        /// Holds the Most Recent Reading
        /// </summary>
        private int? _mostRecentReading;

        /// <summary>
        /// Holds the Previous Reading
        /// </summary>
        private int? _previousReading;

        /// <summary>
        /// Holds the Prevoius Date
        /// </summary>
        private DateTime? _previousDate;

        /// <summary>
        /// The category of the reading (Previous/Present)
        /// </summary>
        public string Category
        {
            get => _category;
            set => Set(() => Category, ref _category, value);
        }

        /// <summary>
        /// The date at which the reading is recorded
        /// </summary>
        public DateTime? ReadingDate
        {
            get => _readingDate;
            set => Set(() => ReadingDate, ref _readingDate, value);
        }

        /// <summary>
        /// The component Reading
        /// </summary>
        public int? Reading
        {
            get => _reading;
            set
            {
                if (Set(() => Reading, ref _reading, value))
                {
                    OnReadingChanged();
                }
            }
        }

        /// <summary>
        /// Indicates whether the Previous Reading is editable
        /// </summary>
        public bool IsReadingEditable
        {
            get => _isReadingEditable;
            set => Set(() => IsReadingEditable, ref _isReadingEditable, value);
        }

        /// <summary>
        /// Interval Type
        /// </summary>
        public string IntervalTypeId
        {
            get => _intervalTypeId;
            set => Set(() => IntervalTypeId, ref _intervalTypeId, value);
        }

        /// <summary>
        /// Sort Order
        /// </summary>
        public int SortOrder
        {
            get => _sortOrder;
            set => Set(() => SortOrder, ref _sortOrder, value);
        }

        /// <summary>
        /// Most Recent Reading
        /// </summary>
        public int? MostRecentReading
        {
            get => _mostRecentReading;
            set => Set(() => MostRecentReading, ref _mostRecentReading, value);
        }

        /// <summary>
        /// Previous Reading
        /// </summary>
        public int? PreviousReading
        {
            get => _previousReading;
            set => Set(() => PreviousReading, ref _previousReading, value);
        }

        /// <summary>
        /// Prevoius Date
        /// </summary>
        public DateTime? PreviousDate
        {
            get => _previousDate;
            set => Set(() => PreviousDate, ref _previousDate, value);
        }



        #endregion

        /// <summary>
        /// Action to be invoked when reading value is changed
        /// </summary>
        public Action<HotelComponentReadingViewModel> OnReadingValueChanged;

        /// <summary>
        /// Create validation for reading
        /// </summary>
        private void CreateValidation()
        {
            // Registered once at construction, so Reading is validated by GetValidation every time
            // it is set.
            AddPropertyValidation(() => Reading, GetValidation);
        }

        /// <summary>
        /// Get validation for reading
        /// </summary>
        /// <returns></returns>
        private string GetValidation()
        {
            // Category must be set before validation runs; a null Category throws here. Any
            // category other than "Present" is never validated.
            if (Category.Equals("Present"))
            {
                // With both bounds known, Reading must lie within them inclusively, e.g. previous
                // 100 and most recent 200 accept 100 through 200.
                if (MostRecentReading != null && PreviousReading != null
                    && (Reading < PreviousReading || Reading > MostRecentReading))
                {
                    return $"Counter reading should be between {PreviousReading} and  {MostRecentReading}.";
                }
                // Only a lower bound applies when there is no most recent reading; a previous
                // reading of zero skips this check.
                if (MostRecentReading == null && PreviousReading != 0 && Reading < PreviousReading)
                {
                    return $"Counter reading should be greater than or equal to {PreviousReading}.";
                }
                // Only an upper bound applies when there is no previous reading.
                if (MostRecentReading != 0 && PreviousReading == null && Reading > MostRecentReading)
                {
                    return $"Counter reading should be less than or equal to {MostRecentReading}.";
                }

                // For calendar intervals, the increase may not exceed 25 per elapsed day, e.g.
                // previous 1000 ten days earlier allows up to 1250.
                if (IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Calendar) 
                    && PreviousReading != null && Reading != null && ReadingDate != null && PreviousDate != null && 
                    ((Reading - PreviousReading) > (25 * (ReadingDate - PreviousDate).Value.Days)))
                {
                    return "Invalid counter reading.";
                }
                   
            }
            return string.Empty;
        }

        /// <summary>
        /// Handle reading value changed
        /// </summary>
        private void OnReadingChanged()
        {
            // Validation runs before listeners are notified, so they see the updated error state.
            Validate();
            RaiseOnReadingValueChanged();
        }

        /// <summary>
        /// Raise reading updated event
        /// </summary>
        private void RaiseOnReadingValueChanged()
        {
            OnReadingValueChanged?.Invoke(this);
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            if (OnReadingValueChanged != null)
                OnReadingValueChanged = null;


            base.Cleanup();
        }

    }
}
