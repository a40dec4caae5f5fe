/*
 * Loads the extra-crew summary rows for static-input editing and keeps a host informed when any of
 * them changes. The constructor stores the request and callback, then calls Refresh. RefreshItems
 * fetches rows for the stored request, wraps each one, numbers them and marks each as start-dirty.
 * It also subscribes to every row's PropertyChanged so that any edit invokes the supplied
 * callback, letting the host re-check its commands. Cleanup drops the request and callback, so
 * later refreshes fetch nothing and row changes notify no one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;
using System.ComponentModel;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data
{
    public class ExtraCrewStaticInputCollectionViewModel_MV : BaseEditableCollection<ExtraCrewTransactionSummaryResponseViewModelWrapper>
    {
        private Action _raiseCommandChanges;
        private ExtraCrewSummaryRequest _requestObject;
        private decimal? _maxTravelDays;
        private string _pecId;
        private bool _checkLeaverFlag;

        public ExtraCrewStaticInputCollectionViewModel_MV(INavigationContext context, ExtraCrewSummaryRequest request, Action raiseCommandChanges, decimal? maxTravelDays) : base(context)
        {
            _maxTravelDays = maxTravelDays;
            _raiseCommandChanges = raiseCommandChanges;
            _requestObject = request;
            // Takes the first id in the request's PecIds, or null when the request or its PecIds
            // list is null.
            _pecId = request != null && request.PecIds != null ? request.PecIds.FirstOrDefault() : null;
            // Runs last, after every field it may read has been set.
            Refresh();
        }

        public override async Task RefreshItems(CancellationToken token)
        {
            if (_requestObject != null)
            {
                List<ExtraCrewTransactionSummaryResponse> result = null;
                AddIsBusy();

                try
                {
                    // A cancelled fetch is swallowed and leaves result null, so no rows are added.
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetExtraCrewForEditStaticInput_MV(_requestObject, token).ConfigureAwait(continueOnCapturedContext: true);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                if (result != null && result.Any())
                {
                    AddRange(result.Select(x => new ExtraCrewTransactionSummaryResponseViewModelWrapper(x, NavigationContext)));
                    var count = 0;
                    // Serial numbers follow the current Items order and start at 1; three rows get
                    // 1, 2 and 3.
                    Items.ToList().ForEach(x => { x.SerialNumber = ++count; x.SetStartMarkDirty(); x.PropertyChanged += new PropertyChangedEventHandler(CrewPropertyChanged); });
                }
            }
        }

        void CrewPropertyChanged(object sender, PropertyChangedEventArgs eventOccurred)
        {
            if (_raiseCommandChanges != null)
            {
                _raiseCommandChanges();
            }
        }

        public override void Cleanup()
        {
            _requestObject = null;

            if (_raiseCommandChanges != null)
            {
                _raiseCommandChanges = null;
            }

            base.Cleanup();
        }
    }
}
