/*
 * Exposes five fields of a wrapped BidRequestDetailToCreateOption entity as bindable properties on
 * top of BaseEntityWrapper. Every property follows one pattern. The getter reads through to Entity
 * and falls back to the type's default when Entity is null. The setter writes through, calls
 * AddConditionalIsDirty only when the value really changes, and raises PropertyChanged whenever
 * Entity exists. The class keeps no fields of its own, so the entity is where every value lives,
 * and any code holding the same entity object sees each write at once.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.Budget.BidRequestDetailToCreateOption>;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class BidRequestDetailToCreateOptionViewModel : BaseEntityWrapper<BidRequestDetailToCreateOption>
    {

        public string BidRequestId
        {
            // With no Entity this returns null, the default of string, so a bound view reads an
            // empty value instead of failing on a null reference.
            get { return Entity != null ? Entity.BidRequestId : default(string); }

            set
            {
                // A set while Entity is null is dropped silently: nothing is written, nothing is
                // marked dirty and no notification is raised.
                if (Entity != null)
                {
                    // object.Equals copes with null on either side, so null over null counts as no
                    // change, while null to an empty string does count and marks the entity dirty.
                    if (!object.Equals(Entity.BidRequestId, value))
                    {
                        Entity.BidRequestId = value;
                        this.AddConditionalIsDirty();
                    }

                    // Raised even when the new value equalled the old one, so a binding that
                    // pushed an equal value still gets a refresh.
                    this.RaisePropertyChanged(() => this.BidRequestId);
                }
            }
        }
        public string BidRequestNumber
        {
            get { return Entity != null ? Entity.BidRequestNumber : default(string); }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BidRequestNumber, value))
                    {
                        Entity.BidRequestNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BidRequestNumber);
                }
            }
        }
        public int CrewComplementCount
        {
            get { return Entity != null ? Entity.CrewComplementCount : default(int); }

            set
            {
                if (Entity != null)
                {
                    // The ints are boxed and compared by value: setting 3 over 3 skips the dirty
                    // mark, while 3 to 4 writes the new value and marks it.
                    if (!object.Equals(Entity.CrewComplementCount, value))
                    {
                        Entity.CrewComplementCount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CrewComplementCount);
                }
            }
        }
        public bool IsDirectEmployment
        {
            get { return Entity != null ? Entity.IsDirectEmployment : default(bool); }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDirectEmployment, value))
                    {
                        Entity.IsDirectEmployment = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsDirectEmployment);
                }
            }
        }
        public int BudgetDetailsCount
        {
            get { return Entity != null ? Entity.BudgetDetailsCount : default(int); }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetDetailsCount, value))
                    {
                        Entity.BudgetDetailsCount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BudgetDetailsCount);
                }
            }
        }
    }
}
