/*
 * Wraps one vessel's crew onboard fleet overview response as a bindable view model, for a fleet
 * overview screen that shows cash, earnings, deductions, spending and allotment figures. The
 * constructor hands a fresh response to the base, then runs OnCreated and OnInitialised.
 * OnInitialised derives the vessel age, wraps the entity's amount lists in child view models and
 * builds a LandingPageDetails tile for each spending category and for confirmed allotments. Every
 * tile shares one parameter dictionary and points its CommandData at ActionMethod, which forwards
 * to the ActionCommandMethod delegate supplied by the owner. Entity fields are exposed through
 * change-tracked wrapper properties, and Cleanup releases the built collections and tiles before
 * the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.OnboardCrewing;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using CashAccountOverview = EvraTo.Contracts.Custom.CrewOnBoard.CashAccountOverview;

namespace EvraTo.Framework.Common.Module.ViewModel.OnboardCrewing
{
    public partial class CrewOnboardFleetOverviewResponseViewModel : BaseEntityWrapper<CrewOnboardFleetOverviewResponse>
    {
        /// <summary>
        /// The order matters: OnCreated runs first, so anything it puts on the entity or on these
        /// properties is visible when OnInitialised derives lists, tiles and totals. The trailing
        /// base arguments are passed through unchanged; only isStartMarkingDirty comes from the
        /// caller.
        /// </summary>
        public CrewOnboardFleetOverviewResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewOnboardFleetOverviewResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Builds every derived collection and tile from the current entity state in one pass.
        /// Several lists are built only when still null, so values already set by OnCreated are
        /// kept. The Division lists are built only when TotalSpending is present.
        /// </summary>
        private void OnInitialised()
        {


            // VesselBuiltDate returns null when Entity is null, and the age then depends on how
            // SharedFunctions.CalculateVesselAge treats a missing date. Nothing in this class
            // recomputes VesselAge when the built date later changes.
            VesselAge = SharedFunctions.CalculateVesselAge(VesselBuiltDate);

            // CashToMaster with at least one entry is wrapped as-is, one child view model per
            // entry. Either branch leaves CashToMasterList non-null, so SetMonthList and bindings
            // always have a collection to work on.
            if (Entity != null && Entity.CashToMaster != null && Entity.CashToMaster.Any())
            {
                if (CashToMasterList == null)
                {
                    CashToMasterList = new SpecialisedObservableCollection<AccountTransactionAmountOverviewViewModel>(NavigationContext, Entity.CashToMaster.Select(x => new AccountTransactionAmountOverviewViewModel(x, NavigationContext)));
                }
            }
            else
            {
                // With no cash-to-master data, a single zero-amount row dated today is written
                // into the entity itself, not only into the view model. Its Month text uses the
                // "MMM" format, which gives the abbreviated month name in the current culture, for
                // example "Mar".
                Entity.CashToMaster = new List<AccountTransactionAmountOverview>()
                {
                    new AccountTransactionAmountOverview
                    {
                        Amount = 0,
                        Month = DateTime.Today.ToString("MMM"),
                        TransactionDate = DateTime.Today
                    }
                };
                // Wraps the placeholder unconditionally, replacing any CashToMasterList that
                // OnCreated may have set, so the list always matches the entity's single row.
                CashToMasterList = new SpecialisedObservableCollection<AccountTransactionAmountOverviewViewModel>(NavigationContext, Entity.CashToMaster.Select(x => new AccountTransactionAmountOverviewViewModel(x, NavigationContext)));
            }

            // Earnings rows get the vessel id and name, the OwnersCrewAccount type and
            // ActionMethod as their action, so a click on a row reaches the owner through
            // ActionCommandMethod. With no earnings the list stays null, which the Division step
            // below checks for.
            if (Entity != null && Entity.TotalEarnings != null && Entity.TotalEarnings.Any())
            {
                if (TotalEarningsList == null)
                {
                    TotalEarningsList = new SpecialisedObservableCollection<AccountTransactionAmountOverviewViewModel>(NavigationContext, Entity.TotalEarnings.Select(x => new AccountTransactionAmountOverviewViewModel(x, VesselId, VesselName, NavigationContext, OBAccountType.OwnersCrewAccount) { ActionCommandMethod = ActionMethod }).ToList());
                }
            }
            // Deduction rows are built the same way as earnings rows but tagged with
            // CrewAllotmentAccount. An empty or null TotalDeductions leaves TotalDeductionsList
            // null.
            if (Entity != null && Entity.TotalDeductions != null && Entity.TotalDeductions.Any())
            {
                if (TotalDeductionsList == null)
                {
                    TotalDeductionsList = new SpecialisedObservableCollection<AccountTransactionAmountOverviewViewModel>(NavigationContext, Entity.TotalDeductions.Select(x => new AccountTransactionAmountOverviewViewModel(x, VesselId, VesselName, NavigationContext, OBAccountType.CrewAllotmentAccount) { ActionCommandMethod = ActionMethod }).ToList());
                }
            }

            // One dictionary instance is handed to every tile as ParametersData, so a change to it
            // is seen by all of them at once. Dictionary.Add throws when a key already exists, so
            // Paramters must not already contain these keys when initialisation runs.
            if (Paramters == null)
            {
                Paramters = new Dictionary<string, object>();
            }

            Paramters.Add("VesselId", VesselId);
            Paramters.Add("VesselName", VesselName);

            // The true flag travels with every tile's parameters alongside the vessel id and name.
            Paramters.Add("IsVesselClickedKey", true);

            //Confirmed Allotment
            if (TotalConfirmedAllotmentAmount.HasValue && TotalConfirmedAllotmentAmount.HasValue)
            {
                // A present allotment total is converted from decimal to double for display, for
                // example 1250.50m becomes 1250.5. The tile uses the ConfirmedCrewAllotments
                // account type and the shared ActionMethod and Paramters.
                ConfirmedTotalAllotment = new LandingPageDetails()
                {
                    DecimalValue = Convert.ToDouble(TotalConfirmedAllotmentAmount.Value),
                    CommandData = ActionMethod,
                    ParametersData = Paramters,
                    Type = OBAccountType.ConfirmedCrewAllotments
                };
            }
            else
            {
                // A null allotment total still yields a tile, showing 0, so the view always has a
                // ConfirmedTotalAllotment to bind to and click.
                ConfirmedTotalAllotment = new LandingPageDetails()
                {
                    DecimalValue = 0,
                    CommandData = ActionMethod,
                    ParametersData = Paramters,
                    Type = OBAccountType.ConfirmedCrewAllotments
                };
            }


            // With spending data present, the seven categories are laid out in a fixed order:
            // cash, welfare, returned cash, others, slopchest, cash advance, provisions. Each
            // row's display name comes from the enum's description via EnumsHelper.GetDescription.
            if (TotalSpending != null)
            {
                if (TotalSpendingList == null)
                {
                    this.TotalSpendingList = new SpecialisedObservableCollection<AccountTransactionAmountOverviewViewModel>(
                        this.NavigationContext,
                        new List<AccountTransactionAmountOverviewViewModel>
                        {
                        new AccountTransactionAmountOverviewViewModel(new AccountTransactionAmountOverview {
                            Amount = TotalSpending.CashPurchases,
                            TransactionType =  OBTransactionType.CashPurchase,
                            TransactionTypeName = EnumsHelper.GetDescription(OBTransactionType.CashPurchase),
                        }, NavigationContext),

                        new AccountTransactionAmountOverviewViewModel(new AccountTransactionAmountOverview {
                            Amount =TotalSpending.WelfarePurchases,
                            TransactionType =  OBTransactionType.WelfarePurchase,
                            TransactionTypeName =  EnumsHelper.GetDescription(OBTransactionType.WelfarePurchase)
                        }, NavigationContext),
                        new AccountTransactionAmountOverviewViewModel(new AccountTransactionAmountOverview {
                            Amount =TotalSpending.CashReturnedToSpecifyParty,
                            TransactionType =  OBTransactionType.ReturnToOwnersCash,
                            TransactionTypeName =  EnumsHelper.GetDescription(OBTransactionType.ReturnToOwnersCash)
                        }, NavigationContext),
                        new AccountTransactionAmountOverviewViewModel(new AccountTransactionAmountOverview {
                            Amount = TotalSpending.Others,
                            TransactionType =  OBTransactionType.Others,
                            TransactionTypeName =  EnumsHelper.GetDescription(OBTransactionType.Others)
                        }, NavigationContext),
                        new AccountTransactionAmountOverviewViewModel(new AccountTransactionAmountOverview {
                            Amount = TotalSpending.SlopchestPurchases,
                            TransactionType =  OBTransactionType.SlopchestCrewPuchaseAndCISignedCopyReceived,
                            TransactionTypeName =  EnumsHelper.GetDescription(OBTransactionType.SlopchestCrewPuchaseAndCISignedCopyReceived)
                        }, NavigationContext),
                        new AccountTransactionAmountOverviewViewModel(new AccountTransactionAmountOverview {
                            Amount = TotalSpending.CashAdvanceToCrew,
                            TransactionType =  OBTransactionType.CashAdvanceToCrew,
                            TransactionTypeName =  EnumsHelper.GetDescription(OBTransactionType.CashAdvanceToCrew)
                        }, NavigationContext),
                        new AccountTransactionAmountOverviewViewModel(new AccountTransactionAmountOverview {
                            Amount = TotalSpending.Provisions,
                            TransactionType =  OBTransactionType.Provisions,
                            TransactionTypeName =  EnumsHelper.GetDescription(OBTransactionType.Provisions)
                        }, NavigationContext),
                        });
                }

                // The Division lists are filled only in this branch. Without TotalSpending they
                // keep whatever value they held before, which is null unless OnCreated set them.
                if (TotalEarningsDivision == null)
                {
                    TotalEarningsDivision = new List<AccountTransactionAmountOverviewViewModel>();
                }

                if (TotalEarningsList != null)
                {
                    // Each earnings row is copied into a new plain view model carrying only
                    // amount, type and name. The copies have no vessel id, account type or
                    // ActionCommandMethod, so clicks on them do not reach ActionMethod. AddRange
                    // appends, so the list grows by one entry per earnings row each time this step
                    // runs.
                    TotalEarningsDivision.AddRange(TotalEarningsList.Select(x => new AccountTransactionAmountOverviewViewModel(new AccountTransactionAmountOverview { Amount = x.Amount, TransactionType = x.TransactionType, TransactionTypeName = x.Entity.TransactionTypeName }
                        , NavigationContext)));
                }


                if (TotalDeductionsDivision == null)
                {
                    TotalDeductionsDivision = new List<AccountTransactionAmountOverviewViewModel>();
                }

                if (TotalDeductionsList != null)
                {
                    // Deduction rows are copied the same way as earnings rows, dropping vessel
                    // details, account type and action so the result serves only as a breakdown.
                    TotalDeductionsDivision.AddRange(TotalDeductionsList.Select(x => new AccountTransactionAmountOverviewViewModel(new AccountTransactionAmountOverview { Amount = x.Amount, TransactionType = x.TransactionType, TransactionTypeName = x.Entity.TransactionTypeName }
                        , NavigationContext)));
                }


                // The tiles below mirror the seven TotalSpendingList rows one for one. Each pairs
                // its decimal amount, as a double, with the matching transaction type,
                // ActionMethod and the shared Paramters, so the owner's handler can tell from Type
                // which tile was clicked.
                CashPurchase = new LandingPageDetails()
                {
                    DecimalValue = Convert.ToDouble(TotalSpending.CashPurchases),
                    CommandData = ActionMethod,
                    Type = OBTransactionType.CashPurchase,
                    ParametersData = Paramters,
                };
                WelfarePurchase = new LandingPageDetails()
                {
                    DecimalValue = Convert.ToDouble(TotalSpending.WelfarePurchases),
                    CommandData = ActionMethod,
                    Type = OBTransactionType.WelfarePurchase,
                    ParametersData = Paramters,
                };
                CashReturnToSpecificParty = new LandingPageDetails()
                {
                    DecimalValue = Convert.ToDouble(TotalSpending.CashReturnedToSpecifyParty),
                    CommandData = ActionMethod,
                    Type = OBTransactionType.ReturnToOwnersCash,
                    ParametersData = Paramters,
                };
                Others = new LandingPageDetails()
                {
                    DecimalValue = Convert.ToDouble(TotalSpending.Others),
                    CommandData = ActionMethod,
                    Type = OBTransactionType.Others,
                    ParametersData = Paramters,
                };
                SlopchestPurchase = new LandingPageDetails()
                {
                    DecimalValue = Convert.ToDouble(TotalSpending.SlopchestPurchases),
                    CommandData = ActionMethod,
                    Type = OBTransactionType.SlopchestCrewPuchaseAndCISignedCopyReceived,
                    ParametersData = Paramters,
                };
                CashAdvance = new LandingPageDetails()
                {
                    DecimalValue = Convert.ToDouble(TotalSpending.CashAdvanceToCrew),
                    CommandData = ActionMethod,
                    Type = OBTransactionType.CashAdvanceToCrew,
                    ParametersData = Paramters,
                };
                Provision = new LandingPageDetails()
                {
                    DecimalValue = Convert.ToDouble(TotalSpending.Provisions),
                    CommandData = ActionMethod,
                    Type = OBTransactionType.Provisions,
                    ParametersData = Paramters,
                };

                if (TotalSpending != null)
                {
                    // TotalPayments is written back onto the spending object as the sum of all
                    // seven categories. For example, 100 + 20 + 0 + 5 + 30 + 10 + 35 gives 200. It
                    // is computed once here and is not recomputed when a category amount changes
                    // later.
                    TotalSpending.TotalPayments = TotalSpending.CashPurchases + TotalSpending.WelfarePurchases + TotalSpending.CashReturnedToSpecifyParty + TotalSpending.Others +
                    TotalSpending.SlopchestPurchases + TotalSpending.CashAdvanceToCrew + TotalSpending.Provisions;
                }

            }
            else
            {
                // Without spending data the list still gets the same seven categories in the same
                // order, each with amount 0 and no TransactionTypeName, so the layout stays
                // stable. In this branch no spending tiles are created and the tile properties
                // stay null.
                if (TotalSpendingList == null)
                {
                    this.TotalSpendingList = new SpecialisedObservableCollection<AccountTransactionAmountOverviewViewModel>(
                        this.NavigationContext,
                        new List<AccountTransactionAmountOverviewViewModel>
                        {
                        new AccountTransactionAmountOverviewViewModel(new AccountTransactionAmountOverview {
                            Amount = 0,
                            TransactionType =  OBTransactionType.CashPurchase,
                        }, NavigationContext),

                        new AccountTransactionAmountOverviewViewModel(new AccountTransactionAmountOverview {
                            Amount =0,
                            TransactionType =  OBTransactionType.WelfarePurchase,
                        }, NavigationContext),
                        new AccountTransactionAmountOverviewViewModel(new AccountTransactionAmountOverview {
                            Amount = 0,
                            TransactionType =  OBTransactionType.ReturnToOwnersCash,
                        }, NavigationContext),
                        new AccountTransactionAmountOverviewViewModel(new AccountTransactionAmountOverview {
                            Amount = 0,
                            TransactionType =  OBTransactionType.Others,
                        }, NavigationContext),
                        new AccountTransactionAmountOverviewViewModel(new AccountTransactionAmountOverview {
                            Amount = 0,
                            TransactionType =  OBTransactionType.SlopchestCrewPuchaseAndCISignedCopyReceived,
                        }, NavigationContext),
                        new AccountTransactionAmountOverviewViewModel(new AccountTransactionAmountOverview {
                            Amount = 0,
                            TransactionType = OBTransactionType.CashAdvanceToCrew,
                        }, NavigationContext),
                        new AccountTransactionAmountOverviewViewModel(new AccountTransactionAmountOverview {
                            Amount = 0,
                            TransactionType =  OBTransactionType.Provisions,
                        }, NavigationContext),
                        });
                }
            }
        }
     



        #region Fields
        /// <summary>
        /// Callback set by the owning view model. ActionMethod invokes it for every tile and
        /// account row click. Cleanup sets it back to null, after which clicks do nothing.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;

        /// <summary>
        /// SetMonthList uses this month as the newest month of its six-month window and leaves
        /// CashToMasterList untouched when it has no value.
        /// </summary>
        private DateTime? _selectedMonth;
        private bool _isSelected;
        private string _vesselMasterName;
        private string _chiefEnggName;
        private int _vesselAge;
        private bool _isActionsOpen;
        /// <summary>
        /// The four lists built by OnInitialised are owned here. Cleanup calls Cleanup on each one
        /// before dropping it.
        /// </summary>
        private SpecialisedObservableCollection<AccountTransactionAmountOverviewViewModel> _totalSpendingList;
        private SpecialisedObservableCollection<AccountTransactionAmountOverviewViewModel> _totalEarningsList;
        private SpecialisedObservableCollection<AccountTransactionAmountOverviewViewModel> _confirmedAllotmentList;
        private SpecialisedObservableCollection<AccountTransactionAmountOverviewViewModel> _totalDeductionsList;
        private SpecialisedObservableCollection<AccountTransactionAmountOverviewViewModel> _cashToMasterList;
        private bool _isTotalSpendingSelected;
        private bool _isTotalEaringSelected;
        private bool _isTotalDeductionSelected;
        private bool _isAllotmentSelected;
        /// <summary>
        /// The Division lists hold copies of the earnings and deduction rows, not the rows
        /// themselves, so clearing them leaves the source lists intact.
        /// </summary>
        private List<AccountTransactionAmountOverviewViewModel> _totalEarningsDivision;
        private List<AccountTransactionAmountOverviewViewModel> _totalDeductionsDivision;
        /// <summary>
        /// One dictionary shared by reference with every LandingPageDetails tile built in
        /// OnInitialised.
        /// </summary>
        private Dictionary<string, object> _paramters;
        private List<DateTime?> _monthList;
        private AccountTransactionAmountOverviewViewModel _confirmedAllotments;
        private VesselSentinelScoreResponseViewModel _vesselSentinelValue;
        /// <summary>
        /// Command instances are created lazily on first read and cached in these fields.
        /// </summary>
        private RelayCommand _vesselMasterCommand;
        private RelayCommand _viewVOIDetailsCommand;
        private RelayCommand _navigateVoyageReportingCommand;

        #endregion

        #region Properties

        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(() => IsSelected, ref _isSelected, value); }
        }

        /// <summary>
        /// Derived only from IsNextPositionAvailable: true gives OnSite, false gives Auxilary. It
        /// has no notification of its own; the IsNextPositionAvailable setter raises only its own
        /// property name.
        /// </summary>
        public KPI VesselPosition
        {
            get
            {
                return this.IsNextPositionAvailable ? KPI.OnSite : KPI.Auxilary;
            }
        }


        public string VesselMasterName
        {
            get { return _vesselMasterName; }
            set { Set(() => VesselMasterName, ref _vesselMasterName, value); }
        }
        public string ChiefEnggName
        {
            get { return _chiefEnggName; }
            set { Set(() => ChiefEnggName, ref _chiefEnggName, value); }
        }
        /// <summary>
        /// Set once from VesselBuiltDate during OnInitialised and otherwise only by assignment from
        /// outside.
        /// </summary>
        public int VesselAge
        {
            get { return _vesselAge; }
            set { Set(() => VesselAge, ref _vesselAge, value); }
        }

        public bool IsActionsOpen
        {
            get { return _isActionsOpen; }
            set { Set(() => IsActionsOpen, ref _isActionsOpen, value); }
        }

        public SpecialisedObservableCollection<AccountTransactionAmountOverviewViewModel> TotalSpendingList
        {
            get { return _totalSpendingList; }
            set { Set(() => TotalSpendingList, ref _totalSpendingList, value); }
        }
        public SpecialisedObservableCollection<AccountTransactionAmountOverviewViewModel> TotalEarningsList
        {
            get { return _totalEarningsList; }
            set { Set(() => TotalEarningsList, ref _totalEarningsList, value); }
        }

        public SpecialisedObservableCollection<AccountTransactionAmountOverviewViewModel> ConfirmedAllotmentList
        {
            get { return _confirmedAllotmentList; }
            set { Set(() => ConfirmedAllotmentList, ref _confirmedAllotmentList, value); }
        }


        public SpecialisedObservableCollection<AccountTransactionAmountOverviewViewModel> TotalDeductionsList
        {
            get { return _totalDeductionsList; }
            set { Set(() => TotalDeductionsList, ref _totalDeductionsList, value); }
        }
        /// <summary>
        /// SetMonthList replaces this collection with a new six-entry one, which raises the change
        /// for bindings.
        /// </summary>
        public SpecialisedObservableCollection<AccountTransactionAmountOverviewViewModel> CashToMasterList
        {
            get { return _cashToMasterList; }
            set { Set(() => CashToMasterList, ref _cashToMasterList, value); }
        }
        public bool IsTotalSpendingSelected
        {
            get { return _isTotalSpendingSelected; }
            set { Set(() => IsTotalSpendingSelected, ref _isTotalSpendingSelected, value); }
        }

        public bool IsTotalEaringSelected
        {
            get { return _isTotalEaringSelected; }
            set { Set(() => IsTotalEaringSelected, ref _isTotalEaringSelected, value); }
        }

        public bool IsTotalDeductionSelected
        {
            get { return _isTotalDeductionSelected; }
            set { Set(() => IsTotalDeductionSelected, ref _isTotalDeductionSelected, value); }
        }
        public bool IsAllotmentSelected
        {
            get { return _isAllotmentSelected; }
            set { Set(() => IsAllotmentSelected, ref _isAllotmentSelected, value); }
        }
        /// <summary>
        /// A plain List, so adding to it raises no collection notification; only assigning a new
        /// list raises the property change.
        /// </summary>
        public List<AccountTransactionAmountOverviewViewModel> TotalEarningsDivision
        {
            get { return _totalEarningsDivision; }
            set { Set(() => TotalEarningsDivision, ref _totalEarningsDivision, value); }
        }
        public List<AccountTransactionAmountOverviewViewModel> TotalDeductionsDivision
        {
            get { return _totalDeductionsDivision; }
            set { Set(() => TotalDeductionsDivision, ref _totalDeductionsDivision, value); }
        }

        /// <summary>
        /// Replacing this dictionary after initialisation does not update the tiles, which keep a
        /// reference to the instance they were given.
        /// </summary>
        public Dictionary<string, object> Paramters
        {
            get { return _paramters; }
            set { Set(() => Paramters, ref _paramters, value); }
        }

        public List<DateTime?> MonthList
        {
            get { return _monthList; }
            set { Set(() => MonthList, ref _monthList, value); }
        }


        public AccountTransactionAmountOverviewViewModel ConfirmedAllotments
        {
            get { return _confirmedAllotments; }
            set { Set(() => ConfirmedAllotments, ref _confirmedAllotments, value); }
        }

        public VesselSentinelScoreResponseViewModel VesselSentinelValue
        {
            get { return _vesselSentinelValue; }
            set { Set(() => VesselSentinelValue, ref _vesselSentinelValue, value); }
        }
        #region  VMToModelMapping
        /// <summary>
        /// Every entity-mapped property in this region follows one pattern. A read returns the
        /// type's default when Entity is null, and a write is ignored entirely in that case. The
        /// Changing hook may rewrite the value by ref before comparison. The entity is updated,
        /// marked dirty through AddConditionalIsDirty and followed by the Changed hook only when
        /// the value differs by object.Equals. PropertyChanged is raised even when the value was
        /// equal.
        /// </summary>
        public string VesselId
        {
            get { return this.Entity == null ? default(string) : this.Entity.VesselId; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVesselIdChanging(ref value);
                    // object.Equals on strings compares content, so assigning an equal string
                    // neither marks the wrapper dirty nor calls OnVesselIdChanged.
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                        this.OnVesselIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
        public string VesselCoyId
        {
            get { return this.Entity == null ? default(string) : this.Entity.VesselCoyId; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVesselCoyIdChanging(ref value);
                    if (!object.Equals(this.Entity.VesselCoyId, value))
                    {
                        this.Entity.VesselCoyId = value;
                        this.AddConditionalIsDirty();
                        this.OnVesselCoyIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.VesselCoyId);
                }
            }
        }
        /// <summary>
        /// VesselName is copied into Paramters and the earnings and deduction rows only during
        /// OnInitialised, so later changes do not reach those copies.
        /// </summary>
        public string VesselName
        {
            get { return this.Entity == null ? default(string) : this.Entity.VesselName; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVesselNameChanging(ref value);
                    if (!object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                        this.OnVesselNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }
        public string VesselDescription
        {
            get { return this.Entity == null ? default(string) : this.Entity.VesselDescription; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVesselDescriptionChanging(ref value);
                    if (!object.Equals(this.Entity.VesselDescription, value))
                    {
                        this.Entity.VesselDescription = value;
                        this.AddConditionalIsDirty();
                        this.OnVesselDescriptionChanged();
                    }
                    this.RaisePropertyChanged(() => this.VesselDescription);
                }
            }
        }
        /// <summary>
        /// Changing this after construction does not recompute VesselAge here; only OnInitialised
        /// derives the age from it.
        /// </summary>
        public Nullable<DateTime> VesselBuiltDate
        {
            get { return this.Entity == null ? default(Nullable<DateTime>) : this.Entity.VesselBuiltDate; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVesselBuiltDateChanging(ref value);
                    if (!object.Equals(this.Entity.VesselBuiltDate, value))
                    {
                        this.Entity.VesselBuiltDate = value;
                        this.AddConditionalIsDirty();
                        this.OnVesselBuiltDateChanged();
                    }
                    this.RaisePropertyChanged(() => this.VesselBuiltDate);
                }
            }
        }
        /// <summary>
        /// Drives VesselPosition, whose value follows this flag but whose change is not announced
        /// by this setter.
        /// </summary>
        public bool IsNextPositionAvailable
        {
            get { return this.Entity == null ? default(bool) : this.Entity.IsNextPositionAvailable; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnIsNextPositionAvailableChanging(ref value);
                    if (!object.Equals(this.Entity.IsNextPositionAvailable, value))
                    {
                        this.Entity.IsNextPositionAvailable = value;
                        this.AddConditionalIsDirty();
                        this.OnIsNextPositionAvailableChanged();
                    }
                    this.RaisePropertyChanged(() => this.IsNextPositionAvailable);
                }
            }
        }
        /// <summary>
        /// A nullable int compared through object.Equals, so a change from null to 0 counts as a
        /// change and marks the wrapper dirty.
        /// </summary>
        public Nullable<Int32> VoiRatingValue
        {
            get { return this.Entity == null ? default(Nullable<Int32>) : this.Entity.VoiRatingValue; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVoiRatingValueChanging(ref value);
                    if (!object.Equals(this.Entity.VoiRatingValue, value))
                    {
                        this.Entity.VoiRatingValue = value;
                        this.AddConditionalIsDirty();
                        this.OnVoiRatingValueChanged();
                    }
                    this.RaisePropertyChanged(() => this.VoiRatingValue);
                }
            }
        }
        public string VoiRatingColor
        {
            get { return this.Entity == null ? default(string) : this.Entity.VoiRatingColor; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVoiRatingColorChanging(ref value);
                    if (!object.Equals(this.Entity.VoiRatingColor, value))
                    {
                        this.Entity.VoiRatingColor = value;
                        this.AddConditionalIsDirty();
                        this.OnVoiRatingColorChanged();
                    }
                    this.RaisePropertyChanged(() => this.VoiRatingColor);
                }
            }
        }
        public string VoiRatingId
        {
            get { return this.Entity == null ? default(string) : this.Entity.VoiRatingId; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVoiRatingIdChanging(ref value);
                    if (!object.Equals(this.Entity.VoiRatingId, value))
                    {
                        this.Entity.VoiRatingId = value;
                        this.AddConditionalIsDirty();
                        this.OnVoiRatingIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.VoiRatingId);
                }
            }
        }
        public string VoiRatingImpact
        {
            get { return this.Entity == null ? default(string) : this.Entity.VoiRatingImpact; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVoiRatingImpactChanging(ref value);
                    if (!object.Equals(this.Entity.VoiRatingImpact, value))
                    {
                        this.Entity.VoiRatingImpact = value;
                        this.AddConditionalIsDirty();
                        this.OnVoiRatingImpactChanged();
                    }
                    this.RaisePropertyChanged(() => this.VoiRatingImpact);
                }
            }
        }
        public Nullable<Decimal> RightShipValue
        {
            get { return this.Entity == null ? default(Nullable<Decimal>) : this.Entity.RightShipValue; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnRightShipValueChanging(ref value);
                    if (!object.Equals(this.Entity.RightShipValue, value))
                    {
                        this.Entity.RightShipValue = value;
                        this.AddConditionalIsDirty();
                        this.OnRightShipValueChanged();
                    }
                    this.RaisePropertyChanged(() => this.RightShipValue);
                }
            }
        }
        public string GHGRating
        {
            get { return this.Entity == null ? default(string) : this.Entity.GHGRating; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnGHGRatingChanging(ref value);
                    if (!object.Equals(this.Entity.GHGRating, value))
                    {
                        this.Entity.GHGRating = value;
                        this.AddConditionalIsDirty();
                        this.OnGHGRatingChanged();
                    }
                    this.RaisePropertyChanged(() => this.GHGRating);
                }
            }
        }
        public string GHGRatingBackgroundColor
        {
            get { return this.Entity == null ? default(string) : this.Entity.GHGRatingBackgroundColor; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnGHGRatingBackgroundColorChanging(ref value);
                    if (!object.Equals(this.Entity.GHGRatingBackgroundColor, value))
                    {
                        this.Entity.GHGRatingBackgroundColor = value;
                        this.AddConditionalIsDirty();
                        this.OnGHGRatingBackgroundColorChanged();
                    }
                    this.RaisePropertyChanged(() => this.GHGRatingBackgroundColor);
                }
            }
        }
        public string GHGRatingFontColor
        {
            get { return this.Entity == null ? default(string) : this.Entity.GHGRatingFontColor; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnGHGRatingFontColorChanging(ref value);
                    if (!object.Equals(this.Entity.GHGRatingFontColor, value))
                    {
                        this.Entity.GHGRatingFontColor = value;
                        this.AddConditionalIsDirty();
                        this.OnGHGRatingFontColorChanged();
                    }
                    this.RaisePropertyChanged(() => this.GHGRatingFontColor);
                }
            }
        }
        /// <summary>
        /// A non-nullable decimal, so a missing Entity reads as 0 rather than null. Because decimal
        /// equality ignores trailing zeros, 1.50m and 1.5m compare equal here, and assigning one
        /// over the other does not mark dirty.
        /// </summary>
        public decimal CIIRatingValue
        {
            get { return this.Entity == null ? default(decimal) : this.Entity.CIIRatingValue; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCIIRatingValueChanging(ref value);
                    if (!object.Equals(this.Entity.CIIRatingValue, value))
                    {
                        this.Entity.CIIRatingValue = value;
                        this.AddConditionalIsDirty();
                        this.OnCIIRatingValueChanged();
                    }
                    this.RaisePropertyChanged(() => this.CIIRatingValue);
                }
            }
        }
        public string CIIRatingGrade
        {
            get { return this.Entity == null ? default(string) : this.Entity.CIIRatingGrade; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCIIRatingGradeChanging(ref value);
                    if (!object.Equals(this.Entity.CIIRatingGrade, value))
                    {
                        this.Entity.CIIRatingGrade = value;
                        this.AddConditionalIsDirty();
                        this.OnCIIRatingGradeChanged();
                    }
                    this.RaisePropertyChanged(() => this.CIIRatingGrade);
                }
            }
        }
        public string CIIRatingColor
        {
            get { return this.Entity == null ? default(string) : this.Entity.CIIRatingColor; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCIIRatingColorChanging(ref value);
                    if (!object.Equals(this.Entity.CIIRatingColor, value))
                    {
                        this.Entity.CIIRatingColor = value;
                        this.AddConditionalIsDirty();
                        this.OnCIIRatingColorChanged();
                    }
                    this.RaisePropertyChanged(() => this.CIIRatingColor);
                }
            }
        }
        public Nullable<Decimal> CIIAttainedValue
        {
            get { return this.Entity == null ? default(Nullable<Decimal>) : this.Entity.CIIAttainedValue; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCIIAttainedValueChanging(ref value);
                    if (!object.Equals(this.Entity.CIIAttainedValue, value))
                    {
                        this.Entity.CIIAttainedValue = value;
                        this.AddConditionalIsDirty();
                        this.OnCIIAttainedValueChanged();
                    }
                    this.RaisePropertyChanged(() => this.CIIAttainedValue);
                }
            }
        }
        public string PLKIDRecordType
        {
            get { return this.Entity == null ? default(string) : this.Entity.PLKIDRecordType; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnPLKIDRecordTypeChanging(ref value);
                    if (!object.Equals(this.Entity.PLKIDRecordType, value))
                    {
                        this.Entity.PLKIDRecordType = value;
                        this.AddConditionalIsDirty();
                        this.OnPLKIDRecordTypeChanged();
                    }
                    this.RaisePropertyChanged(() => this.PLKIDRecordType);
                }
            }
        }
        public string VesselBaseCurrency
        {
            get { return this.Entity == null ? default(string) : this.Entity.VesselBaseCurrency; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVesselBaseCurrencyChanging(ref value);
                    if (!object.Equals(this.Entity.VesselBaseCurrency, value))
                    {
                        this.Entity.VesselBaseCurrency = value;
                        this.AddConditionalIsDirty();
                        this.OnVesselBaseCurrencyChanged();
                    }
                    this.RaisePropertyChanged(() => this.VesselBaseCurrency);
                }
            }
        }
        /// <summary>
        /// object.Equals on a reference type uses reference equality unless CashAccountOverview
        /// overrides Equals. Assigning a new spending object does not rebuild TotalSpendingList,
        /// the tiles or TotalPayments, which OnInitialised derives only once.
        /// </summary>
        public CashAccountOverview TotalSpending
        {
            get { return this.Entity == null ? default(CashAccountOverview) : this.Entity.TotalSpending; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnTotalSpendingChanging(ref value);
                    if (!object.Equals(this.Entity.TotalSpending, value))
                    {
                        this.Entity.TotalSpending = value;
                        this.AddConditionalIsDirty();
                        this.OnTotalSpendingChanged();
                    }
                    this.RaisePropertyChanged(() => this.TotalSpending);
                }
            }
        }
        /// <summary>
        /// Read once in OnInitialised to build ConfirmedTotalAllotment. A null value there gives a
        /// tile showing 0.
        /// </summary>
        public Nullable<Decimal> TotalConfirmedAllotmentAmount
        {
            get { return this.Entity == null ? default(Nullable<Decimal>) : this.Entity.TotalConfirmedAllotmentAmount; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnTotalConfirmedAllotmentAmountChanging(ref value);
                    if (!object.Equals(this.Entity.TotalConfirmedAllotmentAmount, value))
                    {
                        this.Entity.TotalConfirmedAllotmentAmount = value;
                        this.AddConditionalIsDirty();
                        this.OnTotalConfirmedAllotmentAmountChanged();
                    }
                    this.RaisePropertyChanged(() => this.TotalConfirmedAllotmentAmount);
                }
            }
        }
        #endregion

        #endregion

        #region Commands implementation

        /// <summary>
        /// Runs GetVesselMaster on execute. Cleanup drops this cached command, so a later read
        /// creates a new one.
        /// </summary>
        public RelayCommand VesselMasterCommand
        {
            get
            {
                return _vesselMasterCommand ?? (_vesselMasterCommand = new RelayCommand(GetVesselMaster));
            }
        }

        public RelayCommand ViewVOIDetailsCommand
        {
            get
            {
                return _viewVOIDetailsCommand ?? (_viewVOIDetailsCommand = new RelayCommand(ViewVOIDetails));
            }
        }

        /// <summary>
        /// Opens voyage reporting for this vessel through NavigateVoyageReport.
        /// </summary>
        public RelayCommand NavigateVoyageReportingCommand
        {
            get
            {
                return _navigateVoyageReportingCommand ?? (_navigateVoyageReportingCommand = new RelayCommand(NavigateVoyageReport));
            }
        }
        #endregion Commands implementation

        #region Methods

        /// <summary>
        /// Rebuilds CashToMasterList as exactly six entries, from the selected month back five
        /// months, newest first. For example, a selected March gives March, February, January, then
        /// December, November and October of the previous year. AddMonths handles the year
        /// rollover, so month and year are read from the same shifted date.
        /// </summary>
        public void SetMonthList()
        {

            if (CashToMasterList != null)
            {
                CashToMasterList.OrderByDescending(x => x.TransactionDate);
                SpecialisedObservableCollection<AccountTransactionAmountOverviewViewModel> groupedCashToMaster = new SpecialisedObservableCollection<AccountTransactionAmountOverviewViewModel>();
                if (_selectedMonth.HasValue)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        int monthno = _selectedMonth.Value.AddMonths(-i).Month;
                        int year = _selectedMonth.Value.AddMonths(-i).Year;

                        // FirstOrDefault keeps only the first entry found for a month, in the
                        // list's current order. Entries without a TransactionDate never match and
                        // are dropped from the result.
                        var item = CashToMasterList.FirstOrDefault(x => x.TransactionDate.HasValue && x.TransactionDate.Value.Month == monthno && x.TransactionDate.Value.Year == year);
                        if (item != null)
                        {
                            groupedCashToMaster.Add(item);
                        }
                        else
                        {
                            // A month with no data gets a placeholder dated the first of that
                            // month with the default amount, so the view always shows six
                            // consecutive months.
                            groupedCashToMaster.Add(new AccountTransactionAmountOverviewViewModel(new AccountTransactionAmountOverview { TransactionDate = new DateTime(year, monthno, 1) }, NavigationContext));
                        }
                    }

                    // The new collection replaces the old one through the property, which raises
                    // the change so bindings rebind.
                    CashToMasterList = groupedCashToMaster;
                }

            }

        }

        /// <summary>
        /// Loads the vessel's senior officers and fills the master and chief engineer names.
        /// Releasing the current token before creating a new one cancels any earlier request still
        /// running from this view model, so repeated clicks leave only the newest call active.
        /// </summary>
        private async void GetVesselMaster()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            List<OnboardSeniorOfficer> seniorOfficer = null;

            // AddIsBusy is balanced by RemoveIsBusy in finally, so the busy indicator is released
            // whether the call returns, is cancelled or throws.
            try
            {
                // A blank VesselId skips the service call. seniorOfficer then stays null and both
                // names are cleared below.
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

            // A cancelled call also arrives here with seniorOfficer null and clears both names;
            // the newer call sets them again when it returns.
            if (seniorOfficer != null && seniorOfficer.Any())
            {
                // Rank is compared with the enum key value from EnumsHelper.GetKeyValue. When
                // several officers share a rank, the first in service order wins, and a rank with
                // no officer yields null.
                VesselMasterName = seniorOfficer.Where(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.Master)).Select(x => x.FullName).FirstOrDefault();
                ChiefEnggName = seniorOfficer.Where(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.ChiefEngineer)).Select(x => x.FullName).FirstOrDefault();
            }
            else
            {
                VesselMasterName = null;
                ChiefEnggName = null;
            }
        }

        /// <summary>
        /// Single entry point for tile and row clicks: tiles carry it as CommandData and earnings
        /// and deduction rows as ActionCommandMethod. It forwards the clicked details to the
        /// owner's delegate and does nothing when that delegate is unset, for example after
        /// Cleanup.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod(details);
            }
        }

        /// <summary>
        /// Opens the operational index details dialog in this view model's navigation context,
        /// passing only the vessel id.
        /// </summary>
        void ViewVOIDetails()
        {
            CommonViewNavigationParameter commonViewNavigationParameter = new CommonViewNavigationParameter()
            {
                VesselId = VesselId
            };
            VMService.ModuleNavigationService.Common.NavigateVesselOperationalIndexDetailsDialogView(this.NavigationContext, commonViewNavigationParameter);
        }

        /// <summary>
        /// Starts voyage reporting filtered to one month either side of the current local time. For
        /// example, a call in mid-June filters from mid-May to mid-July, time of day included. The
        /// vessel preview carries id, name and built date so the target can show the vessel without
        /// loading it again.
        /// </summary>
        private void NavigateVoyageReport()
        {
            VMService.ModuleNavigationService.VoyageReporting.NavigateStart(
                new VoyageListParameter()
                {
                    VesselId = VesselId,
                    FilterStartDate = DateTime.Now.AddMonths(-1),
                    FilterEndDate = DateTime.Now.AddMonths(1),
                    VesselDetail = new VesselPreview()
                    {
                        Id = VesselId,
                        Name = VesselName,
                        VesselBuiltDate =  VesselBuiltDate
                    }
                });
        }

        #endregion



        #region  Cleanup
        /// <summary>
        /// Releases everything OnInitialised built, each item guarded by a null check so Cleanup
        /// tolerates missing pieces. base.Cleanup runs last, after this class's own references are
        /// gone.
        /// </summary>
        public override void Cleanup()
        {
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod = null;
            }

            // Child collections get their own Cleanup before being dropped, so the row view models
            // they hold are released too.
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

            // The Division lists are only cleared, not cleaned item by item; their rows are copies
            // built in OnInitialised.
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

            // Clearing the dictionary empties it for every tile as well, because each tile's
            // ParametersData refers to this same instance.
            if (_paramters != null)
            {
                _paramters.Clear();
                _paramters = null;
            }

            // Each spending tile is cleaned and nulled through its property, which raises
            // PropertyChanged with the null value.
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

            // The allotment tile exists in both initialisation branches, so it is normally
            // non-null here.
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


            _vesselMasterCommand = null;
            base.Cleanup();
        }

        #endregion
        /// <summary>
        /// Hook declarations for the mapped properties. The Changing hooks can rewrite the incoming
        /// value by ref before comparison. A partial void method with no implementation is removed
        /// by the language, together with its calls.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnVesselCoyIdChanging(ref string value);
        partial void OnVesselCoyIdChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnVesselDescriptionChanging(ref string value);
        partial void OnVesselDescriptionChanged();
        partial void OnVesselBuiltDateChanging(ref Nullable<DateTime> value);
        partial void OnVesselBuiltDateChanged();
        partial void OnIsNextPositionAvailableChanging(ref bool value);
        partial void OnIsNextPositionAvailableChanged();
        partial void OnVoiRatingValueChanging(ref Nullable<Int32> value);
        partial void OnVoiRatingValueChanged();
        partial void OnVoiRatingColorChanging(ref string value);
        partial void OnVoiRatingColorChanged();
        partial void OnVoiRatingIdChanging(ref string value);
        partial void OnVoiRatingIdChanged();
        partial void OnVoiRatingImpactChanging(ref string value);
        partial void OnVoiRatingImpactChanged();
        partial void OnRightShipValueChanging(ref Nullable<Decimal> value);
        partial void OnRightShipValueChanged();
        partial void OnGHGRatingChanging(ref string value);
        partial void OnGHGRatingChanged();
        partial void OnGHGRatingBackgroundColorChanging(ref string value);
        partial void OnGHGRatingBackgroundColorChanged();
        partial void OnGHGRatingFontColorChanging(ref string value);
        partial void OnGHGRatingFontColorChanged();
        partial void OnCIIRatingValueChanging(ref decimal value);
        partial void OnCIIRatingValueChanged();
        partial void OnCIIRatingGradeChanging(ref string value);
        partial void OnCIIRatingGradeChanged();
        partial void OnCIIRatingColorChanging(ref string value);
        partial void OnCIIRatingColorChanged();
        partial void OnCIIAttainedValueChanging(ref Nullable<Decimal> value);
        partial void OnCIIAttainedValueChanged();
        partial void OnPLKIDRecordTypeChanging(ref string value);
        partial void OnPLKIDRecordTypeChanged();
        partial void OnVesselBaseCurrencyChanging(ref string value);
        partial void OnVesselBaseCurrencyChanged();
        partial void OnTotalSpendingChanging(ref CashAccountOverview value);
        partial void OnTotalSpendingChanged();
        partial void OnTotalConfirmedAllotmentAmountChanging(ref Nullable<Decimal> value);
        partial void OnTotalConfirmedAllotmentAmountChanged();

        /// <summary>
        /// These LandingPageDetails properties bypass Set and always raise PropertyChanged, even
        /// when the same value is assigned. They do no dirty tracking because they are not mapped
        /// to the entity.
        /// </summary>
        private LandingPageDetails _confirmedTotalAllotment;

        /// <summary>
        /// Built in OnInitialised from TotalConfirmedAllotmentAmount and carries the
        /// ConfirmedCrewAllotments account type.
        /// </summary>
        public LandingPageDetails ConfirmedTotalAllotment
        {
            get { return _confirmedTotalAllotment; }
            set
            {
                _confirmedTotalAllotment = value;
                RaisePropertyChanged(() => ConfirmedTotalAllotment);
            }
        }

        private LandingPageDetails _cashPurchase;

        /// <summary>
        /// Built only when TotalSpending was present at initialisation; otherwise it stays null for
        /// the view.
        /// </summary>
        public LandingPageDetails CashPurchase
        {
            get { return _cashPurchase; }
            set
            {
                _cashPurchase = value;
                RaisePropertyChanged(() => CashPurchase);
            }
        }

        private LandingPageDetails _welfarePurchase;

        public LandingPageDetails WelfarePurchase
        {
            get { return _welfarePurchase; }
            set
            {
                _welfarePurchase = value;
                RaisePropertyChanged(() => WelfarePurchase);
            }
        }

        private LandingPageDetails _cashReturnToSpecificParty;

        public LandingPageDetails CashReturnToSpecificParty
        {
            get { return _cashReturnToSpecificParty; }
            set
            {
                _cashReturnToSpecificParty = value;
                RaisePropertyChanged(() => CashReturnToSpecificParty);
            }
        }

        private LandingPageDetails _others;

        /// <summary>
        /// Holds the tile for the Others spending category and shares its name with that enum
        /// member only.
        /// </summary>
        public LandingPageDetails Others
        {
            get { return _others; }
            set
            {
                _others = value;
                RaisePropertyChanged(() => Others);
            }
        }

        private LandingPageDetails _slopchestPurchase;

        /// <summary>
        /// Tile for the slopchest category, typed SlopchestCrewPuchaseAndCISignedCopyReceived to
        /// match its TotalSpendingList row.
        /// </summary>
        public LandingPageDetails SlopchestPurchase
        {
            get { return _slopchestPurchase; }
            set
            {
                _slopchestPurchase = value;
                RaisePropertyChanged(() => SlopchestPurchase);
            }
        }

        private LandingPageDetails _cashAdvance;

        public LandingPageDetails CashAdvance
        {
            get { return _cashAdvance; }
            set
            {
                _cashAdvance = value;
                RaisePropertyChanged(() => CashAdvance);
            }
        }

        private LandingPageDetails _provision;

        /// <summary>
        /// Last of the seven spending tiles, matching the final Provisions row in
        /// TotalSpendingList.
        /// </summary>
        public LandingPageDetails Provision
        {
            get { return _provision; }
            set
            {
                _provision = value;
                RaisePropertyChanged(() => Provision);
            }
        }

    }
}
