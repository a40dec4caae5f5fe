/*
 * Hosts the insurance claims linked to a defect work order in a panel titled Insurance Claim. The
 * claims collection is built once. When it finishes refreshing, the count title is updated and the
 * panel is shown. Its change callback goes to the caller, and claim link changes are forwarded
 * through OnClaimLinked. Refresh and Cleanup pass through to the collection.
 */
using EvraTo.Framework.Common.Services;

using System;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.DefectManager.ViewModel.Data;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect.Links
{
    public class InsuranceClaimExpanderViewModel : DefectLinkExpanderViewModel
    {
        private Action _onChanged;
        private Action _onCountUpdated;
        /// <summary>
        /// The collection subscribes to this delegate when the collection is created, so assigning
        /// a different delegate later does not change what the collection calls.
        /// </summary>
        public Action<LinkedInsuranceClaimResponseViewModel> OnClaimLinked;


        private string _vesselId;
        private string _defectWorkOrderId;

        private DefectInsuranceClaimsCollectionViewModel _insuranceClaimsList;
        public DefectInsuranceClaimsCollectionViewModel InsuranceClaimsList
        {
            get { return _insuranceClaimsList; }
            set { Set(() => InsuranceClaimsList, ref _insuranceClaimsList, value); }
        }

        public InsuranceClaimExpanderViewModel(INavigationContext context, string dwoId, string vesselId,
            Action onChanged, Action onCountUpdated, Action<LinkedInsuranceClaimResponseViewModel> onClaimChange) : base(context, "Insurance Claim")
        {
            _defectWorkOrderId = dwoId;
            _vesselId = vesselId;
            _onChanged = onChanged;
            _onCountUpdated = onCountUpdated;
            OnClaimLinked = onClaimChange;
            SetInfoIconText(null);
            InitialiseInsuranceClaimList();
        }

        private void InitialiseInsuranceClaimList()
        {
            if (_insuranceClaimsList == null)
            {
                // The collection takes the vessel id before the work order id, the reverse of this
                // constructor's parameter order.
                InsuranceClaimsList = new DefectInsuranceClaimsCollectionViewModel(NavigationContext, _vesselId, _defectWorkOrderId)
                {
                    OnRefreshComplete = OnRefreshComplete,
                    InsuranceClaimChanged = _onChanged
                };

                // += subscribes the delegate value held at this moment; a null OnClaimLinked adds
                // nothing.
                InsuranceClaimsList.OnClaimChange += OnClaimLinked;
            }
        }
        private void OnRefreshComplete()
        {
            var tCount = InsuranceClaimsList != null ? InsuranceClaimsList.LinkedInsuranceCount : 0;
            // Only the collection's linked count is used; for example, two linked claims give
            // "Insurance Claim (2)".
            SetTitle(tCount);
            ShowExpander();

            if (_onCountUpdated != null)
            {
                _onCountUpdated();
            }
        }

        public void Refresh()
        {
            if (_insuranceClaimsList != null)
            {
                InsuranceClaimsList.Refresh();
            }
        }

        public override void Cleanup()
        {
            if (_insuranceClaimsList != null)
            {
                _insuranceClaimsList.Cleanup();
                _insuranceClaimsList = null;
            }

            _onChanged = null;
            _onCountUpdated = null;
            // Clearing the field does not remove the delegate already added to the collection's
            // OnClaimChange; the collection is cleaned up above instead.
            OnClaimLinked = null;

            base.Cleanup();
        }
    }
}
