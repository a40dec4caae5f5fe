/*
 * Wraps a SEEMPDetailResponse contract for binding, with each entity-backed property reading
 * through to Entity and writing back only when the value really changes, then marking the view
 * model dirty and raising PropertyChanged. Both construction paths end in OnInitialised, which
 * picks a KPI status colour from StatusId once. NavigateSeempCommand combines caller-supplied
 * Paramters with this record's dates and SphId into a new dictionary and passes it to the
 * environmental management navigation service. Paramters must be assigned before the command runs,
 * or executing it does nothing.
 */
using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.EnvironmentManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using SEEMPDetailResponse = EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP.SEEMPDetailResponse;

namespace EvraTo.Framework.Common.Module.ViewModel.EnvironmentManagement
{
    public partial class SEEMPDetailResponseViewModel : BaseEntityWrapper<SEEMPDetailResponse>
    {
        /// <summary>
        /// Passes false as the third base argument where the empty-entity constructor passes true,
        /// and does not call OnCreated, so the status colour comes straight from the supplied
        /// entity's StatusId.
        /// </summary>
        public SEEMPDetailResponseViewModel(SEEMPDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #region Private fields
        /// <summary>
        /// Held on the view model rather than on Entity, so it keeps its value even when Entity is
        /// null; OnInitialised gives it a starting value.
        /// </summary>
        KPI _SEEMPStatusColor;
        /// <summary>
        /// Stays null until a caller assigns it; NavigateToSEEMP reads three of its keys each time
        /// the command runs.
        /// </summary>
        Dictionary<string, object> _paramters;
        #endregion
        #region Public properties
        public string VesselId
        {
            get
            {
                // With no Entity this reads as null, and the setter below ignores writes.
                return Entity != null ? Entity.VesselId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // The partial hook may rewrite the incoming value before it is compared.
                    OnVesselIdChanging(ref value);

                    // Dirty marking and the changed hook fire only on a real change.
                    // PropertyChanged is raised either way.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        this.OnVesselIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
        /// <summary>
        /// object.Equals compares the boxed nullable dates, so null against null counts as no
        /// change, and so does the same DateTime assigned again.
        /// </summary>
        public Nullable<DateTime> StartDate
        {
            get
            {
                return Entity != null ? Entity.StartDate : default(Nullable<DateTime>);
            }
            set
            {
                if (Entity != null)
                {
                    OnStartDateChanging(ref value);

                    if (!object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                        this.OnStartDateChanged();
                    }
                    this.RaisePropertyChanged(() => this.StartDate);
                }
            }
        }
        /// <summary>
        /// Stored exactly as given; the widening to the end of the day happens only in
        /// NavigateToSEEMP, not here.
        /// </summary>
        public Nullable<DateTime> EndDate
        {
            get
            {
                return Entity != null ? Entity.EndDate : default(Nullable<DateTime>);
            }
            set
            {
                if (Entity != null)
                {
                    OnEndDateChanging(ref value);

                    if (!object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                        this.OnEndDateChanged();
                    }
                    this.RaisePropertyChanged(() => this.EndDate);
                }
            }
        }
        /// <summary>
        /// Follows the same changing, compare, dirty, changed and notify order as VesselId.
        /// </summary>
        public string StatusShortCode
        {
            get
            {
                return Entity != null ? Entity.StatusShortCode : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnStatusShortCodeChanging(ref value);

                    if (!object.Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                        this.OnStatusShortCodeChanged();
                    }
                    this.RaisePropertyChanged(() => this.StatusShortCode);
                }
            }
        }
        public string StatusDescription
        {
            get
            {
                return Entity != null ? Entity.StatusDescription : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnStatusDescriptionChanging(ref value);

                    if (!object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                        this.OnStatusDescriptionChanged();
                    }
                    this.RaisePropertyChanged(() => this.StatusDescription);
                }
            }
        }
        /// <summary>
        /// Sent as ActivityId when navigating, so its current value at execution time is what the
        /// target receives.
        /// </summary>
        public string SphId
        {
            get
            {
                return Entity != null ? Entity.SphId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnSphIdChanging(ref value);

                    if (!object.Equals(Entity.SphId, value))
                    {
                        Entity.SphId = value;
                        AddConditionalIsDirty();
                        this.OnSphIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.SphId);
                }
            }
        }
        /// <summary>
        /// OnInitialised compares this value against the SeempStatus key values to choose
        /// SEEMPStatusColor.
        /// </summary>
        public string StatusId
        {
            get
            {
                return Entity != null ? Entity.StatusId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnStatusIdChanging(ref value);

                    if (!object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                        this.OnStatusIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.StatusId);
                }
            }
        }
        /// <summary>
        /// Unlike the entity-backed properties, this has no Entity check and no dirty marking, so
        /// recolouring never makes the record dirty.
        /// </summary>
        public KPI SEEMPStatusColor
        {
            get { return _SEEMPStatusColor; }
            set
            {
                Set(() => SEEMPStatusColor, ref _SEEMPStatusColor, value);
            }
        }
        /// <summary>
        /// Replacing the dictionary does not mark dirty; NavigateToSEEMP reads whatever instance is
        /// assigned when the command executes.
        /// </summary>
        public Dictionary<string, object> Paramters
        {
            get { return _paramters; }
            set
            {
                Set(() => Paramters, ref _paramters, value);
            }
        }

