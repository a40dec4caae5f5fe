/*
 * Wraps an InvoiceTaskBatchResponse entity for binding and exposes batch details through
 * read-through properties and two derived values. Setters write to Entity, mark the wrapper dirty
 * only when the value differs, and raise a change notification whenever an entity is wrapped. With
 * no entity, getters return null, 0 or DateTime.MinValue and setters do nothing.
 * InvoiceSuccessStatus formats the success and total counts as a fraction, and
 * AllowXMLFileDownload compares the status id against the key of the Completed batch status.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class InvoiceTaskBatchResponseViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.Accounts.InvoiceTaskBatchResponse>
    {
        public DateTime BatchCreationTime
        {
            // default(DateTime) is DateTime.MinValue, so an unwrapped view model shows the
            // earliest representable date rather than null.
            get { return Entity == null ? default(DateTime) : Entity.BatchCreationTime; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only. Two values with the same ticks but a
                    // different Kind count as equal and do not mark the wrapper dirty.
                    if (!object.Equals(Entity.BatchCreationTime, value))
                    {
                        Entity.BatchCreationTime = value;
                        AddConditionalIsDirty();
                    }
                    // The notification is raised after the entity holds the new time, so a handler
                    // that reads BatchCreationTime sees it.
                    RaisePropertyChanged(() => this.BatchCreationTime);
                }
            }
        }
        public string BatchId
        {
            get { return Entity == null ? null : Entity.BatchId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BatchId, value))
                    {
                        Entity.BatchId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BatchId);
                }
            }
        }
        public string BatchStatus
        {
            get { return Entity == null ? null : Entity.BatchStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BatchStatus, value))
                    {
                        Entity.BatchStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BatchStatus);
                }
            }
        }
        public int TotalInvoiceCount
        {
            get { return Entity == null ? default(int) : Entity.TotalInvoiceCount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalInvoiceCount, value))
                    {
                        Entity.TotalInvoiceCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TotalInvoiceCount);
                }
            }
        }
        /// <summary>
        /// SuccessfulInvoiceCount and TotalInvoiceCount are not checked against each other, so the
        /// status label can show a success count above the total.
        /// </summary>
        public int SuccessfulInvoiceCount
        {
            get { return Entity == null ? default(int) : Entity.SuccessfulInvoiceCount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SuccessfulInvoiceCount, value))
                    {
                        Entity.SuccessfulInvoiceCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SuccessfulInvoiceCount);
                }
            }
        }
        public string BatchProcessRequestedBy
        {
            get { return Entity == null ? null : Entity.BatchProcessRequestedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BatchProcessRequestedBy, value))
                    {
                        Entity.BatchProcessRequestedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BatchProcessRequestedBy);
                }
            }
        }
        public string BatchProcessFailedReason
        {
            get { return Entity == null ? null : Entity.BatchProcessFailedReason; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BatchProcessFailedReason, value))
                    {
                        Entity.BatchProcessFailedReason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BatchProcessFailedReason);
                }
            }
        }
        public string BatchProcessPaymentType
        {
            get { return Entity == null ? null : Entity.BatchProcessPaymentType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BatchProcessPaymentType, value))
                    {
                        Entity.BatchProcessPaymentType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BatchProcessPaymentType);
                }
            }
        }
        public string BatchProcessPaymentBankName
        {
            get { return Entity == null ? null : Entity.BatchProcessPaymentBankName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BatchProcessPaymentBankName, value))
                    {
                        Entity.BatchProcessPaymentBankName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BatchProcessPaymentBankName);
                }
            }
        }
        /// <summary>
        /// This value feeds AllowXMLFileDownload, which is not itself notified when this setter
        /// runs.
        /// </summary>
        public string BatchProcessStatusId
        {
            get { return Entity == null ? null : Entity.BatchProcessStatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BatchProcessStatusId, value))
                    {
                        Entity.BatchProcessStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BatchProcessStatusId);
                }
            }
        }
        public string InvoiceSuccessStatus
        {
            get
            {
                // Builds a success/total label from the two counts: 7 successful of 10 gives
                // "7/10", and with no entity both read 0 and the label is "0/0". The label is
                // rebuilt on every read, and neither count setter notifies under this name.
                return this.SuccessfulInvoiceCount.ToString() + "/" + this.TotalInvoiceCount.ToString();
            }
        }

        public bool AllowXMLFileDownload
        {
            get {
                // True only when the status id equals the key EnumsHelper returns for
                // IssueBatchStatusMaster.Completed, using ordinal case-sensitive string equality.
                // Any other status, including a different casing of the same key, gives false.
                return (BatchProcessStatusId == EnumsHelper.GetKeyValue(IssueBatchStatusMaster.Completed));
            }
        }

        /// <summary>
        /// Wraps an existing entity with dirty marking switched on by forwarding true to the
        /// three-argument constructor.
        /// </summary>
        public InvoiceTaskBatchResponseViewModel(EvraTo.Contracts.Custom.Accounts.InvoiceTaskBatchResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the base's third argument for a supplied entity, whereas the constructor
        /// that creates a new InvoiceTaskBatchResponse passes true there. The caller's
        /// isStartMarkingDirty goes through unchanged as the fourth argument.
        /// </summary>
        public InvoiceTaskBatchResponseViewModel(EvraTo.Contracts.Custom.Accounts.InvoiceTaskBatchResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Creates the wrapper around a new, empty InvoiceTaskBatchResponse with dirty marking on
        /// by forwarding true to the two-argument constructor.
        /// </summary>
        public InvoiceTaskBatchResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new InvoiceTaskBatchResponse.
        /// </summary>
        public InvoiceTaskBatchResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Contracts.Custom.Accounts.InvoiceTaskBatchResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        // important for XAML designer
        public InvoiceTaskBatchResponseViewModel()
        {
        }

        /// <summary>
        /// Uses default(string), which is null, as the fallback and Object.Equals for the change
        /// test, matching the other string properties.
        /// </summary>
        public string AccountingCompanyId
        {
            get { return Entity != null ? Entity.AccountingCompanyId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }
    }
}
