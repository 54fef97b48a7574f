// Stand-in for a GSM modem (a device this machine lacks): answers AT commands from a reply file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GsmReader
{
    /// <summary>
    /// Stand-in for a GSM modem, not a modem: it reads AT commands ending in CR from standard
    /// input, echoes each followed by CR, as a modem with echo on does, and answers with the reply
    /// lines that the reply file gives for exactly that command, each as CR LF, line, CR LF. A
    /// command that the file does not list is answered ERROR. It computes nothing else.
    /// The reply file holds blocks separated by blank lines; a block's first line is the command,
    /// the rest are its reply lines, the final OK or ERROR included. A file may open with a line
    /// that says what it is: no command matches it.
    /// </summary>
    static class ModemStandIn
    {
        static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: mono ModemStandIn.exe REPLYFILE");
                return 2;
            }
            Dictionary<string, List<string>> replies = new Dictionary<string, List<string>>();
            List<string> block = null;
            foreach (string line in File.ReadAllLines(args[0]))
            {
                if (line.Trim().Length == 0)
                    block = null;
                else if (block == null)
                    replies[line.Trim()] = block = new List<string>();
                else
                    block.Add(line);
            }

            Stream input = Console.OpenStandardInput();
            Stream output = Console.OpenStandardOutput();
            StringBuilder command = new StringBuilder();
            int b;
            while ((b = input.ReadByte()) != -1)
            {
                if (b == '\n')
                    continue;
                if (b != '\r')
                {
                    command.Append((char)b);
                    continue;
                }
                if (command.Length == 0)
                    continue;
                List<string> reply;
                if (!replies.TryGetValue(command.ToString(), out reply))
                    reply = new List<string> { "ERROR" };
                StringBuilder answer = new StringBuilder(command.ToString()).Append('\r');
                foreach (string line in reply)
                    answer.Append("\r\n").Append(line).Append("\r\n");
                byte[] bytes = Encoding.ASCII.GetBytes(answer.ToString());
                output.Write(bytes, 0, bytes.Length);
                output.Flush();
                command.Clear();
            }
            return 0;
        }
    }
}
