/*
 * Holds an arbitrary report payload for a dialog, raising change notification through Set when it
 * is replaced, and on Cleanup drops the reference before the base dialog cleanup runs.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Reports
{
    public class ReportViewModel : BaseDialogViewModel
    {

        #region Properties
        public object ReportData
        {
            get => _reportData;
            set => Set(() => ReportData, ref _reportData, value);
        }
        #endregion

        #region Variables
        private object _reportData;
        #endregion

        #region Methods
        public override void Cleanup()
        {
            if(ReportData != null)
                ReportData = null;

            base.Cleanup();
        }
        #endregion
    }
}
