/*
 * Wraps a PayAllowanceTemplateDetail for editing in a list of allowance rows. Each row has a
 * rounded monetary Value, a default rank chosen through a RankLookupControlViewModel, and a
 * selection flag. The setters write through to the entity using the same change check before
 * AddConditionalIsDirty, and Value is rounded first. The owner learns of selection changes through
 * IsSelectedChanged. It answers duplicate-rank checks by handling RankIdValidating, and the
 * DefaultRankId validation rule consults that handler. OnInitialised builds the lookup and
 * registers the rules, and it runs only from the constructors that supply or create an entity.
 */
using System;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.ResourceManager;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class PayAllowanceTemplateDetailViewModel : BaseEntityWrapper<PayAllowanceTemplateDetail>
    {
        #region Fields.
        /// <summary>
        /// Backing field for IsSelected. UpdateIsSelectedInternally also writes it directly,
        /// bypassing Set.
        /// </summary>
        private bool _isSelected;
        /// <summary>
        /// Created in OnInitialised, so it stays null when the parameterless constructor is used.
        /// </summary>
        private RankLookupControlViewModel _rankLookup;
        #endregion

        #region Local Properties
        public string AllowanceDetailId
        {
            get { return Entity != null ? Entity.AllowanceDetailId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AllowanceDetailId, value))
                    {
                        Entity.AllowanceDetailId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AllowanceDetailId);
                }
            }
        }

        public string AllowanceHeaderId
        {
            get { return Entity != null ? Entity.AllowanceHeaderId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AllowanceHeaderId, value))
                    {
                        Entity.AllowanceHeaderId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AllowanceHeaderId);
                }
            }
        }

        public decimal? Value
        {
            get { return Entity != null ? Entity.Value : null; }
            set
            {
                if (Entity != null)
                {
                    // Rounding happens before the comparison, so storing 10.004 over an existing
                    // 10.00 is seen as no change and does not mark the row dirty.
                    OnValueChanging(ref value);

                    if (!object.Equals(Entity.Value, value))
                    {
                        Entity.Value = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Value);
                }
            }
        }

        public string DefaultRankId
        {
            get { return Entity != null ? Entity.DefaultRankId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DefaultRankId, value))
                    {
                        Entity.DefaultRankId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DefaultRankId);
                }
            }
        }

        /// <summary>
        /// Kept alongside DefaultRankId so the lookup can be preselected and the duplicate message
        /// can name the rank without another query.
        /// </summary>
        public string DefaultRankDecription
        {
            get { return Entity != null ? Entity.DefaultRankDecription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DefaultRankDecription, value))
                    {
                        Entity.DefaultRankDecription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DefaultRankDecription);
                }
            }
        }

        public bool Active
        {
            get { return Entity != null ? Entity.Active : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Active, value))
                    {
                        Entity.Active = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Active);
                }
            }
        }

        public string Notes
        {
            get { return Entity != null ? Entity.Notes : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Notes);
                }
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // RaiseIsSelectedChanged runs only when Set returns true, so assigning the current
                // value again does not notify IsSelectedChanged subscribers.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    RaiseIsSelectedChanged();
                }
            }
        }

        /// <summary>
        /// When true, the DefaultRankId validation rule always returns null, so neither the
        /// empty-rank error nor the duplicate-rank error is reported.
        /// </summary>
        public bool SkipRankValidation { get; set; }

        public RankLookupControlViewModel RankLookup
        {
            get { return _rankLookup; }
            set { Set(() => RankLookup, ref _rankLookup, value); }
        }

        public bool IsRankValid
        {
            get
            {
                // With no subscriber the rank counts as valid. With several subscribers, invoking
                // a multicast Predicate returns only the last handler's result.
                return RankIdValidating == null ? true : RankIdValidating(this);
            }
        }
        #endregion
        #region Narive Events.
        public event EventHandler IsSelectedChanged;
        public event Predicate<PayAllowanceTemplateDetailViewModel> RankIdValidating;
        #endregion
        #region Constructors.
        public PayAllowanceTemplateDetailViewModel(PayAllowanceTemplateDetail entity, INavigationContext context)
            : this(entity, context, true) { }

        public PayAllowanceTemplateDetailViewModel(PayAllowanceTemplateDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Must run after the base constructor, because it reads DefaultRankId and
            // DefaultRankDecription from the wrapped entity and uses NavigationContext.
            OnInitialised();
        }

        public PayAllowanceTemplateDetailViewModel(INavigationContext context)
            : this(context, true) { }

        public PayAllowanceTemplateDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PayAllowanceTemplateDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public PayAllowanceTemplateDetailViewModel()
        { }

        private void OnInitialised()
        {
            // OnSelectedRankChanged is handed to the lookup as its callback, so choosing a rank
            // there writes the rank id and description back into this row.
            RankLookup = new RankLookupControlViewModel(NavigationContext, OnSelectedRankChanged);

            // Preselects the lookup with a response built from the stored id and description, so
            // an existing row shows its rank without a search. A blank id leaves the lookup empty.
            if (!string.IsNullOrWhiteSpace(DefaultRankId))
            {
                RankLookup.SelectedItem = new BaseScrollItem<EvraTo.DataServices.Shared.Contracts.Crew.SearchCrewRankResponse>(
                    new EvraTo.DataServices.Shared.Contracts.Crew.SearchCrewRankResponse()
                    {
                        RankId = DefaultRankId,
                        RankDescription = DefaultRankDecription
                    });
            }

            // Rules are registered after the lookup is set up. Both rules read the current
            // property values each time they are evaluated.
            AddPropertyValidations();
        }

        private void OnValueChanging(ref decimal? value)
        {
            if (value.HasValue)
            {
                // Math.Round with two digits uses banker's rounding by default: 12.345 becomes
                // 12.34 and 12.355 becomes 12.36.
                value = Math.Round(value.Value, 2);
            }
        }
        #endregion
        #region Events Subscription/Unsubscriptions.
        /// <summary>
        /// Sets the flag and raises PropertyChanged for IsSelected but never raises
        /// IsSelectedChanged, so a subscriber can change rows' selection without being called back.
        /// </summary>
        public void UpdateIsSelectedInternally(bool value)
        {
            _isSelected = value;
            RaisePropertyChanged(() => IsSelected);
        }

        private void RaiseIsSelectedChanged()
        {
            if (IsSelectedChanged != null)
            {
                IsSelectedChanged(this, EventArgs.Empty);
            }
        }

        private void OnSelectedRankChanged(BaseScrollItem<EvraTo.DataServices.Shared.Contracts.Crew.SearchCrewRankResponse> selectedItem)
        {
            // A cleared lookup, or an item without an entity, sets both the id and the description
            // to null, which then fails the "Rank cannot be empty." rule.
            DefaultRankId = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.RankId  : null;
            DefaultRankDecription = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.RankDescription : null;
            // Runs after both properties are updated, so any command state that depends on the
            // rank sees the new id and description together.
            RaiseCommandChanges();
        }
        #endregion
        #region Validations
        private void AddPropertyValidations()
        {
            AddPropertyValidation(() => DefaultRankId, () =>
          {
              // The empty check comes first, so a blank rank never reaches the RankIdValidating
              // handlers.
              if (!SkipRankValidation && string.IsNullOrWhiteSpace(DefaultRankId))
              {
                  return "Rank cannot be empty.";
              }
              else if (!SkipRankValidation && !string.IsNullOrWhiteSpace(DefaultRankId) && !IsRankValid)
              {
                  // Shown only when a RankIdValidating handler returns false for this row. The
                  // message uses the stored description, which can be null.
                  return string.Format("{0} rank has already been added. Cannot add duplicate.", DefaultRankDecription);
              }

              return null;
          });

            AddPropertyValidation(() => Value, () =>
             {
                 // Rejects null, zero and negative values.
                 if (Value == null || Value <= 0)
                 {
                     return "Value should be greater than zero.";
                 }

                 return null;
             });
        }
        #endregion

        #region Methods
        #region Cleanup
        /// <summary>
        /// Cleanup events and call base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (RankIdValidating != null)
            {
                // Each delegate in the invocation list is removed one by one, so no handler keeps
                // a reference to this row after cleanup.
                foreach (var del in RankIdValidating.GetInvocationList())
                {
                    RankIdValidating -= (Predicate<PayAllowanceTemplateDetailViewModel>)del;
                }

                RankIdValidating = null;
            }

            // Called last, after the event handlers are detached.
            base.Cleanup();
        }
        #endregion
        #endregion
    }
}
