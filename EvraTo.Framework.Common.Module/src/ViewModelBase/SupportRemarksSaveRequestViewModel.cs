/*
 * Wraps a SupportRemarksSaveRequest for an edit form, combining entity-backed fields with
 * selection and display values that live only in the view model. Entity-backed setters write
 * through to the request and call AddConditionalIsDirty only on a real change, while the
 * view-model-only setters just store and notify. Every constructor except the parameterless one
 * reaches OnInitialised after the base has wrapped the entity. This means the validation rules
 * chosen depend on the entity's state at construction, and the parameterless constructor registers
 * no rules at all.
 */
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SupportRemarksSaveRequestViewModel : BaseEntityWrapper<SupportRemarksSaveRequest>
    {
        /// <summary>
        /// The selected lookups and the values below are kept in the view model only. They are
        /// never copied into the entity, so changing them does not mark the request dirty.
        /// </summary>
        private Lookup _selectedCategoryType;
        private Lookup _selectedIssueType;
        private int? _supportCategoryId;
        private string _vesselName;
        private string _categoryName;
        private string _typeName;
        private string _connectivity;
        private string _shisureVersion;


        public int SupportIssueId
        {
            get { return Entity != null ? Entity.SupportIssueId : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupportIssueId, value))
                    {
                        Entity.SupportIssueId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupportIssueId);
                }
            }
        }
        public int SupportIssueTypeId
        {
            get { return Entity != null ? Entity.SupportIssueTypeId : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupportIssueTypeId, value))
                    {
                        Entity.SupportIssueTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupportIssueTypeId);
                }
            }
        }
        public int SiteId
        {
            get { return Entity != null ? Entity.SiteId : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SiteId, value))
                    {
                        Entity.SiteId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SiteId);
                }
            }
        }

        public string SupportRemarks
        {
            // Reads null when there is no entity, and the remarks validation treats that the same
            // as blank text.
            get { return Entity != null ? Entity.SupportRemarks : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupportRemarks, value))
                    {
                        Entity.SupportRemarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupportRemarks);
                }
            }
        }

        /// <summary>
        /// Registers the validation rules. Each rule returns a message when the value is invalid
        /// and an empty string when it is valid, and the lambdas read the current property values
        /// each time they are evaluated.
        /// </summary>
        private void OnInitialised()
        {
            // SupportIssueId is checked only once, here. A request whose id is 0 at construction
            // also gets the vessel and category rules. A request with a non-zero id, such as 12,
            // gets only the remarks and issue type rules. Later changes to the id do not add or
            // remove rules.
            if (SupportIssueId == 0)
            {
                base.AddPropertyValidation(() => SiteId, () => SiteId == 0 ? "Vessel name cannot be blank." : string.Empty);
                base.AddPropertyValidation(() => SelectedCategoryType, () => SelectedCategoryType == null ? "Support category type cannot be blank." : string.Empty);
            }
            // IsNullOrWhiteSpace rejects null, an empty string and text such as three spaces, so
            // the remarks must contain at least one visible character.
            base.AddPropertyValidation(() => SupportRemarks, () => string.IsNullOrWhiteSpace(SupportRemarks) ? "Support remarks cannot be blank." : string.Empty);
            // The issue type is required in every case, whatever the id.
            base.AddPropertyValidation(() => SelectedIssueType, () => SelectedIssueType == null ? "Support issue type cannot be blank." : string.Empty);

        }

        public Lookup SelectedCategoryType
        {
            get { return _selectedCategoryType; }
            // There is no comparison and no dirty call, so reselecting the same lookup still
            // raises PropertyChanged but leaves the request's dirty state alone.
            set
            {
                _selectedCategoryType = value;
                RaisePropertyChanged(() => SelectedCategoryType);
            }
        }

        public Lookup SelectedIssueType
        {
            get { return _selectedIssueType; }
            set
            {
                _selectedIssueType = value;
                RaisePropertyChanged(() => SelectedIssueType);
            }
        }

        public int? SupportCategoryId
        {
            get { return _supportCategoryId; }
            set
            {
                _supportCategoryId = value;
                RaisePropertyChanged(() => SupportCategoryId);
            }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                _vesselName = value;
                RaisePropertyChanged(() => VesselName);
            }
        }

        public string CategoryName
        {
            get { return _categoryName; }
            set
            {
                _categoryName = value;
                RaisePropertyChanged(() => CategoryName);
            }
        }

        public string TypeName
        {
            get { return _typeName; }
            set
            {
                _typeName = value;
                RaisePropertyChanged(() => TypeName);
            }
        }

        public string Connectivity
        {
            get { return _connectivity; }
            set
            {
                _connectivity = value;
                RaisePropertyChanged(() => Connectivity);
            }
        }

        public string ShisureVersion
        {
            get { return _shisureVersion; }
            set
            {
                _shisureVersion = value;
                RaisePropertyChanged(() => ShisureVersion);
            }
        }

        #region Constructors

        public SupportRemarksSaveRequestViewModel(SupportRemarksSaveRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public SupportRemarksSaveRequestViewModel(SupportRemarksSaveRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // This runs after the base constructor, so the SupportIssueId read inside it reflects
            // the supplied entity.
            OnInitialised();
        }

        public SupportRemarksSaveRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public SupportRemarksSaveRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SupportRemarksSaveRequest(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Leaves OnInitialised uncalled, so a view model built this way has no validation rules.
        /// </summary>
        public SupportRemarksSaveRequestViewModel()
        {
        }

        #endregion
    }
}
