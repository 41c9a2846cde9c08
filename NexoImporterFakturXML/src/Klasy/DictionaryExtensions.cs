using System.Collections.Generic;

namespace NexoImporterFakturXML
{
    /// <summary>
    /// Drobne rozszerzenia słowników.
    /// Jednolinijkowa wersja zapisu 'if (dict.TryGetValue(key, out var v)) ...; else ...;'
    /// </summary>
    internal static class DictionaryExtensions
    {
        /// <summary>
        /// A missing key returns defaultValue, or default(TValue) when it is omitted. A null key
        /// throws from TryGetValue.
        /// </summary>
        public static TValue GetValueOrDefault<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, TValue defaultValue = default)
        {
            return dict.TryGetValue(key, out TValue res) ? res : defaultValue;
        }
    }
}
