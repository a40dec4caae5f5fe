/*
 * Wraps one vessel's fleet crew-onboard overview response and turns its raw amounts into bindable
 * lists and landing-page tiles. The constructor gives the base class a new response entity, then
 * OnInitialised derives the vessel age, the cash-to-master series, the earnings and deductions
 * lists, seven spending categories and the confirmed allotment tile from it. Each tile and each
 * earnings or deduction item carries ActionMethod as its callback. Clicks therefore flow back
 * through this instance to whatever delegate the owner puts in ActionCommandMethod. SetMonthList
 * reshapes the cash-to-master series into a six-month window, GetVesselMaster fills the senior
 * officer names when its command runs, and Cleanup tears the derived state down.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using AccountTransactionAmountOverview = EvraTo.Framework.Common.Model.Marine.OnboardCrewing.AccountTransactionAmountOverview;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewOnboardFleetOverviewResponseViewModel : BaseEntityWrapper<CrewOnboardFleetOverviewResponse>
    {
        /// <summary>
        /// Delegate supplied by the owner. ActionMethod forwards each tile or item click to it, and
        /// Cleanup sets it back to null so later clicks are dropped.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;
        /// <summary>
        /// Anchor month for SetMonthList. While it has no value, SetMonthList leaves
        /// CashToMasterList untouched.
        /// </summary>
        private DateTime? _selectedMonth;
        bool _isSelected;
        string _vesselMasterName;
        string _chiefEnggName;
        int _vesselAge;
        bool _isActionsOpen;

        /// <summary>
        /// Child collections built in OnInitialised and released in Cleanup. Their setters raise
        /// change notifications but do not clean up a list they replace.
        /// </summary>
        SpecialisedObservableCollection<AccountTransactionAmountOverviewViewModel> _totalSpendingList;
        SpecialisedObservableCollection<AccountTransactionAmountOverviewViewModel> _totalEarningsList;
        SpecialisedObservableCollection<AccountTransactionAmountOverviewViewModel> _confirmedAllotmentList;
        SpecialisedObservableCollection<AccountTransactionAmountOverviewViewModel> _totalDeductionsList;
        SpecialisedObservableCollection<AccountTransactionAmountOverviewViewModel> _cashToMasterList;
        bool _isTotalSpendingSelected;
        bool _isTotalEaringSelected;
        bool _isTotalDeductionSelected;
        bool _isAllotmentSelected;

        /// <summary>
        /// Flat copies of the earnings and deductions items, filled in OnInitialised only when
        /// TotalSpending is present.
        /// </summary>
        List<AccountTransactionAmountOverviewViewModel> _totalEarningsDivision;
        List<AccountTransactionAmountOverviewViewModel> _totalDeductionsDivision;
        /// <summary>
        /// A single dictionary shared by reference with every LandingPageDetails built in
        /// OnInitialised. It holds the vessel id, the vessel name and a vessel-clicked flag.
        /// </summary>
        Dictionary<string, object> _paramters;
        List<DateTime?> _monthList;
        AccountTransactionAmountOverviewViewModel _confirmedAllotments;
        private RelayCommand _vesselMasterCommand;
        /// <summary>
        /// One tile per spending category plus the confirmed allotment. Each holds an amount
        /// converted to double, its type, ActionMethod as the command and the shared Paramters.
        /// </summary>
        private LandingPageDetails _confirmedTotalAllotment;
        private LandingPageDetails _cashPurchase;
        private LandingPageDetails _welfarePurchase;
        private LandingPageDetails _cashReturnToSpecificParty;
        private LandingPageDetails _others;
        private LandingPageDetails _slopchestPurchase;
        private LandingPageDetails _cashAdvance;
        private LandingPageDetails _provision;

        #region Properties

        /// <summary>
        /// Entity-backed properties follow one pattern. With no Entity the setter does nothing.
        /// Otherwise the entity is written and marked dirty only when the value differs, while the
        /// change notification is raised on every set, even an equal one.
        /// </summary>
        public string VesselId
        {
            get { return Entity?.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VesselCoyId
        {
            get { return Entity?.VesselCoyId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselCoyId, value))
                    {
                        Entity.VesselCoyId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselCoyId);
                }
            }
        }

        public string VesselName
        {
            get { return Entity?.VesselName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string VesselDescription
        {
            get { return Entity?.VesselDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselDescription, value))
                    {
                        Entity.VesselDescription = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselDescription);
                }
            }
        }

        /// <summary>
        /// VesselAge is computed from this value once in OnInitialised; setting it later does not
        /// recompute VesselAge.
        /// </summary>
        public DateTime? VesselBuiltDate
        {
            get { return Entity?.VesselBuiltDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselBuiltDate, value))
                    {
                        Entity.VesselBuiltDate = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselBuiltDate);
                }
            }
        }


        /// <summary>
        /// VesselPosition derives its KPI from this value, which reads as false when there is no
        /// Entity.
        /// </summary>
        public bool IsNextPositionAvailable
        {
            get { return Entity != null ? Entity.IsNextPositionAvailable : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsNextPositionAvailable, value))
                    {
                        Entity.IsNextPositionAvailable = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsNextPositionAvailable);
                    
                }
            }
        }

        public string VesselBaseCurrency
        {
            get { return Entity?.VesselBaseCurrency; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselBaseCurrency, value))
                    {
                        Entity.VesselBaseCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselBaseCurrency);
                }
            }
        }

        /// <summary>
        /// Holds the per-category spending amounts that OnInitialised turns into TotalSpendingList,
        /// the seven tiles and the TotalPayments sum.
        /// </summary>
        public CashAccountOverview TotalSpending
        {
            get { return Entity?.TotalSpending; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalSpending, value))
                    {
                        Entity.TotalSpending = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalSpending);
                }
            }
        }

        /// <summary>
        /// When this is null, OnInitialised shows a confirmed allotment of zero instead of leaving
        /// the tile empty.
        /// </summary>
        public decimal? TotalConfirmedAllotmentAmount
        {
            get { return Entity?.TotalConfirmedAllotmentAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalConfirmedAllotmentAmount, value))
                    {
                        Entity.TotalConfirmedAllotmentAmount = value;
                        
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalConfirmedAllotmentAmount);
                }
            }
        }

        /// <summary>
        /// Backed by a plain field, not stored on the entity, so setting it never marks the wrapper
        /// dirty.
        /// </summary>
        public int VesselAge
        {
            get
            {
                return _vesselAge;
            }
            set
            {
                _vesselAge = value;
                RaisePropertyChanged(() => VesselAge);
            }
        }

        /// <summary>
        /// OnInitialised leaves this with at least one entry, and SetMonthList replaces it with a
        /// six-entry window.
        /// </summary>
        public SpecialisedObservableCollection<AccountTransactionAmountOverviewViewModel> CashToMasterList
        {
            get
            {
                return _cashToMasterList;
            }
            set
            {
                _cashToMasterList = value;
                RaisePropertyChanged(() => CashToMasterList);
            }
        }

        public SpecialisedObservableCollection<AccountTransactionAmountOverviewViewModel> TotalEarningsList
        {
            get
            {
                return _totalEarningsList;
            }
            set
            {
                _totalEarningsList = value;
                RaisePropertyChanged(() => TotalEarningsList);
            }
        }

        public SpecialisedObservableCollection<AccountTransactionAmountOverviewViewModel> TotalDeductionsList
        {
            get
            {
                return _totalDeductionsList;
            }
            set
            {
                _totalDeductionsList = value;
                RaisePropertyChanged(() => TotalDeductionsList);
            }
        }

        /// <summary>
        /// Assigning a new dictionary here does not reach the tiles, which keep the instance they
        /// were built with. Clearing this one does empty theirs.
        /// </summary>
        public Dictionary<string, object> Paramters
        {
            get
            {
                return _paramters;
            }
            set
            {
                _paramters = value;
                RaisePropertyChanged(() => Paramters);
            }
        }

        public SpecialisedObservableCollection<AccountTransactionAmountOverviewViewModel> TotalSpendingList
        {
            get
            {
                return _totalSpendingList;
            }
            set
            {
                _totalSpendingList = value;
                RaisePropertyChanged(() => TotalSpendingList);
            }
        }

        /// <summary>
        /// Holds copies without the ActionMethod callback; OnInitialised appends to it rather than
        /// replacing it.
        /// </summary>
        public List<AccountTransactionAmountOverviewViewModel> TotalEarningsDivision
        {
            get
            {
                return _totalEarningsDivision;
            }
            set
            {
                _totalEarningsDivision = value;
                RaisePropertyChanged(() => TotalEarningsDivision);
            }
        }

        public List<AccountTransactionAmountOverviewViewModel> TotalDeductionsDivision
        {
            get
            {
                return _totalDeductionsDivision;
            }
            set
            {
                _totalDeductionsDivision = value;
                RaisePropertyChanged(() => TotalDeductionsDivision);
            }
        }

        /// <summary>
        /// Set by GetVesselMaster. It is null when no Master is among the returned officers, or
        /// when the lookup returns nothing or is cancelled.
        /// </summary>
        public string VesselMasterName
        {
            get
            {
                return _vesselMasterName;
            }
            set
            {
                _vesselMasterName = value;
                RaisePropertyChanged(() => VesselMasterName);
            }
        }

        public string ChiefEnggName
        {
            get
            {
                return _chiefEnggName;
            }
            set
            {
                _chiefEnggName = value;
                RaisePropertyChanged(() => ChiefEnggName);
            }
        }

        /// <summary>
        /// Cleanup clears this list before dropping it.
        /// </summary>
        public List<DateTime?> MonthList
        {
            get
            {
                return _monthList;
            }
            set
            {
                _monthList = value;
                RaisePropertyChanged(() => MonthList);
            }
        }

        /// <summary>
        /// Built by OnInitialised on both branches, so it is non-null once construction completes,
        /// with DecimalValue falling back to zero.
        /// </summary>
        public LandingPageDetails ConfirmedTotalAllotment
        {
            get
            {
                return _confirmedTotalAllotment;
            }
            set
            {
                _confirmedTotalAllotment = value;
                RaisePropertyChanged(() => ConfirmedTotalAllotment);
            }
        }

        /// <summary>
        /// This and the other category tiles are set only when TotalSpending is non-null. Otherwise
        /// they stay null and Cleanup skips them.
        /// </summary>
        public LandingPageDetails CashPurchase
        {
            get
            {
                return _cashPurchase;
            }
            set
            {
                _cashPurchase = value;
                RaisePropertyChanged(() => CashPurchase);
            }
        }

        public LandingPageDetails WelfarePurchase
        {
            get
            {
                return _welfarePurchase;
            }
            set
            {
                _welfarePurchase = value;
                RaisePropertyChanged(() => WelfarePurchase);
            }
        }

        public LandingPageDetails CashReturnToSpecificParty
        {
            get
            {
                return _cashReturnToSpecificParty;
            }
            set
            {
                _cashReturnToSpecificParty = value;
                RaisePropertyChanged(() => CashReturnToSpecificParty);
            }
        }

        public LandingPageDetails Others
        {
            get
            {
                return _others;
            }
            set
            {
                _others = value;
                RaisePropertyChanged(() => Others);
            }
        }

        public LandingPageDetails SlopchestPurchase
        {
            get
            {
                return _slopchestPurchase;
            }
            set
            {
                _slopchestPurchase = value;
                RaisePropertyChanged(() => SlopchestPurchase);
            }
        }

        public LandingPageDetails CashAdvance
        {
            get
            {
                return _cashAdvance;
            }
            set
            {
                _cashAdvance = value;
                RaisePropertyChanged(() => CashAdvance);
            }
        }

        public LandingPageDetails Provision
        {
            get
            {
                return _provision;
            }
            set
            {
                _provision = value;
                RaisePropertyChanged(() => Provision);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The base receives a freshly created response entity, and OnInitialised runs against that
        /// entity before the constructor returns. Everything it derives reflects the entity as the
        /// base holds it at that moment.
        /// </summary>
        public CrewOnboardFleetOverviewResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewOnboardFleetOverviewResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }


        /// <summary>
        /// Builds all derived state in a fixed order: age, cash-to-master, earnings, deductions,
        /// shared parameters, allotment, then spending. Paramters must be filled before the
        /// allotment and spending tiles capture the same dictionary instance. The earnings and
        /// deductions lists must exist before the spending branch copies them into the division
        /// lists.
        /// </summary>
        private void OnInitialised()
        {
            VesselAge = SharedFunctions.CalculateVesselAge(VesselBuiltDate);
            
            // Each derived list is built only while still null, so a list already set on this
            // instance is not replaced.
            if (Entity?.CashToMaster != null && Entity.CashToMaster.Any())
            {
                if (CashToMasterList == null)
                {
                    CashToMasterList = new SpecialisedObservableCollection<AccountTransactionAmountOverviewViewModel>(NavigationContext, 
                        Entity.CashToMaster.Select(x => new AccountTransactionAmountOverviewViewModel(x, NavigationContext, false)));
                }
            }
            else
            {
                // With no cash-to-master data, the entity itself gets a single zero entry for
                // today, labelled with the abbreviated month name in the current culture, so the
                // list still has one point. This write goes straight to the entity and does not
                // call AddConditionalIsDirty.
                Entity.CashToMaster = new List<AccountTransactionAmountOverview>
                {
                    new AccountTransactionAmountOverview()
                    {
                        Amount = 0,
                        Month = DateTime.Today.ToString("MMM"),
                        TransactionDate = DateTime.Today
                    }
                };

                CashToMasterList = new SpecialisedObservableCollection<AccountTransactionAmountOverviewViewModel>(NavigationContext,
                    Entity.CashToMaster.Select(x => new AccountTransactionAmountOverviewViewModel(x, NavigationContext, false)));
            }
            if (Entity?.TotalEarnings != null && Entity.TotalEarnings.Any())
            {
                if (TotalEarningsList == null)
                {
                    // Each earnings item receives the vessel id and name, the Earnings account
                    // type and ActionMethod as its click callback. ToList materialises the items
                    // once, so the projection is not re-run on enumeration. When there are no
                    // earnings the list stays null.
                    TotalEarningsList = new SpecialisedObservableCollection<AccountTransactionAmountOverviewViewModel>(NavigationContext, Entity.TotalEarnings.Select(x => new AccountTransactionAmountOverviewViewModel(x, VesselId, VesselName, NavigationContext, OBAccountType.Earnings) { ActionCommandMethod = ActionMethod }).ToList());
                }
            }
            if (Entity?.TotalDeductions != null && Entity.TotalDeductions.Any())
            {
                if(TotalDeductionsList == null)
                {
                    // Built the same way as earnings but tagged Deductions; the list stays null
                    // when the entity has no deductions.
                    TotalDeductionsList = new SpecialisedObservableCollection<AccountTransactionAmountOverviewViewModel>(NavigationContext, Entity.TotalDeductions.Select(x => new AccountTransactionAmountOverviewViewModel(x, VesselId, VesselName, NavigationContext, OBAccountType.Deductions) { ActionCommandMethod = ActionMethod }).ToList());
                }
                
            }
            
            if(Paramters == null)
            {
                Paramters = new Dictionary<string, object>();
            }
            // Dictionary.Add throws ArgumentException when a key already exists, so these three
            // entries assume the dictionary holds none of these keys yet. A fresh instance from
            // the null check above satisfies that.
            Paramters.Add("VesselId", VesselId);
            Paramters.Add("VesselName", VesselName);
            Paramters.Add("IsVesselClickedKey", true);

            // For example, an amount of 1250.50 becomes a DecimalValue of 1250.5 as a double,
            // while null falls through to the zero tile below. Both tiles carry the Allotment
            // account type and the shared Paramters.
            if (TotalConfirmedAllotmentAmount != null && TotalConfirmedAllotmentAmount.HasValue)
            {
                ConfirmedTotalAllotment = new LandingPageDetails()
                {
                    DecimalValue = Convert.ToDouble(TotalConfirmedAllotmentAmount.Value),
                    CommandData = ActionMethod,
                    ParametersData = Paramters,
                    Type = OBAccountType.Allotment
                };
            }
            else
            {
                ConfirmedTotalAllotment = new LandingPageDetails()
                {
                    DecimalValue = 0,
                    CommandData = ActionMethod,
                    ParametersData = Paramters,
                    Type = OBAccountType.Allotment
                };
            }
            
            // When spending data exists, the list holds the seven categories in a fixed order,
            // each with its description from EnumsHelper. The CashReturnedToSpecifyParty amount is
            // tagged with the CashTransferToMaster transaction type, and the matching tile below
            // uses the same pairing.
            if (TotalSpending !=null)
            {
                if(TotalSpendingList == null)
                {
                    TotalSpendingList = new SpecialisedObservableCollection<AccountTransactionAmountOverviewViewModel>(NavigationContext, new List<AccountTransactionAmountOverviewViewModel>()
                {
                    new AccountTransactionAmountOverviewViewModel(new AccountTransactionAmountOverview()
                    {
                        Amount = TotalSpending.CashPurchases,
                        TransactionType = OBTransactionType.CashPurchase,
                        TransactionTypeName = EnumsHelper.GetDescription(OBTransactionType.CashPurchase)
                    }, NavigationContext, false),
                    new AccountTransactionAmountOverviewViewModel(new AccountTransactionAmountOverview()
                    {
                        Amount = TotalSpending.WelfarePurchases,
                        TransactionType = OBTransactionType.WelfarePurchases,
                        TransactionTypeName = EnumsHelper.GetDescription(OBTransactionType.WelfarePurchases)
                    }, NavigationContext, false),
                    new AccountTransactionAmountOverviewViewModel(new AccountTransactionAmountOverview()
                    {
                        Amount = TotalSpending.CashReturnedToSpecifyParty,
                        TransactionType = OBTransactionType.CashTransferToMaster,
                        TransactionTypeName = EnumsHelper.GetDescription(OBTransactionType.CashTransferToMaster)
                    }, NavigationContext, false),
                    new AccountTransactionAmountOverviewViewModel(new AccountTransactionAmountOverview()
                    {
                        Amount = TotalSpending.Others,
                        TransactionType = OBTransactionType.Others,
                        TransactionTypeName = EnumsHelper.GetDescription(OBTransactionType.Others)
                    }, NavigationContext, false),
                    new AccountTransactionAmountOverviewViewModel(new AccountTransactionAmountOverview()
                    {
                        Amount = TotalSpending.SlopchestPurchases,
                        TransactionType = OBTransactionType.SlopchestPurchases,
                        TransactionTypeName = EnumsHelper.GetDescription(OBTransactionType.SlopchestPurchases)
                    }, NavigationContext, false),
                    new AccountTransactionAmountOverviewViewModel(new AccountTransactionAmountOverview()
                    {
                        Amount = TotalSpending.CashAdvanceToCrew,
                        TransactionType = OBTransactionType.CashAdvanceToCrew,
                        TransactionTypeName = EnumsHelper.GetDescription(OBTransactionType.CashAdvanceToCrew)
                    }, NavigationContext, false),
                    new AccountTransactionAmountOverviewViewModel(new AccountTransactionAmountOverview()
                    {
                        Amount = TotalSpending.Provisions,
                        TransactionType = OBTransactionType.Provisions,
                        TransactionTypeName = EnumsHelper.GetDescription(OBTransactionType.Provisions)
                    }, NavigationContext, false),
                });
                }
                // Division lists are filled with AddRange, so any items already present are kept
                // and the copies are added after them.
                if (TotalEarningsDivision == null)
                {
                    TotalEarningsDivision = new List<AccountTransactionAmountOverviewViewModel>();
                }
                if (TotalEarningsList != null)
                {
                    // Each copy takes its amount, type and name from the earnings item but is
                    // built with the plain constructor. It therefore has no vessel data and no
                    // ActionMethod callback, and clicks on division items are not forwarded.
                    TotalEarningsDivision.AddRange(TotalEarningsList.Select(x => new AccountTransactionAmountOverviewViewModel(new AccountTransactionAmountOverview()
                    {
                        Amount = x.Amount,
                        TransactionType = x.TransactionType,
                        TransactionTypeName = x.Entity.TransactionTypeName
                    }, NavigationContext, false)));
                }
                if (TotalDeductionsDivision == null)
                {
                    TotalDeductionsDivision = new List<AccountTransactionAmountOverviewViewModel>();
                }
                if (TotalDeductionsList != null)
                {
                    // Same copying as for earnings, reading the name from each deduction item's
                    // Entity.
                    TotalDeductionsDivision.AddRange(TotalDeductionsList.Select(x => new AccountTransactionAmountOverviewViewModel(new AccountTransactionAmountOverview()
                    {
                        Amount = x.Amount,
                        TransactionType = x.TransactionType,
                        TransactionTypeName = x.Entity.TransactionTypeName
                    }, NavigationContext, false)));
                }
                
                CashPurchase = new LandingPageDetails()
                {
                DecimalValue = Convert.ToDouble(TotalSpending.CashPurchases),
                CommandData = ActionMethod,
                Type = OBTransactionType.CashPurchase,
                    ParametersData = Paramters
                };
                WelfarePurchase = new LandingPageDetails()
                {
                DecimalValue = Convert.ToDouble(TotalSpending.WelfarePurchases),
                CommandData = ActionMethod,
                Type = OBTransactionType.WelfarePurchases,
                    ParametersData = Paramters
                };
                CashReturnToSpecificParty = new LandingPageDetails()
                {
                DecimalValue = Convert.ToDouble(TotalSpending.CashReturnedToSpecifyParty),
                CommandData = ActionMethod,
                Type = OBTransactionType.CashTransferToMaster,
                    ParametersData = Paramters
                };
                Others = new LandingPageDetails()
                {
                DecimalValue = Convert.ToDouble(TotalSpending.Others),
                CommandData = ActionMethod,
                Type = OBTransactionType.Others,
                    ParametersData = Paramters
                };
                SlopchestPurchase = new LandingPageDetails()
                {
                DecimalValue = Convert.ToDouble(TotalSpending.SlopchestPurchases),
                CommandData = ActionMethod,
                Type = OBTransactionType.SlopchestPurchases,
                    ParametersData = Paramters
                };
                CashAdvance = new LandingPageDetails()
                {
                DecimalValue = Convert.ToDouble(TotalSpending.CashAdvanceToCrew),
                CommandData = ActionMethod,
                Type = OBTransactionType.CashAdvanceToCrew,
                    ParametersData = Paramters
                };
                Provision = new LandingPageDetails()
                {
                DecimalValue = Convert.ToDouble(TotalSpending.Provisions),
                CommandData = ActionMethod,
                Type = OBTransactionType.Provisions,
                    ParametersData = Paramters
                };
                // TotalPayments is the sum of the seven category amounts above; for example, 100
                // cash, 40 welfare and 10 provisions with the rest zero gives 150. It is written
                // onto the TotalSpending object itself without marking the wrapper dirty.
                if (TotalSpending != null)
                {
                    TotalSpending.TotalPayments = TotalSpending.CashPurchases + TotalSpending.WelfarePurchases + TotalSpending.CashReturnedToSpecifyParty + TotalSpending.Others + TotalSpending.SlopchestPurchases + TotalSpending.CashAdvanceToCrew + TotalSpending.Provisions;
                }
            }
            else
            {
                // Without spending data, the list holds the same seven categories at zero in the
                // same order, but without TransactionTypeName. No tiles or division lists are
                // created on this branch.
                if(TotalSpendingList == null)
                {
                    TotalSpendingList = new SpecialisedObservableCollection<AccountTransactionAmountOverviewViewModel>(NavigationContext, new List<AccountTransactionAmountOverviewViewModel>()
                {
                    new AccountTransactionAmountOverviewViewModel(new AccountTransactionAmountOverview()
                    {
                        Amount = 0,
                        TransactionType = OBTransactionType.CashPurchase
                    }, NavigationContext, false),
                    new AccountTransactionAmountOverviewViewModel(new AccountTransactionAmountOverview()
                    {
                        Amount = 0,
                        TransactionType = OBTransactionType.WelfarePurchases
                    }, NavigationContext, false),
                    new AccountTransactionAmountOverviewViewModel(new AccountTransactionAmountOverview()
                    {
                        Amount = 0,
                        TransactionType = OBTransactionType.CashTransferToMaster
                    }, NavigationContext, false),
                    new AccountTransactionAmountOverviewViewModel(new AccountTransactionAmountOverview()
                    {
                        Amount = 0,
                        TransactionType = OBTransactionType.Others
                    }, NavigationContext, false),
                    new AccountTransactionAmountOverviewViewModel(new AccountTransactionAmountOverview()
                    {
                        Amount = 0,
                        TransactionType = OBTransactionType.SlopchestPurchases
                    }, NavigationContext, false),
                    new AccountTransactionAmountOverviewViewModel(new AccountTransactionAmountOverview()
                    {
                        Amount = 0,
                        TransactionType = OBTransactionType.CashAdvanceToCrew
                    }, NavigationContext, false),
                    new AccountTransactionAmountOverviewViewModel(new AccountTransactionAmountOverview()
                    {
                        Amount = 0,
                        TransactionType = OBTransactionType.Provisions
                    }, NavigationContext, false),
                });
                }
            }
        }
        #endregion

        #region Derived Properties

        public KPI VesselPosition
        {
            get
            {
                // Up when a next position is available, NoChange otherwise; with no Entity it
                // reads NoChange.
                return IsNextPositionAvailable ? KPI.Up : KPI.NoChange;
            }
        }

        public RelayCommand VesselMasterCommand
        {
            // Created on first access. After Cleanup clears the field, the next access creates a
            // new command.
            get { return _vesselMasterCommand ?? (_vesselMasterCommand = new RelayCommand(GetVesselMaster)); }
        }
        #endregion

        #region Commands

        /// <summary>
        /// Replaces CashToMasterList with exactly six entries for the selected month and the five
        /// months before it, newest first. Each slot reuses the first existing item whose
        /// TransactionDate matches on both month and year, or else a new placeholder dated the
        /// first day of that month. With March selected, the slots run March, February, January,
        /// then December, November and October of the previous year.
        /// </summary>
        public void SetMonthList()
        {
            if (CashToMasterList != null)
            {
                SpecialisedObservableCollection<AccountTransactionAmountOverviewViewModel> CashToMasterListTemp = new SpecialisedObservableCollection<AccountTransactionAmountOverviewViewModel>();

                if (_selectedMonth.HasValue)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        // Comparing the year as well as the month stops a month from matching the
                        // same month of an earlier year. AddMonths carries the year across the
                        // January boundary.
                        var item = CashToMasterList.FirstOrDefault(x => x.TransactionDate.HasValue && x.TransactionDate.Value.Month == _selectedMonth.Value.AddMonths(-i).Month && x.TransactionDate.Value.Year == _selectedMonth.Value.AddMonths(-i).Year);
                        if (item != null)
                        {
                            CashToMasterListTemp.Add(item);
                        }
                        else
                        {
                            // The placeholder gets only a date; its amount is left at its default.
                            CashToMasterListTemp.Add(new AccountTransactionAmountOverviewViewModel(new AccountTransactionAmountOverview()
                            {
                                TransactionDate = new DateTime(_selectedMonth.Value.AddMonths(-i).Year,_selectedMonth.Value.AddMonths(-i).Month,1)
                            }, NavigationContext, false));
                        }
                    }


                    // Assigning through the property raises the change notification. Items reused
                    // from the old list move into the new one by reference.
                    CashToMasterList = CashToMasterListTemp;


                }
            }
        }

        /// <summary>
        /// Looks up the vessel's senior officers and sets VesselMasterName and ChiefEnggName from
        /// them. The busy flag is raised before the call and removed in finally, so it is cleared
        /// whether the request completes, is cancelled or throws. A cancelled request is swallowed
        /// and, like an empty VesselId or an empty result, clears both names.
        /// </summary>
        async void GetVesselMaster()
        {
            AddIsBusy();
            // Releasing the previous token before creating a new one gives each invocation its own
            // token.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            List<OnboardSeniorOfficer> seniorOfficer = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(VesselId))
                {
                    seniorOfficer = await VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorOfficer(VesselId, cancelToken);
                    
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (seniorOfficer != null && seniorOfficer.Any())
            {
                // Rank is compared with the key value of the enum member. When several officers
                // share a rank the first one listed wins, and a missing rank yields null.
                VesselMasterName = seniorOfficer.Where(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.Master)).Select(x=>x.FullName).FirstOrDefault();
                ChiefEnggName= seniorOfficer.Where(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.ChiefEngineer)).Select(x=>x.FullName).FirstOrDefault();
            }
            else
            {
                VesselMasterName = null;
                ChiefEnggName = null;
            }
        }

        /// <summary>
        /// Passed as the callback to the tiles and child items. It does nothing while
        /// ActionCommandMethod is null, for example after Cleanup.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod(details);
            }
        }
        #endregion
        /// <summary>
        /// Releases child collections, tiles and shared state, then calls base.Cleanup last.
        /// Observable lists and tiles get their own Cleanup before being dropped, while plain lists
        /// and the dictionary are only cleared. Clearing Paramters also empties the dictionary that
        /// each tile still references.
        /// </summary>
        public override void Cleanup()
        {

            if (ActionCommandMethod != null)
            {
                ActionCommandMethod = null;
            }
            // Backing fields are nulled directly here, so no change notification is raised for
            // these lists. The tiles below are nulled through their properties and do raise one.
            if (_totalSpendingList != null)
            {
                _totalSpendingList.Cleanup();
                _totalSpendingList = null;
            }
            if (_cashToMasterList != null)
            {
                _cashToMasterList.Cleanup();
                _cashToMasterList = null;
            }
            if (_totalEarningsList != null)
            {
                _totalEarningsList.Cleanup();
                _totalEarningsList = null;
            }
            if (_totalDeductionsList != null)
            {
                _totalDeductionsList.Cleanup();
                _totalDeductionsList = null;
            }

            if (_totalEarningsDivision != null)
            {
                _totalEarningsDivision.Clear();
                _totalEarningsDivision = null;
            }
            if (_totalDeductionsDivision != null)
            {
                _totalDeductionsDivision.Clear();
                _totalDeductionsDivision = null;
            }
            if (_paramters != null)
            {
                _paramters.Clear();
                _paramters = null;
            }
            if (CashPurchase != null)
            {
                CashPurchase.Cleanup();
                CashPurchase = null;
            }
            if (WelfarePurchase != null)
            {
                WelfarePurchase.Cleanup();
                WelfarePurchase = null;
            }
            if (CashReturnToSpecificParty != null)
            {
                CashReturnToSpecificParty.Cleanup();
                CashReturnToSpecificParty = null;
            }
            if (Others != null)
            {
                Others.Cleanup();
                Others = null;
            }
            if (SlopchestPurchase != null)
            {
                SlopchestPurchase.Cleanup();
                SlopchestPurchase = null;
            }
            if (CashAdvance != null)
            {
                CashAdvance.Cleanup();
                CashAdvance = null;
            }
            if (Provision != null)
            {
                Provision.Cleanup();
                Provision = null;
            }


            if (ConfirmedTotalAllotment != null)
            {
                ConfirmedTotalAllotment.Cleanup();
                ConfirmedTotalAllotment = null;
            }

            if (MonthList != null)
            {
                MonthList.Clear();
                MonthList = null;
            }

            // Dropping the cached command lets VesselMasterCommand create a fresh one if it is
            // accessed again.
            _vesselMasterCommand = null;

            base.Cleanup();
        }
    }
}
