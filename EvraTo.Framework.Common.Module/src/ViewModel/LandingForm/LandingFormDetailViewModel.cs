/*
 * Wraps one LandingFormDetail contract for editing: each wrapped property reads through to the
 * entity and, on a real change, writes to it, marks the form dirty, runs a partial hook and raises
 * change notification. Every constructor ends in OnInitialised, which registers for port call
 * messages under this view model's ID, adds the Description rule, builds the attachment
 * collection, counts mapped landing items and, for a saved form, starts loading the port header.
 * Lazily created relay commands fetch and copy company details, open a port call dialog whose
 * callback or a messenger message lands in SetPortHeader, copy agent details and show mapped
 * items. Company fetches and the header load share the base class's busy state and current
 * cancellation token. Cleanup must run when the form closes, since it unregisters from the
 * messenger, detaches attachment handlers and tears down every child view model.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Marine.LandingForm;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PortPlanning;
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using LandingFormDetail = EvraTo.Contracts.Custom.LandingForm.LandingFormDetail;

namespace EvraTo.Framework.Common.Module.ViewModel.LandingForm
{
    public partial class LandingFormDetailViewModel :BaseEntityWrapper<LandingFormDetail>
    {
        #region Actions
        /// <summary>
        /// Plain public delegate fields rather than events, so any holder can assign, replace or
        /// invoke them. ExternalChanges is raised through RaiseExternalChanges, ReceivedDateChanged
        /// through RaiseReceivedDateChanged and NotInCompanyListChanged from
        /// OnNotInCompanyListChanged. Cleanup sets all three to null, so a subscriber has to attach
        /// again to a new view model.
        /// </summary>
        public Action ExternalChanges;
        public Action ReceivedDateChanged;
        public Action<bool> NotInCompanyListChanged;
        #endregion

        #region Holders

        /// <summary>
        /// Cached company view model for the landed-with agent company. Null means not fetched yet:
        /// GetLandedWithCompanyDetailsAsync calls the service only while it is null, and
        /// CopyLandedWithDetails copies straight from it once it is set.
        /// </summary>
        private CompanyEntityDetailsViewModel _landedWithCompanyDetails;
        /// <summary>
        /// Same caching rule for the forwarding agent company, read by
        /// GetForwardingCompanyDetailsAsync and CopyForwardingCompanyDetails.
        /// </summary>
        private CompanyEntityDetailsViewModel _forwardingCompanyDetails;
        /// <summary>
        /// Header for the linked port call. SetPortHeader builds it from a selected port call and
        /// GetPortHeaderDetails from the service result; both assign it through the PortHeader
        /// property so the view is notified.
        /// </summary>
        private PortPlanningHeaderDetailViewModel _portHeader;
        /// <summary>
        /// Document collection for this form, created in InitialiseAttachments and set back to null
        /// by Cleanup; UploadAttachments and IsAnyAttachmentDirty check this field for null before
        /// using it.
        /// </summary>
        private DocumentDetailCollectionViewModel _attachments;
        private string _responsiblePersonId;
        private string _parentId;
        /// <summary>
        /// A new, empty company created only while NotInCompanyList is true, for a forwarding
        /// company that is not taken from the company list; null otherwise.
        /// </summary>
        private CompanyMainViewModel _forwardingCompany;
        private bool _notInCompanyList;
        private bool _isReceiveForm;
        /// <summary>
        /// Snapshot of Entity.LandingItems.Count taken in OnInitialised. It backs
        /// MappedLandingItemsCount and decides whether the view-items command is enabled.
        /// </summary>
        private int _mappedLandingItemsCount;
        #endregion

        #region Commands hoders
        /// <summary>
        /// Each command field starts null and is created on the first read of its getter below.
        /// RaiseCommandChanges skips the null ones, and Cleanup resets them all.
        /// </summary>
        private RelayCommand _getLandedWithCompanyDetailsCommand;
        private RelayCommand _getForwardingCompanyDetailsCommand;
        private RelayCommand _copyLandedWithDetailsCommand;
        private RelayCommand _copyForwardingCompanyDetailsCommand;
        private RelayCommand _copyAgentDetailCommand;
        private RelayCommand _linkPortCallCommand;
        private RelayCommand _viewMappedLandingItemCommand;
        #endregion

        /// <summary>
        /// Set from the MvvmLight base stores the value and raises PropertyChanged only when the
        /// reference differs, so assigning the same view model again does nothing.
        /// </summary>
        public CompanyEntityDetailsViewModel LandedWithCompanyDetails
        {
            get => _landedWithCompanyDetails;
            set => Set(() => LandedWithCompanyDetails, ref _landedWithCompanyDetails, value);
        }

        public CompanyEntityDetailsViewModel ForwardingCompanyDetails
        {
            get => _forwardingCompanyDetails;
            set => Set(() => ForwardingCompanyDetails, ref _forwardingCompanyDetails, value);
        }

        /// <summary>
        /// Rebuilt by GetCrewNameWithRank on every read from the crew name and rank properties, so
        /// it reflects the entity as it is at that moment.
        /// </summary>
        public string CrewNameWithRank => GetCrewNameWithRank();

        /// <summary>
        /// True when at least one of the two names has visible text. For example, a null agent name
        /// with company name "AB" gives true, while "" with "   " gives false.
        /// </summary>
        public bool HasLandedWithDetails =>
            !string.IsNullOrWhiteSpace(LandedWithAgentName) || !string.IsNullOrWhiteSpace(LandedWithAgentCompanyName);

        /// <summary>
        /// Same rule as HasLandedWithDetails, applied to the forwarding agent name and company
        /// name.
        /// </summary>
        public bool HasForwardingDetails => !string.IsNullOrWhiteSpace(ForwardingAgentName) || !string.IsNullOrWhiteSpace(ForwardingAgentCompanyName);

        /// <summary>
        /// A form counts as linked to a port call once PosId is non-blank. Being computed, it needs
        /// explicit notification, which OnPosIdChanged and OnInitialised raise.
        /// </summary>
        public bool HasPortDetails => !string.IsNullOrWhiteSpace(PosId);

        public PortPlanningHeaderDetailViewModel PortHeader
        {
            get => _portHeader;
            set => Set(() => PortHeader, ref _portHeader, value);
        }

        public DocumentDetailCollectionViewModel Attachments
        {
            get =>_attachments;
            set => Set(() => Attachments, ref _attachments, value);
        }

        /// <summary>
        /// Held only in this view model and not written to the entity, so changing it does not mark
        /// the form dirty.
        /// </summary>
        public string ResponsiblePersonId
        {
            get => _responsiblePersonId;
            set => Set(() => ResponsiblePersonId, ref _responsiblePersonId, value);
        }
        /// <summary>
        /// Passed on to the copy agent details view in CopyAgentDetails. Like ResponsiblePersonId
        /// it lives only here, so a change does not mark the form dirty.
        /// </summary>
        public string ParentId
        {
            get => _parentId;
            set => Set(() => ParentId, ref _parentId, value);
        }

        /// <summary>
        /// Replaced, not edited, by OnNotInCompanyListChanged, and torn down by Cleanup.
        /// </summary>
        public CompanyMainViewModel ForwardingCompany
        {
            get => _forwardingCompany;
            set => Set(() => ForwardingCompany, ref _forwardingCompany, value);
        }

        /// <summary>
        /// Set returns true only when the value really changes, so OnNotInCompanyListChanged runs
        /// once per change; assigning the current value again neither recreates nor discards
        /// ForwardingCompany.
        /// </summary>
        public bool NotInCompanyList
        {
            get => _notInCompanyList;
            set
            {
                if (Set(() => NotInCompanyList, ref _notInCompanyList, value))
                {
                    OnNotInCompanyListChanged();
                }
            }
        }

        /// <summary>
        /// Chooses the dialog title in LinkPortCall: true asks for a receiving port, false for a
        /// landing port.
        /// </summary>
        public bool IsReceiveForm
        {
            get => _isReceiveForm;
            set => Set(()=>IsReceiveForm, ref _isReceiveForm, value);
        }

        /// <summary>
        /// Read-only; its value changes only when OnInitialised runs, which also raises its
        /// notification.
        /// </summary>
        public int MappedLandingItemsCount => _mappedLandingItemsCount;

        #region Commands Getter
        /// <summary>
        /// The two fetch commands have no CanExecute, so they are always enabled; with a blank
        /// company id the fetch simply calls nothing.
        /// </summary>
        public RelayCommand GetLandedWithCompanyDetailsCommand =>
            _getLandedWithCompanyDetailsCommand ?? (_getLandedWithCompanyDetailsCommand = new RelayCommand(GetLandedWithCompanyDetails));

        public RelayCommand GetForwardingCompanyDetailsCommand =>
            _getForwardingCompanyDetailsCommand ?? (_getForwardingCompanyDetailsCommand = new RelayCommand(GetForwardingCompanyDetails));

        /// <summary>
        /// The copy commands are enabled by their Can methods, which read the current company ids;
        /// the view sees a new state only when RaiseCommandChanges runs.
        /// </summary>
        public RelayCommand CopyLandedWithDetailsCommand =>
            _copyLandedWithDetailsCommand ?? (_copyLandedWithDetailsCommand = new RelayCommand(CopyLandedWithDetails, CanCopyLandedWithDetails));

        public RelayCommand CopyForwardingCompanyDetailsCommand =>
            _copyForwardingCompanyDetailsCommand ?? (_copyForwardingCompanyDetailsCommand = new RelayCommand(CopyForwardingCompanyDetails, CanCopyForwardingCompanyDetails));

        public RelayCommand CopyAgentDetailCommand =>
            _copyAgentDetailCommand ?? (_copyAgentDetailCommand = new RelayCommand(CopyAgentDetails, CanCopyAgentDetails));

        /// <summary>
        /// Enabled only for a non-blank VesId, through CanLinkPortCall.
        /// </summary>
        public RelayCommand LinkPortCallCommand => _linkPortCallCommand ?? (_linkPortCallCommand = new RelayCommand(LinkPortCall,CanLinkPortCall));

        /// <summary>
        /// Enabled while MappedLandingItemsCount is above zero, through CanViewMappedLandingItems.
        /// </summary>
        public RelayCommand ViewMappedLandingItemsCommand => _viewMappedLandingItemCommand ?? (_viewMappedLandingItemCommand = new RelayCommand(ViewMappedLandingItems, CanViewMappedLandingItems));
        #endregion

        #region Wrapped properties
        /// <summary>
        /// Every wrapped property follows this pattern. With no entity the getter returns the
        /// type's default and the setter returns before doing anything. The Changing hook may
        /// replace the value by ref before the comparison, and object.Equals treats null and null
        /// as equal. Only a real change writes the entity, calls AddConditionalIsDirty and runs the
        /// Changed hook, while RaisePropertyChanged fires for every set that gets past the entity
        /// check, changed or not.
        /// </summary>
        public string VesId
        {
            get => Entity == null ? default : Entity.VesId;
            set
            {
                if (Entity == null) return;
                OnVesIdChanging(ref value);
                if (!Equals(Entity.VesId, value))
                {
                    Entity.VesId = value;
                    AddConditionalIsDirty();
                    OnVesIdChanged();
                }

                RaisePropertyChanged(() => VesId);
            }
        }
        /// <summary>
        /// Blank for a form that has not been saved. OnInitialised loads the port header only when
        /// it is set, and GetAttachmentParameters copies its value at the moment it is called.
        /// </summary>
        public string LfdId
        {
            get => Entity == null ? default : Entity.LfdId;
            set
            {
                if (Entity == null) return;
                OnLfdIdChanging(ref value);
                if (!Equals(Entity.LfdId, value))
                {
                    Entity.LfdId = value;
                    AddConditionalIsDirty();
                    OnLfdIdChanged();
                }

                RaisePropertyChanged(() => LfdId);
            }
        }
        /// <summary>
        /// The only property with a validation rule: CreateValidations reports an error while it is
        /// blank.
        /// </summary>
        public string Description
        {
            get => Entity == null ? default : Entity.Description;
            set
            {
                if (Entity == null) return;
                OnDescriptionChanging(ref value);
                if (!Equals(Entity.Description, value))
                {
                    Entity.Description = value;
                    AddConditionalIsDirty();
                    OnDescriptionChanged();
                }

                RaisePropertyChanged(() => Description);
            }
        }
        /// <summary>
        /// Its change is handled by the private OnPosIdChanged below, which refreshes
        /// HasPortDetails. SetPortHeader clears it first and then sets it from the selected port
        /// call.
        /// </summary>
        public string PosId
        {
            get => Entity == null ? default : Entity.PosId;
            set
            {
                if (Entity == null) return;
                OnPosIdChanging(ref value);
                if (!Equals(Entity.PosId, value))
                {
                    Entity.PosId = value;
                    AddConditionalIsDirty();
                    OnPosIdChanged();
                }

                RaisePropertyChanged(() => PosId);
            }
        }
        /// <summary>
        /// For a nullable int, object.Equals compares the values, so 5 to 5 is no change, while
        /// null to 0 is a change that marks the form dirty.
        /// </summary>
        public int? TotalPackages
        {
            get => Entity == null ? default : Entity.TotalPackages;
            set
            {
                if (Entity == null) return;
                OnTotalPackagesChanging(ref value);
                if (!Equals(Entity.TotalPackages, value))
                {
                    Entity.TotalPackages = value;
                    AddConditionalIsDirty();
                    OnTotalPackagesChanged();
                }

                RaisePropertyChanged(() => TotalPackages);
            }
        }
        public string CrewId
        {
            get => Entity == null ? default : Entity.CrewId;
            set
            {
                if (Entity == null) return;
                OnCrewIdChanging(ref value);
                if (!Equals(Entity.CrewId, value))
                {
                    Entity.CrewId = value;
                    AddConditionalIsDirty();
                    OnCrewIdChanged();
                }

                RaisePropertyChanged(() => CrewId);
            }
        }
        public string CrewIdTp
        {
            get => Entity == null ? default : Entity.CrewIdTp;
            set
            {
                if (Entity == null) return;
                OnCrewIdTpChanging(ref value);
                if (!Equals(Entity.CrewIdTp, value))
                {
                    Entity.CrewIdTp = value;
                    AddConditionalIsDirty();
                    OnCrewIdTpChanged();
                }

                RaisePropertyChanged(() => CrewIdTp);
            }
        }
        /// <summary>
        /// CrewForeName, CrewSurname and CrewRankDescription are the three inputs of
        /// CrewNameWithRank.
        /// </summary>
        public string CrewForeName
        {
            get => Entity == null ? default : Entity.CrewForeName;
            set
            {
                if (Entity == null) return;
                OnCrewForeNameChanging(ref value);
                if (!Equals(Entity.CrewForeName, value))
                {
                    Entity.CrewForeName = value;
                    AddConditionalIsDirty();
                    OnCrewForeNameChanged();
                }

                RaisePropertyChanged(() => CrewForeName);
            }
        }
        /// <summary>
        /// Stored and tracked like the other crew fields, but not part of CrewNameWithRank.
        /// </summary>
        public string CrewMiddleName
        {
            get => Entity == null ? default : Entity.CrewMiddleName;
            set
            {
                if (Entity == null) return;
                OnCrewMiddleNameChanging(ref value);
                if (!Equals(Entity.CrewMiddleName, value))
                {
                    Entity.CrewMiddleName = value;
                    AddConditionalIsDirty();
                    OnCrewMiddleNameChanged();
                }

                RaisePropertyChanged(() => CrewMiddleName);
            }
        }
        public string CrewSurname
        {
            get => Entity == null ? default : Entity.CrewSurname;
            set
            {
                if (Entity == null) return;
                OnCrewSurnameChanging(ref value);
                if (!Equals(Entity.CrewSurname, value))
                {
                    Entity.CrewSurname = value;
                    AddConditionalIsDirty();
                    OnCrewSurnameChanged();
                }

                RaisePropertyChanged(() => CrewSurname);
            }
        }
        public string CrewRankId
        {
            get => Entity == null ? default : Entity.CrewRankId;
            set
            {
                if (Entity == null) return;
                OnCrewRankIdChanging(ref value);
                if (!Equals(Entity.CrewRankId, value))
                {
                    Entity.CrewRankId = value;
                    AddConditionalIsDirty();
                    OnCrewRankIdChanged();
                }

                RaisePropertyChanged(() => CrewRankId);
            }
        }
        public string CrewRankDescription
        {
            get => Entity == null ? default : Entity.CrewRankDescription;
            set
            {
                if (Entity == null) return;
                OnCrewRankDescriptionChanging(ref value);
                if (!Equals(Entity.CrewRankDescription, value))
                {
                    Entity.CrewRankDescription = value;
                    AddConditionalIsDirty();
                    OnCrewRankDescriptionChanged();
                }

                RaisePropertyChanged(() => CrewRankDescription);
            }
        }
        /// <summary>
        /// SetPortHeader clears this and then sets it from the selected port call's EospDate.
        /// </summary>
        public DateTime? LandingDate
        {
            get => Entity == null ? default : Entity.LandingDate;
            set
            {
                if (Entity == null) return;
                OnLandingDateChanging(ref value);
                if (!Equals(Entity.LandingDate, value))
                {
                    Entity.LandingDate = value;
                    AddConditionalIsDirty();
                    OnLandingDateChanged();
                }

                RaisePropertyChanged(() => LandingDate);
            }
        }
        public string Comment
        {
            get => Entity == null ? default : Entity.Comment;
            set
            {
                if (Entity == null) return;
                OnCommentChanging(ref value);
                if (!Equals(Entity.Comment, value))
                {
                    Entity.Comment = value;
                    AddConditionalIsDirty();
                    OnCommentChanged();
                }

                RaisePropertyChanged(() => Comment);
            }
        }
        public string LandedWithAgentName
        {
            get => Entity == null ? default : Entity.LandedWithAgentName;
            set
            {
                if (Entity == null) return;
                OnLandedWithAgentNameChanging(ref value);
                if (!Equals(Entity.LandedWithAgentName, value))
                {
                    Entity.LandedWithAgentName = value;
                    AddConditionalIsDirty();
                    OnLandedWithAgentNameChanged();
                }

                RaisePropertyChanged(() => LandedWithAgentName);
            }
        }
        public string LandedWithAgentPosition
        {
            get => Entity == null ? default : Entity.LandedWithAgentPosition;
            set
            {
                if (Entity == null) return;
                OnLandedWithAgentPositionChanging(ref value);
                if (!Equals(Entity.LandedWithAgentPosition, value))
                {
                    Entity.LandedWithAgentPosition = value;
                    AddConditionalIsDirty();
                    OnLandedWithAgentPositionChanged();
                }

                RaisePropertyChanged(() => LandedWithAgentPosition);
            }
        }
        /// <summary>
        /// Read by CanCopyLandedWithDetails and used as the key for the landed-with company details
        /// fetch.
        /// </summary>
        public string LandedWithAgentCmpId
        {
            get => Entity == null ? default : Entity.LandedWithAgentCmpId;
            set
            {
                if (Entity == null) return;
                OnLandedWithAgentCmpIdChanging(ref value);
                if (!Equals(Entity.LandedWithAgentCmpId, value))
                {
                    Entity.LandedWithAgentCmpId = value;
                    AddConditionalIsDirty();
                    OnLandedWithAgentCmpIdChanged();
                }

                RaisePropertyChanged(() => LandedWithAgentCmpId);
            }
        }
        public string LandedWithAgentCompanyName
        {
            get => Entity == null ? default : Entity.LandedWithAgentCompanyName;
            set
            {
                if (Entity == null) return;
                OnLandedWithAgentCompanyNameChanging(ref value);
                if (!Equals(Entity.LandedWithAgentCompanyName, value))
                {
                    Entity.LandedWithAgentCompanyName = value;
                    AddConditionalIsDirty();
                    OnLandedWithAgentCompanyNameChanged();
                }

                RaisePropertyChanged(() => LandedWithAgentCompanyName);
            }
        }
        public string StatusId
        {
            get => Entity == null ? default : Entity.StatusId;
            set
            {
                if (Entity == null) return;
                OnStatusIdChanging(ref value);
                if (!Equals(Entity.StatusId, value))
                {
                    Entity.StatusId = value;
                    AddConditionalIsDirty();
                    OnStatusIdChanged();
                }

                RaisePropertyChanged(() => StatusId);
            }
        }
        public string StatusShortCode
        {
            get => Entity == null ? default : Entity.StatusShortCode;
            set
            {
                if (Entity == null) return;
                OnStatusShortCodeChanging(ref value);
                if (!Equals(Entity.StatusShortCode, value))
                {
                    Entity.StatusShortCode = value;
                    AddConditionalIsDirty();
                    OnStatusShortCodeChanged();
                }

                RaisePropertyChanged(() => StatusShortCode);
            }
        }
        public string StausDescription
        {
            get => Entity == null ? default : Entity.StausDescription;
            set
            {
                if (Entity == null) return;
                OnStausDescriptionChanging(ref value);
                if (!Equals(Entity.StausDescription, value))
                {
                    Entity.StausDescription = value;
                    AddConditionalIsDirty();
                    OnStausDescriptionChanged();
                }

                RaisePropertyChanged(() => StausDescription);
            }
        }
        public string ForwardingAgentName
        {
            get => Entity == null ? default : Entity.ForwardingAgentName;
            set
            {
                if (Entity == null) return;
                OnForwardingAgentNameChanging(ref value);
                if (!Equals(Entity.ForwardingAgentName, value))
                {
                    Entity.ForwardingAgentName = value;
                    AddConditionalIsDirty();
                    OnForwardingAgentNameChanged();
                }

                RaisePropertyChanged(() => ForwardingAgentName);
            }
        }
        /// <summary>
        /// Set to null when NotInCompanyList is ticked; that assignment goes through this setter,
        /// so a real change marks the form dirty.
        /// </summary>
        public string ForwardingAgentCmpId
        {
            get => Entity == null ? default : Entity.ForwardingAgentCmpId;
            set
            {
                if (Entity == null) return;
                OnForwardingAgentCmpIdChanging(ref value);
                if (!Equals(Entity.ForwardingAgentCmpId, value))
                {
                    Entity.ForwardingAgentCmpId = value;
                    AddConditionalIsDirty();
                    OnForwardingAgentCmpIdChanged();
                }

                RaisePropertyChanged(() => ForwardingAgentCmpId);
            }
        }
        public string ForwardingAgentCompanyName
        {
            get => Entity == null ? default : Entity.ForwardingAgentCompanyName;
            set
            {
                if (Entity == null) return;
                OnForwardingAgentCompanyNameChanging(ref value);
                if (!Equals(Entity.ForwardingAgentCompanyName, value))
                {
                    Entity.ForwardingAgentCompanyName = value;
                    AddConditionalIsDirty();
                    OnForwardingAgentCompanyNameChanged();
                }

                RaisePropertyChanged(() => ForwardingAgentCompanyName);
            }
        }
        public string MlaIdType
        {
            get => Entity == null ? default : Entity.MlaIdType;
            set
            {
                if (Entity == null) return;
                OnMlaIdTypeChanging(ref value);
                if (!Equals(Entity.MlaIdType, value))
                {
                    Entity.MlaIdType = value;
                    AddConditionalIsDirty();
                    OnMlaIdTypeChanged();
                }

                RaisePropertyChanged(() => MlaIdType);
            }
        }
        public string TypeDescription
        {
            get => Entity == null ? default : Entity.TypeDescription;
            set
            {
                if (Entity == null) return;
                OnTypeDescriptionChanging(ref value);
                if (!Equals(Entity.TypeDescription, value))
                {
                    Entity.TypeDescription = value;
                    AddConditionalIsDirty();
                    OnTypeDescriptionChanged();
                }

                RaisePropertyChanged(() => TypeDescription);
            }
        }
        /// <summary>
        /// LandingPortId, LandingPortName and CountryName are filled from a selected port call in
        /// SetPortHeader. LandingPortId is also the PortId passed to the copy agent details view.
        /// </summary>
        public string LandingPortId
        {
            get => Entity == null ? default : Entity.LandingPortId;
            set
            {
                if (Entity == null) return;
                OnLandingPortIdChanging(ref value);
                if (!Equals(Entity.LandingPortId, value))
                {
                    Entity.LandingPortId = value;
                    AddConditionalIsDirty();
                    OnLandingPortIdChanged();
                }

                RaisePropertyChanged(() => LandingPortId);
            }
        }
        public string LandingPortName
        {
            get => Entity == null ? default : Entity.LandingPortName;
            set
            {
                if (Entity == null) return;
                OnLandingPortNameChanging(ref value);
                if (!Equals(Entity.LandingPortName, value))
                {
                    Entity.LandingPortName = value;
                    AddConditionalIsDirty();
                    OnLandingPortNameChanged();
                }

                RaisePropertyChanged(() => LandingPortName);
            }
        }
        public string CountryName
        {
            get => Entity == null ? default : Entity.CountryName;
            set
            {
                if (Entity == null) return;
                OnCountryNameChanging(ref value);
                if (!Equals(Entity.CountryName, value))
                {
                    Entity.CountryName = value;
                    AddConditionalIsDirty();
                    OnCountryNameChanged();
                }

                RaisePropertyChanged(() => CountryName);
            }
        }
        public string LandingPortStatus
        {
            get => Entity == null ? default : Entity.LandingPortStatus;
            set
            {
                if (Entity == null) return;
                OnLandingPortStatusChanging(ref value);
                if (!Equals(Entity.LandingPortStatus, value))
                {
                    Entity.LandingPortStatus = value;
                    AddConditionalIsDirty();
                    OnLandingPortStatusChanged();
                }

                RaisePropertyChanged(() => LandingPortStatus);
            }
        }
        public DateTime? DateOfArrival
        {
            get => Entity == null ? default : Entity.DateOfArrival;
            set
            {
                if (Entity == null) return;
                OnDateOfArrivalChanging(ref value);
                if (!Equals(Entity.DateOfArrival, value))
                {
                    Entity.DateOfArrival = value;
                    AddConditionalIsDirty();
                    OnDateOfArrivalChanged();
                }

                RaisePropertyChanged(() => DateOfArrival);
            }
        }
        /// <summary>
        /// Besides its partial hooks, the separate ReceivedDateChanged action is raised through
        /// RaiseReceivedDateChanged, not from this setter.
        /// </summary>
        public DateTime? ReceivedDate
        {
            get => Entity == null ? default : Entity.ReceivedDate;
            set
            {
                if (Entity == null) return;
                OnReceivedDateChanging(ref value);
                if (!Equals(Entity.ReceivedDate, value))
                {
                    Entity.ReceivedDate = value;
                    AddConditionalIsDirty();
                    OnReceivedDateChanged();
                }

                RaisePropertyChanged(() => ReceivedDate);
            }
        }
        public string LandingFormReferenceNumber
        {
            get => Entity == null ? default : Entity.LandingFormReferenceNumber;
            set
            {
                if (Entity == null) return;
                OnLandingFormReferenceNumberChanging(ref value);
                if (!Equals(Entity.LandingFormReferenceNumber, value))
                {
                    Entity.LandingFormReferenceNumber = value;
                    AddConditionalIsDirty();
                    OnLandingFormReferenceNumberChanged();
                }

                RaisePropertyChanged(() => LandingFormReferenceNumber);
            }
        }

        #endregion

        /// <summary>
        /// Creates a view model for a new form with dirty marking started, by passing true for
        /// isStartMarkingDirty to the constructor below.
        /// </summary>
        public LandingFormDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Starts from an empty LandingFormDetail, so the wrapped properties return their defaults
        /// and their setters take effect as soon as an entity is present. OnCreated runs before
        /// OnInitialised, so the partial hooks can adjust state before validations, attachments and
        /// port header loading are set up.
        /// </summary>
        public LandingFormDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new LandingFormDetail(),
            context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity with dirty marking started, by passing true to the constructor
        /// below.
        /// </summary>
        public LandingFormDetailViewModel(LandingFormDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Unlike the constructor that creates an empty entity, this one does not call OnCreated;
        /// only OnInitialised runs.
        /// </summary>
        public LandingFormDetailViewModel(LandingFormDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        #region private/protected methods

        /// <summary>
        /// Runs at the end of every constructor, after the base constructor, since the item count,
        /// the attachment parameters and the header load all read Entity and its ids.
        /// </summary>
        private void OnInitialised()
        {
            // The registration uses this form's ID as its token, so only port calls sent for this
            // form reach OnSelectedPortCallChanged. Cleanup must unregister with the same ID and
            // handler, or the messenger keeps calling into a disposed view model.
            Messenger.Default.Register<PortPlanningReportViewModel>(this, ID, OnSelectedPortCallChanged);
            CreateValidations();

            // The wrapped entity may already carry a PosId, so the view is told once here that
            // HasPortDetails may differ from its first reading.
            RaisePropertyChanged(() => HasPortDetails);
            InitialiseAttachments();
            // The count is taken once, here. Later changes to Entity.LandingItems do not update
            // MappedLandingItemsCount or the view command's CanExecute until this method runs
            // again. When the entity or its list is null, the count is 0 and the view command
            // stays disabled.
            _mappedLandingItemsCount = Entity?.LandingItems == null ? 0 : Entity.LandingItems.Count;
            RaisePropertyChanged(() => MappedLandingItemsCount);
            // Refreshes the state of any commands already created in this class and, through the
            // base call, in the base class.
            RaiseCommandChanges();

            // The port header loads only for a saved form. The task is not awaited, so the
            // constructor returns before the header arrives, and any exception stays on the
            // discarded task.
            if (!string.IsNullOrWhiteSpace(LfdId))
            {
                var task = GetPortHeaderDetails();
            }
        }

        /// <summary>
        /// Called from the PosId setter only after a real change.
        /// </summary>
        private void OnPosIdChanged()
        {
            RaisePropertyChanged(() => HasPortDetails);
        }

        /// <summary>
        /// Only commands that have already been created get notified. The lazy getters would
        /// otherwise create a command just to raise its event. LinkPortCallCommand is not refreshed
        /// here.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (_copyForwardingCompanyDetailsCommand != null)
                CopyForwardingCompanyDetailsCommand.RaiseCanExecuteChanged();

            if (_copyLandedWithDetailsCommand != null)
                CopyLandedWithDetailsCommand.RaiseCanExecuteChanged();

            if (_copyAgentDetailCommand != null)
                CopyAgentDetailCommand.RaiseCanExecuteChanged();

            if (_viewMappedLandingItemCommand != null)
                _viewMappedLandingItemCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// An empty string from the rule means valid, any other text is the error shown for
        /// Description. Being virtual and called during construction, it lets a derived type add or
        /// replace rules.
        /// </summary>
        protected virtual void CreateValidations()
        {
            AddPropertyValidation(() => Description, () => string.IsNullOrWhiteSpace(Description) ? "Description cannot be blank." : string.Empty);
        }

        private void InitialiseAttachments()
        {
            // Attachments are keyed by LfdId and VesId as they are at construction. A new form has
            // no LfdId yet, so UploadAttachments sets the ids again before uploading.
            Attachments = new DocumentDetailCollectionViewModel(NavigationContext, GetAttachmentParameters());
            // Both handlers are removed in Cleanup. Any new subscription must be removed there
            // too, or the attachment collection keeps this view model alive.
            Attachments.OnDocumentCollectionChanged += OnDocumentCollectionChanged;
            Attachments.OnPropertyValuesChanged += OnPropertyValuesChanged;
            // Refresh is called once both handlers are attached, so any collection or property
            // change it raises reaches OnDocumentCollectionChanged or OnPropertyValuesChanged.
            Attachments.Refresh();
        }

        /// <summary>
        /// Builds a new parameter object on each call, taking LfdId and VesId as they are at that
        /// moment. Category and DocumentSubModule are fixed to the landing form values, and EtxId
        /// is a fixed string.
        /// </summary>
        private AttachmentParameters GetAttachmentParameters()
        {
            return new AttachmentParameters
            {
                Category = EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.InventoryLandingForm,
                DocumentSubModule = EvraTo.DataServices.Shared.Enumerations.Common.SubModule.LANDINGFORM,
                SourceId = LfdId,
                VesselId = VesId,
                EtxId = "GLAS00000154"
            };
        }

        /// <summary>
        /// The parameters and the upload call both receive the passed ids, so a newly saved form
        /// can upload before this form's own VesId and LfdId are set.
        /// Nothing happens when attachments were never created or were cleaned up.
        /// </summary>
        public async Task UploadAttachments(string vesselId, string lfdId)
        {
            if (_attachments != null)
            {
                if (_attachments.Parameters != null)
                {
                    // When Parameters is null, only the upload call below receives the ids.
                    _attachments.Parameters.SourceId = lfdId;
                    _attachments.Parameters.VesselId = vesselId;
                }
                // The category passed here is the same one GetAttachmentParameters uses, so
                // uploads land under the category the collection was loaded with.
                await _attachments.UploadAttachments(vesselId, lfdId, EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.InventoryLandingForm, null);
            }
        }

        /// <summary>
        /// The result is true if the collection itself is dirty or any single attachment is dirty.
        /// After Cleanup it is always false.
        /// </summary>
        public bool IsAnyAttachmentDirty()
        {
            // For example, a collection that is not dirty itself but holds one edited document
            // gives true through Any; an empty, clean collection gives false.
            return _attachments != null && (_attachments.IsDirty || _attachments.Any(attachment => attachment.IsDirty));
        }

        /// <summary>
        /// Command handler for the fetch: it starts the async fetch and returns at once. The task
        /// is kept only in a local, so an exception other than cancellation stays on it.
        /// </summary>
        private void GetLandedWithCompanyDetails()
        {
            var task = GetLandedWithCompanyDetailsAsync();
        }

        /// <summary>
        /// Same fire-and-forget wrapper for the forwarding company fetch.
        /// </summary>
        private void GetForwardingCompanyDetails()
        {
            var task = GetForwardingCompanyDetailsAsync();
        }

        /// <summary>
        /// Company details can be copied only when the form names that company.
        /// </summary>
        private bool CanCopyLandedWithDetails()
        {
            return !string.IsNullOrWhiteSpace(LandedWithAgentCmpId);
        }

        /// <summary>
        /// Same rule as CanCopyLandedWithDetails, for the forwarding company id.
        /// </summary>
        private bool CanCopyForwardingCompanyDetails()
        {
            return !string.IsNullOrWhiteSpace(ForwardingAgentCmpId);
        }

        /// <summary>
        /// A port call can be picked only for a known vessel.
        /// </summary>
        private bool CanLinkPortCall()
        {
            return !string.IsNullOrWhiteSpace(VesId);
        }

        /// <summary>
        /// An attachment was added or removed: the form has changes to save.
        /// </summary>
        private void OnDocumentCollectionChanged()
        {
            // AddIsDirty is called unconditionally here, unlike the AddConditionalIsDirty used by
            // the wrapped setters, and command states are then refreshed, including those of the
            // base class.
            AddIsDirty();
            RaiseCommandChanges();
        }

        /// <summary>
        /// A property of an attachment changed: the form has changes to save.
        /// </summary>
        private void OnPropertyValuesChanged()
        {
            AddIsDirty();
            RaiseCommandChanges();
        }

        /// <summary>
        /// A cached company view model is copied straight away. Otherwise the details are fetched
        /// first, and the copy runs after the fetch without being awaited. If no company id is set,
        /// nothing is fetched and nothing is copied.
        /// </summary>
        private void CopyLandedWithDetails()
        {
            if (_landedWithCompanyDetails != null)
            {
                CopyCompanyDetailsToClipboard(LandedWithCompanyDetails, "Landed with company details copied to the clipboard.");
            }
            else
            {
                var task = CopyLandedWithDetailsAsync();
            }
        }

        /// <summary>
        /// After the await, LandedWithCompanyDetails may still be null, when the id is blank or the
        /// fetch was cancelled or returned nothing; CopyCompanyDetailsToClipboard then does
        /// nothing.
        /// </summary>
        private async Task CopyLandedWithDetailsAsync()
        {
            await GetLandedWithCompanyDetailsAsync();
            CopyCompanyDetailsToClipboard(LandedWithCompanyDetails, "Landed with company details copied to the clipboard.");
        }

        private void CopyForwardingCompanyDetails()
        {
            if (_forwardingCompanyDetails != null)
            {
                CopyCompanyDetailsToClipboard(ForwardingCompanyDetails, "Forwarding company details copied to the clipboard.");
            }
            else
            {
                var task = CopyForwardingCompanyDetailsAsync();
            }
        }

        /// <summary>
        /// Same flow for the forwarding company: fetch, then copy whatever ForwardingCompanyDetails
        /// holds afterwards.
        /// </summary>
        private async Task CopyForwardingCompanyDetailsAsync()
        {
            await GetForwardingCompanyDetailsAsync();
            CopyCompanyDetailsToClipboard(ForwardingCompanyDetails, "Forwarding company details copied to the clipboard.");
        }

        /// <summary>
        /// The text is built in this order: name, address, then one line for town, state and
        /// postcode, then country, then the contact lines, each with its label. For example, Town
        /// "Leith", PostCode "EH6" and country "UK" give "Name", then "Leith EH6 ", then "UK". The
        /// clipboard is left untouched and no message appears when the company is null or every
        /// field is blank.
        /// </summary>
        private void CopyCompanyDetailsToClipboard(CompanyEntityDetailsViewModel company, string successMessage)
        {
            // Each part is appended only when non-blank, and every part after the name starts with
            // a line break, so no empty lines appear. With a blank name and only an address set,
            // the text begins with a line break.
            var builder = new StringBuilder();

            if (company != null)
            {
                if (!string.IsNullOrWhiteSpace(company.CmpName))
                {
                    builder.Append(company.CmpName);
                }

                // The removed characters are not replaced with spaces, so an address with a line
                // break between "1 Quay" and "Leith" comes out as "1 QuayLeith".
                if (!string.IsNullOrWhiteSpace(company.CmpAddr))
                {
                    // Tabs and line breaks are removed from the address so that it stays on a
                    // single line of the copied text.
                    builder.Append(Environment.NewLine + Regex.Replace(company.CmpAddr, @"\t|\n|\r", ""));
                }

                // The line break is added only if at least one of the three parts will follow.
                // This avoids an empty line when town, state and postcode are all blank.
                if ((!string.IsNullOrWhiteSpace(company.CmpTown) || !string.IsNullOrWhiteSpace(company.CmpState)) || !string.IsNullOrWhiteSpace(company.CmpPostCode))
                {
                    builder.Append(Environment.NewLine);
                }

                if (!string.IsNullOrWhiteSpace(company.CmpTown))
                {
                    builder.Append(company.CmpTown + " ");
                }

                if (!string.IsNullOrWhiteSpace(company.CmpState))
                {
                    builder.Append(company.CmpState + " ");
                }

                if (!string.IsNullOrWhiteSpace(company.CmpPostCode))
                {
                    builder.Append(company.CmpPostCode + " ");
                }

                // Country is a nested object and may be null, so it is checked before CntDesc is
                // read.
                if (company.Country != null && !string.IsNullOrWhiteSpace(company.Country.CntDesc))
                {
                    builder.Append(Environment.NewLine + company.Country.CntDesc);
                }

                // The contact lines follow in a fixed order: fax, mobile, telephone, telex, email,
                // website, notes, each on its own line with its label and one space before the
                // value.
                if (!string.IsNullOrWhiteSpace(company.CmpFax))
                {
                    builder.Append(Environment.NewLine + "Fax " + company.CmpFax);
                }

                if (!string.IsNullOrWhiteSpace(company.CmpMobile))
                {
                    builder.Append(Environment.NewLine + "Mobile " + company.CmpMobile);
                }

                if (!string.IsNullOrWhiteSpace(company.CmpTelephone))
                {
                    builder.Append(Environment.NewLine + "Telephone " + company.CmpTelephone);
                }

                if (!string.IsNullOrWhiteSpace(company.CmpTelex))
                {
                    builder.Append(Environment.NewLine + "Telex " + company.CmpTelex);
                }

                if (!string.IsNullOrWhiteSpace(company.CmpEmail))
                {
                    builder.Append(Environment.NewLine + "Email " + company.CmpEmail);
                }

                if (!string.IsNullOrWhiteSpace(company.CmpWww))
                {
                    builder.Append(Environment.NewLine + "Website " + company.CmpWww);
                }

                if (!string.IsNullOrWhiteSpace(company.CmpNote))
                {
                    builder.Append(Environment.NewLine + "Notes " + company.CmpNote);
                }

                // The text is blank only when every field was blank, because a line break is only
                // ever appended together with a non-blank part.
                if (!string.IsNullOrWhiteSpace(builder.ToString()))
                {
                    // Clipboard.SetDataObject comes from Windows Forms and needs an STA thread.
                    // Code after an await only reaches it safely when it resumes on the UI thread.
                    Clipboard.SetDataObject(builder.ToString());
                    // The success message appears only after the clipboard has been written.
                    VMService.DialogService.AlertOnUI(MessageType.Success, successMessage);
                }
            }
        }

        private async Task GetForwardingCompanyDetailsAsync()
        {
            // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy state ends
            // even if the service call throws. An exception other than cancellation still leaves
            // the method after the finally block, skipping the assignment and the command refresh
            // below.
            AddIsBusy();
            // Stays null when the call is skipped or cancelled, and the cached details are then
            // left as they were.
            CompanyEntityDetails company = null;

            // Any previous token is released before a new one is made, so a fetch for the other
            // company still in flight is cancelled. Its cancellation is swallowed, and its result
            // stays null.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // Nothing is fetched when details are already cached. The existing value is not
                // replaced, so the details for a changed company id are fetched only after the
                // cached view model has been cleaned up.
                if (!string.IsNullOrWhiteSpace(ForwardingAgentCmpId) && ForwardingCompanyDetails == null)
                {
                    // The token created above is the one a later fetch releases, which is how that
                    // later fetch cancels this one.
                    company = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(ForwardingAgentCmpId, token);
                }
            }
            catch (OperationCanceledException)
            {
                //no action
            }
            finally
            {
                RemoveIsBusy();
            }

            if (company != null)
            {
                // Assigned through the property, so the view is notified; the cache check above
                // means the field was null when this fetch began.
                ForwardingCompanyDetails = new CompanyEntityDetailsViewModel(company, NavigationContext);
            }

            // Command states are refreshed even when nothing was fetched, because the busy state
            // and the cached details can both affect the copy commands.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Mirror of GetForwardingCompanyDetailsAsync for the landed-with company: the same busy
        /// handling, token replacement, cache check and swallowed cancellation.
        /// </summary>
        private async Task GetLandedWithCompanyDetailsAsync()
        {
            AddIsBusy();
            CompanyEntityDetails company = null;

            // Releasing the current token here also cancels a forwarding fetch or a port header
            // load still waiting on it.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                if (!string.IsNullOrWhiteSpace(LandedWithAgentCmpId) && LandedWithCompanyDetails == null)
                {
                    company = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(LandedWithAgentCmpId, token);
                }
            }
            catch (OperationCanceledException)
            {
                //no action
            }
            finally
            {
                RemoveIsBusy();
            }

            if (company != null)
            {
                // Only a fetched result replaces the cached view model; a null result keeps the
                // earlier value, which had to be null for the call to run.
                LandedWithCompanyDetails = new CompanyEntityDetailsViewModel(company, NavigationContext);
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// PosId and LandingDate are cleared first, so a null selection leaves the form unlinked. A
        /// null selection also leaves LandingPortId, LandingPortName and CountryName at their
        /// previous values. The old header is cleaned up before it is replaced.
        /// </summary>
        public void SetPortHeader(PortPlanningReportViewModel selectedPort)
        {
            // Both assignments go through the wrapped setters, so a real change marks the form
            // dirty, and clearing PosId refreshes HasPortDetails through OnPosIdChanged.
            PosId = null;
            LandingDate = null;

            if (_portHeader != null)
            {
                // The old header is cleaned up and its field cleared directly, without a
                // notification; the view learns of the change when PortHeader is assigned below,
                // and not at all for a null selection.
                _portHeader.Cleanup();
                _portHeader = null;
            }

            if (selectedPort != null)
            {
                // These are set only after the clearing above, so reselecting the same PosId still
                // goes null and back, counting as two real changes.
                PosId = selectedPort.PosId;
                LandingDate = selectedPort.EospDate;
                LandingPortId = selectedPort.PortId;
                LandingPortName = selectedPort.PortName;
                // CountryName receives the port call's country code, not a country description.
                CountryName = selectedPort.CountryCode;

                // The header is built from the selected port call instead of being fetched, so no
                // busy state or cancellation token is involved. Each event list is copied into a
                // new list when it has items and left null when missing or empty; StartDate comes
                // from EospDate and EndDate from EtdDate.
                PortHeader = new PortPlanningHeaderDetailViewModel(new PortPlanningHeaderDetail
                {
                    ActivityId = selectedPort.ActivityId,
                    ActivityName = selectedPort.ActivityName,
                    CharterCompanyCode = selectedPort.CharterCompanyCode,
                    CharterId = selectedPort.CharterId,
                    CharterNumber = selectedPort.CharterNumber,
                    CharterType = selectedPort.CharterType,
                    CharterVessel = selectedPort.CharterVessel,
                    CharterVoyage = selectedPort.CharterVoyage,
                    CountryCode = selectedPort.CountryCode,
                    StartDate = selectedPort.EospDate,
                    EndDate = selectedPort.EtdDate,
                    EventCodes = selectedPort.Entity?.EventCodes != null && selectedPort.Entity.EventCodes.Any() ? selectedPort.Entity.EventCodes.ToList() : null,
                    EventDates = selectedPort.Entity?.EventDates != null && selectedPort.Entity.EventDates.Any() ? selectedPort.Entity.EventDates.ToList() : null,
                    Events = selectedPort.Entity?.Events != null && selectedPort.Entity.Events.Any() ? selectedPort.Entity.Events.ToList() : null,
                    HasPortAgent = selectedPort.HasPortAgent,
                    HasPortAlert = selectedPort.HasPortAlert,
                    IsEditable = selectedPort.IsEditable,
                    PortId = selectedPort.PortId,
                    PortName = selectedPort.PortName,
                    PosId = selectedPort.PosId,
                    VesselId = selectedPort.VesselId,
                    NumberOfAgents = selectedPort.NumberOfAgents
                }, NavigationContext);
            }

            // Refreshes command states, for example the agent-copy command, which depends on the
            // PosId just set or cleared.
            RaiseCommandChanges();
        }

        /// <summary>
        /// This call reuses the current cancellation token instead of creating a new one, so a
        /// company fetch started afterwards cancels this load too. The header is replaced only when
        /// a result arrives, and a failed or cancelled load keeps the previous one.
        /// </summary>
        public async Task GetPortHeaderDetails()
        {
            AddIsBusy();
            PortPlanningHeaderDetail result = null;

            try
            {
                // Both the vessel id and the port call id are needed; with either blank nothing is
                // loaded, and the busy state is only added and removed.
                if (!string.IsNullOrWhiteSpace(VesId) && !string.IsNullOrWhiteSpace(PosId))
                {
                    result = await VMService.DataService.PortPlanningService.GetPortHeaderDetails(PosId, VesId, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {
                //no action
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                // The new header replaces the previous one through the property, which notifies
                // the view.
                PortHeader = new PortPlanningHeaderDetailViewModel(result, NavigationContext);
            }
        }

        /// <summary>
        /// Protected, so derived types can raise it too; in this class it is raised from
        /// OnNotInCompanyListChanged. With no handler attached nothing happens.
        /// </summary>
        protected void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges.Invoke();
            }
        }

        /// <summary>
        /// The name is joined from its parts, and the separators appear only between parts that are
        /// present. For example, "John", "Smith" and "Master" give "John Smith, Master". "Smith"
        /// alone with "Master" gives "Smith, Master". Rank alone gives just the rank, and all parts
        /// blank give an empty string.
        /// </summary>
        private string GetCrewNameWithRank()
        {
            // The text is built in three stages, fore name, surname, then rank, and each separator
            // checks the parts on both of its sides; CrewMiddleName is not read.
            var result = string.Empty;
            if (!string.IsNullOrWhiteSpace(CrewForeName))
            {
                result += CrewForeName;
            }

            if (!string.IsNullOrWhiteSpace(CrewForeName) && !string.IsNullOrWhiteSpace(CrewSurname))
            {
                result += " ";
            }

            if (!string.IsNullOrWhiteSpace(CrewSurname))
            {
                result += CrewSurname;
            }

            if (!string.IsNullOrWhiteSpace(result) && !string.IsNullOrWhiteSpace(CrewRankDescription))
            {
                result += ", ";
            }

            if (!string.IsNullOrWhiteSpace(CrewRankDescription))
            {
                result += CrewRankDescription;
            }

            return result;
        }

        /// <summary>
        /// Same null-checked invocation as RaiseExternalChanges, for the ReceivedDateChanged
        /// action.
        /// </summary>
        private void RaiseReceivedDateChanged()
        {
            if (ReceivedDateChanged != null)
            {
                ReceivedDateChanged.Invoke();
            }
        }

        #region RelayCommand
        private bool CanCopyAgentDetails()
        {
            // Agent details need a linked port call, and the copy command is enabled only when
            // PosId is set.
            return !string.IsNullOrWhiteSpace(PosId);
        }

        /// <summary>
        /// Opens the copy agent details view. It is reachable through the command only while PosId
        /// is non-blank, and PortActivityDetail is null when no port header has been built or
        /// loaded, since PortHeader is read with a null-conditional.
        /// </summary>
        private void CopyAgentDetails()
        {
            var parameter = new CommonViewNavigationParameter()
            {
                VesselId = VesId,
                PosId = PosId,
                PortId = LandingPortId,
                ParentId = ParentId,
                PortActivityDetail = PortHeader?.Entity
            };

            VMService.ModuleNavigationService.Common.NavigateToCopyAgentDetailView(NavigationContext, parameter);
        }

        /// <summary>
        /// ParentId here is this view model's ID, the same value used as the messenger token in
        /// OnInitialised. The dialog reports its choice back through OnPortCallSelected.
        /// </summary>
        private void LinkPortCall()
        {
            var parameter = new LandingFormNavigationParameter()
            {
                VesselId = VesId,
                ParentId = ID,
                PopupTitle = IsReceiveForm ? "Select Receiving Port" : "Select Landing Port",
                OnPortCallSelected = OnPortCallSelected
            };
            VMService.ModuleNavigationService.Common.NavigateLinkLandingPortDialog(NavigationContext, parameter);
        }

        /// <summary>
        /// A cancelled dialog passes null, and the current link is then left unchanged.
        /// </summary>
        private void OnPortCallSelected(PortPlanningReport selectedPortCall)
        {
            if (selectedPortCall != null)
            {
                // The contract from the dialog is wrapped in a view model, because SetPortHeader
                // reads PortPlanningReportViewModel properties, including the event lists on its
                // Entity.
                var portCall = new PortPlanningReportViewModel(selectedPortCall, NavigationContext);
                OnSelectedPortCallChanged(portCall);
            }
        }

        /// <summary>
        /// Shared target of the dialog callback and of messenger messages sent with this form's ID
        /// as token. A null message is ignored here, so this path reaches SetPortHeader only with
        /// an actual selection.
        /// </summary>
        private void OnSelectedPortCallChanged(PortPlanningReportViewModel selectedPortCall)
        {
            if (selectedPortCall != null)
            {
                SetPortHeader(selectedPortCall);
            }
        }

        /// <summary>
        /// Ticking the box starts a new, empty forwarding company and clears the linked company id,
        /// so at most one of the two is in use. Unticking discards the new company but does not
        /// restore the earlier id. Start-dirty marking is applied last, after the listeners and
        /// RaiseExternalChanges have run, so their reactions do not count as edits to the new
        /// company.
        /// </summary>
        private void OnNotInCompanyListChanged()
        {
            // The form is marked dirty on both ticking and unticking.
            AddConditionalIsDirty();
            if (NotInCompanyList)
            {
                ForwardingCompany = new CompanyMainViewModel(NavigationContext, false);
                // Goes through the wrapped setter, so a real change also marks the form dirty and
                // runs the ForwardingAgentCmpId hooks.
                ForwardingAgentCmpId = null;
            }
            else
            {
                ForwardingCompany = null;
            }

            if (NotInCompanyListChanged != null)
            {
                // Listeners receive the new state as the argument, after ForwardingCompany has
                // already been created or cleared.
                NotInCompanyListChanged.Invoke(NotInCompanyList);
            }
            RaiseExternalChanges();

            if (ForwardingCompany != null)
                ForwardingCompany.SetStartMarkDirty();
        }

        /// <summary>
        /// For example, an entity with three landing items at construction enables the command,
        /// while an empty or null list leaves it disabled.
        /// </summary>
        private bool CanViewMappedLandingItems()
        {
            return MappedLandingItemsCount > 0;
        }

        private void ViewMappedLandingItems()
        {
            // Entity must not be null here. The command is enabled only when items were counted,
            // which requires an entity.
            VMService.ModuleNavigationService.Common.NavigateToCommonMappedLandingFormItemDialog(NavigationContext, new CommonViewNavigationParameter()
            {
                VesselId = VesId,
                SharedObject = Entity.LandingItems,
                SelectedItem = Entity
            });
        }

        #endregion

        /// <summary>
        /// Does nothing when no details are cached. Otherwise the view model is cleaned up and
        /// cleared through the property, which notifies the view, and the next fetch or copy loads
        /// the details again.
        /// </summary>
        private void CleanupForwardingCompanyDetails()
        {
            if (_forwardingCompanyDetails != null)
            {
                _forwardingCompanyDetails.Cleanup();
                ForwardingCompanyDetails = null;
            }
        }

        /// <summary>
        /// Same teardown for the landed-with company details.
        /// </summary>
        private void CleanupLandedWithCompanyDetails()
        {
            if (_landedWithCompanyDetails != null)
            {
                _landedWithCompanyDetails.Cleanup();
                LandedWithCompanyDetails = null;
            }
        }

        #endregion private/protected methods

        /// <summary>
        /// The messenger registration is removed first, so no port call can arrive while the
        /// children are being torn down. Backing fields are cleared directly so that no change
        /// notifications are raised during disposal.
        /// </summary>
        public override void Cleanup()
        {
            // Must use the same token and handler as the registration in OnInitialised, otherwise
            // that registration stays in place.
            Messenger.Default.Unregister<PortPlanningReportViewModel>(this, ID, OnSelectedPortCallChanged);

            if (_attachments != null)
            {
                // The handlers are detached before the collection is cleaned up, so events it
                // raises while tearing down no longer reach this view model.
                Attachments.OnDocumentCollectionChanged -= OnDocumentCollectionChanged;
                Attachments.OnPropertyValuesChanged -= OnPropertyValuesChanged;
                _attachments.Cleanup();
                _attachments = null;
            }

            if (ExternalChanges != null)
                ExternalChanges = null;

            CleanupLandedWithCompanyDetails();
            CleanupForwardingCompanyDetails();

            // The header, like the cached company view models and the forwarding company, gets
            // Cleanup before its reference is dropped.
            if (_portHeader != null)
            {
                _portHeader.Cleanup();
                _portHeader = null;
            }

            if (_forwardingCompany != null)
            {
                _forwardingCompany.Cleanup();
                _forwardingCompany = null;
            }

            #region Command Cleanup
            // The commands are dropped so that a later access creates new instances instead of
            // holding delegates into this disposed object.
            _getForwardingCompanyDetailsCommand = null;
            _getLandedWithCompanyDetailsCommand = null;
            _copyForwardingCompanyDetailsCommand = null;
            _copyLandedWithDetailsCommand = null;
            _copyAgentDetailCommand = null;
            _linkPortCallCommand = null;
            _viewMappedLandingItemCommand = null;
            #endregion

            #region Actions
            // Dropping the delegates releases the outside handlers that were attached to this view
            // model's actions.
            ReceivedDateChanged = null;
            ExternalChanges = null;
            NotInCompanyListChanged = null;
            #endregion
            // The base class's cleanup runs last, after this class has released everything it
            // owns.
            base.Cleanup();
        }
        /// <summary>
        /// Partial hooks for the wrapped properties, each a Changing and Changed pair; a hook that
        /// is declared but never implemented does nothing when called. PosId has only a Changing
        /// hook here, since its change is handled by the ordinary private OnPosIdChanged.
        /// </summary>
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnLfdIdChanging(ref string value);
        partial void OnLfdIdChanged();
        partial void OnDescriptionChanging(ref string value);
        partial void OnDescriptionChanged();
        partial void OnPosIdChanging(ref string value);
        partial void OnTotalPackagesChanging(ref int? value);
        partial void OnTotalPackagesChanged();
        partial void OnCrewIdChanging(ref string value);
        partial void OnCrewIdChanged();
        partial void OnCrewIdTpChanging(ref string value);
        partial void OnCrewIdTpChanged();
        partial void OnCrewForeNameChanging(ref string value);
        partial void OnCrewForeNameChanged();
        partial void OnCrewMiddleNameChanging(ref string value);
        partial void OnCrewMiddleNameChanged();
        partial void OnCrewSurnameChanging(ref string value);
        partial void OnCrewSurnameChanged();
        partial void OnCrewRankIdChanging(ref string value);
        partial void OnCrewRankIdChanged();
        partial void OnCrewRankDescriptionChanging(ref string value);
        partial void OnCrewRankDescriptionChanged();
        partial void OnLandingDateChanging(ref DateTime? value);
        partial void OnLandingDateChanged();
        partial void OnCommentChanging(ref string value);
        partial void OnCommentChanged();
        partial void OnLandedWithAgentNameChanging(ref string value);
        partial void OnLandedWithAgentNameChanged();
        partial void OnLandedWithAgentPositionChanging(ref string value);
        partial void OnLandedWithAgentPositionChanged();
        partial void OnLandedWithAgentCmpIdChanging(ref string value);
        partial void OnLandedWithAgentCmpIdChanged();
        partial void OnLandedWithAgentCompanyNameChanging(ref string value);
        partial void OnLandedWithAgentCompanyNameChanged();
        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged();
        partial void OnStatusShortCodeChanging(ref string value);
        partial void OnStatusShortCodeChanged();
        partial void OnStausDescriptionChanging(ref string value);
        partial void OnStausDescriptionChanged();
        partial void OnForwardingAgentNameChanging(ref string value);
        partial void OnForwardingAgentNameChanged();
        partial void OnForwardingAgentCmpIdChanging(ref string value);
        partial void OnForwardingAgentCmpIdChanged();
        partial void OnForwardingAgentCompanyNameChanging(ref string value);
        partial void OnForwardingAgentCompanyNameChanged();
        partial void OnMlaIdTypeChanging(ref string value);
        partial void OnMlaIdTypeChanged();
        partial void OnTypeDescriptionChanging(ref string value);
        partial void OnTypeDescriptionChanged();
        partial void OnLandingPortIdChanging(ref string value);
        partial void OnLandingPortIdChanged();
        partial void OnLandingPortNameChanging(ref string value);
        partial void OnLandingPortNameChanged();
        partial void OnCountryNameChanging(ref string value);
        partial void OnCountryNameChanged();
        partial void OnLandingPortStatusChanging(ref string value);
        partial void OnLandingPortStatusChanged();
        partial void OnDateOfArrivalChanging(ref DateTime? value);
        partial void OnDateOfArrivalChanged();
        partial void OnReceivedDateChanging(ref DateTime? value);
        partial void OnReceivedDateChanged();
        partial void OnLandingFormReferenceNumberChanging(ref string value);
        partial void OnLandingFormReferenceNumberChanged();
    }
}
