/*
 * Loads the chip catalogue from an XML file into one shared instance and answers queries over it.
 * The catalogue is a tree of drive and decode markers, each holding series, each holding chip
 * configurations. Most queries flatten that tree and keep only enabled series and enabled chips,
 * where a series counts as enabled when it is visible and holds at least one enabled chip.
 * SaveChipInfo and DisableChipInfo edit the objects in memory, and neither writes the file.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Nova.DMLayer.Common;
using Nova.SampleFrameWork.Utilities.Helper;

namespace ChipCommon.Model
{
    [XmlRoot("ArrayOfChipConfig")]
    public class ArrayChipMarker
    {
        /// <summary>
        /// Runs once before the type is first used, so Instance is filled from
        /// ApplicationConstants.ChipConfig before any static access.
        /// </summary>
        static ArrayChipMarker()
        {
            Instance = Deserialize();
        }

        [XmlElement("Drives")]
        public Drive Drives { get; set; }

        [XmlElement("Decodes")]
        public Decode Decodes { get; set; }

        [XmlIgnore]
        public static ArrayChipMarker Instance { get; set; }

        public static ArrayChipMarker Deserialize()
        {
            ArrayChipMarker marker = new ArrayChipMarker();
            XmlHelper.DeSerializeData<ArrayChipMarker>(ApplicationConstants.ChipConfig, ref marker);
            return marker;
        }

        /// <summary>
        /// 获取启用的驱动芯片
        /// </summary>
        public List<ChipConfig> GetChipInfo()
        {
            return Drives.Markers
                .SelectMany(marker => marker.Series)
                .Where(series => series.IsEnable)
                .SelectMany(series => series.ChipConfigs)
                .Where(chip => chip.IsEnable)
                .ToList();
        }

        /// <summary>
        /// 获取指定主版本的启用驱动芯片
        /// </summary>
        public List<ChipConfig> GetChipInfo(MainVersion mainVersion)
        {
            return Drives.Markers
                .SelectMany(marker => marker.Series)
                .Where(series => series.IsEnable)
                .SelectMany(series => series.ChipConfigs)
                .Where(chip => chip.IsEnable && chip.ChipVersion != null && chip.ChipVersion.Version == mainVersion)
                .ToList();
        }

        public Dictionary<int, ChipConfig> GetChipInfoDic()
        {
            return Drives.Markers
                .SelectMany(marker => marker.Series)
                .Where(series => series.IsEnable)
                .SelectMany(series => series.ChipConfigs)
                .Where(chip => chip.IsEnable)
                .ToDictionary(k => k.ChipCode, v => v);
        }

        /// <summary>
        /// No filters are applied here: hidden series and disabled chips are included.
        /// </summary>
        public List<ChipConfig> GetAllChipInfo()
        {
            return Drives.Markers
                .SelectMany(marker => marker.Series)
                .SelectMany(series => series.ChipConfigs)
                .ToList();
        }

        /// <summary>
        /// 获取启用的解码芯片
        /// </summary>
        public List<ChipConfig> GetDecodeChipInfo()
        {
            return Decodes.Markers
                .SelectMany(marker => marker.Series)
                .Where(series => series.IsEnable)
                .SelectMany(series => series.ChipConfigs)
                .Where(chip => chip.IsEnable)
                .ToList();
        }

        public List<ChipConfig> GetAllDecodeChipInfo()
        {
            return Decodes.Markers
                .SelectMany(marker => marker.Series)
                .SelectMany(series => series.ChipConfigs)
                .ToList();
        }

        /// <summary>
        /// 保存芯片，已存在则替换，否则加入未分组
        /// </summary>
        public bool SaveChipInfo(ChipConfig addChip)
        {
            addChip.IsEnable = true;
            // The search runs over the static Instance, and the first series holding a chip with
            // the same display name wins; the fallback branch below adds to this object's Drives
            // instead.
            Serie serie = Instance.Drives.Markers
                .SelectMany(marker => marker.Series)
                .FirstOrDefault(s => s.ChipConfigs.Exists(chip => chip.ChipDisplayName == addChip.ChipDisplayName));
            if (serie != null)
            {
                // A hidden series is made visible and all its chips are disabled, so after the
                // replacement below only the saved chip, which was enabled above, is active in
                // that series.
                if (serie.Hide == 1)
                {
                    serie.Hide = 0;
                    foreach (ChipConfig chip in serie.ChipConfigs)
                    {
                        chip.IsEnable = false;
                    }
                }
                int index = serie.ChipConfigs.FindIndex(chip => chip.ChipDisplayName == addChip.ChipDisplayName);
                serie.ChipConfigs[index] = addChip;
            }
            else
            {
                // First throws InvalidOperationException when there is no "Other" marker or no
                // series with that memo.
                ChipMarker otherMarker = Drives.Markers.First(marker => marker.Text == "Other");
                Serie ungrouped = otherMarker.Series.First(s => s.Memo == "未分组");
                ungrouped.ChipConfigs.Add(addChip);
            }
            return true;
        }

        public ChipConfig GetOneChipInfo(int chipCode, MainVersion mainVersion)
        {
            List<ChipConfig> chips = Drives.Markers
                .SelectMany(marker => marker.Series)
                .Where(series => series.IsEnable)
                .SelectMany(series => series.ChipConfigs)
                .Where(chip => chip.ChipCode == chipCode && chip.IsEnable && chip.ChipVersion != null && chip.ChipVersion.Version == mainVersion)
                .ToList();
            // Returns null when no enabled chip in an enabled series matches both the code and the
            // main version.
            return chips.FirstOrDefault();
        }

        /// <summary>
        /// Sets the flag to the given value, so passing true re-enables the chip. Only the first
        /// chip with that display name in the first matching series changes, and the result is true
        /// even when none is found. Disabling a series' last enabled chip makes the series itself
        /// count as disabled.
        /// </summary>
        public bool DisableChipInfo(string chipName, bool IsEnable = false)
        {
            Serie serie = Instance.Drives.Markers
                .SelectMany(marker => marker.Series)
                .FirstOrDefault(s => s.ChipConfigs.Exists(chip => chip.ChipDisplayName == chipName));
            if (serie != null)
            {
                ChipConfig config = serie.ChipConfigs.FirstOrDefault(t => t.ChipDisplayName == chipName);
                if (config != null)
                {
                    config.IsEnable = IsEnable;
                }
            }
            return true;
        }
    }
}
