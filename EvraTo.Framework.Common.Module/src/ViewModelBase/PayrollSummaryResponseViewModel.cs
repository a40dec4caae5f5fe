/*
 * Wraps a PayrollSummaryResponse entity for binding and adds three values derived from it when the
 * view model is built. Most properties pass through to the entity. Their getters fall back to null
 * or the default when no entity is set, and their setters store only changed values, call
 * AddConditionalIsDirty and raise a notification. Every constructor ends in OnInitialised, either
 * directly or by chaining. OnInitialised computes FinalBalance from the balance and total fields,
 * then replaces EstimatedBalance with ContractualEarning, and sets the two file-to-master flags
 * from FileSendStatus. The derived values live in private fields rather than on the entity, and
 * the code here does not recompute them when their source fields change later.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PayrollSummaryResponseViewModel : BaseEntityWrapper<PayrollSummaryResponse>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public PayrollSummaryResponseViewModel(PayrollSummaryResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity outside a navigation context.</summary>
        public PayrollSummaryResponseViewModel(PayrollSummaryResponse entity)
            : this(entity, null)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public PayrollSummaryResponseViewModel(PayrollSummaryResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnInitialised runs only after the base constructor has returned. The fixed false and
            // true passed as the third and fifth base arguments line up with the isNew and
            // validateOnPropertyChanged names used by the new-entity constructor below.
            this.OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public PayrollSummaryResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Backing store for FinalBalance. It is kept here and not on the entity, so writing it
        /// never calls AddConditionalIsDirty.
        /// </summary>
        private decimal? _finalBalance;
        /// <summary>
        /// Backing store for IsFileToMaster. It is null until OnInitialised sets it to true or
        /// false.
        /// </summary>
        private bool? _isFileToMaster;
        /// <summary>
        /// Backing store for IsFileToMasterSuccessfull. It stays null unless FileSendStatus matches
        /// one of the two audit event keys that OnInitialised checks.
        /// </summary>
        private bool? _isFileToMasterSuccessfull;
        public string ClientId
        {
            get
            {
                return Entity == null ? null : Entity.ClientId;
            }
            set
            {
                // Without an entity the write is ignored and no notification is raised. Every
                // pass-through property in this class behaves the same way.
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal, so only a real change to the stored
                    // value reaches AddConditionalIsDirty.
                    if (!object.Equals(Entity.ClientId, value))
                    {
                        Entity.ClientId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised on every assignment while an entity is present, whether or not the
                    // value changed.
                    RaisePropertyChanged(() => this.ClientId);
                }
            }
        }
        public string ClientName
        {
            get
            {
                return Entity == null ? null : Entity.ClientName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClientName, value))
                    {
                        Entity.ClientName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ClientName);
                }
            }
        }

        public string VesId
        {
            get
            {
                return Entity == null ? null : Entity.VesId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesId);
                }
            }
        }

        public string VesselName
        {
            get
            {
                return Entity == null ? null : Entity.VesselName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        public string PayId
        {
            get
            {
                return Entity == null ? null : Entity.PayId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayId, value))
                    {
                        Entity.PayId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PayId);
                }
            }
        }

        public int PayDays
        {
            get
            {
                // Non-nullable, so with no entity it reads 0 instead of null.
                return Entity == null ? default(int) : Entity.PayDays;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayDays, value))
                    {
                        Entity.PayDays = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PayDays);
                }
            }
        }

        /// <summary>
        /// Enters FinalBalance as a magnitude to subtract: OnInitialised takes Math.Abs of it, so a
        /// stored 200 and a stored -200 both lower the balance by 200.
        /// </summary>
        public decimal? TotalDeduction
        {
            get
            {
                return Entity == null ? null : Entity.TotalDeduction;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalDeduction, value))
                    {
                        Entity.TotalDeduction = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.TotalDeduction);
                }
            }
        }
        /// <summary>
        /// Added into FinalBalance by OnInitialised, with null counted as 0.
        /// </summary>
        public decimal? TotalEarning
        {
            get
            {
                return Entity == null ? null : Entity.TotalEarning;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalEarning, value))
                    {
                        Entity.TotalEarning = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.TotalEarning);
                }
            }
        }
        /// <summary>
        /// Added into FinalBalance by OnInitialised, on the same side as earnings, with null
        /// counted as 0.
        /// </summary>
        public decimal? TotalExpense
        {
            get
            {
                return Entity == null ? null : Entity.TotalExpense;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalExpense, value))
                    {
                        Entity.TotalExpense = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.TotalExpense);
                }
            }
        }
        public decimal? TotalContribution
        {
            get
            {
                return Entity == null ? null : Entity.TotalContribution;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalContribution, value))
                    {
                        Entity.TotalContribution = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.TotalContribution);
                }
            }
        }
        public int? CrwInvalidContractCount
        {
            get
            {
                return Entity == null ? null : Entity.CrwInvalidContractCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrwInvalidContractCount, value))
                    {
                        Entity.CrwInvalidContractCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrwInvalidContractCount);
                }
            }
        }

        public bool? IsVesselOnboard
        {
            get
            {
                return Entity == null ? null : Entity.IsVesselOnboard;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsVesselOnboard, value))
                    {
                        Entity.IsVesselOnboard = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsVesselOnboard);
                }
            }
        }

        public string Currency
        {
            get
            {
                return Entity == null ? null : Entity.Currency;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Currency);
                }
            }
        }

        /// <summary>
        /// Not used by OnInitialised; FinalBalance is built from other fields.
        /// </summary>
        public decimal? TotalBalance
        {
            get
            {
                return Entity == null ? null : Entity.TotalBalance;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalBalance, value))
                    {
                        Entity.TotalBalance = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.TotalBalance);
                }
            }
        }
        public decimal? PreviousBalance
        {
            get
            {
                return Entity == null ? null : Entity.PreviousBalance;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PreviousBalance, value))
                    {
                        Entity.PreviousBalance = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PreviousBalance);
                }
            }
        }
        public int TotalPageCount
        {
            get
            {
                return Entity == null ? default(int) : Entity.TotalPageCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalPageCount, value))
                    {
                        Entity.TotalPageCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.TotalPageCount);
                }
            }
        }

        public string CrewEttId
        {
            get
            {
                return Entity == null ? null : Entity.CrewEttId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewEttId, value))
                    {
                        Entity.CrewEttId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrewEttId);
                }
            }
        }

        public string PayEttId
        {
            get
            {
                return Entity == null ? null : Entity.PayEttId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayEttId, value))
                    {
                        Entity.PayEttId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PayEttId);
                }
            }
        }

        /// <summary>
        /// OnInitialised copies this into EstimatedBalance after FinalBalance has been computed,
        /// with null becoming 0.
        /// </summary>
        public decimal? ContractualEarning
        {
            get
            {
                return Entity == null ? null : Entity.ContractualEarning;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContractualEarning, value))
                    {
                        Entity.ContractualEarning = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ContractualEarning);
                }
            }
        }

        /// <summary>
        /// One of the three balance fields added into FinalBalance, with null counted as 0.
        /// </summary>
        public decimal? RolloverBalance
        {
            get
            {
                return Entity == null ? null : Entity.RolloverBalance;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RolloverBalance, value))
                    {
                        Entity.RolloverBalance = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RolloverBalance);
                }
            }
        }

        /// <summary>
        /// OnInitialised first reads this into FinalBalance and then overwrites it through this
        /// setter with ContractualEarning. After construction it therefore holds the contractual
        /// figure, and a null here becomes 0, which counts as a change.
        /// </summary>
        public decimal? EstimatedBalance
        {
            get
            {
                return Entity == null ? null : Entity.EstimatedBalance;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EstimatedBalance, value))
                    {
                        Entity.EstimatedBalance = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.EstimatedBalance);
                }
            }
        }

        /// <summary>
        /// Added into FinalBalance by OnInitialised, with null counted as 0.
        /// </summary>
        public decimal? AccumulativeBalance
        {
            get
            {
                return Entity == null ? null : Entity.AccumulativeBalance;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccumulativeBalance, value))
                    {
                        Entity.AccumulativeBalance = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AccumulativeBalance);
                }
            }
        }

        public decimal? AdditionalEarning
        {
            get
            {
                return Entity == null ? null : Entity.AdditionalEarning;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AdditionalEarning, value))
                    {
                        Entity.AdditionalEarning = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AdditionalEarning);
                }
            }
        }
        public decimal? Balance
        {
            get
            {
                return Entity == null ? null : Entity.Balance;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Balance, value))
                    {
                        Entity.Balance = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Balance);
                }
            }
        }
        /// <summary>
        /// Decides IsFileToMaster and IsFileToMasterSuccessfull, but only once, at construction.
        /// Setting it later through this property leaves both flags as they were.
        /// </summary>
        public string FileSendStatus
        {
            get
            {
                return Entity == null ? null : Entity.FileSendStatus;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FileSendStatus, value))
                    {
                        Entity.FileSendStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.FileSendStatus);
                }
            }
        }
        public string EmailDescription
        {
            get
            {
                return Entity == null ? null : Entity.EmailDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EmailDescription, value))
                    {
                        Entity.EmailDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.EmailDescription);
                }
            }
        }
        /// <summary>
        /// A nullable int stored and compared as given. AllotmentFileOptionDescription below is a
        /// separate field and is not derived from it.
        /// </summary>
        public int? AllotmentFileOption
        {
            get
            {
                return Entity == null ? null : Entity.AllotmentFileOption;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AllotmentFileOption, value))
                    {
                        Entity.AllotmentFileOption = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AllotmentFileOption);
                }
            }
        }
        public string AllotmentFileOptionDescription
        {
            get
            {
                return Entity == null ? null : Entity.AllotmentFileOptionDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AllotmentFileOptionDescription, value))
                    {
                        Entity.AllotmentFileOptionDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AllotmentFileOptionDescription);
                }
            }
        }
        /// <summary>
        /// Creates a fresh PayrollSummaryResponse flagged as new and passes isStartMarkingDirty on
        /// unchanged. The single-argument new-entity constructor passes true for it.
        /// </summary>
        public PayrollSummaryResponseViewModel(Services.INavigationContext context, bool isStartMarkingDirty) : base(new PayrollSummaryResponse(), context, isNew: true, isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // Runs against the newly created entity, so the derived values reflect whatever that
            // entity holds when it is created.
            this.OnInitialised();
        }

        /// <summary>
        /// Derives the three values that are not stored on the entity. FinalBalance must be
        /// computed before EstimatedBalance is overwritten, because it uses the original estimate.
        /// Each assignment goes through a property setter, so each one raises a notification.
        /// </summary>
        void OnInitialised()
        {
            // Each null counts as 0 and the deduction's sign is ignored. Example: rollover 100,
            // accumulative 50, estimated 20, earning 1000, expense 30 and deduction -200 give 100
            // + 50 + 20 + 1000 + 30 - 200 = 1000.
            this.FinalBalance = this.RolloverBalance.GetValueOrDefault() +
                                          this.AccumulativeBalance.GetValueOrDefault() +
                                          this.EstimatedBalance.GetValueOrDefault() +
                                          this.TotalEarning.GetValueOrDefault() +
                                          this.TotalExpense.GetValueOrDefault() -
                                          Math.Abs(this.TotalDeduction.GetValueOrDefault());
            // Overwrites the estimate through its setter. When the entity held a different value,
            // this calls AddConditionalIsDirty during construction.
            this.EstimatedBalance = this.ContractualEarning.GetValueOrDefault();
            // Null, empty and whitespace-only statuses all count as no file sent.
            if (!string.IsNullOrWhiteSpace(FileSendStatus))
            {
                // Any non-blank status marks the file as sent to master, even one that matches
                // neither key below.
                IsFileToMaster = true;
                // The status must equal the key returned by EnumsHelper.GetKeyValue exactly. A
                // status that matches neither key leaves IsFileToMasterSuccessfull at null.
                if (FileSendStatus.Equals(EnumsHelper.GetKeyValue(PRLAuditEventType.AlotmentFileSent)))
                {
                    IsFileToMasterSuccessfull = true;
                }
                else if (FileSendStatus.Equals(EnumsHelper.GetKeyValue(PRLAuditEventType.Failure)))
                {
                    // An explicit failure status gives false, which differs from the null left by
                    // an unknown status.
                    IsFileToMasterSuccessfull = false;
                }
            }
            else
            {
                // On this branch IsFileToMasterSuccessfull is never assigned, so it stays null.
                IsFileToMaster = false;
            }
        }

        /// <summary>
        /// Derived in OnInitialised and not on the entity. The setter always raises a notification,
        /// even for an equal value, and leaves the entity and dirty state untouched.
        /// </summary>
        public decimal? FinalBalance
        {
            get { return _finalBalance; }
            set
            {
                _finalBalance = value;
                RaisePropertyChanged(() => FinalBalance);
            }
        }

        /// <summary>
        /// True when FileSendStatus was non-blank at construction and false otherwise. Like
        /// FinalBalance, its setter always notifies and never marks dirty.
        /// </summary>
        public bool? IsFileToMaster
        {
            get { return _isFileToMaster; }
            set
            {
                _isFileToMaster = value;
                RaisePropertyChanged(() => IsFileToMaster);
            }
        }

        /// <summary>
        /// Null when no file was sent or the status matched neither key, true for the sent key and
        /// false for the failure key.
        /// </summary>
        public bool? IsFileToMasterSuccessfull
        {
            get { return _isFileToMasterSuccessfull; }
            set
            {
                _isFileToMasterSuccessfull = value;
                RaisePropertyChanged(() => IsFileToMasterSuccessfull);
            }
        }
    }
}
