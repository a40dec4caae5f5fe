/*
 * Builds the child tabs of a crew accident section on every Refresh, adding the personal details,
 * treatment and doctor's report sub-tabs only when the matching HazOcs security key grants
 * permission. The management flag captured at construction is passed unchanged to each sub-tab.
 * Once filled, the collection gets the first visible tab selected and is refreshed with the
 * current Parameter. Cleanup tears the collection down before the base cleanup runs.
 */
using System.Linq;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.HazOcs.ViewModel.Start.Personnel.CrewAccident;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Personnel.CrewAccident
{
    public class CrewAccidentTabViewModel : TabItemViewModel<HazOccPreviewResponseViewModel>
    {
        #region Fields

        /// <summary>
        /// Captured once in the constructor and handed to every sub-tab created in InitialiseTabs.
        /// </summary>
        private bool _isVesselInManagement;
        private TabCollectionViewModel _items;
        #endregion

        #region Proeperties

        public TabCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => this.Items, ref _items, value); }
        }

        #endregion

        public CrewAccidentTabViewModel(INavigationContext navigationContext, bool isVesselInManagement)
            : base(navigationContext, "PERSONAL DETAILS", false)
        {
            _isVesselInManagement = isVesselInManagement;
        }

        /// <summary>
        /// The argument itself is not read here; InitialiseTabs passes the Parameter property on to
        /// the sub-tabs instead.
        /// </summary>
        public override void Refresh(HazOccPreviewResponseViewModel parameter)
        {
            InitialiseTabs();
        }
        #region Private Methods
        private void InitialiseTabs()
        {
            // A new collection replaces the previous one on every refresh, so the sub-tabs are
            // rebuilt and the permission checks run again each time.
            Items = new TabCollectionViewModel(NavigationContext, false);

            // The order of these checks fixes the tab order, so with all three keys granted the
            // tabs read personal details, treatment, doctor's report.
            if (VMService.ModuleService.GetSecurityKey("HazOcs",
                    "80497341-0396-4AB4-AC53-339CDB6F01E8").Permission)
            {
                Items.Add(new PersonalDetailsSubTabViewModel(NavigationContext, _isVesselInManagement));
            }
            if (VMService.ModuleService.GetSecurityKey("HazOcs",
                    "86E71137-A0CC-47E2-8EF6-4AF823A38B75").Permission)
            {
                Items.Add(new TreatmentSubTabViewModel(NavigationContext, _isVesselInManagement));
            }
            if (VMService.ModuleService.GetSecurityKey("HazOcs",
                   "576919BC-40CD-4AB2-B0CD-302892D83741").Permission)
            {
                Items.Add(new DoctorsReportSubTabViewModel(NavigationContext, _isVesselInManagement));
            }

            // When no key grants permission the collection stays empty and nothing is selected or
            // refreshed.
            if (Items != null && Items.Any())
            {
                // FirstOrDefault yields null if none of the added tabs is visible, leaving no
                // selection.
                Items.SelectedItem = Items.FirstOrDefault(x => x.IsVisible);
                Items.Refresh(Parameter);
            }
        }

        #endregion

        #region Dispose

        public override void Cleanup()
        {
            // The null check lets Cleanup run before any Refresh has built the collection, or run
            // a second time.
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
