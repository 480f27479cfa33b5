/*
 * Opens a fresh connection from the inherited Conn property, which builds a new one on every read,
 * then disposes it.
 */
using System;

namespace ConnectionTest
{
    public class ClassB : DBHelperB
    {
       

        public void DoIt()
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
    }
}
