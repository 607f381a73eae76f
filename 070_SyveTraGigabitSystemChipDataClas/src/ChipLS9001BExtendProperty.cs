using System.IO;
using System.Xml.Serialization;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.Common.ChipCommon.Reflection;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// LS9001B's properties (ChipType 508), written after its sibling ChipLS9025ExtendProperty (002),
    /// whose capability panel 070's is a near-copy of: the LS9025 PM template and 256-entry gamma
    /// buffer; the PM/DM loading and the library's screen parameters are ChipLSExtendProperty's.
    /// </summary>
    [NeedReflect]
    public class ChipLS9001BExtendProperty : ChipLSExtendProperty
    {
        public ChipLS9001BExtendProperty()
        {
            ChipType = new ChipType(508, false);
        }

        [XmlIgnore]
        public override int GammaBufferLen
        {
            get { return ChipLS9025Core.GammaBufferLen; }
        }

        public override StreamReader GetStreamReader(DecodeType decodeType)
        {
            return File.OpenText(ChipLS9025Core.SelectTemplate(decodeType));
        }
    }
}
