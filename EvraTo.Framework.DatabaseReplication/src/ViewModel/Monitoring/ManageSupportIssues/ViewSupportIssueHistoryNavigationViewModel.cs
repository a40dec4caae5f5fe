/*
 * Shows the history entries for one support issue. Refresh reads the issue id and vessel name,
 * starts loading without awaiting it, and then calls base.Refresh. Loading first replaces the list
 * with an empty collection, so the view shows no rows while it is busy, and entries are added only
 * when the API returns a list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Replication;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.ManageSupportIssues
{
    public class ViewSupportIssueHistoryNavigationViewModel : BaseNavigationViewModel
    {
        #region Properties
        private int? _supportId;

        private string _vesselName;
        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        private SpecialisedObservableCollection<SupportIssueHistoryResponse> _supportHistoryList;
        public SpecialisedObservableCollection<SupportIssueHistoryResponse> SupportHistoryList
        {
            get { return _supportHistoryList; }
            set { Set(() => SupportHistoryList, ref _supportHistoryList, value); }
        }
        #endregion

        #region Constructor

        public ViewSupportIssueHistoryNavigationViewModel() : base
        (
            "View History",
            "View History",    
            null
        )
        {
            if (IsInDesignMode)
            {
                // A sample value that is shown only in the designer.
                VesselName = "AMI";
            }
        }
        #endregion

        #region Overrides

        protected override void Refresh(object parameter)
        {
            var parameterDictionary = parameter as Dictionary<string, object>;
            // The parameter must be a dictionary holding "SupportIssueId" as an int and
            // "VesselName" as a string. Otherwise the cast or the lookup throws.
            _supportId = (int)parameterDictionary["SupportIssueId"];
            VesselName = (string)parameterDictionary["VesselName"];

            // Not awaited, so base.Refresh runs while the history is still loading.
            Task GetPackageHistory = GetPackageHistoryAsync();

            base.Refresh(parameter);
        }
        #endregion

        #region Methods
        public async Task GetPackageHistoryAsync()
        {
            // A new empty list is used, so entries from an earlier issue are not shown during this
            // load.
            SupportHistoryList = new SpecialisedObservableCollection<SupportIssueHistoryResponse>();
            ReleaseCurrentCancelationToken();

            #region Try-Catch

            AddIsBusy();
            List<SupportIssueHistoryResponse> result = null;
            try
            {
                result = await VMService.DataService.ReplicationCoreAPI
                    .GetSupportIssueHistory(_supportId.GetValueOrDefault(), CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
                // Means that the task was explicity canceled
            }
            finally
            {
                // This can be called from a background thread
                RemoveIsBusy();
            }

            #endregion

            // After cancellation, result stays null and the list stays empty.
            if (result != null)
            {    
                SupportHistoryList.AddRange(result);
            }
        }

        public override void Cleanup()
        {
            // The list is cleaned up and set to null before base cleanup, so a later load creates
            // a fresh list.
            if(SupportHistoryList != null)
            {
                SupportHistoryList.Cleanup();
                SupportHistoryList = null;
            }     
            base.Cleanup();
        }
        #endregion
    }
}
