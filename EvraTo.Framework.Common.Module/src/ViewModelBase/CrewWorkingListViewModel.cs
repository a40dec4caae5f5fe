/*
 * Presents one CrewWorkingList record to a view. Most properties read and write the wrapped
 * Entity. They mark it dirty through AddConditionalIsDirty only when a value actually changes, and
 * raise a change notification on every write while Entity exists. A few values live only on the
 * view model: the icon name, the training booking list, the tab and sub-tab to select, a
 * dispensation view model and a document id; writing these raises a notification but never touches
 * dirty state. The constructors hand the base a fresh record and then run OnInitialised once to
 * pick the icon. Cleanup releases the training list before calling the base cleanup.
 */
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using Telerik.Windows.Controls;
using System.Windows.Threading;
using EnumsHelper = EvraTo.DataServices.Shared.Enumerations.EnumsHelper;
using System.Windows;
using EvraTo.DataServices.Shared.Interfaces;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewWorkingListViewModel : BaseEntityWrapper<CrewWorkingList>
    {
        #region "Private Members"

        /// <summary>
        /// Only some of these fields are used in this part of the class; the rest back members kept
        /// elsewhere in it.
        /// </summary>
        string _incompatibleSlots;
        /// <summary>
        /// Backs TrainingBookingList; Cleanup is the only method shown that calls Cleanup on the
        /// collection, and it reaches only the collection held at that moment.
        /// </summary>
        SpecialisedObservableCollection<CrewTraingBookingDetails> _trainingBookingList;
        DateTime _joiningDate;
        bool _isNavigateToServiceHistoryTab;
        string _appraisalId;
        string _onBoardAppraisalId;
        Type _crewBioTab;
        /// <summary>
        /// Nullable, so before any write these read as null rather than as the first enum member;
        /// they are written only through TabToBeSelected and SubTabToBeSelected.
        /// </summary>
        CrewBioDataTab? _tabToBeSelected;
        CrewBioDataSubTab? _subTabToBeSelected;
        /// <summary>
        /// Held by reference only; the CrewDispensationDetailViewModel setter replaces it with no
        /// equality check and no copy.
        /// </summary>
        CrewDispensationDetailViewModel _crewDispensationDetailViewModel;
        /// <summary>
        /// Backs DocumentId, which is kept on the view model and not on Entity, so writing it does
        /// not mark the record dirty.
        /// </summary>
        string _documentId;
        /// <summary>
        /// Holds a geometry resource name used as the icon, set once in OnInitialised.
        /// </summary>
        string _notToBeReEmployedIcon;
        #endregion
        #region "Public Properties"

        /// <summary>
        /// Each property below maps straight to a field of the wrapped CrewWorkingList. With no
        /// Entity the getter returns null or the default, and the setter ignores the value.
        /// </summary>
        public string CrewId
        {
            // The getter keeps no copy of the value, so it always returns what the current Entity
            // holds; with a null Entity it returns null instead of throwing.
            get { return Entity == null ? null : Entity.CrewId; }
            set
            {
                if (Entity != null)
                {
                    // The comparison stops the dirty flag being set when the same value is bound
                    // again.
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        // Example: with CrewId "C1" stored, setting "C1" skips this block and only
                        // raises the notification; setting "C2" writes it, calls
                        // AddConditionalIsDirty, then notifies.
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    // The notification is raised even without a change, so the view can refresh,
                    // but only when Entity exists.
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        /// <summary>
        /// The three name parts are stored separately; setting one never updates or clears the
        /// others, and no combined name is kept here.
        /// </summary>
        public string CrewForeName
        {
            get { return Entity == null ? null : Entity.CrewForeName; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal but null and an empty string as
                    // different, so replacing null with "" counts as a change and marks the record
                    // dirty.
                    if (!object.Equals(Entity.CrewForeName, value))
                    {
                        Entity.CrewForeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewForeName);
                }
            }
        }

        public string CrewSurName
        {
            get { return Entity == null ? null : Entity.CrewSurName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewSurName, value))
                    {
                        Entity.CrewSurName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewSurName);
                }
            }
        }

        public string CrewMiddleName
        {
            get { return Entity == null ? null : Entity.CrewMiddleName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewMiddleName, value))
                    {
                        Entity.CrewMiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewMiddleName);
                }
            }
        }

        public string CrewRank
        {
            get { return Entity == null ? null : Entity.CrewRank; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewRank, value))
                    {
                        Entity.CrewRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewRank);
                }
            }
        }

        /// <summary>
        /// CrewRankId and CrewRank are independent fields: writing the id does not refresh the rank
        /// text, so the two stay in step only if the caller sets both.
        /// </summary>
        public string CrewRankId
        {
            get { return Entity == null ? null : Entity.CrewRankId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewRankId, value))
                    {
                        Entity.CrewRankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewRankId);
                }
            }
        }

        public string CrewNationalityId
        {
            get { return Entity == null ? null : Entity.CrewNationalityId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewNationalityId, value))
                    {
                        Entity.CrewNationalityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewNationalityId);
                }
            }
        }

        public string PersonalCompanyNumber
        {
            get { return Entity == null ? null : Entity.PersonalCompanyNumber; }
            set
            {
                if (Entity != null)
                {
                    // String comparison here is ordinal and case-sensitive, so changing only the
                    // letter case, for example "ab" to "AB", is a change and marks the record
                    // dirty.
                    if (!object.Equals(Entity.PersonalCompanyNumber, value))
                    {
                        Entity.PersonalCompanyNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PersonalCompanyNumber);
                }
            }
        }

        public string CrewWorkingListId
        {
            get { return Entity == null ? null : Entity.CrewWorkingListId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewWorkingListId, value))
                    {
                        Entity.CrewWorkingListId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewWorkingListId);
                }
            }
        }

        /// <summary>
        /// Nullable, so an entry with no availability date shows as empty rather than as a default
        /// date.
        /// </summary>
        public DateTime? AvailableFrom
        {
            get { return Entity == null ? default(DateTime?) : Entity.AvailableFrom; }
            set
            {
                if (Entity != null)
                {
                    // Both sides are boxed nullable DateTime values, and DateTime equality
                    // compares ticks only. The same instant written with a different DateTimeKind
                    // therefore counts as unchanged, is not stored, and the old Kind stays in
                    // place.
                    if (!object.Equals(Entity.AvailableFrom, value))
                    {
                        Entity.AvailableFrom = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AvailableFrom);
                }
            }
        }

        public string CrewCurrentStatus
        {
            get { return Entity == null ? null : Entity.CrewCurrentStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewCurrentStatus, value))
                    {
                        Entity.CrewCurrentStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewCurrentStatus);
                }
            }
        }

        public bool IsCrewUsingMobileApp
        {
            get { return Entity == null ? default(bool) : Entity.IsCrewUsingMobileApp; }
            set
            {
                if (Entity != null)
                {
                    // Boxed booleans compare by value, so setting false on a record that already
                    // holds false raises only the notification.
                    if (!object.Equals(Entity.IsCrewUsingMobileApp, value))
                    {
                        Entity.IsCrewUsingMobileApp = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCrewUsingMobileApp);
                }
            }
        }

        /// <summary>
        /// DepartmentId and DepartmentName are set independently; neither setter looks up or
        /// updates the other.
        /// </summary>
        public string DepartmentId
        {
            get { return Entity == null ? null : Entity.DepartmentId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepartmentId, value))
                    {
                        Entity.DepartmentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentId);
                }
            }
        }

        public string DepartmentName
        {
            get { return Entity == null ? null : Entity.DepartmentName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepartmentName, value))
                    {
                        Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentName);
                }
            }
        }

        /// <summary>
        /// A change here marks the entry dirty like any user edit, so writing back a timestamp from
        /// a save will flag the record again.
        /// </summary>
        public DateTime? TimeStamp
        {
            get { return Entity == null ? default(DateTime?) : Entity.TimeStamp; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TimeStamp, value))
                    {
                        Entity.TimeStamp = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TimeStamp);
                }
            }
        }
        public string CrewPromotionHeaderId
        {
            get { return Entity == null ? null : Entity.CrewPromotionHeaderId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPromotionHeaderId, value))
                    {
                        Entity.CrewPromotionHeaderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPromotionHeaderId);
                }
            }
        }

        /// <summary>
        /// This is a three-state value: null means not set, which is different from false.
        /// </summary>
        public bool? IsPlanningApplicable
        {
            get { return Entity == null ? default(bool?) : Entity.IsPlanningApplicable; }
            set
            {
                if (Entity != null)
                {
                    // The comparison tells null apart from false: moving from null to false is a
                    // change that marks the record dirty, while false to false is not.
                    if (!object.Equals(Entity.IsPlanningApplicable, value))
                    {
                        Entity.IsPlanningApplicable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPlanningApplicable);
                }
            }
        }

        /// <summary>
        /// OnInitialised compares this status against the MustNotLose key to choose the icon;
        /// changing it later does not update the icon.
        /// </summary>
        public string NTBRStatusId
        {
            // NTBRShortCode, NTBRStatusDesc and NTBRColorCode below are separate fields and are
            // not derived from this id; each has to be written on its own.
            get { return Entity == null ? null : Entity.NTBRStatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NTBRStatusId, value))
                    {
                        Entity.NTBRStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NTBRStatusId);
                }
            }
        }

        public string NTBRShortCode
        {
            get { return Entity == null ? null : Entity.NTBRShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NTBRShortCode, value))
                    {
                        Entity.NTBRShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NTBRShortCode);
                }
            }
        }

        public string NTBRStatusDesc
        {
            get { return Entity == null ? null : Entity.NTBRStatusDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NTBRStatusDesc, value))
                    {
                        Entity.NTBRStatusDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NTBRStatusDesc);
                }
            }
        }

        /// <summary>
        /// Held as plain text; nothing here parses or checks the colour value before storing it.
        /// </summary>
        public string NTBRColorCode
        {
            get { return Entity == null ? null : Entity.NTBRColorCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NTBRColorCode, value))
                    {
                        Entity.NTBRColorCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NTBRColorCode);
                }
            }
        }

        public string RecruitmentCellId
        {
            get { return Entity == null ? null : Entity.RecruitmentCellId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RecruitmentCellId, value))
                    {
                        Entity.RecruitmentCellId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecruitmentCellId);
                }
            }
        }
        public string ContractId
        {
            get { return Entity == null ? null : Entity.ContractId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContractId, value))
                    {
                        Entity.ContractId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractId);
                }
            }
        }

        /// <summary>
        /// Stored exactly as given, with no format check on the address.
        /// </summary>
        public string CrewPrimaryEmailId
        {
            get { return Entity == null ? null : Entity.CrewPrimaryEmailId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPrimaryEmailId, value))
                    {
                        Entity.CrewPrimaryEmailId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPrimaryEmailId);
                }
            }
        }

        /// <summary>
        /// A navigation hint stored on the entity, yet setting it still counts as an edit and
        /// raises the dirty flag.
        /// </summary>
        public string NavigateSelectedTab
        {
            get { return Entity == null ? null : Entity.NavigateSelectedTab; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NavigateSelectedTab, value))
                    {
                        Entity.NavigateSelectedTab = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NavigateSelectedTab);
                }
            }
        }

        /// <summary>
        /// Kept in a view-model field, not on Entity, so setting it never calls
        /// AddConditionalIsDirty and never marks the record as edited.
        /// </summary>
        public string NotToBeReEmployedIcon
        {
            get
            {
                return _notToBeReEmployedIcon;
            }
            set
            {
                // No equality check: assigning the same name again still raises the notification.
                _notToBeReEmployedIcon = value;
                RaisePropertyChanged(() => NotToBeReEmployedIcon);
            }
        }

        /// <summary>
        /// The setter swaps the reference and notifies; a collection is cleaned up only in Cleanup,
        /// and only the one held at that time.
        /// </summary>
        public SpecialisedObservableCollection<CrewTraingBookingDetails> TrainingBookingList
        {
            get
            {
                return _trainingBookingList;
            }
            set
            {
                _trainingBookingList = value;
                RaisePropertyChanged(() => TrainingBookingList);
            }
        }

        #endregion

        #region "Constructor"

        /// <summary>
        /// The base is always given a new empty CrewWorkingList, so when OnInitialised runs every
        /// entity field is still null.
        /// </summary>
        public CrewWorkingListViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewWorkingList(), context, true, isStartMarkingDirty, true)
        {
            // Runs after the base constructor, so the entity and context are ready; values put
            // into Entity later do not run this again.
            OnInitialised();
        }

        /// <summary>
        /// Chains to the two-argument constructor with isStartMarkingDirty true, so OnInitialised
        /// still runs exactly once and the base receives the same fresh record.
        /// </summary>
        public CrewWorkingListViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// Assigns through the NotToBeReEmployedIcon property, so a PropertyChanged notification is
        /// raised from within the constructor, before any view can have bound to this instance.
        /// </summary>
        void OnInitialised()
        {
            // The status key is looked up through EnumsHelper.GetKeyValue rather than read from
            // the enum name. Only MustNotLose gets the authorised icon, and any other status, or
            // null, gets the ignored icon. Because the entity is new, the result at construction
            // depends on whether the key matches null.
            NotToBeReEmployedIcon = (NTBRStatusId == EnumsHelper.GetKeyValue(CrewNTBRStatus.MustNotLose)) ? "AuthorisedGeometry" : "MarkAsIgnoredGeometry";
        }

        /// <summary>
        /// Overrides the base cleanup so the training list is released first; the other view-model
        /// fields, such as the tab selections and DocumentId, are left as they are.
        /// </summary>
        public override void Cleanup()
        {
            // The training list is cleaned up and its reference dropped before base.Cleanup, so
            // the collection does not outlive the view model.
            if (TrainingBookingList != null)
            {
                // The null check matters because TrainingBookingList starts null and may never be
                // set; calling Cleanup on it would otherwise throw a NullReferenceException.
                TrainingBookingList.Cleanup();
                // Cleared through the property rather than the field, so a PropertyChanged
                // notification tells bound views the list is gone.
                TrainingBookingList = null;
            }
            // The base cleanup runs last, so it does its own teardown after the child collection
            // is gone.
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// These selection values are plain fields: the setter stores whatever it is given, null
        /// included, and raises the notification even when the value is unchanged.
        /// </summary>
        public Enumerations.CrewBioDataSubTab? SubTabToBeSelected
        {
            get { return _subTabToBeSelected; }
            set
            {
                _subTabToBeSelected = value;
                RaisePropertyChanged(() => SubTabToBeSelected);
            }
        }

        /// <summary>
        /// Independent of SubTabToBeSelected; setting a tab does not reset the sub-tab, so an
        /// earlier sub-tab remains until it is written again.
        /// </summary>
        public Enumerations.CrewBioDataTab? TabToBeSelected
        {
            get { return _tabToBeSelected; }
            set
            {
                _tabToBeSelected = value;
                RaisePropertyChanged(() => TabToBeSelected);
            }
        }

        /// <summary>
        /// Gets or sets the dispensation to open when the crew's dispensation tab is shown.
        /// </summary>
        public CrewDispensationDetailViewModel CrewDispensationDetailViewModel
        {
            get { return _crewDispensationDetailViewModel; }
            set
            {
                // Stored by reference with no equality check or copy; the notification is raised
                // on every assignment.
                _crewDispensationDetailViewModel = value;
                RaisePropertyChanged(() => CrewDispensationDetailViewModel);
            }
        }

        /// <summary>
        /// Gets or sets the document to select when the crew's certificates tab is shown.
        /// </summary>
        public string DocumentId
        {
            get { return _documentId; }
            set
            {
                // Null is accepted and notified like any other value; since the field is not on
                // Entity, no assignment here affects dirty state.
                _documentId = value;
                RaisePropertyChanged(() => DocumentId);
            }
        }
    }

}
