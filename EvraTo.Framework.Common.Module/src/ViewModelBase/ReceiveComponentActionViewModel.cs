/*
 * Wraps a ReceiveComponentAction record for binding. Each entity-backed property writes through to
 * Entity and marks dirty only on a real change, and the boolean getters fall back to false when
 * there is no Entity. The entity-taking and new-entity constructors end with OnInitialised, which
 * copies ResetCounterToZero into a separate ResetToZero flag. From then on the two values are
 * independent, and ResetToZero is never written to the entity.
 */
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ReceiveComponentActionViewModel : BaseEntityWrapper<ReceiveComponentAction>
    {
        /// <summary>
        /// Does not call OnInitialised, so ResetToZero starts false whatever the entity holds.
        /// </summary>
        public ReceiveComponentActionViewModel()
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public ReceiveComponentActionViewModel(ReceiveComponentAction entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public ReceiveComponentActionViewModel(ReceiveComponentAction entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has stored Entity, so the copy sees the loaded
            // ResetCounterToZero value.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public ReceiveComponentActionViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public ReceiveComponentActionViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ReceiveComponentAction(), context, true, isStartMarkingDirty, true)
        {
            // For a fresh ReceiveComponentAction, this copies whatever default ResetCounterToZero
            // the new entity carries.
            OnInitialised();
        }


        #region Has Changes
        public string PtrId
        {
            get { return Entity?.PtrId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        /// <summary>
        /// Reads as false when Entity is null. A set call then does nothing, so the false shown
        /// cannot change until an entity exists. The other boolean properties behave the same way.
        /// </summary>
        public bool IsReplacementComponent
        {
            get { return Entity?.IsReplacementComponent ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsReplacementComponent, value))
                    {
                        Entity.IsReplacementComponent = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsReplacementComponent);
                }
            }
        }

        public bool IsComponentActive
        {
            get { return Entity?.IsComponentActive ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsComponentActive, value))
                    {
                        Entity.IsComponentActive = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsComponentActive);
                }
            }
        }

        /// <summary>
        /// Setting this after construction does not update ResetToZero, because only OnInitialised
        /// copies the value across.
        /// </summary>
        public bool ResetCounterToZero
        {
            get { return Entity?.ResetCounterToZero ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResetCounterToZero, value))
                    {
                        Entity.ResetCounterToZero = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ResetCounterToZero);
                }
            }
        }

        public bool RetainLastCounterReading
        {
            get { return Entity?.RetainLastCounterReading ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RetainLastCounterReading, value))
                    {
                        Entity.RetainLastCounterReading = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RetainLastCounterReading);
                }
            }
        }

        public string ReplacementRemarks
        {
            get { return Entity?.ReplacementRemarks; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReplacementRemarks, value))
                    {
                        Entity.ReplacementRemarks = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReplacementRemarks);
                }
            }
        }

        #endregion

        /// <summary>
        /// Snapshot of ResetCounterToZero taken by OnInitialised.
        /// </summary>
        private bool _resetToZero;

        private void OnInitialised()
        {
            _resetToZero = ResetCounterToZero;
            // The field is assigned directly rather than through the property, so the notification
            // is raised here by hand.
            RaisePropertyChanged(() => ResetToZero);
        }



        /// <summary>
        /// Setting it raises a notification but neither writes ResetCounterToZero nor calls
        /// AddConditionalIsDirty. Example: an entity loaded with ResetCounterToZero true starts
        /// with ResetToZero true. Setting ResetToZero to false leaves the entity value true.
        /// </summary>
        public bool ResetToZero
        {
            get { return _resetToZero; }
            set
            {
                _resetToZero = value;
                RaisePropertyChanged(() => ResetToZero);
            }
        }
    }
}
