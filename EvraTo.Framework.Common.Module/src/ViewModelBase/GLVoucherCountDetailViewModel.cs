/*
 * Wraps a GLVoucherCountDetail so its three integer counts can be bound and edited, with each read
 * and write going through the wrapped Entity. The getters return 0 while Entity is null, which a
 * view cannot tell apart from a real count of zero, and the setters then ignore the value. A real
 * change calls AddConditionalIsDirty, and PropertyChanged is raised on every set that finds an
 * entity.
 */
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class GLVoucherCountDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.Accounts.GLVoucherCountDetail>
    {
        #region public Property
        public int AwaitingApprovalCount
        {
            get
            {
                return (this.Entity != null) ? this.Entity.AwaitingApprovalCount : default(int);
            }
            set
            {
                if (this.Entity != null)
                {
                    // Both ints are boxed for object.Equals, which compares their values, so
                    // setting 3 over 3 skips AddConditionalIsDirty but still notifies below.
                    if (!object.Equals(this.Entity.AwaitingApprovalCount, value))
                    {
                        this.Entity.AwaitingApprovalCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AwaitingApprovalCount);
                }
            }
        }
        public int RejectedCount
        {
            get
            {
                return (this.Entity != null) ? this.Entity.RejectedCount : default(int);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RejectedCount, value))
                    {
                        this.Entity.RejectedCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RejectedCount);
                }
            }
        }
        /// <summary>
        /// There is no range check, so negative counts are stored exactly as given.
        /// </summary>
        public int DraftCount
        {
            get
            {
                return (this.Entity != null) ? this.Entity.DraftCount : default(int);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DraftCount, value))
                    {
                        this.Entity.DraftCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DraftCount);
                }
            }
        }
        #endregion
    }
}
