/*
 * Wraps one part-search result with the extra state a spare-part selection row needs: the owning
 * component, a selected flag, a required quantity and a part detail loaded on demand. Changes to
 * Selected or QuantityRequired are reported to the parent through the
 * ParentRaiseNavigationChangedCommand delegate, but only when the value really changes. Part
 * detail is fetched by GetVesselPartDetailCommand. Cleanup releases the child view models, the
 * command and the parent delegate.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class SparePartResponseWrapperViewModel : PartSearchResponseViewModel
    {
        public delegate void ParentRaiseNavigationChanged();
        private ComponentDetailViewModel _componentDetails;
        private bool _selected;
        private int _quantityRequired;
        private PartDetailViewModel _partDetail;
        private RelayCommand<string> _getVesselPartDetailCommand;
        
        /// <summary>
        /// Set by the parent to be told when the selection or quantity changes; null means nothing
        /// is called.
        /// </summary>
        public ParentRaiseNavigationChanged ParentRaiseNavigationChangedCommand;

        public SparePartResponseWrapperViewModel(PartSearchResponse entity, ComponentDetailViewModel component, INavigationContext context)
            : base(entity, context)
        {
            _componentDetails = component;
        }
        public ComponentDetailViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }
        public string DragTitle
        {
            get { return Entity.PartName; }
        }
        public bool Selected
        {
            get { return _selected; }
            set
            {
                // Set returns false when the new value equals the old one, so assigning the same
                // value again does not notify the parent.
                if (Set(() => Selected, ref _selected, value))
                {
                    if (ParentRaiseNavigationChangedCommand != null)
                    {
                        ParentRaiseNavigationChangedCommand();
                    }
                }
            }
        }
        public int QuantityRequired
        {
            get { return _quantityRequired; }
            set
            {
                if (Set(() => QuantityRequired, ref _quantityRequired, value))
                {
                    // The quantity rule is removed and registered again on each change. It
                    // therefore only exists after QuantityRequired has been set to a new value at
                    // least once.
                    RemoveValidationRule();
                    AddValidationRules();
                    if (ParentRaiseNavigationChangedCommand != null)
                    {
                        ParentRaiseNavigationChangedCommand();
                    }
                }
            }
        }

        public PartDetailViewModel PartDetail
        {
            get { return _partDetail; }
            set { Set(() => PartDetail, ref _partDetail, value); }
        }

        public RelayCommand<string> GetVesselPartDetailCommand
        {
            // The command is created on first access and reused afterwards. Cleanup nulls the
            // field, so a later access would build a fresh one.
            get { return _getVesselPartDetailCommand ?? (_getVesselPartDetailCommand = new RelayCommand<string>(GetVesselPartDetail)); }
        }

        private void GetVesselPartDetail(string vesselPartId)
        {
            // The task is started and not awaited, so the command returns at once while the detail
            // loads.
            var task = GetVesselPartDetailAsync(vesselPartId);
        }

        private async Task GetVesselPartDetailAsync(string vesselPartId)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            PartDetail partdetails = null;
            try
            {
                partdetails = await VMService.DataService.PurchasingDataserviceAPI.GetVesselPartDetail(new GetVesselPartDetailRequest()
                {
                    VesselPartId = vesselPartId
                }, cancelToken);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // PartDetail is replaced after the busy counter is decremented. It is set even when
            // the request was cancelled and partdetails is still null.
            PartDetail = new PartDetailViewModel(partdetails, NavigationContext);
        }

        private void AddValidationRules()
        {
            string key = "Quantity Required";
            if (!ValidationRules.ContainsKey(key))
            {
                ValidationRules.Add(key, () =>
                {
                    // Only zero is rejected: for example, 0 returns the message, while 3 returns
                    // string.Empty.
                    if (QuantityRequired == 0)
                    {
                        return "Required quantity should be greater than 0.";
                    }
                    return string.Empty;
                });
            }
        }
        private void RemoveValidationRule()
        {
            string key = "Quantity Required";
            if (ValidationRules.ContainsKey(key))
            {
                ValidationRules.Remove(key);
            }
        }

        public override void Cleanup()
        {
            // Child view models are cleaned up before their references are dropped. The parent
            // delegate is cleared so this row no longer calls back into its parent.
            if (PartDetail != null)
            {
                PartDetail.Cleanup();
                PartDetail = null;
            }
            if (_getVesselPartDetailCommand != null)
            {
                _getVesselPartDetailCommand = null;
            }

            if (ComponentDetails != null)
            {
                ComponentDetails.Cleanup();
                ComponentDetails = null;
            }
            if (ParentRaiseNavigationChangedCommand != null)
            {
                ParentRaiseNavigationChangedCommand = null;
            }
            base.Cleanup();
        }
    }
}
