/*
 * Loads, on demand, the alerts linked to one document folder and exposes them as numbered view
 * models. LoadListing flags the list as initialised, shows a busy state while the service call
 * runs, and appends one view model per returned record.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using System.Linq;
using EvraTo.Framework.Common.Model.AlertMaintainer;
using EvraTo.Framework.Common.Model.DocumentManager.Interface;
using EvraTo.Framework.Common.Module.ViewModel.AlertMaintainer;

namespace EvraTo.Framework.Common.Module.ViewModel.DocumentManager
{
    public class DocManLinkedAlertDetailCollection : SpecialisedObservableCollection<DocManLinkedAlertDetailReponseViewModel>, IDocManLinkedModuleDetailList
    {
        private string _dmfId = string.Empty;

        /// <summary>
        /// Set at the start of LoadListing, so it reads true even when the call was cancelled or
        /// threw.
        /// </summary>
        private bool _isInitialized = false;

        public bool IsInitialized  => _isInitialized;

        /// <summary>
        /// Never reset, so numbering continues across loads. Three alerts get 1 to 3, and a second
        /// load of two gets 4 and 5.
        /// </summary>
        private int seqNo = 1;

        public DocManLinkedAlertDetailCollection(INavigationContext navigationContext, string dmfId) : base(navigationContext)
        {
            _dmfId = dmfId;
        }

        public async Task LoadListing()
        {
            _isInitialized = true;
            var response = new List<DocManLinkedAlertDetailReponse>();
            AddIsBusy();
            // A cancelled call is swallowed and the empty list is kept, so nothing is added. Other
            // exceptions propagate after the busy state is removed.
            try
            {
                response = await VMService.DataService.MaintainerService.GetDocManLinkedAlertDetail(_dmfId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                AddRange(response.Select(x => new DocManLinkedAlertDetailReponseViewModel(x, NavigationContext)
                {
                    SeqNo = seqNo++
                }));
            }
        }
    }
}
