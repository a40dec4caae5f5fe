/*
 * Wraps one invoice line for invoice posting. It derives debit and credit columns and absolute
 * amounts from the signs of the line's amounts, and loads related detail when a command runs.
 * Opening a line that has both a recharge code and a recharge type matches that type to one of
 * three company types and fetches the company's name. A line that instead has recovery lines gets
 * them fetched once, copied from the service results into entity objects and exposed through
 * RecoveryLineCollection. Auxiliary details load separately, and all three loaders replace the
 * wrapper's shared cancellation token before they start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;

using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModel.InvoicePosting
{
    public class InvoiceDetailWrapper : BaseWrapper<InvDetail>
    {
        #region Private Properties

        /// <summary>
        /// Cached recovery lines backing RecoveryLineCollection; while it is empty, opening a
        /// recovery line fetches again, and after a fetch its contents are replaced as a whole
        /// rather than merged.
        /// </summary>
        private EntityCollection<InvoiceDetailRechargeEntity> _recoveryLines;
        private RechargeRecoveryDetailCollection _recoveryLineCollection;

        private string _selectedCompanyName;
        /// <summary>
        /// Result of the last company lookup; GetCompany resets it to null before each request so a
        /// cancelled lookup never leaves an earlier company's name behind.
        /// </summary>
        private CompanyEntityDetails _companyResult;

        private string _selectedCompanyType;

        /// <summary>
        /// Candidate company types that RechargeAndRecovery searches in order to turn a line's
        /// recharge type code into a display description.
        /// </summary>
        private List<CompanyTypeEnum> _companyTypeList;

        /// <summary>
        /// Parsed in the constructor from a description string; stays at the enum default when no
        /// journal type is passed.
        /// </summary>
        private JournalType _journalType;
        private List<Lookup> _auxiliaryList;
        private string _indCoyId;
        private string _vesselAccountingCompannyName;

        private RelayCommand<string> _showAuxDetailCommand;
        private RelayCommand<InvoiceDetailWrapper> _openRechargeRecoveryCommand;

        #endregion

        #region Public Properties

        public RechargeRecoveryDetailCollection RecoveryLineCollection
        {
            get { return _recoveryLineCollection; }
            set { Set(() => RecoveryLineCollection, ref _recoveryLineCollection, value); }
        }

        public string SelectedCompanyName
        {
            get { return _selectedCompanyName; }
            set { Set(() => SelectedCompanyName, ref _selectedCompanyName, value); }
        }

        public string SelectedCompanyType
        {
            get { return _selectedCompanyType; }
            set { Set(() => SelectedCompanyType, ref _selectedCompanyType, value); }
        }

        public List<CompanyTypeEnum> CompanyTypeList
        {
            get { return _companyTypeList; }
            set { Set(() => CompanyTypeList, ref _companyTypeList, value); }
        }

        /// <summary>
        /// Account and auxiliary columns split on the sign of AmountBase, with zero counted as
        /// debit; for AmountBase -50 CreditAccount holds AccountId, DebitAccount is null and
        /// DebitAuxiliaryCount is 0.
        /// </summary>
        public string DebitAccount
        {
            get
            {
                return Entity.AmountBase >= 0 ? Entity.AccountId : null;
            }
        }
        public string CreditAccount
        {
            get
            {
                return Entity.AmountBase < 0 ? Entity.AccountId : null;
            }
        }
        public int DebitAuxiliaryCount
        {
            get
            {
                return Entity.AmountBase >= 0 ? Entity.AuxiliaryCount : 0;
            }
        }
        public int CreditAuxiliaryCount
        {
            get
            {
                return Entity.AmountBase < 0 ? Entity.AuxiliaryCount : 0;
            }
        }
        /// <summary>
        /// Shown as a positive value: an Amount of -120 gives 120.
        /// </summary>
        public decimal OriginalAmount
        {
            get
            {
                if (Entity.Amount < 0)
                {
                    return Entity.Amount * (-1);
                }
                return Entity.Amount;
            }
        }
        /// <summary>
        /// Flips sign according to Amount, not AmountBase, so both columns change together; Amount
        /// -100 with AmountBase -80 gives 80, and a non-negative Amount returns AmountBase
        /// unchanged.
        /// </summary>
        public decimal BaseAmount
        {
            get 
            {
                if (Entity.Amount < 0)
                {
                    return Entity.AmountBase * (-1);
                }
                return Entity.AmountBase;
            }
        }
        public string Text
        {
            get
            {
                return Entity.Text?.Trim();
            }
            set
            {
                Entity.Text = value;
            }
        }
        public bool IsRecovery
        {
            get { return Entity.HasRecoveryLines; }
        }
        /// <summary>
        /// Null for credit lines and for lines with no advance amount; a null IsCreditLine counts
        /// as not credit. Amount 500 with IndAdvanceAmount 300 gives 200.
        /// </summary>
        public decimal? DifferenceAmount
        {
            get
            {
                return Entity.IsCreditLine != true ? Entity.IndAdvanceAmount != null ? Entity.Amount - Entity.IndAdvanceAmount : null : null;
            }
        }
        public string DrCrValue
        {
            get { return Entity.IsCreditLine == true ? "Credit Lines of Advance" : "Invoice Lines"; }
        }
        public List<Lookup> AuxiliaryList
        {
            get { return _auxiliaryList; }
            set { Set(() => AuxiliaryList, ref _auxiliaryList, value); }
        }
        public string IndVoyCode
        {
            get
            {
                return Entity.IndVoyCode;
            }
        }
        public string IndCoyId
        {
            get { return _indCoyId; }
            set { Set(() => IndCoyId, ref _indCoyId, value); }
        }
        public string VesselAccountingCompanyName
        {
            get { return _vesselAccountingCompannyName; }
            set { Set(() => VesselAccountingCompanyName, ref _vesselAccountingCompannyName, value); }
        }
        /// <summary>
        /// Both commands are created on first access and then reused for the rest of the wrapper's
        /// life.
        /// </summary>
        public RelayCommand<string> ShowAuxDetailCommand
        {
            get
            {
                return _showAuxDetailCommand ?? (_showAuxDetailCommand = new RelayCommand<string>(ShowAuxDetails));
            }
        }
        public RelayCommand<InvoiceDetailWrapper> OpenRechargeRecoveryCommand
        {
            get
            {
                return _openRechargeRecoveryCommand ?? (_openRechargeRecoveryCommand = new RelayCommand<InvoiceDetailWrapper>(RechargeAndRecovery));
            }
        }

        #endregion

        #region Initialization

        public InvoiceDetailWrapper(InvDetail entity, INavigationContext context, string journalType)
            : base(entity, context)
        {
            // The journal type arrives as an enum description, so it is first mapped back to the
            // item name and only then parsed; Enum.Parse throws if the name it receives does not
            // match a JournalType member.
            if (journalType != null)
            {
                _journalType = (JournalType)Enum.Parse(typeof(JournalType), EnumsHelper.GetEnumItemFromDescription(typeof(JournalType), journalType));
            }

            CompanyTypeList = new List<CompanyTypeEnum> 
            {
                CompanyTypeEnum.Fleet,
                CompanyTypeEnum.Ownership,
                CompanyTypeEnum.VesselAccounting
            };

            // Starts empty so the first recovery request always goes to the service.
            _recoveryLines = new EntityCollection<InvoiceDetailRechargeEntity>();
        }

        #endregion

        #region RelayMethods

        /// <summary>
        /// Any failure, cancellation included, is swallowed, so AuxiliaryList keeps its previous
        /// value; the busy flag is still removed in the finally block.
        /// </summary>
        private async void ShowAuxDetails(string indId)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                AuxiliaryList = await VMService.DataService.AccountsServiceCoreAPI.GetVesselAuxDetailByIndId(indId, token);
            }
            catch (OperationCanceledException) { }
            catch (Exception) { }
            finally
            {
                RemoveIsBusy();
            }
        }


        private async void RechargeAndRecovery(InvoiceDetailWrapper selectedItem)
        {
            if (selectedItem != null)
            {
                // The recharge branch needs both code and type to be non-empty; otherwise the line
                // is treated as a recovery line only if it reports having recovery lines.
                if (!(string.IsNullOrEmpty(selectedItem.Entity.RechargeCode) || string.IsNullOrEmpty(selectedItem.Entity.RechargeType)) && CompanyTypeList != null)
                {
                    foreach (var companyType in CompanyTypeList)
                    {
                        // Each company type carries RechargeRecoveryType metadata, and the first
                        // one whose TypeCode equals the line's RechargeType supplies the
                        // description; with no match SelectedCompanyType keeps its previous value.
                        var code = companyType.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>();
                        if (code != null && string.Equals(code.TypeCode, selectedItem.Entity.RechargeType))
                        {
                            SelectedCompanyType = companyType.GetDescription();
                            break;
                        }
                    }
                    await GetCompany(selectedItem.Entity.RechargeCode);
                    // _companyResult stays null if GetCompany was cancelled or found no company,
                    // and then no name is shown.
                    SelectedCompanyName = _companyResult?.CmpName;
                }
                else if (selectedItem.Entity.HasRecoveryLines)
                {
                    // Fetches only when nothing is cached yet and the line has an id; otherwise
                    // the cached lines are wrapped again in a fresh collection, so the view is
                    // rebuilt without another request.
                    if (_recoveryLines != null && !_recoveryLines.Any() && !string.IsNullOrEmpty(selectedItem.Entity.IndId))
                    {
                        await GetRecoveryLines(selectedItem.Entity.IndId);
                    }
                    else
                    {
                        RecoveryLineCollection = new RechargeRecoveryDetailCollection(_recoveryLines, NavigationContext);
                    }
                }
            }


        }

        /// <summary>
        /// Fetches a line's recovery lines and copies each response item, with its company, account
        /// master and chart details, into new entity objects marked IsNew = false. If the request
        /// is cancelled or returns null, the cached lines are left as they were. An empty response
        /// still clears the cache, so the next open fetches again.
        /// </summary>
        private async Task GetRecoveryLines(string indId)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            EntityCollection<InvoiceDetailRechargeEntity> recoveryLines = null;
            // The collection must exist before the request so it can carry the busy indicator
            // while loading.
            if (RecoveryLineCollection == null)
            { RecoveryLineCollection = new RechargeRecoveryDetailCollection(_recoveryLines, NavigationContext); }

            RecoveryLineCollection.AddIsBusy();

            try
            {
                var response = await VMService.DataService.AccountsServiceCoreAPI.GetRecoveryLines(indId, token);

                if (response != null)
                {
                    recoveryLines = new EntityCollection<InvoiceDetailRechargeEntity>();

                    foreach (var item in response)
                    {
                        var invDetailRecharge = new InvoiceDetailRechargeEntity
                        {
                            IndId = item.IndId,
                            AccId = item.AccId,
                            CurId = item.CurId,
                            IndAmountCurr = item.IndAmountCurr,
                            IndAmountBase = item.IndAmountBase,
                            IndText2 = item.IndText2,
                            IndAuxVessel = item.IndAuxVessel,
                            IndPoaccType = item.IndPoaccType,
                            IndClaims = item.IndClaims,
                            IndSeasonal = item.IndSeasonal,
                            IndNationality = item.IndNationality,
                            IndVessel = item.IndVessel,
                            IndRank = item.IndRank,
                            IndAuxGen1 = item.IndAuxGen1,
                            AuoShortCode = item.AuoShortCode,
                            IndAuxgen2 = item.IndAuxgen2,
                            IndAuxgen3 = item.IndAuxgen3,
                            IndVatable = item.IndVatable,
                            IdrRechargeCode = item.IdrRechargeCode,
                            IdrRechargeType = item.IdrRechargeType,
                            IdrRecoverFromCmpId = item.IdrRecoverFromCmpId,
                            DateEntered = item.DateEntered,
                            Company = item.Company != null ? new CompanyEntity()
                            {
                                CmpId = item.Company.CmpId,
                                CmpName = item.Company.CmpName,
                                CntId = item.Company.CntId,
                                CmpDeleted = item.Company.CmpDeleted,
                                CmpBelvito = item.Company.CmpBelvito,
                                CmpRatingId = item.Company.CmpRatingId,
                                CmpIso9000 = item.Company.CmpIso9000
                            } : null,
                            AccountMaster = item.AccountMaster != null ? new AccountMasterEntity()
                            {
                                AccId = item.AccountMaster.AccId,
                                BdpId = item.AccountMaster.BdpId,
                                CurId = item.AccountMaster.CurId,
                                AccChartRoot = item.AccountMaster.AccChartRoot,
                                AccInactive = item.AccountMaster.AccInactive,
                                AccBudget = item.AccountMaster.AccBudget,
                                AccCrewAcc = item.AccountMaster.AccCrewAcc,
                                AccPo = item.AccountMaster.AccPo,
                                AccTcharter = item.AccountMaster.AccTcharter,
                                AccFixedAsset = item.AccountMaster.AccFixedAsset,
                                AccBank = item.AccountMaster.AccBank,
                                AccBudgetSuff = item.AccountMaster.AccBudgetSuff,
                                AccSpare3 = item.AccountMaster.AccSpare3,
                                AccSpare4 = item.AccountMaster.AccSpare4,
                                IsReportableForEntity = item.AccountMaster.IsReportableForEntity,
                                IsReportableForVessel = item.AccountMaster.IsReportableForVessel
                            } : null,
                            IdrId = item.IdrId,
                            IsNew = false
                        };

                        // Chart details can only be added when AccountMaster was copied, which
                        // this null-conditional check guarantees, because the copy exists only
                        // when the response had an account master.
                        if (item.AccountMaster?.ChartDetails != null)
                        {
                            foreach (var chartItem in item.AccountMaster.ChartDetails)
                            {
                                invDetailRecharge.AccountMaster.ChartDetails.Add(new ChartDetailEntity
                                {
                                    AccId = chartItem.AccId,
                                    ChdAuxClaims = chartItem.ChdAuxClaims,
                                    ChdAuxSeasonal = chartItem.ChdAuxSeasonal,
                                    ChdAuxNationality = chartItem.ChdAuxNationality,
                                    ChdAuxRank = chartItem.ChdAuxRank,
                                    ChdAuxGen1 = chartItem.ChdAuxGen1,
                                    ChdAuxgen3 = chartItem.ChdAuxgen3,
                                    ChdAuxVessel = chartItem.ChdAuxVessel,
                                    BdpId = chartItem.BdpId,
                                    ChhId = chartItem.ChhId,
                                    CurId = chartItem.CurId,
                                    ChdDeprecType = chartItem.ChdDeprecType,
                                    ChdId = chartItem.ChdId,
                                    ChdInactive = chartItem.ChdInactive,
                                    ChdPo = chartItem.ChdPo,
                                    ChtalteFen = chartItem.ChtalteFen,
                                    ChdRevalEx = chartItem.ChdRevalEx,
                                    ChdBudget = chartItem.ChdBudget,
                                    ChdCrewAcc = chartItem.ChdCrewAcc,
                                    ChdSpare3 = chartItem.ChdSpare3,
                                    ChdBank = chartItem.ChdBank,
                                    ChdTcharter = chartItem.ChdTcharter,
                                    ChdFixedAsset = chartItem.ChdFixedAsset,
                                    ChdVesSubAcc = chartItem.ChdVesSubAcc,
                                    ChdRechargeable = chartItem.ChdRechargeable
                                });
                            }
                        }
                        recoveryLines.Add(invDetailRecharge);

                    }
                }
            }
            catch (OperationCanceledException) { }



            // A null here means cancellation or a null response, and both keep the earlier lines;
            // otherwise the cache is cleared and refilled, then wrapped in a new collection that
            // the view binds to.
            if (recoveryLines != null)
            {
                _recoveryLines.Clear();
                _recoveryLines.AddRange(recoveryLines);
                RecoveryLineCollection = new RechargeRecoveryDetailCollection(_recoveryLines, NavigationContext);
            }

            RecoveryLineCollection.RemoveIsBusy();
        }

        /// <summary>
        /// Looks up the company for a recharge code and stores it in _companyResult for
        /// RechargeAndRecovery to read after awaiting; a cancelled lookup leaves the field null.
        /// </summary>
        private async Task GetCompany(string companyId)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            _companyResult = null;

            try
            {
                _companyResult = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(companyId, token);
            }
            catch (OperationCanceledException) { }


            RemoveIsBusy();

        }

        #endregion

        /// <summary>
        /// Clears this wrapper's own caches and the nested recovery collection before the base
        /// cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_recoveryLines != null)
            {
                _recoveryLines.Clear();
                _recoveryLines = null;
            }
            if (_recoveryLineCollection != null)
            {
                _recoveryLineCollection.Cleanup();
                _recoveryLineCollection = null;
            }
            if (_companyResult != null)
            {
                _companyResult = null;
            }

            if (_companyTypeList != null)
            {
                _companyTypeList.Clear();
                _companyTypeList = null;
            }
            _openRechargeRecoveryCommand = null;

            base.Cleanup();
        }

        /// <summary>
        /// Raises the change notification on every assignment, including when the value is
        /// unchanged.
        /// </summary>
        public JournalType JournalType
        {
            get { return _journalType; }
            set
            {
                _journalType = value;
                RaisePropertyChanged(() => JournalType);
            }
        }
    }
}
