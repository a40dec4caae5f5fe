/*
 * Adds adjustment-specific validation and a selectable adjustment reason on top of the grade
 * consumption detail wrapper. The constructor registers two property rules once, after the base
 * wrapper is built. Each rule returns a message when it fails and an empty string otherwise, and
 * both rules read values inherited from the base class.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using MaintenanceAttributeLookup = EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup;
namespace EvraTo.Framework.Common.Module.ViewModel.Marine.LubeOilConsumption
{
    public class LubeOilGradeAdjustmentDetailViewModel : LubeOilGradeConsumptionDetailViewModel
    {
        public LubeOilGradeAdjustmentDetailViewModel(LubeOilGradeConsumptionDetail entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        #region Fields

        private MaintenanceAttributeLookup _selectedReason;

        #endregion

        #region Properties

        public MaintenanceAttributeLookup SelectedReason
        {
            get
            {
                return _selectedReason;
            }

            set
            {
                Set(() => SelectedReason, ref _selectedReason, value);
            }
        }

        #endregion

        #region Methods

        private void OnInitialised()
        {
            AddValidation();
        }

        void AddValidation()
        {
            // The closing stock check is attached to the adjustment field. For example, a TotalRob
            // of -5 reports the message there, while null or 0 passes.
            AddPropertyValidation(() => AdjustmentQuantity,
             () =>
             {
                 if (this.TotalRob < 0 && this.TotalRob != null)
                 {
                     return "Closing stock value should be greater than or equal to 0.";
                 }
                 return string.Empty;
             });
            AddPropertyValidation(() => MlaIdReason,
             () =>
             {
                 // A reason is demanded only once an adjustment quantity exists; with no quantity,
                 // a blank reason is accepted.
                 if (AdjustmentQuantity != null && string.IsNullOrWhiteSpace(MlaIdReason))
                 {
                     return "Please select reason for adjustment.";
                 }
                 return string.Empty;
             });
        }

        #endregion

        /// <summary>
        /// Drops the selected reason before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectedReason != null)
            {
                _selectedReason = null;
            }
            base.Cleanup();
        }
    }
}
