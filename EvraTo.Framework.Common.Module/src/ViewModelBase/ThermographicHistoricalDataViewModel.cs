/*
 * Exposes the wrapped ThermographicHistoricalData entity's ClosedDate for binding and offers a
 * command that carries a string argument to NavigateImageViewer. The command is created lazily on
 * first access and dropped again during Cleanup.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ThermographicHistoricalDataViewModel : BaseEntityWrapper<ThermographicHistoricalData>
    {
        #region Commands Declare

        /// <summary>
        /// Backing field for the lazily built command. It stays null until
        /// NavigateImageViewerCommand is first read.
        /// </summary>
        private RelayCommand<string> _navigateImageViewerCommand;

        #endregion

        #region Property 

        public System.DateTime ClosedDate
        {
            get
            {
                // ClosedDate is non-nullable, so without an entity the getter returns
                // DateTime.MinValue.
                return Entity != null ? Entity.ClosedDate : default(System.DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClosedDate, value))
                    {
                        Entity.ClosedDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ClosedDate);				
                }
            }
        }        
                        
        #endregion

        #region Commands

        public RelayCommand<string> NavigateImageViewerCommand
        {
            get
            {
                // The ?? assignment builds the RelayCommand once and returns the cached instance
                // afterwards.
                return _navigateImageViewerCommand ?? (_navigateImageViewerCommand = new RelayCommand<string>(this.NavigateImageViewer));
            }
        }
        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            #region Commands Dizpose

            // Clearing the field means a read after Cleanup would build a new command rather than
            // return the released one.
            if (_navigateImageViewerCommand != null)
            {
                _navigateImageViewerCommand = null;
            }
            #endregion


            // Runs after the command is released, so the base class's own teardown comes last.
            base.Cleanup();
        }
        #endregion
    }
}
