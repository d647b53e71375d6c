/*
 * Chooses a mode from the command-line arguments. With three arguments it opens a window holding a
 * label and progress bar and passes them, with the arguments, to downloadSourceForge. With two
 * arguments led by klasorsil or dosyasil it prints the message returned for deleting that folder
 * or file. Anything else prints usage.
 */
using System;
using System.Windows.Forms;

namespace DorreTor
{
    internal static class Program
    {
        /// <summary>
        /// Windows Forms controls need the UI thread to run in a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length == 3)
            {
                Form form = new Form();
                ProgressBar progressBar = new ProgressBar { Dock = DockStyle.Top };
                Label label = new Label { Dock = DockStyle.Top };
                form.Controls.Add(label);
                form.Controls.Add(progressBar);
                // Starting the work in Shown means the window is already visible, and the awaited
                // continuations resume on the UI thread, where the controls can be updated.
                form.Shown += async (s, e) =>
                {
                    try
                    {
                        await new download().downloadSourceForge(progressBar, label, args[0], args[1], args[2]);
                    }
                    catch (Exception)
                    {
                        // The exit code is the only sign that the work failed.
                        Environment.ExitCode = 1;
                    }
                };
                Application.Run(form);
            }
            else if (args.Length == 2 && args[0] == "klasorsil")
            {
                Console.WriteLine(new Fonksiyonlar().KlasorSil(args[1]));
            }
            else if (args.Length == 2 && args[0] == "dosyasil")
            {
                Console.WriteLine(new Fonksiyonlar().DosyaSil(args[1]));
            }
            else
            {
                Console.WriteLine("Kullanım: Program.exe URL ZIP KLASOR | Program.exe klasorsil YOL | Program.exe dosyasil YOL");
            }
        }
    }
}
