/*
 * Exposes a fleet record to bound views through properties that read and write the wrapped Entity
 * directly, so the wrapper keeps no separate copy of the values. Every setter follows one pattern:
 * it does nothing without an Entity, writes and marks dirty only on a real change, and raises its
 * notification on every set that has an Entity. FleetName and IsActive also run the owner's
 * validation callback after a real change. Each construction path registers the FleetName rule
 * once, and Cleanup releases the callback before the base cleanup runs.
 */
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.Security;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a fleet record for the screen. Changes to name and active flag also trigger the
    /// validation callback.
    /// </summary>
    public class FleetDetailViewModel : BaseEntityWrapper<FleetDetail>, IDragData
    {
        /// <summary>
        /// An optional callback that the owner sets. It is invoked after a real change to FleetName
        /// or IsActive and cleared in Cleanup.
        /// </summary>
        public Action OnChangedCheckValidation;

        /// <summary>
        /// Without an Entity the getter returns null, and the setter drops the value without
        /// raising any notification.
        /// </summary>
        public string FleetIdentifier
        {
            get { return Entity?.FleetIdentifier; }
            set
            {
                if (Entity != null)
                {
                    // Equals on strings compares content, so writing the same identifier again
                    // leaves the dirty state alone but still raises the notification below, which
                    // refreshes bound controls.
                    if (!Equals(Entity.FleetIdentifier, value))
                    {
                        Entity.FleetIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FleetIdentifier);
                }
            }
        }
        /// <summary>
        /// The validation rule added in AddValidationRules reads this property, so a null, empty or
        /// blank name set here makes the rule return its error text.
        /// </summary>
        public string FleetName
        {
            get { return Entity?.FleetName; }
            set
            {
                if (Entity != null)
                {
                    // Writing the same name again, for example from a binding refresh, skips both
                    // the dirty mark and the validation callback; only the notification still
                    // fires.
                    if (!Equals(Entity.FleetName, value))
                    {
                        Entity.FleetName = value;
                        AddConditionalIsDirty();
                        // The callback runs after the value is written and marked dirty, but
                        // before the property change is raised, so it already sees the new name.
                        OnFleetNameChanged();
                    }
                    RaisePropertyChanged(() => FleetName);
                }
            }
        }
        /// <summary>
        /// OfficeName and OfficeId are stored independently, so setting one does not update the
        /// other.
        /// </summary>
        public string OfficeName
        {
            get { return Entity?.OfficeName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OfficeName, value))
                    {
                        Entity.OfficeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficeName);
                }
            }
        }
        public string OfficeId
        {
            get { return Entity?.OfficeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OfficeId, value))
                    {
                        Entity.OfficeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficeId);
                }
            }
        }
        /// <summary>
        /// As with the office pair, the department id and name are set separately and nothing here
        /// keeps them in step.
        /// </summary>
        public string DepartmentId
        {
            get { return Entity?.DepartmentId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartmentId, value))
                    {
                        Entity.DepartmentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentId);
                }
            }
        }
        public string DepartmentName
        {
            get { return Entity?.DepartmentName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartmentName, value))
                    {
                        Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentName);
                }
            }
        }
        /// <summary>
        /// UserId and UserName are likewise independent fields on the Entity.
        /// </summary>
        public string UserId
        {
            get { return Entity?.UserId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UserId, value))
                    {
                        Entity.UserId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserId);
                }
            }
        }
        public string UserName
        {
            get { return Entity?.UserName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UserName, value))
                    {
                        Entity.UserName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserName);
                }
            }
        }
        public bool IsActive
        {
            // Without an Entity this reads false rather than null, unlike the nullable properties.
            get { return Entity != null && Entity.IsActive; }
            set
            {
                if (Entity != null)
                {
                    // Equals compares the boxed bools by value, so setting IsActive to its current
                    // value neither marks dirty nor runs the callback.
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                        // As with the name, the validation callback runs only on an actual change,
                        // before the notification.
                        OnIsActiveChanged();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
        /// <summary>
        /// A null here can mean either that there is no Entity or that the Entity has no fleet
        /// type; the getter does not tell the two apart.
        /// </summary>
        public FleetType? FleetType
        {
            get { return Entity?.FleetType; }
            set
            {
                if (Entity != null)
                {
                    // Equals on two nullable enums treats null and null as equal, so clearing an
                    // already empty type is not a change.
                    if (!Equals(Entity.FleetType, value))
                    {
                        Entity.FleetType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FleetType);
                }
            }
        }
        /// <summary>
        /// DateTime equality compares ticks only, so two values that differ just in Kind count as
        /// equal and do not mark the record dirty.
        /// </summary>
        public DateTime? UpdatedOn
        {
            get { return Entity?.UpdatedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }
        public string UpdatedBy
        {
            get { return Entity?.UpdatedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }
        /// <summary>
        /// Both change handlers call the same callback, so the owner cannot tell from the call
        /// whether the name or the active flag changed.
        /// </summary>
        private void OnFleetNameChanged()
        {
            if (OnChangedCheckValidation != null)
            {
                OnChangedCheckValidation();
            }
        }
        /// <summary>
        /// As in OnFleetNameChanged, an unset callback makes this a no-op.
        /// </summary>
        private void OnIsActiveChanged()
        {
            if (OnChangedCheckValidation != null)
            {
                OnChangedCheckValidation();
            }
        }
        /// <summary>
        /// Called once from each constructor path below, after the base constructor has run.
        /// </summary>
        private void AddValidationRules()
        {
            // The rule is keyed by property name. A null, empty or whitespace-only name gives the
            // error text; any other name passes.
            ValidationRules.Add(ObservableObject.GetPropertyName(() => FleetName), () =>
                string.IsNullOrWhiteSpace(FleetName) ? "Name is mandatory." : null);
        }
        public override void Cleanup()
        {
            // Clearing the callback drops the owner's reference before base cleanup, so a later
            // edit cannot call back into the owner.
            if (OnChangedCheckValidation != null)
            {
                OnChangedCheckValidation = null;
            }
            base.Cleanup();
        }

        #region Constructors

        /// <summary>
        /// Wraps an existing record and passes true for isStartMarkingDirty.
        /// </summary>
        public FleetDetailViewModel(FleetDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument for an existing record, where the new-record
        /// overload passes true.
        /// </summary>
        public FleetDetailViewModel(FleetDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            AddValidationRules();
        }

        /// <summary>
        /// Chains to the overload that creates a new FleetDetail, with isStartMarkingDirty true.
        /// </summary>
        public FleetDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Passes a new FleetDetail to the base instead of one supplied by the caller.
        /// </summary>
        public FleetDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new FleetDetail(), context, true, isStartMarkingDirty, true)
        {
            AddValidationRules();
        }

        /// <summary>
        /// No entity or context reaches the base here; if Entity stays null, getters return null or
        /// false and setters do nothing, but the validation rule is still registered.
        /// </summary>
        public FleetDetailViewModel()
        {
            AddValidationRules();
        }

        #endregion
    }
}
