/*
 * Builds the tree shown on a tab headed "QUICK LINKS" from a flat list of menu mappings, linking
 * each item to its parent by matching MenuParentIdentifier against Identifier. The constructor
 * calls InitialiseData once to fill QuickLinkList and Count, and Cleanup releases QuickLinkList
 * before the base cleanup.
 */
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

    public class MapAccessQuickLinksTabViewModel : TabItemViewModel
    {
        #region Fields

        private SpecialisedObservableCollection<MapMenuControlToRoleData> _quickLinkList;
        private int _count;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets collection of quick links.
        /// </summary>
        public SpecialisedObservableCollection<MapMenuControlToRoleData> QuickLinkList
        {
            get
            {
                return _quickLinkList;
            }

            set
            {
                Set(() => QuickLinkList, ref _quickLinkList, value);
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
        /// Initialises a new instance of the <see cref="MapAccessQuickLinksTabViewModel" /> class.
        /// </summary>
        /// <param name="context">Instance of <see cref="INavigationContext" /> class.</param>
        /// <param name="quickLinks">Collection of quick links.</param>
        /// <param name="addIsDirtyAction">Action for marking dirty is still set to true as we have deleted and then added again</param>
        public MapAccessQuickLinksTabViewModel(INavigationContext context, List<MenuDetailsForMapping> quickLinks, Action addIsDirtyAction)
            : base(context, "QUICK LINKS", true, false)
        {
            InitialiseData(quickLinks, addIsDirtyAction);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Every item gets a ChildItems list of the items whose MenuParentIdentifier equals its
        /// Identifier, sorted by MenuSequence, so deeper levels are linked as well. Each item scans
        /// the whole list, so the work grows with the square of the list's size.
        /// </summary>
        private void InitialiseData(List<MenuDetailsForMapping> quickLinks, Action addIsDirtyAction)
        {
            QuickLinkList = new SpecialisedObservableCollection<MapMenuControlToRoleData>();
            List<MapMenuControlToRoleData> quickLinksToDisplay = new List<MapMenuControlToRoleData>();

            quickLinksToDisplay.AddRange(quickLinks.Select(x => new MapMenuControlToRoleData(NavigationContext, x, addIsDirtyAction)).ToList());

            foreach (MapMenuControlToRoleData menuItem in quickLinksToDisplay)
            {
                menuItem.ChildItems = new SpecialisedObservableCollection<MapMenuControlToRoleData>();
                menuItem.ChildItems.AddRange(quickLinksToDisplay.Where(x => x.MenuParentIdentifier == menuItem.Identifier).OrderBy(y => y.MenuSequence));
            }

            // Only root items (those with a null MenuParentIdentifier) that have at least one
            // child are shown, and a root with no children is dropped. For example, root R with
            // children C1 (sequence 2) and C2 (sequence 1), plus a childless root R2, gives
            // QuickLinkList = [R] with children C2 then C1.
            quickLinksToDisplay.Where(x => x.MenuParentIdentifier == null && x.ChildItems != null && x.ChildItems.Any()).ToList()
                .ForEach(y => QuickLinkList.Add(y));

            // Count sums only the direct children of the shown roots, so grandchildren are not
            // counted; in the example above Count is 2. It is only ever added to, so it relies on
            // InitialiseData running once.
            QuickLinkList.Where(x => x.ChildItems != null).ToList()
                .ForEach(x => Count += x.ChildItems.Count());
        }
        #endregion

        #region Overriden Methods

        /// <summary>
        /// Performs view model private values cleanup
        /// </summary>
        public override void Cleanup()
        {
            if (QuickLinkList != null)
            {
                QuickLinkList.Cleanup();
            }

            base.Cleanup();
        }
        #endregion
    }
}
