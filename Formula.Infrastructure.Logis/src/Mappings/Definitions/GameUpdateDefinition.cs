/*
 * Fills Logis log records for game install, update, recovery, reserved installation, resume and
 * uninstall events from a GameUpdatePayload. The constructor binds each log key to one handler,
 * and each handler copies payload values into the log it is given, never reading the context.
 * Update handlers go through nested setters: SetGameUpdateCommon fills the shared slots,
 * SetGameUpdateWithSpeed adds download figures, and SetGameUpdateWithTotalData adds file and byte
 * totals, so each tier includes the one below. Install handlers use a shorter two-step chain, and
 * the remaining handlers call the named SetLogisLogData wrapper directly with a few fields.
 */
using Formula.Core.Extensions;
using Formula.Infrastructure.Logis.Models.Bases;
using Formula.Services.Log.Models.Logis;
using Formula.Services.Log.Models.Logis.Payloads;

namespace Formula.Infrastructure.Logis.Mappings.Definitions
{
    /// <summary>
    /// Generic over GameUpdatePayload, so every handler registered here receives that payload type.
    /// </summary>
    public class GameUpdateDefinition : LogisCategoryDefinitionBase<GameUpdatePayload>
    {
        /// <summary>
        /// Passes the GameUpdate category to the base; the Register calls that follow bind twenty
        /// log keys, one handler each.
        /// </summary>
        public GameUpdateDefinition() : base(LogisDefinitionCategory.GameUpdate)
        {
            // Install started records only the common install fields, while stopped, completed and
            // failed also record disk and duration data through SetGameInstall.
            Register(LogisLogKeys.InstallGameStarted, InstallGameStarted);
            Register(LogisLogKeys.InstallGameStopped, InstallGameStopped);
            Register(LogisLogKeys.InstallGameCompleted, InstallGameCompleted);
            Register(LogisLogKeys.InstallGameFailed, InstallGameFailed);
            // Level update completion and update start use only the common update fields, whereas
            // update completed, stopped and error events also record speed and totals.
            Register(LogisLogKeys.LevelUpdateGameCompleted, LevelUpdateGameCompleted);
            Register(LogisLogKeys.UpdateGameCompleted, UpdateGameCompleted);
            Register(LogisLogKeys.UpdateGameStarted, UpdateGameStarted);
            Register(LogisLogKeys.UpdateGameStopped, UpdateGameStopped);
            Register(LogisLogKeys.UpdateGamePaused, UpdateGamePaused);
            Register(LogisLogKeys.UpdateGameErrorOccurred, UpdateGameErrorOccurred);
            Register(LogisLogKeys.RecoveryGameStarted, RecoveryGameStarted);
            Register(LogisLogKeys.RecoveryGameStopped, RecoveryGameStopped);
            Register(LogisLogKeys.RecoveryGameCompleted, RecoveryGameCompleted);
            Register(LogisLogKeys.RequiredUpdateGuidance, RequiredUpdateGuidance);
            Register(LogisLogKeys.ReservedInstallationCompleted, ReservedInstallationCompleted);
            Register(LogisLogKeys.ReservedInstallationPath, ReservedInstallationPath);
            Register(LogisLogKeys.ResumeGameStarted, ResumeGameStarted);
            Register(LogisLogKeys.UninstallGameStarted, UninstallGameStarted);
            Register(LogisLogKeys.UninstallGameCompleted, UninstallGameCompleted);
            Register(LogisLogKeys.UninstallGameFailed, UninstallGameFailed);
        }

        private void InstallGameStarted(GameUpdatePayload payload, LogisLogBase log, LogisContext context)
        {
            SetGameInstallCommon(ref log, payload);
        }
        
        private void InstallGameStopped(GameUpdatePayload payload, LogisLogBase log, LogisContext context)
        {
            SetGameInstall(ref log, payload);
        }
        
