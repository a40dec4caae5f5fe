using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class HazOccRootCauseQuestionsViewModel : BaseEntityWrapper<HazOccQuestions>
    {
        public System.Action<HazOccRootCauseQuestionsViewModel> RootCauseAnswerChanged;

        private bool _isExpanded;
        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set
            {
                Set(() => IsExpanded, ref _isExpanded, value);
            }
        }

        private SpecialisedObservableCollection<HazOccRootCauseQuestionsViewModel> _children;
        public SpecialisedObservableCollection<HazOccRootCauseQuestionsViewModel> Children
        {
            get
            {
                return _children;
            }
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
                if (Set(() => IsChecked, ref _isChecked, value))
                {
                    OnIsCheckedChanged();
                }
            }
        }

        /// <summary>
        /// True for a leaf: a node with no children, including one whose Children were released by
        /// Cleanup.
        /// </summary>
        public bool IsChild
        {
            get
            {
                return ((_children == null) || !_children.Any());
            }
            
        }

        public HazOccRootCauseQuestionsViewModel(HazOccQuestions entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public HazOccRootCauseQuestionsViewModel(HazOccQuestions entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public HazOccRootCauseQuestionsViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
        {
        }

        public HazOccRootCauseQuestionsViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Contracts.Custom.HazardousOccurrences.HazOccQuestions(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        public HazOccRootCauseQuestionsViewModel()
        {
        }

        /// <summary>
        /// Checking a node writes only its own value (1 or 0). Its parent and children are not
        /// changed.
        /// </summary>
        private void OnIsCheckedChanged()
        {
            if(_isChecked)
            {
                Value = 1;
            }
            else
            {
                Value = 0;
            }
            RaiseAnswerChanged();
        }

        private void OnCreated()
        {
        }

        private void OnInitialised()
        {
            // Children is created before the Entity check, so AddChildren has a collection to add
            // to. The parameterless constructor skips this and leaves Children null.
            InitialiseChildren();
            if (Entity != null)
            {
                SetCauseTabValues();
            }
        }

        /// <summary>
        /// Only a stored 1 shows as checked. The field is set directly, so loading neither marks
        /// the record as changed nor raises RootCauseAnswerChanged.
        /// </summary>
        private void SetCauseTabValues()
        {
            if (Entity.Value == 1)
            {
                _isChecked = true;
            }

            RaisePropertyChanged(() => IsChecked);
        }

        private void RaiseAnswerChanged()
        {
            if (RootCauseAnswerChanged != null)
            {
                RootCauseAnswerChanged(this);
            }
            
        }

        private void InitialiseChildren()
        {
            if (_children == null)
            {
                Children = new SpecialisedObservableCollection<HazOccRootCauseQuestionsViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Builds the tree from a flat list. Records whose ParentIadId equals this node's IadId
        /// become direct children. Each child is then given the subset of records that name it as
        /// parent. Each call appends: children already present are kept, and matching records are
        /// added again.
        /// </summary>
        public void AddChildren(List<HazOccQuestions> items)
        {
            if (items != null && items.Any(item => item.ParentIadId == this.IadId))
            {
                foreach (var child in items.Where(item => item.ParentIadId == this.IadId))
                {
                    Children.Add(new HazOccRootCauseQuestionsViewModel(child, base.NavigationContext));
                }
            }

            if (Children != null && Children.Any())
            {
                Children.ToList().ForEach(child =>
                {
                    child.AddChildren(items.Where(item => item.ParentIadId == child.IadId).ToList());
                    // Each child forwards its own notifications to this node's listener, passing
                    // the original child. A listener set on the root therefore hears changes from
                    // any depth, with the node that changed. The root listener is read when the
                    // event is raised, so it may be assigned after the tree is built. This
                    // assignment replaces any listener the child already had.
                    child.RootCauseAnswerChanged = RaiseRootCauseAnswerChanged;
                });
            }
        }

        private void RaiseRootCauseAnswerChanged(HazOccRootCauseQuestionsViewModel child)
        {
            if (RootCauseAnswerChanged != null)
            {
                RootCauseAnswerChanged(child);
            }
        }

        private void OnParentIadIdChanging(ref string value)
        {
        }

        private void OnParentIadIdChanged()
        {
        }

        private void OnValueChanging(ref System.Nullable<int> value)
        {
        }

        private void OnValueChanged()
        {
        }

        private void OnLookupCodeChanging(ref string value)
        {
        }

        private void OnLookupCodeChanged()
        {
        }

        private void OnLongDescriptionChanging(ref string value)
        {
        }

        private void OnLongDescriptionChanged()
        {
        }

        private void OnDescriptionChanging(ref string value)
        {
        }

        private void OnDescriptionChanged()
        {
        }

        private void OnIdcIdChanging(ref string value)
        {
        }

        private void OnIdcIdChanged()
        {
        }

        private void OnIadIdChanging(ref string value)
        {
        }

        private void OnIadIdChanged()
        {
        }

        /// <summary>
        /// The listener is dropped first, so nothing is forwarded while the children are cleaned
        /// up. Afterwards Children is null and IsChild reports true.
        /// </summary>
        public override void Cleanup()
        {
            RootCauseAnswerChanged = null;
            if (_children != null)
            {
                _children.Cleanup();
                _children = null;
            }
            base.Cleanup();
        }
        
        public string IadId
        {
            get
            {
                return Entity != null ? Entity.IadId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnIadIdChanging(ref value);

                    if (!object.Equals(Entity.IadId, value))
                    {
                        Entity.IadId = value;
                        AddConditionalIsDirty();
                        OnIadIdChanged();
                    }

                    RaisePropertyChanged(() => IadId);
                }
            }
        }

        public string IdcId
        {
            get
            {
                return Entity != null ? Entity.IdcId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnIdcIdChanging(ref value);

                    if (!object.Equals(Entity.IdcId, value))
                    {
                        Entity.IdcId = value;
                        AddConditionalIsDirty();
                        OnIdcIdChanged();
                    }

                    RaisePropertyChanged(() => IdcId);
                }
            }
        }

        public string Description
        {
            get
            {
                return Entity != null ? Entity.Description : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnDescriptionChanging(ref value);

                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                        OnDescriptionChanged();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public string LongDescription
        {
            get
            {
                return Entity != null ? Entity.LongDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnLongDescriptionChanging(ref value);

                    if (!object.Equals(Entity.LongDescription, value))
                    {
                        Entity.LongDescription = value;
                        AddConditionalIsDirty();
                        OnLongDescriptionChanged();
                    }

                    RaisePropertyChanged(() => LongDescription);
                }
            }
        }

        public string LookupCode
        {
            get
            {
                return Entity != null ? Entity.LookupCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnLookupCodeChanging(ref value);

                    if (!object.Equals(Entity.LookupCode, value))
                    {
                        Entity.LookupCode = value;
                        AddConditionalIsDirty();
                        OnLookupCodeChanged();
                    }

                    RaisePropertyChanged(() => LookupCode);
                }
            }
        }

        public System.Nullable<int> Value
        {
            get
            {
                return Entity != null ? Entity.Value : default(System.Nullable<int>);
            }
            // The changing hook may alter the value before it is compared. The record is marked as
            // changed only on a real difference, while the property change is raised on every
            // assignment. With no Entity nothing happens.
            set
            {
                if (Entity != null)
                {
                    OnValueChanging(ref value);

                    if (!object.Equals(Entity.Value, value))
                    {
                        Entity.Value = value;
                        AddConditionalIsDirty();
                        OnValueChanged();
                    }

                    RaisePropertyChanged(() => Value);
                }
            }
        }

        public string ParentIadId
        {
            get
            {
                return Entity != null ? Entity.ParentIadId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnParentIadIdChanging(ref value);

                    if (!object.Equals(Entity.ParentIadId, value))
                    {
                        Entity.ParentIadId = value;
                        AddConditionalIsDirty();
                        OnParentIadIdChanged();
                    }

                    RaisePropertyChanged(() => ParentIadId);
                }
            }
        }
    }
}
