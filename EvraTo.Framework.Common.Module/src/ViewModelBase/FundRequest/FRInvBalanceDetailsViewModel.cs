/*
 * Wraps inventory balance detail rows for display. Amount reads through to the entity and marks
 * the wrapper dirty when it changes. DescriptionWithDate uses Description as a format string and
 * fills its placeholder with a date picked by matching FnlId against two enum keys.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
    using System;
    using System.Linq.Expressions;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Finance;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.ViewModel;
    public partial class FRInvBalanceDetailsViewModel : BaseEntityWrapper<FRInvBalanceDetails>
    {
        private DateTime? _date;
        private DateTime? _ownersAsAtDate;
        private DateTime? _intervesselAsAtDate;

        public decimal? Amount
        {
            get
            {
                return this.Entity?.Amount;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.Amount, value))
                    {
                        this.Entity.Amount = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<decimal?>(() => this.Amount);
                }
            }
        }
        public string DescriptionWithDate
        {
            get
            {
                // For the intervessel balance row, IntervesselAsAtDate fills the placeholder; with
                // no date the fixed label "Inter Vessel" is returned instead.
                if(EnumsHelper.GetKeyValue(FundRequestDetailSummary.IntervesselBalanceAsAt) == FnlId)
                {
                    return IntervesselAsAtDate.HasValue ? string.Format(Description, IntervesselAsAtDate.HasValue ? IntervesselAsAtDate.Value.ToShortDateString() : string.Empty) : "Inter Vessel";
                }
                else if(EnumsHelper.GetKeyValue(FundRequestDetailSummary.OwnersAccountAsAt) == FnlId)
                {
                    // The owners account row works the same way with OwnersAsAtDate, falling back
                    // to "Owners".
                    return OwnersAsAtDate.HasValue ? string.Format(Description, OwnersAsAtDate.HasValue ? OwnersAsAtDate.Value.ToShortDateString() : string.Empty) : "Owners";
                }    
                else 
                {
                    // Any other row uses Date. With no date the placeholder becomes empty, so
                    // "Balance as at {0}" becomes "Balance as at ". Description may only use
                    // placeholder {0}, because exactly one argument is passed.
                    return string.Format(Description, Date.HasValue ? Date.Value.ToShortDateString() : string.Empty);
                }

            }
        }
    }
}
