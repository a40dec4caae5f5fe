/*
 * Wraps an existing TechnicalVesselListDetail for binding. Four string properties pass through to
 * the entity, and setters mark dirty only on a real change. Two read-only labels are derived from
 * the entity on each read. There is no constructor that creates a new entity, and the two-argument
 * form starts dirty marking.
 */
using System;
using EvraTo.Contracts.Custom.Marine.PrimaryCharterDetail;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// This class wraps the TechnicalVesselListDetail contracts entity and provides a data-bindable and property-validatable "Wrapper" layer for use inside the Views/UI of the application.
    ///</summary> 
    public class TechnicalVesselListDetailViewModel :BaseEntityWrapper<TechnicalVesselListDetail>
    {
        /// <summary>
        /// Passes false as the third base argument, as wrappers of a caller-supplied entity do.
        /// </summary>
        public TechnicalVesselListDetailViewModel(TechnicalVesselListDetail entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public TechnicalVesselListDetailViewModel(TechnicalVesselListDetail entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Get or Set Associated Vessel's Id
        /// </summary>
        public string VesselId
        {
            get { return (Entity != null ? Entity.VesselId : default(string)); }
            set
            {
                if (Entity != null)
                {
                    // Equal values, including null against null, skip the write and the dirty
                    // mark. Notification is raised regardless.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Get or Set Associated Vessel's Name
        /// </summary>
        public string VesselName
        {
            get { return (Entity != null ? Entity.VesselName : default(string)); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// Get or Set CoyId
        /// </summary>
        public string CoyId
        {
            get { return (Entity != null ? Entity.CoyId : default(string)); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        /// <summary>
        /// Get or Set Type
        /// </summary>
        public string Type
        {
            get { return (Entity != null ? Entity.Type : default(string)); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Type, value))
                    {
                        Entity.Type = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Type);
                }
            }
        }

        /// <summary>
        /// Gets Display
        /// </summary>
        public string Display
        {
            // Yields a label only when VesselId is non-blank; otherwise it returns an empty
            // string. Concatenation treats a null CoyId or VesselName as empty. CoyId C1 with
            // VesselName Aurora gives C1 - Aurora, while a blank CoyId gives " - Aurora".
            get
            {
                // Computed on every read. The setters above raise notifications only for their own
                // names, never for Display or DisplayWithoutCoyId.
                return Entity != null && !String.IsNullOrWhiteSpace(Entity.VesselId) 
                    ? Entity.CoyId + " - " + Entity.VesselName : "";
            }
        }

        /// <summary>
        /// Gets DisplayWithoutCoyId
        /// </summary>
        public string DisplayWithoutCoyId
        {
            // Like Display, but drops the prefix when CoyId is blank. A null CoyId with VesselName
            // Aurora gives Aurora, and a blank VesselId still gives an empty string.
            get
            {
                return Entity != null && !String.IsNullOrWhiteSpace(Entity.VesselId)
                    ? !String.IsNullOrWhiteSpace(Entity.CoyId) ? Entity.CoyId + " - " + Entity.VesselName : Entity.VesselName : "";
            }
        }
    }
}
