using System.Collections.Generic;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;

namespace EvraTo.Framework.Common.Module.ViewModel
{
    public static class CompanyMaintainerUrlExtensions
    {
        /// <summary>
        /// Points the page address of the tab's screen at the company of the parameter and the tab
        /// shown, so the page can be opened again on the same company and tab. Nothing is set
        /// without a company or without a screen to hold the address.
        /// </summary>
        public static void CallSetURL(this TabItemViewModel tab, CompanyMaintainerParameterWrapper parameter)
        {
            if (tab == null || parameter == null || parameter.Entity == null
                || tab.NavigationContext == null || tab.NavigationContext.PageSourceDetails == null)
            {
                return;
            }

            var data = new Dictionary<string, object>
            {
                { "CompanyId", parameter.Entity.CmpId },
                { "SubTabSelected", tab.Title }
            };
            tab.NavigationContext.PageSourceDetails.SetURL(new PageSourceParameters
            {
                Title = tab.Title,
                PageTags = ContextDataHelper.GenerateSourceTags(new { CompanyId = parameter.Entity.CmpId, SubTabSelected = tab.Title }),
                NavigationDetails = data
            });
        }
    }
}
