/*
 * Exposes the fields of a wrapped SearchSparePartRequest entity as bindable view-model properties
 * for a spare part search. Each entity-backed property reads straight from Entity and falls back
 * to null, false or 0 when there is no entity. Its setter writes only when the value differs,
 * calls AddConditionalIsDirty, and then raises a change notification. Two search flags live in
 * backing fields on the view model, not on the entity. The constructors that take a context either
 * wrap the given entity or create a new one, and both routes finish by running CreateValidations;
 * clearing PartTypeId also clears PartTypeValue.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SearchSparePartRequestViewModel : BaseEntityWrapper<SearchSparePartRequest>
    {
        #region Propraties
        /// <summary>
        /// Every string property below follows the same pattern. The getter returns null when no
        /// entity is wrapped. The setter ignores the value entirely when Entity is null, so it does
        /// not mark dirty and raises no notification.
        /// </summary>
        public string TopSystemAreaId
        {
            get { return Entity != null ? Entity.TopSystemAreaId : null; }
            set
            {
                if (Entity != null)
                {
                    // The static object.Equals treats two nulls as equal and does not throw when
                    // either side is null. So assigning null over null, or the same text again,
                    // leaves the dirty state untouched.
                    if (!Equals(Entity.TopSystemAreaId, value))
                    {
                        Entity.TopSystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised even when the value was unchanged, because it sits outside
                    // the equality check. Bindings are therefore refreshed on every assignment
                    // made while an entity exists.
                    RaisePropertyChanged(() => this.TopSystemAreaId);
                }
            }
        }


        public string PgrId
        {
            get { return Entity != null ? Entity.PgrId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PgrId);
                }
            }
        }

        public string VesId
        {
            get { return Entity != null ? Entity.VesId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesId);
                }
            }
        }

        public string PtrId
        {
            get { return Entity != null ? Entity.PtrId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PtrId);
                }
            }
        }

        public string PartName
        {
            get { return Entity != null ? Entity.PartName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PartName);
                }
            }
        }

        /// <summary>
        /// Value-type properties fall back to false or 0 when no entity exists. Their setters
        /// compare with the instance Equals, since the stored value cannot be null.
        /// </summary>
        public Boolean IsFullTextSearch
        {
            get { return Entity != null ? Entity.IsFullTextSearch : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.IsFullTextSearch.Equals(value))
                    {
                        Entity.IsFullTextSearch = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsFullTextSearch);
                }
            }
        }

        /// <summary>
        /// Any int is passed through to the entity unchecked. A read without an entity yields 0,
        /// which cannot be told apart from a stored 0.
        /// </summary>
        public int SpareType
        {
            get { return Entity != null ? Entity.SpareType : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.SpareType.Equals(value))
                    {
                        Entity.SpareType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SpareType);
                }
            }
        }

        /// <summary>
        /// This is the only entity-backed setter here with a side effect beyond marking dirty and
        /// notifying.
        /// </summary>
        public string PartTypeId
        {
            get { return Entity != null ? Entity.PartTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PartTypeId, value))
                    {
                        Entity.PartTypeId = value;
                        AddConditionalIsDirty();
                        // This runs after the entity already holds the new id, so
                        // OnPartTypeIdChanged sees the updated value. Example: changing "A" to ""
                        // clears PartTypeValue, and its notification fires before this property's
                        // own notification below.
                        OnPartTypeIdChanged();
                    }
                    RaisePropertyChanged(() => this.PartTypeId);
                }
            }
        }

        /// <summary>
        /// OnPartTypeIdChanged resets this value through this setter, so the reset follows the
        /// usual dirty-marking and notification path.
        /// </summary>
        public string PartTypeValue
        {
            get { return Entity != null ? Entity.PartTypeValue : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PartTypeValue, value))
                    {
                        Entity.PartTypeValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PartTypeValue);
                }
            }
        }

        public string MakerReferenceNumber
        {
            get { return Entity != null ? Entity.MakerReferenceNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakerReferenceNumber, value))
                    {
                        Entity.MakerReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MakerReferenceNumber);
                }
            }
        }

        public string DrawingPosition
        {
            get { return Entity != null ? Entity.DrawingPosition : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DrawingPosition);
                }
            }
        }

        public string PlateSheetNumber
        {
            get { return Entity != null ? Entity.PlateSheetNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlateSheetNumber, value))
                    {
                        Entity.PlateSheetNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PlateSheetNumber);
                }
            }
        }
        
        /// <summary>
        /// This flag is stored as an int rather than a bool, and the view model applies no range
        /// check to it. The same holds for the other int properties that follow.
        /// </summary>
        public int IsIncludeInStockReport
        {
            get { return Entity != null ? Entity.IsIncludeInStockReport : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.IsIncludeInStockReport.Equals(value))
                    {
                        Entity.IsIncludeInStockReport = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsIncludeInStockReport);
                }
            }
        }

        public int IsCertificateRequired
        {
            get { return Entity != null ? Entity.IsCertificateRequired : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.IsCertificateRequired.Equals(value))
                    {
                        Entity.IsCertificateRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsCertificateRequired);
                }
            }
        }

        public int IsDangerousGoods
        {
            get { return Entity != null ? Entity.IsDangerousGoods : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.IsDangerousGoods.Equals(value))
                    {
                        Entity.IsDangerousGoods = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsDangerousGoods);
                }
            }
        }

        /// <summary>
        /// This is an int-valued search criterion with the same unchanged-value and no-entity
        /// behaviour as the properties above.
        /// </summary>
        public int ROBLessThanOprMin
        {
            get { return Entity != null ? Entity.ROBLessThanOprMin : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.ROBLessThanOprMin.Equals(value))
                    {
                        Entity.ROBLessThanOprMin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ROBLessThanOprMin);
                }
            }
        }
        
        public int ROBLessThanMin
        {
            get { return Entity != null ? Entity.ROBLessThanMin : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.ROBLessThanMin.Equals(value))
                    {
                        Entity.ROBLessThanMin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ROBLessThanMin);
                }
            }
        }
        
        public int TechnicalCritical
        {
            get { return Entity != null ? Entity.TechnicalCritical : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.TechnicalCritical.Equals(value))
                    {
                        Entity.TechnicalCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TechnicalCritical);
                }
            }
        }

        public int OperationalCritical
        {
            get { return Entity != null ? Entity.OperationalCritical : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.OperationalCritical.Equals(value))
                    {
                        Entity.OperationalCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OperationalCritical);
                }
            }
        }

        public int Critical
        {
            get { return Entity != null ? Entity.Critical : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.Critical.Equals(value))
                    {
                        Entity.Critical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Critical);
                }
            }
        }

        public int ROBGreaterThanZero
        {
            get { return Entity != null ? Entity.ROBGreaterThanZero : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.ROBGreaterThanZero.Equals(value))
                    {
                        Entity.ROBGreaterThanZero = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ROBGreaterThanZero);
                }
            }
        }
        /// <summary>
        /// A null or missing entity reads back as null, the same as an unset location.
        /// </summary>
        public string LocationId
        {
            get { return Entity != null ? Entity.LocationId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LocationId, value))
                    {
                        Entity.LocationId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LocationId);
                }
            }
        }

        /// <summary>
        /// Whitespace or empty text is stored as given, because the setter does no trimming or
        /// normalising.
        /// </summary>
        public string BarcodeText
        {
            get { return Entity != null ? Entity.BarcodeText : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BarcodeText, value))
                    {
                        Entity.BarcodeText = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BarcodeText);
                }
            }
        }

        /// <summary>
        /// This is a bool that is stored on the entity, unlike the two search flags that follow.
        /// </summary>
        public bool IsOperationalMinStock
        {
            get { return Entity != null ? Entity.IsOperationalMinStock : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.IsOperationalMinStock.Equals(value))
                    {
                        Entity.IsOperationalMinStock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsOperationalMinStock);
                }
            }
        }
        /// <summary>
        /// This flag is held on the view model instead of the entity. It is set through the base
        /// Set helper, so it works even when Entity is null, never calls AddConditionalIsDirty, and
        /// does not change the entity's state.
        /// </summary>
        public bool IsDangerousGoodsSearch
        {
            get { return this._isDangerousGoodsSearch; }
            set { Set(() => this.IsDangerousGoodsSearch, ref _isDangerousGoodsSearch, value); }
        }
        /// <summary>
        /// Like IsDangerousGoodsSearch, this is view-model-only state with no corresponding entity
        /// field written here.
        /// </summary>
        public bool IsCertificateRequiredSearch
        {
            get { return this._isCertificateRequiredSearch; }
            set { Set(() => this.IsCertificateRequiredSearch, ref _isCertificateRequiredSearch, value); }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// This wraps an existing entity and defaults isStartMarkingDirty to true.
        /// </summary>
        public SearchSparePartRequestViewModel(SearchSparePartRequest entity, INavigationContext context) : this(entity, context, true)
        {
        }
        /// <summary>
        /// This passes false as the third base argument, where the new-entity constructor passes
        /// true. It then initialises validations once the base constructor has run.
        /// </summary>
        public SearchSparePartRequestViewModel(SearchSparePartRequest entity, INavigationContext context, Boolean isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// This creates a fresh request and defaults isStartMarkingDirty to true.
        /// </summary>
        public SearchSparePartRequestViewModel(INavigationContext context) : this(context, true)
        {
        }
        /// <summary>
        /// A new SearchSparePartRequest is created here, so on this path Entity is non-null and
        /// every entity-backed setter takes effect.
        /// </summary>
        public SearchSparePartRequestViewModel(INavigationContext context, Boolean isStartMarkingDirty) : base(new SearchSparePartRequest(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// This constructor supplies no entity and does not call OnInitialised, so
        /// CreateValidations is not run on this path.
        /// </summary>
        public SearchSparePartRequestViewModel()
        {
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Both constructor chains that take a context end here, after the base constructor has
        /// received the entity, so the validations are built against a wrapped request.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
        }
        private void OnPartTypeIdChanged()
        {
            // IsNullOrWhiteSpace treats null, "" and "   " alike, so any of them clears the
            // dependent value. A non-blank id leaves PartTypeValue as it was, even if it no longer
            // matches the new id.
            if (string.IsNullOrWhiteSpace(this.PartTypeId))
            {
                // This assigns through the property rather than the entity field, so it marks the
                // view model dirty when a value was present and raises the PartTypeValue
                // notification.
                this.PartTypeValue = null;
            }
        }

        #endregion
    }
}
