using System;
using System.Linq;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
   /// <summary>
   /// One node of the budget menu tree. Child nodes are built from the entity once, at
   /// construction, and later changes to the entity's children are not mirrored. With no entity,
   /// string getters return an empty string, Level returns 0 and HasChildren returns false.
   /// </summary>
   public class FunReqBudgetMenuTreeViewModel : BaseEntityWrapper<FundRequestBudgetMenuItem>
    {
        #region Properties
        //ViewModel Properties
        SpecialisedObservableCollection<FunReqBudgetMenuTreeViewModel> _children;
        /// <summary>
        /// Replaced, not cleared, each time OnInitialised runs. The parameterless constructor never
        /// sets it, so it stays null there.
        /// </summary>
        public SpecialisedObservableCollection<FunReqBudgetMenuTreeViewModel> Children
        {
            get => _children;
            set
            {
                Set(() => Children, ref _children, value);
            }
        }

        public string Identifier
        {
            get
            {return Entity != null ? Entity.Identifier : string.Empty; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Identifier, value))
                    {
                        Entity.Identifier = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Identifier);
                }
            }
        }

        public string Description
        {
            get
            { return Entity != null ? Entity.Description : string.Empty; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public string DisplayText
        {
            get
            { return Entity != null ? Entity.DisplayText : string.Empty; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DisplayText, value))
                    {
                        Entity.DisplayText = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DisplayText);
                }
            }
        }


        public bool HasChildren
        {
            get { return Entity != null ? Entity.HasChildren : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasChildren, value))
                    {
                        Entity.HasChildren = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HasChildren);
                }
            }
        }
        public string ParentId
        {
            get
            {
                return Entity != null ? Entity.ParentId : string.Empty;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentId, value))
                    {
                        Entity.ParentId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ParentId);
                }
            }
        }
        public string AccountId
        {
            get
            {
                return Entity != null ? Entity.AccountId : string.Empty;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountId, value))
                    {
                        Entity.AccountId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountId);
                }
            }
        }

        public int Level
        {
            get
            {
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

        /// <summary>
        /// Invoked on every IsSelected assignment, even when the value is unchanged, and before the
        /// IsSelected notification is raised.
        /// </summary>
        public Action<FunReqBudgetMenuTreeViewModel> MyAction;

        bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // Assigned directly, not through Set, so the callback and the notification run
                // even when the value is unchanged.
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
                // Notification is raised on every assignment, changed or not. IsExpanded behaves
                // the same way.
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

        bool _isExpanded;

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
        public FunReqBudgetMenuTreeViewModel(FundRequestBudgetMenuItem entity, INavigationContext context)
            : this(entity, context, true)
        { }
        /// <summary>
        /// The entity must not be null, because OnInitialised reads its Children.
        /// </summary>
        public FunReqBudgetMenuTreeViewModel(FundRequestBudgetMenuItem entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        public FunReqBudgetMenuTreeViewModel(INavigationContext context)
            : this(context, true)
        { }
        public FunReqBudgetMenuTreeViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new FundRequestBudgetMenuItem(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }

        public FunReqBudgetMenuTreeViewModel()
        {

        }
        #endregion
        #region Methods
        /// <summary>
        /// Builds child view models recursively: each child constructor runs OnInitialised in turn,
        /// so the whole subtree is wrapped here. Children use the two-argument constructor, so they
        /// start marking dirty and share this node's NavigationContext.
        /// </summary>
        private void OnInitialised()
        {
            Children = new SpecialisedObservableCollection<FunReqBudgetMenuTreeViewModel>();
            if (base.Entity.Children != null && base.Entity.Children.Any())
            {
                // Select keeps the entity's child order. An empty or null child list leaves
                // Children empty but not null.
                Children.AddRange(base.Entity.Children.Select(x => new FunReqBudgetMenuTreeViewModel(x, NavigationContext)));
            }

        }
        #endregion
    }

}
