using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using Mono.Data.Sqlite;

namespace EvreTix.SQLDAL
{
    /// <summary>
    /// 数据访问: SQLite 代替原站的 SQL Server. 参数在 SQL 中写作 @p0, @p1 ...
    /// 数据库文件不存在时由 App_Data/schema.sql 创建
    /// </summary>
    public static class SqlHelper
    {
        /// <summary>
        /// Makes the existence check and schema creation one step, so two first requests cannot
        /// both run schema.sql. Later queries are not serialized.
        /// </summary>
        private static readonly object locker = new object();

        /// <summary>
        /// 打开连接, |DataDirectory| 为站点的 App_Data 文件夹
        /// </summary>
        private static SqliteConnection Open()
        {
            // The trailing separator matters. "|DataDirectory|x.db" must become
            // ".../App_Data/x.db", not ".../App_Datax.db".
            string dataDir = Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data");
            // A "Connection" entry must exist in connectionStrings, otherwise this throws.
            string conn = ConfigurationManager.ConnectionStrings["Connection"].ConnectionString
                .Replace("|DataDirectory|", dataDir + Path.DirectorySeparatorChar);
            string file = new SqliteConnectionStringBuilder(conn).DataSource;
            lock (locker)
            {
                // Opening a connection to a missing SQLite file creates it. The whole schema
                // script then runs as one multi-statement command.
                if (!File.Exists(file))
                {
                    using (SqliteConnection create = new SqliteConnection(conn))
                    using (SqliteCommand cmd = create.CreateCommand())
                    {
                        create.Open();
                        cmd.CommandText = File.ReadAllText(Path.Combine(dataDir, "schema.sql"));
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            // Returned already open; every caller disposes it with using.
            SqliteConnection con = new SqliteConnection(conn);
            con.Open();
            return con;
        }

        private static SqliteCommand Command(SqliteConnection con, string sql, object[] args)
        {
            SqliteCommand cmd = con.CreateCommand();
            cmd.CommandText = sql;
            for (int i = 0; i < args.Length; i++)
            {
                // Argument i becomes @p{i}, and null binds as SQL NULL. The same @pN may appear
                // many times in the SQL.
                cmd.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
            }
            return cmd;
        }

        /// <summary>
        /// 查询, 返回表
        /// </summary>
        public static DataTable ExecuteTable(string sql, params object[] args)
        {
            using (SqliteConnection con = Open())
            using (SqliteCommand cmd = Command(con, sql, args))
            using (SqliteDataAdapter adapter = new SqliteDataAdapter(cmd))
            {
                DataTable dt = new DataTable();
                // Fill reads all rows into memory before the connection is disposed.
                adapter.Fill(dt);
                return dt;
            }
        }

        /// <summary>
        /// 执行, 返回影响的行数
        /// </summary>
        public static int ExecuteSql(string sql, params object[] args)
        {
            using (SqliteConnection con = Open())
            using (SqliteCommand cmd = Command(con, sql, args))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 返回第一行第一列, 无则 null
        /// </summary>
        public static object ExecuteScalar(string sql, params object[] args)
        {
            using (SqliteConnection con = Open())
            using (SqliteCommand cmd = Command(con, sql, args))
            {
                object obj = cmd.ExecuteScalar();
                // DBNull and "no row" both become null, so callers' Convert.ToInt32 or
                // Convert.ToString yield 0 or "".
                return obj == DBNull.Value ? null : obj;
            }
        }

        /// <summary>
        /// 查询的每一行转为模型, 列名对应属性名, NULL 保留属性的默认值
        /// </summary>
        public static List<T> GetList<T>(string sql, params object[] args) where T : new()
        {
            List<T> list = new List<T>();
            foreach (DataRow dr in ExecuteTable(sql, args).Rows)
            {
                T model = new T();
                foreach (DataColumn col in dr.Table.Columns)
                {
                    // Matching ignores case, so "Name AS name" fills Name. Columns with no
                    // matching property are skipped.
                    PropertyInfo p = typeof(T).GetProperty(col.ColumnName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    // A NULL column leaves the property's initializer value, for example "" for
                    // strings.
                    if (p != null && dr[col] != DBNull.Value)
                    {
                        // Converts to the property type, for example a 64-bit integer into an int
                        // or a text date into DateTime. A value that does not fit or parse throws.
                        p.SetValue(model, Convert.ChangeType(dr[col], p.PropertyType), null);
                    }
                }
                list.Add(model);
            }
            return list;
        }

        /// <summary>
        /// 查询的第一行转为模型, 无则返回新的空模型 (从不返回 null)
        /// </summary>
        public static T GetModel<T>(string sql, params object[] args) where T : new()
        {
            List<T> list = GetList<T>(sql, args);
            // Never null: when no row matches, callers get a model whose numbers are 0.
            return list.Count > 0 ? list[0] : new T();
        }

        /// <summary>
        /// 模型中与表的列同名的属性
        /// </summary>
        private static List<PropertyInfo> Columns(string table, object model, string key)
        {
            List<string> cols = new List<string>();
            foreach (DataRow dr in ExecuteTable("PRAGMA table_info(" + table + ")").Rows)
            {
                cols.Add(dr["name"].ToString().ToLower());
            }
            // Names are compared in lower case. The key property is dropped, so it never appears
            // in an INSERT column list or a SET clause.
            return model.GetType().GetProperties()
                .Where(p => cols.Contains(p.Name.ToLower()) && !p.Name.Equals(key, StringComparison.OrdinalIgnoreCase)).ToList();
        }

        /// <summary>
        /// 插入模型, 返回新行的ID
        /// </summary>
        public static int Insert(string table, object model, string key)
        {
            List<PropertyInfo> props = Columns(table, model, key);
            // For Name, Count and Time this gives "INSERT INTO ZL_BiaoQian (Name,Count,Time)
            // VALUES (@p0,@p1,@p2); SELECT last_insert_rowid();". Names and values come from the
            // same list, so their order agrees.
            string sql = "INSERT INTO " + table + " (" + string.Join(",", props.Select(p => p.Name)) + ") VALUES ("
                + string.Join(",", props.Select((p, i) => "@p" + i)) + "); SELECT last_insert_rowid();";
            // last_insert_rowid runs on the same connection, so it returns this insert's rowid,
            // converted to int.
            return Convert.ToInt32(ExecuteScalar(sql, props.Select(p => p.GetValue(model, null)).ToArray()));
        }

        /// <summary>
        /// 按主键更新模型
        /// </summary>
        public static bool Update(string table, object model, string key)
        {
            List<PropertyInfo> props = Columns(table, model, key);
            List<object> args = props.Select(p => p.GetValue(model, null)).ToList();
            // GetProperty is case-sensitive here, so key must match the property name exactly
            // ("id" vs "ID").
            args.Add(model.GetType().GetProperty(key).GetValue(model, null));
            // The key is the last argument, so its index equals props.Count. With three columns
            // that is "SET a=@p0,b=@p1,c=@p2 WHERE id=@p3".
            string sql = "UPDATE " + table + " SET " + string.Join(",", props.Select((p, i) => p.Name + "=@p" + i))
                + " WHERE " + key + "=@p" + props.Count;
            // Returns false when no row has that key; nothing is inserted.
            return ExecuteSql(sql, args.ToArray()) > 0;
        }
    }
}
