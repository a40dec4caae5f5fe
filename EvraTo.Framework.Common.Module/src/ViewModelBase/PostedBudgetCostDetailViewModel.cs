/*
 * Wraps a PostedBudgetCostDetail row of a budget tree: template, account codes, budget, daily and
 * monthly costs, sort order and posting flag, plus a list of child rows. Year, VesselImo, CoaId
 * and AccountCodeId together form the request for the technical cost split-up of the previous
 * budget. GetSplitupDetails fetches that split-up lazily, the first time
 * TechnicalSplitUpForPreVBudget is read, and at most once per instance. Those four values must
 * therefore be set before the collection is first bound. Cleanup releases the children before the
 * base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PostedBudgetCostDetailViewModel : BaseEntityWrapper<PostedBudgetCostDetail>
    {
        /// <summary>
        /// Year and the vessel IMO live on the wrapper, not on the entity, so changing them raises
        /// a notification but never marks the row dirty.
        /// </summary>
        private int _year;
        private string _vesselImo;
        #region Fields

        private List<PostedBudgetCostDetailViewModel> _children;

        private Boolean _hasChildren;
        private Boolean _isPrevCostSplitupVisible;
        /// <summary>
        /// Set as the first step of a load attempt and never reset, so a failed or skipped load is
        /// not retried.
        /// </summary>
        private Boolean _isPrevSplitupLoaded;

        private SpecialisedObservableCollection<Budget.TechnicalCostSplitUpViewModel> _technicalSplitUpForPreVBudget;

        #endregion Fields

        #region Properties

        public String TemplateId
        {
            get { return Entity?.TemplateId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TemplateId, value))
                    {
                        Entity.TemplateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateId);
                }
            }
        }

        public String TemplateDescription
        {
            get { return Entity?.TemplateDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TemplateDescription, value))
                    {
                        Entity.TemplateDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateDescription);
                }
            }
        }

        public String AccountCodeId
        {
            get { return Entity?.AccountCodeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountCodeId, value))
                    {
                        Entity.AccountCodeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountCodeId);
                }
            }
        }

        public String ParentAccountCodeId
        {
            get { return Entity?.ParentAccountCodeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ParentAccountCodeId, value))
                    {
                        Entity.ParentAccountCodeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentAccountCodeId);
                }
            }
        }

        public Decimal BudgetCost
        {
            get { return Entity == null ? Decimal.Zero : Entity.BudgetCost; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BudgetCost, value))
                    {
                        Entity.BudgetCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetCost);
                }
            }
        }

        public Decimal DailyCost
        {
            get { return Entity == null ? Decimal.Zero : Entity.DailyCost; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DailyCost, value))
                    {
                        Entity.DailyCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DailyCost);
                }
            }
        }

        public Decimal MonthlyCost
        {
            get { return Entity == null ? Decimal.Zero : Entity.MonthlyCost; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MonthlyCost, value))
                    {
                        Entity.MonthlyCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MonthlyCost);
                }
            }
        }

        public Int32 SortOrder
        {
            get { return Entity == null ? 0 : Entity.SortOrder; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SortOrder, value))
                    {
                        Entity.SortOrder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SortOrder);
                }
            }
        }

        public Boolean IsPosting
        {
            get { return Entity == null ? false : Entity.IsPosting; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsPosting, value))
                    {
                        Entity.IsPosting = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPosting);
                }
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Builds an empty entity and computes the previous-split-up visibility from it right away.
        /// </summary>
        public PostedBudgetCostDetailViewModel(INavigationContext context, Boolean isStartMarkingDirty)
             : base(new PostedBudgetCostDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #endregion Constructors

        #region Methods

        private void OnInitialised()
        {
            // Evaluated only here, because the IsPosting and BudgetCost setters do not recompute
            // it. Code that changes either value afterwards must set IsPrevCostSplitupVisible
            // itself. Example: IsPosting true with BudgetCost 10 gives true; a BudgetCost of 0 or
            // below gives false.
            IsPrevCostSplitupVisible = IsPosting && BudgetCost > Decimal.Zero;
        }

        #endregion Methods

        /// <summary>
        /// Nullable view onto BudgetCost for editors. Null is stored as zero, so after setting null
        /// both BudCost and BudgetCost read 0.
        /// </summary>
        public Decimal? BudCost
        {
            get
            {
                return Entity.BudgetCost;
            }
            set
            {
                if (value.HasValue)
                {
                    Entity.BudgetCost = value.Value;
                }
                else
                {
                    Entity.BudgetCost = decimal.Zero;
                }
                // Only BudCost is announced, so bindings on BudgetCost are not told of this write.
                RaisePropertyChanged(() => BudCost);
                // Marks the row dirty on every write, even when the value is unchanged, unlike the
                // setters that compare first.
                AddIsDirty();
            }
        }

        public SpecialisedObservableCollection<Budget.TechnicalCostSplitUpViewModel> TechnicalSplitUpForPreVBudget
        {
            get
            {
                // Both checks matter: the flag stops a second load once one has started, and the
                // null check skips loading when a collection was assigned from outside.
                if (_technicalSplitUpForPreVBudget == null && !_isPrevSplitupLoaded)
                {
                    // GetSplitupDetails runs synchronously up to its first await. By the time it
                    // returns, the field already holds a new, still-empty collection that fills in
                    // when the request completes.
                    GetSplitupDetails();
                }
                return _technicalSplitUpForPreVBudget;
            }
            set
            {
                Set(() => TechnicalSplitUpForPreVBudget, ref _technicalSplitUpForPreVBudget, value);
            }
        }

        private async void GetSplitupDetails()
        {
            // Set before the property is read below; otherwise that read would find the field null
            // and the flag false, and would start another load from inside this one.
            _isPrevSplitupLoaded = true;
            // On the first load the collection is still null, so the else branch creates it; the
            // clearing branch runs only when a collection already exists.
            if (TechnicalSplitUpForPreVBudget != null)
            {
                TechnicalSplitUpForPreVBudget.Cleanup();
                TechnicalSplitUpForPreVBudget.Clear();
            }
            else
            {
                TechnicalSplitUpForPreVBudget = new SpecialisedObservableCollection<Budget.TechnicalCostSplitUpViewModel>();
            }

            TechnicalCostSplitUpRequest request = new TechnicalCostSplitUpRequest()
            {
                AccId = AccountCodeId,
                DataSource = "OLD",
                Year = Year,
                ChhId = CoaId,
                VesImoNumber = VesselImo,
            };

            List<TechnicalCostSplitUp> tempSplitupList = null;
            try
            {
                AddIsBusy();
                // Any blank id, or a Year of 0 or less, skips the request. The collection then
                // stays empty, and because the loaded flag is set, it stays that way.
                if (!string.IsNullOrWhiteSpace(request.AccId) && !string.IsNullOrWhiteSpace(request.DataSource) && !string.IsNullOrWhiteSpace(request.ChhId) && !string.IsNullOrWhiteSpace(request.VesImoNumber) && request.Year > 0)
                {
                    // This is an async void method, so any exception is caught here and leaves
                    // the list empty instead of escaping to the caller's context.
                    tempSplitupList = await VMService.DataService.AccountsServiceCoreAPI.GetTechCostSplitupsByBudget(
                       request,
                       GetCurrentCancellationToken());
                }

            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
                // Any failure other than cancellation also ends with an empty collection, and the
                // error is not passed on.
                tempSplitupList = null;
            }
            finally
            {
                // Paired with AddIsBusy above, so the busy state is released on success,
                // cancellation and failure alike.
                RemoveIsBusy();
            }
            if (tempSplitupList != null && tempSplitupList.Any())
            {
                // Each returned item is wrapped in its own view model that shares this row's
                // NavigationContext.
                TechnicalSplitUpForPreVBudget.AddRange(tempSplitupList.Select((x, i) => new Budget.TechnicalCostSplitUpViewModel(x, NavigationContext)));
            }
        }

        /// <summary>
        /// Clears and drops the child list before the base cleanup runs; setting Children to null
        /// raises its notification.
        /// </summary>
        public override void Cleanup()
        {
            if (Children != null)
            {
                Children.Clear();
                Children = null;
            }

            base.Cleanup();
        }

        /// <summary>
        /// A plain list, not an observable collection, so adding or removing items sends no
        /// notification; only assigning a new list does.
        /// </summary>
        public List<PostedBudgetCostDetailViewModel> Children
        {
            get { return _children; }
            set
            {
                _children = value;
                RaisePropertyChanged(() => Children);
            }
        }

        public Boolean IsPrevCostSplitupVisible
        {
            get { return _isPrevCostSplitupVisible; }
            set
            {
                _isPrevCostSplitupVisible = value;
                RaisePropertyChanged(() => IsPrevCostSplitupVisible);
            }
        }

        public int Year
        {
            get { return _year; }
            set
            {
                _year = value;
                RaisePropertyChanged(() => Year);
            }
        }

        /// <summary>
        /// Unlike Year and VesselImo, CoaId is stored on the entity, and changing it marks the row
        /// dirty.
        /// </summary>
        public string CoaId
        {
            get { return Entity != null ? Entity.CoaId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoaId, value))
                    {
                        Entity.CoaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CoaId);
                }
            }
        }

        public string VesselImo
        {
            get { return _vesselImo; }
            set
            {
                _vesselImo = value;
                RaisePropertyChanged(() => VesselImo);
            }
        }
    }
}
