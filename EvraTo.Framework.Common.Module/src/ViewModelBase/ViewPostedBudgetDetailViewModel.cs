/*
 * Wraps one posted-budget detail row so a view can bind to it and edit it, with child rows of this
 * same type held in a collection so rows can nest. Each entity-backed property reads from Entity
 * and returns null, false or zero when there is none, and its setter does nothing without an
 * Entity. With an Entity, the value is written and AddConditionalIsDirty is called only when
 * object.Equals reports a difference, while PropertyChanged fires on every assignment. Cleanup
 * releases the child collection and the selection callback before the base cleanup runs.
 */
#region Usings

using Microsoft.Practices.Prism.Regions;
using CommonServiceLocator;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System;
using System.ComponentModel;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ViewPostedBudgetDetailViewModel : BaseEntityWrapper<ViewPostedBudgetDetail>
    {
        #region Fields

        /// <summary>
        /// Backing store for ChildBaseCopiedPostedBudgetDetail. Its element type is this same view
        /// model, so each child row can hold children of its own. Cleanup calls the collection's
        /// Cleanup and then drops it through the property.
        /// </summary>
        private SpecialisedObservableCollection<ViewPostedBudgetDetailViewModel> _childBaseCopiedPostedBudgetDetail;

        private decimal _budgetActualvarianceAmount;

        private decimal _actualBudgetvarianceAmount;

        /// <summary>
        /// This is a public delegate field rather than an event, so any holder can replace or clear
        /// it. Cleanup sets it to null.
        /// </summary>
        public Action<ViewPostedBudgetDetailViewModel> OnIsSelectionChanged;
        #endregion

        #region Properties

        public string TemplateID
        {
            get
            {
                // Getters fall back to a default instead of throwing on a missing Entity, so a
                // binding that reads the row before an Entity is present gets null.
                return Entity == null ? null : Entity.TemplateID;
            }
            set
            {
                // Without an Entity the incoming value is discarded and no notification is raised,
                // so nothing is stored and the getter keeps returning null.
                if (Entity != null)
                {
                    // object.Equals compares strings by content, so an equal string held in a
                    // different instance counts as no change. Null against null is also no change,
                    // but null against an empty string is a change.
                    if (!object.Equals(Entity.TemplateID, value))
                    {
                        Entity.TemplateID = value;
                        // Reached only on a real change, so assigning the value already stored
                        // leaves the dirty state as it was.
                        AddConditionalIsDirty();
                    }
                    // Raised outside the equality check, so it fires even when the value was
                    // unchanged and bound controls re-read the stored value each time.
                    RaisePropertyChanged(() => TemplateID);
                }
            }
        }

        public string Description
        {
            get
            {
                return Entity == null ? null : Entity.Description;
            }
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

        public string AccountCode
        {
            get
            {
                return Entity == null ? null : Entity.AccountCode;
            }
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

        public string BudgetAccountCode
        {
            get
            {
                return Entity == null ? null : Entity.BudgetAccountCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetAccountCode, value))
                    {
                        Entity.BudgetAccountCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetAccountCode);
                }
            }
        }

        public string MasterAccountCode
        {
            get
            {
                return Entity == null ? null : Entity.MasterAccountCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MasterAccountCode, value))
                    {
                        Entity.MasterAccountCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MasterAccountCode);
                }
            }
        }

        /// <summary>
        /// With no Entity this reads false, the same as a stored false.
        /// </summary>
        public bool IsPosting
        {
            get
            {
                return Entity == null ? false : Entity.IsPosting;
            }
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

        public int Level
        {
            get
            {
                // With no Entity this reads 0, which cannot be told apart from a stored level of
                // 0.
                return Entity == null ? 0 : Entity.Level;
            }
            set
            {
                if (Entity != null)
                {
                    // Both ints are boxed for object.Equals, which compares them by value, so
                    // setting the same level again does not mark the row dirty.
                    if (!object.Equals(Entity.Level, value))
                    {
                        Entity.Level = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Level);
                }
            }
        }

        public string ParentID
        {
            get
            {
                // Null here means either that there is no Entity or that the stored parent is
                // null; the getter does not distinguish the two.
                return Entity == null ? null : Entity.ParentID;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentID, value))
                    {
                        Entity.ParentID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentID);
                }
            }
        }

        public bool IsSplitUp
        {
            get
            {
                return Entity == null ? false : Entity.IsSplitUp;
            }
            set
            {
                // Without an Entity an assigned true is dropped and the getter keeps returning
                // false.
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

        public int TemplateSortOrder
        {
            get
            {
                // Reads 0 with no Entity, the same as a stored sort order of 0.
                return Entity == null ? 0 : Entity.TemplateSortOrder;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TemplateSortOrder, value))
                    {
                        Entity.TemplateSortOrder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateSortOrder);
                }
            }
        }


        /// <summary>
        /// The decimal amounts below read 0.00 when there is no Entity, so a missing row shows the
        /// same as a zero amount.
        /// </summary>
        public decimal BCGAmount
        {
            get
            {
                return Entity == null ? 0.00m : Entity.BCGAmount;
            }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale, so with 5.00m stored, assigning 5m counts as
                    // no change: the entity keeps 5.00m, is not marked dirty, and only the
                    // notification fires.
                    if (!object.Equals(Entity.BCGAmount, value))
                    {
                        // The value is stored with the scale it was given, so assigning 5.000m
                        // over a stored 4.00m leaves three decimal places in the entity.
                        Entity.BCGAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BCGAmount);
                }
            }
        }

        public decimal AldaVanAmount
        {
            get
            {
                return Entity == null ? 0.00m : Entity.AldaVanAmount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AldaVanAmount, value))
                    {
                        Entity.AldaVanAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AldaVanAmount);
                }
            }
        }

        /// <summary>
        /// Setting this does not change the variance fields declared above. Nothing shown here
        /// recomputes them.
        /// </summary>
        public decimal BudgetAmount
        {
            get
            {
                return Entity == null ? 0.00m : Entity.BudgetAmount;
            }
            set
            {
                if (Entity != null)
                {
                    // Same scale rule as BCGAmount: 100.0m replacing a stored 100.00m is no change
                    // and does not mark the row dirty.
                    if (!object.Equals(Entity.BudgetAmount, value))
                    {
                        Entity.BudgetAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetAmount);
                }
            }
        }

        /// <summary>
        /// As with BudgetAmount, a change here does not update either variance field here.
        /// </summary>
        public decimal ActualAmount
        {
            get
            {
                return Entity == null ? 0.00m : Entity.ActualAmount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActualAmount, value))
                    {
                        Entity.ActualAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActualAmount);
                }
            }
        }

        public string NodeType
        {
            get
            {
                // Null with no Entity. The setter compares by content, so only a node type that
                // differs from the stored one marks the row dirty.
                return Entity == null ? null : Entity.NodeType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NodeType, value))
                    {
                        Entity.NodeType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NodeType);
                }
            }
        }

        private bool _hasChildren;

        private bool _isTechnical;

        public bool IsLubOil
        {
            get
            {
                return Entity == null ? false : Entity.IsLubOil;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsLubOil, value))
                    {
                        Entity.IsLubOil = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsLubOil);
                }
            }
        }


        private bool _isSelected;

        private bool _isChildUnselected;

        private decimal _actualLowAmount;
        private decimal _budgetLowAmount;
        private decimal _actualHighAmount;
        private decimal _budgetHighAmount;
        private decimal _actualAverageAmount;

        private decimal _budgetAverageAmount;
        private decimal _actualMedianAmount;

        private decimal _budgetMedianAmount;


        /// <summary>
        /// The cast gives the conditional expression a nullable type, so a missing Entity yields
        /// null rather than a compile error. The cost-range values are the only amounts here that
        /// can be null.
        /// </summary>
        public decimal? LowCost
        {
            get
            {
                return Entity == null ? null : Entity.LowCost;
            }
            set
            {
                if (Entity != null)
                {
                    // For nullable amounts object.Equals treats null and null as equal and null
                    // and 0 as different, so clearing a stored 0.00 to null marks the row dirty,
                    // while clearing a cost that is already null does not.
                    if (!object.Equals(Entity.LowCost, value))
                    {
                        // A cleared value is stored as null as given; these setters do not turn an
                        // empty input into zero.
                        Entity.LowCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LowCost);
                }
            }
        }
        public decimal? AvgCost
        {
            get
            {
                // Null here can mean either no Entity or a stored null average; a caller that
                // needs to tell these apart has to check Entity itself.
                return Entity == null ? null : Entity.AvgCost;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AvgCost, value))
                    {
                        Entity.AvgCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AvgCost);
                }
            }
        }
        public decimal? MedianCost
        {
            get
            {
                return Entity == null ? null : Entity.MedianCost;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MedianCost, value))
                    {
                        Entity.MedianCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MedianCost);
                }
            }
        }
        public decimal? HighCost
        {
            get
            {
                return Entity == null ? null : Entity.HighCost;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HighCost, value))
                    {
                        Entity.HighCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HighCost);
                }
            }
        }



        #endregion

        #region overrides


        /// <summary>
        /// Releases the child rows before the base cleanup. This releases this row's hold on its
        /// child rows and on whatever object the selection callback refers to.
        /// </summary>
        public override void Cleanup()
        {
            // Read through the property, which returns the backing field, so a row whose children
            // were never assigned goes straight to the callback step.
            if (ChildBaseCopiedPostedBudgetDetail != null)
            {
                // The collection is cleaned before the reference is dropped. Nulling it first
                // would leave its Cleanup unreachable from here.
                ChildBaseCopiedPostedBudgetDetail.Cleanup();
                // Assigning through the property means a later Cleanup call sees null and skips
                // this block, so repeated Cleanup calls do not clean the children twice.
                ChildBaseCopiedPostedBudgetDetail = null;
            }
            if (OnIsSelectionChanged != null)
            {
                // Clearing the callback stops a cleaned-up row from notifying, or keeping alive,
                // the handler's owner.
                OnIsSelectionChanged = null;
            }
            // Base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }
        #endregion


        /// <summary>
        /// Child rows of this row, bound by the view. The setter replaces the reference without
        /// cleaning up the collection it replaces; Cleanup is the only code here that calls the
        /// collection's Cleanup before dropping it.
        /// </summary>
        public SpecialisedObservableCollection<ViewPostedBudgetDetailViewModel> ChildBaseCopiedPostedBudgetDetail
        {
            get { return _childBaseCopiedPostedBudgetDetail; }
            set
            {
                // No equality check and no dirty marking: the collection is not stored in the
                // Entity, so swapping it does not count as an edit of the row.
                _childBaseCopiedPostedBudgetDetail = value;
                // Fires on every assignment, including the null set by Cleanup, so bound views are
                // told the child list is gone.
                RaisePropertyChanged(() => ChildBaseCopiedPostedBudgetDetail);
            }
        }
    }
}
