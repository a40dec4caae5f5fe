/*
 * Gives fund request groups value equality over their wrapped Value, grouping either by pay center
 * alone or by pay center, pay period and voucher. Equals and GetHashCode both branch on GroupType
 * and on whether Value is a CrewPostAllotmentDetailsViewModel. This lets hashed collections treat
 * matching groups as one key.
 */
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Threading;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Windows.Controls;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.GrossPayroll
{
    public partial class FundRequestGroupViewModel : BaseViewModel
    {
        private object _value;

        private FundRequestGroupType _groupType;

        public override bool Equals(object obj)
        {
            if (obj != null && obj is FundRequestGroupViewModel)
            {
                FundRequestGroupViewModel newVal = obj as FundRequestGroupViewModel;
                // Any case other than two non-null values with a crew allotment on the other side
                // falls through to false.
                if (Value != null && newVal.Value != null && newVal.Value is CrewPostAllotmentDetailsViewModel)
                {
                    CrewPostAllotmentDetailsViewModel crewAllotStatePreVm = (Value as CrewPostAllotmentDetailsViewModel);
                    CrewPostAllotmentDetailsViewModel crewAllotStateCurVm = (newVal.Value as CrewPostAllotmentDetailsViewModel);
                    // A pay center group matches on pay center and group type alone. For example,
                    // two entries at the same pay center but in different pay periods compare
                    // equal.
                    if (GroupType == FundRequestGroupType.PayCenter)
                    {
                        return object.Equals(crewAllotStatePreVm.CrewPayCenter, crewAllotStateCurVm.CrewPayCenter)
                         && object.Equals(newVal.GroupType, GroupType);
                    }
                    else
                    {
                        return object.Equals(crewAllotStatePreVm.CrewPayCenter, crewAllotStateCurVm.CrewPayCenter)
                         && object.Equals(newVal.GroupType, GroupType)
                         && object.Equals(crewAllotStatePreVm.PayPeriodName, crewAllotStateCurVm.PayPeriodName)
                         && object.Equals(crewAllotStatePreVm.VoucherNumber, crewAllotStateCurVm.VoucherNumber);
                    }
                }
            }
            return false;
        }

        public override int GetHashCode()
        {
            int result;
            if (Value is CrewPostAllotmentDetailsViewModel)
            {
                // The hash uses only the fields that Equals compares for the same GroupType, so
                // equal groups hash alike. The voucher hash is added only when the voucher number
                // is not blank.
                result = GroupType == FundRequestGroupType.PayCenter ? (Value as CrewPostAllotmentDetailsViewModel).CrewPayCenter.GetHashCode() + GroupType.GetHashCode()
               : (!string.IsNullOrWhiteSpace((Value as CrewPostAllotmentDetailsViewModel).VoucherNumber)) ? (Value as CrewPostAllotmentDetailsViewModel).PayPeriodName.GetHashCode() + (Value as CrewPostAllotmentDetailsViewModel).VoucherNumber.GetHashCode()
                + GroupType.GetHashCode() : ((Value as CrewPostAllotmentDetailsViewModel).PayPeriodName.GetHashCode() + GroupType.GetHashCode());
            }
            else
            {
                // Values of any other type fall back to the group type, so all such groups of one
                // type share a single hash.
                result = GroupType.GetHashCode();
            }
            return result;

        }


    }
}
