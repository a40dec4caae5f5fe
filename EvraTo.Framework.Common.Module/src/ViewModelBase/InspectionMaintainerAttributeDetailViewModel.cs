/*
 * Wraps an InspectionMaintainerAttributeDetail for binding, passing each entity field through a
 * property that writes to the wrapped Entity, calls AddConditionalIsDirty on a real change and
 * raises PropertyChanged. Beside those fields it keeps two pieces of view-only state.
 * IsReasonSelected is a tick held on the wrapper that reports each change to the OnSelected
 * callback. Icon is a PathGeometry parsed from PathButtonImage when the wrapper is constructed.
 * Every constructor ends in OnInitialised, so the icon exists as soon as the object does.
 */
using EnumsHelper = EvraTo.DataServices.Shared.Enumerations.EnumsHelper;
using InspectionMaintainerStatus = EvraTo.DataServices.Shared.Enumerations.Vessel.InspectionMaintainerStatus;

using System;
using System.Windows.Media;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InspectionMaintainerAttributeDetailViewModel : BaseEntityWrapper<InspectionMaintainerAttributeDetail>
    {
        /// <summary>
        /// Set by the owner of these wrappers and invoked with this instance after IsReasonSelected
        /// changes; left null, changes are simply not reported.
        /// </summary>
        public Action<InspectionMaintainerAttributeDetailViewModel> OnSelected;

        /// <summary>
        /// Gets or sets whether this attribute is ticked as a reason in a reasons list; a change
        /// is forwarded to OnSelected.
        /// </summary>
        public bool IsReasonSelected
        {
            get { return _isReasonSelected; }
            set
            {
                // Only a real change notifies and calls back; the notification comes before
                // OnSelected, so bound views already show the new tick when the owner reacts.
                if (_isReasonSelected != value)
                {
                    _isReasonSelected = value;
                    RaisePropertyChanged(() => IsReasonSelected);
                    OnIsSelectedChanged();
                }
            }
        }

        public String IalId
        {
            get { return Entity == null ? null : Entity.IalId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IalId, value))
                    {
                        Entity.IalId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IalId);

                }
            }
        }

        public String LookupCode
        {
            get { return Entity == null ? null : Entity.LookupCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LookupCode, value))
                    {
                        Entity.LookupCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LookupCode);

                }
            }
        }

        public String AttributeName
        {
            get { return Entity == null ? null : Entity.AttributeName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AttributeName, value))
                    {
                        Entity.AttributeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttributeName);

                }
            }
        }

        public String Description
        {
            get { return Entity == null ? null : Entity.Description; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);

                }
            }
        }

        public Decimal? SortOrder
        {
            // Null both when there is no Entity and when the entity has no sort order.
            get { return Entity == null ? null : Entity.SortOrder; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SortOrder, value))
                    {
                        Entity.SortOrder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SortOrder);

                }
            }
        }

        /// <summary>
        /// Icon is parsed from this text only in OnInitialised, so setting PathButtonImage later
        /// leaves Icon unchanged.
        /// </summary>
        public String PathButtonImage
        {
            get { return Entity == null ? null : Entity.PathButtonImage; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PathButtonImage, value))
                    {
                        Entity.PathButtonImage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PathButtonImage);

                }
            }
        }

        public string ShortCode
        {
            get { return Entity == null ? null : Entity.ShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ShortCode, value))
                    {
                        Entity.ShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShortCode);

                }
            }
        }

        public int? DataType
        {
            // Nullable like SortOrder; with no Entity it reads as null rather than a default
            // number.
            get { return Entity == null ? null : Entity.DataType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DataType, value))
                    {
                        Entity.DataType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DataType);

                }
            }
        }

        #region Local Properties

        /// <summary>
        /// Held on the wrapper rather than the entity, so ticking a reason never reaches Entity and
        /// never calls AddConditionalIsDirty.
        /// </summary>
        private bool _isReasonSelected;
        private PathGeometry _icon;

        #endregion

        #region Constructor
        /// <summary>
        /// Wraps an existing entity, passing false, true and true as the base flags; the next
        /// overload differs only in letting the caller supply isStartMarkingDirty in place of the
        /// middle true.
        /// </summary>
        public InspectionMaintainerAttributeDetailViewModel(InspectionMaintainerAttributeDetail entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }

        public InspectionMaintainerAttributeDetailViewModel(InspectionMaintainerAttributeDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates a fresh InspectionMaintainerAttributeDetail and passes true as the first base
        /// flag, where the overloads for existing entities pass false.
        /// </summary>
        public InspectionMaintainerAttributeDetailViewModel(
            INavigationContext context,
            bool isStartMarkingDirty)
            : base(
                  new InspectionMaintainerAttributeDetail(),
                  context,
                  true,
                  isStartMarkingDirty,
                  true
                )
        {
            OnInitialised();
        }
        #endregion

        #region Methods
        /// <summary>
        /// PathButtonImage holds WPF path markup such as "M 0,0 L 10,10", and
        /// PathFigureCollection.Parse turns it into figures. A malformed string makes Parse throw
        /// out of the constructor. A null or whitespace value leaves Icon null.
        /// </summary>
        private void OnInitialised()
        {
            if (!string.IsNullOrWhiteSpace(this.PathButtonImage))
            {
                this.Icon = new PathGeometry()
                {
                    Figures = PathFigureCollection.Parse(this.PathButtonImage)
                };
            }
        }

        /// <summary>
        /// The null-conditional call makes a missing subscriber harmless.
        /// </summary>
        private void OnIsSelectedChanged()
        {
            OnSelected?.Invoke(this);
        }
        #endregion

        /// <summary>
        /// Always notifies, even when assigned the same geometry, and is not tracked as a dirty
        /// change.
        /// </summary>
        public PathGeometry Icon
        {
            get { return _icon; }
            set
            {
                _icon = value;
                RaisePropertyChanged(() => Icon);
            }
        }
    }
}
