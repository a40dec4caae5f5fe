/*
 * Wraps a VesselResponsibilityTypeEntity with setters for its update time, deleted flag,
 * key-contact flag and sequence. Each setter returns without effect when no entity is wrapped and
 * passes the value through a Changing hook by ref. It writes the value and calls AddIsDirty and a
 * Changed hook only when the value differs from the stored one, then raises the property-changed
 * notification. The members are declared with new inside a CS0109 suppression.
 */
using System;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
    /// <summary>
    /// Represents a ViewModelBase class for VesselResponsibilityTypeEntity with properties that you can use to manipulate entity properties.
    /// </summary>
    public partial class VesselResponsibilityTypeEntityViewModel : BaseEntityWrapper<VesselResponsibilityTypeEntity>
    {
        /// <summary>
        /// Public callback slot that an owner may assign.
        /// </summary>
        public Action RaiseSelectionChange;

        #region Property Fields

        private bool _isSelected;

        #endregion



        #region Accessible Properties


#pragma warning disable CS0109

        /// <summary>
        /// Represents the VrtUpdatedOn property of the entity.
        /// </summary>       
        public new DateTime VrtUpdatedOn
        {
            // With no entity this reads as DateTime.MinValue, the default DateTime.
            get => Entity?.VrtUpdatedOn ?? new DateTime();
            set
            {
                if (Entity == null) return;
                // The hook runs before the comparison, so a value it rewrites is the one that is
                // compared and stored.
                OnVrtUpdatedOnOnChanging(ref value);
                if (!Equals(Entity.VrtUpdatedOn, value))
                {
                    Entity.VrtUpdatedOn = value;
                    AddIsDirty();
                    OnVrtUpdatedOnOnChanged();
                }
                RaisePropertyChanged(() => VrtUpdatedOn);
            }
        }

        /// <summary>
        /// Represents the VrtDeleted property of the entity.
        /// </summary>       
        public new bool? VrtDeleted
        {
            get => Entity?.VrtDeleted;
            set
            {
                if (Entity == null) return;
                OnVrtDeletedChanging(ref value);
                // The comparison uses the value after the hook; null against a stored false counts
                // as a change.
                if (!Equals(Entity.VrtDeleted, value))
                {
                    Entity.VrtDeleted = value;
                    AddIsDirty();
                    // The Changed hook runs only after the entity already holds the new value and
                    // is marked dirty.
                    OnVrtDeletedChanged();
                }
                RaisePropertyChanged(() => VrtDeleted);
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
                OnVrtKeyContactChanging(ref value);
                if (!Equals(Entity.VrtKeyContact, value))
                {
                    Entity.VrtKeyContact = value;
                    AddIsDirty();
                    OnVrtKeyContactChanged();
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
                OnVrtSequenceChanging(ref value);
                // Example: writing 2 over a stored 2 skips the write, AddIsDirty and the Changed
                // hook, while 2 over null runs all three.
                if (!Equals(Entity.VrtSequence, value))
                {
                    Entity.VrtSequence = value;
                    AddIsDirty();
                    OnVrtSequenceChanged();
                }
                // Raised whenever an entity is present, even if nothing changed.
                RaisePropertyChanged(() => VrtSequence);
            }
        }



#pragma warning restore CS0109
        #endregion
    }
}
