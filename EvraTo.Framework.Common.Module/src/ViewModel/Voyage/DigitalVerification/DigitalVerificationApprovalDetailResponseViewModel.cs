/*
 * Wraps a DigitalVerificationApprovalDetailResponse entity and exposes its fields as bindable
 * properties. Each getter returns null, false or 0 when there is no entity, and each setter
 * silently does nothing in that case. Every setter runs the same sequence: a Changing hook that
 * can rewrite the incoming value, a comparison with the stored value, and then, only on a real
 * change, the write, conditional dirty marking and a Changed hook. A property change notification
 * follows in every case. The constructor builds a fresh entity, calls OnCreated and then
 * OnInitialised, which turns the entity's nested attribute details into child view models; Cleanup
 * empties that list before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Approval;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Services;
using G = EvraTo.Framework.Common.Model.Marine.VoyageReporting;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage.DigitalVerification
{
    public partial class DigitalVerificationApprovalDetailResponseViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.VoyageReporting.DigitalVerificationApprovalDetailResponse>
    {
        #region Properties

        /// <summary>
        /// Because the setter returns early when Entity is null, an assignment made before an
        /// entity is present is lost entirely: nothing is stored, nothing is marked dirty and no
        /// notification is raised.
        /// </summary>
        public System.String VerificationRemarks
        {
            get
            {
                return Entity == null ? null : Entity.VerificationRemarks;
            }
            set
            {
                if (Entity != null)
                {
                    // The value is passed by ref, so a partial implementation can normalise or
                    // replace it before the equality check. When no implementation is declared,
                    // the call has no effect and the caller's value is used as given.
                    OnVerificationRemarksChanging(ref value);
                    // Object.Equals treats two nulls as equal, so assigning null over null counts
                    // as no change. That keeps the wrapper from being flagged as modified.
                    if (!Object.Equals(Entity.VerificationRemarks, value))
                    {
                        Entity.VerificationRemarks = value;
                        // This is reached only on an actual change, so reassigning the value the
                        // entity already holds never contributes to the dirty state.
                        AddConditionalIsDirty();
                        OnVerificationRemarksChanged();
                    }
                    // This sits outside the equality check, so bindings are notified even when
                    // nothing was written. That covers the case where the Changing hook rewrote
                    // the value to the one already stored.
                    RaisePropertyChanged(() => VerificationRemarks);
                }
            }
        }
        /// <summary>
        /// For nullable DateTime, Object.Equals compares the boxed values. Two nulls are equal, and
        /// two DateTimes are equal when their ticks match even if their Kind differs, so changing
        /// only the Kind is not treated as a change.
        /// </summary>
        public System.Nullable<System.DateTime> VerifiedOn
        {
            get
            {
                return Entity == null ? null : Entity.VerifiedOn;
            }
            set
            {
                if (Entity != null)
                {
                    OnVerifiedOnChanging(ref value);
                    if (!Object.Equals(Entity.VerifiedOn, value))
                    {
                        Entity.VerifiedOn = value;
                        AddConditionalIsDirty();
                        OnVerifiedOnChanged();
                    }
                    RaisePropertyChanged(() => VerifiedOn);
                }
            }
        }
        public System.String CrwForeName
        {
            get
            {
                return Entity == null ? null : Entity.CrwForeName;
            }
            set
            {
                if (Entity != null)
                {
                    OnCrwForeNameChanging(ref value);
                    if (!Object.Equals(Entity.CrwForeName, value))
                    {
                        Entity.CrwForeName = value;
                        AddConditionalIsDirty();
                        OnCrwForeNameChanged();
                    }
                    RaisePropertyChanged(() => CrwForeName);
                }
            }
        }
        public System.String CrwLastName
        {
            get
            {
                return Entity == null ? null : Entity.CrwLastName;
            }
            set
            {
                if (Entity != null)
                {
                    OnCrwLastNameChanging(ref value);
                    if (!Object.Equals(Entity.CrwLastName, value))
                    {
                        Entity.CrwLastName = value;
                        AddConditionalIsDirty();
                        OnCrwLastNameChanged();
                    }
                    RaisePropertyChanged(() => CrwLastName);
                }
            }
        }
        public System.String RnkDescription
        {
            get
            {
                return Entity == null ? null : Entity.RnkDescription;
            }
            set
            {
                if (Entity != null)
                {
                    OnRnkDescriptionChanging(ref value);
                    if (!Object.Equals(Entity.RnkDescription, value))
                    {
                        Entity.RnkDescription = value;
                        AddConditionalIsDirty();
                        OnRnkDescriptionChanged();
                    }
                    RaisePropertyChanged(() => RnkDescription);
                }
            }
        }
        public System.String RnkShortCode
        {
            get
            {
                return Entity == null ? null : Entity.RnkShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    OnRnkShortCodeChanging(ref value);
                    if (!Object.Equals(Entity.RnkShortCode, value))
                    {
                        Entity.RnkShortCode = value;
                        AddConditionalIsDirty();
                        OnRnkShortCodeChanged();
                    }
                    RaisePropertyChanged(() => RnkShortCode);
                }
            }
        }
        /// <summary>
        /// The setter stores whatever DateTime it receives without converting it or checking its
        /// Kind. Keeping the value in UTC is therefore up to the caller or a Changing hook.
        /// </summary>
        public System.Nullable<System.DateTime> ReportUtcDateTime
        {
            get
            {
                return Entity == null ? null : Entity.ReportUtcDateTime;
            }
            set
            {
                if (Entity != null)
                {
                    OnReportUtcDateTimeChanging(ref value);
                    if (!Object.Equals(Entity.ReportUtcDateTime, value))
                    {
                        Entity.ReportUtcDateTime = value;
                        AddConditionalIsDirty();
                        OnReportUtcDateTimeChanged();
                    }
                    RaisePropertyChanged(() => ReportUtcDateTime);
                }
            }
        }
        public System.String VesselAdditionalRemarks
        {
            get
            {
                return Entity == null ? null : Entity.VesselAdditionalRemarks;
            }
            set
            {
                if (Entity != null)
                {
                    OnVesselAdditionalRemarksChanging(ref value);
                    if (!Object.Equals(Entity.VesselAdditionalRemarks, value))
                    {
                        Entity.VesselAdditionalRemarks = value;
                        AddConditionalIsDirty();
                        OnVesselAdditionalRemarksChanged();
                    }
                    RaisePropertyChanged(() => VesselAdditionalRemarks);
                }
            }
        }
        /// <summary>
        /// Without an entity the getter reports false, so a missing entity is indistinguishable
        /// from a false flag.
        /// </summary>
        public System.Boolean VesselAdditionalInfoReceived
        {
            get
            {
                return Entity == null ? false : Entity.VesselAdditionalInfoReceived;
            }
            set
            {
                if (Entity != null)
                {
                    OnVesselAdditionalInfoReceivedChanging(ref value);
                    // Both booleans are boxed and compared by value. Setting true when the entity
                    // already holds true skips the write and the dirty marking but still raises
                    // the notification.
                    if (!Object.Equals(Entity.VesselAdditionalInfoReceived, value))
                    {
                        Entity.VesselAdditionalInfoReceived = value;
                        AddConditionalIsDirty();
                        OnVesselAdditionalInfoReceivedChanged();
                    }
                    RaisePropertyChanged(() => VesselAdditionalInfoReceived);
                }
            }
        }
        /// <summary>
        /// The getter yields 0 when there is no entity. The setter applies no range check, so
        /// negative counts are stored unless a Changing hook adjusts them. For example, assigning 3
        /// over a stored 2 writes 3 and marks dirty, while assigning 2 over 2 only notifies.
        /// </summary>
        public System.Int32 ReopenCount
        {
            get
            {
                return Entity == null ? 0 : Entity.ReopenCount;
            }
            set
            {
                if (Entity != null)
                {
                    OnReopenCountChanging(ref value);
                    if (!Object.Equals(Entity.ReopenCount, value))
                    {
                        Entity.ReopenCount = value;
                        AddConditionalIsDirty();
                        OnReopenCountChanged();
                    }
                    RaisePropertyChanged(() => ReopenCount);
                }
            }
        }
        /// <summary>
        /// This date is set independently of VesselAdditionalInfoReceived; neither setter updates
        /// the other, so callers must keep the flag and the date consistent themselves.
        /// </summary>
        public System.Nullable<System.DateTime> VesselAdditionalInfoReceivedDate
        {
            get
            {
                return Entity == null ? null : Entity.VesselAdditionalInfoReceivedDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnVesselAdditionalInfoReceivedDateChanging(ref value);
                    if (!Object.Equals(Entity.VesselAdditionalInfoReceivedDate, value))
                    {
                        Entity.VesselAdditionalInfoReceivedDate = value;
                        AddConditionalIsDirty();
                        OnVesselAdditionalInfoReceivedDateChanged();
                    }
                    RaisePropertyChanged(() => VesselAdditionalInfoReceivedDate);
                }
            }
        }
        /// <summary>
        /// Like the other string properties, this one copies nothing from related records. It only
        /// reads and writes the single field on the wrapped entity.
        /// </summary>
        public System.String AcknowledgedByCrwName
        {
            get
            {
                return Entity == null ? null : Entity.AcknowledgedByCrwName;
            }
            set
            {
                if (Entity != null)
                {
                    OnAcknowledgedByCrwNameChanging(ref value);
                    if (!Object.Equals(Entity.AcknowledgedByCrwName, value))
                    {
                        Entity.AcknowledgedByCrwName = value;
                        AddConditionalIsDirty();
                        OnAcknowledgedByCrwNameChanged();
                    }
                    RaisePropertyChanged(() => AcknowledgedByCrwName);
                }
            }
        }
        public System.String AcknowledgedByRnkDescription
        {
            get
            {
                return Entity == null ? null : Entity.AcknowledgedByRnkDescription;
            }
            set
            {
                if (Entity != null)
                {
                    OnAcknowledgedByRnkDescriptionChanging(ref value);
                    if (!Object.Equals(Entity.AcknowledgedByRnkDescription, value))
                    {
                        Entity.AcknowledgedByRnkDescription = value;
                        AddConditionalIsDirty();
                        OnAcknowledgedByRnkDescriptionChanged();
                    }
                    RaisePropertyChanged(() => AcknowledgedByRnkDescription);
                }
            }
        }
        public System.String AcknowledgedByRnkShortCode
        {
            get
            {
                return Entity == null ? null : Entity.AcknowledgedByRnkShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    OnAcknowledgedByRnkShortCodeChanging(ref value);
                    if (!Object.Equals(Entity.AcknowledgedByRnkShortCode, value))
                    {
                        Entity.AcknowledgedByRnkShortCode = value;
                        AddConditionalIsDirty();
                        OnAcknowledgedByRnkShortCodeChanged();
                    }
                    RaisePropertyChanged(() => AcknowledgedByRnkShortCode);
                }
            }
        }

        /// <summary>
        /// The backing list lives on the view model, not on the entity. Replacing or editing it
        /// does not change Entity.DigitalVerificationAttributeDetail.
        /// </summary>
        private System.Collections.Generic.List<DigitalVerificationDetailResponseViewModel> _digitalVerificationAttributeDetailList;
        public System.Collections.Generic.List<DigitalVerificationDetailResponseViewModel> DigitalVerificationAttributeDetailList
        {
            get { return _digitalVerificationAttributeDetailList; }
            // Unlike the entity-backed properties, this setter neither writes to Entity nor calls
            // AddConditionalIsDirty. Only the base Set is involved.
            set { Set(() => DigitalVerificationAttributeDetailList, ref _digitalVerificationAttributeDetailList, value); }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="DigitalVerificationApprovalDetailResponseViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
        public DigitalVerificationApprovalDetailResponseViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new EvraTo.Framework.Common.Model.Marine.VoyageReporting.DigitalVerificationApprovalDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so anything it places on the entity is already
            // visible when the child list is built.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// The child list is built only when the entity's DigitalVerificationAttributeDetail
        /// collection is non-null; otherwise DigitalVerificationAttributeDetailList stays null
        /// rather than empty. The list is a one-time snapshot, so records added to the entity later
        /// are not reflected.
        /// </summary>
        private void OnInitialised()
        {
            if (Entity != null && Entity.DigitalVerificationAttributeDetail != null)
            {
                // Each nested record becomes a DigitalVerificationDetailResponseViewModel that
                // shares this wrapper's NavigationContext and receives false as its third
                // argument. The List constructor enumerates the projection at once, so an entity
                // with three detail records yields three wrappers in the same order.
                DigitalVerificationAttributeDetailList = new System.Collections.Generic.List<DigitalVerificationDetailResponseViewModel>(Entity.DigitalVerificationAttributeDetail.Select(x => new DigitalVerificationDetailResponseViewModel(x, NavigationContext, false)));
            }

        }

        /// <summary>
        /// The backing field is cleared and nulled directly instead of through the property, so no
        /// property change notification is raised during cleanup. The list is released before the
        /// base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_digitalVerificationAttributeDetailList != null)
            {
                _digitalVerificationAttributeDetailList.Clear();
                _digitalVerificationAttributeDetailList = null;
            }
            base.Cleanup();
        }
        /// <summary>
        /// These partial hooks are declared without bodies here. Each Changing hook runs before the
        /// comparison and may alter the value, and each Changed hook runs only after the entity
        /// field was actually overwritten.
        /// </summary>
        partial void OnVerificationRemarksChanging(ref System.String value);
        partial void OnVerificationRemarksChanged();
        partial void OnVerifiedOnChanging(ref System.Nullable<System.DateTime> value);
        partial void OnVerifiedOnChanged();
        partial void OnCrwForeNameChanging(ref System.String value);
        partial void OnCrwForeNameChanged();
        partial void OnCrwLastNameChanging(ref System.String value);
        partial void OnCrwLastNameChanged();
        partial void OnRnkDescriptionChanging(ref System.String value);
        partial void OnRnkDescriptionChanged();
        partial void OnRnkShortCodeChanging(ref System.String value);
        partial void OnRnkShortCodeChanged();
        partial void OnReportUtcDateTimeChanging(ref System.Nullable<System.DateTime> value);
        partial void OnReportUtcDateTimeChanged();
        partial void OnVesselAdditionalRemarksChanging(ref System.String value);
        partial void OnVesselAdditionalRemarksChanged();
        partial void OnVesselAdditionalInfoReceivedChanging(ref System.Boolean value);
        partial void OnVesselAdditionalInfoReceivedChanged();
        partial void OnReopenCountChanging(ref System.Int32 value);
        partial void OnReopenCountChanged();
        partial void OnVesselAdditionalInfoReceivedDateChanging(ref System.Nullable<System.DateTime> value);
        partial void OnVesselAdditionalInfoReceivedDateChanged();
        partial void OnAcknowledgedByCrwNameChanging(ref System.String value);
        partial void OnAcknowledgedByCrwNameChanged();
        partial void OnAcknowledgedByRnkDescriptionChanging(ref System.String value);
        partial void OnAcknowledgedByRnkDescriptionChanged();
        partial void OnAcknowledgedByRnkShortCodeChanging(ref System.String value);
        partial void OnAcknowledgedByRnkShortCodeChanged();
    }
}
