/*
 * Exposes a SaveCatalogueRequest entity as a bindable, validated view model for creating or
 * editing a catalogue. Every wrapped property reads from and writes to the entity. A write that
 * changes the value calls AddConditionalIsDirty, and PropertyChanged is raised on each write once
 * an entity exists. Changing the name starts an asynchronous server check whose answer is stored
 * in IsCatNameExist, which the name validation rule reads. Changing the type updates IsSparePart
 * and invokes the OnCatalogueTypeChanged callback. A blank CatalogueId marks a new catalogue,
 * which gets defaults in OnInitialised and is the only case checked for a duplicate name.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Linq.Expressions;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.Purchasing;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Purchasing;
    using EvraTo.Framework.Common.Model.Purchasing;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// ViewModel for save sparepart catalogue.
    /// </summary>
    public partial class SaveCatalogueRequestViewModel : BaseEntityWrapper<SaveCatalogueRequest>
    {
        #region Private fields

        private bool _isSchedule;
        private string _durationId;
        /// <summary>
        /// Backing store for IsCatNameExist. OnCatalogueNameChanged resets it to false,
        /// ValidatecatalogueName sets it to true at the start of each call, and then sets it to the
        /// server's answer if the check completes.
        /// </summary>
        private bool _isCatNameExist;
        /// <summary>
        /// Backing store for IsSparePart, written only by OnTypeChanged and false until the type
        /// first changes through the Type setter.
        /// </summary>
        private bool _isSparePart;

        #endregion Private fields

        #region  Public Properties

        /// <summary>
        /// Gets or sets the catalogue id.
        /// </summary>
        public string CatalogueId
        {
            get
            {
                // A blank id is how the rest of the class recognises a new catalogue: it drives
                // the defaults in OnInitialised, the server name check and the duplicate-name
                // message.
                return Entity?.CatalogueId;
            }

            set
            {
                // Every wrapped setter has this shape. With no entity the value is dropped and no
                // notification is sent. Otherwise the entity is written and AddConditionalIsDirty
                // is called only when object.Equals reports a difference, while
                // RaisePropertyChanged fires on every set, including an unchanged one.
                if (Entity != null)
                {
                    if (!Equals(Entity.CatalogueId, value))
                    {
                        Entity.CatalogueId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CatalogueId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the catalogue name.
        /// </summary>
        public string CatalogueName
        {
            get
            {
                return Entity?.CatalogueName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CatalogueName, value))
                    {
                        Entity.CatalogueName = value;
                        AddConditionalIsDirty();
                        // Only a real change reaches the handler, so setting the same name again
                        // does not start another server check. The handler runs before
                        // PropertyChanged is raised, so by then IsCatNameExist is already back to
                        // true and the check is in flight.
                        this.OnCatalogueNameChanged();
                    }

                    this.RaisePropertyChanged(() => this.CatalogueName);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is active.
        /// </summary>
        public bool IsActive
        {
            get
            {
                // Reads false when no entity is wrapped, so a binding cannot tell a missing entity
                // from an inactive one.
                return Entity != null ? Entity.IsActive : false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsActive);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is replicate to all vessels.
        /// </summary>
        public bool IsReplicateToAllVes
        {
            get
            {
                return Entity != null ? Entity.IsReplicateToAllVes : false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsReplicateToAllVes, value))
                    {
                        Entity.IsReplicateToAllVes = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsReplicateToAllVes);
                }
            }
        }
        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        public PurchaseOrderType Type
        {
            get
            {
                // Without an entity this yields the PurchaseOrderType value 0.
                return Entity != null ? Entity.Type : 0;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Type, value))
                    {
                        Entity.Type = value;
                        AddConditionalIsDirty();
                        // Runs only on a real change, so IsSparePart and the
                        // OnCatalogueTypeChanged callback are not re-fired when the same type is
                        // set again.
                        this.OnTypeChanged();
                    }

                    this.RaisePropertyChanged(() => this.Type);
                }
            }
        }

        /// <summary>
        /// Gets or sets the maker.
        /// </summary>
        public string Maker
        {
            get
            {
                return Entity?.Maker;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Maker, value))
                    {
                        Entity.Maker = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Maker);
                }
            }
        }

        /// <summary>
        /// Gets or sets the model.
        /// </summary>
        public string Model
        {
            get
            {
                return Entity?.Model;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Model, value))
                    {
                        Entity.Model = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Model);
                }
            }
        }

        /// <summary>
        /// Gets or sets the serial number.
        /// </summary>
        public string SerialNumber
        {
            get
            {
                return Entity?.SerialNumber;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SerialNumber, value))
                    {
                        Entity.SerialNumber = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SerialNumber);
                }
            }
        }

        /// <summary>
        /// Gets or sets the items XML.
        /// </summary>
        public string ItemsXml
        {
            get
            {
                return Entity?.ItemsXml;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ItemsXml, value))
                    {
                        Entity.ItemsXml = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ItemsXml);
                }
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is new duration.
        /// </summary>
        public bool IsNewDuration
        {
            get
            {
                return Entity != null ? Entity.IsNewDuration : false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsNewDuration, value))
                    {
                        Entity.IsNewDuration = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsNewDuration);
                }
            }
        }
        /// <summary>
        /// Gets or sets the catalogue status id.
        /// </summary>
        public string CatalogueStatusId
        {
            get
            {
                return Entity?.CatalogueStatusId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CatalogueStatusId, value))
                    {
                        Entity.CatalogueStatusId = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CatalogueStatusId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the suppliers XML.
        /// </summary>
        /// <value>
        /// The suppliers XML.
        /// </value>
        public string SuppliersXml
        {
            get
            {
                return Entity?.SuppliersXml;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SuppliersXml, value))
                    {
                        Entity.SuppliersXml = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SuppliersXml);
                }
            }
        }
        /// <summary>
        /// Equals compares the nullable values, so writing null over null counts as unchanged and
        /// does not mark the view model dirty.
        /// </summary>
        public DateTime? StartDate
        {
            get
            {
                // StartDate and ExpiryDate are validated against each other in AddValidationRule,
                // and either may be null here.
                return Entity?.StartDate;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.StartDate);
                }
            }
        }

        public DateTime? ExpiryDate
        {
            get
            {
                return Entity?.ExpiryDate;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExpiryDate, value))
                    {
                        Entity.ExpiryDate = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ExpiryDate);
                }
            }
        }

        public string CurrencyID
        {
            get
            {
                return Entity?.CurrencyID;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrencyID, value))
                    {
                        Entity.CurrencyID = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CurrencyID);
                }
            }
        }

        public string CatalogueDurationId
        {
            get
            {
                return Entity?.CatalogueDurationId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CatalogueDurationId, value))
                    {
                        Entity.CatalogueDurationId = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CatalogueDurationId);
                }
            }
        }

        public bool IsContract
        {
            get
            {
                return Entity != null ? Entity.IsContract : false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsContract, value))
                    {
                        Entity.IsContract = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsContract);
                }
            }
        }

        public string PTOMCategoryId
        {
            get
            {
                return Entity?.PTOMCategoryId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PTOMCategoryId, value))
                    {
                        Entity.PTOMCategoryId = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PTOMCategoryId);
                }
            }
        }

        public string XmlAttachments
        {
            get
            {
                return Entity?.XmlAttachments;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.XmlAttachments, value))
                    {
                        Entity.XmlAttachments = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.XmlAttachments);
                }
            }
        }

        public string CatalogueUrl
        {
            get
            {
                return Entity?.CatalogueUrl;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CatalogueUrl, value))
                    {
                        Entity.CatalogueUrl = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CatalogueUrl);
                }
            }
        }

        public string CatalogueEquipmentName
        {
            get
            {
                return Entity?.CatalogueEquipmentName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CatalogueEquipmentName, value))
                    {
                        Entity.CatalogueEquipmentName = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CatalogueEquipmentName);
                }
            }
        }

        /// <summary>
        /// Null comes back both when there is no entity and when the entity holds null, so the
        /// value alone does not tell these cases apart.
        /// </summary>
        public bool? GotoMarketPlace
        {
            get
            {
                return Entity?.GotoMarketPlace;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GotoMarketPlace, value))
                    {
                        Entity.GotoMarketPlace = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.GotoMarketPlace);
                }
            }
        }
        #endregion  Public Properties

        #region  Public events

        /// <summary>
        /// Invoked when the catalogue type changed.
        /// </summary>
        public Action OnCatalogueTypeChanged;

        #endregion  Public events

        #region  Public methods and event handlers

        /// <summary>
        /// Adds the validation rules and sets the defaults for a new catalogue.
        /// </summary>
        private void OnInitialised()
        {
            // For a new catalogue, the rules are registered before the default values below are
            // written.
            this.AddValidationRule();
            // These assignments go through the setters, so each one calls AddConditionalIsDirty
            // when it differs from the entity's current value. The Type assignment also runs
            // OnTypeChanged, which updates IsSparePart and invokes OnCatalogueTypeChanged if a
            // handler is attached.
            if (string.IsNullOrWhiteSpace(CatalogueId))
            {
                this.IsActive = true;
                this.Type = PurchaseOrderType.Solas;
            }
        }
        /// <summary>
        /// Called when the catalogue name changed.
        /// </summary>
        private void OnCatalogueNameChanged()
        {
            // Clears the flag left by the previous name. ValidatecatalogueName immediately sets it
            // back to true, so the new name reads as taken until the server answers.
            this.IsCatNameExist = false;
            if (string.IsNullOrWhiteSpace(CatalogueId))
            {
                // A new catalogue gets a second AddConditionalIsDirty call here, after the one
                // already made in the CatalogueName setter.
                this.AddConditionalIsDirty();
            }
            // The task is not awaited, so the setter returns once the check reaches its first
            // await. The result arrives later through IsCatNameExist and its PropertyChanged
            // notification.
            var task = this.ValidatecatalogueName();
        }
        /// <summary>
        /// Called when the catalogue type changed.
        /// </summary>
        private void OnTypeChanged()
        {
            // IsSparePart is updated before the callback runs, so a handler that reads it sees the
            // new type. The null-conditional call makes a missing handler harmless.
            this.IsSparePart = this.Type == PurchaseOrderType.SparePart;
            this.OnCatalogueTypeChanged?.Invoke();
        }

        /// <summary>
        /// add validation rules.
        /// </summary>
        private void AddValidationRule()
        {
            // A blank name is reported before a duplicate. The duplicate message appears only for
            // a new catalogue, so the true flag that ValidatecatalogueName leaves when CatalogueId
            // is set never becomes an error.
            this.AddPropertyValidation(() => this.CatalogueName, () =>
            {
                if (string.IsNullOrWhiteSpace(this.CatalogueName))
                {
                    return "Catalogue name is mandatory.";
                }
                else if (this.IsCatNameExist && string.IsNullOrWhiteSpace(CatalogueId))
                {
                    return "Catalogue name already exists.";
                }
                return null;
            });
            this.AddPropertyValidation(() => this.Type, () =>
            {
                if (this.Type == null)
                {
                    return "Catalogue type is mandatory.";
                }
                return null;
            });

            // A null start date is rejected here, whereas ExpiryDate may stay null.
            this.AddPropertyValidation(() => this.StartDate, () =>
            {
                if (this.StartDate == null)
                {
                    return "From date should not be empty.";
                }

                // This is a lifted comparison on nullables. With ExpiryDate null the result is
                // false, so an open-ended catalogue passes. A start on the 10th with an expiry on
                // the 5th fails here.
                if (this.StartDate > this.ExpiryDate)
                {
                    return "From Date cannot be greater than or equal to To Date.";
                }

                return null;
            });

            this.AddPropertyValidation(() => this.ExpiryDate, () =>
            {
                // When StartDate is null the lifted comparison is also false, so this rule passes
                // and the StartDate rule reports the missing date instead.
                if (this.ExpiryDate != null && this.ExpiryDate < this.StartDate)
                {
                    return "To Date cannot be less than or equal to From date.";
                }

                return null;
            });
        }
        /// <summary>
        /// Checks whether the catalogue name already exists.
        /// </summary>
        /// <returns></returns>
        private async Task ValidatecatalogueName()
        {
            // This is set before the guard, so a blank name or an existing id leaves the flag
            // true. The CatalogueName rule gives that flag no effect in either case.
            this.IsCatNameExist = true;
            if (!string.IsNullOrWhiteSpace(this.CatalogueName) && string.IsNullOrWhiteSpace(CatalogueId))
            {
                this.AddIsBusy();

                // The token is released and taken again before each request, so this call runs
                // under the token current at that moment. A cancellation lands in the first catch
                // and keeps the provisional true.
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();

                try
                {
                    // The guard above ensures CatalogueId is blank whenever this request is built.
                    var request = new CheckCatalogueNameExistsRequest
                    {
                        CatalogueName = this.CatalogueName,
                        CatalogueId = this.CatalogueId
                    };
                    // The server's boolean replaces the provisional true. Within this method, only
                    // this line can make the flag false.
                    this.IsCatNameExist = await this.VMService.DataService.PurchasingDataserviceAPI.CheckCatalogueNameExists(request, token);
                }
                catch (OperationCanceledException)
                {
                    // Do nothing
                }
                catch (Exception)
                {
                    // The name keeps counting as taken when the server gives no answer.
                }

                // This pairs with AddIsBusy above and is also reached after a cancelled or failed check.
                this.RemoveIsBusy();
            }
        }
        /// <summary>
        /// Clean up the events.
        /// </summary>
        public override void Cleanup()
        {
            // Dropping the delegate releases the reference to its handler. Any later type change
            // then invokes nothing, thanks to the null-conditional call in OnTypeChanged.
            if (this.OnCatalogueTypeChanged != null)
            {
                this.OnCatalogueTypeChanged = null;
            }
            base.Cleanup();
        }
        #endregion  Public methods and event handlers

        /// <summary>
        /// Unlike the wrapped properties, this lives only on the view model. It touches neither the
        /// entity nor the dirty state, and it raises PropertyChanged on every assignment, even an
        /// unchanged one.
        /// </summary>
        public bool IsCatNameExist
        {
            get { return _isCatNameExist; }
            set
            {
                _isCatNameExist = value;
                RaisePropertyChanged(() => IsCatNameExist);
            }
        }

        /// <summary>
        /// Holds the result of the last OnTypeChanged call: true when the type was set to
        /// SparePart. It starts false and, like IsCatNameExist, raises on every assignment without
        /// an equality check.
        /// </summary>
        public bool IsSparePart
        {
            get { return _isSparePart; }
            set
            {
                _isSparePart = value;
                RaisePropertyChanged(() => IsSparePart);
            }
        }
    }
}
