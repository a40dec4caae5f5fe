/*
 * Turns each navigation request of the HazOcs area into one call of the inherited NavigateToView,
 * passing the module name "HazOcs", a view name written as a literal and, where given, a
 * navigation context and a parameter. Most methods hand on a HazOcsParameter as they got it.
 * CreateReport, NavigateAddIllnessDialog and NavigateAddSafeConditionDialog instead build a new
 * dictionary of named values, and NavigateToShowReopenComment takes any object. The class has no
 * fields of its own; the module service is passed to the base constructor.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.HazOcs
{
    /// <summary>
    /// The navigation of the HazOcs area: each method opens the registered view its name stands for.
    /// </summary>
    public class HazOcsNavigation : BaseModuleNavigation, IHazOcsNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public HazOcsNavigation(IModuleService moduleService)
            : base("HazOcs", moduleService)
        {
        }

        /// <inheritdoc />
        public string ModuleName
        {
            // The same literal goes to the base constructor and to every NavigateToView call in
            // this class, so a new module name must be changed in all of them together.
            get { return "HazOcs"; }
        }

        /// <inheritdoc />
        public string StartDetailView
        {
            // Returns the same view name that NavigateDetail opens; code that reads this property
            // and code that calls NavigateDetail reach the same view only while both literals
            // match.
            get { return "StartDetailView"; }
        }

        /// <inheritdoc />
        public void CreateReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId)
        {
            // The dictionary has one entry, "VesselId", and a null vesselId is stored as a null
            // value, not left out. The default comparer is case-sensitive, so the opened view must
            // read the key spelled exactly this way.
            NavigateToView("HazOcs", "CreateReportView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId } });
        }

        /// <inheritdoc />
        public void NavigateAddAccidentReportDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            // Hands on the caller's HazOcsParameter as it was given, unlike CreateReport, which
            // builds its own dictionary; a null parameter reaches NavigateToView as null.
            NavigateToView("HazOcs", "AddAccidentView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddHazOccDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            // Same shape as the other dialog methods that take a HazOcsParameter; only the view
            // name literal differs.
            NavigateToView("HazOcs", "AddHazOccView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddIllnessDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId, string vesselId)
        {
            // Builds two entries, "ParentId" and "VesselId". Because parentId is typed object, an
            // id of any type, boxed if needed, or null goes in as given.
            NavigateToView("HazOcs", "AddIllnessView", navigationContext, new Dictionary<string, object> { { "ParentId", parentId }, { "VesselId", vesselId } });
        }

        /// <inheritdoc />
        public void NavigateAddIncidentReportDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            // The view name matches the method name with "Navigate" and "Dialog" removed and
            // "Report" dropped, so a search for the method name alone will not find the view.
            NavigateToView("HazOcs", "AddIncidentView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddNearMissDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            // Hands on the parameter together with the context, like the other add dialogs above.
            NavigateToView("HazOcs", "AddNearMissView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddSafeActDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            // The view name here pairs with AddUnsafeActView below; the two open different
            // registered views.
            NavigateToView("HazOcs", "AddSafeActView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddSafeConditionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId, string vesselId)
        {
            // Uses the same two keys as NavigateAddIllnessDialog and only the view name differs,
            // so renaming a key means changing both methods.
            NavigateToView("HazOcs", "AddSafeConditionView", navigationContext, new Dictionary<string, object> { { "ParentId", parentId }, { "VesselId", vesselId } });
        }

        /// <inheritdoc />
        public void NavigateAddUnsafeActDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            // Forwards the HazOcsParameter with the context to the unsafe act view.
            NavigateToView("HazOcs", "AddUnsafeActView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddUnsafeConditionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            // This dialog takes a HazOcsParameter, while NavigateAddSafeConditionDialog builds a
            // dictionary from parentId and vesselId, so the two views get their input in different
            // forms.
            NavigateToView("HazOcs", "AddUnsafeConditionView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            // The view name begins with "Hz" and does not follow the method name, so the
            // registered name has to be checked here and not inferred from NavigateAnalysis.
            NavigateToView("HazOcs", "HzMainAnalysisView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCloseAction(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            // Opens CloseHazoccActionView, which is a different view from the CloseReportView
            // opened by NavigateToCloseReport.
            NavigateToView("HazOcs", "CloseHazoccActionView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCopyToChildView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            // Hands on the parameter with the context, as the other dialog methods do.
            NavigateToView("HazOcs", "CopyToChildView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateDetail(EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            // No navigation context is given, so this uses the NavigateToView overload that takes
            // only a view name and a parameter; the view name matches StartDetailView.
            NavigateToView("HazOcs", "StartDetailView", parameter);
        }

        /// <inheritdoc />
        public void NavigateLandingPage()
        {
            // The literal has the same value as Constants.HazOccLandingPageView but does not refer
            // to it, so changing the constant does not change this call. No context and no
            // parameter are passed.
            NavigateToView("HazOcs", "HazOccLandingPageView");
        }

        /// <inheritdoc />
        public void NavigateManagerCommentsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            // The registered name ManagerCommentsCompleteReportView is longer than the method
            // name, so a rename must keep both in step.
            NavigateToView("HazOcs", "ManagerCommentsCompleteReportView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateReopenReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            // Opens ReOpenReportView; note the capital O in the view name.
            NavigateToView("HazOcs", "ReOpenReportView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditHazoccActionView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            // Opens AddEditHazoccActionView with the context and parameter.
            NavigateToView("HazOcs", "AddEditHazoccActionView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCloseReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            // Opens CloseReportView, not the action view opened by NavigateCloseAction.
            NavigateToView("HazOcs", "CloseReportView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToNotificationEdit(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            // Opens NotificationEditView with the context and parameter.
            NavigateToView("HazOcs", "NotificationEditView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToShowReopenComment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Unlike the methods around it, this one takes its parameter as object, so any value,
            // null included, is handed on without being wrapped in a HazOcsParameter.
            NavigateToView("HazOcs", "ShowReportReopenCommentView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToStatementDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            // Opens StatementDetailsDialogView; the word "Dialog" is part of the registered name
            // here.
            NavigateToView("HazOcs", "StatementDetailsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToWitnessDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            // The method says WitnessDetails but the view is WitnessDetailEditView, singular and
            // with "Edit".
            NavigateToView("HazOcs", "WitnessDetailEditView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateVesselStartExisting(EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            // Like NavigateDetail, this passes no navigation context. It opens HazOcsStartView, a
            // different view from StartDetailView.
            NavigateToView("HazOcs", "HazOcsStartView", parameter);
        }

        /// <inheritdoc />
        public void NavigateViewDescriptionAndCommentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            // Opens ViewDescriptionAndCommentView with the context and parameter.
            NavigateToView("HazOcs", "ViewDescriptionAndCommentView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateViewPendingActionsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            // Opens ViewPendingActionsView with the context and parameter.
            NavigateToView("HazOcs", "ViewPendingActionsView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateViewRelatedEventsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            // Like the other methods that hand on a HazOcsParameter with a context, this differs
            // from them only in its view name literal.
            NavigateToView("HazOcs", "ViewRelatedEventsView", navigationContext, parameter);
        }
    }
}
