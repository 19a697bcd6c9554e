/*
 * Manages the user's list of excluded processes, stored in the options entity's user preferences.
 * Reads map the stored entries into new ProcessInfo objects. Membership checks, additions and
 * removals are handed to the entity, and the repository is saved only when the entity reports a
 * change.
 */
using System.Collections.Generic;
using System.Linq;
using DeepL.Models.OptionsHandling;
using DeepL.Persistence.Option.Entities;
using DeepL.Utilities;

namespace DeepL.Persistence.Option.Handling
{
    internal class ProcessBlacklistHandling : IProcessBlacklistHandling
    {
        private readonly IRepository<Entities.Options> repository;

        public ProcessBlacklistHandling(IRepository<Entities.Options> repository)
        {
            this.repository = repository;
        }
        
        /// <summary>
        /// Every access builds a new list, so callers get a snapshot. A missing stored list gives
        /// an empty list, not null.
        /// </summary>
        public IReadOnlyList<ProcessInfo> ProcessBlacklist =>
            repository.Entity.UserPreferences
                .ProcessBlacklist.Value?.Select(
                    process =>
                    {
                        var processInfo = new ProcessInfo(process.ProcessName, process.ExeName,
                            process.FileName, process.DisplayName);
                        processInfo.Icon = process.Icon.Value;
                        return processInfo;
                    })
                .ToList() ?? new List<ProcessInfo>();

        public bool IsProcessBlacklisted(ProcessInfo processInfo) =>
            repository.Entity.IsProcessBlacklisted(processInfo);

        public bool AddProcessToBlacklist(ProcessInfo processInfo)
        {
            // The entity's result shows whether the list changed. A false result skips the save,
            // for example when the process is already listed.
            if (repository.Entity.AddProcessToBlacklist(processInfo))
            {
                repository.Save();
                return true;
            }

            return false;
        }

        public bool RemoveProcessToBlacklist(ProcessInfo processInfo)
        {
            if (repository.Entity.RemoveProcessToBlacklist(processInfo))
            {
                repository.Save();
                return true;
            }

            return false;
        }

        public void ClearBlacklist()
        {
            // This loops over the snapshot list from ProcessBlacklist, not the stored collection,
            // so removing entries inside the loop does not disturb the enumeration.
            foreach (var processInfo in this.ProcessBlacklist)
            {
                repository.Entity.RemoveProcessToBlacklist(processInfo);
            }
            
            // There is one save after all removals, and it also runs when the list was already
            // empty.
            repository.Save();
        }
    }
}
