/*
 * Binds the text and flag fields of a VAT batch status row to the view, reading through to the
 * wrapped VatBatchStatusResponse. The companion partial declaration adds the dates and IsCommit,
 * and derives its Action label from IsCommit and CheckReport from BatchStatus. Constructors either
 * wrap a given response or build an empty one.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    /// <summary>
    /// Wraps one VatBatchStatusResponse. While Entity is null, every getter returns the type
    /// default and every setter does nothing. Each setter marks the row dirty only on a real
    /// change, but always raises PropertyChanged.
    /// </summary>
    public partial class VatBatchStatusResponseViewModel : BaseEntityWrapper<VatBatchStatusResponse>
    {
        /// <summary>
        /// Static Equals compares strings exactly and case-sensitively, so null and an empty string
        /// count as different values.
        /// </summary>
        public string BatchId
        {
            get => Entity == null ? default(string) : Entity.BatchId;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.BatchId, value))
                    {
                        Entity.BatchId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BatchId);
                }
            }
        }
        public string CoyId
        {
            get => Entity == null ? default(string) : Entity.CoyId;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        /// <summary>
        /// CheckReport compares this text exactly against the Running description. This setter
        /// notifies only BatchStatus, so a bound CheckReport value is not refreshed by this setter
        /// alone.
        /// </summary>
        public string BatchStatus
        {
            get => Entity == null ? default(string) : Entity.BatchStatus;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.BatchStatus, value))
                    {
                        Entity.BatchStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BatchStatus);
                }
            }
        }

        /// <summary>
        /// Held as one string, which the setter stores as given without splitting or checking its
        /// content.
        /// </summary>
        public string Accounts
        {
            get => Entity == null ? default(string) : Entity.Accounts;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.Accounts, value))
                    {
                        Entity.Accounts = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Accounts);
                }
            }
        }

        public string RequestedBy
        {
            get => Entity == null ? default(string) : Entity.RequestedBy;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.RequestedBy, value))
                    {
                        Entity.RequestedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedBy);
                }
            }
        }

        /// <summary>
        /// Reads false when Entity is null, the same as an entity whose flag is false, so the two
        /// cases look alike to a binding.
        /// </summary>
        public bool IsReportAvailable
        {
            get => Entity == null ? default(bool) : Entity.IsReportAvailable;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.IsReportAvailable, value))
                    {
                        Entity.IsReportAvailable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsReportAvailable);
                }
            }
        }

        /// <summary>
        /// Existing entity, with dirty tracking started by default.
        /// </summary>
        public VatBatchStatusResponseViewModel(VatBatchStatusResponse entity, INavigationContext context) :
            this(entity, context, true)
        { 
        }
        /// <summary>
        /// Passes false as the third base argument, where the context-only overload that creates a
        /// new VatBatchStatusResponse passes true. The last argument is true in both.
        /// </summary>
        public VatBatchStatusResponseViewModel(VatBatchStatusResponse entity, INavigationContext context, bool isStartMarkingDirty) :
            base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Sets isStartMarkingDirty to true and chains to the overload that builds an empty entity.
        /// The getters then return values from that new entity rather than falling back to the null
        /// path.
        /// </summary>
        public VatBatchStatusResponseViewModel(INavigationContext context) :
            this(context, true)
        {
        }
        /// <summary>
        /// Builds a new, empty VatBatchStatusResponse. The third base argument is true here, while
        /// the constructors that take an existing entity pass false.
        /// </summary>
        public VatBatchStatusResponseViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new VatBatchStatusResponse(), context, true, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// No entity is passed to the base class from here.
        /// </summary>
        public VatBatchStatusResponseViewModel()
        {
        }
    }
}
