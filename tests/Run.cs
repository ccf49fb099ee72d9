using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

// Mono 6.8 can crash when test classes start programs from several threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs a part's built program under Mono from a copy of its bin folder in a new temp folder,
    /// which is also the working folder and HOME.
    /// </summary>
    public class Run
    {
        public static readonly string Root = FindRoot();
        static readonly string Config = Path.GetFileName(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\')));

        public readonly string Dir = Path.Combine(Path.GetTempPath(), "parts-" + Guid.NewGuid().ToString("N"));
        public string Bin => Path.Combine(Dir, "bin");

        public Run(string project)
        {
            Directory.CreateDirectory(Bin);
            foreach (var file in Directory.GetFiles(Path.Combine(Root, project, "bin", Config, "net48")))
                System.IO.File.Copy(file, Path.Combine(Bin, Path.GetFileName(file)));
        }

        public string File(string name, string text)
        {
            string path = Path.Combine(Dir, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            System.IO.File.WriteAllText(path, text);
            return path;
        }

        public Process Start(string exe, string env, params string[] args)
        {
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, exe) + "\" " + string.Join(" ", Array.ConvertAll(args, a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = Dir
            };
            info.EnvironmentVariables["HOME"] = Dir;
            info.EnvironmentVariables["LANG"] = "C.UTF-8";
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            info.EnvironmentVariables.Remove("XDG_CONFIG_HOME");
            if (env != null)
                info.EnvironmentVariables[env.Split('=')[0]] = env.Substring(env.IndexOf('=') + 1);
            return Process.Start(info);
        }

        /// <summary>Runs exe (a minute at most) with env ("NAME=value" or null) and gives what it printed.</summary>
        public string Exec(string exe, string env, params string[] args)
        {
            using (var process = Start(exe, env, args))
            {
                if (!process.WaitForExit(60000))
                    process.Kill();
                return process.StandardOutput.ReadToEnd();
            }
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        static string FindRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!System.IO.File.Exists(Path.Combine(dir.FullName, "Parts.slnx")))
                dir = dir.Parent;
            return dir.FullName;
        }
    }

    /// <summary>The stand-in server on a free port, with a copy of its data in its own folder.</summary>
    public class StandIn : IDisposable
    {
        public readonly Run Run = new Run("stubs/StandInServer");
        public readonly string Url;
        readonly Process process;

        public StandIn()
        {
            int port = Run.FreePort();
            Url = "http://127.0.0.1:" + port + "/";
            foreach (var file in Directory.GetFiles(Path.Combine(Run.Root, "stubs/StandInServer/data")))
                File.Copy(file, Path.Combine(Run.Dir, Path.GetFileName(file)));
            process = Run.Start("StandInServer.exe", null, port.ToString(), Run.Dir);
            process.StandardOutput.ReadLine();
        }

        public string Host => new Uri(Url).Authority;

        public void Dispose()
        {
            process.Kill();
            process.Dispose();
        }
    }
}
