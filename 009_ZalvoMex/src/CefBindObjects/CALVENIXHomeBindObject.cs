using System.DirectoryServices.ActiveDirectory;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Json;
using System.Security.Policy;
using System.Windows;
using System.Windows.Media.TextFormatting;
using CefSharp;
using Formula.Core.Logger;
using Formula.Services.Log.Extensions;
using Formula.Services.Log.Handlers;
using Newtonsoft.Json;
using ZalvoMex.Cef.CefHandlers.Response;
using ZalvoMex.Cef.CefHandlers.Response.Enum;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Models.ACP;
using ZalvoMex.Models.AppsLogD;
using ZalvoMex.Models.EntityData.Game.GameCheck;
using ZalvoMex.Models.GameCheck;
using ZalvoMex.Models.WebControl;
using ZalvoMex.Models.WebControl.JSONObjects;
using ZalvoMex.Models.WebControl.JSONObjects.DataType;
using ZalvoMex.Models.WebControl.JSONObjects.V2;
using ZalvoMex.Models.WebControl.JSONObjects.V4;
using ZalvoMex.Models.WebControl.JSONObjects.V5;
using ZalvoMex.Properties;
using ZalvoMex.Properties.BRObj;
using ZalvoMex.Services;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Agent.Data;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Odium;
using ZalvoMex.Services.WebService;
using ZalvoMex.Utilities;
using ReactiveUI.Legacy;
using Splat;
using ServiceProcess = System.ServiceProcess;

namespace ZalvoMex.CefBindObjects
{
    public class CALVENIXHomeBindObject : BindObjectBase
    {
        /// <summary>
        /// The name this object is bound under for page script. Renaming it breaks any script that
        /// uses the old name.
        /// </summary>
        public const string Name = "calvenixHomeBindObject";

        /// <summary>
        /// All dependencies are readonly and fixed once the object is built, so replacing one means
        /// building a new bind object.
        /// </summary>
        private readonly string _browserName;
        private readonly IActiveBuildService _activeBuildService;
        private readonly IGameInfoManager _gameInfoManager;
        private readonly IGameChecker _gameChecker;
        private readonly IPurpleBoxService _purpleBoxService;
        private readonly IWebContentsController _webContentsController;
    }
}
