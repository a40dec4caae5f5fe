/*
 * Wraps one engine logbook record for editing. Each property reads and writes straight through to
 * the wrapped entity, marking the wrapper dirty only when a value really changes and raising a
 * change notification. Saving is supplied by the ExecuteSave override: it sends the entity to the
 * vessel service and turns the batch reply into an update response for this single record. Two
 * wrappers are compared by LogId alone, so wrappers over different entity objects can still count
 * as the same entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one logbook entry; LogId identifies the entry for equality and the save sends it as a
    /// one-item batch.
    /// </summary>
    public class EngineLogBookMainViewModel : BaseEntityWrapper<EngineLogBookMain>
    {
        #region Properties 

        /// <summary>
        /// The comparison uses the static Object.Equals, so null against null counts as unchanged
        /// and null against a value compares without throwing. Setting null on an entity whose
        /// value is already null leaves the dirty state alone but still raises the notification.
        /// </summary>
        public string EngineRoomConditionId
        {
            get { return this.Entity == null ? null : this.Entity.EngineRoomConditionId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.EngineRoomConditionId, value))
                    {
                        this.Entity.EngineRoomConditionId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EngineRoomConditionId);
                }
            }
        }

        /// <summary>
        /// Object.Equals boxes both nullable dates, so two equal dates compare by value. Setting
        /// the same date again raises the notification without marking the wrapper dirty.
        /// </summary>
        public DateTime? LogDate
        {
            get { return this.Entity == null ? null : this.Entity.LogDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.LogDate, value))
                    {
                        this.Entity.LogDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LogDate);
                }
            }
        }

        /// <summary>
        /// Equals compares only this value, so changing it changes which other wrappers count as
        /// the same entry.
        /// </summary>
        public string LogId
        {
            get { return this.Entity == null ? null : this.Entity.LogId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.LogId, value))
                    {
                        this.Entity.LogId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LogId);
                }
            }
        }

        public string TimeSlotId
        {
            get { return this.Entity == null ? null : this.Entity.TimeSlotId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.TimeSlotId, value))
                    {
                        this.Entity.TimeSlotId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TimeSlotId);
                }
            }
        }

        public string VesselConditionId
        {
            get { return this.Entity == null ? null : this.Entity.VesselConditionId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VesselConditionId, value))
                    {
                        this.Entity.VesselConditionId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselConditionId);
                }
            }
        }

        public string VesselId
        {
            get { return this.Entity == null ? null : this.Entity.VesselId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Two wrappers are equal when their LogIds match; two null LogIds also count as equal. A
        /// null argument throws rather than returning false.
        /// </summary>
        public bool Equals(EngineLogBookMainViewModel vm)
        {
            // String equality compares by value, so wrappers over distinct entity objects with the
            // same LogId are equal. This is an overload rather than an override, so it applies
            // only where the argument is statically typed as this view model.
            return Equals(vm.LogId, this.LogId);
        }
        #endregion

        /// <summary>
        /// The vessel service saves a list, so the single entity is wrapped, and only the first
        /// returned record is taken as this entry's result.
        /// </summary>
        protected override async Task<UpdateResponse<EngineLogBookMain>> ExecuteSave(EngineLogBookMain entity, CancellationToken token)
        {
            // The caller's token is passed on to the service call, so cancelling the save reaches
            // the request.
            var logBookSavedDetails = await this.VMService.DataService.VesselServiceCoreAPI.SaveEngineLogBook(new List<EngineLogBookMain> { entity }, token);

            // A null service reply becomes a failed response with zero records instead of an
            // exception.
            UpdateResponse<EngineLogBookMain> result = new UpdateResponse<EngineLogBookMain>()
            {
                Result = logBookSavedDetails?.Result.FirstOrDefault(),
                OperationSuccess = logBookSavedDetails != null ? logBookSavedDetails.OperationSuccess : false,
                RecordsAffected = logBookSavedDetails != null ? logBookSavedDetails.RecordsAffected : 0,
            };

            // If the reply holds two records, Result takes the first and RecordsAffected keeps the
            // service's count. An empty result list gives a null Result, even when
            // OperationSuccess is true.
            return result;
        }

        /// <summary>
        /// Wraps a new, empty engine logbook.
        /// </summary>
        public EngineLogBookMainViewModel()
        {
        }

        /// <summary>
        /// Wraps an existing engine logbook.
        /// </summary>
        public EngineLogBookMainViewModel(EngineLogBookMain entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }
    }
}
