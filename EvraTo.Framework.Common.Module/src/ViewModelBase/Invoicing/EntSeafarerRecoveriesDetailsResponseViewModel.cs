/*
 * Wraps one seafarer recovery detail line for editing through MvvmLight commands and change
 * notification, with most properties forwarding to the wrapped Entity. The long constructor seeds
 * the recovery action, the account lookup, the required analysis-code flags and the aux lookups,
 * then registers validation rules. When the user picks an account, the line's aux codes are
 * cleared and that account's aux flags are fetched from the accounts service, which then rebuild
 * the per-code validators. Picks in the aux lookups come back through Auxiliary_SelectedChanged,
 * and both paths call the owner's refresh callback. The commands open the invoice dialog, load a
 * line's aux details, and download and open its invoice document, and Cleanup releases the child
 * view models.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.LinqHelpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.AuxiliaryControls;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Contracts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model.DocumentAPI;
using System.Diagnostics;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Invoicing
{
    public partial class EntSeafarerRecoveriesDetailsResponseViewModel : BaseEntityWrapper<EntSeafarerRecoveriesDetailsResponse>
    {
        #region Fields
        /// <summary>
        /// Callback supplied by the owner and called after an account or aux code change so
        /// dependent commands can re-evaluate. It stays null when the short constructor is used, so
        /// every call site checks it first.
        /// </summary>
        private Action _raisedCommandChanges;
        /// <summary>
        /// Company the line posts to. It supplies the chart header, base currency and company id
        /// for the account filter and the aux-flag request. When it is null there is no account
        /// filter and GetAccountAuxiliaryFlag skips its request.
        /// </summary>
        AccCompanyDetail _accountingCompany;
        /// <summary>
        /// Guard that is true only while BindLookupControls assigns the saved account, so
        /// AccountCodeLookupSelectedItemChanged ignores that assignment.
        /// </summary>
        private bool _isManuallyAccountSelectionChanged;
        /// <summary>
        /// Backing list for AuxiliaryList. ShowAuxDetails replaces it as a whole, and Cleanup
        /// clears it.
        /// </summary>
        List<Lookup> _auxiliaryList;
        /// <summary>
        /// Choices for the recovery action. The constructor preselects one of them by matching
        /// FlnId against the stored action code.
        /// </summary>
        private List<FNAttributeLookupCodeDetails> _recoveryActionList;
        private FNAttributeLookupCodeDetails _selectedRecoveryAction;
        /// <summary>
        /// Account picker. BindLookupControls creates it with AccountCodeLookupSelectedItemChanged
        /// as its selection handler.
        /// </summary>
        private ChartDetailAccountLookupControlViewModel _accountLookup;
        /// <summary>
        /// Required-code flags. The constructor first fills them from company settings, and a user
        /// account pick later replaces them with that account's flags.
        /// </summary>
        private ApplicableAccountAuxiliariesViewModel _accountAuxFlags;
        /// <summary>
        /// Raised to true at the start of handling a user account change and lowered again at its
        /// end.
        /// </summary>
        private bool _isAuxCountUpdateOnAccountChange;
        /// <summary>
        /// Count of aux codes the current flags use. CheckAuxCount writes this field directly so
        /// that it raises only one notification, after counting.
        /// </summary>
        private int _auxiliaryCount;
        /// <summary>
        /// Aux lookups whose Is...Required flags are read by every per-code validator and by
        /// CheckAuxiliaryAccount, so it must exist before those validators run.
        /// </summary>
        private AuxiliaryLookupsViewModel _auxiliaryLookups;
        private bool _isAuxiliaryVisible;
        private bool _isVesselAuxAvailable;
        private bool _isSuspenseRecoveryCrewOnboard;
        private bool _isSelectedCopyLine;
        /// <summary>
        /// Sign-on and sign-off are copied from crew service details in the constructor and are not
        /// stored on the entity.
        /// </summary>
        private DateTime? _signOn;
        private DateTime? _signOff;
        /// <summary>
        /// Free reference text passed in by the owner. It lives only on this view model and is not
        /// saved to the entity.
        /// </summary>
        private string _lineReference;
        #endregion

        #region Properties / Accessibility
        /// <summary>
        /// Every entity-backed property here follows one pattern. With no Entity, the getter gives
        /// null and the setter does nothing, not even a notification. A different value is written
        /// and marks the line dirty. An equal value only raises the notification.
        /// </summary>
        public DateTime? InvoiceDate
        {
            get => Entity != null ? Entity.InvoiceDate : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceDate, value))
                    {
                        Entity.InvoiceDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDate);
                }
            }
        }
        public bool? IsOnboard
        {
            get => Entity != null ? Entity.IsOnboard : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsOnboard, value))
                    {
                        Entity.IsOnboard = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOnboard);
                }
            }
        }
        public decimal? Amount
        {
            get => Entity != null ? Entity.Amount : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Amount);
                }
            }
        }
        /// <summary>
        /// AuxCount is the entity's stored count and is distinct from the local AuxiliaryCount that
        /// CheckAuxCount computes.
        /// </summary>
        public int? AuxCount
        {
            get => Entity != null ? Entity.AuxCount : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AuxCount, value))
                    {
                        Entity.AuxCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuxCount);
                }
            }
        }
        public DateTime? ServiceDate
        {
            get => Entity != null ? Entity.ServiceDate : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ServiceDate, value))
                    {
                        Entity.ServiceDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceDate);
                }
            }
        }

        /// <summary>
        /// Returns "Yes" when either document id is a non-empty string, so a whitespace-only id
        /// still counts as present. DocumentVisibility treats such an id as absent because it uses
        /// IsNullOrWhiteSpace.
        /// </summary>
        public string DocId
        {
            get
            {
                if (!string.IsNullOrEmpty(this.InvDocumentId) || !string.IsNullOrEmpty(this.CloudDocumentId))
                {
                    return "Yes";
                }
                return "No";
            }
        }
        /// <summary>
        /// Uses the same test as DocId but returns "Y" or an empty string, so a line without a
        /// document shows blank text rather than "No".
        /// </summary>
        public string IsDocumentAvailable
        {
            get
            {
                if (!string.IsNullOrEmpty(this.InvDocumentId) || !string.IsNullOrEmpty(this.CloudDocumentId))
                {
                    return "Y";
                }
                return "";
            }
        }
        /// <summary>
        /// Reads Entity directly. A null IsOnboard reads as "No", the same as false.
        /// </summary>
        public string Onboard
        {
            get
            {
                return Entity.IsOnboard.HasValue && Entity.IsOnboard.Value ? "Yes" : "No";
            }
        }

        /// <summary>
        /// Compares the stored recovery type code with the TypeCode metadata of Manning, Principal
        /// and TechnicalManagement in that order and returns the display name of the first match.
        /// Any other code, null included, returns null. Example: a RecoveryType equal to
        /// Principal's TypeCode returns the name looked up from Principal's key value.
        /// </summary>
        public string CompanyRecoveryType
        {
            get
            {
                if (EnumsHelper.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>(CompanyTypeEnum.Manning).TypeCode == Entity.RecoveryType)
                {
                    return EnumsHelper.GetEnumNameFromKeyValue(typeof(CompanyTypeEnum), EnumsHelper.GetKeyValue(CompanyTypeEnum.Manning));
                }
                else if (EnumsHelper.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>(CompanyTypeEnum.Principal).TypeCode == Entity.RecoveryType)
                {
                    return EnumsHelper.GetEnumNameFromKeyValue(typeof(CompanyTypeEnum), EnumsHelper.GetKeyValue(CompanyTypeEnum.Principal));
                }
                else if (EnumsHelper.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>(CompanyTypeEnum.TechnicalManagement).TypeCode == Entity.RecoveryType)
                {
                    return EnumsHelper.GetEnumNameFromKeyValue(typeof(CompanyTypeEnum), EnumsHelper.GetKeyValue(CompanyTypeEnum.TechnicalManagement));
                }
                return null;
            }
        }

        /// <summary>
        /// True when either document id has non-whitespace text. It is the visibility counterpart
        /// of DocId and uses the stricter whitespace test.
        /// </summary>
        public bool DocumentVisibility
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(Entity.InvDocumentId) || !string.IsNullOrWhiteSpace(Entity.CloudDocumentId))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Entity-backed flag. Nothing in this view model computes it; it only passes the value
        /// through to the entity.
        /// </summary>
        public bool? HasPotentialDuplicates
        {
            get => Entity != null ? Entity.HasPotentialDuplicates : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HasPotentialDuplicates, value))
                    {
                        Entity.HasPotentialDuplicates = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasPotentialDuplicates);
                }
            }
        }
        public int? InvoiceStatus
        {
            get => Entity != null ? Entity.InvoiceStatus : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceStatus, value))
                    {
                        Entity.InvoiceStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceStatus);
                }
            }
        }

        /// <summary>
        /// Finds the InvoiceStatus member whose key value equals the numeric status and returns
        /// that member's description. A null status, or a number with no matching member, returns
        /// an empty string instead of throwing. Example: a status equal to ReceivedInvoice's key
        /// value returns ReceivedInvoice's description.
        /// </summary>
        public string InvoiceStatusDesc
        {
            get
            {
                if (InvoiceStatus != null)
                {
                    var enumName = EnumsHelper.GetEnumItemFromKeyValue(typeof(InvoiceStatus), InvoiceStatus.Value.ToString());
                    if (enumName != null)
                    {
                        return EnumsHelper.GetDescription((InvoiceStatus)Enum.Parse(typeof(InvoiceStatus), enumName)); ;
                    }
                }
                return string.Empty;
            }
        }

        public bool? IsUsedInAutoConsume
        {
            get => Entity != null ? Entity.IsUsedInAutoConsume : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsUsedInAutoConsume, value))
                    {
                        Entity.IsUsedInAutoConsume = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsUsedInAutoConsume);
                }
            }
        }

        /// <summary>
        /// Unlike the other nullable properties, this getter returns 0 rather than null when there
        /// is no Entity. ProcessingStatusDesc then looks up key value 0 instead of returning an
        /// empty string straight away.
        /// </summary>
        public int? ProcessingStatus
        {
            get => Entity != null ? Entity.ProcessingStatus : 0;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProcessingStatus, value))
                    {
                        Entity.ProcessingStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProcessingStatus);
                }
            }
        }
        /// <summary>
        /// Uses the same key-value lookup as InvoiceStatusDesc, but against
        /// AttachmentProcessStatus. An unmatched or null status returns an empty string.
        /// </summary>
        public string ProcessingStatusDesc
        {
            get
            {
                if (ProcessingStatus != null)
                {
                    var enumName = EnumsHelper.GetEnumItemFromKeyValue(typeof(AttachmentProcessStatus), ProcessingStatus.Value.ToString());
                    if (enumName != null)
                    {
                        var enumvalue = EnumsHelper.GetDescription((AttachmentProcessStatus)Enum.Parse(typeof(AttachmentProcessStatus), enumName));
                        return enumvalue;
                    }
                }
                return string.Empty;
            }

        }

        /// <summary>
        /// The getter returns false rather than null when there is no Entity, so a binding sees an
        /// unchecked state.
        /// </summary>
        public bool? IsOBValidated
        {
            get => Entity != null ? Entity.IsOBValidated : false;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsOBValidated, value))
                    {
                        Entity.IsOBValidated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOBValidated);
                }
            }
        }

        /// <summary>
        /// The setter always notifies and never marks the line dirty, because the list is display
        /// data and not part of the entity.
        /// </summary>
        public List<Lookup> AuxiliaryList
        {
            get
            {
                return _auxiliaryList;
            }
            set
            {
                _auxiliaryList = value;
                RaisePropertyChanged(() => AuxiliaryList);
            }
        }

        /// <summary>
        /// Written by the per-code aux validators, which may set it either true or false, and by
        /// the aux-count rule, which only ever sets it to true.
        /// </summary>
        public bool IsAuxMandatoryDetailsMissing { get; private set; }

        /// <summary>
        /// Written only by the account rule in AddValidationRules. It is true when the account is
        /// blank or "ZP".
        /// </summary>
        public bool IsNonAuxMandatoryDetailsMissing { get; private set; }

        /// <summary>
        /// InvCoyId, InvVoucher and InvHeaderId together identify the invoice that
        /// ShowInvoiceDetails opens. They are passed to the dialog as AccountingCompanyId,
        /// VoucherNo and InvoiceHeaderId.
        /// </summary>
        public string InvCoyId
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.InvCoyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.InvCoyId, value)))
                    {
                        Entity.InvCoyId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvCoyId);
                }
            }
        }

        public string InvVoucher
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.InvVoucher;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.InvVoucher, value)))
                    {
                        Entity.InvVoucher = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvVoucher);
                }
            }
        }

        public string InvHeaderId
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.InvHeaderId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.InvHeaderId, value)))
                    {
                        Entity.InvHeaderId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvHeaderId);
                }
            }
        }

        /// <summary>
        /// Account description. A user pick copies it from the lookup, and BindLookupControls uses
        /// it as ChartDescription when it shows the saved account.
        /// </summary>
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

        #endregion

        #region Commands
        private RelayCommand<EntSeafarerRecoveriesDetailsResponseViewModel> showInvoiceDetailsCommand;
        /// <summary>
        /// Created on first read and reused after that. Cleanup nulls the backing field, so a read
        /// after cleanup builds a new command.
        /// </summary>
        public RelayCommand<EntSeafarerRecoveriesDetailsResponseViewModel> ShowInvoiceDetailsCommand
        {
            get
            {
                return showInvoiceDetailsCommand ?? (showInvoiceDetailsCommand = new RelayCommand<EntSeafarerRecoveriesDetailsResponseViewModel>(ShowInvoiceDetails));
            }
        }

        private RelayCommand<string> showAuxDetailCommand;
        /// <summary>
        /// Created once on first read and bound to ShowAuxDetails.
        /// </summary>
        public RelayCommand<string> ShowAuxDetailCommand
        {
            get
            {
                return showAuxDetailCommand ?? (showAuxDetailCommand = new RelayCommand<string>(ShowAuxDetails));
            }
        }

        private RelayCommand<EntSeafarerRecoveriesDetailsResponseViewModel> _downloadInvoiceDocumentCommand;
        /// <summary>
        /// Created once on first read. Its parameter is the line whose document is downloaded,
        /// which need not be this instance.
        /// </summary>
        public RelayCommand<EntSeafarerRecoveriesDetailsResponseViewModel> DownloadInvoiceDocumentCommand
        {
            get
            {
                return _downloadInvoiceDocumentCommand ?? (_downloadInvoiceDocumentCommand = new RelayCommand<EntSeafarerRecoveriesDetailsResponseViewModel>(DownloadInvoiceDocument));
            }
        }
        #endregion
        /// <summary>
        /// Key that ShowAuxDetails sends to the finance service to fetch this line's aux details.
        /// </summary>
        public string SeafarerRecoveryId
        {
            get => Entity != null ? Entity.SeafarerRecoveryId : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SeafarerRecoveryId, value))
                    {
                        Entity.SeafarerRecoveryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SeafarerRecoveryId);
                }
            }
        }
        /// <summary>
        /// Stored action code. The constructor matches it against FlnId to preselect
        /// SelectedRecoveryAction, and the value "Suspense" feeds IsSuspenseRecoveryCrewOnboard.
        /// Setting it later updates neither of them.
        /// </summary>
        public string RecoveryAction
        {
            get => Entity != null ? Entity.RecoveryAction : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecoveryAction, value))
                    {
                        Entity.RecoveryAction = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecoveryAction);
                }
            }
        }
        /// <summary>
        /// RecoveryCoyId and RecoveryCompanyId are separate entity fields and are passed through
        /// without being interpreted here.
        /// </summary>
        public string RecoveryCoyId
        {
            get => Entity != null ? Entity.RecoveryCoyId : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecoveryCoyId, value))
                    {
                        Entity.RecoveryCoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecoveryCoyId);
                }
            }
        }
        public string RecoveryCompanyId
        {
            get => Entity != null ? Entity.RecoveryCompanyId : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecoveryCompanyId, value))
                    {
                        Entity.RecoveryCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecoveryCompanyId);
                }
            }
        }
        public string RecoveryCompany
        {
            get => Entity != null ? Entity.RecoveryCompany : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecoveryCompany, value))
                    {
                        Entity.RecoveryCompany = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecoveryCompany);
                }
            }
        }
        public string VesselId
        {
            get => Entity != null ? Entity.VesselId : null;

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
        public string ServiceId
        {
            get => Entity != null ? Entity.ServiceId : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ServiceId, value))
                    {
                        Entity.ServiceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceId);
                }
            }
        }
        public string CrewId
        {
            get => Entity != null ? Entity.CrewId : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }
        public string CrewPCN
        {
            get => Entity != null ? Entity.CrewPCN : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewPCN, value))
                    {
                        Entity.CrewPCN = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPCN);
                }
            }
        }
        public string CrewMovementId
        {
            get => Entity != null ? Entity.CrewMovementId : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewMovementId, value))
                    {
                        Entity.CrewMovementId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewMovementId);
                }
            }
        }
        public string InvLineId
        {
            get => Entity != null ? Entity.InvLineId : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvLineId, value))
                    {
                        Entity.InvLineId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvLineId);
                }
            }
        }



        /// <summary>
        /// Passes the entity, the context and fixed flags to the base. It builds no lookups, flags,
        /// validation rules or callback, so AccountLookup, AuxiliaryLookups and AccountAuxFlags
        /// stay null on this path.
        /// </summary>
        public EntSeafarerRecoveriesDetailsResponseViewModel(EntSeafarerRecoveriesDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// The chained constructor runs first, so Entity is already set here. The recovery action
        /// list may be null, in which case no action is preselected. The account lookup must be
        /// built before SetStartMarkDirty so that seeding the existing account does not count as a
        /// user edit.
        /// </summary>
        public EntSeafarerRecoveriesDetailsResponseViewModel(EntSeafarerRecoveriesDetailsResponse entity, INavigationContext context, List<FNAttributeLookupCodeDetails> recoveryActionList
                                                            , Action raisedCommandChanges, AccCompanyDetail acccompanyEntity, Contracts.DtoClasses.AcccompanyAuxMain requiredAuxes,
                                                            CrwSrvDetailResponse crewServiceDetails, string lineReference) : this(entity, context, false)
        {
            // Assigned through the property so that bindings are notified before the preselection
            // below reads the list.
            this.RecoveryActionList = recoveryActionList;
            if (RecoveryActionList != null)
            {
                // Matches on FlnId against the stored action code. If nothing matches, the
                // selection is null rather than an error.
                this.SelectedRecoveryAction = RecoveryActionList.Where(x => x.FlnId == entity.RecoveryAction).FirstOrDefault();
            }
            // Both fields are stored before BindLookupControls, which reads the company, and
            // before any later handler can call the callback.
            _raisedCommandChanges = raisedCommandChanges;
            _accountingCompany = acccompanyEntity;
            // BindLookupControls reads _accountingCompany, so that field has to be assigned on the
            // line above first.
            BindLookupControls();
            SetStartMarkDirty();

            // Everything in this block depends on entity. With a null entity, no aux flags,
            // lookups or suspense flag are built, but the sign-on dates, the line reference and
            // the general validation rules further down are still set.
            if (entity != null)
            {
                // Seeds an aux detail from the line's stored codes. Project, Employee and
                // Department are read through this view model's properties, and the rest directly
                // from entity.
                AuxiliaryDetailViewModel auxiliaryDetailViewModel = new AuxiliaryDetailViewModel(new AuxiliaryDetail()
                {
                    Aux7Id = entity.Aux7ShortCode,
                    Aux8Id = entity.Aux8ShortCode,
                    Aux9Id = entity.Aux9ShortCode,
                    ExpenseId = entity.ExpenseShortCode,
                    GroupId = entity.GroupShortCode,
                    ProjectId = ProjectShortCode,
                    EmployeeId = EmployeeShortCode,
                    DepartmentId = DepartmentShortCode,
                    EntityVesselId = entity.EntityVesselShortCode,
                    Hfmc1ShortCode = entity.Hfmc1ShortCode,
                    Hfmc3ShortCode = entity.Hfmc3ShortCode
                }, context);
                // Required analysis codes come from the company-level settings passed in. A flag
                // is set only when the setting has a value above zero, so null settings or zero
                // leave every flag false.
                AccountAuxFlags = new ApplicableAccountAuxiliariesViewModel(auxiliaryDetailViewModel, context)
                {
                    Aux7 = requiredAuxes != null && requiredAuxes.Aux7.HasValue && requiredAuxes.Aux7.Value > 0 ? true : false,
                    Aux8 = requiredAuxes != null && requiredAuxes.Aux8.HasValue && requiredAuxes.Aux8.Value > 0 ? true : false,
                    Aux9 = requiredAuxes != null && requiredAuxes.Aux9.HasValue && requiredAuxes.Aux9.Value > 0 ? true : false,
                    Vessel = requiredAuxes != null && requiredAuxes.VesselAux.HasValue && requiredAuxes.VesselAux.Value > 0 ? true : false,
                    Department = requiredAuxes != null && requiredAuxes.DepartmentAux.HasValue && requiredAuxes.DepartmentAux.Value > 0 ? true : false,
                    Employee = requiredAuxes != null && requiredAuxes.EmployeeAux.HasValue && requiredAuxes.EmployeeAux.Value > 0 ? true : false,
                    Project = requiredAuxes != null && requiredAuxes.ProjectAux.HasValue && requiredAuxes.ProjectAux.Value > 0 ? true : false,
                    Group = requiredAuxes != null && requiredAuxes.GroupCoyAux.HasValue && requiredAuxes.GroupCoyAux.Value > 0 ? true : false,
                    Expense = requiredAuxes != null && requiredAuxes.ExpenseAux.HasValue && requiredAuxes.ExpenseAux.Value > 0 ? true : false,
                    Hfmc1 = requiredAuxes != null && requiredAuxes.AcaHfmc1.HasValue && requiredAuxes.AcaHfmc1.Value > 0 ? true : false,
                    Hfmc3 = requiredAuxes != null && requiredAuxes.AcaHfmc3.HasValue && requiredAuxes.AcaHfmc3.Value > 0 ? true : false,

                };
                RaisePropertyChanged(() => AccountAuxFlags);
                // The lookups work on the line's own codes under its account and flags; a pick is
                // copied back to the line through Auxiliary_SelectedChanged.
                AuxiliaryLookups = new AuxiliaryLookupsViewModel(_accountingCompany?.CoyId, new GeneralLedgerVoucherAccount()
                {
                    AccountId = Account,
                    Auxiliary = auxiliaryDetailViewModel.Entity
                }, AccountAuxFlags, context, Auxiliary_SelectedChanged, "Aux Code", true);
                // The line is flagged only when all three hold: the action is exactly "Suspense",
                // the invoice status is at or past ReceivedInvoice, and the crew member is marked
                // onboard. A null IsOnboard counts as not onboard.
                IsSuspenseRecoveryCrewOnboard = entity.RecoveryAction != null && entity.RecoveryAction == "Suspense" && entity.InvoiceStatus >= Convert.ToInt32(EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Accounts.InvoiceStatus.ReceivedInvoice)) && (entity.IsOnboard.HasValue && entity.IsOnboard.Value) ? true : false;
                // Example: action "Suspense", a status at ReceivedInvoice's key value and
                // IsOnboard true give true. The same line with IsOnboard null gives false. A null
                // InvoiceStatus makes the lifted >= comparison false, so the flag is false as
                // well.
                RaisePropertyChanged(() => IsSuspenseRecoveryCrewOnboard);
                // Rules are removed before being added again. This keeps repeated calls from
                // stacking duplicate validators on the same code property.
                RemoveAuxiliaryValidationRules();
                // Per-code validators are attached only when the account uses at least one aux
                // code. Otherwise the removal above leaves none on the code properties.
                if (this.AuxiliaryCount > 0)
                {
                    AddAuxiliaryValidationRules();
                }
            }

            // Without crew service details, sign-on and sign-off keep their earlier values.
            if (crewServiceDetails != null)
            {
                this.SignOn = crewServiceDetails.SignOn;
                this.SignOff = crewServiceDetails.SignOff;
            }

            // Sign-on and sign-off are set only when crew service details exist. Otherwise they
            // keep their default null values.
            this.LineReference = lineReference; 
            // General rules (account and aux count) are added last, after the aux flags are known.
            AddValidationRules();
        }

        #region Command Methods
        /// <summary>
        /// Opens the invoice dialog for the line passed as the command parameter, not necessarily
        /// this instance. ShowVchat is always requested.
        /// </summary>
        public void ShowInvoiceDetails(EntSeafarerRecoveriesDetailsResponseViewModel selectedInvoice)
        {
            // Keys name the invoice for the dialog. Every value comes from selectedInvoice, and
            // ShowVchat is fixed to true.
            Dictionary<string, object> param = new Dictionary<string, object>
            {{ "AccountingCompanyId", selectedInvoice.InvCoyId }, { "VoucherNo", selectedInvoice.InvVoucher }, { "InvoiceHeaderId", selectedInvoice.InvHeaderId}, { "ShowVchat", true }};

            // Navigation uses this line's NavigationContext even when selectedInvoice is a
            // different line.
            VMService.ModuleNavigationService.Common.EntityInvoiceMainDialogView(NavigationContext, param);
        }
        /// <summary>
        /// Each call cancels any earlier request still running before starting a new one, so a slow
        /// older response cannot overwrite a newer list. A cancelled request is swallowed and
        /// AuxiliaryList keeps its previous value.
        /// </summary>
        private async void ShowAuxDetails(string seafarerRecoveryId)
        {
            // clear cancellation token
            ReleaseCurrentCancelationToken();

            // create new cancellation token
            var token = CreateCurrentCancelationToken();
            // Busy state is raised before the call and lowered in finally, so every exit releases
            // it, including cancellation and any other exception.
            AddIsBusy();
            try
            {
                // The command's string argument is not used; the id always comes from this line's
                // entity.
                AuxiliaryList = await VMService.DataService.SSFinanceAPI.GetSeafarerRecoveryAuxDetailsByFcrId(Entity.SeafarerRecoveryId, token);
            }
            catch (OperationCanceledException)
            {
                //ignore error
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Starts GetInvoiceDocument and returns at once without awaiting it, so the command
        /// finishes before the file opens.
        /// </summary>
        private void DownloadInvoiceDocument(EntSeafarerRecoveriesDetailsResponseViewModel selectedDocument)
        {
            // The download runs in the background; GetInvoiceDocument handles busy state.
            var result = GetInvoiceDocument(selectedDocument);
        }

        /// <summary>
        /// Does nothing unless at least one document id is present. The file opens with the shell's
        /// default handler only after busy state has been released. An empty path, as after a
        /// cancellation, shows nothing.
        /// </summary>
        private async Task GetInvoiceDocument(EntSeafarerRecoveriesDetailsResponseViewModel selectedDocument)
        {
            // Checks the ids of the parameter line, not of this instance. With both ids empty, no
            // busy state is raised and no request is sent.
            if (!string.IsNullOrEmpty(selectedDocument.CloudDocumentId) || !string.IsNullOrEmpty(selectedDocument.InvDocumentId))
            {
                string path = null;
                AddIsBusy();
                try
                {
                    // Both ids are sent in one request, and the service decides which one to use.
                    // A new cancellation token is created for each download.
                    path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new DownloadInvoiceDocumentRequest()
                    {
                        EttId = selectedDocument.CloudDocumentId,
                        IndId = selectedDocument.InvDocumentId
                    }, null, CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                {
                    //ignore error
                }
                finally
                {
                    RemoveIsBusy();
                }
                // A blank path ends here silently. A non-blank path is checked on disk before it
                // is opened.
                if (!string.IsNullOrWhiteSpace(path))
                {
                    if (File.Exists(path))
                    {
                        // Process.Start on a file path relies on shell execution, which is the
                        // default on .NET Framework.
                        Process.Start(path);
                    }
                    else
                    {
                        // The file was reported but is not on disk, so an error alert is shown on
                        // the UI thread instead of opening it.
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Document does not exist.");
                    }
                }
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Limits the account lookup to active revenue posting accounts in the company's chart,
        /// matching the line currency against the company base currency. Without an accounting
        /// company there is no filter and no preselection.
        /// </summary>
        private void BindLookupControls()
        {
            // The selection handler is wired in at construction, so every later SelectedItem
            // assignment, including the one below, reaches AccountCodeLookupSelectedItemChanged.
            AccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, AccountCodeLookupSelectedItemChanged, "EDIT");
            if (_accountingCompany != null)
            {
                // CurrencyId comes from the line and BaseCurrencyId from the company. Each
                // Restrict flag is true only when its security key exists and its Permission is
                // false. Example: a key with Permission true gives false, a key with Permission
                // false gives true, and no key gives false.
                AccountLookup.Filter = new ChartAccountDetailRequest()
                {
                    ChartHeaderId = _accountingCompany.ChhId,
                    ChdPosting = AccountType.PostingAccount.GetKeyValue(),
                    IsPayingAccount = false,
                    CurrencyId = this.Entity.Currency,
                    BaseCurrencyId = _accountingCompany.CoyCurr,
                    IsRecoveryLine = true,
                    FetchOnlyActiveAccounts = true,
                    RestrictControlAccounts = VMService.ModuleService.GetSecurityKey("Invoicing", "1587BA90-38A1-48A4-ABA2-EC607D3BD003") == null ? false : !VMService.ModuleService.GetSecurityKey("Invoicing", "1587BA90-38A1-48A4-ABA2-EC607D3BD003").Permission,
                    IsForEntityCrewInvoice = true,
                    ChartAccountType = EvraTo.DataServices.Shared.Enumerations.Accounts.ChartDetailAccountType.Revenue,
                    IsDebtorAccountRequired = true,
                    RestrictRetEarningsAccounts = VMService.ModuleService.GetSecurityKey("Invoicing", "844EF946-B5AF-4E6F-835A-74704F38C778") == null ? false : !VMService.ModuleService.GetSecurityKey("Invoicing", "844EF946-B5AF-4E6F-835A-74704F38C778").Permission
                };
                // Only a saved account is shown. For a line with no account, the lookup starts
                // empty and the aux codes stay untouched.
                if (Account != null)
                {
                    // This flag suppresses AccountCodeLookupSelectedItemChanged while the saved
                    // account is shown. Without it, opening a line would clear its stored aux
                    // codes and fetch new flags. It must be reset right after.
                    _isManuallyAccountSelectionChanged = true;
                    // The selection is built from the saved fields rather than fetched, so it
                    // holds only the account id, chart header and description.
                    AccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse()
                    {
                        AccountId = Account,
                        ChartHeaderId = _accountingCompany.ChhId,
                        ChartDescription = AccDesc

                    }, NavigationContext);
                    _isManuallyAccountSelectionChanged = false;
                }
            }
        }
        /// <summary>
        /// Reacts only to user picks. Any change wipes every aux code first, because codes valid
        /// for the old account may not apply to the new one.
        /// </summary>
        private void AccountCodeLookupSelectedItemChanged(ChartAccountDetailResponseViewModel selectedItem)
        {
            if (!_isManuallyAccountSelectionChanged)
            {
                // Runs before the new account is written, so every code the user had entered is
                // lost on any user change, even when the same account is picked again.
                ClearAuxValues();
                this._isAuxCountUpdateOnAccountChange = true;
                if (selectedItem != null)
                {
                    // Account and description are written through their properties, so each marks
                    // the line dirty only if its value differs.
                    Account = selectedItem.AccountId;
                    AccDesc = selectedItem.ChartDescription;

                    // The flag fetch is started but not awaited, so
                    // _isAuxCountUpdateOnAccountChange is already false again and the command
                    // refresh below has already run before the new flags arrive.
                    Task task = GetAccountAuxiliaryFlag(selectedItem);
                }
                else
                {
                    // Clearing the selection empties Account but leaves AccDesc unchanged.
                    Account = null;
                    // Clearing the account also zeroes the aux count, so the aux-count rule no
                    // longer fires.
                    AuxiliaryCount = 0;
                }

                this._isAuxCountUpdateOnAccountChange = false;

                if (_raisedCommandChanges != null)
                {
                    // The owner is told after both the pick and the clear branches, once the
                    // account fields have been updated.
                    _raisedCommandChanges();
                }
            }
        }

        /// <summary>
        /// Skips the call unless both the account id and the company id are non-blank. A fresh
        /// cancellation token is created on every call.
        /// </summary>
        private async Task GetAccountAuxiliaryFlag(ChartAccountDetailResponseViewModel selectedItem)
        {
            // The token is created even when the guard below skips the request.
            var cancelToken = CreateCurrentCancelationToken();
            if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.AccountId) && _accountingCompany != null && !string.IsNullOrWhiteSpace(_accountingCompany.CoyId))
            {
                // Busy is raised here and again inside GetAuxiliaryByAccountCodes. Each level
                // lowers its own count in finally, so the two nest correctly.
                AddIsBusy();
                try
                {
                    var auxRequest = new AuxiliarySearchRequest();
                    auxRequest.AccountId = selectedItem.AccountId;
                    auxRequest.AccountingCompanyId = _accountingCompany.CoyId;
                    var accountAuxFlagsEntity = GetAuxiliaryByAccountCodes(auxRequest, cancelToken);
                    await Task.WhenAll(accountAuxFlagsEntity);
                    // The Task object here is never null. A cancelled or empty response gives a
                    // null Result, which is still passed to the flags view model.
                    if (accountAuxFlagsEntity != null)
                    {
                        // The new flags replace the ones the constructor built from company
                        // settings. After a user pick, the requirements come from the account's
                        // own flags.
                        this.AccountAuxFlags = new ApplicableAccountAuxiliariesViewModel(accountAuxFlagsEntity.Result, this.NavigationContext);
                        RaisePropertyChanged(() => AccountAuxFlags);
                    }
                    // Validators are rebuilt for the new account's requirements. They are added
                    // only when at least one code applies.
                    RemoveAuxiliaryValidationRules();
                    if (this.AuxiliaryCount > 0)
                    {
                        AddAuxiliaryValidationRules();
                    }
                }
                catch (OperationCanceledException)
                {
                    //ignore error
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Returns null when the request is cancelled, instead of throwing.
        /// </summary>
        private async Task<ApplicableAccountAuxiliaries> GetAuxiliaryByAccountCodes(AuxiliarySearchRequest auxRequest, System.Threading.CancellationToken token)
        {
            // Starts as null, so a cancelled request falls through to return null.
            ApplicableAccountAuxiliaries accountAuxFlagEntity = null;
            AddIsBusy();
            try
            {
                // Getting select items from the server.
                accountAuxFlagEntity = await VMService.DataService.AccountsServiceCoreAPI.GetAuxiliaryByAccountCode(auxRequest, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            return accountAuxFlagEntity;
        }
        /// <summary>
        /// Removes the validator from each of the eleven aux code properties, the same set that
        /// AddAuxiliaryValidationRules adds. The two lists must stay in step, or a stale rule
        /// survives a rebuild. The Account and AuxiliaryCount rules are not touched.
        /// </summary>
        private void RemoveAuxiliaryValidationRules()
        {
            RemovePropertyValidation(() => this.EntityVesselShortCode);
            RemovePropertyValidation(() => this.DepartmentShortCode);
            RemovePropertyValidation(() => this.EmployeeShortCode);
            RemovePropertyValidation(() => this.ProjectShortCode);
            RemovePropertyValidation(() => this.GroupShortCode);
            RemovePropertyValidation(() => this.ExpenseShortCode);
            RemovePropertyValidation(() => this.Aux7ShortCode);
            RemovePropertyValidation(() => this.Aux8ShortCode);
            RemovePropertyValidation(() => this.Aux9ShortCode);
            RemovePropertyValidation(() => this.Hfmc1ShortCode);
            RemovePropertyValidation(() => this.Hfmc3ShortCode);
        }

        /// <summary>
        /// Every validator writes the shared IsAuxMandatoryDetailsMissing, so its value reflects
        /// whichever code was validated last, not all codes together. The ExpenseShortCode property
        /// is checked against the Seasonal requirement.
        /// </summary>
        private void AddAuxiliaryValidationRules()
        {
            // Each rule returns null when its code is not required or is filled in. Otherwise it
            // returns the lookup's error text for that aux type. Example: with Department required
            // and DepartmentShortCode empty, the Department error is returned and the shared flag
            // becomes true.
            AddPropertyValidation(() => this.EntityVesselShortCode, () =>
                {
                    IsAuxMandatoryDetailsMissing = _auxiliaryLookups.IsAuxiliaryEntityVesselRequired && string.IsNullOrEmpty(this.EntityVesselShortCode);
                    return IsAuxMandatoryDetailsMissing ? _auxiliaryLookups.GetValidationError(Auxiliary.EntityVessel) : null;
                });
            AddPropertyValidation(() => this.DepartmentShortCode, () =>
                {
                    IsAuxMandatoryDetailsMissing = _auxiliaryLookups.IsAuxiliaryDepartmentRequired && string.IsNullOrEmpty(this.DepartmentShortCode);
                    return IsAuxMandatoryDetailsMissing ? _auxiliaryLookups.GetValidationError(Auxiliary.Department) : null;
                });
            AddPropertyValidation(() => this.EmployeeShortCode, () =>
                {
                    IsAuxMandatoryDetailsMissing = _auxiliaryLookups.IsAuxiliaryEmployeeRequired && string.IsNullOrEmpty(this.EmployeeShortCode);
                    return IsAuxMandatoryDetailsMissing ? _auxiliaryLookups.GetValidationError(Auxiliary.Employee) : null;
                });
            AddPropertyValidation(() => this.ProjectShortCode, () =>
                {
                    IsAuxMandatoryDetailsMissing = _auxiliaryLookups.IsAuxiliaryProjectRequired && string.IsNullOrEmpty(this.ProjectShortCode);
                    return IsAuxMandatoryDetailsMissing ? _auxiliaryLookups.GetValidationError(Auxiliary.Project) : null;
                });
            AddPropertyValidation(() => this.GroupShortCode, () =>
                {
                    IsAuxMandatoryDetailsMissing = _auxiliaryLookups.IsAuxiliaryGroupRequired && string.IsNullOrEmpty(this.GroupShortCode);
                    return IsAuxMandatoryDetailsMissing ? _auxiliaryLookups.GetValidationError(Auxiliary.Group) : null;
                });
            AddPropertyValidation(() => this.ExpenseShortCode, () =>
                {
                    IsAuxMandatoryDetailsMissing = _auxiliaryLookups.IsAuxiliarySeasonalRequired && string.IsNullOrEmpty(this.ExpenseShortCode);
                    return IsAuxMandatoryDetailsMissing ? _auxiliaryLookups.GetValidationError(Auxiliary.Seasonal) : null;
                });
            AddPropertyValidation(() => this.Aux7ShortCode, () =>
                {
                    IsAuxMandatoryDetailsMissing = _auxiliaryLookups.IsAuxiliaryAux7Required && string.IsNullOrEmpty(this.Aux7ShortCode);
                    return IsAuxMandatoryDetailsMissing ? _auxiliaryLookups.GetValidationError(Auxiliary.Aux7) : null;
                });
            AddPropertyValidation(() => this.Aux8ShortCode, () =>
                {
                    IsAuxMandatoryDetailsMissing = _auxiliaryLookups.IsAuxiliaryAux8Required && string.IsNullOrEmpty(this.Aux8ShortCode);
                    return IsAuxMandatoryDetailsMissing ? _auxiliaryLookups.GetValidationError(Auxiliary.Aux8) : null;
                });
            AddPropertyValidation(() => this.Aux9ShortCode, () =>
                {
                    IsAuxMandatoryDetailsMissing = _auxiliaryLookups.IsAuxiliaryAux9Required && string.IsNullOrEmpty(this.Aux9ShortCode);
                    return IsAuxMandatoryDetailsMissing ? _auxiliaryLookups.GetValidationError(Auxiliary.Aux9) : null;
                });
            AddPropertyValidation(() => this.Hfmc1ShortCode, () =>
                {
                    IsAuxMandatoryDetailsMissing = _auxiliaryLookups.IsAuxiliaryHfmc1Required && string.IsNullOrEmpty(this.Hfmc1ShortCode);
                    return IsAuxMandatoryDetailsMissing ? _auxiliaryLookups.GetValidationError(Auxiliary.Hfmc1) : null;
                });
            AddPropertyValidation(() => this.Hfmc3ShortCode, () =>
                {
                    IsAuxMandatoryDetailsMissing = _auxiliaryLookups.IsAuxiliaryHfmc3Required && string.IsNullOrEmpty(this.Hfmc3ShortCode);
                    return IsAuxMandatoryDetailsMissing ? _auxiliaryLookups.GetValidationError(Auxiliary.Hfmc3) : null;
                });
        }

        /// <summary>
        /// Counts the analysis codes the current account uses. Vessel and Project are prefilled
        /// from the account defaults only when empty, so a value the user already entered is kept.
        /// Example: with Vessel, Department and Aux7 set, the count is 3 and the aux panel becomes
        /// visible. A null or false flag is not counted. With no flags at all the count is 0, but
        /// the visibility is left unchanged.
        /// </summary>
        public void CheckAuxCount()
        {
            // Reset through the field, so a recount raises only the single AuxiliaryCount
            // notification after counting.
            this._auxiliaryCount = 0;
            // Vessel availability is cleared first and set again only when the flags include
            // Vessel.
            IsVesselAuxAvailable = false;
            if (AccountAuxFlags != null)
            {
                // On a bool?, the test "!= null && != false" counts only true.
                if (AccountAuxFlags.Vessel != null && AccountAuxFlags.Vessel != false)
                {
                    // Vessel is prefilled from the flags' VesselId only when the line has no
                    // vessel code yet.
                    if (string.IsNullOrEmpty(this.EntityVesselShortCode))
                    {
                        // This assignment goes through the property setter, which may mark the
                        // line dirty.
                        this.EntityVesselShortCode = AccountAuxFlags.VesselId;
                    }
                    this.IsVesselAuxAvailable = true;
                    this._auxiliaryCount++;
                }
                if (AccountAuxFlags.Department != null && AccountAuxFlags.Department != false)
                {
                    this._auxiliaryCount++;
                }
                if (AccountAuxFlags.Employee != null && AccountAuxFlags.Employee != false)
                {
                    this._auxiliaryCount++;
                }
                if (AccountAuxFlags.Project != null && AccountAuxFlags.Project != false)
                {
                    // Project is prefilled from the flags' AuxGroupId only when empty, so an
                    // entered project code is kept.
                    if (string.IsNullOrEmpty(this.ProjectShortCode))
                    {
                        this.ProjectShortCode = AccountAuxFlags.AuxGroupId;
                    }
                    this._auxiliaryCount++;
                }
                if (AccountAuxFlags.Group != null && AccountAuxFlags.Group != false)
                {
                    this._auxiliaryCount++;
                }
                if (AccountAuxFlags.Expense != null && AccountAuxFlags.Expense != false)
                {
                    this._auxiliaryCount++;
                }
                if (AccountAuxFlags.Aux7 != null && AccountAuxFlags.Aux7 != false)
                {
                    this._auxiliaryCount++;
                }
                if (AccountAuxFlags.Aux8 != null && AccountAuxFlags.Aux8 != false)
                {
                    this._auxiliaryCount++;
                }
                if (AccountAuxFlags.Aux9 != null && AccountAuxFlags.Aux9 != false)
                {
                    this._auxiliaryCount++;
                }
                if (AccountAuxFlags.Hfmc1 != null && AccountAuxFlags.Hfmc1 != false)
                {
                    this._auxiliaryCount++;
                }
                if (AccountAuxFlags.Hfmc3 != null && AccountAuxFlags.Hfmc3 != false)
                {
                    this._auxiliaryCount++;
                }
                RaisePropertyChanged(() => AuxiliaryCount);
                IsAuxiliaryVisible = AuxiliaryCount > 0;
            }
        }
        /// <summary>
        /// Each assignment goes through its property setter, so every code that was set marks the
        /// line dirty and notifies, while a code that was already null only notifies. The aux
        /// lookups' own copy of the codes is not cleared here.
        /// </summary>
        private void ClearAuxValues()
        {
            this.Aux7ShortCode = null;
            this.Aux8ShortCode = null;
            this.DepartmentShortCode = null;
            this.EmployeeShortCode = null;
            this.GroupShortCode = null;
            this.ExpenseShortCode = null;
            this.ProjectShortCode = null;
            this.EntityVesselShortCode = null;
            this.Aux9ShortCode = null;
            this.Hfmc1ShortCode = null;
            this.Hfmc3ShortCode = null;
        }

        /// <summary>
        /// With a selection, the chosen code is copied both to this line and to the lookup's aux
        /// detail. A null selection clears only the code of the given auxType. Each branch must
        /// write to the same lookup field as its counterpart, or the two copies drift apart. The
        /// command refresh runs in both cases.
        /// </summary>
        private void Auxiliary_SelectedChanged(Auxiliary auxType, AuxiliaryListLookupWrapper auxSelected)
        {
            // With a selection, the case is chosen by the selection's own AuxType, and the auxType
            // argument is ignored.
            if (auxSelected != null)
            {
                switch (auxSelected.AuxType)
                {
                    case Auxiliary.Department:
                        // Each case writes through the property first and then copies that
                        // property's value into the lookup, so both hold the same code.
                        this.DepartmentShortCode = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.DepartmentShortCode = DepartmentShortCode;
                        break;
                    case Auxiliary.Employee:
                        this.EmployeeShortCode = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.EmployeeShortCode = EmployeeShortCode;
                        break;
                    case Auxiliary.Project:
                        this.ProjectShortCode = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.ProjectShortCode = ProjectShortCode;
                        break;
                    case Auxiliary.Group:
                        this.GroupShortCode = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.GroupShortCode = GroupShortCode;
                        break;
                    case Auxiliary.Seasonal://Expense
                        this.ExpenseShortCode = auxSelected.Entity.ShortCode;
                        // Seasonal maps to the expense code. In this branch the lookup stores it
                        // under ExpenseId.
                        AuxiliaryLookups.Entity.Auxiliary.ExpenseId = ExpenseShortCode;
                        break;
                    // Aux7 and Aux8 are stored in the lookup under their Id fields in this branch.
                    case Auxiliary.Aux7://Bunkering
                        this.Aux7ShortCode = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.Aux7Id = Aux7ShortCode;
                        break;
                    case Auxiliary.Aux8://Transactional
                        this.Aux8ShortCode = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.Aux8Id = Aux8ShortCode;
                        break;
                    case Auxiliary.Aux9:
                        this.Aux9ShortCode = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.Aux9Id = Aux9ShortCode;
                        break;
                    case Auxiliary.Hfmc1:
                        this.Hfmc1ShortCode = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.Hfmc1ShortCode = Hfmc1ShortCode;
                        break;
                    case Auxiliary.Hfmc3:
                        this.Hfmc3ShortCode = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.Hfmc3ShortCode = Hfmc3ShortCode;
                        break;
                    // The vessel code is stored in the lookup under EntityVesselId in this branch.
                    case Auxiliary.EntityVessel:
                        this.EntityVesselShortCode = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.EntityVesselId = EntityVesselShortCode;
                        break;
                }
            }
            else
            {
                // Without a selection, auxType alone decides which code is cleared. An aux type
                // not listed here clears nothing but still triggers the refresh.
                switch (auxType)
                {
                    case Auxiliary.Department:
                        this.DepartmentShortCode = null;
                        AuxiliaryLookups.Entity.Auxiliary.DepartmentShortCode = null;
                        break;
                    case Auxiliary.Employee:
                        this.EmployeeShortCode = null;
                        AuxiliaryLookups.Entity.Auxiliary.EmployeeShortCode = null;
                        break;
                    case Auxiliary.Project:
                        this.ProjectShortCode = null;
                        AuxiliaryLookups.Entity.Auxiliary.ProjectShortCode = null;
                        break;
                    case Auxiliary.Group:
                        this.GroupShortCode = null;
                        AuxiliaryLookups.Entity.Auxiliary.GroupShortCode = null;
                        break;
                    case Auxiliary.Seasonal://Expense
                        this.ExpenseShortCode = null;
                        // The clearing branch uses the ShortCode field names, unlike the selection
                        // branch above.
                        AuxiliaryLookups.Entity.Auxiliary.ExpenseShortCode = null;
                        break;
                    case Auxiliary.Aux7://Bunkering
                        this.Aux7ShortCode = null;
                        AuxiliaryLookups.Entity.Auxiliary.Aux7ShortCode = null;
                        break;
                    case Auxiliary.Aux8://Transactional
                        this.Aux8ShortCode = null;
                        AuxiliaryLookups.Entity.Auxiliary.Aux8ShortCode = null;
                        break;
                    case Auxiliary.Aux9:
                        this.Aux9ShortCode = null;
                        AuxiliaryLookups.Entity.Auxiliary.Aux9ShortCode = null;
                        break;
                    case Auxiliary.Hfmc1:
                        this.Hfmc1ShortCode = null;
                        AuxiliaryLookups.Entity.Auxiliary.Hfmc1ShortCode = null;
                        break;
                    case Auxiliary.Hfmc3:
                        this.Hfmc3ShortCode = null;
                        AuxiliaryLookups.Entity.Auxiliary.Hfmc3ShortCode = null;
                        break;
                    case Auxiliary.EntityVessel:
                        this.EntityVesselShortCode = null;
                        AuxiliaryLookups.Entity.Auxiliary.EntityVesselShortCode = null;
                        break;
                }
            }
            if (_raisedCommandChanges != null)
            {
                _raisedCommandChanges();
            }
        }
        /// <summary>
        /// The account is missing when it is blank and invalid when it equals "ZP". Both cases set
        /// IsNonAuxMandatoryDetailsMissing.
        /// </summary>
        private void AddValidationRules()
        {
            // Example: an empty Account gives "Account is missing.", "ZP" gives "Account is
            // invalid.", and any other non-blank value passes and sets
            // IsNonAuxMandatoryDetailsMissing to false.
            AddPropertyValidation(() => this.Account,
                () =>
                {
                    IsNonAuxMandatoryDetailsMissing = string.IsNullOrWhiteSpace(Account) || Account == "ZP";
                    return string.IsNullOrWhiteSpace(Account) ? "Account is missing." : Account == "ZP" ? "Account is invalid." : null;
                });

            // This rule is attached to AuxiliaryCount rather than to a code property and checks
            // all required codes together through CheckAuxiliaryAccount.
            AddPropertyValidation(() => AuxiliaryCount,
                () =>
                {
                    // The combined check runs only when the account uses at least one aux code.
                    // With a count of zero the rule always passes.
                    if (AuxiliaryCount > 0)
                    {
                        if (!CheckAuxiliaryAccount())
                        {
                            // Only ever sets the flag to true. A passing run leaves whatever value
                            // the per-code validators last wrote.
                            IsAuxMandatoryDetailsMissing = true;
                            return "Mandatory aux fields are missing at detail level.";
                        }
                    }
                    return null;
                });
        }

        /// <summary>
        /// Stops at the first required code that is empty. The order of the checks only affects
        /// speed, not the result.
        /// </summary>
        private Boolean CheckAuxiliaryAccount()
        {
            // Reads _auxiliaryLookups without a null check, so it must only run after the
            // constructor has built the lookups. Example: Aux7 not required and Aux8 required but
            // empty makes the first check pass and the second return false.
            if (_auxiliaryLookups.IsAuxiliaryAux7Required && string.IsNullOrEmpty(Aux7ShortCode))
            {
                return false;
            }
            else if (_auxiliaryLookups.IsAuxiliaryAux8Required && string.IsNullOrEmpty(Aux8ShortCode))
            {
                return false;
            }
            else if (_auxiliaryLookups.IsAuxiliaryAux9Required && string.IsNullOrEmpty(Aux9ShortCode))
            {
                return false;
            }
            else if (_auxiliaryLookups.IsAuxiliaryHfmc1Required && string.IsNullOrEmpty(Hfmc1ShortCode))
            {
                return false;
            }
            else if (_auxiliaryLookups.IsAuxiliaryHfmc3Required && string.IsNullOrEmpty(Hfmc3ShortCode))
            {
                return false;
            }
            else if (_auxiliaryLookups.IsAuxiliaryDepartmentRequired && string.IsNullOrEmpty(DepartmentShortCode))
            {
                return false;
            }
            else if (_auxiliaryLookups.IsAuxiliaryEmployeeRequired && string.IsNullOrEmpty(EmployeeShortCode))
            {
                return false;
            }
            else if (_auxiliaryLookups.IsAuxiliaryEntityVesselRequired && string.IsNullOrEmpty(EntityVesselShortCode))
            {
                return false;
            }
            else if (_auxiliaryLookups.IsAuxiliarySeasonalRequired && string.IsNullOrEmpty(ExpenseShortCode))
            {
                return false;
            }
            else if (_auxiliaryLookups.IsAuxiliaryGroupRequired && string.IsNullOrEmpty(GroupShortCode))
            {
                return false;
            }
            else if (_auxiliaryLookups.IsAuxiliaryProjectRequired && string.IsNullOrEmpty(ProjectShortCode))
            {
                return false;
            }
            // Reached only when every required code is filled in, or when no code is required at
            // all.
            return true;
        }
        #endregion
        /// <summary>
        /// Child view models are cleaned up before their references are dropped. The command fields
        /// are nulled so a getter called later would create a new command. The base class cleanup
        /// runs last.
        /// </summary>
        public override void Cleanup()
        {
            // The list is emptied before the reference is dropped, so any other holder of the same
            // list instance also sees it empty.
            if (_auxiliaryList != null)
            {
                _auxiliaryList.Clear();
                _auxiliaryList = null;
            }
            if (_recoveryActionList != null)
            {
                _recoveryActionList = null;
            }
            if (_selectedRecoveryAction != null)
            {
                _selectedRecoveryAction = null;
            }
            if (_accountLookup != null)
            {
                // Each child view model cleans itself up before its reference is dropped, so its
                // own handlers are released first.
                _accountLookup.Cleanup();
                _accountLookup = null;
            }
            if (_auxiliaryLookups != null)
            {
                _auxiliaryLookups.Cleanup();
                _auxiliaryLookups = null;
            }
            if (_accountAuxFlags != null)
            {
                _accountAuxFlags.Cleanup();
                _accountAuxFlags = null;
            }
            if (_accountingCompany != null)
            {
                _accountingCompany = null;
            }
            // Nulling the backing fields lets the command getters build new commands if they are
            // read after cleanup.
            showInvoiceDetailsCommand = null;
            showAuxDetailCommand = null;
            _downloadInvoiceDocumentCommand = null;
            base.Cleanup();
        }

        public List<FNAttributeLookupCodeDetails> RecoveryActionList
        {
            get { return _recoveryActionList; }
            set
            {
                _recoveryActionList = value;
                RaisePropertyChanged(() => RecoveryActionList);
            }
        }

        /// <summary>
        /// Setting this does not write RecoveryAction back to the entity and does not mark the line
        /// dirty.
        /// </summary>
        public FNAttributeLookupCodeDetails SelectedRecoveryAction
        {
            get { return _selectedRecoveryAction; }
            set
            {
                _selectedRecoveryAction = value;
                RaisePropertyChanged(() => SelectedRecoveryAction);
            }
        }

        /// <summary>
        /// Set once by BindLookupControls and released by Cleanup.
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
        /// Read by CheckAuxCount and by the aux lookups. Replacing it here does not recount
        /// AuxiliaryCount by itself.
        /// </summary>
        public ApplicableAccountAuxiliariesViewModel AccountAuxFlags
        {
            get { return _accountAuxFlags; }
            set
            {
                _accountAuxFlags = value;
                RaisePropertyChanged(() => AccountAuxFlags);
            }
        }

        /// <summary>
        /// Local count that CheckAuxCount computes, separate from the entity's AuxCount. Setting it
        /// notifies but never marks the line dirty. The aux-count validation rule is attached to
        /// this property.
        /// </summary>
        public int AuxiliaryCount
        {
            get { return _auxiliaryCount; }
            set
            {
                _auxiliaryCount = value;
                RaisePropertyChanged(() => AuxiliaryCount);
            }
        }

        public AuxiliaryLookupsViewModel AuxiliaryLookups
        {
            get { return _auxiliaryLookups; }
            set
            {
                _auxiliaryLookups = value;
                RaisePropertyChanged(() => AuxiliaryLookups);
            }
        }

        /// <summary>
        /// Set by CheckAuxCount to true when the count is above zero. It is left unchanged when
        /// there are no flags.
        /// </summary>
        public bool IsAuxiliaryVisible
        {
            get { return _isAuxiliaryVisible; }
            set
            {
                _isAuxiliaryVisible = value;
                RaisePropertyChanged(() => IsAuxiliaryVisible);
            }
        }

        public bool IsSelectedCopyLine
        {
            get { return _isSelectedCopyLine; }
            set
            {
                _isSelectedCopyLine = value;
                RaisePropertyChanged(() => IsSelectedCopyLine);
            }
        }

        /// <summary>
        /// True only when the current flags include Vessel. Every CheckAuxCount call resets it to
        /// false first.
        /// </summary>
        public bool IsVesselAuxAvailable
        {
            get { return _isVesselAuxAvailable; }
            set
            {
                _isVesselAuxAvailable = value;
                RaisePropertyChanged(() => IsVesselAuxAvailable);
            }
        }

        /// <summary>
        /// Computed once in the constructor from the stored action, status and onboard flag. It is
        /// not recomputed when those properties change later.
        /// </summary>
        public bool IsSuspenseRecoveryCrewOnboard
        {
            get { return _isSuspenseRecoveryCrewOnboard; }
            set
            {
                _isSuspenseRecoveryCrewOnboard = value;
                RaisePropertyChanged(() => IsSuspenseRecoveryCrewOnboard);
            }
        }

        public DateTime? SignOn
        {
            get { return _signOn; }
            set
            {
                _signOn = value;
                RaisePropertyChanged(() => SignOn);
            }
        }

        public DateTime? SignOff
        {
            get { return _signOff; }
            set
            {
                _signOff = value;
                RaisePropertyChanged(() => SignOff);
            }
        }

        public string LineReference
        {
            get { return _lineReference; }
            set
            {
                _lineReference = value;
                RaisePropertyChanged(() => LineReference);
            }
        }

        /// <summary>
        /// Checked by the account validation rule against blank and "ZP". A user pick in the
        /// account lookup writes it, and clearing the lookup sets it to null.
        /// </summary>
        public string Account
        {
            get { return Entity != null ? Entity.Account : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Account, value))
                    {
                        Entity.Account = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Account);
                }
            }
        }

        /// <summary>
        /// The eleven aux code properties from here on share the entity pattern. Each is the target
        /// of one validator, one ClearAuxValues assignment and one case in each branch of
        /// Auxiliary_SelectedChanged.
        /// </summary>
        public string EntityVesselShortCode
        {
            get { return Entity != null ? Entity.EntityVesselShortCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EntityVesselShortCode, value))
                    {
                        Entity.EntityVesselShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EntityVesselShortCode);
                }
            }
        }

        public string Aux7ShortCode
        {
            get { return Entity != null ? Entity.Aux7ShortCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Aux7ShortCode, value))
                    {
                        Entity.Aux7ShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Aux7ShortCode);
                }
            }
        }

        public string Aux8ShortCode
        {
            get { return Entity != null ? Entity.Aux8ShortCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Aux8ShortCode, value))
                    {
                        Entity.Aux8ShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Aux8ShortCode);
                }
            }
        }

        public string Aux9ShortCode
        {
            get { return Entity != null ? Entity.Aux9ShortCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Aux9ShortCode, value))
                    {
                        Entity.Aux9ShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Aux9ShortCode);
                }
            }
        }

        /// <summary>
        /// Mapped to the Seasonal aux type in its validator, in CheckAuxiliaryAccount and in the
        /// lookup callback.
        /// </summary>
        public string ExpenseShortCode
        {
            get { return Entity != null ? Entity.ExpenseShortCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExpenseShortCode, value))
                    {
                        Entity.ExpenseShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ExpenseShortCode);
                }
            }
        }

        public string GroupShortCode
        {
            get { return Entity != null ? Entity.GroupShortCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GroupShortCode, value))
                    {
                        Entity.GroupShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.GroupShortCode);
                }
            }
        }

        public string Hfmc1ShortCode
        {
            get { return Entity != null ? Entity.Hfmc1ShortCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Hfmc1ShortCode, value))
                    {
                        Entity.Hfmc1ShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Hfmc1ShortCode);
                }
            }
        }

        public string Hfmc3ShortCode
        {
            get { return Entity != null ? Entity.Hfmc3ShortCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Hfmc3ShortCode, value))
                    {
                        Entity.Hfmc3ShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Hfmc3ShortCode);
                }
            }
        }

        public string DepartmentShortCode
        {
            get { return Entity != null ? Entity.DepartmentShortCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepartmentShortCode, value))
                    {
                        Entity.DepartmentShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DepartmentShortCode);
                }
            }
        }

        /// <summary>
        /// Seeded into the constructor's aux detail as EmployeeId, read through this property.
        /// </summary>
        public string EmployeeShortCode
        {
            get { return Entity != null ? Entity.EmployeeShortCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EmployeeShortCode, value))
                    {
                        Entity.EmployeeShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EmployeeShortCode);
                }
            }
        }

        public string ProjectShortCode
        {
            get { return Entity != null ? Entity.ProjectShortCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProjectShortCode, value))
                    {
                        Entity.ProjectShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ProjectShortCode);
                }
            }
        }

        /// <summary>
        /// Together with CloudDocumentId, it decides DocId, IsDocumentAvailable, DocumentVisibility
        /// and whether a download starts. Both ids are sent in the download request.
        /// </summary>
        public string InvDocumentId
        {
            get { return Entity != null ? Entity.InvDocumentId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvDocumentId, value))
                    {
                        Entity.InvDocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvDocumentId);
                }
            }
        }

        /// <summary>
        /// Sent as EttId in the download request, alongside InvDocumentId as IndId.
        /// </summary>
        public string CloudDocumentId
        {
            get { return Entity != null ? Entity.CloudDocumentId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CloudDocumentId, value))
                    {
                        Entity.CloudDocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CloudDocumentId);
                }
            }
        }
    }
}
