/*
 * Maps each log key in the Active category to a handler that copies selected payload fields into
 * numbered log slots. Keys without a handler fall to the base class's empty default, which leaves
 * the log unchanged.
 */
using Formula.Core.Extensions;
using Formula.Infrastructure.Logis.Models;
using Formula.Infrastructure.Logis.Models.Bases;
using Formula.Services.Log.Models.Logis;
using Formula.Services.Log.Models.Logis.Payloads;

namespace Formula.Infrastructure.Logis.Mappings.Definitions;

public class ActiveDefinition : LogisCategoryDefinitionBase<ActivePayload>
{
    public ActiveDefinition()
        : base(LogisDefinitionCategory.Active)
    {
        // Each key gets exactly one handler; registering the same key again would replace the
        // earlier one.
        Register(LogisLogKeys.ExecutingOptions, ExecutingOptions);
        Register(LogisLogKeys.ProxyConfigChanged, ProxyConfigChanged);
        Register(LogisLogKeys.AutoPatchSplashTimeout, SplashTimeout);
        Register(LogisLogKeys.LauncherIdCreated, LauncherIdCreated);
        Register(LogisLogKeys.TrafficBalancerActivated, TrafficBalancerActivated);
        Register(LogisLogKeys.TrafficBalancerTerminated, TrafficBalancerTerminated);
    }

    private void ExecutingOptions(ActivePayload payload, LogisLogBase log, LogisContext context)
    {
        // The payload may be null because the base passes a null payload through, so every handler
        // reads it with ?. and sends null fields.
        var commandLineArgs = payload?.CommandLineArgs;
        
        // SetLogisLogData resets every slot it covers, so all data, entity and target fields apart
        // from String4 end up null here.
        SetLogisLogData(ref log, string4: commandLineArgs);
    }

    private void ProxyConfigChanged(ActivePayload payload, LogisLogBase log, LogisContext context)
    {
        // The int? from ToInt widens implicitly to the long? that number3 expects.
        var needProxyReset = payload?.NeedProxyReset.ToInt();
        var accessType = payload?.AccessType;
        var proxyAddress = payload?.ProxyAddress;
        var proxyByPass = payload?.ProxyByPass;
        
        SetLogisLogData(ref log, number3: needProxyReset, string3: accessType, string4: proxyAddress, string5: proxyByPass);
    }

    private void SplashTimeout(ActivePayload payload, LogisLogBase log, LogisContext context)
    {
        var trackingId = payload?.TrackingId;
        var objectUrl = payload?.ObjectURL;
        
        SetLogisLogData(ref log, string2: trackingId, string4: objectUrl);
    }

    private void LauncherIdCreated(ActivePayload payload, LogisLogBase log, LogisContext context)
    {
        var installerType = payload?.InstallerType;
        
        SetLogisLogData(ref log, string2: installerType);
    }

    private void TrafficBalancerActivated(ActivePayload payload, LogisLogBase log, LogisContext context)
    {
        // These numbers are turned into text with plain ToString, not with the invariant-culture
        // ToLogisString helpers of the base.
        var currentOrderNumber = payload?.Order.ToString();
        var totalWaitingCount = payload?.TotalNum.ToString();
        var estimatedWaitingTimeSeconds = payload?.EstimatedTimeSeconds.ToString();
        
        SetLogisLogData(ref log,
            string2: currentOrderNumber,string3: totalWaitingCount,string4: estimatedWaitingTimeSeconds);
    }

    private void TrafficBalancerTerminated(ActivePayload payload, LogisLogBase log, LogisContext context)
    {
        var waitingDurationSeconds = payload?.WaitingDurationSeconds.ToString();
        
        SetLogisLogData(ref log, string3: waitingDurationSeconds);
    }
}
