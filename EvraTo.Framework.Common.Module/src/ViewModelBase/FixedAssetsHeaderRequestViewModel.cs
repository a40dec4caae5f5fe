/*
 * Wraps a FixedAssetsHeaderRequest so its fields can be bound and edited. Each getter reads from
 * Entity and gives null, 0 or false when there is none, and each setter writes through only when
 * an Entity exists. A write that changes the value marks the wrapper dirty through
 * AddConditionalIsDirty. Every write made while an Entity exists raises a property change
 * notification, whether or not the value changed. Unlike the detail wrapper, this class adds no
 * validation rules, callbacks or view-only state.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class FixedAssetsHeaderRequestViewModel : BaseEntityWrapper<FixedAssetsHeaderRequest>
    {
        /// <summary>
        /// An assignment equal to the stored value, including null over null, skips the write and
        /// the dirty marking but still notifies bindings; with no Entity the assignment is dropped
        /// without notice.
        /// </summary>
        public string AccountId
        {
            get { return Entity != null ? Entity.AccountId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountId, value))
                    {
                        Entity.AccountId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountId);
                }
            }
        }

        public string ChartDescription
        {
            get { return Entity != null ? Entity.ChartDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChartDescription, value))
                    {
                        Entity.ChartDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartDescription);
                }
            }
        }

        public string Voucher
        {
            get { return Entity != null ? Entity.Voucher : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Voucher, value))
                    {
                        Entity.Voucher = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Voucher);
                }
            }
        }

        public string Supplier
        {
            get { return Entity != null ? Entity.Supplier : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Supplier, value))
                    {
                        Entity.Supplier = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Supplier);
                }
            }
        }

        public string AssetsDescription
        {
            get { return Entity != null ? Entity.AssetsDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AssetsDescription, value))
                    {
                        Entity.AssetsDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AssetsDescription);
                }
            }
        }

        /// <summary>
        /// The value is a plain decimal, so a missing Entity reads as 0. Object.Equals compares
        /// boxed decimals by value, so setting 5.00 over 5.0 counts as no change and keeps the
        /// stored scale.
        /// </summary>
        public decimal MinNetBookValue
        {
            get { return Entity != null ? Entity.MinNetBookValue : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MinNetBookValue, value))
                    {
                        Entity.MinNetBookValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MinNetBookValue);
                }
            }
        }

        public bool ExcludeMappedToCreditNote
        {
            // A missing Entity reads as false, which looks the same to bindings as an Entity whose
            // flag is off.
            get { return Entity!=null ? Entity.ExcludeMappedToCreditNote : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ExcludeMappedToCreditNote, value))
                    {
                        Entity.ExcludeMappedToCreditNote = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ExcludeMappedToCreditNote);
                }
            }
        }
    }
}
