#pragma warning disable FXCOP
// ReSharper disable All

using System;
using System.ComponentModel.DataAnnotations;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The view model class that represents PendingWorkOrderRequest
    /// </summary>
    public class PendingWorkOrderRequestViewModel : BaseEntityWrapper<PendingWorkOrderRequest>
    {

        #region Entity Properties

        /// <summary>
        /// Gets or Sets RequestId
        /// </summary>
        public String RequestId
        {
            // Returns null when no entity is attached, the same as an unset identifier, so a
            // reader cannot tell the two cases apart.
            get { return (Entity == null ? default(String) : Entity.RequestId); }
            set
            {
                // Writes without an entity are ignored and raise no notification.
                if (Entity != null)
                {
                    // Object.Equals accepts null on either side and compares strings ordinally, so
                    // "A1" and "a1" are different values and the second one marks the record.
                    if (!Object.Equals(Entity.RequestId, value))
                    {
                        Entity.RequestId = value;
                        // Reached only on a real change, so entering the same identifier again
                        // does not mark the record.
                        this.AddConditionalIsDirty();
                    }
                    // The lambda form takes the name from the property itself, so renaming the
                    // property keeps the notification matched to the binding path; a name written
                    // as a string would not follow the rename.
                    this.RaisePropertyChanged(() => RequestId);
                }
            }
        }

        /// <summary>
        /// Gets or Sets VesselId
        /// </summary>
        public String VesselId
        {
            get { return (Entity == null ? default(String) : Entity.VesselId); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so the screen re-reads VesselId
                    // after every write while an entity exists.
                    this.RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Gets or Sets WorkOrderId
        /// </summary>
        public String WorkOrderId
        {
            get { return (Entity == null ? default(String) : Entity.WorkOrderId); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WorkOrderId, value))
                    {
                        // The entity is written before the notification below, so handlers see the
                        // new WorkOrderId rather than the old one.
                        Entity.WorkOrderId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => WorkOrderId);
                }
            }
        }

        /// <summary>
        /// Gets or Sets SourceTypeId
        /// </summary>
        public String SourceTypeId
        {
            get { return (Entity == null ? default(String) : Entity.SourceTypeId); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SourceTypeId, value))
                    {
                        Entity.SourceTypeId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SourceTypeId);
                }
            }
        }

        /// <summary>
        /// Gets or Sets JobId
        /// </summary>
        public String JobId
        {
            get { return (Entity == null ? default(String) : Entity.JobId); }
            set
            {
                if (Entity != null)
                {
                    // The comparison is on the exact text and surrounding spaces are not trimmed,
                    // so "J1" and "J1 " count as different.
                    if (!Object.Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => JobId);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PendingWorkOrderRequestViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity to wrap.</param>
        /// <param name="context">The Context.</param>
        public PendingWorkOrderRequestViewModel(PendingWorkOrderRequest entity, INavigationContext context)
            : this(entity, context, true)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PendingWorkOrderRequestViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity to wrap.</param>
        /// <param name="context">The Context.</param>
        /// <param name="isStartMarkingDirty">Indicates if the entity should be marked as dirty.</param>
        public PendingWorkOrderRequestViewModel(PendingWorkOrderRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PendingWorkOrderRequestViewModel"/> class.
        /// </summary>
        /// <param name="context">The Context.</param>
        public PendingWorkOrderRequestViewModel(INavigationContext context)
            : this(context, true)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PendingWorkOrderRequestViewModel"/> class.
        /// </summary>
        /// <param name="context">The Context.</param>
        /// <param name="isStartMarkingDirty">Indicates if the entity should be marked as dirty.</param>
        public PendingWorkOrderRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PendingWorkOrderRequest(), context, true, isStartMarkingDirty, true)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PendingWorkOrderRequestViewModel"/> class.
        /// </summary>
        public PendingWorkOrderRequestViewModel()
        { }

        #endregion
    }
}
