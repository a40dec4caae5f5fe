/*
 * A generic view model that fetches one Output for an Input through an injected async service
 * delegate and exposes the call to the view as a RelayCommand. Each run releases the base class's
 * current cancellation token, takes a fresh one, and wraps the call in the base busy markers. The
 * result is stored in Detail, which raises change notification through Set.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module
{
    public class CalloutViewModel<Input, Output> : BaseViewModel where Output : new()
    {
        //Relay command
        private RelayCommand<Input> _getDetailsCommand;

        //Service calls
        private Func<Input, CancellationToken, Task<Output>> _serviceCall;
        private Func<Input, bool> _canCallService;

        //Detail
        private Output _detail;

        public CalloutViewModel(INavigationContext navigationContext, Func<Input, CancellationToken, Task<Output>> serviceCall) : base(navigationContext)
        {
            _serviceCall = serviceCall;

            //Relay Command
            _getDetailsCommand = new RelayCommand<Input>(GetDetails);
        }

        /// <summary>
        /// The predicate becomes the command's CanExecute; the two-argument constructor leaves the
        /// command always executable.
        /// </summary>
        public CalloutViewModel(INavigationContext navigationContext, Func<Input, CancellationToken, Task<Output>> serviceCall, Func<Input, bool> canMakeServiceCall) : base(navigationContext)
        {
            _serviceCall = serviceCall;
            _canCallService = canMakeServiceCall;

            //Relay Command
            _getDetailsCommand = new RelayCommand<Input>(GetDetails, canMakeServiceCall);
        }

        public RelayCommand<Input> GetDetailsCommand
        {
            get { return _getDetailsCommand; }
        }

        public Output Detail
        {
            get { return _detail; }
            set { Set(ref _detail, value); }
        }

        /// <summary>
        /// async void runs on the caller's context; an exception other than
        /// OperationCanceledException escapes to the dispatcher after RemoveIsBusy has run.
        /// </summary>
        private async void GetDetails(Input parameter)
        {
            // Releasing before creating leaves one current token, so each call gets a fresh one.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            AddIsBusy();
            try
            {
                // Detail changes only on success; after cancellation it keeps its previous value.
                Detail = await _serviceCall(parameter, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs on success, cancellation or any other exception, so every AddIsBusy is
                // matched.
                RemoveIsBusy();
            }
        }
        public override void Cleanup()
        {
            _serviceCall = null;
            _canCallService = null;
            _detail = default(Output);

            // After Cleanup, GetDetailsCommand returns null.
            _getDetailsCommand = null;

            base.Cleanup();
        }
    }
}
