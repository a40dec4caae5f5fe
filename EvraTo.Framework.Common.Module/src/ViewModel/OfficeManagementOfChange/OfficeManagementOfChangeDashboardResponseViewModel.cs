/*
 * Wraps one dashboard row for binding. Four vessel fields and eleven stage counts read and write
 * through to the wrapped entity, and eleven LandingPageDetails tiles expose those counts for
 * display. The constructor creates an empty entity, runs OnCreated and then OnInitialised.
 * OnInitialised computes VesselAge and builds every tile from a copy of its count, with one shared
 * parameter dictionary. Each tile's command calls ActionMethod, which forwards to the
 * ActionCommandMethod delegate supplied by the owning screen. Checking the row broadcasts the
 * vessel id and name through the default messenger.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeManagementOfChange
{
    public partial class OfficeManagementOfChangeDashboardResponseViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.OfficeMoc.OfficeManagementOfChangeDashboardResponse>
    {
        /// <summary>
        /// These are the backing fields for the eleven tiles. They are still null while OnCreated
        /// runs. OnInitialised fills them through the matching public properties, so each
        /// assignment also raises a change notice.
        /// </summary>
        private LandingPageDetails _requestForChange;
        private LandingPageDetails _approvalPending;
        private LandingPageDetails _ready;
        private LandingPageDetails _inProgress;
        private LandingPageDetails _completed;
        private LandingPageDetails _temporaryClosed;
        private LandingPageDetails _permanentClosed;
        private LandingPageDetails _expiredPermits;
        private LandingPageDetails _openEscalations;
        private LandingPageDetails _approvedEscalations;
        private LandingPageDetails _finalApprovalPending;
        #region Model Properties

        /// <summary>
        /// The SuppressMessage attributes on these properties only affect code-analysis tooling.
        /// They do not change how any getter or setter behaves at run time.
        /// </summary>
        [SuppressMessage("Runtime Code Coverage", "1306:AddComWrapper.", Justification = "ReSharper generated code -- manual intervention is not possible")]
        public string VesselId
        {
            // Returns null while no entity is wrapped, so bindings show an empty value instead of
            // throwing.
            get
            {
                return this.Entity != null ? this.Entity.VesselId : default(string);
            }
            // Setter order: the changing hook may rewrite the value first, the entity is written
            // and marked dirty only on a real change, and the change notice is raised either way.
            // With no entity the assignment is dropped without notice.
            set
            {
                // With no entity, this test skips the hooks as well as the notice. A partial
                // implementation therefore never sees a value that is then thrown away.
                if (this.Entity != null)
                {
                    // Passed by ref so a partial hook can adjust the incoming value before it is
                    // compared with the stored one.
                    this.OnVesselIdChanging(ref value);
                    // object.Equals on two strings compares their characters case-sensitively.
                    // Null over null, or "Alpha" over "Alpha", counts as no change, while "Alpha"
                    // to "alpha" counts as a change.
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        // The value goes straight into the wrapped entity. The VesselId getter and
                        // the IsChecked broadcast both read from there, so they pick up the new id
                        // at once.
                        this.Entity.VesselId = value;
                        // Marks the wrapper dirty only on an actual change. This is why setting
                        // the same id again does not flag unsaved edits.
                        this.AddConditionalIsDirty();
                        // OnVesselIdChanged runs after the entity is written and the dirty mark is
                        // added, but before the change notice. An implementation that reads
                        // VesselId already gets the new value.
                        this.OnVesselIdChanged();
                    }
                    // Raised even when the value was unchanged, so bound controls refresh after
                    // the changing hook has rewritten the value.
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        [SuppressMessage("Runtime Code Coverage", "1306:AddComWrapper.", Justification = "ReSharper generated code -- manual intervention is not possible")]
        public string VesselName
        {
            get
            {
                return this.Entity != null ? this.Entity.VesselName : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    // As with VesselId, the value that is compared and stored is whatever the
                    // changing hook leaves. A hook that sets value back to the current name turns
                    // the assignment into a no-op apart from the notice.
                    this.OnVesselNameChanging(ref value);
                    if (!object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                        this.OnVesselNameChanged();
                    }
                    // The IsChecked broadcast reads VesselName at send time, so a rename made here
                    // is carried by the next check. The copy held in Paramters does not change.
                    this.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        [SuppressMessage("Runtime Code Coverage", "1306:AddComWrapper.", Justification = "ReSharper generated code -- manual intervention is not possible")]
        public string VesselDescription
        {
            get
            {
                // VesselDescription is copied neither into Paramters nor into the messenger
                // payload, so tile clicks and check broadcasts never carry it.
                return this.Entity != null ? this.Entity.VesselDescription : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    // The description arrives by ref, so an implementation could, for example,
                    // trim it. The trimmed text is then what is compared, stored and reported in
                    // the notice.
                    this.OnVesselDescriptionChanging(ref value);
                    if (!object.Equals(this.Entity.VesselDescription, value))
                    {
                        this.Entity.VesselDescription = value;
                        this.AddConditionalIsDirty();
                        this.OnVesselDescriptionChanged();
                    }
                    this.RaisePropertyChanged(() => this.VesselDescription);
                }
            }
        }

        [SuppressMessage("Runtime Code Coverage", "1306:AddComWrapper.", Justification = "ReSharper generated code -- manual intervention is not possible")]
        public DateTime? VesselBuiltDate
        {
            get
            {
                // default(DateTime?) is null, so the date reads as null rather than
                // DateTime.MinValue when no entity is wrapped.
                return this.Entity != null ? this.Entity.VesselBuiltDate : default(DateTime?);
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVesselBuiltDateChanging(ref value);
                    // object.Equals on two nullable dates treats null and null as equal and
                    // compares set values by ticks only. The same ticks with a different
                    // DateTimeKind therefore count as no change and add no dirty mark.
                    if (!object.Equals(this.Entity.VesselBuiltDate, value))
                    {
                        this.Entity.VesselBuiltDate = value;
                        this.AddConditionalIsDirty();
                        this.OnVesselBuiltDateChanged();
                    }
                    this.RaisePropertyChanged(() => this.VesselBuiltDate);
                }
            }
        }

        /// <summary>
        /// The stage counts follow the same setter pattern. They read as 0 when no entity is
        /// wrapped, so a tile built before data arrives shows zero.
        /// </summary>
        [SuppressMessage("Runtime Code Coverage", "1306:AddComWrapper.", Justification = "ReSharper generated code -- manual intervention is not possible")]
        public int RequestForChangeCount
        {
            get
            {
                // Editing a count after OnInitialised does not update its tile, because the tile
                // copied the number when it was built.
                return this.Entity != null ? this.Entity.RequestForChangeCount : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Any int, negative values included, is stored as given unless the changing
                    // hook rewrites it. The setter applies no range check of its own.
                    this.OnRequestForChangeCountChanging(ref value);
                    // object.Equals boxes both ints and compares their values. Setting 4 over 4
                    // adds no dirty mark but still raises the notice, while 4 over 5 does both.
                    if (!object.Equals(this.Entity.RequestForChangeCount, value))
                    {
                        this.Entity.RequestForChangeCount = value;
                        this.AddConditionalIsDirty();
                        this.OnRequestForChangeCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.RequestForChangeCount);
                }
            }
        }

        [SuppressMessage("Runtime Code Coverage", "1306:AddComWrapper.", Justification = "ReSharper generated code -- manual intervention is not possible")]
        public int ApprovalPendingCount
        {
            get
            {
                return this.Entity != null ? this.Entity.ApprovalPendingCount : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnApprovalPendingCountChanging(ref value);
                    if (!object.Equals(this.Entity.ApprovalPendingCount, value))
                    {
                        this.Entity.ApprovalPendingCount = value;
                        this.AddConditionalIsDirty();
                        this.OnApprovalPendingCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.ApprovalPendingCount);
                }
            }
        }

        [SuppressMessage("Runtime Code Coverage", "1306:AddComWrapper.", Justification = "ReSharper generated code -- manual intervention is not possible")]
        public int ReadyCount
        {
            get
            {
                return this.Entity != null ? this.Entity.ReadyCount : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnReadyCountChanging(ref value);
                    if (!object.Equals(this.Entity.ReadyCount, value))
                    {
                        this.Entity.ReadyCount = value;
                        this.AddConditionalIsDirty();
                        this.OnReadyCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.ReadyCount);
                }
            }
        }

        [SuppressMessage("Runtime Code Coverage", "1306:AddComWrapper.", Justification = "ReSharper generated code -- manual intervention is not possible")]
        public int InProgressCount
        {
            get
            {
                return this.Entity != null ? this.Entity.InProgressCount : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnInProgressCountChanging(ref value);
                    if (!object.Equals(this.Entity.InProgressCount, value))
                    {
                        this.Entity.InProgressCount = value;
                        this.AddConditionalIsDirty();
                        this.OnInProgressCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.InProgressCount);
                }
            }
        }

        [SuppressMessage("Runtime Code Coverage", "1306:AddComWrapper.", Justification = "ReSharper generated code -- manual intervention is not possible")]
        public int CompletedCount
        {
            get
            {
                return this.Entity != null ? this.Entity.CompletedCount : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCompletedCountChanging(ref value);
                    if (!object.Equals(this.Entity.CompletedCount, value))
                    {
                        this.Entity.CompletedCount = value;
                        this.AddConditionalIsDirty();
                        this.OnCompletedCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.CompletedCount);
                }
            }
        }

        [SuppressMessage("Runtime Code Coverage", "1306:AddComWrapper.", Justification = "ReSharper generated code -- manual intervention is not possible")]
        public int TemporaryClosedCount
        {
            get
            {
                return this.Entity != null ? this.Entity.TemporaryClosedCount : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnTemporaryClosedCountChanging(ref value);
                    if (!object.Equals(this.Entity.TemporaryClosedCount, value))
                    {
                        // Temporary and permanent closures are separate entity values, each
                        // feeding its own tile. Nothing in this class adds them together or keeps
                        // a total in step with them.
                        this.Entity.TemporaryClosedCount = value;
                        this.AddConditionalIsDirty();
                        this.OnTemporaryClosedCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.TemporaryClosedCount);
                }
            }
        }

        [SuppressMessage("Runtime Code Coverage", "1306:AddComWrapper.", Justification = "ReSharper generated code -- manual intervention is not possible")]
        public int PermanentClosedCount
        {
            get
            {
                return this.Entity != null ? this.Entity.PermanentClosedCount : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnPermanentClosedCountChanging(ref value);
                    if (!object.Equals(this.Entity.PermanentClosedCount, value))
                    {
                        this.Entity.PermanentClosedCount = value;
                        this.AddConditionalIsDirty();
                        this.OnPermanentClosedCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.PermanentClosedCount);
                }
            }
        }

        [SuppressMessage("Runtime Code Coverage", "1306:AddComWrapper.", Justification = "ReSharper generated code -- manual intervention is not possible")]
        public int ExpiredPermitCount
        {
            get
            {
                return this.Entity != null ? this.Entity.ExpiredPermitCount : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnExpiredPermitCountChanging(ref value);
                    if (!object.Equals(this.Entity.ExpiredPermitCount, value))
                    {
                        this.Entity.ExpiredPermitCount = value;
                        this.AddConditionalIsDirty();
                        this.OnExpiredPermitCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.ExpiredPermitCount);
                }
            }
        }

        [SuppressMessage("Runtime Code Coverage", "1306:AddComWrapper.", Justification = "ReSharper generated code -- manual intervention is not possible")]
        public int OpenEscalationsCount
        {
            get
            {
                return this.Entity != null ? this.Entity.OpenEscalationsCount : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    // OpenEscalationsCount and ApprovedEscalationsCount are read independently. No
                    // code here derives one from the other or from the stage counts.
                    this.OnOpenEscalationsCountChanging(ref value);
                    if (!object.Equals(this.Entity.OpenEscalationsCount, value))
                    {
                        this.Entity.OpenEscalationsCount = value;
                        this.AddConditionalIsDirty();
                        this.OnOpenEscalationsCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.OpenEscalationsCount);
                }
            }
        }

        [SuppressMessage("Runtime Code Coverage", "1306:AddComWrapper.", Justification = "ReSharper generated code -- manual intervention is not possible")]
        public int ApprovedEscalationsCount
        {
            get
            {
                return this.Entity != null ? this.Entity.ApprovedEscalationsCount : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnApprovedEscalationsCountChanging(ref value);
                    if (!object.Equals(this.Entity.ApprovedEscalationsCount, value))
                    {
                        this.Entity.ApprovedEscalationsCount = value;
                        this.AddConditionalIsDirty();
                        this.OnApprovedEscalationsCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.ApprovedEscalationsCount);
                }
            }
        }

        [SuppressMessage("Runtime Code Coverage", "1306:AddComWrapper.", Justification = "ReSharper generated code -- manual intervention is not possible")]
        public int FinalApprovalPendingCount
        {
            get
            {
                return this.Entity != null ? this.Entity.FinalApprovalPendingCount : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    // FinalApprovalPendingCount is distinct from ApprovalPendingCount. Each is
                    // read from its own entity value and copied into its own tile.
                    this.OnFinalApprovalPendingCountChanging(ref value);
                    if (!object.Equals(this.Entity.FinalApprovalPendingCount, value))
                    {
                        this.Entity.FinalApprovalPendingCount = value;
                        this.AddConditionalIsDirty();
                        this.OnFinalApprovalPendingCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.FinalApprovalPendingCount);
                }
            }
        }


        #endregion
        #region Member Variables

        /// <summary>
        /// One dictionary is shared by every tile in this row, so a change made through one tile's
        /// ParametersData is seen by all of them.
        /// </summary>
        private Dictionary<string, object> _paramters;
        /// <summary>
        /// Backs IsSelected, a flag with no side effects in this class. By contrast, _isChecked
        /// drives the messenger broadcast.
        /// </summary>
        private bool _isSelected;
        /// <summary>
        /// Holds whatever CalculateVesselAge returned during OnInitialised. It lives on the view
        /// model rather than the entity, so changing the entity's date leaves it as it was.
        /// </summary>
        private int _vesselAge;
        private bool _isChecked;
        /// <summary>
        /// Public delegate field set by the owning screen. Every tile click is routed through
        /// ActionMethod to it.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;

        #endregion

        #region Public Properties

        /// <summary>
        /// Replacing the dictionary through this setter raises a notice but does not reach the
        /// tiles. Their ParametersData still points at the dictionary they were built with.
        /// </summary>
        [SuppressMessage("Runtime Code Coverage", "1306:AddComWrapper.", Justification = "ReSharper generated code -- manual intervention is not possible")]
        public Dictionary<string, object> Paramters
        {
            get
            {
                return this._paramters;
            }
            set
            {
                this.Set(() => this.Paramters, ref this._paramters, value);
            }
        }

        [SuppressMessage("Runtime Code Coverage", "1306:AddComWrapper.", Justification = "ReSharper generated code -- manual intervention is not possible")]
        public bool IsSelected
        {
            get
            {
                return this._isSelected;
            }
            set
            {
                this.Set(() => this.IsSelected, ref this._isSelected, value);
            }
        }


        [SuppressMessage("Runtime Code Coverage", "1306:AddComWrapper.", Justification = "ReSharper generated code -- manual intervention is not possible")]
        public int VesselAge
        {
            get
            {
                return this._vesselAge;
            }
            set
            {
                this.Set(() => this.VesselAge, ref this._vesselAge, value);
            }
        }
        /// <summary>
        /// Only a transition to true broadcasts the choice. Unchecking, or setting the same value
        /// again, sends nothing because Set returns false.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                // When Set returns true it has already stored the new value in _isChecked. A
                // recipient that reads IsChecked back during the broadcast therefore sees true.
                if (Set(() => IsChecked, ref _isChecked, value))
                {
                    // Checking two rows one after another sends two messages. This setter does not
                    // clear IsChecked on any other row.
                    if (value)
                    {

                        // Only the id and name are sent. Receivers look up the message by these
                        // key strings, so renaming a key breaks them silently.
                        var data = new Dictionary<string, object>
                        {
                            { "VesselId", VesselId },
                            { "VesselName", VesselName }
                        };
                        // The token scopes the broadcast to recipients registered with exactly
                        // this string.
                        Messenger.Default.Send(data, "ChoosedVessel");
                    }
                }
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Creates an empty entity, so at construction the identity values are null and the counts
        /// are 0.
        /// </summary>
        public OfficeManagementOfChangeDashboardResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Framework.Common.Model.Marine.OfficeMoc.OfficeManagementOfChangeDashboardResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised so any partial setup happens before the tiles
            // are built.
            this.OnCreated();
            // The tiles are built here from the still-empty entity. Their ValueData is 0 and their
            // VesselId and VesselName parameters are null unless a partial hook has filled the
            // entity before this call.
            OnInitialised();
        }


        #endregion

        #region Public Functions


        /// <summary>
        /// Tiles hold this method rather than the delegate itself. ActionCommandMethod can
        /// therefore be assigned or replaced after the tiles are built.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            // Clicking a tile does nothing until the owning screen assigns a handler.
            if (ActionCommandMethod != null)
            {
                // The clicked tile is passed back, so a single handler can serve all eleven tiles
                // and tell them apart by Type. The handler runs inside this call, so any exception
                // it throws leaves through ActionMethod to whoever invoked the tile's command.
                ActionCommandMethod(details);
            }
        }

        /// <summary>
        /// Builds the tile set from the current values. It is not safe to call twice on the same
        /// instance, because Dictionary.Add throws on the repeated VesselId key.
        /// </summary>
        public void OnInitialised()
        {
            // Age is worked out once from the built date and is not refreshed when VesselBuiltDate
            // changes later.
            VesselAge = SharedFunctions.CalculateVesselAge(VesselBuiltDate);
            // A dictionary assigned to Paramters before this runs is reused rather than replaced.
            // Its keys must not already include any of the three added below, or Add throws.
            if (this.Paramters == null)
            {
                this.Paramters = new Dictionary<string, object>();
            }
            // Values are copied here, so later changes to VesselId or VesselName do not reach the
            // tile parameters.
            this.Paramters.Add("VesselId", VesselId);
            // VesselName is stored under the same key string that the IsChecked message uses, so
            // code reading either payload can look it up by one name.
            this.Paramters.Add("VesselName", VesselName);
            // Flag telling the opened list that it was reached by clicking a vessel tile.
            this.Paramters.Add("IsVesselClickedKey", true);
            // Each tile copies its count, takes its label from the enum description and shares the
            // one Paramters dictionary. For example, RequestForChangeCount 4 gives a tile showing
            // 4 of type RequestForChange.
            RequestForChange = new LandingPageDetails { ValueData = Convert.ToInt32(this.RequestForChangeCount), CommandData = new Action<LandingPageDetails>(this.ActionMethod), Description = EnumsHelper.GetDescription(MOCLandingType.RequestForChange), Type = MOCLandingType.RequestForChange, ParametersData = Paramters };
            // Every tile gets its own delegate object, but each one targets this instance's
            // ActionMethod. The tiles therefore keep this view model reachable for as long as they
            // are referenced.
            ApprovalPending = new LandingPageDetails { ValueData = Convert.ToInt32(this.ApprovalPendingCount), CommandData = new Action<LandingPageDetails>(this.ActionMethod), Description = EnumsHelper.GetDescription(MOCLandingType.ApprovalPending), Type = MOCLandingType.ApprovalPending, ParametersData = Paramters };
            // The Ready count maps to ImplementationReady, InProgress to ImplementationInProgress
            // and Completed to ImplementationCompleted. These type values do not match the
            // property names.
            Ready = new LandingPageDetails { ValueData = Convert.ToInt32(this.ReadyCount), CommandData = new Action<LandingPageDetails>(this.ActionMethod), Description = EnumsHelper.GetDescription(MOCLandingType.ImplementationReady), Type = MOCLandingType.ImplementationReady, ParametersData = Paramters };
            // Convert.ToInt32 returns an int argument unchanged, so ValueData equals the count
            // exactly, 0 included.
            InProgress = new LandingPageDetails { ValueData = Convert.ToInt32(InProgressCount), CommandData = new Action<LandingPageDetails>(this.ActionMethod), Description = EnumsHelper.GetDescription(MOCLandingType.ImplementationInProgress), Type = MOCLandingType.ImplementationInProgress, ParametersData = Paramters };
            Completed = new LandingPageDetails { ValueData = Convert.ToInt32(CompletedCount), CommandData = new Action<LandingPageDetails>(this.ActionMethod), Description = EnumsHelper.GetDescription(MOCLandingType.ImplementationCompleted), Type = MOCLandingType.ImplementationCompleted, ParametersData = Paramters };
            TemporaryClosed = new LandingPageDetails { ValueData = Convert.ToInt32(TemporaryClosedCount), CommandData = new Action<LandingPageDetails>(this.ActionMethod), Description = EnumsHelper.GetDescription(MOCLandingType.TemporaryClosed), Type = MOCLandingType.TemporaryClosed, ParametersData = Paramters };
            PermanentClosed = new LandingPageDetails { ValueData = Convert.ToInt32(PermanentClosedCount), CommandData = new Action<LandingPageDetails>(this.ActionMethod), Description = EnumsHelper.GetDescription(MOCLandingType.PermanentClosed), Type = MOCLandingType.PermanentClosed, ParametersData = Paramters };
            // The ExpiredPermits tile and the two escalation tiles share the same Paramters as the
            // stage tiles. Clicks on them carry the same vessel keys and the IsVesselClickedKey
            // flag.
            ExpiredPermits = new LandingPageDetails { ValueData = Convert.ToInt32(ExpiredPermitCount), CommandData = new Action<LandingPageDetails>(this.ActionMethod), Description = EnumsHelper.GetDescription(MOCLandingType.ExpiredPermits), Type = MOCLandingType.ExpiredPermits, ParametersData = Paramters };
            OpenEscalations = new LandingPageDetails { ValueData = Convert.ToInt32(OpenEscalationsCount), CommandData = new Action<LandingPageDetails>(this.ActionMethod), Description = EnumsHelper.GetDescription(MOCLandingType.OpenEscalations), Type = MOCLandingType.OpenEscalations, ParametersData = Paramters };
            ApprovedEscalations = new LandingPageDetails { ValueData = Convert.ToInt32(ApprovedEscalationsCount), CommandData = new Action<LandingPageDetails>(this.ActionMethod), Description = EnumsHelper.GetDescription(MOCLandingType.ApprovedEscalations), Type = MOCLandingType.ApprovedEscalations, ParametersData = Paramters };
            // FinalApprovalPending is assigned last. Only after this line are all eleven tile
            // properties non-null.
            FinalApprovalPending = new LandingPageDetails { ValueData = Convert.ToInt32(FinalApprovalPendingCount), CommandData = new Action<LandingPageDetails>(this.ActionMethod), Description = EnumsHelper.GetDescription(MOCLandingType.FinalApprovalPending), Type = MOCLandingType.FinalApprovalPending, ParametersData = Paramters };

        }

        #endregion
        /// <summary>
        /// These are partial hook declarations. A hook that no part of the class implements is a
        /// call that does nothing, so every setter works without them. The Changing hooks take the
        /// value by ref, so an implementation can replace it before the equality test.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnVesselDescriptionChanging(ref string value);
        partial void OnVesselDescriptionChanged();
        /// <summary>
        /// The date hook receives a ref DateTime?, so an implementation may also replace a date
        /// with null or a null with a date.
        /// </summary>
        partial void OnVesselBuiltDateChanging(ref DateTime? value);
        partial void OnVesselBuiltDateChanged();
        /// <summary>
        /// The count hooks are the only point where a count can be adjusted before it is compared
        /// and stored. Setting value to the current count there leaves only the change notice.
        /// </summary>
        partial void OnRequestForChangeCountChanging(ref int value);
        partial void OnRequestForChangeCountChanged();
        partial void OnApprovalPendingCountChanging(ref int value);
        partial void OnApprovalPendingCountChanged();
        partial void OnReadyCountChanging(ref int value);
        partial void OnReadyCountChanged();
        partial void OnInProgressCountChanging(ref int value);
        partial void OnInProgressCountChanged();
        partial void OnCompletedCountChanging(ref int value);
        partial void OnCompletedCountChanged();
        partial void OnTemporaryClosedCountChanging(ref int value);
        partial void OnTemporaryClosedCountChanged();
        partial void OnPermanentClosedCountChanging(ref int value);
        partial void OnPermanentClosedCountChanged();
        partial void OnExpiredPermitCountChanging(ref int value);
        partial void OnExpiredPermitCountChanged();
        partial void OnOpenEscalationsCountChanging(ref int value);
        partial void OnOpenEscalationsCountChanged();
        partial void OnApprovedEscalationsCountChanging(ref int value);
        partial void OnApprovedEscalationsCountChanged();
        partial void OnFinalApprovalPendingCountChanging(ref int value);
        /// <summary>
        /// Like every Changed hook, this one is called only when the stored value actually differs
        /// from the incoming one.
        /// </summary>
        partial void OnFinalApprovalPendingCountChanged();

        /// <summary>
        /// The tile properties have no equality check. Each assignment raises a change notice, even
        /// when the same instance is assigned again, so bound views always rebind the tile.
        /// </summary>
        public LandingPageDetails RequestForChange
        {
            get { return _requestForChange; }
            set
            {
                _requestForChange = value;
                RaisePropertyChanged(() => RequestForChange);
            }
        }

        public LandingPageDetails ApprovalPending
        {
            get { return _approvalPending; }
            set
            {
                _approvalPending = value;
                RaisePropertyChanged(() => ApprovalPending);
            }
        }

        public LandingPageDetails Ready
        {
            get { return _ready; }
            set
            {
                _ready = value;
                RaisePropertyChanged(() => Ready);
            }
        }

        public LandingPageDetails InProgress
        {
            get { return _inProgress; }
            set
            {
                _inProgress = value;
                RaisePropertyChanged(() => InProgress);
            }
        }

        public LandingPageDetails Completed
        {
            get { return _completed; }
            set
            {
                _completed = value;
                RaisePropertyChanged(() => Completed);
            }
        }

        public LandingPageDetails TemporaryClosed
        {
            get { return _temporaryClosed; }
            set
            {
                _temporaryClosed = value;
                RaisePropertyChanged(() => TemporaryClosed);
            }
        }

        /// <summary>
        /// These tile setters accept null without a check. A null tile leaves its binding with
        /// nothing to show.
        /// </summary>
        public LandingPageDetails PermanentClosed
        {
            get { return _permanentClosed; }
            set
            {
                _permanentClosed = value;
                RaisePropertyChanged(() => PermanentClosed);
            }
        }

        public LandingPageDetails ExpiredPermits
        {
            get { return _expiredPermits; }
            set
            {
                _expiredPermits = value;
                RaisePropertyChanged(() => ExpiredPermits);
            }
        }

        public LandingPageDetails OpenEscalations
        {
            get { return _openEscalations; }
            set
            {
                _openEscalations = value;
                RaisePropertyChanged(() => OpenEscalations);
            }
        }

        public LandingPageDetails ApprovedEscalations
        {
            get { return _approvedEscalations; }
            set
            {
                _approvedEscalations = value;
                RaisePropertyChanged(() => ApprovedEscalations);
            }
        }

        /// <summary>
        /// FinalApprovalPending is the tile, while FinalApprovalPendingCount above is the number it
        /// was built from. The two can differ once the count is edited after construction.
        /// </summary>
        public LandingPageDetails FinalApprovalPending
        {
            get { return _finalApprovalPending; }
            set
            {
                _finalApprovalPending = value;
                RaisePropertyChanged(() => FinalApprovalPending);
            }
        }
    }
}
