/*
 * Wraps one crew record belonging to a change request so that a screen can bind to it and edit it.
 * All of the entity-backed properties share one pattern. A read goes through to the wrapped
 * entity. A write copies the value into the entity, marks the wrapper dirty only when the value
 * really differs, and then raises a change notification. With no entity attached, reads give the
 * type default and writes do nothing. The composed crew name and the selection-enable flag are
 * kept in view-model fields instead of on the entity. The initialisation step fills both from the
 * entity's name fields, so it depends on the entity being attached first.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Telerik.Windows.Data;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OfficeMocCrewDetailViewModel : BaseEntityWrapper<OfficeMocCrewDetail>
    {
        #region Fields
        /// <summary>
        /// Plain view-state flags and the display name live only in the view model. They are never
        /// copied to the entity, so they are not saved and do not affect dirty tracking.
        /// </summary>
        private bool _isSelected;
        /// <summary>
        /// Backing field for CrewName. It stays null until initialisation composes the name, so a
        /// view bound before then shows nothing.
        /// </summary>
        private string _crewName;
        /// <summary>
        /// Backing field for IsCrewSelectionEnable. It starts as false, so crew selection stays
        /// disabled on any wrapper whose initialisation has not run.
        /// </summary>
        private bool _isCrewSelectionEnable;
        private bool _isCrewRemoveCheck;
        #endregion

        #region Properties

        #region OfficeMocCrewDetails DB Table fields
        /// <summary>
        /// Entity-backed identifier. It is copied as-is, with no format or blank check in this
        /// class.
        /// </summary>
        public string MclId
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.MclId;
                }

                return default(string);
            }
            set
            {

                // Writes made before an entity is attached are lost, not queued, so the entity
                // must be attached before the first assignment or the value never reaches the
                // save.
                if (this.Entity != null)
                {
                    // object.Equals compares strings by value. Assigning "A" over "A" therefore
                    // leaves the dirty state alone, while moving from null to "" counts as a
                    // change and marks the wrapper dirty.
                    if (!object.Equals(this.Entity.MclId, value))
                    {
                        this.Entity.MclId = value;

                        this.AddConditionalIsDirty();

                    }
                    // The notification is raised even for a repeated value, so a bound view
                    // refreshes without the wrapper becoming dirty.
                    this.RaisePropertyChanged(() => this.MclId);
                }

            }
        }

        public string CrewId
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.CrewId;
                }

                return default(string);
            }
            set
            {

                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewId, value))
                    {
                        this.Entity.CrewId = value;

                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.CrewId);
                }

            }
        }

        /// <summary>
        /// The rank identifier is independent of Rank and RankShortCode. Setting it does not update
        /// those display fields, so a caller that changes the rank must set each field it wants
        /// shown.
        /// </summary>
        public string RankId
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.RankId;
                }

                return default(string);
            }
            set
            {

                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankId, value))
                    {
                        this.Entity.RankId = value;

                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.RankId);
                }

            }
        }

        /// <summary>
        /// The department identifier is likewise independent of Department and DepartmentShortCode.
        /// Changing one leaves the others as they were.
        /// </summary>
        public string DeptId
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.DeptId;
                }

                return default(string);
            }
            set
            {

                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DeptId, value))
                    {
                        this.Entity.DeptId = value;

                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.DeptId);
                }

            }
        }

        public string Department
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.Department;
                }

                return default(string);
            }
            set
            {

                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Department, value))
                    {
                        this.Entity.Department = value;

                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.Department);
                }

            }
        }

        public string DepartmentShortCode
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.DepartmentShortCode;
                }

                return default(string);
            }
            set
            {

                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DepartmentShortCode, value))
                    {
                        this.Entity.DepartmentShortCode = value;

                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.DepartmentShortCode);
                }

            }
        }

        public string Rank
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.Rank;
                }

                return default(string);
            }
            set
            {

                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Rank, value))
                    {
                        this.Entity.Rank = value;

                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.Rank);
                }

            }
        }

        public string RankShortCode
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.RankShortCode;
                }

                return default(string);
            }
            set
            {

                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankShortCode, value))
                    {
                        this.Entity.RankShortCode = value;

                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.RankShortCode);
                }

            }
        }

        /// <summary>
        /// Supplies the first part of the composed crew name. A null last name turns into empty
        /// text there, so null and "John" give ", John".
        /// </summary>
        public string LastName
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.LastName;
                }

                return default(string);
            }
            set
            {

                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LastName, value))
                    {
                        this.Entity.LastName = value;

                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.LastName);
                }

            }
        }

        /// <summary>
        /// Supplies the second part of the composed crew name. A null first name drops out in the
        /// same way, so "Smith" and null give "Smith, ".
        /// </summary>
        public string FirstName
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.FirstName;
                }

                return default(string);
            }
            set
            {

                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FirstName, value))
                    {
                        this.Entity.FirstName = value;

                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.FirstName);
                }

            }
        }

        /// <summary>
        /// The three acknowledgement answers are nullable: null means not yet answered, as distinct
        /// from false. Moving between null and false counts as a change and marks the wrapper
        /// dirty.
        /// </summary>
        public Nullable<bool> HasMeetingAttended
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.HasMeetingAttended;
                }

                // Returns null when no entity is attached. A bound view reads this the same as an
                // unanswered question, so it cannot tell the two apart.
                return default(Nullable<bool>);
            }
            set
            {

                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HasMeetingAttended, value))
                    {
                        this.Entity.HasMeetingAttended = value;

                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.HasMeetingAttended);
                }

            }
        }

        public Nullable<bool> HasWorkInstructionUnderstood
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.HasWorkInstructionUnderstood;
                }

                // Follows the same nullable rules as the other acknowledgement answers. It returns
                // null with no entity attached, and null, false and true are three distinct stored
                // states.
                return default(Nullable<bool>);
            }
            set
            {

                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HasWorkInstructionUnderstood, value))
                    {
                        this.Entity.HasWorkInstructionUnderstood = value;

                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.HasWorkInstructionUnderstood);
                }

            }
        }

        public Nullable<bool> HasSatisfiedWithPrecaution
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.HasSatisfiedWithPrecaution;
                }

                // Setting this answer to the value it already holds raises the notification but
                // leaves the dirty state unchanged.
                return default(Nullable<bool>);
            }
            set
            {

                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HasSatisfiedWithPrecaution, value))
                    {
                        this.Entity.HasSatisfiedWithPrecaution = value;

                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.HasSatisfiedWithPrecaution);
                }

            }
        }

        /// <summary>
        /// Free-text field. Whitespace-only or empty text counts as different from null, so
        /// clearing the field to "" after it was null marks the wrapper dirty.
        /// </summary>
        public string Notes
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.Notes;
                }

                return default(string);
            }
            set
            {

                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Notes, value))
                    {
                        this.Entity.Notes = value;

                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.Notes);
                }

            }
        }

        /// <summary>
        /// Stored as a flag on the entity rather than removing the record. Toggling it marks the
        /// wrapper dirty like any other field edit.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.IsDeleted;
                }

                // An unattached wrapper reports not deleted.
                return default(bool);
            }
            set
            {

                if (this.Entity != null)
                {
                    // Comparison is by value. Setting IsDeleted to true when it is already true
                    // does not mark the wrapper dirty again.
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
        /// Stored as a plain string and not checked against any set of status values in this class.
        /// Any text, including null, is accepted and saved.
        /// </summary>
        public string Status
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.Status;
                }

                return default(string);
            }
            set
            {

                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Status, value))
                    {
                        this.Entity.Status = value;

                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.Status);
                }

            }
        }

        /// <summary>
        /// Returns null while no entity is attached, so a bound view cannot tell a missing entity
        /// from an unknown join date.
        /// </summary>
        public Nullable<System.DateTime> JoinDate
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.JoinDate;
                }

                return default(Nullable<System.DateTime>);
            }
            set
            {

                if (this.Entity != null)
                {
                    // DateTime equality compares the full tick value, including the time part. Two
                    // values on the same day but at different times count as a change and mark the
                    // wrapper dirty.
                    if (!object.Equals(this.Entity.JoinDate, value))
                    {
                        this.Entity.JoinDate = value;

                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.JoinDate);
                }

            }
        }
        #endregion
        #endregion

        #region Methods
        /// <summary>
        /// Must run after the entity is attached. Otherwise both name parts read as null and the
        /// display name becomes just ", ".
        /// </summary>
        private void OnInitialised()
        {
            // Selection is switched on here rather than by the field's default. Only wrappers that
            // have gone through initialisation allow crew selection.
            this.IsCrewSelectionEnable = true;
            // The name is composed once, as last name then first name, e.g. "Smith" and "John"
            // give "Smith, John". Later edits to either name do not refresh it.
            this.CrewName = this.LastName + ", " + this.FirstName;
        }
        #endregion

        public string CrewName
        {
            // Returns the stored text rather than recomputing it from the entity. A later name
            // edit is not reflected until CrewName is assigned again.
            get { return _crewName; }
            set
            {
                // No equality check and no dirty marking apply here, since the value never reaches
                // the entity. Each assignment raises a notification, even for an identical name.
                _crewName = value;
                RaisePropertyChanged(() => CrewName);
            }
        }

        public bool IsCrewSelectionEnable
        {
            get { return _isCrewSelectionEnable; }
            // View-only switch that is never written to the entity. Toggling it does not mark the
            // wrapper dirty and is not saved.
            set
            {
                // Stored without any equality check. Each assignment notifies the view, even when
                // the flag already holds that value.
                _isCrewSelectionEnable = value;
                RaisePropertyChanged(() => IsCrewSelectionEnable);
            }
        }
    }
}
