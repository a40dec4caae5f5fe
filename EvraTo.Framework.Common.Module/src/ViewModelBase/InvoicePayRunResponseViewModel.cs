/*
 * Wraps an InvoicePayRunResponse entity so a view can bind to its pay run number, paid date and
 * invoice count. Each getter reads through to the wrapped entity and falls back to null or a
 * default when none is present. Each setter writes to the entity only if the value differs, flags
 * the wrapper dirty through the base class, and raises PropertyChanged whenever an entity exists.
 */
using System;
using System.Linq.Expressions;

using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class InvoicePayRunResponseViewModel : BaseEntityWrapper<InvoicePayRunResponse>
    {
        #region Fields

        private bool _isSelected;

        #endregion Fields

        #region Properties

        public string PayRunNo
        {
            get
            {
                return this.Entity?.PayRunNo;
            }

            set
            {
                // With no entity the assignment is dropped and no change notification is raised.
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PayRunNo, value))
                    {
                        this.Entity.PayRunNo = value;

                        this.AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, so bindings refresh on every
                    // assignment while the dirty flag moves only on a real change.
                    this.RaisePropertyChanged(() => this.PayRunNo);
                }
            }
        }

        public DateTime PaidDate
        {
            get
            {
                // new DateTime() is DateTime.MinValue, so a wrapper without an entity shows
                // 0001-01-01 rather than an empty value.
                return this.Entity?.PaidDate ?? new DateTime();
            }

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

        public int? NoOfInvoices
        {
            get
            {
                return this.Entity?.NoOfInvoices;
            }

            set
            {
                if (this.Entity != null)
                {
                    // object.Equals compares boxed nullables by value: null equals null and 5
                    // equals 5, while null against 0 counts as a change.
                    if (!object.Equals(this.Entity.NoOfInvoices, value))
                    {
                        this.Entity.NoOfInvoices = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.NoOfInvoices);
                }
            }
        }

        #endregion Properties
    }
}
