/*
 * Wraps a SQLMakerDatabaseContract for data binding, exposing text fields, four integer counts and
 * an active flag that read from and write through to the contract. Every setter skips all work
 * when no contract is attached and lets a Changing hook adjust the value by reference. When
 * object.Equals sees a difference, it writes the value, calls AddConditionalIsDirty and runs a
 * Changed hook, and it raises the change notification in every case. Constructors either wrap a
 * supplied contract or create a new one; those taking a context end with OnInitialised, and only
 * the new-contract path runs OnCreated first. The class is not partial, so its empty hooks have no
 * other declaration that could give them behaviour.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.MarineMaintenance
{
    public class SQLMakerDatabaseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Framework.Common.Module.ViewModel.Data.SQLMakerDatabaseContract>
    {
        public string MakerName
        {
            get
            {
                // Returns null while no contract is attached, which looks the same as a contract
                // whose MakerName is null.
                return this.Entity != null ? this.Entity.MakerName : null;
            }

            set
            {
                // Without a contract, the assignment is ignored and no notification is raised, so
                // a bound field may keep showing the typed text.
                if (this.Entity != null)
                {
                    // Runs before the comparison, so a value the hook rewrites through ref is what
                    // gets compared, stored and reported.
                    this.OnMakerNameChanging(ref value);

                    // Strings compare by content, so for example writing "Acme" over "Acme" skips
                    // the write, the dirty call and OnMakerNameChanged.
                    if (!object.Equals(this.Entity.MakerName, value))
                    {
                        this.Entity.MakerName = value;
                        this.AddConditionalIsDirty();

                        this.OnMakerNameChanged();
                    }
                    // Raised even when nothing changed, as long as a contract is attached.
                    this.RaisePropertyChanged(() => this.MakerName);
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
                    this.OnCountryNameChanging(ref value);

                    if (!object.Equals(this.Entity.CountryName, value))
                    {
                        this.Entity.CountryName = value;
                        this.AddConditionalIsDirty();

                        this.OnCountryNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.CountryName);
                }
            }
        }

        /// <summary>
        /// CntId and CountryName are stored independently; setting one never updates the other.
        /// </summary>
        public string CntId
        {
            get
            {
                return this.Entity != null ? this.Entity.CntId : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    this.OnCntIdChanging(ref value);

                    if (!object.Equals(this.Entity.CntId, value))
                    {
                        this.Entity.CntId = value;
                        this.AddConditionalIsDirty();

                        this.OnCntIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.CntId);
                }
            }
        }

        public string MakerId
        {
            get
            {
                return this.Entity != null ? this.Entity.MakerId : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    this.OnMakerIdChanging(ref value);

                    if (!object.Equals(this.Entity.MakerId, value))
                    {
                        this.Entity.MakerId = value;
                        this.AddConditionalIsDirty();

                        this.OnMakerIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.MakerId);
                }
            }
        }

        public int MappedSupplierCount
        {
            get
            {
                // A missing contract reads as 0, which cannot be told apart from a stored count of
                // zero.
                return this.Entity != null ? this.Entity.MappedSupplierCount : default(int);
            }

            set
            {
                if (this.Entity != null)
                {
                    this.OnMappedSupplierCountChanging(ref value);

                    // Both ints are boxed before object.Equals, which still compares their values,
                    // so writing 5 over 5 is treated as no change.
                    if (!object.Equals(this.Entity.MappedSupplierCount, value))
                    {
                        this.Entity.MappedSupplierCount = value;
                        // Reached only on a real change, so repeated equal assignments from a
                        // binding do not repeat the dirty call.
                        this.AddConditionalIsDirty();

                        this.OnMappedSupplierCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.MappedSupplierCount);
                }
            }
        }

        public int MappedDesignerCount
        {
            get
            {
                // Like the other counts, this has no range check here, so negative or very large
                // values are stored as given.
                return this.Entity != null ? this.Entity.MappedDesignerCount : default(int);
            }

            set
            {
                if (this.Entity != null)
                {
                    this.OnMappedDesignerCountChanging(ref value);

                    if (!object.Equals(this.Entity.MappedDesignerCount, value))
                    {
                        this.Entity.MappedDesignerCount = value;
                        this.AddConditionalIsDirty();

                        this.OnMappedDesignerCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.MappedDesignerCount);
                }
            }
        }

        public int MappedModelCount
        {
            get
            {
                return this.Entity != null ? this.Entity.MappedModelCount : default(int);
            }

            set
            {
                if (this.Entity != null)
                {
                    this.OnMappedModelCountChanging(ref value);

                    if (!object.Equals(this.Entity.MappedModelCount, value))
                    {
                        this.Entity.MappedModelCount = value;
                        this.AddConditionalIsDirty();

                        this.OnMappedModelCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.MappedModelCount);
                }
            }
        }

        public int UsageCount
        {
            get
            {
                // A missing contract reads as 0 here too.
                return this.Entity != null ? this.Entity.UsageCount : default(int);
            }

            set
            {
                if (this.Entity != null)
                {
                    this.OnUsageCountChanging(ref value);

                    if (!object.Equals(this.Entity.UsageCount, value))
                    {
                        this.Entity.UsageCount = value;
                        this.AddConditionalIsDirty();

                        this.OnUsageCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.UsageCount);
                }
            }
        }

        public bool IsActive
        {
            get
            {
                // Reads false with no contract attached, the same as a record that is stored as
                // inactive.
                return this.Entity != null ? this.Entity.IsActive : default(bool);
            }

            set
            {
                if (this.Entity != null)
                {
                    this.OnIsActiveChanging(ref value);

                    // For example, setting true when the contract already holds true skips the
                    // write and the dirty call but still notifies.
                    if (!object.Equals(this.Entity.IsActive, value))
                    {
                        this.Entity.IsActive = value;
                        this.AddConditionalIsDirty();

                        this.OnIsActiveChanged();
                    }
                    this.RaisePropertyChanged(() => this.IsActive);
                }
            }
        }

        /// <summary>
        /// Stored as given, since the hook makes no format check on the address before comparison.
        /// </summary>
        public string Email
        {
            get
            {
                return this.Entity != null ? this.Entity.Email : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    this.OnEmailChanging(ref value);

                    if (!object.Equals(this.Entity.Email, value))
                    {
                        this.Entity.Email = value;
                        this.AddConditionalIsDirty();

                        this.OnEmailChanged();
                    }
                    this.RaisePropertyChanged(() => this.Email);
                }
            }
        }

        public string Mobile
        {
            get
            {
                return this.Entity != null ? this.Entity.Mobile : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    this.OnMobileChanging(ref value);

                    // An empty string and null differ under object.Equals, so clearing a field
                    // from "" to null counts as a change.
                    if (!object.Equals(this.Entity.Mobile, value))
                    {
                        this.Entity.Mobile = value;
                        this.AddConditionalIsDirty();

                        this.OnMobileChanged();
                    }
                    this.RaisePropertyChanged(() => this.Mobile);
                }
            }
        }

        public string Telephone
        {
            get
            {
                return this.Entity != null ? this.Entity.Telephone : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    this.OnTelephoneChanging(ref value);

                    if (!object.Equals(this.Entity.Telephone, value))
                    {
                        this.Entity.Telephone = value;
                        this.AddConditionalIsDirty();

                        this.OnTelephoneChanged();
                    }
                    this.RaisePropertyChanged(() => this.Telephone);
                }
            }
        }

        /// <summary>
        /// Wraps an existing contract, with isStartMarkingDirty defaulted to true.
        /// </summary>
        public SQLMakerDatabaseViewModel(EvraTo.Framework.Common.Module.ViewModel.Data.SQLMakerDatabaseContract entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the base's third argument, where the new-contract constructor passes
        /// true, and does not run OnCreated.
        /// </summary>
        public SQLMakerDatabaseViewModel(EvraTo.Framework.Common.Module.ViewModel.Data.SQLMakerDatabaseContract entity, EvraTo.Framework.Common.Services.INavigationContext context, System.Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true and lets the next constructor create the contract.
        /// </summary>
        public SQLMakerDatabaseViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates an empty contract for the base, then runs OnCreated before OnInitialised.
        /// </summary>
        public SQLMakerDatabaseViewModel(EvraTo.Framework.Common.Services.INavigationContext context, System.Boolean isStartMarkingDirty)
            : base(new EvraTo.Framework.Common.Module.ViewModel.Data.SQLMakerDatabaseContract(), context, true, isStartMarkingDirty, true)
        {
            this.OnCreated();
            this.OnInitialised();
        }

        /// <summary>
        /// Runs no hooks; the base's parameterless setup is all that happens.
        /// </summary>
        public SQLMakerDatabaseViewModel()
            : base()
        {
        }

        /// <summary>
        /// This is empty, so the constructors that call it add nothing beyond the base setup.
        /// </summary>
        private void OnInitialised()
        {
        }

        /// <summary>
        /// This is empty, so a newly created contract keeps its default field values.
        /// </summary>
        private void OnCreated()
        {
        }

        /// <summary>
        /// The Changing hooks in this class are empty, so each value reaches the comparison exactly
        /// as passed.
        /// </summary>
        private void OnTelephoneChanging(ref string value)
        {
        }

        /// <summary>
        /// The Changed hooks are empty, so a real change results only in the write, the dirty call
        /// and the notification.
        /// </summary>
        private void OnTelephoneChanged()
        {
        }

        private void OnMobileChanging(ref string value)
        {
        }

        private void OnMobileChanged()
        {
        }

        private void OnEmailChanging(ref string value)
        {
        }

        private void OnEmailChanged()
        {
        }

        /// <summary>
        /// Receives the flag by reference ahead of the comparison; as written it leaves it
        /// unchanged.
        /// </summary>
        private void OnIsActiveChanging(ref bool value)
        {
        }

        private void OnIsActiveChanged()
        {
        }

        /// <summary>
        /// Receives the count by reference ahead of the comparison; as written it leaves it
        /// unchanged, so any integer is stored.
        /// </summary>
        private void OnUsageCountChanging(ref int value)
        {
        }

        private void OnUsageCountChanged()
        {
        }

        private void OnMappedModelCountChanging(ref int value)
        {
        }

        private void OnMappedModelCountChanged()
        {
        }

        private void OnMappedDesignerCountChanging(ref int value)
        {
        }

        private void OnMappedDesignerCountChanged()
        {
        }

        private void OnMappedSupplierCountChanging(ref int value)
        {
        }

        private void OnMappedSupplierCountChanged()
        {
        }

        private void OnMakerIdChanging(ref string value)
        {
        }

        private void OnMakerIdChanged()
        {
        }

        private void OnCntIdChanging(ref string value)
        {
        }

        private void OnCntIdChanged()
        {
        }

        private void OnCountryNameChanging(ref string value)
        {
        }

        private void OnCountryNameChanged()
        {
        }

        /// <summary>
        /// This is the last Changing hook; like the rest, it leaves the maker name as the caller
        /// passed it.
        /// </summary>
        private void OnMakerNameChanging(ref string value)
        {
        }

        private void OnMakerNameChanged()
        {
        }
    }
}
