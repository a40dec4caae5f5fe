/*
 * Hosts the RENTEVIA list/detail screen: a SECAStartItemsViewModel side list next to a
 * SECAStartItemViewModel detail. The constructor reads the print right once from the module's
 * security keys. Refresh passes the navigation menu item on to the detail's SelectedVessel. In
 * vessel view, it first points that item at the vessel currently open in the module.
 */
using System;
using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SECA
{
    public class SECAStartViewModel : ListDetailViewModel<RENTEVIADetailResponseViewModel>
    {
        private EnvironmentalManagementParameter _startParameter;
        private bool _hasRenteviaPrintRight;

        /// <summary>
        /// Read-only: the value is set once in the constructor.
        /// </summary>
        public bool HasRenteviaPrintRight
        {
            get { return _hasRenteviaPrintRight; }
        }

        public SECAStartViewModel()
            : base("RENTEVIA", "RENTEVIA", new ResourceIcon("SECAGeometry"))
        {
            _hasRenteviaPrintRight = VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "D7FB97FF-13EF-4CD2-A429-E2EDEB275870").Permission;
            // There is no setter to raise the notification, so it is raised by hand after the
            // field is assigned.
            RaisePropertyChanged(() => this.HasRenteviaPrintRight);
        }

        protected override void Refresh(object parameter)
        {
            _startParameter = parameter as EnvironmentalManagementParameter;
            if (_startParameter != null)
            {
                // In vessel view the incoming menu item is changed in place. Its Identifier and
                // type are replaced with the module's current vessel, but only when that vessel
                // has a non-blank id.
                if (IsVesselView)
                {
                    if (VMService.ModuleService.VesselDetails != null && !String.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                    {
                        _startParameter.MenuItem.Identifier = VMService.ModuleService.VesselDetails.VesselId;
                        _startParameter.MenuItem.UserMenuItemType = UserMenuItemType.Vessel;
                    }
                }

                ((SECAStartItemViewModel)this.Detail).SelectedVessel = _startParameter.MenuItem;
            }

            // The base refresh receives the cast parameter, which is null when the incoming object
            // is not an EnvironmentalManagementParameter.
            base.Refresh(_startParameter);
        }


        protected override void Initialise()
        {
            base.Initialise();
        }

        protected override INavigationChildCollection CreateSideList()
        {
            return new SECAStartItemsViewModel(base.NavigationContext);
        }

        protected override INavigationChild CreateDetail()
        {
            // Refresh casts Detail to SECAStartItemViewModel, which depends on this factory
            // returning that type.
            return new SECAStartItemViewModel(base.NavigationContext);
        }

        public override void RaiseCommandChanges()
        {
            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            base.Cleanup();
        }
    }
}
