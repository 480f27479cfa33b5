using System.Data.SqlClient;

namespace ConnectionTest
{
    /// <summary>
    /// pooling=false means each Open makes its own physical server connection, and Dispose closes
    /// it.
    /// </summary>
    public class DBHelperC
    {

   
        //这个方式也是可以实现对同一个数据库连接的管理的 但是行不通 达到相同目的的我做了三种尝试  
       
        //有的时候我们程序运行压根就不需要连接  只需要使用pooling= false
        //但是 这样不对 会触发using就会自动销毁连接 无意义了

        public string connStr =
             "Data Source=.;Initial Catalog=SampleDb;Persist Security Info=True;User ID=sa;Password=YOUR_PASSWORD;pooling=false";
       
 

    }
}
