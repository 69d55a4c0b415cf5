/*
 * Maps each Main-category log key to a handler that copies chosen MainPayload fields into the
 * positional data slots of a LogisLogBase through the inherited SetLogisLogData. The constructor
 * hands every key–handler pair to the base class, which is created with
 * LogisDefinitionCategory.Main, and the private handlers are reachable only through that
 * registration. Each handler reads its fields with null-conditional access, so a null payload puts
 * null into every slot it passes. None of the handlers uses the context argument. What a slot
 * means is fixed per key by argument position, not by field name.
 */
using System;
using Formula.Services.Log.Models.Logis;
using Formula.Services.Log.Models.Logis.Payloads;
using Formula.Core.Extensions;
using Formula.Infrastructure.Logis.Models.Bases;

namespace Formula.Infrastructure.Logis.Mappings.Definitions
{
    public class MainDefinition
        : LogisCategoryDefinitionBase<MainPayload>
    {
        public MainDefinition()
            : base(LogisDefinitionCategory.Main)
        {
            // Each key is bound to one handler here, and every handler must match the base
            // delegate shape of payload, log and context for this call to compile.
            Register(LogisLogKeys.ErrorCacheReadFailure, ErrorCacheReadFailure);
            Register(LogisLogKeys.CertificateErrorDetected, CertificateErrorDetected);
            Register(LogisLogKeys.InvalidWebResponse, InvalidWebResponse);
            Register(LogisLogKeys.Kick, Kick);
            Register(LogisLogKeys.RenderModeChanged, RenderModeChanged);
            Register(LogisLogKeys.ServerCertificateValidationCallbackChanged, ServerCertificateValidationCallbackChanged);
            Register(LogisLogKeys.TransportLayerSecurityChanged, TransportLayerSecurityChanged);
            Register(LogisLogKeys.SharedMemoryNotEqual, SharedMemoryNotEqual);
            Register(LogisLogKeys.ShowWindowsNotification, ShowWindowsNotification);
        }


        private void ErrorCacheReadFailure(MainPayload payload, LogisLogBase log, LogisContext context)
        {
            // Across these definitions, the values converted with ToLong only ever fill positions
            // one to four of SetLogisLogData, and the later positions carry payload fields as
            // read. Here MimeType and Uri fill positions six and seven, and nothing is passed
            // after the seventh argument.
            var mimeType = payload?.MimeType;
            var uri = payload?.Uri;

            SetLogisLogData(ref log,
                null, null, null, null,
                null, mimeType, uri
                );
        }

        private void CertificateErrorDetected(MainPayload payload, LogisLogBase log, LogisContext context)
        {
            var reason = payload?.Reason;
            var uri = payload?.Uri;

            SetLogisLogData(ref log,
                null, null, null, null,
                reason, null, uri
                );
        }


        private void InvalidWebResponse(MainPayload payload, LogisLogBase log, LogisContext context)
        {
            // The second ?. skips ToLong when HttpStatusCode is null, so position one is null both
            // for a missing payload and for a missing status code.
            var httpStatusCode = payload?.HttpStatusCode?.ToLong();
            var uri = payload?.Uri;

            SetLogisLogData(ref log,
                httpStatusCode, null, null, null,
                null, null, uri
                );
        }


        private void Kick(MainPayload payload, LogisLogBase log, LogisContext context)
        {
            var reason = payload?.Reason;

            SetLogisLogData(ref log,
                null, null, null, null,
                reason
                );
        }

        private void RenderModeChanged(MainPayload payload, LogisLogBase log, LogisContext context)
        {
            // A null payload short-circuits the whole chain, so ToInt is never called. When a
            // payload is present, these flags have no null check of their own and are always
            // converted through ToInt and then ToLong. They fill positions one and two.
            var hasTerminalServerSession = payload?.TerminalServerSession.ToInt().ToLong();
            var useDisableAccelerationGpu = payload?.UseDisableAccelerationGpu.ToInt().ToLong();
            var processRenderMode = payload?.ProcessRenderMode;
            var renderTier = payload?.RenderTier;

            SetLogisLogData(ref log,
                hasTerminalServerSession, useDisableAccelerationGpu, null, null,
                processRenderMode, renderTier
                );
        }

        private void ServerCertificateValidationCallbackChanged(MainPayload payload, LogisLogBase log, LogisContext context)
        {
            // Uri sits in position eight here but in position seven for the cache, certificate and
            // web-response keys, so a reader of the log must interpret slots by key, not by a
            // fixed field meaning.
            var method = payload?.Method;
            var owner = payload?.Owner;
            var sp = payload?.SecurityProtocol;
            var uri = payload?.Uri;
            var statusCode = payload?.StatusCode;

            SetLogisLogData(ref log,
                null, null, null, null,
                method, owner, sp, uri, statusCode);
        }

        private void TransportLayerSecurityChanged(MainPayload payload, LogisLogBase log, LogisContext context)
        {
            var method = payload?.Method;
            var owner = payload?.Owner;
            var sp = payload?.SecurityProtocol;
            var uri = payload?.Uri;
            var statusCode = payload?.StatusCode;
            // Positions five to nine follow the same layout as
            // ServerCertificateValidationCallbackChanged, and PreviousSecurityProtocols is added
            // in position ten.
            var prev = payload?.PreviousSecurityProtocols;

            SetLogisLogData(ref log,
                null, null, null, null,
                method, owner, sp, uri, statusCode, prev);
        }


        private void SharedMemoryNotEqual(MainPayload payload, LogisLogBase log, LogisContext context)
        {
            var sharedMemoryData = payload?.SharedMemoryData;
            var gameArgsCommandLine = payload?.GameArgsCommandLine;

            // SharedMemoryData and GameArgsCommandLine fill positions seven and eight, so the six
            // nulls before them are required to keep the positions aligned.
            SetLogisLogData(ref log,
                null, null, null, null, null, null, sharedMemoryData, gameArgsCommandLine
                );
        }

        private void ShowWindowsNotification(MainPayload payload, LogisLogBase log, LogisContext context)
        {
            var content = payload?.Content;

            SetLogisLogData(ref log,
                    null, null, null, null, null, null, content
                );
        }
    }
}
