/*
 * Wraps one vessel record for a general tab and a dimensions & capacities tab, exposing its fields
 * as properties whose setters call hooks that round figures and keep related fields in step.
 * Loading the general tab builds port and company lookups whose callbacks write the chosen ids
 * back into the vessel, the class societies by way of two selected-item properties that the rules
 * also read. Each tab adds its own rules, and a changed IMO number starts a duplicate check.
 * Saving picks one of two endpoints by tab flag; the dimension save first floors the decimal
 * capacities into integer columns.
 */
using System;
using System.Text.RegularExpressions;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Threading;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Model.Marine.Common;
using CompanyModel = EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Model.Marine.CertificateManager;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Contracts.Response.Marine.VesselManagement;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.Vessel
{
    public partial class VesselDetailViewModel : BaseEntityWrapper<VesselDetail>
    {
        /// <summary>
        /// Matches a string made only of one or more digits, so an empty string does not match.
        /// Without the ECMAScript option, \d in .NET also accepts decimal digits from scripts other
        /// than Latin.
        /// </summary>
        private readonly Regex regexNumeric = new Regex(@"^\d+$");
        /// <summary>
        /// The pattern is built from three verbatim pieces joined into one. Inside the negated
        /// bracket the '|' marks are literal, so a pipe is rejected along with the listed
        /// characters. Letters, digits, '-' and '_' are accepted after the first character. A
        /// one-character value such as "7" matches, because the bracket that follows may match zero
        /// characters. "AB|12" fails on the pipe, and "AB_12" passes.
        /// </summary>
        private readonly Regex regexImoNumber = new Regex(@"^[A-Za-z0-9-\S]"
                                                        + @"[^\`|\~|\!|\@|\#|\$|\%|\^|\&"
                                                        + @"|\*|\(|\)|\+|\=|\[|\{|\]|\}|\||\\|\'|\<|\,|\.|\>|\?|\/|\""|\;|\:|\s]*$");

        /// <summary>
        /// The negative lookahead fails a string only when every character is a digit or a non-word
        /// character, and .+ then needs at least one character to match. Letters from any script
        /// count as word characters in .NET, so a Greek or Cyrillic name passes just as a Latin one
        /// does. A name of only punctuation, such as "--", fails.
        /// </summary>
        private readonly Regex regexCharacters = new Regex(@"^(?![\d\W]+$).+", RegexOptions.IgnoreCase);

        /// <summary>
        /// Child view model for the extra-info record, created by InitialiseVesselExtaInfoDetails.
        /// OnVssIdChanged writes its leaving-management flag and its leaving reason. Validate folds
        /// in its result, ExecuteSave attaches its entity when the vessel has none, and Cleanup
        /// releases it and sets it to null.
        /// </summary>
        private VesselExtraInfoDetailsViewModel _vesselExtraInfoEntityWrapper;
        /// <summary>
        /// Child view model for the characteristics record, created by
        /// InitialiseVesselCharacteristicsDetails. On the dimension save its entity is attached
        /// when the vessel has no characteristics of its own. SaveValuesToOldProperties then floors
        /// that record's figures into their integer columns.
        /// </summary>
        private VesselCharacteristicDetailsViewModel _vesselCharacteristicsEntityWrapper;
        /// <summary>
        /// First entry of the vessel's Vessaccomps list, captured when the general details load. An
        /// empty list gives null, and a null list leaves whatever was held before.
        /// </summary>
        private VessaccompDetails _accCompany;
        /// <summary>
        /// Reference to the vessel's extra-info record as it stood when the general details loaded.
        /// A record the ConversionNotes setter creates later is written to the entity, not here, so
        /// this stays null in that case.
        /// </summary>
        private VesselExtraInfoDetails _extraInfo;
        /// <summary>
        /// Cached copy of VesConversionDet. GetGeneralDetails fills it straight from extra info,
        /// and the ConversionNotes setter writes it and the entity together.
        /// </summary>
        private string _conversionNotes;
        /// <summary>
        /// Holds the result of the flag service for the vessel's country. It is not an entity
        /// field, so setting it marks nothing dirty.
        /// </summary>
        private string _flag;
        /// <summary>
        /// The lookups are built by GetGeneralDetails. Reset cleans them up but keeps the
        /// references, and Cleanup cleans them up and then sets them to null.
        /// </summary>
        private CompanyLookupControlViewModel _yardLookup;
        private CompanyLookupControlViewModel _classSocietyLookup;
        private CompanyLookupControlViewModel _piClubLookup;
        private CompanyLookupControlViewModel _secondaryClassSocietyLookup;
        /// <summary>
        /// Port search limited to a country. GetGeneralDetails passes VesFlag as that country, and
        /// OnVesFlagChanged replaces it when the flag changes.
        /// </summary>
        private PortLookupControlViewModel _portLookupControl;
        /// <summary>
        /// Backing stores for the two class society choices. Their setters turn a change of item
        /// into a change of the stored society id on the entity.
        /// </summary>
        private BaseScrollItem<CompanySearchResponse> _primaryClassSocietySelectedItem;
        private BaseScrollItem<CompanySearchResponse> _secondaryClassSocietySelectedItem;
        /// <summary>
        /// Computed only in OnVssIdChanged, from the status and two security permissions. Loading a
        /// record does not go through that hook, so this starts false until the status is changed
        /// through the property.
        /// </summary>
        private bool _canSelectLeavingManagementReason;
        /// <summary>
        /// Tab flags read by ExecuteSave and by both success message methods. Nothing in this class
        /// sets them, so whoever owns the view model must set one before saving, or the save sends
        /// nothing.
        /// </summary>
        private bool _isGeneralTab;
        private bool _isDimensionCapacitiesTab;

        /// <summary>
        /// Set replaces the reference only. The previous wrapper is not cleaned up by this setter;
        /// Cleanup releases whichever wrapper is current at the time.
        /// </summary>
        public VesselExtraInfoDetailsViewModel VesselExtraInfoEntityWrapper
        {
            get
            {
                return _vesselExtraInfoEntityWrapper;
            }
            set
            {
                this.Set(() => VesselExtraInfoEntityWrapper, ref _vesselExtraInfoEntityWrapper, value);
            }
        }

        public VesselCharacteristicDetailsViewModel VesselCharacteristicsEntityWrapper
        {
            get
            {
                return _vesselCharacteristicsEntityWrapper;
            }
            set
            {
                this.Set(() => VesselCharacteristicsEntityWrapper, ref _vesselCharacteristicsEntityWrapper, value);
            }
        }

        /// <summary>
        /// Setting this changes only the cached item, not the entity's Vessaccomps list, and it
        /// does not mark the record dirty.
        /// </summary>
        public VessaccompDetails AccCompany
        {
            get
            {
                return _accCompany;
            }
            set
            {
                this.Set(() => AccCompany, ref _accCompany, value);
            }
        }

        /// <summary>
        /// Setting this does not change Entity.VesselExtraInfo. Cleanup sets it to null and leaves
        /// the entity's record in place.
        /// </summary>
        public VesselExtraInfoDetails ExtraInfo
        {
            get
            {
                return _extraInfo;
            }
            set
            {
                this.Set(() => ExtraInfo, ref _extraInfo, value);
            }
        }

        /// <summary>
        /// Reads return the cached field rather than Entity.VesselExtraInfo. The two agree only
        /// because this setter writes both and GetGeneralDetails loads the field from the entity.
        /// </summary>
        public string ConversionNotes
        {
            get
            {
                return _conversionNotes;
            }
            set
            {
                // The notes live in VesselExtraInfo, not on the vessel itself, so a missing
                // extra-info record is created here before the value is written.
                if (this.Set(() => ConversionNotes, ref _conversionNotes, value))
                {
                    if (this.Entity != null && this.Entity.VesselExtraInfo == null)
                    {
                        this.Entity.VesselExtraInfo = new VesselExtraInfoDetails();
                    }

                    this.Entity.VesselExtraInfo.VesConversionDet = value;
                    // Marks the screen dirty directly, because the notes are held outside the
                    // Entity Properties pattern.
                    AddIsDirty();
                }
            }
        }

        /// <summary>
        /// Set by GetGeneralDetails when the vessel has a country. Changing VesFlag afterwards does
        /// not refresh it, because the flag image comes from Country, not from VesFlag.
        /// </summary>
        public string Flag
        {
            get
            {
                return _flag;
            }
            set
            {
                this.Set(() => Flag, ref _flag, value);
            }
        }

        /// <summary>
        /// The yard lookup's callback writes VesYardBuiltId directly. YardBuiltCompany is only read
        /// to preselect the item when the details load.
        /// </summary>
        public CompanyLookupControlViewModel YardLookup
        {
            get
            {
                return _yardLookup;
            }
            set
            {
                this.Set(() => YardLookup, ref _yardLookup, value);
            }
        }

        /// <summary>
        /// Its callback does not write the id itself. It forwards the chosen item to
        /// PrimaryClassSocietySelectedItem, and that setter keeps VesClassSociety in step.
        /// </summary>
        public CompanyLookupControlViewModel ClassSocietyLookup
        {
            get
            {
                return _classSocietyLookup;
            }
            set
            {
                this.Set(() => ClassSocietyLookup, ref _classSocietyLookup, value);
            }
        }

        /// <summary>
        /// Its callback writes VesPiclub directly. Unlike the class societies, there is no
        /// selected-item property in between and no rule on the choice.
        /// </summary>
        public CompanyLookupControlViewModel PiClubLookup
        {
            get
            {
                return _piClubLookup;
            }
            set
            {
                this.Set(() => PiClubLookup, ref _piClubLookup, value);
            }
        }

        /// <summary>
        /// Forwards its choice to SecondaryClassSocietySelectedItem. OnVesDualClassChanged clears
        /// that property when dual class is turned off.
        /// </summary>
        public CompanyLookupControlViewModel SecondaryClassSocietyLookup
        {
            get
            {
                return _secondaryClassSocietyLookup;
            }
            set
            {
                this.Set(() => SecondaryClassSocietyLookup, ref _secondaryClassSocietyLookup, value);
            }
        }

        /// <summary>
        /// Its callback writes VesPortRegId. The Port object loaded with the record is not replaced
        /// when the user picks a different port.
        /// </summary>
        public PortLookupControlViewModel PortLookupControl
        {
            get
            {
                return _portLookupControl;
            }
            set
            {
                this.Set(() => PortLookupControl, ref _portLookupControl, value);
            }
        }

        /// <summary>
        /// A new selection updates VesClassSociety through the callback. Setting the same item
        /// again does nothing.
        /// </summary>
        public BaseScrollItem<CompanySearchResponse> PrimaryClassSocietySelectedItem
        {
            get
            {
                return _primaryClassSocietySelectedItem;
            }
            set
            {
                // Set compares with the default equality comparer and returns false when nothing
                // changed, so the callback is skipped. Assigning null after an item counts as a
                // change, and the callback then stores a null society id.
                // IsPrimaryClassSocietyValid reads this item as well.
                if (this.Set(() => PrimaryClassSocietySelectedItem, ref _primaryClassSocietySelectedItem, value))
                {
                    ClassSocietyLookupOnSelectedItemChanged();
                }
            }
        }

        /// <summary>
        /// A new selection updates VesSecondClassSociety. Null clears it.
        /// </summary>
        public BaseScrollItem<CompanySearchResponse> SecondaryClassSocietySelectedItem
        {
            get
            {
                return _secondaryClassSocietySelectedItem;
            }
            set
            {
                // OnVesDualClassChanged and Cleanup assign null here. The callback this runs is
                // how both of those paths clear VesSecondClassSociety on the entity.
                if (this.Set(() => SecondaryClassSocietySelectedItem, ref _secondaryClassSocietySelectedItem, value))
                {
                    SecondaryClassSocietyLookupSelectedItemChanged();
                }
            }
        }

        /// <summary>
        /// True only while the status is Out and both Vessel permissions are granted;
        /// OnVssIdChanged recomputes it.
        /// </summary>
        public bool CanSelectLeavingManagementReason
        {
            get
            {
                return _canSelectLeavingManagementReason;
            }
            set
            {
                this.Set(() => CanSelectLeavingManagementReason, ref _canSelectLeavingManagementReason, value);
            }
        }

        #region Entity Properties

        /// <summary>
        /// Every entity property follows one pattern. The Changing hook may adjust the value first.
        /// The entity is marked dirty only on a real change, and the Changed hook runs only then.
        /// The notification is raised every time, so the binding re-reads values that a hook has
        /// rounded. Nothing happens while Entity is null.
        /// </summary>
        public string VesId
        {
            get
            {
                return Entity == null ? null : Entity.VesId;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesIdChanging(ref value);

                    // The static object.Equals treats two nulls as equal and compares boxed value
                    // types by value. So a stored null and a new 0 count as a change, while the
                    // same string or number entered again does not.
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        // The dirty call comes before the Changed hook. The record is therefore
                        // marked before any rounding or follow-up writes the hook makes, and those
                        // writes do not mark it a second time.
                        this.AddConditionalIsDirty();
                        OnVesIdChanged();
                    }

                    RaisePropertyChanged(() => this.VesId);
                }
            }
        }

        public DateTime? VesDateBuilt
        {
            get
            {
                return Entity == null ? null : Entity.VesDateBuilt;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesDateBuiltChanging(ref value);

                    // A new built date can change the outcome of the keel, built and conversion
                    // rules at once, since all three compare against it. For example, keel 1 May,
                    // built 3 May and conversion 2 May passes the keel rule. The built and
                    // conversion rules both report an error in that case.
                    if (!Equals(Entity.VesDateBuilt, value))
                    {
                        Entity.VesDateBuilt = value;
                        this.AddConditionalIsDirty();
                        OnVesDateBuiltChanged();
                    }

                    RaisePropertyChanged(() => this.VesDateBuilt);
                }
            }
        }

        public string CertificateName
        {
            get
            {
                return Entity == null ? null : Entity.CertificateName;
            }

            set
            {
                if (Entity != null)
                {
                    OnCertificateNameChanging(ref value);

                    if (!Equals(Entity.CertificateName, value))
                    {
                        Entity.CertificateName = value;
                        this.AddConditionalIsDirty();
                        OnCertificateNameChanged();
                    }

                    RaisePropertyChanged(() => this.CertificateName);
                }
            }
        }

        public string CertificateCode
        {
            get
            {
                return Entity == null ? null : Entity.CertificateCode;
            }

            set
            {
                if (Entity != null)
                {
                    OnCertificateCodeChanging(ref value);

                    if (!Equals(Entity.CertificateCode, value))
                    {
                        Entity.CertificateCode = value;
                        this.AddConditionalIsDirty();
                        OnCertificateCodeChanged();
                    }

                    RaisePropertyChanged(() => this.CertificateCode);
                }
            }
        }

        public string VlkIdDescription
        {
            get
            {
                return Entity == null ? null : Entity.VlkIdDescription;
            }

            set
            {
                if (Entity != null)
                {
                    OnVlkIdDescriptionChanging(ref value);

                    if (!Equals(Entity.VlkIdDescription, value))
                    {
                        Entity.VlkIdDescription = value;
                        this.AddConditionalIsDirty();
                        OnVlkIdDescriptionChanged();
                    }

                    RaisePropertyChanged(() => this.VlkIdDescription);
                }
            }
        }

        public bool? VlkBitValue
        {
            get
            {
                return Entity == null ? null : Entity.VlkBitValue;
            }

            set
            {
                if (Entity != null)
                {
                    OnVlkBitValueChanging(ref value);

                    // UpdateVlkBitValue writes the entity field without this comparison. Values
                    // pushed in that way skip both hooks and the dirty call but still notify the
                    // binding.
                    if (!Equals(Entity.VlkBitValue, value))
                    {
                        Entity.VlkBitValue = value;
                        this.AddConditionalIsDirty();
                        OnVlkBitValueChanged();
                    }

                    RaisePropertyChanged(() => this.VlkBitValue);
                }
            }
        }

        public string VseId
        {
            get
            {
                return Entity == null ? null : Entity.VseId;
            }

            set
            {
                if (Entity != null)
                {
                    OnVseIdChanging(ref value);

                    if (!Equals(Entity.VseId, value))
                    {
                        Entity.VseId = value;
                        this.AddConditionalIsDirty();
                        OnVseIdChanged();
                    }

                    RaisePropertyChanged(() => this.VseId);
                }
            }
        }

        public float? VesLoa
        {
            get
            {
                return Entity == null ? null : Entity.VesLoa;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesLoaChanging(ref value);

                    // The entity holds the rounded figure. Typing the same unrounded value again
                    // therefore counts as a change: 123.456 over a stored 123.46 fails the Equals
                    // test, so the record is marked again and the value is rounded again.
                    if (!Equals(Entity.VesLoa, value))
                    {
                        Entity.VesLoa = value;
                        this.AddConditionalIsDirty();
                        OnVesLoaChanged();
                    }

                    RaisePropertyChanged(() => this.VesLoa);
                }
            }
        }

        public float? VesLbp
        {
            get
            {
                return Entity == null ? null : Entity.VesLbp;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesLbpChanging(ref value);

                    if (!Equals(Entity.VesLbp, value))
                    {
                        Entity.VesLbp = value;
                        this.AddConditionalIsDirty();
                        OnVesLbpChanged();
                    }

                    RaisePropertyChanged(() => this.VesLbp);
                }
            }
        }

        public float? VesBreadthMoulded
        {
            get
            {
                return Entity == null ? null : Entity.VesBreadthMoulded;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesBreadthMouldedChanging(ref value);

                    if (!Equals(Entity.VesBreadthMoulded, value))
                    {
                        Entity.VesBreadthMoulded = value;
                        this.AddConditionalIsDirty();
                        OnVesBreadthMouldedChanged();
                    }

                    RaisePropertyChanged(() => this.VesBreadthMoulded);
                }
            }
        }

        public float? VesBreadthExtreme
        {
            get
            {
                return Entity == null ? null : Entity.VesBreadthExtreme;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesBreadthExtremeChanging(ref value);

                    if (!Equals(Entity.VesBreadthExtreme, value))
                    {
                        Entity.VesBreadthExtreme = value;
                        this.AddConditionalIsDirty();
                        OnVesBreadthExtremeChanged();
                    }

                    RaisePropertyChanged(() => this.VesBreadthExtreme);
                }
            }
        }

        public float? VesDepthExtreme
        {
            get
            {
                return Entity == null ? null : Entity.VesDepthExtreme;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesDepthExtremeChanging(ref value);

                    if (!Equals(Entity.VesDepthExtreme, value))
                    {
                        Entity.VesDepthExtreme = value;
                        this.AddConditionalIsDirty();
                        OnVesDepthExtremeChanged();
                    }

                    RaisePropertyChanged(() => this.VesDepthExtreme);
                }
            }
        }

        public string VesFlag
        {
            get
            {
                return Entity == null ? null : Entity.VesFlag;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesFlagChanging(ref value);

                    if (!Equals(Entity.VesFlag, value))
                    {
                        Entity.VesFlag = value;
                        this.AddConditionalIsDirty();
                        // OnVesFlagChanged moves the port lookup to the new country. It does not
                        // clear VesPortRegId, so a port chosen under the old flag stays stored
                        // until the user picks another.
                        OnVesFlagChanged();
                    }

                    RaisePropertyChanged(() => this.VesFlag);
                }
            }
        }

        public DateTime? VesConversionDate
        {
            get
            {
                return Entity == null ? null : Entity.VesConversionDate;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesConversionDateChanging(ref value);

                    // The conversion date is checked against the built date in two rules. For
                    // example, built 5 May and conversion 5 May fails both the built rule and the
                    // conversion rule, because each needs a strictly later day.
                    if (!Equals(Entity.VesConversionDate, value))
                    {
                        Entity.VesConversionDate = value;
                        this.AddConditionalIsDirty();
                        OnVesConversionDateChanged();
                    }

                    RaisePropertyChanged(() => this.VesConversionDate);
                }
            }
        }

        public bool? VesDualClass
        {
            get
            {
                return Entity == null ? null : Entity.VesDualClass;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesDualClassChanging(ref value);

                    if (!Equals(Entity.VesDualClass, value))
                    {
                        Entity.VesDualClass = value;
                        this.AddConditionalIsDirty();
                        // Turning dual class off clears both second-class fields through
                        // OnVesDualClassChanged. Turning it on clears nothing; the rules then
                        // require a secondary class id and a valid secondary society.
                        OnVesDualClassChanged();
                    }

                    RaisePropertyChanged(() => this.VesDualClass);
                }
            }
        }

        public string VesSecondClassId
        {
            get
            {
                return Entity == null ? null : Entity.VesSecondClassId;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesSecondClassIdChanging(ref value);

                    if (!Equals(Entity.VesSecondClassId, value))
                    {
                        Entity.VesSecondClassId = value;
                        this.AddConditionalIsDirty();
                        OnVesSecondClassIdChanged();
                    }

                    RaisePropertyChanged(() => this.VesSecondClassId);
                }
            }
        }

        public float? VesIntGrossTon
        {
            get
            {
                return Entity == null ? null : Entity.VesIntGrossTon;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesIntGrossTonChanging(ref value);

                    // International gross tonnage is one of the two tonnages whose rule also
                    // rejects null. Its lower bound is 1.00 instead of 0.01, and 0 has no
                    // exemption, so 0.5 and 0 both fail.
                    if (!Equals(Entity.VesIntGrossTon, value))
                    {
                        Entity.VesIntGrossTon = value;
                        this.AddConditionalIsDirty();
                        OnVesIntGrossTonChanged();
                    }

                    RaisePropertyChanged(() => this.VesIntGrossTon);
                }
            }
        }

        public float? VesSuezGrossTon
        {
            get
            {
                return Entity == null ? null : Entity.VesSuezGrossTon;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesSuezGrossTonChanging(ref value);

                    if (!Equals(Entity.VesSuezGrossTon, value))
                    {
                        Entity.VesSuezGrossTon = value;
                        this.AddConditionalIsDirty();
                        OnVesSuezGrossTonChanged();
                    }

                    RaisePropertyChanged(() => this.VesSuezGrossTon);
                }
            }
        }

        public float? VesPanamaGrossTon
        {
            get
            {
                return Entity == null ? null : Entity.VesPanamaGrossTon;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesPanamaGrossTonChanging(ref value);

                    if (!Equals(Entity.VesPanamaGrossTon, value))
                    {
                        Entity.VesPanamaGrossTon = value;
                        this.AddConditionalIsDirty();
                        OnVesPanamaGrossTonChanged();
                    }

                    RaisePropertyChanged(() => this.VesPanamaGrossTon);
                }
            }
        }

        public float? VesIntNetTon
        {
            get
            {
                return Entity == null ? null : Entity.VesIntNetTon;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesIntNetTonChanging(ref value);

                    if (!Equals(Entity.VesIntNetTon, value))
                    {
                        Entity.VesIntNetTon = value;
                        this.AddConditionalIsDirty();
                        OnVesIntNetTonChanged();
                    }

                    RaisePropertyChanged(() => this.VesIntNetTon);
                }
            }
        }

        public float? VesSuezNetTon
        {
            get
            {
                return Entity == null ? null : Entity.VesSuezNetTon;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesSuezNetTonChanging(ref value);

                    if (!Equals(Entity.VesSuezNetTon, value))
                    {
                        Entity.VesSuezNetTon = value;
                        this.AddConditionalIsDirty();
                        OnVesSuezNetTonChanged();
                    }

                    RaisePropertyChanged(() => this.VesSuezNetTon);
                }
            }
        }

        public float? VesPanamaNetTon
        {
            get
            {
                return Entity == null ? null : Entity.VesPanamaNetTon;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesPanamaNetTonChanging(ref value);

                    if (!Equals(Entity.VesPanamaNetTon, value))
                    {
                        Entity.VesPanamaNetTon = value;
                        this.AddConditionalIsDirty();
                        OnVesPanamaNetTonChanged();
                    }

                    RaisePropertyChanged(() => this.VesPanamaNetTon);
                }
            }
        }

        public double? VesWintDraft
        {
            get
            {
                return Entity == null ? null : Entity.VesWintDraft;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesWintDraftChanging(ref value);

                    // The three drafts are doubles and round to three places in their Changed
                    // hooks, while the other capacity figures keep two. Their rules have no zero
                    // exemption, so a draft of 0 fails.
                    if (!Equals(Entity.VesWintDraft, value))
                    {
                        Entity.VesWintDraft = value;
                        this.AddConditionalIsDirty();
                        OnVesWintDraftChanged();
                    }

                    RaisePropertyChanged(() => this.VesWintDraft);
                }
            }
        }

        public decimal? VesNewWintDwt
        {
            get
            {
                return Entity == null ? null : Entity.VesNewWintDwt;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesNewWintDwtChanging(ref value);

                    // The decimal "New" capacities are the figures the user edits. At dimension
                    // save, SaveValuesToOldProperties floors each one into the matching integer
                    // column, for example VesNewWintDwt into VesWintDwt.
                    if (!Equals(Entity.VesNewWintDwt, value))
                    {
                        Entity.VesNewWintDwt = value;
                        this.AddConditionalIsDirty();
                        OnVesNewWintDwtChanged();
                    }

                    RaisePropertyChanged(() => this.VesNewWintDwt);
                }
            }
        }

        public decimal? VesNewWintDisplacement
        {
            get
            {
                return Entity == null ? null : Entity.VesNewWintDisplacement;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesNewWintDisplacementChanging(ref value);

                    if (!Equals(Entity.VesNewWintDisplacement, value))
                    {
                        Entity.VesNewWintDisplacement = value;
                        this.AddConditionalIsDirty();
                        OnVesNewWintDisplacementChanged();
                    }

                    RaisePropertyChanged(() => this.VesNewWintDisplacement);
                }
            }
        }

        public double? VesSumDraft
        {
            get
            {
                return Entity == null ? null : Entity.VesSumDraft;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesSumDraftChanging(ref value);

                    if (!Equals(Entity.VesSumDraft, value))
                    {
                        Entity.VesSumDraft = value;
                        this.AddConditionalIsDirty();
                        OnVesSumDraftChanged();
                    }

                    RaisePropertyChanged(() => this.VesSumDraft);
                }
            }
        }

        public decimal? VesNewSumDwt
        {
            get
            {
                return Entity == null ? null : Entity.VesNewSumDwt;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesNewSumDwtChanging(ref value);

                    if (!Equals(Entity.VesNewSumDwt, value))
                    {
                        Entity.VesNewSumDwt = value;
                        this.AddConditionalIsDirty();
                        OnVesNewSumDwtChanged();
                    }

                    RaisePropertyChanged(() => this.VesNewSumDwt);
                }
            }
        }

        public decimal? VesNewSumDisplacement
        {
            get
            {
                return Entity == null ? null : Entity.VesNewSumDisplacement;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesNewSumDisplacementChanging(ref value);

                    if (!Equals(Entity.VesNewSumDisplacement, value))
                    {
                        Entity.VesNewSumDisplacement = value;
                        this.AddConditionalIsDirty();
                        OnVesNewSumDisplacementChanged();
                    }

                    RaisePropertyChanged(() => this.VesNewSumDisplacement);
                }
            }
        }

        public double? VesTropDraft
        {
            get
            {
                return Entity == null ? null : Entity.VesTropDraft;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesTropDraftChanging(ref value);

                    if (!Equals(Entity.VesTropDraft, value))
                    {
                        Entity.VesTropDraft = value;
                        this.AddConditionalIsDirty();
                        OnVesTropDraftChanged();
                    }

                    RaisePropertyChanged(() => this.VesTropDraft);
                }
            }
        }

        public decimal? VesNewTropDwt
        {
            get
            {
                return Entity == null ? null : Entity.VesNewTropDwt;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesNewTropDwtChanging(ref value);

                    if (!Equals(Entity.VesNewTropDwt, value))
                    {
                        Entity.VesNewTropDwt = value;
                        this.AddConditionalIsDirty();
                        OnVesNewTropDwtChanged();
                    }

                    RaisePropertyChanged(() => this.VesNewTropDwt);
                }
            }
        }

        public decimal? VesNewTropDisplacement
        {
            get
            {
                return Entity == null ? null : Entity.VesNewTropDisplacement;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesNewTropDisplacementChanging(ref value);

                    if (!Equals(Entity.VesNewTropDisplacement, value))
                    {
                        Entity.VesNewTropDisplacement = value;
                        this.AddConditionalIsDirty();
                        OnVesNewTropDisplacementChanged();
                    }

                    RaisePropertyChanged(() => this.VesNewTropDisplacement);
                }
            }
        }

        public decimal? VesNewLightweight
        {
            get
            {
                return Entity == null ? null : Entity.VesNewLightweight;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesNewLightweightChanging(ref value);

                    if (!Equals(Entity.VesNewLightweight, value))
                    {
                        Entity.VesNewLightweight = value;
                        this.AddConditionalIsDirty();
                        OnVesNewLightweightChanged();
                    }

                    RaisePropertyChanged(() => this.VesNewLightweight);
                }
            }
        }

        public decimal? VesNewLightDisplacement
        {
            get
            {
                return Entity == null ? null : Entity.VesNewLightDisplacement;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesNewLightDisplacementChanging(ref value);

                    if (!Equals(Entity.VesNewLightDisplacement, value))
                    {
                        Entity.VesNewLightDisplacement = value;
                        this.AddConditionalIsDirty();
                        OnVesNewLightDisplacementChanged();
                    }

                    RaisePropertyChanged(() => this.VesNewLightDisplacement);
                }
            }
        }

        public double? VesNormalDraft
        {
            get
            {
                return Entity == null ? null : Entity.VesNormalDraft;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesNormalDraftChanging(ref value);

                    if (!Equals(Entity.VesNormalDraft, value))
                    {
                        Entity.VesNormalDraft = value;
                        this.AddConditionalIsDirty();
                        OnVesNormalDraftChanged();
                    }

                    RaisePropertyChanged(() => this.VesNormalDraft);
                }
            }
        }

        public decimal? VesNewNormalDwt
        {
            get
            {
                return Entity == null ? null : Entity.VesNewNormalDwt;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesNewNormalDwtChanging(ref value);

                    if (!Equals(Entity.VesNewNormalDwt, value))
                    {
                        Entity.VesNewNormalDwt = value;
                        this.AddConditionalIsDirty();
                        OnVesNewNormalDwtChanged();
                    }

                    RaisePropertyChanged(() => this.VesNewNormalDwt);
                }
            }
        }

        public decimal? VesNewNormalDisplacement
        {
            get
            {
                return Entity == null ? null : Entity.VesNewNormalDisplacement;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesNewNormalDisplacementChanging(ref value);

                    if (!Equals(Entity.VesNewNormalDisplacement, value))
                    {
                        Entity.VesNewNormalDisplacement = value;
                        this.AddConditionalIsDirty();
                        OnVesNewNormalDisplacementChanged();
                    }

                    RaisePropertyChanged(() => this.VesNewNormalDisplacement);
                }
            }
        }

        public string VssId
        {
            get
            {
                return Entity == null ? null : Entity.VssId;
            }

            set
            {
                if (Entity != null)
                {
                    OnVssIdChanging(ref value);

                    // After a real change, OnVssIdChanged recomputes the leaving-management state.
                    // It may also clear the leaving reason held by the extra-info wrapper.
                    if (!Equals(Entity.VssId, value))
                    {
                        Entity.VssId = value;
                        this.AddConditionalIsDirty();
                        OnVssIdChanged();
                    }

                    RaisePropertyChanged(() => this.VssId);
                }
            }
        }

        public string VesSecondClassSociety
        {
            get
            {
                return Entity == null ? null : Entity.VesSecondClassSociety;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesSecondClassSocietyChanging(ref value);

                    if (!Equals(Entity.VesSecondClassSociety, value))
                    {
                        // Written by the secondary selection callback. IsPrimaryClassSocietyValid
                        // compares the chosen primary id against this value when dual class is on.
                        Entity.VesSecondClassSociety = value;
                        this.AddConditionalIsDirty();
                        OnVesSecondClassSocietyChanged();
                    }

                    RaisePropertyChanged(() => this.VesSecondClassSociety);
                }
            }
        }

        public string VesPiclub
        {
            get
            {
                return Entity == null ? null : Entity.VesPiclub;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesPiclubChanging(ref value);

                    // Written only by the club lookup callback in this class. A cleared choice or
                    // an item without an id stores null.
                    if (!Equals(Entity.VesPiclub, value))
                    {
                        Entity.VesPiclub = value;
                        this.AddConditionalIsDirty();
                        OnVesPiclubChanged();
                    }

                    RaisePropertyChanged(() => this.VesPiclub);
                }
            }
        }

        public string VesPortRegId
        {
            get
            {
                return Entity == null ? null : Entity.VesPortRegId;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesPortRegIdChanging(ref value);

                    // Written by the port lookup callback, which stores only the port identifier.
                    // Port and VesFlag are left as they are.
                    if (!Equals(Entity.VesPortRegId, value))
                    {
                        Entity.VesPortRegId = value;
                        this.AddConditionalIsDirty();
                        OnVesPortRegIdChanged();
                    }

                    RaisePropertyChanged(() => this.VesPortRegId);
                }
            }
        }

        public string VesClassSociety
        {
            get
            {
                return Entity == null ? null : Entity.VesClassSociety;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesClassSocietyChanging(ref value);

                    // Written by ClassSocietyLookupOnSelectedItemChanged.
                    // IsSecondaryClassSocietyValid compares the chosen secondary id against this
                    // value when dual class is on.
                    if (!Equals(Entity.VesClassSociety, value))
                    {
                        Entity.VesClassSociety = value;
                        this.AddConditionalIsDirty();
                        OnVesClassSocietyChanged();
                    }

                    RaisePropertyChanged(() => this.VesClassSociety);
                }
            }
        }

        public string VesYardBuiltId
        {
            get
            {
                return Entity == null ? null : Entity.VesYardBuiltId;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesYardBuiltIdChanging(ref value);

                    // Written by the yard lookup callback. No rule in this class checks it, so an
                    // empty yard is accepted.
                    if (!Equals(Entity.VesYardBuiltId, value))
                    {
                        Entity.VesYardBuiltId = value;
                        this.AddConditionalIsDirty();
                        OnVesYardBuiltIdChanged();
                    }

                    RaisePropertyChanged(() => this.VesYardBuiltId);
                }
            }
        }

        public string VesName
        {
            get
            {
                return Entity == null ? null : Entity.VesName;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesNameChanging(ref value);

                    if (!Equals(Entity.VesName, value))
                    {
                        Entity.VesName = value;
                        this.AddConditionalIsDirty();
                        OnVesNameChanged();
                    }

                    RaisePropertyChanged(() => this.VesName);
                }
            }
        }

        public string VesImonumber
        {
            get
            {
                return Entity == null ? null : Entity.VesImonumber;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesImonumberChanging(ref value);

                    if (!Equals(Entity.VesImonumber, value))
                    {
                        Entity.VesImonumber = value;
                        this.AddConditionalIsDirty();
                        // Every real change starts a new server check through
                        // OnVesImonumberChanged. That includes a change to null or to a value the
                        // IMO rule rejects, because the check does not test the format.
                        OnVesImonumberChanged();
                    }

                    RaisePropertyChanged(() => this.VesImonumber);
                }
            }
        }

        public string VtyId
        {
            get
            {
                return Entity == null ? null : Entity.VtyId;
            }

            set
            {
                if (Entity != null)
                {
                    OnVtyIdChanging(ref value);

                    if (!Equals(Entity.VtyId, value))
                    {
                        Entity.VtyId = value;
                        this.AddConditionalIsDirty();
                        OnVtyIdChanged();
                    }

                    RaisePropertyChanged(() => this.VtyId);
                }
            }
        }

        public string VesClassId
        {
            get
            {
                return Entity == null ? null : Entity.VesClassId;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesClassIdChanging(ref value);

                    if (!Equals(Entity.VesClassId, value))
                    {
                        Entity.VesClassId = value;
                        this.AddConditionalIsDirty();
                        OnVesClassIdChanged();
                    }

                    RaisePropertyChanged(() => this.VesClassId);
                }
            }
        }

        public DateTime? VesKeelLaid
        {
            get
            {
                return Entity == null ? null : Entity.VesKeelLaid;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesKeelLaidChanging(ref value);

                    if (!Equals(Entity.VesKeelLaid, value))
                    {
                        Entity.VesKeelLaid = value;
                        this.AddConditionalIsDirty();
                        OnVesKeelLaidChanged();
                    }
                    RaisePropertyChanged(() => this.VesKeelLaid);
                }
            }
        }

        public int? VesWintDwt
        {
            get
            {
                return Entity == null ? null : Entity.VesWintDwt;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesWintDwtChanging(ref value);

                    // SaveValuesToOldProperties writes the entity field directly. When these
                    // integer columns are refreshed at save, this setter, its hooks and its
                    // notification do not run.
                    if (!Equals(Entity.VesWintDwt, value))
                    {
                        Entity.VesWintDwt = value;
                        this.AddConditionalIsDirty();
                        OnVesWintDwtChanged();
                    }

                    RaisePropertyChanged(() => this.VesWintDwt);
                }
            }
        }

        public int? VesSumDwt
        {
            get
            {
                return Entity == null ? null : Entity.VesSumDwt;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesSumDwtChanging(ref value);

                    if (!Equals(Entity.VesSumDwt, value))
                    {
                        Entity.VesSumDwt = value;
                        this.AddConditionalIsDirty();
                        OnVesSumDwtChanged();
                    }

                    RaisePropertyChanged(() => this.VesSumDwt);
                }
            }
        }

        public int? VesTropDwt
        {
            get
            {
                return Entity == null ? null : Entity.VesTropDwt;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesTropDwtChanging(ref value);

                    if (!Equals(Entity.VesTropDwt, value))
                    {
                        Entity.VesTropDwt = value;
                        this.AddConditionalIsDirty();
                        OnVesTropDwtChanged();
                    }

                    RaisePropertyChanged(() => this.VesTropDwt);
                }
            }
        }

        public int? VesLightweight
        {
            get
            {
                return Entity == null ? null : Entity.VesLightweight;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesLightweightChanging(ref value);

                    if (!Equals(Entity.VesLightweight, value))
                    {
                        Entity.VesLightweight = value;
                        this.AddConditionalIsDirty();
                        OnVesLightweightChanged();
                    }

                    RaisePropertyChanged(() => this.VesLightweight);
                }
            }
        }

        public int? VesNormalDwt
        {
            get
            {
                return Entity == null ? null : Entity.VesNormalDwt;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesNormalDwtChanging(ref value);

                    if (!Equals(Entity.VesNormalDwt, value))
                    {
                        Entity.VesNormalDwt = value;
                        this.AddConditionalIsDirty();
                        OnVesNormalDwtChanged();
                    }

                    RaisePropertyChanged(() => this.VesNormalDwt);
                }
            }
        }

        public int? VesWintDisplacement
        {
            get
            {
                return Entity == null ? null : Entity.VesWintDisplacement;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesWintDisplacementChanging(ref value);

                    if (!Equals(Entity.VesWintDisplacement, value))
                    {
                        Entity.VesWintDisplacement = value;
                        this.AddConditionalIsDirty();
                        OnVesWintDisplacementChanged();
                    }

                    RaisePropertyChanged(() => this.VesWintDisplacement);
                }
            }
        }

        public int? VesSumDisplacement
        {
            get
            {
                return Entity == null ? null : Entity.VesSumDisplacement;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesSumDisplacementChanging(ref value);

                    if (!Equals(Entity.VesSumDisplacement, value))
                    {
                        Entity.VesSumDisplacement = value;
                        this.AddConditionalIsDirty();
                        OnVesSumDisplacementChanged();
                    }

                    RaisePropertyChanged(() => this.VesSumDisplacement);
                }
            }
        }

        public int? VesTropDisplacement
        {
            get
            {
                return Entity == null ? null : Entity.VesTropDisplacement;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesTropDisplacementChanging(ref value);

                    if (!Equals(Entity.VesTropDisplacement, value))
                    {
                        Entity.VesTropDisplacement = value;
                        this.AddConditionalIsDirty();
                        OnVesTropDisplacementChanged();
                    }

                    RaisePropertyChanged(() => this.VesTropDisplacement);
                }
            }
        }

        public int? VesLightDisplacement
        {
            get
            {
                return Entity == null ? null : Entity.VesLightDisplacement;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesLightDisplacementChanging(ref value);

                    if (!Equals(Entity.VesLightDisplacement, value))
                    {
                        Entity.VesLightDisplacement = value;
                        this.AddConditionalIsDirty();
                        OnVesLightDisplacementChanged();
                    }

                    RaisePropertyChanged(() => this.VesLightDisplacement);
                }
            }
        }

        public int? VesNormalDisplacement
        {
            get
            {
                return Entity == null ? null : Entity.VesNormalDisplacement;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesNormalDisplacementChanging(ref value);

                    if (!Equals(Entity.VesNormalDisplacement, value))
                    {
                        Entity.VesNormalDisplacement = value;
                        this.AddConditionalIsDirty();
                        OnVesNormalDisplacementChanged();
                    }

                    RaisePropertyChanged(() => this.VesNormalDisplacement);
                }
            }
        }

        public VesselExtraInfoDetails VesselExtraInfo
        {
            get
            {
                return Entity == null ? null : Entity.VesselExtraInfo;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesselExtraInfoChanging(ref value);

                    if (!Equals(Entity.VesselExtraInfo, value))
                    {
                        // ConversionNotes and ExecuteSave also write Entity.VesselExtraInfo, but
                        // they write the entity field directly. Those writes bypass this setter,
                        // its hooks and the dirty call.
                        Entity.VesselExtraInfo = value;
                        this.AddConditionalIsDirty();
                        OnVesselExtraInfoChanged();
                    }

                    RaisePropertyChanged(() => this.VesselExtraInfo);
                }
            }
        }

        public VesselCharacteristicDetails VesselCharacteristic
        {
            get
            {
                return Entity == null ? null : Entity.VesselCharacteristic;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesselCharacteristicChanging(ref value);

                    if (!Equals(Entity.VesselCharacteristic, value))
                    {
                        // ExecuteSave attaches a new characteristics record by writing the entity
                        // field directly, which bypasses this setter. Without an overridden Equals
                        // on the type, only a different instance counts as a change here.
                        Entity.VesselCharacteristic = value;
                        this.AddConditionalIsDirty();
                        OnVesselCharacteristicChanged();
                    }

                    RaisePropertyChanged(() => this.VesselCharacteristic);
                }
            }
        }

        public string MetId
        {
            get
            {
                return Entity == null ? null : Entity.MetId;
            }

            set
            {
                if (Entity != null)
                {
                    OnMetIdChanging(ref value);

                    if (!Equals(Entity.MetId, value))
                    {
                        Entity.MetId = value;
                        this.AddConditionalIsDirty();
                        OnMetIdChanged();
                    }

                    RaisePropertyChanged(() => this.MetId);
                }
            }
        }

        public DateTime? VesManEstdateStart
        {
            get
            {
                return Entity == null ? null : Entity.VesManEstdateStart;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesManEstdateStartChanging(ref value);

                    if (!Equals(Entity.VesManEstdateStart, value))
                    {
                        Entity.VesManEstdateStart = value;
                        this.AddConditionalIsDirty();
                        OnVesManEstdateStartChanged();
                    }

                    RaisePropertyChanged(() => this.VesManEstdateStart);
                }
            }
        }

        public string VesClass
        {
            get
            {
                return Entity == null ? null : Entity.VesClass;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesClassChanging(ref value);

                    if (!Equals(Entity.VesClass, value))
                    {
                        Entity.VesClass = value;
                        this.AddConditionalIsDirty();
                        OnVesClassChanged();
                    }

                    RaisePropertyChanged(() => this.VesClass);
                }
            }
        }

        public byte? VesConversion
        {
            get
            {
                return Entity == null ? null : Entity.VesConversion;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesConversionChanging(ref value);

                    if (!Equals(Entity.VesConversion, value))
                    {
                        // A byte flag. OnVesConversionChanged clears the date and notes when it
                        // becomes 0, and the rules require both when it is 1. Any other value,
                        // including null, does neither.
                        Entity.VesConversion = value;
                        this.AddConditionalIsDirty();
                        OnVesConversionChanged();
                    }

                    RaisePropertyChanged(() => this.VesConversion);
                }
            }
        }

        public string VesOfficialNo
        {
            get
            {
                return Entity == null ? null : Entity.VesOfficialNo;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesOfficialNoChanging(ref value);

                    if (!Equals(Entity.VesOfficialNo, value))
                    {
                        Entity.VesOfficialNo = value;
                        this.AddConditionalIsDirty();
                        OnVesOfficialNoChanged();
                    }

                    RaisePropertyChanged(() => this.VesOfficialNo);
                }
            }
        }

        public string VesCallSign
        {
            get
            {
                return Entity == null ? null : Entity.VesCallSign;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesCallSignChanging(ref value);

                    if (!Equals(Entity.VesCallSign, value))
                    {
                        Entity.VesCallSign = value;
                        this.AddConditionalIsDirty();
                        OnVesCallSignChanged();
                    }

                    RaisePropertyChanged(() => this.VesCallSign);
                }
            }
        }

        public string VesNewHull
        {
            get
            {
                return Entity == null ? null : Entity.VesNewHull;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesNewHullChanging(ref value);

                    if (!Equals(Entity.VesNewHull, value))
                    {
                        Entity.VesNewHull = value;
                        this.AddConditionalIsDirty();
                        OnVesNewHullChanged();
                    }

                    RaisePropertyChanged(() => this.VesNewHull);
                }
            }
        }

        public string VhtId
        {
            get
            {
                return Entity == null ? null : Entity.VhtId;
            }

            set
            {
                if (Entity != null)
                {
                    OnVhtIdChanging(ref value);

                    if (!Equals(Entity.VhtId, value))
                    {
                        Entity.VhtId = value;
                        this.AddConditionalIsDirty();
                        OnVhtIdChanged();
                    }

                    RaisePropertyChanged(() => this.VhtId);
                }
            }
        }

        public PortDetails Port
        {
            get
            {
                return Entity == null ? null : Entity.Port;
            }

            set
            {
                if (Entity != null)
                {
                    OnPortChanging(ref value);

                    if (!Equals(Entity.Port, value))
                    {
                        Entity.Port = value;
                        this.AddConditionalIsDirty();
                        OnPortChanged();
                    }

                    RaisePropertyChanged(() => this.Port);
                }
            }
        }

        public CompanyModel CompanySecondClassSociety
        {
            get
            {
                return Entity == null ? null : Entity.CompanySecondClassSociety;
            }

            set
            {
                if (Entity != null)
                {
                    OnCompanySecondClassSocietyChanging(ref value);

                    if (!Equals(Entity.CompanySecondClassSociety, value))
                    {
                        // Loaded with the record and read only in GetGeneralDetails, where it
                        // preselects the secondary lookup. It does so only when VesSecondClassId
                        // is also filled. Choosing another society changes VesSecondClassSociety,
                        // not this object.
                        Entity.CompanySecondClassSociety = value;
                        this.AddConditionalIsDirty();
                        OnCompanySecondClassSocietyChanged();
                    }

                    RaisePropertyChanged(() => this.CompanySecondClassSociety);
                }
            }
        }

        public CompanyModel InsuranceCompany
        {
            get
            {
                return Entity == null ? null : Entity.InsuranceCompany;
            }

            set
            {
                if (Entity != null)
                {
                    OnInsuranceCompanyChanging(ref value);

                    if (!Equals(Entity.InsuranceCompany, value))
                    {
                        // Read once in GetGeneralDetails to seed the club lookup. Choosing another
                        // club changes VesPiclub only, and this object keeps the company loaded
                        // with the record.
                        Entity.InsuranceCompany = value;
                        this.AddConditionalIsDirty();
                        OnInsuranceCompanyChanged();
                    }

                    RaisePropertyChanged(() => this.InsuranceCompany);
                }
            }
        }

        public CompanyModel ClassSocietyCompany
        {
            get
            {
                return Entity == null ? null : Entity.ClassSocietyCompany;
            }

            set
            {
                if (Entity != null)
                {
                    OnClassSocietyCompanyChanging(ref value);

                    if (!Equals(Entity.ClassSocietyCompany, value))
                    {
                        // Read once in GetGeneralDetails. Its presence alone is enough to
                        // preselect the primary class society lookup, with no class-id condition.
                        Entity.ClassSocietyCompany = value;
                        this.AddConditionalIsDirty();
                        OnClassSocietyCompanyChanged();
                    }

                    RaisePropertyChanged(() => this.ClassSocietyCompany);
                }
            }
        }

        public CompanyModel YardBuiltCompany
        {
            get
            {
                return Entity == null ? null : Entity.YardBuiltCompany;
            }

            set
            {
                if (Entity != null)
                {
                    OnYardBuiltCompanyChanging(ref value);

                    if (!Equals(Entity.YardBuiltCompany, value))
                    {
                        // Read once in GetGeneralDetails to seed the yard lookup. Picking another
                        // yard changes VesYardBuiltId only.
                        Entity.YardBuiltCompany = value;
                        this.AddConditionalIsDirty();
                        OnYardBuiltCompanyChanged();
                    }

                    RaisePropertyChanged(() => this.YardBuiltCompany);
                }
            }
        }

        public VesCountryDetails Country
        {
            get
            {
                return Entity == null ? null : Entity.Country;
            }

            set
            {
                if (Entity != null)
                {
                    OnCountryChanging(ref value);

                    if (!Equals(Entity.Country, value))
                    {
                        // GetGeneralDetails reads CntIsonum3 from it to fetch the flag. Nothing in
                        // this class ties it to VesFlag.
                        Entity.Country = value;
                        this.AddConditionalIsDirty();
                        OnCountryChanged();
                    }

                    RaisePropertyChanged(() => this.Country);
                }
            }
        }

        public VesselTypeDimensionGroupDetails VesselTypeDimensionGroup
        {
            get
            {
                return Entity == null ? null : Entity.VesselTypeDimensionGroup;
            }

            set
            {
                if (Entity != null)
                {
                    OnVesselTypeDimensionGroupChanging(ref value);

                    if (!Equals(Entity.VesselTypeDimensionGroup, value))
                    {
                        Entity.VesselTypeDimensionGroup = value;
                        this.AddConditionalIsDirty();
                        OnVesselTypeDimensionGroupChanged();
                    }

                    RaisePropertyChanged(() => this.VesselTypeDimensionGroup);
                }
            }
        }

        #endregion Entity Properties

        /// <summary>
        /// ExecuteSave and the success messages read this to pick the general endpoint. It is
        /// checked before IsDimensionCapacitiesTab, so the general tab wins if both flags are set.
        /// </summary>
        public bool IsGeneralTab
        {
            get
            {
                return _isGeneralTab;
            }
            set
            {
                this.Set(() => IsGeneralTab, ref _isGeneralTab, value);
            }
        }

        /// <summary>
        /// Selects the dimension save, which floors the values into the older integer columns
        /// before sending.
        /// </summary>
        public bool IsDimensionCapacitiesTab
        {
            get
            {
                return _isDimensionCapacitiesTab;
            }
            set
            {
                this.Set(() => IsDimensionCapacitiesTab, ref _isDimensionCapacitiesTab, value);
            }
        }

        /// <summary>
        /// Wraps an existing vessel. The false argument, which differs from the constructor below,
        /// is passed for records that already exist.
        /// </summary>
        public VesselDetailViewModel(VesselDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs only the shared initialisation. OnCreated is called only by the constructor
            // that starts from a new VesselDetail.
            OnInitialised();
        }

        /// <summary>
        /// Shorthand for a new vessel with isStartMarkingDirty set to true.
        /// </summary>
        public VesselDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Starts from an empty VesselDetail and runs the creation hook before the shared
        /// initialisation.
        /// </summary>
        public VesselDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselDetail(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs first, so anything it sets on the new entity is already in place when
            // OnInitialised runs.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Shorthand for an existing vessel with isStartMarkingDirty set to true.
        /// </summary>
        public VesselDetailViewModel(VesselDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes nothing to the base and calls neither OnCreated nor OnInitialised, unlike every
        /// other constructor here.
        /// </summary>
        public VesselDetailViewModel()
        {
        }

        #region Custom Validation Methods

        /// <summary>
        /// Called from the VesLoa setter only after a real change, never on load. A stored figure
        /// with more places therefore stays as loaded until the user edits it.
        /// </summary>
        private void OnVesLoaChanged()
        {
            // Rounds VesLoa to two decimal places if it already has a value.
            if (Entity.VesLoa.HasValue)
            {
                // Writes to the entity field directly rather than through the property, so
                // rounding does not run the hook again or mark dirty a second time. The setter's
                // notification, which follows, shows the rounded value. For example, 123.456
                // becomes 123.46.
                Entity.VesLoa = (float)Math.Round((double)Entity.VesLoa, 2);
            }
        }

        private void OnVesLbpChanged()
        {
            // Rounds VesLbp to two decimal places if it already has a value.
            if (Entity.VesLbp.HasValue)
            {
                Entity.VesLbp = (float)Math.Round((double)Entity.VesLbp, 2);
            }
        }

        private void OnVesBreadthMouldedChanged()
        {
            // Rounds VesBreadthMoulded to two decimal places if it already has a value.
            if (Entity.VesBreadthMoulded.HasValue)
            {
                // Math.Round rounds an exact half to the even neighbour by default. An exactly
                // representable 7.125 therefore becomes 7.12, not 7.13, while 7.135 is not an
                // exact half once widened and rounds normally.
                Entity.VesBreadthMoulded = (float)Math.Round((double)Entity.VesBreadthMoulded, 2);
            }
        }

        private void OnVesBreadthExtremeChanged()
        {
            // Rounds VesBreadthExtreme to two decimal places if it already has a value.
            if (Entity.VesBreadthExtreme.HasValue)
            {
                Entity.VesBreadthExtreme = (float)Math.Round((double)Entity.VesBreadthExtreme, 2);
            }
        }

        private void OnVesDepthExtremeChanged()
        {
            // Rounds VesDepthExtreme to two decimal places if it already has a value.
            if (Entity.VesDepthExtreme.HasValue)
            {
                Entity.VesDepthExtreme = (float)Math.Round((double)Entity.VesDepthExtreme, 2);
            }
        }

        private void OnVesFlagChanged()
        {
            // The flag code serves as the port search country. With no lookup yet,
            // GetGeneralDetails applies VesFlag when it creates one.
            if (this.PortLookupControl != null)
            {
                // A cleared flag passes null here, so the lookup gets a null country rather than
                // keeping the previous one.
                this.PortLookupControl.CountryId = VesFlag;
            }

        }

        private void OnVesDualClassChanged()
        {
            // Null is treated like false. Clearing the selected item runs its callback, which
            // nulls VesSecondClassSociety, so turning dual class off removes both the second
            // society and the second class id.
            if (this.VesDualClass == null || this.VesDualClass == false)
            {
                this.SecondaryClassSocietySelectedItem = null;
                // Written through the property, so the binding is notified and the
                // VesSecondClassId rule reads an empty value. That empty value is not an error
                // while dual class is off.
                this.VesSecondClassId = null;
            }
        }

        private void OnVesIntGrossTonChanged()
        {
            // Rounds VesIntGrossTon to two decimal places if it already has a value.
            if (Entity.VesIntGrossTon.HasValue)
            {
                // Tonnages keep two decimals. For example, 45123.456 becomes 45123.46, before the
                // range rule is checked.
                Entity.VesIntGrossTon = (float)Math.Round((double)Entity.VesIntGrossTon, 2);
            }
        }

        private void OnVesSuezGrossTonChanged()
        {
            // Rounds VesSuezGrossTon to two decimal places if it already has a value.
            if (Entity.VesSuezGrossTon.HasValue)
            {
                Entity.VesSuezGrossTon = (float)Math.Round((double)Entity.VesSuezGrossTon, 2);
            }
        }

        private void OnVesPanamaGrossTonChanged()
        {
            // Rounds VesPanamaGrossTon to two decimal places if it already has a value.
            if (Entity.VesPanamaGrossTon.HasValue)
            {
                Entity.VesPanamaGrossTon = (float)Math.Round((double)Entity.VesPanamaGrossTon, 2);
            }
        }

        private void OnVesIntNetTonChanged()
        {
            // Rounds VesIntNetTon to two decimal places if it already has a value.
            if (Entity.VesIntNetTon.HasValue)
            {
                Entity.VesIntNetTon = (float)Math.Round((double)Entity.VesIntNetTon, 2);
            }
        }

        private void OnVesSuezNetTonChanged()
        {
            // Rounds VesSuezNetTon to two decimal places if it already has a value.
            if (Entity.VesSuezNetTon.HasValue)
            {
                Entity.VesSuezNetTon = (float)Math.Round((double)Entity.VesSuezNetTon, 2);
            }
        }

        private void OnVesPanamaNetTonChanged()
        {
            // Rounds VesPanamaNetTon to two decimal places if it already has a value.
            if (Entity.VesPanamaNetTon.HasValue)
            {
                Entity.VesPanamaNetTon = (float)Math.Round((double)Entity.VesPanamaNetTon, 2);
            }
        }

        private void OnVesWintDraftChanged()
        {
            // Rounds VesWintDraft to three decimal places if it already has a value.
            if (Entity.VesWintDraft.HasValue)
            {
                // Drafts keep three decimals. For example, 8.12345 becomes 8.123.
                Entity.VesWintDraft = (float)Math.Round((float)Entity.VesWintDraft, 3);
            }
        }

        private void OnVesNewWintDwtChanged()
        {
            // Rounds VesNewWintDwt to two decimal places if it already has a value.
            if (Entity.VesNewWintDwt.HasValue)
            {
                // Decimal rounding to two places: 1234.567 becomes 1234.57.
                // SaveValuesToOldProperties later floors this value to 1234 for the integer
                // column.
                Entity.VesNewWintDwt = Math.Round((decimal)Entity.VesNewWintDwt, 2);
            }
        }

        private void OnVesNewWintDisplacementChanged()
        {
            // Rounds VesNewWintDisplacement to two decimal places if it already has a value.
            if (Entity.VesNewWintDisplacement.HasValue)
            {
                // Decimal rounding also takes halves to the even neighbour: 100.125 becomes
                // 100.12, while 100.135 becomes 100.14. The result is always exact in decimal.
                Entity.VesNewWintDisplacement = Math.Round((decimal)Entity.VesNewWintDisplacement, 2);
            }
        }

        private void OnVesSumDraftChanged()
        {
            // Rounds VesSumDraft to three decimal places if it already has a value.
            if (Entity.VesSumDraft.HasValue)
            {
                // With the default half-to-even rounding, an exact 2.0625 becomes 2.062, not
                // 2.063.
                Entity.VesSumDraft = (float)Math.Round((float)Entity.VesSumDraft, 3);
            }
        }

        private void OnVesNewSumDwtChanged()
        {
            // Rounds VesNewSumDwt to two decimal places if it already has a value.
            if (Entity.VesNewSumDwt.HasValue)
            {
                // For example, 55000.004 becomes 55000.00 and passes its range rule. An entry of
                // 0.004 becomes 0.00, which the zero exemption in the rule lets through.
                Entity.VesNewSumDwt = Math.Round((decimal)Entity.VesNewSumDwt, 2);
            }
        }

        private void OnVesNewSumDisplacementChanged()
        {
            // Rounds VesNewSumDisplacement to two decimal places if it already has a value.
            if (Entity.VesNewSumDisplacement.HasValue)
            {
                Entity.VesNewSumDisplacement = Math.Round((decimal)Entity.VesNewSumDisplacement, 2);
            }
        }

        private void OnVesTropDraftChanged()
        {
            // Rounds VesTropDraft to three decimal places if it already has a value.
            if (Entity.VesTropDraft.HasValue)
            {
                Entity.VesTropDraft = (float)Math.Round((float)Entity.VesTropDraft, 3);
            }
        }

        private void OnVesNewTropDwtChanged()
        {
            // Rounds VesNewTropDwt to two decimal places if it already has a value.
            if (Entity.VesNewTropDwt.HasValue)
            {
                Entity.VesNewTropDwt = Math.Round((decimal)Entity.VesNewTropDwt, 2);
            }
        }

        private void OnVesNewTropDisplacementChanged()
        {
            // Rounds VesNewTropDisplacement to two decimal places if it already has a value.
            if (Entity.VesNewTropDisplacement.HasValue)
            {
                Entity.VesNewTropDisplacement = Math.Round((decimal)Entity.VesNewTropDisplacement, 2);
            }
        }

        private void OnVesNewLightweightChanged()
        {
            // Rounds VesNewLightweight to two decimal places if it already has a value.
            if (Entity.VesNewLightweight.HasValue)
            {
                // Lightship weight keeps two places here. At dimension save it is floored into
                // VesLightweight, so 9876.54 is stored there as 9876.
                Entity.VesNewLightweight = Math.Round((decimal)Entity.VesNewLightweight, 2);
            }
        }

        private void OnVesNewLightDisplacementChanged()
        {
            // Rounds VesNewLightDisplacement to two decimal places if it already has a value.
            if (Entity.VesNewLightDisplacement.HasValue)
            {
                Entity.VesNewLightDisplacement = Math.Round((decimal)Entity.VesNewLightDisplacement, 2);
            }
        }

        private void OnVesNormalDraftChanged()
        {
            // Rounds VesNormalDraft to three decimal places if it already has a value.
            if (Entity.VesNormalDraft.HasValue)
            {
                // For example, 0.0004 rounds to 0. The normal draft rule then rejects it, because
                // drafts have no zero exemption and 0 is below 0.001.
                Entity.VesNormalDraft = (float)Math.Round((float)Entity.VesNormalDraft, 3);
            }
        }

        private void OnVesNewNormalDwtChanged()
        {
            // Rounds VesNewNormalDwt to two decimal places if it already has a value.
            if (Entity.VesNewNormalDwt.HasValue)
            {
                Entity.VesNewNormalDwt = Math.Round((decimal)Entity.VesNewNormalDwt, 2);
            }
        }

        private void OnVesNewNormalDisplacementChanged()
        {
            // Rounds VesNewNormalDisplacement to two decimal places if it already has a value.
            if (Entity.VesNewNormalDisplacement.HasValue)
            {
                Entity.VesNewNormalDisplacement = Math.Round((decimal)Entity.VesNewNormalDisplacement, 2);
            }
        }

        /// <summary>
        /// For example, with the status at the Out key and both permissions granted, the wrapper's
        /// flag and CanSelectLeavingManagementReason become true. Switching to any other status
        /// makes both false and clears LmrId. This runs only when VssId changes through the
        /// property.
        /// </summary>
        private void OnVssIdChanged()
        {
            // clears the leaving reason if vessel status is not Out status
            if (this.VesselExtraInfoEntityWrapper != null)
            {
                // Leaving-management mode is on only while the status equals the Out key.
                this.VesselExtraInfoEntityWrapper.IsVesselLeavingManagement = !string.IsNullOrWhiteSpace(VssId) && VssId == EnumsHelper.GetKeyValue(VesselStatusId.Out);
                // Choosing a leaving reason also needs both Vessel security keys to grant
                // permission. Losing either one disables the choice, even when the status is Out.
                this.CanSelectLeavingManagementReason = this.VesselExtraInfoEntityWrapper.IsVesselLeavingManagement &&
                                                   this.VMService.ModuleService.GetSecurityKey("Vessel", "D0FB61DD-0073-4DC0-AF84-A83EEF72DA3E").Permission
                                                   && this.VMService.ModuleService.GetSecurityKey("Vessel", "C932D1DA-1952-4ADF-B10E-CB8FDBB9FC64").Permission;
                // Any status other than Out drops the stored leaving reason, so it cannot be saved
                // against an active vessel. This also covers a blank status.
                if (VssId != EnumsHelper.GetKeyValue(VesselStatusId.Out))
                {
                    // All of this is skipped while the extra-info wrapper is null. A status change
                    // made before InitialiseVesselExtaInfoDetails runs leaves the leaving flags
                    // and reason untouched.
                    this.VesselExtraInfoEntityWrapper.LmrId = null;
                }
            }
        }


        private void OnVesConversionChanged()
        {
            // A conversion flag of 0 wipes the conversion date and notes. Writing the notes
            // through the property also clears VesConversionDet in extra info and marks the screen
            // dirty.
            if (VesConversion == 0)
            {
                // Any value other than 0, including null, keeps the date and notes. Only a value
                // of 1 makes them required, in GenerateGeneralTabValidations.
                VesConversionDate = null;
                // If the notes are already null, the ConversionNotes setter sees no change and
                // creates no extra-info record. Only notes that hold text are cleared and written
                // into extra info.
                ConversionNotes = null;
            }
        }

        /// <summary>
        /// Wraps the existing extra info, or starts a new one. A new one is attached to the entity
        /// only when saving.
        /// </summary>
        public void InitialiseVesselExtaInfoDetails()
        {
            // The entity is checked at call time. If the notes setter has already created a
            // record, this wraps that record instead of starting a new one.
            if (base.Entity.VesselExtraInfo != null)
            {
                VesselExtraInfoEntityWrapper = new VesselExtraInfoDetailsViewModel(base.Entity.VesselExtraInfo, base.NavigationContext);
            } else {
                VesselExtraInfoEntityWrapper = new VesselExtraInfoDetailsViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// Same for characteristics: a new wrapper's entity is attached when the dimensions tab is
        /// saved.
        /// </summary>
        public void InitialiseVesselCharacteristicsDetails()
        {
            if (base.Entity.VesselCharacteristic != null)
            {
                VesselCharacteristicsEntityWrapper = new VesselCharacteristicDetailsViewModel(base.Entity.VesselCharacteristic, base.NavigationContext, false);
            } else {
                VesselCharacteristicsEntityWrapper = new VesselCharacteristicDetailsViewModel(NavigationContext, false);
            }
        }

        /// <summary>
        /// A changed IMO number is checked against the other vessels.
        /// </summary>
        private void OnVesImonumberChanged()
        {
            // The returned task goes into a local and is not awaited. The setter returns at once,
            // and any duplicate alert comes later.
            var task = CheckDuplicateImoNumberAsync();
        }

        /// <summary>
        /// The busy mark lasts for the server call and is removed in finally. That also happens
        /// when a newer IMO change cancels this check partway through.
        /// </summary>
        private async Task CheckDuplicateImoNumberAsync()
        {
            this.AddIsBusy();

            // Cancels any duplicate-IMO check still in flight before starting a new one. Without
            // this, a slow earlier response could raise an alert for an IMO number that has since
            // changed.
            this.ReleaseCurrentCancelationToken();
            // This token belongs to the current check. The next IMO change releases it before
            // creating its own.
            var token = this.CreateCurrentCancelationToken();
            VesselImoDetail result = null;

            try
            {
                // Sends the current vessel id along with the number, so the vessel's own record is
                // not counted as a duplicate.
                result = await VMService.DataService.VesselServiceCoreAPI.CheckVesselImoExists(new CheckVesselImoExistsRequest
                {
                    VesselId = this.VesId,
                    VesselImoNumber = this.VesImonumber
                }, token);
            }
            catch (OperationCanceledException)
            {
                // Ignore cancelation exceptions
            }
            finally
            {
                // Each check removes the one busy mark it added, whether the call finished, was
                // cancelled or threw.
                this.RemoveIsBusy();
            }

            // A cancelled or empty result leaves result null, so no alert appears. If two other
            // vessels already hold the number, the alert reads "IMO number already exists for 2
            // vessel(s)." This is only a warning and does not block saving.
            if (result != null && result.IsImoExists == true && result.VesselSummaryDetails != null && result.VesselSummaryDetails.Any())
            {
                // The alert is raised in the continuation after the await. It can therefore appear
                // after the user has moved on to other fields.
                VMService.DialogService.Alert(string.Format("IMO number already exists for {0} vessel(s).", result.VesselSummaryDetails.Count()));
            }
        }

        /// <summary>
        /// Rules are keyed on the view model properties. Callers add them once, when the dimensions
        /// tab is set up.
        /// </summary>
        public void GenerateDimensionCapacityValidations()
        {
            // Loa validation.
            this.AddPropertyValidation(() => VesLoa, () =>
                        (VesLoa != null && VesLoa != 0 && (VesLoa < 0.01f || VesLoa > 999999.00f)) ? string.Format("{0} should be between {1} and {2}.", "LOA", "0.01", "999999.00") : string.Empty);

            // LBP validation.
            this.AddPropertyValidation(() => VesLbp, () =>
                        (VesLbp != null && VesLbp != 0 && (VesLbp < 0.01f || VesLbp > 999999.00f)) ? string.Format("{0} should be between {1} and {2}.", "LBP", "0.01", "999999.00") : string.Empty);

            // Breadth moulded validation.
            this.AddPropertyValidation(() => VesBreadthMoulded, () =>
                        (VesBreadthMoulded != null && VesBreadthMoulded != 0 && (VesBreadthMoulded < 0.01f || VesBreadthMoulded > 999999.00f)) ? string.Format("{0} should be between {1} and {2}.", "Breadth moulded", "0.01", "999999.00") : string.Empty);

            // Breadth extreme validation.
            this.AddPropertyValidation(() => VesBreadthExtreme, () =>
                        (VesBreadthExtreme != null && VesBreadthExtreme != 0 && (VesBreadthExtreme < 0.01f || VesBreadthExtreme > 999999.00f)) ? string.Format("{0} should be between {1} and {2}.", "Breadth extreme", "0.01", "999999.00") : string.Empty);

            // Depth extreme validation.
            this.AddPropertyValidation(() => VesDepthExtreme, () =>
                        (VesDepthExtreme != null && VesDepthExtreme != 0 && (VesDepthExtreme < 0.01f || VesDepthExtreme > 999999.00f)) ? string.Format("{0} should be between {1} and {2}.", "Depth extreme", "0.01", "999999.00") : string.Empty);

            // International gross tonnage validation.
            this.AddPropertyValidation(() => VesIntGrossTon, () =>
                        VesIntGrossTon == null ? "International gross tonnage cannot be blank." : (VesIntGrossTon < 1.00f || VesIntGrossTon > 999999.00f) ? string.Format("{0} should be between {1} and {2}.", "International gross tonnage", "1.00", "999999.00") : string.Empty);

            // Suez gross tonnage validation.
            this.AddPropertyValidation(() => VesSuezGrossTon, () =>
                        (VesSuezGrossTon != null && VesSuezGrossTon != 0 && (VesSuezGrossTon < 0.01f || VesSuezGrossTon > 999999.00f)) ? string.Format("{0} should be between {1} and {2}.", "Suez gross tonnage", "0.01", "999999.00") : string.Empty);

            // Panama gross tonnage validation.
            this.AddPropertyValidation(() => VesPanamaGrossTon, () =>
                        (VesPanamaGrossTon != null && VesPanamaGrossTon != 0 && (VesPanamaGrossTon < 0.01f || VesPanamaGrossTon > 999999.00f)) ? string.Format("{0} should be between {1} and {2}.", "Panama gross tonnage", "0.01", "999999.00") : string.Empty);

            // International net tonnage validation.
            this.AddPropertyValidation(() => VesIntNetTon, () =>
                        VesIntNetTon == null ? "International net tonnage cannot be blank." : (VesIntNetTon < 1.00f || VesIntNetTon > 999999.00f) ? string.Format("{0} should be between {1} and {2}.", "International net tonnage", "1.00", "999999.00") : string.Empty);

            // Suez net tonnage validation.
            this.AddPropertyValidation(() => VesSuezNetTon, () =>
                        (VesSuezNetTon != null && VesSuezNetTon != 0 && (VesSuezNetTon < 0.01f || VesSuezNetTon > 999999.00f)) ? string.Format("{0} should be between {1} and {2}.", "Suez net tonnage", "0.01", "999999.00") : string.Empty);

            // Panama net tonnage validation.
            this.AddPropertyValidation(() => VesPanamaNetTon, () =>
                        (VesPanamaNetTon != null && VesPanamaNetTon != 0 && (VesPanamaNetTon < 0.01f || VesPanamaNetTon > 999999.00f)) ? string.Format("{0} should be between {1} and {2}.", "Panama net tonnage", "0.01", "999999.00") : string.Empty);

            // Winter draft validation.
            this.AddPropertyValidation(() => VesWintDraft, () =>
                        (VesWintDraft != null && (VesWintDraft < 0.001 || VesWintDraft > 99)) ? string.Format("{0} should be between {1} and {2}.", "Winter draft", "0.001", "99.000") : string.Empty);

            // New winter deadweight validation.
            this.AddPropertyValidation(() => VesNewWintDwt, () =>
                        VesNewWintDwt != null && VesNewWintDwt != 0 && (VesNewWintDwt < 0.01m || VesNewWintDwt > 999999) ? string.Format("{0} should be between {1} and {2}.", "Winter deadweight", "0.01", "999999.00") : string.Empty);

            // New winter displacement validation.
            this.AddPropertyValidation(() => VesNewWintDisplacement, () =>
                        VesNewWintDisplacement != null && VesNewWintDisplacement != 0 && (VesNewWintDisplacement < 0.01m || VesNewWintDisplacement > 999999) ? string.Format("{0} should be between {1} and {2}.", "Winter displacement", "0.01", "999999.00") : string.Empty);

            // Summer draft validation.
            this.AddPropertyValidation(() => VesSumDraft, () =>
                        (VesSumDraft != null && (VesSumDraft < 0.001 || VesSumDraft > 99)) ? string.Format("{0} should be between {1} and {2}.", "Summer draft", "0.001", "99.000") : string.Empty);

            // New summer deadweight validation.
            this.AddPropertyValidation(() => VesNewSumDwt, () =>
                        VesNewSumDwt != null && VesNewSumDwt != 0 && (VesNewSumDwt < 0.01m || VesNewSumDwt > 999999) ? string.Format("{0} should be between {1} and {2}.", "Summer deadweight", "0.01", "999999.00") : string.Empty);

            // New summer displacement validation.
            this.AddPropertyValidation(() => VesNewSumDisplacement, () =>
                        VesNewSumDisplacement != null && VesNewSumDisplacement != 0 && (VesNewSumDisplacement < 0.01m || VesNewSumDisplacement > 999999) ? string.Format("{0} should be between {1} and {2}.", "Summer displacement", "0.01", "999999.00") : string.Empty);

            // Trop draft validation.
            this.AddPropertyValidation(() => VesTropDraft, () =>
                        (VesTropDraft != null && (VesTropDraft < 0.001 || VesTropDraft > 99)) ? string.Format("{0} should be between {1} and {2}.", "Tropical draft", "0.001", "99.000") : string.Empty);

            // New tropical deadweight validation.
            this.AddPropertyValidation(() => VesNewTropDwt, () =>
                        VesNewTropDwt != null && VesNewTropDwt != 0 && (VesNewTropDwt < 0.01m || VesNewTropDwt > 999999) ? string.Format("{0} should be between {1} and {2}.", "Tropical deadweight", "0.01", "999999.00") : string.Empty);

            // New tropical displacement validation.
            this.AddPropertyValidation(() => VesNewTropDisplacement, () =>
                        VesNewTropDisplacement != null && VesNewTropDisplacement != 0 && (VesNewTropDisplacement < 0.01m || VesNewTropDisplacement > 999999) ? string.Format("{0} should be between {1} and {2}.", "Tropical displacement", "0.01", "999999.00") : string.Empty);

            // New lightship deadweight validation.
            this.AddPropertyValidation(() => VesNewLightweight, () =>
                        VesNewLightweight != null && VesNewLightweight != 0 && (VesNewLightweight < 0.01m || VesNewLightweight > 999999) ? string.Format("{0} should be between {1} and {2}.", "Lightship deadweight", "0.01", "999999.00") : string.Empty);

            // New lightship displacement validation.
            this.AddPropertyValidation(() => VesNewLightDisplacement, () =>
                        VesNewLightDisplacement != null && VesNewLightDisplacement != 0 && (VesNewLightDisplacement < 0.01m || VesNewLightDisplacement > 999999) ? string.Format("{0} should be between {1} and {2}.", "Lightship displacement", "0.01", "999999.00") : string.Empty);

            // Normal draft validation.
            this.AddPropertyValidation(() => VesNormalDraft, () =>
                        (VesNormalDraft != null && (VesNormalDraft < 0.001 || VesNormalDraft > 99)) ? string.Format("{0} should be between {1} and {2}.", "Normal ballast condition draft", "0.001", "99.000") : string.Empty);

            // New normal deadweight validation.
            this.AddPropertyValidation(() => VesNewNormalDwt, () =>
                        VesNewNormalDwt != null && VesNewNormalDwt != 0 && (VesNewNormalDwt < 0.01m || VesNewNormalDwt > 999999) ? string.Format("{0} should be between {1} and {2}.", "Normal ballast condition deadweight", "0.01", "999999.00") : string.Empty);

            // New normal displacement validation.
            this.AddPropertyValidation(() => VesNewNormalDisplacement, () =>
                        VesNewNormalDisplacement != null && VesNewNormalDisplacement != 0 && (VesNewNormalDisplacement < 0.01m || VesNewNormalDisplacement > 999999) ? string.Format("{0} should be between {1} and {2}.", "Normal ballast condition displacement", "0.01", "999999.00") : string.Empty);
        }

        /// <summary>
        /// Await this before relying on the lookups or the general rules. The rules are added only
        /// after every lookup exists and the flag has been fetched.
        /// </summary>
        public async Task InitialiseGeneralDetails()
        {
            // Loads the details and builds the lookups first, so the validation rules added next
            // read fully loaded values.
            await GetGeneralDetails();
            GenerateGeneralTabValidations();
        }

        private async Task GetGeneralDetails()
        {
            // Resolved from the global service locator on each load rather than passed in.
            EvraTo.Framework.Common.Services.IFlagService flagService = CommonServiceLocator.ServiceLocator.Current.GetInstance<EvraTo.Framework.Common.Services.IFlagService>();

            // A null list leaves _accCompany as it was. An empty list sets it to null, because
            // FirstOrDefault returns null for an empty sequence.
            if (this.Entity.Vessaccomps != null)
            {
                // The backing fields are set directly, so loading the vessel does not run the
                // notes setter. That keeps a freshly opened record from being marked dirty or from
                // creating an empty extra-info record.
                _accCompany = Entity.Vessaccomps.FirstOrDefault();
            }

            // Goes through the ExtraInfo property, so the binding is notified.
            // Entity.VesselExtraInfo itself is not changed here.
            this.ExtraInfo = this.Entity.VesselExtraInfo;

            if (this.ExtraInfo != null)
            {
                // The notes are read from extra info when it exists and otherwise stay as they
                // were.
                _conversionNotes = this.ExtraInfo.VesConversionDet;
            }

            // Cleans up the lookups from any earlier load before they are replaced below, so
            // reloading does not leave the old lookup view models active.
            Reset();

            // Stays null for a vessel without a registered port, and the port lookup then starts
            // with no selection.
            PortLookupWrapper port = null;
            // The port lookup starts on the registered port, when there is one, and is limited to
            // the flag country.
            if (this.Port != null) port = new PortLookupWrapper(new PortDetail
            {
                PortIdentifier = this.Port.PrtId,
                PortName = this.Port.PrtName,
                CountryCode = this.Port.CntId
            });

            // Passing VesFlag as the country limits port search to the flag state.
            // OnVesFlagChanged keeps this limit in step when the flag changes later.
            PortLookupControl = new PortLookupControlViewModel(base.NavigationContext, port, null,
                                                               PortLookupControlOnSelectedItemChanged, VesFlag);

            // Seeds the club lookup from the loaded insurance company. This method does not write
            // VesPiclub; that id changes only when the lookup reports a choice.
            CompanySearchResponse piClubResponse = null;
            if (InsuranceCompany != null)
                piClubResponse = new CompanySearchResponse
                {
                    CompanyId = InsuranceCompany.CmpId,
                    CompanyName = InsuranceCompany.CmpName,
                    Address = InsuranceCompany.CmpAddr,
                    CountryId = InsuranceCompany.CntId,
                    Country = InsuranceCompany.Country != null ? InsuranceCompany.Country.CntDesc : null
                };

            CompanySearchResponse secondaryClassSelectedItem = null;

            // A secondary society is preselected only when both the company record and the second
            // class id are present. A company without a class id starts empty.
            if (this.CompanySecondClassSociety != null && !string.IsNullOrWhiteSpace(this.VesSecondClassId))
            {
                secondaryClassSelectedItem = new CompanySearchResponse
                {
                    CompanyId = this.CompanySecondClassSociety.CmpId,
                    CompanyName = this.CompanySecondClassSociety.CmpName,
                    Address = this.CompanySecondClassSociety.CmpAddr,
                    CountryId = this.CompanySecondClassSociety.CntId,
                    Country = this.CompanySecondClassSociety.Country != null ? this.CompanySecondClassSociety.Country.CntDesc : null,
                };
                // Setting the selected item runs its callback, which writes the company id back
                // into VesSecondClassSociety. The same holds for the primary item further down.
                this.SecondaryClassSocietySelectedItem = new BaseScrollItem<CompanySearchResponse>(secondaryClassSelectedItem);
            }

            // Both class society lookups search the same company type. Only the callback passed in
            // tells the secondary one apart from the primary.
            CompanyLookupParameters parametersSecondaryClassSociety = new CompanyLookupParameters
            {
                CompanyType = CompanyTypeEnum.ClassSociety,
                SelectedItem = secondaryClassSelectedItem,
                CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.ClassSociety },
            };

            // OnSecondaryClassSelectedItemChanged forwards a user choice to the same selected-item
            // property used for the preselection above, so both take one path to the entity.
            SecondaryClassSocietyLookup = new CompanyLookupControlViewModel(NavigationContext, parametersSecondaryClassSociety, OnSecondaryClassSelectedItemChanged, false);


            CompanyLookupParameters parametersPiClub = new CompanyLookupParameters
            {
                CompanyType = CompanyTypeEnum.PIClub,
                SelectedItem = piClubResponse,
                CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.PIClub }
            };
            PiClubLookup = new CompanyLookupControlViewModel(NavigationContext, parametersPiClub, PiClubLookupOnSelectedItemChanged, false);

            CompanySearchResponse classSocietySelectedItem = null;
            // The primary society is preselected whenever a company record exists, with no
            // class-id condition, unlike the secondary one.
            if (ClassSocietyCompany != null)
            {
                classSocietySelectedItem = new CompanySearchResponse
                {
                    CompanyId = ClassSocietyCompany.CmpId,
                    CompanyName = ClassSocietyCompany.CmpName,
                    Address = ClassSocietyCompany.CmpAddr,
                    CountryId = ClassSocietyCompany.CntId,
                    Country = ClassSocietyCompany.Country != null ? ClassSocietyCompany.Country.CntDesc : null
                };
                // If the loaded VesClassSociety already equals the company's CmpId, the callback
                // finds no change and nothing is marked. A different stored id is overwritten with
                // CmpId at this point.
                PrimaryClassSocietySelectedItem = new BaseScrollItem<CompanySearchResponse>(classSocietySelectedItem);
            }

            CompanyLookupParameters parametersClassSociety = new CompanyLookupParameters
            {
                CompanyType = CompanyTypeEnum.ClassSociety,
                SelectedItem = classSocietySelectedItem,
                CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.ClassSociety }
            };
            ClassSocietyLookup = new CompanyLookupControlViewModel(NavigationContext, parametersClassSociety, OnPrimaryClassSelectedItemChanged, false);

            CompanySearchResponse yardSelectedItem = null;
            // The yard has no selected-item property. YardLookup reports choices straight to
            // YardLookupOnSelectedItemChanged.
            if (YardBuiltCompany != null)
            {
                yardSelectedItem = new CompanySearchResponse
                {
                    CompanyId = YardBuiltCompany.CmpId,
                    CompanyName = YardBuiltCompany.CmpName,
                    Address = YardBuiltCompany.CmpAddr
                };
                yardSelectedItem = new CompanySearchResponse
                {
                    CompanyId = YardBuiltCompany.CmpId,
                    CompanyName = YardBuiltCompany.CmpName,
                    Address = YardBuiltCompany.CmpAddr,
                    CountryId = YardBuiltCompany.CntId,
                    Country = YardBuiltCompany.Country != null ? YardBuiltCompany.Country.CntDesc : null
                };
            }

            CompanyLookupParameters parametersYard = new CompanyLookupParameters
            {
                CompanyType = CompanyTypeEnum.Yard,
                SelectedItem = yardSelectedItem,
                CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.Yard }
            };
            YardLookup = new CompanyLookupControlViewModel(NavigationContext, parametersYard, YardLookupOnSelectedItemChanged, false);

            // The flag image is looked up by the country's three-digit ISO numeric code. Without a
            // country, Flag keeps its previous value.
            if (this.Country != null)
            {
                // Runs after every lookup has been created, so the rest of the wait is only for
                // the flag.
                Flag = await flagService.GetFlag(this.Country.CntIsonum3);
            }

            RemoveIsBusy();
        }

        /// <summary>
        /// Only cleans up the lookups; the references stay until GetGeneralDetails replaces them or
        /// Cleanup sets them to null.
        /// </summary>
        public void Reset()
        {
            // The null checks let Reset run on a first load, before any lookup has been created.
            if (PortLookupControl != null) PortLookupControl.Cleanup();
            if (PiClubLookup != null) PiClubLookup.Cleanup();
            if (ClassSocietyLookup != null) ClassSocietyLookup.Cleanup();
            if (SecondaryClassSocietyLookup != null) SecondaryClassSocietyLookup.Cleanup();
            if (YardLookup != null) YardLookup.Cleanup();
        }

        /// <summary>
        /// Writes through the VesPortRegId property. A real change is therefore marked and notified
        /// like a typed edit.
        /// </summary>
        private void PortLookupControlOnSelectedItemChanged(PortLookupWrapper selectedItem)
        {
            // Clearing the port, or an item without an entity, stores null rather than keeping the
            // old port id.
            VesPortRegId = (selectedItem == null || selectedItem.Entity == null)
                ? null
                : selectedItem.Entity.PortIdentifier;
        }

        /// <summary>
        /// Called from the SecondaryClassSocietySelectedItem setter, and only when Set reports a
        /// change.
        /// </summary>
        private void SecondaryClassSocietyLookupSelectedItemChanged()
        {
            // Only a non-empty company id counts as a selection. An item without an id clears the
            // stored society.
            if (this.SecondaryClassSocietySelectedItem != null && this.SecondaryClassSocietySelectedItem.Entity != null && !string.IsNullOrEmpty(this.SecondaryClassSocietySelectedItem.Entity.CompanyId))
            {
                // An id made only of spaces passes the IsNullOrEmpty test above and is stored.
                // IsSecondaryClassSocietyValid uses IsNullOrWhiteSpace, so it reports that same id
                // as not a valid selection.
                VesSecondClassSociety = this.SecondaryClassSocietySelectedItem.Entity.CompanyId;
            } else {
                VesSecondClassSociety = null;
            }
        }

        /// <summary>
        /// The class society lookups hand their choice to the selected-item properties, which keep
        /// the stored society ids in step.
        /// </summary>
        private void OnPrimaryClassSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            // This callback does not write VesClassSociety itself. Assigning the property runs its
            // setter, which does.
            PrimaryClassSocietySelectedItem = selectedItem;
        }

        private void OnSecondaryClassSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            SecondaryClassSocietySelectedItem = selectedItem;
        }

        /// <summary>
        /// No rule in this class checks the club. Clearing it is accepted, and a cleared or id-less
        /// item stores null.
        /// </summary>
        private void PiClubLookupOnSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null && !string.IsNullOrEmpty(selectedItem.Entity.CompanyId))
            {
                VesPiclub = selectedItem.Entity.CompanyId;
            }
            else
            {
                VesPiclub = null;
            }
        }

        private void ClassSocietyLookupOnSelectedItemChanged()
        {
            // Keeps VesClassSociety in step with the selection. IsSecondaryClassSocietyValid
            // compares against this value.
            if (this.PrimaryClassSocietySelectedItem != null && this.PrimaryClassSocietySelectedItem.Entity != null && !string.IsNullOrEmpty(this.PrimaryClassSocietySelectedItem.Entity.CompanyId))
            {
                VesClassSociety = this.PrimaryClassSocietySelectedItem.Entity.CompanyId;
            } else {
                VesClassSociety = null;
            }
        }

        /// <summary>
        /// Adds the general-tab rules. Each rule returns an empty string when valid and a message
        /// otherwise. Each is keyed on the property named in its first lambda, so the message shows
        /// beside that field.
        /// </summary>
        private void GenerateGeneralTabValidations()
        {
            // Rejects a name made only of digits, spaces and punctuation. "123" and "-- 1" fail,
            // while "M1" passes. Underscore counts as a word character, so "_1" passes.
            this.AddPropertyValidation(() => VesName, () => string.IsNullOrWhiteSpace(VesName) ? "Please enter the vessel name; this field cannot be left blank." : (!this.regexCharacters.IsMatch(VesName) ? "Vessel name has some invalid characters!" : string.Empty));
            // Whitespace counts as blank for the type, flag and status, so a value of spaces fails
            // just like null.
            this.AddPropertyValidation(() => VtyId, () => string.IsNullOrWhiteSpace(VtyId) ? "Vessel type cannot be blank." : string.Empty);
            // VesFlag also sets the port lookup's country through OnVesFlagChanged, so a blank
            // flag leaves the port search without a country.
            this.AddPropertyValidation(() => VesFlag, () => string.IsNullOrWhiteSpace(VesFlag) ? "Vessel flag cannot be blank." : string.Empty);
            // A blank status also drops the leaving reason in OnVssIdChanged, because blank does
            // not equal the Out key.
            this.AddPropertyValidation(() => VssId, () => string.IsNullOrWhiteSpace(VssId) ? "Vessel status cannot be blank." : string.Empty);
            // The first character may be any non-whitespace character. Every later character must
            // avoid whitespace and the listed punctuation. "AB-123" passes, "AB 123" and "AB.123"
            // fail, and ".123" passes because the first character is not restricted.
            this.AddPropertyValidation(() => VesImonumber, () => string.IsNullOrWhiteSpace(VesImonumber) ? "Vessel IMO cannot be blank." : (!this.regexImoNumber.IsMatch(VesImonumber) ? "Invalid IMO number." : string.Empty));
            // A blank primary class id is an error only when dual class is on. The
            // same-as-secondary check applies even when dual class is off, as long as both ids are
            // filled.
            this.AddPropertyValidation(() => VesClassId, () => this.VesDualClass == true && string.IsNullOrWhiteSpace(VesClassId) ? "Primary class id cannot be blank." : !string.IsNullOrWhiteSpace(VesSecondClassId) && !string.IsNullOrWhiteSpace(VesClassId) && VesSecondClassId == VesClassId ? "Primary and secondary class id cannot be same." : string.Empty);
            // The same-as-primary check here applies only when dual class is on.
            this.AddPropertyValidation(() => VesSecondClassId, () => this.VesDualClass == true && string.IsNullOrWhiteSpace(VesSecondClassId) ? "Secondary class id cannot be blank." : (!string.IsNullOrWhiteSpace(VesSecondClassId) && !string.IsNullOrWhiteSpace(VesClassId) && VesSecondClassId == VesClassId && this.VesDualClass == true) ? "Secondary and primary class id cannot be same" :  string.Empty);
            // The rule sits on the selected-item property, so the primary lookup shows the
            // message. The secondary side compares against the stored VesClassSociety id instead.
            this.AddPropertyValidation(() => this.PrimaryClassSocietySelectedItem, () => IsPrimaryClassSocietyValid());
            // For example, with dual class on, a secondary item with id "C2" and a VesClassSociety
            // of "C2" gives the same-society message here. Through VesSecondClassSociety, it gives
            // the same message on the primary item too.
            this.AddPropertyValidation(() => this.SecondaryClassSocietySelectedItem, () => IsSecondaryClassSocietyValid());
            // Null dates turn into an empty string through Convert.ToString, so a missing date
            // skips the comparison. Comparisons use .Date only, so the time of day is ignored. For
            // example, keel 5 May and built 5 May fails, because the keel must be strictly
            // earlier.
            this.AddPropertyValidation(() => VesKeelLaid, () => string.IsNullOrWhiteSpace(Convert.ToString(VesKeelLaid)) ? string.Empty :
                                       string.IsNullOrWhiteSpace(Convert.ToString(VesDateBuilt)) ? string.Empty :
                                       (((DateTime)VesKeelLaid).Date >= ((DateTime)VesDateBuilt).Date) ? "Keel laid date cannot be greater than or equal to built date." :
                                       string.Empty);
            // The ordering is keel laid < built < conversion, each on a strictly later day. The
            // keel check runs first; the conversion check is reached only when the keel check
            // passes or the keel date is missing.
            this.AddPropertyValidation(() => VesDateBuilt, () => string.IsNullOrWhiteSpace(Convert.ToString(VesDateBuilt)) ? string.Empty :
                                       string.IsNullOrWhiteSpace(Convert.ToString(VesKeelLaid)) ? string.Empty :
                                       (((DateTime)VesDateBuilt).Date <= ((DateTime)VesKeelLaid).Date) ? "Built date cannot be less than or equal to keel laid date." :
                                       string.IsNullOrWhiteSpace(Convert.ToString(VesConversionDate)) ? string.Empty :
                                       (((DateTime)VesDateBuilt).Date >= ((DateTime)VesConversionDate).Date) ? "Built date cannot be greater than or equal to conversion date." :
                                       string.Empty);
            // A conversion flag of 1 makes the date required. Otherwise a date is optional, but it
            // must fall strictly after the built date.
            this.AddPropertyValidation(() => VesConversionDate, () => (VesConversion == 1 && VesConversionDate == null) ? "Conversion date cannot be blank." :
                                       string.IsNullOrWhiteSpace(Convert.ToString(VesConversionDate)) ? string.Empty :
                                       string.IsNullOrWhiteSpace(Convert.ToString(VesDateBuilt)) ? string.Empty :
                                       (((DateTime)VesConversionDate).Date <= ((DateTime)VesDateBuilt).Date) ? "Conversion date cannot be less than or equal to built date." :
                                       string.Empty);
            // Notes are required only when the conversion flag is 1. Whitespace alone counts as
            // blank.
            this.AddPropertyValidation(() => ConversionNotes, () => (VesConversion == 1 && string.IsNullOrWhiteSpace(ConversionNotes)) ? "Conversion notes cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Returns an empty string when valid. Outside dual class, any selection is accepted,
        /// including none.
        /// </summary>
        private string IsPrimaryClassSocietyValid()
        {
            // For example, with dual class off, a primary of "C1" and a secondary of "C1" both
            // pass. Turning dual class on makes both rules report the duplicate. The comparison is
            // ordinal and case-sensitive, so "c1" and "C1" count as different.
            if (this.VesDualClass == true)
            {
                if (this.PrimaryClassSocietySelectedItem == null || this.PrimaryClassSocietySelectedItem.Entity == null || string.IsNullOrWhiteSpace(this.PrimaryClassSocietySelectedItem.Entity.CompanyId))
                {
                    return "Select valid primary class society.";
                }

                // Compares against the stored secondary id, which the secondary selection callback
                // keeps in step.
                if (this.PrimaryClassSocietySelectedItem.Entity.CompanyId.Equals(this.VesSecondClassSociety))
                {
                    return "Primary and secondary class society cannot be same";
                }
            }

            return string.Empty;
        }

        private string IsSecondaryClassSocietyValid()
        {
            // Null dual class counts as off. Both society rules pass for a vessel whose dual-class
            // value was never set.
            if (this.VesDualClass == true)
            {
                if (this.SecondaryClassSocietySelectedItem == null || this.SecondaryClassSocietySelectedItem.Entity == null || string.IsNullOrWhiteSpace(this.SecondaryClassSocietySelectedItem.Entity.CompanyId))
                {
                    return "Select valid secondary class society.";
                }

                // Mirror of the primary check, so the duplicate shows on both lookups at once.
                if (this.SecondaryClassSocietySelectedItem.Entity.CompanyId.Equals(this.VesClassSociety))
                {
                    return "Secondary and primary class society cannot be same";
                }
            }

            return string.Empty;
        }

        private void YardLookupOnSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            // Same rule for the yard: an item without a company id clears the stored yard.
            if (selectedItem != null && selectedItem.Entity != null && !string.IsNullOrEmpty(selectedItem.Entity.CompanyId))
            {
                VesYardBuiltId = selectedItem.Entity.CompanyId;
            }
            else
            {
                VesYardBuiltId = null;
            }
        }

        /// <summary>
        /// Writes the entity fields directly, so none of the integer setters, their hooks, dirty
        /// calls or notifications run. ExecuteSave calls it only on the dimension path.
        /// </summary>
        private void SaveValuesToOldProperties()
        {
            if (this.Entity != null)
            {
                // Copies each decimal capacity into its older integer column by rounding down, so
                // the two stay in step. For example, 12345.67 is stored as 12345. A value of 0.50
                // becomes 0, and null stays null. Validation caps these fields at 999999, which
                // keeps the int cast in range; a larger value would make the cast throw
                // OverflowException.
                this.Entity.VesWintDwt = Entity.VesNewWintDwt.HasValue
                                         ? (int)Math.Floor(Entity.VesNewWintDwt.Value)
                                         : null;
                // Math.Floor rounds toward negative infinity, so a negative figure such as -0.5
                // would become -1 rather than 0. The dimension rules report negatives as out of
                // range, since they fall below 0.01 and are not 0.
                this.Entity.VesSumDwt = Entity.VesNewSumDwt.HasValue
                                        ? (int)Math.Floor(Entity.VesNewSumDwt.Value)
                                        : null;
                this.Entity.VesTropDwt = Entity.VesNewTropDwt.HasValue
                                         ? (int)Math.Floor(Entity.VesNewTropDwt.Value)
                                         : null;
                this.Entity.VesLightweight = Entity.VesNewLightweight.HasValue
                                             ? (int)Math.Floor(Entity.VesNewLightweight.Value)
                                             : null;
                this.Entity.VesNormalDwt = Entity.VesNewNormalDwt.HasValue
                                           ? (int)Math.Floor(Entity.VesNewNormalDwt.Value)
                                           : null;
                // Displacements follow the deadweights. For example, 23456.99 is stored as 23456.
                this.Entity.VesWintDisplacement = Entity.VesNewWintDisplacement.HasValue
                    ? (int)Math.Floor(Entity.VesNewWintDisplacement.Value)
                    : null;
                this.Entity.VesSumDisplacement = Entity.VesNewSumDisplacement.HasValue
                                                 ? (int)Math.Floor(Entity.VesNewSumDisplacement.Value)
                                                 : null;
                this.Entity.VesTropDisplacement = Entity.VesNewTropDisplacement.HasValue
                                                  ? (int)Math.Floor(Entity.VesNewTropDisplacement.Value)
                                                  : null;
                this.Entity.VesLightDisplacement = Entity.VesNewLightDisplacement.HasValue
                                                   ? (int)Math.Floor(Entity.VesNewLightDisplacement.Value)
                                                   : null;
                this.Entity.VesNormalDisplacement = Entity.VesNewNormalDisplacement.HasValue
                                                    ? (int)Math.Floor(Entity.VesNewNormalDisplacement.Value)
                                                    : null;
                // The characteristic figures are floored the same way. The block is skipped when
                // there is no characteristic record, so those integer columns keep whatever they
                // held.
                if (Entity.VesselCharacteristic != null)
                {
                    // For example, a new service speed of 14.9 is stored as 14 in the older
                    // column, and a null new value clears it.
                    this.Entity.VesselCharacteristic.VcsServiceSpeed = Entity.VesselCharacteristic.VcsNewServiceSpeed.HasValue
                                                 ? (int)Math.Floor(Entity.VesselCharacteristic.VcsNewServiceSpeed.Value)
                                                 : null;
                    this.Entity.VesselCharacteristic.VcsMcr = Entity.VesselCharacteristic.VcsNewMcr.HasValue
                                                 ? (int)Math.Floor(Entity.VesselCharacteristic.VcsNewMcr.Value)
                                                 : null;
                    this.Entity.VesselCharacteristic.VcsMcrrevolution = Entity.VesselCharacteristic.VcsNewMcrrevolution.HasValue
                                                 ? (int)Math.Floor(Entity.VesselCharacteristic.VcsNewMcrrevolution.Value)
                                                 : null;
                    this.Entity.VesselCharacteristic.VcsNcr = Entity.VesselCharacteristic.VcsNewNcr.HasValue
                                                 ? (int)Math.Floor(Entity.VesselCharacteristic.VcsNewNcr.Value)
                                                 : null;
                    this.Entity.VesselCharacteristic.VcsNcrrevolution = Entity.VesselCharacteristic.VcsNewNcrrevolution.HasValue
                                                 ? (int)Math.Floor(Entity.VesselCharacteristic.VcsNewNcrrevolution.Value)
                                                 : null;
                    this.Entity.VesselCharacteristic.VcsElectricalLoad = Entity.VesselCharacteristic.VcsNewElectricalLoad.HasValue
                                                 ? (int)Math.Floor(Entity.VesselCharacteristic.VcsNewElectricalLoad.Value)
                                                 : null;
                    this.Entity.VesselCharacteristic.VcsDailyFuelConsump = Entity.VesselCharacteristic.VcsNewDailyFuelConsump.HasValue
                                                 ? (int)Math.Floor(Entity.VesselCharacteristic.VcsNewDailyFuelConsump.Value)
                                                 : null;
                }
            }
        }
        #region VlkBitValue

        /// <summary>
        /// Sets the value without the Changing/Changed hooks and without marking dirty. It still
        /// notifies the binding, which suits values pushed in from outside the form.
        /// </summary>
        public void UpdateVlkBitValue(bool? bitValue)
        {
            if (Entity != null)
            {
                this.Entity.VlkBitValue = bitValue;
                RaisePropertyChanged(() => this.VlkBitValue);
            }
        }

        #endregion VlkBitValue

        #endregion Custom Validation Methods

        /// <summary>
        /// For example, if the base rules fail, extra info passes and characteristics fail, the
        /// result is false. All three have still run and shown their messages.
        /// </summary>
        public override bool Validate()
        {
            // Uses the non-short-circuit & on purpose, so every wrapper's Validate still runs and
            // shows its errors even after an earlier one fails. A wrapper that is null counts as
            // valid.
            return base.Validate() & (this.VesselExtraInfoEntityWrapper == null || this.VesselExtraInfoEntityWrapper.Validate())
                & (this.VesselCharacteristicsEntityWrapper == null || this.VesselCharacteristicsEntityWrapper.Validate());
        }

        /// <summary>
        /// The extra-info attachment below runs before either branch. It therefore also happens
        /// when neither tab flag is set and nothing is sent.
        /// </summary>
        protected override async Task<UpdateResponse<VesselDetail>> ExecuteSave(VesselDetail entity, CancellationToken token)
        {
            // A vessel loaded without extra info gets a fresh wrapper entity. Attaching it here
            // makes the save carry extra-info edits, whichever tab is being saved.
            if (this.Entity.VesselExtraInfo == null && this.VesselExtraInfoEntityWrapper != null)
            {
                this.Entity.VesselExtraInfo = this.VesselExtraInfoEntityWrapper.Entity;
            }

            // Exactly one tab flag decides which endpoint is used. If neither flag is set, nothing
            // is sent and null is returned.
            if (IsGeneralTab)
            {
                // The response from the service is returned to the caller as it stands, with no
                // processing here.
                var request = new VesselRequest
                {
                    RefetchAfterSave = true,
                    VesselDetails = this.Entity
                };
                // The general save asks for the vessel to be fetched again after saving. The
                // dimension save does not ask for this.
                return await this.VMService.DataService.SSMarineAPI.SaveVessel(request, token);
            }
            else if (IsDimensionCapacitiesTab)
            {
                // Same idea as the extra info: a new characteristic record made by the wrapper is
                // attached before flooring, so its values are saved too.
                if (this.Entity.VesselCharacteristic == null)
                {
                    this.Entity.VesselCharacteristic = this.VesselCharacteristicsEntityWrapper.Entity;
                }

                // Must run before the request is built so that the integer columns sent with the
                // entity match the decimal values the user edited.
                this.SaveValuesToOldProperties();

                // Only the vessel entity goes into the dimension request. Its integer columns have
                // just been refreshed, and its characteristics may have just been attached.
                var request = new VesselDimensionRequest
                {
                    VesselDetails = this.Entity
                };
                return await this.VMService.DataService.SSMarineAPI.SaveVesselDimension(request, token);
            }

            // Reached only when neither tab flag is set.
            return null;
        }

        /// <summary>
        /// The wording depends on which tab was saved. An empty string is returned when neither tab
        /// flag is set, which matches ExecuteSave returning null.
        /// </summary>
        protected override string GetSuccessCreateMessage(VesselDetail entity)
        {
            // Both message methods check IsGeneralTab first, in the same order as ExecuteSave.
            // While the flags stay unchanged, the message names the same tab that was saved.
            if (IsGeneralTab)
            {
                return "General details saved successfully.";
            }
            else if (IsDimensionCapacitiesTab)
            {
                return "Dimensions & Capacities Details saved successfully.";
            }

            return string.Empty;
        }

        /// <summary>
        /// Only the general tab uses different wording for an update than for a create.
        /// </summary>
        protected override string GetSuccessSaveMessage(VesselDetail entity)
        {
            if (IsGeneralTab)
            {
                return "General details updated successfully.";
            }
            else if (IsDimensionCapacitiesTab)
            {
                return "Dimensions & Capacities Details saved successfully.";
            }
            return string.Empty;
        }

        /// <summary>
        /// Selections are cleared before the lookups are released and before base cleanup. Their
        /// callbacks therefore still find the entity when they write null ids.
        /// </summary>
        public override void Cleanup()
        {
            // Setting the selected items to null runs their callbacks, which clear VesClassSociety
            // and VesSecondClassSociety on the entity.
            if (PrimaryClassSocietySelectedItem != null)
            {
                // The item's own Cleanup runs before the property is set to null. The null
                // assignment then runs the selection callback.
                PrimaryClassSocietySelectedItem.Cleanup();
                PrimaryClassSocietySelectedItem = null;
            }

            if (SecondaryClassSocietySelectedItem != null)
            {
                SecondaryClassSocietySelectedItem.Cleanup();
                SecondaryClassSocietySelectedItem = null;
            }

            // Each lookup is cleaned up before its reference is dropped, so none of them stays
            // active once the screen is closed.
            if (PortLookupControl != null)
            {
                PortLookupControl.Cleanup();
                PortLookupControl = null;
            }

            if (PiClubLookup != null)
            {
                PiClubLookup.Cleanup();
                PiClubLookup = null;
            }

            if (ClassSocietyLookup != null)
            {
                ClassSocietyLookup.Cleanup();
                ClassSocietyLookup = null;
            }

            if (SecondaryClassSocietyLookup != null)
            {
                SecondaryClassSocietyLookup.Cleanup();
                SecondaryClassSocietyLookup = null;
            }

            if (YardLookup != null)
            {
                YardLookup.Cleanup();
                YardLookup = null;
            }

            if (ExtraInfo != null)
            {
                // Drops only the cached reference. Entity.VesselExtraInfo keeps its record.
                ExtraInfo = null;
            }

            // The child wrappers are cleaned up before base cleanup, while the entity they wrap is
            // still reachable.
            if (VesselExtraInfoEntityWrapper != null)
            {
                VesselExtraInfoEntityWrapper.Cleanup();
                VesselExtraInfoEntityWrapper = null;
            }

            if (VesselCharacteristicsEntityWrapper != null)
            {
                VesselCharacteristicsEntityWrapper.Cleanup();
                VesselCharacteristicsEntityWrapper = null;
            }

            base.Cleanup();
        }
        /// <summary>
        /// These hooks are called by the entity setters above. A Changing hook receives the
        /// incoming value by ref and may replace it before the equality check. A Changed hook runs
        /// after the field is written and the dirty call is made, and before the notification.
        /// </summary>
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnVesDateBuiltChanging(ref DateTime? value);
        partial void OnVesDateBuiltChanged();
        partial void OnCertificateNameChanging(ref string value);
        partial void OnCertificateNameChanged();
        partial void OnCertificateCodeChanging(ref string value);
        partial void OnCertificateCodeChanged();
        partial void OnVlkIdDescriptionChanging(ref string value);
        partial void OnVlkIdDescriptionChanged();
        /// <summary>
        /// UpdateVlkBitValue bypasses both of these hooks, since it writes the entity field
        /// directly.
        /// </summary>
        partial void OnVlkBitValueChanging(ref bool? value);
        partial void OnVlkBitValueChanged();
        partial void OnVseIdChanging(ref string value);
        partial void OnVseIdChanged();
        /// <summary>
        /// Only the Changing side is declared here for the measurements and tonnages. Their Changed
        /// side is the private rounding method of the same name further up.
        /// </summary>
        partial void OnVesLoaChanging(ref float? value);
        partial void OnVesLbpChanging(ref float? value);
        partial void OnVesBreadthMouldedChanging(ref float? value);
        partial void OnVesBreadthExtremeChanging(ref float? value);
        partial void OnVesDepthExtremeChanging(ref float? value);
        /// <summary>
        /// The Changed side for the flag is the private method that moves the port lookup's
        /// country.
        /// </summary>
        partial void OnVesFlagChanging(ref string value);
        partial void OnVesConversionDateChanging(ref DateTime? value);
        partial void OnVesConversionDateChanged();
        /// <summary>
        /// The Changed side for dual class is the private method that clears the second-class
        /// fields.
        /// </summary>
        partial void OnVesDualClassChanging(ref bool? value);
        partial void OnVesSecondClassIdChanging(ref string value);
        partial void OnVesSecondClassIdChanged();
        partial void OnVesIntGrossTonChanging(ref float? value);
        partial void OnVesSuezGrossTonChanging(ref float? value);
        partial void OnVesPanamaGrossTonChanging(ref float? value);
        partial void OnVesIntNetTonChanging(ref float? value);
        partial void OnVesSuezNetTonChanging(ref float? value);
        partial void OnVesPanamaNetTonChanging(ref float? value);
        partial void OnVesWintDraftChanging(ref double? value);
        partial void OnVesNewWintDwtChanging(ref decimal? value);
        partial void OnVesNewWintDisplacementChanging(ref decimal? value);
        partial void OnVesSumDraftChanging(ref double? value);
        partial void OnVesNewSumDwtChanging(ref decimal? value);
        partial void OnVesNewSumDisplacementChanging(ref decimal? value);
        partial void OnVesTropDraftChanging(ref double? value);
        partial void OnVesNewTropDwtChanging(ref decimal? value);
        partial void OnVesNewTropDisplacementChanging(ref decimal? value);
        partial void OnVesNewLightweightChanging(ref decimal? value);
        partial void OnVesNewLightDisplacementChanging(ref decimal? value);
        partial void OnVesNormalDraftChanging(ref double? value);
        partial void OnVesNewNormalDwtChanging(ref decimal? value);
        partial void OnVesNewNormalDisplacementChanging(ref decimal? value);
        /// <summary>
        /// The Changed side for the status is the private method that recomputes the
        /// leaving-management state.
        /// </summary>
        partial void OnVssIdChanging(ref string value);
        partial void OnVesSecondClassSocietyChanging(ref string value);
        partial void OnVesSecondClassSocietyChanged();
        partial void OnVesPiclubChanging(ref string value);
        partial void OnVesPiclubChanged();
        partial void OnVesPortRegIdChanging(ref string value);
        partial void OnVesPortRegIdChanged();
        partial void OnVesClassSocietyChanging(ref string value);
        partial void OnVesClassSocietyChanged();
        partial void OnVesYardBuiltIdChanging(ref string value);
        partial void OnVesYardBuiltIdChanged();
        partial void OnVesNameChanging(ref string value);
        partial void OnVesNameChanged();
        /// <summary>
        /// The Changed side for the IMO number is the private method that starts the duplicate
        /// check.
        /// </summary>
        partial void OnVesImonumberChanging(ref string value);
        partial void OnVtyIdChanging(ref string value);
        partial void OnVtyIdChanged();
        partial void OnVesClassIdChanging(ref string value);
        partial void OnVesClassIdChanged();
        partial void OnVesKeelLaidChanging(ref DateTime? value);
        partial void OnVesKeelLaidChanged();
        /// <summary>
        /// These hooks run only when the integer columns are set through their properties, not when
        /// SaveValuesToOldProperties refreshes them.
        /// </summary>
        partial void OnVesWintDwtChanging(ref int? value);
        partial void OnVesWintDwtChanged();
        partial void OnVesSumDwtChanging(ref int? value);
        partial void OnVesSumDwtChanged();
        partial void OnVesTropDwtChanging(ref int? value);
        partial void OnVesTropDwtChanged();
        partial void OnVesLightweightChanging(ref int? value);
        partial void OnVesLightweightChanged();
        partial void OnVesNormalDwtChanging(ref int? value);
        partial void OnVesNormalDwtChanged();
        partial void OnVesWintDisplacementChanging(ref int? value);
        partial void OnVesWintDisplacementChanged();
        partial void OnVesSumDisplacementChanging(ref int? value);
        partial void OnVesSumDisplacementChanged();
        partial void OnVesTropDisplacementChanging(ref int? value);
        partial void OnVesTropDisplacementChanged();
        partial void OnVesLightDisplacementChanging(ref int? value);
        partial void OnVesLightDisplacementChanged();
        partial void OnVesNormalDisplacementChanging(ref int? value);
        partial void OnVesNormalDisplacementChanged();
        partial void OnVesselExtraInfoChanging(ref VesselExtraInfoDetails value);
        partial void OnVesselExtraInfoChanged();
        partial void OnVesselCharacteristicChanging(ref VesselCharacteristicDetails value);
        partial void OnVesselCharacteristicChanged();
        partial void OnMetIdChanging(ref string value);
        partial void OnMetIdChanged();
        partial void OnVesManEstdateStartChanging(ref DateTime? value);
        partial void OnVesManEstdateStartChanged();
        partial void OnVesClassChanging(ref string value);
        partial void OnVesClassChanged();
        /// <summary>
        /// The Changed side for the conversion flag is the private method that clears the
        /// conversion date and notes on 0.
        /// </summary>
        partial void OnVesConversionChanging(ref byte? value);
        partial void OnVesOfficialNoChanging(ref string value);
        partial void OnVesOfficialNoChanged();
        partial void OnVesCallSignChanging(ref string value);
        partial void OnVesCallSignChanged();
        partial void OnVesNewHullChanging(ref string value);
        partial void OnVesNewHullChanged();
        partial void OnVhtIdChanging(ref string value);
        partial void OnVhtIdChanged();
        partial void OnPortChanging(ref PortDetails value);
        partial void OnPortChanged();
        partial void OnCompanySecondClassSocietyChanging(ref CompanyModel value);
        partial void OnCompanySecondClassSocietyChanged();
        partial void OnInsuranceCompanyChanging(ref CompanyModel value);
        partial void OnInsuranceCompanyChanged();
        partial void OnClassSocietyCompanyChanging(ref CompanyModel value);
        partial void OnClassSocietyCompanyChanged();
        partial void OnYardBuiltCompanyChanging(ref CompanyModel value);
        partial void OnYardBuiltCompanyChanged();
        partial void OnCountryChanging(ref VesCountryDetails value);
        partial void OnCountryChanged();
        partial void OnVesselTypeDimensionGroupChanging(ref VesselTypeDimensionGroupDetails value);
        partial void OnVesselTypeDimensionGroupChanged();
    }
}
