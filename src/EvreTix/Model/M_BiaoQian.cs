/*
 * Row of ZL_BiaoQian; Count is raised by UpdateBiaoQian and ranked by GetTopBiaoQian.
 */
using System;

namespace EvreTix.Model
{
    /// <summary>
    /// 标签 (ZL_BiaoQian)
    /// </summary>
    public class M_BiaoQian
    {
        public int ID { get; set; }
        public string Name { get; set; } = "";
        public int Count { get; set; }
        public DateTime Time { get; set; }
    }
}
