/*
 * Wraps a VesselContractValueDetails entity so its delete flag, amount and year can be edited and
 * validated. Each property reads through to the entity and writes only a changed value, marking
 * the model dirty on that change. It raises change notification whenever an entity is present. The
 * single constructor hands the entity to the base and then runs OnInitialised, which registers the
 * one validator, on the amount.
 */
using System;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class VesselContractValueDetailsViewModel : BaseEntityWrapper<VesselContractValueDetails>
    {
        #region Public Properties

        public Nullable<bool> IsVpvDelete
        {
            get
            {
                return this.Entity == null ? null : this.Entity.IsVpvDelete;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsVpvDelete, value))
                    {
                        this.Entity.IsVpvDelete = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<Nullable<bool>>(() => this.IsVpvDelete);
                }
            }
        }

        public Nullable<decimal> VpvAmount
        {
            get
            {
                return this.Entity == null ? null : this.Entity.VpvAmount;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Decimals compare by value, so writing 10.0 over a stored 10 is no change and
                    // leaves the entity's scale as it was.
                    if (!object.Equals(this.Entity.VpvAmount, value))
                    {
                        this.Entity.VpvAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<Nullable<decimal>>(() => this.VpvAmount);
                }
            }
        }

        public Nullable<int> VpvYear
        {
            get
            {
                return this.Entity == null ? null : this.Entity.VpvYear;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VpvYear, value))
                    {
                        this.Entity.VpvYear = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<Nullable<int>>(() => this.VpvYear);
                }
            }
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Not used in the code shown here.
        /// </summary>
        private LookupViewModel _selectedContractLength;
        #endregion

        #region Private Method

        private void OnInitialised()
        {
            AddValidation();
        }

        private void AddValidation()
        {
            // Trace: for 0, the first test is false and HasValue is true, so the block is skipped
            // and the error returned. For null, GetValueOrDefault gives 0, the block is entered,
            // and the second HasValue check leads to the error. For 5, both checks pass.
            this.AddPropertyValidation<Nullable<decimal>>(() => this.VpvAmount, () =>
            {
                Nullable<decimal> vpvAmount = this.VpvAmount;
                // Passes only when the amount has a value above zero. A null amount, zero or a
                // negative amount all give the error.
                if (!(vpvAmount.GetValueOrDefault() <= 0M) || !vpvAmount.HasValue)
                {
                    vpvAmount = this.VpvAmount;
                    if (vpvAmount.HasValue)
                        return string.Empty;
                }
                return "Contract amount should be greater than zero.";
            });
        }

        #endregion


        /// <summary>
        /// There is no overload without an entity and no isStartMarkingDirty flag here; only the
        /// entity and the context reach the base.
        /// </summary>
        public VesselContractValueDetailsViewModel(VesselContractValueDetails entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }
    }
}
