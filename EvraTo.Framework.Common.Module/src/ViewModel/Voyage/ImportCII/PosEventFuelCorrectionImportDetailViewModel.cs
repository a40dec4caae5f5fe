/*
 * Wraps a PosEventFuelCorrectionImportDetail entity for data binding. Each entity field is exposed
 * as a property that reads from and writes through to the entity. Every setter except PlkIdReason
 * and ReasonName follows the same path: a Changing hook that may rewrite the value, an equality
 * check against the stored value, and, only on a real difference, the store, AddConditionalIsDirty
 * and a Changed hook, followed in every case by a property-change notification. IsCreated and
 * ActivityStatus live on the view model itself, not on the entity. The constructor starts from a
 * new, empty entity, and the validation rules exist only after CreateValidations is called; all
 * but one of those rules stay silent until IsCreated is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Reflection;

using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using SD.LLBLGen.Pro.ORMSupportClasses;

using Microsoft.Practices.Prism;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

using EvraTo.Framework.Common.Services;

using EvraTo.Framework.Resource;


using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Module.ViewModel.Voyage.ImportCII;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage.ImportCII
{
    public partial class PosEventFuelCorrectionImportDetailViewModel : BaseEntityWrapper<PosEventFuelCorrectionImportDetail>
    {
        #region Members

        #region Special Members

        /// <summary>
        /// Backing field for IsCreated. While it is false, the StartDate, EndDate and
        /// CorrectionActivityName rules and the blank-status branch of the RecordStatus rule report
        /// no error.
        /// </summary>
        private bool isCreated;
        /// <summary>
        /// Held on the view model rather than the entity, so changing it never reaches the entity,
        /// AddConditionalIsDirty or any Changing or Changed hook.
        /// </summary>
        public bool IsCreated
        {
            get
            {
                return isCreated;
            }
            set
            {
                // Goes through the base Set helper with the property expression and a ref to the
                // field, instead of the write-through pattern the entity properties use.
                Set(() => IsCreated, ref isCreated, value);
            }
        }

        /// <summary>
        /// Backing field for ActivityStatus, kept on the view model like isCreated.
        /// </summary>
        private string _activityStatus;
        /// <summary>
        /// None of the validation rules in CreateValidations read this value, and it is not stored
        /// on the entity.
        /// </summary>
        public string ActivityStatus
        {
            get
            {
                return _activityStatus;
            }
            set
            {
                Set(() => ActivityStatus, ref _activityStatus, value);
            }
        }

        #endregion

        #region Entity Special Properties

        /// <summary>
        /// Shows the pattern that every entity property below repeats, with only the field name and
        /// type changing. The getter falls back to a type default when there is no entity. The
        /// setter ignores the write when there is no entity; otherwise it runs the Changing hook,
        /// compares, stores, marks dirty, runs the Changed hook, and finally notifies.
        /// </summary>
        public string FcdId
        {

            // With no entity the getter returns null instead of throwing, so a binding evaluated
            // before an entity exists shows an empty value.
            get { return Entity == null ? null : Entity.FcdId; }
            set
            {
                // With no entity the write is dropped and nothing is raised, so a control bound
                // two-way keeps showing whatever was typed even though nothing was stored.
                if (Entity != null)
                {
                    // The hook takes the value by ref, so an implementation can replace it, and
                    // the equality check and store then use the replaced value. A partial method
                    // that has no implementing declaration is removed together with its calls, so
                    // the value then passes through unchanged.
                    OnFcdIdChanging(ref value);
                    // Object.Equals treats null and null as equal and compares strings ordinally,
                    // so "abc" over "ABC" counts as a change, while a repeated null or an
                    // identical string is skipped.
                    if (!Object.Equals(Entity.FcdId, value))
                    {
                        Entity.FcdId = value;
                        // Reached only when the value actually differed, so writing back the
                        // stored value does not call AddConditionalIsDirty.
                        AddConditionalIsDirty();
                        OnFcdIdChanged();
                    }
                    // Raised even when nothing changed, so a binding re-reads the stored value.
                    // For example, if the Changing hook turned the input back into the current
                    // value, the control still refreshes to show it.
                    RaisePropertyChanged(() => FcdId);
                }
            }
        }

        public string VesId
        {

            get { return Entity == null ? null : Entity.VesId; }
            set
            {
                if (Entity != null)
                {
                    OnVesIdChanging(ref value);
                    if (!Object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string SpaId
        {

            get { return Entity == null ? null : Entity.SpaId; }
            set
            {
                if (Entity != null)
                {
                    OnSpaIdChanging(ref value);
                    if (!Object.Equals(Entity.SpaId, value))
                    {
                        Entity.SpaId = value;
                        AddConditionalIsDirty();
                        OnSpaIdChanged();
                    }
                    RaisePropertyChanged(() => SpaId);
                }
            }
        }

        public string PsfId
        {

            get { return Entity == null ? null : Entity.PsfId; }
            set
            {
                if (Entity != null)
                {
                    OnPsfIdChanging(ref value);
                    if (!Object.Equals(Entity.PsfId, value))
                    {
                        Entity.PsfId = value;
                        AddConditionalIsDirty();
                        OnPsfIdChanged();
                    }
                    RaisePropertyChanged(() => PsfId);
                }
            }
        }

        public string PlkIdFuelCorrectionType
        {

            get { return Entity == null ? null : Entity.PlkIdFuelCorrectionType; }
            set
            {
                if (Entity != null)
                {
                    OnPlkIdFuelCorrectionTypeChanging(ref value);
                    if (!Object.Equals(Entity.PlkIdFuelCorrectionType, value))
                    {
                        Entity.PlkIdFuelCorrectionType = value;
                        AddConditionalIsDirty();
                        OnPlkIdFuelCorrectionTypeChanged();
                    }
                    RaisePropertyChanged(() => PlkIdFuelCorrectionType);
                }
            }
        }

        /// <summary>
        /// Required by the first validation rule once IsCreated is true, and used as the lower
        /// bound in the EndDate rule.
        /// </summary>
        public DateTime? StartDate
        {

            get { return Entity == null ? null : Entity.StartDate; }
            set
            {
                if (Entity != null)
                {
                    OnStartDateChanging(ref value);
                    // DateTime equality compares ticks only and ignores Kind, so writing the same
                    // instant with a different Kind counts as unchanged and keeps the old Kind in
                    // the entity.
                    if (!Object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                        OnStartDateChanged();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        /// <summary>
        /// Checked against StartDate in CreateValidations only when both values are present.
        /// </summary>
        public DateTime? EndDate
        {

            get { return Entity == null ? null : Entity.EndDate; }
            set
            {
                if (Entity != null)
                {
                    OnEndDateChanging(ref value);
                    if (!Object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                        OnEndDateChanged();
                    }
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        public string PlkIdUnit
        {

            get { return Entity == null ? null : Entity.PlkIdUnit; }
            set
            {
                if (Entity != null)
                {
                    OnPlkIdUnitChanging(ref value);
                    if (!Object.Equals(Entity.PlkIdUnit, value))
                    {
                        Entity.PlkIdUnit = value;
                        AddConditionalIsDirty();
                        OnPlkIdUnitChanged();
                    }
                    RaisePropertyChanged(() => PlkIdUnit);
                }
            }
        }

        public string Remark
        {

            get { return Entity == null ? null : Entity.Remark; }
            set
            {
                if (Entity != null)
                {
                    OnRemarkChanging(ref value);
                    if (!Object.Equals(Entity.Remark, value))
                    {
                        Entity.Remark = value;
                        AddConditionalIsDirty();
                        OnRemarkChanged();
                    }
                    RaisePropertyChanged(() => Remark);
                }
            }
        }

        /// <summary>
        /// The no-entity fallback here is false, not null, because the field is a non-nullable
        /// bool.
        /// </summary>
        public bool IsDeleted
        {

            get { return Entity == null ? false : Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    if (!Object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public string PosId
        {

            get { return Entity == null ? null : Entity.PosId; }
            set
            {
                if (Entity != null)
                {
                    OnPosIdChanging(ref value);
                    if (!Object.Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        AddConditionalIsDirty();
                        OnPosIdChanged();
                    }
                    RaisePropertyChanged(() => PosId);
                }
            }
        }

        /// <summary>
        /// The Fcd reading and distance values are passed through as given. Nothing in this class
        /// computes one from the others.
        /// </summary>
        public decimal? FcdDistance
        {

            get { return Entity == null ? null : Entity.FcdDistance; }
            set
            {
                if (Entity != null)
                {
                    OnFcdDistanceChanging(ref value);
                    // Decimal equality ignores scale: writing 1.00 over a stored 1.0 compares
                    // equal, so the entity keeps 1.0 and nothing is marked dirty, although the
                    // notification still fires.
                    if (!Object.Equals(Entity.FcdDistance, value))
                    {
                        Entity.FcdDistance = value;
                        AddConditionalIsDirty();
                        OnFcdDistanceChanged();
                    }
                    RaisePropertyChanged(() => FcdDistance);
                }
            }
        }

        public decimal? FcdStartReading
        {

            get { return Entity == null ? null : Entity.FcdStartReading; }
            set
            {
                if (Entity != null)
                {
                    OnFcdStartReadingChanging(ref value);
                    if (!Object.Equals(Entity.FcdStartReading, value))
                    {
                        Entity.FcdStartReading = value;
                        AddConditionalIsDirty();
                        OnFcdStartReadingChanged();
                    }
                    RaisePropertyChanged(() => FcdStartReading);
                }
            }
        }

        public decimal? FcdEndReading
        {

            get { return Entity == null ? null : Entity.FcdEndReading; }
            set
            {
                if (Entity != null)
                {
                    OnFcdEndReadingChanging(ref value);
                    if (!Object.Equals(Entity.FcdEndReading, value))
                    {
                        Entity.FcdEndReading = value;
                        AddConditionalIsDirty();
                        OnFcdEndReadingChanged();
                    }
                    RaisePropertyChanged(() => FcdEndReading);
                }
            }
        }

        /// <summary>
        /// One of the eight fuel totals that the RecordStatus rule adds up: TotalFo, TotalLsfo,
        /// TotalDo, TotalGo, TotalLng, TotalLngCargo, TotalLpgPropane and TotalLpgButane. A null
        /// total counts as zero in that sum.
        /// </summary>
        public decimal? TotalFo
        {

            get { return Entity == null ? null : Entity.TotalFo; }
            set
            {
                if (Entity != null)
                {
                    OnTotalFoChanging(ref value);
                    if (!Object.Equals(Entity.TotalFo, value))
                    {
                        Entity.TotalFo = value;
                        AddConditionalIsDirty();
                        OnTotalFoChanged();
                    }
                    // Only this property is named in the notification, so the fuel-sum message,
                    // which is registered against RecordStatus, depends on how the base
                    // re-evaluates that property's rule.
                    RaisePropertyChanged(() => TotalFo);
                }
            }
        }

        public decimal? TotalLsfo
        {

            get { return Entity == null ? null : Entity.TotalLsfo; }
            set
            {
                if (Entity != null)
                {
                    OnTotalLsfoChanging(ref value);
                    if (!Object.Equals(Entity.TotalLsfo, value))
                    {
                        Entity.TotalLsfo = value;
                        AddConditionalIsDirty();
                        OnTotalLsfoChanged();
                    }
                    RaisePropertyChanged(() => TotalLsfo);
                }
            }
        }

        public decimal? TotalDo
        {

            get { return Entity == null ? null : Entity.TotalDo; }
            set
            {
                if (Entity != null)
                {
                    OnTotalDoChanging(ref value);
                    if (!Object.Equals(Entity.TotalDo, value))
                    {
                        Entity.TotalDo = value;
                        AddConditionalIsDirty();
                        OnTotalDoChanged();
                    }
                    RaisePropertyChanged(() => TotalDo);
                }
            }
        }

        public decimal? TotalGo
        {

            get { return Entity == null ? null : Entity.TotalGo; }
            set
            {
                if (Entity != null)
                {
                    OnTotalGoChanging(ref value);
                    if (!Object.Equals(Entity.TotalGo, value))
                    {
                        Entity.TotalGo = value;
                        AddConditionalIsDirty();
                        OnTotalGoChanged();
                    }
                    RaisePropertyChanged(() => TotalGo);
                }
            }
        }

        public decimal? TotalLng
        {

            get { return Entity == null ? null : Entity.TotalLng; }
            set
            {
                if (Entity != null)
                {
                    OnTotalLngChanging(ref value);
                    if (!Object.Equals(Entity.TotalLng, value))
                    {
                        Entity.TotalLng = value;
                        AddConditionalIsDirty();
                        OnTotalLngChanged();
                    }
                    RaisePropertyChanged(() => TotalLng);
                }
            }
        }

        public decimal? TotalLngCargo
        {

            get { return Entity == null ? null : Entity.TotalLngCargo; }
            set
            {
                if (Entity != null)
                {
                    OnTotalLngCargoChanging(ref value);
                    if (!Object.Equals(Entity.TotalLngCargo, value))
                    {
                        Entity.TotalLngCargo = value;
                        AddConditionalIsDirty();
                        OnTotalLngCargoChanged();
                    }
                    RaisePropertyChanged(() => TotalLngCargo);
                }
            }
        }

        public decimal? TotalLpgPropane
        {

            get { return Entity == null ? null : Entity.TotalLpgPropane; }
            set
            {
                if (Entity != null)
                {
                    OnTotalLpgPropaneChanging(ref value);
                    if (!Object.Equals(Entity.TotalLpgPropane, value))
                    {
                        Entity.TotalLpgPropane = value;
                        AddConditionalIsDirty();
                        OnTotalLpgPropaneChanged();
                    }
                    RaisePropertyChanged(() => TotalLpgPropane);
                }
            }
        }

        public decimal? TotalLpgButane
        {

            get { return Entity == null ? null : Entity.TotalLpgButane; }
            set
            {
                if (Entity != null)
                {
                    OnTotalLpgButaneChanging(ref value);
                    if (!Object.Equals(Entity.TotalLpgButane, value))
                    {
                        Entity.TotalLpgButane = value;
                        AddConditionalIsDirty();
                        OnTotalLpgButaneChanged();
                    }
                    RaisePropertyChanged(() => TotalLpgButane);
                }
            }
        }

        /// <summary>
        /// Must be non-blank once IsCreated is true, reported under the label "Activity".
        /// </summary>
        public string CorrectionActivityName
        {

            get { return Entity == null ? null : Entity.CorrectionActivityName; }
            set
            {
                if (Entity != null)
                {
                    OnCorrectionActivityNameChanging(ref value);
                    if (!Object.Equals(Entity.CorrectionActivityName, value))
                    {
                        Entity.CorrectionActivityName = value;
                        AddConditionalIsDirty();
                        OnCorrectionActivityNameChanged();
                    }
                    RaisePropertyChanged(() => CorrectionActivityName);
                }
            }
        }

        public string PosActivityName
        {

            get { return Entity == null ? null : Entity.PosActivityName; }
            set
            {
                if (Entity != null)
                {
                    OnPosActivityNameChanging(ref value);
                    if (!Object.Equals(Entity.PosActivityName, value))
                    {
                        Entity.PosActivityName = value;
                        AddConditionalIsDirty();
                        OnPosActivityNameChanged();
                    }
                    RaisePropertyChanged(() => PosActivityName);
                }
            }
        }

        public string UnitName
        {

            get { return Entity == null ? null : Entity.UnitName; }
            set
            {
                if (Entity != null)
                {
                    OnUnitNameChanging(ref value);
                    if (!Object.Equals(Entity.UnitName, value))
                    {
                        Entity.UnitName = value;
                        AddConditionalIsDirty();
                        OnUnitNameChanged();
                    }
                    RaisePropertyChanged(() => UnitName);
                }
            }
        }

        public string PosActivityFromStatus
        {

            get { return Entity == null ? null : Entity.PosActivityFromStatus; }
            set
            {
                if (Entity != null)
                {
                    OnPosActivityFromStatusChanging(ref value);
                    if (!Object.Equals(Entity.PosActivityFromStatus, value))
                    {
                        Entity.PosActivityFromStatus = value;
                        AddConditionalIsDirty();
                        OnPosActivityFromStatusChanged();
                    }
                    RaisePropertyChanged(() => PosActivityFromStatus);
                }
            }
        }

        public string PosActivityToStatus
        {

            get { return Entity == null ? null : Entity.PosActivityToStatus; }
            set
            {
                if (Entity != null)
                {
                    OnPosActivityToStatusChanging(ref value);
                    if (!Object.Equals(Entity.PosActivityToStatus, value))
                    {
                        Entity.PosActivityToStatus = value;
                        AddConditionalIsDirty();
                        OnPosActivityToStatusChanged();
                    }
                    RaisePropertyChanged(() => PosActivityToStatus);
                }
            }
        }

        public DateTime? PosActivityFromDate
        {

            get { return Entity == null ? null : Entity.PosActivityFromDate; }
            set
            {
                if (Entity != null)
                {
                    OnPosActivityFromDateChanging(ref value);
                    if (!Object.Equals(Entity.PosActivityFromDate, value))
                    {
                        Entity.PosActivityFromDate = value;
                        AddConditionalIsDirty();
                        OnPosActivityFromDateChanged();
                    }
                    RaisePropertyChanged(() => PosActivityFromDate);
                }
            }
        }

        public DateTime? PosActivityToDate
        {

            get { return Entity == null ? null : Entity.PosActivityToDate; }
            set
            {
                if (Entity != null)
                {
                    OnPosActivityToDateChanging(ref value);
                    if (!Object.Equals(Entity.PosActivityToDate, value))
                    {
                        Entity.PosActivityToDate = value;
                        AddConditionalIsDirty();
                        OnPosActivityToDateChanged();
                    }
                    RaisePropertyChanged(() => PosActivityToDate);
                }
            }
        }

        /// <summary>
        /// Non-nullable int, so a missing entity reads as 0 rather than null.
        /// </summary>
        public int AttachmentCount
        {

            get { return Entity == null ? 0 : Entity.AttachmentCount; }
            set
            {
                if (Entity != null)
                {
                    OnAttachmentCountChanging(ref value);
                    if (!Object.Equals(Entity.AttachmentCount, value))
                    {
                        Entity.AttachmentCount = value;
                        AddConditionalIsDirty();
                        OnAttachmentCountChanged();
                    }
                    RaisePropertyChanged(() => AttachmentCount);
                }
            }
        }

        /// <summary>
        /// Carries two rules at once: the blank-status check, and the check that at least one fuel
        /// total is positive.
        /// </summary>
        public string RecordStatus
        {

            get { return Entity == null ? null : Entity.RecordStatus; }
            set
            {
                if (Entity != null)
                {
                    OnRecordStatusChanging(ref value);
                    if (!Object.Equals(Entity.RecordStatus, value))
                    {
                        Entity.RecordStatus = value;
                        AddConditionalIsDirty();
                        OnRecordStatusChanged();
                    }
                    RaisePropertyChanged(() => RecordStatus);
                }
            }
        }

        public string FromPort
        {

            get { return Entity == null ? null : Entity.FromPort; }
            set
            {
                if (Entity != null)
                {
                    OnFromPortChanging(ref value);
                    if (!Object.Equals(Entity.FromPort, value))
                    {
                        Entity.FromPort = value;
                        AddConditionalIsDirty();
                        OnFromPortChanged();
                    }
                    RaisePropertyChanged(() => FromPort);
                }
            }
        }

        public string ToPort
        {

            get { return Entity == null ? null : Entity.ToPort; }
            set
            {
                if (Entity != null)
                {
                    OnToPortChanging(ref value);
                    if (!Object.Equals(Entity.ToPort, value))
                    {
                        Entity.ToPort = value;
                        AddConditionalIsDirty();
                        OnToPortChanged();
                    }
                    RaisePropertyChanged(() => ToPort);
                }
            }
        }

        public string ActivityFromPort
        {

            get { return Entity == null ? null : Entity.ActivityFromPort; }
            set
            {
                if (Entity != null)
                {
                    OnActivityFromPortChanging(ref value);
                    if (!Object.Equals(Entity.ActivityFromPort, value))
                    {
                        Entity.ActivityFromPort = value;
                        AddConditionalIsDirty();
                        OnActivityFromPortChanged();
                    }
                    RaisePropertyChanged(() => ActivityFromPort);
                }
            }
        }

        public string ActivityToPort
        {

            get { return Entity == null ? null : Entity.ActivityToPort; }
            set
            {
                if (Entity != null)
                {
                    OnActivityToPortChanging(ref value);
                    if (!Object.Equals(Entity.ActivityToPort, value))
                    {
                        Entity.ActivityToPort = value;
                        AddConditionalIsDirty();
                        OnActivityToPortChanged();
                    }
                    RaisePropertyChanged(() => ActivityToPort);
                }
            }
        }

        /// <summary>
        /// A missing entity reads as Guid.Empty. The property name is spelled as on the entity, and
        /// the hook names follow the same spelling.
        /// </summary>
        public Guid RecordIdenifier
        {

            get { return Entity == null ? default(Guid) : Entity.RecordIdenifier; }
            set
            {
                if (Entity != null)
                {
                    OnRecordIdenifierChanging(ref value);
                    if (!Object.Equals(Entity.RecordIdenifier, value))
                    {
                        Entity.RecordIdenifier = value;
                        AddConditionalIsDirty();
                        OnRecordIdenifierChanged();
                    }
                    RaisePropertyChanged(() => RecordIdenifier);
                }
            }
        }

        /// <summary>
        /// Unlike the properties above, this one has no Changing or Changed hook. The value is
        /// compared and stored exactly as given, and AddConditionalIsDirty and the notification
        /// behave as in the common pattern.
        /// </summary>
        public string PlkIdReason
        {

            get { return Entity == null ? null : Entity.PlkIdReason; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PlkIdReason, value))
                    {
                        Entity.PlkIdReason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlkIdReason);
                }
            }
        }

        /// <summary>
        /// Also has no hooks, and is stored independently of PlkIdReason; nothing in this class
        /// sets one from the other.
        /// </summary>
        public string ReasonName
        {

            get { return Entity == null ? null : Entity.ReasonName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReasonName, value))
                    {
                        Entity.ReasonName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReasonName);
                }
            }
        }

        #endregion
        
        #endregion
        
        #region Constructor

        /// <summary>
        /// Always starts from a new PosEventFuelCorrectionImportDetail. The caller's
        /// isStartMarkingDirty flag is forwarded to the base, and the other two base flags are
        /// fixed to true. Validation rules are not registered here, so CreateValidations must be
        /// called separately.
        /// </summary>
        public PosEventFuelCorrectionImportDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PosEventFuelCorrectionImportDetail(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, both after the base has received the new
            // entity, so either one can read and set the entity properties.
            OnCreated();
            OnInitialised();
        }

        #endregion

        #region Methods
        
        #region Base Methods

        /// <summary>
        /// Registers one rule each for StartDate, EndDate, RecordStatus and CorrectionActivityName.
        /// Each rule pairs a property expression with a lambda that reads the current values on
        /// every evaluation and returns a message or no message. Calling this method again would
        /// register the rules again, with whatever effect the base gives to repeated registrations.
        /// </summary>
        public void CreateValidations()
        {
            // When IsCreated is true and StartDate is null, this returns "From date cannot be
            // blank"; otherwise it returns an empty string. The other rules return null when there
            // is no error.
            AddPropertyValidation(() => StartDate, () => IsCreated && !StartDate.HasValue ? String.Format("{0} cannot be blank", "From date") : string.Empty);
            // Lifted comparison: the rule applies only when IsCreated is true and both dates are
            // present. An EndDate of 11:00 with a StartDate of 12:00 on the same day fails, while
            // equal dates pass.
            AddPropertyValidation(() => EndDate, () => IsCreated && EndDate != null && StartDate != null && (EndDate < StartDate) ? "End date cannot be less than from date." : null);
            // Nested conditional evaluated right to left. When IsCreated is true and RecordStatus
            // is blank, the status message wins. Otherwise, whatever IsCreated is, the eight
            // totals are summed with nulls counted as 0. A sum of 0 or less gives the fuel
            // message, so TotalFo 5 with TotalDo -5 and all else null sums to 0 and fails.
            AddPropertyValidation(() => RecordStatus, () => IsCreated && string.IsNullOrWhiteSpace(RecordStatus) ? String.Format("{0} cannot be blank", "Status") : (TotalFo.GetValueOrDefault()+TotalDo.GetValueOrDefault()+TotalGo.GetValueOrDefault()+TotalLng.GetValueOrDefault()+TotalLngCargo.GetValueOrDefault()+TotalLpgButane.GetValueOrDefault()+ TotalLpgPropane.GetValueOrDefault()+TotalLsfo.GetValueOrDefault()) <= decimal.Zero  ? "At least one fuel consumption is mandatory." : null);
            // Same IsCreated gate as the date rules. A value made only of whitespace counts as
            // blank.
            AddPropertyValidation(() => CorrectionActivityName, () => IsCreated && string.IsNullOrWhiteSpace(CorrectionActivityName) ? String.Format("{0} cannot be blank", "Activity") : null);
        }

        #endregion

        #endregion
        /// <summary>
        /// Hook pairs for each entity property except PlkIdReason and ReasonName. A Changing hook
        /// receives the incoming value by ref before the equality check. A Changed hook runs only
        /// after the new value has been stored and marked dirty.
        /// </summary>
        partial void OnFcdIdChanging(ref string value);
        partial void OnFcdIdChanged();
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnSpaIdChanging(ref string value);
        partial void OnSpaIdChanged();
        partial void OnPsfIdChanging(ref string value);
        partial void OnPsfIdChanged();
        partial void OnPlkIdFuelCorrectionTypeChanging(ref string value);
        partial void OnPlkIdFuelCorrectionTypeChanged();
        partial void OnStartDateChanging(ref DateTime? value);
        partial void OnStartDateChanged();
        partial void OnEndDateChanging(ref DateTime? value);
        partial void OnEndDateChanged();
        partial void OnPlkIdUnitChanging(ref string value);
        partial void OnPlkIdUnitChanged();
        partial void OnRemarkChanging(ref string value);
        partial void OnRemarkChanged();
        /// <summary>
        /// The IsDeleted hook takes a bool by ref, so an implementation can force the flag before
        /// it is compared with the stored value.
        /// </summary>
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
        partial void OnPosIdChanging(ref string value);
        partial void OnPosIdChanged();
        partial void OnFcdDistanceChanging(ref decimal? value);
        partial void OnFcdDistanceChanged();
        partial void OnFcdStartReadingChanging(ref decimal? value);
        partial void OnFcdStartReadingChanged();
        partial void OnFcdEndReadingChanging(ref decimal? value);
        partial void OnFcdEndReadingChanged();
        partial void OnTotalFoChanging(ref decimal? value);
        partial void OnTotalFoChanged();
        partial void OnTotalLsfoChanging(ref decimal? value);
        partial void OnTotalLsfoChanged();
        partial void OnTotalDoChanging(ref decimal? value);
        partial void OnTotalDoChanged();
        partial void OnTotalGoChanging(ref decimal? value);
        partial void OnTotalGoChanged();
        partial void OnTotalLngChanging(ref decimal? value);
        partial void OnTotalLngChanged();
        partial void OnTotalLngCargoChanging(ref decimal? value);
        partial void OnTotalLngCargoChanged();
        partial void OnTotalLpgPropaneChanging(ref decimal? value);
        partial void OnTotalLpgPropaneChanged();
        partial void OnTotalLpgButaneChanging(ref decimal? value);
        partial void OnTotalLpgButaneChanged();
        partial void OnCorrectionActivityNameChanging(ref string value);
        partial void OnCorrectionActivityNameChanged();
        partial void OnPosActivityNameChanging(ref string value);
        partial void OnPosActivityNameChanged();
        partial void OnUnitNameChanging(ref string value);
        partial void OnUnitNameChanged();
        partial void OnPosActivityFromStatusChanging(ref string value);
        partial void OnPosActivityFromStatusChanged();
        partial void OnPosActivityToStatusChanging(ref string value);
        partial void OnPosActivityToStatusChanged();
        partial void OnPosActivityFromDateChanging(ref DateTime? value);
        partial void OnPosActivityFromDateChanged();
        partial void OnPosActivityToDateChanging(ref DateTime? value);
        partial void OnPosActivityToDateChanged();
        /// <summary>
        /// Hooks for AttachmentCount get a plain int, so an implementation cannot turn the value
        /// into null.
        /// </summary>
        partial void OnAttachmentCountChanging(ref int value);
        partial void OnAttachmentCountChanged();
        partial void OnRecordStatusChanging(ref string value);
        partial void OnRecordStatusChanged();
        partial void OnFromPortChanging(ref string value);
        partial void OnFromPortChanged();
        partial void OnToPortChanging(ref string value);
        partial void OnToPortChanged();
        partial void OnActivityFromPortChanging(ref string value);
        partial void OnActivityFromPortChanged();
        partial void OnActivityToPortChanging(ref string value);
        partial void OnActivityToPortChanged();
        /// <summary>
        /// The Guid hook pair is the last one. Each hook's parameter type matches its property
        /// exactly, so the by-ref call in the setter compiles with no conversion.
        /// </summary>
        partial void OnRecordIdenifierChanging(ref Guid value);
        partial void OnRecordIdenifierChanged();
    }
}
