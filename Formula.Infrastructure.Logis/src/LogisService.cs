/*
 * Turns typed log payloads into queued telemetry entries. WriteLog resolves the payload's key
 * through the mapping registry and builds a fresh LogisContext from fixed machine and session data
 * plus the current user context. The resolved definition creates the base log and fills it from
 * the payload, and the entry is then handed to the inherited TryAdd. SetUserContext and
 * CreateContext share the user tuple under _contextSync, and the sequence counter is advanced
 * atomically, so logging can run alongside user-context updates. Disabled logging, a missing
 * payload, an unmapped key, failed steps and caught exceptions are reported through the optional
 * callback instead of being thrown.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using Formula.Core.Handlers;
using Formula.Infrastructure.Logis.Core;
using Formula.Infrastructure.Logis.Mappings;
using Formula.Infrastructure.Logis.Models;
using Formula.Infrastructure.Logis.Models.Bases;
using Formula.Services.Log.Models.Logis;

namespace Formula.Infrastructure.Logis
{
    public class LogisService : LogisServiceCore, ILogisService
    {
        /// <summary>
        /// Relative send path handed to the base class together with hostUri.
        /// </summary>
        private const string LogisSendPath = "/telemetry/api/v1/logs";
        private const int DefaultMaxPendingCount = 10;
        private const int DefaultFlushCount = 1;
        
        private readonly Func<bool> _isInternetCafeProvider;
        private readonly ILogisMappingRegistry _logisMappingRegistry;
        private readonly string _sessionId;
        private readonly object _contextSync = new();
        /// <summary>
        /// Advanced once per created context, so the first log of this instance gets sequence 1.
        /// </summary>
        private int _sequence;
        /// <summary>
        /// Until SetUserContext runs, every element is null, serviceRegion included, and
        /// CreateContext maps the null company code to 0.
        /// </summary>
        private (string? userId, string? country, string serviceRegion, int? companyCode) _userContext;
        
        public LogisService(
            ICorePropertyHandler corePropertyHandler,
            ILogisMappingRegistry logisMappingRegistry,
            string hostUri,
            string launcherId,
            string machineId,
            bool isBeta,
            string applicationVersion,
            string publisherName,
            string serviceNetwork,
            Func<bool> isInternetCafeProvider,
            int flushCount = DefaultFlushCount,
            int maxPendingCount = DefaultMaxPendingCount,
            Action<string>? logisSendErrorAction = null)
            : base(
                corePropertyHandler, hostUri, LogisSendPath, isBeta, publisherName,
                flushCount, maxPendingCount, logisSendErrorAction)
        {
            // machineId needs its own check because it is not stored as given; Replace below would
            // fail on null.
            if (machineId is null) throw new ArgumentNullException(nameof(machineId));
            _logisMappingRegistry = logisMappingRegistry ?? throw new ArgumentNullException(nameof(logisMappingRegistry));
            _isInternetCafeProvider = isInternetCafeProvider ?? throw new ArgumentNullException(nameof(isInternetCafeProvider));
            LauncherId = launcherId ?? throw new ArgumentNullException(nameof(launcherId));
            ApplicationVersion = applicationVersion ?? throw new ArgumentNullException(nameof(applicationVersion));
            ServiceNetwork = serviceNetwork ?? throw new ArgumentNullException(nameof(serviceNetwork));
            
            // Strips braces from a GUID-style id, for example "{AB-12}" becomes "AB-12".
            MachineId = machineId.Replace("{", string.Empty).Replace("}", string.Empty);
            MachineName = Environment.MachineName;

            // One session id per service instance, shared by every log it writes.
            _sessionId = Guid.NewGuid().ToString();
        }

        public string LauncherId { get; }
        public string MachineName { get; }
        public string MachineId { get; }
        /// <summary>
        /// The provider is called again for each context, so every log carries the current value.
        /// </summary>
        public bool IsInternetCafe => _isInternetCafeProvider();
        public string ApplicationVersion { get; }
        public string ServiceNetwork { get; }

        public void WriteLog(ILogisLogPayload payload, Action<string>? writeLogFailAction = null)
        {
            const string prefix = $"[{nameof(LogisService)}][{nameof(WriteLog)}]";
            
            if (!IsEnabled)
            {
                writeLogFailAction?.Invoke($"{prefix} Write log disabled.");
                return;
            }

            if (payload is null)
            {
                writeLogFailAction?.Invoke("payload is null.");
                return;
            }

            try
            {
                // Fails for any key the registry did not map, such as the enum's default value.
                if (!_logisMappingRegistry.TryGet(payload.Key, out var definition))
                {
                    writeLogFailAction?.Invoke($"{prefix} {payload.Key} key is empty");
                    return;
                }

                // The context is built only after the key resolves, so unmapped keys never use up
                // a sequence number.
                var context = CreateContext();
                var log = definition.CreateBase(context);
                if (log is null)
                {
                    writeLogFailAction?.Invoke($"{prefix} Failed call {nameof(definition.CreateBase)} method");
                    return;
                }

                var result = definition.Apply(payload, log, context);
                // Any result other than Applied, such as PayloadTypeMismatch, drops the log.
                if (result != LogisApplyResult.Applied)
                {
                    writeLogFailAction?.Invoke($"{prefix} Logis Apply Failed: {result}");
                    return;
                }
                
                // TryAdd belongs to the base class; a false result only triggers the callback
                // here.
                if (!TryAdd(log))
                    writeLogFailAction?.Invoke($"{prefix} Add Failed");
            }
            catch (Exception e)
            {
                // Catches exceptions from the definition, the context provider or the base queue,
                // so callers only learn of them through the callback.
                writeLogFailAction?.Invoke($"{prefix} Exception Occurred\r\n{e}");
            }
        }
        
        public void SetUserContext(string? userId, string? country, string serviceRegion, int? companyCode)
        {
            // The whole tuple is replaced under the lock, so CreateContext never sees a mix of old
            // and new values.
            lock (_contextSync)
            {
                _userContext = (userId, country, serviceRegion, companyCode);
            }
        }

        /// <summary>
        /// Explicit interface members that only forward to the base implementation.
        /// </summary>
        void ILogisService.UpdatePublisherName(string publisherName)
        {
            base.UpdatePublisherName(publisherName);
        }

        void ILogisService.Flush()
        {
            base.Flush();
        }
        
        private LogisContext CreateContext()
        {
            (string?, string?, string, int?) user;
            // The tuple is copied under the lock and the context is then built outside it, keeping
            // the lock short.
            lock (_contextSync)
                user = _userContext;
            return new LogisContext(
                sequence: Interlocked.Increment(ref _sequence),
                machineId: MachineId,
                launcherId: LauncherId,
                userId: user.Item1,
                pcName: MachineName,
                companyCode: user.Item4 ?? 0,
                country: user.Item2,
                isBeta: IsBeta,
                applicationVersion: ApplicationVersion,
                isInternetCafe: IsInternetCafe,
                serviceNetwork: ServiceNetwork,
                serviceRegion: user.Item3,
                sessionId: _sessionId
            );
        }
    }
    
}
