/*
 * Vessel selection tree whose top level is a single HOB Reports group node; deeper levels come
 * from UserVesselHierarchyItem. Initialise must run first: it builds the root and keeps the list
 * in _filters, which SetSelectedItem reads to select the root and announce it. Cleanup empties
 * that list before the base cleanup.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServices;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Messaging;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Icons;
using System.Linq;
using EvraTo.Framework.Common.Model.CrewHOB;

namespace EvraTo.Framework.CrewHOB.ViewModel.Data
{
    public class UserVesselHierarchy : FilterGroupTree<HOBGroupUserMenuItem>
    {
        System.Collections.Generic.List<UserVesselHierarchyItem> _filters;

        public UserVesselHierarchy(INavigationContext navigationContext)
            : base(navigationContext, "Vessels", new ResourceIcon("VesselGeometry"), "Vessel Selection")
        {

        }

        public void SetSelectedItem()
        {
            if (_filters != null)
            {
                var itm = _filters.FirstOrDefault();

                if (itm != null)
                {
                    // Selection is set without its own notification, so the SelectionMessage is
                    // sent here directly, tagged with the navigation context ID, or an empty
                    // string when no context is set.
                    itm.SetSelectedWithoutRaise(true);
                    Messenger.Default.Send<SelectionMessage<UserVesselHierarchyItem>>(new SelectionMessage<UserVesselHierarchyItem>(itm, NavigationContext != null ? NavigationContext.ID : string.Empty));
                }
            }
        }

        public void Initialise()
        {
            var root = new HOBGroupUserMenuItem()
            {
                DisplayText = "HOB Reports",
                HasChildren = true,
                UserMenuItemType = EnumsHelper.GetKeyValue<Enumerations.HOBGroupUserMenuItemType>(Enumerations.HOBGroupUserMenuItemType.HOBGroups)
            };
            var items = new System.Collections.Generic.List<UserVesselHierarchyItem>()
            {
                new UserVesselHierarchyItem(NavigationContext, null, root)
            };

            AddRange(items);
            _filters = items;
        }

        public override void Cleanup()
        {
            if (_filters != null)
            {
                _filters.Clear();
                _filters = null;
            }

            base.Cleanup();
        }
    }
}
