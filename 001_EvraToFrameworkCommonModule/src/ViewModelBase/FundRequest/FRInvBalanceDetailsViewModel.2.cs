using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
    /// <summary>
    /// Binds one balance row of a fund request. The three dates are set from outside the entity and
    /// feed DescriptionWithDate.
    /// </summary>
    public class FRInvBalanceDetailsViewModel : BaseEntityWrapper<FRInvBalanceDetails>
    {
        private DateTime? _date;
        private DateTime? _ownersAsAtDate;
        private DateTime? _intervesselAsAtDate;

        #region Properties
        public String IbdId
        {
            get { return Entity == null ? null : this.Entity.IbdId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IbdId, value))
                    {
                        Entity.IbdId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IbdId);
                }
            }
        }
        public String FrmId
        {
            get { return Entity == null ? null : this.Entity.FrmId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FrmId, value))
                    {
                        Entity.FrmId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FrmId);
                }
            }
        }
        public String FnlId
        {
            get { return Entity == null ? null : this.Entity.FnlId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FnlId, value))
                    {
                        Entity.FnlId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FnlId);
                }
            }
        }
        public Decimal? Amount
        {
            get { return Entity == null ? default(Decimal?) : this.Entity.Amount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Amount);
                }
            }
        }
        public String Description
        {
            get { return Entity == null ? null : this.Entity.Description; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }
        /// <summary>
        /// These dates live on the view model, not the entity, so setting them never calls
        /// AddConditionalIsDirty.
        /// </summary>
        public DateTime? Date
        {
            get { return _date; }
            set { Set(() => Date, ref _date, value); }
        }

        public DateTime? OwnersAsAtDate
        {
            get { return _ownersAsAtDate; }
            set { Set(() => OwnersAsAtDate, ref _ownersAsAtDate, value); }
        }
        public DateTime? IntervesselAsAtDate
        {
            get { return _intervesselAsAtDate; }
            set { Set(() => IntervesselAsAtDate, ref _intervesselAsAtDate, value); }
        }

        /// <summary>
        /// Description is a format string whose {0} takes a short date in the current culture.
        /// Intervessel rows are matched on FnlId and checked first. They use IntervesselAsAtDate,
        /// or return the fixed label "Inter Vessel" when it is unset. Owners rows work the same way
        /// with OwnersAsAtDate and "Owners". Every other row uses Date, or an empty string when
        /// Date is unset, so "Balance as at {0}" with no Date gives "Balance as at ". Wherever
        /// Description is formatted, a null value, an index above {0} or an unescaped brace makes
        /// string.Format throw.
        /// </summary>
        public string DescriptionWithDate
        {
            get
            {
                if (FundRequestDetailSummary.IntervesselBalanceAsAt.GetKeyValue() == FnlId)
                {
                    if (IntervesselAsAtDate.HasValue)
                    {
                        return string.Format(Description, IntervesselAsAtDate.HasValue ? IntervesselAsAtDate.Value.ToShortDateString() : String.Empty);
                    }
                    else
                        return "Inter Vessel";
                }
                else if (FundRequestDetailSummary.OwnersAccountAsAt.GetKeyValue() == FnlId)
                {
                    if (OwnersAsAtDate.HasValue)
                    {
                        return string.Format(Description, OwnersAsAtDate.HasValue ? OwnersAsAtDate.Value.ToShortDateString() : String.Empty);
                    }
                    else
                        return "Owners";
                }
                else
                    return string.Format(Description, Date.HasValue ? Date.Value.ToShortDateString() : String.Empty);

            }
        }

        #endregion
        #region Constructors
        /// <summary>
        /// The entity-wrapping constructors default isStartMarkingDirty to true and pass false as
        /// the third base argument. The context-only ones create an empty FRInvBalanceDetails and
        /// pass true there.
        /// </summary>
        public FRInvBalanceDetailsViewModel(FRInvBalanceDetails entity, INavigationContext context)
            : this(entity, context, true)
        { }

        public FRInvBalanceDetailsViewModel(FRInvBalanceDetails entity, INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        { }

        public FRInvBalanceDetailsViewModel(INavigationContext context)
            : this(context, true)
        { }

        public FRInvBalanceDetailsViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new FRInvBalanceDetails(), context, true, isStartMarkingDirty, true)
        { }

        public FRInvBalanceDetailsViewModel()
        {
        }
        #endregion
    }
}
