/*
 * Shows a support remarks string that is passed in as the navigation parameter.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Replication;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.ManageSupportIssues
{
    public class SupportIssueSupportRemarksViewModel : BaseNavigationViewModel
    {
        #region Properties

        private string _supportRemarks;
        public string SupportRemarks
        {
            get { return _supportRemarks; }
            set { Set(() => SupportRemarks, ref _supportRemarks, value); }
        }
        #endregion

        #region Constructor

        public SupportIssueSupportRemarksViewModel() : base
        (
            "Support Remarks",
            "Support Remarks",
            null
        )
        { }

        #endregion

        #region Overrides

        protected override void Refresh(object parameter)
        {
            // A null parameter keeps the earlier remarks. A non-string parameter sets the remarks
            // to null through "as".
            if (parameter != null)
            {
                SupportRemarks = parameter as string;
            }
        }
        #endregion
    }
}
