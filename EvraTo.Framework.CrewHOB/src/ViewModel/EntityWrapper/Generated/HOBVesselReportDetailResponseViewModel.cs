using System;
using EvraTo.Framework.Common.Model.CrewHOB;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewHOB.ViewModel.EntityWrapper.Generated
{
    /// <summary>
    /// Wraps one vessel row of the crew headcount report search.
    /// </summary>
    public class HOBVesselReportDetailResponseViewModel : BaseEntityWrapper<HOBVesselReportDetailResponse>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public HOBVesselReportDetailResponseViewModel(HOBVesselReportDetailResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public HOBVesselReportDetailResponseViewModel(HOBVesselReportDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
    }
}
