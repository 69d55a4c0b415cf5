/*
 * Maps login-related payloads into log records. The constructor ties each login log key to a
 * handler, and each handler reads fields from a LoginPayload and writes them into the given log
 * through SetLogisLogData. Handlers read the payload with null-conditional access, so a null
 * payload yields null values (or zeros where strings are parsed) rather than an exception.
 * SetLogisLogData takes twenty-two positional values, and each handler passes null for the slots
 * it does not fill, so where a field lands depends on its position alone. Sign-in results and
 * third-party sign-ins share helper methods, and session secrets are masked before they are
 * written.
 */
using Formula.Core.Extensions;
using Formula.Infrastructure.Logis.Models.Bases;
using Formula.Services.Log.Models.Logis;
using Formula.Services.Log.Models.Logis.Payloads;
using System;

namespace Formula.Infrastructure.Logis.Mappings.Definitions
{
    /// <summary>
    /// Login category definition whose handlers share one signature: payload, target log and
    /// context, with the context not read by any handler here.
    /// </summary>
    public class LoginDefinition : LogisCategoryDefinitionBase<LoginPayload>
    {
        /// <summary>
        /// The handlers below are private, so the Register calls here are the only link between a
        /// login log key and its handler. A new handler needs a matching Register line here, or it
        /// is never called.
        /// </summary>
        public LoginDefinition()
            : base(LogisDefinitionCategory.Login)
        {
            Register(LogisLogKeys.UserInformation, UserInformation);
            Register(LogisLogKeys.MainSignInSuccess, MainSignInSuccess);
            Register(LogisLogKeys.MainSignInFailure, MainSignInFailure);
            Register(LogisLogKeys.MultiSignInSuccess, MultiSignInSuccess);
            Register(LogisLogKeys.MultiSignInFailure, MultiSignInFailure);
            Register(LogisLogKeys.SavedMultiCount, SavedMultiCount);
            Register(LogisLogKeys.PopulateSubUser, PopulateSubUser);
            Register(LogisLogKeys.RefreshSessionSecret, RefreshSessionSecret);
            Register(LogisLogKeys.CliGateAuthTokenKeyDataRetryResult, CliGateAuthTokenKeyDataRetryResult);
            Register(LogisLogKeys.DeleteMainByCountLimit, DeleteMainByCountLimit);
            Register(LogisLogKeys.DeleteMultiByCountLimit, DeleteMultiByCountLimit);
            Register(LogisLogKeys.LoginWebSignInCanceled, LoginWebSignInCanceled);
            Register(LogisLogKeys.LoginWebSignInFailure, LoginWebSignInFailure);
            Register(LogisLogKeys.LoginWebSignInSuccess, LoginWebSignInSuccess);
            Register(LogisLogKeys.MultiAccountCount, MultiAccountCount);
            Register(LogisLogKeys.NeedMultiSignIn, NeedMultiSignIn);
            Register(LogisLogKeys.NetworkConnection, NetworkConnection);
            Register(LogisLogKeys.OpenBrowser, OpenBrowser);
            Register(LogisLogKeys.SignUpCanceled, SignUpCanceled);
            Register(LogisLogKeys.SignUpFailure, SignUpFailure);
            Register(LogisLogKeys.ThirdPartySignInFailure, ThirdPartySignInFailure);
            Register(LogisLogKeys.ThirdPartySignInSuccess, ThirdPartySignInSuccess);
            Register(LogisLogKeys.ThirdPartySignInResult, ThirdPartySignInResult);
            Register(LogisLogKeys.OverlayBillingAbTestResult, OverlayBillingAbTestResult);
        }

