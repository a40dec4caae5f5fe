/*
 * Exposes a current-user detail entity to WPF bindings. Each property reads through to the wrapped
 * entity and writes back only when the value differs. A write also asks the base wrapper to mark
 * the entity dirty and raises change notification. The ref Changing and plain Changed hooks
 * declared at the end let the hand-written part of the class rewrite incoming values or react to
 * real edits. That part's constructors either wrap a new empty entity or a loaded one, and the
 * properties behave the same for both.
 */
using System;
using System.ComponentModel.DataAnnotations;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;



namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
    public partial class WorkPlanningCurrentUserDetailViewModel : BaseEntityWrapper<WorkPlanningCurrentUserDetail>
    {

        #region Properties

        /// <summary>
        /// All properties here share one pattern: no effect while Entity is null, the Changing hook
        /// may alter the value, and the entity is written, marked dirty and the Changed hook run
        /// only on a real change. PropertyChanged is raised either way.
        /// </summary>
        public string UsrId
        {
            // Reading with no entity yields null instead of failing, so a binding made before an
            // entity exists simply shows an empty field.
            get { return Entity != null ? Entity.UsrId : null; }	
            set
            {
                if (Entity != null)
                {	
                    // The hook runs before the comparison, so if it rewrites value to equal the
                    // stored one the assignment becomes a no-op: nothing is written, marked dirty
                    // or passed to the Changed hook.
                    OnUsrIdChanging(ref value);
                    // Plain Object.Equals on strings, so values that differ only in case or are
                    // null versus empty still count as a change and mark the entity dirty.
                    if (!Object.Equals( Entity.UsrId, value))
                    {
                        // The entity is written before dirty marking and the Changed hook, so both
                        // already see the new value when they run.
                        Entity.UsrId = value;
                        AddConditionalIsDirty();
                        OnUsrIdChanged();
                    }
                    // Raised outside the equality check so that, when the Changing hook rewrote or
                    // discarded the user's input, the bound control re-reads and shows the value
                    // actually stored.
                    RaisePropertyChanged(() => this.UsrId);
                }
            }
        }

        /// <summary>
        /// Stored on its own: changing CrewForename, CrewMiddlename or CrewSurname does not rebuild
        /// this display name, so callers that edit the name parts must set it as well.
        /// </summary>
        public string UsrDisplayName
        {
            get { return Entity != null ? Entity.UsrDisplayName : null; }	
            set
            {
                if (Entity != null)
                {	
                    OnUsrDisplayNameChanging(ref value);
                    if (!Object.Equals( Entity.UsrDisplayName, value))
                    {
                        Entity.UsrDisplayName = value;
                        AddConditionalIsDirty();
                        OnUsrDisplayNameChanged();
                    }
                    RaisePropertyChanged(() => this.UsrDisplayName);
                }
            }
        }

        /// <summary>
        /// CrwId and CrwTempId are separate fields with no link kept between them here; writing one
        /// leaves the other unchanged.
        /// </summary>
        public string CrwId
        {
            get { return Entity != null ? Entity.CrwId : null; }	
            set
            {
                if (Entity != null)
                {	
                    OnCrwIdChanging(ref value);
                    if (!Object.Equals( Entity.CrwId, value))
                    {
                        Entity.CrwId = value;
                        AddConditionalIsDirty();
                        OnCrwIdChanged();
                    }
                    RaisePropertyChanged(() => this.CrwId);
                }
            }
        }

        public string CrewForename
        {
            get { return Entity != null ? Entity.CrewForename : null; }	
            set
            {
                if (Entity != null)
                {	
                    OnCrewForenameChanging(ref value);
                    if (!Object.Equals( Entity.CrewForename, value))
                    {
                        Entity.CrewForename = value;
                        AddConditionalIsDirty();
                        OnCrewForenameChanged();
                    }
                    RaisePropertyChanged(() => this.CrewForename);
                }
            }
        }

        public string CrewMiddlename
        {
            get { return Entity != null ? Entity.CrewMiddlename : null; }	
            set
            {
                if (Entity != null)
                {	
                    OnCrewMiddlenameChanging(ref value);
                    if (!Object.Equals( Entity.CrewMiddlename, value))
                    {
                        Entity.CrewMiddlename = value;
                        AddConditionalIsDirty();
                        OnCrewMiddlenameChanged();
                    }
                    RaisePropertyChanged(() => this.CrewMiddlename);
                }
            }
        }

        public string CrewSurname
        {
            get { return Entity != null ? Entity.CrewSurname : null; }	
            set
            {
                if (Entity != null)
                {	
                    OnCrewSurnameChanging(ref value);
                    if (!Object.Equals( Entity.CrewSurname, value))
                    {
                        Entity.CrewSurname = value;
                        AddConditionalIsDirty();
                        OnCrewSurnameChanged();
                    }
                    RaisePropertyChanged(() => this.CrewSurname);
                }
            }
        }

        /// <summary>
        /// RankId, RankShortCode and Rank are written independently, so a caller changing rank must
        /// assign all three to keep the code, short code and name consistent.
        /// </summary>
        public string RankId
        {
            get { return Entity != null ? Entity.RankId : null; }	
            set
            {
                if (Entity != null)
                {	
                    OnRankIdChanging(ref value);
                    if (!Object.Equals( Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                        OnRankIdChanged();
                    }
                    RaisePropertyChanged(() => this.RankId);
                }
            }
        }

        public string RankShortCode
        {
            get { return Entity != null ? Entity.RankShortCode : null; }	
            set
            {
                if (Entity != null)
                {	
                    OnRankShortCodeChanging(ref value);
                    if (!Object.Equals( Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                        OnRankShortCodeChanged();
                    }
                    RaisePropertyChanged(() => this.RankShortCode);
                }
            }
        }

        public string Rank
        {
            get { return Entity != null ? Entity.Rank : null; }	
            set
            {
                if (Entity != null)
                {	
                    OnRankChanging(ref value);
                    if (!Object.Equals( Entity.Rank, value))
                    {
                        Entity.Rank = value;
                        AddConditionalIsDirty();
                        OnRankChanged();
                    }
                    RaisePropertyChanged(() => this.Rank);
                }
            }
        }

        /// <summary>
        /// With no Entity this reads false, so duty-officer rights are off until an entity is
        /// loaded.
        /// </summary>
        public bool HasDutyOfficerRights
        {
            // The getter falls back to false, which differs from the string properties that fall
            // back to null, because this property is a non-nullable bool.
            get { return Entity != null ? Entity.HasDutyOfficerRights : false; }	
            set
            {
                if (Entity != null)
                {	
                    // A ref hook on a non-nullable bool can only flip or keep the value; it cannot
                    // clear it to null as the nullable flags elsewhere can.
                    OnHasDutyOfficerRightsChanging(ref value);
                    // Comparing boxed booleans by value means assigning the current rights again
                    // neither marks the entity dirty nor runs the Changed hook.
                    if (!Object.Equals( Entity.HasDutyOfficerRights, value))
                    {
                        Entity.HasDutyOfficerRights = value;
                        AddConditionalIsDirty();
                        // Only reached on a real change, so anything that depends on duty-officer
                        // rights in this hook does not re-run when the same value is assigned
                        // again.
                        OnHasDutyOfficerRightsChanged();
                    }
                    RaisePropertyChanged(() => this.HasDutyOfficerRights);
                }
            }
        }

        public string CrwTempId
        {
            get { return Entity != null ? Entity.CrwTempId : null; }	
            set
            {
                if (Entity != null)
                {	
                    OnCrwTempIdChanging(ref value);
                    if (!Object.Equals( Entity.CrwTempId, value))
                    {
                        Entity.CrwTempId = value;
                        AddConditionalIsDirty();
                        OnCrwTempIdChanged();
                    }
                    RaisePropertyChanged(() => this.CrwTempId);
                }
            }
        }


        #endregion
        /// <summary>
        /// Under C# partial method rules, a hook that has no implementing body makes its calls
        /// no-ops. A hook that is implemented must keep this exact signature, including ref, or it
        /// will not match this declaration.
        /// </summary>
        partial void OnUsrIdChanging(ref string value);
        partial void OnUsrIdChanged();
        /// <summary>
        /// Each property has exactly one Changing and one Changed hook, named after the property;
        /// adding a property means declaring both and calling them in the same order as the others.
        /// </summary>
        partial void OnUsrDisplayNameChanging(ref string value);
        partial void OnUsrDisplayNameChanged();
        partial void OnCrwIdChanging(ref string value);
        partial void OnCrwIdChanged();
        partial void OnCrewForenameChanging(ref string value);
        partial void OnCrewForenameChanged();
        partial void OnCrewMiddlenameChanging(ref string value);
        partial void OnCrewMiddlenameChanged();
        partial void OnCrewSurnameChanging(ref string value);
        partial void OnCrewSurnameChanged();
        partial void OnRankIdChanging(ref string value);
        partial void OnRankIdChanged();
        partial void OnRankShortCodeChanging(ref string value);
        partial void OnRankShortCodeChanged();
        partial void OnRankChanging(ref string value);
        partial void OnRankChanged();
        /// <summary>
        /// The ref bool parameter matches the property's non-nullable type; a hook written for
        /// bool? would not match this declaration.
        /// </summary>
        partial void OnHasDutyOfficerRightsChanging(ref bool value);
        partial void OnHasDutyOfficerRightsChanged();
        partial void OnCrwTempIdChanging(ref string value);
        partial void OnCrwTempIdChanged();
    }
}
