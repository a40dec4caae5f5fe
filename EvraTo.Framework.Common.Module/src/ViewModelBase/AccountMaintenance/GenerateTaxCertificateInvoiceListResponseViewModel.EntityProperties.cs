/*
 * Wraps a GTCInvListResponse for binding and covers a supplier selection flag, a pay run header
 * label and a running invoice total kept on the view model. Changing the selection flag writes
 * through to the entity, calls AddConditionalIsDirty and then invokes the SelectionChanged
 * callback, so whoever assigned that callback hears of each real change. Constructors follow the
 * same pattern: an existing entity means not new, and a context alone means a new empty entity.
 * Cleanup clears the callback before the base cleanup runs.
 */
using System;
using EvraTo.Framework.Common.Model.Finance;
using System.Reflection;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Controls;
using EvraTo.Framework.Common.ModuleNavigation.AccountsReceivable;

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    public partial class GenerateTaxCertificateInvoiceListResponseViewModel : BaseEntityWrapper<GTCInvListResponse>
    {

        #region Entity Properties
        public bool IsSuplierSelected
        {
            // Reports false when no entity is wrapped.
            get => Entity?.IsSuplierSelected ?? default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsSuplierSelected, value))
                    {
                        Entity.IsSuplierSelected = value;
                        AddConditionalIsDirty();
                        // The callback sits inside the changed branch, after the dirty mark, so
                        // reassigning the same value never triggers it; a null callback is
                        // skipped.
                        if (SelectionChanged != null)
                        {
                            SelectionChanged();
                        }
                    }
                    // Raised after the callback, and also for unchanged values.
                    RaisePropertyChanged(() => IsSuplierSelected);
                }
            }
        }



        #endregion Entity Properties

        #region Other Properties
        /// <summary>
        /// Built by concatenation with a leading space, so pay run number 12 gives " Pay Run 12".
        /// </summary>
        public string PayRunAgregateHeader => @" Pay Run " + Entity.PayRunNo;

        /// <summary>
        /// Held in a backing field on the view model rather than on the entity and updated through
        /// the base Set helper.
        /// </summary>
        public decimal CurrentPayRunInvTotal
        {
            get => _currentPayRunInvTotal;
            set => Set(() => CurrentPayRunInvTotal, ref _currentPayRunInvTotal, value);
        }
        #endregion Other Properties

        #region Constructor
        public GenerateTaxCertificateInvoiceListResponseViewModel(GTCInvListResponse entity, INavigationContext context)
          : this(entity, context, true)
        { }
        /// <summary>
        /// Wraps an existing response as not new and forwards isStartMarkingDirty as given.
        /// </summary>
        public GenerateTaxCertificateInvoiceListResponseViewModel(GTCInvListResponse entity, INavigationContext context, bool isStartMarkingDirty)
           : base(entity: entity, context: context, isNew: false, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
        }

        public GenerateTaxCertificateInvoiceListResponseViewModel(INavigationContext context)
         : this(context, true)
        { }

        /// <summary>
        /// Creates an empty response and flags the wrapper as new.
        /// </summary>
        public GenerateTaxCertificateInvoiceListResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(entity: new GTCInvListResponse(), context: context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {

        }

        /// <summary>
        /// Supplies no entity or context, so the guarded properties fall back to their defaults.
        /// </summary>
        public GenerateTaxCertificateInvoiceListResponseViewModel()
        {
            //Backward compatibility - Where viewmodels is required in XAML
        }
        #endregion Constructor

        #region Cleanup
        public override void Cleanup()
        {
            // Clearing the callback first means the previous handler is not called again through
            // this view model once cleanup starts, and this view model no longer holds a reference
            // to it.
            SelectionChanged = null;
            base.Cleanup();
        }
        #endregion
    }
}
