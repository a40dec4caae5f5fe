/*
 * A tab that hosts the monthly performance list for one vessel. Refresh resets the list, creating
 * it if needed, hands it the vessel and reloads it. A messenger registration on
 * "MainGeneratorMonthlyRefreshListToken", sent by the list after a delete, passes the received id
 * to the list as its selection hint and refreshes it again. Cleanup tears down the list and
 * removes that registration.
 */
using System;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Resx;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance
{
    public class MainGeneratorMonthlyPerformanceSubTabViewModel : TabItemViewModel<VesselPreviewViewModel>
    {
        #region Field Members

        private string _selectedGeneratorId;
        private MainGeneratorMonthlyPerformanceListViewModel _mainGeneratorMonthlyPerformanceList;

        #endregion

        #region Properties     

        public MainGeneratorMonthlyPerformanceListViewModel MainGeneratorMonthlyPerformanceList
        {
            get
            {
                return _mainGeneratorMonthlyPerformanceList;
            }
            set
            {
                Set(() => MainGeneratorMonthlyPerformanceList, ref _mainGeneratorMonthlyPerformanceList, value);
            }
        }

        #endregion

        #region Constructors and Destructor

        public MainGeneratorMonthlyPerformanceSubTabViewModel(Common.Services.INavigationContext navigationContext)
            : base(navigationContext, "MONTHLY PERFORMANCE", false)
        {
            // This registration is paired with the Unregister call in Cleanup; without that call
            // the messenger would keep calling this tab after it is disposed.
            Messenger.Default.Register<string>(this, "MainGeneratorMonthlyRefreshListToken", SetSelectedItem);
        }

        #endregion

        #region Action Events

        /// <summary>
        /// Does nothing to the list until Refresh has created it. A delete sends null, which makes
        /// the list fall back to selecting its first record.
        /// </summary>
        private void SetSelectedItem(string selectedId)
        {
            _selectedGeneratorId = selectedId;

            if (this.MainGeneratorMonthlyPerformanceList != null)
            {
                this.MainGeneratorMonthlyPerformanceList.SelectedGeneratorId = selectedId;
                this.MainGeneratorMonthlyPerformanceList.Refresh();
            }
        }

        #endregion

        #region Public Methods

        protected void Reset()
        {
            CleanupViewModel();
        }

        /// <summary>
        /// A null parameter changes nothing apart from the busy toggle. Otherwise the existing list
        /// is cleaned and cleared but kept, then given the new vessel and reloaded; its commands
        /// are rebuilt lazily after that cleanup.
        /// </summary>
        public override void Refresh(VesselPreviewViewModel parameter)
        {
            this.AddIsBusy();

            if (parameter != null)
            {
                Reset();

                {
                    if (this.MainGeneratorMonthlyPerformanceList == null)
                    {
                        MainGeneratorMonthlyPerformanceList = new MainGeneratorMonthlyPerformanceListViewModel(NavigationContext);
                    }

                    MainGeneratorMonthlyPerformanceList.Parameter = parameter;
                    MainGeneratorMonthlyPerformanceList.Refresh();
                }

            }

            this.RemoveIsBusy();
        }

        /// <summary>
        /// Cleans the list before dropping it, then unregisters from the messenger before the base
        /// cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            CleanupViewModel();

            MainGeneratorMonthlyPerformanceList = null;

            Messenger.Default.Unregister<string>(this, "MainGeneratorMonthlyRefreshListToken", SetSelectedItem);

            base.Cleanup();
        }

        #endregion

        #region Private Methods    

        /// <summary>
        /// Item view models are cleaned up first, then the collection is emptied, and only then is
        /// the list itself cleaned up.
        /// </summary>
        private void CleanupViewModel()
        {
            if (MainGeneratorMonthlyPerformanceList != null)
            {

                MainGeneratorMonthlyPerformanceList.CleanupItems();
                MainGeneratorMonthlyPerformanceList.Clear();
                MainGeneratorMonthlyPerformanceList.Cleanup();
            }

        }

        #endregion
    }
}
