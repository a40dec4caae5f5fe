/*
 * Exposes a budget template hierarchy entity to data binding as a tree of view models, one per
 * node. Each bound property reads from the wrapped Entity and, on set, follows one pattern: do
 * nothing when there is no entity, compare with object.Equals, write and call
 * AddConditionalIsDirty only on a real change, then raise PropertyChanged. Changing
 * IsTemplateIncluded also broadcasts an EntityChangedMessage on the default messenger so other
 * listeners can react. The constructor taking only a navigation context builds the child
 * collection from the entity's child list, and Cleanup tears that collection down before the base
 * cleanup runs.
 */
using System;
using System.Linq;

using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Messaging;
using GalaSoft.MvvmLight.Messaging;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class BudgetTemplateHierarchyViewModel : BaseEntityWrapper<BudgetTemplateHierarchy>
    {
        /// <summary>
        /// Backing store for ChildBudgetTemplateHierarchy; it stays null until OnInitialised finds
        /// a child list on the entity, and Cleanup sets it back to null.
        /// </summary>
        private SpecialisedObservableCollection<BudgetTemplateHierarchyViewModel> _childBudgetTemplateHierarchy;        

        /// <summary>
        /// This is to clean up the resource captured in BudgetTemplateHierarchyViewModel
        /// </summary>
        public override void Cleanup()
        {            
            //As the Cleanup the property changed for the child ViewModle, which will be regenrated 
            //on the refresh.           
            if (ChildBudgetTemplateHierarchy != null)
            {
                //Clean up the child Collections.   
                ChildBudgetTemplateHierarchy.CleanupItems();

                //We Raise the Cleanup for the Child View Model Here.
                ChildBudgetTemplateHierarchy.Clear();
                // Cleanup runs on the collection itself only after its items were cleaned and
                // removed, so the emptied collection is released last.
                ChildBudgetTemplateHierarchy.Cleanup();
                // Assigning through the property rather than the field raises PropertyChanged, so
                // bound views drop the old collection; a second Cleanup call then skips this block
                // because the null check fails.
                ChildBudgetTemplateHierarchy = null;
            }
            //Clean up the base.
            base.Cleanup();

        }

        /// <summary>
        /// Like every entity-backed property below, it reads and writes straight through to Entity,
        /// so the view model keeps no copy of the value.
        /// </summary>
        public string TemplateId
        {
            // Returns null rather than throwing when no entity is wrapped.
            get { return Entity?.TemplateId; }
            set
            {
                // With no entity the set is ignored entirely: nothing is stored, marked dirty or
                // announced.
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by value, so
                    // setting the same text again does not mark the wrapper dirty.
                    if (!object.Equals(Entity.TemplateId, value))
                    {
                        Entity.TemplateId = value;
                        // Called only on a real change, and only after the entity already holds
                        // the new value.
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bindings are refreshed on every
                    // set while an entity is present.
                    RaisePropertyChanged(() => TemplateId);
                }
            }
        }

        public string TemplateDescription
        {
            get { return Entity?.TemplateDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TemplateDescription, value))
                    {
                        Entity.TemplateDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateDescription);
                }
            }
        }

        public string ParentTemplateId
        {
            get { return Entity?.ParentTemplateId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentTemplateId, value))
                    {
                        Entity.ParentTemplateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentTemplateId);
                }
            }
        }

        public string ViewId
        {
            get { return Entity?.ViewId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ViewId, value))
                    {
                        Entity.ViewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ViewId);
                }
            }
        }

        public string AccountCode
        {
            get { return Entity?.AccountCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountCode);
                }
            }
        }

        public bool IsPosting
        {
            // Non-nullable flags fall back to false when no entity is wrapped, so a binding sees
            // false rather than null.
            get { return Entity?.IsPosting ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsPosting, value))
                    {
                        Entity.IsPosting = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPosting);
                }
            }
        }

        public decimal SequenceNumber
        {
            // Falls back to 0 with no entity, which a view cannot tell apart from a real sequence
            // number of 0.
            get { return Entity?.SequenceNumber ?? 0; }
            set
            {
                if (Entity != null)
                {
                    // Both sides are boxed decimals and decimal equality compares numeric value,
                    // so changing 1.0 to 1.00 counts as unchanged and does not mark dirty.
                    if (!object.Equals(Entity.SequenceNumber, value))
                    {
                        Entity.SequenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SequenceNumber);
                }
            }
        }

        public bool IsTemplateIncluded
        {
            get { return Entity?.IsTemplateIncluded ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsTemplateIncluded, value))
                    {
                        Entity.IsTemplateIncluded = value;
                        AddConditionalIsDirty();
                        // Sent only on a real change and after the entity and dirty state are
                        // updated, so listeners reading IsTemplateIncluded see the new value;
                        // PropertyChanged for this property follows the message.
                        OnIsTemplateIncludedChanged();
                    }
                    RaisePropertyChanged(() => IsTemplateIncluded);
                }
            }
        }

        public bool IsSplitUp
        {
            get { return Entity?.IsSplitUp ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsSplitUp, value))
                    {
                        Entity.IsSplitUp = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSplitUp);
                }
            }
        }

        public int? CTDSequenceNumber
        {
            // Unlike the flags, nullable members pass null through when no entity is wrapped
            // instead of substituting a default.
            get { return Entity?.CTDSequenceNumber; }
            set
            {
                if (Entity != null)
                {
                    // A boxed nullable int is either null or a boxed int, so null to null counts
                    // as unchanged while null to 0 is a change that marks dirty.
                    if (!object.Equals(Entity.CTDSequenceNumber, value))
                    {
                        Entity.CTDSequenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CTDSequenceNumber);
                }
            }
        }

        public decimal? CTSSequenceNumber
        {
            get { return Entity?.CTSSequenceNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CTSSequenceNumber, value))
                    {
                        Entity.CTSSequenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CTSSequenceNumber);
                }
            }
        }

        public bool IsSplitUpApplicableForCba
        {
            get { return Entity?.IsSplitUpApplicableForCba ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsSplitUpApplicableForCba, value))
                    {
                        Entity.IsSplitUpApplicableForCba = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSplitUpApplicableForCba);
                }
            }
        }

        public bool IsExistInBudgetCrewCost
        {
            get { return Entity?.IsExistInBudgetCrewCost ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsExistInBudgetCrewCost, value))
                    {
                        Entity.IsExistInBudgetCrewCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsExistInBudgetCrewCost);
                }
            }
        }

        public bool IsExistInBudgetOtherCrewCost
        {
            get { return Entity?.IsExistInBudgetOtherCrewCost ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsExistInBudgetOtherCrewCost, value))
                    {
                        Entity.IsExistInBudgetOtherCrewCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsExistInBudgetOtherCrewCost);
                }
            }
        }

        public bool IsNationalityApplicable
        {
            get { return Entity?.IsNationalityApplicable ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsNationalityApplicable, value))
                    {
                        Entity.IsNationalityApplicable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsNationalityApplicable);
                }
            }
        }

        public CostSplitupCode? CtsCode
        {
            get { return Entity?.CtsCode; }
            set
            {
                if (Entity != null)
                {
                    // For the nullable enum codes equality is by underlying value; clearing an
                    // already empty code only raises PropertyChanged.
                    if (!object.Equals(Entity.CtsCode, value))
                    {
                        Entity.CtsCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CtsCode);
                }
            }
        }

        public CtsGroupingShortCode? CtsGroupShortCode
        {
            get { return Entity?.CtsGroupShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CtsGroupShortCode, value))
                    {
                        Entity.CtsGroupShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CtsGroupShortCode);
                }
            }
        }

        public string MasterAccCode
        {
            get { return Entity?.MasterAccCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MasterAccCode, value))
                    {
                        Entity.MasterAccCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MasterAccCode);
                }
            }
        }

        public string MasterAccDescription
        {
            get { return Entity?.MasterAccDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MasterAccDescription, value))
                    {
                        Entity.MasterAccDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MasterAccDescription);
                }
            }
        }

        /// <summary>
        /// Wraps a freshly created BudgetTemplateHierarchy and then builds children; its third base
        /// argument is true where the entity-wrapping constructor passes false.
        /// </summary>
        public BudgetTemplateHierarchyViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new BudgetTemplateHierarchy(), context, true, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has received the new entity and the context, both of
            // which OnInitialised reads.
            OnInitialised();
        }

        /// <summary>
        /// OnInitialised
        /// </summary>
        private void OnInitialised()
        {
            // If the entity has no child list, ChildBudgetTemplateHierarchy stays null rather than
            // becoming an empty collection; an empty list yields an empty collection.
            if(Entity != null && Entity.ChildBudgetTemplateHierarchy != null)
            {
                ChildBudgetTemplateHierarchy = new SpecialisedObservableCollection<BudgetTemplateHierarchyViewModel>();
                // Each child entity is wrapped with the three-argument constructor, which does not
                // call OnInitialised, so the child view models built here get no
                // ChildBudgetTemplateHierarchy of their own; each is given true for
                // isStartMarkingDirty whatever this instance was given.
                ChildBudgetTemplateHierarchy.AddRange(Entity.ChildBudgetTemplateHierarchy.Select(x => new BudgetTemplateHierarchyViewModel(x, NavigationContext, true)));                
            }
        }

        private void OnIsTemplateIncludedChanged()
        {
            // The message carries this view model, ChangeTypes.Updated and the navigation context
            // ID, using an empty string when there is no context.
            Messenger.Default.Send<EntityChangedMessage<BudgetTemplateHierarchyViewModel>>(new EntityChangedMessage<BudgetTemplateHierarchyViewModel>(this, ChangeTypes.Updated, NavigationContext?.ID ?? string.Empty));
        }        

        public SpecialisedObservableCollection<BudgetTemplateHierarchyViewModel> ChildBudgetTemplateHierarchy
        {
            get { return _childBudgetTemplateHierarchy; }
            set
            {
                // No equality check here: every assignment, including the null set in Cleanup,
                // raises PropertyChanged.
                _childBudgetTemplateHierarchy = value;
                RaisePropertyChanged(() => ChildBudgetTemplateHierarchy);
            }
        }

        /// <summary>
        /// Wraps an existing entity without building a child collection, so
        /// ChildBudgetTemplateHierarchy stays null unless assigned later.
        /// </summary>
        public BudgetTemplateHierarchyViewModel(BudgetTemplateHierarchy entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
    }
}
