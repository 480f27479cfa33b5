using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace ConnectionTest
{
    public class ProgramTests
    {
        [Fact]
        public void QuitAndOtherInputEndWithoutARun()
        {
            foreach (string line in new[] { "Q", "a" })
            {
                Process program = Run(line, out string output, out string error);
                Assert.Equal(0, program.ExitCode);
                Assert.Equal("", output + error);
            }
        }

        [Fact]
        public void AttemptAFailsWhenDoItSecondOpensTheDisposedConnection()
        {
            using (StandIn server = new StandIn())
            {
                Process program = Run("A", out string output, out string error);
                Assert.NotEqual(0, program.ExitCode);
                Assert.True(int.TryParse(Assert.Single(Lines(output)), out _));
                Assert.Contains("InvalidOperationException: The ConnectionString property has not been initialized", error);
                server.WaitFor("closed", 1);
                Assert.Equal(new[] { "login sa to SampleDb, 1 open" }, server.Lines("login"));
            }
        }

        [Fact]
        public void AttemptBFillsThePoolAndTimesOut()
        {
            using (StandIn server = new StandIn())
            {
                Process program = Run("B", out string output, out string error);
                Assert.NotEqual(0, program.ExitCode);
                string[] lines = Lines(output);
                Assert.Equal(100 * 6 + 3, lines.Length);
                for (int i = 0; i < 100; i++)
                {
                    Assert.Equal(lines[i * 6 + 3], lines[i * 6 + 4]);
                    Assert.Equal((i + 1).ToString(), lines[i * 6 + 5]);
                }
                Assert.Contains("max pool size was reached", error);
                Assert.Equal(100, server.Lines("login").Length);
                Assert.Equal("login sa to SampleDb, 100 open", server.Lines("login").Last());
            }
        }

        [Fact]
        public void AttemptCOpensAndClosesAnUnpooledConnectionEachTime()
        {
            using (StandIn server = new StandIn())
            {
                Process program = Run("C", out string output, out string error);
                Assert.Equal(0, program.ExitCode);
                Assert.Equal("", error);
                string[] lines = Lines(output);
                Assert.Equal(199 * 2, lines.Length);
                for (int i = 0; i < 199; i++)
                {
                    Assert.Equal((i + 1).ToString(), lines[i * 2 + 1]);
                }
                server.WaitFor("closed", 199);
                Assert.Equal(199, server.Lines("login").Length);
            }
        }

        private static Process Run(string line, out string output, out string error)
        {
            Process program = Start("ConnectionTest.dll");
            program.StandardInput.WriteLine(line);
            program.StandardInput.Close();
            Task<string> errorRead = program.StandardError.ReadToEndAsync();
            output = program.StandardOutput.ReadToEnd();
            error = errorRead.Result;
            program.WaitForExit();
            return program;
        }

        private static Process Start(string dll)
        {
            ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, dll))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            return Process.Start(info);
        }

        private static string[] Lines(string output)
        {
            return output.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        }

        private sealed class StandIn : IDisposable
        {
            private readonly Process process = Start("SqlServer.dll");
            private readonly List<string> lines = new List<string>();

            public StandIn()
            {
                process.OutputDataReceived += (sender, e) =>
                {
                    lock (lines)
                    {
                        lines.Add(e.Data);
                    }
                };
                process.BeginOutputReadLine();
                WaitFor("listening", 1);
            }

            public string[] Lines(string start)
            {
                lock (lines)
                {
                    return lines.Where(line => line != null && line.StartsWith(start)).ToArray();
                }
            }

            public void WaitFor(string start, int count)
            {
                for (int waited = 0; Lines(start).Length < count; waited += 50)
                {
                    Assert.True(waited < 10000, "the stand-in did not print " + count + " lines of " + start);
                    Thread.Sleep(50);
                }
            }

            public void Dispose()
            {
                process.Kill();
                process.WaitForExit();
                process.Dispose();
            }
        }
    }
}
