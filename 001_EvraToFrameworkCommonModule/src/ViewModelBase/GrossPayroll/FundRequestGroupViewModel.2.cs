using System;
using EvraTo.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.GrossPayroll
{
    /// <summary>
    /// Custom view model for filter criteria combination
    /// </summary>
    public class FundRequestGroupViewModel : BaseViewModel
    {

        private object _value;
        private FundRequestGroupType _groupType;
        /// <summary>
        /// Gets or sets the actual value
        /// </summary>
        public object Value
        {
            get => _value;
            set
            {
                Set(() => Value, ref _value, value);
            }
        }

        /// <summary>
        /// Group type
        /// </summary>
        public FundRequestGroupType GroupType
        {
            get { return _groupType; }
            set { Set(() => GroupType, ref _groupType, value); }
        }

        /// <summary>
        /// Assigned through the properties, so construction raises change notifications for both
        /// values.
        /// </summary>
        public FundRequestGroupViewModel(object value, FundRequestGroupType groupType)
        {
            this.Value = value;
            this.GroupType = groupType;
        }

        /// <summary>
        /// Equality and the hash code decide when two group entries count as the same key.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj != null && obj is FundRequestGroupViewModel)
            {
                var otherObj = obj as FundRequestGroupViewModel;
                // Equal only when both Values are set and the other Value is a
                // CrewPostAllotmentDetailsViewModel. Anything else compares unequal.
                if (this.Value != null && otherObj.Value != null && otherObj.Value is CrewPostAllotmentDetailsViewModel)
                {
                    var thisVm = this.Value as CrewPostAllotmentDetailsViewModel;
                    var otherVm = otherObj.Value as CrewPostAllotmentDetailsViewModel;
                    // PayCenter groups compare only the pay centre. Other group types also compare
                    // the pay period name and the voucher number.
                    if (this.GroupType == FundRequestGroupType.PayCenter)
                    {
                        return Object.Equals(thisVm.CrewPayCenter, otherVm.CrewPayCenter) && Object.Equals(otherObj.GroupType, this.GroupType);
                    }
                    else
                    {
                        return Object.Equals(thisVm.CrewPayCenter, otherVm.CrewPayCenter) && Object.Equals(otherObj.GroupType, this.GroupType) && Object.Equals(thisVm.PayPeriodName, otherVm.PayPeriodName) && Object.Equals(thisVm.VoucherNumber, otherVm.VoucherNumber);
                    }
                }
            }
            return false;
        }

        public override int GetHashCode()
        {
            var hashcode = 0;
            if (Value != null)
            {
                if (this.GroupType == FundRequestGroupType.PayCenter)
                {
                    // The hash parts are added in the default unchecked context, so a large sum
                    // wraps round instead of throwing.
                    hashcode = ((Value as CrewPostAllotmentDetailsViewModel).CrewPayCenter.GetHashCode() + GroupType.GetHashCode());
                }
                else
                {
                    // A blank voucher number is left out of the hash, so null, empty and
                    // whitespace vouchers hash alike for the same pay period.
                    if (!string.IsNullOrWhiteSpace((Value as CrewPostAllotmentDetailsViewModel).VoucherNumber))
                    {
                        hashcode = ((Value as CrewPostAllotmentDetailsViewModel).PayPeriodName.GetHashCode() + (Value as CrewPostAllotmentDetailsViewModel).VoucherNumber.GetHashCode() + GroupType.GetHashCode());
                    }
                    else
                    {
                        hashcode = ((Value as CrewPostAllotmentDetailsViewModel).PayPeriodName.GetHashCode() + GroupType.GetHashCode());
                    }
                }
            }
            else
            {
                // Without a Value the hash depends on the group type alone.
                hashcode = GroupType.GetHashCode();
            }
            return hashcode;
        }


    }
}
