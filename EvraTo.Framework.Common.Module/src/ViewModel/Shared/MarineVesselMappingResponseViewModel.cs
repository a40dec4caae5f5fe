/*
 * Wraps a MarineVesselMappingResponse entity for binding, exposing its identifiers, source type,
 * vessel name and deleted flag as properties backed directly by the entity. Every setter follows
 * one sequence: a changing hook that may rewrite the value, a write plus dirty mark only when the
 * value differs, a changed hook, then change notification. With no entity, reads return null or
 * false and writes are ignored. The constructor creates a new entity and runs the creation and
 * initialisation hooks in that order.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.Shared;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModel.Shared
{
    public partial class MarineVesselMappingResponseViewModel : BaseEntityWrapper<MarineVesselMappingResponse>
    {
        #region PROPERTIES

        #region MfmId property



        public string MfmId
        {
            // Returns null instead of failing when no entity is wrapped.
            get => Entity == null ? null : Entity.MfmId;
            set
            {
                // Without an entity the whole setter is a no-op, so no notification is raised
                // either.
                if (Entity != null)
                {
                    // A hook implemented elsewhere in the partial class can substitute the value
                    // here; the substituted value is what gets compared and stored.
                    OnMfmIdChanging(ref value);
                    // Only a real change marks the entity dirty, so assigning the current string
                    // again, or null over null, keeps it clean.
                    if (!object.Equals(Entity.MfmId, value))
                    {
                        Entity.MfmId = value;
                        AddConditionalIsDirty();
                        OnMfmIdChanged();
                    }
                    // Fires after every set with an entity, changed or not, so bound views always
                    // see the final value after any hook rewrite.
                    RaisePropertyChanged(() => MfmId);
                }
            }
        }

        #endregion

        #region MfmSourceId property



        public string MfmSourceId
        {
            get => Entity == null ? null : Entity.MfmSourceId;
            set
            {
                if (Entity != null)
                {
                    OnMfmSourceIdChanging(ref value);
                    if (!object.Equals(Entity.MfmSourceId, value))
                    {
                        Entity.MfmSourceId = value;
                        AddConditionalIsDirty();
                        OnMfmSourceIdChanged();
                    }
                    RaisePropertyChanged(() => MfmSourceId);
                }
            }
        }

        #endregion

        #region VlkIdSourceType property



        public string VlkIdSourceType
        {
            get => Entity == null ? null : Entity.VlkIdSourceType;
            set
            {
                if (Entity != null)
                {
                    OnVlkIdSourceTypeChanging(ref value);
                    if (!object.Equals(Entity.VlkIdSourceType, value))
                    {
                        Entity.VlkIdSourceType = value;
                        AddConditionalIsDirty();
                        OnVlkIdSourceTypeChanged();
                    }
                    RaisePropertyChanged(() => VlkIdSourceType);
                }
            }
        }

        #endregion

        #region VesId property



        public string VesId
        {
            get => Entity == null ? null : Entity.VesId;
            set
            {
                if (Entity != null)
                {
                    OnVesIdChanging(ref value);
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        #endregion

        #region MfmDeleted property



        public bool MfmDeleted
        {
            // A missing entity reads as not deleted.
            get => Entity == null ? false : Entity.MfmDeleted;
            set
            {
                if (Entity != null)
                {
                    OnMfmDeletedChanging(ref value);
                    // The bool is boxed for the comparison; setting true when the entity already
                    // holds true skips the dirty mark and the changed hook.
                    if (!object.Equals(Entity.MfmDeleted, value))
                    {
                        Entity.MfmDeleted = value;
                        AddConditionalIsDirty();
                        // Runs after the entity and dirty state are updated, so a hook here sees
                        // the new flag.
                        OnMfmDeletedChanged();
                    }
                    RaisePropertyChanged(() => MfmDeleted);
                }
            }
        }

        #endregion

        #region VesName property



        public string VesName
        {
            get => Entity == null ? null : Entity.VesName;
            set
            {
                if (Entity != null)
                {
                    OnVesNameChanging(ref value);
                    if (!object.Equals(Entity.VesName, value))
                    {
                        Entity.VesName = value;
                        AddConditionalIsDirty();
                        OnVesNameChanged();
                    }
                    RaisePropertyChanged(() => VesName);
                }
            }
        }

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Always starts from a new, empty entity; whether dirty tracking begins immediately is
        /// left to the caller's flag. OnCreated runs before OnInitialised.
        /// </summary>
        public MarineVesselMappingResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new MarineVesselMappingResponse(), context, true, isStartMarkingDirty: isStartMarkingDirty)
        {
            OnCreated();
            OnInitialised();
        }

        #endregion
        /// <summary>
        /// Each property gets a ref-taking changing hook and a parameterless changed hook; without
        /// an implementing declaration the compiler drops their calls.
        /// </summary>
        partial void OnMfmIdChanging(ref string value);
        partial void OnMfmIdChanged();
        partial void OnMfmSourceIdChanging(ref string value);
        partial void OnMfmSourceIdChanged();
        partial void OnVlkIdSourceTypeChanging(ref string value);
        partial void OnVlkIdSourceTypeChanged();
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnMfmDeletedChanging(ref bool value);
        partial void OnMfmDeletedChanged();
        partial void OnVesNameChanging(ref string value);
        partial void OnVesNameChanged();
    }
}
