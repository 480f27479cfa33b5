/*
 * Reads one console command and runs the matching test, each creating 199 helper objects, opening
 * connections through them and printing the loop count; A, B and C compare a cached connection, a
 * new connection per read and an unpooled connection.
 */
using System;
using System.Data.SqlClient;

namespace ConnectionTest
{
    class Program
    {

        static void Main(string[] args)
        {
            string str = Console.ReadLine();
            // Input other than A, B, C or Q matches no case, so Main returns without running a
            // test.
            switch (str)
            {
                case "A":
                    TestA();
                    break;
                case "B":
                    TestB();
                    break;
                case "C":
                    TestC();
                    break;
                case "Q":
                    System.Environment.Exit(0);
                    break;
            }
        }

        public static void TestA()
        {
            // i runs from 1 to 199, so 199 instances are created.
            for (int i = 1; i < 200; i++)
            {
                ClassA newA = new ClassA();
                newA.DoItFirst();//这是两个方法
                newA.DoItSecond();
                Console.WriteLine(i);
            }
            Console.ReadLine();
        }
        public static void TestB()
        {
            for (int i = 1; i < 200; i++)
            {
                ClassB newB = new ClassB();
                newB.DoIt();
                Console.WriteLine(i);
            }
            Console.ReadLine();
        }
        public static void TestC()
        {
            for (int i = 1; i < 200; i++)
            {
                ClassC newC = new ClassC();
                newC.DoIt();
                Console.WriteLine(i);
            }
            Console.ReadLine();
        }
    }

}
