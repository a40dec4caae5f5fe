/*
 * Exposes the fields of a DeleteWorkOrderRequest entity as bindable properties. Each entity-backed
 * getter returns null when no entity is wrapped. Each setter does nothing without an entity;
 * otherwise it writes the value and calls AddConditionalIsDirty only when the value differs by
 * object.Equals, and it raises a change notification for its property on every assignment.
 * Construction goes through the base wrapper with either a supplied entity or a newly created one,
 * then runs CreateValidations; the parameterless constructor skips that step.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using System.Linq.Expressions;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DeleteWorkOrderRequestViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<DeleteWorkOrderRequest>
    {

        #region Properties
        /// <summary>
        /// Unlike the properties below, this value is kept in its own field rather than on Entity,
        /// so it can be read and set even when no entity is wrapped.
        /// </summary>
        public bool IsRequestMode {
            get => _isRequestMode;
            set => Set(() => IsRequestMode, ref _isRequestMode, value);
        }
        #region PROPERTIES
        public string VesselId {
            get => Entity == null ? null : Entity.VesselId;
            set 
            {
                // Without an entity the assignment is dropped and no notification is raised, so
                // bound views keep reading null from the getter.
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by content, so
                    // assigning "A" over "A" leaves the dirty state untouched.
                    if (!object.Equals(Entity.VesselId, value)) 
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    // The notification is raised even when the value did not change, so listeners
                    // hear about every assignment while an entity exists.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string PwoId {
            get => Entity == null ? null : Entity.PwoId;
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PwoId, value)) 
                    {
                        Entity.PwoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PwoId);
                }
            }
        }
        public string RequestComment {
            get => Entity == null ? null : Entity.RequestComment;
            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequestComment, value))
                    {
                        Entity.RequestComment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestComment);
                }
            }
        }
        public string ApproverComment {
            get => Entity == null ? null : Entity.ApproverComment;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApproverComment, value))
                    {
                        Entity.ApproverComment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApproverComment);
                }
            }
        }
        public string StatusId {
            get => Entity == null ? null : Entity.StatusId;
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusId, value)) {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }
        public string Source {
            get => Entity == null ? null : Entity.Source;
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Source, value)) 
                    {
                        Entity.Source = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Source);
                }
            }
        }
        public string RequestId {
            get => Entity == null ? null : Entity.RequestId;
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequestId, value)) 
                    {
                        Entity.RequestId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestId);
                }
            }
        }
        #endregion
        #endregion

        #region Construction
        /// <summary>
        /// Defaults isStartMarkingDirty to true and passes the caller's entity through.
        /// </summary>
        public DeleteWorkOrderRequestViewModel(DeleteWorkOrderRequest entity, INavigationContext context)
        : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps a caller-supplied entity and passes false as the third base argument, where the
        /// entity-less constructors pass true.
        /// </summary>
        public DeleteWorkOrderRequestViewModel(DeleteWorkOrderRequest entity, INavigationContext context, bool isStartMarkingDirty)
        : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public DeleteWorkOrderRequestViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Builds a new empty DeleteWorkOrderRequest to wrap, so the properties above have an
        /// entity to write to from the start.
        /// </summary>
        public DeleteWorkOrderRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
        : base(new DeleteWorkOrderRequest(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Calls no OnInitialised, so validations are not created for instances made this way.
        /// </summary>
        public DeleteWorkOrderRequestViewModel()
        {
        }
        private void OnInitialised()
        {
            CreateValidations();
        }

    }
        #endregion
}
