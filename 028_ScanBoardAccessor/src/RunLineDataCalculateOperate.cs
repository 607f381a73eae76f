/*
 * Builds a cabinet's run-line table, which maps each slot of each logical data group, scan index
 * and position to a pixel address, and serializes it to little-endian bytes. CalculateTable sorts
 * the modules by position and derives the group counts and the largest per-group point total. It
 * then renumbers the chain order and fills a three-level table of X/Y pairs, which it flattens
 * into one int per slot. Slots that no module point reaches keep a filler marker.
 * UpdateCabinetDataGroup computes only the group counts. The last two methods instead ask
 * XCenterService for a ready table.
 */
using Common.Log;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object.CabinetConstruction;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SampleFrameWork.Common;
using Nova.SampleFrameWork.Utilities;
using SelnoTor.ModuleInfo;
using Singleton;
using SI.ControllerNetworkLayer.XCenter;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ScanBoardAccessor
{
    public class RunLineDataCalculateOperate : AbstractService<RunLineDataCalculateOperate>
    {
        /// <summary>
        /// Filler written into every slot before module points are placed, so any slot still
        /// holding it afterwards is known to be empty.
        /// </summary>
        private const Int32 PumpDataFlag = 0x50FFFFFF;

        #region 获取Cabinet需要的信息

        /// <summary>
        /// Returns the largest ScanType among the modules as an int, or 0 for an empty list; it
        /// becomes the scan dimension of the table.
        /// </summary>
        private Int32 GetMaxScanMode(List<ModuleInfo> moduleListInCabinet)
        {
            Int32 maxScanMode = 0;
            foreach (var moduleInfo in moduleListInCabinet)
            {
                if (maxScanMode < (Int32)moduleInfo.ScanType)
                {
                    maxScanMode = (Int32)moduleInfo.ScanType;
                }
            }
            return maxScanMode;
        }

        /// <summary>
        /// Counts distinct non-negative DataGroupInCabinet values across all modules, skipping
        /// modules with a null or empty group array; for example, groups {0, 2, 2, -1} give 2.
        /// </summary>
        public Int32 GetRealDataGroupCount(List<ModuleInfo> moduleListInCabinet)
        {
            List<Int32> dataGroupList = new List<int>();
            foreach (var moduleInfo in moduleListInCabinet)
            {
                if (moduleInfo.ModuleGroupInfoArr != null && moduleInfo.ModuleGroupInfoArr.Length != 0)
                {
                    foreach (var groupInfo in moduleInfo.ModuleGroupInfoArr)
                    {
                        if (groupInfo.DataGroupInCabinet >= 0 && !dataGroupList.Contains(groupInfo.DataGroupInCabinet))
                        {
                            dataGroupList.Add(groupInfo.DataGroupInCabinet);
                        }
                    }
                }
            }
            return dataGroupList.Count;
        }

        /// <summary>
        /// 获取物理数据组个数，不等于通讯数据组个数
        /// </summary>
        public Int32 GetPhysicalDataGroupCount(List<ModuleInfo> moduleListInCabinet)
        {
            // Takes the highest group index plus one, so gaps count as groups; for groups {0, 2},
            // this is 3 while the distinct count is 2, and the larger value is returned. Negative
            // indices add 0 here.
            Int32 maxDataGroupInCabinet = 0;
            foreach (var moduleInfo in moduleListInCabinet)
            {
                foreach (var group in moduleInfo.ModuleGroupInfoArr)
                {
                    maxDataGroupInCabinet = Math.Max(maxDataGroupInCabinet, group.DataGroupInCabinet + 1);
                }
            }
            var realGroupCount = GetRealDataGroupCount(moduleListInCabinet);
            return Math.Max(maxDataGroupInCabinet, realGroupCount);
        }

        /// <summary>
        /// 根据RunLine基本算法得到数组长度
        /// </summary>
        private Int32 GetRunLineSize(Int32 maxScanMode, Int32 maxSumOfScanPointInGroup, Int32 logicalTotalDataGroupCount, Boolean isLargePayLoad)
        {
            // Byte size of the flattened table: scans × points × groups × 4 or 2; for example, 8 ×
            // 192 × 4 × 4 = 24576.
            Int32 bytesCountPerNum = isLargePayLoad ? 4 : 2;
            return maxScanMode * maxSumOfScanPointInGroup * logicalTotalDataGroupCount * bytesCountPerNum;
        }

        /// <summary>
        /// Fills one total per physical group (keys 0 to physicalDataGroupCount-1) and one 255-slot
        /// array per group indexed by ConnectIndexOfRunLine, so that index must stay within 0 to
        /// 254. Returns the largest group total, which becomes the position dimension of the table.
        /// </summary>
        private Int32 GetMaxSumOfScanPointInGroup(List<ModuleInfo> sortedModuleList, Int32 physicalDataGroupCount,
            out Dictionary<Int32, Int32> eachGroupTotalPointInTable, out List<Int32[]> eachSubGroupContainPointArrayList)
        {
            // The driver chip type and channel count are read from the first module only and
            // applied to every module.
            var isNeedSpecialDrawedLine = sortedModuleList?.Count > 0 && ModuleHelper.IsNeedSpecialDrawedLine(sortedModuleList[0].DriverChipType);
            var chipChannelCnt = 0;
            if (sortedModuleList?.Count > 0)
            {
                chipChannelCnt = ModuleHelper.GetChipChannelCnt(sortedModuleList[0].DriverChipType);
            }
            var maxValue = 0;
            eachGroupTotalPointInTable = new Dictionary<Int32, Int32>();
            eachSubGroupContainPointArrayList = new List<Int32[]>();
            for (var i = 0; i < physicalDataGroupCount; i++)
            {
                eachSubGroupContainPointArrayList.Add(new Int32[255]);
                eachGroupTotalPointInTable.Add(i, 0);
            }
            for (var i = 0; i < sortedModuleList.Count; i++)
            {
                var grpCnt = sortedModuleList[i].ModuleGroupInfoArr.Length;
                for (var j = 0; j < grpCnt; j++)
                {
                    var groupIndex = sortedModuleList[i].ModuleGroupInfoArr[j].DataGroupInCabinet;
                    var connectIndex = sortedModuleList[i].ModuleGroupInfoArr[j].ConnectIndexOfRunLine;
                    // Groups outside the physical range are ignored, so they add nothing to any
                    // total.
                    if (groupIndex >= physicalDataGroupCount || groupIndex < 0)
                    {
                        continue;
                    }
                    // In the special-line mode each module contributes its own TotalPointInTable,
                    // and the sub-group slot stores that module's count rather than a running
                    // total.
                    if (isNeedSpecialDrawedLine)
                    {
                        eachGroupTotalPointInTable[groupIndex] += sortedModuleList[i].TotalPointInTable;
                        eachSubGroupContainPointArrayList[groupIndex][connectIndex] = sortedModuleList[i].TotalPointInTable;
                        continue;
                    }
                    //获取当前组别在模组中所对应的组别
                    var dataGroup = sortedModuleList[i].ModuleGroupInfoArr.FirstOrDefault(r => r.DataGroupInCabinet == groupIndex).DataGroupInModule;
                    // Otherwise the cabinet group is mapped back to the module's own data group
                    // and counted as driver chips × channels per chip; for example, 4 chips × 16
                    // channels adds 64. First throws if no chip entry matches that data group.
                    var driverChipNum = sortedModuleList[i].DataGroupDriverChipNumPairArray.First(r => r.DataGroup == dataGroup).DriverChipNum;
                    eachGroupTotalPointInTable[groupIndex]+= driverChipNum * chipChannelCnt;
                    // Stores the group's running total after this module, so the slot for a later
                    // connect index includes all earlier ones.
                    eachSubGroupContainPointArrayList[groupIndex][connectIndex] = eachGroupTotalPointInTable[groupIndex];
                }
            }
            // The maximum over all groups is the row length every group is padded to; with no
            // groups it stays 0.
            foreach (var totalPointInTable in eachGroupTotalPointInTable.Values)
            {
                maxValue = Math.Max(maxValue, totalPointInTable);
            }

            return maxValue;
        }

        /// <summary>
        /// Builds group → connect index → summed TotalPointInTable; modules sharing both indices
        /// have their counts added together.
        /// </summary>
        private Dictionary<Int32, Dictionary<Int32, Int32>> GetSubGroupPointDictionary(List<ModuleInfo> sortedModuleList)
        {
            Dictionary<Int32, Dictionary<Int32, Int32>> totalGroupPointNumDic = new Dictionary<Int32, Dictionary<Int32, Int32>>();
            for (var i = 0; i < sortedModuleList.Count; i++)
            {
                var grpCnt = sortedModuleList[i].ModuleGroupInfoArr.Length;
                for (var j = 0; j < grpCnt; j++)
                {
                    var groupIndex = sortedModuleList[i].ModuleGroupInfoArr[j].DataGroupInCabinet;
                    var connectIndex = sortedModuleList[i].ModuleGroupInfoArr[j].ConnectIndexOfRunLine;
                    if (totalGroupPointNumDic.ContainsKey(groupIndex))
                    {
                        if (totalGroupPointNumDic[groupIndex].ContainsKey(connectIndex))
                            totalGroupPointNumDic[groupIndex][connectIndex] += sortedModuleList[i].TotalPointInTable;
                        else
                            totalGroupPointNumDic[groupIndex].Add(connectIndex, sortedModuleList[i].TotalPointInTable);
                    }
                    else
                    {
                        Dictionary<Int32, Int32> group = new Dictionary<Int32, Int32>();
                        group.Add(connectIndex, sortedModuleList[i].TotalPointInTable);
                        totalGroupPointNumDic.Add(groupIndex, group);
                    }
                }
            }
            return totalGroupPointNumDic;
        }

        #endregion 获取Cabinet需要的信息

        #region Calculate RunLines
        private Int32 GetOffSetPoint(Int32 maxSumOfScanPointInGroup, Dictionary<Int32, Int32> eachGroupTotalPointInTable,
            List<Int32[]> eachSubGroupContainPointArrayList, Int32 groupIndex, Int32 connectIndex)
        {
            Int32 offSetPoint = 0;
            //组别异常
            if (groupIndex < 0 || groupIndex >= eachGroupTotalPointInTable.Count)
            {
                offSetPoint = maxSumOfScanPointInGroup;
            }
            else
            {
                // The offset pads shorter groups at the front; with a maximum of 192 and a group
                // total of 128, points start at position 64. An unknown group gets the whole
                // maximum as its offset.
                offSetPoint = maxSumOfScanPointInGroup - eachGroupTotalPointInTable[groupIndex];
            }
            return offSetPoint;
        }

        /// <summary>
        /// Sums the point counts of every connect index below the given one in the same group; for
        /// example, with counts {1: 64, 2: 64}, index 3 yields 128 and index 1 yields 0.
        /// </summary>
        private Int32 GetConnectPointNum(Dictionary<Int32, Dictionary<Int32, Int32>> groupPointNumDic, Int32 groupIndex, Int32 connectIndex)
        {
            var connectPoint = 0;
            if (groupPointNumDic.ContainsKey(groupIndex))
            {
                for (var i = 0; i < connectIndex; i++)
                {
                    if (groupPointNumDic[groupIndex].ContainsKey(i))
                    {
                        connectPoint += groupPointNumDic[groupIndex][i];
                    }
                }
            }
            return connectPoint;
        }

        /// <summary>
        /// Copies one module's points for one group into the shared table, shifting coordinates by
        /// the module's offset. Each point's own ScanIndex and PositionIndex pick its slot, moved
        /// along by connectPoint plus the padding offset.
        /// </summary>
        private void ResetGroupPointTable(ref List<List<List<Int32[]>>> pointTableArrayListListList, Int32 groupIndex, Int32 connectIndex,
            Int32 totalPointInTable, Int32 offsetPoint, List<ModulePointInfo[]> subGroupPointTableList,
            Int32 biasX, Int32 biasY, Int32 lineBias, ModuleDataDirectionType dataDirection, Int32 connectPoint)
        {
            try
            {
                var wholeOffsetPoint = offsetPoint;
                for (var scanIndex = 0; scanIndex < subGroupPointTableList.Count; scanIndex++)
                {
                    for (var positionIndex = 0; positionIndex < subGroupPointTableList[scanIndex].Length; positionIndex++)
                    {
                        var tempPointInfo = subGroupPointTableList[scanIndex][positionIndex];
                        // Cells where both coordinates are negative are the -1/-1 placeholders
                        // from GetSubGroupPointTableDatas and are left as filler.
                        if (tempPointInfo.X < 0 && tempPointInfo.Y < 0)
                        {
                            continue;
                        }
                        var xValue = tempPointInfo.X + biasX;
                        var yValue = tempPointInfo.Y + biasY;

                        // lineBias is subtracted along the module's data direction only; other
                        // directions keep the plain offset coordinates.
                        switch (dataDirection)
                        {
                            //横向走线，X轴偏移
                            case ModuleDataDirectionType.LeftToRight:
                                xValue -= lineBias;
                                break;

                            //竖向走线，Y轴偏移
                            case ModuleDataDirectionType.TopToDown:
                                yValue -= lineBias;
                                break;

                            default:
                                break;
                        }
                        var tempIndex1 = groupIndex;
                        var tempIndex2 = tempPointInfo.ScanIndex;
                        // For example, PositionIndex 5 with connectPoint 64 and offset 64 lands at
                        // slot 133, which must be below the table's position count.
                        var tempIndex3 = tempPointInfo.PositionIndex + connectPoint + wholeOffsetPoint;

                        pointTableArrayListListList[tempIndex1][tempIndex2][tempIndex3][0] = xValue;
                        pointTableArrayListListList[tempIndex1][tempIndex2][tempIndex3][1] = yValue;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as an index past the table, is logged and swallowed, so the
                // rest of this module group is skipped while earlier writes remain.
                LogHelper.WriteLog("RunLineDataCalculateOperate.ResetGroupPointTable", ex);
            }
        }

        /// <summary>
        /// Groups a module's points by cabinet data group into grids of maxGroupHeight rows by
        /// maxGroupWidth columns. Only groups that actually have points get a grid.
        /// </summary>
        private Dictionary<Int32, List<ModulePointInfo[]>> GetSubGroupPointTableDatas(ModulePointInfo[] pointInfoArray, ModuleGroupInfo[] groupInfoArr,
            Int32 maxGroupHeight, Int32 maxGroupWidth)
        {
            Dictionary<Int32, List<ModulePointInfo[]>> dic = new Dictionary<Int32, List<ModulePointInfo[]>>();
            List<Int32> validGroupIndex = new List<Int32>();
            if (pointInfoArray != null && pointInfoArray.Length != 0)
            {
                for (var i = 0; i < pointInfoArray.Length; i++)
                {
                    var groupIndex = ModuleGroupInfo.GetDataGroupInCabinet(groupInfoArr, pointInfoArray[i].DataGroupIndex);
                    if (!validGroupIndex.Contains(groupIndex))
                    {
                        validGroupIndex.Add(groupIndex);
                    }
                }
            }
            // Every grid cell starts as an X/Y -1 placeholder so that positions without a point
            // can be recognized later.
            for (var i = 0; i < validGroupIndex.Count; i++)
            {
                List<ModulePointInfo[]> pointTable = new List<ModulePointInfo[]>();
                for (var j = 0; j < maxGroupHeight; j++)
                {
                    ModulePointInfo[] tempPointInfo = new ModulePointInfo[maxGroupWidth];
                    for (var k = 0; k < maxGroupWidth; k++)
                    {
                        tempPointInfo[k] = new ModulePointInfo { X = -1, Y = -1 };
                    }
                    pointTable.Add(tempPointInfo);
                }
                dic.Add(validGroupIndex[i], pointTable);
            }
            if (pointInfoArray != null && pointInfoArray.Length != 0)
            {
                for (var i = 0; i < pointInfoArray.Length; i++)
                {
                    var pointInfo = pointInfoArray[i];
                    var groupIndex = ModuleGroupInfo.GetDataGroupInCabinet(groupInfoArr, pointInfo.DataGroupIndex);
                    // A point's ScanIndex must be below maxGroupHeight and its PositionIndex below
                    // maxGroupWidth; an out-of-range index throws here and is not caught in this
                    // method.
                    dic[groupIndex][pointInfo.ScanIndex][pointInfo.PositionIndex] = pointInfo;
                }
            }
            return dic;
        }

        /// <summary>
        /// Insertion sort on OffsetX ascending, then OffsetY ascending; the sorted order decides
        /// which module is processed first and is reused by every later step.
        /// </summary>
        private List<ModuleInfo> SortModuleInfosByN(CabinetConstructionInfo cabinetConstructionInfo)
        {
            var moduleList = cabinetConstructionInfo.ModuleInfos;
            var tempModuleList = new ModuleInfo[0];
            foreach (var moduleInfo in moduleList)
            {
                if (tempModuleList.Length == 0)
                {
                    tempModuleList = tempModuleList.AppendRefrence(moduleInfo);
                    continue;
                }
                // Defaults to appending at the end when no existing module sorts after the new
                // one.
                var insertIndex = tempModuleList.Length;
                for (var i = 0; i < tempModuleList.Length; i++)
                {
                    var tempModuleInfo = tempModuleList[i];
                    if (moduleInfo.OffsetX < tempModuleInfo.OffsetX)
                    {
                        insertIndex = i;
                        break;
                    }
                    else if (moduleInfo.OffsetX == tempModuleInfo.OffsetX)
                    {
                        // With equal X, the new module goes before the first one whose Y is
                        // greater or equal, so a later module with the same X and Y is placed
                        // ahead of the earlier one.
                        if (moduleInfo.OffsetY <= tempModuleInfo.OffsetY)
                        {
                            insertIndex = i;
                            break;
                        }
                    }
                }
                // Rebuilds the array as the prefix before insertIndex, then the new module, then
                // the remaining modules.
                var tempModuleList1 = new ModuleInfo[0];
                tempModuleList1 = tempModuleList1.CopyRefrence(tempModuleList.SliceRefrence(0, insertIndex));
                tempModuleList1 = tempModuleList1.AppendRefrence(moduleInfo);
                tempModuleList1 = tempModuleList1.AppendRefrence(tempModuleList.SliceRefrence(insertIndex));
                tempModuleList = tempModuleList1;
            }
            return tempModuleList.ToList();
        }

        /// <summary>
        /// Runline表算法，得到每个点的位置Tuple
        /// </summary>
        public List<List<List<Int32[]>>> CalculatePointInTable(List<ModuleInfo> sortModules, Int32 maxScanMode,
            Int32 maxSumOfScanPointInGroup, Int32 logicalTotalDataGroupNum, Dictionary<Int32, Int32> eachGroupTotalPointInTable,
            List<Int32[]> eachSubGroupContainPointArrayList)
        {
            // Result is indexed [logical group][scan][position] with each entry holding {X, Y};
            // any exception is logged and the partly filled table is still returned.
            List<List<List<Int32[]>>> tableArrayListListList = new List<List<List<Int32[]>>>();
            try
            {
                for (var i = 0; i < logicalTotalDataGroupNum; i++)
                {
                    List<List<Int32[]>> areaList = new List<List<Int32[]>>();
                    for (var j = 0; j < maxScanMode; j++)
                    {
                        List<Int32[]> pointList = new List<Int32[]>();
                        for (var k = 0; k < maxSumOfScanPointInGroup; k++)
                        {
                            //设置默认值，应对逻辑时有空数据
                            pointList.Add(new[] { PumpDataFlag, PumpDataFlag });
                        }
                        areaList.Add(pointList);
                    }
                    tableArrayListListList.Add(areaList);
                }
                for (var i = 0; i < sortModules.Count; i++)
                {
                    var grpCnt = sortModules[i].ModuleGroupInfoArr.Length;
                    // The sub-group point counts depend only on the full sorted list, so this
                    // produces the same dictionary for each module.
                    var subGroupPointNumDic = GetSubGroupPointDictionary(sortModules);
                    //获取点表分割点集合
                    var subGroupPointDataDic = GetSubGroupPointTableDatas(
                        sortModules[i].ModulePointInfos,
                        sortModules[i].ModuleGroupInfoArr,
                        maxScanMode,
                        (int)sortModules[i].TotalPointInTable
                        );
                    for (var j = 0; j < grpCnt; j++)
                    {
                        var groupIndex = sortModules[i].ModuleGroupInfoArr[j].DataGroupInCabinet;
                        var connectIndex = sortModules[i].ModuleGroupInfoArr[j].ConnectIndexOfRunLine;
                        var moduleDataDirection = sortModules[i].DataDirectionType;

                        Int32 offsetX = 0;
                        Int32 offsetY = 0;
                        offsetX = sortModules[i].OffsetX;
                        offsetY = sortModules[i].OffsetY;

                        // Skips groups named in the module's group array that have no points in
                        // its point list.
                        if (!subGroupPointDataDic.ContainsKey(groupIndex))
                        {
                            continue;
                        }
                        //获取此点所在接收卡组别此之前的所有点总数
                        var offsetPoint = GetOffSetPoint(
                            maxSumOfScanPointInGroup,
                            eachGroupTotalPointInTable,
                            eachSubGroupContainPointArrayList,
                            groupIndex,
                            connectIndex
                            );
                        //获取此点所在接收卡此之前的所有点总数
                        var connectPoint = GetConnectPointNum(
                            subGroupPointNumDic, groupIndex, connectIndex);

                        // The lineBias argument is fixed at 0, so the data direction does not
                        // shift any coordinates here.
                        ResetGroupPointTable(
                            ref tableArrayListListList,
                            groupIndex,
                            connectIndex,
                            (int)sortModules[i].TotalPointInTable,
                            offsetPoint,
                            subGroupPointDataDic[groupIndex],
                            offsetX,
                            offsetY,
                            0/*lineBias*/,
                            sortModules[i].DataDirectionType,
                            connectPoint
                            );
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("RunLineDataCalculateOperate.CalculatePointInTable", ex);
            }

            return tableArrayListListList;
        }

        /// <summary>
        /// Writes each value little-endian in 4 bytes, or in 2 bytes when isLargePayLoad is false,
        /// in which case the upper 16 bits are dropped.
        /// </summary>
        public Byte[] GetPointTableFromSZ(Boolean isLargePayLoad, Int32[] zs)
        {
            var bytesCountPerNum = isLargePayLoad ? 4 : 2;
            Byte[] result = new Byte[zs.Length * bytesCountPerNum];

            for (int i = 0; i < zs.Length; i++)
            {
                if (!isLargePayLoad)
                {
                    result[i * bytesCountPerNum] = (Byte)zs[i];

                    result[i * bytesCountPerNum + 1] = (Byte)(zs[i] >> 8);
                }
                else
                {
                    result[i * bytesCountPerNum] = (Byte)zs[i];

                    result[i * bytesCountPerNum + 1] = (Byte)(zs[i] >> 8);

                    result[i * bytesCountPerNum + 2] = (Byte)(zs[i] >> 16);

                    result[i * bytesCountPerNum + 3] = (Byte)(zs[i] >> 24);
                }
            }

            return result;
        }

        /// <summary>
        /// 解决模组串联的问题
        /// </summary>
        private void ModuleCascadePretreat(List<ModuleInfo> sortModules, Int32 logicalTotalDataGroupCount)
        {
            // Reverses the chain order within each logical group; this runs after the group totals
            // are computed, so those totals still use the original order.
            for (var i = 0; i < logicalTotalDataGroupCount; i++)
            {
                var maxValue = GetMaxConnectIndex(sortModules, i);
                ModifyConnectIndex(sortModules, i, maxValue);
            }
        }
        /// <summary>
        /// Highest ConnectIndexOfRunLine in the given group, or 0 when the group has no entries.
        /// </summary>
        private Int32 GetMaxConnectIndex(List<ModuleInfo> sortModules, Int32 logicalTotalDataGroup)
        {
            var maxValue = 0;
            foreach (var moduleInfo in sortModules)
            {
                foreach (var group in moduleInfo.ModuleGroupInfoArr)
                {
                    if (group.DataGroupInCabinet == logicalTotalDataGroup)
                    {
                        maxValue = Math.Max(maxValue, group.ConnectIndexOfRunLine);
                    }
                }
            }
            return maxValue;
        }
        private void ModifyConnectIndex(List<ModuleInfo> sortModules, Int32 logicalTotalDataGroup, Int32 maxConnectIndex)
        {
            foreach (var moduleInfo in sortModules)
            {
                foreach (var group in moduleInfo.ModuleGroupInfoArr)
                {
                    if (group.DataGroupInCabinet == logicalTotalDataGroup)
                    {
                        // Mirrors the indices and shifts them by one; for example, with a maximum
                        // of 2, indices 0, 1, 2 become 3, 2, 1. A module with no lower index then
                        // gets connectPoint 0.
                        group.ConnectIndexOfRunLine = maxConnectIndex - group.ConnectIndexOfRunLine + 1;
                    }
                }
            }
        }
        /// <summary>
        /// Resets the run-line index from ConnectIndex before every calculation, so the in-place
        /// reversal does not compound across repeated calls.
        /// </summary>
        private void PrepareConnectIndex(CabinetConstructionInfo cabinetConstructionInfo)
        {
            foreach (var moduleInfo in cabinetConstructionInfo.ModuleInfos)
            {
                foreach (var group in moduleInfo.ModuleGroupInfoArr)
                {
                    group.ConnectIndexOfRunLine = group.ConnectIndex;
                }
            }
        }

        /// <summary>
        /// Sets only the physical, real and logical group counts on the cabinet, without reordering
        /// connect indices or building a table.
        /// </summary>
        public void UpdateCabinetDataGroup(CabinetConstructionInfo cabinetConstructionInfo)
        {
            var sortModules = SortModuleInfosByN(cabinetConstructionInfo);
            var realDataGroupCount = GetRealDataGroupCount(sortModules);
            var physicalDataGroupCount = GetPhysicalDataGroupCount(sortModules);
            cabinetConstructionInfo.PhysicalDataGroupCount = physicalDataGroupCount;
            cabinetConstructionInfo.RealDataGroupCount = realDataGroupCount;
            // The logical count, not the physical one, sizes the outer level of the table, so
            // every cabinet group index used later must fall below it.
            var logicalTotalDataGroupCount = DMCustomTransform.RealDataGroupToLogicalFourthGeneration(
                physicalDataGroupCount,
                cabinetConstructionInfo.ModuleScreenDriverType,
                cabinetConstructionInfo.ModuleDriverChipType
                );
            cabinetConstructionInfo.LogicalDataGroupCount = logicalTotalDataGroupCount;
        }
        /// <summary>
        /// CalculateTable forces IsLargePayLoad to true, so the result always uses 4 bytes per
        /// entry.
        /// </summary>
        public Byte[] CalculateRunLines(CabinetConstructionInfo cabinetConstructionInfo)
        {
            var pointTable = CalculateTable(cabinetConstructionInfo);
            return GetPointTableFromSZ(cabinetConstructionInfo.IsLargePayLoad, pointTable);
        }

        /// <summary>
        /// Mutates the cabinet's group counts, its IsLargePayLoad flag and every group's
        /// ConnectIndexOfRunLine as side effects.
        /// </summary>
        public Int32[] CalculateTable(CabinetConstructionInfo cabinetConstructionInfo)
        {
            PrepareConnectIndex(cabinetConstructionInfo);
            cabinetConstructionInfo.IsLargePayLoad = true;
            var sortModules = SortModuleInfosByN(cabinetConstructionInfo);
            var realDataGroupCount = GetRealDataGroupCount(sortModules);
            var physicalDataGroupCount = GetPhysicalDataGroupCount(sortModules);
            cabinetConstructionInfo.PhysicalDataGroupCount = physicalDataGroupCount;
            cabinetConstructionInfo.RealDataGroupCount = realDataGroupCount;
            var logicalTotalDataGroupCount = DMCustomTransform.RealDataGroupToLogicalFourthGeneration(
                physicalDataGroupCount,
                cabinetConstructionInfo.ModuleScreenDriverType,
                cabinetConstructionInfo.ModuleDriverChipType
                );
            var maxScanMode = GetMaxScanMode(sortModules);
            cabinetConstructionInfo.LogicalDataGroupCount = logicalTotalDataGroupCount;
            Dictionary<Int32, Int32> eachGroupTotalPointInTable;
            List<Int32[]> eachSubGroupContainPointArrayList;
            // The out collections come from the sorted modules before the cascade renumbering
            // below; the position dimension and per-group padding are taken from them.
            var maxSumOfScanPointInGroup = GetMaxSumOfScanPointInGroup(sortModules, physicalDataGroupCount, out eachGroupTotalPointInTable, out eachSubGroupContainPointArrayList);
            ModuleCascadePretreat(sortModules, logicalTotalDataGroupCount);
            var zsTest = CalculatePointInTable(
                sortModules, maxScanMode, maxSumOfScanPointInGroup, logicalTotalDataGroupCount, eachGroupTotalPointInTable, eachSubGroupContainPointArrayList);
            // Flattened order is scan outermost, then position, then group; with two groups, one
            // scan and two positions, the order is g0p0, g1p0, g0p1, g1p1.
            Int32[] zs = new Int32[maxScanMode * maxSumOfScanPointInGroup * logicalTotalDataGroupCount];
            Int32 zsIndex = 0;
            for (var i = 0; i < maxScanMode; i++)
            {
                for (var j = 0; j < maxSumOfScanPointInGroup; j++)
                {
                    for (var k = 0; k < logicalTotalDataGroupCount; k++)
                    {
                        // If either coordinate still holds the filler, the whole entry is emitted
                        // as the filler.
                        if (zsTest[k][i][j][0] == PumpDataFlag || zsTest[k][i][j][1] == PumpDataFlag)
                        {
                            zs[zsIndex] = PumpDataFlag;
                            zsIndex++;
                        }
                        else
                        {
                            // Converts X/Y to a linear index in a row-major layout; with a cabinet
                            // width of 128, X=5 and Y=2 give 2×128+5 = 261.
                            zs[zsIndex] = zsTest[k][i][j][1] * cabinetConstructionInfo.Width + zsTest[k][i][j][0];
                            zsIndex++;
                        }
                    }
                }
            }

            var countOfNum = GetRunLineSize(maxScanMode, maxSumOfScanPointInGroup, logicalTotalDataGroupCount, cabinetConstructionInfo.IsLargePayLoad);

            return zs;
        }

 
        public byte[] GetByteRunlineTable(ReceiverCard card, Boolean isPixEdit,Boolean isChannelScan)
        {
            string res;
            // Sends the card serialized as JSON, UTF-8 encoded and then Base64 encoded; the
            // service's text output is discarded, and only the returned bytes are passed back.
            return XCenterService.Instance.GetRunlineTable(Convert.ToBase64String(Encoding.UTF8.GetBytes(card.ToJson())), true, out res);
        }

        public int[] GetIntRunlineTable(ReceiverCard card, Boolean isPixEdit, Boolean isChannelScan)
        {
            var bRuntable = GetByteRunlineTable(card, isPixEdit, isChannelScan);
            // A null reply, or a length that does not split into whole 4-byte values, yields null
            // instead of a partial array.
            if(bRuntable ==null || bRuntable.Count()%4!=0)
            {
                return null;
            }

            var retValue = new int[bRuntable.Length/4];
            var validCnt = 0;
            for(var i = 0;i< bRuntable.Count()/4;i++)
            {
                // Reassembles each value little-endian; for example, bytes 01 02 00 00 give 0x0201
                // = 513.
                var value = (int)(bRuntable[i * 4] | bRuntable[i * 4 + 1] << 8 | bRuntable[i * 4 + 2] << 16 | bRuntable[i * 4 + 3] << 24);
                retValue[validCnt] = value;
                validCnt++;
            }

            return retValue;
        }
        #endregion Calculate RunLines
    }
}
