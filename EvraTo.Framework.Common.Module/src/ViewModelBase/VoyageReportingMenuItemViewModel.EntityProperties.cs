/*
 * Presents the fields of a VoyageReportingMenuItem record as bindable properties that read and
 * write the entity, plus three view-only values: IsExpandable, IsEnabled and ChildMenuList.
 * Constructors pass the entity to the base and then call OnInitialised in the companion partial,
 * which sets IsExpandable and wraps each child entity in a new item view model. Each child is
 * built with the two-argument constructor and so runs OnInitialised as well, which wraps the whole
 * menu tree below an item in one recursive pass. Entity-backed setters act only when an entity is
 * present and mark the record dirty only on a real change.
 */
#region

using System.Collections.Generic;
using System.Linq;

using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VoyageReportingMenuItemViewModel : BaseEntityWrapper<VoyageReportingMenuItem>
    {
        #region Properties

        public string CcaId
        {
            get => Entity?.CcaId;
            set
            {
                // With no entity, the setter drops the value and raises no change notification.
                if(Entity is not null)
                {
                    // The record is marked dirty only on a real change, so writing back the same
                    // value does not dirty it.
                    if(!Equals(Entity.CcaId, value))
                    {
                        Entity.CcaId = value;
                        AddConditionalIsDirty();
                    }
                    // Notification is raised even when the value is unchanged, so bound controls
                    // always re-read the field.
                    RaisePropertyChanged(() => CcaId);
                }
            }
        }

        /// <summary>
        /// Stored as given. The tree built in OnInitialised comes from the entity's ChildMenuItems
        /// and does not match ParentMenuId values.
        /// </summary>
        public string ParentMenuId
        {
            get => Entity?.ParentMenuId;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.ParentMenuId, value))
                    {
                        Entity.ParentMenuId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentMenuId);
                }
            }
        }

        /// <summary>
        /// Stored as given. The setter does not check that the name refers to a known view.
        /// </summary>
        public string ViewName
        {
            get => Entity?.ViewName;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.ViewName, value))
                    {
                        Entity.ViewName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ViewName);
                }
            }
        }

        /// <summary>
        /// OnInitialised reads this flag from the entity once to work out IsExpandable, so setting
        /// it later does not recompute IsExpandable.
        /// </summary>
        public bool GroupLevel1
        {
            // A missing entity reads as false, the same as an unset flag.
            get => Entity?.GroupLevel1 ?? false;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.GroupLevel1, value))
                    {
                        Entity.GroupLevel1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GroupLevel1);
                }
            }
        }

        /// <summary>
        /// For a parent item, IsExpandable reads the first child's GroupLevel2 straight from that
        /// child's entity, not through this property.
        /// </summary>
        public bool GroupLevel2
        {
            get => Entity?.GroupLevel2 ?? false;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.GroupLevel2, value))
                    {
                        Entity.GroupLevel2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GroupLevel2);
                }
            }
        }

        public bool GroupLevel3
        {
            get => Entity?.GroupLevel3 ?? false;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.GroupLevel3, value))
                    {
                        Entity.GroupLevel3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GroupLevel3);
                }
            }
        }

        /// <summary>
        /// A pass-through id; the setter never compares it with ParentPpfId.
        /// </summary>
        public string PpfId
        {
            get => Entity?.PpfId;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.PpfId, value))
                    {
                        Entity.PpfId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PpfId);
                }
            }
        }

        /// <summary>
        /// Display text stored without trimming. It reads as null when there is no entity.
        /// </summary>
        public string MenuName
        {
            get => Entity?.MenuName;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.MenuName, value))
                    {
                        Entity.MenuName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MenuName);
                }
            }
        }

        /// <summary>
        /// Only stored. ChildMenuList keeps the order of the entity's ChildMenuItems and is not
        /// sorted by this value.
        /// </summary>
        public int SortIndex
        {
            // A missing entity reads as 0, which cannot be told apart from a real sort index of 0.
            get => Entity?.SortIndex ?? 0;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.SortIndex, value))
                    {
                        Entity.SortIndex = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SortIndex);
                }
            }
        }

        /// <summary>
        /// Reads as false with no entity, like the group flags.
        /// </summary>
        public bool IsInboundOutboundEvent
        {
            get => Entity?.IsInboundOutboundEvent ?? false;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.IsInboundOutboundEvent, value))
                    {
                        Entity.IsInboundOutboundEvent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsInboundOutboundEvent);
                }
            }
        }

        public string ParentPpfId
        {
            get => Entity?.ParentPpfId;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.ParentPpfId, value))
                    {
                        Entity.ParentPpfId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentPpfId);
                }
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The field initializer runs before every constructor, so entries are enabled unless a
        /// caller turns them off.
        /// </summary>
        private bool _isEnabled = true;

        /// <summary>
        /// Child items created in OnInitialised come through here, so they always start with
        /// isStartMarkingDirty true, whatever flag their parent was given.
        /// </summary>
        public VoyageReportingMenuItemViewModel(VoyageReportingMenuItem entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity. It differs from the new-entity constructor only in the third
        /// base argument, false here and true there.
        /// </summary>
        public VoyageReportingMenuItemViewModel(VoyageReportingMenuItem entity, INavigationContext context, bool isStartMarkingDirty)
                                        : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        
        
        /// <summary>
        /// Same as passing true to the overload below, which also creates the empty entity.
        /// </summary>
        public VoyageReportingMenuItemViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates a fresh, empty entity to wrap.
        /// </summary>
        public VoyageReportingMenuItemViewModel(INavigationContext context, bool isStartMarkingDirty)
                                : base(new VoyageReportingMenuItem(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// This constructor skips OnInitialised. Entity, ChildMenuList and IsExpandable keep their
        /// defaults, and every field setter does nothing.
        /// </summary>
        public VoyageReportingMenuItemViewModel() { }

        #endregion
        #region Variables
        #endregion

        #region Properties

        /// <summary>
        /// OnInitialised sets this once from the entity. Later changes to the children or to
        /// GroupLevel1 leave it as it was unless something assigns it again.
        /// </summary>
        public bool IsExpandable
        {
            get => _isExpandable;
            set
            {
                Set(() => IsExpandable, ref _isExpandable, value);
            }
        }

        /// <summary>
        /// A view-only flag kept off the entity, so toggling it never calls AddConditionalIsDirty.
        /// </summary>
        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                Set(() => IsEnabled, ref _isEnabled, value);
            }
        }

        /// <summary>
        /// Replaced as a whole list. It is a plain List, so adding to it or removing from it
        /// afterwards raises no collection change for bindings.
        /// </summary>
        public List<VoyageReportingMenuItemViewModel> ChildMenuList
        {
            get => _childMenuList;
            set
            {
                Set(() => ChildMenuList, ref _childMenuList, value);
            }
        }
        #endregion
    }
}
