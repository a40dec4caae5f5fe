/*
 * Holds the crew rows of an HOB report and the list of statuses those rows can take. The statuses
 * are fetched into a static list shared by every instance, and RefreshItems gives each instance
 * its own copy. Rows arrive only through SetItems, which numbers them and subscribes to their
 * changes. Every row property change and every command refresh invokes the parent callback passed
 * to the constructor before the base refresh runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Model.CrewHOB;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data
{
    public class HobReportCrewDetailsListEditableCollection : BaseEditableCollection<HobReportCrewDetailsResponseViewModel>
    {
         private Action _raiseCommandChanges;
        
        /// <summary>
        /// Static, so one successful load serves all instances; only a non-empty result is ever
        /// assigned to it.
        /// </summary>
        private static List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> _hobReportStatusPersistant;

        private List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> _hobReportStatusList;
        public List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> HobReportStatusList
        {
            get => _hobReportStatusList;
            set { Set(() => HobReportStatusList, ref _hobReportStatusList, value); }
        }        

        public HobReportCrewDetailsListEditableCollection(INavigationContext navigationContext, Action raiseCommandChanges) : base(navigationContext)
        {
            _raiseCommandChanges = raiseCommandChanges;
        }

        public static async Task InitHobReportStatusAsync(IDataService dataService, CancellationToken token)
        {
            // The service is called only while the shared list is null or empty; a null
            // dataService makes the call do nothing.
            if ((_hobReportStatusPersistant == null || !_hobReportStatusPersistant.Any()) && dataService != null)
            {
                List<HobCrewReportStatusResponse> responses = null;

                try
                {
                    responses = await dataService.CrewHOBService.GetHobCrewReportStatusList(token);
                }
                catch (OperationCanceledException)
                {

                }

                // A cancelled or empty response leaves the shared list untouched, so a later call
                // tries again. Each status maps HdsId to Identifier and HdsName to Description.
                if (responses != null && responses.Any())
                {
                    _hobReportStatusPersistant = responses.Select(x => new EvraTo.DataServices.Shared.Contracts.Common.Lookup()
                    {
                        Identifier = x.HdsId,
                        Description = x.HdsName
                    }).ToList();
                    
                }
            }
        }

        public void SetItems(List<HobReportCrewDetailsResponse> hobReportCrewDetails)
        {
            if (hobReportCrewDetails != null && hobReportCrewDetails.Any())
            {
                var responseItemVMList = hobReportCrewDetails.Select(x => new HobReportCrewDetailsResponseViewModel(x, NavigationContext)).ToList();
                // Serial numbers are 1-based in input order and restart at 1 on every call, e.g.
                // three details get 1, 2 and 3 even if rows were added earlier. A null or empty
                // argument adds nothing.
                var i = 0;
                foreach (var detail in responseItemVMList)
                {
                    detail.SerialNumber = ++i;                    
                    detail.PropertyChanged += OnItemPropertyChanged;
                    detail.SetStartMarkDirty();
                }

                AddRange(responseItemVMList);
            }

        }

        private void OnItemPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        public override async Task RefreshItems(CancellationToken token)
        {
            // The busy count is raised here and lowered in finally, so it is released even when
            // loading throws an exception other than cancellation.
            AddIsBusy();

            try
            {
                await InitHobReportStatusAsync(VMService.DataService, token);
                // Takes a copy of the shared list, not the list itself.
                HobReportStatusList = _hobReportStatusPersistant?.ToList();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }  

        protected override void RaiseCommandChanges()
        {
            // The parent callback runs first, then the base implementation; a null callback is
            // skipped.
            _raiseCommandChanges?.Invoke();
            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            if (HobReportStatusList != null)
            {
                // Clears only this instance's copy; the shared static list stays as loaded.
                HobReportStatusList.Clear();
                HobReportStatusList = null;
            }

            base.Cleanup();
        }


        
    }
}
