using SI.ControllerMode.Equipment;
using System;
using System.Collections.Generic;

namespace ProtocalLibComomon
{
    /// <summary>
    /// ReadData returns a List&lt;IPackage&gt;, the same type the first BrushData overload takes,
    /// so packages read from one equipment can be passed on to others. The second BrushData
    /// overload takes a source equipment instead of packages. PercentValue is optional on the
    /// package-based calls.
    /// </summary>
    public interface IFormatBrush
    {
        /// <summary>
        /// 数据链路格式化
        /// </summary>
        /// <param name="texts"></param>
        /// <param name="idll"></param>
        /// <returns></returns>
        bool BrushData(List<IPackage> packages, List<AbstractEquipment> equipments, bool isBroadCast, Action<double, bool> PercentValue=null);

        /// <summary>
        /// M3数据链路格式化
        /// </summary>
        /// <param name="texts"></param>
        /// <param name="idll"></param>
        /// <param name="isBroadCast"></param>
        /// <param name="selecPortCount"></param>
        /// <returns></returns>
        bool BrushDataM3(List<IPackage> packages, List<AbstractEquipment> equipments, bool isBroadCast, List<short> selecPortCount,Action<double,bool> PercentValue = null);
        /// <summary>
        /// 数据链路格式化
        /// </summary>
        /// <param name="texts"></param>
        /// <param name="idll"></param>
        /// <returns></returns>
        bool BrushData(AbstractEquipment SourceEquipment, List<AbstractEquipment> equipments, bool isBroadCast);

        /// <summary>
        /// 数据链路格式化
        /// </summary>
        /// <param name="equipment"></param>
        /// <returns></returns>
        List<IPackage> ReadData(AbstractEquipment equipment,Action<double, bool> PercentValue=null);
    }
}
