/*
 * Wraps one OleDb connection and one reused command object to run SQL against the database named
 * by the connection string. Every operation first calls GetCon, which opens the connection only
 * when it is closed. WriteAccessDB and ExecuteTransaction close the connection when they finish.
 * GetOdr leaves it open for the returned reader, so the caller must call CloseDB afterwards.
 * Because cmd is shared, each call overwrites its Connection, CommandText and Transaction.
 */
using System.Data;
using System.Data.OleDb;

namespace BaseAccessDB
{
    /// <summary>
    /// 数据库读取操作类
    /// </summary>
    public  class AccessDB
    {

        private OleDbConnection cn;
        /// <summary>
        /// Holds the outcome of GetCon's last open attempt only; it is not reset when the
        /// connection was already open or when CloseDB closes it.
        /// </summary>
        public bool OpenFlag;
        private OleDbCommand cmd = new OleDbCommand();
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="strConn">连接数据库字符串</param>
        public AccessDB(string strConn)
        {
            cn = new OleDbConnection(strConn);
        }
        /// <summary>
        /// 连接数据库
        /// </summary>
        /// <returns></returns>
        public OleDbConnection GetCon()
        {
            // Only a closed connection is opened, so repeated calls share the same open
            // connection.
            if (cn.State == ConnectionState.Closed)
            {
                try
                {
                    cn.Open();
                    OpenFlag = true;
                }
                catch 
                {
                    // A failed open is not rethrown: the still-closed connection is returned, and
                    // only OpenFlag shows the failure.
                    OpenFlag = false;
                }
            }
            return cn;

        }
        /// <summary>
        /// 写数据库（增、删、改）
        /// </summary>
        /// <param name="strSql">sql语句</param>
        /// <returns>0，失败；大于0，成功</returns>
        public int WriteAccessDB(string strSql)
        {
            int result = 0;
            cmd.Connection = GetCon();
            cmd.CommandText = strSql;
            try
            {
                // Returns the affected row count; an exception is not caught here and reaches the
                // caller after the finally block has closed the connection.
                result = cmd.ExecuteNonQuery();
            }
            finally
            {
                CloseDB();
            }
            return result;
        }
        /// <summary>
        /// 获取OleDataReader(查)
        /// </summary>
        /// <param name="strSql">sql语句</param>
        /// <returns>OleDataReader</returns>
        public OleDbDataReader GetOdr(string strSql)
        {
            cmd.Connection = GetCon();
            cmd.CommandText = strSql;
            // The connection stays open because the reader needs it.
            return cmd.ExecuteReader();
        }
        /// <summary>
        /// 事务执行多重sql语句
        /// </summary>
        /// <param name="strSql">存有多条sql语句的数组</param>
        /// <returns>boolean值true,所有sql执行成功；false,sql语句执行失败回滚</returns>
        public bool ExecuteTransaction(string[] strSql)
        {
            bool result = false;
            cmd.Connection = GetCon();
            OleDbTransaction cmdTansc=cn.BeginTransaction();
            cmd.Transaction = cmdTansc;
            try
            {
                // Statements run in array order under one transaction, and the first failure jumps
                // to the rollback, so either every statement is kept or none; an empty array
                // commits nothing and returns true.
                for (int i = 0; i < strSql.Length; i++)
                {
                    cmd.CommandText = strSql[i];
                    cmd.ExecuteNonQuery();
                }
                cmdTansc.Commit();
                result = true;
            }
            catch 
            {
                cmdTansc.Rollback();
                result = false;
            }
            finally
            {
                CloseDB();
            }
            return result;
        }
        /// <summary>
        /// 关闭数据库连接
        /// </summary>
        public void CloseDB()
        {
            // Closing happens only when the state is exactly Open.
            if (cn.State == ConnectionState.Open)
                cn.Close();
        }
    }
}
