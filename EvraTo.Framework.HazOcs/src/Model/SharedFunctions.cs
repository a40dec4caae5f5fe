/*
 * Turns a flat list of IncidentDetConditions into a tree of ActViewModel nodes, checks and writes
 * back that tree's answers, and converts nullable booleans to and from short strings. Entries are
 * linked by Parent strings: an entry whose Parent equals another entry's StatusAnalysisId becomes
 * its child, and a null Parent counts as empty and marks the top level. CreateCausations builds a
 * root and calls BuildTree, and UpdateCausationValues later copies leaf values from the same tree
 * back into the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HazOcs.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Forms.Data;


namespace EvraTo.Framework.HazOcs.Model
{
    public static class SharedFunctions
    {
        /// <summary>
        /// Builds a root from the given title, description and category, hangs the top-level
        /// entries under it, and subscribes the handler on the root as well as, through BuildTree,
        /// on every node below.
        /// </summary>
        public static ActViewModel CreateCausations(int index, string title, string desc, EventHandler<EventArgs<ActViewModel>> _onSelectedChanged, INavigationContext context,
                                                   List<IncidentDetConditions> acts, CausationCategories category, bool isSelected = false)
        {
            var rootNode = new ActViewModel(context)
            {
                Index = index,
                Title = title,
                Description = desc,
                ActType = ActType.Direct,
                IsSelected = isSelected,
                Category = category
            };

            // An empty id picks the entries whose Parent is null or empty. If there are none,
            // BuildTree returns null and the root has no Items.
            rootNode.Items = BuildTree(rootNode, acts, "", _onSelectedChanged, context);
            if (acts != null && rootNode.Items != null)
            {
                foreach (var child in rootNode.Items)
                {
                    child.Parent = rootNode;
                }
            }
            rootNode.SelectedChanged += _onSelectedChanged;
            return rootNode;
        }
        /// <summary>
        /// Builds the same tree under a bare root with Index 0 and no title, category or handler of
        /// its own.
        /// </summary>
        public static ActViewModel CreateCausations(List<IncidentDetConditions> acts, INavigationContext context)
        {
            var rootNode = new ActViewModel(context)
            {
                Index = 0,
            };
            rootNode.Items = BuildTree(rootNode, acts, "",null,context);
            if (acts != null && rootNode.Items != null)
            {
                foreach (var child in rootNode.Items)
                {
                    child.Parent = rootNode;
                }
            }
            return rootNode;
        }

        /// <summary>
        /// Returns the nodes whose Parent equals Id, with two levels built inline and deeper levels
        /// built by recursion. Example: with Id "", entries A (no Parent), B (Parent A's id) and C
        /// (Parent B's id) give [A] with A.Items [B], and B.Items comes from a recursive call that
        /// returns [C].
        /// </summary>
        private static SpecialisedObservableCollection<ActViewModel> BuildTree(ActViewModel parent, List<IncidentDetConditions> causations, string Id, EventHandler<EventArgs<ActViewModel>> _onSelectedChanged, INavigationContext context)
        {
            if (causations.Exists(x => (x.Parent ?? string.Empty).ToString() == Id))
            {
                // Title falls back to LongDescription when Description is null or empty.
                var temp = new SpecialisedObservableCollection<ActViewModel>(causations.FindAll(x => (x.Parent ?? string.Empty).ToString() == Id).Select(x => new ActViewModel(context)
                {
                    Index = x.Order,
                    Title = !string.IsNullOrEmpty(x.Description) ? x.Description : x.LongDescription,                   
                    Id = x.StatusAnalysisId,
                    Value = x.Value,
                }).ToList()
                 );

                foreach (ActViewModel _item in temp)
                {
                    _item.Parent = parent;
                    _item.SelectedChanged += _onSelectedChanged;
                    if (causations.Exists(x => (x.Parent ?? string.Empty).ToString() == _item.Id))
                    {
                        _item.Items = new SpecialisedObservableCollection<ActViewModel>(causations.FindAll(x => (x.Parent ?? string.Empty).ToString() == _item.Id).Select(x => new ActViewModel(context)
                        {
                            Index = x.Order,
                            Title = !string.IsNullOrEmpty(x.Description) ? x.Description : x.LongDescription,
                            Id = x.StatusAnalysisId,
                            Value = x.Value,

                        }).ToList()
                            );
                        foreach (ActViewModel child in _item.Items)
                        {
                            // Deeper levels are built recursively from each grandchild's id. Those
                            // nodes and the grandchildren are each given their own direct parent.
                            child.Items = BuildTree(child, causations, child.Id, _onSelectedChanged,context);
                            child.Parent = _item;
                            child.SelectedChanged += _onSelectedChanged;
                        }
                    }
                }
                return temp;
            }
            // Null, not an empty collection, means no children, which is why CreateCausations
            // checks Items before walking it.
            return null;
        }

        /// <summary>
        /// Returns false once a changed node with children has some answered and some unanswered
        /// children, unless its first child's Type is Partial. Example: child values true, null,
        /// false fail, while all null or all set pass. Only the direct children of each listed item
        /// are checked.
        /// </summary>
        public static bool ValidateMandatoryCausationValues(SpecialisedObservableCollection<ActViewModel> Items)
        {
            foreach (ActViewModel item in Items)
            {
                if (item.IsDirty && item.HasItems)
                {
                    if (item.Items.FirstOrDefault().Type != QuestionTypes.Partial && item.Items.Where(x => x.Value.HasValue).Any() && item.Items.Where(x => !x.Value.HasValue).Any())
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// For each node whose Id matches a StatusAnalysisId, recurses if it has children,
        /// otherwise copies its Value onto that entry. Entries change in place and the same list
        /// comes back; a node without a matching entry is skipped with everything under it.
        /// </summary>
        public static List<IncidentDetConditions> UpdateCausationValues(ActViewModel item, List<IncidentDetConditions> condition)
        {
            if (item.Items != null)
            {
                foreach (ActViewModel cause in item.Items)
                {
                    if (condition.Exists(x => x.StatusAnalysisId == cause.Id))
                    {
                        if ((cause.Items != null) && cause.HasItems)
                        {
                            condition = SharedFunctions.UpdateCausationValues(cause, condition);
                        }
                        else
                        {
                            // A null Value leaves the stored value as it was.
                            if (cause.Value.HasValue)
                                condition.Find(x => x.StatusAnalysisId == cause.Id).Value = cause.Value;
                        }
                    }
                }
            }
            return condition;
        }    

        /// <summary>
        /// true gives "Y", false gives "N", and null gives an empty string.
        /// </summary>
        public static string HazOccYesNoLoopUpConverter(bool? value)
        {
            if (value != null)
            { 
                return value == true ? "Y" : "N";
            }
            return string.Empty;
        }

        /// <summary>
        /// Only an exact "Y" or "N" maps to true or false; anything else, such as "y" or an empty
        /// string, gives null.
        /// </summary>
        public static bool? HazOccYesNoConverter(string value)
        {
            return value == "Y" ? true : (value == "N" ? false : null);
        }

        public static bool? HazOccPosNegConverter(string value)
        {
            // Compares with the full enum member names: "Positive" gives true, "Negative" false,
            // and any other text, a one-letter code included, gives null.
            return value == HazOccPosNeg.Positive.ToString() ? true : (value == HazOccPosNeg.Negative.ToString() ? false : null);

        }

        public static string HazOccPosNeglookupConverter(bool? value)
        {
            // Returns only the first letter of the member name, e.g. "P" for true and "N" for
            // false, or an empty string for null.
            return value != null ? (value == true ? HazOccPosNeg.Positive.ToString().Substring(0, 1) : HazOccPosNeg.Negative.ToString().Substring(0, 1)) : string.Empty;
        }
    }
}
