using System;
using System.Data;
using System.Data.SqlClient;

namespace ConnectionTest
{
    public class DBHelperB
    {

        //尝试先实现一个连接的项目  就是说连接已经有了 你再调用有的话直接触发    不用的时候销毁
        //这样DBHelper就不是单例了
        //原则上来讲如果我写用 using的时候  给他一个单例 using触发自动释放连接
        //这也是这样写的原因 但是 如果这样 能解决他们连接暴增的问题吗？ 跳转类Program方法testB 

        public string connStr =
           "Data Source=.;Initial Catalog=SampleDb;Persist Security Info=True;User ID=sa;Password=YOUR_PASSWORD;";
     

        /// <summary>
        /// There is no caching, so each access returns a new SqlConnection and prints its hash
        /// code.
        /// </summary>
        public IDbConnection Conn
        {
            get
            {
                IDbConnection conn = new SqlConnection(connStr);
                Console.WriteLine(conn.GetHashCode());
                return conn;
            }
        }
    }
}
