/*
 * Wraps one CompanyProcurementDetail entity for a view. Entity-backed properties write straight to
 * the entity and mark it dirty only on a real change. The B2B user id, the PucId and the feature
 * flags are held in private fields, which OnInitialised seeds from the first WebUserId and the
 * category mappings. OnInitialised then registers validation and sets _isDataLoaded, and
 * CheckUsernameAlreadyExists does nothing until that flag is set. The check sends B2BuserId and
 * CompanyId to the purchasing data service and stores the answer in IsB2BUsernameExists, which the
 * B2BuserId validation rule reads.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Contracts.DtoClasses.CompanyProcurementDetailTypes;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Entity wrapper class for CompanyProcurementDetail.  Use this class for 
    ///  presentations that deal directly with one CompanyProcurementDetail entity.
    /// </summary>
    public partial class CompanyProcurementDetailViewModel : BaseEntityWrapper<CompanyProcurementDetail>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CompanyProcurementDetailViewModel(CompanyProcurementDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CompanyProcurementDetailViewModel(CompanyProcurementDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public CompanyProcurementDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public CompanyProcurementDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CompanyProcurementDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>[For WCF]Default constructor.</summary>
        public CompanyProcurementDetailViewModel()
        {
        }

        /// <summary>
        /// These fields hold the web user values apart from Entity, and their property setters only
        /// store the value and notify, without marking the entity dirty.
        /// </summary>
        private string _b2BuserId;
        private bool _isPortEnabled;
        private bool _isUseQuotes;
        private bool _isUseInvoice;
        private bool _isUsePoConfirm;
        private bool _isUseFreight;
        private bool _isUseCatering;
        private string _pucId;
        /// <summary>
        /// Holds the result of the last username lookup, or false after a reset, and is read by the
        /// B2BuserId validation rule.
        /// </summary>
        private bool _isB2BUsernameExists;
        /// <summary>
        /// Becomes true only at the end of OnInitialised, so before that CheckUsernameAlreadyExists
        /// just resets the flag and returns.
        /// </summary>
        private bool _isDataLoaded;

        /// <summary>
        /// CompanyId is also sent with B2BuserId in the username existence request.
        /// </summary>
        public string CompanyId
        {
            get { return Entity?.CompanyId; }
            set
            {
                // Without an entity the assignment is dropped and no change notification is
                // raised.
                if (Entity == null) return;

                // The static Equals handles null on either side, so assigning null over null
                // neither writes nor marks the entity dirty.
                if (!Equals(Entity.CompanyId, value))
                {
                    Entity.CompanyId = value;
                    AddConditionalIsDirty();
                }

                // The notification is raised even when the value was unchanged, and the same
                // write, dirty-mark and notify pattern repeats in the properties below.
                RaisePropertyChanged(() => CompanyId);
            }
        }

        public string EcommerceId
        {
            get { return Entity?.EcommerceId; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.EcommerceId, value))
                {
                    Entity.EcommerceId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => EcommerceId);
            }
        }

        public PurchSupplierCategoryMappings PurchSupplierCategoryMappings
        {
            get { return Entity?.PurchSupplierCategoryMappings; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.PurchSupplierCategoryMappings, value))
                {
                    Entity.PurchSupplierCategoryMappings = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PurchSupplierCategoryMappings);
            }
        }

        public SupplierAssessment SupplierAssessment
        {
            get { return Entity?.SupplierAssessment; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.SupplierAssessment, value))
                {
                    Entity.SupplierAssessment = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => SupplierAssessment);
            }
        }

        /// <summary>
        /// The PucId validation rule reads this, and only true makes an empty PucId an error, while
        /// null and false do not.
        /// </summary>
        public bool? IsOneTimeSupplier
        {
            get { return Entity?.IsOneTimeSupplier; }
            set
            {
                if (Entity == null) return;

                // Nullable values compare by value here, so changing null to false counts as a
                // change and marks the entity dirty.
                if (!Equals(Entity.IsOneTimeSupplier, value))
                {
                    Entity.IsOneTimeSupplier = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsOneTimeSupplier);
            }
        }

        public bool? IsSupplierMandatory
        {
            get { return Entity?.IsSupplierMandatory; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.IsSupplierMandatory, value))
                {
                    Entity.IsSupplierMandatory = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsSupplierMandatory);
            }
        }

        public string ProcurementType
        {
            get { return Entity?.ProcurementType; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.ProcurementType, value))
                {
                    Entity.ProcurementType = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ProcurementType);
            }
        }

        public string DummyProperty
        {
            get { return Entity?.DummyProperty; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.DummyProperty, value))
                {
                    Entity.DummyProperty = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DummyProperty);
            }
        }

        #region Methods
        private void OnInitialised()
        {
            
            // Guarantees at least one WebUserId so the first web user can be read below, and a
            // non-empty list is left as it is.
            if (Entity.WebUserIds == null || !Entity.WebUserIds.Any())
            {
                Entity.WebUserIds = new System.Collections.Generic.List<WebUserId>
                {
                    new WebUserId()
                };
            }

            // After this step the mappings object is never null, so the null test that follows
            // always passes.
            if (Entity.PurchSupplierCategoryMappings == null)
            {
                Entity.PurchSupplierCategoryMappings = new PurchSupplierCategoryMappings();
            }

            if (Entity.PurchSupplierCategoryMappings !=null)
            {
                // Only a non-blank PucId is copied, so a blank or whitespace one leaves the PucId
                // field at its current value.
                if (!string.IsNullOrWhiteSpace(Entity.PurchSupplierCategoryMappings.PucId))
                    PucId = Entity.PurchSupplierCategoryMappings.PucId;
            }

            // The list now has an element, but that element can still be null if an existing list
            // held a null first item, and this test skips the copy in that case.
            if (Entity != null && Entity.WebUserIds != null && Entity.WebUserIds.FirstOrDefault() != null)
            {
                // Null flags become false through GetValueOrDefault, for example IsUseCatering
                // null gives false, while IsPortEnabled and B2BuserId are copied as they are.
                IsUseCatering = Entity.WebUserIds.FirstOrDefault().IsUseCatering.GetValueOrDefault();
                IsUseFreight = Entity.WebUserIds.FirstOrDefault().IsUseFreight.GetValueOrDefault();
                IsUseInvoice = Entity.WebUserIds.FirstOrDefault().IsUseInvoice.GetValueOrDefault();
                IsUsePoConfirm = Entity.WebUserIds.FirstOrDefault().IsUsePoConfirm.GetValueOrDefault();
                IsUseQuotes = Entity.WebUserIds.FirstOrDefault().IsUseQuotes.GetValueOrDefault();
                IsPortEnabled = Entity.WebUserIds.FirstOrDefault().IsPortEnabled;
                B2BuserId = Entity.WebUserIds.FirstOrDefault().B2BuserId;
            }
            // The rules are registered after the fields are filled, so they see the loaded values.
            AddValidation();
            _isDataLoaded = true;
        }

        /// <summary>
        /// Detects as to whether B2B user name entered by user to be already present in the database or not
        /// </summary>
        public async Task CheckUsernameAlreadyExists()
        {
            // The reset comes before any other check, so a blank id or a call before loading
            // clears an earlier exists result and its error.
            IsB2BUsernameExists = false;
            if (!string.IsNullOrWhiteSpace(B2BuserId) && _isDataLoaded)
            {
                // The previous call's token is released, and the new token is the one passed to
                // the service call.
                ReleaseCurrentCancelationToken();

                var token = CreateCurrentCancelationToken();

                // The busy counter is raised here and lowered in the finally block, so it is
                // balanced on success, on cancellation and on any other exception.
                AddIsBusy();

                try
                {
                    var request = new CheckProcurementB2BUserExistsRequest
                    {
                        UserId = B2BuserId,
                        CompanyId = CompanyId
                    };
                    // If the call is cancelled, the flag stays false from the reset above, and
                    // other exceptions propagate after the finally block runs.
                    IsB2BUsernameExists = await VMService.DataService.PurchasingDataserviceAPI
                        .CheckProcurementB2BUserExists(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // The alert is shown only for a confirmed match, after busy has been cleared.
                if (IsB2BUsernameExists)
                    VMService.DialogService.Alert("B2BUser name already exists.");
            }
        }

        /// <summary>
        /// Replaces a null or empty WebUserIds with a list of one new WebUserId and leaves a
        /// non-empty list untouched, the same as the first step of OnInitialised.
        /// </summary>
        private void EnsureWebUserIdExistence()
        {
            if (Entity.WebUserIds == null || !Entity.WebUserIds.Any())
            {
                Entity.WebUserIds = new System.Collections.Generic.List<WebUserId>
                {
                    new WebUserId()
                };
            }
        }

        /// <summary>
        /// The B2BuserId rule checks the mandatory case before the duplicate case. A blank id
        /// always yields the mandatory message, even when IsB2BUsernameExists is still true, and a
        /// valid id yields an empty string.
        /// </summary>
        private void AddValidation()
        {
            //property validation
            AddPropertyValidation(() => B2BuserId,
                () => string.IsNullOrWhiteSpace(B2BuserId)?
                    "B2BUser name is mandatory":IsB2BUsernameExists? "B2BUser name already exists.":string.Empty);


            // This rule returns null when valid, where the B2BuserId rule returns an empty string.
            // For example, IsOneTimeSupplier true with PucId " " gives the category message, and
            // IsOneTimeSupplier null gives null.
            AddPropertyValidation(() => PucId, () => IsOneTimeSupplier != null && IsOneTimeSupplier == true && string.IsNullOrWhiteSpace(PucId) ? "Supplier Category cannot be empty" : null);
        }
        #endregion

        /// <summary>
        /// The setter stores and notifies on every assignment without an equality check, and it
        /// does not start the username lookup itself.
        /// </summary>
        public string B2BuserId
        {
            get { return _b2BuserId; }
            set
            {
                _b2BuserId = value;
                RaisePropertyChanged(() => B2BuserId);
            }
        }

        public bool IsPortEnabled
        {
            get { return _isPortEnabled; }
            set
            {
                _isPortEnabled = value;
                RaisePropertyChanged(() => IsPortEnabled);
            }
        }

        public bool IsUseQuotes
        {
            get { return _isUseQuotes; }
            set
            {
                _isUseQuotes = value;
                RaisePropertyChanged(() => IsUseQuotes);
            }
        }

        public bool IsUseInvoice
        {
            get { return _isUseInvoice; }
            set
            {
                _isUseInvoice = value;
                RaisePropertyChanged(() => IsUseInvoice);
            }
        }

        public bool IsUsePoConfirm
        {
            get { return _isUsePoConfirm; }
            set
            {
                _isUsePoConfirm = value;
                RaisePropertyChanged(() => IsUsePoConfirm);
            }
        }

        public bool IsUseFreight
        {
            get { return _isUseFreight; }
            set
            {
                _isUseFreight = value;
                RaisePropertyChanged(() => IsUseFreight);
            }
        }

        public bool IsUseCatering
        {
            get { return _isUseCatering; }
            set
            {
                _isUseCatering = value;
                RaisePropertyChanged(() => IsUseCatering);
            }
        }

        public string PucId
        {
            get { return _pucId; }
            set
            {
                _pucId = value;
                RaisePropertyChanged(() => PucId);
            }
        }

        /// <summary>
        /// Written by CheckUsernameAlreadyExists, and the B2BuserId rule reports a duplicate from
        /// this value when it is evaluated.
        /// </summary>
        public bool IsB2BUsernameExists
        {
            get { return _isB2BUsernameExists; }
            set
            {
                _isB2BUsernameExists = value;
                RaisePropertyChanged(() => IsB2BUsernameExists);
            }
        }
    }
}
