/*
 * Wraps one survey-user record as a bindable row. Each property reads from and writes to the
 * wrapped Entity, marks the row dirty only on a real change, and raises a change notice. The
 * exception is SurveyIdentifierDescription, which lives on the wrapper itself. Changes to the
 * dirty state reach PropertyChangedAction first and then the base handling.
 * PropertyChangedDelegate is the hook that InsuranceClaimUserDetailslistCollection points at its
 * AddEditSurveys method before it opens the add/edit view, so the saved row flows back into the
 * list. Cleanup clears both callbacks before the base teardown.
 */
using GalaSoft.MvvmLight.CommandWpf;
using CommonServiceLocator;
using EvraTo.Framework.Common.ViewModel;
using System;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Common;
using Unity;
using System.Xml.Serialization;
using EvraTo.Framework.Common.Model.Marine.InsuranceClaim;
using EvraTo.Framework.Common.Extensions;

using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;


namespace EvraTo.Framework.Common.Module.ViewModel.InsuranceClaim
{
    public partial class InsuranceClaimUserDetailslistResponseViewModel : BaseEntityWrapper<InsuranceClaimUserDetailslistResponse>
    {
        #region Constructors

        /// <summary>
        /// Used by the collection's ExecuteAdd for a new row. It builds a fresh, empty entity with
        /// no navigation context and passes true for all three trailing base flags, where the
        /// entity constructors pass false for the first of them.
        /// </summary>
        public InsuranceClaimUserDetailslistResponseViewModel() : base(new InsuranceClaimUserDetailslistResponse(), null, true, true, true)
        {
        }

        /// <summary>
        /// Used by ExecuteEdit with a cloned entity. It forwards with isStartMarkingDirty set to
        /// true, so it behaves exactly like the three-argument form called with true.
        /// </summary>
        public InsuranceClaimUserDetailslistResponseViewModel(InsuranceClaimUserDetailslistResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// The caller decides isStartMarkingDirty; the other two flags are fixed at false and true.
        /// </summary>
        public InsuranceClaimUserDetailslistResponseViewModel(InsuranceClaimUserDetailslistResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        #endregion

        /// <summary>
        /// Called whenever the row's dirty state changes.
        /// </summary>
        public Action PropertyChangedAction;

        /// <summary>
        /// Called by the add/edit survey dialog with the row it saved.
        /// </summary>
        public Action<InsuranceClaimUserDetailslistResponseViewModel> PropertyChangedDelegate;

        #region Fields

        /// <summary>
        /// Stays null until GetVesAttributeLookUp fills it or the edit view sets it. AddEditSurveys
        /// copies it from the edited clone onto the selected row.
        /// </summary>
        private string _surveyIdentifierDescription;

        #endregion
        /// <summary>
        /// Gets/sets the survey identifier description.
        /// </summary>
        public string SurveyIdentifierDescription
        {
            // No AddConditionalIsDirty call is made here, unlike the Entity-backed properties
            // below.
            get { return _surveyIdentifierDescription; }
            // Kept only on the wrapper, not on Entity: it is filled from SurveyList for display
            // and is not part of the saved data.
            set { Set(() => SurveyIdentifierDescription, ref _surveyIdentifierDescription, value); }
        }

        #region Properties

        /// <summary>
        /// Non-empty only for rows already saved; ExecuteDelete uses it to choose a soft delete
        /// over removal.
        /// </summary>
        public string DamageReportUserId
        {
            get
            {
                // A null Entity yields null, and string.IsNullOrWhiteSpace treats null as empty.
                // So ExecuteDelete removes such a row outright instead of soft-deleting it.
                if (Entity != null)
                    return Entity.DamageReportUserId;
                else
                    return null;
            }
            // All setters follow one rule: do nothing when Entity is null, mark dirty only on a
            // real change, but always raise PropertyChanged so bindings refresh.
            set
            {
                if (Entity != null)
                {
                    // object.Equals handles nulls on either side, so setting null on a null field
                    // never marks the row dirty.
                    if (!object.Equals(Entity.DamageReportUserId, value))
                    {
                        // The write and the dirty mark happen together, so the dirty flag never
                        // reflects a value that Entity does not hold.
                        Entity.DamageReportUserId = value; AddConditionalIsDirty();
                    }
                    // Raised even when the value did not change, but only while Entity exists.
                    // With no Entity, the setter does nothing at all.
                    RaisePropertyChanged(() => DamageReportUserId);
                }

            }
        }

        /// <summary>
        /// For a new row, AddEditSurveys sets this from the collection's DamageReportId before Add.
        /// Because the row then differs from the fresh empty entity, the dirty mark applies.
        /// </summary>
        public string DamageReportId
        {
            get
            {
                if (Entity != null)
                    return Entity.DamageReportId;
                else
                    return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DamageReportId, value))
                    {
                        Entity.DamageReportId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DamageReportId);
                }

            }
        }

