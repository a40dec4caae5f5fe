using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: Xunit.TestFramework("EvraTo.Tests.UiThreadTestFramework", "EvraTo.Tests")]

namespace EvraTo.Tests
{
    /// <summary>
    /// xunit's framework with the tests run on one thread, as the start runs its view models on its one UI
    /// dispatcher: each test and every continuation its view models post run there one at a time, so loads that
    /// cancel each other's tokens and fill the same lists meet in the order the program gives them, not side by
    /// side on pool threads.
    /// </summary>
    public sealed class UiThreadTestFramework : XunitTestFramework
    {
        public UiThreadTestFramework(IMessageSink messageSink)
            : base(messageSink)
        {
        }

        protected override ITestFrameworkExecutor CreateExecutor(AssemblyName assemblyName)
        {
            return new Executor(assemblyName, SourceInformationProvider, DiagnosticMessageSink);
        }

        private sealed class Executor : XunitTestFrameworkExecutor
        {
            public Executor(AssemblyName assemblyName, ISourceInformationProvider sourceInformationProvider, IMessageSink diagnosticMessageSink)
                : base(assemblyName, sourceInformationProvider, diagnosticMessageSink)
            {
            }

            protected override async void RunTestCases(IEnumerable<IXunitTestCase> testCases, IMessageSink executionMessageSink, ITestFrameworkExecutionOptions executionOptions)
            {
                using (var runner = new Runner(TestAssembly, testCases, DiagnosticMessageSink, executionMessageSink, executionOptions))
                {
                    await runner.RunAsync();
                }
            }
        }

        private sealed class Runner : XunitTestAssemblyRunner
        {
            public Runner(ITestAssembly testAssembly, IEnumerable<IXunitTestCase> testCases, IMessageSink diagnosticMessageSink, IMessageSink executionMessageSink, ITestFrameworkExecutionOptions executionOptions)
                : base(testAssembly, testCases, diagnosticMessageSink, executionMessageSink, executionOptions)
            {
            }

            protected override async Task<RunSummary> RunTestCollectionsAsync(IMessageBus messageBus, CancellationTokenSource cancellationTokenSource)
            {
                var summary = await base.RunTestCollectionsAsync(messageBus, cancellationTokenSource);
                // Mono's runner unloads the tests' domain only once its threads have ended.
                UiThread.Instance.Stop();
                return summary;
            }

            protected override Task<RunSummary> RunTestCollectionAsync(IMessageBus messageBus, ITestCollection testCollection, IEnumerable<IXunitTestCase> testCases, CancellationTokenSource cancellationTokenSource)
            {
                var done = new TaskCompletionSource<RunSummary>();
                UiThread.Instance.Post(async state =>
                {
                    try
                    {
                        done.SetResult(await base.RunTestCollectionAsync(messageBus, testCollection, testCases, cancellationTokenSource));
                    }
                    catch (Exception e)
                    {
                        done.SetException(e);
                    }
                }, null);
                return done.Task;
            }
        }
    }

    /// <summary>
    /// The one thread the tests run on: it runs what is posted to it in order, one callback at a time, until the
    /// run ends (a view model's late continuation is dropped then).
    /// </summary>
    internal sealed class UiThread : SynchronizationContext
    {
        public static readonly UiThread Instance = new UiThread();

        private readonly Queue<KeyValuePair<SendOrPostCallback, object>> _queue = new Queue<KeyValuePair<SendOrPostCallback, object>>();
        private readonly Thread _thread;
        private bool _stopped;
        private bool _running;
        private int _waiting;
        private long _turn;

        private UiThread()
        {
            _thread = new Thread(Pump) { IsBackground = true, Name = "UI" };
            _thread.Start();
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            lock (_queue)
            {
                _queue.Enqueue(new KeyValuePair<SendOrPostCallback, object>(d, state));
                Monitor.PulseAll(_queue);
            }
        }

        /// <summary>
        /// Waits, up to a second, until the callback the thread runs now has returned, unless it waits for
        /// <see cref="Wait"/>: a server's answer reaches the program only once the code that sent the request has
        /// gone on to await it, and a loopback answer on a loaded machine could otherwise complete the request first.
        /// </summary>
        public void AwaitTurn()
        {
            lock (_queue)
            {
                var turn = _turn;
                var until = DateTime.UtcNow.AddSeconds(1);
                while (_running && _waiting == 0 && _turn == turn && Thread.CurrentThread != _thread && DateTime.UtcNow < until)
                {
                    Monitor.Wait(_queue, until - DateTime.UtcNow);
                }
            }
        }

        /// <summary>Waits for <paramref name="task"/>, which runs off this thread, the answers it needs going out meanwhile.</summary>
        public void Wait(Task task)
        {
            lock (_queue)
            {
                _waiting++;
                Monitor.PulseAll(_queue);
            }

            try
            {
                task.Wait();
            }
            finally
            {
                lock (_queue)
                {
                    _waiting--;
                }
            }
        }

        public void Stop()
        {
            lock (_queue)
            {
                _stopped = true;
                Monitor.PulseAll(_queue);
            }
        }

        private void Pump()
        {
            SetSynchronizationContext(this);
            while (true)
            {
                KeyValuePair<SendOrPostCallback, object> work;
                lock (_queue)
                {
                    while (_queue.Count == 0 && !_stopped)
                    {
                        Monitor.Wait(_queue);
                    }

                    if (_stopped)
                    {
                        return;
                    }

                    work = _queue.Dequeue();
                    _running = true;
                }

                try
                {
                    work.Key(work.Value);
                }
                catch (Exception)
                {
                    // An async void handler's fault, which the dispatcher would report: the next callback runs all the same.
                }
                finally
                {
                    lock (_queue)
                    {
                        _running = false;
                        _turn++;
                        Monitor.PulseAll(_queue);
                    }
                }
            }
        }
    }
}
