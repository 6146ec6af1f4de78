/*
 * Friend link between two users in a group, with GroupName copied from that group.
 */
namespace EvreTix.Model
{
    /// <summary>
    /// 好友 (ZL_UserFriend), GroupName 取自所在组
    /// </summary>
    public class M_UserFriendTable
    {
        public int ID { get; set; }
        public int UserID { get; set; }
        public int FriendID { get; set; }
        public int GroupID { get; set; }
        public string GroupName { get; set; } = "";
        public int BlackGroup { get; set; }
    }
}
