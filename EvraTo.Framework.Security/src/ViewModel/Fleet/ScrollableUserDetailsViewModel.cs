/*
 * Wraps a UserDetailsViewModel as a scroll list item that can also be dragged, so mapped user
 * lists can take it in through a drop.
 */
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Security.ViewModel.Fleet
{
    public class ScrollableUserDetailsViewModel : BaseScrollItem<UserDetailsViewModel>, IDragData
    {
        public ScrollableUserDetailsViewModel(UserDetailsViewModel entity, INavigationContext context) : base(entity, context)
        {
        }

        public ScrollableUserDetailsViewModel()
        {
        }

        /// <summary>
        /// The same title is used for every drag.
        /// </summary>
        public string DragTitle => "Select Users";
    }
}
