/*
 * Fills in missing client order numbers on cabinet library entries by reading a per-entry rcfgx2
 * JSON file located by each entry's FileID. EnrichFromRcfgx2 picks the entries that lack a number
 * and reads their files in parallel through a process-wide, case-insensitive cache. It copies any
 * number found onto the entry and can then ask CabinetLibProvider to rewrite its XML file.
 * ResolveClientOrderNo resolves a single entry: first its own value, then its embedded JSON
 * string, then the same cached file lookup. The counters from the latest batch stay readable
 * through LastEnrichPerformance.
 */
using Common.Log;
using Newtonsoft.Json;
using SelnoTor.LibManage.Provider;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace SelnoTor.LibManage
{
    /// <summary>
    /// Counters for one batch enrichment run; EnrichCore fills everything except PersistedToXml,
    /// which EnrichFromRcfgx2 sets only after the XML write call returns.
    /// </summary>
    public sealed class ClientOrderNoEnrichPerformance
    {
        public int TargetCount { get; set; }

        public int Rcfgx2ReadCount { get; set; }

        public int CacheHitCount { get; set; }

        public int MissingFileCount { get; set; }

        public int FoundCount { get; set; }

        public long ElapsedMilliseconds { get; set; }

        public bool PersistedToXml { get; set; }

        /// <summary>
        /// Formats all counters as a single log line. The per-file average divides the total time,
        /// which includes cache hits and missing files, by disk reads only. For example, 500 ms
        /// over 4 reads gives 125.00, and with zero reads it prints 0 instead of dividing by zero.
        /// </summary>
        public override string ToString()
        {
            return $"ClientOrderNo补读: 待补读={TargetCount}, 实际读取rcfgx2={Rcfgx2ReadCount}, 缓存命中={CacheHitCount}, 文件缺失={MissingFileCount}, 读到订单号={FoundCount}, 总耗时={ElapsedMilliseconds}ms, 平均每文件={(Rcfgx2ReadCount > 0 ? (double)ElapsedMilliseconds / Rcfgx2ReadCount : 0):F2}ms, 已写回XML={PersistedToXml}";
        }
    }

    public static class CabinetClientOrderNoHelper
    {
        /// <summary>
        /// Maps a FileID to the order number read from its file. Keys are compared ignoring case,
        /// so "A1" and "a1" share one entry. An empty string marks a file that was missing or had
        /// no order number, so later lookups hit the cache and skip the disk until InvalidateCache
        /// or ClearCache removes the entry.
        /// </summary>
        private static readonly ConcurrentDictionary<string, string> _cache =
            new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Replaced by each EnrichCore call, including its early returns with all-zero counters for
        /// a null or target-free list.
        /// </summary>
        private static ClientOrderNoEnrichPerformance _lastEnrichPerformance = new ClientOrderNoEnrichPerformance();

        public static ClientOrderNoEnrichPerformance LastEnrichPerformance => _lastEnrichPerformance;

        /// <summary>
        /// Runs the batch enrichment, and writes the provider's XML only when asked and at least
        /// one entry actually gained an order number. When nothing was found, no write is attempted
        /// and PersistedToXml stays false.
        /// </summary>
        public static ClientOrderNoEnrichPerformance EnrichFromRcfgx2(IEnumerable<CabinetLibInfo> list, bool persistToXml = false)
        {
            var performance = EnrichCore(list);

            if (persistToXml && performance.FoundCount > 0)
            {
                CabinetLibProvider.UpdateXMLFile();
                performance.PersistedToXml = true;
            }

            return performance;
        }

        /// <summary>
        /// Same as EnrichFromRcfgx2 with persistToXml left false, so results stay in memory only.
        /// </summary>
        public static ClientOrderNoEnrichPerformance EnrichListFromRcfgx2(IEnumerable<CabinetLibInfo> list)
        {
            return EnrichFromRcfgx2(list);
        }

        /// <summary>
        /// Enriches the given entries in place and records the run as the last performance. A null
        /// list yields an empty result instead of an exception.
        /// </summary>
        private static ClientOrderNoEnrichPerformance EnrichCore(IEnumerable<CabinetLibInfo> list)
        {
            var performance = new ClientOrderNoEnrichPerformance();

            if (list == null)
            {
                _lastEnrichPerformance = performance;
                return performance;
            }

            // Only non-null entries with a blank ClientOrderNo and a non-blank FileID are targets.
            // The list is materialised so its count is fixed before the parallel loop, and the
            // cache lookup never receives a blank key.
            var targets = list
                .Where(item => item != null
                    && string.IsNullOrWhiteSpace(item.ClientOrderNo)
                    && !string.IsNullOrWhiteSpace(item.FileID))
                .ToList();
            performance.TargetCount = targets.Count;

            if (targets.Count == 0)
            {
                _lastEnrichPerformance = performance;
                return performance;
            }

            var rcfgx2ReadCount = 0;
            var cacheHitCount = 0;
            var missingFileCount = 0;
            var foundCount = 0;
            // Caps concurrent file reads at the processor count; each iteration performs blocking
            // disk I/O.
            var parallelOptions = new ParallelOptions
            {
                MaxDegreeOfParallelism = Environment.ProcessorCount
            };
            var stopwatch = Stopwatch.StartNew();

            // The body runs on several threads, so the shared counters use Interlocked increments
            // rather than plain ++. Each target lands in exactly one of cache hit, disk read or
            // missing file.
            Parallel.ForEach(targets, parallelOptions, item =>
            {
                var readResult = ReadFromRcfgx2ByFileIdWithStats(item.FileID);
                switch (readResult.Source)
                {
                    case ClientOrderNoReadSource.CacheHit:
                        System.Threading.Interlocked.Increment(ref cacheHitCount);
                        break;
                    case ClientOrderNoReadSource.DiskRead:
                        System.Threading.Interlocked.Increment(ref rcfgx2ReadCount);
                        break;
                    case ClientOrderNoReadSource.MissingFile:
                        System.Threading.Interlocked.Increment(ref missingFileCount);
                        break;
                }

                // Entries are only ever filled and never cleared. A cached or read empty result
                // leaves ClientOrderNo unchanged, but such entries still count toward the source
                // counters.
                if (!string.IsNullOrWhiteSpace(readResult.OrderNo))
                {
                    System.Threading.Interlocked.Increment(ref foundCount);
                    item.ClientOrderNo = readResult.OrderNo;
                }
            });

            stopwatch.Stop();
            performance.Rcfgx2ReadCount = rcfgx2ReadCount;
            performance.CacheHitCount = cacheHitCount;
            performance.MissingFileCount = missingFileCount;
            performance.FoundCount = foundCount;
            performance.ElapsedMilliseconds = stopwatch.ElapsedMilliseconds;
            // Saved before logging, so LastEnrichPerformance already reflects this run even if the
            // log call throws.
            _lastEnrichPerformance = performance;

            LogHelper.WriteLog("CabinetClientOrderNoHelper.EnrichFromRcfgx2", performance.ToString(), ErrLevel.Info);

            return performance;
        }

        /// <summary>
        /// Measures enrichment timing. With clearCache true (the default), every target's file is
        /// read from disk again instead of being answered from earlier runs.
        /// </summary>
        public static ClientOrderNoEnrichPerformance RunEnrichPerformanceTest(
            IEnumerable<CabinetLibInfo> list,
            bool clearCache = true,
            bool persistToXml = false)
        {
            if (clearCache)
            {
                ClearCache();
            }

            return EnrichFromRcfgx2(list, persistToXml);
        }

        public static void ClearCache()
        {
            _cache.Clear();
        }

        /// <summary>
        /// Returns the order number for one entry without parallelism. It tries, in order, the
        /// entry's existing value, then its LibJsonStr content, then the rcfgx2 file named by
        /// FileID. Whichever source succeeds is written back to the entry, so a second call returns
        /// immediately. It returns null when the entry is null or no source has a non-blank value.
        /// </summary>
        public static string ResolveClientOrderNo(CabinetLibInfo info)
        {
            if (info == null)
            {
                return null;
            }

            if (!string.IsNullOrWhiteSpace(info.ClientOrderNo))
            {
                return info.ClientOrderNo;
            }

            if (!string.IsNullOrWhiteSpace(info.LibJsonStr))
            {
                var fromJson = TryReadFromJsonContent(info.LibJsonStr);
                if (!string.IsNullOrWhiteSpace(fromJson))
                {
                    info.ClientOrderNo = fromJson;
                    return fromJson;
                }
            }

            // A blank FileID must not reach the cache lookup, so the method stops here.
            if (string.IsNullOrWhiteSpace(info.FileID))
            {
                return null;
            }

            // This goes through the shared cache, so a file already recorded as missing or empty
            // returns null without touching the disk.
            var fromRcfgx2 = ReadFromRcfgx2ByFileId(info.FileID);
            if (!string.IsNullOrWhiteSpace(fromRcfgx2))
            {
                info.ClientOrderNo = fromRcfgx2;
            }

            return fromRcfgx2;
        }

        /// <summary>
        /// Drops one FileID's cached result, for example after its rcfgx2 file has been written, so
        /// the next lookup reads the disk again. Blank ids are ignored.
        /// </summary>
        public static void InvalidateCache(string fileId)
        {
            if (string.IsNullOrWhiteSpace(fileId))
            {
                return;
            }

            string removed;
            _cache.TryRemove(fileId, out removed);
        }

        private static string ReadFromRcfgx2ByFileId(string fileId)
        {
            return ReadFromRcfgx2ByFileIdWithStats(fileId).OrderNo;
        }

        /// <summary>
        /// Looks up one FileID, first in the cache, then on disk, and reports which path answered.
        /// The caller must pass a non-null id, because ConcurrentDictionary rejects null keys.
        /// Cached empty strings are turned back into a null OrderNo.
        /// </summary>
        private static ClientOrderNoReadResult ReadFromRcfgx2ByFileIdWithStats(string fileId)
        {
            string cached;
            if (_cache.TryGetValue(fileId, out cached))
            {
                return new ClientOrderNoReadResult
                {
                    OrderNo = string.IsNullOrEmpty(cached) ? null : cached,
                    Source = ClientOrderNoReadSource.CacheHit
                };
            }

            // The file is located by joining the by-id folder with the FileID plus the cabinet
            // file extension.
            var filePath = System.IO.Path.Combine(LibCommon.CabinetLibByIdPath, fileId + LibCommon.CabinetExtension);
            if (!File.Exists(filePath))
            {
                // A missing file is cached as empty, so it stays "missing" for later lookups even
                // if the file appears afterwards, until the entry is invalidated.
                _cache[fileId] = string.Empty;
                return new ClientOrderNoReadResult
                {
                    OrderNo = null,
                    Source = ClientOrderNoReadSource.MissingFile
                };
            }

            // A file that cannot be parsed or has no clientOrderNo is also cached as empty, so it
            // is not re-read on every batch.
            var result = TryReadFromRcfgx2File(filePath) ?? string.Empty;
            _cache[fileId] = result;
            return new ClientOrderNoReadResult
            {
                OrderNo = string.IsNullOrEmpty(result) ? null : result,
                Source = ClientOrderNoReadSource.DiskRead
            };
        }

        /// <summary>
        /// Streams the JSON with a token reader instead of loading the whole document, and returns
        /// the value of the first property named clientOrderNo (any case, at any nesting depth). A
        /// string is returned as is; a number or boolean is converted with ToString; null, an
        /// object or an array value gives null. Missing files, missing properties and parse errors
        /// all return null, with errors logged.
        /// </summary>
        public static string TryReadFromRcfgx2File(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath))
            {
                return null;
            }

            try
            {
                using (var sr = new StreamReader(filePath))
                using (var reader = new JsonTextReader(sr))
                {
                    while (reader.Read())
                    {
                        if (reader.TokenType != JsonToken.PropertyName)
                        {
                            continue;
                        }

                        if (!string.Equals((string)reader.Value, "clientOrderNo", StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }

                        // The property name was the last token, so the value is unreadable and
                        // there is nothing to return.
                        if (!reader.Read())
                        {
                            return null;
                        }

                        // Scanning stops at the first matching property even if its value is null;
                        // later properties with the same name are never examined.
                        if (reader.TokenType == JsonToken.String)
                        {
                            return (string)reader.Value;
                        }

                        if (reader.TokenType == JsonToken.Null)
                        {
                            return null;
                        }

                        // For a StartObject or StartArray token, Value is null, so this returns
                        // null rather than the nested content.
                        return reader.Value?.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                // Malformed JSON or I/O failures are logged and swallowed, so callers see the same
                // null as for a file without an order number.
                LogHelper.WriteLog("CabinetClientOrderNoHelper.TryReadFromRcfgx2File", ex, ErrLevel.Error, PathEnum.WinSvrLog);
            }

            return null;
        }

        /// <summary>
        /// Same first-match scan as TryReadFromRcfgx2File, but over an in-memory JSON string;
        /// ResolveClientOrderNo uses it for the entry's LibJsonStr.
        /// </summary>
        private static string TryReadFromJsonContent(string jsonContent)
        {
            if (string.IsNullOrWhiteSpace(jsonContent))
            {
                return null;
            }

            try
            {
                using (var sr = new StringReader(jsonContent))
                using (var reader = new JsonTextReader(sr))
                {
                    while (reader.Read())
                    {
                        if (reader.TokenType != JsonToken.PropertyName)
                        {
                            continue;
                        }

                        if (!string.Equals((string)reader.Value, "clientOrderNo", StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }

                        if (!reader.Read())
                        {
                            return null;
                        }

                        if (reader.TokenType == JsonToken.String)
                        {
                            return (string)reader.Value;
                        }

                        if (reader.TokenType == JsonToken.Null)
                        {
                            return null;
                        }

                        return reader.Value?.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("CabinetClientOrderNoHelper.TryReadFromJsonContent", ex, ErrLevel.Error, PathEnum.WinSvrLog);
            }

            return null;
        }

        /// <summary>
        /// Result of one FileID lookup: the order number (null when none) and which path produced
        /// it, used to pick the counter to increment.
        /// </summary>
        private struct ClientOrderNoReadResult
        {
            public string OrderNo;
            public ClientOrderNoReadSource Source;
        }

        /// <summary>
        /// Exactly one source is reported per lookup, so the three counters add up to the number of
        /// targets.
        /// </summary>
        private enum ClientOrderNoReadSource
        {
            CacheHit,
            DiskRead,
            MissingFile
        }
    }
}
