/*
 * Wraps one EnvironmentORBPartALogbookReportResponse row for binding. Most properties pass through
 * to the wrapped Entity. When there is no Entity, reads give null, false or the type's default,
 * and writes do nothing. When there is one, a write stores the value, calls AddConditionalIsDirty
 * if the value differs, and raises PropertyChanged. The constructor runs OnInitialised once, which
 * derives display-only status text and colour from StatusShortCode, Status, StatusId and
 * DeletedRecord and keeps them in local fields outside the Entity. Computed flags decide whether
 * the approve check box is enabled, and three selection setters report changes to the owning list
 * through callbacks.
 */
using System;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Constants;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EnvironmentORBPartALogbookReportResponseViewModel : BaseEntityWrapper<EnvironmentORBPartALogbookReportResponse>
    {
        /// <summary>
        /// These callbacks are set by the owning list and receive this row. They are invoked with
        /// the row itself so the owner can act on the specific item that changed.
        /// </summary>
        public Action<EnvironmentORBPartALogbookReportResponseViewModel> IsSelectionChanged;
        /// <summary>
        /// Invoked from the IsApproveSelected setter, but only when the stored value actually
        /// changes. Setting the same value again does not invoke it.
        /// </summary>
        public Action<EnvironmentORBPartALogbookReportResponseViewModel> IsApproveChanged;
        /// <summary>
        /// Invoked from the IsReopenSelected setter under the same rule: it fires only on a real
        /// change, and never when there is no Entity.
        /// </summary>
        public Action<EnvironmentORBPartALogbookReportResponseViewModel> IsReopenChanged;
        /// <summary>
        /// This and the two string fields after it back the derived status display. They live on
        /// this wrapper, not on the Entity, so setting them never calls AddConditionalIsDirty.
        /// </summary>
        private KPI _dischargeStatusColor;
        private string _dischargeStatus;
        private string _dischargeStatusDescription;
        private string _approverFullName;
        private string _verifierFullName;
        private bool _isEventSelected;
        private bool _isApproveSelected;
        private bool _isReopenSelected;

        /// <summary>
        /// True in two cases. The first is a row pending for review that also has a report date.
        /// The second is a vessel-approved row, with or without a date. The parentheses make the
        /// date check apply only to the first case, and a null StatusId matches neither.
        /// </summary>
        public bool IsApproveCheckBoxEnable
        {
            get
            {
                // Status ids are compared as exact strings against EnumsHelper key values, so any
                // difference in case or padding fails the match.
                if ((LogbookDateForReport != null
                    && !string.IsNullOrWhiteSpace(StatusId)
                    && StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.PendingForReview))
                          || (StatusId == EnumsHelper.GetKeyValue<EnvironmentalStatus>(EnvironmentalStatus.VesselApproved)))
                {
                    return true;
                }
                else
                    return false;
            }
        }
        /// <summary>
        /// For example, a StatusId equal to the Reopened key gives true, while one equal to the
        /// PendingForReview, Approved or VesselApproved key gives false. The value is computed on
        /// every read.
        /// </summary>
        public bool IsPendingOrReopened
        {
            get
            {
                // The blank check comes first, so a row with no status is never treated as pending
                // or reopened.
                return (!string.IsNullOrWhiteSpace(StatusId) && ((StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Pending))
                      || (StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Reopened))));
            }
        }
        /// <summary>
        /// DeleteReason and DeletedBy are read through the wrapping properties, so a missing Entity
        /// makes both null and the result an empty string.
        /// </summary>
        public string DeletedRemark
        {
            get
            {
                // Joins the reason and the deleter with ", ". For example, a reason of "Wrong
                // tank" and a deleter of "X" give "Wrong tank, X". A blank reason gives just the
                // DeletedBy value, and when both are null the result is an empty string, because
                // concatenating null in C# yields "".
                return (!string.IsNullOrWhiteSpace(DeleteReason) ? DeleteReason + ", " : string.Empty) + DeletedBy;
            }
        }

        /// <summary>
        /// The remaining pass-through properties use the same shape as this one. When Entity is
        /// null, the setter skips everything, including the PropertyChanged notice, so bindings are
        /// not told about a write that had no effect.
        /// </summary>
        public string RecordId
        {
            get { return Entity != null ? Entity.RecordId : null; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals treats two nulls as equal, so writing null over null is not a
                    // change and does not mark the row dirty.
                    if (!Object.Equals(Entity.RecordId, value))
                    {
                        Entity.RecordId = value;
                        // Dirty marking sits inside the change check, so re-entering an identical
                        // value leaves the dirty state as it was.
                        AddConditionalIsDirty();
                    }
                    // This is raised outside the change check, so it fires on every write to an
                    // existing Entity, even when the value is unchanged.
                    RaisePropertyChanged(() => RecordId);
                }
            }
        }

        public string PosId
        {
            get { return Entity != null ? Entity.PosId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PosId);
                }
            }
        }

        public DateTime? LogbookDate
        {
            // A missing Entity gives null rather than DateTime.MinValue, so "no date" is not shown
            // as a real date.
            get { return Entity == null ? default(DateTime?) : Entity.LogbookDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LogbookDate, value))
                    {
                        Entity.LogbookDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogbookDate);
                }
            }
        }

        public DateTime? LogbookDateForReport
        {
            // IsApproveCheckBoxEnable tests this value for null, so a pending-for-review row
            // without a report date cannot be approved.
            get { return Entity == null ? default(DateTime?) : Entity.LogbookDateForReport; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LogbookDateForReport, value))
                    {
                        Entity.LogbookDateForReport = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogbookDateForReport);
                }
            }
        }

        public string Code
        {
            get { return Entity != null ? Entity.Code : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Code, value))
                    {
                        Entity.Code = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Code);
                }
            }
        }

        public string ItemCode
        {
            get { return Entity != null ? Entity.ItemCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ItemCode, value))
                    {
                        Entity.ItemCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ItemCode);
                }
            }
        }

        public string ResultData
        {
            get { return Entity != null ? Entity.ResultData : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ResultData, value))
                    {
                        Entity.ResultData = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResultData);
                }
            }
        }

        /// <summary>
        /// IsApproveCheckBoxEnable, IsPendingOrReopened and OnInitialised all read this value. The
        /// setter raises PropertyChanged only for StatusId and does not re-run OnInitialised, so
        /// the derived status text and colour keep the values they got at construction.
        /// </summary>
        public string StatusId
        {
            get { return Entity != null ? Entity.StatusId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusId, value))
                    {
                        // The new id is stored as given, with no trimming. The comparisons against
                        // EnumsHelper key values are exact, so surrounding spaces would make a
                        // known status unmatched.
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        /// <summary>
        /// OnInitialised copies this text into DischargeStatusDescription, unless the row is
        /// deleted.
        /// </summary>
        public string Status
        {
            get { return Entity != null ? Entity.Status : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }

        public int Alignment
        {
            // A missing Entity reads as 0, which is also a valid alignment value, so 0 does not
            // prove that an Entity exists.
            get { return Entity != null ? Entity.Alignment : 0; }
            set
            {
                if (Entity != null)
                {
                    // Both int values are boxed and compared by value, so writing the same
                    // alignment again counts as unchanged. For example, 3 over 3 is not a change,
                    // while 3 over 0 is.
                    if (!Object.Equals(Entity.Alignment, value))
                    {
                        Entity.Alignment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Alignment);
                }
            }
        }

        public bool IsHeader
        {
            get { return Entity != null ? Entity.IsHeader : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsHeader, value))
                    {
                        Entity.IsHeader = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsHeader);
                }
            }
        }

        public bool GroupDataVisible
        {
            get { return Entity != null ? Entity.GroupDataVisible : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GroupDataVisible, value))
                    {
                        Entity.GroupDataVisible = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GroupDataVisible);
                }
            }
        }

        public string Comment
        {
            get { return Entity != null ? Entity.Comment : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Comment, value))
                    {
                        Entity.Comment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Comment);
                }
            }
        }

        public string TableName
        {
            get { return Entity != null ? Entity.TableName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TableName, value))
                    {
                        Entity.TableName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TableName);
                }
            }
        }

        /// <summary>
        /// Null is returned both when there is no Entity and when the Entity has no code, so
        /// callers cannot tell those two cases apart from this value.
        /// </summary>
        public int? DischargeTypeCode
        {
            get { return Entity == null ? default(int?) : Entity.DischargeTypeCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DischargeTypeCode, value))
                    {
                        Entity.DischargeTypeCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DischargeTypeCode);
                }
            }
        }

        public bool? ApplicableForSludge
        {
            // These nullable flags keep null distinct from false. Null means no value was
            // supplied.
            get { return Entity == null ? default(bool?) : Entity.ApplicableForSludge; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ApplicableForSludge, value))
                    {
                        Entity.ApplicableForSludge = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApplicableForSludge);
                }
            }
        }

        public bool? ApplicableForOWS
        {
            get { return Entity == null ? default(bool?) : Entity.ApplicableForOWS; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ApplicableForOWS, value))
                    {
                        Entity.ApplicableForOWS = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApplicableForOWS);
                }
            }
        }

        /// <summary>
        /// The nullable enum keeps "no discharge type" separate from the enum's zero member, which
        /// a non-nullable default would produce.
        /// </summary>
        public DischargeType? DischargeType
        {
            get { return Entity == null ? default(DischargeType?) : Entity.DischargeType; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DischargeType, value))
                    {
                        Entity.DischargeType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DischargeType);
                }
            }
        }

        public string Approver
        {
            get { return Entity != null ? Entity.Approver : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Approver, value))
                    {
                        Entity.Approver = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Approver);
                }
            }
        }

        public string Verifier
        {
            get { return Entity != null ? Entity.Verifier : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Verifier, value))
                    {
                        Entity.Verifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Verifier);
                }
            }
        }

        public bool? DeletedRecord
        {
            // Only an explicit true counts as deleted in OnInitialised. Null and false are both
            // treated as not deleted.
            get { return Entity == null ? default(bool?) : Entity.DeletedRecord; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DeletedRecord, value))
                    {
                        Entity.DeletedRecord = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeletedRecord);
                }
            }
        }

        /// <summary>
        /// This text is the first part of DeletedRemark. A null or whitespace reason leaves only
        /// DeletedBy in that remark.
        /// </summary>
        public string DeleteReason
        {
            get { return Entity != null ? Entity.DeleteReason : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DeleteReason, value))
                    {
                        Entity.DeleteReason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeleteReason);
                }
            }
        }

        public string DeletedBy
        {
            get { return Entity != null ? Entity.DeletedBy : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DeletedBy, value))
                    {
                        Entity.DeletedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeletedBy);
                }
            }
        }

        public bool IsValidated
        {
            get { return Entity != null ? Entity.IsValidated : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsValidated, value))
                    {
                        Entity.IsValidated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsValidated);
                }
            }
        }

        /// <summary>
        /// OnInitialised copies this short code into DischargeStatus, where a deleted row replaces
        /// it with "D".
        /// </summary>
        public string StatusShortCode
        {
            get { return Entity != null ? Entity.StatusShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }



        /// <summary>
        /// Derives the status code, description and colour from the row's data. Grey is the
        /// starting colour, so an unknown or blank StatusId stays grey. Approved and
        /// vessel-approved rows turn yellow.
        /// </summary>
        private void OnInitialised()
        {
            // The text fields are filled before the deletion check below, so a deleted row has
            // them overwritten rather than skipped.
            DischargeStatus = StatusShortCode;
            DischargeStatusDescription = Status;
            // This default covers a null, blank or unlisted StatusId, since the branches below
            // only change it for the statuses they name.
            DischargeStatusColor = KPI.Grey;
            // This guard keeps a blank StatusId from being compared against the key values. For
            // example, an empty StatusId skips all five branches and the row keeps the grey
            // default.
            if (!string.IsNullOrWhiteSpace(StatusId))
            {
                if (StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Pending))
                {
                    DischargeStatusColor = KPI.Grey;
                }
                else if (StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Reopened))
                {
                    DischargeStatusColor = KPI.Grey;
                }
                else if (StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.PendingForReview))
                {
                    DischargeStatusColor = KPI.Grey;
                }
                else if (StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Approved))
                {
                    // Approved and VesselApproved share yellow, so the colour alone does not tell
                    // the two apart.
                    DischargeStatusColor = KPI.Yellow;
                }
                else if (StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.VesselApproved))
                {
                    DischargeStatusColor = KPI.Yellow;
                }

            }

            // This runs after the status mapping so that deletion overrides any status. A deleted
            // approved row, for example, shows "D" instead of its approval colour.
            if (DeletedRecord.HasValue && DeletedRecord.Value)
            {
                // This literal replaces the short code for every deleted row, whatever
                // StatusShortCode held. The description comes from the Deleted member's enum
                // description instead of the Status text.
                DischargeStatus = "D";
                DischargeStatusDescription = EnumsHelper.GetDescription(EnvironmentalStatus.Deleted);
                // Sets the colour to the enum's default value, which is whichever KPI member
                // equals zero, not necessarily Grey.
                DischargeStatusColor = default(KPI);
            }

        }

        /// <summary>
        /// The setter has no equality check, so every assignment raises PropertyChanged. During
        /// OnInitialised, a non-blank StatusId can raise it twice: once for the grey default and
        /// once for the branch colour.
        /// </summary>
        public KPI DischargeStatusColor
        {
            get { return _dischargeStatusColor; }
            set
            {
                _dischargeStatusColor = value;
                RaisePropertyChanged(() => DischargeStatusColor);
            }
        }

        /// <summary>
        /// Set during construction and not recomputed afterwards, because none of the wrapped
        /// setters call OnInitialised.
        /// </summary>
        public string DischargeStatus
        {
            get { return _dischargeStatus; }
            set
            {
                _dischargeStatus = value;
                RaisePropertyChanged(() => DischargeStatus);
            }
        }

        public string DischargeStatusDescription
        {
            get { return _dischargeStatusDescription; }
            set
            {
                _dischargeStatusDescription = value;
                RaisePropertyChanged(() => DischargeStatusDescription);
            }
        }
        /// <summary>
        /// The order matters here: the Entity is updated and dirty marking runs before
        /// IsApproveChanged is invoked, so a handler that reads IsApproveSelected from the row it
        /// receives sees the new value.
        /// </summary>
        public bool IsApproveSelected
        {
            get { return Entity == null ? default(bool) : Entity.IsApproveSelected; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsApproveSelected, value))
                    {
                        Entity.IsApproveSelected = value;
                        AddConditionalIsDirty();
                        // The null-conditional call means a row with no owner attached still
                        // updates its state, and simply notifies nobody.
                        IsApproveChanged?.Invoke(this);
                    }
                    RaisePropertyChanged(() => IsApproveSelected);
                }
            }
        }

        /// <summary>
        /// Unlike the three selection properties, this setter invokes no callback, so the owning
        /// list learns of the change only through PropertyChanged.
        /// </summary>
        public bool IsCheckBoxVisible
        {
            get { return Entity == null ? default(bool) : Entity.IsCheckBoxVisible; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCheckBoxVisible, value))
                    {
                        Entity.IsCheckBoxVisible = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCheckBoxVisible);
                }
            }
        }

        /// <summary>
        /// The getter reads the Entity and not a local field, so the selection survives as long as
        /// the Entity it is stored on.
        /// </summary>
        public bool IsEventSelected
        {
            get { return Entity == null ? default(bool) : Entity.IsEventSelected; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsEventSelected, value))
                    {
                        Entity.IsEventSelected = value;
                        AddConditionalIsDirty();
                        // Runs only inside the change check, so setting a row to the selection it
                        // already has does not invoke IsSelectionChanged.
                        IsSelectionChanged?.Invoke(this);
                    }
                    RaisePropertyChanged(() => IsEventSelected);
                }
            }
        }

        /// <summary>
        /// Follows the IsApproveSelected pattern: the Entity is updated, dirty marking runs, and
        /// IsReopenChanged is invoked before PropertyChanged is raised.
        /// </summary>
        public bool IsReopenSelected
        {
            get { return Entity == null ? default(bool) : Entity.IsReopenSelected; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsReopenSelected, value))
                    {
                        Entity.IsReopenSelected = value;
                        AddConditionalIsDirty();
                        // Runs before RaisePropertyChanged, so the owner's handler runs before the
                        // binding hears of the new value.
                        IsReopenChanged?.Invoke(this);
                    }
                    RaisePropertyChanged(() => IsReopenSelected);
                }
            }
        }

        /// <summary>
        /// The owning list attaches the callbacks after construction. Any writes made during
        /// construction therefore reach no owner.
        /// </summary>
        public EnvironmentORBPartALogbookReportResponseViewModel(EnvironmentORBPartALogbookReportResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            // C# runs the base constructor first, so OnInitialised reads the wrapped values as
            // they stand once that constructor has finished. Without this call, DischargeStatus
            // and its description stay null and the colour stays at the KPI default.
            OnInitialised();
        }
    }
}
