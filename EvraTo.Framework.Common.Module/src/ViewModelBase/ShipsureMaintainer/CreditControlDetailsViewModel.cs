/*
 * Wraps a company's credit control record so each edited field is written to the entity, marks the
 * wrapper dirty only on a real change, and raises change notification. Initialisation turns an
 * attached approved record into a single expanded child wrapper tagged Approved or Rejected, seeds
 * the on-hold flag from CopIsOnHold and registers validation. Setting CopIsOnHold to false empties
 * the hold start date and reason, and both of those are required only while the company is on
 * hold.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.ShipsureMaintainer
{
    public partial class CreditControlDetailsViewModel : BaseEntityWrapper<CreditControlDetails>
    {
        /// <summary>
        /// Child wrappers; OnInitialised fills this with one entry, the approved record.
        /// </summary>
        private SpecialisedObservableCollection<CreditControlDetailsViewModel> _items;
        private bool _isExpanded;
        private bool _isApproved;
        private bool _isRejected;
        /// <summary>
        /// Set directly from CopIsOnHold in OnInitialised, which then raises IsCompanyOnHold by
        /// hand.
        /// </summary>
        private bool _isCompanyOnHold;


        #region Properties

        public decimal? CopCreditLimit
        {
            get => Entity?.CopCreditLimit;
            // Every setter here follows one pattern: with a null Entity the value is dropped and
            // nothing is raised, and an unchanged value skips dirty marking but still raises
            // PropertyChanged. Equals on the boxed nullables treats two nulls as equal, so null
            // over null does not dirty the wrapper, nor does 100 over 100.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CopCreditLimit, value))
                    {
                        Entity.CopCreditLimit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CopCreditLimit);
                }
            }
        }

        public bool? CopIsOnHold
        {
            get => Entity?.CopIsOnHold;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CopIsOnHold, value))
                    {
                        Entity.CopIsOnHold = value;
                        AddConditionalIsDirty();
                        // Runs only on an actual change and after the dirty mark, so dependent
                        // fields are cleared once per real toggle.
                        OnCopIsOnHoldChanged();
                    }

                    RaisePropertyChanged(() => CopIsOnHold);
                }
            }
        }

        public int? CopPaymentDays
        {
            get => Entity?.CopPaymentDays;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CopPaymentDays, value))
                    {
                        Entity.CopPaymentDays = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CopPaymentDays);
                }
            }
        }

        public DateTime? CopStartDate
        {
            get => Entity?.CopStartDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CopStartDate, value))
                    {
                        Entity.CopStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CopStartDate);
                }
            }
        }

        public int? CreditDays
        {
            get => Entity?.CreditDays;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreditDays, value))
                    {
                        Entity.CreditDays = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreditDays);
                }
            }
        }
        
        public decimal? ExpectedMonthlyBilling
        {
            get => Entity?.ExpectedMonthlyBilling;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExpectedMonthlyBilling, value))
                    {
                        Entity.ExpectedMonthlyBilling = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ExpectedMonthlyBilling);
                }
            }
        }

        public decimal? ProjectValue
        {
            get => Entity?.ProjectValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProjectValue, value))
                    {
                        Entity.ProjectValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ProjectValue);
                }
            }
        }

        public decimal? YearsInBusiness
        {
            get => Entity?.YearsInBusiness;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.YearsInBusiness, value))
                    {
                        Entity.YearsInBusiness = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => YearsInBusiness);
                }
            }
        }

        public bool HasChilds
        {
            get
            {
                // True whenever an approved record is attached, whatever its Status.
                return Entity != null && Entity.ApprovedCreditControlDetails != null;
            }
        }

        #endregion


        #region Methods
        /// <summary>
        /// Only the approved record becomes a child, in a new collection that replaces any previous
        /// Items. Status matching is exact and case-sensitive: "Approved" sets IsApproved,
        /// "Rejected" sets IsRejected, and any other value sets neither.
        /// </summary>
        private void OnInitialised()
        {
            if (Entity != null)
            {
                if(Entity.ApprovedCreditControlDetails != null)
                {
                    IsExpanded = true;
                    Items = new SpecialisedObservableCollection<CreditControlDetailsViewModel>();
                    Items.Add(new CreditControlDetailsViewModel(Entity.ApprovedCreditControlDetails, NavigationContext));
                    foreach (var entity in Items)
                    {
                        if (entity.Entity != null)
                        {
                            if (entity.Entity.Status == "Approved")
                                entity.IsApproved = true;
                            else if (entity.Entity.Status == "Rejected")
                                entity.IsRejected = true;
                        }
                    }
                    
                }
            }

            // A null CopIsOnHold leaves _isCompanyOnHold unchanged and raises nothing.
            if (CopIsOnHold.HasValue && CopIsOnHold.HasValue)
            {
                _isCompanyOnHold = CopIsOnHold.Value;
                
                RaisePropertyChanged(() => IsCompanyOnHold);
            }
            AddValidationRules();
        }

        private void OnCopIsOnHoldChanged()
        {
            // Only an explicit false clears the hold details; true or null keeps them. The clears
            // go through the setters, so each is dirtied and raised: toggling true to false with a
            // start date set nulls CopStartDate and marks the wrapper dirty.
            if (CopIsOnHold.HasValue && CopIsOnHold.HasValue && CopIsOnHold == false)
            {
                CopStartDate = null;
                PatIdHoldReason = null;
            }
        }

        #region Short Codes
        /// <summary>
        /// "Approved" maps to A and "Rejected" to R by exact, case-sensitive match; a null Entity
        /// or any other status, such as "approved", gives null.
        /// </summary>
        public string StatusShortCode
        {
            get
            {
                if (Entity != null)
                {
                    if (Entity.Status == "Approved")
                        return "A";
                    else if (Entity.Status == "Rejected")
                        return "R";
                }

                return null;
            }
        }
        #endregion

        #endregion

        #region ValidationRules

        private void AddValidationRules()
        {
            // Both rules depend on IsCompanyOnHold, so while the company is not on hold a missing
            // start date or reason never produces a message.
            AddPropertyValidation(() => CopStartDate, () => IsCompanyOnHold && !CopStartDate.HasValue ? "Start date cannot be blank." : string.Empty);
            AddPropertyValidation(() => PatIdHoldReason, () => IsCompanyOnHold && PatIdHoldReason == null ? "Reason cannot be blank." : string.Empty);
        }
        #endregion
    }
}
