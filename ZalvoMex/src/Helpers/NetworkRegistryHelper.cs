using System.Collections.Generic;
using ZalvoMex.Services;
using Microsoft.Win32;

namespace ZalvoMex.Helpers
{
    internal class NetworkRegistryHelper
    {
        /// <summary>
        /// Connectivity probe settings; values are swapped while the launcher runs and restored
        /// from the saved originals below.
        /// </summary>
        private const string TargetRegistryPath = @"SYSTEM\CurrentControlSet\Services\NlaSvc\Parameters\Internet";

        /// <summary> 해당 레지스트리 항목에 대해 런쳐의 실행여부에 따라 변경하고자 하는 값들 </summary>
        private static readonly IReadOnlyDictionary<string, string> _registryOriginalData = new Dictionary<string, string>
        {
            { "ActiveDnsProbeContent", "131.107.255.255" },
            { "ActiveDnsProbeHost", "dns.msftncsi.com" },
            { "ActiveWebProbeContent", "Microsoft Connect Test" },
            { "ActiveWebProbeHost", "www.msftconnecttest.com" },
            { "ActiveWebProbePath", "connecttest.txt" }
        };

        /// <summary>
        /// Writes the original values back; the key is under HKLM, so this needs administrator
        /// rights.
        /// </summary>
        public static void RestoreOriginalData()
        {
            using (var key = Registry.LocalMachine.CreateSubKey(TargetRegistryPath))
            {
                foreach (var data in _registryOriginalData)
                {
                    key.SetValue(data.Key, data.Value);
                }
            }
        }
    }
}
