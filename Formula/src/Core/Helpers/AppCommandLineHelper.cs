using System;
using System.Linq;
using CommandLine;

namespace Formula.Core.Helpers
{
    /// <summary>
    /// Binds command line arguments to <typeparamref name="T"/>; options that T does not know are ignored.
    /// </summary>
    public class AppCommandLineHelper<T> where T : new()
    {
        /// <summary>
        /// Parses <paramref name="args"/>, or the process's own arguments when null; arguments that do not parse give the defaults.
        /// </summary>
        public T GetOptions(string[] args)
        {
            using (var parser = new Parser(settings => { settings.IgnoreUnknownArguments = true; settings.CaseInsensitiveEnumValues = true; }))
            {
                return parser.ParseArguments<T>(args ?? Environment.GetCommandLineArgs().Skip(1).ToArray())
                             .MapResult(options => options, errors => new T());
            }
        }
    }
}
