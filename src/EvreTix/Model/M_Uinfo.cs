/*
 * Row of ZL_UserBase, joined into the profile and fan lists.
 */
namespace EvreTix.Model
{
    /// <summary>
    /// 会员基本资料 (ZL_UserBase)
    /// </summary>
    public class M_Uinfo
    {
        public int UserId { get; set; }
        public string HoneyName { get; set; } = "";
        public string TrueName { get; set; } = "";
        /// <summary>
        /// Convert.ChangeType turns a numeric column into this flag, with any nonzero value meaning
        /// true.
        /// </summary>
        public bool UserSex { get; set; }
        public string BirthDay { get; set; } = "";
        public string Province { get; set; } = "";
        public string County { get; set; } = "";
        public string WorkProvince { get; set; } = "";
        public string WorkCounty { get; set; } = "";
        public string QQ { get; set; } = "";
        public string MSN { get; set; } = "";
        public string CardType { get; set; } = "";
        public string IDCard { get; set; } = "";
        /// <summary>
        /// GetSelectByFans reads this, with '' when the member has no base row.
        /// </summary>
        public string UserFace { get; set; } = "";
    }
}
