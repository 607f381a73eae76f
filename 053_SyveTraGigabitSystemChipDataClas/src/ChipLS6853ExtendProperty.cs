using System.IO;
using System.Xml.Serialization;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.Common.ChipCommon.Reflection;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// LS6853's properties (ChipType 580), written after its sibling ChipLS6850ExtendProperty (057),
    /// whose panels 053's repeat: the LS6850 PM template and 256-entry gamma buffer; the PM/DM loading
    /// and the library's screen parameters are ChipLSExtendProperty's.
    /// </summary>
    [NeedReflect]
    public class ChipLS6853ExtendProperty : ChipLSExtendProperty
    {
        public ChipLS6853ExtendProperty()
        {
            ChipType = ChipType.ChipLS6853;
        }

        [XmlIgnore]
        public override int GammaBufferLen
        {
            get { return 256; }
        }

        public override StreamReader GetStreamReader(DecodeType decodeType)
        {
            return File.OpenText(ChipLS6850Core.SelectTemplate());
        }
    }
}
