/*
 * Wraps one customer-group account mapping row for editing. The row holds an account code and
 * eleven auxiliary short codes, each with a matching Is* flag. Picking an account in AccountLookup
 * runs AccountCodeLookupSelectedItemChanged, which clears the codes, fetches the account's
 * applicable-auxiliary flags through EnsureApplicableAuxiliaries and builds AuxiliaryLookups from
 * them. Selections made in those lookups flow back through OnChangeOfAuxiliarySelectedItem into
 * the row's short codes and the AuxCount text. The two commands reuse the cached flags: one
 * resolves the filled codes into display entries, the other reopens the lookups for editing. Each
 * service call replaces the row's single cancellation token and raises its busy counter, so
 * starting a newer request cancels an older one still running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel.AuxiliaryControls;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Invoicing
{
    public partial class GetCustGroupAccMappingResponseViewModel : BaseEntityWrapper<GetCustGroupAccMappingResponse>
    {
        #region Variables

        /// <summary>
        /// Company id sent with each auxiliary request and handed to every lookup set built here.
        /// It is set by the constructor and can be replaced later through CoyId.
        /// </summary>
        private string _coyId;
        /// <summary>
        /// Chart header id copied into the account lookup filter and into the preselected account
        /// in OnInitialised. Because the filter receives the value at that moment, later changes
        /// here do not reach it.
        /// </summary>
        private string _chartHeaderId;

        /// <summary>
        /// Account id that _applicableAuxFlags was fetched for; EnsureApplicableAuxiliaries reuses
        /// the cached flags only while this matches the requested account.
        /// </summary>
        private string _applicableAuxFlagsForAccId;
        /// <summary>
        /// Number of applicable auxiliaries for the last fetched account. It is only overwritten
        /// when the new count is above zero, so an account with no applicable codes keeps the
        /// previous account's count unless a caller resets AuxCount itself.
        /// </summary>
        private int _applicableAuxCount;
        /// <summary>
        /// Applicable-auxiliary flags for the account in _applicableAuxFlagsForAccId. It is null
        /// before the first fetch, after a blank account id, after a cancelled fetch and after the
        /// account is cleared. MapAuxiliaryDetailFromResponse and InitializeAuxiliaryLookups read
        /// this field directly rather than taking a returned value.
        /// </summary>
        private ApplicableAccountAuxiliaries _applicableAuxFlags;
        private bool _isSelected;

        /// <summary>
        /// Display entries built by ShowAuxDetails. The whole list is replaced on each run and is
        /// never edited in place, which is what makes the plain List notify correctly.
        /// </summary>
        private List<Lookup> _auxiliaryList;
        private List<GetCustGroupAccMappingResponseViewModel> _accountList;

        /// <summary>
        /// Account picker created in OnInitialised, with AccountCodeLookupSelectedItemChanged as
        /// its selection callback.
        /// </summary>
        private ChartDetailAccountLookupControlViewModel _accountLookup;
        /// <summary>
        /// Per-auxiliary lookups for the current account. It starts as an empty instance, is
        /// rebuilt on each account change and each edit command, and is set to null when the
        /// account is cleared, so code that reads it checks for null first.
        /// </summary>
        private AuxiliaryLookupsViewModel _auxiliaryLookups;

        /// <summary>
        /// Both command fields are created on first access of their properties and then reused, so
        /// every binding shares one command instance.
        /// </summary>
        private RelayCommand<GetCustGroupAccMappingResponseViewModel> _showAuxDetailCommand;
        private RelayCommand<GetCustGroupAccMappingResponseViewModel> _showEditAuxLookupCommand;
        /// <summary>
        /// Text shown as filled codes over applicable codes, such as "2/4". It lives only on this
        /// view model and not on the entity, so setting it never marks the row dirty.
        /// </summary>
        private string _auxCount;

        #endregion

        #region Properties

        /// <summary>
        /// Each flag setter below writes through to the entity and marks the row dirty only on a
        /// real change, but always raises PropertyChanged so bindings refresh. With no entity the
        /// assignment is dropped silently.
        /// </summary>
        public bool? IsVessel
        {
            get => Entity?.IsVessel;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsVessel, value))
                    {
                        Entity.IsVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsVessel);
                }
            }
        }

        public bool? IsAuxGen1
        {
            get => Entity?.IsAuxGen1;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsAuxGen1, value))
                    {
                        Entity.IsAuxGen1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAuxGen1);
                }
            }
        }

        public bool? IsAuxGen2
        {
            get => Entity?.IsAuxGen2;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsAuxGen2, value))
                    {
                        Entity.IsAuxGen2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAuxGen2);
                }
            }
        }

        public bool? IsAuxGen3
        {
            get => Entity?.IsAuxGen3;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsAuxGen3, value))
                    {
                        Entity.IsAuxGen3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAuxGen3);
                }
            }
        }

        public bool? IsAuxVessel
        {
            get => Entity?.IsAuxVessel;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsAuxVessel, value))
                    {
                        Entity.IsAuxVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAuxVessel);
                }
            }
        }

        public bool? IsSeasonal
        {
            get => Entity?.IsSeasonal;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsSeasonal, value))
                    {
                        Entity.IsSeasonal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSeasonal);
                }
            }
        }

        public bool? IsNationality
        {
            get => Entity?.IsNationality;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsNationality, value))
                    {
                        Entity.IsNationality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsNationality);
                }
            }
        }

        public bool? IsRank
        {
            get => Entity?.IsRank;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsRank, value))
                    {
                        Entity.IsRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRank);
                }
            }
        }

        public bool? IsAUO
        {
            get => Entity?.IsAUO;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsAUO, value))
                    {
                        Entity.IsAUO = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAUO);
                }
            }
        }

        public bool? IsHFMC1
        {
            get => Entity?.IsHFMC1;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsHFMC1, value))
                    {
                        Entity.IsHFMC1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsHFMC1);
                }
            }
        }

        public bool? IsHFMC3
        {
            get => Entity?.IsHFMC3;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsHFMC3, value))
                    {
                        Entity.IsHFMC3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsHFMC3);
                }
            }
        }

        /// <summary>
        /// Uses the same write-through pattern, but ShowAuxDetails and UpdateAuxCount never read
        /// it. It only carries the value to and from the entity.
        /// </summary>
        public bool? IsIndirectCustomer
        {
            get => Entity?.IsIndirectCustomer;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsIndirectCustomer, value))
                    {
                        Entity.IsIndirectCustomer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsIndirectCustomer);
                }
            }
        }

        /// <summary>
        /// Follows the same write-through pattern as the flags. AccId is also the property checked
        /// by the validation rule, and it is the key used to fetch and cache the applicable
        /// auxiliaries.
        /// </summary>
        public string AccId
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.AccId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.AccId, value)))
                    {
                        Entity.AccId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccId);
                }
            }
        }

        public string AccDesc
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.AccDesc;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.AccDesc, value)))
                    {
                        Entity.AccDesc = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccDesc);
                }
            }
        }

        /// <summary>
        /// The short-code properties follow the same pattern. ResetAuxiliaryValues and
        /// OnChangeOfAuxiliarySelectedItem set them through these setters, so each value arriving
        /// from the lookups marks the row dirty whenever it really differs. Setting null where the
        /// code is already null changes nothing on the entity.
        /// </summary>
        public string VesselShortCode
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.VesselShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.VesselShortCode, value)))
                    {
                        Entity.VesselShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselShortCode);
                }
            }
        }

        public string AuxGen1ShortCode
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.AuxGen1ShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.AuxGen1ShortCode, value)))
                    {
                        Entity.AuxGen1ShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AuxGen1ShortCode);
                }
            }
        }

        public string AuxGen2ShortCode
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.AuxGen2ShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.AuxGen2ShortCode, value)))
                    {
                        Entity.AuxGen2ShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AuxGen2ShortCode);
                }
            }
        }

        public string AuxGen3ShortCode
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.AuxGen3ShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.AuxGen3ShortCode, value)))
                    {
                        Entity.AuxGen3ShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AuxGen3ShortCode);
                }
            }
        }

        public string AuxVesselShortCode
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.AuxVesselShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.AuxVesselShortCode, value)))
                    {
                        Entity.AuxVesselShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AuxVesselShortCode);
                }
            }
        }

        public string SeasonalShortCode
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.SeasonalShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.SeasonalShortCode, value)))
                    {
                        Entity.SeasonalShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SeasonalShortCode);
                }
            }
        }

        public string NationalityShortCode
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.NationalityShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.NationalityShortCode, value)))
                    {
                        Entity.NationalityShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NationalityShortCode);
                }
            }
        }

        public string RankShortCode
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.RankShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.RankShortCode, value)))
                    {
                        Entity.RankShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        public string AuoShortCode
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.AuoShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.AuoShortCode, value)))
                    {
                        Entity.AuoShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AuoShortCode);
                }
            }
        }

        public string HFMC1ShortCode
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.HFMC1ShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.HFMC1ShortCode, value)))
                    {
                        Entity.HFMC1ShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HFMC1ShortCode);
                }
            }
        }

        public string HFMC3ShortCode
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.HFMC3ShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.HFMC3ShortCode, value)))
                    {
                        Entity.HFMC3ShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HFMC3ShortCode);
                }
            }
        }

        /// <summary>
        /// Raises PropertyChanged on every set, even when the text is unchanged, and never touches
        /// dirty state. It is written by AccountCodeLookupSelectedItemChanged, UpdateAuxCount and
        /// OnInitialised.
        /// </summary>
        public string AuxCount
        {
            get
            {
                return _auxCount;
            }
            set
            {
                _auxCount = value;
                RaisePropertyChanged(() => AuxCount);
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// The entity starts empty; chhId restricts the account lookup to one chart and coyId is
        /// passed to every auxiliary request. OnInitialised must run last because it reads both
        /// fields.
        /// </summary>
        public GetCustGroupAccMappingResponseViewModel(INavigationContext context, string chhId, bool isStartMarkingDirty, string coyId)
            : base(new GetCustGroupAccMappingResponse(), context, true, isStartMarkingDirty, true)
        {
            _chartHeaderId = chhId;
            _coyId = coyId;

            // Runs inside the constructor, so the account lookup, the validation rule and the
            // empty lookup set all exist before any caller can use the row.
            OnInitialised();
        }
        #endregion

        #region Commands
        /// <summary>
        /// Has no CanExecute check, so it can run while AccId is blank. In that case no flags are
        /// fetched, the detail comes back with no names, and only the Is* flags decide which
        /// entries appear.
        /// </summary>
        public RelayCommand<GetCustGroupAccMappingResponseViewModel> ShowAuxDetailCommand
            => _showAuxDetailCommand ??= new RelayCommand<GetCustGroupAccMappingResponseViewModel>(p => ShowAuxDetails(p));
        /// <summary>
        /// Editing auxiliaries needs a selected account, since the applicable codes are looked up
        /// by account id.
        /// </summary>
        public RelayCommand<GetCustGroupAccMappingResponseViewModel> ShowEditAuxLookupCommand
            => _showEditAuxLookupCommand ??= new RelayCommand<GetCustGroupAccMappingResponseViewModel>(p => ShowEditAuxLookup(p), p => CanShowEditAuxDetails(p));
        #endregion

        #region Methods
        /// <summary>
        /// Ignores the command parameter and tests only this row's own account lookup. The answer
        /// therefore depends on the row that owns the command, not on the row passed in.
        /// </summary>
        private bool CanShowEditAuxDetails(GetCustGroupAccMappingResponseViewModel model)
        {
            return AccountLookup != null && AccountLookup.SelectedItem != null;
        }

        /// <summary>
        /// Builds the request or selection sent to the auxiliary services. A short code is passed
        /// only when the account's flags say that auxiliary applies, so a stale code left from
        /// another account is not sent. With no flags, only the company id is set.
        /// </summary>
        private AuxiliaryDetail MapAuxiliaryDetailFromResponse(GetCustGroupAccMappingResponseViewModel response, ApplicableAccountAuxiliaries applicableAux)
        {
            // Without flags nothing is known to apply, so every code stays null and the detail
            // carries only the company. GetAuxDetailsAsync checks for null flags before it gets
            // here, but InitializeAuxiliaryLookups relies on this branch.
            if (applicableAux == null)
                return new AuxiliaryDetail { CoyId = _coyId };

            // The row's short-code properties map to detail fields by position, not by name:
            // AuxGen1 is the department, AuxGen2 the employee, AuxGen3 the project, AuxVessel the
            // group, Seasonal the expense.
            return new AuxiliaryDetail
            {
                EntityVesselId = applicableAux.Vessel.HasValue ? response.VesselShortCode : null,
                DepartmentId = applicableAux.Department.HasValue ? response.AuxGen1ShortCode : null,
                EmployeeId = applicableAux.Employee.HasValue ? response.AuxGen2ShortCode : null,
                ProjectId = applicableAux.Project.HasValue ? response.AuxGen3ShortCode : null,
                GroupId = applicableAux.Group.HasValue ? response.AuxVesselShortCode : null,
                ExpenseId = applicableAux.Expense.HasValue ? response.SeasonalShortCode : null,
                Aux7Id = applicableAux.Aux7.HasValue ? response.NationalityShortCode : null,
                Aux8Id = applicableAux.Aux8.HasValue ? response.RankShortCode : null,
                Aux9Id = applicableAux.Aux9.HasValue ? response.AuoShortCode : null,
                Hfmc1ShortCode = applicableAux.Hfmc1.HasValue ? response.HFMC1ShortCode : null,
                Hfmc3ShortCode = applicableAux.Hfmc3.HasValue ? response.HFMC3ShortCode : null,
                CoyId = _coyId,
            };
        }

        /// <summary>
        /// async void because it is the body of a command; exceptions other than cancellation are
        /// not caught here. The list is replaced in one assignment at the end so the bound view
        /// updates once.
        /// </summary>
        private async void ShowAuxDetails(GetCustGroupAccMappingResponseViewModel response)
        {
            // A null parameter returns before any service call and leaves AuxiliaryList as it was.
            if (response == null)
                return;

            // Flags are fetched first because GetAuxDetailsAsync only sends codes that apply to
            // the account.
            ApplicableAccountAuxiliaries applicableAuxiliaries = await EnsureApplicableAuxiliaries(response.AccId);
            // Starts only after the flags have arrived. Both calls replace the row's cancellation
            // token, but they run one after the other, so the second replaces a token the first
            // has already finished with.
            AuxiliaryDetail auxiliaryDetail = await GetAuxDetailsAsync(response, applicableAuxiliaries);

            var auxiliaryList = new List<Lookup>();
            // Entries follow the row's Is* flags rather than the account's flags, so a code is
            // shown only where the row marks it as used. A null detail gives an empty list.
            if (auxiliaryDetail != null)
            {
                // Each entry takes Identifier and Description from the resolved detail, and
                // LookupCode from the enum description of the auxiliary kind. For example, with
                // IsVessel true and a detail holding a vessel id and name, one entry with those
                // two values is added first. The order of these blocks fixes the order of the
                // displayed list.
                if (response.IsVessel == true)
                {
                    auxiliaryList.Add(new Lookup
                    {
                        Description = auxiliaryDetail.EntityVesselName,
                        Identifier = auxiliaryDetail.EntityVesselId,
                        LookupCode = Auxiliary.Vessel.GetDescription().ToString()
                    });
                }

                if (response.IsAuxGen1 == true)
                {
                    auxiliaryList.Add(new Lookup
                    {
                        Description = auxiliaryDetail.DepartmentName,
                        Identifier = auxiliaryDetail.DepartmentId,
                        LookupCode = Auxiliary.Department.GetDescription().ToString()
                    });
                }

                if (response.IsAuxGen2 == true)
                {
                    auxiliaryList.Add(new Lookup
                    {
                        Description = auxiliaryDetail.EmployeeName,
                        Identifier = auxiliaryDetail.EmployeeId,
                        LookupCode = Auxiliary.Employee.GetDescription().ToString()
                    });
                }

                if (response.IsAuxGen3 == true)
                {
                    auxiliaryList.Add(new Lookup
                    {
                        Description = auxiliaryDetail.ProjectName,
                        Identifier = auxiliaryDetail.ProjectId,
                        LookupCode = Auxiliary.Project.GetDescription().ToString()
                    });
                }

                if (response.IsAuxVessel == true)
                {
                    auxiliaryList.Add(new Lookup
                    {
                        Description = auxiliaryDetail.GroupName,
                        Identifier = auxiliaryDetail.GroupId,
                        LookupCode = Auxiliary.Group.GetDescription().ToString()
                    });
                }

                if (response.IsSeasonal == true)
                {
                    auxiliaryList.Add(new Lookup
                    {
                        Description = auxiliaryDetail.ExpenseName,
                        Identifier = auxiliaryDetail.ExpenseId,
                        LookupCode = Auxiliary.Expense.GetDescription().ToString()
                    });
                }

                // The Nationality, Rank and AUO entries read the detail's numbered Aux7, Aux8 and
                // Aux9 fields. This matches how MapAuxiliaryDetailFromResponse filled them from
                // NationalityShortCode, RankShortCode and AuoShortCode.
                if (response.IsNationality == true)
                {
                    auxiliaryList.Add(new Lookup
                    {
                        Description = auxiliaryDetail.Aux7Name,
                        Identifier = auxiliaryDetail.Aux7Id,
                        LookupCode = Auxiliary.Nationality.GetDescription().ToString()
                    });
                }

                if (response.IsRank == true)
                {
                    auxiliaryList.Add(new Lookup
                    {
                        Description = auxiliaryDetail.Aux8Name,
                        Identifier = auxiliaryDetail.Aux8Id,
                        LookupCode = Auxiliary.Rank.GetDescription().ToString()
                    });
                }

                if (response.IsAUO == true)
                {
                    auxiliaryList.Add(new Lookup
                    {
                        Description = auxiliaryDetail.Aux9Name,
                        Identifier = auxiliaryDetail.Aux9Id,
                        LookupCode = Auxiliary.AUO.GetDescription().ToString()
                    });
                }

                // HFMC entries use the short code as identifier because the detail has no separate
                // id for them.
                if (response.IsHFMC1 == true)
                {
                    auxiliaryList.Add(new Lookup
                    {
                        Description = auxiliaryDetail.Hfmc1Name,
                        Identifier = auxiliaryDetail.Hfmc1ShortCode,
                        LookupCode = Auxiliary.HFMC1.GetDescription().ToString()
                    });
                }

                if (response.IsHFMC3 == true)
                {
                    auxiliaryList.Add(new Lookup
                    {
                        Description = auxiliaryDetail.Hfmc3Name,
                        Identifier = auxiliaryDetail.Hfmc3ShortCode,
                        LookupCode = Auxiliary.HFMC3.GetDescription().ToString()
                    });
                }
            }

            // The list is assigned even when it is empty, so a row with no flagged auxiliaries
            // clears any list shown earlier.
            AuxiliaryList = auxiliaryList;
        }

        /// <summary>
        /// Flags must be loaded before InitializeAuxiliaryLookups, which builds the lookups from
        /// _applicableAuxFlags and maps the current codes through them.
        /// </summary>
        private async void ShowEditAuxLookup(GetCustGroupAccMappingResponseViewModel response)
        {
            if (response == null)
                return;

            // Uses the cache, so reopening the editor for the same account does not call the
            // service again. The returned flags are not kept here because
            // InitializeAuxiliaryLookups reads _applicableAuxFlags itself.
            await EnsureApplicableAuxiliaries(response.AccId);
            // Builds a fresh lookup set on every run, seeded with the row's current codes, so
            // codes chosen earlier on this row reappear as selections.
            InitializeAuxiliaryLookups("Aux Code");

            if (AuxiliaryLookups != null)
            {
                // AuxiliaryLookups is already assigned before this await, so bindings switch to
                // the new set before its data has loaded.
                await AuxiliaryLookups.GetAuxiliaries();
            }
        }

        /// <summary>
        /// Returns the cached flags when they belong to accId, unless forceRefresh is set. A blank
        /// accId clears the cache and returns null without calling the service.
        /// </summary>
        private async Task<ApplicableAccountAuxiliaries> EnsureApplicableAuxiliaries(string accId, bool forceRefresh = false)
        {
            // A cache hit needs three things: no forced refresh, flags present, and the same
            // account id. string.Equals here is an ordinal, case-sensitive comparison, so ids that
            // differ only in letter case count as different accounts and trigger a new fetch.
            if (!forceRefresh
                && _applicableAuxFlags != null
                && string.Equals(_applicableAuxFlagsForAccId, accId))
            {
                return _applicableAuxFlags;
            }

            // This check comes after the cache test, but a blank id can never hit the cache,
            // because the cached id is only ever set to a non-blank value. A blank id clears both
            // cache fields, so the next real account always fetches.
            if (string.IsNullOrWhiteSpace(accId))
            {
                _applicableAuxFlags = null;
                _applicableAuxFlagsForAccId = null;
                return null;
            }

            AddIsBusy();
            // Cancels any earlier request sharing the current token before starting this one, so
            // only the most recent fetch for this row is live.
            ReleaseCurrentCancelationToken();
            // The token is shared by the whole row, so GetAuxDetailsAsync, GetAuxCodeDetails or a
            // second call to this method cancels this fetch by replacing it.
            var token = CreateCurrentCancelationToken();

            // Only cancellation is caught. Any other exception leaves the previous cache pair as
            // it was and reaches the caller after busy has been removed in the finally.
            try
            {
                var searchRequest = new AuxiliarySearchRequest
                {
                    AccountId = accId,
                    AccountingCompanyId = _coyId
                };

                // The flags and their account id are written together, and only after the call
                // succeeds, so the cache pair always describes one account.
                _applicableAuxFlags = await VMService.DataService.AccountsServiceCoreAPI.GetAuxiliaryByAccountCode(searchRequest, token);
                _applicableAuxFlagsForAccId = accId;
            }
            catch (OperationCanceledException)
            {
                // A cancelled fetch drops the cache entirely instead of keeping the previous
                // account's flags, so the next request for any account fetches again.
                _applicableAuxFlags = null;
                _applicableAuxFlagsForAccId = null;
            }
            finally
            {
                // Busy is removed on every path, including cancellation, so the indicator never
                // stays on.
                RemoveIsBusy();
            }

            // The applicable count is derived from the flags; for example three applicable
            // auxiliaries give _applicableAuxCount 3, shown as "0/3" for a new account.
            if (_applicableAuxFlags != null)
            {
                // This view model is built only to read GetAuxCount and is not kept. The lookups
                // get their own instance from InitializeAuxiliaryLookups.
                var countVm = new ApplicableAccountAuxiliariesViewModel(_applicableAuxFlags, NavigationContext, true);
                if (countVm.GetAuxCount() > 0)
                {
                    _applicableAuxCount = countVm.GetAuxCount();
                }
            }

            // Returns the cached field itself, so callers and the cache share the same flags
            // object.
            return _applicableAuxFlags;
        }

        /// <summary>
        /// Replaces the lookup set for the current account. The voucher account is seeded with the
        /// row's existing codes, filtered to the applicable ones, so the lookups open with those
        /// selections.
        /// </summary>
        private void InitializeAuxiliaryLookups(string label)
        {
            // _applicableAuxFlags may be null here, for example after a blank account or a
            // cancelled fetch. MapAuxiliaryDetailFromResponse then seeds only the company id, and
            // the applicability view model is built from null.
            var applicableAuxVm = new ApplicableAccountAuxiliariesViewModel(_applicableAuxFlags, NavigationContext, true);
            // The row itself is mapped, so the seeded codes are this row's current short codes,
            // each kept only where the flags mark it applicable. OnChangeOfAuxiliarySelectedItem
            // is registered as the selection callback of the new set.
            AuxiliaryLookups = new AuxiliaryLookupsViewModel(_coyId,
                                                             new GeneralLedgerVoucherAccount { AccountId = AccId, Auxiliary = MapAuxiliaryDetailFromResponse(this, _applicableAuxFlags) },
                                                             applicableAuxVm,
                                                             NavigationContext,
                                                             OnChangeOfAuxiliarySelectedItem,
                                                             label,
                                                             false);
        }

        /// <summary>
        /// Callback from the auxiliary lookups. With a selected item, only that auxiliary's short
        /// code is copied to both the row and the lookup entity. With null, every short code is
        /// re-read from the lookups' current selections, so cleared lookups become null. The count
        /// is refreshed in both cases.
        /// </summary>
        private void OnChangeOfAuxiliarySelectedItem(Auxiliary auxType, AuxiliaryListLookupWrapper selectedAux)
        {
            if (selectedAux != null)
            {
                // A wrapper without an entity yields a null identifier, which clears that code.
                var identifier = selectedAux.Entity?.ShortCode;
                // The switch keys on the wrapper's own AuxType. Each case writes both the row's
                // short code and the matching field of AuxiliaryLookups.Entity.Auxiliary so the
                // two stay in step. It expects AuxiliaryLookups and its entity to be set, as they
                // are once InitializeAuxiliaryLookups has built them.
                switch (selectedAux.AuxType)
                {
                    // Example: choosing a vessel whose entity has short code V1 sets both
                    // VesselShortCode and EntityVesselId to V1. UpdateAuxCount then recounts after
                    // the switch.
                    case Auxiliary.Vessel:
                        VesselShortCode = identifier;
                        AuxiliaryLookups.Entity.Auxiliary.EntityVesselId = identifier;
                        break;
                    // Department, employee, project, group and expense go into AuxGen1, AuxGen2,
                    // AuxGen3, AuxVessel and Seasonal. This is the same positional mapping used
                    // when the lookups are seeded from the row.
                    case Auxiliary.Department:
                        AuxGen1ShortCode = identifier;
                        AuxiliaryLookups.Entity.Auxiliary.DepartmentId = identifier;
                        break;
                    case Auxiliary.Employee:
                        AuxGen2ShortCode = identifier;
                        AuxiliaryLookups.Entity.Auxiliary.EmployeeId = identifier;
                        break;
                    case Auxiliary.Project:
                        AuxGen3ShortCode = identifier;
                        AuxiliaryLookups.Entity.Auxiliary.ProjectId = identifier;
                        break;
                    case Auxiliary.Group:
                        AuxVesselShortCode = identifier;
                        AuxiliaryLookups.Entity.Auxiliary.GroupId = identifier;
                        break;
                    case Auxiliary.Expense:
                        SeasonalShortCode = identifier;
                        AuxiliaryLookups.Entity.Auxiliary.ExpenseId = identifier;
                        break;
                    case Auxiliary.Nationality:
                        NationalityShortCode = identifier;
                        AuxiliaryLookups.Entity.Auxiliary.NationalityId = identifier;
                        break;
                    case Auxiliary.Rank:
                        RankShortCode = identifier;
                        AuxiliaryLookups.Entity.Auxiliary.Aux8Id = identifier;
                        break;
                    case Auxiliary.AUO:
                        AuoShortCode = identifier;
                        AuxiliaryLookups.Entity.Auxiliary.Aux9Id = identifier;
                        break;
                    case Auxiliary.HFMC1:
                        HFMC1ShortCode = identifier;
                        AuxiliaryLookups.Entity.Auxiliary.Hfmc1ShortCode = identifier;
                        break;
                    case Auxiliary.HFMC3:
                        HFMC3ShortCode = identifier;
                        AuxiliaryLookups.Entity.Auxiliary.Hfmc3ShortCode = identifier;
                        break;
                }
                // Recounts after every single change, so clearing one lookup lowers the filled
                // count at once. For example, "3/5" becomes "2/5" when the project is cleared.
                UpdateAuxCount();
            }
            else if (AuxiliaryLookups != null)
            {
                // Each line keeps the lookup's selected short code, or null when the lookup, its
                // selection or the selection's entity is missing. Writing null also goes through
                // the setter, so dirty marking follows any real change.
                VesselShortCode = AuxiliaryLookups.EntityVesselLookup?.SelectedItem != null && AuxiliaryLookups.EntityVesselLookup?.SelectedItem?.Entity != null ?
                                    AuxiliaryLookups.EntityVesselLookup.SelectedItem.Entity.ShortCode : null;
                AuxGen1ShortCode = AuxiliaryLookups.DepartmentLookup?.SelectedItem != null && AuxiliaryLookups.DepartmentLookup?.SelectedItem?.Entity != null ?
                                    AuxiliaryLookups.DepartmentLookup.SelectedItem.Entity.ShortCode : null;
                AuxGen2ShortCode = AuxiliaryLookups.EmployeeLookup?.SelectedItem != null && AuxiliaryLookups.EmployeeLookup?.SelectedItem?.Entity != null ?
                                    AuxiliaryLookups.EmployeeLookup.SelectedItem.Entity.ShortCode : null;
                AuxGen3ShortCode = AuxiliaryLookups.ProjectLookup?.SelectedItem != null && AuxiliaryLookups.ProjectLookup?.SelectedItem?.Entity != null ?
                                    AuxiliaryLookups.ProjectLookup.SelectedItem.Entity.ShortCode : null;
                AuxVesselShortCode = AuxiliaryLookups.GroupLookup?.SelectedItem != null && AuxiliaryLookups.GroupLookup?.SelectedItem?.Entity != null ?
                                    AuxiliaryLookups.GroupLookup.SelectedItem.Entity.ShortCode : null;
                SeasonalShortCode = AuxiliaryLookups.ExpenseLookup?.SelectedItem != null && AuxiliaryLookups.ExpenseLookup?.SelectedItem?.Entity != null ?
                                    AuxiliaryLookups.ExpenseLookup.SelectedItem.Entity.ShortCode : null;
                NationalityShortCode = AuxiliaryLookups.Aux7Lookup?.SelectedItem != null && AuxiliaryLookups.Aux7Lookup?.SelectedItem?.Entity != null ?
                                    AuxiliaryLookups.Aux7Lookup.SelectedItem.Entity.ShortCode : null;
                RankShortCode = AuxiliaryLookups.Aux8Lookup?.SelectedItem != null && AuxiliaryLookups.Aux8Lookup?.SelectedItem?.Entity != null ?
                                    AuxiliaryLookups.Aux8Lookup.SelectedItem.Entity.ShortCode : null;
                AuoShortCode = AuxiliaryLookups.Aux9Lookup?.SelectedItem != null && AuxiliaryLookups.Aux9Lookup?.SelectedItem?.Entity != null ?
                                    AuxiliaryLookups.Aux9Lookup.SelectedItem.Entity.ShortCode : null;
                HFMC1ShortCode = AuxiliaryLookups.Hfmc1Lookup?.SelectedItem != null && AuxiliaryLookups.Hfmc1Lookup?.SelectedItem?.Entity != null ?
                                    AuxiliaryLookups.Hfmc1Lookup.SelectedItem.Entity.ShortCode : null;
                HFMC3ShortCode = AuxiliaryLookups.Hfmc3Lookup?.SelectedItem != null && AuxiliaryLookups.Hfmc3Lookup?.SelectedItem?.Entity != null ?
                                    AuxiliaryLookups.Hfmc3Lookup.SelectedItem.Entity.ShortCode : null;
                // Recounts once, after all eleven codes have been resynchronised, so the text
                // reflects them together.
                UpdateAuxCount();
            }
        }

        /// <summary>
        /// Fetches names for the codes already on the row. Skips the service and returns an empty
        /// detail when flags are missing or no applicable code is filled, so callers always get a
        /// non-null result.
        /// </summary>
        private async Task<AuxiliaryDetail> GetAuxDetailsAsync(GetCustGroupAccMappingResponseViewModel response, ApplicableAccountAuxiliaries applicableAux)
        {
            // Shares the row's single cancellation token with EnsureApplicableAuxiliaries;
            // starting this call cancels any request still running for the row.
            ReleaseCurrentCancelationToken();
            // The token is replaced before busy is raised. The finally removes busy on every
            // return, including the early empty ones, so the counter stays balanced.
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                // Without flags no code can be sent, so the service is not called.
                if (applicableAux == null)
                {
                    return new AuxiliaryDetail();
                }

                // Uses the same mapping as the lookup seeding, so only codes that apply to the
                // account are sent.
                var request = MapAuxiliaryDetailFromResponse(response, applicableAux);
                // Example: a row with only a department code, on an account whose flags do not
                // include department, maps to all-null fields and returns an empty detail without
                // a service call.
                if (string.IsNullOrEmpty(request.EntityVesselId) &&
                    string.IsNullOrEmpty(request.DepartmentId) &&
                    string.IsNullOrEmpty(request.EmployeeId) &&
                    string.IsNullOrEmpty(request.ProjectId) &&
                    string.IsNullOrEmpty(request.GroupId) &&
                    string.IsNullOrEmpty(request.ExpenseId) &&
                    string.IsNullOrEmpty(request.Aux7Id) &&
                    string.IsNullOrEmpty(request.Aux8Id) &&
                    string.IsNullOrEmpty(request.Aux9Id) &&
                    string.IsNullOrEmpty(request.Hfmc1ShortCode) &&
                    string.IsNullOrEmpty(request.Hfmc3ShortCode))
                {
                    return new AuxiliaryDetail();
                }

                // The service result is returned as it is. Its name fields become the Description
                // of each entry in ShowAuxDetails.
                return await VMService.DataService.AccountsServiceCoreAPI.GetAuxiliaryDetails(request, token);
            }
            catch (OperationCanceledException)
            {
                // A cancelled lookup also gives an empty detail, so ShowAuxDetails still finishes
                // and assigns a list.
                return new AuxiliaryDetail();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Fetches flags directly, bypassing the cache in EnsureApplicableAuxiliaries, and builds
        /// lookups with no preset codes. A cancelled fetch leaves the flags null and the lookups
        /// are still built from them.
        /// </summary>
        private async Task<ApplicableAccountAuxiliaries> GetAuxCodeDetails(GetCustGroupAccMappingResponseViewModel response)
        {
            // Busy is raised before the token is replaced here, the reverse of GetAuxDetailsAsync.
            // Either order is balanced by the finally.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            ApplicableAccountAuxiliaries applicableAuxFlags = null;
            AuxiliarySearchRequest searchRequest = new AuxiliarySearchRequest
            {
                AccountId = response.AccId,
                AccountingCompanyId = _coyId,
            };
            try
            {
                // The flags stay in a local variable. The cache fields used by
                // EnsureApplicableAuxiliaries are not updated, so a later cached call may still
                // fetch again.
                applicableAuxFlags = await VMService.DataService.AccountsServiceCoreAPI.GetAuxiliaryByAccountCode(searchRequest, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            var structuralViewModel = new ApplicableAccountAuxiliariesViewModel(applicableAuxFlags, NavigationContext, true);
            if (structuralViewModel != null && structuralViewModel.GetAuxCount() > 0)
            {
                _applicableAuxCount = structuralViewModel.GetAuxCount();
            }

            AuxiliaryLookups = new AuxiliaryLookupsViewModel(_coyId, new GeneralLedgerVoucherAccount { AccountId = response.AccId }, structuralViewModel, NavigationContext,
                                       OnChangeOfAuxiliarySelectedItem, "Aux Codes", false);

            if (AuxiliaryLookups != null)
            {
                await AuxiliaryLookups.GetAuxiliaries();
            }

            RaiseCommandChanges();

            return applicableAuxFlags;
        }

        /// <summary>
        /// Handler for the account lookup. Clearing the account resets every code, the cached flags
        /// and the lookups, and sets AuxCount to "0/0". Picking an account only reloads auxiliaries
        /// when the row is new or the account really changed, so reselecting the same account keeps
        /// the codes already chosen.
        /// </summary>
        private async void AccountCodeLookupSelectedItemChanged(ChartAccountDetailResponseViewModel selectedItem)
        {
            // Decides whether a non-clearing selection reloads the auxiliaries. It stays false for
            // a new row picking the same id, where IsNew forces the reload instead.
            var newAccId = false;
            if (selectedItem != null)
            {
                // Compared before AccId is assigned; after the assignment the two would always
                // match.
                newAccId = AccId != selectedItem.AccountId;
                // These setters mark the row dirty only when the id or description really differ.
                AccId = selectedItem.AccountId;
                AccDesc = selectedItem.ChartDescription;
            }
            else
            {
                // Clearing the account resets the whole row: codes, account, lookups and both
                // cache fields. Any later pick, even of the same account, then fetches fresh
                // flags.
                ResetAuxiliaryValues();
                AccId = null;
                AccDesc = null;
                AuxiliaryLookups = null;
                _applicableAuxFlags = null;
                _applicableAuxFlagsForAccId = null;
                AuxCount = "0/0";
                return;
            }

            // IsNew covers the first pick on a new row, where AccId may already equal the
            // selection, for example when OnInitialised pushes an existing id into the lookup. An
            // existing row reselecting its own account skips this block and keeps its codes and
            // lookups.
            if (IsNew || newAccId)
            {
                // Codes are cleared before the fetch because codes from the previous account need
                // not apply to the new one.
                ResetAuxiliaryValues();
                // Forced refresh so a new row always fetches flags even when the cache holds the
                // same account id.
                ApplicableAccountAuxiliaries applicableAuxFlags = await EnsureApplicableAuxiliaries(AccId, forceRefresh: true);

                // A new account starts with no codes filled, so the count reads zero over the
                // applicable total, e.g. "0/4", or "0/0" when no flags came back.
                AuxCount = (applicableAuxFlags != null && _applicableAuxCount > 0) ? $"0/{_applicableAuxCount}" : "0/0";

                // The lookups are built only after the flags and AuxCount are set, because
                // InitializeAuxiliaryLookups reads _applicableAuxFlags.
                InitializeAuxiliaryLookups("Aux Codes");

                if (AuxiliaryLookups != null)
                {
                    await AuxiliaryLookups.GetAuxiliaries();
                }
            }

            // Reached on every non-clearing path, including a reselection of the same account. The
            // clearing path returns before it.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Each assignment goes through its property setter, so every code that was non-null marks
        /// the row dirty and raises PropertyChanged. AuxCount is not touched here; callers set it
        /// themselves.
        /// </summary>
        private void ResetAuxiliaryValues()
        {
            VesselShortCode = null;
            AuxGen1ShortCode = null;
            AuxGen2ShortCode = null;
            AuxGen3ShortCode = null;
            AuxVesselShortCode = null;
            SeasonalShortCode = null;
            NationalityShortCode = null;
            RankShortCode = null;
            AuoShortCode = null;
            HFMC1ShortCode = null;
            HFMC3ShortCode = null;
        }

        /// <summary>
        /// Counts every non-blank short code on the row, without checking whether that auxiliary
        /// applies to the account. Example: vessel and department filled with four applicable gives
        /// "2/4".
        /// </summary>
        private void UpdateAuxCount()
        {
            int currentCount = 0;
            if (!string.IsNullOrWhiteSpace(VesselShortCode)) currentCount++;
            if (!string.IsNullOrWhiteSpace(AuxGen1ShortCode)) currentCount++;
            if (!string.IsNullOrWhiteSpace(AuxGen2ShortCode)) currentCount++;
            if (!string.IsNullOrWhiteSpace(AuxGen3ShortCode)) currentCount++;
            if (!string.IsNullOrWhiteSpace(AuxVesselShortCode)) currentCount++;
            if (!string.IsNullOrWhiteSpace(SeasonalShortCode)) currentCount++;
            if (!string.IsNullOrWhiteSpace(NationalityShortCode)) currentCount++;
            if (!string.IsNullOrWhiteSpace(RankShortCode)) currentCount++;
            if (!string.IsNullOrWhiteSpace(AuoShortCode)) currentCount++;
            if (!string.IsNullOrWhiteSpace(HFMC1ShortCode)) currentCount++;
            if (!string.IsNullOrWhiteSpace(HFMC3ShortCode)) currentCount++;

            AuxCount = $"{currentCount}/{_applicableAuxCount}";
        }

        private void AddValidations()
        {
            // The lambda returns null when AccId has non-whitespace text and the message
            // otherwise, so a blank or spaces-only code fails. This is the only rule this class
            // adds.
            AddPropertyValidation(() => AccId, () =>
            {
                if (string.IsNullOrWhiteSpace(AccId))
                {
                    return "Account code is missing.";
                }
                return null;
            });
        }

        /// <summary>
        /// Restricts the account lookup to active balance-sheet accounts of this chart. An existing
        /// AccId is pushed into the lookup as its selected item, which also triggers the selection
        /// handler.
        /// </summary>
        private void OnInitialised()
        {
            // ChdPosting carries the key value of the balance-sheet account type rather than the
            // enum itself. The chart header comes from the constructor, which is why the fields
            // must be set before this runs.
            ChartAccountDetailRequest filter = new ChartAccountDetailRequest
            {
                ChartHeaderId = _chartHeaderId,
                FetchOnlyActiveAccounts = true,
                IsPayingAccount = false,
                ChdPosting = AccountType.BalanceSheetAccount.GetKeyValue(),
                IsZPDiscarded = true
            };

            // The lookup and its filter must exist before the preselection below assigns
            // SelectedItem.
            AccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, AccountCodeLookupSelectedItemChanged, "Token")
            {
                Filter = filter
            };

            // Only a non-blank id is preselected. Otherwise the lookup opens with no selection and
            // AccId stays blank, which the validation rule then reports.
            if (!string.IsNullOrWhiteSpace(AccId))
            {
                // Auto-populate AccountLookup with AccId passed in response
                ChartAccountDetailResponse chartResponse = new ChartAccountDetailResponse
                {
                    AccountId = AccId,
                    ChartDescription = AccDesc,
                    ChartHeaderId = _chartHeaderId
                };
                // The wrapped response holds only id, description and chart header, which is
                // enough for display and for the handler's comparison.
                AccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(chartResponse, NavigationContext);
            }

            // The validation rule is registered after the preselection.
            AddValidations();
            // An empty lookup set so bindings have a target before any account is loaded.
            AuxiliaryLookups = new AuxiliaryLookupsViewModel();

            if (IsNew)
            {
                // Existing rows keep the AuxCount they already have; only new rows start at "0/0".
                AuxCount = "0/0";
            }
        }
        #endregion

        /// <summary>
        /// Changing CoyId affects only requests and lookups built afterwards. It does not rebuild
        /// AuxiliaryLookups or fetch the flags again.
        /// </summary>
        public string CoyId
        {
            get { return _coyId; }
            set
            {
                _coyId = value;
                RaisePropertyChanged(() => CoyId);
            }
        }

        /// <summary>
        /// Changing this does not update AccountLookup's filter, which received the id when
        /// OnInitialised built it.
        /// </summary>
        public string ChartHeaderId
        {
            get { return _chartHeaderId; }
            set
            {
                _chartHeaderId = value;
                RaisePropertyChanged(() => ChartHeaderId);
            }
        }

        /// <summary>
        /// A plain List, so only a new assignment notifies the view. ShowAuxDetails always assigns
        /// a new list.
        /// </summary>
        public List<Lookup> AuxiliaryList
        {
            get { return _auxiliaryList; }
            set
            {
                _auxiliaryList = value;
                RaisePropertyChanged(() => AuxiliaryList);
            }
        }

        /// <summary>
        /// Assigned once in OnInitialised.
        /// </summary>
        public ChartDetailAccountLookupControlViewModel AccountLookup
        {
            get { return _accountLookup; }
            set
            {
                _accountLookup = value;
                RaisePropertyChanged(() => AccountLookup);
            }
        }

        /// <summary>
        /// Notifies on every assignment, including the null set when the account is cleared.
        /// </summary>
        public AuxiliaryLookupsViewModel AuxiliaryLookups
        {
            get { return _auxiliaryLookups; }
            set
            {
                _auxiliaryLookups = value;
                RaisePropertyChanged(() => AuxiliaryLookups);
            }
        }
    }
}
