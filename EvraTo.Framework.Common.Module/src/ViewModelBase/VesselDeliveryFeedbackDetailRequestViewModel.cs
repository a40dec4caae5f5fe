/*
 * Wraps a VesselDeliveryFeedbackDetailRequest entity for binding and checks that its from and to
 * dates form a valid range. Each date setter writes through to the entity. The constructors that
 * take a navigation context register one validation callback per date. Both callbacks apply the
 * same ordering and span rules, so either field can show the range error. The parameterless
 * constructor registers no rules.
 */
using System;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModel for VesselDeliveryFeedbackDetailRequest.
    /// Wraps the VesselDeliveryFeedbackDetailRequest entity and provides validation
    /// of the date range.
    /// </summary>
    public class VesselDeliveryFeedbackDetailRequestViewModel : BaseEntityWrapper<VesselDeliveryFeedbackDetailRequest>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public VesselDeliveryFeedbackDetailRequestViewModel(VesselDeliveryFeedbackDetailRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public VesselDeliveryFeedbackDetailRequestViewModel(VesselDeliveryFeedbackDetailRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Both context-taking paths end either here or in the new-entity overload, so every
            // wrapper built with a context gets the date rules.
            AddValidationRules();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public VesselDeliveryFeedbackDetailRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public VesselDeliveryFeedbackDetailRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselDeliveryFeedbackDetailRequest(), context, true, isStartMarkingDirty, true)
        {
            // Creates a fresh entity and passes true where the existing-entity overload passes
            // false, then registers the same rules.
            AddValidationRules();
        }

        /// <summary>[For WCF]Default constructor.</summary>
        public VesselDeliveryFeedbackDetailRequestViewModel()
        {
        }

        /// <summary>
        /// Allowed span in years; the checks turn it into days as MaxYearRange * 366, so the limit
        /// is 732 days.
        /// </summary>
        private const int MaxYearRange = 2;

        #region Public Properties

        /// <summary>
        /// Gets or sets the Cmp Id.
        /// </summary>
        public string CmpId
        {
            get => Entity?.CmpId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CmpId, value))
                    {
                        Entity.CmpId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CmpId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Start Date.
        /// </summary>
        public DateTime? StartDate
        {
            get => Entity?.StartDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the End Date.
        /// </summary>
        public DateTime? EndDate
        {
            get => Entity?.EndDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        #endregion Public Properties

        #region Private Methods

        private void AddValidationRules()
        {    
            AddPropertyValidation(() => StartDate, () => ValidateFromDate());
            AddPropertyValidation(() => EndDate, () => ValidateToDate());
        }

        /// <summary>
        /// Returns string.Empty when no rule fails. A missing start date is reported even if the
        /// end date is also missing, while a missing end date alone lets this check pass.
        /// </summary>
        private string ValidateFromDate()
        {
            string message = string.Empty;

            if (!this.StartDate.HasValue)
            {
                message = "From date cannot be blank.";
            }
            else if (this.StartDate.HasValue && this.EndDate.HasValue)
            {
                // Only the calendar day is compared, so a start at a later time on the same day as
                // the end passes.
                if (this.StartDate.Value.Date > this.EndDate.Value.Date)
                {
                    message = "From date cannot be greater than to date.";
                }
                else if (Math.Abs((this.StartDate.Value.Date - this.EndDate.Value.Date).TotalDays) > (MaxYearRange * 366))
                {
                    // Reached only when start is on or before end, so the span is end minus start
                    // in days: 732 days passes, 733 fails.
                    message = string.Format("From and To date range cannot be greater than {0} year(s).", MaxYearRange);
                }
            }

            return message;
        }
        /// <summary>
        /// Mirrors ValidateFromDate from the end date's side. A blank end is reported first, and
        /// the ordering and span checks repeat so the same fault also shows on this field.
        /// </summary>
        private string ValidateToDate()
        {
            string message = string.Empty;

            if (!this.EndDate.HasValue)
            {
                message = "To date cannot be blank.";
            }
            else if (this.StartDate.HasValue && this.EndDate.HasValue)
            {
                if (this.StartDate.Value.Date > this.EndDate.Value.Date)
                {
                    // Same day-only comparison as the start rule, worded from the end date's side.
                    message = "To date cannot be less than from date.";
                }
                else if (Math.Abs((this.StartDate.Value.Date - this.EndDate.Value.Date).TotalDays) > (MaxYearRange * 366))
                {
                    message = string.Format("From and To date range cannot be greater than {0} year(s).", MaxYearRange);
                }
            }

            return message;
        }


        #endregion
    }
}
