/*
 * Opens the inherited, lazily cached connection in two methods and prints its hash code; both
 * methods receive the same connection object.
 */
using System;

namespace ConnectionTest
{
    //当你开始把需要同时用到的过程放到不同类里 注意不同
    public class ClassA : DBHelperA
    {
        public void DoItFirst()
        {
            using (Conn)
            {
                if (Conn.State == System.Data.ConnectionState.Closed)
                {
                    Conn.Open();
                    Console.WriteLine(Conn.GetHashCode());
                }
            }
        }

        public void DoItSecond()
        {
            // The using in DoItFirst has already disposed this same instance.
            using (Conn)
            {
                if (Conn.State == System.Data.ConnectionState.Closed)
                {
                    Conn.Open();
                    Console.WriteLine(Conn.GetHashCode());
                }
            }
        }
    }
}
