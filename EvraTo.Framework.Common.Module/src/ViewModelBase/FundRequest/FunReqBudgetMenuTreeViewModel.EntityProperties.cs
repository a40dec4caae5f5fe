/*
 * Wraps a FundRequestBudgetMenuItem as a node of a tree view. Children holds nested nodes, while
 * HasChildren and Level read from and write to the wrapped entity. Selection, visibility, checkbox
 * visibility and expansion live only in this view model. The entity-backed setters call
 * AddConditionalIsDirty only when the value actually changes, but they still raise a change
 * notification whenever an entity exists.
 */
using System;
using System.Linq;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
   public partial class FunReqBudgetMenuTreeViewModel : BaseEntityWrapper<FundRequestBudgetMenuItem>
    {

        #region Properties
        public SpecialisedObservableCollection<FunReqBudgetMenuTreeViewModel> Children
        {
            get => _children;
            set
            {
                Set(() => Children, ref _children, value);
            }
        }


        public bool HasChildren
        {
            // With no entity, HasChildren reads as false, and the setter does nothing at all, not
            // even raise a notification.
            get { return Entity != null ? Entity.HasChildren : false; }
            set
            {
                if (Entity != null)
                {
                    // Assigning the same value skips AddConditionalIsDirty, so it does not count
                    // as an edit, although the notification below still fires.
                    if (!object.Equals(Entity.HasChildren, value))
                    {
                        Entity.HasChildren = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HasChildren);
                }
            }
        }

        public int Level
        {
            get
            {
                // With no entity, Level reads as 0; for example, a view model whose Entity is null
                // reports level 0 and ignores writes.
                return Entity != null ? Entity.Level : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Level, value))
                    {
                        Entity.Level = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Level);
                }
            }
        }
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // The field is updated before MyAction runs, so the callback sees the new
                // IsSelected value through this. It runs on every set, even when the value is
                // unchanged.
                _isSelected = value;
                if (MyAction != null)
                {
                    MyAction(this);
                }
                RaisePropertyChanged(() => IsSelected);

            }
        }

        bool _isVisible = true;
        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                // Unlike IsCheckBoxVisible, which goes through Set, this setter notifies even when
                // the value is unchanged.
                _isVisible = value;
                RaisePropertyChanged(() => IsVisible);
            }
        }

        bool _isCheckBoxVisible = true;
        public bool IsCheckBoxVisible
        {
            get => _isCheckBoxVisible;
            set
            {
                Set(() => IsCheckBoxVisible, ref _isCheckBoxVisible, value);
            }
        }

        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                _isExpanded = value;
                RaisePropertyChanged(() => IsExpanded);
            }
        }

        #endregion



        #region Constructors
        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public FunReqBudgetMenuTreeViewModel(FundRequestBudgetMenuItem entity, INavigationContext context)
            : this(entity, context, true)
        { }
        public FunReqBudgetMenuTreeViewModel(FundRequestBudgetMenuItem entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        public FunReqBudgetMenuTreeViewModel(INavigationContext context)
            : this(context, true)
        { }
        /// <summary>
        /// Creates a fresh FundRequestBudgetMenuItem and passes true as the third base argument,
        /// whereas the entity-taking constructor passes false.
        /// </summary>
        public FunReqBudgetMenuTreeViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new FundRequestBudgetMenuItem(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// This constructor does not call OnInitialised, unlike the other constructors.
        /// </summary>
        public FunReqBudgetMenuTreeViewModel()
        {

        }

        #endregion
        #region Methods
        #endregion
    }

}
