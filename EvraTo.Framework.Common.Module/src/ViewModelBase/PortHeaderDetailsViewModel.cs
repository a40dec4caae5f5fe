/*
 * Wraps a PortHeaderDetails entity in a bindable view model and opens a guidance document detail
 * for the port on request. Each property reads from and writes to the wrapped Entity. A setter
 * changes the entity and calls AddConditionalIsDirty only when the new value differs. It then
 * raises PropertyChanged, but only when an Entity exists. Private helpers turn the coordinate and
 * name values into display strings. A lazily created command builds the guidance document view
 * model once, and Cleanup tears that child down and drops the command before handing over to the
 * base class.
 */
using GalaSoft.MvvmLight.Command;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using Framework.Common.Module.ViewModel.Documents;
    using Framework.Common.ModuleNavigation.Common;
    using EvraTo.Contracts.Custom.Maintainer;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.DataServices.Shared.Enumerations.Document;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Services;

    public partial class PortHeaderDetailsViewModel : BaseEntityWrapper<PortHeaderDetails>
    {
        /// <summary>
        /// Backing field for GuidanceDocumentDetail; stays null until the guidance command first
        /// runs, and is set back to null by Cleanup.
        /// </summary>
        private GuidanceDocumentDetailViewModel _guidanceDocumentDetail;

        #region Public Properties

        /// <summary>
        /// Every property below follows one pattern: the getter yields null when there is no
        /// Entity, and the setter ignores the value entirely (no write, no notification) in that
        /// case.
        /// </summary>
        public string PortIdentifier
        {
            get
            {
                return this.Entity != null ? this.Entity.PortIdentifier : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The static object.Equals treats two nulls as equal and tolerates null on
                    // either side, so clearing an already empty field is not counted as a change.
                    if (!Equals(this.Entity.PortIdentifier, value))
                    {
                        this.Entity.PortIdentifier = value;
                        // Reached only when the stored value really changed, so assigning the same
                        // text again leaves the dirty state alone.
                        this.AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, so bindings still refresh after a
                    // redundant assignment.
                    this.RaisePropertyChanged(() => this.PortIdentifier);
                }
            }
        }

        public string PortName
        {
            get
            {
                return this.Entity != null ? this.Entity.PortName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.PortName, value))
                    {
                        this.Entity.PortName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PortName);
                }
            }
        }

        public string CountryCode
        {
            get
            {
                return this.Entity != null ? this.Entity.CountryCode : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CountryCode, value))
                    {
                        this.Entity.CountryCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CountryCode);
                }
            }
        }

        public string CountryName
        {
            get
            {
                return this.Entity != null ? this.Entity.CountryName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CountryName, value))
                    {
                        this.Entity.CountryName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CountryName);
                }
            }
        }

        public string UNLocode
        {
            get
            {
                return this.Entity != null ? this.Entity.UNLocode : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.UNLocode, value))
                    {
                        this.Entity.UNLocode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.UNLocode);
                }
            }
        }

        public decimal? LatDegree
        {
            get
            {
                // The null-conditional yields null both when Entity is missing and when the stored
                // degree is null.
                return this.Entity?.LatDegree;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Decimal equality compares numeric value, not scale, so setting 45.0 over a
                    // stored 45.00 counts as no change and does not mark the record dirty.
                    if (!Equals(this.Entity.LatDegree, value))
                    {
                        this.Entity.LatDegree = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LatDegree);
                }
            }
        }

        public string LatIndicator
        {
            get
            {
                return this.Entity != null ? this.Entity.LatIndicator : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.LatIndicator, value))
                    {
                        this.Entity.LatIndicator = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LatIndicator);
                }
            }
        }

        public decimal? LatMin
        {
            get
            {
                return this.Entity?.LatMin;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.LatMin, value))
                    {
                        this.Entity.LatMin = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LatMin);
                }
            }
        }

        public decimal? LongDegree
        {
            get
            {
                return this.Entity?.LongDegree;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.LongDegree, value))
                    {
                        this.Entity.LongDegree = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LongDegree);
                }
            }
        }

        public string LongIndicator
        {
            get
            {
                return this.Entity != null ? this.Entity.LongIndicator : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.LongIndicator, value))
                    {
                        this.Entity.LongIndicator = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LongIndicator);
                }
            }
        }

        public decimal? LongMin
        {
            get
            {
                return this.Entity?.LongMin;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.LongMin, value))
                    {
                        this.Entity.LongMin = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LongMin);
                }
            }
        }

        public bool? Active
        {
            get
            {
                // A three-state value: null and false are different here, so switching from null
                // to false is a real change and triggers the dirty call.
                return this.Entity?.Active;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Active, value))
                    {
                        this.Entity.Active = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Active);
                }
            }
        }

        public bool? IsKeyHubPort
        {
            get
            {
                return this.Entity?.IsKeyHubPort;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsKeyHubPort, value))
                    {
                        this.Entity.IsKeyHubPort = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsKeyHubPort);
                }
            }
        }

        #endregion

        #region Relay Commands

        private RelayCommand _navigatePortAlertGuidelinesDialogCommand;
        /// <summary>
        /// Created on first access and then reused; Cleanup clears the backing field, so any access
        /// after Cleanup builds a new command.
        /// </summary>
        public RelayCommand NavigatePortAlertGuidlinesDialogCommand => _navigatePortAlertGuidelinesDialogCommand
            ?? (_navigatePortAlertGuidelinesDialogCommand = new RelayCommand(this.NavigatePortAlertGuidlinesDialog));

        #endregion

        #region Model to View Property Bindings
        /// <summary>
        /// Builds text such as "12°, 30.50' E" from LongDegree 12.00, LongMin 30.5 and
        /// LongIndicator "E". Degrees are formatted to two decimals and a ".00" ending is removed,
        /// so 12.50 stays "12.50°, ". The indicator is only appended inside the minutes branch, so
        /// with no minutes the result ends in "°, " and has no hemisphere letter. With no degrees
        /// it starts at the minutes, and with neither part it is an empty string.
        /// </summary>
        private string GetFullLongitude()
        {
            var value = string.Empty;
            if (LongDegree.HasValue)
            {
                // Stripping ".00" shortens whole-degree values only; a non-zero fraction such as
                // 7.25 keeps both decimals.
                value += LongDegree.Value.ToString("0.00").Replace(".00", string.Empty);
                value += "°, ";
            }

            if (LongMin.HasValue)
            {
                value += LongMin.Value.ToString("0.00");
                value += "' ";
                // A null indicator concatenates as nothing, leaving a trailing space after the
                // minute mark.
                value += LongIndicator;
            }

            return value;
        }

        /// <summary>
        /// Same formatting as GetFullLongitude, applied to LatDegree, LatMin and LatIndicator; for
        /// example 51.00, 55.2 and "N" give "51°, 55.20' N".
        /// </summary>
        private string GetFullLatitude()
        {
            var value = string.Empty;
            if (LatDegree.HasValue)
            {
                value += LatDegree.Value.ToString("0.00").Replace(".00", string.Empty);
                value += "°, ";
            }

            if (LatMin.HasValue)
            {
                value += LatMin.Value.ToString("0.00");
                value += "' ";
                value += LatIndicator;
            }

            return value;
        }

        /// <summary>
        /// Joins name and country code with ", " only when both are non-blank: "Hamburg" and "DE"
        /// give "Hamburg, DE". A name alone gives "Hamburg", a code alone gives "DE", and both
        /// blank give an empty string. Whitespace-only values count as blank, but non-blank values
        /// are used untrimmed.
        /// </summary>
        private string GetPortFullName()
        {
            var fullName = string.Empty;
            if (!string.IsNullOrWhiteSpace(PortName))
            {
                fullName = PortName;
                if (!string.IsNullOrWhiteSpace(CountryCode))
                {
                    fullName += ", ";
                }
            }
            if (!string.IsNullOrWhiteSpace(CountryCode))
            {
                fullName += CountryCode;
            }
            return fullName;
        }

        /// <summary>
        /// Creates the guidance document view model only if none exists; while one is held,
        /// repeated command runs do nothing. The instance is assigned through the property, so
        /// bound views receive a change notification. SourceId and DctId both take the key of the
        /// same GuidanceDocument enum value, and the last constructor argument is passed as null.
        /// </summary>
        private void NavigatePortAlertGuidlinesDialog()
        {
            if (GuidanceDocumentDetail == null)
            {
                this.GuidanceDocumentDetail = new GuidanceDocumentDetailViewModel(this.NavigationContext, new AttachmentParameters
                {
                    DocumentSubModule = SubModule.PortPlanning,
                    Category = DocumentCategory.GuidanceDocuments,
                    SourceId = EnumsHelper.GetKeyValue<DocumentCategoryType>(DocumentCategoryType.GuidanceDocument),
                    DctId = EnumsHelper.GetKeyValue<DocumentCategoryType>(DocumentCategoryType.GuidanceDocument),
                    EtxId = "GLAS00000129"
                }, null);
            }
        }

        /// <summary>
        /// Order matters here: the child view model is cleaned up before the reference is dropped.
        /// Clearing it through the property raises a change notification while this object is still
        /// intact. The command is released before base.Cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (GuidanceDocumentDetail != null)
            {
                GuidanceDocumentDetail.Cleanup();
                GuidanceDocumentDetail = null;
            }

            this._navigatePortAlertGuidelinesDialogCommand = null;

            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, including re-assigning the same
        /// instance or null.
        /// </summary>
        public GuidanceDocumentDetailViewModel GuidanceDocumentDetail
        {
            get { return _guidanceDocumentDetail; }
            set
            {
                _guidanceDocumentDetail = value;
                RaisePropertyChanged(() => GuidanceDocumentDetail);
            }
        }

        /// <summary>
        /// Convenience overload that wraps an existing entity with isStartMarkingDirty set to true.
        /// </summary>
        public PortHeaderDetailsViewModel(PortHeaderDetails entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the supplied entity and passes false as the third base argument, whereas the
        /// constructors that create a fresh entity pass true. The base class decides what those
        /// flags do.
        /// </summary>
        public PortHeaderDetailsViewModel(PortHeaderDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Convenience overload for a new record, with isStartMarkingDirty set to true.
        /// </summary>
        public PortHeaderDetailsViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Starts from a newly constructed, empty PortHeaderDetails, so Entity is never null for
        /// instances built this way.
        /// </summary>
        public PortHeaderDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PortHeaderDetails(), context, true, isStartMarkingDirty, true)
        {
        }
    }
}
