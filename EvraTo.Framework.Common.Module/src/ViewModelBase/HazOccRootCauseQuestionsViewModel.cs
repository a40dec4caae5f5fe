/*
 * Presents one root-cause question as a node in a check-box tree. When the checked state changes,
 * OnIsCheckedChanged writes 1 or 0 into the wrapped entity's Value and reports the node through
 * RootCauseAnswerChanged. AddChildren builds the tree from a flat list by matching ParentIadId to
 * IadId. It also wires each child's callback to forward through its parent, so the top-level
 * subscriber hears about a change at any depth. Cleanup detaches the callback and tears the
 * children down.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class HazOccRootCauseQuestionsViewModel : BaseEntityWrapper<HazOccQuestions>
    {
        private bool _isExpanded;

        private SpecialisedObservableCollection<HazOccRootCauseQuestionsViewModel> _children;
        private bool _isChecked;

        public Action<HazOccRootCauseQuestionsViewModel> RootCauseAnswerChanged;

        public int? Value
        {
            get { return this.Entity == null ? null : this.Entity.Value; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnValueChanging(ref value);
                    if (!object.Equals(this.Entity.Value, value))
                    {
                        this.Entity.Value = value;
                        this.AddConditionalIsDirty();
                        this.OnValueChanged();
                    }

                    this.RaisePropertyChanged(() => this.Value);
                }
            }
        }

        public bool IsChild
        {
            // True for a leaf, where the collection is null or empty. After Cleanup nulls the
            // collection, every node reads as a leaf.
            get { return this._children == null || !this._children.Any(); }
        }

        private void OnIsCheckedChanged()
        {
            if (this._isChecked)
            {
                this.Value = 1;
            }
            else
            {
                this.Value = 0;
            }

            this.RaiseAnswerChanged();
        }

        private void OnInitialised()
        {
            this.InitialiseChildren();

            if (this.Entity != null)
            {
                this.SetCauseTabValues();
            }
        }

        private void SetCauseTabValues()
        {
            if (this.Entity.Value == 1)
            {
                // Only a stored 1 checks the box; 0, null or any other number leaves _isChecked
                // unchanged. The field is written directly and the notification is raised by hand.
                this._isChecked = true;
            }

            this.RaisePropertyChanged(() => this.IsChecked);
        }

        private void RaiseAnswerChanged()
        {
            if (this.RootCauseAnswerChanged != null)
            {
                this.RootCauseAnswerChanged(this);
            }
        }

        private void InitialiseChildren()
        {
            if (this._children == null)
            {
                this.Children = new SpecialisedObservableCollection<HazOccRootCauseQuestionsViewModel>(this.NavigationContext);
            }
        }

        public void AddChildren(List<HazOccQuestions> items)
        {
            if (items != null && items.Any(a => a.ParentIadId == this.IadId))
            {
                // Only items naming this node as parent become direct children. The full list is
                // passed down below, so each deeper node picks its own.
                foreach (var item in items.Where(a => a.ParentIadId == this.IadId))
                {
                    this.Children.Add(new HazOccRootCauseQuestionsViewModel(item, NavigationContext));
                }
            }

            if (this.Children != null && this.Children.Any())
            {
                this.Children.ToList()
                    .ForEach(child =>
                    {
                        child.AddChildren(items);
                        // Forwarding example: grandchild G changes and calls its callback, which
                        // is its parent C's RaiseRootCauseAnswerChanged. That calls C's callback,
                        // the root's RaiseRootCauseAnswerChanged, which hands G to the root's
                        // subscriber. The node passed on is the one that changed.
                        child.RootCauseAnswerChanged = RaiseRootCauseAnswerChanged;
                    });
            }
        }

        private void RaiseRootCauseAnswerChanged(HazOccRootCauseQuestionsViewModel child)
        {
            if (this.RootCauseAnswerChanged != null)
            {
                this.RootCauseAnswerChanged(child);
            }
        }

        public override void Cleanup()
        {
            // Cleared first, so an answer change arriving from a child during teardown goes no
            // further than this node.
            this.RootCauseAnswerChanged = null;

            if (this._children != null)
            {
                this._children.Cleanup();
                this._children = null;
            }

            base.Cleanup();
        }
    }
}
