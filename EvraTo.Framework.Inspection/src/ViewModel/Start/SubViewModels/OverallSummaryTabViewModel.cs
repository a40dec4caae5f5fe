/*
 * Shows an inspection's executive summary as HTML and provides commands to edit it and to copy a
 * plain-text version to the clipboard. The constructor keeps the inspection only when it has a
 * non-blank id, and Refresh loads the summary only in that case. A loaded summary that does not
 * already begin with an HTML doctype is converted to HTML, and command availability is then
 * re-evaluated. Copying turns the HTML into text using string replacements and regular
 * expressions.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase.Inspections;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using System.Text.RegularExpressions;
using System.Text;
using System.Windows;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.DataServices.CoreApiServices;

namespace EvraTo.Framework.Inspection.ViewModel.Start.SubViewModels
{
    public partial class OverallSummaryTabViewModel : TabItemViewModel<VesselInspectionItemViewModel>
    {
        /// <summary>
        /// These fields are filled only when the constructor receives an inspection with a
        /// non-blank InspectionId; otherwise loading and editing stay disabled.
        /// </summary>
        private string _inspectionId;
        private Contracts.DtoClasses.Inspection _inspection;
        private bool _areButtonsAccessible;
        private string _vesselId;

        string _summary;
        public string Summary
        {
            get => _summary;
            set => Set(() => Summary, ref _summary, value);
        }
        bool _isVesselInManagement;
        public bool IsVesselInManagement
        {
            get => _isVesselInManagement;
            set => Set(() => IsVesselInManagement, ref _isVesselInManagement, value);
        }

        RelayCommand _editSummaryCommand;
        public RelayCommand EditSummaryCommand => _editSummaryCommand ?? (_editSummaryCommand = new RelayCommand(EditSummary, CanEditSummary));
        RelayCommand _copyFindingDetailCommand;
        public RelayCommand CopyFindingDetailCommand => _copyFindingDetailCommand ?? (_copyFindingDetailCommand = new RelayCommand(CopyFindingDetail, CanCopyFindingDetail));

        #region Constructors

        public OverallSummaryTabViewModel(INavigationContext context, Contracts.DtoClasses.Inspection inspectionSummary) : base(context, "OVERALL SUMMARY", false)
        {
            if (inspectionSummary != null && !string.IsNullOrWhiteSpace(inspectionSummary.InspectionId))
            {
                _inspectionId = inspectionSummary.InspectionId;
                _inspection = inspectionSummary;
                _vesselId = inspectionSummary.VesselId;
            }
        }
        /// <summary>
        /// Has no inspection, so Refresh does nothing and EditSummary stays disabled.
        /// </summary>
        public OverallSummaryTabViewModel() : base(NavigationContext.DesignContext(), "SUMMARY", false)
        {
        }

        #endregion

        #region Commands and Functions
        public override void Refresh(VesselInspectionItemViewModel parameter)
        {
            if (_inspection != null)
            {
                // Not awaited, so Refresh returns before the summary arrives.
                _ = GetExecutiveSummary();
            }
        }
        private async Task GetExecutiveSummary()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                if (!string.IsNullOrWhiteSpace(_inspectionId))
                {
                    Summary = await VMService.DataService.VesselServiceCoreAPI.GetInspectionReportExecutiveSummary(_inspectionId, token);
                }
            }

            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // The prefix check is case-sensitive, so text that begins with "<!doctype html" in
            // lower case would be converted again.
            if (!string.IsNullOrWhiteSpace(Summary) && !Summary.StartsWith("<!DOCTYPE html"))
            {
                Summary = SharedFunctions.GetJobDescriptionInHtmlFormat(Summary);
            }
            // Called after Summary is set, so the copy command becomes available as soon as
            // non-blank text exists.
            RaiseCommandChanges();
        }
        private bool CanEditSummary()
        {
            return _inspection != null;
        }

        /// <summary>
        /// Opens the executive summary of the inspection for editing.
        /// </summary>
        private void EditSummary()
        {
            // ParentId carries this tab's ID to the edit view.
            var navigationParameter = new EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter { InspectionId = _inspectionId, ParentId = ID };
            VMService.ModuleNavigationService.Inspection.NavigateUpdateExecutiveSummary(NavigationContext, navigationParameter);
        }
        private void CopyFindingDetail()
        {
            // Summary is non-blank here because CanCopyFindingDetail guards the command.
            string copiedText = HTMLToText(Summary);
            if (!string.IsNullOrWhiteSpace(copiedText))
            {
                // Passing true asks the clipboard to keep the text after the application exits.
                Clipboard.SetDataObject(copiedText, true);
            }
        }
        public string HTMLToText(string HTMLCode)
        {
            // All whitespace, including newlines, is collapsed to single spaces, so line breaks
            // come back only before the br and p tags handled below.
            HTMLCode = HTMLCode.Replace("\n", " ");
            HTMLCode = HTMLCode.Replace("\t", " ");
            HTMLCode = Regex.Replace(HTMLCode, @"\s+", " ");
            // Singleline lets the lazy .*? span lines, removing each head or script block together
            // with its contents up to the first closing tag.
            HTMLCode = Regex.Replace(HTMLCode, "<head.*?</head>", ""
                                , RegexOptions.Singleline | RegexOptions.IgnoreCase);
            HTMLCode = Regex.Replace(HTMLCode, "<script.*?</script>", ""
                                , RegexOptions.Singleline | RegexOptions.IgnoreCase);
            StringBuilder sbHTML = new StringBuilder(HTMLCode);
            // OldWords[i] is replaced by NewWords[i], so the two arrays must stay aligned. Because
            // "&amp;" is decoded before "&lt;", an input of "&amp;lt;" becomes "&lt;" and then
            // "<".
            string[] OldWords = {"&nbsp;", "&amp;", "&quot;", "&lt;",
"&gt;", "&reg;", "&copy;", "&bull;", "&trade;","&#39;"};
            string[] NewWords = { " ", "&", "\"", "<", ">", "®", "©", "•", "™", "'" };
            for (int i = 0; i < OldWords.Length; i++)
            {
                // Decoding before tag stripping means a decoded "&lt;b&gt;" turns into "<b>" and
                // is then removed as a tag.
                sbHTML.Replace(OldWords[i], NewWords[i]);
            }
            // Only "<br>", "<br " and "<p " get a leading newline; "<br/>" and a bare "<p>" do
            // not.
            sbHTML.Replace("<br>", "\n<br>");
            sbHTML.Replace("<br ", "\n<br ");
            sbHTML.Replace("<p ", "\n<p ");

            // Removes everything from each "<" to the next ">", so "<p class=x>Hi</p>" becomes
            // "Hi".
            return Regex.Replace(sbHTML.ToString(), @"<[^>]*>", "");
        }
        private bool CanCopyFindingDetail()
        {
            return !string.IsNullOrWhiteSpace(Summary);
        }
        private void RaiseCommandChanges()
        {
            if (_copyFindingDetailCommand != null)
            {
                _copyFindingDetailCommand.RaiseCanExecuteChanged();
            }
            if (_editSummaryCommand != null)
            {
                _editSummaryCommand.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// Drops both commands so they are rebuilt on next access if the tab is reused.
        /// </summary>
        public override void Cleanup()
        {
            _copyFindingDetailCommand = null;
            _editSummaryCommand = null;
            base.Cleanup();
        }
        #endregion 
    }
}