        private void InstallGameCompleted(GameUpdatePayload payload, LogisLogBase log, LogisContext context)
        {
            SetGameInstall(ref log, payload);
        }
        
        private void InstallGameFailed(GameUpdatePayload payload, LogisLogBase log, LogisContext context)
        {
            // SetGameInstall runs first, and the error code then replaces whatever
            // TargetMessage.GameCode held; with a null TargetMessage the error code is not
            // recorded, and with a null payload GameCode is set to null.
            SetGameInstall(ref log, payload);
            if (log?.TargetMessage != null)
            {
                log.TargetMessage.GameCode = payload?.ErrorCode;
            }
        }
        
        private void LevelUpdateGameCompleted(GameUpdatePayload payload, LogisLogBase log, LogisContext context)
        {
            SetGameUpdateCommon(ref log, payload);
        }
        
        private void UpdateGameCompleted(GameUpdatePayload payload, LogisLogBase log, LogisContext context)
        {
            SetGameUpdateWithTotalData(ref log, payload);
        }
        
        private void UpdateGameStarted(GameUpdatePayload payload, LogisLogBase log, LogisContext context)
        {
            SetGameUpdateCommon(ref log, payload);
        }
        
        private void UpdateGamePaused(GameUpdatePayload payload, LogisLogBase log, LogisContext context)
        {
            // A pause records only the tiny-update mode, game id and app group; version, network
            // and disk slots are not passed and keep the wrapper's null defaults.
            long? tinyUpdateMode = payload?.TinyUpdateMode;

            SetLogisLogData(ref log,
                gameDepth: tinyUpdateMode, 
                gameId: payload?.GameId, 
                appGroupCode: payload?.AppGroupCode);
        }
        
        private void UpdateGameStopped(GameUpdatePayload payload, LogisLogBase log, LogisContext context)
        {
            SetGameUpdateWithTotalData(ref log, payload);
        }
        
        private void UpdateGameErrorOccurred(GameUpdatePayload payload, LogisLogBase log, LogisContext context)
        {
            SetGameUpdateWithTotalData(ref log, payload);
        }
        
        private void RecoveryGameStopped(GameUpdatePayload payload, LogisLogBase log, LogisContext context)
        {
            SetGameUpdateWithTotalData(ref log, payload);
        }
        
        private void RecoveryGameCompleted(GameUpdatePayload payload, LogisLogBase log, LogisContext context)
        {
            SetGameUpdateWithTotalData(ref log, payload);
        }

        /// <summary>
        /// Install variant of the common fields: the update mode, not the global version, fills the
        /// update-version slot, and network speed and type fill the speed and type slots.
        /// </summary>
        private void SetGameInstallCommon(ref LogisLogBase log, GameUpdatePayload payload)
        {
            // With a null payload the ?. chain stops before ToInt, so redirection is passed as
            // null rather than a converted value.
            SetLogisLogData(ref log,
                gameUpdateVersion: payload?.UpdateMode, 
                gameId: payload?.GameId, 
                appGroupCode: payload?.AppGroupCode,
                redirection: payload?.ReInstall.ToInt(),
                gameSpeed: payload?.NetworkConnectedSpeed, 
                gameType: payload?.NetworkConnectedType, 
                updateRequestType: payload?.UpdateRequestType);
        }

        private void SetGameInstall(ref LogisLogBase log, GameUpdatePayload payload)
        {
            // Returning early skips SetGameInstallCommon, so a null log never reaches the base
            // setter from this path.
            if (log == null)
            {
                return;
            }

            SetGameInstallCommon(ref log, payload);

            // The log is read again after being passed by ref; disk bus and media types and the
            // total duration land in String2, String3 and String6, and a null DataMessage skips
            // all three.
            if (log?.DataMessage != null)
            {
                log.DataMessage.String2 = payload?.DiskDriveBusType;
                log.DataMessage.String3 = payload?.DiskDriveMediaType;
                log.DataMessage.String6 = payload?.TotalDurationTime;
            }
        }

