/*
 * Wraps a risk assessment's general detail for editing, writing each property through to the
 * entity and calling AddConditionalIsDirty only when a value changes. Setting Interval first
 * recomputes NextAssessment from LastAssessment, so the next date follows the interval in months.
 * CreateValidation registers blank-text rules for the activity title and system area, and
 * ExecuteSave sends the entity to the vessel service's SaveRAGeneralDetail call.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Table;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class RiskAssessmentGeneralDetailViewModel : BaseEntityWrapper<RiskAssessmentGeneralDetail>
    {
        #region Public Properties

        public int? RefNo
        {
            get
            {
                return Entity != null ? Entity.RefNo : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.RefNo.Equals(value))
                    {
                        Entity.RefNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RefNo);
                }
            }
        }

        public int? Interval
        {
            get
            {
                return Entity != null ? Entity.Interval : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    // Runs before the equality check, so NextAssessment is recomputed even when
                    // the same Interval is assigned again; that assignment goes through the
                    // NextAssessment setter and so does its own dirty marking and notification.
                    OnIntervalChanging(ref value);

                    if (!Entity.Interval.Equals(value))
                    {
                        Entity.Interval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Interval);
                }
            }
        }

        public DateTime LastAssessment
        {
            get
            {
                return Entity != null ? Entity.LastAssessment : default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.LastAssessment.Equals(value))
                    {
                        Entity.LastAssessment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastAssessment);
                }
            }
        }

        /// <summary>
        /// Derived from LastAssessment and Interval only when Interval is set; assigning
        /// LastAssessment alone leaves this date unchanged.
        /// </summary>
        public DateTime NextAssessment
        {
            get
            {
                return Entity != null ? Entity.NextAssessment : default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.NextAssessment.Equals(value))
                    {
                        Entity.NextAssessment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NextAssessment);
                }
            }
        }

        public decimal AverageResidualRisk
        {
            get
            {
                return Entity != null ? Entity.AverageResidualRisk : default(decimal);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.AverageResidualRisk.Equals(value))
                    {
                        Entity.AverageResidualRisk = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AverageResidualRisk);
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Example: LastAssessment 15 Jan with an interval of 3 gives 15 Apr; a null interval
        /// counts as 0 months, making NextAssessment equal LastAssessment; DateTime.AddMonths
        /// clamps to month end, so 31 Jan plus 1 gives 28 or 29 Feb.
        /// </summary>
        private void OnIntervalChanging(ref int? value)
        {
            NextAssessment = LastAssessment.AddMonths(value.GetValueOrDefault());
        }

        private void CreateValidation()
        {
            // Each rule returns an empty string when valid and a message otherwise;
            // whitespace-only text counts as blank.
            AddPropertyValidation(() => ActivityDescription, () => string.IsNullOrWhiteSpace(ActivityDescription) ? "Work/Activity title cannot be blank." : string.Empty);
            AddPropertyValidation(() => SystemAreaId, () => string.IsNullOrWhiteSpace(SystemAreaId) ? "System/Area cannot be blank." : string.Empty);
        }

        #endregion

        #region Protected Methods

        protected override async Task<UpdateResponse<RiskAssessmentGeneralDetail>> ExecuteSave(RiskAssessmentGeneralDetail entity, CancellationToken token)
        {
            // Passes the entity with a true flag and returns the service's UpdateResponse as is.
            return await VMService.DataService.VesselServiceCoreAPI.SaveRAGeneralDetail(entity, true, token);
        }

        #endregion
    }
}
