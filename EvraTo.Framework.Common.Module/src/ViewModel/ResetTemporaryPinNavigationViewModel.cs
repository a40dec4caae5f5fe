/*
 * Shows the outcome of a temporary PIN reset for a crew member and lets the user copy it.
 * RefreshAsync takes the ResetTempPinResponseViewModel passed in as DisplayData. If that data has
 * no rank, it looks the rank up from the onboard crew API by CrewId. The copy command joins the
 * non-blank fields into labelled lines, puts them on the clipboard and shows a confirmation.
 */
#region Using

using GalaSoft.MvvmLight.Command;
using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.OnboardCrewing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

#endregion Using

namespace EvraTo.Framework.Common.Module.ViewModel
{
    public class ResetTemporaryPinNavigationViewModel : BaseNavigationViewModel
    {
        #region Private Variable
        private ResetTempPinResponseViewModel _displayData;
        private RelayCommand _copyCommand;
        #endregion Private Variable

        #region Properties
        /// <summary>
        /// Gets and sets DisplayData
        /// </summary>
        public ResetTempPinResponseViewModel DisplayData
        {
            get
            {
                return _displayData;
            }
            set
            {
                Set(() => DisplayData, ref _displayData, value);
            }
        }

        /// <summary>
        /// Gets CopyCommand
        /// </summary>
        public RelayCommand CopyCommand
        {
            get
            {
                return _copyCommand ?? (_copyCommand = new RelayCommand(CopyTempPinDetail));
            }
        }
        #endregion Properties

        #region Refresh Methods
        /// <summary>
        /// Refresh UI Method
        /// </summary>
        /// <param name="parameter">Extract Parameters</param>
        /// <returns>return awaited task</returns>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);

            // The lookup runs only when the rank is missing, so data that already carries a rank
            // needs no service call.
            if (DisplayData != null && string.IsNullOrWhiteSpace(DisplayData.CrewRank))
            {
                await GetCrewRank();
            }
        }
        #endregion Refresh

        #region Methods
        /// <summary>
        /// Extract Param Method
        /// </summary>
        /// <param name="parameter">Parameters to extract</param>
        private void ExtractParameters(object parameter)
        {
            // Any other parameter type leaves the current DisplayData unchanged.
            if (parameter is ResetTempPinResponseViewModel)
            {
                var param = parameter as ResetTempPinResponseViewModel;
                if (param != null)
                {
                    DisplayData = param;
                }
            }
        }

        /// <summary>
        /// Get Crew Rank Method
        /// </summary>
        /// <returns>return awaited task</returns>
        private async Task GetCrewRank()
        {
            AddIsBusy();

            // The previous token is released before a new one is taken, so each lookup runs under
            // its own token.
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            OnboardCrewPersonalDetails response = null;
            try
            {
                // Without a CrewId no request is made, response stays null and the rank is left as
                // it was.
                if (_displayData != null && !string.IsNullOrWhiteSpace(_displayData.CrewId))
                {
                    response = await VMService.DataService.CrewOnboardAPI.GetOnboardCrewPersonalDetails(DisplayData.CrewId, token);
                }
            }
            catch (OperationCanceledException)
            {
                // A cancelled lookup leaves the rank untouched. The finally block still clears the
                // busy state.
                return;
            }
            finally
            {
                RemoveIsBusy();
            }

            // Only a non-blank rank from the service overwrites CrewRank.
            if (_displayData != null && response != null && !string.IsNullOrWhiteSpace(response.Rank))
            {
                DisplayData.CrewRank = response.Rank;
            }
        }

        /// <summary>
        /// Copy To Clipboard Method
        /// </summary>
        private void CopyTempPinDetail()
        {
            // Each field is added only if it is non-blank. The first field carries no leading
            // newline, and every later field starts with one. For example, name "X", blank rank
            // and the rest blank except pin "12" give "Crew Name X", a newline, then "Temp Pin
            // 12".
            StringBuilder builder = new StringBuilder();

            if (DisplayData != null)
            {
                if (!string.IsNullOrWhiteSpace(DisplayData.CrewName))
                {
                    builder.Append("Crew Name " + DisplayData.CrewName);
                }
                if (!string.IsNullOrWhiteSpace(DisplayData.CrewRank))
                {
                    builder.Append(Environment.NewLine + "Rank " + DisplayData.CrewRank);
                }
                if (!string.IsNullOrWhiteSpace(DisplayData.DepartmentName))
                {
                    builder.Append(Environment.NewLine + "Department " + DisplayData.DepartmentName);
                }
                if (!string.IsNullOrWhiteSpace(DisplayData.PcnNumber))
                {
                    builder.Append(Environment.NewLine + "PCN " + DisplayData.PcnNumber);
                }
                if (!string.IsNullOrWhiteSpace(DisplayData.UserPinId))
                {
                    builder.Append(Environment.NewLine + "Unique ID " + DisplayData.UserPinId);
                }
                if (!string.IsNullOrWhiteSpace(DisplayData.TempPin))
                {
                    builder.Append(Environment.NewLine + "Temp Pin " + DisplayData.TempPin);
                }
            }
            // When DisplayData is null or every field is blank, the text is empty, so the
            // clipboard is not touched and no alert is shown.
            if (!string.IsNullOrWhiteSpace(builder.ToString()))
            {
                Clipboard.SetDataObject(builder.ToString());
                VMService.DialogService.AlertOnUI(MessageType.Information, "Details copied to clipboard.");
            }
        }
        #endregion Methods

        #region Cleanup
        /// <summary>
        /// Method to perform cleanup
        /// </summary>
        public override void Cleanup()
        {
            _copyCommand = null;

            if (_displayData != null)
            {
                // The object passed in through RefreshAsync is cleaned up here as well, so the
                // caller should not rely on it after this view is cleaned up.
                _displayData.Cleanup();
                _displayData = null;
            }
            base.Cleanup();
        }
        #endregion Cleanup
    }
}
