/*
 * Stores URL rewrite rules keyed by KeyName and lists them in ID order for the rewrite module.
 */
using System;
using System.Collections.Generic;
using EvreTix.Model;
using EvreTix.SQLDAL;

namespace EvreTix.BLL
{
    /// <summary>
    /// URL重写规则 (ZL_URLRewriter)
    /// </summary>
    public class B_URLRewriter
    {
        /// <summary>
        /// 全部规则, 按ID排序
        /// </summary>
        public List<M_URLRewriter> Select_All()
        {
            return SqlHelper.GetList<M_URLRewriter>("SELECT * FROM ZL_URLRewriter ORDER BY ID");
        }

        /// <summary>
        /// 保存规则, 同KeyName的修改, 无则添加
        /// </summary>
        public bool InsertUpdate(M_URLRewriter rule)
        {
            // Any ID already set on the rule is replaced. With no match, ExecuteScalar gives null,
            // Convert.ToInt32 turns it into 0, and the rule is inserted.
            rule.ID = Convert.ToInt32(SqlHelper.ExecuteScalar("SELECT ID FROM ZL_URLRewriter WHERE KeyName=@p0", rule.KeyName));
            // On the update path, every column except ID is overwritten with the rule's values.
            return rule.ID > 0 ? SqlHelper.Update("ZL_URLRewriter", rule, "ID") : SqlHelper.Insert("ZL_URLRewriter", rule, "ID") > 0;
        }
    }
}
