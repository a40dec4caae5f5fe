/*
 * Builds an expanded, selectable tree of related companies for a filter panel. Refresh marks the
 * item busy, fetches the related-company response for CompanyId from the purchasing data service,
 * and passes it to BuildTree. BuildTree clears the existing nodes and adds one root built from the
 * menu item derived from that response. PopulateFilterItemTree then mirrors that item's hierarchy
 * recursively. The node whose Identifier equals CompanyId starts selected, so CompanyId must be
 * set before Refresh. In design mode the constructor instead fills a fixed three-level sample
 * tree.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.RelatedCompanies
{
    public partial class CommonRelatedCompanyFilterItem : FilterGroupTree<UserMenuItem>
    {
        /// <summary>
        /// Used twice: as the query key sent to GetRelatedCompanies, and as the value each node's
        /// Identifier is compared with to decide which node starts selected.
        /// </summary>
        public string CompanyId { get; set; }

        public CommonRelatedCompanyFilterItem(INavigationContext navigationContext)
            : base(navigationContext, "Vessels", new ResourceIcon("VesselGeometry"), "Vessel Selection")
        {

            // Sample data is added only in design mode; at runtime the tree stays empty until
            // Refresh runs.
            if (IsInDesignMode)
            {
                GenerateDesignData();
            }

            IsExpanded = true;
        }

        public override async void Refresh()
        {
            try
            {
                // The busy count is raised before the call and lowered in finally, so it is
                // released whether the fetch succeeds, is cancelled or throws.
                this.AddIsBusy();
                // A default CancellationToken equals CancellationToken.None and never signals
                // cancellation.
                CancellationToken token = new CancellationToken();
                var relatedCompanies = await VMService.DataService.PurchasingDataserviceAPI.GetRelatedCompanies(CompanyId, token);
                BuildTree(relatedCompanies);
            }
            catch (System.OperationCanceledException)
            {

            }
            finally
            { 
                this.RemoveIsBusy();
            }
        }


        private void BuildTree(RelatedCompanyResponse relatedCompanies)
        {
            // A null response returns before Clear, so the previously shown nodes stay in place.
            if (relatedCompanies == null)
            {
                return;
            }

            // Clearing first keeps repeated Refresh calls from stacking duplicate root nodes.
            this.Clear();

            var launchedFromCompany = GetTopLevelCompany(relatedCompanies);

            var userMenuItem = ConstructUserMenuItem(launchedFromCompany);
            var filterTitem = PopulateFilterItemTree(userMenuItem);
            this.Add(filterTitem);
        }

        /// <summary>
        /// Each menu item becomes one expanded node whose Items hold its children's nodes, built
        /// depth-first. For example, a parent with two children yields a root node with two child
        /// nodes, and only a node whose Identifier matches CompanyId is selected.
        /// </summary>
        private FilterItemTree<UserMenuItem> PopulateFilterItemTree(UserMenuItem userMenuItem)
        {

            var filterItem = new FilterItemTree<UserMenuItem>(
                NavigationContext,
                null,
                userMenuItem.DisplayText,
                null,
                string.Empty,
                userMenuItem,
                false)
            {
                IsExpanded = true,
                IsSelected = userMenuItem.Identifier == CompanyId,
            };

            foreach(var child in userMenuItem.Children)
            {
                filterItem.Items.Add(PopulateFilterItemTree(child));
            }

            return filterItem;
        }

        /// <summary>
        /// The sample holds one parent whose single child has three children of its own; every
        /// Identifier is null, so nothing matches CompanyId for selection.
        /// </summary>
        private void GenerateDesignData()
        {
            List<UserMenuItem> menuItems = new List<UserMenuItem>() {

                    new UserMenuItem {

                        Children = new List<UserMenuItem>(){

                              new UserMenuItem{  DisplayText = "NORTHWIND PARTNERS(selected company)",
                                HasChildren = true,
                                Identifier = null,
                                UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Company,
                              Children = new List<UserMenuItem>(){

                                    new UserMenuItem{  DisplayText = "Harbor Survey Group(Child)",
                                HasChildren = false,
                                Identifier = null,
                                UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Company },

                                   new UserMenuItem{  DisplayText = "Coastline Freight Company",
                                HasChildren = false,
                                Identifier = null,
                                UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Company } ,
                                    new UserMenuItem{  DisplayText = "COASTLINE FREIGHT COMPANY",
                                     HasChildren = false,
                                     Identifier = null,
                                     UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Company }

                        } }},
                        DisplayText = "Bluewater Holdings Group(Parent)",
                        HasChildren = true,
                        Identifier = null,
                        UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Company,

                    }
            };

            if (menuItems != null)
            {

                // Unlike PopulateFilterItemTree, the design tree is built by nested loops that
                // reach only three levels: roots, their children and their grandchildren. Each
                // descent is gated by HasChildren rather than by the Children count.
                var issuers = menuItems.Select(x => new FilterItemTree<UserMenuItem>(NavigationContext, null, x.DisplayText, null, "", x, false) { IsExpanded = true })
                                       .ToList();

                issuers.ForEach(X =>
                {
                    if (X.Entity.HasChildren)
                    {
                        var children = X.Entity.Children.Select(x => new FilterItemTree<UserMenuItem>(NavigationContext, null, x.DisplayText, null, "", x, false) { IsExpanded = true })
                                                  .ToList();

                        children.ForEach(X1 =>
                        {
                            if (X1.Entity.HasChildren)
                            {

                                var X2 = X1.Entity.Children.Select(x => new FilterItemTree<UserMenuItem>(NavigationContext, null, x.DisplayText, null, "", x, false) { IsExpanded = true })
                                                          .ToList();

                                X1.Items.AddRange(X2);
                            }

                        });

                        X.Items.AddRange(children);
                    }
                });



                // Roots are added to this group only after their subtrees have been attached.
                this.AddRange(issuers);
            }
        }
    }
}
