/*
 * Opens and disposes its own connection built from the inherited string; pooling is off there, so
 * each call uses a separate physical connection.
 */
using System;
using System.Data.SqlClient;

namespace ConnectionTest
{
    public class ClassC : DBHelperC
    {
        public void DoIt()
        {
            using (SqlConnection conn = new SqlConnection(connStr))
            {
                if (conn.State == System.Data.ConnectionState.Closed)
                {
                    conn.Open();
                    Console.WriteLine(conn.GetHashCode());
                }
            }
        }

    }
}
