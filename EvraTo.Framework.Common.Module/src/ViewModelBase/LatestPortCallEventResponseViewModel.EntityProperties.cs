/*
 * Exposes three string fields of a LatestPortCallEventResponse as bindable properties that write
 * straight through to the wrapped entity. A setter changes the entity and calls
 * AddConditionalIsDirty only for a differing value, then raises PropertyChanged regardless.
 * Without an entity, getters return null and setters are ignored.
 */
#nullable disable
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.VoyageReporting;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class LatestPortCallEventResponseViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.VoyageReporting.LatestPortCallEventResponse>
    {

        #region Properties

        public string PsfId
        {
            get => this.Entity?.PsfId;
            set
            {
                if (this.Entity != null)
                {
                    // String comparison here is by value and case, so changing "abc" to "ABC"
                    // counts as a change and marks dirty, while reassigning "abc" does not.
                    if (!object.Equals(this.Entity.PsfId, value))
                    {
                        this.Entity.PsfId = value;
                        this.AddConditionalIsDirty();
                    }

                    // Raised even for an unchanged value, so bound listeners get a notification on
                    // every assignment while an entity exists.
                    this.RaisePropertyChanged(() => this.PsfId);
                }
            }
        }

        public string EventName
        {
            get => this.Entity?.EventName;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EventName, value))
                    {
                        this.Entity.EventName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.EventName);
                }
            }
        }
		
        public string EventId
        {
            get => this.Entity?.EventId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EventId, value))
                    {
                        this.Entity.EventId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.EventId);
                }
            }
        }

        #endregion

        #region Constructors
        public LatestPortCallEventResponseViewModel(LatestPortCallEventResponse entity, INavigationContext context) : this(entity, context, true) { }
        public LatestPortCallEventResponseViewModel(LatestPortCallEventResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty) { }

        public LatestPortCallEventResponseViewModel(INavigationContext context) : this(context, true) { }
        /// <summary>
        /// Creates a new LatestPortCallEventResponse itself and passes true as the base's third
        /// argument, unlike the entity-taking overloads, which pass false; the single-argument form
        /// defaults isStartMarkingDirty to true.
        /// </summary>
        public LatestPortCallEventResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new LatestPortCallEventResponse(), context, true, isStartMarkingDirty) { }

        public LatestPortCallEventResponseViewModel()
        {

        }
        #endregion

    }
}
