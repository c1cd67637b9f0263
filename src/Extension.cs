/*
 * Extension helpers for a WinForms text log, zero-padded ASCII buffers, dictionaries and epoch
 * timestamps.
 */
namespace melvonia.record
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Windows.Forms;

    public static class Extension
    {
        public static void AppendLine(this TextBox source, string value)
        {
            // Null or empty values are skipped, and the first value is set directly so the box
            // never starts with a blank line.
            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            if (source.Text == string.Empty)
            {
                source.Text = value;
                return;
            }

            source.AppendText("\r\n" + value);
        }

        public static string ConvertToString(this byte[] source)
        {
            // Decodes as ASCII and strips trailing zero bytes, e.g. a buffer holding ok plus two
            // zero bytes yields ok.
            return new ASCIIEncoding().GetString(source).TrimEnd('\0');
        }

        public static TValue Replace<TKey, TValue>(
            this IDictionary<TKey, TValue> source, TKey key, TValue value)
        {
            // Reading the indexer first means a missing key throws before anything is removed; the
            // previous value is returned.
            TValue originValue = source[key];
            source.Remove(key);
            source.Add(key, value);
            return originValue;
        }

        public static TValue Get<TKey, TValue>(
            this IDictionary<TKey, TValue> source, TKey key, TValue defaultValue)
        {
            if (source.TryGetValue(key, out TValue value))
            {
                return value;
            }

            // A missing key is stored with the default, so the lookup also writes to the
            // dictionary.
            source.Add(key, defaultValue);

            return defaultValue;
        }

        public static bool Exist<TKey, TValue>(
            this IDictionary<TKey, TValue> source, TKey key)
        {
            return source.TryGetValue(key, out TValue value);
        }

        public static double ToTimestamp(this DateTime source)
        {
            // Milliseconds since the Unix epoch, read from the source's own clock without time
            // zone conversion; one second past it gives 1000.
            return source.Subtract(new DateTime(1970, 1, 1, 0, 0, 0)).TotalMilliseconds;
        }
    }
}
