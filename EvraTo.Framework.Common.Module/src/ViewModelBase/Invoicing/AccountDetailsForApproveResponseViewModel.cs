/*
 * Wraps one account line of a non-PO approval response for editing: entity-backed setters write
 * through to the entity and mark it dirty, while the computed amounts are read-only. When the line
 * is excluded from OPEX non-PO or has status "Over Budget", a reason, a comment and a supporting
 * document become required. Clearing the exclusion on a line that is not over budget wipes those
 * inputs. The constructor takes the shared reason list and the allowed file types, then
 * OnInitialised restores the selected reason from ReasonId, flags an existing EttId and registers
 * validation. A document is picked through the file dialog, previewed, and later handed out by
 * GetDocToUpload.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Invoicing
{
    public partial class AccountDetailsForApproveResponseViewModel : BaseEntityWrapper<AccountDetailsForApproveResponse>
    {
        /// <summary>
        /// Free-text reason held only in the view model; it is never copied to the entity, but
        /// validation still requires it when the line needs justification.
        /// </summary>
        private string _reasonDescription;
        private bool _isEttPresent;
        private Action _raiseCommandChange;
        /// <summary>
        /// The picked file: Description is the name without extension and LongDescription is the
        /// full local path; null when no document is attached.
        /// </summary>
        private Lookup _attachedDocument;
        private bool _isDocAdded;
        private LookupViewModel _selectedReason;
        private SpecialisedObservableCollection<LookupViewModel> _reasons;
        private bool _isReadOnly;
        /// <summary>
        /// File types offered by the open dialog; each entry adds one name/extension pair to the
        /// filter.
        /// </summary>
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;

        /// <summary>
        /// Every entity-backed property follows this pattern: with a null Entity the setter does
        /// nothing, an unchanged value skips dirty marking, and PropertyChanged is raised whenever
        /// an entity exists.
        /// </summary>
        public decimal? NonPoAccrual
        {
            get { return Entity?.NonPoAccrual; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NonPoAccrual, value))
                    {
                        Entity.NonPoAccrual = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NonPoAccrual);
                }
            }
        }

        public decimal? ProjectedAccrual
        {
            get { return Entity?.ProjectedAccrual; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProjectedAccrual, value))
                    {
                        Entity.ProjectedAccrual = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProjectedAccrual);
                }
            }
        }


        /// <summary>
        /// Missing parts count as zero, so InvAccrual 100 with PoAccrual null gives 100; the result
        /// is null only when there is no entity.
        /// </summary>
        public decimal? InvAndPoAccrual => Entity == null ? null : Entity.InvAccrual.GetValueOrDefault() + Entity.PoAccrual.GetValueOrDefault();

        public decimal? ActualSpend => Entity?.ActualSpend;
        public decimal? InvLineAmt => Entity?.InvLineAmt;
        public string AccountNo => Entity?.AccountNo;
        public string IndId => Entity?.IndId;

        /// <summary>
        /// True for lines that need a reason, a comment and a document; the same two conditions
        /// gate the document commands and the validation rules.
        /// </summary>
        public bool IsOverBudget => ExcludeFromOpexNonPO || Status == "Over Budget";

        private RelayCommand _addDocumentCommand;
        /// <summary>
        /// Both commands are created lazily on first access, and RaiseCommandChanges skips any that
        /// have not been created yet.
        /// </summary>
        public RelayCommand AddDocumentCommand => _addDocumentCommand ?? (_addDocumentCommand = new RelayCommand(AddDocument, CanAddDocument));
        private RelayCommand _removeDocumentCommand;
        public RelayCommand RemoveDocumentCommand => _removeDocumentCommand ?? (_removeDocumentCommand = new RelayCommand(RemoveDocument, CanRemoveDocument));

        public string Comment
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.Comment;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.Comment, value)))
                    {
                        Entity.Comment = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Comment);
                }
            }
        }

        public bool ExcludeFromOpexNonPO
        {
            get
            {
                return (Entity == null) ? default(bool) : Entity.ExcludeFromOpexNonPO;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.ExcludeFromOpexNonPO, value)))
                    {
                        Entity.ExcludeFromOpexNonPO = value;
                        this.AddConditionalIsDirty();
                        // Runs only on an actual change and after the entity holds the new value,
                        // so the handler sees the updated flag.
                        OnExcludeFromOpexNonPOChanged();
                    }

                    RaisePropertyChanged(() => ExcludeFromOpexNonPO);
                }
            }
        }

        public string Status
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.Status;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.Status, value)))
                    {
                        Entity.Status = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Status);
                }
            }
        }

        public string ReasonId
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.ReasonId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.ReasonId, value)))
                    {
                        Entity.ReasonId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReasonId);
                }
            }
        }

        public string EttId
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.EttId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.EttId, value)))
                    {
                        Entity.EttId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EttId);
                }
            }
        }

        /// <summary>
        /// The reasons argument must be non-null, because OnInitialised subscribes to its selection
        /// event.
        /// </summary>
        public AccountDetailsForApproveResponseViewModel(AccountDetailsForApproveResponse entity, INavigationContext context,SpecialisedObservableCollection<LookupViewModel> reasons, List<CloudEntityExtensionDetail> cloudEntityExtensionDetails, Action raiseCommandChange, bool isReadOnly, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            Reasons = reasons;
            IsReadOnly = isReadOnly;
            _cloudEntityExtensionDetails = cloudEntityExtensionDetails;
            _raiseCommandChange = raiseCommandChange;
            OnInitialised();
        }

        private void OnInitialised()
        {
            // Selections made in the reason list come back through SelectedReason_Changed, which
            // keeps ReasonId in step with the selection.
            Reasons.OnSelectedItemChanged += SelectedReason_Changed;

            if (Reasons != null && Reasons.Any() && !string.IsNullOrWhiteSpace(ReasonId))
            {
                // Restores the selection from the stored ReasonId; if no entry matches,
                // SelectedReason stays null.
                SelectedReason = Reasons.Where(x=>x.Identifier == ReasonId)?.FirstOrDefault();
            }

            if (!string.IsNullOrWhiteSpace(EttId))
            {
                // This flag is only ever set to true here and is not recomputed when EttId changes
                // later.
                IsEttPresent = true;
            }

            AddValidation();
        }

        /// <summary>
        /// This is the only path that writes ReasonId from a selection; assigning SelectedReason
        /// directly leaves ReasonId unchanged.
        /// </summary>
        private void SelectedReason_Changed(LookupViewModel selectedReason)
        {
            SelectedReason = selectedReason;
            ReasonId = selectedReason != null ? selectedReason.Identifier : null;
            RaiseCommandChanges();
        }

        private void OnExcludeFromOpexNonPOChanged()
        {
            // Wipes the justification only when the line no longer needs it, meaning it is neither
            // excluded nor over budget. Comment goes through its setter and marks the entity
            // dirty, while ReasonId keeps its value because SelectedReason is assigned directly.
            if (!ExcludeFromOpexNonPO && Status != "Over Budget")
            {
                Comment = null;
                SelectedReason = null;
                _attachedDocument = null;
                IsDocAdded = false;
                ReasonDescription = null;
            }

            // These notifications are raised unconditionally, so bound fields and validation
            // refresh even when nothing was cleared.
            RaisePropertyChanged(() => Comment);
            RaisePropertyChanged(() => ReasonDescription);
            RaisePropertyChanged(() => SelectedReason);
            RaisePropertyChanged(() => IsOverBudget);
            RaiseCommandChanges();
        }

        /// <summary>
        /// Re-evaluates CanExecute for both document commands before the base commands; call it
        /// after any change to the attachment, the status or the exclusion.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            _addDocumentCommand?.RaiseCanExecuteChanged();
            _removeDocumentCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }


        /// <summary>
        /// Removal is allowed only on a line that needs a document and whose attachment has a
        /// non-blank name.
        /// </summary>
        public bool CanRemoveDocument()
        {
            if (ExcludeFromOpexNonPO || Status == "Over Budget")
            {
                return _attachedDocument != null &&
                       !string.IsNullOrWhiteSpace(_attachedDocument.Description);
            }
            return false;
        }

        private void RemoveDocument()
        {
            if (CanRemoveDocument())
            {
                var parameters = new DialogParameters
                {
                    Content = "Are you sure that you want to delete the document?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = value =>
                    {
                        // Only an explicit true result deletes the file; answering No or closing
                        // the dialog leaves the attachment in place.
                        if (Equals(value, true))
                        {
                            _attachedDocument = null;
                            IsDocAdded = false;
                            // Removing the file changes no entity field, so the wrapper is marked
                            // dirty by hand to record the change.
                            if (!IsDirty)
                            {
                                AddIsDirty();
                            }
                            RaiseCommandChanges();
                        }
                    }
                };
                VMService.DialogService.Confirm(parameters);
            }

            // Raised after the confirm call regardless of the answer, and again inside the
            // callback when the file is deleted.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Gets the document attached to the line for upload (its name and local path), or null.
        /// </summary>
        public Lookup GetDocToUpload()
        {
            return _attachedDocument;
        }

        /// <summary>
        /// Only one document per line is allowed: adding needs a line that requires one, a non-null
        /// Status and no current attachment.
        /// </summary>
        private bool CanAddDocument()
        {
            if (ExcludeFromOpexNonPO || Status == "Over Budget")
            {
                if (Status == null)
                {
                    return false;
                }
                return _attachedDocument == null;
            }
            return false;
        }
        private void AddDocument()
        {
            if (CanAddDocument())
            {
                // Builds the dialog filter from name/extension pairs. For example, "PDF"/".pdf"
                // and "Word"/".docx" build "PDF|*.pdf|Word|*.docx|", and the trim then drops the
                // trailing bar. A null or empty list leaves the filter empty.
                string filter = "";
                if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any())
                {
                    foreach (CloudEntityExtensionDetail extensionDetails in _cloudEntityExtensionDetails)
                    {
                        filter = filter + extensionDetails.DetName + "|*" + extensionDetails.DetExtension + "|";
                    }
                    filter = filter.Trim(new char[] { '|'});
                }
                var parametersfile = new FileDialogParameters(true)
                {
                    Multiselect = false,
                    Filter = filter
                };

                VMService.DialogService.OpenFileDialog(parametersfile, (b, result) =>
                {
                    // A file is attached only when the dialog returns true and at least one name
                    // came back; otherwise the line stays without a document.
                    if (b == true)
                    {
                        if (result.FileNames != null && result.FileNames.Any())
                        {
                            // Description keeps the bare file name used by the remove check, and
                            // LongDescription keeps the full path used for preview and upload.
                            _attachedDocument = new Lookup()
                            {
                                Description = Path.GetFileNameWithoutExtension(result.FileName),
                                LongDescription = result.FileName
                            };
                            IsDocAdded = true;
                        }
                    }
                });
                
                // The preview opens only if an attachment is set by the time OpenFileDialog
                // returns; cancelling the preview drops the attachment again.
                if(_attachedDocument != null && !string.IsNullOrEmpty(_attachedDocument.LongDescription))
                {
                    var request = new DocumentPreviewRequest()
                    {
                        Files = new List<string>()
                        {
                            _attachedDocument.LongDescription
                        },
                        CanAddNewFiles = false,
                        CloseOnCancelAction = () =>
                        {
                            _attachedDocument = null;
                            IsDocAdded = false;
                        }
                    };
                    VMService.ModuleNavigationService.Common.NavigateToDocumentPreviewView(NavigationContext, request);
                }
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Each rule returns string.Empty when it is satisfied and a message otherwise. All four
        /// rules are waived when the line is neither excluded nor over budget, or when it is
        /// read-only. The document rule is also waived while Status is null.
        /// </summary>
        public void AddValidation()
        {

            AddPropertyValidation(() => IsDocAdded,
                () => Status == null ? string.Empty: (IsDocAdded || !ExcludeFromOpexNonPO && Status != "Over Budget" || IsReadOnly) ? string.Empty : "Document is required");

            AddPropertyValidation(() => ReasonDescription,
                () => ((!string.IsNullOrWhiteSpace(ReasonDescription)) || (!ExcludeFromOpexNonPO && Status != "Over Budget") || IsReadOnly) ? string.Empty : "Reason is required");

            AddPropertyValidation(() => SelectedReason,
                () => (SelectedReason != null || (!ExcludeFromOpexNonPO && Status != "Over Budget") || IsReadOnly) ? string.Empty : "Reason is required");

            AddPropertyValidation(() => Comment,
                () => ((!string.IsNullOrWhiteSpace(Comment)) || (!ExcludeFromOpexNonPO && Status != "Over Budget") || IsReadOnly) ? string.Empty : "Comment is required");
        }

        /// <summary>
        /// Drops the lazily created add command before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_addDocumentCommand != null)
            {
                _addDocumentCommand = null;
            }

            base.Cleanup();
        }

        /// <summary>
        /// This and the following properties are plain view-model state: they raise PropertyChanged
        /// but never touch the entity or its dirty flag.
        /// </summary>
        public string ReasonDescription
        {
            get { return _reasonDescription; }
            set
            {
                _reasonDescription = value;
                RaisePropertyChanged(() => ReasonDescription);
            }
        }

        public bool IsEttPresent
        {
            get { return _isEttPresent; }
            set
            {
                _isEttPresent = value;
                RaisePropertyChanged(() => IsEttPresent);
            }
        }

        public bool IsDocAdded
        {
            get { return _isDocAdded; }
            set
            {
                _isDocAdded = value;
                RaisePropertyChanged(() => IsDocAdded);
            }
        }

        /// <summary>
        /// Setting this does not update ReasonId; SelectedReason_Changed does both.
        /// </summary>
        public LookupViewModel SelectedReason
        {
            get { return _selectedReason; }
            set
            {
                _selectedReason = value;
                RaisePropertyChanged(() => SelectedReason);
            }
        }

        public SpecialisedObservableCollection<LookupViewModel> Reasons
        {
            get { return _reasons; }
            set
            {
                _reasons = value;
                RaisePropertyChanged(() => Reasons);
            }
        }

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                _isReadOnly = value;
                RaisePropertyChanged(() => IsReadOnly);
            }
        }
    }
}
