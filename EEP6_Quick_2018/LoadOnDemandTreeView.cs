using System.Windows.Forms;

namespace EEP6_Quick_2018
{
   /// <summary>
   /// A TreeView whose nodes get their children only when they are expanded: a node that can be
   /// expanded holds one placeholder child, a node with an empty text, until then.
   /// </summary>
   public class LoadOnDemandTreeView : TreeView
   {
      /// <summary>
      /// Removes the placeholder of a node about to expand and lets OnLoadData fill it; a
      /// cancelled expand loads nothing.
      /// </summary>
      protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
      {
         base.OnBeforeExpand(e);
         if (e.Cancel || e.Node.Nodes.Count != 1 || e.Node.Nodes[0].Text.Length != 0)
            return;

         e.Node.Nodes.Clear();
         OnLoadData(e);
      }

      protected virtual void OnLoadData(TreeViewCancelEventArgs e)
      {
      }

      protected void FakeNode(TreeNode node)
      {
         node.Nodes.Add(new TreeNode(""));
      }
   }
}
