/*
 * Wraps a spare part search request so the search form can bind to it, each property passing
 * through to the entity with change tracking. CreateValidations registers length rules on the
 * maker reference and the plate or sheet number. A real change of part type also calls the
 * OnPartTypeIdChanged partial hook, which another part of the class may implement. Without an
 * Entity, getters return null or 0 and setters are ignored.
 */
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.Contracts.Custom.VesselDatabaseMaintainer;
using EvraTo.Contracts.LL;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.PMSBuilder;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SpareExplorerSearchRequestViewModel : BaseEntityWrapper<SpareExplorerSearchRequest>
    {
        bool _isDangerousGoodsSearch, _isCertificateRequiredSearch;
        
        /// <summary>
        /// Both rules allow a blank field, meaning no filter, but reject a non-blank value under
        /// four characters. Trim is applied first, so "  ab " counts as 2 and fails, while "abcd"
        /// passes. An empty message means the field is valid.
        /// </summary>
        void CreateValidations()
        {
            // Example: "A12" returns the message, while "A123 " trims to 4 characters and returns
            // the empty string.
            AddPropertyValidation(() => MakerRefNo, () => !string.IsNullOrWhiteSpace(MakerRefNo) && MakerRefNo.Trim().Length < 4
                                        ? "Maker Ref. No. should be of at least 4 characters"
                                        : string.Empty);

            // Same rule as the maker reference, checked on its own, so each field reports its own
            // message.
            AddPropertyValidation(() => PlateSheetNo, () => !string.IsNullOrWhiteSpace(PlateSheetNo) && PlateSheetNo.Trim().Length < 4
                                        ? "Plate / Sheet No. should be of at least 4 characters"
                                        : string.Empty);
        }

        #region Entity
        /// <summary>
        /// Every property in this region stores a value only when it differs from the entity's and
        /// then marks the request dirty, but still raises PropertyChanged for an unchanged value so
        /// bindings refresh.
        /// </summary>
        public string SystemAreaId
        {
            get { return Entity != null ? Entity.SystemAreaId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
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
                    RaisePropertyChanged(() => PartName);
                }
            }
        }
        /// <summary>
        /// This is the value the maker reference rule in CreateValidations reads, so what is stored
        /// here is what gets checked against the four-character minimum.
        /// </summary>
        public string MakerRefNo
        {
            get { return Entity != null ? Entity.MakerRefNo : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakerRefNo, value))
                    {
                        Entity.MakerRefNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerRefNo);
                }
            }
        }
        /// <summary>
        /// Read by the plate or sheet number rule in CreateValidations, with the same
        /// four-character minimum after trimming.
        /// </summary>
        public string PlateSheetNo
        {
            get { return Entity != null ? Entity.PlateSheetNo : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlateSheetNo, value))
                    {
                        Entity.PlateSheetNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlateSheetNo);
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
                    RaisePropertyChanged(() => DrawingPosition);
                }
            }
        }
        /// <summary>
        /// Criticality, IsDangerousGoods and IsCertificateRequired are int fields, so 0 is returned
        /// when there is no Entity.
        /// </summary>
        public int Criticality
        {
            get { return Entity != null ? Entity.Criticality : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Criticality, value))
                    {
                        Entity.Criticality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Criticality);
                }
            }
        }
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
                        // The change hook runs only when the part type really changes, after the
                        // entity is updated and marked dirty, so it sees the new value. It runs
                        // before PropertyChanged is raised.
                        OnPartTypeIdChanged();
                    }
                    // Raised on every assignment while an Entity exists, including ones that leave
                    // the part type unchanged and skip the hook.
                    RaisePropertyChanged(() => PartTypeId);
                }
            }
        }
        /// <summary>
        /// Setting this value calls no hook; of these properties only PartTypeId has one.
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
                    RaisePropertyChanged(() => PartTypeValue);
                }
            }
        }
        /// <summary>
        /// Held as an int; Equals on the boxed ints means setting the same number again does not
        /// mark the request dirty.
        /// </summary>
        public int IsDangerousGoods
        {
            get { return Entity != null ? Entity.IsDangerousGoods : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDangerousGoods, value))
                    {
                        Entity.IsDangerousGoods = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDangerousGoods);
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
                    if (!Equals(Entity.IsCertificateRequired, value))
                    {
                        Entity.IsCertificateRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCertificateRequired);
                }
            }
        }
        #endregion
        /// <summary>
        /// Partial method with no body in this declaration: if no other part of the class gives it
        /// one, the call in the PartTypeId setter has no effect.
        /// </summary>
        partial void OnPartTypeIdChanged();
    }
}
