/*
 * Sets up the role maintainer screen as a list-detail view titled "Role Maintainer" with the
 * purchasing icon. Its detail pane starts as a RoleStartItemViewModel and its side list is a
 * RoleStartItemsViewModel, and both are built on this view's NavigationContext.
 */
using GalaSoft.MvvmLight;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;

namespace EvraTo.Framework.ProcurementTOM.ViewModel.RoleMaintainer
{
    public class RoleMaintainerViewModel : ListDetailViewModel<PTOMRoleDetailViewModel>
    {
        #region Contructors

        public RoleMaintainerViewModel()
            : base("Role Maintainer", "Role Maintainer", new ResourceIcon("PurchasingGeometry"))
        {
        }

        #endregion Contructors

        #region Methods Inherited

        /// <summary>
        /// Supplies the detail pane for the list-detail base, passing the same NavigationContext as
        /// the side list.
        /// </summary>
        protected override INavigationChild CreateDetail()
        {
            return new RoleStartItemViewModel(NavigationContext);
        }

        protected override INavigationChildCollection CreateSideList()
        {
            return new RoleStartItemsViewModel(NavigationContext);
        }

        /// <summary>
        /// Adds nothing of its own and only runs the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
        }

        #endregion Methods Inherited
    }
}
