/*
 * Gives document-manager tag search items a category and group beside their title, and turns
 * whatever the base search reports as selected into DMLabelTag pairs, keyed by group and valued by
 * title.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.FormManagement;
using EvraTo.Framework.Common.Model.Marine.NodeJs.DocumentManager;
using EvraTo.Framework.Common.Model.Marine.V1.PscInspection;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.TagSearch
{
    public class DmTagSearchItem : BaseTagSearchItem
    {
        private string _groupName;
        public string GroupName
        {
            get { return _groupName; }
            set { Set(() => GroupName, ref _groupName, value); }
        }

        private string _categoryName;
        public string CategoryName
        {
            get { return _categoryName; }
            set { Set(() => CategoryName, ref _categoryName, value); }
        }

        /// <summary>
        /// Joins the non-blank parts in category, group, title order with " - " between them, and
        /// skips whitespace-only parts. For example, category "Safety", an empty group and title
        /// "Hull" give "Safety - Hull". When all three are blank, the base tooltip is used.
        /// </summary>
        protected override string GetToolTip()
        {
            string toolTip = string.Empty;
            if (!string.IsNullOrWhiteSpace(_categoryName))
            {
                toolTip += _categoryName;
            }

            if (!string.IsNullOrWhiteSpace(_groupName))
            {
                if (!string.IsNullOrWhiteSpace(toolTip))
                {
                    toolTip += " - ";
                }
                toolTip += _groupName;
            }

            if (!string.IsNullOrWhiteSpace(Title))
            {
                if (!string.IsNullOrWhiteSpace(toolTip))
                {
                    toolTip += " - ";
                }
                toolTip += Title;
            }

            return (!string.IsNullOrWhiteSpace(toolTip)) ? toolTip : base.GetToolTip();
        }
    }

    public class DocumentManagerTagSearchViewModel : BaseTagSearchViewModel<DmTagSearchItem>
    {
        /// <summary>
        /// Returns null, not an empty list, when nothing is selected, so callers must check for
        /// null. It has the same name and parameters as the base method it calls, so it hides it:
        /// code holding a base-typed reference gets the item list instead.
        /// </summary>
        public List<DMLabelTag> GetSelectedTags()
        {
            List<DmTagSearchItem> selectedTags = base.GetSelectedTags();

            if (selectedTags != null && selectedTags.Any())
            {
                List<DMLabelTag> labels = new List<DMLabelTag>();
                selectedTags.ForEach(t => labels.Add(new DMLabelTag { key = t.GroupName, value = t.Title }));
                return labels;
            }

            return null;
        }
    }
}