        #endregion
        #region Construction
        /// <summary>
        /// Wraps a fresh empty SEEMPDetailResponse. The status colour is derived once here from
        /// whatever StatusId holds at construction.
        /// </summary>
        public SEEMPDetailResponseViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new SEEMPDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so any StatusId it puts on the new entity is
            // what the colour choice sees.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Red is the default for any status not listed. Closed maps to blue, Awaiting Approval to
        /// red, and En Route, Open, Cancelled and Abandoned to green. The colour is not recomputed
        /// when StatusId changes later.
        /// </summary>
        private void OnInitialised()
        {
            SEEMPStatusColor = KPI.RedActive;
            // The branches are tested in order and stop at the first match, so at most one colour
            // replaces the red default; a StatusId matching no key keeps RedActive.
            if (StatusId == SeempStatus.EnRoute.GetKeyValue())
                SEEMPStatusColor = KPI.GreenActive;
            else if (StatusId == SeempStatus.Open.GetKeyValue())
                SEEMPStatusColor = KPI.GreenActive;
            else if (StatusId == SeempStatus.AwaitingApproval.GetKeyValue())
                SEEMPStatusColor = KPI.RedActive;
            else if (StatusId == SeempStatus.Cancelled.GetKeyValue())
                SEEMPStatusColor = KPI.GreenActive;
            else if (StatusId == SeempStatus.Closed.GetKeyValue())
                SEEMPStatusColor = KPI.Blue;
            else if (StatusId == SeempStatus.Abandoned.GetKeyValue())
                SEEMPStatusColor = KPI.GreenActive;
        }
        #endregion

        #region Partial Methods

        /// <summary>
        /// Under C# partial-method rules, any hook that no part of the class implements has its
        /// calls removed, so the setters still work without it. The Changing hooks take the value
        /// by ref, so an implementation can replace it before the equality check runs.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();

        partial void OnStartDateChanging(ref DateTime? value);
        partial void OnStartDateChanged();

        partial void OnEndDateChanging(ref DateTime? value);
        partial void OnEndDateChanged();

        partial void OnStatusShortCodeChanging(ref string value);
        partial void OnStatusShortCodeChanged();

        partial void OnStatusDescriptionChanging(ref string value);
        partial void OnStatusDescriptionChanged();

        partial void OnSphIdChanging(ref string value);
        partial void OnSphIdChanged();

        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged();

        #endregion
        #region Commands

        GalaSoft.MvvmLight.Command.RelayCommand _navigateSeempCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand NavigateSeempCommand
        {
            get
            {
                // Created on first read and reused after that. With no CanExecute delegate
                // supplied, the command always reports that it can run, even while Paramters is
                // null.
                return _navigateSeempCommand ?? (_navigateSeempCommand = new GalaSoft.MvvmLight.Command.RelayCommand(NavigateToSEEMP));
            }
        }

        #endregion

        #region Commands Method

        /// <summary>
        /// Does nothing until Paramters is set. Paramters must contain the VesselId, VesselName and
        /// IsVesselClickedKey keys, or the indexer throws KeyNotFoundException.
        /// </summary>
        private void NavigateToSEEMP()
        {

            if (Paramters != null)
            {
                // A missing start date is sent as DateTime.MinValue. An end date is widened to ten
                // seconds before the following midnight, so an end at any time of day becomes
                // 23:59:50 on that day. A missing end date is sent as MinValue.
                var param = new Dictionary<string, object>
                {
                    { "VesselId", Paramters["VesselId"] },
                    { "VesselName", Paramters["VesselName"] },
                    { "IsVesselClickedKey", Paramters["IsVesselClickedKey"] },
                    { "FromDate", StartDate ?? default(DateTime) },
                    { "ToDate", EndDate.HasValue? EndDate.Value.Date.AddDays(1).AddSeconds(-10): default(DateTime) },
                    { "ActivityId", SphId },
                };
                // Only the new dictionary is passed on, so Paramters is never changed. FromDate
                // keeps its time of day, while ToDate is moved to near the end of the day: an
                // EndDate of 5 March at 08:00 is sent as 5 March at 23:59:50.
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToSEEMP(param);
            }
        }

        #endregion

        /// <summary>
        /// Convenience overload that turns dirty marking on from the start by passing true.
        /// </summary>
        public SEEMPDetailResponseViewModel(SEEMPDetailResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Convenience overload for a new empty record, also passing true so dirty marking starts
        /// right away.
        /// </summary>
        public SEEMPDetailResponseViewModel(INavigationContext context) : this(context, true)
        {
        }
    }
}
