/*
 * Maps the five self-update log keys to handlers that copy UpdatePayload fields into positional
 * log slots through the inherited SetLogisLogData, after the constructor registers each pair under
 * LogisDefinitionCategory.Update. All handlers share a base layout: SelfUpdateType converted with
 * ToLong in position one, CurrentVersion and TargetVersion in positions five and six, and GameId
 * in position twelve. The keys differ only in the extra fields they add. A null payload gives null
 * in each slot, and the context is not used.
 */
using Formula.Services.Log.Models.Logis;
using Formula.Services.Log.Models.Logis.Payloads;
using Formula.Core.Extensions;
using Formula.Infrastructure.Logis.Models.Bases;

namespace Formula.Infrastructure.Logis.Mappings.Definitions
{
    public class UpdateDefinition
        : LogisCategoryDefinitionBase<UpdatePayload>
    {
        public UpdateDefinition()
            : base(LogisDefinitionCategory.Update)
        {
            Register(LogisLogKeys.SelfUpdateCopyFiles, SelfUpdateCopyFiles);
            Register(LogisLogKeys.SelfUpdateCheckFiles, SelfUpdateCheckFiles);
            Register(LogisLogKeys.SelfUpdateStarted, SelfUpdateStarted);
            Register(LogisLogKeys.SelfUpdateStopped, SelfUpdateStopped);
            Register(LogisLogKeys.SelfUpdateCompleted, SelfUpdateCompleted);
        }

        /// <summary>
        /// The copy-files and check-files handlers write an identical layout, so only the key tells
        /// these two entries apart.
        /// </summary>
        private void SelfUpdateCopyFiles(UpdatePayload payload, LogisLogBase log, LogisContext context)
        {
            var gameId = payload?.GameId;
            var type = payload?.SelfUpdateType?.ToLong();
            var currentVersion = payload?.CurrentVersion;
            var targetVersion = payload?.TargetVersion;

            SetLogisLogData(ref log,
                type, null, null, null,
                currentVersion, targetVersion,
                null, null, null, null,
                null, gameId);
        }

        private void SelfUpdateCheckFiles(UpdatePayload payload, LogisLogBase log, LogisContext context)
        {
            var gameId = payload?.GameId;
            var type = payload?.SelfUpdateType?.ToLong();
            var currentVersion = payload?.CurrentVersion;
            var targetVersion = payload?.TargetVersion;

            SetLogisLogData(ref log,
                type, null, null, null,
                currentVersion, targetVersion,
                null, null, null, null,
                null, gameId);
        }

        private void SelfUpdateStarted(UpdatePayload payload, LogisLogBase log, LogisContext context)
        {
            var gameId = payload?.GameId;
            var type = payload?.SelfUpdateType?.ToLong();
            // UpdateVersion is null-checked before ToLong and goes into position two, and Activity
            // goes into position seven. SelfUpdateCompleted uses the same positions for both.
            var updateVersion = payload?.UpdateVersion?.ToLong();
            var currentVersion = payload?.CurrentVersion;
            var targetVersion = payload?.TargetVersion;
            var activity = payload?.Activity;

            SetLogisLogData(ref log,
                type, updateVersion, null, null,
                currentVersion, targetVersion, activity,
                null, null, null,
                null, gameId);
        }

        private void SelfUpdateStopped(UpdatePayload payload, LogisLogBase log, LogisContext context)
        {
            var gameId = payload?.GameId;
            var type = payload?.SelfUpdateType?.ToLong();
            // ProgressValue fills position four. SelfUpdateStatus fills position eight, the slot
            // SelfUpdateCompleted uses for TotalSeconds, so position eight means different things
            // for different keys.
            var progress = payload?.ProgressValue?.ToLong();
            var currentVersion = payload?.CurrentVersion;
            var targetVersion = payload?.TargetVersion;
            var status = payload?.SelfUpdateStatus;

            SetLogisLogData(ref log,
                type, null, null, progress,
                currentVersion, targetVersion,
                null, status, null, null,
                null, gameId);
        }


        private void SelfUpdateCompleted(UpdatePayload payload, LogisLogBase log, LogisContext context)
        {
            var gameId = payload?.GameId;
            var type = payload?.SelfUpdateType?.ToLong();
            var updateVersion = payload?.UpdateVersion?.ToLong();
            var currentVersion = payload?.CurrentVersion;
            var targetVersion = payload?.TargetVersion;
            var activity = payload?.Activity;
            // TotalSeconds is passed as read without ToLong and fills position eight, outside the
            // first four positions where every converted value goes.
            var totalSeconds = payload?.TotalSeconds;

            SetLogisLogData(ref log,
                type, updateVersion, null, null,
                currentVersion, targetVersion, activity,
                totalSeconds, null, null,
                null, gameId);
        }
    }
}
