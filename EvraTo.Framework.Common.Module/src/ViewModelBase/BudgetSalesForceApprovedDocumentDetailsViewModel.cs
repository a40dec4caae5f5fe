/*
 * Wraps a BudgetSalesForceApprovedDocumentDetails record for data binding through
 * BaseEntityWrapper, reading and writing each property directly on the wrapped Entity. A setter
 * writes only when the value differs and calls AddConditionalIsDirty on that change. It raises a
 * change notice whenever Entity is present, and with Entity null every write is ignored.
 * Reference-typed properties read as null without an entity, while the three non-nullable ones
 * fall back to false or default(DateTime). IsLatest with boolIsLatest, and LastModifiedDate with
 * dtLastModifiedDate, are separate entity members, and no setter here updates the other member of
 * its pair.
 */
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.ViewModel;
using System;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class BudgetSalesForceApprovedDocumentDetailsViewModel : BaseEntityWrapper<BudgetSalesForceApprovedDocumentDetails>
    {
        public string BudId
        {
            get => Entity?.BudId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudId, value))
                    {
                        Entity.BudId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudId);
                }
            }
        }
        public string ContentVersionId
        {
            get => Entity?.ContentVersionId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ContentVersionId, value))
                    {
                        Entity.ContentVersionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContentVersionId);
                }
            }
        }
        public string ContentDocumentId
        {
            get => Entity?.ContentDocumentId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ContentDocumentId, value))
                    {
                        Entity.ContentDocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContentDocumentId);
                }
            }
        }
        public bool boolIsLatest
        {
            // This property is non-nullable, so the getter cannot return null. Without an entity
            // it yields false, which a view shows the same as an entity whose flag is false.
            get => Entity != null ? Entity.boolIsLatest : false;
            set
            {
                if (Entity != null)
                {
                    // Equals boxes both bools. true over true is equal and skips the dirty call,
                    // while false over true calls it.
                    if (!Equals(Entity.boolIsLatest, value))
                    {
                        Entity.boolIsLatest = value;
                        AddConditionalIsDirty();
                    }
                    // This notifies only for boolIsLatest. A view bound to the string IsLatest
                    // gets no notice from this setter.
                    RaisePropertyChanged(() => boolIsLatest);
                }
            }
        }
        public string IsLatest
        {
            get => Entity?.IsLatest;
            set
            {
                if (Entity != null)
                {
                    // The comparison is between strings, so "True" and "true" differ and count as
                    // a change. No parsing into boolIsLatest happens here.
                    if (!Equals(Entity.IsLatest, value))
                    {
                        Entity.IsLatest = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsLatest);
                }
            }
        }
        public string ApprovalStage
        {
            get => Entity?.ApprovalStage;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApprovalStage, value))
                    {
                        Entity.ApprovalStage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApprovalStage);
                }
            }
        }
        public string IsApproved
        {
            get => Entity?.IsApproved;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsApproved, value))
                    {
                        Entity.IsApproved = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsApproved);
                }
            }
        }
        /// <summary>
        /// The value is held as text and the setter does no date parsing. Any string is accepted,
        /// and dtLastModifiedDate is left as it was.
        /// </summary>
        public string LastModifiedDate
        {
            get => Entity?.LastModifiedDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastModifiedDate, value))
                    {
                        Entity.LastModifiedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastModifiedDate);
                }
            }
        }
        public DateTime dtLastModifiedDate
        {
            // Without an entity this returns default(DateTime), which is DateTime.MinValue,
            // because the type cannot hold null.
            get => Entity != null ? Entity.dtLastModifiedDate : default(DateTime);
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind. Two values with the same
                    // ticks but a different Kind count as equal, and no dirty call is made.
                    if (!Equals(Entity.dtLastModifiedDate, value))
                    {
                        Entity.dtLastModifiedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => dtLastModifiedDate);
                }
            }
        }
        public string VersionNumber
        {
            get => Entity?.VersionNumber;
            set
            {
                if (Entity != null)
                {
                    // Version numbers are compared as text, so "10" and "010" count as different
                    // values.
                    if (!Equals(Entity.VersionNumber, value))
                    {
                        Entity.VersionNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VersionNumber);
                }
            }
        }
        public string LinkedEntityId
        {
            get => Entity?.LinkedEntityId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LinkedEntityId, value))
                    {
                        Entity.LinkedEntityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LinkedEntityId);
                }
            }
        }
        public string BidRequestId
        {
            get => Entity?.BidRequestId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BidRequestId, value))
                    {
                        Entity.BidRequestId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BidRequestId);
                }
            }
        }
        /// <summary>
        /// This is a separate member from BidRequestId. Each setter writes only its own field, so
        /// setting one leaves the other untouched.
        /// </summary>
        public string SFBidRequestId
        {
            get => Entity?.SFBidRequestId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SFBidRequestId, value))
                    {
                        Entity.SFBidRequestId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SFBidRequestId);
                }
            }
        }
        public string FilePath
        {
            get => Entity?.FilePath;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FilePath, value))
                    {
                        Entity.FilePath = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FilePath);
                }
            }
        }
        public string LogId
        {
            get => Entity?.LogId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LogId, value))
                    {
                        Entity.LogId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogId);
                }
            }
        }
        public bool IsUploadedOnSf
        {
            // This uses the same fallback as boolIsLatest: with no entity it reads false, the same
            // as an entity whose IsUploadedOnSf is false.
            get => Entity != null ? Entity.IsUploadedOnSf : false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsUploadedOnSf, value))
                    {
                        Entity.IsUploadedOnSf = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsUploadedOnSf);
                }
            }
        }
        public string ErrorMsg
        {
            get => Entity?.ErrorMsg;
            set
            {
                if (Entity != null)
                {
                    // Setting ErrorMsg to null over a non-null message counts as a change. null
                    // over null does not, because Equals treats two nulls as equal.
                    if (!Equals(Entity.ErrorMsg, value))
                    {
                        Entity.ErrorMsg = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ErrorMsg);
                }
            }
        }
        public string SFBidReqName
        {
            get => Entity?.SFBidReqName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SFBidReqName, value))
                    {
                        Entity.SFBidReqName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SFBidReqName);
                }
            }
        }
    }
}
