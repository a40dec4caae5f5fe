/*
 * Backs a callout that shows port call header details for a _vesselId and _posId pair. The open
 * command is enabled only when both values are non-blank. It fetches details only while none are
 * loaded, so later opens reuse the first result. The fetch replaces the cancellation token and
 * sets a busy flag around the port planning service call. It then wraps the result in a details
 * view model, or uses an empty one when nothing came back; that view model's button callback
 * closes the callout.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public partial class CommonPortCallHeaderCallout : BaseViewModel
    {
        #region Fields
        /// <summary>
        /// Changing these through the setters does not reload details that are already loaded.
        /// </summary>
        private string _vesselId;
        private string _posId;
        private PortCallHeaderDetailsViewModel _headerDetails;
        private bool _isOpen;
        private RelayCommand _openCalloutCommand;
        #endregion
        #region Properties

        public PortCallHeaderDetailsViewModel HeaderDetails
        {
            get { return _headerDetails; }
            set { Set(() => HeaderDetails, ref _headerDetails, value); }
        }

        public bool IsOpen
        {
            get { return _isOpen; }
            set { Set(() => IsOpen, ref _isOpen, value); }
        }

        public RelayCommand OpenCalloutCommand => _openCalloutCommand ?? (_openCalloutCommand = new RelayCommand(Open, CanOpen));

        #endregion

        #region Constructors
        public CommonPortCallHeaderCallout(INavigationContext context, string vesselId, string posId) : base(context)
        {
            _vesselId = vesselId;
            _posId = posId;
        }
        #endregion
        #region Private Methods
        private bool CanOpen()
        {
            return !string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_posId);
        }

        private void Open()
        {
            // Once HeaderDetails is set, including to an empty view model, Open does nothing.
            if (_headerDetails == null)
            {
                // The task is not awaited, so Open returns as soon as the fetch starts.
                var task = OpenAsync();
            }
        }

        private async Task OpenAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            PortCallHeaderDetails result = null;
            var request = GetRequest();
            try
            {
                if (request != null)
                {
                    result = await VMService.DataService.PortPlanningService.GetPortCallHeaderDetails(request, token);
                }
            }
            catch (OperationCanceledException)
            {
                //Supress
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled, skipped or empty fetch still sets a blank HeaderDetails, so the next
            // Open does not retry.
            if (result != null)
                HeaderDetails = new PortCallHeaderDetailsViewModel(result, NavigationContext, false) { OnButtonClicked = CloseCallout };
            else
                HeaderDetails = new PortCallHeaderDetailsViewModel(NavigationContext, false) { OnButtonClicked = CloseCallout };

        }

        private PortCallHeaderRequest GetRequest()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_posId))
            {
                return new PortCallHeaderRequest
                {
                    PosId = _posId,
                    VesselId = _vesselId
                };
            }

            return null;
        }

        /// <summary>
        /// Given to the details view model as OnButtonClicked; it writes IsOpen only when the
        /// callout is open.
        /// </summary>
        private void CloseCallout()
        {
            if (_isOpen)
            {
                IsOpen = false;
            }
        }
        #endregion

        #region Events
        public override void Cleanup()
        {
            _openCalloutCommand = null;

            if (_headerDetails != null)
            {
                _headerDetails.Cleanup();
                _headerDetails = null;
            }

            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Setters raise change notification on every assignment, even when the value is unchanged.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public string PosId
        {
            get { return _posId; }
            set
            {
                _posId = value;
                RaisePropertyChanged(() => PosId);
            }
        }
    }
}
