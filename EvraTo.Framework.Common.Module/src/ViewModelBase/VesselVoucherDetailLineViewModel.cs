/*
 * Wraps a VesselVoucherDetailLine so its transaction date and original amount, both nullable, can
 * be bound. Reads give null when there is no Entity, and writes are ignored in that case.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{   
    public partial class VesselVoucherDetailLineViewModel : BaseEntityWrapper<VesselVoucherDetailLine>
    {
        public Nullable<DateTime> Trans_Date
        {

            get
            {
                return Entity?.Trans_Date;
            }
            set
            {
                if (!(Entity is null))
                {
                    if (!Equals(Entity.Trans_Date, value))
                    {
                        Entity.Trans_Date = value;
                        AddConditionalIsDirty();
                    }
                    // The notification fires whenever an Entity exists, whether or not the value
                    // changed.
                    RaisePropertyChanged(() => this.Trans_Date);
                }
            }
        }

        public Nullable<decimal> Orig_Amount
        {

            get
            {
                return Entity?.Orig_Amount;
            }
            set
            {
                if (!(Entity is null))
                {
                    // The boxed decimal comparison ignores scale, so 100m over a stored 100.00m is
                    // no change and is not written. Null over 100.00m is a change.
                    if (!Equals(Entity.Orig_Amount, value))
                    {
                        Entity.Orig_Amount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Orig_Amount);
                }
            }
        }

    }
}
