/*
 * Defines the Type Maintainer screen as a list-detail view model whose items are
 * PTOMTypeDetailViewModel. The constructor gives the base class two display strings and an icon
 * resource key. Two overrides supply the side list and the detail pane, and both share the
 * navigation context this view model holds.
 */
namespace EvraTo.Framework.ProcurementTOM.ViewModel.TypeMaintainer
{
    using System;
    using System.Windows;
    using Unity;
    using EvraTo.Framework.Common.Module.Patterns;
    using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Helpers;
    using EvraTo.Framework.Common.Module;
    using Telerik.Windows.Controls;
    using EvraTo.Framework.Resource.Model;
    using EvraTo.Framework.Common.Services;

    public class TypeMaintainerViewModel : ListDetailViewModel<PTOMTypeDetailViewModel>
    {
        public TypeMaintainerViewModel()
            : base("Type Maintainer", "Type Maintainer", new Common.Model.Icons.ResourceIcon("PurchasingGeometry"))
        {
        }

        /// <summary>
        /// The side list is built on the same NavigationContext as the detail, so both panes see
        /// one navigation state.
        /// </summary>
        protected override INavigationChildCollection CreateSideList()
        {
            return new TypeStartItemsViewModel(this.NavigationContext);
        }

        /// <summary>
        /// Returns the initial detail content.
        /// </summary>
        protected override INavigationChild CreateDetail()
        {
            return new TypeStartItemViewModel(this.NavigationContext);
        }
    }
}
