/*
 * Builds a tabbed container of form tabs for either a parent entity or a grouping, chosen by
 * whichever constructor is used. GetTabContents looks up the form assignments or form groups
 * through GeneratedFormsHelper and wraps each one in a FormsTemplateViewModel tab. Every tab
 * receives ReloadTabs as its callback, so a tab can ask the container to dispose the current
 * collection and rebuild it from fresh data. SetParent switches an existing container to a new
 * parent and reloads in the same way.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Forms;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Forms.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Common.Module.ViewModel.Forms
{
    public partial class FormsContainerViewModel : TabItemViewModel
    {
        /// <summary>
        /// Set either by the parent constructor or by SetParent; when non-empty it takes precedence
        /// over the grouping id in GetTabContents.
        /// </summary>
        private string _parentId;
        private FormParentTable _parentTable;
        private string _groupingId;
        private FormGroupTable _groupTable;
        private object _parameter;

        private TabCollectionViewModel _tabs;
        public TabCollectionViewModel Tabs
        {
            get
            {
                return _tabs;
            }
            set
            {
                Set(() => Tabs, ref _tabs, value);
            }
        }

        /// <summary>
        /// Tab loading starts here without being awaited, so Tabs may still be null when the
        /// constructor returns.
        /// </summary>
        public FormsContainerViewModel(EvraTo.Framework.Common.Services.INavigationContext context, string parentId, FormParentTable parentTable) : base(context, "FORMS", false)
        {
            _parentId = parentId;
            _parentTable = parentTable;
            GetTabContents();
        }

        public FormsContainerViewModel(EvraTo.Framework.Common.Services.INavigationContext context, string groupingId, FormGroupTable groupTable) : base(context, "FORMS", false)
        {
            _groupingId = groupingId;
            _groupTable = groupTable;
            GetTabContents();
        }

        /// <summary>
        /// A container with no parent or grouping, as the designer shows it; no forms are loaded.
        /// </summary>
        public FormsContainerViewModel(EvraTo.Framework.Common.Services.INavigationContext context) : base(context, "FORMS", false)
        {
        }

        private async Task InitialiseTabs()
        {
            await GetTabContents();
        }

        private async Task GetTabContents()
        {
            // If neither id is set, no branch runs and Tabs becomes an empty collection rather
            // than null.
            List<TabItemViewModel> tabs = new List<TabItemViewModel>();
            if (!string.IsNullOrEmpty(_parentId))                                   //get tab contents for assignment items
            {
                var forms = await GeneratedFormsHelper.GetFormAssignmentsByParent(_parentId, _parentTable);
                // With no assignments, one tab is still built around an empty FormAssignmentLight,
                // so the container shows at least one tab for the parent.
                if (forms == null || forms.Count == 0)
                {
                    // ReloadTabs is handed to each tab so that tab can trigger a full rebuild of
                    // this container.
                    FormsTemplateViewModelParameters parameters = new FormsTemplateViewModelParameters(ReloadTabs, new FormAssignmentLight(), _parentId, _parentTable);
                    tabs.Add(new FormsTemplateViewModel(NavigationContext, parameters));
                }
                else
                {
                    foreach (FormAssignmentLight form in forms)
                    {
                        FormsTemplateViewModelParameters parameters = new FormsTemplateViewModelParameters(ReloadTabs, form, _parentId, _parentTable);
                        tabs.Add(new FormsTemplateViewModel(NavigationContext, parameters));
                    }
                   
                }
            }
            else if (!string.IsNullOrEmpty(_groupingId))                                   //get tab contents for grouping items
            {
                var forms = await GeneratedFormsHelper.GetFormGroupByGroupingId(_groupingId, _groupTable);
                if (forms == null || forms.Count == 0)
                {
                    // The grouping branch mirrors the parent one: an empty FormGroupLight stands
                    // in when the lookup returns null or nothing.
                    FormsTemplateViewModelParameters parameters = new FormsTemplateViewModelParameters(ReloadTabs, new FormGroupLight(), _groupingId, _groupTable);
                    tabs.Add(new FormsTemplateViewModel(NavigationContext, parameters));
                }
                else
                {
                    foreach (FormGroupLight form in forms)
                    {
                        FormsTemplateViewModelParameters parameters = new FormsTemplateViewModelParameters(ReloadTabs, form, _groupingId, _groupTable);
                        tabs.Add(new FormsTemplateViewModel(NavigationContext, parameters));
                    }

                }
            }
            Tabs = new TabCollectionViewModel(NavigationContext, tabs.ToArray());
            if (Tabs != null)
            {
                Tabs.Refresh(_parameter);
            }
        }

        /// <summary>
        /// Rebuilds the tabs after a form was added, saved or removed on one of them.
        /// </summary>
        private async void ReloadTabs()
        {
            // The old collection and its items are cleaned up before the new one is loaded and
            // assigned.
            CleanupItems();
            await GetTabContents();
        }

        private void CleanupItems()
        {
            if (Tabs != null)
            {
                Tabs.CleanupItems();
                Tabs.Cleanup();
                // Clearing through the property setter notifies bindings that the tabs are gone
                // until GetTabContents assigns the rebuilt collection.
                Tabs = null;
            }
        }

        // Forms Special
        public void SetParent(string parentId, FormParentTable parentTable)
        {
            // Because the parent branch is checked first, setting a parent here also overrides any
            // grouping id given to the other constructor.
            _parentId = parentId;
            _parentTable = parentTable;
            InitialiseTabs();
        }
    }
}
