/*
 * Wraps a hierarchy component spare-count response for display, passing each data property through
 * to the wrapped Entity and keeping three display flags on the wrapper itself. Entity-backed
 * setters do nothing without an entity. They store the value and call AddConditionalIsDirty only
 * when it differs, and raise a notification whenever an entity exists. ShowNoOfSpares,
 * IsHierarchyExplorerVisible and IsVesselPartSearch are plain fields with notification, so setting
 * them never touches the entity or its dirty state.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// View model for HierarchyComponentSpareCountResponse
    /// </summary>
    public class HierarchyComponentSpareCountResponseViewModel
        : BaseEntityWrapper<HierarchyComponentSpareCountResponse>
    {
        /// <summary>
        /// Defaults the dirty-marking start flag to true by delegating to the three-argument
        /// constructor, so both constructors reach the same base call.
        /// </summary>
        public HierarchyComponentSpareCountResponseViewModel(HierarchyComponentSpareCountResponse entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes the caller's flag to the base between fixed false and true arguments; if the
        /// entity is null, every entity-backed getter here returns null.
        /// </summary>
        public HierarchyComponentSpareCountResponseViewModel(HierarchyComponentSpareCountResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Starts false, like the other two flags below, until the owner sets it.
        /// </summary>
        private bool _isHierarchyExplorerVisible;

        private bool _isVesselPartSearch;

        private bool _showNoOfSpares;
        /// <summary>
        /// Gets or sets HeaderText
        /// </summary>		
        public string HeaderText
        {
            get { return (Entity != null) ? Entity.HeaderText : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings by value and treats two nulls as equal, so
                    // only a real change calls AddConditionalIsDirty.
                    if (!object.Equals(Entity.HeaderText, value))
                    {
                        Entity.HeaderText = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HeaderText);
                }
            }
        }
        /// <summary>
        /// Gets or sets ComponentId
        /// </summary>		
        public string ComponentId
        {
            get { return (Entity != null) ? Entity.ComponentId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ComponentId);
                }
            }
        }
        /// <summary>
        /// Gets or sets ComponentName
        /// </summary>		
        public string ComponentName
        {
            get { return (Entity != null) ? Entity.ComponentName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ComponentName);
                }
            }
        }
        /// <summary>
        /// Gets or sets PgrId
        /// </summary>		
        public string PgrId
        {
            get { return (Entity != null) ? Entity.PgrId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PgrId);
                }
            }
        }
        /// <summary>
        /// Gets or sets SystemAreaName
        /// </summary>		
        public string SystemAreaName
        {
            get { return (Entity != null) ? Entity.SystemAreaName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SystemAreaName, value))
                    {
                        Entity.SystemAreaName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SystemAreaName);
                }
            }
        }
        /// <summary>
        /// Gets or sets NumberOfSpares
        /// </summary>		
        public Nullable<int> NumberOfSpares
        {
            // Null either when the entity holds no count or when no entity is wrapped; this
            // property does not tell the two apart.
            get { return (Entity != null) ? Entity.NumberOfSpares : null; }
            set
            {
                if (Entity != null)
                {
                    // Nullable comparison: null to 0 counts as a change and marks dirty, while 3
                    // to 3 does not.
                    if (!object.Equals(Entity.NumberOfSpares, value))
                    {
                        Entity.NumberOfSpares = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NumberOfSpares);
                }
            }
        }
        /// <summary>
        /// Gets or sets SortOrder
        /// </summary>		
        public Nullable<int> SortOrder
        {
            // Passed through as stored; this wrapper applies no ordering itself.
            get { return (Entity != null) ? Entity.SortOrder : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SortOrder, value))
                    {
                        Entity.SortOrder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SortOrder);
                }
            }
        }
        /// <summary>
        /// Gets or sets DisplayName
        /// </summary>		
        public string DisplayName
        {
            get { return (Entity != null) ? Entity.DisplayName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DisplayName, value))
                    {
                        Entity.DisplayName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DisplayName);
                }
            }
        }

        public bool ShowNoOfSpares
        {
            // Independent of NumberOfSpares: turning this flag off leaves the entity's count as it
            // is.
            get { return _showNoOfSpares; }
            set
            {
                // No equality check guards this, so every assignment notifies, even with the same
                // value.
                _showNoOfSpares = value;
                RaisePropertyChanged(() => ShowNoOfSpares);
            }
        }

        public bool IsHierarchyExplorerVisible
        {
            get { return _isHierarchyExplorerVisible; }
            set
            {
                _isHierarchyExplorerVisible = value;
                RaisePropertyChanged(() => IsHierarchyExplorerVisible);
            }
        }

        public bool IsVesselPartSearch
        {
            get { return _isVesselPartSearch; }
            set
            {
                _isVesselPartSearch = value;
                RaisePropertyChanged(() => IsVesselPartSearch);
            }
        }

    }
}
