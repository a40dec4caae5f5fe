/*
 * Presents one VAT batch status record for data binding: date and commit-flag edits are written
 * through to the wrapped entity and mark it dirty, while Action and CheckReport are read-only
 * values derived from the entity's state.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Linq.Expressions;
    using Telerik.Windows.Controls;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Accounts;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Finance;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource;

    public partial class VatBatchStatusResponseViewModel : BaseEntityWrapper<VatBatchStatusResponse>
    {
        public DateTime BatchCreationDate
        {
            // Reads fall back to DateTime.MinValue when no entity is wrapped, and writes are
            // dropped in that case with no change notification. An equal value skips the dirty
            // mark but still raises PropertyChanged.
            get => Entity?.BatchCreationDate ?? default(DateTime); set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BatchCreationDate, value))
                    {
                        Entity.BatchCreationDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BatchCreationDate);
                }
            }
        }

        public bool? IsCommit
        {
            // Null here means either no entity or an entity whose flag is unset, and both make
            // Action read "Dry Run".
            get => Entity?.IsCommit; set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCommit, value))
                    {
                        Entity.IsCommit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCommit);

                }
            }
        }

        public DateTime ReportingMonth
        {
            get => Entity?.ReportingMonth ?? default(DateTime); set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportingMonth, value))
                    {
                        Entity.ReportingMonth = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportingMonth);
                }
            }
        }

        public string Action
        {
            get
            {
                // Only an explicit true counts as a commit; null and false both fall through to
                // "Dry Run".
                if (IsCommit.HasValue && IsCommit.Value)
                {
                    return "Commit";
                }
                else
                {
                    return "Dry Run";
                }
            }
        }

        public bool CheckReport
        {
            get
            {
                // True only while the BatchStatus text matches the description of the Running enum
                // member, so a null status or any other status gives false.
                if (BatchStatus != null && BatchStatus == WebWorkerRunningBatchStatusEnum.Running.GetDescription())
                {
                    return true;
                }
                return false;
            }
        }
    }
}
