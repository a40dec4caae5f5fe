/*
 * Builds the passenger personal-details tab as a container of sub-tabs. Every Refresh creates a
 * new tab collection and adds the details, treatment and doctor's report sub-tabs, each only when
 * its module security key grants permission. It then selects the first visible sub-tab and passes
 * the current Parameter down to the collection. The vessel-management flag given at construction
 * is forwarded to every sub-tab.
 */
using System.Linq.Expressions;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using System.Linq;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Personnel.PassengerAccident
{
    public class PassengerPersonalDetailsTabViewModel : TabItemViewModel<HazOccPreviewResponseViewModel>
    {
        #region Public Properties
        private bool _isVesselInManagement;
        private TabCollectionViewModel _items;

        public TabCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }
        #endregion

        #region Constructors

        public PassengerPersonalDetailsTabViewModel() : base(NavigationContext.DesignContext(), "PERSONAL DETAILS", false)
        {
            if (IsInDesignMode)
            {
            }
        }

        public PassengerPersonalDetailsTabViewModel(INavigationContext navigationContext, bool isVesselInManagement) : base(navigationContext, "PERSONAL DETAILS", false, false)

        {
            _isVesselInManagement = isVesselInManagement;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The argument itself is not used; InitialiseTabs reads the Parameter property instead.
        /// </summary>
        public override void Refresh(HazOccPreviewResponseViewModel parameter)
        {
            InitialiseTabs();
        }

        private void InitialiseTabs()
        {
            // The collection is rebuilt from scratch on each refresh, so a change in permissions
            // shows on the next refresh.
            Items = new TabCollectionViewModel(NavigationContext, false);

            // The order of these checks fixes the tab order: details, then treatment, then
            // doctor's report.
            if (VMService.ModuleService.GetSecurityKey("HazOcs", "80497341-0396-4AB4-AC53-339CDB6F01E8").Permission)
            {
                Items.Add(new PassengerDetailsSubTabViewModel(NavigationContext, _isVesselInManagement));
            }

            if (VMService.ModuleService.GetSecurityKey("HazOcs", "86E71137-A0CC-47E2-8EF6-4AF823A38B75").Permission)
            {
                Items.Add(new PassengerTreatmentSubTabViewModel(NavigationContext, _isVesselInManagement));
            }

            if (VMService.ModuleService.GetSecurityKey("HazOcs", "576919BC-40CD-4AB2-B0CD-302892D83741").Permission)
            {
                Items.Add(new PassengerDoctorReportSubTabViewModel(NavigationContext, _isVesselInManagement));
            }

            // When no sub-tab is permitted, nothing is selected or refreshed and the collection
            // stays empty.
            if (Items != null && Items.Any())
            {
                // Stays null when none of the added sub-tabs is visible.
                Items.SelectedItem = Items.FirstOrDefault(x => x.IsVisible);
                Items.Refresh(Parameter);
            }
        }

        /// <summary>
        /// The sub-tab collection is cleaned up before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_items != null)
            {
                _items.Cleanup();
                _items = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
