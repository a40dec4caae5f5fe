/*
 * Wraps a ThirdPartyCrewSearchResponse so that its five text fields can be bound and validated.
 * Each property reads from and writes to the wrapped entity. With no entity, a property returns
 * null and ignores writes; otherwise it marks the wrapper dirty only when the value really
 * changes. Constructors either wrap a given entity or create a blank one. Every constructor path
 * ends in OnInitialised, which registers required-field rules for name, position and company.
 * Partial hook methods around each setter let another part of the class adjust a value or react to
 * it.
 */
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Model.ThirdPartyCrew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.ThirdPartyCrew
{
    public partial class ThirdPartyCrewSearchResponseViewModel : BaseEntityWrapper<ThirdPartyCrewSearchResponse>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public ThirdPartyCrewSearchResponseViewModel(ThirdPartyCrewSearchResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public ThirdPartyCrewSearchResponseViewModel(ThirdPartyCrewSearchResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Wrapping an existing entity skips OnCreated and only registers the validation rules.
            this.OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public ThirdPartyCrewSearchResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        #region Public Properties        
        #region IdentityNumber
        /// <summary>
        /// Sets and gets the IdentityNumber, property backed by <see cref="ThirdPartyCrewSearchResponse.IdentityNumber"/>
        /// </summary>
        public String IdentityNumber
        {
            get
            {
                // No entity means null, the same as an unset field; IdentityNumber has no
                // validation rule.
                return (Entity != null) ? Entity.IdentityNumber : null;
            }
            set
            {
                // Without an entity the write is dropped and no notification is raised.
                if (Entity != null)
                {
                    // The changing hook can replace value by ref, so the comparison and the stored
                    // value use whatever the hook leaves.
                    OnIdentityNumberChanging(ref value);
                    // Object.Equals accepts null on either side and compares string content, so
                    // re-entering the same text leaves the entity and dirty state untouched.
                    if (!Object.Equals(Entity.IdentityNumber, value))
                    {
                        Entity.IdentityNumber = value;
                        AddConditionalIsDirty();
                        OnIdentityNumberChanged();
                    }
                    // Raised even when nothing changed, so a binding is refreshed when the
                    // changing hook rewrote the typed value back to the stored one.
                    RaisePropertyChanged(() => IdentityNumber); ;
                }
            }
        }
        #endregion
        #region CrewName
        /// <summary>
        /// Sets and gets the CrewName, property backed by <see cref="ThirdPartyCrewSearchResponse.CrewName"/>
        /// </summary>
        public String CrewName
        {
            get
            {
                return (Entity != null) ? Entity.CrewName : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnCrewNameChanging(ref value);
                    if (!Object.Equals(Entity.CrewName, value))
                    {
                        Entity.CrewName = value;
                        // The dirty update happens before the changed hook is called.
                        AddConditionalIsDirty();
                        OnCrewNameChanged();
                    }
                    // Notification follows the same rule as IdentityNumber: always raised while an
                    // entity exists.
                    RaisePropertyChanged(() => CrewName); ;
                }
            }
        }
        #endregion

        #region Position
        /// <summary>
        /// Sets and gets the Position, property backed by <see cref="ThirdPartyCrewSearchResponse.Position"/>
        /// </summary>
        public String Position
        {
            get
            {
                return (Entity != null) ? Entity.Position : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnPositionChanging(ref value);
                    // Same as IdentityNumber: an unchanged value gives no dirty mark but still a
                    // notification.
                    if (!Object.Equals(Entity.Position, value))
                    {
                        Entity.Position = value;
                        AddConditionalIsDirty();
                        OnPositionChanged();
                    }
                    RaisePropertyChanged(() => Position); ;
                }
            }
        }
        #endregion

        #region CompanyName
        /// <summary>
        /// Sets and gets the CompanyName, property backed by <see cref="ThirdPartyCrewSearchResponse.CompanyName"/>
        /// </summary>
        public String CompanyName
        {
            get
            {
                return (Entity != null) ? Entity.CompanyName : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnCompanyNameChanging(ref value);
                    // Comparison happens after the hook, so a hook that trims or rewrites input
                    // decides whether this counts as a change.
                    if (!Object.Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        AddConditionalIsDirty();
                        OnCompanyNameChanged();
                    }
                    RaisePropertyChanged(() => CompanyName); ;
                }
            }
        }
        #endregion

        #region Notes
        /// <summary>
        /// Sets and gets the Notes, property backed by <see cref="ThirdPartyCrewSearchResponse.Notes"/>
        /// </summary>
        public String Notes
        {
            get
            {
                return (Entity != null) ? Entity.Notes : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnNotesChanging(ref value);
                    if (!Object.Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        // Notes has no validation rule, so any value, blank included, is accepted.
                        AddConditionalIsDirty();
                        OnNotesChanged();
                    }
                    RaisePropertyChanged(() => Notes); ;
                }
            }
        }
        #endregion
        #endregion

        #region Constructors
        /// <summary>
        /// Wraps a new blank ThirdPartyCrewSearchResponse; OnCreated runs before the validation
        /// rules are registered.
        /// </summary>
        public ThirdPartyCrewSearchResponseViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new ThirdPartyCrewSearchResponse(), context, true, isStartMarkingDirty, true)
        {
            this.OnCreated();
            this.OnInitialised();
        }
        #endregion

        #region Validations
        private void OnInitialised()
        {
            CreateValidations();
        }

        private void CreateValidations()
        {
            // A rule returns an empty string when valid and a message otherwise; whitespace-only
            // text counts as blank, so "  " fails with "Name cannot be blank."
            AddPropertyValidation(() => CrewName, () => string.IsNullOrWhiteSpace(CrewName) ? "Name cannot be blank." : string.Empty);
            AddPropertyValidation(() => Position, () => string.IsNullOrWhiteSpace(Position) ? "Position cannot be blank." : string.Empty);
            AddPropertyValidation(() => CompanyName, () => string.IsNullOrWhiteSpace(CompanyName) ? "Company cannot be blank." : string.Empty);
        }
        #endregion
        /// <summary>
        /// Partial hooks may have no implementing declaration, and calling such a hook does
        /// nothing.
        /// </summary>
        partial void OnIdentityNumberChanging(ref String value);
        partial void OnIdentityNumberChanged();
        partial void OnCrewNameChanging(ref String value);
        partial void OnCrewNameChanged();
        partial void OnPositionChanging(ref String value);
        partial void OnPositionChanged();
        partial void OnCompanyNameChanging(ref String value);
        partial void OnCompanyNameChanged();
        partial void OnNotesChanging(ref String value);
        partial void OnNotesChanged();
    }
}
