/*
 * Exposes the fields of a wrapped MenuDetail entity as bindable properties, and wires up
 * construction either around an existing entity or around a freshly created one. Every property
 * follows one pattern. The getter reads the entity field, with a default when there is no entity.
 * The setter writes through only when an entity exists, calls AddConditionalIsDirty only when the
 * value really changes, and then raises PropertyChanged. Only the new-entity constructors run
 * OnCreated, and it runs before OnInitialised.
 */
using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.SharedAPI;
using System.Windows;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MenuDetailViewModel : BaseEntityWrapper<MenuDetail>
    {
        #region Properties
        /// <summary>
        /// Example of the shared setter pattern: with MenuName "A", assigning "A" skips the write
        /// and the dirty call but still raises PropertyChanged, while assigning "B" does all three.
        /// With Entity null, any assignment is dropped silently and no notification is raised.
        /// </summary>
        public string SMNId
        {
            // Yields null when there is no entity, so bindings see an empty value rather than an
            // exception.
            get { return  Entity?.SMNId; }
            set
            {
                if (Entity != null)
                {
                    // The static Object.Equals treats two nulls as equal, so assigning null to a
                    // field that is already null does not mark the view model dirty.
                    if (!Object.Equals(Entity.SMNId, value))
                    {
                        Entity.SMNId = value;
                        AddConditionalIsDirty();
                    }
                    // The notification is raised inside the entity check but outside the change
                    // check, so bound controls refresh even when the value was unchanged.
                    RaisePropertyChanged(() => SMNId);
                }
            }
        }
        public string MenuName
        {
            get { return  Entity?.MenuName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MenuName, value))
                    {
                        Entity.MenuName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MenuName);
                }
            }
        }
        public string ToolTip
        {
            get { return  Entity?.ToolTip; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ToolTip, value))
                    {
                        Entity.ToolTip = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToolTip);
                }
            }
        }
        public string ParentSMNId
        {
            get { return  Entity?.ParentSMNId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ParentSMNId, value))
                    {
                        Entity.ParentSMNId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentSMNId);
                }
            }
        }
        public bool IsQuickLink
        {
            // Value-type properties cannot use the null-conditional default, so the getter returns
            // false explicitly when no entity is wrapped.
            get { return  Entity == null ? false : Entity.IsQuickLink; }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed and compared by value, so setting true on a true field
                    // is treated as no change.
                    if (!Object.Equals(Entity.IsQuickLink, value))
                    {
                        Entity.IsQuickLink = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsQuickLink);
                }
            }
        }
        public string NavigationType
        {
            get { return  Entity?.NavigationType; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.NavigationType, value))
                    {
                        Entity.NavigationType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NavigationType);
                }
            }
        }
        public string WPFModuleName
        {
            get { return  Entity?.WPFModuleName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WPFModuleName, value))
                    {
                        Entity.WPFModuleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WPFModuleName);
                }
            }
        }
        public string WPFViewName
        {
            get { return  Entity?.WPFViewName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WPFViewName, value))
                    {
                        Entity.WPFViewName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WPFViewName);
                }
            }
        }
        public string WPFIconGeometryResourceName
        {
            get { return  Entity?.WPFIconGeometryResourceName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WPFIconGeometryResourceName, value))
                    {
                        Entity.WPFIconGeometryResourceName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WPFIconGeometryResourceName);
                }
            }
        }
        /// <summary>
        /// The JSON text is stored as a raw string; this setter neither parses nor validates it,
        /// and only compares it for equality.
        /// </summary>
        public string WPFNavigationParametersJson
        {
            get { return  Entity?.WPFNavigationParametersJson; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WPFNavigationParametersJson, value))
                    {
                        Entity.WPFNavigationParametersJson = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WPFNavigationParametersJson);
                }
            }
        }
        public bool IsModule
        {
            get { return  Entity == null ? false : Entity.IsModule; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsModule, value))
                    {
                        Entity.IsModule = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsModule);
                }
            }
        }
        public string ModuleIdentifier
        {
            get { return  Entity?.ModuleIdentifier; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ModuleIdentifier, value))
                    {
                        Entity.ModuleIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ModuleIdentifier);
                }
            }
        }
        /// <summary>
        /// Int-typed property that reads as 0 when no entity is wrapped; the setter follows the
        /// same change-then-notify pattern as the others.
        /// </summary>
        public int IsVesselView
        {
            get { return  Entity == null ? 0 : Entity.IsVesselView; }
            set
            {
                if (Entity != null)
                {
                    // The boxed ints are compared by value, so writing 1 over 1 does not call
                    // AddConditionalIsDirty.
                    if (!Object.Equals(Entity.IsVesselView, value))
                    {
                        Entity.IsVesselView = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsVesselView);
                }
            }
        }
        public string ParentQuickLink
        {
            get { return  Entity?.ParentQuickLink; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ParentQuickLink, value))
                    {
                        Entity.ParentQuickLink = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentQuickLink);
                }
            }
        }
        public string SearchKeywords
        {
            get { return  Entity?.SearchKeywords; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SearchKeywords, value))
                    {
                        Entity.SearchKeywords = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SearchKeywords);
                }
            }
        }
        public string HierarchyText
        {
            get { return  Entity?.HierarchyText; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HierarchyText, value))
                    {
                        Entity.HierarchyText = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HierarchyText);
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Wraps an existing entity with isStartMarkingDirty defaulted to true.
        /// </summary>
        public MenuDetailViewModel(MenuDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// The third base argument is false here and true in the new-entity constructor, the only
        /// difference between the two base calls. OnInitialised runs after the base constructor has
        /// finished.
        /// </summary>
        public MenuDetailViewModel(MenuDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Empty hook run at the end of both entity-supplying construction paths, after the base
        /// constructor; any setup added here sees the wrapped entity already in place.
        /// </summary>
        void OnInitialised()
        {
        }

        /// <summary>
        /// Empty hook run only when the view model creates its own MenuDetail, immediately before
        /// OnInitialised.
        /// </summary>
        void OnCreated()
        {
        }

        /// <summary>
        /// New-entity path with isStartMarkingDirty defaulted to true.
        /// </summary>
        public MenuDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Builds a new, default MenuDetail as the wrapped entity instead of taking one from the
        /// caller.
        /// </summary>
        public MenuDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new MenuDetail(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated must precede OnInitialised so that creation-only setup is done before the
            // shared initialisation runs.
            OnCreated();
            OnInitialised();
        }
        #endregion

        /// <summary>
        /// Parameterless constructor that uses the base's parameterless constructor and runs
        /// neither hook. If Entity is left null, getters return null, false or 0, and setters do
        /// nothing.
        /// </summary>
        public MenuDetailViewModel() { }
    }
}
