/*
 * Applies section edits returned from the add/edit section view, loads a form's scale columns and
 * details, and runs the checks and confirmation that submit an appraisal form. GetAppraisal and
 * the auto path both store _formId and then call GetAppraisalAsync, which loads the scale header
 * into _columnList and Scale before loading form details. _formId then gates the client-mapping
 * check, submit, preview and CanSubmitForm. Each service call is wrapped in
 * AddIsBusy/RemoveIsBusy, and a completed save or submit clears dirty and busy state before
 * closing the view, unless the auto path set _canSkipCloseAfterSave.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.AppraisalManagement;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.AppraisalMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.AppraisalMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.AppraisalMaintainer
{
    /// <summary>

    /// AppraisalSystemViewModel

    /// </summary>

    public partial class AppraisalSystemViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// An empty UniqueId means a new section, which is appended after the live sections;
        /// otherwise the node whose ID matches UniqueId has its view model replaced. A non-empty
        /// UniqueId with no matching node changes nothing, though the view is still marked dirty
        /// first.
        /// </summary>
        private void SectionChanged(SharedData<AppraisalItemSectionsResponse> sharedData)
        {
            AddIsDirty();

            if (SectionsQuestionsList != null && sharedData != null && sharedData.Data != null)
            {
                if (string.IsNullOrWhiteSpace(sharedData.UniqueId))
                {
                    AppraisalItemSectionsResponseViewModel sectionResponse = new AppraisalItemSectionsResponseViewModel(sharedData.Data, NavigationContext, false);
                    // Nodes whose IsDeleted is null or false count as live. For example, three
                    // live nodes and one deleted node give SortOrder and SrNo 4.
                    sectionResponse.SortOrder = SectionsQuestionsList.Where(x => !x.Node.IsDeleted.HasValue || (x.Node.IsDeleted.HasValue && !x.Node.IsDeleted.Value)).ToList().Count + 1;
                    sectionResponse.SrNo = SectionsQuestionsList.Where(x => !x.Node.IsDeleted.HasValue || (x.Node.IsDeleted.HasValue && !x.Node.IsDeleted.Value)).ToList().Count + 1;
                    sectionResponse.SetStartMarkDirty();
                    SectionsQuestionsList.Add(new SectionsQuestionsTreeNode(sectionResponse, new List<SectionsQuestionsTreeNode>()));
                }
                else
                {
                    // object.Equals is used, so a node matches only when its ID is equal as an
                    // object to the UniqueId string.
                    if (!string.IsNullOrWhiteSpace(sharedData.UniqueId) && SectionsQuestionsList.Any(x => x.Node != null && Equals(x.Node.ID, sharedData.UniqueId)))
                    {
                        var sectionsQuestionsTreeNode = SectionsQuestionsList.First(x => x.Node != null && Equals(x.Node.ID, sharedData.UniqueId));
                        if (sectionsQuestionsTreeNode.Node != null)
                        {
                            // The old view model is cleaned up before it is replaced in the node.
                            sectionsQuestionsTreeNode.Node.Cleanup();
                        }

                        // The replacement keeps the node's existing SrNo, converted to decimal, so
                        // editing a section does not renumber it.
                        sectionsQuestionsTreeNode.UpdateSectionsQuestionsTreeNode(new AppraisalItemSectionsResponseViewModel(sharedData.Data, NavigationContext)
                        { SrNo = Convert.ToDecimal(sectionsQuestionsTreeNode.SrNo) });
                    }
                }
            }

            // Runs on every path, including ignored input, so command states pick up the dirty
            // flag set above.
            RaiseCommandChanges();
        }


        /// <summary>
        /// Builds a new view model over the same Entity and copies the listed display and mapping
        /// fields. A null section yields a blank view model, not null.
        /// </summary>
        private AppraisalItemSectionsResponseViewModel GetSectionClone(AppraisalItemSectionsResponseViewModel section)
        {
            if (section != null)
            {
                return new AppraisalItemSectionsResponseViewModel(section.Entity, NavigationContext, false)
                {
                    SrNo = section.SrNo,
                    Name = section.Name,
                    SectionsCode = section.SectionsCode,
                    ChdParent = section.ChdParent,
                    ChhId = section.ChhId,
                    ChdLevel = section.ChdLevel,
                    IsRollMapped = section.IsRollMapped,
                    Columns = section.Columns,
                    IsEnabled = section.IsEnabled,
                    Comments = section.Comments,
                    MappedRankCount = section.MappedRankCount,
                };
            }

            return new AppraisalItemSectionsResponseViewModel(NavigationContext);
        }

        /// <summary>
        /// A blank id is ignored. _formId is stored before loading because the client check, submit
        /// and preview read it later.
        /// </summary>
        private void GetAppraisal(string formId)
        {
            if (!String.IsNullOrWhiteSpace(formId))
            {
                _formId = formId;
#pragma warning disable CS4014
                // The returned task is deliberately not awaited, so the caller continues while the
                // load runs.
                GetAppraisalAsync(formId);
#pragma warning restore CS4014
            }
        }

        /// <summary>
        /// The current token is released and a new one created, which is then passed to both loads.
        /// The scale header is awaited before the form details load, and the form details call
        /// needs formId to be numeric for Convert.ToInt32.
        /// </summary>
        private async Task GetAppraisalAsync(string formId)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            await SetScaleHeaderAsync(formId, token);
            await LoadFormDetailsAsync(Convert.ToInt32(formId), token);
        }

        /// <summary>
        /// When the call is cancelled, result stays null, so _columnList and Scale keep their
        /// previous values. RemoveIsBusy runs in finally, so the busy count is balanced on every
        /// exit.
        /// </summary>
        private async Task SetScaleHeaderAsync(string formId, CancellationToken token)
        {
            List<AppraisalScaleFactor> result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.VesselOnboardCrewService.GetScaleFactorHeader(formId, token);
            }
            catch (OperationCanceledException)
            {
                //Do Nothing
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null)
            {
                // Columns are built in descending SequenceNumber order; sequences 1, 2, 3 give
                // columns 3, 2, 1.
                var orderedResult = result.OrderByDescending(x => x.SequenceNumber).ToList();
                _columnList = new List<ScaleGenericColumn>();

                _columnList.AddRange(orderedResult.Select(item => new ScaleGenericColumn(this.NavigationContext)
                {
                    Identifier = item.AslId,
                    Header = item.Description.ToUpper(),
                    ContentTemplate = "QuestionCellTemplate",
                    HeaderGroupName = "Scale",
                    HeaderStyle = "DynamicColumnHeaderStyle",
                    HeaderGroupTemplate = "ScaleGroupHeaderTemplate",
                    ScaleColor = item.Color,
                    Value = item.Value,
                    SequenceNumber = item.SequenceNumber,
                }).ToList());
                // Scale shows the lowest and highest Value as a range; values 1 to 5 give "1 - 5".
                Scale = (result.Min(x => x.Value)).ToString() + " - " + (result.Max(x => x.Value)).ToString();
            }
        }

        /// <summary>
        /// Only switching the default flag on triggers the mapped-client check.
        /// </summary>
        private void DefaultFlagChanged(bool isDefault)
        {
            if (isDefault)
            {
                // The check is not awaited.
                CheckMapClientExists(false);
            }
        }

        /// <summary>
        /// With onSaveCheck false, mapped clients raise an alert and reset IsDefault. With
        /// onSaveCheck true, mapped clients raise the alert and block saving; otherwise Save runs.
        /// A blank _formId skips everything, including Save.
        /// </summary>
        private async Task CheckMapClientExists(bool onSaveCheck)
        {
            if (!string.IsNullOrWhiteSpace(_formId))
            {
                bool doesClientExist = false;
                AddIsBusy();
                try
                {
                    // If this call is cancelled, doesClientExist stays false, which on the save
                    // path leads straight to Save.
                    doesClientExist = await VMService.DataService.VesselOnboardCrewService.IsClientExistForAppraisalForm(_formId, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                    //Do Nothing
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (doesClientExist)
                {
                    VMService.DialogService.Alert("You need to unmap the clients to make this template as Default.");
                    if (FormDetails != null && !onSaveCheck)
                    {
                        FormDetails.IsDefault = false;
                    }
                }
                else if (onSaveCheck)
                {
                    Save();
                }
            }
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs eArg)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Copies _columnList in descending SequenceNumber order into fresh columns. Value is not
        /// among the copied fields. _columnList must already be set.
        /// </summary>
        private List<ScaleGenericColumn> GetColumnClone()
        {
            var itemsList = new List<ScaleGenericColumn>();
            foreach (var item in _columnList.OrderByDescending(x => x.SequenceNumber).ToList())
            {
                itemsList.Add(new ScaleGenericColumn(NavigationContext)
                {
                    AidId = item.AidId,
                    Aih_Id = item.Aih_Id,

                    ContentTemplate = item.ContentTemplate,
                    Header = item.Header,
                    HeaderGroupName = item.HeaderGroupName,
                    HeaderGroupTemplate = item.HeaderGroupTemplate,
                    HeaderStyle = item.HeaderStyle,
                    Identifier = item.Identifier,
                    ScaleColor=item.ScaleColor,
                    SequenceNumber = item.SequenceNumber,

                });
            }

            return itemsList;
        }

        private void FilledBySelectionChanged()
        {
            AddIsDirty();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Handles save completion. On the auto path (_canSkipCloseAfterSave set), the view stays
        /// open and no RefreshToken message is sent.
        /// </summary>
        private void FormDetailsSaveExecuted(object sender, EventArgs<bool> eventOccurred)
        {
            ClearAllIsDirty();
            ClearIsDirty();
            ClearIsBusy();
            if (!_canSkipCloseAfterSave)
            {
                // Broadcasts true under the "RefreshToken" token to recipients registered with the
                // default MvvmLight messenger.
                Messenger.Default.Send(true, "RefreshToken");
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Children are the entries whose non-blank ChdParent equals the parent's AihId. Each child
        /// node is created with a null child list.
        /// </summary>
        private SpecialisedObservableCollection<SectionsQuestionsTreeNode> GetSummaryChildAccounts(AppraisalItemSectionsResponseViewModel parentEntity, List<AppraisalItemSectionsResponseViewModel> dataSource)
        {
            return new SpecialisedObservableCollection<SectionsQuestionsTreeNode>(dataSource.Where(account => !string.IsNullOrWhiteSpace(account.ChdParent) && account.ChdParent == parentEntity.AihId).Select(x => new SectionsQuestionsTreeNode(x, null)).ToArray());
        }

        private void AddSection()
        {
            CrewMaintenanceStartParameter parameter = new CrewMaintenanceStartParameter()
            {
                SectionLevel = 0,
                AppraisalTitle = FormDetails?.FormName,
                Version = FormDetails?.Version,
                Scale = Scale
            };
            VMService.ModuleNavigationService.CrewMaintenance.NavigateToAddEditSectionView(NavigationContext, parameter);
        }

        private void NavigatetoAddForm()
        {
            VMService.ModuleNavigationService.CrewMaintenance.NavigateToAddAppraisalForm(NavigationContext, false);
        }

        /// <summary>
        /// Creates empty section and comment collections and wires their changes to
        /// RaiseCommandChanges. The drag-drop manager receives this list and the value CanEditView
        /// has at this moment.
        /// </summary>
        private void LoadDummyData()
        {
            SectionsQuestionsList = new SectionsQuestionsCollectionViewModel(NavigationContext, null, null);
            SectionsQuestionsList.SelectedQuestionItem = null;
            SectionsQuestionsList.OnSelectionChanged += RaiseCommandChanges;
            SectionsQuestionsTreeDragDropManager = new SectionsQuestionsDragDropManager(SectionsQuestionsList, CanEditView, NavigationContext);
            AppraiserCommentsList = new AppraiserCommentsEditableCollection(NavigationContext, null, RaiseCommandChanges);
        }

        private bool CanSubmitForm()
        {
            // Submitting needs a saved form id, edit rights on the view or on questions, and no
            // unsaved changes in the navigation context.
            return
                   !string.IsNullOrWhiteSpace(_formId)
                && (CanEditView || CanEditQuestion)
                && NavigationContext != null
                && !NavigationContext.IsDirty;
        }

        private void SubmitForm()
        {
            // A null or empty section list gets a warning and no confirmation.
            if (SectionsQuestionsList == null || !SectionsQuestionsList.Any())
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Please add atleast one performance section to proceed with appraisal on vessel ");

            }
            else if (SectionsQuestionsList != null && SectionsQuestionsList.Any())
            {
                var allowSubmit = true;


                // Every top-level node, deleted or not, must have at least one child, and every
                // child needs a Node with a non-empty Columns. For example, if the second of two
                // sections has no children, the warning below is shown.
                SectionsQuestionsList.ToList().ForEach(x =>
                {
                    if (allowSubmit)
                    {
                        allowSubmit = x.Children != null && x.Children.Any() && allowSubmit;
                        if (!allowSubmit)
                        {
                            // return only leaves this lambda call; the allowSubmit flag is what
                            // skips the remaining nodes once one check fails.
                            return;
                        }
                        x.Children.ToList().ForEach(item =>
                        {
                            if (allowSubmit)
                            {
                                allowSubmit = item.Node != null && item.Node.Columns != null && item.Node.Columns.Any();
                                if (!allowSubmit)
                                {
                                    return;
                                }
                            }
                        });
                    }
                });
                if (allowSubmit)
                {
                    DialogParameters dialogParameters = new DialogParameters
                    {
                        Content = "Are you sure you want to make this appraisal form active?",
                        OkButtonContent = "Yes",
                        CancelButtonContent = "No",
                        Closed = value => { if (value.HasValue && value.Value) { SubmitFormAsync(); } }
                    };

                    VMService.DialogService.Confirm(dialogParameters);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Please add atleast one performance sub section along with all scale descriptions to proceed with appraisal on Vessel");
                }
            }
        }

        /// <summary>
        /// Submits _formId with a true flag under a fresh token. A cancelled call or a false result
        /// shows the failure alert, and in every case dirty and busy state are cleared and the view
        /// closes.
        /// </summary>
        private async Task SubmitFormAsync()
        {
            ReleaseCurrentCancelationToken();

            UpdateResponse<bool> result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.VesselOnboardCrewService.SubmitAppraisalFormForApproval(_formId, true, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
                //Do Nothing
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Appraisal form submitted successfully.");
                // RefreshToken is sent only after a successful submit.
                Messenger.Default.Send(true, "RefreshToken");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Appraisal form submit failed.");

            }
            ClearAllIsDirty();
            base.ClearIsDirty();
            ClearIsBusy();
            CloseAfterSave();
        }

        private void FormPreview()
        {
            VMService.ModuleNavigationService.CrewMaintenance.NavigateToFormPreview(NavigationContext, _formId);
        }

        private bool CanAddSubSection()
        {
            // A sub section needs at least one section whose IsDeleted is null or false.
            return SectionsQuestionsList != null && SectionsQuestionsList.Any(x => x.Node.IsDeleted == null || (x.Node.IsDeleted.HasValue && !x.Node.IsDeleted.Value));
        }

        private void AddSubSection()
        {
            List<Lookup> lookupItems = new List<Lookup>();
            // Live sections become lookup items whose Identifier is the section's SrNo, so the
            // sub-section view can refer to its parent by that number.
            foreach (var item in SectionsQuestionsList.Where(x => x.Node.IsDeleted == null || (x.Node.IsDeleted.HasValue && !x.Node.IsDeleted.Value)))
            {
                lookupItems.Add(new Lookup()
                {
                    Description = item.Node.Title,
                    Identifier = item.SrNo
                });
            }

            List<ScaleGenericColumn> scaleList = new List<ScaleGenericColumn>();
            if (_columnList != null && _columnList.Any())
            {
                // Only the header, identifier and color of each scale column are passed on.
                _columnList.ForEach(x => {
                    scaleList.Add(new ScaleGenericColumn(this.NavigationContext)
                    {
                        Header = x.Header,
                        Identifier = x.Identifier,
                        ScaleColor = x.ScaleColor
                    });
                });
            }

            VMService.ModuleNavigationService.CrewMaintenance.NavigateToAddSubSection(this.NavigationContext, lookupItems, scaleList, null, FormDetails?.FormName, FormDetails?.Version, Scale);
        }

        private void OnClosedAppraisalSystem(object msg)
        {
            CloseAfterSave();
        }

        private void OnGetOrSaveAutoAppraisal(string formId)
        {
            // The flag is set even when formId is blank, so any later save completion leaves the
            // view open.
            _canSkipCloseAfterSave = true;
            if (!String.IsNullOrWhiteSpace(formId))
            {
                _formId = formId;
#pragma warning disable CS4014
                AutoGetOrSaveAppraisalAsync(formId);
#pragma warning restore CS4014
            }
        }

        private async Task AutoGetOrSaveAppraisalAsync(string formId)
        {
            // After the load, the form is marked dirty and command states are refreshed before the
            // save command runs. Execute is called directly, without a CanExecute check.
            await GetAppraisalAsync(formId);
            AddIsDirty();
            RaiseCommandChanges();
            if (_saveCommand != null)
            {
                _saveCommand.Execute(null);
            }
        }

        private bool CanMapQuestions()
        {
            // Always returns true, so mapping questions is never blocked.
            return true;
        }

    }


}
