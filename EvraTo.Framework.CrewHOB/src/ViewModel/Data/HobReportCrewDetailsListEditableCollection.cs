/*
 * Holds a HOB report's crew detail rows as view models and loads the report status lookups they
 * use. The status list is fetched once into a static cache by InitHobReportStatusAsync, and each
 * RefreshItems copies that cache into the instance's bindable HobReportStatusList. SetItems wraps
 * response models, numbers them and hooks their property changes. Any edit in a row then reruns
 * command state through the callback given to the constructor, and after that through the base
 * class.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared;
using System.Threading;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.CrewHOB.ViewModel.EntityWrapper;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.CrewHOB.ViewModel.Data
{
    public class HobReportCrewDetailsListEditableCollection : BaseEditableCollection<HobReportCrewDetailsResponseViewModel>
    {
        /// <summary>
        /// Callback from the owner, invoked before the base class's own command refresh on every
        /// row property change; may be null.
        /// </summary>
        private Action _raiseCommandChanges;

        /// <summary>
        /// Static, so one status list loaded by any instance serves all instances in the process.
        /// </summary>
        private static List<Lookup> _hobReportStatusPersistant;
        
        private List<Lookup> _hobReportStatusList;
        public List<Lookup> HobReportStatusList
        {
            get
            {
                return _hobReportStatusList;
            }

            set
            {
                Set(() => HobReportStatusList, ref _hobReportStatusList, value);
            }
        }

        public HobReportCrewDetailsListEditableCollection(INavigationContext navigationContext, Action raiseCommandChanges)
            : base(navigationContext)
        {
            _raiseCommandChanges = raiseCommandChanges;
        }

        public static async Task InitHobReportStatusAsync(IDataService dataService, CancellationToken token)
        {
            // Fetches only while the cache is null or empty and a data service is given; a null or
            // empty response leaves the cache unset, so the next call tries again.
            if ((_hobReportStatusPersistant == null || !_hobReportStatusPersistant.Any()) && dataService != null)
            {
                // Cancellation is swallowed and leaves the cache unchanged; other exceptions reach
                // the caller.
                try
                {
                    var responses = await dataService.CrewHOBService.GetHobCrewReportStatusList(token);

                    if (responses != null && responses.Any())
                    {
                        _hobReportStatusPersistant = responses.Select(x => new Lookup()
                        {
                            Identifier = x.HdsId,
                            Description = x.HdsName
                        }).ToList();
                    }
                }
                catch (OperationCanceledException) { }
            }
        }

        public void SetItems(List<Common.Model.CrewHOB.HobReportCrewDetailsResponse> hobReportCrewDetails)
        {
            if (hobReportCrewDetails != null && hobReportCrewDetails.Any())
            {
                var itms = hobReportCrewDetails.Select(x => new HobReportCrewDetailsResponseViewModel(x, NavigationContext)).ToList();

                // Numbering is 1-based and restarts on each call: three responses get SerialNumber
                // 1, 2 and 3, and AddRange appends them after any rows already present.
                int indx = 0;
                foreach (var itm in itms)
                {
                    itm.SerialNumber = ++indx;
                    itm.PropertyChanged += OnItemPropertyChanged;
                    itm.SetStartMarkDirty();
                }

                AddRange(itms);
            }
        }

        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        public override async Task RefreshItems(CancellationToken token)
        {
            // Paired with RemoveIsBusy in finally, so the busy state is released even when loading
            // is cancelled or fails.
            AddIsBusy();
            try
            {
                await InitHobReportStatusAsync(VMService.DataService, token);

                // Each instance takes a copy of the shared static list, so clearing it here leaves
                // the shared cache as loaded.
                HobReportStatusList = _hobReportStatusPersistant?.ToList();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        protected override void RaiseCommandChanges()
        {
            if (_raiseCommandChanges != null)
                _raiseCommandChanges();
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
