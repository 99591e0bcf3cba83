/*
 * Keeps a process-wide, case-insensitive registry of IConfig instances keyed by path, holding them
 * through weak references so the registry alone does not keep them alive. Registration and lookup
 * share one lock, and lookup treats collected or disposed entries as absent. CreateRegistryConfig
 * uses that lookup to hand back an existing live config before creating a RegistryConfig.
 */
using System;
using System.Collections.Generic;
using System.IO;
using FSLib.Config;
using Microsoft.Win32;
using System.Windows.Forms;

namespace FSLib.Windows.Config
{
    public static class ConfigStorage
    {
        /// <summary>
        /// Keys compare ignoring case, so "A\B" and "a\b" count as the same path.
        /// </summary>
        static readonly Dictionary<string, WeakReference> _configStorage = new Dictionary<string, WeakReference>(StringComparer.OrdinalIgnoreCase);
        static readonly object LockObject = new object();

        internal static void RegisterConfigStorage(string path, IConfig value)
        {
            lock (LockObject)
            {
                var target = _configStorage.GetValue(path);
                var live = target == null ? null : (IConfig)target.Target;
                // Only a live, undisposed entry blocks registration, so a collected or disposed
                // entry's path can be registered again.
                if (live != null && !live.Disposed)
                {
                    throw new InvalidOperationException("IConfig with the same path has allready registred.");
                }

                // An existing but dead WeakReference is retargeted rather than re-added, because
                // Dictionary.Add would throw on the duplicate key.
                if (target == null)
                {
                    _configStorage.Add(path, new WeakReference(value));
                }
                else
                {
                    target.Target = value;
                }
            }
        }

        internal static IConfig GetConfigStorage(string path)
        {
            lock (LockObject)
            {
                WeakReference w = _configStorage.GetValue(path);
                var config = w == null ? null : (IConfig)w.Target;
                if (config != null && !config.Disposed)
                {
                    return config;
                }
                return null;
            }
        }

        public static List<IConfig> GetConfigStorageIncludeSub(string path)
        {
            List<IConfig> configs = new List<IConfig>();
            // Adding the separator limits prefix matches to real children: for "HKCU\Soft",
            // "HKCU\Soft\A" matches but "HKCU\Software" does not.
            var parentPath = path.EnsureEndWith("\\");
            lock (LockObject)
            {
                foreach (var storageKey in _configStorage.Keys)
                {
                    if (storageKey.IsIgnoreCaseEqualTo(path) || storageKey.StartsWith(parentPath, StringComparison.OrdinalIgnoreCase))
                    {
                        var storage = (IConfig)_configStorage[storageKey].Target;
                        // Collected entries are skipped, but Disposed is not checked here.
                        if (storage != null)
                        {
                            configs.Add(storage);
                        }
                    }
                }
            }
            return configs;
        }

        public static IConfig CreateRegistryConfig(RegistryKey root, string path,bool writable)
        {
            // The lookup key joins root.ToString() and path with Path.Combine; writable applies
            // only when a new RegistryConfig is created.
            string p = Path.Combine(root.ToString(), path);

            var cfg = ConfigStorage.GetConfigStorage(p);
            if (cfg != null) { return cfg; }
            else { return new RegistryConfig(root, path, writable); }
        } 
    }
}
