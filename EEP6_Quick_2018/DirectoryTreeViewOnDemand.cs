/*
 * Shows a folder tree rooted at a directory read from the registry, filling each level only when a
 * node is expanded. EndInit builds the single root node from the ResBase value, and each expand
 * runs OnLoadData, which lists that node's directory and adds subfolders plus .gsb files. Folder
 * nodes and the root pass through FakeNode before being added, and a failed listing passes the
 * expanding node to FakeNode again.
 */
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using Microsoft.Win32;

namespace EEP6_Quick_2018
{
   public class DirectoryTreeViewOnDemand : LoadOnDemandTreeView, System.ComponentModel.ISupportInitialize
   {
      /// <summary>
      /// Hidden from designer serialization, so no node list is written into designer code; nodes
      /// come only from EndInit and OnLoadData.
      /// </summary>
      [DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
      public new TreeNodeCollection Nodes
      {
         get { return base.Nodes; }
      }

      protected override void OnLoadData(TreeViewCancelEventArgs e)
      {
         base.OnLoadData(e);
         if (e.Action != TreeViewAction.Expand)
            return;

         try
         {
            // FullPath joins the node texts from the root with the tree's PathSeparator, so under
            // a root of C:\Res the child Gleise maps to C:\Res\Gleise.
            DirectoryInfo di = new DirectoryInfo(e.Node.FullPath);
            if (di == null)
               return;

            foreach (FileSystemInfo fsi in di.GetFileSystemInfos())
            {
               System.Type fsiType = fsi.GetType();
               if (fsiType == typeof(DirectoryInfo))
               {
                  TreeNode node = new TreeNode(fsi.Name);
                  // Index 1 is set only when the image list holds at least two images, so no
                  // out-of-range index is assigned; the .gsb branch below needs three for index 2.
                  if (ImageList != null && ImageList.Images.Count > 1)
                  {
                     node.ImageIndex = 1;
                     node.SelectedImageIndex = 1;
                  }
                  FakeNode(node);
                  e.Node.Nodes.Add(node);
               }
               else if (fsiType == typeof(FileInfo))
               {
                  FileInfo fi = (FileInfo) fsi;
                  // The extension is compared ignoring case, as Windows does, so Model.GSB is listed too.
                  if (string.Equals(Path.GetExtension(fi.FullName), ".gsb", System.StringComparison.OrdinalIgnoreCase))
                  {
                     TreeNode node = new TreeNode(fi.Name);
                     if (ImageList != null && ImageList.Images.Count > 2)
                     {
                        node.ImageIndex = 2;
                        node.SelectedImageIndex = 2;
                     }
                     e.Node.Nodes.Add(node);
                  }
               }
            }
         }
         catch
         {
            // Any exception cancels the expansion; nodes added before the failure stay in the
            // list.
            e.Cancel = true;
            FakeNode(e.Node);
         }
      }

      public void BeginInit()
      {
         this.Nodes.Clear();
      }

      public void EndInit()
      {
         RegistryKey r = Registry.ClassesRoot.OpenSubKey(@"Software\Software Untergrund\EEXP", false);
         object resbase = r.GetValue("ResBase");
         r.Close();
         string rootDir = resbase.ToString();
         Directory.GetDirectoryRoot(rootDir);
         TreeNode node = new TreeNode(rootDir);
         if (ImageList != null && ImageList.Images.Count > 1)
         {
            node.ImageIndex = 1;
            node.SelectedImageIndex = 1;
         }
         FakeNode(node);
         this.Nodes.Add(node);
      }
   }
}
