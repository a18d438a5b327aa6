using System;
using System.Diagnostics;
using System.IO;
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

    /// <summary>
    /// Starts the program (with a handed-in video when given, "" as is), types the commands, returns its output;
    /// an action among the commands runs once the commands before it ran.
    /// </summary>
    public string Run(string video, params object[] commands)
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
            string output = string.Empty, line;
            foreach (object command in commands)
            {
                if (command is string c)
                {
                    p.StandardInput.WriteLine(c);
                    continue;
                }
                // The host answers an unknown command at once, which marks the end of the commands before.
                p.StandardInput.WriteLine("mark");
                p.StandardInput.Flush();
                while ((line = p.StandardOutput.ReadLine()) != null && line != "unknown command: mark") output += line + "\n";
                ((Action)command)();
            }
            p.StandardInput.WriteLine("quit");
            p.StandardInput.Close();
            output += p.StandardOutput.ReadToEnd();
            Assert.True(p.WaitForExit(120000), "the program did not end");
            return output + stderr.Result;
        }
    }

    /// <summary>The output after the last line that contains the marker.</summary>
    public static string After(string output, string marker)
    {
        int i = output.LastIndexOf(marker, StringComparison.Ordinal);
        return i < 0 ? string.Empty : output.Substring(i);
    }
}
