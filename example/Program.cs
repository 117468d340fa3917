/*
 * Main reads the command line and picks one of three jobs. With no arguments it opens a window
 * holding the model folder tree. With "vorschau" and a number it queries the preview control once
 * and prints its answers. Otherwise it treats each argument as a model file: it loads the file,
 * writes its XML beside it and prints the axis tree. A failed load is reported and skips only that
 * file.
 */
using System;
using System.IO;
using System.Windows.Forms;
using EEP6_Quick_2018;
using ToolsForEep.EepFiles;
using Vorschau3Lib;

namespace Example
{
    /// <summary>
    /// Starts each job: no argument opens the model folder tree, "vorschau N" asks the preview
    /// control, any other arguments are model files to read and save as XML.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // When the first argument is "vorschau", the other arguments are not read as files;
            // only the second is used, parsed as a short.
            if (args.Length == 0)
                ShowTree();
            else if (args[0] == "vorschau")
                ShowVorschau(short.Parse(args[1]));
            else
                foreach (string fileName in args)
                    ShowGsb(fileName);
        }

        static void ShowGsb(string fileName)
        {
            EepGsb gsb = new EepGsb();
            gsb.FileName = fileName;
            if (!gsb.Load())
            {
                Console.WriteLine("{0}: could not be read", fileName);
                return;
            }
            gsb.SaveToXml();
            Console.WriteLine(Path.ChangeExtension(fileName, ".xml"));
            foreach (Achse achse in gsb)
                PrintAchse(achse, "  ");
        }

        /// <summary>
        /// Each level of nesting adds two spaces: called with two spaces, an axis Arm prints
        /// indented by two and its sub-axis Haken by four.
        /// </summary>
        static void PrintAchse(Achse achse, string indent)
        {
            Console.WriteLine(indent + achse.AchsenName);
            foreach (Achse unterachse in achse)
                PrintAchse(unterachse, indent + "  ");
        }

        static void ShowTree()
        {
            Form form = new Form();
            form.Text = "Modelle";
            DirectoryTreeViewOnDemand tree = new DirectoryTreeViewOnDemand();
            tree.BeginInit();
            tree.Dock = DockStyle.Fill;
            form.Controls.Add(tree);
            tree.EndInit();
            Application.Run(form);
        }

        static void ShowVorschau(short number)
        {
            Vorschau3 vorschau = new Vorschau3();
            Console.WriteLine(vorschau.GetAnimationName(number));
            vorschau.RefreshTextures();
            Console.WriteLine(vorschau.ReleaseGraphic());
            vorschau.AboutBox();
        }
    }
}
