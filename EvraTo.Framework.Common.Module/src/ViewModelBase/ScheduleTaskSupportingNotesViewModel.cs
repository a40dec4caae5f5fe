/*
 * Wraps a schedule task supporting note for binding. It exposes the note's creation date with
 * write-through, change-checked dirty tracking, and routes the base class's save and delete hooks
 * to the vessel core service's SaveSupportingNotes call.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Threading.Tasks;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.Framework.Common.Module.ViewModel;
    using EvraTo.Framework.Common.ViewModel;

    using System.Threading;
    using EvraTo.Contracts.Custom.PlannedMaintenance;

    /// <summary>
    /// Class ScheduleTaskSupportingNotesViewModel.
    /// Wraps the <see cref="EvraTo.Contracts.Custom.PlannedMaintenance.ScheduleTaskSupportingNotes" />
    /// </summary>
    /// <seealso cref="EvraTo.Contracts.Custom.PlannedMaintenance.ScheduleTaskSupportingNotes" />
    public partial class ScheduleTaskSupportingNotesViewModel : BaseEntityWrapper<ScheduleTaskSupportingNotes>
    {


        /// <summary>
        /// Gets or sets the create date.
        /// </summary>
        /// <value>The create date.</value>
        public DateTime CreatedDate
        {
            get
            {
                // Without an entity this returns DateTime's default value instead of failing on a
                // null entity.
                return this.Entity == null ? new DateTime() : this.Entity.CreatedDate;
            }

            set
            {
                if (this.Entity != null)
                {
                    // Setting the same date again leaves the dirty state untouched, but the change
                    // notification below is still raised.
                    if (!object.Equals(this.Entity.CreatedDate, value))
                    {
                        this.Entity.CreatedDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CreatedDate);
                }
            }
        }

        /// <summary>
        /// Executes the save.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="token">The token.</param>
        /// <returns>Task&lt;UpdateResponse&lt;ScheduleTaskSupportingNotes&gt;&gt;.</returns>
        protected override async Task<UpdateResponse<ScheduleTaskSupportingNotes>> ExecuteSave(ScheduleTaskSupportingNotes entity, CancellationToken token)
        {
            // Passes false for the boolean flag and forwards the cancellation token; the awaited
            // UpdateResponse is handed back unchanged to the base save flow.
            return await this.VMService.DataService.VesselServiceCoreAPI.SaveSupportingNotes(entity, default(bool), token);
        }

        /// <summary>
        /// Executes the delete.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="token">The token.</param>
        /// <returns>Task&lt;UpdateResponse&lt;ScheduleTaskSupportingNotes&gt;&gt;.</returns>
        protected override async Task<UpdateResponse<ScheduleTaskSupportingNotes>> ExecuteDelete(ScheduleTaskSupportingNotes entity, CancellationToken token)
        {
            return await this.VMService.DataService.VesselServiceCoreAPI.SaveSupportingNotes(entity, default(bool), token);
        }
    }
}
