/*
 * Wraps one allowance template header entity for a screen. Each property reads from the attached
 * entity and writes through only when the value really changes, then raises its change notice. The
 * constructors that take a navigation context attach an entity, either the one passed in or a new
 * one, through the base constructor, then call OnInitialised to register three property checks.
 * The parameterless constructor attaches nothing and registers no checks. Both date checks read
 * StartDate and EndDate together, so each result depends on the current value of the other date.
 */
using System;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.ResourceManager;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Header of an allowance template: its period, description and currency. The checks cover a
    /// required start date, the order of the two dates and a required description.
    /// </summary>
    public class PayAllowanceTemplateHeaderViewModel : BaseEntityWrapper<PayAllowanceTemplateHeader>
    {
        #region Local Properties
        public string AllowanceHeaderId
        {
            // With no entity attached the id reads as null, and the setter below does nothing at
            // all.
            get { return Entity != null ? Entity.AllowanceHeaderId : null; }
            set
            {
                if (Entity != null)
                {
                    // The equality test keeps a rebind of the same value from marking the header
                    // dirty, while the change notice below is still raised so bound controls
                    // refresh.
                    if (!object.Equals(Entity.AllowanceHeaderId, value))
                    {
                        Entity.AllowanceHeaderId = value;
                        // Called only after the entity already holds the new value, and never for
                        // an unchanged value.
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AllowanceHeaderId);
                }
            }
        }

        public string PayScaleId
        {
            get { return Entity != null ? Entity.PayScaleId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayScaleId, value))
                    {
                        Entity.PayScaleId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PayScaleId);
                }
            }
        }

        public string PayScaleName
        {
            get { return Entity != null ? Entity.PayScaleName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayScaleName, value))
                    {
                        Entity.PayScaleName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PayScaleName);
                }
            }
        }

        /// <summary>
        /// The id and CurrencyDescription are set independently, so changing one leaves the other
        /// as it was unless the caller sets both.
        /// </summary>
        public string CurrencyId
        {
            get { return Entity != null ? Entity.CurrencyId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurrencyId, value))
                    {
                        Entity.CurrencyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CurrencyId);
                }
            }
        }

        public string CurrencyDescription
        {
            get { return Entity != null ? Entity.CurrencyDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurrencyDescription, value))
                    {
                        Entity.CurrencyDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CurrencyDescription);
                }
            }
        }

        public string AllowanceDescription
        {
            get { return Entity != null ? Entity.AllowanceDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AllowanceDescription, value))
                    {
                        Entity.AllowanceDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AllowanceDescription);
                }
            }
        }

        public bool AllRanks
        {
            // Reads false when no entity is attached, the same as an unset flag.
            get { return Entity != null ? Entity.AllRanks : false; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares the two boxed flags by value, so writing the flag it
                    // already holds does not mark the header dirty.
                    if (!object.Equals(Entity.AllRanks, value))
                    {
                        Entity.AllRanks = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AllRanks);
                }
            }
        }

        public bool IsActive
        {
            get { return Entity != null ? Entity.IsActive : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        public DateTime? StartDate
        {
            // Returns null when no entity is attached, which the start-date check treats as blank.
            get { return Entity == null ? null : Entity.StartDate; }
            set
            {
                if (Entity != null)
                {
                    // For nullable dates the test counts null against null as equal and null
                    // against a date as a change, so clearing a set date marks the header dirty.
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
            get { return Entity == null ? null : Entity.EndDate; }
            set
            {
                if (Entity != null)
                {
                    // Setting this date raises only its own change notice, and StartDate's check
                    // is not re-run here.
                    if (!object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        public string Notes
        {
            get { return Entity != null ? Entity.Notes : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Notes);
                }
            }
        }
        #endregion

        #region Constructors.
        /// <summary>
        /// Uses true for isStartMarkingDirty, the value the other wrapper constructors also use as
        /// their default.
        /// </summary>
        public PayAllowanceTemplateHeaderViewModel(PayAllowanceTemplateHeader entity, INavigationContext context)
            : this(entity, context, true) { }

        /// <summary>
        /// Passes false as the third base argument because the entity already exists. OnInitialised
        /// runs after the base constructor, so the checks are added once the entity is attached.
        /// </summary>
        public PayAllowanceTemplateHeaderViewModel(PayAllowanceTemplateHeader entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public PayAllowanceTemplateHeaderViewModel(INavigationContext context)
            : this(context, true) { }

        /// <summary>
        /// Creates a new entity and passes true as the third base argument, the flag that separates
        /// new headers from loaded ones.
        /// </summary>
        public PayAllowanceTemplateHeaderViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PayAllowanceTemplateHeader(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Neither attaches an entity nor calls OnInitialised, so no checks are registered, every
        /// getter returns its empty default and every setter is ignored.
        /// </summary>
        public PayAllowanceTemplateHeaderViewModel()
        { }

        private void OnInitialised()
        {
            CreateValidations();
        }

        /// <summary>
        /// Both date properties carry their own copy of the range check so the error shows on
        /// whichever field the user is on. Editing one date does not re-run the other's check here.
        /// </summary>
        private void CreateValidations()
        {
            // The blank test runs first, so a missing start date reports only that message. For
            // example, a start on the 10th with an end on the 1st of the same month fails the
            // order test.
            AddPropertyValidation(
                () => StartDate,
                () =>
                {
                    if (!StartDate.HasValue)
                    {
                        return "From date cannot be blank";
                    }
                    else if (StartDate.HasValue && EndDate.HasValue && StartDate.Value > EndDate.Value)
                    {
                        return "From date cannot be greater than To Date.";
                    }

                    return null;
                });

            // Registered on EndDate so the same order problem is also reported on the end-date
            // field, in its own wording.
            AddPropertyValidation(
               () => EndDate,
              () =>
              {
                  // An open end date (null) always passes; only a set end date earlier than the
                  // start date is rejected.
                  if (EndDate.HasValue && StartDate.HasValue && StartDate.Value > EndDate.Value)
                  {
                      // This message appears together with the start-date message whenever the
                      // start date falls after the end date.
                      return "To date cannot be less than From date. ";
                  }

                  return null;
              });

            // This check applies only to the description, and no other text field on the header is
            // required here.
            AddPropertyValidation(
                () => AllowanceDescription,
                () =>
                {
                    // Whitespace-only descriptions count as blank.
                    if (string.IsNullOrWhiteSpace(AllowanceDescription))
                    {
                        return "Description cannot be blank.";
                    }
                    return null;
                });
        }
        #endregion
    }
}
