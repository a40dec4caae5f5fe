/*
 * Exposes the fields of an InvoiceDetail entity as bindable properties. Every getter reads
 * straight from Entity and every setter writes straight back to it, so the wrapper keeps no copy
 * of its own and replacing Entity changes what every property reads at once. All the setters share
 * one pattern. With no Entity, the assignment is ignored. A value that differs under object.Equals
 * is stored and followed by AddConditionalIsDirty. The change notification is raised whether or
 * not the value differed.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InvoiceDetailViewModel : BaseEntityWrapper<InvoiceDetail>
    {
        #region Properties
        /// <summary>
        /// GoodsAmount is the only non-nullable amount here, so with no Entity the getter reports 0
        /// rather than null, and a caller cannot tell an empty wrapper from a zero amount.
        /// </summary>
        public decimal GoodsAmount
        {
            get { return (this.Entity != null) ? this.Entity.GoodsAmount : 0; }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals boxes both decimals and compares them by value, so setting
                    // 10.00 over a stored 10.0 counts as equal: the stored scale stays 10.0 and
                    // nothing is marked dirty.
                    if (!object.Equals(this.Entity.GoodsAmount, value))
                    {
                        this.Entity.GoodsAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so listeners get a notification on
                    // every assignment made while an Entity is present.
                    this.RaisePropertyChanged(() => this.GoodsAmount);
                }
            }
        }

        /// <summary>
        /// Nullable amounts return null when there is no Entity, which looks the same as a cleared
        /// field.
        /// </summary>
        public decimal? FreightAmount
        {
            get { return (this.Entity != null) ? this.Entity.FreightAmount : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Boxed nullable decimals compare as follows: null against 5 differs and is
                    // written, while null against null is equal and leaves the dirty state alone.
                    if (!object.Equals(this.Entity.FreightAmount, value))
                    {
                        this.Entity.FreightAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FreightAmount);
                }
            }
        }

        public decimal? TaxAmount
        {
            get { return (this.Entity != null) ? this.Entity.TaxAmount : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TaxAmount, value))
                    {
                        this.Entity.TaxAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TaxAmount);
                }
            }
        }

        /// <summary>
        /// DateTime equality looks only at ticks. A value that differs from the stored one only in
        /// Kind, such as Utc against Local at the same ticks, is treated as unchanged and is not
        /// written.
        /// </summary>
        public DateTime? InvoiceDate
        {
            get { return (this.Entity != null) ? this.Entity.InvoiceDate : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvoiceDate, value))
                    {
                        this.Entity.InvoiceDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InvoiceDate);
                }
            }
        }

        public DateTime? RecordedDate
        {
            get { return (this.Entity != null) ? this.Entity.RecordedDate : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RecordedDate, value))
                    {
                        this.Entity.RecordedDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RecordedDate);
                }
            }
        }

        public DateTime? PostedDate
        {
            get { return (this.Entity != null) ? this.Entity.PostedDate : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PostedDate, value))
                    {
                        this.Entity.PostedDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PostedDate);
                }
            }
        }

        public DateTime? PaidDate
        {
            get { return (this.Entity != null) ? this.Entity.PaidDate : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PaidDate, value))
                    {
                        this.Entity.PaidDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PaidDate);
                }
            }
        }

        public DateTime? OcrCreatedOn
        {
            get { return (this.Entity != null) ? this.Entity.OcrCreatedOn : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OcrCreatedOn, value))
                    {
                        this.Entity.OcrCreatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OcrCreatedOn);
                }
            }
        }

        /// <summary>
        /// OcrStatus is passed through as a raw int? with no range check, so any integer assigned
        /// is stored.
        /// </summary>
        public int? OcrStatus
        {
            get { return (this.Entity != null) ? this.Entity.OcrStatus : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OcrStatus, value))
                    {
                        this.Entity.OcrStatus = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OcrStatus);
                }
            }
        }

        public decimal? PackagingAmount
        {
            get { return (this.Entity != null) ? this.Entity.PackagingAmount : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PackagingAmount, value))
                    {
                        this.Entity.PackagingAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PackagingAmount);
                }
            }
        }

        /// <summary>
        /// IsProforma is three-state: null, true and false are all distinct under object.Equals, so
        /// moving from null to false is a change that marks the wrapper dirty.
        /// </summary>
        public bool? IsProforma
        {
            get { return (this.Entity != null) ? this.Entity.IsProforma : null; }
            set
            {
                // Without an Entity the value is discarded and no notification is raised, so
                // reading the property right afterwards still yields null.
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsProforma, value))
                    {
                        this.Entity.IsProforma = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsProforma);
                }
            }
        }
        #endregion
    }
}
