/*
 * Describes the decode parameters for the ICN2013 decode type and is exported through MEF as a
 * DecodeChipParamBase, so it can be found alongside other chip parameter types. It declares no
 * fields of its own. Copying therefore reduces to a type check, and ToArray and FromArray leave
 * data and scanProperty untouched while reporting success.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// 亿光2013D译码参数类
    /// </summary>
    [Export(typeof(SyveTra.GigabitSystem.Common.DecodeChipParamBase))]
    [Serializable]
    public class ChipIcn2013DecodeParam : SyveTra.GigabitSystem.Common.DecodeChipParamBase
    {
        /// <summary>
        /// 组件描述的译码类型
        /// </summary>
        public override GigabitSystem.Common.DecodeType DecodeChipType
        {
            get { return Common.DecodeType.ICN2013; }
        }

        /// <summary>
        /// 新译码类型
        /// </summary>
        public override bool IsNewDecodeType
        {
            get 
            {
                return true;
            }
        }

        /// <summary>
        /// 深拷贝
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool CopyTo(object obj)
        {
            // Null or an object of another type is refused with false. With no fields to transfer,
            // any ChipIcn2013DecodeParam target, including a subclass, is accepted as it is.
            if (obj == null)
            {
                return false;
            }

            if (!(obj is ChipIcn2013DecodeParam))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            ChipIcn2013DecodeParam param = new ChipIcn2013DecodeParam();
            // A fresh instance passes the type check in CopyTo, so the new object is returned;
            // null comes back only if CopyTo rejects it.
            if (this.CopyTo(param))
            {
                return param;
            }
            return null;
        }

        /// <summary>
        /// 序列化数据
        /// </summary>
        /// <param name="scanProperty"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public override bool ToArray(GigabitSystem.Common.ScanBoardProperty scanProperty, ref byte[] data)
        {
            return true;
        }

        /// <summary>
        /// 反序列化数据
        /// </summary>
        /// <param name="data"></param>
        /// <param name="scanProperty"></param>
        /// <returns></returns>
        public override bool FromArray(byte[] data, ref GigabitSystem.Common.ScanBoardProperty scanProperty)
        {
            return true;
        }
    }
}
