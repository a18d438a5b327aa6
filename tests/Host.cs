using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the program as a user would: the start command with typed commands on its input.</summary>
public class Host
{
    public readonly string Root, Data;

    /// <summary>A new storage root and persistent data folder, with these files (folders end in '/').</summary>
    public Host(params string[] files)
    {
        string dir = Path.Combine(Path.GetTempPath(), "player-test-" + Guid.NewGuid().ToString("N"));
        Root = Path.Combine(dir, "storage");
        Data = Path.Combine(dir, "data");
        Directory.CreateDirectory(Root);
        Directory.CreateDirectory(Data);
        foreach (string f in files) Put(f, string.Empty);
    }

    public string Put(string relative, string text)
    {
        string path = Path.Combine(Root, relative);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        if (!relative.EndsWith("/")) File.WriteAllText(path, text);
        return path;
    }

    /// <summary>Starts the program (with a handed-in video when given, "" as is), types the commands, returns its output.</summary>
    public string Run(string video, params string[] commands)
    {
        ProcessStartInfo psi = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
        };
        psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Player.dll"));
        psi.ArgumentList.Add(Root);
        if (video != null) psi.ArgumentList.Add(video == string.Empty ? video : Path.Combine(Root, video));
        psi.Environment["PLAYER_DATA_DIR"] = Data;
        using (Process p = Process.Start(psi))
        {
            var stderr = p.StandardError.ReadToEndAsync();
            var stdout = p.StandardOutput.ReadToEndAsync();
            foreach (string c in commands.Concat(new[] { "quit" })) p.StandardInput.WriteLine(c);
            p.StandardInput.Close();
            Assert.True(p.WaitForExit(120000), "the program did not end");
            return stdout.Result + stderr.Result;
        }
    }

    /// <summary>The output after the last line that contains the marker.</summary>
    public static string After(string output, string marker)
    {
        int i = output.LastIndexOf(marker, StringComparison.Ordinal);
        return i < 0 ? string.Empty : output.Substring(i);
    }
}
