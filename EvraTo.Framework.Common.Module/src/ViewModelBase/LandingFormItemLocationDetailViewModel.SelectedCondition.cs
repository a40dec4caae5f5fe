using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class LandingFormItemLocationDetailViewModel
    {
        /// <summary>
        /// The condition chosen for the location; choosing one sets <see cref="ConditionId"/>.
        /// </summary>
        public MaintenanceAttributeLookup SelectedCondition
        {
            get { return _selectedCondition; }
            set
            {
                if (Set(() => SelectedCondition, ref _selectedCondition, value))
                {
                    ConditionId = value?.AttributeId;
                }
            }
        }
    }
}
