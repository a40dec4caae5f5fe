namespace EvraTo.Framework.Security.ViewModel.Role
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using EvraTo.Framework.Common.Model.SharedAPI;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Security.ViewModel.Data;

    /// <summary>
    /// Tab listing menus as a tree built from parent identifiers, with top-level menus as roots.
    /// </summary>
    public class MapAccessMenusTabViewModel : TabItemViewModel
    {
        #region Fields

        private SpecialisedObservableCollection<MapMenuControlToRoleData> _menuList;
        private int _count;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets collection of menus.
        /// </summary>
        public SpecialisedObservableCollection<MapMenuControlToRoleData> MenuList
        {
            get
            {
                return _menuList;
            }

            set
            {
                Set(() => MenuList, ref _menuList, value);
            }
        }

        /// <summary>
        /// Gets or sets count of child items.
        /// </summary>
        public int Count
        {
            get
            {
                return _count;
            }

            set
            {
                Set(() => Count, ref _count, value);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initialises a new instance of the <see cref="MapAccessMenusTabViewModel" /> class.
        /// </summary>
        /// <param name="context">Instance of <see cref="INavigationContext" /> class.</param>
        /// <param name="menu">Collection of menu. </param>
        /// <param name="addIsDirtyAction">Action for marking dirty is still set to true as we have deleted and then added again</param>
        public MapAccessMenusTabViewModel(INavigationContext context, List<MenuDetailsForMapping> menu, Action addIsDirtyAction)
            : base(context, "MENUS", true, false)
        {
            InitialiseData(menu, addIsDirtyAction);
        }

        #endregion

        #region Private Methods

        private void InitialiseData(List<MenuDetailsForMapping> menu, Action addIsDirtyAction)
        {
            MenuList = new SpecialisedObservableCollection<MapMenuControlToRoleData>();
            List<MapMenuControlToRoleData> menuList = new List<MapMenuControlToRoleData>();

            // Every menu is wrapped first so the parent links below can refer to any item
            // regardless of input order.
            menuList.AddRange(menu.Select(x => new MapMenuControlToRoleData(NavigationContext, x, addIsDirtyAction)).ToList());

            foreach (MapMenuControlToRoleData menuItem in menuList)
            {
                menuItem.ChildItems = new SpecialisedObservableCollection<MapMenuControlToRoleData>();
                // Children are the items whose parent identifier matches this item, sorted by
                // MenuSequence; an item with no children gets an empty collection.
                menuItem.ChildItems.AddRange(menuList.Where(x => x.MenuParentIdentifier == menuItem.Identifier).OrderBy(y => y.MenuSequence));
            }

            // Only items with a null parent identifier become roots; an item whose parent is
            // missing from the input appears nowhere.
            menuList.Where(x => x.MenuParentIdentifier == null).ToList().ForEach(y => MenuList.Add(y));
            // Count covers only the direct children of roots, so grandchildren are not counted;
            // for example roots with 2 and 5 children give 7.
            MenuList.Where(x => x.ChildItems != null).ToList().ForEach(x => Count += x.ChildItems.Count());
        }
        #endregion

        #region Overriden Methods

        /// <summary>
        /// Performs view model private values cleanup
        /// </summary>
        public override void Cleanup()
        {
            if (MenuList != null)
            {
                MenuList.Cleanup();
            }

            base.Cleanup();
        }
        #endregion
    }
}
