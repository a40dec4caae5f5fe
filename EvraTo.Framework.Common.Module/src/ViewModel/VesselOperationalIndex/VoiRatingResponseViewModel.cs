/*
 * Wraps a VoiRatingResponse entity for binding. Each entity-backed property reads through to the
 * entity and, on set, runs a Changing hook that may rewrite the value. It writes and marks dirty
 * only on a real change, then always raises PropertyChanged. IsSelected is view-model-only state
 * that reports the VrmId to the OnSelected callback when its setter changes it. SetIsSelected
 * changes the same state without that callback. Only the constructor that creates a fresh entity
 * runs OnCreated and OnInitialised.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.VesselOperationalIndex;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselOperationalIndex
{
    public partial class VoiRatingResponseViewModel : BaseEntityWrapper<VoiRatingResponse>
    {
        /// <summary>
        /// Wraps an existing entity. Unlike the fresh-entity constructor, it does not call
        /// OnCreated or OnInitialised.
        /// </summary>
        public VoiRatingResponseViewModel(VoiRatingResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public VoiRatingResponseViewModel(VoiRatingResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Receives the current VrmId each time the IsSelected setter reports a change, on both
        /// selection and deselection. A null value means nobody is notified.
        /// </summary>
        public Action<string> OnSelected;

        public string VrmId
        {
            // Yields null while no entity is wrapped.
            get => Entity?.VrmId;
            set
            {
                // With no entity wrapped, the assignment is dropped and no PropertyChanged is
                // raised.
                if (Entity != null)
                {
                    // The hook runs before the comparison, so a value it rewrites is what gets
                    // compared and stored.
                    OnVrmIdChanging(ref value);
                    if (!Equals(Entity.VrmId, value))
                    {
                        Entity.VrmId = value;
                        AddConditionalIsDirty();
                        OnVrmIdChanged();
                    }
                    // Raised even when the value was equal, so bindings re-read the property after
                    // a hook rewrote the input.
                    RaisePropertyChanged(() => VrmId);
                }
            }
        }

        public int RatingValue
        {
            // Without an entity this reads as 0, which can't be told apart from a stored rating of
            // 0.
            get => Entity?.RatingValue ?? 0;
            set
            {
                if (Entity != null)
                {
                    OnRatingValueChanging(ref value);
                    // Equals compares the boxed ints by value, so assigning the current rating
                    // neither marks dirty nor runs OnRatingValueChanged.
                    if (!Equals(Entity.RatingValue, value))
                    {
                        Entity.RatingValue = value;
                        AddConditionalIsDirty();
                        OnRatingValueChanged();
                    }
                    RaisePropertyChanged(() => RatingValue);
                }
            }
        }

        public string RatingColor
        {
            get => Entity?.RatingColor;
            set
            {
                if (Entity != null)
                {
                    OnRatingColorChanging(ref value);
                    if (!Equals(Entity.RatingColor, value))
                    {
                        Entity.RatingColor = value;
                        AddConditionalIsDirty();
                        OnRatingColorChanged();
                    }
                    RaisePropertyChanged(() => RatingColor);
                }
            }
        }

        public string Impact
        {
            get => Entity?.Impact;
            set
            {
                if (Entity != null)
                {
                    OnImpactChanging(ref value);
                    if (!Equals(Entity.Impact, value))
                    {
                        Entity.Impact = value;
                        AddConditionalIsDirty();
                        OnImpactChanged();
                    }
                    RaisePropertyChanged(() => Impact);
                }
            }
        }

        public string Meaning
        {
            get => Entity?.Meaning;
            set
            {
                if (Entity != null)
                {
                    OnMeaningChanging(ref value);
                    if (!Equals(Entity.Meaning, value))
                    {
                        Entity.Meaning = value;
                        AddConditionalIsDirty();
                        OnMeaningChanged();
                    }
                    RaisePropertyChanged(() => Meaning);
                }
            }
        }

        public string Example
        {
            get => Entity?.Example;
            set
            {
                if (Entity != null)
                {
                    OnExampleChanging(ref value);
                    if (!Equals(Entity.Example, value))
                    {
                        Entity.Example = value;
                        AddConditionalIsDirty();
                        OnExampleChanged();
                    }
                    RaisePropertyChanged(() => Example);
                }
            }
        }

        public string Icon
        {
            get => Entity?.Icon;
            set
            {
                if (Entity != null)
                {
                    OnIconChanging(ref value);
                    if (!Equals(Entity.Icon, value))
                    {
                        Entity.Icon = value;
                        AddConditionalIsDirty();
                        OnIconChanged();
                    }
                    RaisePropertyChanged(() => Icon);
                }
            }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // The callback runs only when Set reports a change. Reassigning the current
                // selection state therefore does not notify again.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    if (OnSelected != null)
                    {
                        // VrmId is null here if no entity is wrapped.
                        OnSelected(VrmId);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a fresh VoiRatingResponse, flagged as new, then runs the creation and
        /// initialisation hooks in that order.
        /// </summary>
        public VoiRatingResponseViewModel(
            INavigationContext context,
            bool isStartMarkingDirty)
            : base(new VoiRatingResponse(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Updates selection without invoking OnSelected. An OnSelected handler can therefore
        /// change other items' selection this way without re-entering itself.
        /// </summary>
        public void SetIsSelected(bool isSelected)
        {
            // PropertyChanged is raised even if the flag already had this value.
            _isSelected = isSelected;
            RaisePropertyChanged(() => IsSelected);
        }
        /// <summary>
        /// A partial method with no implementing declaration has its calls removed, so these hooks
        /// do nothing unless another part of the class supplies them. The Changing hooks take the
        /// value by ref so they can replace it before it is compared.
        /// </summary>
        partial void OnVrmIdChanging(ref string value);
        partial void OnVrmIdChanged();
        partial void OnRatingValueChanging(ref int value);
        partial void OnRatingValueChanged();
        partial void OnRatingColorChanging(ref string value);
        partial void OnRatingColorChanged();
        partial void OnImpactChanging(ref string value);
        partial void OnImpactChanged();
        partial void OnMeaningChanging(ref string value);
        partial void OnMeaningChanged();
        partial void OnExampleChanging(ref string value);
        partial void OnExampleChanged();
        partial void OnIconChanging(ref string value);
        partial void OnIconChanged();
    }
}
