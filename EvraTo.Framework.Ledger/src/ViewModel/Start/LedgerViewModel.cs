/*
 * Backs one accounting company's ledger entry in a scrolling list, exposing display text for its
 * company, vessel, management type and status, along with voucher counts and the menu groups the
 * view binds to. Most display properties read Entity.AccCompPreview on every get and fall back to
 * empty or fixed text when Entity or the preview is null. Each menu group is built by its Get…
 * builder the first time it is read, then cached. Count setters push the new value into the
 * matching item of a menu group that has already been built, through UpdateCount. IsActionsAllowed
 * re-raises change and command state across most of the groups.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource.DisplayMessage;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Navigation;
using CommonServiceLocator;
using Telerik.Windows.Controls.GridView;
using EvraTo.Contracts.Custom.Accounts;
using Newtonsoft.Json;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Framework.Ledger.ViewModel.Start
{
    public partial class LedgerViewModel : BaseScrollItem<LedgerCustomEntity>
    {
        private int _prepaymentsCount;
        public int PrepaymentsCount
        {
            get { return _prepaymentsCount; }
            set
            {
                // Set reports whether the value changed, so an unchanged count never touches the
                // menu.
                if (Set(() => PrepaymentsCount, ref _prepaymentsCount, value))
                {
                    // The count goes to the item in ManageVoucher whose label equals the
                    // description of MainGridMenu.Prepayments.
                    UpdateCount(MainGridMenu.Prepayments, _prepaymentsCount);
                }
            }
        }

        private int _awaitingApprovalCount;
        /// <summary>
        /// change notification for awaiting approval count
        /// </summary>
        public int AwaitingApprovalCount
        {
            get { return _awaitingApprovalCount; }
            set
            {
                if (Set(() => AwaitingApprovalCount, ref _awaitingApprovalCount, value))
                {
                    // Routed to the ManageVoucher group, because only RetrieveDraftVouchers goes
                    // to ViewActions.
                    UpdateCount(MainGridMenu.RetrievePendingApprovalVouchers, _awaitingApprovalCount);
                }
            }
        }

        private int _rejectedVoucherCount;
        /// <summary>
        /// Change notification fore Rejected voucher count
        /// </summary>
        public int RejectedVoucherCount
        {
            get { return _rejectedVoucherCount; }
            set
            {
                if (Set(() => RejectedVoucherCount, ref _rejectedVoucherCount, value))
                {
                    UpdateCount(MainGridMenu.RejectedVoucher, _rejectedVoucherCount);
                }
            }
        }

        private int _draftVoucherCount;
        /// <summary>
        /// Change notification for Draft voucher count
        /// </summary>
        public int DraftVoucherCount
        {
            get { return _draftVoucherCount; }
            set
            {
                if (Set(() => DraftVoucherCount, ref _draftVoucherCount, value))
                {
                    // Draft counts are the one case UpdateCount routes to ViewActions instead of
                    // ManageVoucher.
                    UpdateCount(MainGridMenu.RetrieveDraftVouchers, _draftVoucherCount);
                }
            }
        }

        private CultureInfo _cultureToRestore;

        private object _parameterFromAP;
        /// <summary>
        /// Contain parameter used to denote features for Account Payable, which being directed from Account Payable
        /// </summary>
        public object ParameterFromAP
        {
            get { return _parameterFromAP; }
            set { Set(() => ParameterFromAP, ref _parameterFromAP, value); }
        }

        string _voucherSaveRequestId;
        string _vesselID;
        public string VesselId
        {
            get
            {
                // A multi-vessel company has no single vessel, so the id is cleared to null;
                // otherwise the first vessel management supplies it. An empty list gives a null
                // id.
                if (Entity != null && Entity.AccCompPreview != null && Entity.AccCompPreview.VesselManagements != null)
                {
                    if (Entity.AccCompPreview.IsMultiVesselCompany)
                    {
                        _vesselID = null;
                    }
                    else
                    {
                        _vesselID = Entity.AccCompPreview.VesselManagements.Select(vm => vm.VesselId).FirstOrDefault();
                    }
                }
                // When Entity, its preview or the vessel management list is null, the value
                // computed on an earlier read is returned unchanged, or null if none was ever
                // computed.
                return _vesselID;
            }
        }

        public bool IsMultiVesselCompany
        {
            // This reads AccCompPreview without the null check the neighbouring properties use, so
            // it depends on the preview being set whenever Entity is.
            get { return Entity != null ? Entity.AccCompPreview.IsMultiVesselCompany : false; }
        }

        private bool _isActionsAllowed;
        public bool IsActionsAllowed
        {
            get
            {
                return _isActionsAllowed;
            }
            set
            {
                // Setting the flag is not enough on its own, because the menu items evaluate their
                // commands against it. Change notifications and command re-evaluation below run
                // even when the value did not change.
                Set(() => IsActionsAllowed, ref _isActionsAllowed, value);
                RaisePropertyChanged(() => Actions);
                RaisePropertyChanged(() => AddActions);
                RaisePropertyChanged(() => VoucherActions);
                RaisePropertyChanged(() => ManageVoucher);
                RaisePropertyChanged(() => ViewActions);
                RaisePropertyChanged(() => ReportActions);
                RaisePropertyChanged(() => InvoiceActions);
                RaisePropertyChanged(() => PostBankFile);
                // Reading each group here builds it first if the view has not asked for it yet.
                // PreviousYearActions, ImportActions and BatchActions are not part of this
                // refresh.
                Actions.ToList().ForEach(item => item.RaiseCommandChanges());
                AddActions.ToList().ForEach(item => item.RaiseCommandChanges());
                VoucherActions.ToList().ForEach(item => item.RaiseCommandChanges());
                InvoiceActions.ToList().ForEach(item => item.RaiseCommandChanges());
                ManageVoucher.ToList().ForEach(item => item.RaiseCommandChanges());
                ViewActions.ToList().ForEach(item => item.RaiseCommandChanges());
                ReportActions.ToList().ForEach(item => item.RaiseCommandChanges());
                PostBankFile.ToList().ForEach(item => item.RaiseCommandChanges());
            }
        }
        private DateTime _actionAllowanceDate;
        public DateTime ActionAllowanceDate
        {
            get { return _actionAllowanceDate; }
            set { Set(() => ActionAllowanceDate, ref _actionAllowanceDate, value); }
        }

        private DateTime? _ledgerThreshHoldDays;
        public DateTime? LedgerThreshHoldDays
        {
            get { return _ledgerThreshHoldDays; }
            set { Set(() => LedgerThreshHoldDays, ref _ledgerThreshHoldDays, value); }
        }

        private SpecialisedObservableCollection<MenuItem> _actions;
        public SpecialisedObservableCollection<MenuItem> Actions
        {
            // Built once from GetAllActions on first read. Later reads return the same collection,
            // so items added to it later persist.
            get { return _actions ?? (_actions = new SpecialisedObservableCollection<MenuItem>(GetAllActions())); }
        }
        private SpecialisedObservableCollection<MenuItem> _addActions;
        public SpecialisedObservableCollection<MenuItem> AddActions
        {
            get { return _addActions ?? (_addActions = new SpecialisedObservableCollection<MenuItem>(GetAddActions())); }
        }

        private SpecialisedObservableCollection<MenuItem> _previousYearActions;
        public SpecialisedObservableCollection<MenuItem> PreviousYearActions
        {
            get { return _previousYearActions ?? (_previousYearActions = new SpecialisedObservableCollection<MenuItem>(GetPreviousYearActions())); }
        }
        private SpecialisedObservableCollection<MenuItem> _voucherActions;
        public SpecialisedObservableCollection<MenuItem> VoucherActions
        {
            get { return _voucherActions ?? (_voucherActions = new SpecialisedObservableCollection<MenuItem>(GetVoucherActions())); }
        }
        private SpecialisedObservableCollection<MenuItem> _manageVoucher;
        public SpecialisedObservableCollection<MenuItem> ManageVoucher
        {
            get { return _manageVoucher ?? (_manageVoucher = new SpecialisedObservableCollection<MenuItem>(GetManageVoucher())); }
        }
        private SpecialisedObservableCollection<MenuItem> _postBankFile;
        public SpecialisedObservableCollection<MenuItem> PostBankFile
        {
            get { return _postBankFile ?? (_postBankFile = new SpecialisedObservableCollection<MenuItem>(GetPostBankFile())); }
        }
        private SpecialisedObservableCollection<MenuItem> _viewsActions;
        public SpecialisedObservableCollection<MenuItem> ViewActions
        {
            get { return _viewsActions ?? (_viewsActions = new SpecialisedObservableCollection<MenuItem>(GetViewActions())); }
        }

        private SpecialisedObservableCollection<MenuItem> _reportActions;
        public SpecialisedObservableCollection<MenuItem> ReportActions
        {
            get { return _reportActions ?? (_reportActions = new SpecialisedObservableCollection<MenuItem>(GetReportActions())); }
        }

        private SpecialisedObservableCollection<MenuItem> _importActions;
        public SpecialisedObservableCollection<MenuItem> ImportActions
        {
            get { return _importActions ?? (_importActions = new SpecialisedObservableCollection<MenuItem>(GetImportActions())); }
        }

        private SpecialisedObservableCollection<MenuItem> _invoiceActions;
        public SpecialisedObservableCollection<MenuItem> InvoiceActions
        {
            get { return _invoiceActions ?? (_invoiceActions = new SpecialisedObservableCollection<MenuItem>(GetInvoiceActions())); }
        }

        /// <summary>
        /// Only used as the return value when Entity or its preview is null. The setter changes
        /// only this fallback.
        /// </summary>
        private string _coyIdShortName = "No Name";
        public string CoyIdShortName { 
            get {
                if (Entity != null && Entity.AccCompPreview != null)
                {
                    // Multi-vessel companies and companies with an empty or null vessel list show
                    // "Multi Vessel". For example, company id "A1" with one vessel named "X" gives
                    // "A1 - X".
                    string shortName = "Multi Vessel";
                    if (!Entity.AccCompPreview.IsMultiVesselCompany && Entity.AccCompPreview.VesselManagements != null)
                    {
                        if (Entity.AccCompPreview.VesselManagements.Any())
                        {
                            shortName = Entity.AccCompPreview.VesselName;
                        }
                    }

                    return string.Format("{0} - {1}", Entity.AccCompPreview.AccountingCompanyId, shortName);
                }
                else 
                    return _coyIdShortName;
            }
            set { _coyIdShortName = value; }
        }

        public string AccountingCompanyID { get { return Entity != null && Entity.AccCompPreview != null ? Entity.AccCompPreview.AccountingCompanyId : ""; } }

        public string CoySourceLocation { get { return Entity != null && Entity.AccCompPreview != null ? Entity.AccCompPreview.CoySourceLocation : ""; } }

        public string VesselName
        {
            get
            {
                 if (Entity != null && Entity.AccCompPreview != null)
                 {
                     // Unlike CoyIdShortName, a non-null but empty vessel list still returns the
                     // preview's VesselName here. Only a null list or a multi-vessel company gives
                     // "Multi Vessel".
                     if (!IsMultiVesselCompany && Entity.AccCompPreview.VesselManagements != null)
                     {
                         return Entity.AccCompPreview.VesselName;
                     }
                     else
                     {
                         return "Multi Vessel";
                     }
                 }
                 else
                 {
                     return "";
                 }
            }
        }
        private string _tabTitle;
        public string TabTitle
        {
            get { return _tabTitle; }
            set
            {
                Set(() => TabTitle, ref _tabTitle, value);
            }
        }

        public string ManagementType
        {
            get
            {
                if (Entity != null && Entity.AccCompPreview != null && Entity.AccCompPreview.VesselManagements != null)
                {
                    // Vessels are grouped by ManagementId. For example, vessels under ids 1 and 2
                    // form two groups and give "M", while any number of vessels under one id falls
                    // through to the single-type branch.
                    var managementTypes = Entity.AccCompPreview.VesselManagements.GroupBy(vm => vm.ManagementId).Select(grp => grp).ToArray();
                    if (managementTypes.Length > 1)
                    {
                        return "M";
                    }
                    else
                    {
                        if (Entity.AccCompPreview.VesselManagements.Any())
                            return (Entity.AccCompPreview.VesselManagements[0].ManagementTypeDescription != null ?
                                Entity.AccCompPreview.VesselManagements[0].ManagementTypeDescription.Substring(0, 1) : "");
                    }
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// get management type desc 
        /// </summary>
        public string ManagementTypeDescription
        {
            get
            {
                if (Entity != null && Entity.AccCompPreview != null && Entity.AccCompPreview.VesselManagements != null)
                {
                    // Descriptions are distinct by text, not by ManagementId. Two ids sharing a
                    // description count once here, even though ManagementType would return "M" for
                    // them.
                    var managementTypeDescriptions = GetManagementDescriptions();

                    if (managementTypeDescriptions.Length > 1)
                    {
                        // Each distinct description goes on its own line, for use as multi-line
                        // tooltip text.
                        return string.Join("\n", managementTypeDescriptions);
                    }
                    else
                    {
                        if (Entity.AccCompPreview.VesselManagements.Any())
                            return Entity.AccCompPreview.VesselManagements[0].ManagementTypeDescription;
                    }
                }
                return string.Empty;
            }
        }

        #region ToolTips

        private string[] GetManagementDescriptions()
        {
            // A null description forms its own group, so it appears as a null entry in the array.
            var descriptions = Entity.AccCompPreview.VesselManagements.GroupBy(vm => vm.ManagementTypeDescription).Select(grp => grp.Key).ToArray();
            return descriptions;
        }

        
        #endregion
        #region Kpi Status
        public Framework.Common.Model.KPI FillBrushForStatus
        {
            get
            {
                // Matching is by description text, so Status must equal the enum's description
                // exactly. An unmatched or empty status, including no Entity, falls to Green.
                if (Status == EnumsHelper.GetDescription(AccountingCompanyStatus.Incep))
                {
                    return Framework.Common.Model.KPI.Red;
                }
                else if (Status == EnumsHelper.GetDescription(AccountingCompanyStatus.Archived))
                {
                    return Framework.Common.Model.KPI.None;
                }
                else if (Status == EnumsHelper.GetDescription(AccountingCompanyStatus.Legacy))
                {
                    return Framework.Common.Model.KPI.LightGreen;
                }
                else
                    return Framework.Common.Model.KPI.Green;
            }
        }
        #endregion

        public string Status
        {
            get { return Entity != null && Entity.AccCompPreview != null ? Entity.AccCompPreview.AccountingCompanyStatusDescription : ""; }
        }

        public string StatusId
        {
            get
            {
                if (Entity != null && Entity.AccCompPreview != null && !string.IsNullOrEmpty(Entity.AccCompPreview.AccountingCompanyStatusId))
                {
                    // The stored status key is turned into an enum member name by
                    // GetEnumItemFromKeyValue, parsed, and then shown by its description.
                    // Enum.Parse throws if that name is not a member of
                    // AccountingCompanyDisplayStatus.
                    return EnumsHelper.GetDescription((AccountingCompanyDisplayStatus)Enum.Parse(typeof(AccountingCompanyDisplayStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(AccountingCompanyDisplayStatus), Entity.AccCompPreview.AccountingCompanyStatusId)));
                }
                else
                    return "";
            }

        }

        public string CoyAndCoyNameDisplay
        {
            get
            {
                // When the name is missing, only the id is shown. Without Entity or its preview,
                // empty text is shown.
                if (Entity != null && Entity.AccCompPreview != null && !string.IsNullOrEmpty(Entity.AccCompPreview.AccountingCompanyName))
                {
                    return string.Format("{0} - {1}", Entity.AccCompPreview.AccountingCompanyId, Entity.AccCompPreview.AccountingCompanyName.Trim());
                }
                else
                {
                    // Falls back to AccountingCompanyID, which itself is empty without Entity or
                    // its preview.
                    return AccountingCompanyID;
                }
            }
        }
        private string _voucherNumber;
        public string VoucherNumber
        {
            get { return _voucherNumber; }
            set { Set(() => VoucherNumber, ref _voucherNumber, value); }
        }

        private string _voucherType;
        public string VoucherType
        {
            get { return _voucherType; }
            set { Set(() => VoucherType, ref _voucherType, value); }
        }

        private GLVoucherStatus? _voucherStatus;
        public GLVoucherStatus? VoucherStatus
        {
            get { return _voucherStatus; }
            set { Set(() => VoucherStatus, ref _voucherStatus, value); }
        }

        private bool _isVessel;
        /// <summary>
        /// Set only by the constructor that takes isVessel. Otherwise it stays 0.
        /// </summary>
        private int _thresholdDays;
        public bool HasImportLines { get; set; }

        /// <summary>
        /// False where the ledger only carries a company for another view and no filter is built for it.
        /// </summary>
        public bool NeedsToCreateFilter { get; } = true;

        /// <summary>
        /// A call with just an entity and a context binds to this overload, not the one with
        /// optional parameters. In that case _isVessel stays false, _thresholdDays stays 0 and
        /// NeedsToCreateFilter stays true.
        /// </summary>
        public LedgerViewModel(LedgerCustomEntity entity, INavigationContext context)
            : base(entity, context)
        {
            Entity = entity;
        }
        public LedgerViewModel(LedgerCustomEntity entity, INavigationContext context, bool isVessel = false, bool needsToCreateFilter = true)
            : base(entity, context)
        {
            Entity = entity;
            _isVessel = isVessel;
            NeedsToCreateFilter = needsToCreateFilter;
            // The transaction threshold comes from global settings, using the vessel value for
            // vessel ledgers and the entity value otherwise.
            if (_isVessel)
            {
                _thresholdDays = VMService.ModuleService.GlobalSettings.AccVesselTransactionThresholdDays;
            }
            else
            {
                _thresholdDays = VMService.ModuleService.GlobalSettings.AccEntityTransactionThresholdDays;
            }
        }
        public LedgerViewModel()
        {
            _coyIdShortName = "No Name";
            // The designer gets a placeholder entity with VoucherNo "New" so bindings have
            // something to show.
            if (IsInDesignMode)
            {
                Entity = new LedgerCustomEntity
                {
                    VoucherNo = "New"
                };
            }
            // Only this parameterless constructor subscribes VoucherSaved to queue responses from
            // the notification service.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += VoucherSaved;
        }

        private void UpdateCount(MainGridMenu statusEnum, int count)
        {
            var updateForLabel = EnumsHelper.GetDescription(statusEnum);

            SpecialisedObservableCollection<MenuItem> menuActions = null;
            // Draft vouchers live in the view menu, and every other status in the manage-voucher
            // menu.
            if (statusEnum == MainGridMenu.RetrieveDraftVouchers)
            {
                menuActions = _viewsActions;
            }
            else
            {
                menuActions = _manageVoucher;
            }

            // The backing fields are read directly, so a group that has not been built yet is not
            // created. The count stays only in the property's field, and a later build does not
            // pick it up here.
            if (menuActions != null && menuActions.Any(x => x.Label == updateForLabel))
            {
                var itemToChange = menuActions.FirstOrDefault(x => x.Label == updateForLabel);
                if (itemToChange != null)
                {
                    itemToChange.Count = count;
                }
            }
        }

        #region Queries
        /// <summary>
        /// Each builder is called again rather than reusing the cached groups, in the order add,
        /// previous year, voucher, invoice, manage, view, post bank file, then batch. Report and
        /// import actions are not included.
        /// </summary>
        private List<MenuItem> GetAllActions()
        {

            List<MenuItem> lstMenuItem = new List<MenuItem>();
            lstMenuItem.AddRange(GetAddActions());
            lstMenuItem.AddRange(GetPreviousYearActions()); 
            lstMenuItem.AddRange(GetVoucherActions());
            lstMenuItem.AddRange(GetInvoiceActions());
            lstMenuItem.AddRange(GetManageVoucher());
            lstMenuItem.AddRange(GetViewActions());
            lstMenuItem.AddRange(GetPostBankFile());
            lstMenuItem.AddRange(GetBatchActions());
            return lstMenuItem;
            
        }
        #endregion

        public List<EntityVoucherDetailLine> ExcelRequest;
        public List<VesselVoucherDetailLine> VesselVoucherLineExcelRequest;

        #region Batches
        private SpecialisedObservableCollection<MenuItem> _batchActions;
        public SpecialisedObservableCollection<MenuItem> BatchActions
        {
            // Built once on first read and cached, like the other menu groups.
            get { return _batchActions ?? (_batchActions = new SpecialisedObservableCollection<MenuItem>(GetBatchActions())); }
        }


        #endregion
    }
}
