using SI.ControllerMode.Equipment;
using System.Collections.Generic;

namespace ProtocalLibComomon
{
    /// <summary>
    /// 改图完成后，重启IC数据能否库，不同协议实现不同
    /// </summary>
    public interface IBackupRestore
    {
        /// <summary>
        /// 备份参数至IC出厂参数数据库
        /// </summary>
        /// <param name="equipments"></param>
        /// <returns>成功失败标识符</returns>
        bool BackupToFactory(List<AbstractEquipment> equipments);

        /// <summary>
        /// 备份参数至IC用户参数数据库
        /// </summary>
        /// <param name="equipments"></param>
        /// <returns>成功失败标识符</returns>
        bool BackupToUser(List<AbstractEquipment> equipments);

        /// <summary>
        /// 从IC出厂参数数据库还原到参数区
        /// </summary>
        /// <param name="equipments"></param>
        /// <returns>成功失败标识符</returns>
        bool RestoreFromFactory(List<AbstractEquipment> equipments);

        /// <summary>
        /// 从IC用户参数数据库还原到参数区
        /// </summary>
        /// <param name="equipments"></param>
        /// <returns>成功失败标识符</returns>
        bool RestoreFromUser(List<AbstractEquipment> equipments);

        /// <summary>
        /// 是否支持备份还原功能
        /// </summary>
        /// <param name="equipment"></param>
        /// <returns></returns>
        bool IsSupportBackup(AbstractEquipment equipment);

        /// <summary>
        /// 是否有备份数据
        /// </summary>
        /// <param name="equipment"></param>
        /// <returns></returns>
        bool IsHasBackupData(AbstractEquipment equipment);
    }
}
