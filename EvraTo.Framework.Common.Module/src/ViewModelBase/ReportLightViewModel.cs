/*
 * Wraps a ReportLight entity as an editable view model. Each report property reads through to the
 * entity and marks the wrapper dirty when a set really changes the stored value. The
 * three-argument constructor turns each ReportParameter into an input view model chosen by its
 * ControlName. It wires lookups so that a selection fills the parameter's ValueToSet, raises the
 * command-change callback and forwards the selected object's properties to any parameter that
 * depends on it. RunReport copies the chosen export type's file name onto the entity and marks the
 * model busy. It then either exports directly with a progress indicator for a vessel view, or
 * queues a request with the shared API and broadcasts the request id through the default
 * messenger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

using Telerik.Windows.Controls;

using EvraTo.Contracts.Custom.Reporting;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase.Reports.Data;
using EvraTo.Framework.Common.Module.ViewModelBase.Reports.Input;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.ViewModel;

using Newtonsoft.Json;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Services;
using ReportParameter = EvraTo.Contracts.DtoClasses.ReportLightTypes.ReportParameter;



namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ReportLightViewModel : BaseEntityWrapper<ReportLight>
    {
        #region Constructor

        /// <summary>
        /// Invoked by the input view models and the lookup callbacks whenever a parameter value
        /// changes. Inputs receive the delegate value held at the moment they are built. The lookup
        /// lambdas below read this field when they run, so handlers added later reach only the
        /// lambdas.
        /// </summary>
        public System.Action RaiseCommandChange;
        /// <summary>
        /// Chains to the two-argument constructor first, so the base wrapper already holds Entity
        /// before the callback is attached and the parameters are built.
        /// </summary>
        public ReportLightViewModel(ReportLight entity, INavigationContext context, System.Action raiseCommandChange)
            : this(entity, context)
        {
            // Must run before OnCustomInitialised, because GetParameterViewModel hands the current
            // value of RaiseCommandChange to each input. Swapping these two lines would give every
            // input a null callback.
            this.RaiseCommandChange += raiseCommandChange;
            OnCustomInitialised();
        }

        /// <summary>
        /// Builds Parameters once from the entity's ReportParameters, keeping their order. With no
        /// entity or a null list, Parameters stays null, which SetDependentProperty tolerates.
        /// </summary>
        void OnCustomInitialised()
        {

            if (Entity != null)
            {
                // Parameter Collection

                if (Entity.ReportParameters != null)
                {
                    // Select runs GetParameterViewModel once per parameter. For example, three
                    // parameters with ControlName DatePicker, TextBox and VesselSearch become a
                    // ReportDate, a ReportText and a ReportLookup, in that order.
                    Parameters = new SpecialisedObservableCollection<ReportInput>(Entity.ReportParameters.Select(GetParameterViewModel));
                }
            }
        }

        #endregion


        #region Report Properties

        /// <summary>
        /// Every report property below follows one rule. With no entity, the getter returns the
        /// type's default and the setter does nothing. Otherwise the entity is updated and the
        /// wrapper marked dirty only when the value differs, while PropertyChanged is raised on
        /// every set, changed or not.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Common.ReportExportTypes ReportFormat
        {
            get
            {
                return (Entity != null) ? Entity.ReportFormat : default;
            }
            set
            {
                if (Entity != null)
                {
                    // Equals(object, object) compares the boxed values, so setting the same enum
                    // value again leaves the dirty state untouched.
                    if (!Equals(Entity.ReportFormat, value))
                    {
                        Entity.ReportFormat = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReportFormat);
                }
            }
        }

        public bool IsScheduledReport
        {
            get
            {
                return (Entity != null) ? Entity.IsScheduledReport : false;
            }
            set
            {
                if (Entity != null)
                {
                    // Setting true when the entity already holds true changes nothing and adds no
                    // dirty mark, but still notifies bindings.
                    if (!Equals(Entity.IsScheduledReport, value))
                    {
                        Entity.IsScheduledReport = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsScheduledReport);
                }
            }
        }

        public string ScheduledReportId
        {
            get
            {
                return (Entity != null) ? Entity.ScheduledReportId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ScheduledReportId, value))
                    {
                        Entity.ScheduledReportId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ScheduledReportId);
                }
            }
        }

        public bool ForEmailOnly
        {
            get
            {
                return (Entity != null) ? Entity.ForEmailOnly : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ForEmailOnly, value))
                    {
                        Entity.ForEmailOnly = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ForEmailOnly);
                }
            }
        }

        public bool SendIndividualEmails
        {
            get
            {
                return (Entity != null) ? Entity.SendIndividualEmails : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SendIndividualEmails, value))
                    {
                        Entity.SendIndividualEmails = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SendIndividualEmails);
                }
            }
        }

        public string EmailSubject
        {
            get
            {
                return (Entity != null) ? Entity.EmailSubject : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Strings compare by value and null differs from empty, so replacing a null
                    // subject with an empty string counts as a change and marks the wrapper dirty.
                    if (!Equals(Entity.EmailSubject, value))
                    {
                        Entity.EmailSubject = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EmailSubject);
                }
            }
        }

        public string EmailBody
        {
            get
            {
                return (Entity != null) ? Entity.EmailBody : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EmailBody, value))
                    {
                        Entity.EmailBody = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EmailBody);
                }
            }
        }

        public string Sender
        {
            get
            {
                return (Entity != null) ? Entity.Sender : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Sender, value))
                    {
                        Entity.Sender = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Sender);
                }
            }
        }

        public string Bcc
        {
            get
            {
                return (Entity != null) ? Entity.Bcc : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Bcc, value))
                    {
                        Entity.Bcc = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Bcc);
                }
            }
        }

        public string FriendlyFileName
        {
            get
            {
                return (Entity != null) ? Entity.FriendlyFileName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FriendlyFileName, value))
                    {
                        Entity.FriendlyFileName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FriendlyFileName);
                }
            }
        }

        public string Delimiter
        {
            get
            {
                return (Entity != null) ? Entity.Delimiter : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Delimiter, value))
                    {
                        Entity.Delimiter = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Delimiter);
                }
            }
        }

        public string SeparatorText
        {
            get
            {
                return (Entity != null) ? Entity.SeparatorText : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SeparatorText, value))
                    {
                        Entity.SeparatorText = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SeparatorText);
                }
            }
        }

        public string ExportType
        {
            get
            {
                return (Entity != null) ? Entity.ExportType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExportType, value))
                    {
                        Entity.ExportType = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ExportType);
                }
            }
        }

        public bool Contextual
        {
            get
            {
                return (Entity != null) ? Entity.Contextual : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Contextual, value))
                    {
                        Entity.Contextual = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Contextual);
                }
            }
        }

        public string Description
        {
            get
            {
                return (Entity != null) ? Entity.Description : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Description);
                }
            }
        }

        /// <summary>
        /// With no entity this reads as 0, the default for int.
        /// </summary>
        public int DisplayProfile
        {
            get
            {
                return (Entity != null) ? Entity.DisplayProfile : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DisplayProfile, value))
                    {
                        Entity.DisplayProfile = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DisplayProfile);
                }
            }
        }

        /// <summary>
        /// SetExportFileName writes Entity.Filename directly, bypassing this setter, so that
        /// assignment neither marks the wrapper dirty nor raises PropertyChanged for Filename.
        /// </summary>
        public string Filename
        {
            get
            {
                return (Entity != null) ? Entity.Filename : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Filename, value))
                    {
                        Entity.Filename = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Filename);
                }
            }
        }

        public string FriendlyId
        {
            get
            {
                return (Entity != null) ? Entity.FriendlyId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FriendlyId, value))
                    {
                        Entity.FriendlyId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FriendlyId);
                }
            }
        }

        public string Name
        {
            get
            {
                return (Entity != null) ? Entity.Name : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Name);
                }
            }
        }

        public string ReportGroupId
        {
            get
            {
                return (Entity != null) ? Entity.ReportGroupId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportGroupId, value))
                    {
                        Entity.ReportGroupId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReportGroupId);
                }
            }
        }

        public string RetId
        {
            get
            {
                return (Entity != null) ? Entity.RetId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RetId, value))
                    {
                        Entity.RetId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RetId);
                }
            }
        }

        /// <summary>
        /// GetParameterViewModel hands this id to the multi-select inputs as they are built, so
        /// changing it afterwards does not reach inputs that already exist.
        /// </summary>
        public string RptId
        {
            get
            {
                return (Entity != null) ? Entity.RptId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RptId, value))
                    {
                        Entity.RptId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RptId);
                }
            }
        }

        public string Spname
        {
            get
            {
                return (Entity != null) ? Entity.Spname : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Spname, value))
                    {
                        Entity.Spname = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Spname);
                }
            }
        }

        public string Tags
        {
            get
            {
                return (Entity != null) ? Entity.Tags : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Tags, value))
                    {
                        Entity.Tags = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Tags);
                }
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Set only while a vessel export runs. Bound through the Progress property and detached
        /// again by CleanupProgess.
        /// </summary>
        private ProgressIndicator _progress;

        private SpecialisedObservableCollection<ReportInput> _parameters;
        private bool _isReportTypePDF;
        private bool _isReportTypeExcel;
        private bool _isReportTypeWord;
        /// <summary>
        /// Available export formats. SetExportFileName looks up the selected entry here by
        /// ExportTypeIdentifier.
        /// </summary>
        private List<ReportExportTypeFiles> _exportTypes;
        private ReportExportTypeFiles _selectedExportType;

        #endregion

        #region Private Methods



        /// <summary>
        /// Converts the selected export type's ExportType text into a ReportExportTypes value on
        /// the entity. A null entity or no selection leaves ReportFormat unchanged.
        /// </summary>
        private void OnReportTypeChanged()
        {
            try
            {
                if (Entity != null)
                {
                    if (SelectedExportType != null)
                    {
                        // The helper's result is parsed with Enum.Parse, so it must be a member
                        // name of ReportExportTypes, and a failure in either call lands in the
                        // catch. The entity field is written directly, so no dirty mark or
                        // PropertyChanged follows.
                        Entity.ReportFormat = (ReportExportTypes)Enum.Parse(typeof(EvraTo.DataServices.Shared.Enumerations.Common.ReportExportTypes), EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetEnumItemFromDescription(typeof(EvraTo.DataServices.Shared.Enumerations.Common.ReportExportTypes), SelectedExportType.ExportType));

                    }
                }
            }
            catch (Exception)
            {
                // Any exception is reduced to this alert, and ReportFormat keeps its previous
                // value.
                VMService.DialogService.AlertOnUI(MessageType.Error, "The Selected type is not valid");
            }
        }



        /// <summary>
        /// The file name is copied onto the entity before either path sends it. Busy is added here
        /// but removed in the finally block of whichever generator runs, so it is cleared even when
        /// that generator throws.
        /// </summary>
        public async Task RunReport()
        {
            SetExportFileName(Entity);
            AddIsBusy();
            // Drops any previous cancellation token before a new run. The vessel path then creates
            // a fresh one, while the office path asks for the current one.
            ReleaseCurrentCancelationToken();
            if (IsVesselView)
            {
                await GenerateReportForVessel();
            }
            else
            {
                await GenerateReportForOffice();
            }
        }

        private async Task GenerateReportForOffice()

        {
            // Starts empty, so a cancelled or failed request leaves it empty, which both the
            // finally block and the check below treat as failure.
            string requestId = string.Empty;
            try
            {
                var token = GetCurrentCancellationToken();
                // The returned id identifies the queued report. Cancellation is swallowed here,
                // but other exceptions propagate after the finally block has run.
                requestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(Entity, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs on success, cancellation and error alike, so the busy mark added in
                // RunReport is released on every path.
                RemoveIsBusy();
                // A cancelled request reaches this point with an empty id, so cancellation also
                // shows this error.
                if (string.IsNullOrWhiteSpace(requestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Error occurred while generating report, please try again later.");
                }
            }

            // Success is any non-empty id. The user is told the report is queued, and then the
            // request is broadcast.
            if (!string.IsNullOrEmpty(requestId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Report queued for generation.");

                // Carries only the id and a flag asking for a downloaded-file message. It is
                // wrapped as an Add change tagged with this view's NavigationContext.ID.
                var generateRequest = new CustomQueueRequest();
                generateRequest.RequestId = requestId;
                generateRequest.ShowFileDownloadedMessage = true;

                Messaging.EntityChangedMessage<CustomQueueRequest> message =
                    new Messaging.EntityChangedMessage<CustomQueueRequest>
                        (generateRequest, Messaging.ChangeTypes.Add, this.NavigationContext.ID);

                // Sent on the process-wide default Messenger, so every registered recipient of
                // EntityChangedMessage<CustomQueueRequest> receives it.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(message);
            }
            else
            {
                // Reached when no id came back, after the finally block has already shown its own
                // error alert.
                VMService.DialogService.AlertOnUI(MessageType.Error, "Problem with report generation.");
            }
        }

        /// <summary>
        /// Exports through VesselReportServices with a progress indicator instead of queuing a
        /// server request. Cancellation ends the export silently, without an alert.
        /// </summary>
        private async Task GenerateReportForVessel()
        {
            // A fresh token for each vessel export. Cancelling it ends the export through the
            // swallowed OperationCanceledException.
            var token = CreateCurrentCancelationToken();

            try
            {
                // Creates the indicator only if none exists, and the export reports its progress
                // through it.
                CreateProgess();
                var vesselReportServices = new VesselReportServices();
                await vesselReportServices.ExportVesselReport(Entity, Progress, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Releases busy and detaches the indicator. If ProgressComplete already fired,
                // CleanupProgess finds Progress null and does nothing.
                RemoveIsBusy();
                CleanupProgess();
            }
        }


        /// <summary>
        /// Looks up the ExportTypes entry whose ExportTypeIdentifier matches SelectedExportType.
        /// When that entry's FileName is not blank, it becomes the report's Filename; a blank
        /// FileName leaves the existing Filename in place. ExportTypes and SelectedExportType are
        /// read without null checks, so both must be set before RunReport.
        /// </summary>
        private void SetExportFileName(ReportLight report)
        {
            if (!string.IsNullOrWhiteSpace(ExportTypes.FirstOrDefault(x => x.ExportTypeIdentifier == SelectedExportType.ExportTypeIdentifier).FileName))
            {
                report.Filename = ExportTypes.FirstOrDefault(x => x.ExportTypeIdentifier == SelectedExportType.ExportTypeIdentifier)
                    .FileName;
            }
        }

        /// <summary>
        /// Pushes a chosen vessel name into the parameter whose RrtId equals the fixed id below, if
        /// the report has one. Reports without such a parameter are unaffected.
        /// </summary>
        private void SetVesselNameParameter(string vesselName)
        {
            var parameter = Parameters.FirstOrDefault(x => x.Entity.RrtId == "MRPT00000364");
            if (parameter != null)
            {
                parameter.SetValues(vesselName);
            }
        }

        /// <summary>
        /// Passed to the fleet tree as its extra callback. A ReportText target has its visible Text
        /// set as well as its values, while any other input type only gets SetValues.
        /// </summary>
        private void SetFleetType(string fleetType)
        {
            var parameter = Parameters.FirstOrDefault(x => x.Entity.RrtId == "MRPT00000369");
            if (parameter != null)
            {
                if (parameter is ReportText)
                {
                    ((ReportText)parameter).Text = fleetType;
                }
                parameter.SetValues(fleetType);
            }
        }

        /// <summary>
        /// Chooses the input view model by ControlName, compared ignoring case, so "datepicker" and
        /// "DatePicker" both give a ReportDate in date-picker mode. A name matching no branch falls
        /// back to a plain ReportInput with no dependency callback. Inputs given
        /// SetDependentProperty can update the parameters that depend on them.
        /// </summary>
        private ReportInput GetParameterViewModel(ReportParameter parameter)
        {
            ReportInput inputControl;

            if ("CurrentUser".Equals(parameter.ControlName, StringComparison.OrdinalIgnoreCase))
            {
                // The final flag is the only difference between the CurrentUser and
                // CurrentUserName branches.
                inputControl = new ReportCurrentUser(parameter, NavigationContext, RaiseCommandChange, false);
            }
            else if ("CurrentUserName".Equals(parameter.ControlName, StringComparison.OrdinalIgnoreCase))
            {
                inputControl = new ReportCurrentUser(parameter, NavigationContext, RaiseCommandChange, true);
            }
            else if ("CurrentDate".Equals(parameter.ControlName, StringComparison.OrdinalIgnoreCase))
            {
                inputControl = new ReportCurrentDate(parameter, NavigationContext, RaiseCommandChange);
            }
            else if ("DropDown".Equals(parameter.ControlName, StringComparison.OrdinalIgnoreCase))
            {
                inputControl = new ReportDropDown(parameter, NavigationContext, RaiseCommandChange, SetDependentProperty);
            }
            else if ("DateTimePicker".Equals(parameter.ControlName, StringComparison.OrdinalIgnoreCase))
            {
                inputControl = new ReportDate(parameter, NavigationContext, RaiseCommandChange, SetDependentProperty) { InputMode = InputMode.DateTimePicker };
            }
            else if ("DatePicker".Equals(parameter.ControlName, StringComparison.OrdinalIgnoreCase))
            {
                inputControl = new ReportDate(parameter, NavigationContext, RaiseCommandChange, SetDependentProperty) { InputMode = InputMode.DatePicker };
            }
            else if ("TimePicker".Equals(parameter.ControlName, StringComparison.OrdinalIgnoreCase))
            {
                inputControl = new ReportDate(parameter, NavigationContext, RaiseCommandChange, SetDependentProperty) { InputMode = InputMode.TimePicker };
            }
            else if ("StartMonthAndYearPicker".Equals(parameter.ControlName, StringComparison.OrdinalIgnoreCase))
            {
                // The start and end month pickers differ only in the boolean. Both restrict the
                // calendar to month selection in date-picker mode.
                inputControl = new ReportDate(parameter, NavigationContext, RaiseCommandChange, true, SetDependentProperty) { DateSelectionMode = Telerik.Windows.Controls.Calendar.DateSelectionMode.Month, InputMode = InputMode.DatePicker };
            }
            else if ("EndMonthAndYearPicker".Equals(parameter.ControlName, StringComparison.OrdinalIgnoreCase))
            {
                inputControl = new ReportDate(parameter, NavigationContext, RaiseCommandChange, false, SetDependentProperty) { DateSelectionMode = Telerik.Windows.Controls.Calendar.DateSelectionMode.Month, InputMode = InputMode.DatePicker };
            }
            else if ("Checkbox".Equals(parameter.ControlName, StringComparison.OrdinalIgnoreCase))
            {
                inputControl = new ReportCheck(parameter, NavigationContext, RaiseCommandChange, SetDependentProperty);
            }
            else if ("TextBox".Equals(parameter.ControlName, StringComparison.OrdinalIgnoreCase))
            {
                // TextBox and ReadOnlyTextBox differ only in the read-only flag.
                inputControl = new ReportText(parameter, NavigationContext, RaiseCommandChange, false, SetDependentProperty);
            }
            else if ("ReadOnlyTextBox".Equals(parameter.ControlName, StringComparison.OrdinalIgnoreCase))
            {
                inputControl = new ReportText(parameter, NavigationContext, RaiseCommandChange, true, SetDependentProperty);
            }
            else if ("NumericBox".Equals(parameter.ControlName, StringComparison.OrdinalIgnoreCase))
            {
                inputControl = new ReportNumericUpDown(parameter, NavigationContext, RaiseCommandChange, SetDependentProperty);
            }
            else if ("GeneralParameterValueMultiSelect".Equals(parameter.ControlName, StringComparison.OrdinalIgnoreCase))
            {
                // Receives the report's RptId and no dependency callback. The cast gives the null
                // argument a type, so a single constructor overload is bound.
                inputControl = new ReportGeneralParameterValueMultiSelect(parameter, NavigationContext, RaiseCommandChange, Entity.RptId, (Action<DependentParameterValue>)null);
            }
            else if ("GeneralParameterValueSingleSelect".Equals(parameter.ControlName, StringComparison.OrdinalIgnoreCase))
            {
                inputControl = new ReportGeneralParameterValueSingleSelect(parameter, NavigationContext, RaiseCommandChange, SetDependentProperty);
            }
            else if ("VesselSearch".Equals(parameter.ControlName, StringComparison.OrdinalIgnoreCase))
            {
                // All lookup callbacks share one pattern. The selected item's key becomes
                // ValueToSet as a one-element list, or null when the selection is cleared, and
                // then the command-change callback runs. Dependents are notified only for a
                // non-null selection, so clearing a lookup does not reset them.
                inputControl = new ReportLookup(parameter, NavigationContext, new AllVesselLookupControlViewModel(NavigationContext,
                                                                            (BaseScrollItem<VesselDetails> selectedItem) => {
                    // This variant stores VesselId, while VesselSearchPassingAsName below stores
                    // VesselName instead.
                    parameter.ValueToSet = selectedItem == null ? null : new List<object> { selectedItem.Entity.VesselId };
                    RaiseCommandChange?.Invoke();

                    if (selectedItem != null && selectedItem.Entity != null)
                    {
                        // Also copies the name into the vessel-name parameter, if the report has
                        // one, before dependents are told of the selection.
                        SetVesselNameParameter(selectedItem.Entity.VesselName);
                        SetDependentProperty(CreateDependentParameterValueRequest(parameter, selectedItem != null ? selectedItem.Entity : null));
                    }
                }, false)
                { DisplayMemberPath = "Entity.VesselName" });
            }
            else if ("VesselSearchPassingAsName".Equals(parameter.ControlName, StringComparison.OrdinalIgnoreCase))
            {
                inputControl = new ReportLookup(parameter, NavigationContext, new AllVesselLookupControlViewModel(NavigationContext,
                                                                            (BaseScrollItem<VesselDetails> selectedItem) => {
                    parameter.ValueToSet = selectedItem == null ? null : new List<object> { selectedItem.Entity.VesselName };
                    RaiseCommandChange?.Invoke();

                    if (selectedItem != null && selectedItem.Entity != null)
                    {
                        SetVesselNameParameter(selectedItem.Entity.VesselName);
                        SetDependentProperty(CreateDependentParameterValueRequest(parameter, selectedItem != null ? selectedItem.Entity : null));
                    }
                }, false)
                { DisplayMemberPath = "Entity.VesselName" });
            }
            else if ("InManagementVesselLookup".Equals(parameter.ControlName, StringComparison.OrdinalIgnoreCase))
            {
                // The selected item wraps a VesselLookupWrapper, so the name comes from the
                // wrapper while dependents receive its inner Entity object.
                inputControl = new ReportLookup(parameter, NavigationContext, new VesselLookupControlViewModel(NavigationContext, (BaseScrollItem<VesselLookupWrapper> selectedItem) => {
                    parameter.ValueToSet = selectedItem == null ? null : new List<object> { selectedItem.Entity.VesselId };
                    RaiseCommandChange?.Invoke();

                    if (selectedItem != null && selectedItem.Entity != null)
                    {
                        SetVesselNameParameter(selectedItem.Entity.VesselName);
                        SetDependentProperty(CreateDependentParameterValueRequest(parameter, selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.Entity : null));
                    }
                }, true)
                {
                    DisplayMemberPath =
                        "Entity.VesselName"
                });
            }
            else if ("CrewUserVesselLookup".Equals(parameter.ControlName, StringComparison.OrdinalIgnoreCase))
            {
                // Unlike the vessel searches above, the crew-user vessel lookups do not fill the
                // vessel-name parameter. Dependents receive the whole VesselDetails entity.
                inputControl = new ReportLookup(parameter, NavigationContext, new CrewUserVesselLookupControlViewModel(NavigationContext, 
                                                                                    (BaseScrollItem<VesselDetails> selectedItem) => {
                    parameter.ValueToSet = selectedItem == null ? null : new List<object> { selectedItem.Entity.VesselId };
                    RaiseCommandChange?.Invoke();

                    if (selectedItem != null && selectedItem.Entity != null)
                        SetDependentProperty(CreateDependentParameterValueRequest(parameter, selectedItem != null ? selectedItem.Entity : null));
                })
                {
                    DisplayMemberPath =
                        "Entity.VesselName"
                });
            }
            else if ("CrewUserVesselLookupPassingAsName".Equals(parameter.ControlName, StringComparison.OrdinalIgnoreCase))
            {
                inputControl = new ReportLookup(parameter, NavigationContext, new CrewUserVesselLookupControlViewModel(NavigationContext, 
                                                                                    (BaseScrollItem<VesselDetails> selectedItem) => {
                    parameter.ValueToSet = selectedItem == null ? null : new List<object> { selectedItem.Entity.VesselName };
                    RaiseCommandChange?.Invoke();

                    if (selectedItem != null && selectedItem.Entity != null)
                        SetDependentProperty(CreateDependentParameterValueRequest(parameter, selectedItem != null ? selectedItem.Entity : null));
                })
                {
                    DisplayMemberPath =
                        "Entity.VesselName"
                });
            }
            else if ("GeneralParameterValueCrewSelect".Equals(parameter.ControlName, StringComparison.OrdinalIgnoreCase))
            {
                inputControl = new ReportLookup(parameter, NavigationContext, new CrewSeafarerLookupControlViewModel(NavigationContext, 
                                                                                    (BaseScrollItem<CrewSearchResultViewModel> selectedItem) => {
                    // Stores CrewId. Dependents receive the inner entity of the crew search result
                    // rather than the result view model.
                    parameter.ValueToSet = selectedItem == null ? null : new List<object> { selectedItem.Entity.CrewId };
                    RaiseCommandChange?.Invoke();

                    if (selectedItem != null && selectedItem.Entity != null)
                        SetDependentProperty(CreateDependentParameterValueRequest(parameter, selectedItem != null ? selectedItem.Entity.Entity : null));
                }, false)
                {
                    DisplayMemberPath =
                        "Entity.FullName"
                });

            }
            else if ("PortLookup".Equals(parameter.ControlName, StringComparison.OrdinalIgnoreCase))
            {
                // This callback receives the PortLookupWrapper itself rather than a
                // BaseScrollItem, and stores its PortIdentifier.
                inputControl = new ReportLookup(parameter, NavigationContext, new PortLookupControlViewModel(NavigationContext, null, null,
                                                                                    (PortLookupWrapper selectedItem) => {
                    parameter.ValueToSet = selectedItem == null ? null : new List<object> { selectedItem.Entity.PortIdentifier };
                    RaiseCommandChange?.Invoke();

                    if (selectedItem != null && selectedItem.Entity != null)
                        SetDependentProperty(CreateDependentParameterValueRequest(parameter, selectedItem != null ? selectedItem.Entity : null));
                })
                {
                    DisplayMemberPath =
                           "Entity.PortName"
                });
            }
            else if ("RankLookup".Equals(parameter.ControlName, StringComparison.OrdinalIgnoreCase))
            {
                inputControl = new ReportLookup(parameter, NavigationContext, new RankLookupControlViewModel(NavigationContext, 
                                                                                    (BaseScrollItem<SearchCrewRankResponse> selectedItem) => {
                    // Stores RankId, and dependents receive the SearchCrewRankResponse entity.
                    parameter.ValueToSet = selectedItem == null ? null : new List<object> { selectedItem.Entity.RankId };
                    RaiseCommandChange?.Invoke();

                    if (selectedItem != null && selectedItem.Entity != null)
                        SetDependentProperty(CreateDependentParameterValueRequest(parameter, selectedItem != null ? selectedItem.Entity : null));
                })
                {
                    DisplayMemberPath =
                        "Entity.RankDescription"
                });
            }
            else if ("CurrentUserFleetLookup".Equals(parameter.ControlName, StringComparison.OrdinalIgnoreCase))
            {
                // Stores the fleet's Identifier. AllowLookup is switched off for this lookup.
                inputControl = new ReportLookup(parameter, NavigationContext, new FleetLookupControlViewModel(NavigationContext, (LookupViewModel selectedItem) => {
                    parameter.ValueToSet = selectedItem == null ? null : new List<object> { selectedItem.Entity.Identifier };
                    RaiseCommandChange?.Invoke();

                    if (selectedItem != null && selectedItem.Entity != null)
                        SetDependentProperty(CreateDependentParameterValueRequest(parameter, selectedItem != null ? selectedItem.Entity : null));
                }, null)
                {
                    DisplayMemberPath =
                        "Entity.Description",
                    AllowLookup = false
                });
            }
            else if ("CompanyLookup".Equals(parameter.ControlName, StringComparison.OrdinalIgnoreCase))
            {
                // Lookup options come from the parameter's JsonParameters when present. Otherwise
                // CompanyTypes is filled with every CompanyTypeEnum value. When JSON is given, its
                // content is used as deserialized and no default types are added.
                var parameters = new CompanyLookupParameters();
                if (!string.IsNullOrEmpty(parameter.JsonParameters))
                {
                    parameters = JsonConvert.DeserializeObject<CompanyLookupParameters>(parameter.JsonParameters);
                }
                else if (parameters.CompanyTypes == null)
                {
                    // set defaults
                    parameters.CompanyTypes = new List<CompanyTypeEnum>();
                    // Enum.GetValues returns each defined value, so a member added to
                    // CompanyTypeEnum joins the default list without further changes here.
                    foreach (var item in Enum.GetValues(typeof(EvraTo.DataServices.Shared.Enumerations.Common.CompanyTypeEnum)))
                    {
                        parameters.CompanyTypes.Add((CompanyTypeEnum)item);
                    }
                }

                inputControl = new ReportLookup(parameter, NavigationContext, new CompanyLookupControlViewModel(NavigationContext, parameters,
                                                                                    (BaseScrollItem<CompanySearchResponse> selectedItem) => {
                    // Stores CompanyId, and dependents receive the CompanySearchResponse entity.
                    parameter.ValueToSet = selectedItem == null ? null : new List<object> { selectedItem.Entity.CompanyId };
                    RaiseCommandChange?.Invoke();

                    if (selectedItem != null && selectedItem.Entity != null)
                        SetDependentProperty(CreateDependentParameterValueRequest(parameter, selectedItem != null ? selectedItem.Entity : null));
                }, false)
                {
                    DisplayMemberPath =
                        "Entity.CompanyName"
                });
            }
            else if ("CrewMultiSelect".Equals(parameter.ControlName, StringComparison.OrdinalIgnoreCase))
            {
                // Receives SetDependentProperty and then the report's RptId, the reverse of the
                // order used by the GeneralParameterValueMultiSelect branch.
                inputControl = new ReportCrewMultiSelect(parameter, NavigationContext, RaiseCommandChange, SetDependentProperty,Entity.RptId);
            }
            else if ("CrewSingleSelect".Equals(parameter.ControlName, StringComparison.OrdinalIgnoreCase))
            {
                inputControl = new ReportCrewSingleSelect(parameter, NavigationContext, RaiseCommandChange, SetDependentProperty);
            }
            else if ("FleetTreeControl".Equals(parameter.ControlName, StringComparison.OrdinalIgnoreCase))
            {
                // Also given SetFleetType, so the tree can write a fleet type into the matching
                // parameter.
                inputControl = new ReportFleetTreeControl(parameter, NavigationContext, RaiseCommandChange, SetDependentProperty, SetFleetType);
            }
            else
            {
                inputControl = new ReportInput(parameter, NavigationContext, RaiseCommandChange, null, string.Empty);
            }

            return inputControl;
        }



        #endregion

        #region Private Methods

        /// <summary>
        /// Clears the export type list before dropping it, so any other holder of the same list
        /// instance also sees it empty, and then clears the selection. After this,
        /// SetExportFileName cannot run until ExportTypes and SelectedExportType are set again.
        /// </summary>
        public override void Cleanup()
        {
            if (ExportTypes != null)
            {
                ExportTypes.Clear();
                ExportTypes = null;
            }

            SelectedExportType = null;
        }

        /// <summary>
        /// Builds the request sent to dependent parameters. It holds a dictionary of the selected
        /// object's non-null public property values keyed by property name, plus the source
        /// parameter's Title, RrpId and current ValueToSet. For example, a selected port with
        /// PortIdentifier set and PortName null yields Values containing PortIdentifier but no
        /// PortName key.
        /// </summary>
        private DependentParameterValue CreateDependentParameterValueRequest(ReportParameter parameter, object selectedItem)
        {
            var dependentParameterRequest = new DependentParameterValue();
            // Ensures Values starts out null, whatever a new DependentParameterValue holds, so
            // only the properties gathered below are sent.
            if (dependentParameterRequest.Values != null)
            {
                dependentParameterRequest.Values.Clear();
                dependentParameterRequest.Values = null;
            }

            if (selectedItem != null)
            {
                dependentParameterRequest.Values = new Dictionary<string, object>();
                // GetProperties reads the public instance properties of the runtime type, so a
                // derived object contributes its extra properties as well.
                var type = selectedItem.GetType();
                IList<PropertyInfo> props = new List<PropertyInfo>(type.GetProperties());
                foreach (PropertyInfo prop in props)
                {
                    object propValue = null ;
                    // A UserMenuItem's menu type is sent as a one-letter code: Crew gives C,
                    // Office gives O, Fleet gives F. Any other type leaves the value null, so that
                    // key is omitted.
                    if (selectedItem is UserMenuItem && prop.Name == "UserMenuItemType")
                    {
                        if ((selectedItem as UserMenuItem).UserMenuItemType == UserMenuItemType.Crew)
                        {
                            propValue = "C";
                        }
                        else if ((selectedItem as UserMenuItem).UserMenuItemType == UserMenuItemType.Office)
                        {
                            propValue = "O";
                        }
                        else if ((selectedItem as UserMenuItem).UserMenuItemType == UserMenuItemType.Fleet)
                        {
                            propValue = "F";
                        }
                    }
                    else
                    {
                        propValue = prop.GetValue(selectedItem);

                    }
                    // Null values are skipped, so dependents see a missing key rather than a null
                    // entry.
                    if (propValue != null)
                    {
                        dependentParameterRequest.Values.Add(prop.Name, propValue);
                    }
                }
            }
            else
            {
                // With no selection, Values stays null, so dependents receive only the name, id
                // and value set below.
                if (dependentParameterRequest != null)
                {
                    if (dependentParameterRequest.Values != null)
                    {
                        dependentParameterRequest.Values.Clear();
                        dependentParameterRequest.Values = null;
                    }

                }
            }

            dependentParameterRequest.ParameterName = parameter.Title;
            dependentParameterRequest.RrpId = parameter.RrpId;
            // Value is the list the lookup callback has already stored in ValueToSet, for example
            // a single VesselId. The callers therefore set ValueToSet before building the request.
            dependentParameterRequest.Value = parameter.ValueToSet;

            return dependentParameterRequest;
        }

        /// <summary>
        /// Finds every input whose RptDependentParameters has an entry with DependentOnId equal to
        /// the sender's RrpId, and passes it the request with that entry's DependentOnProperty. For
        /// example, if parameter B lists DependentOnId equal to A's RrpId with DependentOnProperty
        /// "VesselId", a selection in A calls B.SetDependentProperty(request, "VesselId"). Only the
        /// first matching entry per input is used. Null Parameters, an empty list or a null request
        /// do nothing.
        /// </summary>
        private void SetDependentProperty(DependentParameterValue param)
        {
            if (this.Parameters != null && this.Parameters.Any() && param != null)
            {
                foreach (ReportInput parameterViewModel in this.Parameters)
                {
                    if (parameterViewModel.Entity.RptDependentParameters != null
                        && parameterViewModel.Entity.RptDependentParameters.Where(x => x.DependentOnId == param.RrpId).Any())
                    {
                        parameterViewModel.SetDependentProperty(param, parameterViewModel.Entity.RptDependentParameters.Where(x => x.DependentOnId == param.RrpId).FirstOrDefault().DependentOnProperty);
                    }
                }
            }
        }

        #endregion

        #region progress

        /// <summary>
        /// Subscribes the completion handler only when it creates the indicator, so repeated calls
        /// do not attach the handler twice.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// Unsubscribes before dropping the indicator. The null check lets this run from both the
        /// completion handler and the finally block.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        #endregion

        /// <summary>
        /// Raising PropertyChanged lets bindings follow the indicator as it is created and later
        /// set back to null.
        /// </summary>
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set
            {
                _progress = value;
                RaisePropertyChanged(() => Progress);
            }
        }

        /// <summary>
        /// Replaced as a whole by OnCustomInitialised rather than filled in place, and the
        /// assignment notifies bindings of the new collection.
        /// </summary>
        public SpecialisedObservableCollection<ReportInput> Parameters
        {
            get { return _parameters; }
            set
            {
                _parameters = value;
                RaisePropertyChanged(() => Parameters);
            }
        }

        public List<ReportExportTypeFiles> ExportTypes
        {
            get { return _exportTypes; }
            set
            {
                _exportTypes = value;
                RaisePropertyChanged(() => ExportTypes);
            }
        }

        /// <summary>
        /// The setter only stores the value and notifies. It does not update ReportFormat or
        /// Filename; those change only when OnReportTypeChanged or SetExportFileName run.
        /// </summary>
        public ReportExportTypeFiles SelectedExportType
        {
            get { return _selectedExportType; }
            set
            {
                _selectedExportType = value;
                RaisePropertyChanged(() => SelectedExportType);
            }
        }

        /// <summary>
        /// Drops the indicator as soon as it reports completion.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            // Clears the indicator as soon as completion fires, possibly before the export call
            // returns. The later cleanup in the finally block then finds nothing left to do.
            CleanupProgess();
        }

        /// <summary>
        /// Wraps the entity without building Parameters or attaching a command-change callback; the
        /// three-argument constructor adds both.
        /// </summary>
        public ReportLightViewModel(ReportLight entity, INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
