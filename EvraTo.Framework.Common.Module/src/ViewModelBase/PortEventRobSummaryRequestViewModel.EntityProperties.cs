/*
 * Wraps a PortEventRobSummaryRequest so its fields can be bound. Getters read through to Entity
 * and return null or false when no entity is attached. Setters act only on an attached entity:
 * they call AddConditionalIsDirty only when the value differs, then raise a change notification.
 * Constructors wrap a supplied request or a newly created one, with isStartMarkingDirty defaulting
 * to true.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PortEventRobSummaryRequestViewModel : BaseEntityWrapper<PortEventRobSummaryRequest>
    {
        #region Public Properties

        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }

            set
            {
                // Without an entity the assignment is dropped and no PropertyChanged is raised, so
                // bindings keep showing null.
                if (Entity != null)
                {
                    // object.Equals compares strings by value and tolerates null on either side,
                    // so assigning null over null or "A" over "A" leaves dirty state untouched.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when nothing changed, so bound controls re-read the value after
                    // every set on an attached entity.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string PosId
        {
            get { return Entity != null ? Entity.PosId : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PosId);
                }
            }
        }

        public string PsfId
        {
            get { return Entity != null ? Entity.PsfId : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PsfId, value))
                    {
                        Entity.PsfId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PsfId);
                }
            }
        }

        public string PpfId
        {
            get { return Entity != null ? Entity.PpfId : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PpfId, value))
                    {
                        Entity.PpfId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PpfId);
                }
            }
        }

        public Boolean IncludeAdditionalConsumptions
        {
            // A missing entity reads as false, which looks the same as a stored false.
            get { return Entity != null ? Entity.IncludeAdditionalConsumptions : false; }

            set
            {
                if (Entity != null)
                {
                    if (!Entity.IncludeAdditionalConsumptions.Equals(value))
                    {
                        Entity.IncludeAdditionalConsumptions = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncludeAdditionalConsumptions);
                }
            }
        }

        #endregion Public Properties

        #region Constructors

        /// <summary>
        /// Defaults isStartMarkingDirty to true when wrapping an existing request.
        /// </summary>
        public PortEventRobSummaryRequestViewModel(PortEventRobSummaryRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, whereas the context-only constructors pass true
        /// together with a fresh request.
        /// </summary>
        public PortEventRobSummaryRequestViewModel(PortEventRobSummaryRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public PortEventRobSummaryRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// The newly created request gives Entity a value, so the setters take effect immediately.
        /// </summary>
        public PortEventRobSummaryRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PortEventRobSummaryRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Passes no entity or context. If Entity stays null, every getter returns its default and
        /// every setter is ignored.
        /// </summary>
        public PortEventRobSummaryRequestViewModel()
        {
        }
        #endregion Constructors
    }
}
