using System;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Framework.Common.Module.ViewModel.CrewRiskAssessment.Attributes
{
    /// <summary>
    /// Only one instance is allowed per enum field, so every status that applies has to go in a
    /// single attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    public sealed class TorvalixJobStatusAttribute : Attribute
    {
        #region Public Properties
        public TorvalixJobStatus[] TorvalixJobStatuses { get; private set; }

        #endregion Public Properties

        #region Constructor

        /// <summary>
        /// With no arguments, params yields an empty array, not null; readers can loop over
        /// TorvalixJobStatuses without a null check.
        /// </summary>
        public TorvalixJobStatusAttribute(params TorvalixJobStatus[] torvalixJobStatuses)
        {
            this.TorvalixJobStatuses = torvalixJobStatuses;
        }

        #endregion
    }
}
