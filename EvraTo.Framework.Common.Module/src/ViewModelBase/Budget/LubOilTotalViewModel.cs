/*
 * Holds one named total row (id, name, per-day and per-year amounts, and a read-only flag) for
 * binding. Setting PerYear derives PerDay from the number of days in the current year. It then
 * invokes two optional callbacks that the owner can assign, letting the owner react to the change.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Budget
{
    public class LubOilTotalViewModel : BaseViewModel
    {
        /// <summary>
        /// Both callbacks are public fields set from outside, and each is null-checked before use,
        /// so leaving them unset is allowed.
        /// </summary>
        public Action OnPerYearValueChange;
        public Action _parentRaiseCommandChanges;

        string _id, _name;
        decimal? _perDay = null, _perYear = null;
        bool _isReadonly = false;

        public LubOilTotalViewModel(INavigationContext navigationContext) : base(navigationContext)
        {

        }

        public LubOilTotalViewModel()
        {

        }
     
        public string Id
        {
            get
            {
                return _id;
            }
            set
            {
                Set(() => Id, ref _id, value);
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                Set(() => Name, ref _name, value);
            }
        }

        public decimal? PerDay
        {
            get
            {
                return _perDay;
            }
            set
            {
                Set(() => PerDay, ref _perDay, value);
            }
        }

        public decimal? PerYear
        {
            get
            {
                return _perYear;
            }
            set
            {
                var normalYear = 365;
                var leapYear = 366;

                if (Set(() => PerYear, ref _perYear, value))
                {
                    AddIsDirty();

                    // PerDay is derived one way from PerYear, using DateTime.Now's year. For
                    // example, 730 gives 2 in a 365-day year and about 1.9945 in a leap year, and
                    // a null PerYear gives a null PerDay.
                    PerDay = DateTime.IsLeapYear(DateTime.Now.Year) == false  ? PerYear / normalYear : PerYear / leapYear;

                    // The callbacks fire after PerDay is updated, so the owner sees the new
                    // per-day figure; OnPerYearValueChange runs before _parentRaiseCommandChanges.
                    if (OnPerYearValueChange != null)
                    {
                        OnPerYearValueChange();
                    }

                    if (_parentRaiseCommandChanges != null)
                    {
                        _parentRaiseCommandChanges();
                    }
                }
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return _isReadonly;
            }
            set
            {
                Set(() => IsReadOnly, ref _isReadonly, value);
            }
        }

    
    }
}
