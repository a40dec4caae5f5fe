/*
 * Wraps a VesselInspectionTemplateResponse entity for binding, exposing its version number and
 * start and end dates as nullable properties that read from and write to the entity. Each setter
 * does nothing when no entity is wrapped. It calls AddConditionalIsDirty only when the value
 * actually differs, but raises the change notification on every assignment.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Linq.Expressions;
    using EvraTo.Contracts.Custom.InspectionComponent;
    using EvraTo.Framework.Common.ViewModel;

    public partial class VesselInspectionTemplateResponseViewModel : BaseEntityWrapper<VesselInspectionTemplateResponse>
    {
        /// <summary>
        /// Reads null when no entity is wrapped.
        /// </summary>
        public decimal? VersionNumber 
        {
            get => Entity?.VersionNumber; 
            set
            {
                // With no entity, the assignment is dropped silently and no notification is
                // raised.
                if (this.Entity != null)
                {
                    // object.Equals treats two nulls as equal and boxes both nullable decimals, so
                    // 1.0 compared with 1.0 counts as unchanged and the dirty flag is left alone.
                    if (!object.Equals(this.Entity.VersionNumber, value))
                    {
                        this.Entity.VersionNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    // Raised outside the equality check, so bindings are refreshed even when the
                    // assigned value matched.
                    RaisePropertyChanged(() => VersionNumber);
                }
            }
        }

        public DateTime? StartDate
        {
            get => Entity?.StartDate;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StartDate, value))
                    {
                        this.Entity.StartDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        public DateTime? EndDate
        {
            get => Entity?.EndDate;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EndDate, value))
                    {
                        this.Entity.EndDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EndDate);
                }
            }
        }
    }
}
