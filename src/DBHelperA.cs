using System.Data;
using System.Data.SqlClient;

namespace ConnectionTest
{
    public class DBHelperA
    {

        //以下属于失败的尝试 看一下连接信息 就是说 在实例化了DBhelper类后，
        //因为conn是类的属性 所以每个类都能访问 但是我如果想实现单例的话我就不能同步使用多个方法
        //如果不 (说明白点不是同时不是同个地方使用 就是说并不连续进行 不是说在大量连续的执行方法 而是在
        //一个类中两个方法同时调用)
        //这种情况下 不能去限制或者避免实例化类用于连接
        //无语？ 一个类被实例化四次在这里面有什么区别？ 这样给我的感觉跟原来代码和工厂模式写用一样？ 为什么？
        //连接池限制的实际上是我对数据库的连接 他要干嘛 ？不是说连接池的用法一定是个数据库对应一个连接池吗？
        public IDbConnection _conn;
        public string connStr =
            "Data Source=.;Initial Catalog=SampleDb;Persist Security Info=True;User ID=sa;Password=YOUR_PASSWORD;";

        /// <summary>
        /// The connection is created lazily on first access and then shared by every caller on this
        /// instance.
        /// </summary>
        public IDbConnection Conn
        {
            get
            {
                // _conn is never reset to null after disposal, so later reads return the same
                // object.
                if(_conn == null)
                {
                    _conn = new SqlConnection(connStr);
                }
                return _conn; 

            }
        }
    }
}
