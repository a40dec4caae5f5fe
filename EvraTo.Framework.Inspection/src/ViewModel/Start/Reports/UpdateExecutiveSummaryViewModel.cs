/*
 * Edits an inspection report's executive summary as HTML text and saves it. RefreshAsync takes the
 * inspection id, parent id and finding details from the navigation parameter, then loads the
 * stored summary. Text that is not already an HTML document is converted, and one line is appended
 * for each finding. The loaded text is kept as a baseline, and the save command is enabled only
 * while the edited text differs from it. A successful save clears the dirty state, messages the
 * parent to refresh its summary and closes the screen.
 */
using System;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.Model;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Contracts.Custom.Inspections;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using EvraTo.Contracts.Custom.Common;


namespace EvraTo.Framework.Inspection.ViewModel.Start.Reports
{

    /// <summary>
    /// The view model for the update executive summary screen.
    /// </summary>
    public class UpdateExecutiveSummaryViewModel : BaseNavigationViewModel
    {

        #region private variables

        private string _inspectionId;
        private string _parentId;
        /// <summary>
        /// Summary as loaded and converted to HTML; it is the baseline that CanSaveExecutiveSummary
        /// compares against.
        /// </summary>
        private string _oldExecutiveSummary;
        /// <summary>
        /// Findings appended to the summary after loading; a null or empty list adds nothing.
        /// </summary>
        private List<InspectionRatingFindingDetail> _findingDetails;
        private string _executiveSummary;

        #endregion private variables

        #region Relaycommand

        private RelayCommand _saveCommand;

        #endregion Relaycommand

        #region Properties and Commands

