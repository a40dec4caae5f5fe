/*
 * Wraps one company-to-port mapping record for binding and adds a lazily loaded company detail.
 * The string properties read from and write to the wrapped entity. A write marks the wrapper dirty
 * only when the value really changes, and every write raises a property change whenever an entity
 * is present. GetComapanyInfoCommand fetches the full company record by CmpId the first time it
 * runs and keeps it in CompanyInfo.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.CompanyMaintainer;
using EvraTo.Framework.Common.Model.Port;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Port
{
    public class CompanyPortMapResponseViewModel : BaseEntityWrapper<CompanyPortMapResponse>
    {
        private CompanyResponse _companyInfo;
        private RelayCommand _getComapanyInfoCommand;

        /// <summary>
        /// Same pattern as the other entity-backed properties: without an entity a write is
        /// ignored, and writing an equal value raises a change but does not add dirty state.
        /// </summary>
        public string CmpId
        {
            get { return Entity?.CmpId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CmpId, value))
                    {
                        Entity.CmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CmpId);
                }
            }
        }

        public string CpoId
        {
            get { return Entity?.CpoId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CpoId, value))
                    {
                        Entity.CpoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CpoId);
                }
            }
        }

        public string CmpName
        {
            get { return Entity?.CmpName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CmpName, value))
                    {
                        Entity.CmpName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CmpName);
                }
            }
        }

        public string CmpWww
        {
            get { return Entity?.CmpWww; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CmpWww, value))
                    {
                        Entity.CmpWww = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CmpWww);
                }
            }
        }

        /// <summary>
        /// The alert tab reads this id when the mapping is selected and uses it to load the yard
        /// detail and attachments.
        /// </summary>
        public string YrdId
        {
            get { return Entity?.YrdId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.YrdId, value))
                    {
                        Entity.YrdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => YrdId);
                }
            }
        }

        public CompanyResponse CompanyInfo
        {
            get { return _companyInfo; }
            set { Set(() => CompanyInfo, ref _companyInfo, value); }
        }

        /// <summary>
        /// The command is created on first access and reused after that; it has no CanExecute
        /// check.
        /// </summary>
        public RelayCommand GetComapanyInfoCommand
        {
            get { return _getComapanyInfoCommand ?? (_getComapanyInfoCommand = new RelayCommand(GetComapanyInfo)); }
        }

        /// <summary>
        /// Once CompanyInfo is set, later executions make no further request. The load task is not
        /// awaited.
        /// </summary>
        private void GetComapanyInfo()
        {
            if(CompanyInfo == null)
            {
                var result = GetCompanyDetailsById(GetCurrentCancellationToken());
            }
        }

        /// <summary>
        /// Every exception is caught, so a failed or cancelled call leaves CompanyInfo null, and
        /// the next command execution tries again.
        /// </summary>
        private async Task GetCompanyDetailsById(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                CompanyInfo = await VMService.DataService.ShipsureMaintainerService.GetCompanyDetailsById(CmpId, token); 
            }
            catch (Exception)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Only references are dropped here; the cached company record itself is not cleaned.
        /// </summary>
        public override void Cleanup()
        {
            if (_companyInfo != null)
            {
                _companyInfo = null;
            }
            if (_getComapanyInfoCommand != null)
            {
                _getComapanyInfoCommand = null;
            }
            base.Cleanup();
        }

        public CompanyPortMapResponseViewModel(CompanyPortMapResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
