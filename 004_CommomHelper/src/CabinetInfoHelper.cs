/*
 * Rebuilds a receiver card's HUB mapping table of 128 entries, each pairing a sequential original
 * address with a current address and a column number (JXIndex). Entries are laid out column by
 * column, moduleDataGroupCount per column. Any leftover entries up to 128 are appended as hidden
 * filler. When module infos carry valid data-group positions, current addresses come from the
 * ConnectIndex 1 modules; otherwise each current address equals its original one.
 */
using Nova.DMLayer.Object.CabinetConstruction;
using System.Collections.Generic;
using System.Linq;
using Nova.DMLayer.Object.ScanBoard;

namespace Commom.Helper
{
    public class CabinetInfoHelper
    {
        /// <summary>
        /// 更新HUB映射关系
        /// </summary>
        /// <param name="moduleDataGroupCount">每个模组中有多少个DataGroup</param>
        /// <param name="card">要操作的网卡</param>
        /// <param name="isUpdate">是否强制刷新</param>
        public void UpdataHubMapping(int moduleDataGroupCount, ref ReceiverCard card, bool isUpdate = false)
        {
            // Regular cabinets in a Receive app stop here; irregular cabinets, or any other app
            // type, go on to the rebuild.
            if (!Common.Params.ConstValue.Instance.IsIrRegularCabinet && Common.Params.ConstValue.Instance.AppType == Common.Params.AppTypeEnum.Receive)
            {
                return;
            }
            var moduleInfos = card.ConstData.CabinetConstructionInfo.ModuleInfos;
            // A non-empty module list keeps the existing table unless isUpdate forces a rebuild; a
            // null or empty list goes on to the rebuild.
            if (moduleInfos != null && moduleInfos.Length != 0 && !isUpdate)
            {
                return;
            }
            // The old table is replaced, not merged, so each rebuild starts from an empty list.
            card.VarData.HubMappingInfos = new List<HubMappingInfo>();
            List<int> hasMappingHubAddres = new List<int>();
            List<int> allHubIndex = new List<int>();

            #region 制作一个包含所有“有效”的Hub接收卡地址(从1开始)  
            for (var i = 1; i < 128 + 1; i++)
            {
                allHubIndex.Add(i);
            }
            #endregion

            int i_原始地址索引 = 0;
            // An empty ModuleInfos array also takes this branch, since Any is false; with no
            // columns found, every current address comes from the free-address fallback, giving 1,
            // 2, 3 and so on.
            if (moduleInfos != null && !moduleInfos.Any(r => r.ModuleGroupInfoArr[0].DataGroupInCabinet == -1))
            {
                // Ordering by the first group's DataGroupInCabinet makes list index j the module
                // for column j.
                var moduleInfos1列 = card.ConstData.CabinetConstructionInfo.ModuleInfos.Where(k => k.ModuleGroupInfoArr[0].ConnectIndex == 1).OrderBy(r => r.ModuleGroupInfoArr[0].DataGroupInCabinet).ToList();
                //下面循环里执行的函数是映射缺口的Hub盒子
                for (int j = 0; j < 128 / moduleDataGroupCount; j++)
                {
                    #region Hub盒子内部的原始地址是按0增长的，行不变，列增加，
                    // j：代表列地址
                    //k：代表行地址
                    // 嵌套循环中先j不变，执行完k循环，然后再j加1（k,j都从0开始）


                    //由于HUB盒子缺失后被分离的模组会导致HUB缺失是按列发生的，
                    //但还是按照行赋值，但赋值前不知道行缺在哪（哪一行缺哪一个）
                    #endregion

                    for (int k = 0; k < moduleDataGroupCount; k++)
                    {
                        HubMappingInfo hubMappingInfo = new HubMappingInfo();
                        hubMappingInfo.JXIndex = j + 1;
                        hubMappingInfo.OriginalAddress = i_原始地址索引 + 1;
                        // DataGroupInCabinet 0 maps to address 1. Except keeps the 1..128 order,
                        // so the fallback takes the lowest address not yet used.
                        hubMappingInfo.CurrentAddress = (moduleInfos1列.Count > j) ? moduleInfos1列[j].ModuleGroupInfoArr[k].DataGroupInCabinet + 1
                                                        : allHubIndex.Except(hasMappingHubAddres).ToList()[0];
                        hubMappingInfo.IsShowAddress = true;

                        card.VarData.HubMappingInfos.Add(hubMappingInfo);
                        hasMappingHubAddres.Add(hubMappingInfo.CurrentAddress);
                        i_原始地址索引++;
                    }
                }
                // Example: moduleDataGroupCount 5 gives 25 columns and 125 entries, so 3 more are
                // needed to reach 128; with 4 there are 32 columns and none.
                var i_错误个数 = 128 - i_原始地址索引;
                var allHub = allHubIndex.Except(hasMappingHubAddres).ToList();




                for (int i = 0; i < i_错误个数; i++)
                {
                    HubMappingInfo hubMappingInfo = new HubMappingInfo();
                    // Max is recomputed after each Add, so the extra entries get consecutive
                    // columns, e.g. 26, 27, 28 in the example above.
                    hubMappingInfo.JXIndex = card.VarData.HubMappingInfos.Max(r => r.JXIndex) + 1;
                    hubMappingInfo.OriginalAddress = i_原始地址索引 + i + 1;
                    hubMappingInfo.CurrentAddress = allHub[i];
                    hubMappingInfo.IsShowAddress = false;

                    card.VarData.HubMappingInfos.Add(hubMappingInfo);
                }
            }
            #region 客户顺序是顺着来，没有改顺序
            else
            {
                // moduleDataGroupCount must be positive in both branches: zero makes 128 /
                // moduleDataGroupCount throw DivideByZeroException.
                for (int j = 0; j < 128 / moduleDataGroupCount; j++)
                {
                    for (int k = 0; k < moduleDataGroupCount; k++)
                    {
                        HubMappingInfo hubMappingInfo = new HubMappingInfo();
                        hubMappingInfo.JXIndex = j + 1;
                        hubMappingInfo.OriginalAddress = i_原始地址索引 + 1;
                        hubMappingInfo.CurrentAddress = i_原始地址索引 + 1;
                        hubMappingInfo.IsShowAddress = true;

                        card.VarData.HubMappingInfos.Add(hubMappingInfo);
                        hasMappingHubAddres.Add(hubMappingInfo.CurrentAddress);
                        i_原始地址索引++;
                    }

                }

                var i_错误个数 = 128 - i_原始地址索引;
                for (int i = 0; i < i_错误个数; i++)
                {
                    HubMappingInfo hubMappingInfo = new HubMappingInfo();
                    hubMappingInfo.JXIndex = card.VarData.HubMappingInfos.Max(r => r.JXIndex) + 1;
                    hubMappingInfo.OriginalAddress = i_原始地址索引 + i + 1;
                    hubMappingInfo.CurrentAddress = i_原始地址索引 + i + 1;
                    hubMappingInfo.IsShowAddress = false;

                    card.VarData.HubMappingInfos.Add(hubMappingInfo);
                }
            }
            #endregion
        }

    }
}
