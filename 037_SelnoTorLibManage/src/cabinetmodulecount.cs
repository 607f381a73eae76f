/*
 * Fills in missing module counts and data-group counts on cabinet library entries by streaming the
 * rcfgx2 JSON file named by each entry's FileID. EnrichFromRcfgx2 selects the entries lacking
 * either count and reads their files in parallel. Results go through a case-insensitive,
 * process-wide cache that keeps only complete results and missing-file markers. The file parser
 * counts the entries of the lamp-board or module array and takes a data-group count from the first
 * module. When the first module has none, it falls back to a top-level physical data-group count.
 * Counters from the latest run stay available through LastEnrichPerformance, and the provider's
 * XML can be rewritten afterwards.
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
using System.Threading;
using System.Threading.Tasks;

namespace SelnoTor.LibManage
{
    /// <summary>
    /// Counters for one batch run. FoundCount counts entries that received a module count, whether
    /// or not a data-group count came with it.
    /// </summary>
    public sealed class ModuleCountEnrichPerformance
    {
        public int TargetCount { get; set; }

        public int Rcfgx2ReadCount { get; set; }

        public int CacheHitCount { get; set; }

        public int MissingFileCount { get; set; }

        public int FoundCount { get; set; }

        public long ElapsedMilliseconds { get; set; }

        public bool PersistedToXml { get; set; }

        /// <summary>
        /// Single log line of the counters. The per-file average is total time divided by disk
        /// reads only; for example, 300 ms over 3 reads gives 100.00, and with 0 reads it prints 0.
        /// </summary>
        public override string ToString()
        {
            return $"ModuleNumber/DataGroupNumber补读: 待补读={TargetCount}, 实际读取rcfgx2={Rcfgx2ReadCount}, 缓存命中={CacheHitCount}, 文件缺失={MissingFileCount}, 读到有效值={FoundCount}, 总耗时={ElapsedMilliseconds}ms, 平均每文件={(Rcfgx2ReadCount > 0 ? (double)ElapsedMilliseconds / Rcfgx2ReadCount : 0):F2}ms, 已写回XML={PersistedToXml}";
        }
    }

    public static class CabinetModuleCountHelper
    {
        /// <summary>
        /// Maps a FileID, compared ignoring case, to the counts read from its file. Missing files
        /// are stored as zero counts, so they stay unread until invalidated. Files read with an
        /// incomplete result are not stored, so they are parsed again on every run.
        /// </summary>
        private static readonly ConcurrentDictionary<string, ModuleDataGroupCounts> _cache =
            new ConcurrentDictionary<string, ModuleDataGroupCounts>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Replaced by each EnrichCore call, including the empty result returned for a null or
        /// target-free list.
        /// </summary>
        private static ModuleCountEnrichPerformance _lastEnrichPerformance = new ModuleCountEnrichPerformance();

        public static ModuleCountEnrichPerformance LastEnrichPerformance
        {
            get { return _lastEnrichPerformance; }
        }

        /// <summary>
        /// Runs the batch, then writes the provider's XML only when persistToXml is set and at
        /// least one entry got a module count.
        /// </summary>
        public static ModuleCountEnrichPerformance EnrichFromRcfgx2(IEnumerable<CabinetLibInfo> list, bool persistToXml = false)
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
        /// Updates the given entries in place from their files and records the run's counters. A
        /// null list gives an empty result.
        /// </summary>
        private static ModuleCountEnrichPerformance EnrichCore(IEnumerable<CabinetLibInfo> list)
        {
            var performance = new ModuleCountEnrichPerformance();

            if (list == null)
            {
                _lastEnrichPerformance = performance;
                return performance;
            }

            // A target needs a non-blank FileID, plus a module count of zero or less or a
            // data-group count that is not greater than zero. An entry that already has a module
            // count is therefore re-read when only its data-group count is missing.
            var targets = list
                .Where(item => item != null
                    && !string.IsNullOrWhiteSpace(item.FileID)
                    && (item.ModuleNumber <= 0 || !(item.DataGroupNumber > 0)))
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
            // Limits concurrent file parsing to the processor count.
            var parallelOptions = new ParallelOptions
            {
                MaxDegreeOfParallelism = Environment.ProcessorCount
            };
            var stopwatch = Stopwatch.StartNew();

            // Iterations run on several threads, so the shared counters are bumped with
            // Interlocked, and each target is counted under exactly one source.
            Parallel.ForEach(targets, parallelOptions, item =>
            {
                var readResult = ReadFromRcfgx2ByFileIdWithStats(item.FileID);
                switch (readResult.Source)
                {
                    case ModuleCountReadSource.CacheHit:
                        System.Threading.Interlocked.Increment(ref cacheHitCount);
                        break;
                    case ModuleCountReadSource.DiskRead:
                        System.Threading.Interlocked.Increment(ref rcfgx2ReadCount);
                        break;
                    case ModuleCountReadSource.MissingFile:
                        System.Threading.Interlocked.Increment(ref missingFileCount);
                        break;
                }

                // Counts are copied only when the file yielded a module count. The data-group
                // count is copied only when it is positive, so an existing value is never
                // overwritten with zero. A cache hit for a missing file carries zero counts and
                // changes nothing.
                if (readResult.Counts.ModuleNumber > 0)
                {
                    System.Threading.Interlocked.Increment(ref foundCount);
                    item.ModuleNumber = readResult.Counts.ModuleNumber;
                    if (readResult.Counts.DataGroupNumber > 0)
                    {
                        item.DataGroupNumber = readResult.Counts.DataGroupNumber;
                    }
                }
            });

            // Counters are copied out of the locals only after the loop, so the performance object
            // never holds partial values.
            stopwatch.Stop();
            performance.Rcfgx2ReadCount = rcfgx2ReadCount;
            performance.CacheHitCount = cacheHitCount;
            performance.MissingFileCount = missingFileCount;
            performance.FoundCount = foundCount;
            performance.ElapsedMilliseconds = stopwatch.ElapsedMilliseconds;
            _lastEnrichPerformance = performance;

            LogHelper.WriteLog("CabinetModuleCountHelper.EnrichFromRcfgx2", performance.ToString(), ErrLevel.Info);

            return performance;
        }

        /// <summary>
        /// Empties the whole cache, so every later lookup reads its file again, including ids
        /// previously marked missing.
        /// </summary>
        public static void ClearCache()
        {
            _cache.Clear();
        }

        /// <summary>
        /// Removes one FileID's cached counts so its file is parsed again next time. Blank ids are
        /// ignored.
        /// </summary>
        public static void InvalidateCache(string fileId)
        {
            if (string.IsNullOrWhiteSpace(fileId))
            {
                return;
            }

            ModuleDataGroupCounts removed;
            _cache.TryRemove(fileId, out removed);
        }

        /// <summary>
        /// Answers one FileID from the cache or the disk and reports which path did. The id must be
        /// non-null, because the dictionary rejects null keys; EnrichCore's filter guarantees that.
        /// </summary>
        private static ModuleCountReadResult ReadFromRcfgx2ByFileIdWithStats(string fileId)
        {
            ModuleDataGroupCounts cached;
            if (_cache.TryGetValue(fileId, out cached))
            {
                return new ModuleCountReadResult
                {
                    Counts = cached,
                    Source = ModuleCountReadSource.CacheHit
                };
            }

            // The path is built from the by-id folder and the FileID plus the cabinet extension.
            var filePath = System.IO.Path.Combine(LibCommon.CabinetLibByIdPath, fileId + LibCommon.CabinetExtension);
            if (!File.Exists(filePath))
            {
                // The zero-count marker is cached so a missing file is not probed again, even if
                // it is created later, until InvalidateCache or ClearCache runs.
                _cache[fileId] = default(ModuleDataGroupCounts);
                return new ModuleCountReadResult
                {
                    Counts = default(ModuleDataGroupCounts),
                    Source = ModuleCountReadSource.MissingFile
                };
            }

            ModuleDataGroupCounts counts;
            // The bool result is not needed here; a failed or partial parse leaves counts at zero
            // or with only ModuleNumber set.
            ReadFromRcfgx2File(filePath, out counts);
            // Only results with both counts positive are cached. Partial results are returned to
            // the caller but are read from disk again next time.
            if (counts.ModuleNumber > 0 && counts.DataGroupNumber > 0)
            {
                _cache[fileId] = counts;
            }

            return new ModuleCountReadResult
            {
                Counts = counts,
                Source = ModuleCountReadSource.DiskRead
            };
        }

        /// <summary>
        /// Streams the JSON looking for the lamp-board or module array and the
        /// physicalDataGroupCount property at any depth, in whichever order they appear. It sets
        /// counts and returns true only when the array had at least one module. On a missing file,
        /// parse error or no modules, counts stay zero and it returns false.
        /// </summary>
        private static bool ReadFromRcfgx2File(string filePath, out ModuleDataGroupCounts counts)
        {
            counts = default(ModuleDataGroupCounts);
            if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath))
            {
                return false;
            }

            try
            {
                using (var sr = new StreamReader(filePath))
                using (var reader = new JsonTextReader(sr))
                {
                    // Stays null until a physicalDataGroupCount property is met, which lets the
                    // fallback below tell "absent" from zero.
                    int? physicalDataGroupCount = null;
                    var firstModuleDataGroupCount = 0;
                    var moduleCount = 0;
                    var foundLampBoardArray = false;

                    while (reader.Read())
                    {
                        if (reader.TokenType != JsonToken.PropertyName)
                        {
                            continue;
                        }

                        var propertyName = reader.Value as string;
                        if (IsLampBoardArrayProperty(propertyName))
                        {
                            // The out arguments are reset on every call, so a later array property
                            // replaces the counts from an earlier one.
                            if (TryReadLampBoardArray(
                                reader,
                                out moduleCount,
                                out firstModuleDataGroupCount))
                            {
                                foundLampBoardArray = true;
                                // Stops early once the answer cannot change: the first module
                                // supplied its own count, or the physical count is already known
                                // for the fallback. Otherwise scanning continues to look for
                                // physicalDataGroupCount after the array.
                                if (firstModuleDataGroupCount > 0 || physicalDataGroupCount.HasValue)
                                {
                                    break;
                                }
                            }

                            continue;
                        }

                        if (IsPhysicalDataGroupProperty(propertyName))
                        {
                            // A value that is absent or not convertible gives null, which the
                            // fallback below treats as 0.
                            physicalDataGroupCount = ReadIntValue(reader);
                            // The array has already been read and the physical count was needed as
                            // its fallback, so nothing more is required.
                            if (foundLampBoardArray)
                            {
                                break;
                            }
                        }
                    }

                    if (moduleCount > 0)
                    {
                        counts.ModuleNumber = moduleCount;
                        // The first module's count is assumed for every module. For example, 4
                        // modules whose first has dataGroupCount 3 give 12. If the first has none
                        // and physicalDataGroupCount is 10, the result is 10, not multiplied.
                        counts.DataGroupNumber = firstModuleDataGroupCount > 0
                            ? moduleCount * firstModuleDataGroupCount
                            : physicalDataGroupCount ?? 0;
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Parse and I/O failures are logged and swallowed; counts keep their zero default
                // and false is returned.
                LogHelper.WriteLog("CabinetModuleCountHelper.TryReadFromRcfgx2File", ex, ErrLevel.Error, PathEnum.WinSvrLog);
            }

            return false;
        }

        /// <summary>
        /// Expects the reader on the array's property name. It reads the value, and returns false
        /// if that value is not an array. Each StartObject met before the array ends counts as one
        /// module. Only the first object is inspected for its data-group count; the rest are
        /// skipped whole. It returns true only if at least one module was counted.
        /// </summary>
        private static bool TryReadLampBoardArray(JsonTextReader reader, out int moduleNumber, out int firstDataGroupCount)
        {
            moduleNumber = 0;
            firstDataGroupCount = 0;

            if (!reader.Read() || reader.TokenType != JsonToken.StartArray)
            {
                return false;
            }

            while (reader.Read())
            {
                if (reader.TokenType == JsonToken.EndArray)
                {
                    break;
                }

                if (reader.TokenType != JsonToken.StartObject)
                {
                    continue;
                }

                moduleNumber++;
                if (moduleNumber == 1)
                {
                    // This consumes the first object up to its EndObject, so the loop resumes at
                    // the next array element.
                    firstDataGroupCount = ReadDataGroupCountFromCurrentObject(reader);
                }
                else
                {
                    // Skip moves past the whole object, so properties inside later modules are
                    // never counted or mistaken for array elements.
                    reader.Skip();
                }
            }

            return moduleNumber > 0;
        }

        /// <summary>
        /// Reads the properties of the object the reader is inside and returns its dataGroupCount.
        /// If the property repeats, the last convertible value wins; if it is absent, the result is
        /// 0. Nested objects and arrays are skipped, so their properties and closing tokens do not
        /// end the loop early.
        /// </summary>
        private static int ReadDataGroupCountFromCurrentObject(JsonTextReader reader)
        {
            var dataGroupCount = 0;
            while (reader.Read())
            {
                if (reader.TokenType == JsonToken.EndObject)
                {
                    break;
                }

                if (reader.TokenType != JsonToken.PropertyName)
                {
                    continue;
                }

                var propertyName = reader.Value as string;
                // Moves onto the property's value; end of input stops the scan with whatever count
                // was found so far.
                if (!reader.Read())
                {
                    break;
                }

                if (IsDataGroupCountProperty(propertyName))
                {
                    var value = ConvertToInt(reader.Value);
                    if (value.HasValue)
                    {
                        dataGroupCount = value.Value;
                    }
                    continue;
                }

                if (reader.TokenType == JsonToken.StartObject || reader.TokenType == JsonToken.StartArray)
                {
                    reader.Skip();
                }
            }

            return dataGroupCount;
        }

        /// <summary>
        /// Reads the token after a property name and converts it. Input that ends there gives null.
        /// </summary>
        private static int? ReadIntValue(JsonTextReader reader)
        {
            if (!reader.Read())
            {
                return null;
            }

            return ConvertToInt(reader.Value);
        }

        /// <summary>
        /// Converts a JSON scalar with Convert.ToInt32. Integers arrive as long and fit unless they
        /// overflow. Numeric strings are parsed, and values that fail to convert are logged as a
        /// warning and return null instead of throwing.
        /// </summary>
        private static int? ConvertToInt(object value)
        {
            if (value == null)
            {
                return null;
            }

            try
            {
                return Convert.ToInt32(value);
            }
            catch (Exception)
            {
                LogHelper.WriteLog(new MsgInfo { Caption = "CabinetModuleCountHelper.ConvertToInt", Content = $"转换失败，value={value}", ErrLevel = ErrLevel.Warn });
                return null;
            }
        }

        /// <summary>
        /// Either property name, in any case, is accepted as the module array.
        /// </summary>
        private static bool IsLampBoardArrayProperty(string name)
        {
            return string.Equals(name, "lampBoardInfoOfCabinet", StringComparison.OrdinalIgnoreCase)
                   || string.Equals(name, "ModuleInfos", StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsDataGroupCountProperty(string name)
        {
            return string.Equals(name, "dataGroupCount", StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsPhysicalDataGroupProperty(string name)
        {
            return string.Equals(name, "physicalDataGroupCount", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Module and data-group counts read from one file. The default value, with both zero,
        /// marks a missing or unusable file.
        /// </summary>
        private struct ModuleDataGroupCounts
        {
            public int ModuleNumber;
            public int DataGroupNumber;
        }

        /// <summary>
        /// One lookup's counts plus the path that produced them, used to choose which counter to
        /// increment.
        /// </summary>
        private struct ModuleCountReadResult
        {
            public ModuleDataGroupCounts Counts;
            public ModuleCountReadSource Source;
        }

        /// <summary>
        /// Exactly one source per lookup, so the three counters sum to the number of targets.
        /// </summary>
        private enum ModuleCountReadSource
        {
            CacheHit,
            DiskRead,
            MissingFile
        }
    }
}