        /// <summary>
        /// Top of the update chain, used by update completed, stopped and error events and by
        /// recovery stopped and completed.
        /// </summary>
        private void SetGameUpdateWithTotalData(ref LogisLogBase log, GameUpdatePayload payload)
        {
            if (log == null)
            {
                return;
            }

            SetGameUpdateWithSpeed(ref log, payload);

            // File count and merged bytes are stored as text through ToLogisString in the room
            // type and room entry fields.
            if (log?.EntityMessage != null)
            {
                log.EntityMessage.RoomType = ToLogisString(payload?.TotalFileCount);
                log.EntityMessage.RoomEnter = ToLogisString(payload?.TotalFileMergedBytes);
            }

            if (log?.DataMessage != null)
            {
                // Download bytes pass through ToLogisString and long.TryParse: if that text is
                // "1048576", Number5 becomes 1048576, while null or text such as "12.5" fails the
                // parse and leaves Number5 unchanged.
                if (long.TryParse(ToLogisString(payload?.TotalDownloadBytes), out long value))
                {
                    log.DataMessage.Number5 = value;
                }
            }
        }

        /// <summary>
        /// Middle tier: the common update fields plus download timing and speed in TargetMessage;
        /// the early return keeps a null log out of SetGameUpdateCommon.
        /// </summary>
        private void SetGameUpdateWithSpeed(ref LogisLogBase log, GameUpdatePayload payload)
        {
            if (log == null)
            {
                return;
            }

            SetGameUpdateCommon(ref log, payload);

            if (log?.TargetMessage != null)
            {
                // Here GameCode carries LogTrackers; InstallGameFailed fills the same field with
                // the error code instead.
                log.TargetMessage.GameCode = payload?.LogTrackers;
                log.TargetMessage.GameServer = ToLogisString(payload?.DownloadDurationTime);
                log.TargetMessage.GameAccountId = ToLogisString(payload?.DownloadSpeed);
                log.TargetMessage.GameCharacterId = payload?.TotalDurationTime;
                
                // Same parse rule as Number5: ChattingUserId is set only when the peak delta text
                // parses as a long, otherwise it keeps its value.
                if (long.TryParse(ToLogisString(payload?.PeakDownloadDeltaBytes), out long value))
                {
                    log.TargetMessage.ChattingUserId = value;
                }

                log.TargetMessage.String1 = ToLogisString(payload?.TotalSpeed);
                log.TargetMessage.String2 = ToLogisString(payload?.UpdateMode);
            }
        }

        /// <summary>
        /// Shared base of every update and recovery handler; unlike the install variant it records
        /// the global and local versions rather than the update mode, and puts the disk types in
        /// the media slots instead of DataMessage.
        /// </summary>
        private void SetGameUpdateCommon(ref LogisLogBase log, GameUpdatePayload payload)
        {
            SetLogisLogData(ref log,
                gameUpdateVersion: payload?.UpdateGlobalVersion, 
                gameLocalVersion: payload?.LocalGlobalVersion,
                redirection: payload?.ReInstall.ToInt(),
                gameDepth: payload?.TinyUpdateMode,
                gameMedia: payload?.DiskDriveBusType,
                gameMediaType: payload?.DiskDriveMediaType,
                gameSpeed: payload?.NetworkConnectedSpeed,
                gameType: payload?.NetworkConnectedType,
                gameServer: payload?.UpdateServerAddress,
                updateRequestType: payload?.UpdateRequestType,
                gameId: payload?.GameId,
                appGroupCode: payload?.AppGroupCode);
        }

        /// <summary>
        /// Recovery start records the same common fields as update start; recovery stop and
        /// completion add speed and totals.
        /// </summary>
        private void RecoveryGameStarted(GameUpdatePayload payload, LogisLogBase log, LogisContext context)
        {
            SetGameUpdateCommon(ref log, payload);
        }

