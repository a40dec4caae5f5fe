/*
 * Holds the editable state of an ad hoc job: task name, responsible crew, plan and estimated
 * completion dates, department and description, plus child collections for attached documents, the
 * crew list and other attendees. The constructor stores the vessel and job ids and a change
 * callback from the owner, then builds the document collection and the crew and attendee
 * collections from them. That callback is hooked to document collection changes and handed to both
 * crew collections, so changes in any child reach the owner. Setters of the editable values mark
 * the view model dirty on change, while the display-name setters do not. Validate checks every
 * document before the base rules, and Cleanup tears down the children and drops the callback.
 */
using System;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class AdhocJobDummyEntityViewModel : BaseViewModel
    {
        /// <summary>
        /// Owner's change callback, shared with the document, crew and attendee collections; set to
        /// null in Cleanup.
        /// </summary>
        private Action _raiseExternalChanges;

        private string _vesselId;

        private string _jobId;

        private string _taskName;
        public string TaskName
        {
            get { return _taskName; }
            set
            {
                if (Set(() => TaskName, ref _taskName, value))
                    AddIsDirty();
            }
        }

        private string _responsibleCrewId;
        public string ResponsibleCrewId
        {
            get { return _responsibleCrewId; }
            set
            {
                if (Set(() => ResponsibleCrewId, ref _responsibleCrewId, value))
                    AddIsDirty();
            }
        }

        private string _responsibleCrewName;
        /// <summary>
        /// Unlike ResponsibleCrewId, setting the display name alone never marks the view model
        /// dirty.
        /// </summary>
        public string ResponsibleCrewName
        {
            get { return _responsibleCrewName; }
            set { Set(() => ResponsibleCrewName, ref _responsibleCrewName, value); }
        }

        private DateTime? _planDate;
        public DateTime? PlanDate
        {
            get { return _planDate; }
            set
            {
                if (Set(() => PlanDate, ref _planDate, value))
                    AddIsDirty();
            }
        }

        private DateTime? _estimatedCompletionDate;
        public DateTime? EstimatedCompletionDate
        {
            get { return _estimatedCompletionDate; }
            set
            {
                if (Set(() => EstimatedCompletionDate, ref _estimatedCompletionDate, value))
                    AddIsDirty();
            }
        }

        private string _departmentId;
        public string DepartmentId
        {
            get { return _departmentId; }
            set
            {
                if (Set(() => DepartmentId, ref _departmentId, value))
                    AddIsDirty();
            }
        }

        private string _departmentName;
        public string DepartmentName
        {
            get { return _departmentName; }
            set { Set(() => DepartmentName, ref _departmentName, value); }
        }


        private string _taskDescription;
        public string TaskDescription
        {
            get { return _taskDescription; }
            set
            {
                if (Set(() => TaskDescription, ref _taskDescription, value))
                    AddIsDirty();
            }
        }

        private DocumentDetailCollectionViewModel _documentDetails;
        public DocumentDetailCollectionViewModel DocumentDetails
        {
            get { return _documentDetails; }
            set { Set(() => DocumentDetails, ref _documentDetails, value); }
        }

        private CrewListEntityCollectionViewModel _crewList;
        public CrewListEntityCollectionViewModel CrewList
        {
            get { return _crewList; }
            set { Set(() => CrewList, ref _crewList, value); }
        }

        private OtherAttendeesEditableCollectionViewModel _otherAttendeesList;
        public OtherAttendeesEditableCollectionViewModel OtherAttendeesList
        {
            get { return _otherAttendeesList; }
            set { Set(() => OtherAttendeesList, ref _otherAttendeesList, value); }
        }

        /// <summary>
        /// The ids and callback must be stored before the two Initialise calls, since both read
        /// these fields when building the child collections.
        /// </summary>
        public AdhocJobDummyEntityViewModel(INavigationContext navigationContext, string vesselId, string jobId, Action raiseExternalChanges) : base(navigationContext)
        {
            _jobId = jobId;
            _vesselId = vesselId;
            _raiseExternalChanges = raiseExternalChanges;
            InitialiseDocumentDetails();
            InitialiseCrewThirdPartyData();
        }

        public override bool Validate()
        {
            bool isValid = true;

            if (DocumentDetails != null && DocumentDetails.Any())
            {
                // item.Validate() comes before && so every document is validated even after one
                // fails; with three documents where the second is invalid, isValid turns false
                // there and the third is still validated.
                DocumentDetails.ToList().ForEach(item => isValid = item.Validate() && isValid);
            }

            // Documents were already validated above, so a base failure still leaves their own
            // validation state set.
            return base.Validate() && isValid;
        }

        private void InitialiseCrewThirdPartyData()
        {
            CrewList = new CrewListEntityCollectionViewModel(NavigationContext, _vesselId, _jobId, _raiseExternalChanges);
            OtherAttendeesList = new OtherAttendeesEditableCollectionViewModel(NavigationContext, _raiseExternalChanges);
        }

        private void InitialiseDocumentDetails()
        {
            // A collection that already exists is kept; only the event hookup and Refresh below
            // run on each call.
            if (DocumentDetails == null)
                DocumentDetails = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters
                {
                    SourceId = _jobId,
                    VesselId = _vesselId,
                    IsFinalSave = false,
                    DocumentSubModule = SubModule.Jobs,
                    Category = DocumentCategory.AdhocJob,
                    DctId = "",
                    IsLinkButtonVisible = false,
                    EtxId = "GLAS00000111"
                });
            // Every OnDocumentCollectionChanged raised by the collection runs the owner's
            // callback.
            DocumentDetails.OnDocumentCollectionChanged += _raiseExternalChanges;

            DocumentDetails.Refresh();
        }

        /// <summary>
        /// Each child is cleaned up and its backing field cleared directly, so no property change
        /// is raised while tearing down, and base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {   
            // Because each field is set to null after its cleanup, a second Cleanup call skips the
            // children.
            if (_documentDetails != null)
            {
                _documentDetails.Cleanup();
                _documentDetails = null;
            }
            if (_crewList != null)
            {
                _crewList.Cleanup();
                _crewList = null;
            }
            if (_otherAttendeesList != null)
            {
                _otherAttendeesList.Cleanup();
                _otherAttendeesList = null;
            }
            _raiseExternalChanges = null;
            base.Cleanup();
        }
    }
}
