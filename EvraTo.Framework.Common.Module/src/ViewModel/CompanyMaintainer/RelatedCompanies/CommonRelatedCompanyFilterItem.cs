/*
 * Turns a tree of related companies into UserMenuItem nodes for a filter tree.
 * ConstructUserMenuItem and BuildDescendents call each other to copy the tree depth first.
 * GetTopLevelCompany climbs from any company to the root of its parent chain.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.ViewModel;
using dc = EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.RelatedCompanies
{
    public partial class CommonRelatedCompanyFilterItem : FilterGroupTree<dc.UserMenuItem>
    {
        /// <summary>
        /// Follows ParentCompany until it is null and returns that company. The input must not be
        /// null, and the parent chain must end.
        /// </summary>
        private RelatedCompanyResponse GetTopLevelCompany(RelatedCompanyResponse relatedCompanies)
        {
            while (relatedCompanies.ParentCompany != null)
            {
                relatedCompanies = relatedCompanies.ParentCompany;
            }
            return relatedCompanies;
        }
        /// <summary>
        /// HasChildren is false for a null or empty child list, which matches the empty Children
        /// list that BuildDescendents returns in both cases.
        /// </summary>
        private UserMenuItem ConstructUserMenuItem(RelatedCompanyResponse companyNode)
        {
            return new UserMenuItem
            {
                Children = BuildDescendents(companyNode.ChildrenCompanies),
                DisplayText = companyNode.CompanyName,
                UserMenuItemType = UserMenuItemType.CompanyGroup,
                Identifier = companyNode.CompanyId,
                HasChildren = companyNode.ChildrenCompanies != null && companyNode.ChildrenCompanies.Count > 0
            };
        }
        /// <summary>
        /// Example: A with children B and C, where B has child D, gives A with Children [B, C], B
        /// with Children [D], and C with an empty list. Child order follows the input list.
        /// </summary>
        private List<UserMenuItem> BuildDescendents(List<RelatedCompanyResponse> companyNodes)
        {
            List<UserMenuItem> children = new List<UserMenuItem>();
            if (companyNodes == null)
            {
                return children;
            }
            foreach (RelatedCompanyResponse relatedCompanies in companyNodes)
            {
                children.Add(ConstructUserMenuItem(relatedCompanies));
            }
            return children;
        }
    }
}
