// 启动: 载入主场景, 然后一行一行读标准输入的命令 (README.md 有命令表)
using System;

public static class Program
{
    public static void Main()
    {
        Host host = new Host(Console.Out);
        host.Boot();
        string line;
        while (!host.Ended && (line = Console.ReadLine()) != null)
        {
            // Piped input is echoed with a > prefix, so each command appears in the transcript
            // just before its output.
            if (Console.IsInputRedirected)
            {
                Console.WriteLine("> " + line);
            }
            host.Run(line);
        }
    }
}
