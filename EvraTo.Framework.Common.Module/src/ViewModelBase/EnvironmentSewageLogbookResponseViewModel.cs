/*
 * Wraps one sewage logbook response entity so a view can bind to it, and adds display text and
 * status flags built from the entity's values. Most properties read straight from the wrapped
 * entity and write back to it, marking the wrapper dirty and raising a change notice. The name,
 * position and remark properties join several of those fields into one string when read. The
 * constructor runs OnInitialised once to take a snapshot of the status code, description and
 * colour into local fields. Three public callbacks let an owner react when a row's selection,
 * approve or reopen tick changes.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EnvironmentSewageLogbookResponseViewModel : BaseEntityWrapper<EnvironmentSewageLogbookResponse>
    {
        /// <summary>
        /// Called by the IsEventSelected setter only when the value really changes, after the dirty
        /// mark and before the change notice. The row itself is passed so one handler can serve a
        /// whole list.
        /// </summary>
        public Action<EnvironmentSewageLogbookResponseViewModel> IsSelectionChanged;
        /// <summary>
        /// Called by the IsApproveSelected setter under the same rule: only on a real change, with
        /// the row as the argument. A null delegate is skipped.
        /// </summary>
        public Action<EnvironmentSewageLogbookResponseViewModel> IsApproveChanged;
        /// <summary>
        /// Called by the IsReopenSelected setter only on a real change. Setting the same value
        /// again raises the property notice but does not call this.
        /// </summary>
        public Action<EnvironmentSewageLogbookResponseViewModel> IsReopenChanged;
        /// <summary>
        /// Colour shown for the row's status. OnInitialised sets it once, and only the
        /// DischargeStatusColor setter changes it after that.
        /// </summary>
        KPI _dischargeStatusColor;
        /// <summary>
        /// Status text and description taken from the entity at construction. For a deleted row
        /// they are replaced with the deleted text.
        /// </summary>
        string _dischargeStatus,_dischargeStatusDescription;
        bool _isEventSelected, _isApproveSelected, _isReopenSelected;

        /// <summary>
        /// Get SeaStart Position.
        /// </summary>
        public string SeaStartPosition
        {
            // String concatenation turns null into empty text. Latitude "12N" with longitude "45E"
            // gives "12N 45E". With no entity, both are null and the result is a single space.
            get { return this.StartLatitude + " " + this.StartLongitude; }
        }

        /// <summary>
        /// Get SeaEnd Position.
        /// </summary>
        public string SeaEndPosition
        {
            // Joins the end values the same way as the start position. EndLatitude "10N" with a
            // null EndLongitude gives "10N " with a trailing space.
            get { return this.EndLatitude + " " + this.EndLongitude; }
        }

        /// <summary>
        /// Hands back empty text instead of null or whitespace, so a port name of "  " shows as "".
        /// </summary>
        public string PortPosition
        {
            get { return !string.IsNullOrWhiteSpace(this.PortName) ? this.PortName : ""; }
        }

        /// <summary>
        /// Get Approver FullName.
        /// </summary>
        public string ApproverFullName
        {
            get
            {
                // Each part is kept only when it has content, and each name part brings its own ",
                // ". Approver "A", a blank rank and an ApprovedDate give "A, " followed by the
                // long date in the current culture. With no date, the text ends in ", ".
                return (!string.IsNullOrWhiteSpace(this.Approver) ? this.Approver + ", " : string.Empty) + (!string.IsNullOrWhiteSpace(this.ApproverRank) ? this.ApproverRank + ", " : string.Empty) + (this.ApprovedDate.HasValue ? this.ApprovedDate.Value.ToLongDateString() : string.Empty);
            }
        }

        /// <summary>
        /// Get Reporter FullName.
        /// </summary>
        public string ReporterFullName
        {
            get
            {
                // Built the same way as the approver text. If only ReportedDate is set, the result
                // is just the long date string. If nothing is set, the result is empty text.
                return (!string.IsNullOrWhiteSpace(this.Reporter) ? this.Reporter + ", " : string.Empty) + (!string.IsNullOrWhiteSpace(this.ReporterRank) ? this.ReporterRank + ", " : string.Empty) + (this.ReportedDate.HasValue ? this.ReportedDate.Value.ToLongDateString() : string.Empty);
            }
        }

        /// <summary>
        /// Get Verifier FullName.
        /// </summary>
        public string VerifierFullName
        {
            get
            {
                // Same joining rule as for the approver, using the verifier's name, rank and
                // VerifiedDate.
                return (!string.IsNullOrWhiteSpace(this.Verifier) ? this.Verifier + ", " : string.Empty) + (!string.IsNullOrWhiteSpace(this.VerifierRank) ? this.VerifierRank + ", " : string.Empty) + (this.VerifiedDate.HasValue ? this.VerifiedDate.Value.ToLongDateString() : string.Empty);
            }
        }

        /// <summary>
        /// Get IsApproveCheckBoxEnable.
        /// </summary>
        public bool IsApproveCheckBoxEnable
        {
            get
            {
                // True when the row has a StartDate, is not deleted and its StatusId equals the
                // Verified key. It is also true whenever StatusId equals the Approved key,
                // whatever the date or deleted flag. For example, a verified row with no StartDate
                // gives false, while an approved deleted row gives true.
                return !((!this.StartDate.HasValue || this.IsDeleted) || string.IsNullOrWhiteSpace(this.StatusId) || this.StatusId != EnumsHelper.GetKeyValue(EnvironmentalStatus.Verified)) || this.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Approved);
            }
        }

        /// <summary>
        /// Get Deleted Remark.
        /// </summary>
        public string DeletedRemark
        {
            get
            {
                // Joins reason, name, rank and date, dropping each part that is blank. A reason of
                // "dup" with only a DeleteDate gives "dup, " followed by the long date.
                return (!string.IsNullOrWhiteSpace(this.DeleteReason) ? this.DeleteReason + ", " : string.Empty) + (!string.IsNullOrWhiteSpace(this.DeletedByName) ? this.DeletedByName + ", " : string.Empty) + (!string.IsNullOrWhiteSpace(this.DeletedByRank) ? this.DeletedByRank + ", " : string.Empty) + (this.DeleteDate.HasValue ? this.DeleteDate.Value.ToLongDateString() : string.Empty);
            }
        }

        public bool IsPendingOrReopened
        {
            get
            {
                // False for a blank StatusId. Otherwise true only when StatusId matches the
                // Pending or Reopened key returned by EnumsHelper.
                return (!string.IsNullOrWhiteSpace(this.StatusId)) && (this.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Pending) || this.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Reopened));

            }
        }

        /// <summary>
        /// Every entity-backed property below follows one pattern. The getter reads through a
        /// null-conditional, so a missing entity gives null or the stated default. The setter
        /// writes only when an entity exists.
        /// </summary>
        public string RecordId
        {
            get { return this.Entity?.RecordId; }
            set
            {
                // With no entity, the assigned value is dropped and no change notice is raised.
                if (this.Entity != null)
                {
                    // object.Equals compares by value, including boxed value types, so assigning
                    // the value already held does not count as a change.
                    if (!object.Equals(this.Entity.RecordId, value))
                    {
                        this.Entity.RecordId = value;
                        // The dirty mark is added only when the stored value actually changed.
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, so bindings refresh on every
                    // assignment while an entity exists.
                    this.RaisePropertyChanged(() => this.RecordId);
                }
            }
        }

        /// <summary>
        /// Same pass-through pattern. Null is returned when there is no entity.
        /// </summary>
        public string EntId
        {
            get { return this.Entity?.EntId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EntId, value))
                    {
                        this.Entity.EntId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EntId);
                }
            }
        }

        public int DischargeTypeCode
        {
            // Falls back to 0 when there is no entity. A bound view therefore always gets a
            // number.
            get { return this.Entity?.DischargeTypeCode?? 0; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DischargeTypeCode, value))
                    {
                        this.Entity.DischargeTypeCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DischargeTypeCode);
                }
            }
        }

        /// <summary>
        /// Nullable, so with no entity, or no type stored on the entity, the result is null.
        /// </summary>
        public DischargeType? DischargeType
        {
            get { return this.Entity?.DischargeType; }
            set
            {
                if (this.Entity != null)
                {
                    // Two nulls compare equal here, so assigning null over null does not mark the
                    // row dirty.
                    if (!object.Equals(this.Entity.DischargeType, value))
                    {
                        this.Entity.DischargeType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DischargeType);
                }
            }
        }

        /// <summary>
        /// Read by IsApproveCheckBoxEnable. Setting it raises a notice for StartDate only, so a
        /// binding to IsApproveCheckBoxEnable is not told to refresh.
        /// </summary>
        public DateTime? StartDate
        {
            get { return this.Entity?.StartDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StartDate, value))
                    {
                        this.Entity.StartDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StartDate);
                }
            }
        }

        /// <summary>
        /// Plain pass-through of the nullable end date. Nothing else in this class reads it.
        /// </summary>
        public DateTime? EndDate
        {
            get { return this.Entity?.EndDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EndDate, value))
                    {
                        this.Entity.EndDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EndDate);
                }
            }
        }

        public bool AtPort
        {
            // False when there is no entity. Setting it does not change AtSea, so both flags can
            // be true at once.
            get { return this.Entity?.AtPort ?? false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AtPort, value))
                    {
                        this.Entity.AtPort = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AtPort);
                }
            }
        }

        public bool AtSea
        {
            // Independent of AtPort. The setter touches only this flag on the entity.
            get { return this.Entity?.AtSea ?? false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AtSea, value))
                    {
                        this.Entity.AtSea = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AtSea);
                }
            }
        }

        /// <summary>
        /// Stored as text and read by SeaStartPosition. No change notice is raised for
        /// SeaStartPosition when this changes.
        /// </summary>
        public string StartLatitude
        {
            get { return this.Entity?.StartLatitude; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StartLatitude, value))
                    {
                        this.Entity.StartLatitude = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StartLatitude);
                }
            }
        }

        /// <summary>
        /// Second half of SeaStartPosition. It follows the same pass-through rule as StartLatitude.
        /// </summary>
        public string StartLongitude
        {
            get { return this.Entity?.StartLongitude; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StartLongitude, value))
                    {
                        this.Entity.StartLongitude = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StartLongitude);
                }
            }
        }

        /// <summary>
        /// Read by SeaEndPosition, which gets no notice of its own when this changes.
        /// </summary>
        public string EndLatitude
        {
            get { return this.Entity?.EndLatitude; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EndLatitude, value))
                    {
                        this.Entity.EndLatitude = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EndLatitude);
                }
            }
        }

        public string EndLongitude
        {
            get { return this.Entity?.EndLongitude; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EndLongitude, value))
                    {
                        this.Entity.EndLongitude = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EndLongitude);
                }
            }
        }

        /// <summary>
        /// Pass-through of the port identifier. PortPosition shows PortName, not this value.
        /// </summary>
        public string PortId
        {
            get { return this.Entity?.PortId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PortId, value))
                    {
                        this.Entity.PortId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PortId);
                }
            }
        }

        /// <summary>
        /// Source for PortPosition. A change here raises a notice only for PortName.
        /// </summary>
        public string PortName
        {
            get { return this.Entity?.PortName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PortName, value))
                    {
                        this.Entity.PortName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PortName);
                }
            }
        }

        /// <summary>
        /// Compared with EnumsHelper key values in IsApproveCheckBoxEnable, IsPendingOrReopened and
        /// OnInitialised. A later assignment leaves DischargeStatus and DischargeStatusColor as
        /// they were, because OnInitialised runs only from the constructor.
        /// </summary>
        public string StatusId
        {
            get { return this.Entity?.StatusId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StatusId, value))
                    {
                        this.Entity.StatusId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StatusId);
                }
            }
        }

        /// <summary>
        /// Copied into DischargeStatus once at construction. Later changes here do not reach
        /// DischargeStatus.
        /// </summary>
        public string StatusShortCode
        {
            get { return this.Entity?.StatusShortCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StatusShortCode, value))
                    {
                        this.Entity.StatusShortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StatusShortCode);
                }
            }
        }

        /// <summary>
        /// Copied into DischargeStatusDescription once at construction, unless the row is deleted.
        /// </summary>
        public string StatusDescription
        {
            get { return this.Entity?.StatusDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StatusDescription, value))
                    {
                        this.Entity.StatusDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StatusDescription);
                }
            }
        }

        /// <summary>
        /// Pass-through of the special area code. Its text form is held separately in
        /// SpecialAreaDescription.
        /// </summary>
        public string SpecialArea
        {
            get { return this.Entity?.SpecialArea; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SpecialArea, value))
                    {
                        this.Entity.SpecialArea = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SpecialArea);
                }
            }
        }

        public string SpecialAreaDescription
        {
            get { return this.Entity?.SpecialAreaDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SpecialAreaDescription, value))
                    {
                        this.Entity.SpecialAreaDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SpecialAreaDescription);
                }
            }
        }

        /// <summary>
        /// Pass-through of the sewage type code, which has a matching description property below.
        /// </summary>
        public string SewageType
        {
            get { return this.Entity?.SewageType; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SewageType, value))
                    {
                        this.Entity.SewageType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SewageType);
                }
            }
        }

        public string SewageTypeDescription
        {
            get { return this.Entity?.SewageTypeDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SewageTypeDescription, value))
                    {
                        this.Entity.SewageTypeDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SewageTypeDescription);
                }
            }
        }

        /// <summary>
        /// Nullable decimal. Assigning null over a stored number counts as a change and marks the
        /// row dirty.
        /// </summary>
        public decimal? DistanceFromNearestLand
        {
            get { return this.Entity?.DistanceFromNearestLand; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DistanceFromNearestLand, value))
                    {
                        this.Entity.DistanceFromNearestLand = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DistanceFromNearestLand);
                }
            }
        }

        /// <summary>
        /// Nullable decimal with the same change rule as DistanceFromNearestLand.
        /// </summary>
        public decimal? ShipSpeed
        {
            get { return this.Entity?.ShipSpeed; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ShipSpeed, value))
                    {
                        this.Entity.ShipSpeed = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ShipSpeed);
                }
            }
        }

        public string TankName
        {
            get { return this.Entity?.TankName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TankName, value))
                    {
                        this.Entity.TankName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TankName);
                }
            }
        }

        /// <summary>
        /// Nullable decimal quantity. Null means no quantity, not zero.
        /// </summary>
        public decimal? DischargeQuantity
        {
            get { return this.Entity?.DischargeQuantity; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DischargeQuantity, value))
                    {
                        this.Entity.DischargeQuantity = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DischargeQuantity);
                }
            }
        }

        /// <summary>
        /// False when there is no entity.
        /// </summary>
        public bool IsMaxApprovedDischargeRate
        {
            get { return this.Entity?.IsMaxApprovedDischargeRate?? false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsMaxApprovedDischargeRate, value))
                    {
                        this.Entity.IsMaxApprovedDischargeRate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsMaxApprovedDischargeRate);
                }
            }
        }

        /// <summary>
        /// False when there is no entity. Read by IsApproveCheckBoxEnable, and by OnInitialised at
        /// construction to force the deleted status and red colour. Setting it later does not rerun
        /// that step.
        /// </summary>
        public bool IsDeleted
        {
            get { return this.Entity?.IsDeleted?? false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        /// <summary>
        /// Identifier of the reporter. The name and rank shown in ReporterFullName come from
        /// Reporter and ReporterRank, not from this value.
        /// </summary>
        public string ReportedById
        {
            get { return this.Entity?.ReportedById; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReportedById, value))
                    {
                        this.Entity.ReportedById = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ReportedById);
                }
            }
        }

        public string Reporter
        {
            get { return this.Entity?.Reporter; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Reporter, value))
                    {
                        this.Entity.Reporter = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Reporter);
                }
            }
        }

        public string ReporterRank
        {
            get { return this.Entity?.ReporterRank; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReporterRank, value))
                    {
                        this.Entity.ReporterRank = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ReporterRank);
                }
            }
        }

        /// <summary>
        /// Read by ReporterFullName. That property gets no change notice when this changes.
        /// </summary>
        public DateTime? ReportedDate
        {
            get { return this.Entity?.ReportedDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReportedDate, value))
                    {
                        this.Entity.ReportedDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ReportedDate);
                }
            }
        }

        /// <summary>
        /// Identifier of the approver. ApproverFullName does not use it.
        /// </summary>
        public string ApproverId
        {
            get { return this.Entity?.ApproverId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ApproverId, value))
                    {
                        this.Entity.ApproverId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ApproverId);
                }
            }
        }

        public string Approver
        {
            get { return this.Entity?.Approver; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Approver, value))
                    {
                        this.Entity.Approver = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Approver);
                }
            }
        }

        public string ApproverRank
        {
            get { return this.Entity?.ApproverRank; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ApproverRank, value))
                    {
                        this.Entity.ApproverRank = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ApproverRank);
                }
            }
        }

        /// <summary>
        /// Read by ApproverFullName as its long-date part.
        /// </summary>
        public DateTime? ApprovedDate
        {
            get { return this.Entity?.ApprovedDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ApprovedDate, value))
                    {
                        this.Entity.ApprovedDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ApprovedDate);
                }
            }
        }

        /// <summary>
        /// Identifier of the verifier. VerifierFullName does not use it.
        /// </summary>
        public string VerifierId
        {
            get { return this.Entity?.VerifierId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VerifierId, value))
                    {
                        this.Entity.VerifierId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VerifierId);
                }
            }
        }

        public string Verifier
        {
            get { return this.Entity?.Verifier; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Verifier, value))
                    {
                        this.Entity.Verifier = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Verifier);
                }
            }
        }

        public string VerifierRank
        {
            get { return this.Entity?.VerifierRank; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VerifierRank, value))
                    {
                        this.Entity.VerifierRank = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VerifierRank);
                }
            }
        }

        /// <summary>
        /// Read by VerifiedFullName as its long-date part.
        /// </summary>
        public DateTime? VerifiedDate
        {
            get { return this.Entity?.VerifiedDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VerifiedDate, value))
                    {
                        this.Entity.VerifiedDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VerifiedDate);
                }
            }
        }

        /// <summary>
        /// First part of DeletedRemark.
        /// </summary>
        public string DeleteReason
        {
            get { return this.Entity?.DeleteReason; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DeleteReason, value))
                    {
                        this.Entity.DeleteReason = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DeleteReason);
                }
            }
        }

        public string DeletedByName
        {
            get { return this.Entity?.DeletedByName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DeletedByName, value))
                    {
                        this.Entity.DeletedByName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DeletedByName);
                }
            }
        }

        public string DeletedByRank
        {
            get { return this.Entity?.DeletedByRank; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DeletedByRank, value))
                    {
                        this.Entity.DeletedByRank = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DeletedByRank);
                }
            }
        }

        /// <summary>
        /// Last part of DeletedRemark, shown as a long date.
        /// </summary>
        public DateTime? DeleteDate
        {
            get { return this.Entity?.DeleteDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DeleteDate, value))
                    {
                        this.Entity.DeleteDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DeleteDate);
                }
            }
        }

        /// <summary>
        /// Pass-through of the reopen comment text. IsReopenSelected is stored as a separate flag.
        /// </summary>
        public string ReopenComment
        {
            get { return this.Entity?.ReopenComment; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReopenComment, value))
                    {
                        this.Entity.ReopenComment = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ReopenComment);
                }
            }
        }

        public string ReportPrintFooterDescription
        {
            get { return this.Entity?.ReportPrintFooterDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReportPrintFooterDescription, value))
                    {
                        this.Entity.ReportPrintFooterDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ReportPrintFooterDescription);
                }
            }
        }

        /// <summary>
        /// False when there is no entity.
        /// </summary>
        public bool IsValidated
        {
            get { return this.Entity?.IsValidated??false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsValidated, value))
                    {
                        this.Entity.IsValidated = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsValidated);
                }
            }
        }

        /// <summary>
        /// Method of OnInitialised
        /// </summary>
        private void OnInitialised()
        {         
            // Takes a snapshot of the status text into local fields, so these values stay fixed
            // even if StatusShortCode changes later.
            this.DischargeStatus = this.StatusShortCode;
            this.DischargeStatusDescription = this.StatusDescription;

            // White is the default. It holds for a blank StatusId and for any status not matched
            // below.
            this.DischargeStatusColor = KPI.White;
            if (!string.IsNullOrWhiteSpace(this.StatusId))
            {
                // Pending, Reopened and Verified give White. ApprovedPendingVerification and
                // Approved give Green. Each comparison uses the EnumsHelper key for that status.
                if (this.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Pending))
                {
                    this.DischargeStatusColor = KPI.White;
                }
                else if (this.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Reopened))
                {
                    this.DischargeStatusColor = KPI.White;
                }
                else if (this.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Verified))
                {
                    this.DischargeStatusColor = KPI.White;
                }
                else if (this.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.ApprovedPendingVerification))
                {                    
                    // Both approved states share Green, so the colour alone cannot tell them
                    // apart.
                    this.DischargeStatusColor = KPI.Green;
                }
                else if (this.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Approved))
                {
                    this.DischargeStatusColor = KPI.Green;
                }
            }
            // Checked last, so a deleted row overrides any colour or text chosen above. An
            // approved deleted row, for example, ends as "D" in red.
            if (this.IsDeleted)
            {
                // The short code is the literal "D". The description comes from the Deleted enum
                // value through EnumsHelper.
                this.DischargeStatus = "D";
                this.DischargeStatusDescription = EnumsHelper.GetDescription(EnvironmentalStatus.Deleted);
                this.DischargeStatusColor = KPI.Red;
            }
        }

        /// <summary>
        /// The status short code shown for the discharge.
        /// </summary>
        public string DischargeStatus
        {
            // Backed by a local field, not the entity, so it is never written back and never marks
            // the row dirty. The setter raises a notice even when the value is unchanged.
            get { return _dischargeStatus; }
            set
            {
                _dischargeStatus = value;
                RaisePropertyChanged(() => DischargeStatus);
            }
        }

        /// <summary>
        /// Local field set by OnInitialised. It is left apart from StatusDescription once the row
        /// is built.
        /// </summary>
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
        /// Local field. It can only change after construction through this setter.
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
        /// Stored on the entity, unlike the status fields above, and gives false when there is no
        /// entity.
        /// </summary>
        public bool IsApproveSelected
        {
            get { return Entity == null ? default(bool) : Entity.IsApproveSelected; }
            set
            {
                if (Entity != null)
                {
                    // The inherited static Equals compares the two booleans by value, so a
                    // repeated tick is not counted as a change.
                    if (!Equals(Entity.IsApproveSelected, value))
                    {
                        Entity.IsApproveSelected = value;
                        AddConditionalIsDirty();
                        // Runs after the entity is updated and marked dirty. A handler that reads
                        // this row therefore sees the new value, but the PropertyChanged notice
                        // for IsApproveSelected has not been raised yet.
                        IsApproveChanged?.Invoke(this);
                    }
                    RaisePropertyChanged(() => IsApproveSelected);
                }
            }
        }

        /// <summary>
        /// Marks the row dirty like a data field, but calls no callback.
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
        /// A real change marks the row dirty and then calls IsSelectionChanged with this row.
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
                        IsSelectionChanged?.Invoke(this);
                    }
                    RaisePropertyChanged(() => IsEventSelected);
                }
            }
        }

        /// <summary>
        /// A real change marks the row dirty and then calls IsReopenChanged with this row.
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
                        IsReopenChanged?.Invoke(this);
                    }
                    RaisePropertyChanged(() => IsReopenSelected);
                }
            }
        }

        /// <summary>
        /// The base constructor runs first. OnInitialised then reads the entity through the
        /// properties above.
        /// </summary>
        public EnvironmentSewageLogbookResponseViewModel(EnvironmentSewageLogbookResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
            // Must come after the base call. With no entity, every getter returns null or false,
            // so the status stays white with null text.
            OnInitialised();
        }
    }
}
