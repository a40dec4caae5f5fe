/*
 * Builds a tree of selectable budget menu nodes from a budget menu item and its children, creating
 * one node per item recursively. Every node shares the single selection callback passed to the
 * root. When a node becomes selected, unless selection events are suppressed, the callback
 * receives that node and the node expands. Cleanup detaches the callback before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Budget;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class BudgetMenuFilterItemTree : FilterItemTree<BudgetMenuItem>
    {
        private event Action<object> _treeItemSelectionChanged;

        public BudgetMenuFilterItemTree(INavigationContext context, FilterItemTree<BudgetMenuItem> parent, BudgetMenuItem entity, Action<object> treeItemSelectionChanged) :
            base(context, parent, entity.DisplayText, null, string.Empty, entity, false)
        {
            if (entity.Children != null && entity.Children.Any())
            {
                // Each child is built with this node as parent and the same callback, so the whole
                // subtree is created recursively here.
                List<BudgetMenuFilterItemTree> childrenList = entity.Children.Select(x => new BudgetMenuFilterItemTree(context, this, x, treeItemSelectionChanged)).ToList();
                this.Items.AddRange(childrenList);
            }
            // Stored after the children exist; they receive the callback from the parameter, not
            // from this field.
            _treeItemSelectionChanged = treeItemSelectionChanged;
        }
        protected override void OnIsSelectedChanged()
        {
            // Deselection and suppressed selection skip the callback and leave expansion
            // unchanged.
            if (this.IsSelected && !this.SuppressIsSelectedChanged)
            {
                if (_treeItemSelectionChanged != null)
                {
                    this._treeItemSelectionChanged.Invoke(this);
                }

                this.IsExpanded = this.IsSelected;
            }

            base.OnIsSelectedChanged();
        }

        public override void Cleanup()
        {
            if (this._treeItemSelectionChanged != null)
            {
                // Each subscribed delegate is removed before the field is cleared.
                foreach (Action<object> invocation in this._treeItemSelectionChanged.GetInvocationList())
                {
                    this._treeItemSelectionChanged -= invocation;
                }
                this._treeItemSelectionChanged = null;
            }
            base.Cleanup();
        }
    }
}
