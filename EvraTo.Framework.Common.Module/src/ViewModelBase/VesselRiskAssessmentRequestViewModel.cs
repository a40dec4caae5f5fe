/*
 * Wraps a VesselRiskAssessmentRequest entity and exposes its StartDate and EndDate, calling
 * AddConditionalIsDirty only on a real change and raising a notification whenever an Entity
 * exists.
 */
using System;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselRiskAssessmentRequestViewModel
        : BaseEntityWrapper<VesselRiskAssessmentRequest>
    {
        /// <summary>
        ///     Gets or sets the VesselRiskAssessmentRequest's StartDate property
        /// </summary>
        public DateTime StartDate
        {
            // Without an Entity this reads as default(DateTime), the minimum DateTime, not null.
            get => Entity?.StartDate ?? default(DateTime);

            set
            {
                if (Entity == null)
                {
                    return;
                }

                // DateTime.Equals compares ticks only, so a value that differs from the stored one
                // only in its Kind is not treated as a change.
                if (!Entity.StartDate.Equals(value))
                {
                    Entity.StartDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => StartDate);
            }
        }
        /// <summary>
        ///     Gets or sets the VesselRiskAssessmentRequest's EndDate property
        /// </summary>
        public DateTime EndDate
        {
            get => Entity?.EndDate ?? default(DateTime);

            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Entity.EndDate.Equals(value))
                {
                    Entity.EndDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => EndDate);
            }
        }
    }
}
