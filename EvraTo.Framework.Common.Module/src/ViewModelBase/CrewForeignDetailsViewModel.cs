/*
 * Wraps a CrewForeignDetails record (a crew member's foreign-language name, physical details,
 * place and rank) as a bindable view model on top of BaseEntityWrapper. Each property reads and
 * writes straight through to the wrapped Entity, calls AddConditionalIsDirty only on a real
 * change, and raises a change notification for bindings. Some setters also call partial On…Changed
 * hooks, which other parts of this partial class can implement. Validate adds a rule that at least
 * one name be present. Saving and deleting both go through the same SaveForeignDetails call, and
 * delete first sets the IsCancelled flag.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region Using Directives

    using System;
    using System.Threading;
    using System.Threading.Tasks;

    using EvraTo.Contracts.Custom.Crew;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.ViewModel;

    #endregion


    public partial class CrewForeignDetailsViewModel : BaseEntityWrapper<CrewForeignDetails>
    {

        #region Property Declaration

        /// <summary>
        /// Callback that RaiseExternalChanges invokes with no arguments; it is a public field
        /// rather than an event, so any assignment replaces the handler that was there.
        /// </summary>
        public Action ExternalChanges;

        /// <summary>
        /// Every property here follows the same pattern: the getter yields null (or false) when
        /// there is no Entity, and the setter ignores the value in that case. The entity is written
        /// and AddConditionalIsDirty called only when Equals reports a difference.
        /// RaisePropertyChanged still fires when the value is the same, so bindings are refreshed
        /// even on a no-op assignment.
        /// </summary>
        public string CrewForeignId
        {
            get
            {
                return Entity != null ? Entity.CrewForeignId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewForeignId, value))
                    {
                        Entity.CrewForeignId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewForeignId);
                }
            }
        }

        public string CrewId
        {
            get
            {
                return Entity != null ? Entity.CrewId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public string LanguageId
        {
            get
            {
                return Entity != null ? Entity.LanguageId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LanguageId, value))
                    {
                        Entity.LanguageId = value;
                        AddConditionalIsDirty();
                        // The hook is called only after the new value is stored, so an
                        // implementation sees the updated LanguageId. If no other part of the
                        // partial class implements it, the C# compiler removes the call.
                        OnLanguageIdChanged();
                    }

                    RaisePropertyChanged(() => LanguageId);
                }
            }
        }

        public string LanguageDescription
        {
            get
            {
                return Entity != null ? Entity.LanguageDescription : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LanguageDescription, value))
                    {
                        Entity.LanguageDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LanguageDescription);
                }
            }
        }

        public string FirstName
        {
            get
            {
                return Entity != null ? Entity.FirstName : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FirstName, value))
                    {
                        Entity.FirstName = value;
                        AddConditionalIsDirty();
                        OnFirstNameChanged();
                    }

                    RaisePropertyChanged(() => FirstName);
                }
            }
        }

        public string MiddleName
        {
            get
            {
                return Entity != null ? Entity.MiddleName : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MiddleName, value))
                    {
                        Entity.MiddleName = value;
                        AddConditionalIsDirty();
                        OnMiddleNameChanged();
                    }

                    RaisePropertyChanged(() => MiddleName);
                }
            }
        }

        public string LastName
        {
            get
            {
                return Entity != null ? Entity.LastName : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastName, value))
                    {
                        Entity.LastName = value;
                        AddConditionalIsDirty();
                        OnLastNameChanged();
                    }

                    RaisePropertyChanged(() => LastName);
                }
            }
        }

        public int? Height
        {
            // Unlike the string getters, this uses the reversed test, but the result is the same:
            // null when there is no entity, otherwise the stored nullable height.
            get { return Entity == null ? null : Entity.Height; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Height, value))
                    {
                        Entity.Height = value;
                        AddConditionalIsDirty();
                        OnHeightChanged();
                    }

                    RaisePropertyChanged(() => Height);
                }
            }
        }

        public string EyeColor
        {
            get
            {
                return Entity != null ? Entity.EyeColor : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EyeColor, value))
                    {
                        Entity.EyeColor = value;
                        AddConditionalIsDirty();
                        OnEyeColorChanged();
                    }

                    RaisePropertyChanged(() => EyeColor);
                }
            }
        }

        public string SpecialMarks
        {
            get
            {
                return Entity != null ? Entity.SpecialMarks : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpecialMarks, value))
                    {
                        Entity.SpecialMarks = value;
                        AddConditionalIsDirty();
                        OnSpecialMarksChanged();
                    }

                    RaisePropertyChanged(() => SpecialMarks);
                }
            }
        }

        public bool IsCancelled
        {
            get
            {
                // Defaults to false when there is no entity. ExecuteDelete sets the same entity
                // flag directly, without going through this setter.
                return Entity != null ? Entity.IsCancelled : false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCancelled, value))
                    {
                        Entity.IsCancelled = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCancelled);
                }
            }
        }

        public string Region
        {
            get
            {
                return Entity != null ? Entity.Region : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Region, value))
                    {
                        Entity.Region = value;
                        AddConditionalIsDirty();
                        OnRegionChanged();
                    }

                    RaisePropertyChanged(() => Region);
                }
            }
        }

        public string Town
        {
            get
            {
                return Entity != null ? Entity.Town : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Town, value))
                    {
                        Entity.Town = value;
                        AddConditionalIsDirty();
                        OnTownChanged();
                    }

                    RaisePropertyChanged(() => Town);
                }
            }
        }

        public string CountryId
        {
            get
            {
                return Entity != null ? Entity.CountryId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CountryId, value))
                    {
                        Entity.CountryId = value;
                        AddConditionalIsDirty();
                        OnCountryIdChanged();
                    }

                    RaisePropertyChanged(() => CountryId);
                }
            }
        }

        public string Country
        {
            get
            {
                return Entity != null ? Entity.Country : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Country, value))
                    {
                        Entity.Country = value;
                        AddConditionalIsDirty();
                        OnCountryChanged();
                    }

                    RaisePropertyChanged(() => Country);
                }
            }
        }

        public string RankId
        {
            get
            {
                return Entity != null ? Entity.RankId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        public string RankShortCode
        {
            get
            {
                return Entity != null ? Entity.RankShortCode : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        public string RankDescription
        {
            get
            {
                return Entity != null ? Entity.RankDescription : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                        OnRankDescriptionChanged();
                    }

                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }




        #endregion

        /// <summary>
        /// The base is given a fresh, empty CrewForeignDetails marked as new, with validation run
        /// on property changes, so this view model always starts from a blank record rather than a
        /// loaded one.
        /// </summary>
        public CrewForeignDetailsViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
    : base(new CrewForeignDetails(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            
            // Runs after the base constructor has taken the new entity, so the initialisation hook
            // can already read and write the properties.
            OnInitialised();
        }
        /// <summary>
        /// The name rule fails only when LastName, FirstName and MiddleName are all null, empty or
        /// whitespace. For example, LastName "Doe" with both other names blank passes, and in that
        /// case no alert is shown.
        /// </summary>
        public override bool Validate()
        {
            bool result = true;

            if (string.IsNullOrWhiteSpace(LastName) && string.IsNullOrWhiteSpace(FirstName) && string.IsNullOrWhiteSpace(MiddleName))
            {
                result = false;
                VMService.DialogService.AlertOnUI(MessageType.Error, "Please fill at least one name field.");
            }

            // Because base.Validate() is on the left of &&, the base validation always runs, even
            // after the name alert, so every failure is reported in one pass. The result is true
            // only if both checks pass.
            return base.Validate() && result;
        }

        /// <summary>
        /// Passes the entity straight to the crewing data service with the same arguments that
        /// ExecuteDelete uses, and returns its response unchanged.
        /// </summary>
        protected override async Task<UpdateResponse<CrewForeignDetails>> ExecuteSave(CrewForeignDetails entity, CancellationToken token)
        {
            return await VMService.DataService.CrewingDataserviceAPI.SaveForeignDetails(entity, true, token);
        }

        /// <summary>
        /// A delete is carried out as a save: the record is kept, flagged as cancelled, and sent
        /// through SaveForeignDetails.
        /// </summary>
        protected override async Task<UpdateResponse<CrewForeignDetails>> ExecuteDelete(CrewForeignDetails entity, CancellationToken token)
        {
            // With a null entity the flag step is skipped and null is still passed to the save
            // call.
            if (entity != null)
            {
                entity.IsCancelled = true;
            }

            return await VMService.DataService.CrewingDataserviceAPI.SaveForeignDetails(entity, true, token);
        }

        #region Perform Validation

        /// <summary>
        /// Registers a rule on LanguageId: a null, empty or whitespace value yields the message
        /// shown, and any other value yields an empty string.
        /// </summary>
        void CreateValidations()
        {
            AddPropertyValidation(() => LanguageId, () => (string.IsNullOrWhiteSpace(LanguageId) ? "Record language cannot be blank." : string.Empty));
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Builds "Last, First Middle" from whichever parts are non-blank, adding separators only
        /// between parts that are present. Last "Doe", First "Ann", Middle "Lee" gives "Doe, Ann
        /// Lee". Last "Doe" with Middle "Lee" alone gives "Doe, Lee". Only First "Ann" gives "Ann".
        /// All three blank gives an empty string.
        /// </summary>
        private string GetFullName()
        {
            string name = "";

            if (!string.IsNullOrWhiteSpace(LastName))
            {
                name += LastName;
                // The comma is added only if some name will follow it, so a lone LastName gets no
                // trailing ", ".
                if (!string.IsNullOrWhiteSpace(FirstName) || !string.IsNullOrWhiteSpace(MiddleName))
                {
                    name += ", ";
                }
            }

            if (!string.IsNullOrWhiteSpace(FirstName))
            {
                name += FirstName;
                if (!string.IsNullOrWhiteSpace(MiddleName))
                {
                    name += " ";
                }
            }

            if (!string.IsNullOrWhiteSpace(MiddleName))
            {
                name += MiddleName;
            }

            return name;
        }

        /// <summary>
        /// The null check avoids a NullReferenceException when no callback has been assigned. The
        /// handler runs synchronously on the calling thread.
        /// </summary>
        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }
        #endregion
        /// <summary>
        /// Declarations of the change hooks called from the setters. Properties without a hook,
        /// such as CrewId, RankId, RankShortCode, LanguageDescription and IsCancelled, only mark
        /// the record dirty and notify.
        /// </summary>
        partial void OnLanguageIdChanged();
        partial void OnFirstNameChanged();
        partial void OnMiddleNameChanged();
        partial void OnLastNameChanged();
        partial void OnHeightChanged();
        partial void OnEyeColorChanged();
        partial void OnSpecialMarksChanged();
        partial void OnRegionChanged();
        partial void OnTownChanged();
        partial void OnCountryIdChanged();
        partial void OnCountryChanged();
        partial void OnRankDescriptionChanged();
    }
}
