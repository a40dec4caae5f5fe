/*
 * Exposes an ExchangeRevalBatchResponse to bindings through pass-through properties and adds three
 * read-only values computed from them. Every settable property follows one pattern: with no
 * Entity, reads give the type's default and writes are ignored. Otherwise a differing value is
 * written to Entity and AddConditionalIsDirty is called, and RaisePropertyChanged runs whether or
 * not the value changed. SuccessTotalCount, Action and PrintVisibility read the other properties
 * when asked, so they reflect Entity as it is at that moment and fall back to the defaults when it
 * is null.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ExchangeRevalBatchResponseViewModel : BaseEntityWrapper<ExchangeRevalBatchResponse>
    {
        public string BatchRequestId
        {
            get
            {
                return Entity != null ? Entity.BatchRequestId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // The check before the write keeps the dirty call from firing when the current
                    // value is set again; the notification below still fires.
                    if (Entity.BatchRequestId != value)
                    {
                        Entity.BatchRequestId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BatchRequestId);
                }
            }
        }
        public DateTime BatchCreationDate
        {
            get
            {
                // Yields DateTime.MinValue when no Entity is attached, since this property is not
                // nullable.
                return Entity == null ? default(DateTime) : Entity.BatchCreationDate;
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so a value with the same ticks but a
                    // different Kind counts as unchanged and is not written.
                    if (Entity.BatchCreationDate != value)
                    {
                        Entity.BatchCreationDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BatchCreationDate);
                }
            }
        }
        public string CreatedBy
        {
            get
            {
                return Entity != null ? Entity.CreatedBy : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.CreatedBy != value)
                    {
                        Entity.CreatedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedBy);
                }
            }
        }
        public byte IsCommit
        {
            get
            {
                // This is read as a number, not a flag: Action below treats 0 as one case and
                // every other byte value as the other.
                return Entity != null ? Entity.IsCommit : default(byte);
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.IsCommit != value)
                    {
                        Entity.IsCommit = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCommit);
                }
            }
        }
        public string BatchStatus
        {
            get
            {
                // PrintVisibility compares this text ordinally with enum descriptions, so the
                // casing and spacing of the stored status matter.
                return Entity != null ? Entity.BatchStatus : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.BatchStatus != value)
                    {
                        Entity.BatchStatus = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BatchStatus);
                }
            }
        }
        public string ExchangeRevalPrintId
        {
            get
            {
                return Entity != null ? Entity.ExchangeRevalPrintId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.ExchangeRevalPrintId != value)
                    {
                        Entity.ExchangeRevalPrintId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExchangeRevalPrintId);
                }
            }
        }
        public string IrpSalesId
        {
            get
            {
                return Entity != null ? Entity.IrpSalesId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.IrpSalesId != value)
                    {
                        Entity.IrpSalesId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IrpSalesId);
                }
            }
        }
        public string IrpPurchaseId
        {
            get
            {
                return Entity != null ? Entity.IrpPurchaseId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.IrpPurchaseId != value)
                    {
                        Entity.IrpPurchaseId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IrpPurchaseId);
                }
            }
        }
        public DateTime LastRevaluationDate
        {
            get
            {
                // The same ticks-only comparison as BatchCreationDate applies to the change check
                // below.
                return Entity == null ? default(DateTime) : Entity.LastRevaluationDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.LastRevaluationDate != value)
                    {
                        Entity.LastRevaluationDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastRevaluationDate);
                }
            }
        }
        /// <summary>
        /// TotalCount and SuccessCount are stored independently; nothing here keeps SuccessCount at
        /// or below TotalCount.
        /// </summary>
        public int TotalCount
        {
            get
            {
                return Entity != null ? Entity.TotalCount : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.TotalCount != value)
                    {
                        Entity.TotalCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalCount);
                }
            }
        }
        public int SuccessCount
        {
            get
            {
                return Entity != null ? Entity.SuccessCount : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.SuccessCount != value)
                    {
                        Entity.SuccessCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SuccessCount);
                }
            }
        }
        public string IrpGRNIId
        {
            get
            {
                return Entity != null ? Entity.IrpGRNIId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.IrpGRNIId != value)
                    {
                        Entity.IrpGRNIId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IrpGRNIId);
                }
            }
        }

        /// <summary>
        /// Formats the counts as success/total: SuccessCount 3 and TotalCount 5 give "3/5", and
        /// with no Entity the result is "0/0". No setter raises a change for this name, so it is
        /// recomputed only when a binding reads it again.
        /// </summary>
        public string SuccessTotalCount
        {
            get
            {
                return SuccessCount + "/" + TotalCount;
            }
        }

        /// <summary>
        /// Maps IsCommit to a label. A value of 0, including the no-Entity default, gives "Dry
        /// Run"; 1, or any other nonzero byte such as 2, gives "Commit Reval".
        /// </summary>
        public string Action
        {
            get
            {
                if (IsCommit == 0)
                    return "Dry Run";
                else
                    return "Commit Reval";
            }
        }


        /// <summary>
        /// True only when at least one item succeeded and the batch status is set and matches none
        /// of the Completed, Failed or Fatal descriptions. For example, SuccessCount 2 with a
        /// status that is none of those three gives true. The same count with the Failed
        /// description, or SuccessCount 0 with any status, gives false. No Entity means
        /// SuccessCount 0, so the result is false.
        /// </summary>
        public bool PrintVisibility
        {
            get
            {
                if (SuccessCount > 0)
                {
                    // A null or blank status is checked first so that the Equals calls below never
                    // run on null.
                    if (string.IsNullOrWhiteSpace(BatchStatus))
                        return false;
                    else if (BatchStatus.Equals(EnumsHelper.GetDescription(IssueBatchStatusMaster.Completed)) ||
                    BatchStatus.Equals(EnumsHelper.GetDescription(IssueBatchStatusMaster.Failed)) ||
                    BatchStatus.Equals(EnumsHelper.GetDescription(IssueBatchStatusMaster.Fatal)))
                        return false;
                    else
                        return true;
                }
                else
                    return false;
            }
        }

    }
}
