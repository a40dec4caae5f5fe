/*
 * Exposes the identifiers, description and deletion flag of an InventoryLocationDetail as bindable
 * properties, using the same write-through, dirty-marking setters as the other wrappers. Every
 * constructor except the parameterless one runs OnInitialised exactly once, after the base
 * constructor has finished, and that calls CreateValidation. The wrapper also overrides the text
 * returned after a create and after a save of an existing location.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Reporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps an InventoryLocationDetail, requires a non-blank description and saves through the
    /// vessel service. Setters follow the same dirty-tracking pattern as the other wrappers.
    /// </summary>
    public partial class InventoryLocationDetailViewModel : BaseEntityWrapper<InventoryLocationDetail>
    {
        #region properties

        /// <summary>
        /// Identifier getters read null without an entity. Setters with no entity drop the value
        /// and raise nothing.
        /// </summary>
        public string PltId
        {
            get => Entity?.PltId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PltId, value))
                    {
                        Entity.PltId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PltId);
                }
            }
        }

        public string VesId
        {
            get => Entity?.VesId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        /// <summary>
        /// Compared as a plain string, so a change only in case or trailing spaces still counts as
        /// an edit and marks the entity dirty.
        /// </summary>
        public string LocationDescription
        {
            get => Entity?.LocationDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LocationDescription, value))
                    {
                        Entity.LocationDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LocationDescription);
                }
            }
        }

        public bool IsDeleted
        {
            // Reports false rather than null when there is no entity, since the property is a
            // plain bool.
            get => Entity != null && Entity.IsDeleted;
            set
            {
                if (Entity != null)
                {
                    // Toggling the flag is tracked like any other field edit, so a real change
                    // calls AddConditionalIsDirty.
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public string PigId
        {
            get => Entity?.PigId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PigId, value))
                    {
                        Entity.PigId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PigId);
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Chains to the overload below, so OnInitialised runs once through that call rather than
        /// twice.
        /// </summary>
        public InventoryLocationDetailViewModel(InventoryLocationDetail entity, INavigationContext context)
            : this(entity, context, true)
        {

        }

        public InventoryLocationDetailViewModel(InventoryLocationDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Only the two constructors that call OnInitialised attach validation. The
            // parameterless constructor gets none.
            OnInitialised();
        }

        /// <summary>
        /// Likewise chains to the creating overload, which runs OnInitialised itself.
        /// </summary>
        public InventoryLocationDetailViewModel(INavigationContext context)
            : this(context, true)
        {

        }

        /// <summary>
        /// Creates a new InventoryLocationDetail and passes true as the third base argument, unlike
        /// the overload that wraps a supplied entity.
        /// </summary>
        public InventoryLocationDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InventoryLocationDetail(), context, true, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has completed, so anything it sets up is in place
            // before CreateValidation.
            OnInitialised();
        }

        public InventoryLocationDetailViewModel()
        {
        }

        #endregion

        /// <summary>
        /// Shared by both initialising constructors, so validation setup changes in one place.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidation();
        }

        /// <summary>
        /// Shown after a create. Saving an existing location uses the separate update message
        /// below.
        /// </summary>
        protected override string GetSuccessCreateMessage(InventoryLocationDetail entity)
        {
            // Receives the saved entity but returns fixed text. The location description is not
            // included in the message.
            return "Vessel inventory location saved successfully.";
        }

        /// <summary>
        /// Used for saves of an existing location, while the message above covers creates.
        /// </summary>
        protected override string GetSuccessSaveMessage(InventoryLocationDetail entity)
        {
            return "Location name updated successfully.";
        }

        #region CreateValidation
        #endregion

    }
}
