using System;
using System.IO.MemoryMappedFiles;

namespace Formula.Agents.PurpleOn.Models
{
    /// <summary>
    /// The shared memory in which the launcher tells the overlay agent its run state, as an int at
    /// offset 0. The code names none, so the name is the launcher's own.
    /// </summary>
    public class PurpleOnSharedMemoryHandler : IDisposable
    {
        public const string Name = "purpleonmmf";

        private readonly MemoryMappedFile _file = MemoryMappedFile.CreateOrOpen(Name, sizeof(int));

        public void Write(PurpleRunStatus status)
        {
            using (var accessor = _file.CreateViewAccessor(0, sizeof(int)))
            {
                accessor.Write(0, (int)status);
            }
        }

        public void Dispose() => _file.Dispose();
    }
}