        /// <summary>
        /// Records machine details. The numeric values arrive as strings and are parsed here, while
        /// the other fields are copied through as they are.
        /// </summary>
        private void UserInformation(LoginPayload payload, LogisLogBase log, LogisContext context)
        {
            // int.TryParse leaves its out value at 0 when parsing fails, including for a null
            // string. For example "16384" gives 16384, but "abc" or a null payload gives 0. After
            // the casts below, these five values are therefore never null, unlike the other
            // fields.
            int.TryParse(payload?.TotalMemoryMb, out var totalMemoryMb);
            int.TryParse(payload?.CpuSpeedMhz, out var cpuSpeedMhz);
            int.TryParse(payload?.UsedMemoryMb, out var memoryUsageSizeMb);
            int.TryParse(payload?.NumberOfLogicalProcessor, out var numberOfLogicalProcessor);
            int.TryParse(payload?.NumberOfPhysicalProcessor, out var numberOfPhysicalProcessor);

            // Total memory goes into the lone slot between the two string groups, not into the
            // first four numeric slots with the other parsed values.
            var totalMemoryMegaBytes = (long?)totalMemoryMb;
            var directXVersion = payload?.DirectXVersion;
            var visualCppRedistFileCheckSystemX64 = payload?.VisualCppRedistFileCheckSystemX64;
            var visualCppRedistFileCheckSystemX86 = payload?.VisualCppRedistFileCheckSystemX86;
            var cpuSpeedMHz = (long?)cpuSpeedMhz;
            var memoryUsageSizeMegaBytes = (long?)memoryUsageSizeMb;
            var numberOfLogicalProcessors = (long?)numberOfLogicalProcessor;
            var numberOfPhysicalProcessors = (long?)numberOfPhysicalProcessor;
            var visualCppRedistX64 = payload?.VisualCppRedistX64;
            var visualCppRedistX86 = payload?.VisualCppRedistX86;
            var cpuName = payload?.CpuName;
            var mainBoard = payload?.MainBoard;
            var vga = payload?.Vga;
            var osVersion = payload?.OsVersion;
            var renderTier = payload?.RenderTier;
            var securityProtocol = payload?.SecurityProtocol;
            var primaryMonitorResolution = payload?.PrimaryMonitorResolution;
            // With a null payload the whole chain short-circuits, so this stays null instead of
            // reaching ToInt.
            var useDisableAcceleration = (long?)payload?.UseDisableAcceleration.ToInt();

            // Order matters: slots one to four take CPU and memory numbers, five to ten take the
            // redistributable and hardware strings, and the remaining fields sit after a leading
            // null in the later group.
            SetLogisLogData(ref log,
                cpuSpeedMHz, memoryUsageSizeMegaBytes, numberOfLogicalProcessors, numberOfPhysicalProcessors,
                visualCppRedistX64, visualCppRedistX86, cpuName, mainBoard, vga, osVersion,
                totalMemoryMegaBytes,
                null, directXVersion, visualCppRedistFileCheckSystemX64, visualCppRedistFileCheckSystemX86, renderTier, securityProtocol, primaryMonitorResolution, null,
                useDisableAcceleration, null, null);
        }

        /// <summary>
        /// The four main and multi sign-in handlers all fill the log identically through
        /// SetSignInResult and differ only in the key they are registered under.
        /// </summary>
        private void MainSignInSuccess(LoginPayload payload, LogisLogBase log, LogisContext context)
        {
            SetSignInResult(ref log, payload);
        }

        private void MainSignInFailure(LoginPayload payload, LogisLogBase log, LogisContext context)
        {
            SetSignInResult(ref log, payload);
        }

        private void MultiSignInSuccess(LoginPayload payload, LogisLogBase log, LogisContext context)
        {
            SetSignInResult(ref log, payload);
        }

        private void MultiSignInFailure(LoginPayload payload, LogisLogBase log, LogisContext context)
        {
            SetSignInResult(ref log, payload);
        }

        /// <summary>
        /// Writes the loaded, maximum and valid multi-account counts into the first three numeric
        /// slots, in that order.
        /// </summary>
        private void SavedMultiCount(LoginPayload payload, LogisLogBase log, LogisContext context)
        {
            var savedMultiAccountSignInCount = (long?)payload?.LoadedCount;
            var multiAccountSignInMaxCount = (long?)payload?.MultiAccountMaxCount;
            var validMultiAccountSignInCount = (long?)payload?.ValidCount;

            SetLogisLogData(ref log,
                savedMultiAccountSignInCount, multiAccountSignInMaxCount, validMultiAccountSignInCount, null,
                null, null, null, null, null, null,
                null,
                null, null, null, null, null, null, null, null,
                null, null, null);
        }

