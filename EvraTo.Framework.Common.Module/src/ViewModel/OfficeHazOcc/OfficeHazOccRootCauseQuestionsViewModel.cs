/*
 * Wraps OfficeHazOccQuestions entities as a tree of checkable root-cause questions. AddChildren
 * builds the tree from a flat list by matching each item's ParentIadId to a node's IadId, and it
 * recurses to any depth. Checking or unchecking a node writes 1 or 0 into Value and raises
 * RootCauseAnswerChanged. Each parent replaces its children's handler with its own forwarder, so a
 * change anywhere reaches the root's subscriber with the changed node as the argument. Cleanup
 * detaches the handler and tears down the child collection.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.OfficeHazOcc;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using EvraTo.Framework.Common.Services;
using Telerik.Windows.Controls.Command;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource;
using System.Collections.Generic;
using System.Linq;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeHazOcc
{
    #region OfficeHazOccRootCauseQuestionsViewModel

    public partial class OfficeHazOccRootCauseQuestionsViewModel : BaseEntityWrapper<OfficeHazOccQuestions>
    {
        #region IadId

        /// <summary>
        /// Entity-backed properties follow one pattern: nothing happens when Entity is null, the
        /// changing hook may replace the value by ref, and dirty marking plus the changed hook run
        /// only on a real change. The notification is raised in every case where Entity exists.
        /// </summary>
        [Display(Name = "IadId", Description = "IadId")]
        public System.String IadId
        {
            get { return Entity != null ? Entity.IadId : null; }
            set
            {
                if (Entity != null)
                {
                    OnIadIdChanging(ref value);

                    if (!Object.Equals(Entity.IadId, value))
                    {
                        Entity.IadId = value;

                        AddConditionalIsDirty();

                        OnIadIdChanged();
                    }

                    RaisePropertyChanged(() => IadId);
                }
            }
        }
        #endregion

        #region IdcId

        [Display(Name = "IdcId", Description = "IdcId")]
        public System.String IdcId
        {
            get { return Entity != null ? Entity.IdcId : null; }
            set
            {
                if (Entity != null)
                {
                    OnIdcIdChanging(ref value);

                    if (!Object.Equals(Entity.IdcId, value))
                    {
                        Entity.IdcId = value;

                        AddConditionalIsDirty();

                        OnIdcIdChanged();
                    }

                    RaisePropertyChanged(() => IdcId);
                }
            }
        }
        #endregion

        #region Description

        [Display(Name = "Description", Description = "Description")]
        public System.String Description
        {
            get { return Entity != null ? Entity.Description : null; }
            set
            {
                if (Entity != null)
                {
                    OnDescriptionChanging(ref value);

                    if (!Object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;

                        AddConditionalIsDirty();

                        OnDescriptionChanged();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }
        #endregion

        #region LongDescription

        [Display(Name = "LongDescription", Description = "LongDescription")]
        public System.String LongDescription
        {
            get { return Entity != null ? Entity.LongDescription : null; }
            set
            {
                if (Entity != null)
                {
                    OnLongDescriptionChanging(ref value);

                    if (!Object.Equals(Entity.LongDescription, value))
                    {
                        Entity.LongDescription = value;

                        AddConditionalIsDirty();

                        OnLongDescriptionChanged();
                    }

                    RaisePropertyChanged(() => LongDescription);
                }
            }
        }
        #endregion

        #region LookupCode

        [Display(Name = "LookupCode", Description = "LookupCode")]
        public System.String LookupCode
        {
            get { return Entity != null ? Entity.LookupCode : null; }
            set
            {
                if (Entity != null)
                {
                    OnLookupCodeChanging(ref value);

                    if (!Object.Equals(Entity.LookupCode, value))
                    {
                        Entity.LookupCode = value;

                        AddConditionalIsDirty();

                        OnLookupCodeChanged();
                    }

                    RaisePropertyChanged(() => LookupCode);
                }
            }
        }
        #endregion

        #region Value

        /// <summary>
        /// Stores the answer: IsChecked writes 1 or 0 here, and a loaded value of exactly 1 shows
        /// as checked. Null or any other number loads as unchecked.
        /// </summary>
        [Display(Name = "Value", Description = "Value")]
        public System.Int32? Value
        {
            get { return Entity != null ? Entity.Value : default(System.Int32?); }
            set
            {
                if (Entity != null)
                {
                    OnValueChanging(ref value);

                    if (!Object.Equals(Entity.Value, value))
                    {
                        Entity.Value = value;

                        AddConditionalIsDirty();

                        OnValueChanged();
                    }

                    RaisePropertyChanged(() => Value);
                }
            }
        }
        #endregion

        #region ParentIadId

        /// <summary>
        /// AddChildren compares this with a parent node's IadId to decide where the item belongs.
        /// Two nulls match, so a node whose IadId is null adopts the items that have no
        /// ParentIadId.
        /// </summary>
        [Display(Name = "ParentIadId", Description = "ParentIadId")]
        public System.String ParentIadId
        {
            get { return Entity != null ? Entity.ParentIadId : null; }
            set
            {
                if (Entity != null)
                {
                    OnParentIadIdChanging(ref value);

                    if (!Object.Equals(Entity.ParentIadId, value))
                    {
                        Entity.ParentIadId = value;

                        AddConditionalIsDirty();

                        OnParentIadIdChanged();
                    }

                    RaisePropertyChanged(() => ParentIadId);
                }
            }
        }
        #endregion

        /// <summary>
        /// View-only expansion state; it is not stored on the entity and never marks the wrapper
        /// dirty.
        /// </summary>
        private bool _isExpanded;
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                Set(() => IsExpanded, ref _isExpanded, value);
            }
        }

        /// <summary>
        /// Created empty during construction by InitialiseChildren. Cleanup sets it to null, after
        /// which Children returns null.
        /// </summary>
        private SpecialisedObservableCollection<OfficeHazOccRootCauseQuestionsViewModel> _children;
        public SpecialisedObservableCollection<OfficeHazOccRootCauseQuestionsViewModel> Children
        {
            get { return _children; }
            set
            {
                Set(() => Children, ref _children, value);
            }
        }

        private bool _isChecked;
        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                // OnIsCheckedChanged runs only when Set returns true, so reassigning the same
                // state neither rewrites Value nor raises an answer event.
                if (Set(() => IsChecked, ref _isChecked, value))
                {
                    OnIsCheckedChanged();
                }
            }
        }

        /// <summary>
        /// True for a leaf: either no collection exists, for example after Cleanup, or the
        /// collection is empty.
        /// </summary>
        public bool IsChild
        {
            get
            {
                return this._children == null || !this._children.Any();
            }
        }

        /// <summary>
        /// A public single-delegate field. AddChildren overwrites it on every child, so only the
        /// root's handler is left for outside code.
        /// </summary>
        public Action<OfficeHazOccRootCauseQuestionsViewModel> RootCauseAnswerChanged;

        /// <summary>
        /// Used for nodes that wrap loaded data, including every child AddChildren creates. It
        /// passes true where the other constructor forwards isStartMarkingDirty.
        /// </summary>
        public OfficeHazOccRootCauseQuestionsViewModel(OfficeHazOccQuestions entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }

        public OfficeHazOccRootCauseQuestionsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new OfficeHazOccQuestions(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs only for a brand-new entity and comes before the shared
            // initialisation.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Runs after _isChecked already holds the new state.
        /// </summary>
        private void OnIsCheckedChanged()
        {
            if(_isChecked)
            {
                // Goes through the Value setter, so the entity is marked dirty only if the stored
                // answer really differs.
                Value = 1;
            }
            else
            {
                Value = 0;
            }

            // The answer event fires after Value is updated, so handlers read the new answer.
            RaiseAnswerChanged();
        }

        private void OnInitialised()
        {
            // The children collection is created first, so it exists even when Entity is null.
            InitialiseChildren();

            if (Entity != null)
            {
                SetCauseTabValues();
            }
        }

        private void SetCauseTabValues()
        {
            //Load answer
            if (Entity.Value == 1)
            {
                // The field is written directly instead of through IsChecked, so loading neither
                // rewrites Value, marks the entity dirty nor raises an answer event.
                this._isChecked = true;
            }

            // The notification is raised whether or not the state changed, so bindings refresh
            // once after load.
            RaisePropertyChanged(() => IsChecked);
        }

        private void RaiseAnswerChanged()
        {
            // The sender is always this node; parents forward it unchanged.
            if (RootCauseAnswerChanged != null)
                RootCauseAnswerChanged(this);
        }

        private void InitialiseChildren()
        {
            if (this._children == null)
            {
                // Set is used, so a change notification for Children is raised at construction.
                this.Children = new SpecialisedObservableCollection<OfficeHazOccRootCauseQuestionsViewModel>(this.NavigationContext);
            }
        }

        /// <summary>
        /// Expects a flat list of all questions linked by ParentIadId. Each level picks out its own
        /// direct children and then recurses into each one with the same list.
        /// </summary>
        public void AddChildren(List<OfficeHazOccQuestions> items)
        {
            // A null list skips the adding step, and the recursion below passes it on unchanged.
            if (items != null && items.Any(item => item.ParentIadId == this.IadId))
            {
                // Nothing checks for children already present, so a second call with the same list
                // appends duplicates.
                foreach (var child in items.Where(item => item.ParentIadId == this.IadId))
                {
                    // Each child is built with the loaded-data constructor, so its stored answer
                    // shows as checked straight away.
                    this.Children.Add(new OfficeHazOccRootCauseQuestionsViewModel(child, this.NavigationContext));
                }
            }

            // Recursion covers every child in the collection, not only those added in this call,
            // and it still runs when items is null.
            if (this.Children != null && this.Children.Any())
            {
                // ToList takes a snapshot, so the collection is not enumerated while deeper calls
                // run.
                this.Children.ToList().ForEach(child =>
                {
                    // Each child receives the whole list and picks out its own children, so any
                    // depth is built.
                    child.AddChildren(items);
                    // The handler is assigned after the child's own subtree is built, and the
                    // assignment replaces whatever was there. For example, a leaf change goes leaf
                    // → parent forwarder → grandparent forwarder → root subscriber, and the leaf
                    // is passed each step of the way.
                    child.RootCauseAnswerChanged = RaiseRootCauseAnswerChanged;
                });
            }
        }

        /// <summary>
        /// Passes the originating child rather than this node, so the root subscriber learns which
        /// leaf answered.
        /// </summary>
        private void RaiseRootCauseAnswerChanged(OfficeHazOccRootCauseQuestionsViewModel child)
        {
            if (RootCauseAnswerChanged != null)
                RootCauseAnswerChanged(child);
        }

        public override void Cleanup()
        {
            // The handler is detached first, so no answer events are forwarded during teardown.
            this.RootCauseAnswerChanged = null;

            if (_children != null)
            {
                // The collection's own Cleanup runs before the reference is dropped; base.Cleanup
                // runs last, after this node's state is released.
                _children.Cleanup();
                _children = null;
            }

            base.Cleanup();
        }
        /// <summary>
        /// Partial hooks. Without an implementing part, calls to them do nothing. The ref parameter
        /// lets an implementation change the value before it is compared and stored.
        /// </summary>
        partial void OnIadIdChanging(ref System.String value);
        partial void OnIadIdChanged();
        partial void OnIdcIdChanging(ref System.String value);
        partial void OnIdcIdChanged();
        partial void OnDescriptionChanging(ref System.String value);
        partial void OnDescriptionChanged();
        partial void OnLongDescriptionChanging(ref System.String value);
        partial void OnLongDescriptionChanged();
        partial void OnLookupCodeChanging(ref System.String value);
        partial void OnLookupCodeChanged();
        partial void OnValueChanging(ref System.Int32? value);
        partial void OnValueChanged();
        partial void OnParentIadIdChanging(ref System.String value);
        partial void OnParentIadIdChanged();
    }


    #endregion
}
