/*
 * Presents a general-ledger VAT report line for binding and, for a summary row, the transaction
 * lines beneath it as child wrappers of the same type. Entity-backed properties write through to
 * the wrapped entity and mark it dirty. IsOpen, AccWithDesc and IsExcludeTransactionFilter are
 * read-only text or flags derived for display. The command-refresh callback passed to the
 * constructor is handed down unchanged to every child, and Cleanup releases the children before
 * the base class.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using Telerik.Windows.Controls;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Finance;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource;

    public partial class VesselGLConsVATReportDetailResponseViewModel : BaseEntityWrapper<VesselGLConsVATReportDetailResponse>
    {
        /// <summary>
        /// Callback supplied by the owner to re-evaluate command availability; the parent and all
        /// its children store the same instance.
        /// </summary>
        private Action _raiseCommandChanges;

        private bool _isSelected;
        /// <summary>
        /// Drives the Yes/No text of IsExcludeTransactionFilter.
        /// </summary>
        private bool _isExcludeTransaction;
        private SpecialisedObservableCollection<VesselGLConsVATReportDetailResponseViewModel> _transactionList;

        private RelayCommand<VesselGLConsVATReportDetailResponseViewModel> _showAccIdTranListCommand;
        private RelayCommand<VesselGLConsVATReportDetailResponseViewModel> _hideAccIdTranListCommand;

        public DateTime? GltDateTran
        {
            // Like the other entity-backed setters, a write with no entity is ignored. An
            // unchanged value still raises PropertyChanged but does not mark the entity dirty.
            get => Entity?.GltDateTran; set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GltDateTran, value))
                    {
                        Entity.GltDateTran = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltDateTran);
                }
            }
        }

        public decimal? GltAmountOrig
        {
            get => Entity?.GltAmountOrig; set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GltAmountOrig, value))
                    {
                        Entity.GltAmountOrig = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltAmountOrig);
                }
            }
        }

        public decimal? GltAmountBase
        {
            get => Entity?.GltAmountBase; set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GltAmountBase, value))
                    {
                        Entity.GltAmountBase = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltAmountBase);
                }
            }
        }

        public int? GltOpen
        {
            get => Entity?.GltOpen; set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GltOpen, value))
                    {
                        Entity.GltOpen = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltOpen);
                }
            }
        }

        public bool IsOpen
        {
            get
            {
                // Any positive GltOpen counts as open: null, 0 or a negative value give false, and
                // 1 or 2 give true.
                if (Entity != null && Entity.GltOpen.HasValue && Entity.GltOpen.Value > 0)
                {
                    return true;
                }
                return false;
            }
        }

        public string AccWithDesc
        {
            get
            {
                // Without an account id the label is empty. With one, a missing description still
                // leaves the separator, so id 4000 with a null description shows "4000 - ".
                if(Entity != null && !string.IsNullOrEmpty(Entity.AccountId))
                {
                    return Entity.AccountId + " - " + Entity.AccountIdDesc;
                }
                
                    return "";

            }
        }

        public string IsExcludeTransactionFilter
        {
            get
            {
                if(_isExcludeTransaction)
                {
                    return "Yes";
                }
                return "No";
            }
        }

        public RelayCommand<VesselGLConsVATReportDetailResponseViewModel> ShowAccIdTranListCommand
        {
            get
            {
                // Created on first read and reused afterwards; once Cleanup nulls the field, the
                // next read builds a new command.
                return _showAccIdTranListCommand ?? (_showAccIdTranListCommand = new RelayCommand<VesselGLConsVATReportDetailResponseViewModel>(ShowAccIdTranList));
            }
        }

        public RelayCommand<VesselGLConsVATReportDetailResponseViewModel> HideAccIdTranListCommand
        {
            get
            {
                return _hideAccIdTranListCommand ?? (_hideAccIdTranListCommand = new RelayCommand<VesselGLConsVATReportDetailResponseViewModel>(HideAccIdTranList));
            }
        }

        public VesselGLConsVATReportDetailResponseViewModel(VesselGLConsVATReportDetailResponse entity, INavigationContext context, List<VesselGLConsVATReportDetailResponse> transactionList, Action RaiseCommandChanges)
            : base(entity, context, false, true)
        {
            // Each child is built with a null transaction list, so nesting is one level deep. An
            // empty or null list leaves TransactionList unassigned.
            if (transactionList != null && transactionList.Any())
            {
                TransactionList = new SpecialisedObservableCollection<VesselGLConsVATReportDetailResponseViewModel>(transactionList.Select(y => new VesselGLConsVATReportDetailResponseViewModel(y, NavigationContext, null, RaiseCommandChanges)));
            }

            _raiseCommandChanges = RaiseCommandChanges;
        }

       public override void Cleanup()
        {
            // Child rows are cleaned up and the reference dropped first. The commands and the
            // callback are then released, so this row no longer holds the owner's delegate when
            // the base cleanup runs.
            if (_transactionList != null)
            {
                _transactionList.Cleanup();
                _transactionList = null;
            }

            _showAccIdTranListCommand = null;
            _hideAccIdTranListCommand = null;
            _raiseCommandChanges = null;

            base.Cleanup();
        }
    }
}
