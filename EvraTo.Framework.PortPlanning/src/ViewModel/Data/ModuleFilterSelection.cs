/*
 * Bindable on/off flags, one for each task-board module plus an "All" flag, all starting as true.
 * UpdateVisibility turns a module name string into a write to the matching flag, and the base Set
 * helper raises the change notification. ResetVisibilities and Cleanup put every flag back to
 * true. The flags do not depend on each other, so changing IsAllSelected leaves the module flags
 * as they are.
 */
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PortPlanning.ViewModel.Data
{
    public class ModuleFilterSelection : BaseViewModel
    {
        /// <summary>
        /// Every flag starts true, so a new instance shows all modules.
        /// </summary>
        private bool _isAllSelected = true;
        public bool IsAllSelected
        {
            get { return _isAllSelected; }
            set { Set(() => IsAllSelected, ref _isAllSelected, value); }
        }

        private bool _isCertificatesSelected = true;
        public bool IsCertificatesSelected
        {
            get { return _isCertificatesSelected; }
            set { Set(() => IsCertificatesSelected, ref _isCertificatesSelected, value); }
        }

        private bool _isLandingFormSelected = true;
        public bool IsLandingFormSelected
        {
            get { return _isLandingFormSelected; }
            set { Set(() => IsLandingFormSelected, ref _isLandingFormSelected, value); }
        }

        private bool _isExpectedDeliveriesSelected = true;
        public bool IsExpectedDeliveriesSelected
        {
            get { return _isExpectedDeliveriesSelected; }
            set { Set(() => IsExpectedDeliveriesSelected, ref _isExpectedDeliveriesSelected, value); }
        }

        private bool _isCrewChangeSelected = true;
        public bool IsCrewChangeSelected
        {
            get { return _isCrewChangeSelected; }
            set { Set(() => IsCrewChangeSelected, ref _isCrewChangeSelected, value); }
        }

        private bool _isCrewLineupSelected = true;
        public bool IsCrewLineupSelected
        {
            get { return _isCrewLineupSelected; }
            set { Set(() => IsCrewLineupSelected, ref _isCrewLineupSelected, value); }
        }

        private bool _isInspectionSelected = true;
        public bool IsInspectionSelected
        {
            get { return _isInspectionSelected; }
            set { Set(() => IsInspectionSelected, ref _isInspectionSelected, value); }
        }

        private bool _isPortActivitySelected = true;
        public bool IsPortActivitySelected
        {
            get { return _isPortActivitySelected; }
            set { Set(() => IsPortActivitySelected, ref _isPortActivitySelected, value); }
        }

        private bool _isDefectManagerSelected = true;
        public bool IsDefectManagerSelected
        {
            get { return _isDefectManagerSelected; }
            set { Set(() => IsDefectManagerSelected, ref _isDefectManagerSelected, value); }
        }

        public ModuleFilterSelection(INavigationContext context) : base(context)
        {
        }

        /// <summary>
        /// Sets every flag to true, including IsAllSelected, and each write goes through the
        /// notifying setter.
        /// </summary>
        public void ResetVisibilities()
        {
            IsAllSelected = true;
            IsCertificatesSelected = true;
            IsCrewChangeSelected = true;
            IsCrewLineupSelected = true;
            IsDefectManagerSelected = true;
            IsExpectedDeliveriesSelected = true;
            IsInspectionSelected = true;
            IsLandingFormSelected = true;
            IsPortActivitySelected = true;
        }

        /// <summary>
        /// Matching is exact and case-sensitive, and an unknown name changes nothing. Some names
        /// differ from their flags: UpdateVisibility("Orders", false) clears
        /// IsExpectedDeliveriesSelected, and "InspectionPortActivities" maps to
        /// IsInspectionSelected.
        /// </summary>
        public void UpdateVisibility(string moduleName, bool isSelected)
        {
            switch (moduleName)
            {
                case "Orders":
                    IsExpectedDeliveriesSelected = isSelected;
                    break;
                case "PortActivities":
                    IsPortActivitySelected = isSelected;
                    break;
                case "Certificates":
                    IsCertificatesSelected = isSelected;
                    break;
                case "InspectionPortActivities":
                    IsInspectionSelected = isSelected;
                    break;
                case "CrewLineup":
                    IsCrewLineupSelected = isSelected;
                    break;
                case "CrewChange":
                    IsCrewChangeSelected = isSelected;
                    break;
                case "LandingForm":
                    IsLandingFormSelected = isSelected;
                    break;
                case "DefectManager":
                    IsDefectManagerSelected = isSelected;
                    break;
                // Changes only IsAllSelected; the module flags are not cascaded.
                case "All":
                    IsAllSelected = isSelected;
                    break;
            }
        }

        /// <summary>
        /// Restores the defaults first, so after cleanup the flags read true again.
        /// </summary>
        public override void Cleanup()
        {
            ResetVisibilities();
            base.Cleanup();
        }
    }
}
