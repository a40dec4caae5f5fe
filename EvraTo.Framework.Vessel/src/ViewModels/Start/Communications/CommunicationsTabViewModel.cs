/*
 * Hosts the vessel communications tab: a communications list and a provider detail panel that can
 * be toggled. The list is created lazily on the first Refresh, together with the tab's context
 * menu, which gets the list's own menu entries only when two module security keys both grant
 * permission and always gets the provider panel's show-details entry. Every Refresh then passes
 * the selected vessel to the list when it has changed and reloads the list.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Messaging;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Communications
{
    public class CommunicationsTabViewModel : TabItemViewModel<VesselPreviewViewModel>
    {
        #region Members

        private CommunicationsListViewModel _communications;
        private CommunicationProviderDetailViewModel _communicationProviderDetailView;
        /// <summary>
        /// Copied from the provider panel's visibility when the list is first created.
        /// </summary>
        private bool _isDetailVisible;
        /// <summary>
        /// Built once, inside InitialiseCommunications, so ContextMenu is null until the first
        /// Refresh.
        /// </summary>
        private List<MenuItem> _contextMenu;

        #endregion

        #region Properties

        public CommunicationsListViewModel Communications
        {
            get { return _communications; }
            set { Set(() => this.Communications, ref _communications, value); }
        }

        public CommunicationProviderDetailViewModel CommunicationProviderDetailView
        {
            get { return _communicationProviderDetailView; }
            set { Set(() => CommunicationProviderDetailView, ref _communicationProviderDetailView, value); }
        }

        public bool IsDetailVisible
        {
            get { return this._isDetailVisible; }
            set { Set(() => IsDetailVisible, ref this._isDetailVisible, value); }
        }

        public List<MenuItem> ContextMenu
        {
            get { return _contextMenu; }
        }

        /// <summary>
        /// Reads the permission of a module security key; the same key is one of the two checked
        /// when the context menu is built.
        /// </summary>
        public bool HasEditRights
        {
            get { return VMService.ModuleService.GetSecurityKey("Vessel", "F8B6FD4C-7534-44A0-9070-3B9A996AED49").Permission; }
        }

        #endregion

        public CommunicationsTabViewModel(INavigationContext navigationContext) : base(navigationContext, "COMMUNICATIONS", false)
        {
            // IsDetailVisible still holds its default of false here, so the provider panel starts
            // hidden.
            CommunicationProviderDetailView = new CommunicationProviderDetailViewModel(NavigationContext, IsDetailVisible);
        }

        public CommunicationsTabViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "", false)
        {
            if (IsInDesignMode)
            {
                CommunicationProviderDetailView.IsVisible = true;
                CommunicationProviderDetailView.CompanyDetail = new Common.Module.ViewModelBase.CompanyEntityDetailsViewModel()
                {
                    CmpName = "Sample Heavy Industries Ltd",
                    CmpFax = "005550100002",
                    CmpTelephone = "005550100003",
                    CmpMobile = "005550100004",
                    CmpTown = "Sampletown",
                    CmpState = "Samplestate",
                    CmpPostCode = "000-000",
                    CmpWww = "www.sample-agency.example",
                    CmpAddr = "1 Sample Street, 00000 Sampletown",
                    CmpEmail = "agency@sample-agency.example",
                };
                CommunicationProviderDetailView.CompanyDetail.Country = new Common.Model.Accounts.CountryEntityDetails()
                {
                    CntDesc = "Ascension Island"
                };
                Communications = new CommunicationsListViewModel(NavigationContext);
            }
        }

        #region Populate

        private void Reset()
        {
            if (this.Communications != null)
            {
                // Empties the existing list without disposing of it.
                this.Communications.Clear();
            }
        }

        public override void Refresh(VesselPreviewViewModel parameter)
        {
            InitialiseCommunications(parameter);
        }

        private void InitialiseCommunications(VesselPreviewViewModel parameter)
        {
            if (this.Communications == null)
            {
                this.Communications = new CommunicationsListViewModel(NavigationContext);
                _contextMenu = new List<MenuItem>();
                if(this.Communications != null)
                {
                    // Both keys must grant permission; otherwise the menu starts as the empty list
                    // created just above.
                    if(VMService.ModuleService.GetSecurityKey("Vessel", "F8B6FD4C-7534-44A0-9070-3B9A996AED49").Permission == true
                       && VMService.ModuleService.GetSecurityKey("Vessel","5CB2BE71-4D6F-4883-A398-E6EE0AA4AE8D").Permission == true)
                    {
                        // This assigns the list's own ContextMenu list, so the Add below appends
                        // the show-details entry to that same list instance.
                        _contextMenu = this.Communications.ContextMenu;
                    }
                    _contextMenu.Add(CommunicationProviderDetailView.ShowDetailsMenu.FirstOrDefault());
                    RaisePropertyChanged(() => ContextMenu);
                }
                if (CommunicationProviderDetailView != null)
                {
                    IsDetailVisible = CommunicationProviderDetailView.IsVisible;
                }
            }

            // Parameter is only reassigned when the vessel has changed, and a null parameter keeps
            // the current vessel.
            if (parameter != null && !Equals(parameter, this.Communications.Parameter))
            {
                this.Communications.Parameter = parameter;
            }
            //Refresh List
            this.Communications.Refresh();
        }
        #endregion

        public override void Cleanup()
        {
            // Children are cleaned up and cleared before the base cleanup runs.
            if (this.Communications != null)
            {
                this.Communications.Cleanup();
                this.Communications = null;
            }

            if (CommunicationProviderDetailView != null)
            {
                CommunicationProviderDetailView.Cleanup();
                CommunicationProviderDetailView = null;
            }

            base.Cleanup();
        }
    }
}
