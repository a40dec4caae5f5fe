/*
 * Wraps a single report entity as a leaf node of the report tree. Its label is the report name, it
 * always answers true to IsReport, and a double-click runs the report. The constructor stores the
 * report path, the my-report flag and a list-refresh callback. Cleanup releases those references
 * before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Reports
{
    public partial class ReportViewModel : BaseEntityWrapper<Contracts.DtoClasses.ReportGroupLightTypes.Report>, IReportNode
    {

        #region private fields
        #endregion

        #region IReportNode

        public string Label
        {
            get { return Entity.ReportName; }
        }

        /// <summary>
        /// Constant true for every instance of this class, whatever the wrapped entity holds.
        /// </summary>
        public bool IsReport
        {
            get { return true; }
        }

        #endregion
        public string ReportPath
        {
            get { return _reportPath; }
        }

        #region constructors
        public ReportViewModel(Contracts.DtoClasses.ReportGroupLightTypes.Report entity, INavigationContext context, string reportPath, bool isMyReport, Action RefreshList)
            : base(entity, context, false, true)
        {
            _reportPath = reportPath;
            _isMyReport = isMyReport;
            // The callback is stored as given, and Cleanup sets it to null.
            RefreshReportList = RefreshList;
        }
        #endregion

        #region IMovementTreeResult
        public void DoubleClick()
        {
            RunReport();
        }

        #endregion
        #region private methods

        /// <summary>
        /// Clears the icon, the refresh callback and the context menu before base cleanup, so this
        /// view model stops holding them once it is released.
        /// </summary>
        public override void Cleanup()
        {
            _icon = null;
            RefreshReportList = null;
            _contextMenu = null;
            base.Cleanup();
        }

        #endregion

    }
}