        /// <summary>
        /// Only the sub-user count is written, into the first numeric slot.
        /// </summary>
        private void PopulateSubUser(LoginPayload payload, LogisLogBase log, LogisContext context)
        {
            var subUserCount = (long?)payload?.SubUserCount;

            SetLogisLogData(ref log,
                subUserCount, null, null, null,
                null, null, null, null, null, null,
                null,
                null, null, null, null, null, null, null, null,
                null, null, null);
        }

        /// <summary>
        /// Both session secrets pass through MaskSecret before reaching the log. The session
        /// values, error text and user id go in as read, with the user id placed in the very last
        /// slot.
        /// </summary>
        private void RefreshSessionSecret(LoginPayload payload, LogisLogBase log, LogisContext context)
        {
            var newSecret = payload?.LaterSessionSecret;
            var newSession = payload?.LaterSession;
            // The error is written as its ToString text, so a null payload or a null Error both
            // give null.
            var errorCode = payload?.Error?.ToString();
            var oldSecret = payload?.PreviousSessionSecret;
            var oldSession = payload?.PreviousSession;
            var userId = payload?.UserId;

            var newSecretResult = MaskSecret(newSecret);
            var oldSecretResult = MaskSecret(oldSecret);

            SetLogisLogData(ref log,
                null, null, null, null,
                newSecretResult, newSession, errorCode, oldSecretResult, oldSession, null,
                null,
                null, null, null, null, null, null, null, null,
                null, null, userId);
        }

        /// <summary>
        /// Keeps at most the last four characters of a secret behind a fixed "****" prefix. A null
        /// or empty input is returned unchanged, so a missing secret stays null or empty.
        /// </summary>
        private static string MaskSecret(string secret)
        {
            if (string.IsNullOrEmpty(secret))
                return secret;

            // Worked examples: "abcdef12" becomes "****ef12", and "abc" becomes just "****", so
            // short secrets show none of their characters.
            return secret.Length <= 4 ? "****" : "****" + secret.Substring(secret.Length - 4);
        }

        /// <summary>
        /// Only the retry error is written, into the third string slot.
        /// </summary>
        private void CliGateAuthTokenKeyDataRetryResult(LoginPayload payload, LogisLogBase log, LogisContext context)
        {
            var retryError = payload?.RetryError;

            SetLogisLogData(ref log,
                null, null, null, null,
                null, null, retryError, null, null, null,
                null,
                null, null, null, null, null, null, null, null,
                null, null, null);
        }

        /// <summary>
        /// Main and multi deletions record the same single field, the deleted user id in the first
        /// string slot. As with the sign-in handlers, they are told apart only by their registered
        /// keys.
        /// </summary>
        private void DeleteMainByCountLimit(LoginPayload payload, LogisLogBase log, LogisContext context)
        {
            var deletedUserId = payload?.DeletedUserId;

            SetLogisLogData(ref log,
                null, null, null, null,
                deletedUserId, null, null, null, null, null,
                null,
                null, null, null, null, null, null, null, null,
                null, null, null);
        }

        private void DeleteMultiByCountLimit(LoginPayload payload, LogisLogBase log, LogisContext context)
        {
            var deletedUserId = payload?.DeletedUserId;

            SetLogisLogData(ref log,
                null, null, null, null,
                deletedUserId, null, null, null, null, null,
                null,
                null, null, null, null, null, null, null, null,
                null, null, null);
        }

        /// <summary>
        /// Cancellation records only the error text. The failure and success handlers below also
        /// add the error message in the next slot.
        /// </summary>
        private void LoginWebSignInCanceled(LoginPayload payload, LogisLogBase log, LogisContext context)
        {
            var errorCode = payload?.Error?.ToString();

            SetLogisLogData(ref log,
                null, null, null, null,
                errorCode, null, null, null, null, null,
                null,
                null, null, null, null, null, null, null, null,
                null, null, null);
        }

        private void LoginWebSignInFailure(LoginPayload payload, LogisLogBase log, LogisContext context)
        {
            var errorCode = payload?.Error?.ToString();
            var errorMessage = payload?.ErrorMessage;

            SetLogisLogData(ref log,
                null, null, null, null,
                errorCode, errorMessage, null, null, null, null,
                null,
                null, null, null, null, null, null, null, null,
                null, null, null);
        }

