/*
 * Contract for a PurpleLauncher install. It exposes the install, ini and updated-list paths, reads
 * the latest version, sets the launcher current and deletes old versions.
 */
using System.Runtime;
using Newtonsoft.Json;
using ZalvoMex.Messages;
using ZalvoMex.Models;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Game;
using Splat;

namespace ZalvoMex.ViewModels
{
   public interface IPurpleLauncherManager
   {
      string InstalledPath { get; }
      string PurpleLauncherIniPath { get; }
      string UpdatedListPath { get; }

      string GetLatestVersionFromUpdatedList();

      void SetPurpleLauncherCurrent();

      void SetPurpleLauncher();

      string GetLatestVersionPath();

      bool IsLatestVersionCALVENIX();

      void DeleteOldVersionAll();
   }
}
