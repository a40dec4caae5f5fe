/*
 * Represents one row of a split, holding its date, amount, period number, reference text and the
 * date range the row may take. The SplitDate setter accepts only a date inside SelectableStartDate
 * and SelectableEndDate, warns when a non-null date falls outside, and notifies either way. The
 * constructor registers validation rules for the date, the amount and the text.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class SplitDataAddEditViewModel : BaseViewModel
    {
        /// <summary>
        /// Number of days this row covers, as set by the owning collection's day calculations.
        /// </summary>
        private double _currentMonthDays;
        public double CurrentMonthDays
        {
            get
            {
                return _currentMonthDays;
            }
            set
            {
                Set(() => CurrentMonthDays, ref _currentMonthDays, value);
            }
        }

        private DateTime? _splitDate;
        public DateTime? SplitDate
        {
            get
            {
                return _splitDate;
            }
            set
            {
                // The two checks are joined by AND, so a value is rejected when it falls either
                // before the start limit or after the end limit. Otherwise it is stored.
                if ((!SelectableStartDate.HasValue || (value >= SelectableStartDate)) &&
                    (!SelectableEndDate.HasValue || (value <= SelectableEndDate)))
                {
                    _splitDate = value;
                }
                else
                {
                    if(value!=null)
                    base.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, "Date Out of Range.");
                }

                RaisePropertyChanged(() => SplitDate);
            }
        }

        private decimal? _splitAmount;
        public decimal? SplitAmount
        {
            get
            {
                return _splitAmount;
            }
            set
            {
                // Null is stored as is; validation then reports it through the same message as a
                // zero or negative amount.
                Set(() => SplitAmount, ref _splitAmount, value);
            }
        }

        private int _splitPeriod;
        public int SplitPeriod
        {
            get
            {
                return _splitPeriod;
            }
            set
            {
                Set(() => SplitPeriod, ref _splitPeriod, value);
            }
        }

        private string _gltRef;
        public string GltRef
        {
            get
            {
                return _gltRef;
            }
            set
            {
                Set(() => GltRef, ref _gltRef, value);
            }
        }

        private string _text;
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                Set(() => Text, ref _text, value);
            }
        }

        private DateTime? _selectableStartDate;
        public DateTime? SelectableStartDate
        {
            get
            {
                return _selectableStartDate;
            }
            set
            {
                Set(() => SelectableStartDate, ref _selectableStartDate, value);
            }
        }

        private DateTime? _selectableEndDate;
        public DateTime? SelectableEndDate
        {
            get
            {
                // The end limit is read as the last second of its day. This lets a date carrying a
                // time of day on the final day pass the <= check in the SplitDate setter, so a
                // limit of 31 Jan accepts 31 Jan 10:00.
                return _selectableEndDate?.Add(new TimeSpan(23, 59, 59));
            }
            set
            {
                Set(() => SelectableEndDate, ref _selectableEndDate, value);
            }
        }

        private bool _isDateReadOnly;
        /// <summary>
        /// Set by Create to true on the first row, whose date is fixed.
        /// </summary>
        public bool IsDateReadOnly
        {
            get
            {
                return _isDateReadOnly;
            }
            set
            {
                Set(() => IsDateReadOnly, ref _isDateReadOnly, value);
            }
        }

        public SplitDataAddEditViewModel()
        {
            AddValidation();
        }

        public void AddValidation()
        {
            AddPropertyValidation(() => SplitDate, () =>
            {
                if (SplitDate == null || SplitDate == null)
                {
                    return Messages.BlankDateMessage;
                }
                return null;
            });

            AddPropertyValidation(() => SplitAmount, () =>
            {
                // A null amount makes the <= test false, so the null check is what catches it.
                if (SplitAmount <= 0 || SplitAmount==null)
                {
                    return Messages.SplitAmountGreaterThanZeroMessage;
                }
                return null;
            });

            AddPropertyValidation(() => Text, () =>
            {
                if (string.IsNullOrWhiteSpace(Text))
                {
                    return Messages.TextIsMandatoryMessage;
                }
                return null;
            });

        }
    }
}