        /// <summary>
        /// Despite being the success case, this records the error code and message exactly like the
        /// failure handler, so both may be null here.
        /// </summary>
        private void LoginWebSignInSuccess(LoginPayload payload, LogisLogBase log, LogisContext context)
        {
            var errorCode = payload?.Error?.ToString();
            var errorMessage = payload?.ErrorMessage;

            SetLogisLogData(ref log,
                null, null, null, null,
                errorCode, errorMessage, null, null, null, null,
                null,
                null, null, null, null, null, null, null, null,
                null, null, null);
        }

        /// <summary>
        /// Flags go into the numeric slots through ToInt, while the counts are turned into text and
        /// placed among the string slots.
        /// </summary>
        private void MultiAccountCount(LoginPayload payload, LogisLogBase log, LogisContext context)
        {
            var canRegister = (long?)payload?.CanRegister.ToInt();
            var isRegistered = (long?)payload?.IsRegistered.ToInt();
            var isStaySignedIn = (long?)payload?.IsStaySignedIn.ToInt();
            // With a null payload each ToString call is skipped and the value stays null.
            // Otherwise a count of 3 is written as "3".
            var currentCount = payload?.CurrentCount.ToString();
            var gameUserCount = payload?.GameUserCount.ToString();
            var multiAccountMaxCount = payload?.MultiAccountMaxCount.ToString();
            var errorMessage = payload?.ErrorMessage;

            SetLogisLogData(ref log,
                canRegister, isRegistered, isStaySignedIn, null,
                currentCount, gameUserCount, multiAccountMaxCount, errorMessage, null, null,
                null,
                null, null, null, null, null, null, null, null,
                null, null, null);
        }

        private void NeedMultiSignIn(LoginPayload payload, LogisLogBase log, LogisContext context)
        {
            var errorCode = payload?.Error?.ToString();

            SetLogisLogData(ref log,
                null, null, null, null,
                errorCode, null, null, null, null, null,
                null,
                null, null, null, null, null, null, null, null,
                null, null, null);
        }

        /// <summary>
        /// Mixes three conversions: the connection count and probing setting are cast directly to
        /// numbers, the registry check goes through ToInt, and the two connection flags are written
        /// as text.
        /// </summary>
        private void NetworkConnection(LoginPayload payload, LogisLogBase log, LogisContext context)
        {
            var connectionCount = (long?)payload?.ConnectionCount;
            var enableActiveProbing = (long?)payload?.EnableActiveProbing;
            var isRegistrySuccessAndEquals = (long?)payload?.IsRegistrySuccessAndEquals.ToInt();
            var httpProbeResponse = payload?.ActiveDnsProbeContent;
            var activeProbeHost = payload?.ActiveDnsProbeHost;
            var webApiResult = payload?.WebApiResult;
            var type = payload?.Type;
            // These two flags go in as their ToString text rather than as numbers, filling the
            // last two string slots.
            var isConnected = payload?.IsConnected.ToString();
            var isConnectedToInternet = payload?.IsConnectedToInternet.ToString();

            SetLogisLogData(ref log,
                connectionCount, enableActiveProbing, isRegistrySuccessAndEquals, null,
                httpProbeResponse, activeProbeHost, webApiResult, type, isConnected, isConnectedToInternet,
                null,
                null, null, null, null, null, null, null, null,
                null, null, null);
        }

        /// <summary>
        /// The open flag is numeric. The browser kind, tracked browsers and position fill the first
        /// three string slots.
        /// </summary>
        private void OpenBrowser(LoginPayload payload, LogisLogBase log, LogisContext context)
        {
            var isOpen = (long?)payload?.IsOpen.ToInt();
            var browserKind = payload?.ExternalBrowserKind;
            var trackingBrowser = payload?.TrackingBrowsers;
            var browserPosition = payload?.BrowserPosition;

            SetLogisLogData(ref log,
                isOpen, null, null, null,
                browserKind, trackingBrowser, browserPosition, null, null, null,
                null,
                null, null, null, null, null, null, null, null,
                null, null, null);
        }

        /// <summary>
        /// Sign-up cancellation and failure record the same two values: error code text and error
        /// message.
        /// </summary>
        private void SignUpCanceled(LoginPayload payload, LogisLogBase log, LogisContext context)
        {
            var errorCode = payload?.Error?.ToString();
            var errorMessage = payload?.ErrorMessage;

            SetLogisLogData(ref log,
                null, null, null, null,
                errorCode, errorMessage, null, null, null, null,
                null,
                null, null, null, null, null, null, null, null,
                null, null, null);
        }

