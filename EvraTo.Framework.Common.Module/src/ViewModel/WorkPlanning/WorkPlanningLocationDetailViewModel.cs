/*
 * Wraps a work-planning location detail entity for binding, exposing three strings that read
 * through to the entity. On assignment they follow the same Changing hook, equality check, write,
 * dirty mark, Changed hook and notification sequence as the other entity wrappers. One constructor
 * wraps an existing entity and calls no hooks; the other creates a fresh entity and then calls
 * OnCreated followed by OnInitialised.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
    /// <summary>
    /// ViewModel for  <see cref="WorkPlanningLocationDetail" /> Entity.
    /// </summary>
    public partial class WorkPlanningLocationDetailViewModel : BaseEntityWrapper<WorkPlanningLocationDetail>
    {
        /// <summary>
        /// Hands the given entity straight to the base with no further setup. OnCreated and
        /// OnInitialised are not called on this path.
        /// </summary>
        public WorkPlanningLocationDetailViewModel(WorkPlanningLocationDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        #region Properties

        /// <summary>
        /// Gets or sets the PigId
        /// </summary>
        public string PigId
        {
            // Yields null when no entity is wrapped.
            get { return this.Entity == null ? null : this.Entity.PigId; }
            set
            {
                // With no entity the value is discarded and no notification is raised.
                if (this.Entity != null)
                {
                    OnPigIdChanging(ref value);
                    // An equal value, including null over null, skips the write, the dirty mark
                    // and OnPigIdChanged.
                    if (!Object.Equals(this.Entity.PigId, value))
                    {
                        this.Entity.PigId = value;
                        AddConditionalIsDirty();
                        OnPigIdChanged();
                    }
                    RaisePropertyChanged(() => this.PigId);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the PigDescription
        /// </summary>
        public string PigDescription
        {
            get { return this.Entity == null ? null : this.Entity.PigDescription; }
            set
            {
                if (this.Entity != null)
                {
                    OnPigDescriptionChanging(ref value);
                    if (!Object.Equals(this.Entity.PigDescription, value))
                    {
                        this.Entity.PigDescription = value;
                        AddConditionalIsDirty();
                        OnPigDescriptionChanged();
                    }
                    RaisePropertyChanged(() => this.PigDescription);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the PigParentId
        /// </summary>
        public string PigParentId
        {
            get { return this.Entity == null ? null : this.Entity.PigParentId; }
            set
            {
                if (this.Entity != null)
                {
                    OnPigParentIdChanging(ref value);
                    // The parent id is stored as given. Nothing in this class checks that it names
                    // another location or differs from PigId.
                    if (!Object.Equals(this.Entity.PigParentId, value))
                    {
                        this.Entity.PigParentId = value;
                        AddConditionalIsDirty();
                        OnPigParentIdChanged();
                    }
                    RaisePropertyChanged(() => this.PigParentId);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see>
        ///         <cref>WorkPlanningLocationDetailViewModel</cref>
        ///     </see>
        ///     class.
        /// </summary>
        public WorkPlanningLocationDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(
            new WorkPlanningLocationDetail(), context, true, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has stored the new entity, so code run from these
            // hooks reads that entity through the properties rather than null.
            this.OnCreated();
            this.OnInitialised();
        }

        #endregion
        /// <summary>
        /// Hook pairs declared without bodies. Calls to any that are not implemented elsewhere in
        /// the partial class do nothing.
        /// </summary>
        partial void OnPigIdChanging(ref string value);
        partial void OnPigIdChanged();
        partial void OnPigDescriptionChanging(ref string value);
        partial void OnPigDescriptionChanged();
        partial void OnPigParentIdChanging(ref string value);
        partial void OnPigParentIdChanged();
    }
}
