/*
 * Captures each registry value's prior state before overwriting it, and on disposal runs the
 * captured restores newest-first.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Going9.Tests
{
    /// <summary>
    /// Sets registry values for one test and puts the old ones back when disposed.
    /// </summary>
    public sealed class RegistryScope : IDisposable
    {
        private readonly List<Action> m_restore = new List<Action>();

        public void Set(RegistryKey root, string keyName, string valueName, object value)
        {
            using (RegistryKey key = root.CreateSubKey(keyName))
            {
                // A missing value reads as null, so its restore deletes the value rather than
                // writing one back.
                object old = key.GetValue(valueName);
                m_restore.Add(() =>
                {
                    // The key is reopened because Set's handle is closed by then.
                    using (RegistryKey k = root.CreateSubKey(keyName))
                    {
                        if (old == null) k.DeleteValue(valueName, false); else k.SetValue(valueName, old);
                    }
                });
                if (value == null) key.DeleteValue(valueName, false); else key.SetValue(valueName, value);
            }
        }

        public void Dispose()
        {
            // If one value was set twice, newest-first order applies its first-captured original
            // last.
            m_restore.Reverse();
            foreach (Action restore in m_restore) restore();
        }
    }
}
