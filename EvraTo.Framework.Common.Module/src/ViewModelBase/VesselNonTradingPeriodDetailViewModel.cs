/*
 * Adds the date and postponement fields of a non-trading period, prepares Status and validation
 * rules at initialisation, and saves through the vessel core service. Dates picked in Local time
 * are cut to their day before they are compared or stored. The validation rules switch on
 * IsDeactivateAndClose. With it false, a start date and a maximum postponement are required. With
 * it true, an end date is required and must not fall before the start date.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselNonTradingPeriodDetailViewModel : BaseEntityWrapper<VesselNonTradingPeriodDetail>
    {
        #region Init

        /// <summary>
        /// Backing field for Status. It is first filled from IsActive in OnInitialised.
        /// </summary>
        private string _status;
        /// <summary>
        /// Backing field for IsDeactivateAndClose, which selects which of the validation rules
        /// below can fail.
        /// </summary>
        private bool _isDeactivateAndClose;

        #endregion

        #region Public Properties

        public DateTime? EstimatedStartDate
        {
            get { return Entity?.EstimatedStartDate; }
            set
            {
                if (Entity != null)
                {
                    // Normalising before the equality check means a Local value that differs from
                    // the stored day only in its time compares equal. Example: stored 5th 00:00
                    // and new 5th 14:30 Local become the same value, so nothing is marked dirty.
                    OnEstimatedStartDateChanging(ref value);

                    if (!Equals(Entity.EstimatedStartDate, value))
                    {
                        Entity.EstimatedStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EstimatedStartDate);
                }
            }
        }

        public DateTime? EstimatedEndDate
        {
            get { return Entity?.EstimatedEndDate; }
            set
            {
                if (Entity != null)
                {
                    // End dates get the same day-only normalisation, so both sides of the
                    // end-before-start check are on the same footing.
                    OnEstimatedEndDateChanging(ref value);

                    if (!Equals(Entity.EstimatedEndDate, value))
                    {
                        Entity.EstimatedEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EstimatedEndDate);
                }
            }
        }

        /// <summary>
        /// No range is enforced here. Validation only rejects null.
        /// </summary>
        public int? MaxPostponementDays
        {
            get { return Entity?.MaxPostponementDays; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MaxPostponementDays, value))
                    {
                        Entity.MaxPostponementDays = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MaxPostponementDays);
                }
            }
        }

        /// <summary>
        /// Unlike the estimated dates, UpdatedOn has no changing hook, so its time and Kind are
        /// stored as given.
        /// </summary>
        public DateTime? UpdatedOn
        {
            get { return Entity?.UpdatedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Status text is derived once from IsActive at initialisation and is not recomputed if
        /// IsActive changes later.
        /// </summary>
        private void OnInitialised()
        {
            Status = Entity.IsActive ? "Activated" : "Deactivated";

            // The rule lambdas read IsDeactivateAndClose and the dates when they run, not at
            // registration, so toggling the flag changes which rules can fail.
            CreateValidations();
        }

        /// <summary>
        /// A Local picker value is cut to its date and marked Unspecified, so a time part or a time
        /// zone conversion cannot shift the stored day. Example: 14:30 local on the 5th is stored
        /// as the 5th at 00:00, Unspecified. Utc and Unspecified values pass through unchanged.
        /// </summary>
        private void OnEstimatedStartDateChanging(ref DateTime? value)
        {
            if (value.HasValue && value.Value.Kind == DateTimeKind.Local)
                value = DateTime.SpecifyKind(value.Value.Date, DateTimeKind.Unspecified);
        }

        /// <summary>
        /// This mirrors the start-date hook. Utc and Unspecified values pass through untouched.
        /// </summary>
        private void OnEstimatedEndDateChanging(ref DateTime? value)
        {
            if (value.HasValue && value.Value.Kind == DateTimeKind.Local)
                value = DateTime.SpecifyKind(value.Value.Date, DateTimeKind.Unspecified);
        }

        /// <summary>
        /// The entity and token are forwarded with true as the second argument, and the service
        /// response is returned as is.
        /// </summary>
        protected override async Task<UpdateResponse<VesselNonTradingPeriodDetail>> ExecuteSave(VesselNonTradingPeriodDetail entity, CancellationToken token)
        {
            var result = await VMService.DataService.VesselServiceCoreAPI.SaveVesselNonTradingPeriodDetail(entity, true, token);

            return result;
        }

        private void CreateValidations()
        {
            // A missing start date fails only outside deactivate mode. An empty string means the
            // value is valid.
            AddPropertyValidation(() => EstimatedStartDate, () =>
            {
                if (!IsDeactivateAndClose)
                {
                    if (!EstimatedStartDate.HasValue)
                    {
                        return Messages.PostponeStartDateBlankMessage;
                    }
                }
                return string.Empty;
            });

            // This only applies in deactivate mode. Example: start on the 10th with end on the 8th
            // gives the before-start message, while an end on the 10th passes because the test is
            // strictly less than.
            AddPropertyValidation(() => EstimatedEndDate, () =>
            {
                if (IsDeactivateAndClose)
                {
                    if (EstimatedEndDate == null)
                    {
                        return Messages.PostponeEndDateBlankMessage;
                    }
                    // If the start date is null the lifted comparison is false, so an end date
                    // with no start date passes.
                    if (EstimatedEndDate < EstimatedStartDate)
                    {
                        return Messages.PostponeEndDateBeforeStartDateMessage;
                    }
                }
                return string.Empty;
            });

            // Only null is rejected, so zero or negative day counts pass. The rule is skipped in
            // deactivate mode.
            AddPropertyValidation(() => MaxPostponementDays, () =>
            {
                if (!IsDeactivateAndClose)
                {
                    if (MaxPostponementDays == null)
                    {
                        return Messages.MaxPostponeDaysBlankMessage;
                    }
                }
                return string.Empty;
            });
        }

        #endregion
    }
}
