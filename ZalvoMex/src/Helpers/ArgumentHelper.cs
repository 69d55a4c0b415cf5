/*
 * Works out which options of the current command line a restart of the launcher repeats. A lazily
 * built table lists every known option, and its flag is set when the option takes a value. The
 * restart table keeps only the entries that take no value, are not in BoolArguments and are not
 * --restart-sign-in. GetRestartArguments keeps each argument that is a key of the restart table,
 * in the original order and with repeats. Both tables are Lazy, so the restart filter reads
 * BoolArguments, which is declared after it, only once type initialisation has set it.
 */
using System.Collections.Generic;
using ZalvoMex.Infrastructure;
using ZalvoMex.Properties;
using ZalvoMex.Services;
using CommandLine;
using System;
using System.Linq;

namespace ZalvoMex.Helpers
{
    public static partial class ArgumentHelper
    {
        /// <summary>
        /// Same text as the --wait-pid entry of the known options. That entry takes a value, so a
        /// restart never repeats it.
        /// </summary>
        public const string WaitProcessIdArgument = "--wait-pid";

        /// <summary>
        /// PurpleIncubator에서 사용 가능한 argument 키값 목록입니다.
        /// </summary>
        private static readonly Lazy<Dictionary<string, bool>> _knownOptions =
            new Lazy<Dictionary<string, bool>>(() =>
            {
                // A true value marks an option that is followed by a value, like --steam-id 111;
                // false marks a bare flag. Keys match exactly and case-sensitively, so --Auto-Run
                // or --auto-run=1 counts as unknown.
                return new Dictionary<string, bool>
                {
                    {"--tag-version", true },
                    {"--ignore-pointer-capture", false },
                    {"--steam-id", true },
                    {"--cef-miniumiser", false },
                    {"--clear-cache", false },
                    {"--minor-update", false },
                    {"--service-network", true },
                    {"--no-module-update", false },
                    {"--no-self-update", false },
                    {"--no-service-network-api", false },
                    {"--no-lotus-api", false },
                    {"--no-content-config", false },
                    {"--no-purple-mobile-config", false },
                    {"--debug-ip", true },
                    {"--debug-port", true },
                    {"--show-devtools", false },
                    {"--auto-run", false },
                    {"--disable-auto-run", false },
                    {"--disable-auto-update", false },
                    {"--clear-storage", false },
                    {"--disable-role-check", false },
                    {"--restart-sign-in", false },
                    {"--restart-pid", true },
                    {"--create-shortcut", false },
                    {"--remove-shortcut", false },
                    {"--remove-old-files", false },
                    {"--migrate-files", false },
                    {"--disable-gpu", false },
                    {"--disable-gpu-compositing", false },
                    {"--debug", false },
                    {"--remote-debugging-port", true },
                    {"--disable-whitelist", false },
                    {"--app-group-code" , true },
                    {"--game-detail" , true },
                    {"--use-cef-accessibility", false },
                    {"--no-nccs", false },
                    {"--purple-account", true },
                    {"--company-code", true },
                    {"--user-language", true },
                    {"--auto-login", true },
                    {"--uninstall-gameid", true },
                    {StoreType.MicrosoftStore.StoreParameter, false },
                    {StoreType.InternetCafeStore.StoreParameter, false },
                    {"--allow-multi-launcher", false },
                    {"--push", true },
                    {"--use-90-fps", false },
                    {"--base-dpi-width", true },
                    {"--game-path-drive", true },
                    {"--verbose", false },
                    {"--account-market-type", true },
                    {"--account-company-code", true },
                    {"--account-country-code", true },
                    {"--background" , false },
                    {"--no-purple-box", false },
                    {"--no-group", false },
                    {"--target-ref", true },
                    {"--process-dump-dex", false },
                    {"--debug-log-path", true },
                    {"--allow-proxy" , false },
                    {"--wait-pid" , true },
                    {"--no-self-update-restart-service" , false }
                };
            });

        /// <summary>
        /// 2020.06.26 : 추가한 경우 신규 실행인 경우에도 --restart-sign-in 옵션이 표시되는 문제 발생
        /// </summary>
        private static readonly HashSet<string> _excludedRestartOptions = new HashSet<string>
        {
            "--restart-sign-in"
        };

        /// <summary>
        /// 게임 클라이언트 다시 실행시 재구성 불필요한 파라미터목록입니다.
        /// 동일한 인스턴스로 실행된 것을 기준으로합니다.
        /// </summary>
        private static readonly Lazy<Dictionary<string, bool>> _restartOptions =
            new Lazy<Dictionary<string, bool>>(() => _knownOptions.Value
                .Where(x=> !_excludedRestartOptions.Contains(x.Key))
                .Where(x => !(x.Value || BoolArguments.Contains(x.Key)))
                .ToDictionary(x => x.Key, x => x.Value));

        /// <summary>
        /// Options written with true or false after them (ExecutingOptions reads them as bool?);
        /// like the options that take a value, a restart does not copy them.
        /// </summary>
        private static readonly HashSet<string> BoolArguments = new HashSet<string>
        {
            ExecutingOptionNames.LabZone
        };

        /// <summary>
        /// The flags of this start's command line that a restart of the launcher passes on as they
        /// are; values, unknown options and --restart-sign-in are left behind.
        /// </summary>
        public static string[] GetRestartArguments(IEnumerable<string> args)
        {
            // Each argument is looked up whole. For --auto-run, --steam-id, 111,
            // --restart-sign-in, --foo, --auto-run the result is --auto-run, --auto-run:
            // --steam-id takes a value, 111 is no key, --restart-sign-in is excluded and --foo is
            // unknown. An empty sequence gives an empty array, and a null element throws in the
            // dictionary lookup.
            return args.Where(_restartOptions.Value.ContainsKey).ToArray();
        }
    }
}