        /// <summary>
        /// The Executive Summary Value.
        /// </summary>
        /// <value>The value of the Executive Summary.</value>
        public string ExecutiveSummary
        {
            get { return _executiveSummary; }
            set
            {
                // Set returns true only for a different value, so an identical assignment neither
                // marks the screen dirty nor re-checks the save command.
                if (Set(() => ExecutiveSummary, ref _executiveSummary, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Provides access to the <see cref="SaveCommand" /> bound to Executive Summary.
        /// </summary>
        /// <value>Executive Summary save action.</value>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand
                    ?? (_saveCommand = new RelayCommand(SaveExecutiveSummary, CanSaveExecutiveSummary));
            }
        }
        #endregion Properties and Commands

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateExecutiveSummaryViewModel"/> class.
        /// </summary>
        public UpdateExecutiveSummaryViewModel()
            : base("Update Executive Summary", "Update Executive Summary", null)
        {
            // Sample text that is shown only in the designer.
            if (IsInDesignMode)
            {
                ExecutiveSummary = "*** ALL NECESSARY SAFETY PRECAUTIONS TO BE OBSERVED*** <br/> Manufacturer's Instruction/Maintenance Manual and any relevant Service<br/> Bulletins to be referred to prior to and during maintenance.<br/>To conduct a failure drill as per report form and confirm no deficiencies exist.<br/>Responsible ship personnel to be familiar with their duties vis a vis emergency<br/>situations.Following to be monitored closely<br/>1. Proper communication from bridge to ECR<br/>2. Telegraph orders properly monitored.<br/>3. Starting air pressure low alarm<br/>4. Change over of control from Bridge to ECR<br/>5. Proper operation of emergency stopping device to the main propulsion<br/> machinery.<br/> 6. Alarm and restarting after starting failure.<br/>7. Change over of control station at black out. [Bridge-ECR-Local]<br/>8. Operation and maneouvring from engine side control.<br/>9. Operate ME manual trip from Bridge/ECR<br/>";
            }
        }
        #endregion Constructor

        #region Override functions

        /// <summary>
        /// Refreshes the view navigation parameters.
        /// </summary>
        /// <param name="parameter"><see cref="InspectionNavigationParameter" />.</param>
        /// <returns>The object of <see cref="Task" /> operation.</returns>
        public override async Task RefreshAsync(object parameter)
        {
            // Any other parameter type keeps the earlier ids and findings, yet the summary is
            // still reloaded.
            InspectionNavigationParameter param = parameter as InspectionNavigationParameter;
            if (param != null)
            {
                _inspectionId = param.InspectionId;
                _parentId = param.ParentId;
                _findingDetails = param.FindingDetails;
            }

            await GetSummary();
        }

        /// <summary>
        /// Raises the any <see cref="RelayCommand"/> changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion Override functions

        #region private functions

        /// <summary>
        /// Asynchronous operation to Get Summary.
        /// </summary>
        /// <returns>The object of <see cref="Task" /> operation.</returns>
        private async Task GetSummary()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                // With a blank inspection id no call is made, and the previous baseline (null at
                // first) is reused.
                if (!string.IsNullOrWhiteSpace(_inspectionId))
                {
                    _oldExecutiveSummary = await VMService.DataService.VesselServiceCoreAPI.GetInspectionReportExecutiveSummary(_inspectionId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Text that is not a full HTML document is converted to HTML. A value starting with
            // "<!DOCTYPE html" is kept as it is, and blank text stays unchanged.
            if (!string.IsNullOrWhiteSpace(_oldExecutiveSummary) && !_oldExecutiveSummary.StartsWith("<!DOCTYPE html"))
            {
                _oldExecutiveSummary = SharedFunctions.GetJobDescriptionInHtmlFormat(_oldExecutiveSummary);
            }

            // Assigning the field and raising the change by hand bypasses the setter, so loading
            // alone neither marks the screen dirty nor makes the text differ from the baseline.
            _executiveSummary = _oldExecutiveSummary;
            RaisePropertyChanged(() => ExecutiveSummary);

            // Findings are appended through the property setter, so when any exist the text
            // differs from the baseline, the screen is marked dirty and saving becomes possible.
            SetFindingDetails();
        }

        /// <summary>
        /// Sets the finding details.
        /// </summary>
        private void SetFindingDetails()
        {
            if (_findingDetails != null && _findingDetails.Any())
            {
                // Clear existing html elements/text if only html tags were blank, so the remarks can be cleanly inserted.
                if (SharedFunctions.CheckHTMLTextBlank(ExecutiveSummary))
                {
                    ExecutiveSummary = string.Empty;
                }

                StringBuilder findingText = new StringBuilder();

                // Each finding becomes a bold reference number, an optional " - " followed by its
                // HTML-converted description, and two line breaks; for example, reference F-1 with
                // no description gives <b>F-1</b><br><br>.
                _findingDetails.ForEach(x =>
                {
                    findingText.Append("<b>");
                    findingText.Append(x.VesselReferenceNo);
                    findingText.Append("</b>");
                    if (!string.IsNullOrWhiteSpace(x.Description))
                    {
                        findingText.Append(" - ");
                        findingText.Append(SharedFunctions.GetJobDescriptionInHtmlFormat(x.Description));
                    }
                    findingText.Append("<br>");
                    findingText.Append("<br>");
                });

                // Insert before ending body tag if exists.
                int endBodyTagIndex = ExecutiveSummary.IndexOf("</body>");
                // Inserting the findings before </body> keeps them inside the document body when
                // the summary is a full HTML page; otherwise they are added at the end.
                if (endBodyTagIndex != -1)
                {
                    ExecutiveSummary = ExecutiveSummary.Insert(endBodyTagIndex, findingText.ToString());
                }
                else
                {
                    ExecutiveSummary += findingText.ToString();
                }
            }
        }

        /// <summary>
        /// Determines whether this instance can execute Executive Summary save action.
        /// </summary>
        /// <returns>true if this instance can execute Executive Summary save action.</returns>
        private bool CanSaveExecutiveSummary()
        {
            // Compares string values with the baseline; for example, if "A" is loaded, edited and
            // then changed back to "A", saving is disabled again.
            return ExecutiveSummary != null
                && ExecutiveSummary != _oldExecutiveSummary;
        }

        /// <summary>
        /// Saves the Executive Summary.
        /// </summary>
        private void SaveExecutiveSummary()
        {
            // Starts the save without waiting; SaveAsync handles busy state, messages and closing.
            var task = SaveAsync();
        }

        /// <summary>
        /// The asynchronous action handling the Executive Summary save operation.
        /// </summary>
        private async Task SaveAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // Releases the token of any earlier request before this save gets its own.
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            UpdateResponse<bool> response = null;
            try
            {
                var request = new SaveInspectionReportExecutiveSummaryRequest
                {
                    InspectionId = _inspectionId,
                    ExecutiveSummary = ExecutiveSummary
                };

                // The current text is sent exactly as edited, including any appended findings.
                response = await VMService.DataService.VesselServiceCoreAPI.SaveInspectionReportExecutiveSummary(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // On failure or cancellation no alert is shown, and the screen stays open and dirty.
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Executive summary saved successfully.");
                ClearIsDirty();

                if (NavigationContext != null)
                {
                    // Dirty state is also cleared on the navigation context when one exists.
                    NavigationContext.ClearIsDirty();
                }

                // Notifies the parent with a token made of _parentId and the fixed suffix before
                // closing.
                Messenger.Default.Send(response.OperationSuccess, _parentId + "RefreshExecutiveSummary");
                CloseAfterSave();
            }
        }

        #endregion private Functions

        #region Cleanup

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Dropping the command means the getter would build a new one if it were read after
            // cleanup.
            if (_saveCommand != null)
            {
                _saveCommand = null;
            }
            base.Cleanup();
        }
        #endregion Cleanup
    }
}
