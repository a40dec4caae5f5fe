/*
 * Adds a nullable StartDate to the port call request view model. It reads through to the wrapped
 * entity and gives null when there is none. A write is dropped without an entity, marks the model
 * dirty only when the value differs, and always raises a change notice otherwise.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModel for UpcomingPortCallRequest DTO
    /// </summary>
    public partial class UpcomingPortCallRequestViewModel : BaseEntityWrapper<UpcomingPortCallRequest>
    {
        /// <summary>
        /// Gets or sets the start date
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
    }
}
