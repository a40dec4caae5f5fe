/*
 * Wraps a web-worker batch detail response so it can be bound. The two-argument constructor chains
 * to the three-argument one with dirty marking on. It then derives two display-only fields:
 * VoucherNo, the first generated voucher number, and FilteredDate, the date part of the creation
 * time as a string. The entity-backed properties write through to the entity and mark it dirty
 * only when the value differs. When an entity is present they raise a change on every assignment;
 * with no entity, the getter returns null and the setter does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class WebworkerBatchDetailResponseViewModel : BaseEntityWrapper<WebworkerBatchDetailResponse>
    {
        /// <summary>
        /// Wraps a loaded WebworkerBatchDetailResponse.
        /// </summary>
        public WebworkerBatchDetailResponseViewModel(WebworkerBatchDetailResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        private string _voucherNo;
        private string _filteredDate;

        #region "Binded Entity's Properties"

        public bool? WrbIsSuccess
        {
            get
            {
                return this.Entity?.WrbIsSuccess;
            }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals compares the two nullable values, including null against null,
                    // so setting the same value does not mark the row dirty.
                    if (!object.Equals(this.Entity.WrbIsSuccess, value))
                    {
                        this.Entity.WrbIsSuccess = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.WrbIsSuccess);
                }
            }
        }

        public DateTime? WrbCreatedOn
        {
            get
            {
                return this.Entity?.WrbCreatedOn;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.WrbCreatedOn, value))
                    {
                        this.Entity.WrbCreatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.WrbCreatedOn);
                }
            }
        }

        #endregion

        #region "CTors"

        /// <summary>
        /// The chained constructor runs first, so Entity is already set when the derived fields
        /// below read from it.
        /// </summary>
        public WebworkerBatchDetailResponseViewModel(WebworkerBatchDetailResponse entity, Services.INavigationContext context)
          : this(entity, context, true)
        {
            if (this.GeneratedVoucherNo != null && this.GeneratedVoucherNo.Any())
            {
                // Takes the first entry; a list such as ["V1", "V2"] gives "V1". A null or empty
                // list leaves VoucherNo null.
                this.VoucherNo = this.GeneratedVoucherNo.FirstOrDefault();
            }

            if (this.WrbCreatedOn.HasValue)
            {
                // Date drops the time of day, but ToString still prints a midnight time in the
                // current culture's format.
                this.FilteredDate = this.WrbCreatedOn.Value.Date.ToString();
            }
        }

        #endregion

        /// <summary>
        /// Set in the constructor and kept only on the view model; it is not copied to the entity
        /// and does not mark the row dirty. Later changes to GeneratedVoucherNo do not update it.
        /// </summary>
        public string VoucherNo
        {
            get { return _voucherNo; }
            set
            {
                _voucherNo = value;
                RaisePropertyChanged(() => VoucherNo);
            }
        }

        public string FilteredDate
        {
            get { return _filteredDate; }
            set
            {
                _filteredDate = value;
                RaisePropertyChanged(() => FilteredDate);
            }
        }

        public List<string> GeneratedVoucherNo
        {
            get { return Entity != null ? Entity.GeneratedVoucherNo : default(List<string>); }
            set
            {
                if (Entity != null)
                {
                    // Equals on a List compares references, so assigning a new list with the same
                    // items still marks the row dirty.
                    if (!Equals(Entity.GeneratedVoucherNo, value))
                    {
                        Entity.GeneratedVoucherNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GeneratedVoucherNo);
                }
            }
        }

    }
}
