/*
 * Lists the upcoming ports for the id passed to RefreshAsync, loaded from the vessel service into
 * a bindable collection. The collection is created in the constructor and is only replaced when
 * Cleanup sets it to null.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Analysis;
using EvraTo.Framework.Common.ViewModel;
using System.Collections.Generic;

namespace EvraTo.Framework.OperationalRiskAnalyzer.ViewModel.Start
{
    public class UpcomingPortDetailViewModel : BaseNavigationViewModel
    {
        SpecialisedObservableCollection<UpcomingPortDetail> _upcomingPortDetailsList;
        public SpecialisedObservableCollection<UpcomingPortDetail> UpcomingPortDetailsList
        {
            get => _upcomingPortDetailsList;
            set => Set(() => UpcomingPortDetailsList, ref _upcomingPortDetailsList, value);
        }

        public UpcomingPortDetailViewModel() : base("Port Details", "Port Details", null)
        {
            UpcomingPortDetailsList = new SpecialisedObservableCollection<UpcomingPortDetail>();
        }

        public override async Task RefreshAsync(object parameter)
        {
            // A null parameter does nothing and leaves the current list as it is.
            if (parameter != null)
            {
                AddIsBusy();
                try
                {
                    // The parameter's ToString value is the lookup key. If cancellation is thrown
                    // here, Clear below is never reached and the previous ports stay in the list.
                    List<UpcomingPortDetail> upcomingPortDetailsList = await VMService.DataService.VesselServiceCoreAPI.GetUpcomingPorts(parameter.ToString(), GetCurrentCancellationToken());
                    // Results replace whatever the list already holds. A null or empty reply
                    // leaves it empty.
                    UpcomingPortDetailsList.Clear();
                    if (upcomingPortDetailsList != null && upcomingPortDetailsList.Any())
                    {
                        UpcomingPortDetailsList.AddRange(upcomingPortDetailsList);
                    }
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        public override void Cleanup()
        {
            if (UpcomingPortDetailsList != null)
            {
                UpcomingPortDetailsList.Cleanup();
                // After this, RefreshAsync would call Clear on a null list, so refreshing must
                // stop once Cleanup has run.
                UpcomingPortDetailsList = null;
            }
            base.Cleanup();
        }
    }
}
