/*
 * Keeps a latest-first list of at most ten strings. The list is stored as a single multi-string
 * value named Items under a per-user key, whose path is built from the session's registry path and
 * a list name. Add reads the stored list through Items, moves the item to the front, trims the
 * list and writes it back whole.
 */
using System.Collections.Generic;
using Microsoft.Win32;

namespace EntService
{
    /// <summary>
    /// The items a user chose lately, the latest first, kept in the registry under the session's
    /// path.
    /// </summary>
    public class RecentList
    {
        private const int MaxCount = 10;
        private string m_KeyPath;

        public RecentList(EntSession session, string name)
        {
            // The two parts are joined with no separator, so the separator must be part of one of
            // them.
            m_KeyPath = session.RegistryPath + name;
        }

        public string[] Items
        {
            get
            {
                // A missing key or value gives an empty array. The cast expects the value to be
                // stored as a multi-string.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(m_KeyPath))
                    return key == null ? new string[0] : (string[])key.GetValue("Items", new string[0]);
            }
        }

        public void Add(string item)
        {
            List<string> items = new List<string>(Items);
            // String equality is case-sensitive, so "A" and "a" stay as two entries. Re-adding an
            // existing item only moves it to the front.
            items.Remove(item);
            items.Insert(0, item);
            // Example: with ten items stored, a new item makes eleven, and RemoveRange(10, 1)
            // drops the oldest.
            if (items.Count > MaxCount)
                items.RemoveRange(MaxCount, items.Count - MaxCount);
            // CreateSubKey opens the key or creates it, so the first Add works even when Items
            // found no key.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(m_KeyPath))
                key.SetValue("Items", items.ToArray(), RegistryValueKind.MultiString);
        }
    }
}
