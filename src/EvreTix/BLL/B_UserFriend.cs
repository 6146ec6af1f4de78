/*
 * Reads and edits friend rows in ZL_UserFriend and the owner's groups in ZL_UserFriendGroup. The
 * friend queries share the Friends prefix, which joins each row's group to supply GroupName; each
 * caller appends only its own condition and parameters.
 */
using System.Collections.Generic;
using System.Data;
using EvreTix.Model;
using EvreTix.SQLDAL;

namespace EvreTix.BLL
{
    /// <summary>
    /// 好友 (ZL_UserFriend) 与好友分组 (ZL_UserFriendGroup)
    /// </summary>
    public class B_UserFriend
    {
        /// <summary>
        /// The prefix ends in "WHERE ", so every use must append a condition; a friend whose
        /// GroupID matches no group keeps a null GroupName.
        /// </summary>
        private const string Friends = "SELECT f.*, g.GroupName FROM ZL_UserFriend f LEFT JOIN ZL_UserFriendGroup g ON g.ID=f.GroupID WHERE ";

        /// <summary>
        /// 按ID取好友, 无则空模型
        /// </summary>
        public M_UserFriendTable GetUserFriendByID(int id)
        {
            return SqlHelper.GetModel<M_UserFriendTable>(Friends + "f.ID=@p0", id);
        }

        /// <summary>
        /// 用户关注某人的那一行, 无则空模型
        /// </summary>
        public M_UserFriendTable GetUserFriendByUserIDAndFriendID(int userId, int friendId)
        {
            // If duplicate rows exist for the pair, ORDER BY ID LIMIT 1 returns the oldest one.
            return SqlHelper.GetModel<M_UserFriendTable>(Friends + "f.UserID=@p0 AND f.FriendID=@p1 ORDER BY f.ID LIMIT 1", userId, friendId);
        }

        /// <summary>
        /// 用户某组 (类型为 groupType) 中 BlackGroup 为 blackGroup 的好友
        /// </summary>
        public List<M_UserFriendTable> GetUserFriendByUserID(int userId, int groupType, int groupId, int blackGroup)
        {
            // The test on g.GroupType drops friends with no matching group row, because their null
            // GroupType never equals @p1.
            return SqlHelper.GetList<M_UserFriendTable>(Friends + "f.UserID=@p0 AND g.GroupType=@p1 AND f.GroupID=@p2 AND f.BlackGroup=@p3 ORDER BY f.ID", userId, groupType, groupId, blackGroup);
        }

        /// <summary>
        /// 用户该类型的分组, 无则空模型
        /// </summary>
        public M_UserFriendGroup GetGroupByid(int userId, int groupType)
        {
            // Returns the user's oldest group of that type.
            return SqlHelper.GetModel<M_UserFriendGroup>("SELECT * FROM ZL_UserFriendGroup WHERE UserID=@p0 AND GroupType=@p1 ORDER BY ID LIMIT 1", userId, groupType);
        }

        /// <summary>
        /// 用户的分组 (ID, GroupName)
        /// </summary>
        public DataTable GetGroup(int userId)
        {
            return SqlHelper.ExecuteTable("SELECT ID, GroupName FROM ZL_UserFriendGroup WHERE UserID=@p0 ORDER BY ID", userId);
        }

        /// <summary>
        /// 修改好友
        /// </summary>
        public bool UpdateUserFriend(M_UserFriendTable model)
        {
            return SqlHelper.Update("ZL_UserFriend", model, "ID");
        }

        /// <summary>
        /// 删除好友
        /// </summary>
        public bool DelUserFriend(int id)
        {
            // Returns false when no row has that id.
            return SqlHelper.ExecuteSql("DELETE FROM ZL_UserFriend WHERE ID=@p0", id) > 0;
        }
    }
}
