/*
 * Friend group row; groups with GroupType 1 are visible to microblogs.
 */
namespace EvreTix.Model
{
    /// <summary>
    /// 好友分组 (ZL_UserFriendGroup), GroupType 1 为微博可见组
    /// </summary>
    public class M_UserFriendGroup
    {
        public int ID { get; set; }
        public int UserID { get; set; }
        public string GroupName { get; set; } = "";
        public int GroupType { get; set; }
    }
}
