/*
 * Wraps an ImplementationDetail entity as a view model, exposing five completion flags plus Name
 * and Position as properties that read from and write through to the wrapped entity. Every setter
 * follows the same sequence: an empty Changing hook receives the value by reference, the value is
 * compared with the entity's current one, and only on a difference is it stored, followed by
 * AddConditionalIsDirty and an empty Changed hook. RaisePropertyChanged comes last. Constructors
 * split into an existing-entity path and a new-entity path that builds a fresh
 * ImplementationDetail; only the new-entity path runs OnCreated, and it does so before
 * OnInitialised.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.ManagementOfChange;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ImplementationDetailViewModel : BaseEntityWrapper<ImplementationDetail>
    {
        #region Properties

        /// <summary>
		/// Sets and gets the IsMitigationMeasuresCompleted. 
        /// </summary>
        public bool IsMitigationMeasuresCompleted
        {
            get
            {
                // With no entity wrapped the getter yields false instead of throwing, so a reader
                // sees an unticked flag rather than an error.
                return Entity == null ? default(bool) : Entity.IsMitigationMeasuresCompleted;
            }
            set
            {
                // Without an entity the assignment is dropped entirely: no hook runs, nothing is
                // stored and no notification is raised.
                if (Entity != null)
                {
                    // The hook takes the value by ref, so whatever it leaves in value is what gets
                    // compared and stored below.
                    OnIsMitigationMeasuresCompletedChanging(ref value);
                    // object.Equals boxes both bools and compares their values, so writing true
                    // over true skips the store, the AddConditionalIsDirty call and the Changed
                    // hook.
                    if (!object.Equals(Entity.IsMitigationMeasuresCompleted, value))
                    {
                        Entity.IsMitigationMeasuresCompleted = value;
                        // Reached only on a real change, after the entity already holds the new
                        // value.
                        AddConditionalIsDirty();
                        OnIsMitigationMeasuresCompletedChanged();
                    }
                    // Sits outside the equality check, so every assignment made while an entity is
                    // wrapped raises the notification, even one that leaves the flag as it was.
                    RaisePropertyChanged(() => IsMitigationMeasuresCompleted);
                }
            }
        }

        /// <summary>
		/// Sets and gets the IsNotificationOfChangeCompleted. 
        /// </summary>
        public bool IsNotificationOfChangeCompleted
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsNotificationOfChangeCompleted;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsNotificationOfChangeCompletedChanging(ref value);
                    // Example: with the entity holding false, setting true stores it, calls
                    // AddConditionalIsDirty and OnIsNotificationOfChangeCompletedChanged, then
                    // notifies; setting true a second time only notifies.
                    if (!object.Equals(Entity.IsNotificationOfChangeCompleted, value))
                    {
                        Entity.IsNotificationOfChangeCompleted = value;
                        AddConditionalIsDirty();
                        OnIsNotificationOfChangeCompletedChanged();
                    }
                    RaisePropertyChanged(() => IsNotificationOfChangeCompleted);
                }
            }
        }

        /// <summary>
		/// Sets and gets the IsDetailsOfChangeCommunicated. 
        /// </summary>
        public bool IsDetailsOfChangeCommunicated
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsDetailsOfChangeCommunicated;
            }
            set
            {
                if (Entity != null)
                {
                    // The Changing hook runs before the comparison, so any change it made to value
                    // would decide whether the assignment counts as a change at all.
                    OnIsDetailsOfChangeCommunicatedChanging(ref value);
                    if (!object.Equals(Entity.IsDetailsOfChangeCommunicated, value))
                    {
                        Entity.IsDetailsOfChangeCommunicated = value;
                        AddConditionalIsDirty();
                        OnIsDetailsOfChangeCommunicatedChanged();
                    }
                    RaisePropertyChanged(() => IsDetailsOfChangeCommunicated);
                }
            }
        }

        /// <summary>
		/// Sets and gets the IsChangeProcessComplete. 
        /// </summary>
        public bool IsChangeProcessComplete
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsChangeProcessComplete;
            }
            set
            {
                if (Entity != null)
                {
                    // Same order as the other flags: hook, compare, store, AddConditionalIsDirty,
                    // Changed hook, notification.
                    OnIsChangeProcessCompleteChanging(ref value);
                    if (!object.Equals(Entity.IsChangeProcessComplete, value))
                    {
                        Entity.IsChangeProcessComplete = value;
                        AddConditionalIsDirty();
                        // Runs after AddConditionalIsDirty, so the hook sees the entity already
                        // updated.
                        OnIsChangeProcessCompleteChanged();
                    }
                    RaisePropertyChanged(() => IsChangeProcessComplete);
                }
            }
        }

        /// <summary>
		/// Sets and gets the IsChangesFullyImplemented. 
        /// </summary>
        public bool IsChangesFullyImplemented
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsChangesFullyImplemented;
            }
            set
            {
                if (Entity != null)
                {
                    // The comparison uses the value as the Changing hook left it, not the caller's
                    // original.
                    OnIsChangesFullyImplementedChanging(ref value);
                    if (!object.Equals(Entity.IsChangesFullyImplemented, value))
                    {
                        Entity.IsChangesFullyImplemented = value;
                        AddConditionalIsDirty();
                        OnIsChangesFullyImplementedChanged();
                    }
                    RaisePropertyChanged(() => IsChangesFullyImplemented);
                }
            }
        }

        /// <summary>
		/// Sets and gets the Name. 
        /// </summary>
        public string Name
        {
            get
            {
                // For strings the default is null, so an unwrapped view model reports a null Name,
                // not an empty string.
                return Entity == null ? default(string) : Entity.Name;
            }
            set
            {
                if (Entity != null)
                {
                    OnNameChanging(ref value);
                    // object.Equals compares strings by content and treats two nulls as equal: "A"
                    // over "A" or null over null is not a change, while "" over null is.
                    if (!object.Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                        OnNameChanged();
                    }
                    RaisePropertyChanged(() => Name);
                }
            }
        }

        /// <summary>
		/// Sets and gets the Position. 
        /// </summary>
        public string Position
        {
            get
            {
                return Entity == null ? default(string) : Entity.Position;
            }
            set
            {
                if (Entity != null)
                {
                    OnPositionChanging(ref value);
                    // Example: with Position null on the entity, setting "" gives
                    // object.Equals(null, "") false, so "" is stored and AddConditionalIsDirty
                    // runs.
                    if (!object.Equals(Entity.Position, value))
                    {
                        Entity.Position = value;
                        AddConditionalIsDirty();
                        OnPositionChanged();
                    }
                    // Raised even when Position was unchanged, as long as an entity is wrapped.
                    RaisePropertyChanged(() => Position);
                }
            }
        }
        #endregion //Properties


        #region Constructors

        /// <summary>
        /// Default constructor taking in two arguments of type ImplementationDetail and INavigationContext
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="context"></param>
        public ImplementationDetailViewModel(ImplementationDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Default constructor with isStartMarkingDirty argument
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="context"></param>
        /// <param name="isStartMarkingDirty"></param>
        public ImplementationDetailViewModel(ImplementationDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Only OnInitialised runs on this existing-entity path; OnCreated is left to the
            // new-entity constructor.
            OnInitialised();
        }

        /// <summary>
        /// Default constructor with single argument of type INavigationContext
        /// </summary>
        /// <param name="context"></param>
        public ImplementationDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Default constructor taking in two arguments of type INavigationContext and boolean
        /// </summary>
        /// <param name="context"></param>
        /// <param name="isStartMarkingDirty"></param>
        public ImplementationDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ImplementationDetail(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs only when this view model built its own ImplementationDetail, and
            // always before OnInitialised.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Parameterless constructor
        /// </summary>
        public ImplementationDetailViewModel()
        {
        }
        #endregion //Constructors

        #region Functions

        /// <summary>
        /// Called after Constructors
        /// </summary>
        private void OnCreated()
        {
        }

        /// <summary>
        /// Called after OnCreated
        /// </summary>
        private void OnInitialised()
        {
        }

        #endregion //Functions

        #region Property Events

        /// <summary>
        /// Because value is passed by ref, code placed in this empty hook could replace the
        /// incoming flag before the setter compares and stores it.
        /// </summary>
        private void OnIsMitigationMeasuresCompletedChanging(ref bool value)
        {
        }

        /// <summary>
        /// Called only after the entity field has actually changed and AddConditionalIsDirty has
        /// run, and before RaisePropertyChanged.
        /// </summary>
        private void OnIsMitigationMeasuresCompletedChanged()
        {
        }

        private void OnIsNotificationOfChangeCompletedChanging(ref bool value)
        {
        }

        private void OnIsNotificationOfChangeCompletedChanged()
        {
        }

        private void OnIsDetailsOfChangeCommunicatedChanging(ref bool value)
        {
        }

        private void OnIsDetailsOfChangeCommunicatedChanged()
        {
        }

        private void OnIsChangeProcessCompleteChanging(ref bool value)
        {
        }

        private void OnIsChangeProcessCompleteChanged()
        {
        }

        private void OnIsChangesFullyImplementedChanging(ref bool value)
        {
        }

        private void OnIsChangesFullyImplementedChanged()
        {
        }

        /// <summary>
        /// The incoming string may be null, since the setter places no restriction on it.
        /// </summary>
        private void OnNameChanging(ref string value)
        {
        }

        /// <summary>
        /// Not called when the new Name equals the old one under object.Equals.
        /// </summary>
        private void OnNameChanged()
        {
        }

        private void OnPositionChanging(ref string value)
        {
        }

        /// <summary>
        /// Like the other Changed hooks, it runs only on a real change and before the notification.
        /// </summary>
        private void OnPositionChanged()
        {
        }

        private void OnCompletionDateChanging(ref DateTime value)
        {
        }

        private void OnCompletionDateChanged()
        {
        }
        #endregion Property Events

        #region Relay Properties
        #endregion Relay Properties
    }
}
