/*
 * Extends the recruitment details view model with the lookup selections and visibility flags that
 * a status editor binds to. The constructors derive the initial flags from the loaded entity. The
 * two lookup setters copy the chosen Display text into RccRejectionReason and RecruitmentStatus,
 * and picking a status shows or hides the rejection input. Validate registers three rules on its
 * first call and then defers to the base, and Cleanup clears the lookup selections.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.Crew
{
    public class CrewRecruitmentDetailsWrapper : CrewRecruitmentDetailsViewModel
    {

        #region Constructors
        /// <summary>
        /// Passes false as the base's third argument, whereas the other constructor forwards the
        /// caller's value.
        /// </summary>
        public CrewRecruitmentDetailsWrapper(Contracts.Custom.Crew.CrewRecruitmentDetails entity,INavigationContext navigationContext) :
            base(entity, navigationContext, false)
        {
            // Text in either field is enough to show the remark or reason box; otherwise the flag
            // keeps its default of false.
            if (!string.IsNullOrEmpty(RccRejectionReason) || !string.IsNullOrEmpty(RccReasonNotes))
            {
                IsRemarkOrReasonVisible = true;
            }
            // Compared with the Rejected key value, the same value the status lookup setter
            // compares its Identifier against.
            IsRejectionVissible = RecruitmentStatusId == EnumsHelper.GetKeyValue(CrewRequirementStatus.Rejected);
        }

        public CrewRecruitmentDetailsWrapper(Contracts.Custom.Crew.CrewRecruitmentDetails entity, INavigationContext navigationContext, bool isSetStartDirty) :
            base(entity, navigationContext, isSetStartDirty)
        {
            if (!string.IsNullOrEmpty(RccRejectionReason) || !string.IsNullOrEmpty(RccReasonNotes))
            {
                IsRemarkOrReasonVisible = true;
            }
            IsRejectionVissible = RecruitmentStatusId == EnumsHelper.GetKeyValue(CrewRequirementStatus.Rejected);
        }
        #endregion

        #region Properties

        private bool _isRejectionVissible;
        /// <summary>
        /// Set from the stored status id in the constructors and from SelectedRecruitmentStatus
        /// afterwards.
        /// </summary>
        public bool IsRejectionVissible
        {
            get { return _isRejectionVissible; }
            set
            {
                if (!Equals(_isRejectionVissible, value))
                {
                    _isRejectionVissible = value;
                    RaisePropertyChanged(() => IsRejectionVissible);
                }
            }
        }

        /// <summary>
        /// Lookup value for the selected rejection reason
        /// </summary>
        private Lookup _selectedRejectionReason;
        /// <summary>
        /// Copies Display into RccRejectionReason. Setting null leaves the previously copied text
        /// in place.
        /// </summary>
        public Lookup SelectedRejectionReason
        {
            get { return _selectedRejectionReason; }
            set
            {
                if (!Equals(_selectedRejectionReason, value))
                {
                    _selectedRejectionReason = value;

                    if (_selectedRejectionReason != null)
                    {
                        RccRejectionReason = _selectedRejectionReason.Display;
                    }
                    RaisePropertyChanged(() => SelectedRejectionReason);
                }
            }
        }

        private Lookup _selectedRecruitmentStatus;
        /// <summary>
        /// Lookup value for the selected recruitment status
        /// </summary>
        public Lookup SelectedRecruitmentStatus
        {
            get { return _selectedRecruitmentStatus; }
            set
            {
                if (!Equals(_selectedRecruitmentStatus, value))
                {
                    _selectedRecruitmentStatus = value;

                    if (_selectedRecruitmentStatus != null)
                    {
                        RecruitmentStatus = _selectedRecruitmentStatus.Display;
                        // An Identifier equal to the Rejected key value shows the rejection input,
                        // and any other status hides it. A null selection changes neither the
                        // status text nor this flag.
                        if (SelectedRecruitmentStatus.Identifier == EnumsHelper.GetKeyValue(CrewRequirementStatus.Rejected))
                        {
                            IsRejectionVissible = true;
                        }
                        else
                        {
                            IsRejectionVissible = false;
                        }
                    }
                    RaisePropertyChanged(() => SelectedRecruitmentStatus);
                }
            }
        }

        /// <summary>
        /// Flag to detremine whether remark or reason textbox should be visible or not
        /// </summary>
        private bool _isRemarkOrReasonVisible;
        public bool IsRemarkOrReasonVisible
        {
            get { return _isRemarkOrReasonVisible; }
            set
            {
                if (!Equals(_isRemarkOrReasonVisible, value))
                {
                    _isRemarkOrReasonVisible = value;
                    RaisePropertyChanged(() => IsRemarkOrReasonVisible);
                }
            }
        }

        /// <summary>
        /// Flag to determine whether the status can be modified or not
        /// </summary>
        private bool _canModifyStatus = true;
        /// <summary>
        /// Starts as true; the code here only stores the value and announces changes.
        /// </summary>
        public bool CanModifyStatus
        {
            get { return _canModifyStatus; }
            set
            {
                if (!Equals(_canModifyStatus, value))
                {
                    _canModifyStatus = value;
                    RaisePropertyChanged(() => CanModifyStatus);
                }
            }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Rules are added on the first call, and the ContainsKey guards stop repeated calls from
        /// registering duplicates; base.Validate then runs.
        /// </summary>
        public override bool Validate()
        {
            if (!ValidationRules.ContainsKey(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => SelectedRejectionReason)))
            {
                AddPropertyValidation(() => SelectedRejectionReason, () =>
                {
                    // Rules in this method signal that there is no error with string.Empty.
                    string strReasonMessage = string.Empty;
                    if (SelectedRecruitmentStatus != null)
                    {
                        // Applies only while the chosen status is Rejected. A missing reason, or
                        // one whose Identifier converts to 0 (for example "0"), counts as blank.
                        if (SelectedRecruitmentStatus.Identifier == EnumsHelper.GetKeyValue(CrewRequirementStatus.Rejected) &&
                           (SelectedRejectionReason == null || (SelectedRejectionReason != null && Convert.ToInt32(SelectedRejectionReason.Identifier) ==
                           0)))
                        {
                            strReasonMessage = "Reason cannot be blank.";
                        }
                    }
                    return strReasonMessage;
                });
            }

            if (!ValidationRules.ContainsKey(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => RccRejectionReason)))
            {
                AddPropertyValidation(() => RccRejectionReason, () =>
                {
                    string strReasonMessage = string.Empty;
                    // Checks the copied text rather than the lookup, and compares against the
                    // Rejected description rather than its key value, because RecruitmentStatus
                    // holds text copied from Display.
                    if (string.IsNullOrWhiteSpace(RccRejectionReason) && RecruitmentStatus == EnumsHelper.GetDescription(CrewRequirementStatus.Rejected))
                    {
                        strReasonMessage = "Rejection Reason cannot be blank.";
                    }
                    return strReasonMessage;
                });
            }

            if (!ValidationRules.ContainsKey(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => RecruitmentStatus)))
            {
                AddPropertyValidation(() => RecruitmentStatus, () =>
                {
                    string strReasonMessage = string.Empty;
                    if (string.IsNullOrWhiteSpace(RecruitmentStatus) &&
                        (RecruitmentStatus != EnumsHelper.GetDescription(CrewRequirementStatus.Deferred) ||
                        RecruitmentStatus != EnumsHelper.GetDescription(CrewRequirementStatus.Rejected) ||
                        RecruitmentStatus != EnumsHelper.GetDescription(CrewRequirementStatus.Cancelled)))
                    {
                        strReasonMessage = "Recruitment status cannot be blank.";
                    }
                    return strReasonMessage;
                });
            }

            return base.Validate();
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Nulling the selections goes through their setters, which raise notification but leave
        /// RccRejectionReason and RecruitmentStatus as they were.
        /// </summary>
        public override void Cleanup()
        {
            if (SelectedRejectionReason != null)
            {
                SelectedRejectionReason = null;
            }

            if (SelectedRecruitmentStatus != null)
            {
                SelectedRecruitmentStatus = null;
            }

            base.Cleanup();
        }
        #endregion

    }
}
