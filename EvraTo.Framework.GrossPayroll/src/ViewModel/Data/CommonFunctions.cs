using System;
using System.Net.Sockets;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.Messages;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Messages.Back;
using EvraTo.Framework.Resource.Messages.Back.GrossPayroll;
using EvraTo.Framework.GrossPayroll.ViewModel.Controls;
using EvraTo.DataServices.ShipSure.DAL;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase.GrossPayroll;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    /// <summary>
    /// Type            : Class
    /// Purpose         : Provides the common functions across various modules.
    /// </summary>
    public sealed class CommonFunctions : BaseViewModel
    {
        #region [Singleton Pattern]
        /// <summary>
        /// The current instance of the Common Function.
        /// </summary>
        private static CommonFunctions _currrentInstance = null;

        /// <summary>
        /// The current instance of the Common Function.
        /// </summary>
        public static CommonFunctions CurrrentInstance
        {
            // Lazy creation with no locking, so concurrent first access could build two instances.
            get
            {
                if (_currrentInstance == null)
                {
                    _currrentInstance = new CommonFunctions();
                }

                return _currrentInstance;
            }
        }
        #endregion

        #region [Public Functions]

        /// <summary>
        /// Checks for the permission for the current user from the security Service.
        /// </summary>
        /// <param name="key">Security Key</param>
        /// <returns>Returns if the user has the privilage to do the action based on the security key passed or not.</returns>
        public static bool GetSecurityAccessPermission(string key)
        {
            // The instance is cleaned up and discarded right after each call, so every check
            // builds a new instance.
            bool canDo = CurrrentInstance.GetSecurityKey(key);

            CleanupCurrentInstance();
            
            return canDo;
        }

        /// <summary>
        /// Gets the permission for the selected user for the passed key from the security service.
        /// </summary>
        /// <param name="key">Security Key</param>
        /// <returns>TRUE or FALSE if the user has the privilage to do the action based on the security key passed.</returns>
        public bool GetSecurityKey(string key)
        {
            // Permission is always looked up under the "GrossPayroll" module, whatever screen
            // asks.
            return VMService.ModuleService.GetSecurityKey("GrossPayroll", key).Permission;
        }

        /// <summary>
        /// Initiates the Report generation request where an alert is displayed to the user for the reduest initiated.
        /// </summary>
        /// <param name="reportRequestId">The report request id.</param>
        /// <param name="isBatchRequest">Specifies whether the request is a single report request or a batch request.</param>
        public static void InitiateReportRequestAlert(string reportRequestId, bool isBatchRequest = false)
        {
            // Same create, use and discard pattern as the permission check.
            CurrrentInstance.ReportRequestAlert(reportRequestId, isBatchRequest);
            CleanupCurrentInstance();
        }
        #endregion

        #region [Private Function]
        /// <summary>
        /// Displays the alert as per the request initiated or not.
        /// </summary>
        /// <param name="reportRequestId">The report request id.</param>
        /// <param name="isBatchRequest">Specifies whether the request is a single report request or a batch request.</param>
        private void ReportRequestAlert(string reportRequestId, bool isBatchRequest)
        {
            // A blank request id is treated as a failed request and shown as an error.
            if (string.IsNullOrWhiteSpace(reportRequestId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "The request could not be completed. Please try again.");
            }
            else
            {
                // A batch request has only been queued, while a single request is reported as
                // already generated.
                if (isBatchRequest)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "A request for generating report has been initiated.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Report generated successfully.");
                }
            }
        }

        /// <summary>
        /// Cleanups the current instance of the current common function and sets it to null.
        /// </summary>
        private static void CleanupCurrentInstance()
        {
            if (_currrentInstance != null)
            {
                _currrentInstance.Cleanup();
                // Clearing the field makes the next call to CurrrentInstance build a new instance.
                _currrentInstance = null;
            }
        }
        #endregion
    }
}
