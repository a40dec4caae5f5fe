/*
 * Wraps a FundRequestStatus entity so a view can bind to its two string fields and to a selection
 * flag. Each property getter reads straight from the wrapped entity, and each setter writes back
 * to it, marks the wrapper dirty only when the value really changed, and then raises a change
 * notification. The selection flag lives on the wrapper itself, not on the entity.
 */
using System;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class FundRequestStatusViewModel : BaseEntityWrapper<FundRequestStatus>
    {
        #region Fields

        /// <summary>
        /// Backing store for IsSelected, kept on the wrapper so selection is never written into the
        /// FundRequestStatus entity.
        /// </summary>
        bool _isSelected;

        #endregion Fields

        #region Public Properties

        public string FrsId
        {
            get
            {
                // With no entity the getter yields null rather than throwing, so bindings made
                // before an entity is attached show empty.
                if (this.Entity != null)
                {
                    return this.Entity.FrsId;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals treats two nulls as equal, so setting null over null neither
                    // writes nor marks the wrapper dirty.
                    if (!object.Equals(this.Entity.FrsId, value))
                    {
                        this.Entity.FrsId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised whenever an entity exists, even if the value was unchanged; with no
                    // entity the setter does nothing and raises nothing.
                    this.RaisePropertyChanged(() => this.FrsId);
                }
            }
        }

        public string FrsStatusDescription
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.FrsStatusDescription;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FrsStatusDescription, value))
                    {
                        this.Entity.FrsStatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FrsStatusDescription);
                }
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Wrapping an existing entity passes false as the third base argument, while the
        /// constructor that creates a new entity passes true, and dirty marking starts on by
        /// default.
        /// </summary>
        public FundRequestStatusViewModel(FundRequestStatus entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public FundRequestStatusViewModel(FundRequestStatus entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        { 
        }

        public FundRequestStatusViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Builds a fresh, empty FundRequestStatus for the wrapper to own.
        /// </summary>
        public FundRequestStatusViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new FundRequestStatus(), context, true, isStartMarkingDirty)
        {
        }

        public FundRequestStatusViewModel()
        {
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Ísselected
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // Selection goes through Set, not AddConditionalIsDirty, so selecting a row does
                // not by itself mark the wrapper dirty here.
                Set(() => IsSelected, ref _isSelected, value);
            }
        }

        #endregion Public Methods
    }
}
