/*
 * Wraps a vessel propeller pitch entity for binding, keeping the mean pitch rounded to three
 * decimals. It also defines validation for pitch type and mean pitch, saves through the vessel
 * core API, and forwards command-state refreshes to an optional external callback until cleanup.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselPropellerPitchViewModel : BaseEntityWrapper<VesselPropellerPitch>
    {
        #region Init

        /// <summary>
        /// Set by an owner to refresh its own commands whenever this wrapper refreshes its
        /// commands, and cleared in Cleanup.
        /// </summary>
        public Action RaiseExternalCommandChanges;
        private bool _isMeanMandatory;

        #endregion
        #region Public Properties

        public decimal? VESPropPitch
        {
            get { return Entity?.VESPropPitch; }
            // A changed value is written, marked dirty and then rounded by OnVESPropPitchChanged,
            // which assigns back through this setter. For example, 1.23456 is stored, then set
            // again as 1.235. On the second pass the rounded value equals itself, so the recursion
            // stops.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VESPropPitch, value))
                    {
                        Entity.VESPropPitch = value;
                        AddConditionalIsDirty();
                        OnVESPropPitchChanged();
                    }

                    RaisePropertyChanged(() => VESPropPitch);
                }
            }
        }
        #endregion

        #region Methods
        private void OnVESPropPitchChanged()
        {
            if (VESPropPitch.HasValue)
            {
                // Math.Round with no mode rounds midpoints to even, so 1.2345 becomes 1.234 and
                // 1.2355 becomes 1.236.
                VESPropPitch = Math.Round(Convert.ToDecimal(VESPropPitch), 3);
            }
        }

        private void CreateValidationRules()
        {
            // An empty string means the property is valid.
            AddPropertyValidation(() => VESPitch, () => string.IsNullOrWhiteSpace(VESPitch) ? "Pitch Type cannot be blank." : string.Empty);
            AddPropertyValidation(() => VESPropPitch, () =>
            {
                // Mean pitch is only checked when IsMeanMandatory holds. The range is inclusive,
                // so 0.1 and 9.999 both pass while 0.099 fails.
                if (IsMeanMandatory)
                {
                    if (VESPropPitch == null)
                    {
                        return "Mean pitch cannot be blank.";
                    }
                    if (VESPropPitch < 0.1m || VESPropPitch > 9.999m)
                    {
                        return "Mean pitch should be between 0.100 to 9.999.";
                    }

                }
                return string.Empty;
            });
        }

        protected override void RaiseCommandChanges()
        {
            // The external callback runs before the base refresh.
            if (RaiseExternalCommandChanges != null)
            {
                RaiseExternalCommandChanges();
            }
            base.RaiseCommandChanges();
        }

        protected override async Task<UpdateResponse<VesselPropellerPitch>> ExecuteSave(VesselPropellerPitch entity, CancellationToken token)
        {
            // The result is the API's save response, and false is passed as its second argument.
            return await VMService.DataService.VesselServiceCoreAPI.SaveVesselPropellerPitch(Entity, false, token);
        }

        public override void Cleanup()
        {
            // The callback is dropped so this wrapper no longer keeps the owner's delegate.
            if (RaiseExternalCommandChanges != null)
            {
                RaiseExternalCommandChanges = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
