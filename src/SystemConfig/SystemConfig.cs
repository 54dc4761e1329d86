using System;

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    /// <summary>
    /// One item of a device group, as copied by bindList: its handles, digit count, type and Byte.
    /// bindList never fills Value, so it stays null there.
    /// </summary>
    public class SystemConfig
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string ItemName { get; set; }
        /// <summary>
        /// 服务句柄
        /// </summary>
        public int ServerHandle { get; set; }
        /// <summary>
        /// 客户端句柄
        /// </summary>
        public int ClientHandle { get; set; }
        /// <summary>
        /// 显示名称
        /// </summary>
        public string ShowMassage { get; set; }
        /// <summary>
        /// 小数点位数
        /// </summary>
        public int DecimalDigit { get; set; }
        /// <summary>
        /// 值
        /// </summary>
        public object Value { get; set; }
        /// <summary>
        /// 类型
        /// </summary>
        public string Type { get; set; }
        public int Byte { get; set; }
    }
}