        private void SignUpFailure(LoginPayload payload, LogisLogBase log, LogisContext context)
        {
            var errorCode = payload?.Error?.ToString();
            var errorMessage = payload?.ErrorMessage;

            SetLogisLogData(ref log,
                null, null, null, null,
                errorCode, errorMessage, null, null, null, null,
                null,
                null, null, null, null, null, null, null, null,
                null, null, null);
        }

        /// <summary>
        /// Failure and success both delegate to ThirdPartySignIn, so their log data has the same
        /// layout.
        /// </summary>
        private void ThirdPartySignInFailure(LoginPayload payload, LogisLogBase log, LogisContext context)
        {
            ThirdPartySignIn(ref log, payload);
        }

        private void ThirdPartySignInSuccess(LoginPayload payload, LogisLogBase log, LogisContext context)
        {
            ThirdPartySignIn(ref log, payload);
        }

        /// <summary>
        /// Unlike most handlers, this one fills the later group too: the error message, error code
        /// text and ticket id go right after the lone numeric slot, and the browser and account
        /// details take four string slots.
        /// </summary>
        private void ThirdPartySignIn(ref LogisLogBase log, LoginPayload payload)
        {
            var errorMessage = payload?.ErrorMessage;
            var errorCode = payload?.Error?.ToString();
            var ticketId = payload?.TicketId;
            var browserPosition = payload?.BrowserPosition;
            var accountType = payload?.AccountType;
            var completeParams = payload?.CompleteParams;
            var selectedBrowser = payload?.SelectedBrowser;

            SetLogisLogData(ref log,
                null, null, null, null,
                browserPosition, accountType, completeParams, selectedBrowser, null, null,
                null,
                errorMessage, errorCode, ticketId, null, null, null, null, null,
                null, null, null);
        }

        /// <summary>
        /// Records account market type, account type, user id and country code in the first four
        /// string slots.
        /// </summary>
        private void ThirdPartySignInResult(LoginPayload payload, LogisLogBase log, LogisContext context)
        {
            var accountMarketType = payload?.AccountMarketType;
            var accountType = payload?.AccountType;
            var userId = payload?.UserId;
            var userCountryCode = payload?.UserCountryCode;

            SetLogisLogData(ref log,
                null, null, null, null,
                accountMarketType, accountType, userId, userCountryCode, null, null,
                null,
                null, null, null, null, null, null, null, null,
                null, null, null);
        }
        /// <summary>
        /// Only the overlay billing target flag is written, through ToInt, into the first numeric
        /// slot.
        /// </summary>
        private void OverlayBillingAbTestResult(LoginPayload payload, LogisLogBase log, LogisContext context)
        {
            var isOverlayBillingTarget = (long?)payload?.IsOverlayBillingTarget.ToInt();

            SetLogisLogData(ref log,
                isOverlayBillingTarget, null, null, null,
                null, null, null, null, null, null,
                null,
                null, null, null, null, null, null, null, null,
                null, null, null);
        }

        /// <summary>
        /// Shared by all four sign-in handlers. Here the error is cast to a number and placed in
        /// the lone numeric slot, whereas the other handlers write the error as text in a string
        /// slot.
        /// </summary>
        private void SetSignInResult(ref LogisLogBase log, LoginPayload payload)
        {
            var errorCode = (long?)payload?.Error;
            var userId = payload?.UserId;
            var accountType = payload?.AccountType;
            var userProfileType = payload?.UserProfileState;
            var keepLogin = (long?)payload?.IsStaySignedIn.ToInt();
            var success = (long?)payload?.IsSuccess.ToInt();
            var signInType = (long?)payload?.SignInType;
            var age = (long?)payload?.UserAge;

            // Stay-signed-in, success, sign-in type and age fill the four numeric slots in that
            // order. The market type and credential code are read inline into the first two string
            // slots.
            SetLogisLogData(ref log,
                keepLogin, success, signInType, age,
                payload?.AccountMarketType, payload?.UserCredentialCode, null, null, null, null,
                errorCode,
                userId, accountType, userProfileType, null, null, null, null, null,
                null, null, null);
        }
    }
}
