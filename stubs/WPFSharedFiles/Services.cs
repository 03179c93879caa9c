// Stand-in for the maker's WPFSharedFiles.Services: runs work on the UI thread's dispatcher.
using System;
using System.Windows.Threading;

namespace WPFSharedFiles.Services
{
    public interface IDispatcherService
    {
        void BeginInvoke(Action action);
    }

    public class DispatcherService : IDispatcherService
    {
        private readonly Dispatcher _dispatcher;

        public DispatcherService(Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        /// <summary>Queues the action on the dispatcher's thread and returns at once.</summary>
        public void BeginInvoke(Action action) => _dispatcher.BeginInvoke(action);
    }
}
