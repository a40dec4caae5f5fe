/*
 * Plain notifying properties for the job view model: each getter returns its backing field, and
 * each setter stores the value and raises PropertyChanged for that property, even when the value
 * is the same. None of them touches an entity or calls a dirty-tracking method. Counts, flags and
 * the library and ad-hoc job objects are stored independently, and no setter here updates another
 * property.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The job's state that the steps of the job wizard share: the chosen library or ad-hoc job,
    /// its task breakdown, crew, permits and attachments, and the step flags.
    /// </summary>
    public partial class JSAJobDetailViewModel
    {
        public String CriticalFlagDescription
        {
            get { return _criticalFlagDescription; }
            set
            {
                _criticalFlagDescription = value;
                RaisePropertyChanged(() => CriticalFlagDescription);
            }
        }

        public String Responsibility
        {
            get { return _responsibility; }
            set
            {
                _responsibility = value;
                RaisePropertyChanged(() => Responsibility);
            }
        }

        public String SystemAreaPath
        {
            get { return _systemAreaPath; }
            set
            {
                _systemAreaPath = value;
                RaisePropertyChanged(() => SystemAreaPath);
            }
        }

        /// <summary>
        /// Assigning a new collection notifies bindings of the swap; adding or removing rows inside
        /// the current collection does not go through this setter.
        /// </summary>
        public SpecialisedObservableCollection<JSATaskBreakdownDetailViewModel> TaskBreakdownList
        {
            get { return _taskBreakdownList; }
            set
            {
                _taskBreakdownList = value;
                RaisePropertyChanged(() => TaskBreakdownList);
            }
        }

        /// <summary>
        /// Replaced only as a whole; a null assignment is stored as given and raised like any other
        /// value.
        /// </summary>
        public SpecialisedObservableCollection<JSACrewDetailViewModel> CrewList
        {
            get { return _crewList; }
            set
            {
                _crewList = value;
                RaisePropertyChanged(() => CrewList);
            }
        }

        /// <summary>
        /// A stored value, not a computed one: nothing in this setter recounts hazards from
        /// TaskBreakdownList, so it keeps whatever was last assigned.
        /// </summary>
        public Int32 HazardCount
        {
            get { return _hazardCount; }
            set
            {
                _hazardCount = value;
                RaisePropertyChanged(() => HazardCount);
            }
        }

        public Boolean OtherSafetyAvailable
        {
            get { return _otherSafetyAvailable; }
            set
            {
                _otherSafetyAvailable = value;
                RaisePropertyChanged(() => OtherSafetyAvailable);
            }
        }

        /// <summary>
        /// Typed as Object, so any value is accepted and consumers must handle its runtime type.
        /// </summary>
        public Object AttachmentObject
        {
            get { return _attachmentObject; }
            set
            {
                _attachmentObject = value;
                RaisePropertyChanged(() => AttachmentObject);
            }
        }

        public Boolean IsInEditMode
        {
            get { return _isInEditMode; }
            set
            {
                _isInEditMode = value;
                RaisePropertyChanged(() => IsInEditMode);
            }
        }

        /// <summary>
        /// Kept separately from WorkAuthorityResponsiblePerson; setting either one leaves the other
        /// as it was.
        /// </summary>
        public Boolean IsWorkAuthorityResponsiblePersonNo
        {
            get { return _isWorkAuthorityResponsiblePersonNo; }
            set
            {
                _isWorkAuthorityResponsiblePersonNo = value;
                RaisePropertyChanged(() => IsWorkAuthorityResponsiblePersonNo);
            }
        }

        public String WorkAuthorityResponsiblePerson
        {
            get { return _workAuthorityResponsiblePerson; }
            set
            {
                _workAuthorityResponsiblePerson = value;
                RaisePropertyChanged(() => WorkAuthorityResponsiblePerson);
            }
        }

        public Boolean IsHazardIdentificationVisible
        {
            get { return _isHazardIdentificationVisible; }
            set
            {
                _isHazardIdentificationVisible = value;
                RaisePropertyChanged(() => IsHazardIdentificationVisible);
            }
        }

        /// <summary>
        /// Like HazardCount, this holds the last assigned number and is not derived here from
        /// LinkedAdhocJobPermits.
        /// </summary>
        public Int32 PermitCount
        {
            get { return _permitCount; }
            set
            {
                _permitCount = value;
                RaisePropertyChanged(() => PermitCount);
            }
        }

        public Boolean IsVisibleEpermitLinkOrAdd
        {
            get { return _isVisibleEpermitLinkOrAdd; }
            set
            {
                _isVisibleEpermitLinkOrAdd = value;
                RaisePropertyChanged(() => IsVisibleEpermitLinkOrAdd);
            }
        }

        /// <summary>
        /// Library and ad-hoc job details are independent fields; assigning one does not clear the
        /// other.
        /// </summary>
        public JsaLibraryJobDetailViewModel JsaLibraryJobDetails
        {
            get { return _jsaLibraryJobDetails; }
            set
            {
                _jsaLibraryJobDetails = value;
                RaisePropertyChanged(() => JsaLibraryJobDetails);
            }
        }

        public WorkPlanningDetailResponse AdhocJobDetails
        {
            get { return _adhocJobDetails; }
            set
            {
                _adhocJobDetails = value;
                RaisePropertyChanged(() => AdhocJobDetails);
            }
        }

        /// <summary>
        /// A plain List, so adding or removing items in place raises no change notification; only
        /// reassigning this property notifies bindings.
        /// </summary>
        public List<LinkedWorkPlanningEPermitResponse> LinkedAdhocJobPermits
        {
            get { return _linkedAdhocJobPermits; }
            set
            {
                _linkedAdhocJobPermits = value;
                RaisePropertyChanged(() => LinkedAdhocJobPermits);
            }
        }
    }
}