        /// <summary>
        /// The current and required versions reuse the media and media-type text slots, so readers
        /// of this event must take those slots as versions.
        /// </summary>
        private void RequiredUpdateGuidance(GameUpdatePayload payload, LogisLogBase log, LogisContext context)
        {
            SetLogisLogData(ref log,
                gameId: payload?.GameId,
                appGroupCode: payload?.AppGroupCode,
                gameMedia: payload?.CurrentVersion,
                gameMediaType: payload?.RequiredVersion);
        }

        /// <summary>
        /// Only the game id and app group are recorded for a completed reserved installation.
        /// </summary>
        private void ReservedInstallationCompleted(GameUpdatePayload payload, LogisLogBase log, LogisContext context)
        {
            SetLogisLogData(ref log,
                gameId: payload?.GameId,
                appGroupCode: payload?.AppGroupCode); 
        }

        /// <summary>
        /// The install path goes in the speed slot and the GameIds value in the type slot,
        /// alongside the disk bus and media types.
        /// </summary>
        private void ReservedInstallationPath(GameUpdatePayload payload, LogisLogBase log, LogisContext context)
        {
            SetLogisLogData(ref log,
                gameId: payload?.GameId,
                appGroupCode: payload?.AppGroupCode,
                gameMedia: payload?.DiskDriveBusType,
                gameMediaType: payload?.DiskDriveMediaType,
                gameSpeed: payload?.GameInstallPath,
                gameType: payload?.GameIds); 
        }

        /// <summary>
        /// Resume start records only the game id and app group.
        /// </summary>
        private void ResumeGameStarted(GameUpdatePayload payload, LogisLogBase log, LogisContext context)
        {
            SetLogisLogData(ref log,
                gameId: payload?.GameId,
                appGroupCode: payload?.AppGroupCode);
        }

        /// <summary>
        /// The three uninstall handlers record the same three values: game id, app group and the
        /// converted reinstall value.
        /// </summary>
        private void UninstallGameStarted(GameUpdatePayload payload, LogisLogBase log, LogisContext context)
        {
            SetLogisLogData(ref log,
                gameId: payload?.GameId,
                appGroupCode: payload?.AppGroupCode,
                redirection: payload?.ReInstall.ToInt());
        }

        private void UninstallGameCompleted(GameUpdatePayload payload, LogisLogBase log, LogisContext context)
        {
            SetLogisLogData(ref log,
                gameId: payload?.GameId,
                appGroupCode: payload?.AppGroupCode,
                redirection: payload?.ReInstall.ToInt()); 
        }

        private void UninstallGameFailed(GameUpdatePayload payload, LogisLogBase log, LogisContext context)
        {
            SetLogisLogData(ref log,
                gameId: payload?.GameId,
                appGroupCode: payload?.AppGroupCode,
                redirection: payload?.ReInstall.ToInt()); 
        }

        /// <summary>
        /// Named form of the base SetLogisLogData: versions, reinstall flag and tiny-update mode take the
        /// four numeric slots; disk, network, server and request details the six data texts; the game id
        /// the room name, as in the other categories, and the app group the room information. The target
        /// fields and the room type and entry are left to the speed and total setters above.
        /// </summary>
        private void SetLogisLogData(ref LogisLogBase log,
            long? gameUpdateVersion = null, long? gameLocalVersion = null, long? redirection = null, long? gameDepth = null,
            string gameMedia = null, string gameMediaType = null, string gameSpeed = null, string gameType = null,
            string gameServer = null, string updateRequestType = null, string gameId = null, string appGroupCode = null)
        {
            // The first ten values go to the base by position, so their order here must follow the
            // base parameter order; only the game id and app group go by name, and base. targets
            // the inherited method rather than this wrapper.
            base.SetLogisLogData(ref log, gameUpdateVersion, gameLocalVersion, redirection, gameDepth,
                gameMedia, gameMediaType, gameSpeed, gameType, gameServer, updateRequestType,
                roomName: gameId, roomInformation: appGroupCode);
        }
    }
}
