/*
 * Answers whether update work is under way, using the status of update task contexts held by the
 * progress context manager. IsWorking reads the thumbnail context of a game's update-center
 * context, and only when a user id is present. CheckSelfUpdate reads the Purple update-center
 * context, which takes no game id. Each method maps the status to a boolean through a switch, and
 * a missing context or status counts as not working. The two methods do not treat the same
 * statuses as working.
 */
using System.Reactive.Linq;
using AutoMapper;
using Autofac.Core;
using Formula.Data.Models;
using Formula.Domain.WhatsNews;
using Formula.Domain.WhatsNews.Enums;
using Formula.Infrastructure.ApplicationInsights;
using Formula.Install;
using Formula.Install.Downloaders;
using Formula.Install.Exceptions;
using Formula.View.Core;
using ZalvoMex.Constants;
using Splat;
using JetBrains.Annotations;
using log4net;
using ZalvoMex.Models;
using ZalvoMex.Models.GameModels;
using ZalvoMex.Models.GameModels.Enums;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Services.Activators;
using ZalvoMex.Services.ContextChecker;
using ZalvoMex.Services.GameJobs;
using ZalvoMex.Services.Lime;
using ZalvoMex.Services.LocalApi;
using ZalvoMex.Services.Mapping;
using ZalvoMex.Services.Mapping.Updates;
using ZalvoMex.Services.PurpleOn;
using ZalvoMex.Services.Update;
using ZalvoMex.Services.UpdateCenter;
using ZalvoMex.ViewModels;
using ZalvoMex.ViewModels.Bases;

namespace ZalvoMex.Services.Game
{
    public interface IUpdateStatusProvider
    {
        bool IsWorking(string gameId);

        bool CheckSelfUpdate();
    }

    public class UpdateStatusProvider : IUpdateStatusProvider
    {
        private readonly IGameUserProvider _gameUserProvider;
        private readonly ILogger _logger;
        private readonly IProgressContextManager _progressContextManager;

        /// <summary>
        /// Pending and Pausing count as working here but not in CheckSelfUpdate, so a game whose
        /// task is only Pending still reports true.
        /// </summary>
        public bool IsWorking(string gameId)
        {
            // 다른 화면에서 업데이트 중인지를 체크 하기위해 ThumbnailUpdateContext값 조회.
            if (_gameUserProvider.GetUserId() == null)
            {
                // With no user id the answer is false before any context is looked up.
                return false;
            }

            var currentStatusContext = _progressContextManager.GetGameUpdateCenterContext(gameId);
            // The null-conditional makes status a nullable enum, and it is null when no context
            // exists for the game id.
            var status = currentStatusContext?.ThumbnailUpdateContext.UpdateTaskContext.Status;

            if (status == null)
            {
                return false;
            }

            // status is already non-null at this point, so None is never the fallback; the ?? only
            // turns the nullable value into the plain enum the switch matches.
            var statusCase = status ?? UpdateTaskStatus.None;

            // Five statuses give true: Pending, Preprocessing, Processing, Resuming and Pausing.
            // Any other status falls to the discard arm and gives false.
            var isWorking = statusCase switch
            {
                UpdateTaskStatus.Pending => true,
                UpdateTaskStatus.Preprocessing => true,
                UpdateTaskStatus.Processing => true,
                UpdateTaskStatus.Resuming => true,
                UpdateTaskStatus.Pausing => true,
                _ => false
            };

            return isWorking;
        }

        public bool CheckSelfUpdate()
        {
            var context = _progressContextManager.GetPurpleUpdateCenterContext();
            if (context == null)
            {
                return false;
            }

            // Only Preprocessing, Processing and Resuming give true, so Pending, Pausing and any
            // other status give false.
            var isWorking = context.UpdateTaskContext.Status switch
            {
                UpdateTaskStatus.Preprocessing => true,
                UpdateTaskStatus.Processing => true,
                UpdateTaskStatus.Resuming => true,
                _ => false
            };

            return isWorking;
        }
    }
}
