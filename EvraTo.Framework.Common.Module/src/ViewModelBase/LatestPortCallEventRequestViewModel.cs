/*
 * Wraps a LatestPortCallEventRequest as a bindable view model whose properties read from and write
 * through to the wrapped entity. Each setter compares the incoming value with the entity's current
 * one, and writes and calls AddConditionalIsDirty only when they differ. It then raises a change
 * notification for that property either way. When no entity is present, reads return null, or
 * false for IsForFAOP, and writes are dropped without any notification.
 */
#nullable disable
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.VoyageReporting;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class LatestPortCallEventRequestViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.VoyageReporting.LatestPortCallEventRequest>
    {
        #region Properties
        public string VesId
        {
            get => this.Entity?.VesId;
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals treats two nulls as equal, so assigning null over a null VesId
                    // marks nothing dirty but still notifies.
                    if (!object.Equals(this.Entity.VesId, value))
                    {
                        this.Entity.VesId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesId);
                }
            }
        }

        public string PosId
        {
            get => this.Entity?.PosId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PosId, value))
                    {
                        this.Entity.PosId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PosId);
                }
            }
        }

        public string PsfId
        {
            get => this.Entity?.PsfId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PsfId, value))
                    {
                        this.Entity.PsfId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PsfId);
                }
            }
        }

        public bool IsForFAOP
        {
            // The nullable bool from ?. collapses to false, so a missing entity reads the same as
            // an entity whose flag is false.
            get => this.Entity?.IsForFAOP ?? false;
            set
            {
                if (this.Entity != null) {
                    // Both sides are boxed here and object.Equals compares their values, so
                    // assigning true over true skips the write and the dirty marking.
                    if (!object.Equals(this.Entity.IsForFAOP, value))
                    {
                        this.Entity.IsForFAOP = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsForFAOP);
                }
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Defaults isStartMarkingDirty to true and passes false as the base's third argument,
        /// whereas the context-only constructors build a new LatestPortCallEventRequest themselves
        /// and pass true.
        /// </summary>
        public LatestPortCallEventRequestViewModel(LatestPortCallEventRequest entity, INavigationContext context) : this(entity, context, true) { }
        public LatestPortCallEventRequestViewModel(LatestPortCallEventRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty) { }

        public LatestPortCallEventRequestViewModel(INavigationContext context) : this(context, true) { }
        public LatestPortCallEventRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new LatestPortCallEventRequest(), context, true, isStartMarkingDirty) { }

        /// <summary>
        /// Supplies no entity, so until the base holds one the getters return null or false and the
        /// setters do nothing.
        /// </summary>
        public LatestPortCallEventRequestViewModel()
        {

        }
        #endregion

    }
}
