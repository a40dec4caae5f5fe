/*
 * Wraps a MakerSupplierDetail record for binding: each supplier property reads from and writes to
 * the wrapped Entity, marks the wrapper dirty through the base class only when a value really
 * changes, and raises PropertyChanged. Each row also keeps its own list of selected offices. The
 * two office commands open the responsible-office screen, passing this row's ID, the current
 * office list and the row itself. That screen answers with a List<string> sent on the MVVM Light
 * messenger using the row's ID as token. SetSelectedOffices stores the reply and recounts it, and
 * Cleanup unregisters that listener before it releases the lists.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MakerSupplierDetailViewModel : BaseEntityWrapper<Contracts.Custom.MakerMaintainer.MakerSupplierDetail>
    {
        //for view mode
        private int _selectedCompanyCount;
        /// <summary>
        /// Holds the list reference exactly as the messenger reply delivered it, so this row and
        /// the sender share the same list object. It stays null until a reply arrives or a caller
        /// sets SelectedOffices.
        /// </summary>
        private List<string> _selectedOffices;
        /// <summary>
        /// Nothing in this class fills this list; it is only exposed for binding, and Cleanup
        /// empties it and drops it.
        /// </summary>
        private List<MakerSupplierDetailViewModel> _bindSupplierList;
        private bool _isInitialised;
        private bool _isSelected;
        #region SUPPLIER PROPERTIES

        /// <summary>
        /// Every supplier property below follows the same pattern: the getter returns null, 0 or
        /// false when there is no Entity, and the setter writes through to Entity.
        /// </summary>
        public string SupplierId
        {
            get => Entity?.SupplierId;
            set
            {
                // With no Entity the assignment is dropped without notice: nothing is stored,
                // nothing is marked dirty and no PropertyChanged is raised.
                if (Entity != null)
                {
                    // Object.Equals compares strings by value, so assigning "ABC" over "ABC"
                    // leaves the dirty state untouched and only real edits count as changes.
                    if (!Equals(Entity.SupplierId, value))
                    {
                        Entity.SupplierId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value did not change, so bound controls re-read the
                    // property after every assignment.
                    RaisePropertyChanged(() => SupplierId);
                }
            }
        }

        public string MakerId
        {
            get => Entity?.MakerId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakerId, value))
                    {
                        Entity.MakerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerId);
                }
            }
        }

        public string SupplierName
        {
            get => Entity?.SupplierName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierName, value))
                    {
                        Entity.SupplierName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierName);
                }
            }
        }

        public string CountryId
        {
            get => Entity?.CountryId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CountryId, value))
                    {
                        Entity.CountryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountryId);
                }
            }
        }

        public string CountryName
        {
            get => Entity?.CountryName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CountryName, value))
                    {
                        Entity.CountryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountryName);
                }
            }
        }

        public string SupplierType
        {
            get => Entity?.SupplierType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierType, value))
                    {
                        Entity.SupplierType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierType);
                }
            }
        }

        public string ProcurementType
        {
            get => Entity?.ProcurementType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProcurementType, value))
                    {
                        Entity.ProcurementType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProcurementType);
                }
            }
        }

        public string CurrencyId
        {
            get => Entity?.CurrencyId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrencyId, value))
                    {
                        Entity.CurrencyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrencyId);
                }
            }
        }

        public string PurchasingOfficeId
        {
            get => Entity?.PurchasingOfficeId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PurchasingOfficeId, value))
                    {
                        Entity.PurchasingOfficeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PurchasingOfficeId);
                }
            }
        }

        public string PurchasingOffice
        {
            get => Entity?.PurchasingOffice;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PurchasingOffice, value))
                    {
                        Entity.PurchasingOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PurchasingOffice);
                }
            }
        }

        /// <summary>
        /// A missing Entity reads as 0 rather than null, because the property is a non-nullable
        /// int.
        /// </summary>
        public int MappedMakerCount
        {
            get => Entity?.MappedMakerCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MappedMakerCount, value))
                    {
                        Entity.MappedMakerCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MappedMakerCount);
                }
            }
        }

        public string TechnicalOfficeId
        {
            get => Entity?.TechnicalOfficeId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TechnicalOfficeId, value))
                    {
                        Entity.TechnicalOfficeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TechnicalOfficeId);
                }
            }
        }

        public string TechnicalOffice
        {
            get => Entity?.TechnicalOffice;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TechnicalOffice, value))
                    {
                        Entity.TechnicalOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TechnicalOffice);
                }
            }
        }

        /// <summary>
        /// Reads as false when there is no Entity, so a row without data never shows as deleted.
        /// </summary>
        public bool IsDeleted
        {
            get => Entity?.IsDeleted ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }


        public string MslId
        {
            get => Entity?.MslId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MslId, value))
                    {
                        Entity.MslId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MslId);
                }
            }
        }

        public string Town
        {
            get => Entity?.Town;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Town, value))
                    {
                        Entity.Town = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Town);
                }
            }
        }

        /// <summary>
        /// Nullable: null is passed through as it is. Assigning null over null counts as equal and
        /// does not mark the row dirty.
        /// </summary>
        public bool? IsBELVITO
        {
            get => Entity?.IsBELVITO;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsBELVITO, value))
                    {
                        Entity.IsBELVITO = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsBELVITO);
                }
            }
        }

        public string Address
        {
            get => Entity?.Address;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Address, value))
                    {
                        Entity.Address = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Address);
                }
            }
        }

        public string Telephone
        {
            get => Entity?.Telephone;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Telephone, value))
                    {
                        Entity.Telephone = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Telephone);
                }
            }
        }

        public string Fax
        {
            get => Entity?.Fax;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Fax, value))
                    {
                        Entity.Fax = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Fax);
                }
            }
        }

        public string Email
        {
            get => Entity?.Email;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Email, value))
                    {
                        Entity.Email = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Email);
                }
            }
        }

        public string Web
        {
            get => Entity?.Web;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Web, value))
                    {
                        Entity.Web = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Web);
                }
            }
        }

        #endregion SUPPLIER PROPERTIES

        /// <summary>
        /// Public backing fields for the two commands; each command is built on first read of its
        /// property and the same instance is returned after that.
        /// </summary>
        public RelayCommand _mappedOfficeCommand;
        public RelayCommand _viewOfficeCommand;
        /// <summary>
        /// Starts from a new, empty MakerSupplierDetail, and its third base argument is true,
        /// whereas the other constructor passes false.
        /// </summary>
        public MakerSupplierDetailViewModel(INavigationContext context,
                                                        bool isStartMarkingDirty)
            : base(new Contracts.Custom.MakerMaintainer.MakerSupplierDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity instead of creating one, so property reads return that entity's
        /// current values at once.
        /// </summary>
        public MakerSupplierDetailViewModel(Contracts.Custom.MakerMaintainer.MakerSupplierDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        private void OnInitialised()
        {
            // The token is this row's ID, so only messages sent with the same ID reach
            // SetSelectedOffices. With several supplier rows open, each row receives only its own
            // office reply.
            Messenger.Default.Register<List<string>>(this, ID, SetSelectedOffices);
            _isInitialised = true;
            _isInitialised = false;
        }

        #region FOR VIEW MODE
        /// <summary>
        /// Zero reads as "All Offices"; for example, 3 selected offices read as "3 Office(s)".
        /// </summary>
        public string SelectedCompanyMessage
        {
            get
            {
                return _selectedCompanyCount == 0 ? "All Offices" : SelectedCompanyCount.ToString() + " Office(s)";
            }
        }

        public RelayCommand MappedOfficeCommand
        {
            get
            {
                // Built lazily so that repeated binding reads return the same command object.
                return _mappedOfficeCommand ?? (_mappedOfficeCommand = new RelayCommand(NavigateMappedOffice));
            }
        }

        public RelayCommand ViewOfficeCommand
        {
            get
            {
                return _viewOfficeCommand ?? (_viewOfficeCommand = new RelayCommand(NavigateViewOffice));
            }
        }

        /// <summary>
        /// The office screen replies with the offices chosen for this supplier row.
        /// </summary>
        private void SetSelectedOffices(List<string> selectedOffices)
        {
            // Keeps the received list itself, not a copy, and then refreshes the count derived
            // from it.
            SelectedOffices = selectedOffices;
            SetSelectedOfficeCount();
        }

        public void SetSelectedOfficeCount()
        {
            // A null list counts as 0, which the message shows as "All Offices". For example, a
            // reply of ["A","B"] sets the count to 2. After that the row goes through the base
            // class's conditional dirty marking.
            SelectedCompanyCount = SelectedOffices != null ? SelectedOffices.Count : 0;
            AddConditionalIsDirty();
        }

        public void NavigateMappedOffice()
        {
            // Opens the office screen in edit mode; ExistingIds hands over the current list, which
            // may be null, so the screen can preselect it. SharedObject passes this row itself.
            var parameter = new MarineMaintenanceParameter
            {
                ParentId = ID,
                ExistingIds = SelectedOffices,
                IsInViewMode = false,
                IsFromAttach = false,
                SharedObject = this,
            };
            VMService.ModuleNavigationService.MarineMaintenance.NavigateToMapResponsibleOfficeNavigationView(NavigationContext, parameter);
        }
        private void NavigateViewOffice()
        {
            // Same screen and the same data as NavigateMappedOffice, but with IsInViewMode and
            // IsFromAttach both true.
            var parameter = new MarineMaintenanceParameter
            {
                ParentId = ID,
                ExistingIds = SelectedOffices,
                IsInViewMode = true,
                IsFromAttach = true,
                SharedObject = this,
            };
            VMService.ModuleNavigationService.MarineMaintenance.NavigateToMapResponsibleOfficeNavigationView(NavigationContext, parameter);
        }
        #endregion

        public override void Cleanup()
        {
            // Unregistered first with the same type, token and handler used at registration, so no
            // late reply can reset SelectedOffices while it is being cleared.
            Messenger.Default.Unregister<List<string>>(this, ID, SetSelectedOffices);

            if (BindSupplierList != null)
            {
                // Clear empties the list object itself, so any other holder of the same reference,
                // such as the message sender, also sees it empty.
                BindSupplierList.Clear();
                BindSupplierList = null;
            }

            if (SelectedOffices != null)
            {
                SelectedOffices.Clear();
                SelectedOffices = null;
            }
            // The base cleanup runs last, after this class has released its own listener and
            // lists.
            base.Cleanup();
        }

        public int SelectedCompanyCount
        {
            get { return _selectedCompanyCount; }
            set
            {
                // Stores the value without comparing it and raises PropertyChanged on every
                // assignment.
                _selectedCompanyCount = value;
                RaisePropertyChanged(() => SelectedCompanyCount);
            }
        }

        public List<string> SelectedOffices
        {
            get { return _selectedOffices; }
            set
            {
                // The list is kept by reference; changes made to it elsewhere raise no
                // notification here.
                _selectedOffices = value;
                RaisePropertyChanged(() => SelectedOffices);
            }
        }

        public List<MakerSupplierDetailViewModel> BindSupplierList
        {
            get { return _bindSupplierList; }
            set
            {
                _bindSupplierList = value;
                RaisePropertyChanged(() => BindSupplierList);
            }
        }
    }
}
