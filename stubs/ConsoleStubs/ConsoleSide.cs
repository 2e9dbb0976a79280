// Stands in for the operator console's own side that the plug-in calls: its platform log and its
// maintenance domain model.
using System;
using System.IO;
using System.Threading;
using Dradevio.Consoles.Domain.Interfaces.MaintenanceDomain;
using Dradevio.Platform.Frameworks.Interfaces;

namespace ConsoleStubs
{
    /// <summary>
    /// The platform; its log writes each Debug line to the given writer.
    /// </summary>
    public class ConsolePlatform : IPlatformAccessor, ILog
    {
        private readonly TextWriter _writer;

        public ConsolePlatform(TextWriter writer)
        {
            _writer = writer;
        }

        public ILog GetLog()
        {
            return this;
        }

        public void Debug(string message)
        {
            _writer.WriteLine(message);
        }
    }

    /// <summary>
    /// The maintenance domain model: supplies the password it is given, and reports SettingCompleted.
    /// </summary>
    public class MaintenanceDomainModel : IDomainModel, IQuery, IPasswordManage, ITileStyleLayoutManage
    {
        private readonly string _password;
        private readonly ManualResetEventSlim _completed = new ManualResetEventSlim();

        public MaintenanceDomainModel(string password)
        {
            _password = password;
        }

        /// <summary>
        /// The arguments of the last SettingCompleted call, or null before the first.
        /// </summary>
        public Tuple<int, int> Completed { get; private set; }

        public T QueryInterface<T>()
        {
            return this is T query ? query : default(T);
        }

        public string GetPassword()
        {
            return _password;
        }

        public void SettingCompleted(int first, int second)
        {
            Console.WriteLine($"SettingCompleted({first}, {second})");
            Completed = Tuple.Create(first, second);
            _completed.Set();
        }

        public bool WaitSettingCompleted(TimeSpan timeout)
        {
            return _completed.Wait(timeout);
        }
    }
}
