/*
 * Exposes one fund request balance row to the UI. Four string properties read and write the
 * wrapped FRInvBalanceDetails, while three date properties are held on the view model itself.
 * Entity-backed setters share one pattern: they skip everything when no entity is wrapped, write
 * and mark dirty only on a real change, then raise the change notification. The constructors
 * choose between wrapping a given entity and creating a new empty one.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Finance;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
    /// <summary>
    /// Binds one balance row of a fund request. The three dates are set from outside the entity and
    /// feed DescriptionWithDate.
    /// </summary>
    public partial class FRInvBalanceDetailsViewModel : BaseEntityWrapper<FRInvBalanceDetails>
    {

        #region Properties
        public String IbdId
        {
            // Returns null rather than throwing when no entity is wrapped, so a binding can read
            // it before an entity exists.
            get { return Entity == null ? null : this.Entity.IbdId; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals handles nulls and compares strings by value, so setting "A"
                    // over "A", or null over null, is not a change and leaves the dirty state
                    // alone.
                    if (!object.Equals(Entity.IbdId, value))
                    {
                        Entity.IbdId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was equal, so a bound control is refreshed with
                    // the entity's current value.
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

                    // FrmId, FnlId and Description repeat the IbdId pattern field for field.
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
            // Set updates the backing field and handles the notification; the entity is not
            // touched.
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

        /// <summary>
        /// isStartMarkingDirty is passed through unchanged as the fourth base argument; the fifth
        /// is true in every constructor of this class.
        /// </summary>
        public FRInvBalanceDetailsViewModel(FRInvBalanceDetails entity, INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        { }

        public FRInvBalanceDetailsViewModel(INavigationContext context)
            : this(context, true)
        { }

        /// <summary>
        /// Builds a fresh FRInvBalanceDetails, so the entity-backed properties start from that
        /// type's defaults.
        /// </summary>
        public FRInvBalanceDetailsViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new FRInvBalanceDetails(), context, true, isStartMarkingDirty, true)
        { }

        /// <summary>
        /// Passes no entity, so every entity-backed property depends on its null check here.
        /// </summary>
        public FRInvBalanceDetailsViewModel()
        {
        }
        #endregion
    }
}
