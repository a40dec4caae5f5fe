/*
 * Wraps a DocumentInfo entity and exposes its fields as bindable properties that read through to
 * Entity. Setters write back and call AddConditionalIsDirty only on a real change, and they raise
 * PropertyChanged on every assignment while an entity exists. The second part of the partial class
 * adds an open-document command. OpenDocumentCommand is built on first use and is enabled only
 * while DocMasterId holds non-blank text. When executed, it raises OpenDocumentRequested with
 * DocMasterId as the argument and leaves the actual opening to subscribers. Cleanup releases the
 * command and detaches every subscriber before running the base cleanup.
 */
using System;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Crew;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Implements a view model for the DocumentInfo class.
    /// </summary>
    public partial class DocumentInfoViewModel : BaseEntityWrapper<DocumentInfo>
    {
        /// <summary>
        /// Gets or sets the value of CrewDocumentId.
        /// </summary>
        public string CrewDocumentId
        {
            // Returns null when no entity is wrapped, so bindings show an empty value instead of
            // failing.
            get { return Entity != null ? Entity.CrewDocumentId : null; }

            set
            {
                if (Entity != null)
                {
                    // object.Equals on strings is an ordinal, case-sensitive value comparison, so
                    // only a differing string reaches the dirty marking below.
                    if (!object.Equals(Entity.CrewDocumentId, value))
                    {
                        Entity.CrewDocumentId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewDocumentId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of DocumentName.
        /// </summary>
        public string DocumentName
        {
            get { return Entity != null ? Entity.DocumentName : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocumentName, value))
                    {
                        Entity.DocumentName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DocumentName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of DocumentNumber.
        /// </summary>
        public string DocumentNumber
        {
            get { return Entity != null ? Entity.DocumentNumber : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocumentNumber, value))
                    {
                        Entity.DocumentNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DocumentNumber);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of IssueDate.
        /// </summary>
        public DateTime? IssueDate
        {
            get { return Entity != null ? Entity.IssueDate : null; }

            set
            {
                if (Entity != null)
                {
                    // IssueDate and ExpiryDate are stored independently; no check here ties one to
                    // the other.
                    if (!object.Equals(Entity.IssueDate, value))
                    {
                        Entity.IssueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IssueDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of ExpiryDate.
        /// </summary>
        public DateTime? ExpiryDate
        {
            get { return Entity != null ? Entity.ExpiryDate : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExpiryDate, value))
                    {
                        Entity.ExpiryDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ExpiryDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of CountryIssue.
        /// </summary>
        public string CountryIssue
        {
            get { return Entity != null ? Entity.CountryIssue : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CountryIssue, value))
                    {
                        Entity.CountryIssue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CountryIssue);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of Cancelled.
        /// </summary>
        public bool Cancelled
        {
            // With no entity this reads false, which a caller cannot tell apart from a document
            // whose Cancelled flag really is false.
            get { return Entity != null ? Entity.Cancelled : false; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Cancelled, value))
                    {
                        Entity.Cancelled = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Cancelled);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of DocumentReference.
        /// </summary>
        public string DocumentReference
        {
            get { return Entity != null ? Entity.DocumentReference : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocumentReference, value))
                    {
                        Entity.DocumentReference = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DocumentReference);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of DocMasterId.
        /// </summary>
        public string DocMasterId
        {
            // DocMasterId also gates OpenDocumentCommand and is the value passed to
            // OpenDocumentRequested. Its setter raises PropertyChanged for DocMasterId only and
            // does nothing for the command.
            get { return Entity != null ? Entity.DocMasterId : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocMasterId, value))
                    {
                        Entity.DocMasterId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DocMasterId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of IsValidPrimary.
        /// </summary>
        public bool IsValidPrimary
        {
            // As with Cancelled, a missing entity reads as false here.
            get { return Entity != null ? Entity.IsValidPrimary : false; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsValidPrimary, value))
                    {
                        Entity.IsValidPrimary = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsValidPrimary);
                }
            }
        }
    }

    public partial class DocumentInfoViewModel
    {
        #region Fields

        /// <summary>
        /// Backing field for the lazily built command. It is null until OpenDocumentCommand is
        /// first read and again after Cleanup; in both cases the next read builds a new command.
        /// </summary>
        private RelayCommand _openDocumentCommand;

        #endregion Fields

        #region Properties

        /// <summary>
        /// The ?? assignment creates the RelayCommand once and then returns the cached instance,
        /// with CanOpenDocument as its can-execute check.
        /// </summary>
        public RelayCommand OpenDocumentCommand
            => _openDocumentCommand ?? (_openDocumentCommand = new RelayCommand(OpenDocument, CanOpenDocument));

        #endregion Properties

        #region Methods

        private void OpenDocument()
        {
            // Checked again because Execute can be called directly, bypassing the can-execute
            // check. A blank DocMasterId therefore never raises the event.
            if (CanOpenDocument())
            {
                // The null-conditional call reads the event delegate once. It does nothing when
                // there are no subscribers, and it cannot fail if the last subscriber detaches
                // between the check and the call.
                OpenDocumentRequested?.Invoke(this, DocMasterId);
            }
        }
        #endregion Methods

        private bool CanOpenDocument()
        {
            // IsNullOrWhiteSpace rejects null, "" and whitespace alone such as "  ", so only an id
            // with visible characters enables the command.
            return !string.IsNullOrWhiteSpace(DocMasterId);
        }

        #region "Events"

        /// <summary>
        /// Occurs when [open document requested].
        /// </summary>
        public event EventHandler<string> OpenDocumentRequested;

        #endregion

        public override void Cleanup()
        {
            // Dropping the cached command releases it; reading OpenDocumentCommand afterwards
            // would create a fresh one.
            _openDocumentCommand = null;

            if(OpenDocumentRequested != null)
            {
                // GetInvocationList returns an array of the current handlers, so removing them one
                // by one inside the loop does not disturb the iteration.
                foreach (EventHandler<string> @delegate in OpenDocumentRequested.GetInvocationList())
                {
                    OpenDocumentRequested -= @delegate;
                }

                // Setting the event's backing field to null leaves no handler referenced after the
                // loop.
                OpenDocumentRequested = null;
            }
            
            // The base cleanup runs only after this class has released its own command and
            // handlers.
            base.Cleanup();
        }
    }
}
