/*
 * Wraps a schedule timing view model for editing. DateOfMonthWrapper accepts any integer typed by
 * the user, but DateOfMonth receives a value only when it lies between 1 and 28. The constructors
 * that take a context add two validation rules, one requiring a name and one requiring a date when
 * the schedule runs on a date of the month. An optional callback from the owner is called whenever
 * the dirty state changes, and Cleanup removes that callback.
 */
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.ManageSchedules
{
    #region Using Directives

    using GalaSoft.MvvmLight;
    using System;
    using System.Linq.Expressions;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using static EvraTo.Framework.SalesInvoicing.ViewModel.Data.Enumerations;
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.DataServices.Shared.Enumerations;

    #endregion Using Directives

    public class ScheduleTimingWrapperViewModel : ScheduleTimingMainViewModel
    {
        #region Fields

        private int? _dateOfMonthWrapper;
        private Action _propertyChanged;

        #endregion Fields

        #region Public Propeties

        public string ScheduleTypeValue
        {
            get
            {
                // Looks up the ScheduleType item name for the numeric Frequency, parses it into
                // the enum, and returns that item's description text.
                return ((ScheduleType)Enum.Parse(typeof(ScheduleType), EnumsHelper.GetEnumItemFromKeyValue(typeof(ScheduleType), Frequency.ToString()))).GetDescription();
            }
        }

        public int? DateOfMonthWrapper
        {
            get
            {
                return _dateOfMonthWrapper;
            }
            set
            {
                // Values outside 1 to 28 are kept as typed for display, but DateOfMonth is
                // cleared. For example, 30 leaves DateOfMonth null, while 15 stores byte 15.
                // Keeping the range at 28 or below means the day exists in every month.
                if (!value.HasValue || value <= 0 || value > 28)
                {
                    _dateOfMonthWrapper = value;
                    DateOfMonth = null;
                }
                else
                {
                    _dateOfMonthWrapper = value;
                    DateOfMonth = Convert.ToByte(value);
                }
                this.RaisePropertyChanged(() => DateOfMonthWrapper);
            }
        }
        public bool IsSystemShared
        {
            get
            {
                // Any Attribute value other than 1 counts as system shared.
                return Attribute != 1;
            }
        }

        #endregion Public Propeties

        #region Constructor

        public ScheduleTimingWrapperViewModel(ScheduleTimingMain entity, INavigationContext navigationContext, Action propertyChanged)
            : base(entity, navigationContext, false)
        {
            _propertyChanged = propertyChanged;
            // Rules are added only by the constructors that take a context. The parameterless
            // constructor adds no rules and sets no callback.
            AddValidationRules();
        }

        public ScheduleTimingWrapperViewModel(INavigationContext navigationContext, Action propertyChanged)
            : base(navigationContext, false)
        {
            _propertyChanged = propertyChanged;
            AddValidationRules();
        }

        public ScheduleTimingWrapperViewModel()
        {

        }
        #endregion

        #region Private Methods

        private void AddValidationRules()
        {
            var descriptionProperty = ObservableObject.GetPropertyName<string>(() => Description);
            // The key check keeps a rule from being added twice for the same property.
            if (!ValidationRules.ContainsKey(descriptionProperty))
            {
                ValidationRules.Add(descriptionProperty, () =>
                {
                    if (string.IsNullOrEmpty(Description))
                    {
                        return "Schedule name is missing.";
                    }
                    return null;
                });
            }

            var dateOfMonthProperty = ObservableObject.GetPropertyName<int?>(() => DateOfMonthWrapper);
            if (!ValidationRules.ContainsKey(dateOfMonthProperty))
            {
                ValidationRules.Add(dateOfMonthProperty, () =>
                {
                    // A date of the month is required only when Frequency equals the key value of
                    // ScheduleType.OnDateOfMonth. The rule checks only that a value is present, so
                    // 30 passes this rule even though DateOfMonth stays null.
                    if (Frequency == System.Convert.ToInt32(EnumsHelper.GetKeyValue(ScheduleType.OnDateOfMonth)))
                    {
                        if (!DateOfMonthWrapper.HasValue)
                        {
                            return "Schedule date of month is missing.";
                        }
                    }
                    return null;
                });
            }
        }

        #endregion

        #region Protected Methods

        protected override void OnIsDirtyChanged()
        {
            if (_propertyChanged != null)
            {
                // The owner's callback runs before the base handling, so the owner can refresh its
                // commands on each dirty-state change.
                _propertyChanged();
            }
            base.OnIsDirtyChanged();
        }

        public override void Cleanup()
        {
            if (_propertyChanged != null)
            {
                // Dropping the callback stops this wrapper from calling back into its owner after
                // cleanup.
                _propertyChanged = null;
            }
            base.Cleanup();
        }

        #endregion Protected Methods
    }
}
