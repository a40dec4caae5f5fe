/*
 * Loads the work orders linked to a JSA for one request and shows each one as a
 * JsaLinkedWoDetailResponseViewModel. The constructor keeps the request and starts a refresh. The
 * refresh override calls the marine API while the collection is marked busy, then appends the
 * wrapped results.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Marine.JSA;
using EvraTo.Framework.Common.Module.ViewModel.JSA;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Data
{
    public class JsaPendingAndLinkedWoDetailsCollectionViewModel : BaseEntityCollection<JsaLinkedWoDetailResponseViewModel>
    {
        #region Private Variable

        private JsaLinkedWoRequest _request;
        #endregion

        #region Constructor

        public JsaPendingAndLinkedWoDetailsCollectionViewModel(INavigationContext navigationContext, JsaLinkedWoRequest woRequest) : base(navigationContext)
        {
            if (woRequest != null)
            {
                _request = woRequest;
            }
            Refresh();
        }

        #endregion

        #region Override Method
        protected override async Task Refresh(CancellationToken token)
        {
            AddIsBusy();
            // response stays null when there is no request or the call is cancelled, so nothing is
            // added in either case.
            var response = default(System.Collections.Generic.List<EvraTo.Framework.Common.Model.Marine.JSA.JsaLinkedWoDetailResponse>);
            try
            {
                if (_request != null)
                {
                    response = await VMService.DataService.SSMarineAPI.GetJsaLinkedWoDetail(_request, token);
                }

            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                // Runs in finally, so the busy marker is removed even when an exception other than
                // cancellation propagates out of the call.
                RemoveIsBusy();
            }
            if (response != null && response.Any())
            {
                AddRange(response.Select(x => new JsaLinkedWoDetailResponseViewModel(x, NavigationContext)));
            }
        }

        #endregion
    }
}
