/*
 * Reads province and city lists from an XML file. The file is loaded again on every call and
 * mapped into simple name/code objects.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace EvreTix.Common
{
    /// <summary>
    /// 读取省份和城市 (User/Command/SystemData.xml)
    /// </summary>
    public class City
    {
        /// <summary>
        /// 全部省份
        /// </summary>
        public List<province> readProvince(string xmlPath)
        {
            // A missing name or code attribute gives null, because casting a null XAttribute to
            // string yields null.
            return XDocument.Load(xmlPath).Root.Elements("province")
                .Select(p => new province { name = (string)p.Attribute("name"), code = (string)p.Attribute("code") }).ToList();
        }

        /// <summary>
        /// 某省份的城市
        /// </summary>
        public List<Pcity> ReadCity(string xmlPath, string provinceCode)
        {
            // An unknown code gives an empty list. If several province elements share the code,
            // their cities are joined together.
            return XDocument.Load(xmlPath).Root.Elements("province").Where(p => (string)p.Attribute("code") == provinceCode)
                .Elements("city").Select(c => new Pcity { name = (string)c.Attribute("name"), code = (string)c.Attribute("code") }).ToList();
        }
    }

    /// <summary>
    /// 省份
    /// </summary>
    public class province
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 代码
        /// </summary>
        public string code { get; set; }
    }

    /// <summary>
    /// 城市
    /// </summary>
    public class Pcity
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 代码
        /// </summary>
        public string code { get; set; }
    }
}
