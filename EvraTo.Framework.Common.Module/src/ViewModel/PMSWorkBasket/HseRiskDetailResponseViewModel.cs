/*
 * Wraps a HseRiskDetailResponse entity so its fields can be bound and edited, with change
 * tracking. Every property reads through to the entity held by the base wrapper and returns the
 * type default when none is attached. Every setter follows the same order: a changing hook that
 * may rewrite the value, a compare with the stored value, and, only on a real change, store, dirty
 * marking and a changed hook, then a property-changed notification. The constructor creates a new
 * entity, hands it to the base with the navigation context and dirty flag, then runs OnCreated and
 * OnInitialised in that order.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket
{
    public partial class HseRiskDetailResponseViewModel : BaseEntityWrapper<HseRiskDetailResponse>
    {
        /// <summary>
        /// Holds an identifier string that is passed through as given; any trimming or checking can
        /// only come from the changing hook.
        /// </summary>
        public String HsvId
        {
            get { return (Entity != null) ? Entity.HsvId : null; }
            set
            {
                if (Entity != null)
                {
					// The ref parameter lets the changing hook normalise or replace the value
					// before the equality check.
					OnHsvIdChanging(ref value);
                    // object.Equals compares by value, so reassigning an equal string leaves the
                    // wrapper clean.
                    if (!object.Equals(Entity.HsvId, value))
                    {
                        // The entity is updated before AddConditionalIsDirty, so dirty tracking
                        // runs with the new value already stored.
                        Entity.HsvId = value;
                        AddConditionalIsDirty();

						// Runs after the store and dirty marking, so the hook reads the new value
						// through the property; any notifications it raises go out before this
						// property's own.
						OnHsvIdChanged();
                    }
					
                    // Notification is raised whatever the outcome of the comparison, keeping the
                    // bound control in step with the stored value.
                    RaisePropertyChanged(() => HsvId);
                }
            }
        }
        
        /// <summary>
        /// RnkId and Rank are separate entity fields; setting one never updates the other, so
        /// callers must keep the pair consistent themselves.
        /// </summary>
        public String RnkId
        {
            get { return (Entity != null) ? Entity.RnkId : null; }
            set
            {
                if (Entity != null)
                {
					OnRnkIdChanging(ref value);
                    // For strings object.Equals is an ordinal, case-sensitive compare, so changing
                    // "Master" to "master" counts as an edit and marks the wrapper dirty.
                    if (!object.Equals(Entity.RnkId, value))
                    {
                        Entity.RnkId = value;
                        AddConditionalIsDirty();

						OnRnkIdChanged();
                    }
					
                    RaisePropertyChanged(() => RnkId);
                }
            }
        }
        
        /// <summary>
        /// Stored as text next to RnkId; nothing here derives it from the identifier.
        /// </summary>
        public String Rank
        {
            get { return (Entity != null) ? Entity.Rank : null; }
            set
            {
                if (Entity != null)
                {
					OnRankChanging(ref value);
                    if (!object.Equals(Entity.Rank, value))
                    {
                        Entity.Rank = value;
                        AddConditionalIsDirty();

						OnRankChanged();
                    }
					
                    RaisePropertyChanged(() => Rank);
                }
            }
        }
        
        /// <summary>
        /// Same pattern as the other identifiers: a null entity makes the getter return null and
        /// the setter do nothing.
        /// </summary>
        public String PstId
        {
            get { return (Entity != null) ? Entity.PstId : null; }
            set
            {
                if (Entity != null)
                {
					OnPstIdChanging(ref value);
                    if (!object.Equals(Entity.PstId, value))
                    {
                        Entity.PstId = value;
                        AddConditionalIsDirty();

						OnPstIdChanged();
                    }
					
                    RaisePropertyChanged(() => PstId);
                }
            }
        }
        
        /// <summary>
        /// Assigning while no entity is attached is lost without notice, so callers that need the
        /// value stored must attach an entity first.
        /// </summary>
        public String VesId
        {
            get { return (Entity != null) ? Entity.VesId : null; }
            set
            {
                if (Entity != null)
                {
					OnVesIdChanging(ref value);
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();

						OnVesIdChanged();
                    }
					
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        
        /// <summary>
        /// Null and the empty string are not equal, so changing null to "" marks the wrapper dirty
        /// and runs OnTaskNameChanged.
        /// </summary>
        public String TaskName
        {
            get { return (Entity != null) ? Entity.TaskName : null; }
            set
            {
                if (Entity != null)
                {
					OnTaskNameChanging(ref value);
                    if (!object.Equals(Entity.TaskName, value))
                    {
                        Entity.TaskName = value;
                        AddConditionalIsDirty();

						OnTaskNameChanged();
                    }
					
                    RaisePropertyChanged(() => TaskName);
                }
            }
        }
        
        /// <summary>
        /// Example: stored 3 and set 3 gives no dirty marking; then setting null stores null, marks
        /// dirty and runs the changed hook.
        /// </summary>
        public Int32? VesselTaskRiskNumber
        {
            // A null result means both "no entity attached" and "no risk number recorded"; callers
            // cannot tell them apart.
            get { return (Entity != null) ? Entity.VesselTaskRiskNumber : default(System.Int32?); }
            set
            {
                if (Entity != null)
                {
					// The hook gets the nullable by ref, so it may replace null with a number or
					// clear a number to null before the compare.
					OnVesselTaskRiskNumberChanging(ref value);
                    // The boxed nullables compare equal when both are null or both hold the same
                    // number, so null to null is not an edit.
                    if (!object.Equals(Entity.VesselTaskRiskNumber, value))
                    {
                        Entity.VesselTaskRiskNumber = value;
                        AddConditionalIsDirty();

						OnVesselTaskRiskNumberChanged();
                    }
					
                    RaisePropertyChanged(() => VesselTaskRiskNumber);
                }
            }
        }
        
        /// <summary>
        /// DateTime equality compares ticks and ignores Kind, so a UTC and a local value with the
        /// same ticks count as no change.
        /// </summary>
        public DateTime? RiskDate
        {
            // Returns null when no entity is attached as well as when no risk date is stored.
            get { return (Entity != null) ? Entity.RiskDate : default(System.DateTime?); }
            set
            {
                if (Entity != null)
                {
					OnRiskDateChanging(ref value);
                    // DateTime equality includes the time of day, so the same date with a
                    // different time counts as a change.
                    if (!object.Equals(Entity.RiskDate, value))
                    {
                        Entity.RiskDate = value;
                        AddConditionalIsDirty();

						OnRiskDateChanged();
                    }
					
                    RaisePropertyChanged(() => RiskDate);
                }
            }
        }
        
        /// <summary>
        /// Free text compared by exact string equality; a difference in whitespace alone is still
        /// an edit.
        /// </summary>
        public String VesselTaskRiskHazard
        {
            get { return (Entity != null) ? Entity.VesselTaskRiskHazard : null; }
            set
            {
                if (Entity != null)
                {
					OnVesselTaskRiskHazardChanging(ref value);
                    if (!object.Equals(Entity.VesselTaskRiskHazard, value))
                    {
                        Entity.VesselTaskRiskHazard = value;
                        AddConditionalIsDirty();

						OnVesselTaskRiskHazardChanged();
                    }
					
                    RaisePropertyChanged(() => VesselTaskRiskHazard);
                }
            }
        }
        
        /// <summary>
        /// ImpactId and Impact are stored independently, like the rank and likelihood pairs.
        /// </summary>
        public String ImpactId
        {
            get { return (Entity != null) ? Entity.ImpactId : null; }
            set
            {
                if (Entity != null)
                {
					OnImpactIdChanging(ref value);
                    if (!object.Equals(Entity.ImpactId, value))
                    {
                        Entity.ImpactId = value;
                        AddConditionalIsDirty();

						OnImpactIdChanged();
                    }
					
                    RaisePropertyChanged(() => ImpactId);
                }
            }
        }
        
        /// <summary>
        /// Setting Impact does not look up or change ImpactId.
        /// </summary>
        public String Impact
        {
            get { return (Entity != null) ? Entity.Impact : null; }
            set
            {
                if (Entity != null)
                {
					OnImpactChanging(ref value);
                    if (!object.Equals(Entity.Impact, value))
                    {
                        Entity.Impact = value;
                        AddConditionalIsDirty();

						OnImpactChanged();
                    }
					
                    RaisePropertyChanged(() => Impact);
                }
            }
        }
        
        /// <summary>
        /// The property name follows the entity member it wraps and must stay in step with it for
        /// binding and notification.
        /// </summary>
        public String LikelehoodId
        {
            get { return (Entity != null) ? Entity.LikelehoodId : null; }
            set
            {
                if (Entity != null)
                {
					// Rewriting the value here changes what is stored and what the changed hook
					// sees.
					OnLikelehoodIdChanging(ref value);
                    if (!object.Equals(Entity.LikelehoodId, value))
                    {
                        Entity.LikelehoodId = value;
                        AddConditionalIsDirty();

						OnLikelehoodIdChanged();
                    }
					
                    RaisePropertyChanged(() => LikelehoodId);
                }
            }
        }
        
        /// <summary>
        /// Kept apart from LikelehoodId; the two names differ in spelling and each maps only to its
        /// own entity member.
        /// </summary>
        public String Likelihood
        {
            get { return (Entity != null) ? Entity.Likelihood : null; }
            set
            {
                if (Entity != null)
                {
					OnLikelihoodChanging(ref value);
                    if (!object.Equals(Entity.Likelihood, value))
                    {
                        Entity.Likelihood = value;
                        AddConditionalIsDirty();

						OnLikelihoodChanged();
                    }
					
                    RaisePropertyChanged(() => Likelihood);
                }
            }
        }
        
        /// <summary>
        /// The compare is against the current stored value only, so setting true and then back to
        /// false is two edits, each marking dirty.
        /// </summary>
        public Boolean IsDeleted
        {
            // Without an entity this reports false, the same as a row that is not deleted.
            get { return (Entity != null) ? Entity.IsDeleted : default(System.Boolean); }
            set
            {
                if (Entity != null)
                {
					// The Boolean is passed by ref, so the hook can veto a delete by forcing the
					// value back before the compare.
					OnIsDeletedChanging(ref value);
                    // Setting IsDeleted does not touch DeletedDate; the two are stored
                    // independently.
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();

						OnIsDeletedChanged();
                    }
					
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        
        /// <summary>
        /// Returns null both without an entity and when no deletion date is stored.
        /// </summary>
        public DateTime? DeletedDate
        {
            get { return (Entity != null) ? Entity.DeletedDate : default(System.DateTime?); }
            set
            {
                if (Entity != null)
                {
					OnDeletedDateChanging(ref value);
                    // Only a changed value marks the wrapper dirty and runs the changed hook.
                    if (!object.Equals(Entity.DeletedDate, value))
                    {
                        Entity.DeletedDate = value;
                        AddConditionalIsDirty();

						OnDeletedDateChanged();
                    }
					
                    RaisePropertyChanged(() => DeletedDate);
                }
            }
        }
        
        /// <summary>
        /// Text field handled like the other strings: null, empty and whitespace are distinct
        /// values to the compare.
        /// </summary>
        public String VesselTaskRiskControlsRequired
        {
            get { return (Entity != null) ? Entity.VesselTaskRiskControlsRequired : null; }
            set
            {
                if (Entity != null)
                {
					OnVesselTaskRiskControlsRequiredChanging(ref value);
                    if (!object.Equals(Entity.VesselTaskRiskControlsRequired, value))
                    {
                        Entity.VesselTaskRiskControlsRequired = value;
                        AddConditionalIsDirty();

						OnVesselTaskRiskControlsRequiredChanged();
                    }
					
                    RaisePropertyChanged(() => VesselTaskRiskControlsRequired);
                }
            }
        }
        


                /// <summary>
                /// Wraps a new HseRiskDetailResponse; the flag passed in decides whether edits made
                /// during construction count toward the dirty state.
                /// </summary>
                public HseRiskDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new HseRiskDetailResponse(), context, true, isStartMarkingDirty, true)
        {
			// Called after the base constructor has received the new entity; OnCreated comes
			// first, so anything it sets is in place when OnInitialised runs.
			OnCreated();
            OnInitialised();
        }
        /// <summary>
        /// Each hook is a partial method with no body in this part; if no other part implements it,
        /// the call does nothing and the setter goes on with the value unchanged.
        /// </summary>
        partial void OnHsvIdChanging(ref String value);
        partial void OnHsvIdChanged();
        partial void OnRnkIdChanging(ref String value);
        partial void OnRnkIdChanged();
        partial void OnRankChanging(ref String value);
        partial void OnRankChanged();
        partial void OnPstIdChanging(ref String value);
        partial void OnPstIdChanged();
        partial void OnVesIdChanging(ref String value);
        partial void OnVesIdChanged();
        partial void OnTaskNameChanging(ref String value);
        partial void OnTaskNameChanged();
        /// <summary>
        /// The nullable type lets the hook see and produce null as well as a number.
        /// </summary>
        partial void OnVesselTaskRiskNumberChanging(ref Int32? value);
        partial void OnVesselTaskRiskNumberChanged();
        /// <summary>
        /// Receives the full date and time, so a hook that strips the time would make same-day
        /// assignments compare equal.
        /// </summary>
        partial void OnRiskDateChanging(ref DateTime? value);
        partial void OnRiskDateChanged();
        partial void OnVesselTaskRiskHazardChanging(ref String value);
        partial void OnVesselTaskRiskHazardChanged();
        partial void OnImpactIdChanging(ref String value);
        partial void OnImpactIdChanged();
        partial void OnImpactChanging(ref String value);
        partial void OnImpactChanged();
        partial void OnLikelehoodIdChanging(ref String value);
        partial void OnLikelehoodIdChanged();
        partial void OnLikelihoodChanging(ref String value);
        partial void OnLikelihoodChanged();
        /// <summary>
        /// Boolean by value type: the hook can only flip or keep the flag, never clear it to null.
        /// </summary>
        partial void OnIsDeletedChanging(ref Boolean value);
        partial void OnIsDeletedChanged();
        /// <summary>
        /// Called before DeletedDate is compared; nothing here links it to IsDeleted.
        /// </summary>
        partial void OnDeletedDateChanging(ref DateTime? value);
        partial void OnDeletedDateChanged();
        partial void OnVesselTaskRiskControlsRequiredChanging(ref String value);
        /// <summary>
        /// Last of the changed hooks; like the others it runs only when the stored value actually
        /// changed.
        /// </summary>
        partial void OnVesselTaskRiskControlsRequiredChanged();
    }
}
