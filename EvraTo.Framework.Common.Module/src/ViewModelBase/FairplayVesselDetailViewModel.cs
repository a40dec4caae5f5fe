/*
 * Wraps a FairplayVesselDetail record for an add-vessel form. Each property reads from the entity
 * and writes back only when the value differs, marking the wrapper dirty and then raising change
 * notification; with no entity, reads return null and writes do nothing.
 * CreateAddVesselValidations registers one rule per required field. Each rule is a closure that
 * reads the current property value when it runs and returns a message or an empty string. The two
 * regular expressions are built once per instance and used only by the vessel-name and IMO rules.
 * Constructors that take a context call OnInitialised after the base setup.
 */
using System;
using System.Text.RegularExpressions;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class FairplayVesselDetailViewModel : BaseEntityWrapper<FairplayVesselDetail>
    {
        /// <summary>
        /// Invoked by OnMakerIdChanged; subscribers are replaced, not added, since this is a plain
        /// delegate field.
        /// </summary>
        public Action OnMakerChanged;

        /// <summary>
        /// First character may be a letter, digit, hyphen or any non-whitespace; each remaining
        /// character must avoid the listed punctuation and whitespace, e.g. "9074729" and
        /// "IMO-9074729" match, "907 4729" and "9074.729" do not.
        /// </summary>
        Regex regexImoNumber = new Regex(@"^[A-Za-z0-9-\S][^\`|\~|\!|\@|\#|\$|\%|\^|\&|\*|\(|\)|\+|\=|\[|\{|\]|\}|\||\\|\'|\<|\,|\.|\>|\?|\/|\""|\;|\:|\s]*$");
        /// <summary>
        /// Rejects names made only of digits and non-word characters, e.g. "123" or "--" fail,
        /// "Ever Given 2" passes.
        /// </summary>
        Regex regexCharacters = new Regex("^(?![\\d\\W]+$).+", RegexOptions.IgnoreCase);

        /// <summary>
        /// Registers the rules used when adding a vessel; each returns an empty string when valid.
        /// Blank checks come first so the character rules never see null.
        /// </summary>
        public void CreateAddVesselValidations()
        {
            // Rules are closures, so they see the value at validation time rather than at
            // registration.
            AddPropertyValidation(() => this.VesselName, () =>
            {
                if (string.IsNullOrWhiteSpace(this.VesselName)) return "Please enter the vessel name; this field cannot be left blank.";
                // For example, "Ever Given" passes, but "1234" and "12-34" are rejected because
                // every character is a digit or a non-word character.
                if (!this.regexCharacters.IsMatch(this.VesselName)) return "Vessel name has some invalid characters!";

                return string.Empty;
            });

            AddPropertyValidation(() => this.ImoNumber, () =>
            {
                // Blank includes whitespace-only text such as "   ", which gets this message
                // instead of the format message.
                if (string.IsNullOrWhiteSpace(this.ImoNumber)) return "Vessel IMO cannot be blank.";
                // The null check is redundant after the blank check above but keeps IsMatch from
                // ever receiving null.
                if (this.ImoNumber != null && !this.regexImoNumber.IsMatch(this.ImoNumber)) return "Invalid IMO number.";

                return string.Empty;
            });

            AddPropertyValidation(() => this.VesselFlag, () =>
            {
                // Only presence is required; any non-blank text, even a single character, is
                // accepted as a flag.
                if (string.IsNullOrWhiteSpace(this.VesselFlag)) return "Vessel flag cannot be blank.";

                return string.Empty;
            });

            AddPropertyValidation(() => this.VesselTypeId, () =>
            {
                // Checks only that an id string is present; whether it names an existing vessel
                // type is not checked here.
                if (string.IsNullOrWhiteSpace(this.VesselTypeId)) return "Vessel type cannot be blank.";

                return string.Empty;
            });

            AddPropertyValidation(() => this.VesselStatusId, () =>
            {
                if (string.IsNullOrWhiteSpace(this.VesselStatusId)) return "Vessel status cannot be blank.";

                return string.Empty;
            });

            AddPropertyValidation(() => this.InternationalGrossTonnage, () =>
            {
                // Only presence is checked; zero or negative tonnage is accepted.
                if (this.InternationalGrossTonnage == null) return "International gross tonnage cannot be blank.";

                return string.Empty;
            });

            AddPropertyValidation(() => this.VesNewSumDwt, () =>
            {
                // Zero passes, since only null is rejected.
                if (this.VesNewSumDwt == null) return "Vessel summer deadweight cannot be blank.";

                return string.Empty;
            });
        }

        public float? InternationalGrossTonnage
        {
            get { return this.Entity?.InternationalGrossTonnage; }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals on boxed floats treats NaN as equal to NaN, so assigning NaN
                    // over NaN does not mark the record dirty.
                    if (!object.Equals(this.Entity.InternationalGrossTonnage, value))
                    {
                        this.Entity.InternationalGrossTonnage = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InternationalGrossTonnage);
                }
            }
        }

        public decimal? VesNewSumDwt
        {
            get { return this.Entity?.VesNewSumDwt; }
            set
            {
                if (this.Entity != null)
                {
                    // Decimal equality ignores trailing zeros, so writing 50000.00 over a stored
                    // 50000 counts as no change, and the entity keeps its original scale.
                    if (!object.Equals(this.Entity.VesNewSumDwt, value))
                    {
                        this.Entity.VesNewSumDwt = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesNewSumDwt);
                }
            }
        }

        public string VesselStatusId
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.VesselStatusId;
            }
            set
            {
                if (Entity != null)
                {
                    // String comparison is ordinal and case-sensitive, so switching an id from
                    // "abc" to "ABC" counts as a change.
                    if (!(Object.Equals(Entity.VesselStatusId, value)))
                    {
                        Entity.VesselStatusId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselStatusId);
                }
            }
        }

        public string ImoNumber
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.ImoNumber;
            }
            set
            {
                if (Entity != null)
                {
                    // The setter neither trims nor checks the value, so "9074729 " is stored as
                    // typed and then fails the IMO regex because of its trailing space.
                    if (!(Object.Equals(Entity.ImoNumber, value)))
                    {
                        Entity.ImoNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ImoNumber);
                }
            }
        }

        public string VesselName
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.VesselName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.VesselName, value)))
                    {
                        Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string VesselFlag
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.VesselFlag;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.VesselFlag, value)))
                    {
                        Entity.VesselFlag = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselFlag);
                }
            }
        }

        public string VesselTypeId
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.VesselTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.VesselTypeId, value)))
                    {
                        Entity.VesselTypeId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselTypeId);
                }
            }
        }

        /// <summary>
        /// Same write-through pattern as the other string properties; the maker id has no rule in
        /// CreateAddVesselValidations.
        /// </summary>
        public string MakerId
        {
            get { return Entity != null ? Entity.MakerId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MakerId, value))
                    {
                        Entity.MakerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MakerId);
                }
            }
        }

        /// <summary>
        /// Wraps an existing record, so it starts as not new.
        /// </summary>
        public FairplayVesselDetailViewModel(FairplayVesselDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, isNew: false,  isStartMarkingDirty:  isStartMarkingDirty)
        {
            // Runs only after the base constructor has set up the wrapper; the parameterless
            // constructor never calls it.
            OnInitialised();
        }

        /// <summary>
        /// Passes true, so tracking of dirty changes is on from the start.
        /// </summary>
        public FairplayVesselDetailViewModel(FairplayVesselDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Starts from an empty record flagged as new.
        /// </summary>
        public FairplayVesselDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new FairplayVesselDetail(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty)
        {
            // Same initialisation step as for an existing record.
            OnInitialised();
        }

        // Empty Constructor for Xaml design time context
        public FairplayVesselDetailViewModel()
        {
        }

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        private void OnMakerIdChanged()
        {
            if (this.OnMakerChanged != null)
            {
                this.OnMakerChanged();
            }
        }

    }
}
