/*
 * Wraps a lube oil report approval request so an approver can set the decision and the remarks.
 * Four string properties pass straight through to the entity, mark it dirty only on a real change
 * and raise notification whenever an entity is present. The IsApproveReport and IsReopenReport
 * flags are view-only state that write a status key into MlaIdStatus. Every constructor registers
 * a rule that requires Remarks.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.DataServices.Shared.Enumerations.Vessel;

using EvraTo.Framework.Common.Model.Marine.LubeOilConsumption;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.LubeOilConsumption
{
    #region Public Class ApproveLubeOilReportRequestViewModel

    public partial class ApproveLubeOilReportRequestViewModel : BaseEntityWrapper<ApproveLubeOilReportRequest>
        {
        /// <summary>
        /// Held only on this view model and never copied to the entity; its effect reaches the
        /// entity only through the status key it writes into MlaIdStatus.
        /// </summary>
        private bool _isApproveReport;
        private bool _isReopenReport;

        #region Public Properties

                public string VesselId
                {
                    get { return Entity != null ? Entity.VesselId: null; }
                    set 
                    {
                        if (Entity != null)
                        {
                            // Dirty marking happens only on a real change, but the notification
                            // below is raised even when an equal value is assigned.
                            if (!object.Equals(Entity.VesselId, value))
                            {
                                Entity.VesselId = value;
                                AddConditionalIsDirty();
                                }

                            RaisePropertyChanged(() => VesselId);
                        }
                    }
                }
                    
                public string LosId
                {
                    get { return Entity != null ? Entity.LosId: null; }
                    set 
                    {
                        if (Entity != null)
                        {
                            if (!object.Equals(Entity.LosId, value))
                            {
                                Entity.LosId = value;
                                AddConditionalIsDirty();
                                }

                            RaisePropertyChanged(() => LosId);
                        }
                    }
                }
                    
                public string MlaIdStatus
                {
                    get { return Entity != null ? Entity.MlaIdStatus: null; }
                    set 
                    {
                        if (Entity != null)
                        {
                            // Receives the status key written by the two flag setters. It can also
                            // be set directly, in which case the flags are not updated to match.
                            if (!object.Equals(Entity.MlaIdStatus, value))
                            {
                                Entity.MlaIdStatus = value;
                                AddConditionalIsDirty();
                                }

                            RaisePropertyChanged(() => MlaIdStatus);
                        }
                    }
                }
                    
                public string Remarks
                {
                    get { return Entity != null ? Entity.Remarks: null; }
                    set 
                    {
                        if (Entity != null)
                        {
                            if (!object.Equals(Entity.Remarks, value))
                            {
                                Entity.Remarks = value;
                                AddConditionalIsDirty();
                                }

                            RaisePropertyChanged(() => Remarks);
                        }
                    }
                }

        #endregion

        #region Constructors

        /// <summary>
        /// Turns on dirty marking from the start; use the three-argument constructor to choose
        /// otherwise.
        /// </summary>
        public ApproveLubeOilReportRequestViewModel(ApproveLubeOilReportRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public ApproveLubeOilReportRequestViewModel(ApproveLubeOilReportRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

                /// <summary>
                /// Starts from a new empty request; like the other constructors it runs
                /// OnInitialised, so the Remarks rule is registered for every instance.
                /// </summary>
                public ApproveLubeOilReportRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
                    : base(new ApproveLubeOilReportRequest(), context, true, isStartMarkingDirty)
                {
                    OnInitialised();
                }

                /// <summary>
                /// On a change to true, the status is set to APPROVED; clearing the flag or
                /// setting the same value again does nothing.
                /// </summary>
                public bool IsApproveReport
                {
                    get { return _isApproveReport; }
                    set
                    {
                        // Set reports whether the stored flag changed, and the status is written
                        // only when it did and the new value is true. Assigning true twice in a
                        // row therefore writes APPROVED once.
                        if (Set(() => IsApproveReport, ref _isApproveReport, value) && value)
                            MlaIdStatus = LubeOilConsumptionStatus.APPROVED.GetKeyValue();
                    }
                }
                /// <summary>
                /// If both flags change, the last change that sets a status decides MlaIdStatus.
                /// </summary>
                public bool IsReopenReport
                {
                    get { return _isReopenReport; }
                    set
                    {
                        if (Set(() => IsReopenReport, ref _isReopenReport, value))
                            MlaIdStatus = LubeOilConsumptionStatus.REOPEN.GetKeyValue();
                    }
                }

        private void OnInitialised()
        {
            AddValidation();
        }

        private void AddValidation()
        {
            // Whitespace-only remarks count as missing: "   " returns the message, while "OK"
            // returns an empty string, which this rule uses to mean no error.
            AddPropertyValidation(() => Remarks, () =>
            {
                if (string.IsNullOrWhiteSpace(Remarks))
                {
                    return "Please enter approver remarks.";
                    }
                return string.Empty;
            });
        }
        #endregion

        }

    #endregion
    }
