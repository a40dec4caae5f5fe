/*
 * Wraps a VesselResponsibilityTypeEntityDetails and exposes its flags, sequence and update time
 * through setters that write straight to the entity. Each setter does nothing when no entity is
 * wrapped. It writes the value and calls AddConditionalIsDirty only when the value differs, and it
 * raises the property-changed notification whenever an entity is present. These setters have no
 * Changing or Changed hooks. The members are declared with new inside a CS0109 suppression, so
 * they compile without that warning when no base member of the same name exists to hide.
 */
using System;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
    /// <summary>
    /// Represents a ViewModelBase class for VesselResponsibilityTypeEntityDetails with properties that you can use to manipulate entity properties.
    /// </summary>
    public partial class VesselResponsibilityTypeEntityDetailsViewModel : BaseEntityWrapper<VesselResponsibilityTypeEntityDetails>
    {
        /// <summary>
        /// Property of type Action within VesselResponsibilityTypeEntityDetailsViewModel class.
        /// </summary>
        public Action RaiseSelectionChange;

        #region Property Fields

        private bool _isSelected;

        #endregion



        #region Accessible Properties

#pragma warning disable CS0109
        /// <summary>
        /// Represents the VrtDeleted property of the entity.
        /// </summary>       
        public new bool? VrtDeleted
        {
            // Null both when no entity is wrapped and when the entity holds null, so a reader
            // cannot tell the two apart.
            get => Entity?.VrtDeleted;
            set
            {
                if (Entity == null) return;
                // Equals treats null and null as equal, so writing null over null does not mark
                // the row dirty; null over false does count as a change.
                if (!Equals(Entity.VrtDeleted, value))
                {
                    Entity.VrtDeleted = value;
                    // Every setter in this class uses AddConditionalIsDirty rather than
                    // AddIsDirty.
                    AddConditionalIsDirty();
                }
                // Raised even when the value was unchanged, as long as an entity is present.
                RaisePropertyChanged(() => VrtDeleted);
            }
        }

        /// <summary>
        /// Represents the VrtIncludeInPlanningApproval property of the entity.
        /// </summary>       
        public new bool? VrtIncludeInPlanningApproval
        {
            // Same null behaviour as VrtDeleted when no entity is wrapped.
            get => Entity?.VrtIncludeInPlanningApproval;
            set
            {
                if (Entity == null) return;
                // Only a real change from the stored value writes to the entity and marks it
                // dirty.
                if (!Equals(Entity.VrtIncludeInPlanningApproval, value))
                {
                    Entity.VrtIncludeInPlanningApproval = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VrtIncludeInPlanningApproval);
            }
        }

        /// <summary>
        /// Represents the VrtIncludeInVlink property of the entity.
        /// </summary>       
        public new bool? VrtIncludeInVlink
        {
            get => Entity?.VrtIncludeInVlink;
            set
            {
                if (Entity == null) return;
                // Values are compared as nullable bools, so true over true leaves the entity
                // untouched.
                if (!Equals(Entity.VrtIncludeInVlink, value))
                {
                    Entity.VrtIncludeInVlink = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VrtIncludeInVlink);
            }
        }

        /// <summary>
        /// Represents the VrtIncludeinVlinkvcg property of the entity.
        /// </summary>       
        public new bool? VrtIncludeinVlinkvcg
        {
            get => Entity?.VrtIncludeinVlinkvcg;
            set
            {
                if (Entity == null) return;
                // Only a real change from the stored value writes to the entity and marks it
                // dirty.
                if (!Equals(Entity.VrtIncludeinVlinkvcg, value))
                {
                    Entity.VrtIncludeinVlinkvcg = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VrtIncludeinVlinkvcg);
            }
        }

        /// <summary>
        /// Represents the VrtKeyContact property of the entity.
        /// </summary>       
        public new bool? VrtKeyContact
        {
            get => Entity?.VrtKeyContact;
            set
            {
                if (Entity == null) return;
                // Same write-on-change rule; a null and a false count as different values.
                if (!Equals(Entity.VrtKeyContact, value))
                {
                    Entity.VrtKeyContact = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VrtKeyContact);
            }
        }

        /// <summary>
        /// Represents the VrtSequence property of the entity.
        /// </summary>       
        public new int? VrtSequence
        {
            get => Entity?.VrtSequence;
            set
            {
                if (Entity == null) return;
                // Equals compares boxed ints by value: writing 3 over a stored 3 skips the write
                // and the dirty mark, while 3 over null writes and marks dirty.
                if (!Equals(Entity.VrtSequence, value))
                {
                    Entity.VrtSequence = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VrtSequence);
            }
        }

        /// <summary>
        /// Represents the VrtUpdatedOn property of the entity.
        /// </summary>       
        public new DateTime VrtUpdatedOn
        {
            // With no entity this reads as DateTime.MinValue, not null, because the property type
            // is not nullable.
            get => Entity?.VrtUpdatedOn ?? new DateTime();
            set
            {
                if (Entity == null) return;
                // DateTime equality compares ticks, so setting the same moment again does not mark
                // the row dirty.
                if (!Equals(Entity.VrtUpdatedOn, value))
                {
                    Entity.VrtUpdatedOn = value;
                    AddConditionalIsDirty();
                }
                // Raised on every assignment that reaches here, whether or not the value changed.
                RaisePropertyChanged(() => VrtUpdatedOn);
            }
        }

#pragma warning restore CS0109



        #endregion



        #region Validations




        #endregion



        #region Commands




        #endregion



        #region Entity Events



        #endregion


    }
}
