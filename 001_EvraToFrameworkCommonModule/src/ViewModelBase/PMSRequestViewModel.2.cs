using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Txt;
using Telerik.Windows.Documents.FormatProviders.Html;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a PMSRequest that changes a job description. Both descriptions are kept as HTML, and
    /// owners are notified of comment and new-description edits.
    /// </summary>
    public class PMSRequestViewModel : BaseEntityWrapper<PMSRequest>
    {
        #region Event

        /// <summary>
        /// Public Action fields, not events, so any holder can replace or invoke them.
        /// ExternalChanges fires after Comments really changes, and NewJobDescriptionChanged after
        /// NewJobDescription really changes.
        /// </summary>
        public Action ExternalChanges;
        public Action NewJobDescriptionChanged;

        #endregion

        #region Constructors

        public PMSRequestViewModel(PMSRequest entity, INavigationContext context)
            : this(entity, context, true)
        { }

        public PMSRequestViewModel(PMSRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context: context, isStartMarkingDirty: isStartMarkingDirty)
        {
            OnInitialised();
        }

        public PMSRequestViewModel(INavigationContext context) 
            : this(context,true) 
        { }

        public PMSRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PMSRequest(), context: context, isNewInstance: true, isStartMarkingDirty: isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Leaves Entity unset and skips OnInitialised, so no HTML conversion or same-description
        /// check runs.
        /// </summary>
        public PMSRequestViewModel() { }

        #endregion

        #region Events

        private void OnInitialised()
        {
            // Runs before the HTML conversion below, so it compares the descriptions as stored. A
            // plain-text old description and an HTML new one with the same wording compare
            // unequal.
            CheckIfHasSameJobDescription();

            // Text already starting with "<!DOCTYPE html" is left as is; the check is
            // case-sensitive and ignores nothing before it. It writes to Entity directly, so it
            // marks nothing dirty and raises no notifications or NewJobDescriptionChanged.
            if(!string.IsNullOrWhiteSpace(OldJobDescription) && !OldJobDescription.StartsWith("<!DOCTYPE html"))
                Entity.OldJobDescription = SharedFunctions.GetJobDescriptionInHtmlFormat(Entity.OldJobDescription);

            if(!string.IsNullOrWhiteSpace(NewJobDescription) && !NewJobDescription.StartsWith("<!DOCTYPE html"))
                Entity.NewJobDescription = SharedFunctions.GetJobDescriptionInHtmlFormat(Entity.NewJobDescription);
        }

        private void OnNewJobDescriptionChanged()
        {
            RaiseNewJobDescriptionChanged();
            
        }

        private void OnCommentsChanged()
        {
            RaiseExternalChanges();
        }

        #endregion

        #region Properties

        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string RequestId
        {
            get { return Entity != null ? Entity.RequestId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestId, value))
                    {
                        Entity.RequestId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestId);
                }
            }
        }

        public string SourceId
        {
            get { return Entity != null ? Entity.SourceId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SourceId, value))
                    {
                        Entity.SourceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SourceId);
                }
            }
        }

        public string Source
        {
            get { return Entity != null ? Entity.Source : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Source, value))
                    {
                        Entity.Source = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Source);
                }
            }
        }

        public string Status
        {
            get { return Entity != null ? Entity.Status : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }

        public EditWorkOrderRequest EditRequest
        {
            get { return Entity != null ? Entity.EditRequest : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EditRequest, value))
                    {
                        Entity.EditRequest = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EditRequest);
                }
            }
        }

        public string NewJobDescription
        {
            get { return Entity != null ? Entity.NewJobDescription : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NewJobDescription, value))
                    {
                        Entity.NewJobDescription = value;
                        AddConditionalIsDirty();
                        // Raised before the PropertyChanged below, so handlers see the new value
                        // on the entity before bindings are told of it.
                        OnNewJobDescriptionChanged();
                    }
                    RaisePropertyChanged(() => NewJobDescription);
                }
            }
        }

        public string OldJobDescription
        {
            get { return Entity != null ? Entity.OldJobDescription : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OldJobDescription, value))
                    {
                        Entity.OldJobDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OldJobDescription);
                }
            }
        }

        public string RequestXml
        {
            get { return Entity != null ? Entity.RequestXml : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestXml, value))
                    {
                        Entity.RequestXml = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestXml);
                }
            }
        }

        public string Comments
        {
            get { return Entity != null ? Entity.Comments : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;
                        AddConditionalIsDirty();
                        OnCommentsChanged();
                    }
                    RaisePropertyChanged(() => Comments);
                }
            }
        }

        public string RequestorComments
        {
            get { return Entity != null ? Entity.RequestorComments : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestorComments, value))
                    {
                        Entity.RequestorComments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestorComments);
                }
            }
        }

        private bool _hasSameJobDescription;
        public bool HasSameJobDescription
        {
            get { return _hasSameJobDescription; }
            set { Set(() => HasSameJobDescription, ref _hasSameJobDescription, value); }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Converts both descriptions to plain text through Telerik's HTML import and text export.
        /// Returns false only when the old one has visible text and the new one yields only
        /// whitespace. A blank old description always passes.
        /// </summary>
        public bool CheckIfNewJobDescriptionIsValid()
        {
            if(!string.IsNullOrWhiteSpace(OldJobDescription))
            {
                ITextBasedDocumentFormatProvider txtFormatProvider = new TxtFormatProvider();
                HtmlFormatProvider htmlFormatProvider = new HtmlFormatProvider();

                string oldTxtDescription = txtFormatProvider.Export(htmlFormatProvider.Import(GetHtmlFormatDescription(OldJobDescription)));

                string newTxtDescription = txtFormatProvider.Export(htmlFormatProvider.Import(GetHtmlFormatDescription(NewJobDescription)));

                if (!string.IsNullOrWhiteSpace(oldTxtDescription) && string.IsNullOrWhiteSpace(newTxtDescription))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Returns an empty string for null or blank input, so the HTML import never gets null.
        /// </summary>
        private string GetHtmlFormatDescription(string description)
        {
            if(!string.IsNullOrWhiteSpace(description))
                return SharedFunctions.GetJobDescriptionInHtmlFormat(description);

            return string.Empty;
        }

        /// <summary>
        /// Sets the flag only when both descriptions are non-blank; otherwise it keeps its previous
        /// value, false when new. The comparison is ordinal and case-sensitive. It is called only
        /// during construction, so later edits do not update the flag.
        /// </summary>
        private void CheckIfHasSameJobDescription()
        {
            if(!string.IsNullOrWhiteSpace(OldJobDescription) && !string.IsNullOrWhiteSpace(NewJobDescription))
            {
                HasSameJobDescription = OldJobDescription.Equals(NewJobDescription);
            }      
        }

        private void RaiseNewJobDescriptionChanged()
        {
            NewJobDescriptionChanged?.Invoke();
        }

        private void RaiseExternalChanges()
        {
            ExternalChanges?.Invoke();
        }

        /// <summary>
        /// Drops the owners' delegates before the base cleanup, so this view model stops keeping
        /// their targets reachable.
        /// </summary>
        public override void Cleanup()
        {
            ExternalChanges = null;
            NewJobDescriptionChanged = null;
            base.Cleanup();
        }

        #endregion
    }
}