        /// <summary>
        /// Copied from the collection's VesselId in AddEditSurveys for new rows only. Edited rows
        /// keep the value carried by their clone.
        /// </summary>
        public string VesselId
        {
            get
            {
                if (Entity != null)
                    return Entity.VesselId;
                else
                    return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Like VesselId: it takes the collection's ClaimId when a new row is added.
        /// </summary>
        public string ClaimId
        {
            get
            {
                if (Entity != null)
                    return Entity.ClaimId;
                else
                    return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClaimId, value))
                    {
                        Entity.ClaimId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClaimId);
                }
            }
        }

        /// <summary>
        /// AddEditSurveys sets this to the Survey key of InsuranceClaimDamageRptUserType for every
        /// new row. An edit leaves it as the cloned entity holds it.
        /// </summary>
        public string AttributeType
        {
            get
            {
                if (Entity != null)
                    return Entity.AttributeType;
                else
                    return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AttributeType, value))
                    {
                        Entity.AttributeType = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttributeType);
                }
            }
        }
        /// <summary>
        /// The collection matches this against each Lookup.Identifier to fill
        /// SurveyIdentifierDescription. When it is null, that row is skipped and keeps its current
        /// description.
        /// </summary>
        public string Attribute
        {
            get
            {
                if (Entity != null)
                    return Entity.Attribute;
                else
                    return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Attribute, value))
                    {
                        Entity.Attribute = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Attribute);
                }
            }
        }
        public string UserId
        {
            get
            {
                if (Entity != null)
                    return Entity.UserId;
                else
                    return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserId, value))
                    {
                        Entity.UserId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserId);
                }
            }
        }
        public string UserRoleIdentifier
        {
            get
            {
                if (Entity != null)
                    return Entity.UserRoleIdentifier;
                else
                    return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserRoleIdentifier, value))
                    {
                        Entity.UserRoleIdentifier = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserRoleIdentifier);
                }
            }
        }
        /// <summary>
        /// One of the five values AddEditSurveys copies field by field onto the selected row.
        /// Entity is replaced right after that copy.
        /// </summary>
        public string UserName
        {
            get
            {
                if (Entity != null)
                    return Entity.UserName;
                else
                    return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserName, value))
                    {
                        Entity.UserName = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserName);
                }
            }
        }
        public string UserDisplayName
        {
            get
            {
                if (Entity != null)
                    return Entity.UserDisplayName;
                else
                    return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserDisplayName, value))
                    {
                        Entity.UserDisplayName = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserDisplayName);
                }
            }
        }
        public string FirstName
        {
            get
            {
                if (Entity != null)
                    return Entity.FirstName;
                else
                    return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FirstName, value))
                    {
                        Entity.FirstName = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FirstName);
                }
            }
        }
        public string LastName
        {
            get
            {
                if (Entity != null)
                    return Entity.LastName;
                else
                    return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastName, value))
                    {
                        Entity.LastName = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastName);
                }
            }
        }
        /// <summary>
        /// The comparison boxes the nullable values. Two equal dates compare equal, and two nulls
        /// box to null references, which object.Equals also treats as equal. Example: setting null
        /// over null, or the same date twice, leaves the dirty flag untouched.
        /// </summary>
        public DateTime? Date
        {
            get
            {
                if (Entity != null)
                    return Entity.Date;
                else
                    return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Date, value))
                    {
                        Entity.Date = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Date);
                }
            }
        }
        public string CompanyId
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyId;
                else
                    return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }
        /// <summary>
        /// Copied back onto the selected row by AddEditSurveys after an edit, together with
        /// ContactDetails.
        /// </summary>
        public string CompanyName
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyName;
                else
                    return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyName);
                }
            }
        }
        /// <summary>
        /// Like CompanyName: it is copied from the edited clone onto SelectedItem before Entity is
        /// swapped.
        /// </summary>
        public string ContactDetails
        {
            get
            {
                if (Entity != null)
                    return Entity.ContactDetails;
                else
                    return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContactDetails, value))
                    {
                        Entity.ContactDetails = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContactDetails);
                }
            }
        }
        /// <summary>
        /// Soft-delete flag; flagged rows stay in the list and are left out of SurveyCount.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                // With no Entity the row counts as active.
                if (Entity != null)
                    return Entity.IsDeleted;
                else
                    return false;
            }
            // ExecuteDelete sets this to true only for rows that have a DamageReportUserId.
            // Setting true on a row that is already deleted compares equal and so adds no further
            // dirty mark.
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        // Marking a row deleted makes it dirty, which reaches the owner through
                        // OnIsDirtyChanged.
                        Entity.IsDeleted = value; AddConditionalIsDirty();
                    }
                    // ExecuteDelete raises its own notice for SelectedItem.IsDeleted on the
                    // collection. This notice is raised on the row itself, so bindings to either
                    // object refresh.
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// PropertyChangedAction runs before the base handling, so the owner hears of every
        /// dirty-state change of the row.
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            // The null check lets rows without an owner callback still reach the base handling.
            if (PropertyChangedAction != null)
            {
                PropertyChangedAction();
            }
            base.OnIsDirtyChanged();
        }
        /// <summary>
        /// Drops both callbacks so a cleaned-up row can no longer call back into the collection or
        /// keep it alive through those delegates.
        /// </summary>
        public override void Cleanup()
        {
            // Clearing the delegate drops the reference to whatever method it held, such as the
            // collection's AddEditSurveys.
            if (PropertyChangedAction != null)
            {
                PropertyChangedAction = null;
            }
            if (PropertyChangedDelegate != null)
            {
                PropertyChangedDelegate = null;
            }
            // Both callbacks are already null here. If base.Cleanup leads to OnIsDirtyChanged, the
            // PropertyChangedAction call is skipped.
            base.Cleanup();
        }
        #endregion
    }
}
