/*
 * Hosts the SEEMP planning page for one vessel. RefreshAsync turns its parameter into navigation
 * parameters and records the page source. Only when parameters exist does it load the vessel
 * header and then build a tab collection holding the general tab. Save is enabled only while the
 * navigation context is dirty and forwards to the general tab. Cleanup releases the tabs and the
 * header view model.
 */
using GalaSoft.MvvmLight.Command;
using Unity;
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Document;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.SeempPlanning
{
    public class SeempPlanningNavigationViewModel : BaseNavigationViewModel
    {
        #region Tabs
        private SeempPlanningGeneralTabViewModel _generalTab;

        #endregion

        #region Page Variables

        private string _vesselId;
        #endregion

        #region Page Properties
        private TabCollectionViewModel _items;

        public TabCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }
        #endregion

        #region Command Properties
        private RelayCommand _saveCommand;

        public RelayCommand SaveCommand
        {
            // The command is created once, on first access; RelayCommand calls CanSave to decide
            // whether it can run.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }
        #endregion

        public SeempPlanningNavigationViewModel() : base("Seemp Planning", "Seemp Planning", null)
        {
            
        }


        public async override Task RefreshAsync(object parameter)
        {
            SeempNavParameter param = null;




            // A string is parsed into a SeempNavParameter by ContextDataHelper, an existing
            // SeempNavParameter is used as is, and any other value leaves param null.
            if (parameter != null && parameter is string)
            {
                param = ContextDataHelper.GetAllSourceParameters(new SeempNavParameter(), parameter as string) as SeempNavParameter;
            }
            else if (parameter is SeempNavParameter)
            {
                param = parameter as SeempNavParameter;
            }

            // The page source is recorded even when param is null, with tags generated from that
            // null value.
            SetURL(new PageSourceParameters()
            {
                PageTags = ContextDataHelper.GenerateSourceTags(param),
                NavigationDetails = new PageSourceNavigationDetails()
                {
                    ModuleName = "EnvironmentalManagement",
                    ViewName = "SeempPlanningNavigationView",
                    Param = param
                }
            });

            
            // Without parameters no vessel is loaded and Items keeps its previous value, which is
            // null on a first visit.
            if (param != null)
            {
                if (param != null)
                {
                    _vesselId = param.VesselId;

                    

                    // The header load is awaited first, so the tabs are created only after it
                    // completes, using the same _vesselId.
                    await FetchDetailsAsync();

                    InitializeTabs();

                }
            }
        }

        

        private void InitializeTabs()
        {
            // Each refresh with parameters builds a new general tab and a new collection that
            // replaces Items.
            _generalTab = new SeempPlanningGeneralTabViewModel(this.NavigationContext, _vesselId);


            Items = new TabCollectionViewModel(
                NavigationContext,

                _generalTab
            );

            Items.Refresh(null);
        }



        private async Task FetchDetailsAsync()
        {
            // The current cancellation token is released and replaced before the header load
            // starts.
            ReleaseCurrentCancelationToken();

            CancellationToken token = CreateCurrentCancelationToken();

            await Task.WhenAll(
                GetVesselHeaderDetail(_vesselId)
                );
        }



        /// <summary>
        /// Retrieve the Ship details, and showng it in the page
        /// </summary>
        /// <param name="vesselId"></param>
        /// <returns></returns>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is created on the first load and reused afterwards; only its
            // VesselId changes between refreshes.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vesselId;

            // The busy marker surrounds the header refresh so the page shows as busy while it
            // runs.
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        private bool CanSave()
        {
            // Returns false when there is no navigation context, so Save stays disabled until a
            // context exists and reports changes.
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        private void Save()
        {
            if (Items != null)
            {
                if(_generalTab != null)
                {
                    _generalTab.Save();
                }
            }
        }

        public override void Cleanup()
        {
            // The field is cleared directly, so unlike the header below no property-change
            // notification is raised for Items.
            if (_items != null)
            {
                _items.Cleanup();
                _items = null;
            }

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            base.Cleanup();
        }
    }
}
