/*
 * Points the ResBase registry value at a fresh temporary folder, builds the folder tree control
 * and checks what its nodes show before and after expanding. This includes a folder that vanished
 * before it was expanded. The previous registry value is put back afterwards.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EEP6_Quick_2018;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
   public class DirectoryTreeViewOnDemandTests
   {
      [Fact]
      public void ShowsTheResourceFolderAndExpandsIntoSubfoldersAndModelFiles()
      {
         string resBase = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
         Directory.CreateDirectory(Path.Combine(resBase, "Loks"));
         Directory.CreateDirectory(Path.Combine(resBase, "Wagen"));
         File.WriteAllText(Path.Combine(resBase, "Kran.gsb"), "");
         File.WriteAllText(Path.Combine(resBase, "Lok.GSB"), "");
         File.WriteAllText(Path.Combine(resBase, "Kran.txt"), "");

         // CreateSubKey opens the key for writing and creates it if it is absent. The old value is
         // kept so the finally block can restore it, or delete the value when there was none.
         RegistryKey key = Registry.ClassesRoot.CreateSubKey(@"Software\Software Untergrund\EEXP");
         object previous = key.GetValue("ResBase");
         key.SetValue("ResBase", resBase);
         try
         {
            Form form = new Form();
            DirectoryTreeViewOnDemand tree = new DirectoryTreeViewOnDemand();
            tree.BeginInit();
            form.Controls.Add(tree);
            tree.EndInit();

            TreeNode root = tree.Nodes.Cast<TreeNode>().Single();
            Assert.Equal(resBase, root.Text);
            Assert.Equal("", root.Nodes.Cast<TreeNode>().Single().Text);

            root.Expand();
            // Only the two model files, whose extensions differ in case, and the two folders are
            // expected; the .txt file is not listed. Sorting makes the check independent of node
            // order.
            Assert.Equal(new[] { "Kran.gsb", "Lok.GSB", "Loks", "Wagen" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(t => t));
            TreeNode wagen = root.Nodes.Cast<TreeNode>().Single(n => n.Text == "Wagen");
            Assert.Equal("", wagen.Nodes.Cast<TreeNode>().Single().Text);

            // The folder is deleted after its node exists but before it is expanded. The expand is
            // then expected to fail, leave the node collapsed and keep its empty-text placeholder.
            Directory.Delete(Path.Combine(resBase, "Wagen"));
            wagen.Expand();
            Assert.False(wagen.IsExpanded);
            Assert.Equal("", wagen.Nodes.Cast<TreeNode>().Single().Text);
         }
         finally
         {
            if (previous == null)
               key.DeleteValue("ResBase");
            else
               key.SetValue("ResBase", previous);
            key.Close();
         }
      }
   }
}
