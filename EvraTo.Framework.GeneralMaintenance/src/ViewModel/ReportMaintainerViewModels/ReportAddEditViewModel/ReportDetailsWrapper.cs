/*
 * Keeps the report's name, description, stored procedure, file name and type as change-notifying
 * properties for a wizard. Choosing a report type recomputes IsReporFileRequired from the new
 * type. AddValidation registers required-field rules only for step 1, and RemoveValidation drops
 * every rule. The wrapped entity type is an empty class, so all report state lives in this
 * wrapper's own fields.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Icons;

namespace EvraTo.Framework.GeneralMaintenance.ViewModel.ReportMaintainerViewModels.ReportAddEditViewModel
{
    /// <summary>
    /// Wrapper for Report.
    /// </summary>
    public class ReportDetailsWrapper : BaseEntityWrapper<ReportDetailsDummy>, IWizardSharedData
    {
        /// <summary>
        /// The raiseCommandChanges argument is not used.
        /// </summary>
        public ReportDetailsWrapper(ReportDetailsDummy entity, INavigationContext navigation, bool isNew, Action raiseCommandChanges) : base(entity, navigation, isNew, true)
        {
        }

        /// <summary>
        /// Passes no entity, context or flags to the base, unlike the constructor above.
        /// </summary>
        public ReportDetailsWrapper()
        {

        }

        #region Properties
        private string _reportName;
        public string ReportName
        {
            get { return _reportName; }
            set
            {
                // The result of Set is ignored here, so unlike SelectedReportType this setter does
                // no follow-up work after a change.
                Set(() => ReportName, ref _reportName, value);
            }
        }
        private string _reportDescription;
        public string ReportDescription
        {
            get { return _reportDescription; }
            set
            {
                Set(() => ReportDescription, ref _reportDescription, value);
            }
        }

        private string _storedProcedureName;
        public string StoredProcedureName
        {
            get { return _storedProcedureName; }
            set
            {
                Set(() => StoredProcedureName, ref _storedProcedureName, value);
            }
        }

        /// <summary>
        /// This field is public, unlike the other backing fields. Writing it directly skips Set, so
        /// anything bound to ReportFileName is not notified.
        /// </summary>
        public string _reportFileName;
        public string ReportFileName
        {
            get { return _reportFileName; }
            set
            {
                Set(() => ReportFileName, ref _reportFileName, value);
            }
        }

        /// <summary>
        /// Kept in step with SelectedReportType's setter, but it can also be set directly.
        /// </summary>
        private bool _isReporFileRequired;
        public bool IsReporFileRequired
        {
            get { return _isReporFileRequired; }
            set { Set(() => IsReporFileRequired, ref _isReporFileRequired, value); }
        }

        private Lookup _selectedReportType;
        public Lookup SelectedReportType
        {
            get { return _selectedReportType; }
            set
            {
                // Set returns true only on a real change, so assigning the same type again does
                // not recompute the flag. For example, picking "VSHP00000001" sets it true, and
                // then picking null sets it false.
                if (Set(() => SelectedReportType, ref _selectedReportType, value))
                {
                    // Only the two listed report types need a report file; any other type, or
                    // none, turns the flag off.
                    IsReporFileRequired = _selectedReportType != null && (_selectedReportType.Identifier == "VSHP00000001" || _selectedReportType.Identifier == "VSHP00000002");
                }
            }
        }
        #endregion Properties

        #region Interface Implementations

        /// <summary>
        /// Rules are added only for step 1; any other step index adds nothing.
        /// </summary>
        public void AddValidation(int stepIndex)
        {
            if (stepIndex == 1)
            {
                // An empty string counts as no error, as against null in AddReportGroupViewModel.
                AddPropertyValidation(() => ReportName, () => string.IsNullOrWhiteSpace(ReportName) ? "Report name cannot be blank." : string.Empty);
                AddPropertyValidation(() => ReportDescription, () => string.IsNullOrWhiteSpace(ReportDescription) ? "Report description cannot be blank." : string.Empty);
                AddPropertyValidation(() => StoredProcedureName, () => string.IsNullOrWhiteSpace(StoredProcedureName) ? "Stored pocedure name cannot be blank." : string.Empty);
                // Required at step 1 whatever IsReporFileRequired says.
                AddPropertyValidation(() => ReportFileName, () => string.IsNullOrWhiteSpace(ReportFileName) ? "Report file name cannot be blank." : string.Empty);
                // Only null fails this rule; a Lookup with any Identifier passes.
                AddPropertyValidation(() => SelectedReportType, () => SelectedReportType == null ? "Report type is mandatory." : string.Empty);
            }
        }

        /// <summary>
        /// Clears all rules, whatever the step index.
        /// </summary>
        public void RemoveValidation(int stepIndex)
        {
            // Since rules for all steps are dropped, calling this after AddValidation(1) leaves no
            // rules until AddValidation(1) runs again.
            ResetValidation();
        }
        #endregion Interface Implementations
    }

    /// <summary>
    /// Empty entity type for BaseEntityWrapper; the report fields are kept on ReportDetailsWrapper
    /// itself.
    /// </summary>
    public class ReportDetailsDummy { }
}
