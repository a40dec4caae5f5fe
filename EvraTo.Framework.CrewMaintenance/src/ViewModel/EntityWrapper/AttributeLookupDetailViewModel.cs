/*
 * Wraps a CrewAttributeLookupDetail so one dropdown entry can be edited, selected and validated.
 * Duplicate checking is left to whoever subscribes to AttributeNameValidating:
 * IsAttributeNameValid asks that predicate, and the description rule turns a false answer into a
 * duplicate message. Selection changes made through IsSelected raise IsSelectedChanged.
 * UpdateIsSelectedInternally changes the same field with only the property notification. Cleanup
 * detaches every subscriber of both events before the base cleanup runs.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Crew;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper
{
    public class AttributeLookupDetailViewModel : BaseEntityWrapper<CrewAttributeLookupDetail>
    {
        public event EventHandler IsSelectedChanged;

        public event Predicate<AttributeLookupDetailViewModel> AttributeNameValidating;

        /// <summary>
        /// With no subscriber the name counts as valid. With several subscribers the multicast
        /// Predicate returns only the last handler's result, so earlier handlers cannot veto.
        /// </summary>
        public bool IsAttributeNameValid
        {
            get
            {
                return AttributeNameValidating != null ? AttributeNameValidating(this) : true;
            }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // IsSelectedChanged fires only when Set returns true.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    RaiseIsSelectedChanged();
                }
            }
        }

        private void CreateValidation()
        {
            AddPropertyValidation(() => AttributeLookupDesc, () =>
            {

                // The blank check comes first, so an empty description reports blank rather than a
                // duplicate, and the predicate is not asked at all.
                if (string.IsNullOrWhiteSpace(AttributeLookupDesc))
                {
                    return "Attribute dropdown description cannot be blank";
                }
                else if (!string.IsNullOrWhiteSpace(AttributeLookupDesc) && !IsAttributeNameValid)
                {
                    // For example, a description "Rank" that the predicate rejects gives "Rank
                    // Already exists, cannot be duplicate"; a valid description falls through to
                    // null.
                    return $"{AttributeLookupDesc} Already exists, cannot be duplicate";
                }
                else
                    return null;

            });
        }
        private void RaiseIsSelectedChanged()
        {
            if (IsSelectedChanged != null)
            {
                IsSelectedChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Sets the backing field directly and raises only the property notification, so the view
        /// updates while IsSelectedChanged handlers are not run.
        /// </summary>
        public void UpdateIsSelectedInternally(bool value)
        {
            _isSelected = value;
            RaisePropertyChanged(() => IsSelected);
        }


        public override void Cleanup()
        {

            // Each handler is removed one by one from the invocation list and the field is then
            // nulled, so this wrapper no longer references any subscriber.
            if (IsSelectedChanged != null)
            {
                foreach (EventHandler d in IsSelectedChanged.GetInvocationList())
                {
                    IsSelectedChanged -= d;
                }

                IsSelectedChanged = null;
            }

            if (AttributeNameValidating != null)
            {
                foreach (Predicate<AttributeLookupDetailViewModel> d in AttributeNameValidating.GetInvocationList())
                {
                    AttributeNameValidating -= d;
                }

                AttributeNameValidating = null;
            }

            // base.Cleanup runs last, after both events have been cleared.
            base.Cleanup();
        }
        /// <summary>
        /// Same setter pattern as the other properties. With no Entity it is a no-op. An equal
        /// value only notifies. A changed value is stored, then AddConditionalIsDirty is called,
        /// then the notification is raised.
        /// </summary>
        public string AttributeLookupId
        {

            get
            {
                return Entity?.AttributeLookupId;
            }
            set
            {
                if (Entity != null)
                {

                    if (!object.Equals(Entity.AttributeLookupId, value))
                    {
                        Entity.AttributeLookupId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttributeLookupId);
                }

            }
        }


        public string AttributeLookupDesc
        {

            get
            {
                return Entity?.AttributeLookupDesc;
            }
            set
            {
                if (Entity != null)
                {

                    if (!object.Equals(Entity.AttributeLookupDesc, value))
                    {
                        Entity.AttributeLookupDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttributeLookupDesc);
                }

            }
        }


        public bool IsCancelled
        {

            get
            {
                // With no Entity the flag reads as false.
                return Entity?.IsCancelled ?? default(bool);
            }
            set
            {
                if (Entity != null)
                {

                    if (!Entity.IsCancelled.Equals(value))
                    {
                        Entity.IsCancelled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCancelled);
                }

            }
        }




        public AttributeLookupDetailViewModel(CrewAttributeLookupDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public AttributeLookupDetailViewModel(CrewAttributeLookupDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public AttributeLookupDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// New-item constructor: it builds an empty CrewAttributeLookupDetail and passes true as
        /// the base's third argument, where the existing-entity constructors pass false.
        /// </summary>
        public AttributeLookupDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewAttributeLookupDetail(), context, true, isStartMarkingDirty, true) // To use when creating a new item
        {
            OnInitialised();
        }

        /// <summary>
        /// No OnInitialised call here, so the description rule is never registered.
        /// </summary>
        public AttributeLookupDetailViewModel()
        {
        } // To use at DESIGN-TIME and not at run-time

        private void OnInitialised()
        {
            CreateValidation();
        }
    }
}
