/*
 * Wraps a HazOccQuestions entity as a node in a tree. Children holds nested nodes of the same
 * type, IsExpanded keeps the node's open state, and IsChecked marks whether the node is chosen.
 * The six string properties write straight through to the entity, with the same null guard, change
 * check and notification as the flat question item. The constructors that take a context end in
 * OnInitialised, and the two that take only a context first build a new entity and call OnCreated.
 * The parameterless constructor runs neither.
 */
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
    public partial class HazOccRootCauseQuestionsViewModel : BaseEntityWrapper<HazOccQuestions>
    {
        /// <summary>
        /// View state only: it is kept in a field and never reaches the entity.
        /// </summary>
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
        /// <summary>
        /// Assigning a new collection goes through Set. Nodes added to or removed from the current
        /// collection never pass through this setter.
        /// </summary>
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
        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                // OnIsCheckedChanged runs only when Set returns true, so assigning the same state
                // again skips it.
                if (Set(() => IsChecked, ref _isChecked, value))
                {
                    OnIsCheckedChanged();
                }
            }
        }

        public HazOccRootCauseQuestionsViewModel(HazOccQuestions entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an entity that already exists and calls OnInitialised without OnCreated.
        /// </summary>
        public HazOccRootCauseQuestionsViewModel(HazOccQuestions entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public HazOccRootCauseQuestionsViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Builds a fresh HazOccQuestions and passes true as the third base argument, where the
        /// wrapping constructors pass false. OnCreated then runs ahead of OnInitialised.
        /// </summary>
        public HazOccRootCauseQuestionsViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Contracts.Custom.HazardousOccurrences.HazOccQuestions(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Runs neither OnCreated nor OnInitialised.
        /// </summary>
        public HazOccRootCauseQuestionsViewModel()
        {
        }

        /// <summary>
        /// Empty hook, called only from the constructor that builds a new entity.
        /// </summary>
        private void OnCreated()
        {
        }

        /// <summary>
        /// Each Changing hook takes the value by ref, so it could replace it before the comparison.
        /// Every one here is empty and leaves the value as given.
        /// </summary>
        private void OnParentIadIdChanging(ref string value)
        {
        }

        /// <summary>
        /// Each Changed hook runs only after a different value has been stored on the entity and
        /// AddConditionalIsDirty has been called.
        /// </summary>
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
        /// Reads through to the entity and returns null when none is held.
        /// </summary>
        public string IadId
        {
            get
            {
                return Entity != null ? Entity.IadId : null;
            }
            set
            {
                // With no entity the assignment is ignored, and no notification is raised.
                if (Entity != null)
                {
                    OnIadIdChanging(ref value);

                    // object.Equals treats two nulls as equal, so writing null over null is not
                    // counted as a change.
                    if (!object.Equals(Entity.IadId, value))
                    {
                        Entity.IadId = value;
                        AddConditionalIsDirty();
                        OnIadIdChanged();
                    }

                    // Raised even for an unchanged value, so bindings refresh after every
                    // assignment.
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

                    // Only a different value is written, so setting the same text leaves the dirty
                    // state alone.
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

                    // OnLookupCodeChanged is empty, so a new code is stored without running
                    // OnInitialised again.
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
                        // The setter only stores the id. It does not move the node between
                        // Children collections or touch IsExpanded or IsChecked.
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
